/*
 * Pet share entry. The confirm button compares the current week index with the stored share week:
 * if the current week is not past it, the reward panel opens, otherwise the share panel does, and
 * this panel then closes. The return button just closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SharePetPanel : MonoBehaviour
{
    private static SharePetPanel ms_me;
    private Text TitleText;
    private Text DescText;
    private Button TrueBtn;
    private Button RetBtn;
    private GameSystem GSystem;
    private ExplorationSchedule ThisExplorationSchedule;
    public static SharePetPanel Me
    {
        get { return ms_me; }
    }
    private void Awake()
    {
        ms_me = this;
        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
    }
	// Use this for initialization
	void Start ()
    {
        GSystem = PlayerData.Me.GetGSystem();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        TrueBtn.onClick.AddListener(OnClickTrue);
        RetBtn.onClick.AddListener(OnClickFalse);
        Init();
    }
    private void Init()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(706);

        DescText.text = string.Empty + DescFormat.GetWorldStockDesc(705);
        // "<br>" in the table text becomes a real newline.
        if (DescText.text.Contains("<br>"))
        {
            DescText.text = DescText.text.Replace("<br>", "\n");
        }

        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
    }
    private void OnClickTrue()
    {
        DateTime dtTime = TimeFormat.GetBeijingTime();
        DateTime dt1970 = new DateTime(1970, 1, 1);
        TimeSpan toNow = new TimeSpan(dtTime.Ticks - dt1970.Ticks);
        // The same week index as SharePanel: whole 604800-second weeks since 1970 on the
        // Beijing-time clock.
        int templateSecond = (int)(toNow.TotalSeconds / 604800);
        // The schedule is read again here into a local variable, not taken from the field cached
        // in Start.
        ExplorationSchedule ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        // Example: a stored week of 33 with a current week of 33 opens the reward panel; a current
        // week of 34 opens the share panel.
        if (templateSecond <= int.Parse(ThisExplorationSchedule.GetShareTime))
        {
            LoadPanel.AddPanel("ShareRewardPanel");
        }
        else
        {
            LoadPanel.AddPanel("SharePanel");
        }
        // The new panel is added before this one closes.
        LoadPanel.ClosePanel(name);
    }
    private void OnClickFalse()
    {
        LoadPanel.ClosePanel(name);
    }
}
