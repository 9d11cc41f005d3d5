/*
 * Shows a one-button information dialog for a part_respond_event_def record. Init fills the icon,
 * title, description and button label, and it may mark the player's map widget as used at that
 * moment. Both buttons only close the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapWidgetPanel_6 : MonoBehaviour {

    private static MapWidgetPanel_6 ms_me;

    Text TitleText;
    Text DescText;
    Button Btn;
    Button RetBtn;
    Image IconImage;
    int WidgetID;

    public static MapWidgetPanel_6 Me
    {
        get
        {
            return ms_me;
        }
    }

	// Use this for initialization
	void Awake () {
        ms_me = this;
        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        Btn = transform.Find("Button").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        IconImage = transform.Find("Icon").GetComponent<Image>();
	}
	
    void Start()
    {
        Btn.onClick.AddListener(OnColse);
        RetBtn.onClick.AddListener(OnColse);
    }

    public void Init(int ID)
    {
        WidgetID = ID;
        CSV.part_respond_event_def PartRespondEvent = CSV.part_respond_event_def.Get(ID);
        IconImage.sprite = LoadSprite.GetPartRespond("" + PartRespondEvent.resource_id);
        TitleText.text = DescFormat.GetDesc(PartRespondEvent.name);
        DescText.text = DescFormat.GetDesc(PartRespondEvent.desc_begin);
        Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(PartRespondEvent.button_begin);

        #region 设定此建筑使用
        // A renew_time of -1 leaves the widget untouched. Any other value marks the widget on the
        // hero's current map as used and stores the current world time as a string. This happens
        // as soon as the dialog opens, not on a click.
        if (PartRespondEvent.renew_time != -1)
        {
            MapWidgetNature Widget = PlayerData.Me.GetMapWidgetDic()["" + PlayerData.Me.GetHero().MoveState.MapID]["" + WidgetID];
            Widget.IsUse = true;
            Widget.UseTime = "" + PlayerData.Me.GetWorldInfo().TheWorldTimeLong;
        }
        #endregion
    }

    #region 事件回调
    /// <summary>
    /// Closes by passing the GameObject, whereas some sibling panels pass their name.
    /// </summary>
    void OnColse()
    {
        LoadPanel.ClosePanel(gameObject);
    }
    #endregion
}
