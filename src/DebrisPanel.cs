/*
 * Displays a scrollable collection of debris pieces grouped by record, drawing owned pieces with
 * their normal sprite and all others with a variant sprite. Start caches the child widgets, wires
 * the OK and return buttons, which both just close the panel, and fills the grid once. Clicking a
 * piece checks the player's ID list again and either opens DebrisInfoPanel for that piece or shows
 * a floating hint.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CSV;
using Umeng;
using UnityEngine.EventSystems;

public class DebrisPanel : MonoBehaviour
{
    Text TitleText;
    Text SecondTitleText;
    Transform ContentTrans;
    Button TrueBtn;
    ScrollRect ScrollViewOBJ;

    // Use this for initialization
    void Start()
    {
        TitleText = transform.Find("Title").GetComponent<Text>();
        SecondTitleText = transform.Find("SecondTitle/Text").GetComponent<Text>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
        ScrollViewOBJ = transform.Find("Scroll View").GetComponent<ScrollRect>();
        ContentTrans = transform.Find("Scroll View/Viewport/Content");
        TrueBtn.onClick.AddListener(OnClickTrue);
        transform.Find("Ret").GetComponent<Button>().onClick.AddListener(OnCclickRet);
        Init();
    }

    void Init()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(33);
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        SecondTitleText.text = DescFormat.GetDesc(record_def.Get(1).record_unit_name);

        // Record IDs are walked from 1 to the table's row count, and each record's group is the
        // Content child named by that number; a record with no such child is skipped.
        for (int i = 1; i <= record_def.ms_table.Count; i++)
        {
            Transform TThisScroll = ContentTrans.Find("" + i);
            if (TThisScroll != null)
            {
                int[] IdLists = record_def.Get(i).record_unit_include;
                List<int> EquipHave = PlayerData.Me.GetVolumeIDList();
                for (int j = 0; j < IdLists.Length; j++)
                {
                    // Each piece is found as a child named by its ID, and its sprite is picked
                    // from ownership: an owned ID 7 loads "7", while an ID missing from the
                    // player's list loads "7_1".
                    if (EquipHave.Contains(IdLists[j]))
                    {
                        TThisScroll.Find("" + IdLists[j]).GetComponent<Image>().sprite = LoadSprite.GetStoryDebris("" + IdLists[j]);
                    }
                    else
                    {
                        TThisScroll.Find("" + IdLists[j]).GetComponent<Image>().sprite = LoadSprite.GetStoryDebris("" + IdLists[j] + "_1");
                    }
                }
            }
        }
    }

    public void ScrollViewChange()
    {
        // Past the middle of the horizontal scroll the subtitle switches to record 2's unit name,
        // otherwise it shows record 1's; only these two records are covered.
        if (ScrollViewOBJ.horizontalNormalizedPosition > 0.5f)
        {
            SecondTitleText.text = DescFormat.GetDesc(record_def.Get(2).record_unit_name);
        }
        else
        {
            SecondTitleText.text = DescFormat.GetDesc(record_def.Get(1).record_unit_name);
        }
    }

    void OnClickTrue()
    {
        LoadPanel.ClosePanel(this.name);
    }

    void OnCclickRet()
    {
        LoadPanel.ClosePanel(this.name);
    }

    public void OnClickUnit(GameObject btn)
    {
        // The clicked object's name must be a piece ID written in digits, since int.Parse throws
        // on any other name.
        int BtnNum = int.Parse(btn.name);
        List<int> EquipHave = PlayerData.Me.GetVolumeIDList();
        if (EquipHave.Contains(BtnNum))
        {
            LoadPanel.AddPanel("DebrisInfoPanel");
            // Init runs right after AddPanel and reads DebrisInfoPanel.Me, which the new panel's
            // Awake must already have set.
            DebrisInfoPanel.Me.Init(BtnNum);
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(203));
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
