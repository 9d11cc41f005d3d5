/*
 * Shows the result of one task challenge, chosen by a tip ID: whether it finished within its time
 * limit, the score just earned and the best score stored before. Init reads the current score from
 * ExplorationSchedule and the stored best from GameAchievement. It decides the new-record flag
 * first, and only then lets UpdateHistoricalRecord raise the stored best and report the total of
 * all four slots. Awake must run before Init, because Init writes to the Text fields that Awake
 * looks up.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class TaskChallengePanel : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so Me returns the instance that awoke last and is null until one has.
    /// </summary>
    private static TaskChallengePanel ms_me;
    private HomeInvasionInfo hInvasion;
    private ExplorationSchedule ThisExplorationSchedule;
    private GameAchievement GAchievement;

    private Text TitleText;
    private Text TipsNameText;
    private Text TipsStateText;
    private Text NowIntegral;
    private Text OldIntegral;
    private Button InfoBtn;
    private Button TrueBtn;

    /// <summary>
    /// The 1-based challenge slot given to Init. IDs 1 to 3 select their own fields, and any other
    /// value falls through to slot 4 in every lookup below.
    /// </summary>
    private int TipsID;

    public static TaskChallengePanel Me
    {
        get
        {
            return ms_me;
        }
    }

    void Awake()
    {
        ms_me = this;

        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        GAchievement = PlayerData.Me.GetGAchievement();
        hInvasion = PlayerData.Me.GethomeInvasion();
        TitleText = transform.Find("Title").GetComponent<Text>();
        TipsNameText = transform.Find("1").GetComponent<Text>();
        TipsStateText = transform.Find("2").GetComponent<Text>();
        NowIntegral = transform.Find("3").GetComponent<Text>();
        OldIntegral = transform.Find("4").GetComponent<Text>();
        InfoBtn = transform.Find("InfoBtn").GetComponent<Button>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
        

    }

    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickTrue);
        InfoBtn.onClick.AddListener(OnClickInfoBtn);
    }

    public void Init(int tipsID)
    {
        // Stored first because IsChallengeSuccess, IsNewRecord and UpdateHistoricalRecord read
        // TipsID rather than taking it as a parameter.
        TipsID = tipsID;

        CSV.achievement_role_def csv = CSV.achievement_role_def.Get(tipsID);
        TitleText.text = DescFormat.GetWorldStockDesc(634);
        TipsNameText.text = DescFormat.GetWorldStockDesc(635) + DescFormat.GetDesc(csv.stage_name);
        if (IsChallengeSuccess())
        {
            TipsStateText.text = DescFormat.GetWorldStockDesc(636) + DescFormat.GetWorldStockDesc(637);
        }
        else
        {
            TipsStateText.text = DescFormat.GetWorldStockDesc(636) + DescFormat.GetWorldStockDesc(638);
        }

        
        // Must be evaluated before UpdateHistoricalRecord at the end of Init. Once the stored best
        // is raised to the current score, the strict comparison in IsNewRecord can no longer be
        // true.
        if (IsNewRecord())
        {
            NowIntegral.text = DescFormat.GetWorldStockDesc(639) + TaskbarModule.GetNowIntegral(tipsID) + DescFormat.GetWorldStockDesc(49) + DescFormat.GetWorldStockDesc(641) + DescFormat.GetWorldStockDesc(50);
        }
        else
        {
            NowIntegral.text = DescFormat.GetWorldStockDesc(639) + TaskbarModule.GetNowIntegral(tipsID);
        }
        OldIntegral.text = DescFormat.GetWorldStockDesc(640) + TaskbarModule.GetOldIntegral(tipsID);

        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        
        InfoBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(654);

        UpdateHistoricalRecord();
    }

    private bool IsChallengeSuccess()
    {
        CSV.animal_attack_def CSV_ = CSV.animal_attack_def.Get(1);
        // Both time stamps are kept as strings and parsed here, so an empty or non-numeric
        // LastTipsEndTime or LastBequeathTime makes long.Parse throw.
        long timeMark = PlayerData.Me.GetWorldInfo().TheWorldTimeLong - long.Parse(hInvasion.LastTipsEndTime);
        long ChallengeTime = 0;
        if (TipsID == 1)
        {
            ChallengeTime = CSV_.first_happen_time;
        }
        else if (TipsID == 2)
        {
            ChallengeTime = CSV_.second_happen_time;
        }
        else if (TipsID == 3)
        {
            ChallengeTime = CSV_.third_happen_time;
        }
        else
        {
            ChallengeTime = CSV_.forth_happen_time;
        }
        // The limit from animal_attack_def row 1 is in hours; it is turned into seconds and
        // LastBequeathTime is added. Example: second_happen_time 2 and LastBequeathTime "600" give
        // 7800. With world time 10000 and LastTipsEndTime "4000", elapsed is 6000, so the
        // challenge counts as a success. Elapsed exactly equal to the limit also succeeds.
        ChallengeTime = ChallengeTime * 3600L + long.Parse(hInvasion.LastBequeathTime);
        if (timeMark <= ChallengeTime)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Only a strictly greater current score counts; a score equal to the stored best is not a new
    /// record.
    /// </summary>
    private bool IsNewRecord()
    {
        if (TipsID == 1)
        {
            if (GAchievement.TaskTips1Integral < ThisExplorationSchedule.TaskTips1Integral)
            {
                return true;
            }
        }
        else if (TipsID == 2)
        {
            if (GAchievement.TaskTips2Integral < ThisExplorationSchedule.TaskTips2Integral)
            {
                return true;
            }
        }
        else if (TipsID == 3)
        {
            if (GAchievement.TaskTips3Integral < ThisExplorationSchedule.TaskTips3Integral)
            {
                return true;
            }
        }
        else
        {
            if (GAchievement.TaskTips4Integral < ThisExplorationSchedule.TaskTips4Integral)
            {
                return true;
            }
        }
        return false;
    }

    private void UpdateHistoricalRecord()
    {
        if (TipsID == 1)
        {
            if (GAchievement.TaskTips1Integral < ThisExplorationSchedule.TaskTips1Integral)
            {
                GAchievement.TaskTips1Integral = ThisExplorationSchedule.TaskTips1Integral;
            }
        }
        else if (TipsID == 2)
        {
            if (GAchievement.TaskTips2Integral < ThisExplorationSchedule.TaskTips2Integral)
            {
                GAchievement.TaskTips2Integral = ThisExplorationSchedule.TaskTips2Integral;
            }
        }
        else if (TipsID == 3)
        {
            if (GAchievement.TaskTips3Integral < ThisExplorationSchedule.TaskTips3Integral)
            {
                GAchievement.TaskTips3Integral = ThisExplorationSchedule.TaskTips3Integral;
            }
        }
        else
        {
            if (GAchievement.TaskTips4Integral < ThisExplorationSchedule.TaskTips4Integral)
            {
                GAchievement.TaskTips4Integral = ThisExplorationSchedule.TaskTips4Integral;
            }
        }

        // The total is the sum of all four stored bests after this slot was raised, e.g. 120 + 0 +
        // 45 + 30 = 195. On iPhone it also goes to GameCenterManager under the key "score".
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GameCenterManager.GetInstance().ReportScore("score", GAchievement.TaskTips1Integral + GAchievement.TaskTips2Integral + GAchievement.TaskTips3Integral + GAchievement.TaskTips4Integral);
        }

        // Reported on every platform, to the leaderboard ID read from rank_list_def row 5.
        ServicesDataMethod.Me.reportScore(CSV.rank_list_def.Get(5).rank_list_id, GAchievement.TaskTips1Integral + GAchievement.TaskTips2Integral + GAchievement.TaskTips3Integral + GAchievement.TaskTips4Integral);
    }

    private void OnClickTrue()
    {
        LoadPanel.ClosePanel(name);
    }

    private void OnClickInfoBtn()
    {
        // Opens the score panel on top, leaving this panel loaded.
        LoadPanel.AddPanel("MyIntegralPanel");
    }

    void Update()
    {

    }
}
