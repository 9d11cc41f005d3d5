/*
 * Shows the event behind one grid cell of the lost-land map at the cell's current level, with its
 * color label, unlock condition and possible rewards. Init looks up the grid row and reads the
 * level that box upgrades in LostLandSkillModule store in BoxLvDic, then uses that level to pick
 * the event. Depending on the event type, the reward list comes from a raffle table or a drop
 * table, or is left empty. Confirming only closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LostLandTrellisPanel : MonoBehaviour {
    /// <summary>
    /// 读取散页事件等级以及界面显示
    /// </summary>
    private Text TitleText;
    private Text EventDescText;
    private Text EventColorText;
    private Text EventConditionText;
    private Transform RewardTrans;
    private int TrellisID;
    private int EventID;
    private CSV.lostland_grid_def lostland_Grid_Def;
    //事件
    private CSV.lostland_event_def lostland_Event_Def;
    private LostLandInfo ThisLostLandInfo;
    private Button RetBtn;
    private Button TrueBtn;
    /// <summary>
    /// Set in Awake so other code can reach the open panel through Me.
    /// </summary>
    private static LostLandTrellisPanel ms_me;
    public static LostLandTrellisPanel Me
    {
        get { return ms_me; }
    }

    void Awake()
    {
        ms_me = this;
        TitleText = transform.Find("Title").GetComponent<Text>();
        EventDescText = transform.Find("EventDesc").GetComponent<Text>();
        EventColorText = transform.Find("EventColor").GetComponent<Text>();
        EventConditionText = transform.Find("EventCondition").GetComponent<Text>();
        RewardTrans = transform.Find("Reward");
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
    }
    void Start () {
        RetBtn.onClick.AddListener(OnClose);
        TrueBtn.onClick.AddListener(OnClickTrueBtn);
    }

    private string GetColorDesc(int lv)
    {
        // Levels 0, 1 and 2 map to three color labels; any other level gives an empty string.
        if(lv == 0)
        {
            return DescFormat.GetDesc("白色#白色");
        }
        else if(lv == 1)
        {
            return DescFormat.GetDesc("蓝色#藍色");
        }
        else if(lv == 2)
        {
            return DescFormat.GetDesc("红色#紅色");
        }
        return string.Empty;
    }

    public void Init(int ID)
    {
        ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        lostland_Grid_Def = CSV.lostland_grid_def.Get(ID);
        TrellisID = ID;
        int lv = 0;
        // A cell with no entry in BoxLvDic is treated as level 0; the key is the ID as a string,
        // as box upgrades write it.
        if(ThisLostLandInfo.BoxLvDic.ContainsKey(ID + ""))
        {
            lv = ThisLostLandInfo.BoxLvDic[ID + ""];
        }
        // The level indexes event_levels_ids directly, so level 1 picks the second event ID.
        EventID = lostland_Grid_Def.event_levels_ids[lv];
        lostland_Event_Def = CSV.lostland_event_def.Get(EventID);
        TitleText.text = DescFormat.GetDesc(lostland_Event_Def.name);
        EventDescText.text = DescFormat.GetDesc(lostland_Event_Def.event_desc);
        EventColorText.text = DescFormat.GetWorldStockDesc(1140) + GetColorDesc(lv);
        // The unlock condition text comes from the grid row, not from the event row.
        EventConditionText.text = DescFormat.GetWorldStockDesc(1135) + DescFormat.GetDesc(lostland_Grid_Def.unlock_desc);
        InitReward();
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    private void InitReward()
    {
        RewardTrans.Find("RewardTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1141);
        Transform Content = RewardTrans.Find("Scroll View/Viewport/Content");
        Transform Item = RewardTrans.Find("Item");
        // Type 2 events list the raffle whose ID is the first event_paras2 value, with each item's
        // own count.
        if (lostland_Event_Def.event_type == 2)
        {
            CSV.raffle_def raffle_Def = CSV.raffle_def.Get((int)lostland_Event_Def.event_paras2[0]);
            for (int i = 0; i < raffle_Def.item_types.Length; i++)
            {
                int type = raffle_Def.item_types[i];
                int id = raffle_Def.item_ids[i];
                int num = raffle_Def.item_nums[i];
                Transform ChildObj = Instantiate(Item);
                ChildObj.SetParent(Content);
                ChildObj.gameObject.SetActive(true);
                ChildObj.localScale = Vector3.one;
                ChildObj.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(type, id);
                ChildObj.name = type + "_" + id + "_" + num;
            }
        }
        else if(lostland_Event_Def.event_type == 5)
        {
            // Type 5 events have no reward list, so the title is blanked.
            RewardTrans.Find("RewardTitle").GetComponent<Text>().text = string.Empty;
        }
        else
        {
            int DropID = lostland_Event_Def.drop_id;
            CSV.drop_def drop_Def = CSV.drop_def.Get(DropID);
            for (int i = 0; i < drop_Def.item_type.Length; i++)
            {
                int type = drop_Def.item_type[i];
                int id = drop_Def.item_id[i];
                // Drop rewards show each item's maximum count.
                int num = drop_Def.max_item_num[i];
                Transform ChildObj = Instantiate(Item);
                ChildObj.SetParent(Content);
                ChildObj.gameObject.SetActive(true);
                ChildObj.localScale = Vector3.one;
                ChildObj.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(type, id);
                // OnClickItem splits this "type_id_num" name back into values for the info panel.
                ChildObj.name = type + "_" + id + "_" + num;
            }
        }
    }

    public void OnClickItem(GameObject btn)
    {
        string[] s = btn.name.Split('_');
        int type = int.Parse(s[0]);
        int id = int.Parse(s[1]);
        int num = int.Parse(s[2]);
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(type, id, num, false, null, null, false);
    }

    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    private void OnClickTrueBtn()
    {
        // The confirm button does nothing beyond closing the panel.
        LoadPanel.ClosePanel(gameObject);
    }
	
	void Update () {
	
	}
}
