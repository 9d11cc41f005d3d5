/*
 * Shows a map-widget dialog for one part_respond_event_def record and acts on its button press.
 * Init stores the record ID in WidgetID, fills the title, then shows either the "1" layout (type
 * 3) or the "2" layout (any other type). Every later handler reads the record again by WidgetID,
 * so Init must run before any button is clicked. Type 3 optionally takes props from the backpack
 * and jumps to another map. Types 4 and 5 hand the player's map-widget entry to a follow-up panel.
 * Every successful path ends by closing this panel by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapWidgetPanel_2 : MonoBehaviour {

    /// <summary>
    /// Holds the most recently awakened instance. Me is null until the first Awake runs.
    /// </summary>
    private static MapWidgetPanel_2 ms_me;

    Text TitleText;
    Button RetBtn;
    Transform Type_3_Trans;
    Transform Type_4_5_Trans;
    int WidgetID;

    public static MapWidgetPanel_2 Me
    {
        get
        {
            return ms_me;
        }
    }

	// Use this for initialization
	void Awake () {
        ms_me = this;
        // All child lookups happen in Awake, so Init can be called right after the panel object is
        // created and before Start runs.
        TitleText = transform.Find("Title").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        Type_3_Trans = transform.Find("1");
        Type_4_5_Trans = transform.Find("2");
	}
	
    void Start()
    {
        // Only the return button is registered here. OnClickType3Btn and OnClickotherTypeBtn are
        // public and are not registered in this class.
        RetBtn.onClick.AddListener(OnClickRet);
    }

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The ID is kept in WidgetID so the Init helpers and click handlers can look up the same
    /// record again without taking a parameter.
    /// </summary>
    public void Init(int ID)
    {
        WidgetID = ID;
        CSV.part_respond_event_def PartRespondEvent = CSV.part_respond_event_def.Get(ID);
        TitleText.text = DescFormat.GetDesc(PartRespondEvent.name);
        // Only type 3 gets its own layout. Types 4, 5 and any other value all fall through to
        // InitType_4_5.
        if (PartRespondEvent.type == 3)
            InitType_3();
        else
            InitType_4_5();
    }

    private void InitType_3()
    {
        // Both layouts are toggled explicitly, so a reused panel never shows both at once.
        Type_3_Trans.gameObject.SetActive(true);
        Type_4_5_Trans.gameObject.SetActive(false);
        CSV.part_respond_event_def PartRespondEvent = CSV.part_respond_event_def.Get(WidgetID);
        Text DescText = Type_3_Trans.Find("Desc").GetComponent<Text>();
        Text BtnText = Type_3_Trans.Find("Button/Text").GetComponent<Text>();
        Text Destination = Type_3_Trans.Find("Destination").GetComponent<Text>();
        Image Icon = Type_3_Trans.Find("Icon").GetComponent<Image>();
        Text Consume = Type_3_Trans.Find("Consume").GetComponent<Text>();
        DescText.text = DescFormat.GetDesc(PartRespondEvent.desc_begin);
        BtnText.text = DescFormat.GetDesc(PartRespondEvent.button_begin);
        Destination.text = DescFormat.GetDesc(PartRespondEvent.tips1);
        // resource_id is turned into a string key by concatenating it with an empty string.
        Icon.sprite = LoadSprite.GetPartRespond("" + PartRespondEvent.resource_id);
        // A zero open_auxiliary_id means no cost, and the consume line is blanked. Otherwise the
        // line reads label, prop name, have/need. For example, owning 2 of a required 5 gives
        // "2/5", and the whole line is wrapped in the #ab0e0e color tag because 5 > 2.
        if (PartRespondEvent.open_auxiliary_id != 0)
        {
            int PropNum = BackpackModule.GetPropNum(PartRespondEvent.open_auxiliary_type, PartRespondEvent.open_auxiliary_id);
            int DeleteNum = PartRespondEvent.open_auxiliary_num;
            if (DeleteNum > PropNum)
                Consume.text = "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(218) + PropModule.GetPropName(PartRespondEvent.open_auxiliary_type, PartRespondEvent.open_auxiliary_id) + DescFormat.GetWorldStockDesc(49) + PropNum + "/" + DeleteNum + DescFormat.GetWorldStockDesc(50) + "</color>";
            else
                Consume.text = DescFormat.GetWorldStockDesc(218) + PropModule.GetPropName(PartRespondEvent.open_auxiliary_type, PartRespondEvent.open_auxiliary_id) + DescFormat.GetWorldStockDesc(49) + PropNum + "/" + DeleteNum + DescFormat.GetWorldStockDesc(50);
        }
        else
            Consume.text = "";
    }

    private void InitType_4_5()
    {
        Type_3_Trans.gameObject.SetActive(false);
        Type_4_5_Trans.gameObject.SetActive(true);
        CSV.part_respond_event_def PartRespondEvent = CSV.part_respond_event_def.Get(WidgetID);
        Text DescText = Type_4_5_Trans.Find("Desc").GetComponent<Text>();
        Text BtnText = Type_4_5_Trans.Find("Button/Text").GetComponent<Text>();
        // In this layout the destination and number texts are children of the icon, and tips2 and
        // tips3 fill them instead of tips1.
        Text Destination = Type_4_5_Trans.Find("Icon/1").GetComponent<Text>();
        Text Num = Type_4_5_Trans.Find("Icon/2").GetComponent<Text>();
        Image Icon = Type_4_5_Trans.Find("Icon").GetComponent<Image>();
        DescText.text = DescFormat.GetDesc(PartRespondEvent.desc_begin);
        BtnText.text = DescFormat.GetDesc(PartRespondEvent.button_begin);
        Destination.text = DescFormat.GetDesc(PartRespondEvent.tips2);
        Num.text = DescFormat.GetDesc(PartRespondEvent.tips3);
        Icon.sprite = LoadSprite.GetPartRespond("" + PartRespondEvent.resource_id);
    }

    /// <summary>
    /// Does nothing unless the record is type 3. When a cost is set and the player holds too few
    /// props, it shows hint 191 and leaves everything unchanged. Otherwise it removes the props
    /// first, then jumps to the map ID in type_para1, then closes this panel.
    /// </summary>
    public void OnClickType3Btn()
    {
        CSV.part_respond_event_def PartRespondEvent = CSV.part_respond_event_def.Get(WidgetID);
        if (PartRespondEvent.type == 3)
        {
            if (PartRespondEvent.open_auxiliary_id != 0)
            {
                int PropNum = BackpackModule.GetPropNum(PartRespondEvent.open_auxiliary_type, PartRespondEvent.open_auxiliary_id);
                int DeleteNum = PartRespondEvent.open_auxiliary_num;
                if (DeleteNum > PropNum)
                {
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
                    return;
                }
                else
                {
                    BackpackModule.DeleteProp(PartRespondEvent.open_auxiliary_type, PartRespondEvent.open_auxiliary_id, DeleteNum);
                    MapJumpModule.MapJump((int)PartRespondEvent.type_para1);
                    LoadPanel.ClosePanel(name);
                }
            }
            else
            {
                MapJumpModule.MapJump((int)PartRespondEvent.type_para1);
                LoadPanel.ClosePanel(name);
            }
        }
    }

    public void OnClickotherTypeBtn()
    {
        CSV.part_respond_event_def PartRespondEvent = CSV.part_respond_event_def.Get(WidgetID);
        // Looks up the widget's live state under the hero's current map ID and then the widget ID,
        // both as strings. Both keys must exist for this lookup to succeed.
        MapWidgetNature MapWidget = PlayerData.Me.GetMapWidgetDic()["" + PlayerData.Me.GetHero().MoveState.MapID]["" + WidgetID];
        // The new panel is added before its Me is used, so its Awake has set Me by the time Init
        // is called.
        if (PartRespondEvent.type == 4)
        {
            LoadPanel.AddPanel("MysteriousOldManPanel");
            MysteriousOldManPanel.Me.Init(MapWidget);
        }
        else if (PartRespondEvent.type == 5)
        {
            LoadPanel.AddPanel("WalkerBusinessmanPanel");
            WalkerBusinessmanPanel.Me.Init(MapWidget);
        }
        // Runs for every type, so a type other than 4 or 5 simply closes the panel.
        LoadPanel.ClosePanel(name);
    }

    #region 事件回调
    void OnClickRet()
    {
        LoadPanel.ClosePanel(name);
    }
    #endregion
}
