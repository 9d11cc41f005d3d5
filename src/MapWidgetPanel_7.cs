/*
 * Runs a timed "open" interaction for a map widget as three states. State 1 shows the description
 * and the prop cost. Pressing the button there checks the cost and moves to state 2, where Update
 * fills a progress image over open_time seconds. State 3 grants the drop, takes the props, marks
 * the widget used, refreshes the scene map and closes the panel. The active flags of the "1" and
 * "2" children record which state the panel is in, and OnClickBtn and UpdateSlider branch on them.
 * Init must run before the first click, because every step reads the record by WidgetID.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapWidgetPanel_7 : MonoBehaviour {

    private static MapWidgetPanel_7 ms_me;

    Text TitleText;
    Text ConsumeText;
    Button Btn;
    Button RetBtn;

    Transform State_1_Trans;//准备状态
    Transform State_2_Trans;//进度情况
    Transform RewardItem;//奖励列表的Item
    Transform RewardContentTrans;//奖励物品的View

    Image IconImage;

    int WidgetID;//此界面对应的配置ID

    public static MapWidgetPanel_7 Me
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
        ConsumeText = transform.Find("Consume").GetComponent<Text>();
        Btn = transform.Find("Button").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        IconImage = transform.Find("Icon").GetComponent<Image>();

        State_1_Trans = transform.Find("1");
        State_2_Trans = transform.Find("2");
        RewardItem = transform.Find("3/1/RewardItem");
        RewardContentTrans = transform.Find("3/1/Scroll View/Viewport/Content");
	}
	
    void Start()
    {
        Btn.onClick.AddListener(OnClickBtn);
        RetBtn.onClick.AddListener(OnClickRet);
    }

	// Update is called once per frame
	void Update () {
        // Polled every frame. It does nothing unless the state 2 child is active.
        UpdateSlider();
	}

    public void Init(int ID)
    {
        WidgetID = ID;
        CSV.part_respond_event_def PartRespondEvent = CSV.part_respond_event_def.Get(ID);
        IconImage.sprite = LoadSprite.GetPartRespond("" + PartRespondEvent.resource_id);
        TitleText.text = DescFormat.GetDesc(PartRespondEvent.name);
        Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(PartRespondEvent.button_begin);
        // InitState_1 may override the button label set on the line above.
        InitState_1();
        
    }
    

    #region 界面状态
    /// <summary>
    /// 初始状态
    /// </summary>
    void InitState_1()
    {
        IconImage.gameObject.SetActive(true);
        State_1_Trans.gameObject.SetActive(true);
        State_2_Trans.gameObject.SetActive(false);
        CSV.part_respond_event_def PartRespondEvent = CSV.part_respond_event_def.Get(WidgetID);
        State_1_Trans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(PartRespondEvent.desc_begin);

        // An open_auxiliary_id of -1 switches the button to button_end. In that case OnClickBtn
        // only closes the panel when open_auxiliary_type is also -1.
        if (PartRespondEvent.open_auxiliary_id == -1)
        {
            Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(PartRespondEvent.button_end);
        }
        else
        {
            Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(PartRespondEvent.button_begin);
        }

        // The cost line only appears for positive IDs. It shows have/need, and when need exceeds
        // have it is wrapped in the #ab0e0e color tag.
        if (PartRespondEvent.open_auxiliary_id > 0)
        {
            int PropNum = BackpackModule.GetPropNum(PartRespondEvent.open_auxiliary_type, PartRespondEvent.open_auxiliary_id);
            int DeleteNum = PartRespondEvent.open_auxiliary_num;
            if (DeleteNum > PropNum)
                ConsumeText.text = "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(218) + PropModule.GetPropName(PartRespondEvent.open_auxiliary_type, PartRespondEvent.open_auxiliary_id) + DescFormat.GetWorldStockDesc(49) + PropNum + "/" + DeleteNum + DescFormat.GetWorldStockDesc(50) + "</color>";
            else
                ConsumeText.text = DescFormat.GetWorldStockDesc(218) + PropModule.GetPropName(PartRespondEvent.open_auxiliary_type, PartRespondEvent.open_auxiliary_id) + DescFormat.GetWorldStockDesc(49) + PropNum + "/" + DeleteNum + DescFormat.GetWorldStockDesc(50);
        }
        else
            ConsumeText.text = "";
    }

    /// <summary>
    /// 进度展示
    /// </summary>
    void InitState_2()
    {
        IconImage.gameObject.SetActive(true);
        State_1_Trans.gameObject.SetActive(false);
        State_2_Trans.gameObject.SetActive(true);
        CSV.part_respond_event_def PartRespondEvent = CSV.part_respond_event_def.Get(WidgetID);
        // A positive open_time starts the timed bar from zero. Zero or negative skips the bar and
        // grants the result at once through InitState_3.
        if (PartRespondEvent.open_time > 0)
        {
            Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(PartRespondEvent.button_process);
            State_2_Trans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(PartRespondEvent.desc_process);
            State_2_Trans.Find("Slider/Image").GetComponent<Image>().fillAmount = 0;
            ConsumeText.text = "";
        }
        else
        {
            InitState_3();
        }
        
    }

    /// <summary>
    /// 进度条
    /// </summary>
    void UpdateSlider()
    {
        // The check uses activeSelf, so this state test ignores whether any parent is active.
        if (State_2_Trans.gameObject.activeSelf)
        {
            CSV.part_respond_event_def PartRespondEvent = CSV.part_respond_event_def.Get(WidgetID);
            Image sliderImg = State_2_Trans.Find("Slider/Image").GetComponent<Image>();
            if (sliderImg.fillAmount < 1)
            {
                // Unity clamps fillAmount to 0..1, and it grows by elapsed seconds divided by
                // open_time. For example, with open_time 4 the bar reaches 1 after about 4
                // seconds, and the next frame calls InitState_3.
                sliderImg.fillAmount += Time.deltaTime / PartRespondEvent.open_time;
            }
            else
            {
                InitState_3();
            }
        }
    }

    /// <summary>
    /// 拿去东西状态
    /// </summary>
    void InitState_3()
    {
        CSV.part_respond_event_def PartRespondEvent = CSV.part_respond_event_def.Get(WidgetID);
        // The drop group ID comes from type_para1, cast to int.
        List<string> dropList = DropModule.AnalysisDrop((int)PartRespondEvent.type_para1);
        // Props are removed only here, after the bar completes, and only when open_auxiliary_type
        // is positive. Closing the panel during state 2 therefore costs nothing.
        if (PartRespondEvent.open_auxiliary_type > 0)
            BackpackModule.DeleteProp(PartRespondEvent.open_auxiliary_type, PartRespondEvent.open_auxiliary_id, PartRespondEvent.open_auxiliary_num);
        // A null drop list skips the reward panel, but the hint 850 below is still shown.
        if (dropList != null)
        {
            DropModule.AddDropProp(dropList);
            LoadPanel.AddPanel("ShowRewardPanel");
            ShowRewardPanel.Me.Init(dropList, false, false, false);
        }
        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(850));

        #region 设定此建筑使用
        if (PartRespondEvent.renew_time != -1)
        {
            MapWidgetNature Widget = PlayerData.Me.GetMapWidgetDic()["" + PlayerData.Me.GetHero().MoveState.MapID]["" + WidgetID];
            Widget.IsUse = true;
            Widget.UseTime = "" + PlayerData.Me.GetWorldInfo().TheWorldTimeLong;
        }
        #endregion

        #region 路径图处理
        // The scene map is refreshed only if that panel currently exists, so the widget's new used
        // state shows up on it.
        if (SceneMapPanel.Me != null)
        {
            SceneMapPanel.Me.SetWidgetIDList();
            SceneMapPanel.Me.InitWidgetList();
        }
        #endregion

        // Finishes every path through state 3, including the immediate one from InitState_2.
        LoadPanel.ClosePanel(gameObject);
    }
    #endregion

    #region 事件回调
    public void OnClickBtn()
    {
        // In state 1 this checks open_auxiliary_type: 0 starts the bar with no cost, -1 closes,
        // and any other value requires open_auxiliary_num of the prop first. It only checks the
        // amount here, since deletion happens in InitState_3.
        if (State_1_Trans.gameObject.activeSelf == true)
        {
            CSV.part_respond_event_def PartRespondEvent = CSV.part_respond_event_def.Get(WidgetID);
            if (PartRespondEvent.open_auxiliary_type != 0)
            {
                if (PartRespondEvent.open_auxiliary_type == -1)
                {
                    LoadPanel.ClosePanel(name);
                }
                else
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
                        InitState_2();
                    }
                }
            }
            else
            {
                InitState_2();
            }
        }
        else
        {
            // Clicking while the bar runs closes the panel without reaching InitState_3, so no
            // reward is given and no props are taken.
            LoadPanel.ClosePanel(name);
        }
    }

    public void OnClickRet()
    {
        LoadPanel.ClosePanel(name);
    }
    #endregion
}
