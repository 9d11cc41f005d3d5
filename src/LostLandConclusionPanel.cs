/*
 * Shows the end-of-run summary for the current lost-land exploration. Start takes the shared
 * LostLandInfo from PlayerData, wires the three buttons and calls Init. Init refreshes the
 * searching point, then fills the stats block and builds the drop grid. Each drop item carries its
 * type, ID and count in its object name, so a click can rebuild the item. Closing marks the run as
 * ended and counts one more exploration.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 迷失之地探索结算
/// </summary>
public class LostLandConclusionPanel : MonoBehaviour
{
	

	#region
	Text TitleText;
	Button RetBtn;
	Button HelpBtn;
	Button TrueBtn;

	LostLandInfo ThisLostLandInfo;
	#endregion

	void Start ()
	{
		// Must be set before Init runs, because every fill step reads this info.
		ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo ();
	
		TitleText = transform.Find ("Title").GetComponent<Text> ();
		RetBtn = transform.Find ("Ret").GetComponent<Button> ();
		HelpBtn = transform.Find ("HelpBtn").GetComponent<Button> ();
		TrueBtn = transform.Find ("True").GetComponent<Button> ();
		RetBtn.onClick.AddListener (OnClose);
		HelpBtn.onClick.AddListener (OnClickHelp);
		TrueBtn.onClick.AddListener (OnClose);
		Init ();

		TalkingDataMoudle.GameEventMonitor ("结算迷失之地");
	}

	void Init ()
	{
		TitleText.text = DescFormat.GetWorldStockDesc (1142);
		transform.Find ("True/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (111);

		LostLandModule.UpdateSearchingPoint ();
		InitTop ();
		InitDown ();
	}

	void InitTop ()
	{
		transform.Find ("Top/1/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1143) + ThisLostLandInfo.ExploreBoxNum;
		// Unpassed rounds times seconds per round. For example, 12 boxes minus 2 passed rounds, at
		// 30 s per round, gives 300 s, shown in hours, minutes and seconds.
		long time = (long)((ThisLostLandInfo.ExploreBoxNum - ThisLostLandInfo.PassRoundTimes) * LostLandModule.GetExploreRoundTime ()); //秒
		transform.Find ("Top/2/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1144) + TimeFormat.GetTimeFormat_2 (
			time, "时分秒", ":");
        // Integer division reports whole hours only: 300 s reports 0 and 7200 s reports 2.
        ServicesDataMethod.Me.reportScore(CSV.rank_list_def.Get(4).rank_list_id, (int)(time/3600));

		transform.Find ("Top/3/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1145) + (int)ThisLostLandInfo.ExpendsResourceValue;
		transform.Find ("Top/4/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1146) + ThisLostLandInfo.ExploreExperience;
		float percent = 0.0f;
		// With no boss challenges the rate stays 0 and no division takes place. Three wins in four
		// gives 0.75, shown as 75%. The int cast truncates, so two wins in three shows 66%.
		if (ThisLostLandInfo.ChallengeBossTimes > 0) {
			percent = ThisLostLandInfo.ChallengeBossWinTimes * 1.0f / ThisLostLandInfo.ChallengeBossTimes;
		}
		transform.Find ("Top/5/Text").GetComponent<Text> ().text = string.Format (DescFormat.GetWorldStockDesc (1147), ThisLostLandInfo.ChallengeBossTimes)+(int)(percent*100)+"%";
	}

	void InitDown ()
	{
		transform.Find ("Down/Title").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1148);
		Transform ContentTrans = transform.Find ("Down/Scroll View/Viewport/Content");
		Transform ItemExample = transform.Find ("Down/Item");
		// An empty DropList leaves the scroll content empty.
		if (ThisLostLandInfo.DropList.Count > 0) {
			for (int i = 0; i < ThisLostLandInfo.DropList.Count; i++) {
				int Type = ThisLostLandInfo.DropList [i].Type;
				int ID = ThisLostLandInfo.DropList [i].ID;
				int Num = ThisLostLandInfo.DropList [i].Num;
				Transform ObjItem = GameObject.Instantiate (ItemExample);
				ObjItem.SetParent (ContentTrans);
				ObjItem.gameObject.SetActive (true);
				ObjItem.localScale = Vector3.one;
				ObjItem.GetComponent<Image> ().sprite = LoadSprite.GetMaterialSprite (Type, ID);
				ObjItem.Find ("Num").GetComponent<Text> ().text = string.Empty + Num;
				// Encodes Type_ID_Num; for example, type 2, ID 1001 and count 5 give "2_1001_5",
				// which OnClickItem splits back apart.
				ObjItem.name = Type + "_" + ID + "_" + Num;
			}
		}
	}

	public void OnClickItem (GameObject btn)
	{
		// A name without two underscores makes the index throw, and non-numeric parts make
		// int.Parse throw.
		string[] TempStr = btn.name.Split ('_');
		int Type = int.Parse (TempStr [0]);
		int ID = int.Parse (TempStr [1]);
		int Num = int.Parse (TempStr [2]);
		LoadPanel.AddPanel ("PropInfoPanel");
		PropInfoPanel.Me.Init (Type, ID, Num, false, null, null, false);
	}

	void OnClickHelp ()
	{
		LoadPanel.AddPanel ("LostLandHelpPanel");
		LostLandHelpPanel.Me.Init (DescFormat.GetWorldStockDesc (689), DescFormat.GetWorldStockDesc (1197).Replace ("<br>", "\n\n"));
	}

	/// <summary>
	/// Both the Ret and True buttons call this, so either one ends the run and adds exactly one to
	/// ExploreTimes per close.
	/// </summary>
	void OnClose ()
	{
		ThisLostLandInfo.IsEndExplore = true;
		ThisLostLandInfo.ExploreTimes++;
		LoadPanel.ClosePanel (gameObject);
	}

	void Update ()
	{

	}
}
