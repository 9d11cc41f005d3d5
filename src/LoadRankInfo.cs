/*
 * Holds one leaderboard's current and previous week data in memory; there is no Save method, so
 * none of it is written to disk.
 */
using SimpleJson;

/// <summary>
/// 一个排行榜本周与上周的信息，从服务器取得，只在内存中
/// </summary>
public class LoadRankInfo
{
    public float GetRankListTime;               //上次取列表的 Time.time
    public int FightGrades;                     //本周成绩
    public int MyRank;
    public string MyRankString = string.Empty;
    public string MyName = string.Empty;
    /// <summary>
    /// Null until assigned; check before iterating.
    /// </summary>
    public JsonArray NowRankList;
    public int RankListLimit;
    public JsonArray Rewards;                   //待领取的排名奖励
    public int RewardIndex;
    public int LastFightGrades;                 //上周成绩
    public int LastMyRank;
    public string LastMyRankString = string.Empty;
    public string LastMyName = string.Empty;
    public JsonArray LastRankList;
}
