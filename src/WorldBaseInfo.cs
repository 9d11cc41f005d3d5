/*
 * Save writes the stored world time string and the season, weather and temperature fields into a
 * JsonData node, each under its field name. TheWorldTimeLong and TimeSpeed are not written, so the
 * only saved time is whatever WorldTime held when Save ran.
 */
using LitJson;

/// <summary>
/// 世界信息：世界时间、季节、天气和温度
/// The running world time is TheWorldTimeLong (seconds); it is saved as the WorldTime string, which
/// PlayerData.SaveGameInfo moves forward and LoadGameInfo parses back.
/// </summary>
public class WorldBaseInfo
{
    public string WorldTime = "0";          //存档的世界时间
    /// <summary>
    /// Only WorldTime reaches the save, so this value must be copied into it before Save runs, or
    /// the time since the last copy is not kept.
    /// </summary>
    public long TheWorldTimeLong;           //当前世界时间(秒)
    /// <summary>
    /// Not written by Save; a new object starts at 1.
    /// </summary>
    public int TimeSpeed = 1;               //时间流速
    public int TimeInterval;                //时间段：白天、夜晚
    public int SeasonID;                    //季节
    public int SeasonContinueTime;          //季节持续天数
    public string SeasonStartTime = "0";
    public int WeatherID;                   //天气
    public int WeatherContinueTime;         //天气持续小时数
    public string WeatherStartTime = "0";
    public int NextWeatherID;               //下一个天气
    public int NextWeatherContinueTime;
    /// <summary>
    /// The temperatures and start times are strings like WorldTime; Save passes them through
    /// unchanged.
    /// </summary>
    public string Temperature_Home = "0";   //室内温度
    public string Temperature_Out = "0";    //室外温度

    public void Save(JsonData json)
    {
        json["WorldTime"] = WorldTime;
        json["TimeInterval"] = TimeInterval;
        json["SeasonID"] = SeasonID;
        json["SeasonContinueTime"] = SeasonContinueTime;
        json["SeasonStartTime"] = SeasonStartTime;
        json["WeatherID"] = WeatherID;
        json["WeatherContinueTime"] = WeatherContinueTime;
        json["WeatherStartTime"] = WeatherStartTime;
        json["NextWeatherID"] = NextWeatherID;
        json["NextWeatherContinueTime"] = NextWeatherContinueTime;
        json["Temperature_Home"] = Temperature_Home;
        json["Temperature_Out"] = Temperature_Out;
    }
}
