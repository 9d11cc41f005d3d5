/*
 * Holds achievement and leaderboard counters and writes them into a LitJson object, one key per
 * field and spelled like the field. The counters are ints saved as JSON numbers; TowerUseTime is a
 * string saved as is, starting at "0".
 */
using LitJson;

/// <summary>
/// 成就与排行榜成绩
/// Saved in FileSave.txt; a new empty file (PlayerData.GetNullFile) starts it again.
/// </summary>
public class GameAchievement
{
    public int SurvivalDays;            //生存天数
    public int OpenChapterNum;          //开启的章节
    public int KillAnimal;              //击杀动物数
    public int Cumulative;              //累计登录天数
    public int LastStartDay;            //上次登录的日子(1970年起的天数)
    public int MakeProp;                //制作道具次数
    public int TowerLv;                 //地穴最高层
    public string TowerUseTime = "0";   //到达最高层的世界时间
    public int TaskTips1Integral;       //各章节积分
    public int TaskTips2Integral;
    public int TaskTips3Integral;
    public int TaskTips4Integral;

    /// <summary>
    /// Fills the caller's object, which must accept string keys; keys already present are
    /// overwritten with the current values.
    /// </summary>
    public void Save(JsonData json)
    {
        json["SurvivalDays"] = SurvivalDays;
        json["OpenChapterNum"] = OpenChapterNum;
        json["KillAnimal"] = KillAnimal;
        json["Cumulative"] = Cumulative;
        json["LastStartDay"] = LastStartDay;
        json["MakeProp"] = MakeProp;
        json["TowerLv"] = TowerLv;
        json["TowerUseTime"] = TowerUseTime;
        json["TaskTips1Integral"] = TaskTips1Integral;
        json["TaskTips2Integral"] = TaskTips2Integral;
        json["TaskTips3Integral"] = TaskTips3Integral;
        json["TaskTips4Integral"] = TaskTips4Integral;
    }
}
