/*
 * Shows a boss's attributes in two text groups. Init builds a MonsterInfo for the boss id, then
 * fills each numbered child of Normal and High with one attribute line from GetAttribNumDesc.
 * Awake must run before Init so the child references and the static Me exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossAttribPanel : MonoBehaviour
{
		Text TitleText;
		Transform NormalTrans;
		Transform HighTrans;
		Button RetBtn;
		Button TrueBtn;
		int BossID;
		MonsterInfo MInfo;
		/// <summary>
		/// Set in Awake; Me returns the latest panel instance.
		/// </summary>
		private static BossAttribPanel me;
		
		public static BossAttribPanel Me {
				get {
						return me;
				}
		}

		void Awake ()
		{
				me = this;
				TitleText = transform.Find ("Title").GetComponent<Text> ();
				NormalTrans = transform.Find ("Normal");
				HighTrans = transform.Find ("High");
				RetBtn = transform.Find ("Ret").GetComponent<Button> ();
				TrueBtn = transform.Find ("True").GetComponent<Button> ();
		}

		void Start ()
		{
				RetBtn.onClick.AddListener (OnClose);
				// Both buttons do the same thing: close the panel.
				TrueBtn.onClick.AddListener (OnClose);
		}

		public void Init (int id)
		{
				BossID = id;
				// The monster is built once here and reused for every attribute lookup.
				MInfo = Monster.CreateMonster (BossID, 0, true);
				CSV.monster_riddle_def Boss = CSV.monster_riddle_def.Get (BossID);
				TitleText.text = DescFormat.GetDesc (Boss.monster_name);
				TrueBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (111);
				InitNormal ();
				InitHight ();
		}

		string GetAttribNumDesc (int AttribID)
		{ 
				float num = 0;
				num = Monster.GetMonsterAttrib (MInfo, AttribID);

				string numDesc = string.Empty;
				// Attributes 17, 20 and 23 are divided by 100 and shown as a one-decimal
				// percentage, e.g. 1250 becomes 12.5%. All others are printed as they are.
				if (AttribID == 17 || AttribID == 20 || AttribID == 23) {
						numDesc = (num / 100f).ToString ("F1") + "%";
				} else {
						numDesc = "" + num;
				}

				// Line format is the attribute name, then world-stock text 45, then the formatted
				// value.
				return DescFormat.GetDesc (CSV.role_attribute_def.Get (AttribID).attribute_name) + DescFormat.GetWorldStockDesc (45) + numDesc;
		}

		void InitNormal ()
		{
				NormalTrans.GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (66);
				// Child names are display positions, not attribute ids: row 1 shows attribute 14,
				// then rows 2 to 12 show attribute 1 and attributes 4 through 13.
				NormalTrans.Find ("1").GetComponent<Text> ().text = "" + GetAttribNumDesc (14);
				NormalTrans.Find ("2").GetComponent<Text> ().text = "" + GetAttribNumDesc (1);
				NormalTrans.Find ("3").GetComponent<Text> ().text = "" + GetAttribNumDesc (4);
				NormalTrans.Find ("4").GetComponent<Text> ().text = "" + GetAttribNumDesc (5);
				NormalTrans.Find ("5").GetComponent<Text> ().text = "" + GetAttribNumDesc (6);
				NormalTrans.Find ("6").GetComponent<Text> ().text = "" + GetAttribNumDesc (7);
				NormalTrans.Find ("7").GetComponent<Text> ().text = "" + GetAttribNumDesc (8);
				NormalTrans.Find ("8").GetComponent<Text> ().text = "" + GetAttribNumDesc (9);
				NormalTrans.Find ("9").GetComponent<Text> ().text = "" + GetAttribNumDesc (10);
				NormalTrans.Find ("10").GetComponent<Text> ().text = "" + GetAttribNumDesc (11);
				NormalTrans.Find ("11").GetComponent<Text> ().text = "" + GetAttribNumDesc (12);
				NormalTrans.Find ("12").GetComponent<Text> ().text = "" + GetAttribNumDesc (13);
		}

		void InitHight ()
		{
				HighTrans.GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (67);
				// Rows 1 and 2 show attributes 15 and 16, and rows 4 to 12 show 17 to 25; row 3 is
				// not written here.
				HighTrans.Find ("1").GetComponent<Text> ().text = "" + GetAttribNumDesc (15);
				HighTrans.Find ("2").GetComponent<Text> ().text = "" + GetAttribNumDesc (16);
				HighTrans.Find ("4").GetComponent<Text> ().text = "" + GetAttribNumDesc (17);
				HighTrans.Find ("5").GetComponent<Text> ().text = "" + GetAttribNumDesc (18);
				HighTrans.Find ("6").GetComponent<Text> ().text = "" + GetAttribNumDesc (19);
				HighTrans.Find ("7").GetComponent<Text> ().text = "" + GetAttribNumDesc (20);
				HighTrans.Find ("8").GetComponent<Text> ().text = "" + GetAttribNumDesc (21);
				HighTrans.Find ("9").GetComponent<Text> ().text = "" + GetAttribNumDesc (22);
				HighTrans.Find ("10").GetComponent<Text> ().text = "" + GetAttribNumDesc (23);
				HighTrans.Find ("11").GetComponent<Text> ().text = "" + GetAttribNumDesc (24);
				HighTrans.Find ("12").GetComponent<Text> ().text = "" + GetAttribNumDesc (25);

		}

		void OnClose ()
		{
				LoadPanel.ClosePanel (gameObject);
		}
}
