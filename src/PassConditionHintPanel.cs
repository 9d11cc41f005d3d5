/*
 * Fills a scene's pass-condition popup from its instance_def row and the player's exploration
 * progress. Each marked event is listed with a passed or not-passed suffix, and the button closes
 * the popup through LoadPanel.
 */
using System;
using System.Linq;
using CSV;

using UnityEngine.UI;
using UnityEngine;

public class PassConditionHintPanel : MonoBehaviour
{
    static PassConditionHintPanel ms_me;

    Text TitleText;

    Text DescText;
    Text NullText;
    Button Btn;


    public static PassConditionHintPanel Me
    {
        get { return ms_me; }
    }

	// Use this for initialization
    void Awake()
    {
        ms_me = this;

        TitleText = base.transform.Find("Title").GetComponent<Text>();
        DescText = base.transform.Find("Desc").GetComponent<Text>();
        NullText = base.transform.Find("Null").GetComponent<Text>();
        Btn = base.transform.Find("Button").GetComponent<Button>();
    }
	void Start () 
    {

	}
    /// <summary>
    /// 初始化通关条件窗口
    /// </summary>
    public void Init(int SceneID)
    {
        ExplorationSchedule Es = PlayerData.Me.GetexplorationSchedule();
        instance_def InstanceDef = instance_def.Get(SceneID);
        TitleText.text = DescFormat.GetDesc(InstanceDef.instance_name);
        Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        Btn.onClick.AddListener(OnClickBtn);
        // A first mark_event of 0 means the scene lists no events. In that case only the first
        // description is shown, in NullText, and the list text is cleared.
        if (InstanceDef.mark_event[0] == 0)
        {
            NullText.text = DescFormat.GetDesc(InstanceDef.mark_event_desc[0]);
            DescText.text = "";
        }
        else
        {
            NullText.text = "";
            string Str="";
            for (int i = 0; i < InstanceDef.mark_event.Length; ++i)
            {
                // Passed events get suffix text 544. Unpassed events get 545 and are wrapped in a
                // rich-text color tag. Numbering starts at 1.
                if (Es.PassEventID.Contains(InstanceDef.mark_event[i]))
                {
                    Str += (i + 1) + "、" + DescFormat.GetDesc(InstanceDef.mark_event_desc[i])+ DescFormat.GetWorldStockDesc(544);
                }
                else
                {
                    Str +="<color=#ab0e0e>"+ (i + 1) + "、" + DescFormat.GetDesc(InstanceDef.mark_event_desc[i])+ DescFormat.GetWorldStockDesc(545) + "</color>";
                }
                // The blank-line separator goes between entries only, so two events give "1、A…", a
                // blank line, then "2、B…", with nothing after the last.
                if (i < InstanceDef.mark_event.Length-1)
                {
                    Str += "\n\n";
                }
            }
            DescText.text = Str;
        }
    }
    void OnClickBtn()
    {
        LoadPanel.ClosePanel(base.name);
    }
    void Update()
    {

    }
}
