/*
 * Shows the player's score for each of four chapters and their total, read from the
 * GameAchievement held by PlayerData. Awake publishes the instance through Me, fetches that player
 * data and caches the widgets. Start wires the buttons and calls Init, which fills every label
 * once. The leaderboard button opens LeaderboardPanel, and the confirm button closes this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyIntegralPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; Me returns null before any instance has woken.
    /// </summary>
    private static MyIntegralPanel ms_me;
    private ExplorationSchedule ThisExplorationSchedule;
    /// <summary>
    /// Fetched in Awake, but its scores reach the labels only when Init runs from Start, and later
    /// changes are not redrawn.
    /// </summary>
    private GameAchievement GAchievement;

    private Text TitleText;
    private Text AllNumText;
    private Text HintText;

    private Transform TipsTrans;
    private Transform Chapter_1_Trans;
    private Transform Chapter_2_Trans;
    private Transform Chapter_3_Trans;
    private Transform Chapter_4_Trans;

    private Button LookLeaderboadBtn;
    private Button TrueBtn;

    public static MyIntegralPanel Me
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

        TitleText = transform.Find("Title").GetComponent<Text>();
        AllNumText = transform.Find("AllNum").GetComponent<Text>();
        HintText = transform.Find("Hint").GetComponent<Text>();
        Chapter_1_Trans = transform.Find("Chapter1");
        Chapter_2_Trans = transform.Find("Chapter2");
        Chapter_3_Trans = transform.Find("Chapter3");
        Chapter_4_Trans = transform.Find("Chapter4");
        TipsTrans = transform.Find("Tips");
        LookLeaderboadBtn = transform.Find("LookLeaderboad").GetComponent<Button>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
    }
    // Use this for initialization
    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickTrueBtn);
        LookLeaderboadBtn.onClick.AddListener(OnClickLookLeaderboadBtn);
        Init();
    }
    private void Init()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(642);
        TipsTrans.Find("1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(643);
        TipsTrans.Find("2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(644);

        // Chapter names come from achievement_role_def rows 1 to 4, matched in order to the
        // Chapter1 to Chapter4 children.
        Chapter_1_Trans.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(CSV.achievement_role_def.Get(1).stage_name);
        Chapter_2_Trans.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(CSV.achievement_role_def.Get(2).stage_name);
        Chapter_3_Trans.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(CSV.achievement_role_def.Get(3).stage_name);
        Chapter_4_Trans.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(CSV.achievement_role_def.Get(4).stage_name);
        // A score of exactly 0 is shown as "???" rather than as a number; each of the four
        // chapters follows the same rule.
        if (GAchievement.TaskTips1Integral == 0)
        {
            Chapter_1_Trans.Find("Num").GetComponent<Text>().text = "???";
        }
        else
        {
            Chapter_1_Trans.Find("Num").GetComponent<Text>().text = "" + GAchievement.TaskTips1Integral;
        }
        if (GAchievement.TaskTips2Integral == 0)
        {
            Chapter_2_Trans.Find("Num").GetComponent<Text>().text = "???";
        }
        else
        {
            Chapter_2_Trans.Find("Num").GetComponent<Text>().text = "" + GAchievement.TaskTips2Integral;
        }
        if (GAchievement.TaskTips3Integral == 0)
        {
            Chapter_3_Trans.Find("Num").GetComponent<Text>().text = "???";
        }
        else
        {
            Chapter_3_Trans.Find("Num").GetComponent<Text>().text = "" + GAchievement.TaskTips3Integral;
        }
        if (GAchievement.TaskTips4Integral == 0)
        {
            Chapter_4_Trans.Find("Num").GetComponent<Text>().text = "???";
        }
        else
        {
            Chapter_4_Trans.Find("Num").GetComponent<Text>().text = "" + GAchievement.TaskTips4Integral;
        }

        // The parentheses add the four scores before string concatenation; without them each
        // number would be appended as text. Example: scores 120, 0, 35, 0 give rows 120, ???, 35,
        // ??? and a total of 155, not "1200350".
        AllNumText.text = DescFormat.GetWorldStockDesc(655) + (GAchievement.TaskTips1Integral + GAchievement.TaskTips2Integral +
    GAchievement.TaskTips3Integral + GAchievement.TaskTips4Integral);

        HintText.text = DescFormat.GetWorldStockDesc(645);

        // Unlike the confirm button, the leaderboard button's label is read from a Text on the
        // button object itself, not on a "Text" child.
        LookLeaderboadBtn.transform.GetComponent<Text>().text = DescFormat.GetWorldStockDesc(646);
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }
    void OnClickLookLeaderboadBtn()
    {
        LoadPanel.AddPanel("LeaderboardPanel");
        // LeaderboardPanel.Me is used right after AddPanel, and it is initialised with the
        // argument 4.
        LeaderboardPanel.Me.Init(4);
    }

    void OnClickTrueBtn()
    {
        // Closes this panel by its GameObject name rather than by reference.
        LoadPanel.ClosePanel(name);
    }
    // Update is called once per frame
    void Update()
    {
    }
}
