/*
 * Shows the unlock screen for one chapter. Init fills in the title, the description, a countdown,
 * the cleared-scene conditions, an optional special condition and one required material. While
 * doing so it sets three flags (scene conditions, time, material), and all three must hold for
 * Open to go ahead. Update calls SetTime every frame, so the countdown and the time flag stay
 * current. Open either shows the nested confirmation panel or posts a hint for each failed flag.
 * Confirming sets the hero's move state, opens the scenario panel for the chapter after the hero's
 * NowOpenChapterID, and closes this panel.
 */
using UnityEngine;

using System.Collections.Generic;
using UnityEngine.UI;
using System;


public class ChapterOpenPanel : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake, so Me returns null until an instance has awoken, and the most recently awoken
	/// instance replaces any earlier one.
	/// </summary>
	private static ChapterOpenPanel ms_me;
	
	
	
	
	public static ChapterOpenPanel Me
	{
		get 
		{
			return ms_me;
		}
	}
	#region Param
	
	private Transform ConfirmedPanel;
	private Text Confirmed_Title;
	private Text Confirmed_Desc;
	private Button Confirmed_TrueBtn;
	private Button Confirmed_FalseBtn;
	
	private Text TitleText;
	private Text DescText;
    private Text TimeText;
    private Transform OpenCondition;
    private Transform Material;
    private Button OpenBtn;
    private Button CancelBtn;
    private Button RetBtn;
	
	
	/// <summary>
	/// Chapter given to Init. SetTime, OnClickMaterialItem and InitConfirmedPanel use it to look up
	/// the chapter definition again.
	/// </summary>
	private int NowChapterID;

    /// <summary>
    /// OnClickOpen requires all three flags to be true. Init resets the first two and InitMaterial
    /// resets the third, so the values left by a previous chapter do not carry over.
    /// </summary>
    private bool IsCanOpen = true;
    private bool IsOpenTime = true;
    private bool IsHaveMaterial = true;
	#endregion
	
	/// <summary>
	/// Caches children by their fixed names, so Init depends on Awake having run first. A renamed
	/// child makes Find return null and the GetComponent call fail.
	/// </summary>
	private void Awake()
	{
		ms_me = this;

		Transform trans = transform;

		
		TitleText = trans.Find("Title").GetComponent<Text>();
		DescText = trans.Find("Desc").GetComponent<Text>();
		TimeText = trans.Find("Time").GetComponent<Text>();
	    OpenCondition = trans.Find("OpenCondition");
	    Material = trans.Find("Material");
	    OpenBtn = trans.Find("Open").GetComponent<Button>();
        CancelBtn = trans.Find("Cancel").GetComponent<Button>();
        RetBtn = trans.Find("Ret").GetComponent<Button>();

		ConfirmedPanel = trans.Find ("ConfirmedPanel");
		Confirmed_Title = ConfirmedPanel.Find ("Title").GetComponent<Text> ();
		Confirmed_Desc = ConfirmedPanel.Find ("Desc").GetComponent<Text> ();
		Confirmed_TrueBtn = ConfirmedPanel.Find ("True").GetComponent<Button> ();
		Confirmed_FalseBtn = ConfirmedPanel.Find ("False").GetComponent<Button> ();
	}
	
	
	
	
	
	
	
	
	
	private void Start () 
	{
        OpenBtn.onClick.AddListener( OnClickOpen );
        CancelBtn.onClick.AddListener( OnClickCancel );
        // The return button and the cancel button both just close the panel.
        RetBtn.onClick.AddListener( OnClickCancel );
		Confirmed_TrueBtn.onClick.AddListener (OnClickConfirmed_TrueBtn);
		Confirmed_FalseBtn.onClick.AddListener (OnClickConfirmed_FalseBtn);

	}
	
	
	/// <summary>
	/// 初始化
	/// </summary>
	public void Init( int chapterID )
	{
		NowChapterID = chapterID;
        // These start true and can only be cleared by SetTime and InitOpenCondition, so they must
        // be reset before those run.
        IsCanOpen = true;
        IsOpenTime = true;

	    CSV.instance_chapter_def chapterDef = CSV.instance_chapter_def.Get(chapterID);
		//标题、内容、编号
		TitleText.text = DescFormat.GetDesc( chapterDef.chapter_name );
		DescText.text = DescFormat.GetDesc( chapterDef.chapter_desc );

        //时间条件
	    SetTime();

        //副本条件
	    OpenCondition.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(179);
        InitOpenCondition(chapterDef);

        //消耗材料
        InitMaterial(chapterDef);

        //开启选项
        OpenBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(180);
	    CancelBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);

		// Hides the confirmation panel in case it was left open by an earlier use of this panel.
		ConfirmedPanel.gameObject.SetActive (false);
	}

    private void SetTime()
    {
        CSV.instance_chapter_def chapterDef = CSV.instance_chapter_def.Get(NowChapterID);
        // Remaining seconds are open_condition_time days times 86400, minus the world time, minus
        // EventValue/100. For example, 2 days gives 172800; with a world time of 100000 and an
        // EventValue of 5000 (which counts as 50), 72750 seconds remain. The long cast truncates
        // the fraction.
        long second =(long)(chapterDef.open_condition_time * 86400f
            - PlayerData.Me.GetWorldInfo().TheWorldTimeLong
            - PlayerData.Me.GetHero().EventValue * 1f / 100f);
        // Zero or a negative value means the open time has been reached. The count is clamped to 0
        // for display, and the flag can change in either direction on every frame.
        if (second <= 0)
        {
            second = 0;
            IsOpenTime = true;
        }
        else
        {
            IsOpenTime = false;
        }
        // The remaining time, with days, hours and minutes as the units, is wrapped in a red
        // colour tag and inserted into the stock format text 736.
        TimeText.text = string.Format(DescFormat.GetWorldStockDesc(736), "<color=#ab0e0e>" + TimeFormat.GetTimeFormat_2(second, "日时分", string.Empty) + "</color>");
    }

    private void InitOpenCondition( CSV.instance_chapter_def ChapterDef)
    {
        List<int> passSceneIDList = PlayerData.Me.GetexplorationSchedule().PassSceneID;
        List<int> passEventIDList = PlayerData.Me.GetexplorationSchedule().PassEventID;

        // Blanks the four condition slots named "1" to "4" so that text from a previously shown
        // chapter does not remain.
        for (int i = 0; i < 4; i++)
        {
            OpenCondition.Find((i + 1) + "").GetComponent<Text>().text = string.Empty;
        }

        bool noCondition = true;

        // A first instance id of 0 means the chapter has no cleared-scene conditions.
        if (ChapterDef.open_condition_instance_id[0]!=0)
        {
            noCondition = false;

            // The loop runs over the description array but reads the id array at the same index,
            // so the id array must be at least as long.
            for (int i = 0; i < ChapterDef.open_condition_instance_desc.Length; i++)
            {
                // A cleared scene gets stock suffix 544 in normal colour. An uncleared one gets
                // suffix 545 in red and clears IsCanOpen.
                if (passSceneIDList.Contains(ChapterDef.open_condition_instance_id[i]))
                {
                    OpenCondition.Find((i + 1) + "").GetComponent<Text>().text = "" + DescFormat.GetDesc(ChapterDef.open_condition_instance_desc[i]) + DescFormat.GetWorldStockDesc(544);
                }
                else
                {
                    IsCanOpen = false;
                    OpenCondition.Find((i + 1) + "").GetComponent<Text>().text =
                        "<color=#ab0e0e>" + DescFormat.GetDesc(ChapterDef.open_condition_instance_desc[i]) + DescFormat.GetWorldStockDesc(545) + "</color>"; 
                }
            }
        }

        // The special condition goes into the slot just after the scene conditions, at description
        // count plus one. Only type 1 is handled, and it changes only the displayed text, not any
        // flag.
        if (ChapterDef.open_condition_spe_id != 0)
        {
            noCondition = false;

            if (ChapterDef.open_condition_spe_id == 1)
            {
                List<int> escapeProps = PlayerData.Me.GetEscapeProps();
                // Counts as met if the backpack holds at least one of prop 13001 of type 4, or if
                // the escape-prop list contains 60001.
                if ( BackpackModule.GetPropNum(4, 13001) > 0 || escapeProps.Contains(60001))
                {
                    OpenCondition.Find((ChapterDef.open_condition_instance_desc.Length + 1) + "").GetComponent<Text>().text =
                        DescFormat.GetDesc(ChapterDef.open_condition_spe_desc) + DescFormat.GetWorldStockDesc(544);
                }
                else
                {
                    OpenCondition.Find((ChapterDef.open_condition_instance_desc.Length + 1) + "").GetComponent<Text>().text =
                        "<color=#ab0e0e>" + DescFormat.GetDesc(ChapterDef.open_condition_spe_desc) + DescFormat.GetWorldStockDesc(545) + "</color>";
                }
            }
        }

        // The "Null" label shows stock text 147 only when neither the scene block nor the special
        // block ran.
        if (noCondition)
        {
            OpenCondition.Find("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(147);
        }
        else
        {
            OpenCondition.Find("Null").GetComponent<Text>().text = string.Empty ;
        }
    }

    private void InitMaterial(CSV.instance_chapter_def ChapterDef)
    {
        IsHaveMaterial = true;

        // Only the first entry of each auxiliary array is read, so at most one material is shown
        // and checked.
        int itemType = ChapterDef.open_need_auxiliary_type[0];
        int itemId = ChapterDef.open_need_auxiliary_id[0];
        int itemNum = ChapterDef.open_need_auxiliary_num[0];

        Material.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(178);

        // A type of 0 means no material is needed. The icon is hidden and stock text 147 is shown
        // instead.
        if (itemType != 0)
        {
            Material.Find("Null").GetComponent<Text>().text = string.Empty;
            Material.Find("Icon").gameObject.SetActive(true);
            Material.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(itemType, itemId);
            Material.Find("Icon/Name").GetComponent<Text>().text = PropModule.GetPropName(itemType, itemId);
            int itemHaveNum = BackpackModule.GetPropNum(itemType, itemId);
            // Enough means owned is greater than or equal to needed. For example, owning 3 of 2
            // shows "3/2" normally, while owning 1 of 2 shows "1/2" in red and clears
            // IsHaveMaterial.
            if (itemNum <= itemHaveNum)
            {
                Material.Find("Icon/Num").GetComponent<Text>().text = itemHaveNum + "/" + itemNum;
            }
            else
            {
                IsHaveMaterial = false;
                Material.Find("Icon/Num").GetComponent<Text>().text = "<color=#ab0e0e>" + itemHaveNum + "/" + itemNum + "</color>";
            }
        }
        else
        {
            Material.Find("Icon").gameObject.SetActive(false);
            Material.Find("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(147);
        }
    }
	
    /// <summary>
    /// 開啓按鈕响应函数
    /// </summary>
    private void OnClickOpen()
    {
        // When some flags fail, each failed one posts its own suspension hint, so up to three
        // hints can appear one after another.
        if (IsCanOpen && IsHaveMaterial && IsOpenTime)
        {
            InitConfirmedPanel();
        }
        else
        {
            if (!IsHaveMaterial)
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
            }
            if (!IsCanOpen)
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(192));
            }
            if (!IsOpenTime)
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(193));
            }
        }
    }

    /// <summary>
    /// 取消按鈕响应函数
    /// </summary>
    private void OnClickCancel()
    {
        // Closes the panel by this GameObject's name.
        LoadPanel.ClosePanel(name);
    }

    /// <summary>
    /// 所需材料点击函数
    /// </summary>
	public void OnClickMaterialItem()
    {
        // Opens the prop info panel for the same first material entry that InitMaterial displays.
        // The panel is added before its Me is used.
        CSV.instance_chapter_def chapterDef = CSV.instance_chapter_def.Get(NowChapterID);


        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(chapterDef.open_need_auxiliary_type[0], chapterDef.open_need_auxiliary_id[0], chapterDef.open_need_auxiliary_num[0], false, null, null, false);
    }



	/// <summary>
	/// 开启确认面板初始化
	/// </summary>
	private void InitConfirmedPanel()
    {
        // Activated first, then filled with the chapter name and stock texts for the message and
        // both buttons.
        ConfirmedPanel.gameObject.SetActive(true);
		CSV.instance_chapter_def chapterDef = CSV.instance_chapter_def.Get(NowChapterID);
		
		Confirmed_Title.text = DescFormat.GetDesc(chapterDef.chapter_name);
		Confirmed_Desc.text = DescFormat.GetWorldStockDesc(737);
		Confirmed_TrueBtn.transform.Find ("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
		Confirmed_FalseBtn.transform.Find ("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
	}

	/// <summary>
	/// 开启确认面板：是
	/// </summary>
	private void OnClickConfirmed_TrueBtn()
	{
            HeroInfo hero = PlayerData.Me.GetHero();
            // The chapter opened is NowOpenChapterID + 1, not NowChapterID. ChapterScenarioPanel
            // increments NowOpenChapterID once its text has been read.
            hero.MoveState.state = PlayerState.ChapterScenario;

            LoadPanel.AddPanel("ChapterScenarioPanel");
            ChapterScenarioPanel.Me.Init(PlayerData.Me.GetHero().NowOpenChapterID + 1);
            LoadPanel.ClosePanel(name);
	}
	
	/// <summary>
	/// 开启确认面板：否
	/// </summary>
	private void OnClickConfirmed_FalseBtn()
	{
		ConfirmedPanel.gameObject.SetActive(false);
	}
    /// <summary>
    /// Refreshes the countdown and IsOpenTime on every frame while the panel is active, looking up
    /// the chapter definition again each time.
    /// </summary>
    private void Update()
    {
        SetTime();
    }

}
