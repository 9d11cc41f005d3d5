/*
 * Runs the lost-land map screen for the current exploration. Awake publishes the instance through
 * Me and caches the shared LostLandInfo, the map definition, the exploration schedule and the
 * buttons. Start builds the grid, route lights and event buttons through Init, wires the buttons,
 * may open the guide, and scrolls the map to the player. Public methods reached through Me refresh
 * one grid, redraw the route, queue drop icons, rebuild event buttons and give guide targets.
 * Update re-reads the resource value and guide state every frame.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CSV;
using UnityEngine.UI;

public class LostLandExplorePanel : MonoBehaviour
{



	#region Transform
	Button PlayerIconTrans;//玩家头像坐标
	Transform GuideGridTrans;//引导格子坐标
	Button Guild_203_Btn;//引导203按钮坐标

	#endregion

	LostLandInfo ThisLostLandInfo;//迷失之地存储器
	Button SpeedUpBtn;
	Button BagBtn;
	Button RetBtn;
	Button CampBtn;
	Button GiftBtn;
	Button SettleBtn;
	Transform EndHintUITrans;
	Image ResourcesValue;
	Text ResourcesNum;
	CSV.lostland_map_def lostland_Map_Def;
	ExplorationSchedule ThisExplorationSchedule;

	List<string> DropIconInfoList = new List<string> ();//掉落信息
	List<int> EventIconInfoList = new List<int> ();//事件信息


	/// <summary>
	/// Assigned in Awake, so Me is null until the first instance's Awake has run.
	/// </summary>
	static LostLandExplorePanel ms_me;

	public static LostLandExplorePanel Me {
		get {
			return ms_me;
		}
	}

	void Awake ()
	{
		ms_me = this;

		// Cached in Awake, so callers going through Me after Awake find the info and map
		// definition already set.
		ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo ();
		lostland_Map_Def = lostland_map_def.Get (ThisLostLandInfo.MapID);
		SpeedUpBtn = transform.Find ("SpeedUp").GetComponent<Button> ();
		SettleBtn = transform.Find ("SettleBtn").GetComponent<Button> ();

		BagBtn = transform.Find ("FunctionBtn/Scroll View/Viewport/Content/Bag").GetComponent<Button> ();

		RetBtn = transform.Find ("Ret").GetComponent<Button> ();
		CampBtn = transform.Find ("CampBtn").GetComponent<Button> ();
		GiftBtn = transform.Find ("GiftBtn").GetComponent<Button> ();
		EndHintUITrans = transform.Find ("EndHintUI");


		ResourcesValue = transform.Find ("ResourcesValue/Image").GetComponent<Image> ();
		ResourcesNum = transform.Find ("ResourcesValue/Text").GetComponent<Text> ();
		PlayerIconTrans = transform.Find ("Scroll View/Viewport/Content/Image/PlayeIcon").GetComponent<Button> ();

		Guild_203_Btn = transform.Find ("FunctionBtn/Guide_203").GetComponent<Button> ();

		ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule ();
	}

	void Start ()
	{

		// Init runs before the listeners are added. It creates the grid clones that GuideGridTrans
		// and InitMapPosition depend on.
		Init ();

		SpeedUpBtn.onClick.AddListener (OnClickSpeedUpBtn);
		BagBtn.onClick.AddListener (OnClickBagBtn);
		RetBtn.onClick.AddListener (OnClose);
		CampBtn.onClick.AddListener (OnClickCampBtn);
		GiftBtn.onClick.AddListener (OnClickGiftBtn);
		SettleBtn.onClick.AddListener (OnClickSettleBtn);
		EndHintUITrans.gameObject.SetActive (false);
		Guild_203_Btn.onClick.AddListener (OnClickGuildBtn);

		//触发引导
		if (!ThisExplorationSchedule.IsFinishLostLandGuide) {
			// A GuideID below 200 is kept in OldGuideID and replaced by 200 before GuidePanel
			// opens, so InitLostLandGuideID sees step 200.
			if (ThisExplorationSchedule.GuideID < 200) {//点击了关闭引导的问题，记录关闭的保存
				ThisExplorationSchedule.OldGuideID = ThisExplorationSchedule.GuideID;
					
				ThisExplorationSchedule.GuideID = 200;

				LoadPanel.AddPanel ("GuidePanel");

				GuidePanel.Me.InitLostLandGuideID ();
			}
			//显示前往营地按钮
			if (ThisExplorationSchedule.GuideID <= 203) {					
				Guild_203_Btn.gameObject.SetActive (true);
			}
		}

		InitMapPosition ();
	}

	/// <summary>
	/// 获取引导格子和玩家icon坐标
	/// </summary>
	public Vector3 GetGuidePosition (int GuideID)
	{
		// Maps a guide step to a world position. Step 202 points at the Guide_203 button and step
		// 203 points at the Bag button.
		if (GuideID == 200) {
			return PlayerIconTrans.transform.position;
		} else if (GuideID == 201) {
			if (GuideGridTrans != null) {
				return GuideGridTrans.position;
			}
		} else if (GuideID == 202) {
			return Guild_203_Btn.transform.position;
		} else if (GuideID == 203) {
			return BagBtn.transform.position;
		} else if (GuideID == 206) {
			return CampBtn.transform.position;
		}
		// Returned for IDs with no target, and for step 201 when grid 10007 was not found on this
		// map.
		return new Vector3 (-20000, -1000);
		
	}

	/// <summary>
	/// 根据玩家探索进度初始化地图位置
	/// </summary>
	void InitMapPosition ()
	{
		
		// Shifts the content so the player position sits at the view centre. NowPositionX 500
		// gives x = -275, which is kept. NowPositionX 100 gives 125, clamped to 0. NowPositionY
		// 600 gives -528.5, clamped to 0. NowPositionY -400 gives 471.5, clamped to 370.
		float x = (float)-(ThisLostLandInfo.lostLandExploreState.NowPositionX - 225.0f);
		float y = (float)-(ThisLostLandInfo.lostLandExploreState.NowPositionY - 71.5f);

		if (x < -450) {
			x = -450;
		} else if (x > 0) {
			x = 0;
		}
		if (y < 0) {
			y = 0;
		} else if (y > 370) {
			y = 370;
		}

		transform.Find ("Scroll View/Viewport/Content").localPosition = new Vector3 (x, y, 0);
	}

	void Init ()
	{
		transform.Find ("SpeedUp/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1123);
		transform.Find ("SettleBtn/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1163);
		transform.Find ("CampBtn/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1245);
		transform.Find ("GiftBtn/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1246);
		// Shows the resource value truncated to an int over the limit.
		ResourcesNum.text = DescFormat.GetWorldStockDesc (1115) + (int)ThisLostLandInfo.ResourceValue + "/" + LostLandModule.GetResourceValueLimit ();
		ResourcesValue.fillAmount = (int)(ThisLostLandInfo.ResourceValue * 1.0 / LostLandModule.GetResourceValueLimit ());

		InitMap ();

		// Looked up after InitMap because grid clones are named by their ID. It stays null on maps
		// without grid 10007.
		GuideGridTrans = transform.Find ("Scroll View/Viewport/Content/Image/10007");
	}
	/// <summary>
	/// 设置角色属性
	/// </summary>
	void SetProperty ()
	{

		// The parent height picks the layout. Both layouts show the same two backpack counts, and
		// the unused layout is hidden.
		if (transform.parent.GetComponent<RectTransform> ().sizeDelta.y > 650) {
			transform.Find ("Property/2").gameObject.SetActive (true);
			transform.Find ("Property/1").gameObject.SetActive (false);
			transform.Find ("Property/2/Gold/Num").GetComponent<Text> ().text = string.Empty + BackpackModule.GetPropNum (500, lostland_Map_Def.exp_id);
			transform.Find ("Property/2/Diamond/Num").GetComponent<Text> ().text = string.Empty + BackpackModule.GetPropNum (505, 16001);
		} else {
			transform.Find ("Property/2").gameObject.SetActive (false);
			transform.Find ("Property/1").gameObject.SetActive (true);
			transform.Find ("Property/1/Gold/Num").GetComponent<Text> ().text = string.Empty + BackpackModule.GetPropNum (500, lostland_Map_Def.exp_id);
			transform.Find ("Property/1/Diamond/Num").GetComponent<Text> ().text = string.Empty + BackpackModule.GetPropNum (505, 16001);
		}
	}

	/// <summary>
	/// 初始化地图格子
	/// </summary>
	void InitMap ()
	{
		Transform ContentTrans = transform.Find ("Scroll View/Viewport/Content/Image");
		ContentTrans.GetComponent<Image> ().sprite = LoadSprite.GetLostLandRes ("Map_" + ThisLostLandInfo.MapID);
		Transform ItemExample = transform.Find ("EventItem");

		// The ID range is inclusive: grids 10001 to 10030 produce 30 clones, one per grid ID.
		for (int i = lostland_Map_Def.grids_start_id; i <= lostland_Map_Def.grids_stop_id; i++) {
			CSV.lostland_grid_def lostland_Grid_Def = lostland_grid_def.Get (i);
			int lv = LostLandModule.GetBoxLv (i);
			Transform ObjItem = GameObject.Instantiate (ItemExample);
			ObjItem.gameObject.SetActive (true);
			ObjItem.SetParent (ContentTrans);
			ObjItem.localScale = Vector3.one;
			ObjItem.GetComponent<Image> ().sprite = LoadSprite.GetLostLandRes ("EventColor_" + lv);
			// A locked grid shows the Lock icon until its ID is in UnLockBox. Other grids show the
			// event type taken from event_levels_ids at the grid's current level.
			if (lostland_Grid_Def.is_locked == 1 && !ThisLostLandInfo.UnLockBox.Contains (i)) {
				ObjItem.Find ("Image").GetComponent<Image> ().sprite = LoadSprite.GetLostLandRes ("Lock");
			} else {
				ObjItem.Find ("Image").GetComponent<Image> ().sprite = LoadSprite.GetLostLandRes ("EventType_" + lostland_event_def.Get (lostland_Grid_Def.event_levels_ids [lv]).event_type);
			}
			ObjItem.Find ("Image").GetComponent<Image> ().SetNativeSize ();
			ObjItem.localPosition = new Vector3 (lostland_Grid_Def.map_x, lostland_Grid_Def.map_y);
			// The grid ID as the name is what OnClickGridItem parses and what UpdateBoxState and
			// the drop animation look up.
			ObjItem.name = i + string.Empty;
		}

		InitLight ();

		// Moving the player icon to the last sibling draws it above every grid clone.
		ContentTrans.Find ("PlayeIcon").SetAsLastSibling ();

		InitFunction ();
	}

	/// <summary>
	/// 更新格子状态
	/// </summary>
	/// <param name="BoxID">Box I.</param>
	public void UpdateBoxState (int BoxID)
	{
		// Recomputes the level and resets both sprites. The event-type icon is set whatever the
		// grid's lock state. A BoxID with no clone on this map makes Find return null.
		int lv = LostLandModule.GetBoxLv (BoxID);
		
		CSV.lostland_grid_def lostland_Grid_Def = lostland_grid_def.Get (BoxID);
		Transform ContentTrans = transform.Find ("Scroll View/Viewport/Content/Image");
		ContentTrans.Find (BoxID + string.Empty).GetComponent<Image> ().sprite = LoadSprite.GetLostLandRes ("EventColor_" + lv);
		ContentTrans.Find (BoxID + string.Empty).Find ("Image").GetComponent<Image> ().sprite = LoadSprite.GetLostLandRes ("EventType_" + lostland_event_def.Get (lostland_Grid_Def.event_levels_ids [lv]).event_type);
	}

	/// <summary>
	/// 初始化路线
	/// </summary>
	public void InitLight ()
	{
		// With NextBoxID at 0 nothing changes, so lights from an earlier call stay as they were.
		if (ThisLostLandInfo.NextBoxID != 0) {
			Transform ContentTrans = transform.Find ("Scroll View/Viewport/Content/Image/Light");
			Transform ItemExample = transform.Find ("LightItem");
			List<Vector2> PointList = LostLandModule.GetWayPoint ();
			// Old route points are cleared first, so repeated calls do not stack lights.
			DeleteNoUsePanel.DeleteChild (ContentTrans, "");
			for (int i = 0; i < PointList.Count; i++) {
				Transform ObjItem = GameObject.Instantiate (ItemExample);
				// Points start hidden and wait reveals them.
				ObjItem.gameObject.SetActive (false);
				ObjItem.SetParent (ContentTrans);
				ObjItem.localScale = Vector3.one;
				ObjItem.localPosition = PointList [i];
				ObjItem.name = i + string.Empty;
			}
			// The coroutine reveals points one by one at 0.03 s each, then hides, shows, hides and
			// shows them all at 0.2 s steps, ending visible. With 20 points it runs about 0.03 +
			// 0.6 + 0.6 = 1.23 s.
			StartCoroutine (wait (PointList));
		}
	}

	IEnumerator wait (List<Vector2> PointList)
	{
		yield return new WaitForSeconds (0.03f);
		for (int i = 0; i < PointList.Count; i++) {
			Transform ITrasnform = transform.Find ("Scroll View/Viewport/Content/Image/Light/" + i);
			// Lookups are by index name and null-checked, so a point missing from the Light node
			// is skipped.
			if (ITrasnform != null) {
				ITrasnform.gameObject.SetActive (true);
			}
			yield return new WaitForSeconds (0.03f);
		}
		for (int i = 0; i < PointList.Count; i++) {
			Transform ITrasnform = transform.Find ("Scroll View/Viewport/Content/Image/Light/" + i);
			if (ITrasnform != null) {
				ITrasnform.gameObject.SetActive (false);
			}
		}
		yield return new WaitForSeconds (0.2f);
		for (int i = 0; i < PointList.Count; i++) {
			Transform ITrasnform = transform.Find ("Scroll View/Viewport/Content/Image/Light/" + i);
			if (ITrasnform != null) {
				ITrasnform.gameObject.SetActive (true);
			}
		}
		yield return new WaitForSeconds (0.2f);
		for (int i = 0; i < PointList.Count; i++) {
			Transform ITrasnform = transform.Find ("Scroll View/Viewport/Content/Image/Light/" + i);
			if (ITrasnform != null) {
				ITrasnform.gameObject.SetActive (false);
			}
		}
		yield return new WaitForSeconds (0.2f);
		for (int i = 0; i < PointList.Count; i++) {
			Transform ITrasnform = transform.Find ("Scroll View/Viewport/Content/Image/Light/" + i);
			if (ITrasnform != null) {
				ITrasnform.gameObject.SetActive (true);
			}
		}
	}
	/// <summary>
	/// 初始化掉落ICon
	/// </summary>
	/// <param name="DropList">Drop list.</param>
	public void InitDropIcon (int BoxID, List<string> DropList, int EventID)
	{
		// Only the first call of a batch starts the coroutine. Calls made within its 0.3 s wait
		// join the same batch, and the BoxID of the first call is the one used.
		if (DropIconInfoList.Count == 0 && EventIconInfoList.Count == 0) {
			StartCoroutine (waitShowDropIcon (BoxID));
		}
		if (DropList != null) {
			DropIconInfoList.AddRange (DropList);
		}
		if (EventID > 0) {
			EventIconInfoList.Add (EventID);
		}
	}

	IEnumerator waitShowDropIcon (int BoxID)
	{
		yield return new WaitForSeconds (0.3f);
		// The start column is -40 × (count - 2), limited to -240. Three icons start at -40, and
		// ten icons give -320, limited to -240.
		int x = -40 * (DropIconInfoList.Count + EventIconInfoList.Count - 1 - 1);
		if (x < -240) {
			x = -240;
		}

		// Integer division by eight rows: 3 icons give y = -40, 10 give 0 and 16 give 40.
		int y = 40 * ((DropIconInfoList.Count + EventIconInfoList.Count) / 8 - 1);
		Transform ContentTrans = transform.Find ("DropAnimation");
		Transform ItemExample = transform.Find ("DropAnimation/Item");
		
		for (int i = 0; i < DropIconInfoList.Count; i++) {
			// Each entry needs at least three '|' parts, each with a value after '='. The parts
			// are read by position as type, ID and count.
			string[] DropInfo = DropIconInfoList [i].Split ('|');
			int Type = int.Parse (DropInfo [0].Split ('=') [1]);
			int ID = int.Parse (DropInfo [1].Split ('=') [1]);
			int Num = int.Parse (DropInfo [2].Split ('=') [1]);
			Transform ObjItem = GameObject.Instantiate (ItemExample);
			ObjItem.SetParent (ContentTrans);
			ObjItem.gameObject.SetActive (true);
			ObjItem.localScale = Vector3.one;
			ObjItem.GetComponent<Image> ().sprite = LoadSprite.GetMaterialSprite (Type, ID);		
			ObjItem.name = i + string.Empty;
			ObjItem.Find ("Text").GetComponent<Text> ().text = PropModule.GetPropName (Type, ID);
			// Drop slot i sits at column i % 8 and row i / 8, 80 apart; slot 9 is at (x + 80, y -
			// 80). The animation starts from the grid's world position.
			ObjItem.gameObject.AddComponent <DropAnimation> ().Init (transform.Find ("Scroll View/Viewport/Content/Image/" + BoxID).position, new Vector3 (x + 80 * (i % 8), y - 80 * (i / 8)), new Vector3 (-431f, -244f));
		}

		for (int i = 0; i < EventIconInfoList.Count; i++) {
			lostland_event_def lostland_Event_Def = lostland_event_def.Get (EventIconInfoList [i]);

			Transform ObjItem = GameObject.Instantiate (ItemExample);
			ObjItem.SetParent (ContentTrans);
			ObjItem.gameObject.SetActive (true);
			ObjItem.localScale = Vector3.one;
			ObjItem.GetComponent<Image> ().sprite = LoadSprite.GetLostLandRes ("EventIcon_" + lostland_Event_Def.event_type);		
			ObjItem.name = i + string.Empty;
			// Event icons continue the slot numbering after the drops and use their own fixed
			// third point.
			ObjItem.gameObject.AddComponent <DropAnimation> ().Init (transform.Find ("Scroll View/Viewport/Content/Image/" + BoxID).position, new Vector3 (x + 80 * ((i + DropIconInfoList.Count) % 8), y - 80 * ((i + DropIconInfoList.Count) / 8)), new Vector3 (-331f, -244f));
		}
		// Both lists are emptied after the icons are built, so the next InitDropIcon starts a new
		// batch.
		EventIconInfoList.Clear ();
		DropIconInfoList.Clear ();
	}
	/// <summary>
	/// 初始化功能
	/// </summary>
	public void InitFunction ()
	{
		Transform ContentTrans = transform.Find ("FunctionBtn/Scroll View/Viewport/Content");
		Transform ItemExample = transform.Find ("FunctionBtn/Item");

		DeleteNoUsePanel.DeleteChild (ContentTrans, "Bag");

		// Walking the list from the end puts the last event first in the content. Each name is the
		// event's EventList index, which OnClickEventBtn reads back.
		for (int i = ThisLostLandInfo.EventList.Count - 1; i >= 0; i--) {
			Transform ObjItem = GameObject.Instantiate (ItemExample);
			ObjItem.SetParent (ContentTrans);
			ObjItem.gameObject.SetActive (true);
			ObjItem.localScale = Vector3.one;
			ObjItem.GetComponent<Image> ().sprite = LoadSprite.GetLostLandRes ("EventIcon_" + ThisLostLandInfo.EventList [i].Type);
			ObjItem.name = i + string.Empty;
		}
	}

	/// <summary>
	/// 格子点击
	/// </summary>
	public void OnClickGridItem (GameObject btn)
	{
		// While GuidePanel is open, a grid click only calls GetButtonIsCanClick and no trellis
		// panel opens.
		if (!LoadPanel.PanelIsActive ("GuidePanel")) {
			int GridID = int.Parse (btn.name);

			LoadPanel.AddPanel ("LostLandTrellisPanel");

			LostLandTrellisPanel.Me.Init (GridID);
		} else {
			ListenMouseClick.Me.GetButtonIsCanClick ();
		}
	}
    
	void OnClickSpeedUpBtn ()
	{
		if (ListenMouseClick.Me.GetButtonIsCanClick ()) {
			if (!ThisLostLandInfo.IsFinishExplore) {
				LoadPanel.AddPanel ("LostLandSpeedUpPanel");
			} else {
				GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc (1247));
			}
		}
	}

	void OnClickSettleBtn ()
	{
		if (ListenMouseClick.Me.GetButtonIsCanClick ()) {
			// With events pending, the dialog opens as type 1. With no events while still
			// exploring, it opens as type 2. Once exploring is finished with no events, the
			// conclusion panel opens directly.
			if (ThisLostLandInfo.EventList.Count == 0) {
				if (!ThisLostLandInfo.IsFinishExplore) {
					InitEndHintUITrans (2);
				} else {
					LoadPanel.AddPanel ("LostLandConclusionPanel");
					LoadPanel.ClosePanel (gameObject);				
				}
			} else {
				InitEndHintUITrans (1);
			}
		}
	}

	void OnClickBagBtn ()
	{
		if (ListenMouseClick.Me.GetButtonIsCanClick ()) {
			LoadPanel.AddPanel ("LostLandBagPanel");
		}
	}

	/// <summary>
	/// 事件按钮点击
	/// </summary>
	public void OnClickEventBtn (GameObject btn)
	{
		if (ListenMouseClick.Me.GetButtonIsCanClick ()) {
			// The name is the EventList index set by InitFunction. It is stored in ClickEventID
			// before the switch, so a type outside 2 to 6 only sets that field.
			int EventIndex = int.Parse (btn.name);
			EventInfo ThisEventInfo = ThisLostLandInfo.EventList [EventIndex];
			ThisLostLandInfo.ClickEventID = EventIndex;
			switch (ThisEventInfo.Type) {
			case 2://宝物
				LoadPanel.AddPanel ("LostLandTurntablePanel");
				LostLandTurntablePanel.Me.Init (EventIndex);
				break;
			case 3://BOSS
				LoadPanel.AddPanel ("LostLandBossPanel");
				// The boss panel gets the event's first event_paras1 value cast to int, plus its
				// drop_id.
				LostLandBossPanel.Me.Init ((int)lostland_event_def.Get (ThisEventInfo.ID).event_paras1 [0], lostland_event_def.Get (ThisEventInfo.ID).drop_id, FightType.迷失之地Boss);
				break;
			case 4://奖励
				LoadPanel.AddPanel ("LostLandRewaedEventPanel");
				LostLandRewaedEventPanel.Me.Init (EventIndex);
				break;
			case 5://考验
				LoadPanel.AddPanel ("LostLandPassPanel");
				LostLandPassPanel.Me.Init (EventIndex);
				break;
			case 6://探险家
				LoadPanel.AddPanel ("LostLandTaskPanel");
				LostLandTaskPanel.Me.Init (EventIndex);
				break;
			}
		}
	}

	void OnClose ()
	{
		if (ListenMouseClick.Me.GetButtonIsCanClick ()) {
			LoadPanel.ClosePanel (gameObject);
		}
	}

	void OnClickCampBtn ()
	{
		if (ListenMouseClick.Me.GetButtonIsCanClick ()) {
			LoadPanel.AddPanel ("LostLandChildPanel");
		}
	}

	void OnClickGiftBtn ()
	{
		if (ListenMouseClick.Me.GetButtonIsCanClick ()) {
			LoadPanel.AddPanel ("LostLandShopPanel");
		}
	}

	/// <summary>
	/// 打开结算的对话框
	/// </summary>
	void InitEndHintUITrans (int Type)
	{
		EndHintUITrans.gameObject.SetActive (true);
		EndHintUITrans.Find ("Title").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1164);
		if (Type == 1) {
			EndHintUITrans.Find ("Desc").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1165);
			EndHintUITrans.Find ("True/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (111);
			EndHintUITrans.Find ("False/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1166);
		} else {
			EndHintUITrans.Find ("Desc").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1248);
			EndHintUITrans.Find ("True/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (112);
			EndHintUITrans.Find ("False/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (111);
		}
	}

	public void OnClickEndHintUITransTrue ()
	{
		// Confirm only hides the dialog and the run continues.
		EndHintUITrans.gameObject.SetActive (false);
	}

	public void OnClickEndHintUITransFalse ()
	{
		EndHintUITrans.gameObject.SetActive (false);

		// A run not yet finished is ended here. EndTime is RealTime plus seconds since
		// IntoGameTime: RealTime 1000, IntoGameTime 5 and Time.time 65 give 1060.
		if (!ThisLostLandInfo.IsFinishExplore) {
			TimeSystem NowTimeData = PlayerData.Me.GetTimeSystem ();
			double NowTime = NowTimeData.RealTime + (Time.time - NowTimeData.IntoGameTime);

			LostLandInfo NowLostLandInfo = PlayerData.Me.GetThisLostLandInfo ();
			NowLostLandInfo.IsFinishExplore = true;
			NowLostLandInfo.EndTime = NowTime;
		}
		LoadPanel.AddPanel ("LostLandConclusionPanel");
		LoadPanel.ClosePanel (gameObject);
	}

	void OnClickGuildBtn ()
	{
		// The click check's result is ignored, and the button hides itself.
		ListenMouseClick.Me.GetButtonIsCanClick ();
		Guild_203_Btn.gameObject.SetActive (false);
	}

	public void OnClickPlayerIcon ()
	{
		ListenMouseClick.Me.GetButtonIsCanClick ();
	}

	void Update ()
	{
		ResourcesNum.text = DescFormat.GetWorldStockDesc (1115) + (int)ThisLostLandInfo.ResourceValue + "/" + LostLandModule.GetResourceValueLimit ();
		// The fill is the plain ratio of value to limit, so 300 of 1000 gives 0.3.
		ResourcesValue.fillAmount = (float)ThisLostLandInfo.ResourceValue * 1f / LostLandModule.GetResourceValueLimit ();
		// The marker on the settle button follows IsFinishExplore every frame.
		if (ThisLostLandInfo.IsFinishExplore) {
			SettleBtn.transform.Find ("Image").gameObject.SetActive (true);
		} else {
			SettleBtn.transform.Find ("Image").gameObject.SetActive (false);
		}
		// A guide passed by Skip leaves no step to take its button away.
		if (ThisExplorationSchedule.IsFinishLostLandGuide) {
			Guild_203_Btn.gameObject.SetActive (false);
		}
		// Runs every frame, so the layout follows the parent's height and the counts follow the
		// backpack.
		SetProperty ();
	}
}
