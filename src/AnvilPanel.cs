/*
 * Lets the player craft the equipment listed in CSV.smelter_make_def. Each table entry becomes a
 * cloned row under the left content, and the selected entry's attributes and description fill the
 * right panel. Awake finds the child objects; Start then reads the player's MeltingCasting
 * progress, wires and labels the buttons, and builds both sides. ClickEquipID holds the current
 * selection and is read by the row highlight, the right panel and the Make button. Making spends
 * one CanMakeEquipNum and drops one item of prop type 102.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AnvilPanel : MonoBehaviour
{
		int propType;
		int propID;
		int propNum;
	    					
		Transform RightTrans;
		Transform PropItemTrans;
		Transform ContentTrans;
		Text TitleText;
		Button GoToBtn;
		Button MakeBtn;
		Button RetBtn;
		/// <summary>
		/// Starts at 0, and InitLeft replaces it with the first table entry's id, so the first row
		/// shows as selected.
		/// </summary>
		int ClickEquipID;
		ProgressInfo ThisProgressInfo;
	
		void Awake ()
		{
				RightTrans = transform.Find ("Right");
				RetBtn = transform.Find ("Ret").GetComponent<Button> ();
				TitleText = transform.Find ("Title").GetComponent<Text> ();
				PropItemTrans = transform.Find ("PropItem");
				ContentTrans = transform.Find ("Left/Viewport/Content");
				GoToBtn = transform.Find ("Button/GoTo").GetComponent<Button> ();
				MakeBtn = transform.Find ("Button/Make").GetComponent<Button> ();
		}

		void Start ()
		{
				ThisProgressInfo = PlayerData.Me.GetprogressInfo ();
				GoToBtn.onClick.AddListener (OnClickGoTo);
				MakeBtn.onClick.AddListener (OnClickMake);
				RetBtn.onClick.AddListener (OnClose);

				GoToBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1021);
				// EnergyNum is shown divided by ten as a percentage, e.g. 250 displays as 25%.
				GoToBtn.transform.Find ("Hint").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1010) + ThisProgressInfo.MeltingCasting.EnergyNum * 1f / 10f + "%";
				MakeBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1020);
				MakeBtn.transform.Find ("Hint").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1012) + ThisProgressInfo.MeltingCasting.CanMakeEquipNum;
	  
				Init ();
		}
	
		void Init ()
		{
				TitleText.text = DescFormat.GetWorldStockDesc (1009);
				InitLeft ();
				InitRight ();
		}
	
		void InitLeft ()
		{
				// Rows appear in the table's enumeration order. ClickEquipID is set before the
				// first clone, so CloneItem highlights that first row.
				foreach (KeyValuePair<int, CSV.smelter_make_def> kv in CSV.smelter_make_def.ms_table) {
						if (ClickEquipID == 0) {
								ClickEquipID = kv.Value.equipment_id;
						}
						CloneItem (kv.Value.equipment_id);
				}
		}
	
		void CloneItem (int EquipID)
		{
				Transform Item = Instantiate (PropItemTrans) as Transform;
				Item.gameObject.SetActive (true);
				Item.SetParent (ContentTrans);
				Item.localScale = Vector3.one;
				// The row name is the equipment id. OnClickPropItem parses it back and also uses
				// it as a lookup path, so both must stay in step.
				Item.name = "" + EquipID;

				CSV.equipment_def Equip = CSV.equipment_def.Get (ClickEquipID);
				Item.Find ("Icon").GetComponent<Image> ().sprite = LoadSprite.GetMaterialSprite (102, EquipID);
				Item.Find ("Name").GetComponent<Text> ().text = PropModule.GetPropName (102, EquipID);
				Item.Find ("Type").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (221) + PropModule.GetPropTypeDesc (102);

				if (EquipID == ClickEquipID) {
						Item.Find ("Image").GetComponent<Image> ().sprite = LoadSprite.GetCommen ("ExClick_2");
				} else {
						Item.Find ("Image").GetComponent<Image> ().sprite = LoadSprite.GetCommen ("ExClick_1");	
				}

				Item.Find ("Image").GetComponent<Image> ().SetNativeSize ();
		}
	
		void InitRight ()
		{
		 
				propType = 102;
				propID = ClickEquipID;
				propNum = 1;

				Text Desc = RightTrans.Find ("Scroll View/Viewport/Content/Text").GetComponent<Text> ();
				string desc = string.Empty;
				// Checks attribute ids 1 to 35 and lists only those above zero, each in red with a
				// plus sign. A separator line and the prop description follow.
				for (int i = 1; i <= 35; i++) { 
						float num = PropModule.GetEquipAttrib (propID, i);
						if (num > 0) {
								desc += DescFormat.GetDesc (CSV.role_attribute_def.Get (i).attribute_name) + "  <color=#ab0e0e>+" + num + "</color>\n";
						}
				}
				desc += "----------------------------";

				Desc.text = desc + "\n";
				Desc.text += PropModule.GetPropDesc (propType, propID);
		}
	
		public void OnClickPropItem (GameObject btn)
		{
				// Expects btn to be the Image child of a row under the content. Its grandparent is
				// searched for the previously selected row, whose highlight is reset before the
				// selection moves.
				btn.transform.parent.parent.Find ("" + ClickEquipID + "/Image").GetComponent<Image> ().sprite = LoadSprite.GetCommen ("ExClick_1");
				btn.transform.parent.parent.Find ("" + ClickEquipID + "/Image").GetComponent<Image> ().SetNativeSize ();
				ClickEquipID = int.Parse (btn.transform.parent.name);
				btn.GetComponent<Image> ().sprite = LoadSprite.GetCommen ("ExClick_2");
				btn.GetComponent<Image> ().SetNativeSize ();
				InitRight ();
		}

		void OnClickMake ()
		{
				// With no crafts left, only a hint is shown. Otherwise one item is added, task
				// progress is updated for it, the count is lowered and its label refreshed.
				if (ThisProgressInfo.MeltingCasting.CanMakeEquipNum > 0) {
						DropModule.AddDropProp (102, ClickEquipID, 1);
						TaskbarModule.UpdateTaskbarState_Type3 (102, ClickEquipID, 1);
						ThisProgressInfo.MeltingCasting.CanMakeEquipNum -= 1;
						MakeBtn.transform.Find ("Hint").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1012) + ThisProgressInfo.MeltingCasting.CanMakeEquipNum;

						GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc (1026));
				} else {
						GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc (1024));	
				}
		}
	
		void OnClose ()
		{
				LoadPanel.ClosePanel (gameObject);
		}

		void OnClickGoTo ()
		{
				LoadPanel.AddPanel ("MeltingFurnacePanel");
				LoadPanel.ClosePanel (gameObject);
		}
}
