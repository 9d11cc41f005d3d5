/*
 * Shows a pocket watch riddle panel. It reads a stored hour, minute and second from the player's
 * exploration schedule, rotates three hand transforms to match, and prints the time as two-digit
 * fields with an AM or PM label. Both buttons only close the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PocketWatchPanel : MonoBehaviour
{
    private Text TitleText;
    private Text DescText;
    private Transform HourHandTrans;
    private Transform MinuteHandTrans;
    private Transform SecondHandTrans;
    private Text TimeSlotText;
    private ExplorationSchedule ThisExplorationSchedule;

    private Button TrueBtn;
    private Button RetBtn;
    void Start()
    {
        TitleText = transform.Find("Title").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();

        HourHandTrans = transform.Find("HourHand");
        MinuteHandTrans = transform.Find("MinuteHand");
        SecondHandTrans = transform.Find("SecondHand");
        DescText = transform.Find("Desc").GetComponent<Text>();
        TimeSlotText = transform.Find("TimeSlot/Text").GetComponent<Text>();

        // The schedule is read once in Start, so the watch shows the time as it was when the panel
        // opened.
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();

        TrueBtn.onClick.AddListener(OnClickBtn);
        RetBtn.onClick.AddListener(OnClickRet);
        Init();
    }
    /// <summary>
    /// Pads single-digit values with a leading zero, for example 7 becomes "07" while 12 stays
    /// "12".
    /// </summary>
    private string GetTimeDEsc(int time)
    {
        if (time < 10)
        {
            return ("0" + time);
        }
        else
        {
            return (string.Empty + time);
        }
    }

    private void Init()
    {
        TitleText.text = DescFormat.GetDesc(CSV.riddle_def.Get(3).riddle_name);
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);

        DescText.text = DescFormat.GetWorldStockDesc(385);
        // A positive Unity z rotation turns counterclockwise, so the angles are negated to turn
        // the hands clockwise. Hours move 30 degrees each (360/12), and minutes and seconds move 6
        // degrees each (360/60). For example, hour 3 gives -90.
        HourHandTrans.localEulerAngles = new Vector3(0, 0, (-ThisExplorationSchedule.PocketWatch_Hour) * 30);
        MinuteHandTrans.localEulerAngles = new Vector3(0, 0, (-ThisExplorationSchedule.PocketWatch_Minutes) * 6);
        SecondHandTrans.localEulerAngles = new Vector3(0, 0, (-ThisExplorationSchedule.PocketWatch_Seconds) * 6);
        transform.Find("Time/Text").GetComponent<Text>().text = GetTimeDEsc(ThisExplorationSchedule.PocketWatch_Hour) + ":" + GetTimeDEsc(ThisExplorationSchedule.PocketWatch_Minutes) + ":" + GetTimeDEsc(ThisExplorationSchedule.PocketWatch_Seconds);

        // Only hours above 12 are labeled PM, so both 12 and 0 show AM.
        if (ThisExplorationSchedule.PocketWatch_Hour > 12)
        {
            TimeSlotText.text = "PM";
        }
        else
        {
            TimeSlotText.text = "AM";
        }
    }
    private void OnClickBtn()
    {
        LoadPanel.ClosePanel(this.name);
    }
    private void OnClickRet()
    {
        LoadPanel.ClosePanel(this.name);
    }

    void Update()
    {
    }
}
