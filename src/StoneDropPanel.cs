/*
 * Shows a one-time reward panel. On Start it finds its child texts and buttons by name and fills
 * them from the text tables, using row 1 of the stone table. It then grants that row's drop list
 * to the player, sets the exploration schedule's IsSearchStone flag and logs an analytics event.
 * Both buttons only close the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class StoneDropPanel : MonoBehaviour
{
		private Text TitleText;
		private Text DescText;
		private Text HintText;

		private ExplorationSchedule ThisExplorationSchedule;
	
		private Button TrueBtn;
		private Button RetBtn;

		// Use this for initialization
		void Start ()
		{
				TitleText = transform.Find ("Title").GetComponent<Text> ();
				DescText = transform.Find ("Desc").GetComponent<Text> ();
				HintText = transform.Find ("Hint").GetComponent<Text> ();
				RetBtn = transform.Find ("Ret").GetComponent<Button> ();

				TrueBtn = transform.Find ("Button").GetComponent<Button> ();

				// This must be fetched before Init runs, because Init writes the flag on it.
				ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule ();

				TrueBtn.onClick.AddListener (OnClickBtn);
				RetBtn.onClick.AddListener (OnClickRet);

				Init ();
		}

		private void Init ()
		{
				CSV.stone_table_def stone_table_def = CSV.stone_table_def.Get (1);

				TitleText.text = DescFormat.GetDesc (stone_table_def.name);
				DescText.text = DescFormat.GetWorldStockDesc (329);
				HintText.text = DescFormat.GetWorldStockDesc (330);

				TrueBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (111);

				// The drop is granted as soon as the panel opens, inside Init, and not on a button
				// press.
				List<string> AnalysisDropList = DropModule.AnalysisDrop (stone_table_def.stone_table_drop_id);
				DropModule.AddDropProp (AnalysisDropList);

				ThisExplorationSchedule.IsSearchStone = true;

				TalkingDataMoudle.GameEventMonitor ("阳光解谜_完成");
		}
		
		private void OnClickBtn ()
		{
				LoadPanel.ClosePanel (name);

		}

		private void OnClickRet ()
		{
				LoadPanel.ClosePanel (name);
		}
	
	
		// Update is called once per frame
		void Update ()
		{
	
		}
}
