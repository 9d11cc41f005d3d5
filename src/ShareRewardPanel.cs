/*
 * Grants the weekly share reward. Init, called once from Start, compares the current week index
 * with the stored share week. If the current week is later, it records the current week, so the
 * grant happens at most once per week index, and adds 400 of prop 201. Otherwise it shows an
 * already-claimed text. Both buttons only close the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ShareRewardPanel : MonoBehaviour
{
    private static ShareRewardPanel ms_me;
    private Text TitleText;
    private Text DescText;
    private Button TrueBtn;
    private Button RetBtn;
    private GameSystem GSystem;
    private ExplorationSchedule ThisExplorationSchedule;
    public static ShareRewardPanel Me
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
        TitleText.text = DescFormat.GetWorldStockDesc(699);
        
        DateTime dtTime = TimeFormat.GetBeijingTime();
        DateTime dt1970 = new DateTime(1970, 1, 1);
        TimeSpan toNow = new TimeSpan(dtTime.Ticks - dt1970.Ticks);
        int templateSecond = (int)(toNow.TotalSeconds / 604800);
        // The grant happens as soon as the panel opens, whichever button is pressed later.
        if (templateSecond > int.Parse(ThisExplorationSchedule.GetShareTime))
        {
            // The week is stored before the drop, and this is the value SharePanel and
            // SharePetPanel compare against. Example: stored 33, current 34: 34 is saved and the
            // prop is added.
            ThisExplorationSchedule.GetShareTime = string.Empty + templateSecond;
            // The "*400" label matches the 400 passed to AddDropProp below.
            string PropName = PropModule.GetPropName(201, 0)+"*400";
            DescText.text = string.Format(DescFormat.GetWorldStockDesc(693),PropName);
            DropModule.AddDropProp(201,1,400);
        }
        else
        {
            DescText.text = string.Empty + DescFormat.GetWorldStockDesc(704);
        }

        // Two more text lines follow a blank line in both cases.
        DescText.text += "\n\n" + DescFormat.GetWorldStockDesc(694) + "\n" + DescFormat.GetWorldStockDesc(695);
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }
    private void OnClickTrue()
    {

        LoadPanel.ClosePanel(name);
    }
    private void OnClickFalse()
    {
        LoadPanel.ClosePanel(name);
    }
}
