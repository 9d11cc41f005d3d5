/*
 * Holds the home invasion schedule and the state of a running invasion, and writes every field
 * into a LitJson object under its own name. Times stay strings, "0" until set, and durations stay
 * ints in hours.
 */
using LitJson;

/// <summary>
/// 家园入侵：次数、下次发生的世界时间和进行中入侵的信息。时间为世界时间(秒)的字符串，时长为小时。
/// </summary>
public class HomeInvasionInfo
{
    public int InvasionTimes;                   //入侵次数
    public int CDTime;                          //两次入侵间隔(小时)
    public string NextHappenTime = "0";         //下次入侵时间
    public int WarnTime;                        //提前预警(小时)，-1 不预警
    public bool IsWarn;                         //已预警
    public bool InvasionIsHappen;               //入侵进行中
    public string HappenTime = "0";             //入侵开始时间
    public int ContinueTime;                    //入侵持续(小时)
    public int ContentTabID;                    //animal_attack_days_content ID
    public int MonsterNum;                      //入侵怪物数
    /// <summary>
    /// Defaults to true, so a new record shows the entry hint until it is turned off and saved.
    /// </summary>
    public bool IsShowIntoInvasionHint = true;  //进入时是否提示
    public string LastTipsEndTime = "0";
    public string LastBequeathTime = "0";

    public void Save(JsonData json)
    {
        // The count and all other fields are written under keys spelled like their fields,
        // replacing any keys already present.
        json["InvasionTimes"] = InvasionTimes;
        json["CDTime"] = CDTime;
        json["NextHappenTime"] = NextHappenTime;
        json["WarnTime"] = WarnTime;
        json["IsWarn"] = IsWarn;
        json["InvasionIsHappen"] = InvasionIsHappen;
        json["HappenTime"] = HappenTime;
        json["ContinueTime"] = ContinueTime;
        json["ContentTabID"] = ContentTabID;
        json["MonsterNum"] = MonsterNum;
        json["IsShowIntoInvasionHint"] = IsShowIntoInvasionHint;
        json["LastTipsEndTime"] = LastTipsEndTime;
        json["LastBequeathTime"] = LastBequeathTime;
    }
}
