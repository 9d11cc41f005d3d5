using LitJson;
using SimpleJson;

/// <summary>
/// 世界BOSS 数据
/// </summary>
public class BossOfWorld
{
    /// <summary>
    /// 1：表示开启活动，0：表示关闭
    /// </summary>
    public bool IsOpen;
    /// <summary>
    /// 是否领取排行榜奖励
    /// </summary>
    public bool IsGetReward;

    /// <summary>
    /// None of these fields are written by Save: lastGetRakTime, IsGetReward, mBoughtTimes,
    /// FightGrades, GetFightGrades, the rank fields and lists, and Rewards. They only live in
    /// memory.
    /// </summary>
    public float lastGetRakTime;
    /// <summary>
    /// matchID
    /// </summary>
    public int matchID;
    /// <summary>
    /// 世界BOSSID
    /// </summary>
    public int BossID;

    /// <summary>
    /// BossHp starts at 100 and is saved, so a reload keeps the last stored value, not the default.
    /// </summary>
    public int BossHp = 100;

    public int HaveFightTimes;

    public int mBoughtTimes;
    /// <summary>
    /// 购买挑战次数数量
    /// </summary>
    public int BuyFightTimesNum;
    /// <summary>
    /// 记录上一次计算挑战次数的天数
    /// </summary>
    public int LastGetTimesDay;
    public int FightGrades;
    public int GetFightGrades;

    /// <summary>
    /// 自己名次
    /// </summary>
    public int MyRank;
    /// <summary>
    /// 自己名次 信息
    /// </summary>
    public string MyRankString = string.Empty;

    /// <summary>
    /// 自己的名称
    /// </summary>
    public string MyName;
    /// <summary>
    /// 击杀奖励数据
    /// </summary>
    public int FightDrop = 0;
    /// <summary>
    /// 排行榜信息
    /// </summary>
    public JsonArray RankList;
    /// <summary>
    /// 排行榜限制
    /// </summary>
    public int RankListLimit;

    /// <summary>
    /// 上一次自己名次
    /// </summary>
    public int LastMyRank;
    /// <summary>
    /// 上一次自己的名称
    /// </summary>
    public string LastMyName;
    /// <summary>
    /// 上一次
    /// </summary>
    public int LastFightGrades;
    /// <summary>
    /// 上一次排行榜信息
    /// </summary>
    public JsonArray LastRankList;
    /// <summary>
    /// 奖励列表
    /// </summary>
    public JsonArray Rewards;

    /// <summary>
    /// 商店
    /// </summary>
    public LosLandShop losLandShop=new LosLandShop();

    //存储系统
    public void Save(JsonData json)
    {
        // The fields that are written are the event switch, match and boss ids, boss HP, the fight
        // counters and the day the fight count was last worked out.
        json["IsOpen"] = this.IsOpen;
        json["matchID"] = this.matchID;
        json["BossID"] = this.BossID;


        json["BossHp"] = this.BossHp;

        json["HaveFightTimes"] =this.HaveFightTimes;

        json["BuyFightTimesNum"] = this.BuyFightTimesNum;

        // LastGetTimesDay is saved alongside HaveFightTimes and BuyFightTimesNum, the counts it
        // applies to.
        json["LastGetTimesDay"] = this.LastGetTimesDay;

        // This shop is a separate LosLandShop instance from the one in LostLandInfo, though both
        // are saved under the key "losLandShop" inside their own parent objects.
        JsonData JsonObj2 = new JsonData();
        JsonObj2.SetJsonType(JsonType.Object);
        this.losLandShop.Save(JsonObj2);
        json["losLandShop"] = JsonObj2;
    }
}
