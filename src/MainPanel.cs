/*
 * Drives the main in-game HUD. Awake caches child widgets by path and takes the hero, world,
 * invasion, full-moon, skin, shop, exploration and lost-land objects from PlayerData. Start lays
 * out the corner groups from the canvas size, writes localized labels, wires the guide and toggle
 * buttons and arranges function slots for the unlocked features. Update then redraws weather,
 * clock, countdowns, guide visibility and hint texts from those cached objects on every frame
 * while TimeSchedule is not paused. Public OnClick methods open other panels through
 * LoadPanel.AddPanel, most of them only when the clock runs and ListenMouseClick accepts clicks,
 * and other scripts reach the instance through MainPanel.Me.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One live instance is reachable as MainPanel.Me. All widget fields below stay null until Awake
/// has run, so other scripts must not call its public methods before this object has awoken.
/// </summary>
public class MainPanel : MonoBehaviour
{		
	/// <summary>
	/// Only LimitShopIsOpen is read, once per unpaused frame, by UpdateLimitShop.
	/// </summary>
	private FileShopInfo ThisFileShopInfo;
	
	/// <summary>
	/// Hero whose Hp, Vigor, Food, BuffDic, ID and MoveState.MapID drive the attribute bars, buff
	/// hints, hero head sprite and the choice between home and outdoor temperature.
	/// </summary>
	private HeroInfo hero;
	/// <summary>
	/// TheWorldTimeLong is the game clock in seconds. It is divided by 86400 for days and by 3600
	/// for hours throughout this class.
	/// </summary>
	private WorldBaseInfo WorldInfor;//世界数据
	/// <summary>
	/// Invasion schedule read every frame by SetHomeInvasionTrans. Its time fields are strings
	/// parsed with long.Parse, so a non-numeric value throws inside Update.
	/// </summary>
	private HomeInvasionInfo hInvasionInfo;
	/// <summary>
	/// Only HeroHeadFrameID is read from it, and 0 means no frame.
	/// </summary>
	private SkinInfo ThisSkinInfo;//皮肤信息类	
	
	/// <summary>
	/// The three corner groups are placed in Start and switched together by Hide, Show and the
	/// Contractility toggles.
	/// </summary>
	private Transform UpLeftTrans;
	private Transform UpRightTrans;
	private Transform DownRightTrans;
	
	/// <summary>
	/// state switches the widget on; StartTime, parsed as a long of seconds, and Continue, in
	/// hours, feed the countdown in FullMoonState.
	/// </summary>
	private FullMoon fullMoon;//满月信息
	private Transform fullMoonTrans;
	
	/// <summary>
	/// Invasion widget. Start mirrors its x across the centre from UpRightTrans.
	/// </summary>
	private Transform HomeInvasionTrans;
	
	/// <summary>
	/// Container whose children are all deleted on every InitBuffHint call.
	/// </summary>
	private Transform BuffHintTrans;
	private Transform BuffHintItemTrans;
	
	/// <summary>
	/// Pop-up function list. OnClickPlot opens it, and most function handlers close it, as do
	/// UpdatePlotState after 10 seconds and CloseRightDownList.
	/// </summary>
	private Transform RightDown_List1;
	
	private Button Attrib_Hp;//生命
	private Button Attrib_Vigor;//元气
	private Button Attrib_Food;//饥饿
	
	private Button World_Season;//季节
	private Button World_Weather;//天气
	private Text World_Time;//时间
	private Text World_Day;//天数
	private Button World_Temp;//温度
	
	private Button Function_Set;
    
	private Button Function_Ad;
	private Button Function_Achievement;
	private Button Function_Notice;
	private Button Function_Bag; 
	private Button Function_Hero;
	private Button Function_Target;
	private Button Function_Artifact;
	private Button Function_LostLand;
	private Button Function_BossOfWorld;
	private Button Function_RankList;
	private Button Function_Plot;
    
	/// <summary>
	/// Quick-access buttons. Their labels come from fixed world-stock description ids, written in
	/// Start and again in ReSetText.
	/// </summary>
	private Button HomeAdornmentBtn;
	private Button ShopBtn;
	private Button LimitShopBtn;
	private Button FeastsGiftBtn;
    
	/// <summary>
	/// Two toggles share OnClickChelunBtn. CloseChilunBtn lives inside the bottom group, while
	/// OpenChilunBtn sits outside it so it stays reachable once that group is hidden.
	/// </summary>
	private Button OpenChilunBtn;
	private Button CloseChilunBtn;
    
	/// <summary>
	/// Guide targets. Clicking one forwards its world position to GuidePanel.Me.OnClickGuide, and
	/// ShowGuide decides on each frame which are visible from the exploration GuideID.
	/// </summary>
	private Button Guide_1;
	private Button Guide_2;
	private Button Guide_3;
	private Button Guide_4;
	private Button Guide_100;	
	private Button Guide_112;
    
	/// <summary>
	/// An arrow rather than a button. UpdateGuide103 turns it on each frame to point at the home
	/// panel image.
	/// </summary>
	private Transform Guide_103;
	
	/// <summary>
	/// Emptied whenever SetUltravioletRayHintText's conditions fail. Its alpha pulses through
	/// Flicker during the sunshine hour.
	/// </summary>
	private Text UltravioletRayHintText;	//紫外线提示
	
	/// <summary>
	/// Exploration progress: GuideID, PassSceneID, OpenFunctionList, the digital desk flags, the
	/// bridge levels and Sunshine_Hour are all read from it.
	/// </summary>
	private ExplorationSchedule ThisExplorationSchedule;
    
	private LostLandInfo ThisLostLandInfo;
    
	/// <summary>
	/// Extra gate checked by the attribute, world and most function handlers. The shop, settings,
	/// ad, plot, rank list and adornment handlers do not check it.
	/// </summary>
	private bool IsCanClickBtn = true;
    
	
	
	/// <summary>
	/// Awake sets this to the most recently awakened instance; Me returns null before that.
	/// </summary>
	static MainPanel ms_me;
	public static MainPanel Me
	{
		get{return ms_me;}
	}
	
	/// <summary>
	/// Time.time at the moment the plot list last opened. UpdatePlotState closes the list once more
	/// than 10 seconds have passed since then.
	/// </summary>
	float ClickPlotTime = 0f;
	
	/// <summary>
	/// Every Find path must exist in the prefab. Find returns null for a missing child, the chained
	/// GetComponent then throws, and the rest of Awake is skipped. DownRightTrans must be found
	/// before RightDown_List1 and CloseChilunBtn are looked up under it.
	/// </summary>
	void Awake()
    {
        ms_me = this;
        UpLeftTrans = transform.Find("UpLeft");
        UpRightTrans = transform.Find("UpRight");
        DownRightTrans = transform.Find("RightDown");
        RightDown_List1 = DownRightTrans.Find("List1");
		
		OpenChilunBtn = transform.Find("chilun").GetComponent<Button>();
		CloseChilunBtn = DownRightTrans.Find("chilun").GetComponent<Button>();
		
		// Each attribute button holds child objects named Text, Image (the fill bar), Hint and
		// BuffHint, which later methods reach by name.
		Attrib_Hp = transform.Find("UpLeft/Hp").GetComponent<Button>();
		Attrib_Vigor = transform.Find("UpLeft/Vigor").GetComponent<Button>();
		Attrib_Food = transform.Find("UpLeft/Food").GetComponent<Button>();
        BuffHintTrans = transform.Find("UpLeft/BuffHintList");
        BuffHintItemTrans = transform.Find("UpLeft/BuffItem");
		
        fullMoonTrans = transform.Find("UpRight/FullMoon");
		World_Season = transform.Find("UpRight/Season").GetComponent<Button>();
		World_Weather = transform.Find("UpRight/Weather").GetComponent<Button>();
		World_Time = transform.Find("UpRight/Time").GetComponent<Text>();
		World_Day = transform.Find("UpRight/Day").GetComponent<Text>();
		World_Temp = transform.Find("UpRight/Temp").GetComponent<Button>();
		
		HomeInvasionTrans = transform.Find("UpRight/HomeInvasion");
        Function_Plot = transform.Find("RightDown/Plot").GetComponent<Button>();
		Function_Set = transform.Find("RightDown/Set").GetComponent<Button>();
		Function_Ad = transform.Find("RightDown/Ad").GetComponent<Button>();
		Function_Achievement = transform.Find("RightDown/Achievement").GetComponent<Button>();
		Function_Notice = transform.Find("RightDown/List1/Notice").GetComponent<Button>();
		Function_Bag = transform.Find("RightDown/Bag").GetComponent<Button>();
		Function_Hero = transform.Find("RightDown/Hero").GetComponent<Button>(); 
		Function_Target = transform.Find("RightDown/List1/Target").GetComponent<Button>(); 
		Function_Artifact = transform.Find("RightDown/Artifact").GetComponent<Button>(); 
		Function_LostLand = transform.Find("RightDown/LostLand").GetComponent<Button>(); 
		Function_BossOfWorld = transform.Find("RightDown/BossOfWorld").GetComponent<Button>();
        Function_RankList = transform.Find("RightDown/RankList").GetComponent<Button>(); 
        
        HomeAdornmentBtn = transform.Find("HomeAdornment").GetComponent<Button>();
        ShopBtn = UpLeftTrans.Find("Shop").GetComponent<Button>(); 
        FeastsGiftBtn = UpLeftTrans.Find("FeastsGift").GetComponent<Button>(); 
        LimitShopBtn = UpLeftTrans.Find("LimitShop").GetComponent<Button>(); 
		
		Guide_1 = transform.Find("Guide_1").GetComponent<Button>();
		Guide_2 = UpLeftTrans.Find("Guide_2").GetComponent<Button>();
		Guide_3 = UpRightTrans.Find("Guide_3").GetComponent<Button>();
		Guide_4 = DownRightTrans.Find("Guide_4").GetComponent<Button>();
		Guide_100 = transform.Find("Guide_100").GetComponent<Button>();
		Guide_112 = transform.Find("Guide_112").GetComponent<Button>();
		
		Guide_103 = transform.Find("Guide_103");
		
		
		// The data objects are fetched once here and then read on every frame. Start and Update
		// depend on them, so PlayerData must already be loaded when this panel awakes.
		hero = PlayerData.Me.GetHero();
		WorldInfor = PlayerData.Me.GetWorldInfo();
		hInvasionInfo = PlayerData.Me.GethomeInvasion();
		fullMoon = PlayerData.Me.GetFullMoon();
		
		
		ThisSkinInfo = PlayerData.Me.GetTHisSkinInfo();
		ThisFileShopInfo = PlayerData.Me.GetThisFileShopInfo();
		ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
		
		ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
		
		UltravioletRayHintText = transform.Find("UltravioletRayHint").GetComponent<Text>();
    }


    /// <summary>
    /// Start runs after every Awake, so the cached fields are ready by the time it runs. Positions
    /// are computed in canvas units from the canvas RectTransform size, not from the screen size.
    /// </summary>
    void Start()
    {
       
        MainApp.Me.IsStart();
       
        
        
		
        // SizeX and SizeY are the canvas size. Every offset below is measured from the centre,
        // using half of these values.
        float SizeX = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
		float SizeY = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
        
        // The left compensation moves the groups inward on the listed device models. The right
        // compensation adds another 50 to the left-side groups when the system reports IsHasNotic.
        float SizeCompensation_Left = 0;
		float SizeCompensation_Right = 0;
        
        //iphoneX适配       		
		if(SystemInfo.deviceModel.Contains("iPhone10,3") || SystemInfo.deviceModel.Contains("iPhone10,6") 
			|| SystemInfo.deviceModel.Contains("iPhone11") || SystemInfo.deviceModel.Contains("iPhone12"))
		{
			SizeCompensation_Left = 50f;
		}
		
		if(PlayerData.Me.GetGSystem().IsHasNotic)
		{
			SizeCompensation_Right = 50f;
		}		
       
		// Worked example on a 1334×750 canvas with both compensations at 0: UpLeft lands at (-535,
		// 325), UpRight at (525, 321) and the bottom group at (0, -325). With a left compensation
		// of 50, UpLeft moves to -485 and UpRight to 475.
		UpLeftTrans.localPosition = new Vector3(-SizeX / 2 + (132 + SizeCompensation_Left + SizeCompensation_Right), SizeY / 2 - 50f);//状态		
		UpRightTrans.localPosition = new Vector3(SizeX / 2 - (142 + SizeCompensation_Left), SizeY / 2 - 54f);//环境
		// Uses the negated UpRight x, so the invasion widget sits at the same inset on the
		// opposite side while keeping its own y.
		HomeInvasionTrans.localPosition = new Vector3(-UpRightTrans.localPosition.x, HomeInvasionTrans.localPosition.y);			
		transform.Find("Retracted").localPosition = new Vector3(SizeX / 2 - (20f + SizeCompensation_Left), SizeY / 2 - 24f);
		DownRightTrans.localPosition = new Vector3(0, -SizeY / 2 + 50f);//功能				
		OpenChilunBtn.transform.localPosition = new Vector3(SizeX / 2 - (32 + SizeCompensation_Left), -SizeY / 2 + 42);
		UltravioletRayHintText.transform.localPosition = new Vector3(-SizeX / 2 + 100, -SizeY / 2 + 130);
		HomeAdornmentBtn.transform.localPosition = new Vector3(-SizeX / 2 + (52 + SizeCompensation_Left + SizeCompensation_Right), -SizeY / 2 + 258);
		
		HomeAdornmentBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(441);
		ShopBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(690);;
		LimitShopBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(432);
       
        // Labels are written before the bars and weather so the first frame already shows
        // localized text. InitBuffHint needs hero.BuffDic to be populated at this point.
        SetAttribName();
        SetButtonName();
        
        InitAttribInfo();
        InitWeather();
        InitTime();
		
		//初始化BUFF提示
        InitBuffHint();
        
        // The hero button sprite follows hero.ID and is resized to the sprite's native size, so
        // its rect depends on the art.
        this.Function_Hero.GetComponent<Image>().sprite = LoadSprite.GetRoleHeadSquare(hero.ID);
        this.Function_Hero.GetComponent<Image>().SetNativeSize();
        
        SetHeroHeadFrame();
        
        FeastsGiftBtn.onClick.AddListener(OnClickFeastsGiftBtn);
        
        Guide_1.onClick.AddListener( ()=>{
		    GuidePanel.Me.OnClickGuide(Guide_1.transform.position);
		}
	    );
	    
	    Guide_2.onClick.AddListener( ()=>{
		    GuidePanel.Me.OnClickGuide(Guide_2.transform.position);
		}
	    );
	    
	    Guide_3.onClick.AddListener( ()=>{
		    GuidePanel.Me.OnClickGuide(Guide_3.transform.position);
		}
	    );
	    
	    Guide_4.onClick.AddListener( ()=>{
		    GuidePanel.Me.OnClickGuide(Guide_4.transform.position);
		}
	    );
	    
	    Guide_100.onClick.AddListener( ()=>{
		    GuidePanel.Me.OnClickGuide(Guide_100.transform.position);
		}
	    );
	    
	    Guide_112.onClick.AddListener( ()=>{
		    GuidePanel.Me.OnClickGuide(Guide_112.transform.position);
		}
	    );
	    
        // Red dots are set only once here. Update does not refresh them, so other code has to call
        // SetRedHint again when task or artifact progress changes.
        SetRedHint();
        
        SetHomeInvasionTrans();
        
        // Both chilun buttons share one toggle. The open button starts hidden because the bottom
        // group starts visible.
        OpenChilunBtn.onClick.AddListener(OnClickChelunBtn);
        CloseChilunBtn.onClick.AddListener(OnClickChelunBtn);
        OpenChilunBtn.gameObject.SetActive(false);
        
        // GetHoliOpenDay must run before the next lines. It is the call that loads
        // holiday_Package_Mall_Def, which the sprite and label lines read and which Update reads
        // on every frame; reading the row first would dereference null.
        HoliOpenDay = GetHoliOpenDay();
        FeastsGiftBtn.transform.GetComponent<Image>().sprite = LoadSprite.Getholiday(holiday_Package_Mall_Def.res);
        FeastsGiftBtn.transform.GetComponent<Image>().SetNativeSize();
        FeastsGiftBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(holiday_Package_Mall_Def.name);
        
        // OpenFuncton shows the unlocked function buttons, and SetFunctionBtnPosition at the end
        // of Start arranges the slots for the same unlock set.
        OpenFuncton();
		
		// The collapse toggles sit on top of their groups, and the bottom one moves right on
		// narrow canvases.
		transform.Find("Contractility_1").localPosition = UpLeftTrans.localPosition;
		transform.Find("Contractility_2").localPosition = UpRightTrans.localPosition;
		// When half the width is under 494, the toggle goes to -SizeX/2 + 513; for example, a
		// 900-wide canvas gives x = 63. Wider canvases place it on the bottom group at x = 0.
		if(SizeX / 2 < 494)
		{
			transform.Find("Contractility_3").localPosition = new Vector3(-SizeX / 2 + 19 + 494, DownRightTrans.localPosition.y);
		}
		else
		{
			transform.Find("Contractility_3").localPosition = DownRightTrans.localPosition;
		}		
		
		SetFunctionBtnPosition();
    }
    //重置本地化文本
    public void ReSetText()
    {
    	// Repeats the label writes from Start and adds the season name, so a language change can
    	// refresh text without rebuilding the panel. InitWeather also rewrites the season name on
    	// every unpaused frame.
    	HomeAdornmentBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(441);
		ShopBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(690);;
		LimitShopBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(432);
		World_Season.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(CSV.season.Get(WorldInfor.SeasonID).season_name);
		
		SetAttribName();
		SetButtonName();
		
	}
    
    
    //设置红点
    public void SetRedHint()
    {
    	//成就或者目标或者每日任务是否完结
		if(TaskbarModule.IsHaveFinishTask())
		{
		    // The red dot is the button's child named Image. Its visibility mirrors the module's
		    // boolean answer each time this method runs.
		    Function_Achievement.transform.Find("Image").gameObject.SetActive(true);
	    }
	    else
	    {
	    	Function_Achievement.transform.Find("Image").gameObject.SetActive(false);
	    }
	    
		//万象奇石是否有进度点
	   	if(ArtifactModule.IsShowMainPanlRedPoint())
	    {
	    	Function_Artifact.transform.Find("Image").gameObject.SetActive(true);
	    }
	    else
	    {
	    	Function_Artifact.transform.Find("Image").gameObject.SetActive(false);
	    }
    }
    
    //初始化英雄头像框
    public void SetHeroHeadFrame()
    {
    	// HeroHeadFrameID 0 means no frame, so the frame image is hidden; any other id loads that
    	// frame's sprite into the same child.
    	if(ThisSkinInfo.HeroHeadFrameID == 0)
		{
			Function_Hero.transform.Find("Image").gameObject.SetActive(false);
		}
		else
		{
			Function_Hero.transform.Find("Image").gameObject.SetActive(true);
			Function_Hero.transform.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetHeadFrame(ThisSkinInfo.HeroHeadFrameID);
		}
    }
    
    //显示向导
    void ShowGuide()
    {
    	// Called on each unpaused frame. Without a GuidePanel, every guide target is hidden.
    	// Otherwise GuideID ≤ 4 shows the four corner targets together, 100 shows Guide_100, 114
    	// shows Guide_112 and 105 shows the Guide_103 arrow, and every other id hides them. For
    	// example, GuideID 3 shows Guide_1 to Guide_4 and hides the rest.
    	if(GuidePanel.Me != null)
    	{
    		if(PlayerData.Me.GetexplorationSchedule().GuideID <= 4)
	        {
	        	Guide_1.gameObject.SetActive(true);
	        	Guide_2.gameObject.SetActive(true);
	        	Guide_3.gameObject.SetActive(true);
	        	Guide_4.gameObject.SetActive(true);
	        }
	        else
	        {
	        	Guide_1.gameObject.SetActive(false);
	        	Guide_2.gameObject.SetActive(false);
	        	Guide_3.gameObject.SetActive(false);
	        	Guide_4.gameObject.SetActive(false);
	        }
	        
	        if(PlayerData.Me.GetexplorationSchedule().GuideID == 100)
	        {
	        	Guide_100.gameObject.SetActive(true);
	        }
	        else
	        {
	        	Guide_100.gameObject.SetActive(false);
	        }
	        
	        if(PlayerData.Me.GetexplorationSchedule().GuideID == 114)
	        {
	        	Guide_112.gameObject.SetActive(true);
	        }
	        else
	        {
	        	Guide_112.gameObject.SetActive(false);
	        }
	        
	        if(PlayerData.Me.GetexplorationSchedule().GuideID == 105)
	        {
	        	Guide_103.gameObject.SetActive(true);
	        }
	        else
	        {
	        	Guide_103.gameObject.SetActive(false);
	        }
    	}
    	else
    	{
    		Guide_1.gameObject.SetActive(false);
	        Guide_2.gameObject.SetActive(false);
	        Guide_3.gameObject.SetActive(false);
	        Guide_4.gameObject.SetActive(false);
	        Guide_100.gameObject.SetActive(false);
	        Guide_103.gameObject.SetActive(false);
	        Guide_112.gameObject.SetActive(false);
    	}
    	
    	
    }
    
    //获取指引的位置
    public Vector3 GetGuidePosition(int GuideID)
    {
    	// Maps a guide step to a world position. Steps 1 to 4 and 100 use their guide buttons, 105
    	// reuses Guide_1, 14 and 32 use the Bag and Achievement buttons, 101 and 113 use the
    	// invasion widget, and 111 uses the first invasion monster.
    	Transform TempTransform = null;
    	if(GuideID == 1)
    	{
    		if(Guide_1 != null)
    		{
    			TempTransform = Guide_1.transform;
    		}
    	}
    	else if(GuideID == 2)
    	{
    		if(Guide_2 != null)
    		{
    			TempTransform = Guide_2.transform;
    		}
    	}
    	else if(GuideID == 3)
    	{
    		if(Guide_3 != null)
    		{
    			TempTransform = Guide_3.transform;
    		}
    	}
    	else if(GuideID == 4)
    	{
    		if(Guide_4 != null)
    		{
    			TempTransform = Guide_4.transform;
    		}
    	}
    	else if(GuideID == 14)
    	{
    		TempTransform = DownRightTrans.Find("Bag");
    	}
    	else if(GuideID == 32)
    	{
    		TempTransform = DownRightTrans.Find("Achievement");
    	}
    	else if(GuideID == 100)
    	{
    		if(Guide_100 != null)
    		{
    			TempTransform = Guide_100.transform;
    		}
    	}
    	else if(GuideID == 101 || GuideID == 113)
    	{
    		TempTransform = UpRightTrans.Find("HomeInvasion");
    	}
    	else if(GuideID == 105)
    	{
    		if(Guide_1 != null)
    		{
    			TempTransform = Guide_1.transform;
    		}
    	}
    	else if(GuideID == 111)
    	{
    		if(Guide_112 != null)
    		{
    			//获取怪物位置
				List<MonsterInfo> monsterList = PlayerData.Me.GetHomeInvasionMonster();
				// Moves Guide_112 onto the first monster's map cell by indexing the map lookup
				// arrays with its grid x and y. An empty monster list or an out-of-range cell
				// throws here.
				Guide_112.transform.localPosition = new Vector3(MapLatticeData.GetMapCheckX()[monsterList[0].x], MapLatticeData.GetMapCheckY()[monsterList[0].y]);
				
				
    			TempTransform = Guide_112.transform;
    		}
    	}
    	
    	if(TempTransform != null)
    	{
    		return TempTransform.position;
    	}
    	else
    	{
    		// Unknown ids and null targets yield this far off-screen point rather than null, so a
    		// caller gets a Vector3 in every case.
    		return new Vector3(-20000, -1000);
    	}
    }
    
    //设置属性的名字
    public void SetAttribName()
    {
    	// Labels come from fixed world-stock description ids; ReSetText calls this method again.
    	Attrib_Hp.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(27);
		Attrib_Vigor.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(28);
		Attrib_Food.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(29);
    }
    
    //设置按钮名字
    private void SetButtonName()
    {
    	// Also fills the three LostLand hint lines under Hint/1 to Hint/3. UpdateLostLandHint
    	// shows them while an exploration is neither ended nor finished.
    	Function_Plot.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1367);
    	Function_Set.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(649);
    	Function_Ad.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1097);
    	Function_Achievement.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(32);
    	Function_Notice.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(33);
    	Function_Bag.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(34);
    	Function_Hero.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(35);;
    	Function_Target.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(36);
    	Function_Artifact.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1173);
    	Function_LostLand.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1162);
        Function_LostLand.transform.Find("Hint/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1278);
    	Function_LostLand.transform.Find("Hint/2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1279);
    	Function_LostLand.transform.Find("Hint/3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1280);
    	Function_BossOfWorld.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1349);
    	Function_RankList.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(401);
    }
    
    //初始化属性栏信息--玩家
    private void InitAttribInfo()
    {
    	// Each bar fills to current over maximum, using Hero.GetHeroAttrib; for example, Hp 50
    	// with a maximum of 200 gives a fillAmount of 0.25. Image clamps fillAmount to the range 0
    	// to 1, so a value above the maximum shows a full bar.
    	float temp_Hp = (float)hero.Hp * 1.0f / Hero.GetHeroAttrib(1);
		float temp_Vigor = (float)hero.Vigor * 1.0f / Hero.GetHeroAttrib(2);
		float temp_Food = (float)hero.Food * 1.0f / Hero.GetHeroAttrib(3);		
		Image temp_Image_Hp = Attrib_Hp.transform.Find("Image").GetComponent<Image>();
		Image temp_Image_Vigor = Attrib_Vigor.transform.Find("Image").GetComponent<Image>();
		Image temp_Image_Food = Attrib_Food.transform.Find("Image").GetComponent<Image>();
		temp_Image_Hp.fillAmount = temp_Hp;
		temp_Image_Vigor.fillAmount = temp_Vigor;
		temp_Image_Food.fillAmount = temp_Food;
    }

    //初始化BUFF提示
    public void InitBuffHint()
    {
    	//初始化坐标值
		int BigNum = -80;
		int SmallNum = 60;
		//初始化BUFF提示
		Attrib_Vigor.transform.Find("BuffHint").gameObject.SetActive(false);
		Attrib_Food.transform.Find("BuffHint").gameObject.SetActive(false);
		World_Temp.transform.Find("BuffHint").gameObject.SetActive(false);
		Attrib_Hp.transform.Find("BuffHint").gameObject.SetActive(false);
		// Deletes every child under BuffHintTrans. Together with the four hints switched off
		// above, this makes each call a full rebuild from hero.BuffDic.
		DeleteNoUsePanel.DeleteChild(BuffHintTrans, string.Empty);
		
		foreach(string key in hero.BuffDic.Keys)
		{
			// BuffDic keys are expected to be numeric strings, and int.Parse throws on any other
			// key.
			int BuffID = int.Parse(key);
			// Only buffs flagged is_disp == 1 light a hint, and the id range picks the bar: 1–5
			// Vigor, 6–10 Food, 21–30 Hp. Ids 11–20 and ids outside 1–30 light nothing; for
			// example, buff 7 turns on the Food hint.
			if(CSV.role_attribute_buff.Get(BuffID).is_disp == 1)
			{
				if(BuffID >= 1 && BuffID <= 5)
				{
					Attrib_Vigor.transform.Find("BuffHint").gameObject.SetActive(true);
					continue;
				}
				else if(BuffID >= 6 && BuffID <= 10)
				{
					Attrib_Food.transform.Find("BuffHint").gameObject.SetActive(true);
					continue;
				}
				else if(BuffID >= 11 && BuffID <= 20)
				{
					continue;
				}
				else if(BuffID >= 21 && BuffID <= 30)
				{
					Attrib_Hp.transform.Find("BuffHint").gameObject.SetActive(true);
					continue;
				}
			}
		}
    }
    
    //更新生命属性(拥有英雄才更新)
    public void UpdateAttrib_Hp()
    {
    	// Uses the same ratio as InitAttribInfo and also shows the Hp bar's Hint child, which no
    	// method here hides again.
    	float temp_Hp = (float)hero.Hp * 1.0f / Hero.GetHeroAttrib(1);
		Image temp_Image_Hp = Attrib_Hp.transform.Find("Image").GetComponent<Image>();
		temp_Image_Hp.fillAmount = temp_Hp;
		
		Attrib_Hp.transform.Find("Hint").gameObject.SetActive(true);
    }
    
    //更新元气属性(拥有英雄才更新)
    public void UpdateAttrib_Vigor()
    {
    	// Same as the Hp update, applied to Vigor against attribute 2, and it also shows the Vigor
    	// Hint child.
    	float temp_Vigor = (float)hero.Vigor * 1.0f / Hero.GetHeroAttrib(2);
		Image temp_Image_Vigor = Attrib_Vigor.transform.Find("Image").GetComponent<Image>();
		temp_Image_Vigor.fillAmount = temp_Vigor;
		
		Attrib_Vigor.transform.Find("Hint").gameObject.SetActive(true);
    }
    
    //更新饥饿属性(拥有英雄才更新)
    public void UpdateAttrib_Food()
    {
    	// Same as the Hp update, applied to Food against attribute 3, and it also shows the Food
    	// Hint child.
    	float temp_Food = (float)hero.Food * 1.0f / Hero.GetHeroAttrib(3);
		Image temp_Image_Food = Attrib_Food.transform.Find("Image").GetComponent<Image>();
		temp_Image_Food.fillAmount = temp_Food;
		
		Attrib_Food.transform.Find("Hint").gameObject.SetActive(true);
    }
    
    //初始化天气--世界
    public void InitWeather()
    {
    	// Runs on every unpaused frame from Update, so the season sprite, season name, weather
    	// sprite and temperature always reflect WorldInfor. Sprite names are Season_ or Weather_
    	// followed by the id.
    	World_Season.GetComponent<Image>().sprite = LoadSprite.GetMainPanel("Season_" + WorldInfor.SeasonID);
    	World_Season.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(CSV.season.Get(WorldInfor.SeasonID).season_name);
    	
    	World_Weather.GetComponent<Image>().sprite = LoadSprite.GetMainPanel("Weather_" + WorldInfor.WeatherID);
    	
    	//判断是在家园还是野外
    	if(hero.MoveState.MapID == 1000)
    	{
    		// Map 1000 and map 101 both show the home temperature, and every other map shows the
    		// outdoor value.
    		World_Temp.transform.Find("Text").GetComponent<Text>().text = WorldInfor.Temperature_Home + "℃";
    	}
    	else if(hero.MoveState.MapID == 101)
    	{
    		World_Temp.transform.Find("Text").GetComponent<Text>().text = WorldInfor.Temperature_Home + "℃";
    	}
    	else
    	{
    		World_Temp.transform.Find("Text").GetComponent<Text>().text = WorldInfor.Temperature_Out + "℃";
    	}
    	
    	
    	
    }
    
    //初始化时间--游戏时间
    public void InitTime()
    {
    	// The day count comes from integer division into whole days; for example, TheWorldTimeLong
    	// 190000 shows day 2.
    	World_Day.text = string.Format(DescFormat.GetWorldStockDesc(30), WorldInfor.TheWorldTimeLong / 86400);
    	World_Time.text = TimeFormat.GetTimeFormat_1(WorldInfor.TheWorldTimeLong,"时分", ":");
    }
    
    //更新游戏时间
    private void UpdateTime()
    {    	
    	// Reads the minute from the part after the colon in the formatted time and refreshes day
    	// and clock only on multiples of ten. The clock therefore moves in 10-minute steps: 08:30
    	// updates, while 08:31 through 08:39 keep showing 08:30. The formatted text must contain a
    	// colon, or Split(':')[1] throws.
    	string temp_time = TimeFormat.GetTimeFormat_1(WorldInfor.TheWorldTimeLong, "时分", ":");
    	int m = int.Parse(temp_time.Split(':')[1]);
    	if(m % 10 == 0)
    	{
    		World_Day.text = string.Format(DescFormat.GetWorldStockDesc(30), WorldInfor.TheWorldTimeLong / 86400);
    		World_Time.text = temp_time;
    	}
    }
    
    //限时小店  
    private void UpdateLimitShop()
    {
    	// Visibility follows ThisFileShopInfo.LimitShopIsOpen on each unpaused frame.
    	if(ThisFileShopInfo.LimitShopIsOpen)
    	{
    		LimitShopBtn.gameObject.SetActive(true);
    	}
    	else
    	{
    		LimitShopBtn.gameObject.SetActive(false);
    	}
    }
    
    //更新满月活动剩余时间
    void FullMoonState()
    {
    	if(fullMoon.state == true)
    	{
    		fullMoonTrans.gameObject.SetActive(true);
    		
    		// Remaining seconds equal Continue hours minus the time elapsed since StartTime. For
    		// example, Continue 2, StartTime 1000 and clock 4600 give 7200 − 3600 = 3600, and an
    		// overrun is clamped to 0.
    		long RemainderTime = fullMoon.Continue * 3600 - (WorldInfor.TheWorldTimeLong - long.Parse(fullMoon.StartTime));
    		if(RemainderTime < 0)
    		{
    			RemainderTime = 0;
    		}
    		string temp_time = TimeFormat.GetTimeFormat_1(RemainderTime, "时分", ":");
    		int m = int.Parse(temp_time.Split(':')[1]);
    		Text fullMoonText = fullMoonTrans.Find("Image/Text").GetComponent<Text>();
    		// Like the clock, the label refreshes on 10-minute marks. Between marks it is written
    		// only while it still holds the placeholder New Text, which fills it on the first
    		// frame.
    		if(m % 10 == 0)
    		{
    			
    			fullMoonText.text = DescFormat.GetWorldStockDesc(603) + " " + temp_time;
    		}
    		else
    		{
    			if(fullMoonText.text == "New Text")
    			{
    				fullMoonText.text = DescFormat.GetWorldStockDesc(603) + " " + temp_time;
    			}
    		}
    	}
    	else
    	{
    		fullMoonTrans.gameObject.SetActive(false);
    	}
    }
    
    //关闭右侧列表
    public void CloseRightDownList()
    {
    	// Also called by UpdatePlotState on timeout or on an outside click.
    	RightDown_List1.gameObject.SetActive(false);
    }
    
    //点击生命栏
    public void OnClickHp()
    {
    	// The attribute and world handlers share this gate: the clock is not paused,
    	// ListenMouseClick accepts clicks and IsCanClickBtn is set. The Init argument picks the
    	// MainAttribInfoPanel entry: 1 Hp, 2 Vigor, 3 Food, 4 season, 5 weather, 6 temperature, 7
    	// time.
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
	    	LoadPanel.AddPanel("MainAttribInfoPanel");
	    	MainAttribInfoPanel.Me.Init(1);	
    	}
    }
    //点击元气栏
    public void OnClickVigor()
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
	    	LoadPanel.AddPanel("MainAttribInfoPanel");
	    	MainAttribInfoPanel.Me.Init(2);
    	}
    }
    //点击饥饿栏
    public void OnClickFood()
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
	    	LoadPanel.AddPanel("MainAttribInfoPanel");
	    	MainAttribInfoPanel.Me.Init(3);
    	}
    }
    //点击季节
    public void OnClickSeason()
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
	    	LoadPanel.AddPanel("MainAttribInfoPanel");
	    	MainAttribInfoPanel.Me.Init(4);
    	}
    }
    //点击天气
    public void OnClickWeather()
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
	    	LoadPanel.AddPanel("MainAttribInfoPanel");
	    	MainAttribInfoPanel.Me.Init(5);
    	}
    }
    //点击温度
    public void OnClickTemp()
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
	    	LoadPanel.AddPanel("MainAttribInfoPanel");
	    	MainAttribInfoPanel.Me.Init(6);
    	}
    }
    //点击时间
    public void OnClickTime()
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
	    	LoadPanel.AddPanel("MainAttribInfoPanel");
	    	MainAttribInfoPanel.Me.Init(7);
    	}
    }
    
    //点击人物
    public void OnClickHero()
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
        	// Hero and bag open the same PlayerInfoPanel with different Init values, 1 and 3.
        	// OnClickLifeBuffIcon also uses 1.
        	RightDown_List1.gameObject.SetActive(false);
        	
	    	LoadPanel.AddPanel("PlayerInfoPanel");
	    	PlayerInfoPanel.Me.Init(1);
    	}
    }
    //点击背包
    public void OnClickBag()
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
        	RightDown_List1.gameObject.SetActive(false);
        	
	    	LoadPanel.AddPanel("PlayerInfoPanel");
	    	PlayerInfoPanel.Me.Init(3);
    	}
    }
    //点击试炼
    public void OnClickLostLand()
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
      	  RightDown_List1.gameObject.SetActive(false);
        	
		    // The unlock condition is having passed the map stored in function_open_para1 of
		    // function_open_def row 1.
		    int OpenFunctionMapID = CSV.function_open_def.Get(1).function_open_para1;
		    if(ThisExplorationSchedule.PassSceneID.Contains(OpenFunctionMapID))
		    {
		    	// On the home panel, the explore entry opens only while no invasion is in
		    	// progress; during one, the click does nothing. Away from home, an ended run opens
		    	// LostLandPanel; otherwise rewards are concluded before the explore panel opens.
		    	if(HomePanel.Me != null)
		    	{
		    		if(PlayerData.Me.GethomeInvasion().InvasionIsHappen == false)
		    		{
		    			LoadPanel.AddPanel("GoToLostLandPanel");
		    		}
		    	}
		    	else
		    	{
		    		if(PlayerData.Me.GetThisLostLandInfo().IsEndExplore)
		    		{
		    			LoadPanel.AddPanel("LostLandPanel");
		    		}
		    		else
		    		{
		    			LostLandModule.ConclusionExploreReward();
        		
				    	LoadPanel.AddPanel("LostLandExplorePanel");
		    		}
		    	}
		    	
	        	
		    }
		    else
		    {
		    	LoadPanel.AddPanel("ShowHintInfoPanel");
				// While locked, a hint panel names the instance that must be passed, by formatting
				// description 1350 with that instance's name.
				ShowHintInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(689), string.Format(DescFormat.GetWorldStockDesc(1350), DescFormat.GetDesc(CSV.instance_def.Get(OpenFunctionMapID).instance_name)), true);
		    }
    	}
    }
    //点击奇石
    public void OnClickArtifact()
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
	     	RightDown_List1.gameObject.SetActive(false);
        	
	    	// Artifact uses row 2 of function_open_def, with the same locked-hint flow as
	    	// LostLand.
	    	int OpenFunctionMapID = CSV.function_open_def.Get(2).function_open_para1;
	    	if(ThisExplorationSchedule.PassSceneID.Contains(OpenFunctionMapID))
	    	{
	    		LoadPanel.AddPanel("ArtifactPanel");
	    	}
	    	else
	    	{
	    		LoadPanel.AddPanel("ShowHintInfoPanel");
				ShowHintInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(689), string.Format(DescFormat.GetWorldStockDesc(1350), DescFormat.GetDesc(CSV.instance_def.Get(OpenFunctionMapID).instance_name)), true);
	    	}
    	}
    }
    //点击世界boos
    public void OnClickBossOfWorld()
    {
    	// World boss also refuses clicks during a home invasion, and its unlock map comes from
    	// unlock_map in Boss_of_World_def row 1.
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn && !PlayerData.Me.GethomeInvasion().InvasionIsHappen)
        {
        	RightDown_List1.gameObject.SetActive(false);
        	
	    	int OpenFunctionMapID = CSV.Boss_of_World_def.Get(1).unlock_map;
	    	if(ThisExplorationSchedule.PassSceneID.Contains(OpenFunctionMapID))
	    	{
	    		LoadPanel.AddPanel("BossOfWorldPanel");
	    	}
	    	else
	    	{
	    		LoadPanel.AddPanel("ShowHintInfoPanel");
				ShowHintInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(689), string.Format(DescFormat.GetWorldStockDesc(1350), DescFormat.GetDesc(CSV.instance_def.Get(OpenFunctionMapID).instance_name)), true);
	    	}
    	}
    }
    //点击排行榜
    public void OnClickRankList()
    {
    	// Rank list skips the IsCanClickBtn gate used by the handlers above.
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick())
        {
        	RightDown_List1.gameObject.SetActive(false);
        	
	    	LoadPanel.AddPanel("RankListPanel");
    	}
    }
    
    //点击生存BUFF
    public void OnClickLifeBuffIcon()
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
	    	LoadPanel.AddPanel("PlayerInfoPanel");
	    	PlayerInfoPanel.Me.Init(1);
    	}
    }
    //点击满月图标
    public void OnClickFullMoon()
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
	    	LoadPanel.AddPanel("FullMoonDescPanel");
    	}
    }
    
    //点击通知
    public void OnClickNotice()
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
        	RightDown_List1.gameObject.SetActive(false);
        	
	    	// Despite the Notice button name, this opens DebrisPanel.
	    	LoadPanel.AddPanel("DebrisPanel");
    	}
    }
    
    //点击成就
    public void OnClickAchievement()
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
        	RightDown_List1.gameObject.SetActive(false);
        	
	    	LoadPanel.AddPanel("AchievementPanel");
    	}
    }

	//////////////////点击目标
	public void OnClickMainTarget()
	{
		if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
		{
		    RightDown_List1.gameObject.SetActive(false);

		    LoadPanel.AddPanel("MainTargetPanel");
		}
	}
	
	//点击入侵提示
	public void OnClickHomeInvasion()
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {	
        	// AddPanel is followed by Init on the panel's Me; the same order is kept in the other
        	// handlers that initialize a panel.
        	LoadPanel.AddPanel("HomeInvasionHintPanel");
	    	HomeInvasionHintPanel.Me.Init();
    	}
    }
    
    //主界面隐藏功能
	public void Hide()
	{
		// Hide and Show switch the three groups and the Retracted arrow. They leave the chilun,
		// adornment, feast and ultraviolet widgets as they are.
		UpLeftTrans.gameObject.SetActive(false);
		UpRightTrans.gameObject.SetActive(false);
		DownRightTrans.gameObject.SetActive(false);
		transform.Find("Retracted").gameObject.SetActive(false);
	}
	
	//主界面显示功能
	public void Show()
	{
		UpLeftTrans.gameObject.SetActive(true);
		UpRightTrans.gameObject.SetActive(true);
		DownRightTrans.gameObject.SetActive(true);
		transform.Find("Retracted").gameObject.SetActive(true);
	}
    
    //点击暂停
    public void OnClickStop()
    {
    	// Checks only ListenMouseClick, not the pause state, because this control flips pause.
    	// Pausing opens PausePanel, and resuming restores the Stop sprite.
    	if(ListenMouseClick.Me.GetButtonIsCanClick())
    	{
	    	if(TimeSchedule.Me.GetIsTimeOut() == false)
	        {	        	
		    	TimeSchedule.Me.SetIsTimeOut(true);
		    	LoadPanel.AddPanel("PausePanel");
	    	}
	    	else
	    	{		    	
		    	TimeSchedule.Me.SetIsTimeOut(false);
		    	UpRightTrans.Find("Stop").GetComponent<Image>().sprite = LoadSprite.GetCommen("Stop");
	    	}
    	}
    }
    
    //点击开关隐藏
    public void OnClickRetracted()
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick())
        {
        	// Toggles only the top-right group. The arrow rotates to 180° while the group is
        	// hidden and back to 0 when it is shown.
        	if(UpRightTrans.gameObject.activeSelf)
        	{
        		UpRightTrans.gameObject.SetActive(false);
        		transform.Find("Retracted").localEulerAngles = new Vector3(0, 0, 180);
        	}
        	else
        	{
        		UpRightTrans.gameObject.SetActive(true);
        		transform.Find("Retracted").localEulerAngles = new Vector3(0, 0, 0);
        	}
    	}
    }
    
    //点击商店
    public void OnClickShop()
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick())
        {	
	    	LoadPanel.AddPanel("ShopPanel");
	    	// ShopPanel.Init(1, 1) here and Init(1, 4) in OnClickLimitShop open the same panel
	    	// with different second arguments.
	    	ShopPanel.Me.Init(1, 1);
    	}
    }
    
    //点击剧情
    public void OnClickPlot()
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick())
        {		    
	    	// A second click closes the list. Opening it records Time.time for the 10-second
	    	// auto-close and aligns the list under the Plot button's x.
	    	if(RightDown_List1.gameObject.activeSelf)
	        {
	        	RightDown_List1.gameObject.SetActive(false);
	        }
	        else
	        {	        	
	        	ClickPlotTime = Time.time;
		    	RightDown_List1.localPosition = new Vector3(Function_Plot.transform.localPosition.x, RightDown_List1.localPosition.y);
		    	RightDown_List1.gameObject.SetActive(true);
	    	}
    	}
    }
    
    //点击设置
    public void OnClickSet()
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick())
        {
        	RightDown_List1.gameObject.SetActive(false);
        	
	    	LoadPanel.AddPanel("SystemPanel");
    	}
    }
    
    //点击广告
    public void OnClickAd()
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick())
        {	
        	RightDown_List1.gameObject.SetActive(false);
        	
	    	LoadPanel.AddPanel("AttribAdsPanel");
    	}
    }
    
    //限时小店
    public void OnClickLimitShop()
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick())
        {
	    	LoadPanel.AddPanel("ShopPanel");
	    	ShopPanel.Me.Init(1, 4);
    	}
    }
    
    //点击按钮行列
    public void OnClickContractility(GameObject btn)
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick())
        {
        	// The clicked object's name picks the group by substring, tested in the order 1, 2, 3.
        	// Start places Contractility_1 to Contractility_3 on those groups, and a name holding
        	// several digits matches the first test that fits.
        	if(btn.name.Contains("1"))
	        {
	        	if(UpLeftTrans.gameObject.activeSelf)
	        	{
	        		UpLeftTrans.gameObject.SetActive(false);
	        	}
	        	else
	        	{
	        		UpLeftTrans.gameObject.SetActive(true);
	        	}
	        }
	        else if(btn.name.Contains("2"))
	        {
	        	if(UpRightTrans.gameObject.activeSelf)
	        	{
	        		UpRightTrans.gameObject.SetActive(false);
	        	}
	        	else
	        	{
	        		UpRightTrans.gameObject.SetActive(true);
	        	}
	        }
	        else if(btn.name.Contains("3"))
	        {
	        	if(DownRightTrans.gameObject.activeSelf)
	        	{
	        		DownRightTrans.gameObject.SetActive(false);
	        	}
	        	else
	        	{
	        		DownRightTrans.gameObject.SetActive(true);
	        	}
	        }
       	}
    }
    
    //点击家园装饰按钮
    public void OnClickHomeAdornment()
    {
    	if(TimeSchedule.Me.GetIsTimeOut() == false && ListenMouseClick.Me.GetButtonIsCanClick())
        {    		
    		LoadPanel.AddPanel("HomeAdornmentPanel");
    	}
    }
    
    
    // ======================= ↓箭头信息================================
    
    //更新箭头
    void UpdateGuide103()
    {
    	// Runs only while the arrow is shown and a HomePanel exists. The arrow's right axis is set
    	// to the unit vector from the fixed point (-250, 380) to the home panel Image's local
    	// position; for example, an image at (-250, 0) gives (0, -1) and points the arrow down.
    	if(Guide_103.gameObject.activeSelf && HomePanel.Me != null)
    	{
    		Transform TempPanel = LoadPanel.GetPanelTrans("HomePanel").Find("Image");
    		Vector3 DrectionV = (TempPanel.localPosition - new Vector3(-250, 380)).normalized;
    		Guide_103.right = DrectionV;
    	}
    }
    
    
    // ======================= ↓入侵信息=================================
    
    private void SetHomeInvasionTrans()
    {
    	//设置图标
		CSV.animal_attack_days_content animal_attack_days_content_def = CSV.animal_attack_days_content.Get(hInvasionInfo.ContentTabID);
		// The icon is the monster of the current attack-days content row, loaded by its res_id.
		HomeInvasionTrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetUnitPicture(""+CSV.monster_def.Get(animal_attack_days_content_def.monster_id).res_id);
    	//设置文本
    	if(!hInvasionInfo.InvasionIsHappen)
    	{    		
    		//首次入侵提示
    		if(hInvasionInfo.InvasionTimes > 1 && hInvasionInfo.InvasionTimes < 5 && !TaskbarModule.TaskTipsIsFinish(hInvasionInfo.InvasionTimes - 1))
    		{
    			// For invasion counts 2 to 4, until the tip task for the previous count is
    			// finished, a fixed text with a full slider replaces the countdown.
    			HomeInvasionTrans.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(664);
				HomeInvasionTrans.Find("Slider").GetComponent<Image>().fillAmount = 1;
				HomeInvasionTrans.Find("Hint").GetComponent<Text>().text = string.Empty;
    		}
    		else
    		{
	    		// Seconds until the next invasion. The slider shows the elapsed share of CDTime
	    		// hours: CDTime 24 with 21600 s left gives (86400 − 21600) / 86400 = 0.75, and the
	    		// text shows day 0 and 6:0, because hours and minutes are not zero-padded.
	    		long wssj = long.Parse(hInvasionInfo.NextHappenTime) - WorldInfor.TheWorldTimeLong;
				if(wssj > 0)
				{
					float SliderPercent = (hInvasionInfo.CDTime * 3600 - wssj) * 1f / (hInvasionInfo.CDTime * 3600);
					long TempSliderDay = (long)(wssj / 86400);
					long TempSliderHour = (long)((wssj % 86400) / 3600);
					long TempSliderMinute = (long)((wssj % 86400 % 3600) / 60);
					HomeInvasionTrans.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1368) + TempSliderDay + DescFormat.GetWorldStockDesc(686) + " " + TempSliderHour + ":" + TempSliderMinute;
					HomeInvasionTrans.Find("Slider").GetComponent<Image>().fillAmount = SliderPercent;
					HomeInvasionTrans.Find("Hint").GetComponent<Text>().text = string.Empty;
				}
				else
				{
					// The countdown is over but the invasion has not started, so the countdown
					// text clears and the hint takes over.
					HomeInvasionTrans.Find("Text").GetComponent<Text>().text = string.Empty;
					HomeInvasionTrans.Find("Slider").GetComponent<Image>().fillAmount = 1f;
					
					string TempHintText = string.Empty;
					if(hInvasionInfo.InvasionTimes == 1)
					{
						// The first invasion shows one of two fixed hints, depending on whether
						// the home panel is open.
						if(HomePanel.Me == null)
						{
							TempHintText = DescFormat.GetWorldStockDesc(617);
						}
						else
						{
							TempHintText = DescFormat.GetWorldStockDesc(229);
						}
					}
					else
					{
						//计算危机警告剩余时间
						long WarnTime_Warn = (hInvasionInfo.WarnTime * 3600) - (WorldInfor.TheWorldTimeLong - long.Parse(hInvasionInfo.NextHappenTime));
						
						TempHintText = DescFormat.GetWorldStockDesc(618) + TimeFormat.GetTimeFormat_2(WarnTime_Warn, "时分");
					}
					// Writes the hint only when it changed, which avoids a text rebuild on every
					// frame.
					if(TempHintText != HomeInvasionTrans.Find("Hint").GetComponent<Text>().text)
					{
						HomeInvasionTrans.Find("Hint").GetComponent<Text>().text = TempHintText;
					}
				}
			}
    	}
    	else
    	{
    		// During an invasion, the text counts down to HappenTime plus ContinueTime hours and
    		// the slider empties.
    		long wssj = long.Parse(hInvasionInfo.HappenTime) + hInvasionInfo.ContinueTime * 3600 - WorldInfor.TheWorldTimeLong;
    		HomeInvasionTrans.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(602) + TimeFormat.GetTimeFormat_1(wssj, "时分", string.Empty);
			HomeInvasionTrans.Find("Slider").GetComponent<Image>().fillAmount = 0f;
			HomeInvasionTrans.Find("Hint").GetComponent<Text>().text = string.Empty;
    	}
    }
    
    //家园装饰显示
    private void SetHomeAdornmentBtn()
    {
    	// The adornment button is visible exactly while HomeFunctionPanel.Me exists.
    	if(HomeFunctionPanel.Me != null)
    	{
    		HomeAdornmentBtn.gameObject.SetActive(true);
    	}
    	else
    	{
    		HomeAdornmentBtn.gameObject.SetActive(false);
    	}
    }
    
    private void OnClickChelunBtn()
    {
    	// Hiding the bottom group shows OpenChilunBtn so the group can be reopened, and showing
    	// the group hides that button again.
    	if(DownRightTrans.gameObject.activeSelf)
    	{
    		DownRightTrans.gameObject.SetActive(false);
    		OpenChilunBtn.gameObject.SetActive(true);
    	}
    	else
    	{
    		DownRightTrans.gameObject.SetActive(true);
    		OpenChilunBtn.gameObject.SetActive(false);
    	}
    }
              
    private void OnClickFeastsGiftBtn()
    {
    	// Checks only ListenMouseClick, so the feast gift panel also opens while the clock is
    	// paused.
    	if(ListenMouseClick.Me.GetButtonIsCanClick())
    	{
	    	LoadPanel.AddPanel("FeastsGiftPanel");
    	}
    }
    
    private void SetUltravioletRayHintText()
    {
    	// Applies only once all three digital desks are active and the bridge is below its maximum
    	// level. Otherwise the text is cleared and, with IsTextFlicker unchanged, its alpha
    	// follows the last flicker state.
    	if(ThisExplorationSchedule.IsActivateDigitalDesk_1 && ThisExplorationSchedule.IsActivateDigitalDesk_2 && ThisExplorationSchedule.IsActivateDigitalDesk_3
    		 && ThisExplorationSchedule.BridgeLv < ThisExplorationSchedule.MaxBridgeLv)
    	{
    		long TheWorldTimeLong = WorldInfor.TheWorldTimeLong;
    		// Hour of the game day; for example, clock 36000 gives hour 10.
    		long HourTime = TheWorldTimeLong % 86400 / 3600;
    		if(HourTime == ThisExplorationSchedule.Sunshine_Hour)
	        {
	            // Inside the sunshine hour itself, the text shows a zero remaining time followed
	            // by description 674 and turns flickering on.
	            string RemainTime = TimeFormat.GetTimeFormat_2(0, "时分");
	            UltravioletRayHintText.text = DescFormat.GetWorldStockDesc(673) + RemainTime + DescFormat.GetWorldStockDesc(674);
	            IsTextFlicker = true;
	        }
	        else
	        {
	            long temp_time = 0;
	            // Seconds until the next sunshine hour. With Sunshine_Hour 12 at 10:00 (36000 s
	            // into the day), this is 43200 − 36000 = 7200. At 14:00 (50400 s) it wraps to the
	            // next day: 86400 − 50400 + 43200 = 79200.
	            if(HourTime < ThisExplorationSchedule.Sunshine_Hour)
	            {
	            	temp_time = ThisExplorationSchedule.Sunshine_Hour * 3600 - (TheWorldTimeLong % 86400);
	            }
	            else
	            {
	            	temp_time = 86400 - TheWorldTimeLong % 86400 + (ThisExplorationSchedule.Sunshine_Hour * 3600);	
	            }
	            
	            string RemainTime = TimeFormat.GetTimeFormat_2(temp_time, "时分");
	            UltravioletRayHintText.text = DescFormat.GetWorldStockDesc(673) + RemainTime;
	            IsTextFlicker = false;
	        }
    	}
    	else
    	{
    		UltravioletRayHintText.text = string.Empty;
    	}
    	
    	if(IsTextFlicker)
        {
            Flicker();
        }
        else
        {
            // Leaving the flicker state forces alpha back to 1, so the text does not stay half
            // faded.
            UltravioletRayHintText.color = new Color(UltravioletRayHintText.color.r, UltravioletRayHintText.color.g, UltravioletRayHintText.color.b, 1f);
        }
    }
    
    /// <summary>
    /// Ping-pongs the alpha by FlickerSpeed per second; at 1.5, a full fade from 1 to 0 takes about
    /// 0.67 s. IsFlicker holds the direction: false brightens until alpha reaches 1, and true dims
    /// until it reaches 0.
    /// </summary>
    private void Flicker()
    {
        if(!IsFlicker)
        {
            UltravioletRayHintText.color = new Color(UltravioletRayHintText.color.r, UltravioletRayHintText.color.g, UltravioletRayHintText.color.b, UltravioletRayHintText.color.a + FlickerSpeed * Time.deltaTime);
            if(UltravioletRayHintText.color.a >= 1f)
            {
                IsFlicker = true;
            }
        }
        else
        {
            UltravioletRayHintText.color = new Color(UltravioletRayHintText.color.r, UltravioletRayHintText.color.g, UltravioletRayHintText.color.b, UltravioletRayHintText.color.a - FlickerSpeed * Time.deltaTime);
            if(UltravioletRayHintText.color.a <= 0f)
            {
                IsFlicker = false;
            }
        }
    }
    
    private void UpdateLostLandHint()
    {
    	// Three states. An ended run shows the plain label. A finished run, by flag or by the
    	// LostLandModule check, shows the label plus the red point. Otherwise the in-progress hint
    	// lines are shown.
    	if(ThisLostLandInfo.IsEndExplore)
    	{
    		Function_LostLand.transform.Find("Text").gameObject.SetActive(true);
    		Function_LostLand.transform.Find("Image").gameObject.SetActive(false);
    		Function_LostLand.transform.Find("Hint").gameObject.SetActive(false);
    		Function_LostLand.transform.Find("RedPoint").gameObject.SetActive(false);
    	}
    	else if(ThisLostLandInfo.IsFinishExplore || LostLandModule.IsFinishExplor())
    	{
    		Function_LostLand.transform.Find("Text").gameObject.SetActive(true);
    		Function_LostLand.transform.Find("Image").gameObject.SetActive(false);
    		Function_LostLand.transform.Find("RedPoint").gameObject.SetActive(true);
    		Function_LostLand.transform.Find("Hint").gameObject.SetActive(false);
    	}
    	else
    	{
	    	Function_LostLand.transform.Find("Text").gameObject.SetActive(false);
    		Function_LostLand.transform.Find("Image").gameObject.SetActive(false);
    		Function_LostLand.transform.Find("Hint").gameObject.SetActive(true);
    		Function_LostLand.transform.Find("RedPoint").gameObject.SetActive(false);
    	}
    }
    
    private int GetHoliOpenDay()
	{
		// Loads the holiday row for the login festival id into the field used by Start and Update.
		// Element 1 of holiday_start_time selects one of two fixed base day numbers, and element 2
		// is added to it; any other value in element 1 returns 0.
		holiday_Package_Mall_Def = CSV.holiday_package_mall_def.Get(PlayerData.Me.GetGSystem().LoginCallBack.FestivalID);
		if(holiday_Package_Mall_Def.holiday_start_time[ 1 ]==1)
		{
			return 18627+holiday_Package_Mall_Def.holiday_start_time[ 2 ];
		}else if(holiday_Package_Mall_Def.holiday_start_time[ 1 ]==2)
		{
			return 18658+holiday_Package_Mall_Def.holiday_start_time[ 2 ];
		}
		else
			return 0;
	}

    //开启功能
    public void OpenFuncton()
    {
    	// Function ids 1, 2 and 3 unlock LostLand, Artifact and the world boss. Each button shows
    	// only while its id is in OpenFunctionList, and the method is public so the check can be
    	// repeated.
    	if(ThisExplorationSchedule.OpenFunctionList.Contains(1))
    	{
    		Function_LostLand.gameObject.SetActive(true);
    	}
    	else
    	{
    		Function_LostLand.gameObject.SetActive(false);
    	}
	    	
    	if(ThisExplorationSchedule.OpenFunctionList.Contains(2))
    	{
    		Function_Artifact.gameObject.SetActive(true);
    	}
    	else
    	{
    		Function_Artifact.gameObject.SetActive(false);
    	}   	  
    	
    	if(ThisExplorationSchedule.OpenFunctionList.Contains(3))
    	{
    		Function_BossOfWorld.gameObject.SetActive(true);
    	}
    	else
    	{
    		Function_BossOfWorld.gameObject.SetActive(false);
    	}  
    }
    
    //更新功能界面打开状态
    private void UpdatePlotState()
    {
    	// Closes the open list on a mouse press when ListenMouseClick.CloseHomeFunctionList
    	// agrees, or once 10 s have passed since ClickPlotTime.
    	if(RightDown_List1.gameObject.activeSelf)
    	{
    		//剧情列表显示10秒
    		if(Input.GetMouseButtonDown(0) && ListenMouseClick.Me.CloseHomeFunctionList())
    		{
    			CloseRightDownList();
    		}
    		
    		if(Time.time - ClickPlotTime > 10)
    		{
    			CloseRightDownList();
    		}
    	}
    }
    
    //功能右边栏的位置
    private float RightDownFunctionBoxPosition(int BoxID)
    {
    	// Nine x slots from left to right, indexes 0 to 8; any other index returns 0.
    	switch(BoxID)
    	{
    		case 0: return -318.3f; 
    		case 1: return -235.6f; 
    		case 2: return -154.8f; 
    		case 3: return -75.1f; 
    		case 4: return 7.3f; 
    		case 5: return 86.4f; 
    		case 6: return 160.9f; 
    		case 7: return 246.2f; 
    		case 8: return 323.7f; 
    		default: return 0;
    	}
    }
    
    //修改右侧按钮位置
    public void SetBtnPosition(int BtnID)
    {
    	// Only x changes: y is kept and z is set to 0. Layout 0 places six buttons, 1 adds
    	// LostLand at slot 4, 2 adds LostLand and Artifact, and 3 also puts the world boss in slot
    	// 4. Layouts 0 and 2 shift the buttons by temp_V = (86.4 − (−75.1)) / 4 = 40.375; for
    	// example, Plot in layout 0 sits at −235.6 + 40.375 = −195.225.
    	if(BtnID == 0)
    	{
    		float temp_V = (RightDownFunctionBoxPosition(5) - RightDownFunctionBoxPosition(3)) / 4;
    		Function_Plot.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(1) + temp_V, Function_Plot.transform.localPosition.y, 0);
    		Function_Achievement.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(2) + temp_V, Function_Achievement.transform.localPosition.y, 0);
    		Function_Ad.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(3) + temp_V, Function_Ad.transform.localPosition.y, 0);
    		Function_RankList.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(5) - temp_V, Function_RankList.transform.localPosition.y, 0);
    		Function_Bag.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(6) - temp_V, Function_Bag.transform.localPosition.y, 0);
    		Function_Set.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(7) - temp_V, Function_Set.transform.localPosition.y, 0);
    	}
    	else if(BtnID == 1)
    	{
    		float temp_V = 0;
    		Function_Plot.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(1) + temp_V, Function_Plot.transform.localPosition.y, 0);
    		Function_Achievement.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(2) + temp_V, Function_Achievement.transform.localPosition.y, 0);
    		Function_Ad.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(3) + temp_V, Function_Ad.transform.localPosition.y, 0);
    		Function_LostLand.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(4), Function_LostLand.transform.localPosition.y, 0);
    		Function_RankList.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(5) - temp_V, Function_RankList.transform.localPosition.y, 0);
    		Function_Bag.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(6) - temp_V, Function_Bag.transform.localPosition.y, 0);
    		Function_Set.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(7) - temp_V, Function_Set.transform.localPosition.y, 0);
    	}
    	else if(BtnID == 2)
    	{
    		float temp_V = (RightDownFunctionBoxPosition(5) - RightDownFunctionBoxPosition(3)) / 4;
    		Function_Plot.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(0) + temp_V, Function_Plot.transform.localPosition.y, 0);
    		Function_Achievement.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(1) + temp_V, Function_Achievement.transform.localPosition.y, 0);
    		Function_Ad.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(2) + temp_V, Function_Ad.transform.localPosition.y, 0);
    		Function_LostLand.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(3) + temp_V, Function_LostLand.transform.localPosition.y, 0);
    		Function_Artifact.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(5) - temp_V, Function_Artifact.transform.localPosition.y, 0);
    		Function_RankList.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(6) - temp_V, Function_RankList.transform.localPosition.y, 0);
    		Function_Bag.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(7) - temp_V, Function_Bag.transform.localPosition.y, 0);
    		Function_Set.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(8) - temp_V, Function_Set.transform.localPosition.y, 0);
    	}
    	else if(BtnID == 3)
    	{
    		float temp_V = 0;
    		Function_Plot.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(0) + temp_V, Function_Plot.transform.localPosition.y, 0);
    		Function_Achievement.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(1) + temp_V, Function_Achievement.transform.localPosition.y, 0);
    		Function_Ad.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(2) + temp_V, Function_Ad.transform.localPosition.y, 0);
    		Function_LostLand.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(3), Function_LostLand.transform.localPosition.y, 0);
    		Function_BossOfWorld.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(4), Function_BossOfWorld.transform.localPosition.y, 0);
    		Function_Artifact.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(5), Function_Artifact.transform.localPosition.y, 0);
    		Function_RankList.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(6) - temp_V, Function_RankList.transform.localPosition.y, 0);
    		Function_Bag.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(7) - temp_V, Function_Bag.transform.localPosition.y, 0);
    		Function_Set.transform.localPosition = new Vector3(RightDownFunctionBoxPosition(8) - temp_V, Function_Set.transform.localPosition.y, 0);
    	}
    }
    
    //穴位开启修改功能位置
    private void SetFunctionBtnPosition()
    {
    	// Priority order: all three ids give layout 3; otherwise id 2 gives layout 2, then id 1
    	// gives layout 1, and anything else gives 0. For example, ids {1, 2} give layout 2.
    	if(ThisExplorationSchedule.OpenFunctionList.Contains(1) && ThisExplorationSchedule.OpenFunctionList.Contains(2) && ThisExplorationSchedule.OpenFunctionList.Contains(3))
    	{
    		SetBtnPosition(3);
    	}
    	else if(ThisExplorationSchedule.OpenFunctionList.Contains(2))
    	{
    		SetBtnPosition(2);
    	}
    	else if(ThisExplorationSchedule.OpenFunctionList.Contains(1))
    	{
    		SetBtnPosition(1);
    	}
    	else
    	{
    		SetBtnPosition(0);
    	}
    }
    
    // Update is called once per frame
	void Update()
	{
		// The whole per-frame refresh runs only while the clock is not paused; during a pause
		// every widget keeps its last state.
		if (TimeSchedule.Me.GetIsTimeOut() == false)
		{
			//更新天气和温度
			InitWeather();	
			//更新游戏时间--显示世界数据
			UpdateTime();
			//更新满月活动剩余时间
			FullMoonState();
			//显示向导
			ShowGuide();
			//更新时间可变性内容
			UpdateLimitShop();				
			
			//刷新入侵
			SetHomeInvasionTrans();
			
			//指引箭头方向
			UpdateGuide103();
			
			//家园时改装饰按钮
			SetHomeAdornmentBtn();
			//紫外线提示
			SetUltravioletRayHintText();
			//播放功能界面打开状态
			UpdatePlotState();
			//更新试炼提示
			UpdateLostLandHint();
			
			// The feast button shows on days HoliOpenDay through HoliOpenDay + holiday_continue −
			// 1; for example, open day 100 with continue 3 gives days 100, 101 and 102.
			int NowDay = TimeFormat.GetNowDay();
			if(NowDay >= HoliOpenDay && NowDay - HoliOpenDay < holiday_Package_Mall_Def.holiday_continue)
			{
			    FeastsGiftBtn.gameObject.SetActive(true);
			}
			else
				FeastsGiftBtn.gameObject.SetActive(false);
		}
	}
    
    /// <summary>
    /// Set by SetUltravioletRayHintText: true inside the sunshine hour, false in the countdown
    /// before it.
    /// </summary>
    private bool IsTextFlicker;//是否是闪烁文本
    /// <summary>
    /// Fade direction for Flicker: true while dimming, false while brightening.
    /// </summary>
    private bool IsFlicker;
    /// <summary>
    /// Alpha change per second applied by Flicker.
    /// </summary>
    private float FlickerSpeed = 1.5f;
    
    /// <summary>
    /// Day number from GetHoliOpenDay, compared with TimeFormat.GetNowDay in Update.
    /// </summary>
    private int HoliOpenDay;
    /// <summary>
    /// Holiday row loaded by GetHoliOpenDay. It is null until Start calls that method, and Update
    /// reads holiday_continue from it.
    /// </summary>
    private CSV.holiday_package_mall_def holiday_Package_Mall_Def;
}
