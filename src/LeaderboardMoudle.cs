/*
 * Reports player scores to leaderboards: Game Center through GameCenterManager on iPhone and, for
 * the overall score, also ServicesDataMethod on every platform. GetRankName maps a rank type to
 * the same board names the submit methods use.
 */
using UnityEngine;

public class LeaderboardMoudle : MonoBehaviour
{

    public static string GetRankName(int RankType)//获取排行榜名字
    {
        // Types 1 to 3 have their own boards, and every other value maps to 'score'.
        if (RankType == 1)//存活
        {
            return "days";
        }
        else if (RankType == 2)//狩猎
        {
            return "hunting";
        }
        else if (RankType == 3)//制作
        {
            return "craft";
        }
        else
        {
            return "score";
        }
    }

    /// <summary>
    /// 提交存活天数排行
    /// </summary>
    /// <param name="num"></param>
    public static void SubmitDaysScore(int num)
    {

        // Days, hunting and craft scores below 10 are never sent, and nothing is sent on platforms
        // other than iPhone.
        if (Application.platform == RuntimePlatform.IPhonePlayer && num >= 10)
        {
            GameCenterManager.GetInstance().ReportScore("days", num);
        }
    }



    /// <summary>
    /// 提交狩猎
    /// </summary>
    /// <param name="num"></param>
    public static void SubmitKillAnimalScore(int num)
    {

        if (Application.platform == RuntimePlatform.IPhonePlayer && num >= 10)
        {
            GameCenterManager.GetInstance().ReportScore("hunting", num);
        }
    }


    /// <summary>
    /// 提交制作
    /// </summary>
    /// <param name="num"></param>
    public static void SubmitMakePropScore(int num)
    {

        if (Application.platform == RuntimePlatform.IPhonePlayer && num >= 10)
        {
            GameCenterManager.GetInstance().ReportScore("craft", num);
        }
    }


    /// <summary>
    /// 提交分数
    /// </summary>
    public static void SubmitInitScore(int num)
    {

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GameCenterManager.GetInstance().ReportScore("score", num);
        }
        // Sent on every platform with the board ID from rank_list_def row 5, and without the
        // minimum of 10.
        ServicesDataMethod.Me.reportScore(CSV.rank_list_def.Get(5).rank_list_id, num);
    }
}
