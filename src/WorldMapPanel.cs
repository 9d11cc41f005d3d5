/*
 * Runs the world map screen. Awake caches scene transforms and the player's saved data from
 * PlayerData, Start lays out map elements from CSV table rows, and Update works out again on every
 * frame which puzzle, boss and building objects are visible. Progress flags on the exploration
 * schedule drive that visibility, and several branches also write flags back (fill animations
 * finishing, dispersal expiring, islands fading), so progress advances over several frames rather
 * than in one call. Click handlers read IDs from button object names, open other panels through
 * LoadPanel, and record clicks that SetMapElementFlicker turns into a steady state. Start depends
 * on every transform Awake found, and slider aiming depends on positions set earlier in the same
 * call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class WorldMapPanel : MonoBehaviour
{
	#region 变量
	/// <summary>
	/// Assigned in Awake; Me returns whichever instance ran Awake most recently.
	/// </summary>
	private static WorldMapPanel ms_me;
	private HeroInfo hero;
	/// <summary>
	/// Puzzle progress flags for the whole map. The Update-driven methods read and write them every
	/// frame, so a change made in one frame is seen by the following frames and by the click
	/// handlers.
	/// </summary>
	private ExplorationSchedule ThisExplorationSchedule;
	private WorldBaseInfo worldInfo;
    private Transform PlayTips_1;//精灵一战斗
	private Transform PlayTips_2;//精灵二战斗
	private Transform PlayTips_3;//精灵三战斗

	private Transform CodeDoorTrans;//密码门
	private Transform PurifierTrans;//净化器
	private Transform SpectrumTrans;//光谱
	private Transform SudokuTrans;//九宫格密码仪
	private Transform BossTrans;//Boss
	private Transform Boss_1012;
	private Transform Boss_1013;
	private Transform Boss_1014;
	private Transform Boss_1015;
	private Transform Boss_1016;
	private Transform Chapter2Fog_1;
	private Transform Chapter2Fog_2;
	private Transform Island1Trans;
	private Transform Island2Trans;
	private Transform IslandHintTrans;
	private Transform Island3Trans;
	private Transform StrengthBuild_1;//神秘要塞
	private Transform StrengthBuild_2;//时光车间
	private Transform StrengthBuild_3;//多机合一系统
	private Transform StrengthBuild_4;//神秘要塞大门
	private Transform StrengthBuild_5;//时光车间大门
	private Transform StoneTrans;//摧毁高塔
	private Transform ProcessBuildTrans;//加工厂
	private Transform OwlTrans;

	private Dictionary<string, RaceInfo> RaceDic;
	private Dictionary<string, TaskbarNature> TaskDic;
	private AdvertisementInfo ThisAdvertisementInfo;
	/// <summary>
	/// Canvas size read in Start. It places the Sunshine element and projects its beam to the
	/// bottom edge in UpdateSunshine.
	/// </summary>
	private float WindowHight;
	private float WindowWight;
	#endregion
	public static WorldMapPanel Me{
		get{
			return ms_me;
		}
	}

	#region 初始化
	/// <summary>
	/// Caches data and transforms before Start runs. Later code uses these fields without null
	/// checks, so every Find path here must exist under the panel.
	/// </summary>
	void Awake(){
		ms_me = this;
		PlayerHandPanel.Me.ShowIcon(true);
		hero = PlayerData.Me.GetHero();//hero
		worldInfo = PlayerData.Me.GetWorldInfo();
		RaceDic = PlayerData.Me.GetRaceDic();
		TaskDic = PlayerData.Me.GetTaskbarDic();
		ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
		ThisAdvertisementInfo = PlayerData.Me.GetAdvertisementInfo();
		PlayTips_1=this.transform.Find("MapElement/PlayTips_1");//精灵一异常物体
		PlayTips_2=this.transform.Find("MapElement/PlayTips_2");//精灵二异常物体
		PlayTips_3=this.transform.Find("MapElement/PlayTips_3");//精灵三异常物体

		CodeDoorTrans=this.transform.Find("MapElement/CodeDoor");//天堂之门
		PurifierTrans=this.transform.Find("MapElement/Purifier");//净化器
		SpectrumTrans=this.transform.Find("MapElement/Spectrum");//光谱
		SudokuTrans=this.transform.Find("MapElement/Sudoku");//九宫格密码仪
		StoneTrans=this.transform.Find("MapElement/Stone");
		// Boss children are named by numeric ID. InitBossTrans later parses every child name under
		// Boss as an int, so each child there must carry such a name.
		BossTrans=this.transform.Find("Boss");
		Boss_1012 = BossTrans.Find("1012");
		Boss_1013 = BossTrans.Find("1013");
		Boss_1014 = BossTrans.Find("1014");
		Boss_1015 = BossTrans.Find("1015");
		Boss_1016 = BossTrans.Find("1016");
		Chapter2Fog_1=this.transform.Find("Chapter2IslandFog_1");
		Chapter2Fog_2=this.transform.Find("Island2/Chapter2IslandFog_2");
		Island1Trans = this.transform.Find("Island1");
		Island2Trans = this.transform.Find("Island2");
		IslandHintTrans = this.transform.Find("IslandHint");
		Island3Trans = this.transform.Find("Island3");
		StrengthBuild_1 = this.transform.Find("StrengthenBuild/1");
		StrengthBuild_2 = this.transform.Find("StrengthenBuild/2");
		StrengthBuild_3 = this.transform.Find("StrengthenBuild/3");
		StrengthBuild_4 = this.transform.Find("StrengthenBuild/4");
		StrengthBuild_5 = this.transform.Find("StrengthenBuild/5");
		ProcessBuildTrans = this.transform.Find("ProcessBuild");
		OwlTrans = this.transform.Find("Home/Owl");
	}
	/// <summary>
	/// Order matters. Init positions the Boss children first, because InitChater2Element ends by
	/// aiming the spectrum beams at the world position of Boss_1014.
	/// </summary>
	void Start () {
		Init();
		InitChater2Element();
		SetMapElementFlicker();
		Hero.InitLiftAttrrib();
		WindowWight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
		WindowHight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;

		Transform Sunshine = PlayTips_3.Find("Sunshine");
		float leftSafeArea = 0;
		// For the listed device models, an extra 50 is added to the Sunshine inset from the right
		// edge.
		if(SystemInfo.deviceModel.Contains("iPhone10,3") || SystemInfo.deviceModel.Contains("iPhone10,6") || SystemInfo.deviceModel.Contains("iPhone11") || SystemInfo.deviceModel.Contains("iPhone12")){
			leftSafeArea = 50f;
		}
		// Puts Sunshine near the top-right corner. For a 1334x750 canvas without the extra inset,
		// x = 667 - 52 = 615 and y = 375 - 59 = 316.
		Sunshine.localPosition = new Vector3(WindowWight/2 - (50+2+leftSafeArea),WindowHight/2 - 59);
		InitChapterFog();
		TimeSchedule.Me.UpdateFunction();
		// The owl's speech text is world stock description 1096.
		this.transform.Find("Home/Owl/TalkBG/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1096);
	}
		
	void Init(){
		CSV.instance_def TempCSV_instance = CSV.instance_def.Get(1000);
		// Home is placed from instance_def row 1000, the same ID that OnClickHome passes to
		// SceneInfoPanel.
		this.transform.Find ("Home").localPosition = new Vector3(TempCSV_instance.coordinate_x,TempCSV_instance.coordinate_y);
		SetMapElementPositoin();
		InitBossTrans();
		InitStrengthenBuild();
	}
	/// <summary>
	/// Matches each system_chapter2_def row to a StrengthenBuild child named by the row id. Rows
	/// with no matching child are skipped, and children with no row keep their prefab position.
	/// </summary>
	void InitStrengthenBuild(){
		foreach (var item in CSV.system_chapter2_def.ms_table)
		{
			Transform Tab = this.transform.Find("StrengthenBuild/"+item.Value.id);
			if (Tab != null){
				Tab.localPosition = new Vector3(item.Value.position_x,item.Value.position_y);
			}
		}
		CSV.work_desk_radio_def TempCSV_desk_radio = CSV.work_desk_radio_def.Get(1);
		// The processing building takes its position from work_desk_radio_def row 1.
		ProcessBuildTrans.localPosition = new Vector3(TempCSV_desk_radio.x_radio,TempCSV_desk_radio.y_radio);
	}

	/// <summary>
	/// Maps a guide step to a world position: 7, 37 and 53 point at the first chapter fog and 23
	/// points at Home. Any other ID, or a missing child, returns the fixed fallback (-20000, -1000,
	/// 0).
	/// </summary>
	public Vector3 GetGuidePosition(int GuideID){
		Transform Tab = null;
		if(GuideID == 7 || GuideID == 37 || GuideID == 53){
			Tab = this.transform.Find("Fog/1");
		}
		else if(GuideID == 23){
			Tab = this.transform.Find(("Home"));
		}
		if(Tab != null){
			return Tab.position;
		}else{
			return new Vector3 (-20000,-1000);
		}
	}

	/// <summary>
	/// Places the chapter-1 puzzle pieces from single CSV rows, then aims and sizes the three stone
	/// sliders.
	/// </summary>
	void SetMapElementPositoin(){
		CSV.riddle_pattern_def TempCSV_pattern = CSV.riddle_pattern_def.Get(1);
		PlayTips_1.Find("Butterflies").localPosition = new Vector3(TempCSV_pattern.pattern_ratio_x,TempCSV_pattern.pattern_ratio_y);
		PlayTips_1.Find("RetPoint_1").localPosition = new Vector3(TempCSV_pattern.red_1_ratio_x,TempCSV_pattern.red_1_ratio_y);
		PlayTips_1.Find("RetPoint_2").localPosition = new Vector3(TempCSV_pattern.red_2_ratio_x,TempCSV_pattern.red_2_ratio_y);

		CSV.monster_riddle_def TempCSV_monster = CSV.monster_riddle_def.Get(1000);
		PlayTips_1.Find("1000").localPosition = new Vector3(TempCSV_monster.instance_position_x,TempCSV_monster.instance_position_y);

		TempCSV_monster = CSV.monster_riddle_def.Get(1011);
		PlayTips_2.Find("1011").localPosition = new Vector3(TempCSV_monster.instance_position_x,TempCSV_monster.instance_position_y);
		Transform DataConsoleTrans = PlayTips_2.Find("DataConsole");//数据控制台
		Transform BridgeTrans = PlayTips_2.Find("Bridge");//桥
		Transform TurtlesTrans = PlayTips_2.Find("Turtles");//炮台
		Transform AltarsTrans = PlayTips_2.Find("Altars");//祭坛

		CSV.digital_operator_def TempCSV_operator = CSV.digital_operator_def.Get(1);
		DataConsoleTrans.localPosition = new Vector3(TempCSV_operator.x_radio,TempCSV_operator.y_radio);
		CSV.bridge_def TempCSV_bridge = CSV.bridge_def.Get(1);
		BridgeTrans.localPosition = new Vector3(TempCSV_bridge.x_radio,TempCSV_bridge.y_radio);
		// Turtle children "1" to "4" each read toraton_def rows 1 to 4.
		for(int index = 1;index<=4;index++){
			CSV.toraton_def TempCSV_toraton = CSV.toraton_def.Get(index);
			TurtlesTrans.Find(""+index).localPosition = new Vector3(TempCSV_toraton.x_radio,TempCSV_toraton.y_radio);
		}
		CSV.altar_def TempCSV_altar = CSV.altar_def.Get(1);
		AltarsTrans.localPosition = new Vector3(TempCSV_altar.x_radio,TempCSV_altar.y_radio);

		// These CSV positions are used twice: for the HiddenElement placement below and for the
		// slider lengths.
		CSV.stone_table_def TempCSV_stoneTable = CSV.stone_table_def.Get(1);
		Vector3 StoneTablePos = new Vector3(TempCSV_stoneTable.stone_table_ratio_x,TempCSV_stoneTable.stone_table_ratio_y);
		Vector3 StonePos1 = new Vector3(TempCSV_stoneTable.position_1_x,TempCSV_stoneTable.position_1_y);
		Vector3 StonePos2 = new Vector3(TempCSV_stoneTable.position_2_x,TempCSV_stoneTable.position_2_y);
		Vector3 StonePos3 = new Vector3(TempCSV_stoneTable.position_3_x,TempCSV_stoneTable.position_3_y);
		PlayTips_3.Find("Stone").localPosition = new Vector3(TempCSV_stoneTable.stone_table_ratio_x,TempCSV_stoneTable.stone_table_ratio_y);
		PlayTips_3.Find("HiddenElement/1").localPosition = new Vector3(TempCSV_stoneTable.position_1_x,TempCSV_stoneTable.position_1_y);
		PlayTips_3.Find("HiddenElement/2").localPosition = new Vector3(TempCSV_stoneTable.position_2_x,TempCSV_stoneTable.position_2_y);
		PlayTips_3.Find("HiddenElement/3").localPosition = new Vector3(TempCSV_stoneTable.position_3_x,TempCSV_stoneTable.position_3_y);
		// Sliders are rotated only after the local positions above are applied, because .position
		// reads the updated world position. Each slider's right axis is turned to point from the
		// slider toward the Stone.
		PlayTips_3.Find("HiddenElement/1/Slider").right = -(PlayTips_3.Find("HiddenElement/1/Slider").position - PlayTips_3.Find("Stone").position).normalized;
		PlayTips_3.Find("HiddenElement/2/Slider").right = -(PlayTips_3.Find("HiddenElement/2/Slider").position - PlayTips_3.Find("Stone").position).normalized;
		PlayTips_3.Find("HiddenElement/3/Slider").right = -(PlayTips_3.Find("HiddenElement/3/Slider").position - PlayTips_3.Find("Stone").position).normalized;
		float TempDistance = 0f;
		// Slider width is GetSceneInfo.GetDistance between the hole and table positions of the CSV
		// row, taken in table coordinates rather than world space. The height is fixed at 7.
		TempDistance = GetSceneInfo.GetDistance(StonePos1,StoneTablePos);
		PlayTips_3.Find("HiddenElement/1/Slider").GetComponent<RectTransform>().sizeDelta = new Vector2(TempDistance,7);
		TempDistance = GetSceneInfo.GetDistance(StonePos2,StoneTablePos);
		PlayTips_3.Find("HiddenElement/2/Slider").GetComponent<RectTransform>().sizeDelta = new Vector2(TempDistance,7);
		TempDistance = GetSceneInfo.GetDistance(StonePos3,StoneTablePos);
		PlayTips_3.Find("HiddenElement/3/Slider").GetComponent<RectTransform>().sizeDelta = new Vector2(TempDistance,7);
	}
	/// <summary>
	/// Returns false during TimeInterval 1 until the lizard has appeared. It also returns false
	/// when race "10001" is missing or its Num is below max_unit_num of monster_grow 10001.
	/// Otherwise it returns true.
	/// </summary>
	public bool IsShowRedPoint(){
		bool RetValue = true;
		if(worldInfo.TimeInterval == 1 && !ThisExplorationSchedule.LizardManIsShow){
			return false;
		}
		if(!RaceDic.ContainsKey("10001") || RaceDic["10001"].Num < CSV.monster_grow.Get(10001).max_unit_num){
			return false;
		}
		return RetValue;
	}
	/// <summary>
	/// Each clickable element gets FlickerTimes -1 until its IsClick flag is set, and 0 after that.
	/// Start calls this, and so does each click handler right after it sets a flag.
	/// </summary>
	void SetMapElementFlicker(){
		if(!ThisExplorationSchedule.IsClickBoss_1000){
			PlayTips_1.Find("1000").GetComponent<ImageFlicker>().FlickerTimes = -1f;
		}
		else{
			PlayTips_1.Find("1000").GetComponent<ImageFlicker>().FlickerTimes = 0f;
		}
		if(!ThisExplorationSchedule.IsClickBoss_1011){
			PlayTips_2.Find("1011").GetComponent<ImageFlicker>().FlickerTimes = -1f;
		}
		else{
			PlayTips_2.Find("1011").GetComponent<ImageFlicker>().FlickerTimes = 0f;
		}


		if(!ThisExplorationSchedule.IsClickDataConsole){
			PlayTips_2.Find("DataConsole").GetComponent<ImageFlicker>().FlickerTimes = -1f;
		}else{
			PlayTips_2.Find("DataConsole").GetComponent<ImageFlicker>().FlickerTimes = 0f;
		}

		if(!ThisExplorationSchedule.IsClickAltars){
			PlayTips_2.Find("Altars").GetComponent<ImageFlicker>().FlickerTimes = -1f;
		}else{
			PlayTips_2.Find("Altars").GetComponent<ImageFlicker>().FlickerTimes = 0f;
		}

		if(!ThisExplorationSchedule.IsClickStone){
			PlayTips_3.Find("Stone").GetComponent<ImageFlicker>().FlickerTimes = -1f;
		}else{
			PlayTips_3.Find("Stone").GetComponent<ImageFlicker>().FlickerTimes = 0f;
		}

		if(!ThisExplorationSchedule.IsClickBridge){
			PlayTips_2.Find("Bridge").GetComponent<ImageFlicker>().FlickerTimes = -1f;
		}else{
			PlayTips_2.Find("Bridge").GetComponent<ImageFlicker>().FlickerTimes = 0f;
		}
	}
	/// <summary>
	/// Called on every frame from Update. If IsSearchStone is set, all chapter-1 layers and the
	/// island are hidden. Otherwise boss 1011 in KillBossID selects stage 3, boss 1000 selects
	/// stage 2, and neither selects stage 1.
	/// </summary>
	void InitMapElement(){
		// While either of these panels is open the whole chapter-1 update pauses, so fill
		// animations and timer checks do not advance behind it.
		if(LoadPanel.PanelIsActive("HiddenElementPanel") || LoadPanel.PanelIsActive("EnergyLockPanel")){
			return;
		}
		if(!ThisExplorationSchedule.IsSearchStone){
			if(ThisExplorationSchedule.KillBossID.Contains(1011)){
				this.transform.Find("IsLandFog").gameObject.SetActive(false);
				this.transform.Find("Island").gameObject.SetActive(false);
				PlayTips_1.gameObject.SetActive(false);
				PlayTips_2.gameObject.SetActive(false);
				InitPlayTips_3();
			}
			else{
				PlayTips_3.gameObject.SetActive(false);
				if(ThisExplorationSchedule.KillBossID.Contains(1000)){//3联挑
					PlayTips_1.gameObject.SetActive(false);
					InitPlayTips_2();
				}else{
					PlayTips_2.gameObject.SetActive(false);
					InitPlayTips_1();
				}
			}
		}else{
			PlayTips_1.gameObject.SetActive(false);
			PlayTips_2.gameObject.SetActive(false);
			PlayTips_3.gameObject.SetActive(false);
			this.transform.Find("IsLandFog").gameObject.SetActive(false);
			this.transform.Find("Island").gameObject.SetActive(false);
		}
	}
	void InitPlayTips_1(){
		Image Butterflies_1 = PlayTips_1.Find("Butterflies/Slider_1").GetComponent<Image>();
		Image Butterflies_2 = PlayTips_1.Find("Butterflies/Slider_2").GetComponent<Image>();
		// Stage 1 is visible at TimeInterval 0, or at any interval once the lizard has been shown.
		// The butterflies and both red points are hidden first, then enabled again for the current
		// state.
		if(worldInfo.TimeInterval == 0 || ThisExplorationSchedule.LizardManIsShow){
			PlayTips_1.gameObject.SetActive(true);
			PlayTips_1.Find("Butterflies").gameObject.SetActive(false);
			PlayTips_1.Find("RetPoint_1").gameObject.SetActive(false);
			PlayTips_1.Find("RetPoint_2").gameObject.SetActive(false);
			if(ThisExplorationSchedule.IsShowButterfly){
				PlayTips_1.Find("Butterflies").gameObject.SetActive(true);
				// Final state: both points use the locked sprite, boss 1000 appears and both
				// connector fills are forced full.
				if(ThisExplorationSchedule.LizardManIsShow){
					PlayTips_1.Find("Butterflies").GetComponent<Image>().sprite = LoadSprite.GetMapElement("Butterflies_2");
					PlayTips_1.Find("RetPoint_1").gameObject.SetActive(true);
					PlayTips_1.Find("RetPoint_2").gameObject.SetActive(true);
					PlayTips_1.Find("RetPoint_1").GetComponent<Image>().sprite = LoadSprite.GetMapElement("Butterflies_5");
					PlayTips_1.Find("RetPoint_2").GetComponent<Image>().sprite = LoadSprite.GetMapElement("Butterflies_5");
					PlayTips_1.Find("1000").gameObject.SetActive(true);
					Butterflies_1.fillAmount = 1;
					Butterflies_2.fillAmount = 1;
				}else{
					PlayTips_1.Find("1000").gameObject.SetActive(false);
					if(ThisExplorationSchedule.IsViewTrackerResult){
						PlayTips_1.Find("Butterflies").GetComponent<Image>().sprite = LoadSprite.GetMapElement("Butterflies_1");
						// The red points appear only when IsShowRedPoint passes. Their locked or
						// unlocked sprites are still chosen below in either case.
						if(IsShowRedPoint()){
							PlayTips_1.Find("Butterflies").GetComponent<Image>().sprite = LoadSprite.GetMapElement("Butterflies_2");
							PlayTips_1.Find("RetPoint_1").gameObject.SetActive(true);
							PlayTips_1.Find("RetPoint_2").gameObject.SetActive(true);
						}
						if(!ThisExplorationSchedule.IsFinishLocking_1){
							PlayTips_1.Find("RetPoint_1").GetComponent<Image>().sprite = LoadSprite.GetMapElement("Butterflies_4");
						}else{
							PlayTips_1.Find("RetPoint_1").GetComponent<Image>().sprite = LoadSprite.GetMapElement("Butterflies_5");
						}
						if(!ThisExplorationSchedule.IsFinishLocking_2){
							PlayTips_1.Find("RetPoint_2").GetComponent<Image>().sprite = LoadSprite.GetMapElement("Butterflies_4");
						}else{
							PlayTips_1.Find("RetPoint_2").GetComponent<Image>().sprite = LoadSprite.GetMapElement("Butterflies_5");
						}
						// This runs every frame, so each connector fill grows by deltaTime per
						// frame and goes from 0 to 1 in about one second. On the next frame
						// LizardManIsShow is set and both analytics events fire once, because that
						// flag then sends later frames into the final-state branch above.
						if(ThisExplorationSchedule.IsFinishLocking_1 && ThisExplorationSchedule.IsFinishLocking_2){
							if(Butterflies_1.fillAmount < 1){
								Butterflies_1.fillAmount += Time.deltaTime;
								Butterflies_2.fillAmount += Time.deltaTime;
							}else{
								ThisExplorationSchedule.LizardManIsShow =true;
								TalkingDataMoudle.GameEventMonitor("召唤巨型蜥蜴_完成");
								TalkingDataMoudle.GameEventMonitor("击败巨型蜥蜴_开启");
							}
						}
					}else{
						PlayTips_1.Find("Butterflies").GetComponent<Image>().sprite = LoadSprite.GetMapElement("Butterflies_1");
					}
				}
			}else{
				PlayTips_1.Find("1000").gameObject.SetActive(false);
			}
		}else{
			PlayTips_1.gameObject.SetActive(false);
		}
	}
	void InitPlayTips_2(){
		PlayTips_2.gameObject.SetActive(true);
		Transform DataConsoleTrans = PlayTips_2.Find("DataConsole");//数据控制台
		Transform BridgeTrans = PlayTips_2.Find("Bridge");//桥
		Transform TurtlesTrans = PlayTips_2.Find("Turtles");//炮台
		Transform AltarsTrans = PlayTips_2.Find("Altars");//祭坛
		Transform IsLandFog = this.transform.Find("IsLandFog");//迷雾
		// Hides every stage-2 piece once boss 1011 is in KillBossID.
		if(ThisExplorationSchedule.KillBossID.Contains(1011)){
			DataConsoleTrans.gameObject.SetActive(false);
			PlayTips_2.Find("1011").gameObject.SetActive(false);
			BridgeTrans.gameObject.SetActive(false);
			for(int i=1;i<=4;i++){
				TurtlesTrans.Find(""+i).gameObject.SetActive(false);
			}
			AltarsTrans.gameObject.SetActive(false);
		}else{
			// Below the maximum level, the sprite name follows the level, so level 2 gives
			// Bridge_2. At or above the maximum it stays at Bridge_3.
			int Lv = ThisExplorationSchedule.BridgeLv;
			if(Lv < ThisExplorationSchedule.MaxBridgeLv){
				BridgeTrans.GetComponent<Image>().sprite = LoadSprite.GetMapElement("Bridge_"+Lv);
			}else{
				BridgeTrans.GetComponent<Image>().sprite = LoadSprite.GetMapElement("Bridge_"+3);
			}
			// A maxed bridge clears the island fog and removes the data console.
			if(ThisExplorationSchedule.BridgeLv >= ThisExplorationSchedule.MaxBridgeLv){
				IsLandFog.gameObject.SetActive(false);
				DataConsoleTrans.gameObject.SetActive(false);
				//3大魔王到处走
				if(!ThisExplorationSchedule.IsSummoningMutantLizardMan){
					PlayTips_2.Find("1011").gameObject.SetActive(false);
					BridgeTrans.gameObject.SetActive(true);
					SetTurtlesImage();
					for(int i=1;i<=4;i++){
						// Entries 0 to 3 of TurtlesList map to children "1" to "4", so the list
						// must hold at least four entries.
						if(!ThisExplorationSchedule.TurtlesList[i-1].Turtles_IsDead){
							TurtlesTrans.Find(""+i).gameObject.SetActive(true);
						}else{
							TurtlesTrans.Find(""+i).gameObject.SetActive(false);
						}
					}
					AltarsTrans.gameObject.SetActive(true);
				}else{//3大魔王回来了
					PlayTips_2.Find("1011").gameObject.SetActive(true);
					BridgeTrans.gameObject.SetActive(true);
					for(int i=1;i<=4;i++){
						TurtlesTrans.Find(""+i).gameObject.SetActive(false);
					}
					AltarsTrans.gameObject.SetActive(false);
				}
			}else{//桥未过载
				PlayTips_2.Find("1011").gameObject.SetActive(false);
				// Remaining dispersal time is DisperseContinueTime times 3600, minus the world
				// time elapsed since DisperseStartTime, which is parsed from a string. For
				// example, 2 gives 7200, and 8000 elapsed leaves -800, which ends the dispersal.
				long RestTime = ThisExplorationSchedule.DisperseContinueTime*3600-(worldInfo.TheWorldTimeLong - long.Parse(ThisExplorationSchedule.DisperseStartTime));
				// Clearing IsClickBridge makes the bridge flash again at the next
				// SetMapElementFlicker call. With IsDisperse now false, the fog returns and the
				// bridge hides further down in this same call.
				if(RestTime < 0){
					ThisExplorationSchedule.IsDisperse =false;
					ThisExplorationSchedule.IsClickBridge = false;
				}
				DataConsoleTrans.gameObject.SetActive(true);
				if(ThisExplorationSchedule.IsDisperse){
					IsLandFog.gameObject.SetActive(false);
					BridgeTrans.gameObject.SetActive(true);
				}else{
					IsLandFog.gameObject.SetActive(true);
					BridgeTrans.gameObject.SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// Runs every frame while stage 2 shows the turtles. Each of the four entries looks up its
	/// Turtles_ID, uses res_id as the sprite name and resizes to native size. An entry with no row
	/// keeps its current sprite.
	/// </summary>
	void SetTurtlesImage(){
		Transform TurtlesTrans = PlayTips_2.Find("Turtles");//炮台
		for(int i =0 ;i<4;i++){
			CSV.monster_riddle_def TempCSV = CSV.monster_riddle_def.Get(ThisExplorationSchedule.TurtlesList[i].Turtles_ID);
			if(TempCSV != null){
				TurtlesTrans.Find(""+(i+1)).GetComponent<Image>().sprite = LoadSprite.GetMapElement(""+TempCSV.res_id);
				TurtlesTrans.Find(""+(i+1)).GetComponent<Image>().SetNativeSize();
			}
		}
	}
	void InitPlayTips_3(){
		PlayTips_3.gameObject.SetActive(true);
		if(ThisExplorationSchedule.IsSearchStone){
			PlayTips_3.Find("Stone").gameObject.SetActive(false);
			PlayTips_3.Find("Sunshine").gameObject.SetActive(false);
			PlayTips_3.Find("HiddenElement/1").gameObject.SetActive(false);
			PlayTips_3.Find("HiddenElement/2").gameObject.SetActive(false);
			PlayTips_3.Find("HiddenElement/3").gameObject.SetActive(false);
			this.transform.Find("Island").gameObject.SetActive(false);
		}
		else{
			Image Prop_1_SliderImg = PlayTips_3.Find("HiddenElement/1/Slider").GetComponent<Image>();
			Image Prop_2_SliderImg = PlayTips_3.Find("HiddenElement/2/Slider").GetComponent<Image>();
			Image Prop_3_SliderImg = PlayTips_3.Find("HiddenElement/3/Slider").GetComponent<Image>();
			// Final state: the stone table appears, all three sliders are full, and the props use
			// sprite "2" without flashing.
			if(ThisExplorationSchedule.StonePlatformIsShow){
				PlayTips_3.Find("Stone").gameObject.SetActive(true);
				Prop_1_SliderImg.fillAmount = 1;
				Prop_2_SliderImg.fillAmount = 1;
				Prop_3_SliderImg.fillAmount = 1;
				PlayTips_3.Find("HiddenElement/1/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("2");
				PlayTips_3.Find("HiddenElement/2/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("2");
				PlayTips_3.Find("HiddenElement/3/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("2");
				PlayTips_3.Find("HiddenElement/1/Image").GetComponent<ImageFlicker>().FlickerTimes = 0;
				PlayTips_3.Find("HiddenElement/2/Image").GetComponent<ImageFlicker>().FlickerTimes = 0;
				PlayTips_3.Find("HiddenElement/3/Image").GetComponent<ImageFlicker>().FlickerTimes = 0;
				PlayTips_3.Find("Sunshine").gameObject.SetActive(false);
			}else{
				PlayTips_3.Find("Stone").gameObject.SetActive(false);
				UpdateSunshine();
				// Once all three props are locked, the sliders fill by deltaTime per frame. When
				// the first slider is full, StonePlatformIsShow is set and later frames take the
				// final-state branch above.
				if(ThisExplorationSchedule.Prop_1_IsLock && ThisExplorationSchedule.Prop_2_IsLock && ThisExplorationSchedule.Prop_3_IsLock){
					if(Prop_1_SliderImg.fillAmount < 1){
						Prop_1_SliderImg.fillAmount += Time.deltaTime;
						Prop_2_SliderImg.fillAmount += Time.deltaTime;
						Prop_3_SliderImg.fillAmount += Time.deltaTime;
					}else{
						ThisExplorationSchedule.StonePlatformIsShow = true;
					}
				}
			}
		}
	}
	void UpdateSunshine(){
		Transform SunshineTrans = PlayTips_3.Find("Sunshine");
		// The beam appears only when equipment slot 1 holds item ID 10000 during TimeInterval 1.
		// While it shows, task type 109 is reported on every frame.
		if(hero.EquipArray[1] != null && hero.EquipArray[1].ID == 10000 && worldInfo.TimeInterval == 1){
			TaskbarModule.UpdateTaskbarState_Type104_109(109);
			SunshineTrans.gameObject.SetActive(true);
		}else{
			SunshineTrans.gameObject.SetActive(false);
		}
		if(SunshineTrans.gameObject.activeSelf){
			// Tilting the device turns the beam: acceleration.x is added to the angle on every
			// frame.
			SunshineTrans.localEulerAngles = new Vector3(0,0,SunshineTrans.localEulerAngles.z+Input.acceleration.x);
			// localEulerAngles.z is read back in 0..360, so this keeps the beam within 280..360 or
			// at 0. A drift to 250 snaps to 280, and a wrap past 360 to 5 snaps to 0.
			if(SunshineTrans.localEulerAngles.z < 280){
				if(SunshineTrans.localEulerAngles.z > 200){
					SunshineTrans.localEulerAngles = new Vector3(0,0,280);
				}else{
					SunshineTrans.localEulerAngles = new Vector3(0,0,0);
				}
			}
			// Projects the beam to the bottom edge of the canvas. With Sunshine at (615, 316), a
			// height of 750 and z = 315: tan 45° = 1, so x = 615 - (316 + 375) = -76 and point2 =
			// (-76, -375).
			Vector2 point2 = new Vector2(SunshineTrans.localPosition.x - (SunshineTrans.localPosition.y + WindowHight/2) * Mathf.Tan((360-SunshineTrans.localEulerAngles.z) * Mathf.Deg2Rad),-WindowHight/2);
			PlayTips_3.Find("Sunshine2").localPosition = point2;
			CSV.stone_table_def TempCSV = CSV.stone_table_def.Get(1);
			// An unlocked prop shows and flashes only while the beam passes within position_r of
			// it. A locked prop always shows without flashing and uses sprite "2".
			if(!ThisExplorationSchedule.Prop_1_IsLock){
				PlayTips_3.Find("HiddenElement/1/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("1");
				if(pointToLine(SunshineTrans.localPosition,point2,new Vector2(TempCSV.position_1_x,TempCSV.position_1_y)) <= TempCSV.position_r){
					PlayTips_3.Find("HiddenElement/1").gameObject.SetActive(true);
					PlayTips_3.Find("HiddenElement/1/Image").GetComponent<ImageFlicker>().FlickerTimes = -1;
				}else{
					PlayTips_3.Find("HiddenElement/1").gameObject.SetActive(false);
				}
			}else{
				PlayTips_3.Find("HiddenElement/1/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("2");
				PlayTips_3.Find("HiddenElement/1").gameObject.SetActive(true);
				PlayTips_3.Find("HiddenElement/1/Image").GetComponent<ImageFlicker>().FlickerTimes = 0;
			}
			if(!ThisExplorationSchedule.Prop_2_IsLock){
				PlayTips_3.Find("HiddenElement/2/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("1");
				if(pointToLine(SunshineTrans.localPosition,point2,new Vector2(TempCSV.position_2_x,TempCSV.position_2_y)) <= TempCSV.position_r){
					PlayTips_3.Find("HiddenElement/2").gameObject.SetActive(true);
					PlayTips_3.Find("HiddenElement/2/Image").GetComponent<ImageFlicker>().FlickerTimes = -1;
				}else{
					PlayTips_3.Find("HiddenElement/2").gameObject.SetActive(false);
				}
			}else{
				PlayTips_3.Find("HiddenElement/2/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("2");
				PlayTips_3.Find("HiddenElement/2").gameObject.SetActive(true);
				PlayTips_3.Find("HiddenElement/2/Image").GetComponent<ImageFlicker>().FlickerTimes = 0;
			}
			if(!ThisExplorationSchedule.Prop_3_IsLock){
				PlayTips_3.Find("HiddenElement/3/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("1");
				if(pointToLine(SunshineTrans.localPosition,point2,new Vector2(TempCSV.position_3_x,TempCSV.position_3_y)) <= TempCSV.position_r){
					PlayTips_3.Find("HiddenElement/3").gameObject.SetActive(true);
					PlayTips_3.Find("HiddenElement/3/Image").GetComponent<ImageFlicker>().FlickerTimes = -1;
				}else{
					PlayTips_3.Find("HiddenElement/3").gameObject.SetActive(false);
				}
			}else{
				PlayTips_3.Find("HiddenElement/3/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("2");
				PlayTips_3.Find("HiddenElement/3").gameObject.SetActive(true);
				PlayTips_3.Find("HiddenElement/3/Image").GetComponent<ImageFlicker>().FlickerTimes = 0;
			}
		}else{
			if(ThisExplorationSchedule.Prop_1_IsLock){
				PlayTips_3.Find("HiddenElement/1/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("2");
				PlayTips_3.Find("HiddenElement/1").gameObject.SetActive(true);
				PlayTips_3.Find("HiddenElement/1/Image").GetComponent<ImageFlicker>().FlickerTimes = 0;
			}else{
				PlayTips_3.Find("HiddenElement/1").gameObject.SetActive(false);
			}
			if(ThisExplorationSchedule.Prop_2_IsLock){
				PlayTips_3.Find("HiddenElement/2/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("2");
				PlayTips_3.Find("HiddenElement/2").gameObject.SetActive(true);
				PlayTips_3.Find("HiddenElement/2/Image").GetComponent<ImageFlicker>().FlickerTimes = 0;
			}else{
				PlayTips_3.Find("HiddenElement/2").gameObject.SetActive(false);
			}
			if(ThisExplorationSchedule.Prop_3_IsLock){
				PlayTips_3.Find("HiddenElement/3/Image").GetComponent<Image>().sprite = LoadSprite.GetMapElement("2");
				PlayTips_3.Find("HiddenElement/3").gameObject.SetActive(true);
				PlayTips_3.Find("HiddenElement/3/Image").GetComponent<ImageFlicker>().FlickerTimes = 0;
			}else{
				PlayTips_3.Find("HiddenElement/3").gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// 求两点间的距离
	/// </summary>
	private float lineSpace(float x1,float y1,float x2,float y2){
		float lineLength = 0;
		//计算两点位置的X轴和Y轴的距离（事先将两个物体的轴心点均设置为物体的中心）
		lineLength = Mathf.Sqrt((x1-x2)*(x1-x2)+(y1-y2)*(y1-y2));
		return lineLength;
	}

	/// <summary>
	/// 计算点到直线的距离
	/// </summary>
	/// <returns>点到直线的距离</returns>
	/// <param name="p1">直线上的点1</param>
	/// <param name="p2">直线上的点2</param>
	/// <param name="p0">点</param>
	double pointToLine(Vector2 p1,Vector2 p2,Vector2 p0){
		// Returns the distance from p0 to the segment p1-p2, using the three side lengths of the
		// triangle they form.
		float space = 0;
		float a, b, c;
		a = lineSpace(p1.x, p1.y, p2.x, p2.y);// 线段的长度
		b = lineSpace(p1.x, p1.y, p0.x, p0.y);// (x1,y1)到点的距离
		c = lineSpace(p2.x, p2.y, p0.x, p0.y);// (x2,y2)到点的距离
		// A p0 that lies on an endpoint returns 0 before the zero-length test. A zero-length
		// segment then returns the distance to p1.
		if (b <= 0.000001 || c <= 0.000001)
		{
			space = 0;
			return space;
		}
		if (a <= 0.000001)
		{
			space = b;
			return space;
		}
		// If the angle at p1 is right or obtuse, p1 is the nearest point, so the result is the
		// distance to the segment rather than to the whole line. The next test does the same for
		// p2.
		if (c * c >= a * a + b * b)
		{
			space = b;
			return space;
		}
		if (b * b >= a * a + c * c)
		{
			space = c;
			return space;
		}
		// Heron's height. For p1 = (0, 0), p2 = (4, 0) and p0 = (2, 3): a = 4 and b = c ≈ 3.606, p
		// ≈ 5.606, s = √(5.606 × 1.606 × 2 × 2) ≈ 6, and the result is 2 × 6 / 4 = 3.
		float p = (a + b + c) / 2;// 半周长
		float s = Mathf.Sqrt(p * (p - a) * (p - b) * (p - c));// 海伦公式求面积
		space = 2 * s / a;// 返回点到线的距离（利用三角形面积公式求高）
		return space;
	}
	public void OpenChapter(){
		PlayerData.Me.GetHero().MoveState.state = PlayerState.None;
		// Alpha 1/51 is about 0.02, which leaves the fog almost transparent.
		this.transform.Find ("Fog/" + hero.NowOpenChapterID).GetComponent<Image> ().color =new  Color (1, 1, 1, (1f / 51));//设置运行中的场景迷雾消失
	}

	/// <summary>
	/// Only fogs 2 to 4 are checked, and only the one equal to NowOpenChapterID is faded. The
	/// others keep their prefab colour.
	/// </summary>
	public void InitChapterFog(){
		for(int i=2;i<=4;i++){
			if(i == hero.NowOpenChapterID){
				this.transform.Find ("Fog/" + i).GetComponent<Image> ().color =new  Color (1, 1, 1, (1f / 51));
			}
		}
	}
	#endregion
	public void OnClickFog(GameObject btn){
		// Every chapter-1 handler first checks that TimeSchedule has not timed out. This one and
		// OnClickHome also require the click listener to allow clicks.
		if (!TimeSchedule.Me.GetIsTimeOut() && ListenMouseClick.Me.GetButtonIsCanClick())
		{
			// The button name is the chapter ID, and int.Parse throws on a non-numeric name.
			// Chapters up to the open one list their scenes. Later chapters open ChapterOpenPanel
			// when is_open is 1 and a description otherwise.
			int ChapterID = int.Parse(btn.name);
			if (PlayerData.Me.GetHero().NowOpenChapterID >= ChapterID)
			{
				LoadPanel.AddPanel("ChapterSceneListPanel");
				ChapterSceneListPanel.Me.Init(ChapterID);
			}
			else
			{
				CSV.instance_chapter_def TempChapter = CSV.instance_chapter_def.Get(ChapterID);
				if (TempChapter.is_open == 1)
				{
					LoadPanel.AddPanel("ChapterOpenPanel");
					ChapterOpenPanel.Me.Init(ChapterID);
				}
				else
				{
					LoadPanel.AddPanel("ChapterDescPanel");
					ChapterDescPanel.Me.Init(ChapterID);
				}
			}
		}
	}
	public void OnClickHome(){
		if (!TimeSchedule.Me.GetIsTimeOut() && ListenMouseClick.Me.GetButtonIsCanClick())
		{
			LoadPanel.AddPanel("SceneInfoPanel");
			SceneInfoPanel.Me.Init(1000);
		}
	}
	public void OnClickButterflies(){
		// Clicks are ignored once the lizard is shown. With the tracker result viewed and the
		// red-point condition met, a tips panel opens with descriptions 269 and 265; otherwise the
		// tracker panel opens.
		if(!TimeSchedule.Me.GetIsTimeOut() &&!ThisExplorationSchedule.LizardManIsShow){
			if(ThisExplorationSchedule.IsViewTrackerResult && IsShowRedPoint()){
				LoadPanel.AddPanel("PlayTipsPanel");
				PlayTipsPanel.Me.Init(DescFormat.GetWorldStockDesc(269),DescFormat.GetWorldStockDesc(265));
			}else{
				LoadPanel.AddPanel("TrackerPanel");
			}
		}
	}
	/// <summary>
	/// Opens the lock for point 1. While EnergyLockPanel is open, InitMapElement skips its
	/// per-frame update.
	/// </summary>
	public void OnClickRetPoint_1(){
		if(!TimeSchedule.Me.GetIsTimeOut() && !ThisExplorationSchedule.LizardManIsShow){
			LoadPanel.AddPanel("EnergyLockPanel");
			EnergyLockPanel.Me.Init(1);
		}
	}
	public void OnClickRetPoint_2(){
		if(!TimeSchedule.Me.GetIsTimeOut() && !ThisExplorationSchedule.LizardManIsShow){
			LoadPanel.AddPanel("EnergyLockPanel");
			EnergyLockPanel.Me.Init(2);
		}
	}
	public void OnClickBoss(GameObject btn){
		if(!TimeSchedule.Me.GetIsTimeOut()){
			// The button name is the boss ID. Only 1000 and 1011 record a click and stop flashing;
			// any ID still opens BossInfoPanel.
			int BossID = int.Parse(btn.name);
			if(BossID == 1000){
				ThisExplorationSchedule.IsClickBoss_1000 =true;
			}
			else if(BossID == 1011){
				ThisExplorationSchedule.IsClickBoss_1011 = true;
			}
			SetMapElementFlicker();
			LoadPanel.AddPanel("BossInfoPanel");
			BossInfoPanel.Me.Init(BossID);
		}
	}
	public void OnClickDataConsole(){
		if(!TimeSchedule.Me.GetIsTimeOut()){
			// As in the other handlers below, the click flag is set and the flashing refreshed
			// before the panel opens.
			ThisExplorationSchedule.IsClickDataConsole = true;
			SetMapElementFlicker();
			LoadPanel.AddPanel("DigitalConsolePanel");
		}
	}
	public void OnClickBridge(){
		if(!TimeSchedule.Me.GetIsTimeOut()){
			ThisExplorationSchedule.IsClickBridge = true;
			SetMapElementFlicker();
			LoadPanel.AddPanel("BridgePanel");
		}
	}
	public void OnClickTurtles(GameObject btn){
		if(!TimeSchedule.Me.GetIsTimeOut()){
			// The turtle number, 1 to 4, comes from the button name.
			int Num = int.Parse(btn.name);
			LoadPanel.AddPanel("TurtlesPanel");
			TurtlesPanel.Me.Init(Num);
		}
	}
	public void OnClickAltars(){
		if(!TimeSchedule.Me.GetIsTimeOut()){
			ThisExplorationSchedule.IsClickAltars = true;
			SetMapElementFlicker();
			LoadPanel.AddPanel("AltarsPanel");
		}
	}
	public void OnClickHiddenElement(GameObject btn){
		if(!TimeSchedule.Me.GetIsTimeOut()){
			// The hidden element number comes from the button name and is passed to the panel.
			int Num = int.Parse(btn.name);
			LoadPanel.AddPanel("HiddenElementPanel");
			HiddenElementPanel.Me.Init(Num);
		}
	}
	public void OnClickStoneTable(){
		if(!TimeSchedule.Me.GetIsTimeOut()){
			ThisExplorationSchedule.IsClickStone = true;
			SetMapElementFlicker();
			LoadPanel.AddPanel("StoneDropPanel");
		}
	}
	//伊甸园兽神秘要塞
	//2为要塞，1为时光车间，3为多级一体，4为神秘要塞大门，5为时光车间大门
	bool StrengthBuildIsUnLock(int buildID)
	{
		// IDs 1 and 2 read each other's flag: 1 returns IsUnLockStrength_2 and 2 returns
		// IsUnLockStrength_1. ID 3 reads its own flag, and any other ID counts as locked.
		if (buildID == 1)
		{
			return ThisExplorationSchedule.IsUnLockStrength_2;
		}
		else if (buildID == 2)
		{
			return ThisExplorationSchedule.IsUnLockStrength_1;
		}
		else if (buildID == 3)
		{
			return ThisExplorationSchedule.IsUnLockStrength_3;
		}
		return false;
	}

	public void OnClickStrengthenBuild(GameObject btn)
	{
		// IDs 1 and 2 open the entry panel or the locked panel by unlock state, and 3 to 5 each
		// open a fixed panel. Other IDs do nothing, and there is no time-out check here.
		int buildID = int.Parse(btn.name);
		if(buildID < 3){
			if(StrengthBuildIsUnLock(buildID))
			{
				LoadPanel.AddPanel("IntoStrengthenPanel");
				IntoStrengthenPanel.Me.Init(buildID);	
			}else{
				LoadPanel.AddPanel("IntoLockStrengthPanel");
				IntoLockStrengthPanel.Me.Init(buildID);	
			}
		}else if(buildID == 3){
			LoadPanel.AddPanel("MonsterCryptPanel");//"怪物要塞"

		}else if(buildID == 4){
			LoadPanel.AddPanel("ResourceMapPanel");
		}else if(buildID == 5){
			LoadPanel.AddPanel("ResourceMonsterPanel");
		}
	}
	void InitChater2Element(){
		// Places the chapter-2 elements from CSV row 1 or fixed land rows. The call at the end
		// depends on these positions and on Boss_1014 being placed already.
		CSV.password_door TempCSV_passworddoor = CSV.password_door.Get(1);
		CodeDoorTrans.localPosition = new Vector3(TempCSV_passworddoor.x_radio,TempCSV_passworddoor.y_radio);
		//净化器
		CSV.purge_device TempCSV_purge = CSV.purge_device.Get(1);
		PurifierTrans.localPosition = new Vector3(TempCSV_purge.x_radio,TempCSV_purge.y_radio);
		//光谱
		CSV.moire_def TempCSV_Spectrum = CSV.moire_def.Get(1);
		// Spectrum children "0" to "3" take entries 0 to 3 of the moire_def arrays, so each array
		// needs at least four values.
		for(int index = 0;index<4;index++){
			SpectrumTrans.Find(""+index).localPosition = new Vector3(TempCSV_Spectrum.riddle_res_x_radio[index],TempCSV_Spectrum.riddle_res_y_radio[index]);
		}
		//九宫格密码仪
		CSV.nine_cells_sudoku TempCSV_Sudoku = CSV.nine_cells_sudoku.Get(1);
		SudokuTrans.localPosition = new Vector3(TempCSV_Sudoku.riddle_res_x_radio,TempCSV_Sudoku.riddle_res_y_radio);

		//岛上的水晶石
		for(int index = 1;index <= 3;index++){
			CSV.land tempCSV_land_5 = CSV.land.Get(index+4);
			StoneTrans.Find(""+index).localPosition = new Vector3(tempCSV_land_5.x_radio,tempCSV_land_5.y_radio);
		}

		//迷雾的台子
		CSV.land tempCSV_Land = CSV.land.Get(2);
		Island1Trans.localPosition = new Vector3(tempCSV_Land.x_radio,tempCSV_Land.y_radio);
		Chapter2Fog_1.localPosition = new Vector3(tempCSV_Land.x_radio,tempCSV_Land.y_radio);

		tempCSV_Land = CSV.land.Get(3);
		Island2Trans.localPosition = new Vector3(tempCSV_Land.x_radio,tempCSV_Land.y_radio);
		IslandHintTrans.localPosition = Island2Trans.localPosition;
		tempCSV_Land = CSV.land.Get(4);
		Island3Trans.localPosition = new Vector3(tempCSV_Land.x_radio,tempCSV_Land.y_radio);
		SetSpectrumPosition();
	}
	/// <summary>
	/// True only when all three stone desks are active. Each true result also reports task type
	/// 118, and UpdateCodeDoorTrans calls this twice per frame.
	/// </summary>
	bool StoneIsActive(){
		bool RetValue = false;
		if(ThisExplorationSchedule.IsActivateStoneDesk_1 && ThisExplorationSchedule.IsActivateStoneDesk_2 && ThisExplorationSchedule.IsActivateStoneDesk_3){
			RetValue = true;
			TaskbarModule.UpdateTaskbarState_Type118();
		}
		return RetValue;
	}
	/// <summary>
	/// Each call adds 0.1 to beams 1 to 3, so fills starting at 0 are full after ten frames. The
	/// finished flag is set as soon as any beam reaches 1.
	/// </summary>
	void SetSpectrumAnimation(){
		for(int i=1;i<=3;i++){
			SpectrumTrans.Find(i+"/Image").GetComponent<Image>().fillAmount += 0.1f;
			if(SpectrumTrans.Find(i+"/Image").GetComponent<Image>().fillAmount >= 1){
				ThisExplorationSchedule.IsFinishSpectrumAnimation = true;
			}
		}
	}
	/// <summary>
	/// Beams 1 to 3 are aimed at Boss_1014 and sized to their distance from it. Child "0" is
	/// positioned in InitChater2Element but not aimed.
	/// </summary>
	void SetSpectrumPosition(){
		SpectrumTrans.Find("1/Image").right = -(SpectrumTrans.Find("1/Image").position - Boss_1014.position).normalized;
		SpectrumTrans.Find("2/Image").right = -(SpectrumTrans.Find("2/Image").position - Boss_1014.position).normalized;
		SpectrumTrans.Find("3/Image").right = -(SpectrumTrans.Find("3/Image").position - Boss_1014.position).normalized;
		float TempDistance = GetSceneInfo.GetDistance(SpectrumTrans.Find("1").position,Boss_1014.position);
		SpectrumTrans.Find("1/Image").GetComponent<RectTransform>().sizeDelta = new Vector2(TempDistance,7);
		TempDistance = GetSceneInfo.GetDistance(SpectrumTrans.Find("2").position,Boss_1014.position);
		SpectrumTrans.Find("2/Image").GetComponent<RectTransform>().sizeDelta = new Vector2(TempDistance,7);
		TempDistance = GetSceneInfo.GetDistance(SpectrumTrans.Find("3").position,Boss_1014.position);
		SpectrumTrans.Find("3/Image").GetComponent<RectTransform>().sizeDelta = new Vector2(TempDistance,7);
	}
	/// <summary>
	/// Per-frame chapter-2 progression. Later steps can override earlier SetActive calls in the
	/// same frame, and only the final state of each object is rendered.
	/// </summary>
	void UpdateCodeDoorTrans(){
		//加工厂的显示
		if (TaskDic.ContainsKey("314") && TaskDic["314"].FinishState > 1)
		{
			ProcessBuildTrans.gameObject.SetActive(true);
		}
		else
		{
			ProcessBuildTrans.gameObject.SetActive(false);
		}
		// The time workshop appears after the jigsaw, and its gate appears only if
		// IsUnLockStrength_1 is also set.
		if(ThisExplorationSchedule.IsFinishJigsaw){
			StrengthBuild_2.gameObject.SetActive(true);
			if(ThisExplorationSchedule.IsUnLockStrength_1)
			{
				StrengthBuild_5.gameObject.SetActive(true);
			}
		}else{
			StrengthBuild_2.gameObject.SetActive(false);
		}
		//解锁神秘要塞
		if(ThisExplorationSchedule.IsUnLockStrength_1){
			StrengthBuild_1.gameObject.SetActive(true);
			StrengthBuild_4.gameObject.SetActive(true);
		}
		else{
			StrengthBuild_1.gameObject.SetActive(false);
		}
		//1012
		if(ThisExplorationSchedule.IsOpenCodeDoor && !ThisExplorationSchedule.IsOpenPurifier){
			// Boss 1012 stands between opening the code door and opening the purifier. While it or
			// boss 1013 is up, StrengthBuild_1 is hidden again even if it was unlocked above.
			Boss_1012.gameObject.SetActive(true);
			StrengthBuild_1.gameObject.SetActive(false);
		}else{
			Boss_1012.gameObject.SetActive(false);
		}
		//净化器
		if(ThisExplorationSchedule.IsDefeatedByMutants && !ThisExplorationSchedule.IsOpenPurifier){
			PurifierTrans.gameObject.SetActive(true);
		}else{
			PurifierTrans.gameObject.SetActive(false);
		}
		//1013
		if(ThisExplorationSchedule.IsOpenPurifier && !ThisExplorationSchedule.KillBossID.Contains(1013)){
			Boss_1013.gameObject.SetActive(true);
			StrengthBuild_1.gameObject.SetActive(false);
		}else{
			Boss_1013.gameObject.SetActive(false);
		}

		//击败1013,移走第一场景迷雾
		if(ThisExplorationSchedule.KillBossID.Contains(1013)){
			// Killing 1013 thins the first island fog to alpha 1/51; until then it stays opaque.
			Chapter2Fog_1.GetComponent<Image>().color = new Color(1,1,1,1f/51);
		}else{
			Chapter2Fog_1.GetComponent<Image>().color = new Color(1,1,1,1f);
		}
		//1014
		if(!ThisExplorationSchedule.spectrumInfo.StoneOpneList.Contains(false)){
			// A StoneOpneList with no false entry, including an empty list, counts as solved. From
			// then on task type 115 is reported on every frame.
			ThisExplorationSchedule.IsFinishSpectrum = true;
			TaskbarModule.UpdateTaskbarState_Type115();
		}
		// Spectrum stays visible while island 1 is reached and the puzzle is unsolved, then during
		// its fill animation. Boss 1014 appears only after that animation.
		if(ThisExplorationSchedule.IsArriveIsland_1 && !ThisExplorationSchedule.IsFinishSpectrum){
			SpectrumTrans.gameObject.SetActive(true);
		}else if(ThisExplorationSchedule.IsFinishSpectrum && !ThisExplorationSchedule.IsFinishSpectrumAnimation){
			SpectrumTrans.gameObject.SetActive(true);
			SetSpectrumAnimation();
		}else{
			SpectrumTrans.gameObject.SetActive(false);
		}
		if(ThisExplorationSchedule.IsFinishSpectrumAnimation && !ThisExplorationSchedule.KillBossID.Contains(1014)){
			Boss_1014.gameObject.SetActive(true);
		}else{
			Boss_1014.gameObject.SetActive(false);
		}
		//岛
		if(ThisExplorationSchedule.KillBossID.Contains(1014)){//预言家
			// Killing 1014 shows the all-in-one building and the island hint. Starting energy
			// detection then swaps the hint for Island2.
			StrengthBuild_3.gameObject.SetActive(true);
			IslandHintTrans.gameObject.SetActive(true);
		}else{
			StrengthBuild_3.gameObject.SetActive(false);
			IslandHintTrans.gameObject.SetActive(false);
		}
		if(ThisExplorationSchedule.IsStartEnergyDetectoin){
			Island2Trans.gameObject.SetActive(true);
			IslandHintTrans.gameObject.SetActive(false);
		}else{
			Island2Trans.gameObject.SetActive(false);
		}

		// Detection finishes when all three EnergyDataList lists hold at least one item. Nothing
		// here clears the flag again.
		if(ThisExplorationSchedule.energyDetectoinInfo.EnergyDataList[0].Count > 0 && ThisExplorationSchedule.energyDetectoinInfo.EnergyDataList[1].Count > 0 && ThisExplorationSchedule.energyDetectoinInfo.EnergyDataList[2].Count > 0){
			ThisExplorationSchedule.IsFinishEnergyDetectoin = true;
		}
		if(ThisExplorationSchedule.IsFinishEnergyDetectoin){
			Island3Trans.gameObject.SetActive(true);
		}else{
			Island3Trans.gameObject.SetActive(false);
		}
		// The crystals show after reaching island 2 and until all three desks are active.
		if(ThisExplorationSchedule.IsArriveIsland_2 && !StoneIsActive()){
			StoneTrans.gameObject.SetActive(true);
		}else{
			StoneTrans.gameObject.SetActive(false);
		}
		// These three are hidden first, so at most one of them is shown again below: boss 1015,
		// then the Sudoku device, then boss 1016.
		Boss_1016.gameObject.SetActive(false);
		SudokuTrans.gameObject.SetActive(false);
		Boss_1015.gameObject.SetActive(false);
		if(StoneIsActive()){
			if(ThisExplorationSchedule.IslandIsDisappear){
				Island2Trans.gameObject.SetActive(false);
				Island3Trans.gameObject.SetActive(false);
			}else{
				// Both islands lose 0.2 alpha per second, so from full alpha they fade out in
				// about five seconds. Island2 reaching 0 sets the flag that hides both from then
				// on.
				Island2Trans.GetComponent<Image>().color = new Color(1,1,1,Island2Trans.GetComponent<Image>().color.a - 0.2f*Time.deltaTime);
				Island3Trans.GetComponent<Image>().color = new Color(1,1,1,Island3Trans.GetComponent<Image>().color.a - 0.2f*Time.deltaTime);
				if(Island2Trans.GetComponent<Image>().color.a <= 0){
					ThisExplorationSchedule.IslandIsDisappear = true;
				}
			}
				if(!ThisExplorationSchedule.KillBossID.Contains(1015)){
					Boss_1015.gameObject.SetActive(true);
				}else if(!ThisExplorationSchedule.IsOpenSudoku){
					SudokuTrans.gameObject.SetActive(true);
				}else if(!ThisExplorationSchedule.KillBossID.Contains(1016)){
					Boss_1016.gameObject.SetActive(true);
				}
		}

	}
	/// <summary>
	/// Chapter-2 handlers open their panels directly, without the time-out check used by the
	/// chapter-1 handlers.
	/// </summary>
	public void OnClickCodeDoor(){
		LoadPanel.AddPanel("CodeDoorPanel");
	}
	public void OnClickPurifierTrans(){
		LoadPanel.AddPanel("PurifierPanel");
	}

	public void OnClickSudokuTrans(){
		LoadPanel.AddPanel("SudokuPanel");
	}

	public void OnClickSpectrum(GameObject btn){
		LoadPanel.AddPanel("SpectrumStoneInfoPanel");
		SpectrumStoneInfoPanel.Me.Init(int.Parse(btn.name));
	}

	public void OnClickChapter2Boss(GameObject Btn){
		// Boss 1015 opens the old man panel. Any other ID opens the boss info panel with that ID.
		int Boss_ID = int.Parse(Btn.name);
		if(Boss_ID == 1015){
			LoadPanel.AddPanel("Chapter2OldManPanel");
		}else{
			LoadPanel.AddPanel("Chapter2BossInfoPanel");
			Chapter2BossInfoPanel.Me.Init(Boss_ID);
		}
	}
	public void OnClickChapter2Fog(GameObject Btn){
		// Island1 and Island2 pass -23 and -24. Any other name passes -25.
		LoadPanel.AddPanel("Chapter2IslandPanel");
		if(Btn.name == "Island1"){
			Chapter2IslandPanel.Me.Init(-23);
		}else if(Btn.name == "Island2"){
			Chapter2IslandPanel.Me.Init(-24);
		}else{
			Chapter2IslandPanel.Me.Init(-25);
		}
	}

	public void OnClickProcessBuild(){
		// When the hero's start place is -29 the processing panel opens; otherwise the entry panel
		// opens.
		if(hero.MoveState.StartPlaceID == -29){//加工厂
			LoadPanel.AddPanel("ProcessingPanel");
		}else{
			LoadPanel.AddPanel("IntoProcessBuildPanel");
		}
	}

	public void OnClickEnergyStone(GameObject btn){
		LoadPanel.AddPanel("EnergyStonePanel");
		EnergyStonePanel.Me.Init(int.Parse(btn.name));
	}

	public void OnClickIslandHintTrans(){
		LoadPanel.AddPanel("ShowHintInfoPanel");
		// Passes descriptions 1050 and 1051 with the flag set to true.
		ShowHintInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(1050),DescFormat.GetWorldStockDesc(1051),true);
	}

	/// <summary>
	/// Each Boss child name is parsed as a boss ID and placed from its monster_riddle_def row, so
	/// every child needs a numeric name and a matching row.
	/// </summary>
	void InitBossTrans(){
		for(int index = 0;index < BossTrans.childCount;index++){
			Transform ElementTrans = BossTrans.GetChild(index);
			int Boss_ID = int.Parse(ElementTrans.name);
			CSV.monster_riddle_def TempCSV_monster = CSV.monster_riddle_def.Get(Boss_ID);
			ElementTrans.localPosition = new Vector3(TempCSV_monster.instance_position_x,TempCSV_monster.instance_position_y);
		}
	}

	void UpdateOWl(){
		// Owl visibility follows IsShowOwl on every frame.
		if(ThisAdvertisementInfo.IsShowOwl){
			OwlTrans.gameObject.SetActive(true);
		}else{
			OwlTrans.gameObject.SetActive(false);
		}
	}
	public void OnClickOwl(){
		// Each click toggles the speech bubble and opens OwlPanel, whatever state the bubble was
		// in.
		Transform TalkBg = OwlTrans.Find("TalkBG");
		if(TalkBg.gameObject.activeSelf)
		{
			TalkBg.gameObject.SetActive(false);
		}else{
			TalkBg.gameObject.SetActive(true);
		}
		LoadPanel.AddPanel("OwlPanel");
	}
	void Update()
	{
		// Runs every frame: first the chapter-1 layers, then the chapter-2 progression, then the
		// owl. Flags set by one frame's animations take effect on the next frame.
		InitMapElement();
		UpdateCodeDoorTrans();
		UpdateOWl();
	}
}
