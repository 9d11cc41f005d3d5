/*
 * Opens, queries and closes UI panels that live as children of the object named "Canvas", finding
 * each by the path "Canvas/"+name. AddPanel either reuses a shown child or instantiates a prefab
 * from the PanelDic cache or Resources "UIPanel/". It stretches the new panel over the canvas and
 * picks its sibling index by rules tied to other named panels. Both ClosePanel overloads destroy
 * the panel and run follow-ups for hero movement, audio and main-panel hints. They restore UI time
 * speed and share the timestamp ST to throttle asset unloading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI panel loading and management class
/// </summary>
public class LoadPanel : MonoBehaviour {

	/// <summary>
	/// Prefab cache keyed by panel name; only SetPanelDic fills it, and AddPanel reads it before
	/// falling back to Resources.Load.
	/// </summary>
	static Dictionary<string,GameObject> PanelDic=new Dictionary<string, GameObject>();
	/// <summary>
	/// Time.time of the last unload triggered by a close; starting at 0 means the first close after
	/// 2 seconds of play unloads.
	/// </summary>
	static float ST=0;
	// Use this for initialization
	void Start () {

	}

	public static void SetPanelDic(string PanelName)
	{
		// Dictionary.Add throws if the name is already present, so each name can be registered
		// once; Resources.Load returns null for a missing path and that null is cached as is.
		PanelDic.Add (PanelName,(GameObject)Resources.Load ("UIPanel/"+PanelName));
	}

	/// <summary>
	/// 加载面板
	/// </summary>
	/// <param name="PanelName">Panel name.</param>
	public static void AddPanel (string PanelName) {

		if (SceneMapPanel.Me!=null) {
			//如果地图正在移动，界面移动到地图右边界
			SceneMapPanel.Me.transform.Find ("Image").GetComponent<MapMove> ().MoveEnd ();
		} 

		//如果打开的不是常驻界面，设置界面音效
		if (GameObject.Find("Canvas/"+ PanelName ) == null) 
		{
			// Opening any name in this list plays no UI-open sound; the repeated
			// "HomeFunctionPanel" has no effect on Contains.
			var notList=new List<string>(){"StatementPanel","StartUIPanel","MainPanel","SceneMapPanel",
				"HomePanel","HomeFunctionPanel","WorldMapPanel","ThunderPanel","HomeFunctionPanel"};

		if(!notList.Contains(PanelName)){
				AudioPanel.Me.SetUIOverAudio ();
			}

			GameObject panel_tem;

			//加载面板
			if (PanelDic.ContainsKey (PanelName)) {
				panel_tem = (GameObject)PanelDic [PanelName];
			} else {
				panel_tem = (GameObject)Resources.Load ("UIPanel/" + PanelName);
			}

			// Naming the instance after the panel replaces Unity's "(Clone)" suffix, so later
			// "Canvas/"+name lookups here and in ClosePanel and PanelIsActive find it.
			GameObject thePanel = GameObject.Instantiate (panel_tem);
			thePanel.name = PanelName;
			thePanel.gameObject.SetActive (true);
			// SetParent keeps the world transform by default, which is why local scale is reset to
			// one right after.
			thePanel.transform.SetParent (GameObject.Find ("Canvas").transform);
			thePanel.transform.localScale = Vector3.one;

			//四周边框
			int Tep_Inset=0;
			// With zero inset and zero size on the left and bottom edges, then anchors spanning 0
			// to 1, every offset ends at zero and the panel fills the canvas exactly.
			thePanel.transform.GetComponent<RectTransform> ().SetInsetAndSizeFromParentEdge (RectTransform.Edge.Left,Tep_Inset,-Tep_Inset);
			thePanel.transform.GetComponent<RectTransform> ().SetInsetAndSizeFromParentEdge (RectTransform.Edge.Bottom,0,0);
			thePanel.transform.GetComponent<RectTransform> ().anchorMin = Vector2.zero;
			thePanel.transform.GetComponent<RectTransform> ().anchorMax = Vector2.one;

			// Applied only to freshly instantiated panels, not when an already shown panel is
			// reused.
			SetFont.Me.SetText (thePanel.transform);

			//设置界面层级
			if (PanelName != "HomeInvasionHintPanel" && PanelName != "DeadPanel" && PanelName != "GuidePanel" && PanelName != "StartGameRewardPanel") {
				// SetSiblingIndex(i) puts the panel at the reference panel's index and pushes that
				// panel up one, so the new panel draws just beneath it. Every reference panel
				// looked up in these branches must exist and be active, since GameObject.Find
				// returns null otherwise.
				if (!PanelIsActive ("DeadPanel")) {
					if (PanelName == "EscapeInfoPanel" && PanelIsActive ("StoneDropPanel")) {
						thePanel.transform.SetSiblingIndex (GameObject.Find ("Canvas/StoneDropPanel").transform.GetSiblingIndex ());
					} else if (PanelName == "WorldMapPanel" || PanelName == "SceneMapPanel" || PanelName == "HomePanel" || PanelName == "HomeFunctionPanel"){
						thePanel.transform.SetSiblingIndex (GameObject.Find ("Canvas/PlayerHandPanel").transform.GetSiblingIndex ());
					} else if (PanelName == "ScreenPanel"||PanelName == "PausePanel"|| PanelName == "DisplayImagePanel") {
						thePanel.transform.SetSiblingIndex (GameObject.Find ("Canvas/GameHintPanel").transform.GetSiblingIndex ());
					} else if (PanelName == "PropInfoPanel") {
						if (PanelIsActive ("HomeInvasionHintPanel")) {
							thePanel.transform.SetSiblingIndex (GameObject.Find ("Canvas/GameHintPanel").transform.GetSiblingIndex ());
						} else if (StartGameRewardPanel.Me != null) {
							thePanel.transform.SetSiblingIndex (GameObject.Find ("Canvas/StartGameRewardPanel").transform.GetSiblingIndex ());
						} else {
							thePanel.transform.SetSiblingIndex (GameObject.Find ("Canvas/AudioPanel").transform.GetSiblingIndex ());
						}
					} else if(PanelName == "HomeBuildPlacePanel") {
						thePanel.transform.SetSiblingIndex (GameObject.Find ("Canvas/MainPanel").transform.GetSiblingIndex ());
					} else {
						// When HomeInvasionHintPanel is showing, the panel keeps the last sibling
						// slot SetParent gave it and draws above everything.
						if(!PanelIsActive("HomeInvasionHintPanel")){
							thePanel.transform.SetSiblingIndex (GameObject.Find ("Canvas/AudioPanel").transform.GetSiblingIndex ());
						}
					}

				} else {
					// While DeadPanel is shown, panels go beneath GameHintPanel, except
					// MonsterCryptPanel, which goes beneath an active OpenEnergyDetectionPanel.
					if (PanelName == "MonsterCryptPanel" && PanelIsActive("OpenEnergyDetectionPanel")){
						thePanel.transform.SetSiblingIndex (GameObject.Find ("Canvas/OpenEnergyDetectionPanel").transform.GetSiblingIndex ());
					} else {
						thePanel.transform.SetSiblingIndex (GameObject.Find ("Canvas/GameHintPanel").transform.GetSiblingIndex ());
					}
				}
			} else {
				// Covers HomeInvasionHintPanel, DeadPanel, GuidePanel and StartGameRewardPanel;
				// all but the last go beneath an active GuidePanel.
				if (PanelIsActive ("GuidePanel") && PanelName != "StartGameRewardPanel") {
					thePanel.transform.SetSiblingIndex (GameObject.Find ("Canvas/GuidePanel").transform.GetSiblingIndex ());
				} else {
					thePanel.transform.SetSiblingIndex (GameObject.Find ("Canvas/GameHintPanel").transform.GetSiblingIndex ());
				}
			}

		} else {
			// GameObject.Find returns only active objects, so this branch runs when the panel is
			// already shown and no second instance is made.
			GameObject.Find("Canvas/"+ PanelName ).gameObject.SetActive (true);
		}

		//如果打开的是需要让时间停止的界面
		var timeOutList=new List<string>(){
			"MainTargetPanel","PlayerInfoPanel","DebrisPanel",
			"AchievementPanel","SystemPanel","ShopPanel","HomeAdornmentPanel",
			 "MapWidgetPanel_1","MapWidgetPanel_2","WalkerBusinessmanPanel","MysteriousOldManPanel"
		,"HomeInvasionHintPanel","JigsawPanel","EnergyDetectionPanel","SudokuPanel"};
		// Runs for both new and reused panels; rows 13 and 14 of game_para supply the speed
		// values, and ClosePanel resets the speed to 1.
		if(timeOutList.Contains(PanelName)){
			TimeSchedule.Me.SetUITimeSpeedPara (CSV.game_para.Get (13).para);
		}

		var fightAndEventList=new List<string>(){"FightEventPanel","OtherEventPanel"};
		if(fightAndEventList.Contains(PanelName)){
			TimeSchedule.Me.SetUITimeSpeedPara (CSV.game_para.Get (14).para);
		}
	}

	/// <summary>
	/// 判断界面是否有激活
	/// </summary>
	/// <returns><c>true</c>, if is active was panelled, <c>false</c> otherwise.</returns>
	/// <param name="PanelName">Panel name.</param>
	public static bool PanelIsActive (string PanelName) {
		// Returns true only when a child exists at that path and is active itself.
		GameObject panel = GameObject.Find ("Canvas/" + PanelName);
		if (panel != null) {
			if (panel.activeSelf) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 关闭面板
	/// </summary>
	/// <param name="PanelName">Panel name.</param>
	public static void ClosePanel (string PanelName) {
		GameObject panel = GameObject.Find("Canvas/"+ PanelName );
		if ( panel != null ) {
			if (panel.activeSelf) {
				// Deactivating first takes effect at once, while Destroy waits until the frame
				// ends, so PanelIsActive calls later in this frame no longer see the panel.
				panel.SetActive (false);
				GameObject.Destroy (panel);

				// Unloads at most once per 2 seconds across both overloads: with ST at 10, a close
				// at 11.5 skips, and one at 12.3 unloads and sets ST to 12.3.
				if (Time.time - ST > 2) {
					UnLoadAssets ();
					ST = Time.time;
				}

				var moveList=new List<string>(){"FightEventPanel","OtherEventPanel", "MoveEventPanel_Fall", "DeadPanel"};
				if (moveList.Contains(PanelName)) {
					// Movement state is restored only for a hero with Hp above zero.
					if (PlayerData.Me.GetHero().Hp > 0) {
						//设置移动状态
						Hero.SetMoveState ();
					}

					//如果家界面开着，设置轮次模块为设置成闭合
					if (PanelIsActive("HomePanel")){
						HomePanel.Me.SetIsOpenRoundModule (false);
					}

				}
				if(PanelName == "FightEventPanel" || PanelName == "OtherEventPanel"){
					AudioPanel.Me.SetBGAudio ("BG");
					AudioPanel.Me.SetWeatherAudio (PlayerData.Me.GetWorldInfo ().WeatherID);
				}
			}
		}

		// Runs even when nothing was found or closed.
		if (PanelIsActive("MainPanel")) {
			MainPanel.Me.SetRedHint ();
		}

		//如果关闭的是让时间停止的界面，恢复时间速度
		var timeStopList=new List<string>(){
			"MainTargetPanel","PlayerInfoPanel","DebrisPanel",
			"AchievementPanel","SystemPanel","ShopPanel","HomeAdornmentPanel"
			,"FightEventPanel","OtherEventPanel","MapWidgetPanel_1","MapWidgetPanel_2","WalkerBusinessmanPanel","MysteriousOldManPanel"
		,"HomeInvasionHintPanel","JigsawPanel","EnergyDetectionPanel","SudokuPanel"};

		// Also applies when nothing was closed; FightEventPanel and OtherEventPanel are here to
		// undo the speed set for them in AddPanel.
		if(timeStopList.Contains(PanelName)){
			TimeSchedule.Me.SetUITimeSpeedPara (1);
		}

		if (PanelName == "AdvertisementHintPanel") {
			TimeSchedule.Me.SetIsTimeOut (false);
		}
	}

	/// <summary>
	/// 关闭面板
	/// </summary>
	/// <param name="panel">Panel.</param>
	public static void ClosePanel (GameObject panel) {
		// Takes the object directly, so it also closes panels not reachable by the Canvas path; a
		// null panel yields an empty name that matches no list, leaving only the MainPanel hint
		// step.
		string PanelName = panel != null ? panel.name : string.Empty;
		if (panel != null) {
			if (panel.activeSelf) {
				panel.SetActive (false);
				GameObject.Destroy (panel);

				if (Time.time - ST > 2) {
					UnLoadAssets ();
					ST = Time.time;
				}

				var moveList=new List<string>(){"FightEventPanel","OtherEventPanel", "MoveEventPanel_Fall", "DeadPanel"};
				if (moveList.Contains(PanelName)) {
					if (PlayerData.Me.GetHero().Hp > 0) {
						//设置移动状态
						Hero.SetMoveState ();
					}

					//如果家界面开着，设置轮次模块为设置成闭合
					if (PanelIsActive("HomePanel")){
						HomePanel.Me.SetIsOpenRoundModule (false);
					}
				}
				if(PanelName == "FightEventPanel" || PanelName == "OtherEventPanel"){
					AudioPanel.Me.SetBGAudio ("BG");
					AudioPanel.Me.SetWeatherAudio (PlayerData.Me.GetWorldInfo ().WeatherID);
				}
			}
		}

		if (PanelIsActive("MainPanel")) {
			MainPanel.Me.SetRedHint ();
		}

		//如果关闭的是让时间停止的界面，恢复时间速度
		var timeStopList=new List<string>(){"MainTargetPanel","PlayerInfoPanel","DebrisPanel",
			"AchievementPanel","SystemPanel","ShopPanel","HomeAdornmentPanel"
			,"FightEventPanel","OtherEventPanel","MapWidgetPanel_1","MapWidgetPanel_2",
			"WalkerBusinessmanPanel","MysteriousOldManPanel","HomeInvasionHintPanel","JigsawPanel",
				"EnergyDetectionPanel","SudokuPanel"};
		if(timeStopList.Contains(PanelName)){
			TimeSchedule.Me.SetUITimeSpeedPara (1);
		}

		if (PanelName == "AdvertisementHintPanel") {
			TimeSchedule.Me.SetIsTimeOut (false);
		}
	}


	/// <summary>
	/// 获取界面transform
	/// </summary>
	/// <returns>The panel transform.</returns>
	/// <param name="PanelName">Panel name.</param>
	public static Transform GetPanelTrans (string PanelName) {
		// Null when the panel is absent or inactive.
		GameObject panel = GameObject.Find("Canvas/"+ PanelName );
		if ( panel != null ) {
			if (panel.activeSelf) {
				return panel.transform;
			}
		}
		return null;
	}

	/// <summary>
	/// 获取画布的transform
	/// </summary>
	/// <returns>The canvas trans.</returns>
	public static Transform GetCanvasTrans () {
		return GameObject.Find ("Canvas").transform;
	}

	/// <summary>
	/// 卸载内存地址
	/// </summary>
	public static void UnLoadAssets () {
		// UnloadUnusedAssets starts an asynchronous operation that is not waited on here.
		Resources.UnloadUnusedAssets ();
	}

	/// <summary>
	/// 清理所有页面
	/// 要留下每场景起始界面
	/// </summary>
	public static void ClearPanel () {
		// Children with these names survive; matching is by exact object name.
		var list=new List<string>(){"PlayerHandPanel","WeatherEffectPanel", "GameHintPanel",
			"HomePanel","HomeFunctionPanel","SceneMapPanel","WorldMapPanel","HomeBuildPlacePanel",
			"MainPanel","DeadPanel","AudioPanel","GuidePanel","OwlAnimation"};

		Transform Canvas = GameObject.Find ("Canvas").transform;
		// Destroy is deferred to the end of the frame, so child indices stay fixed during the loop
		// and every child is visited.
		for (int i = 0; i < Canvas.childCount; i++) {
			if(!list.Contains(Canvas.GetChild (i).name)){
				GameObject.Destroy (Canvas.GetChild (i).gameObject);
			}
		}
	}


	// Update is called once per frame
	void Update () {
		
	}
}
