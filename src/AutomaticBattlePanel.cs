/*
 * Asks how many times to auto-run an instance event and hands the chosen count back through a
 * callback. Callers load the panel and then call Me.Init with the event id, the race model and the
 * callback, and Init labels the UI from the event's type. SetNum follows the input field through
 * the InputStringFormat helpers and is passed to the callback on confirm.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutomaticBattlePanel : MonoBehaviour
{
		//自动战斗状态回调
		event AutomaticBattleDelegate AutomaticBattleCallback;
		/// <summary>
		/// Set in Awake, so Me refers to the most recently awoken panel and is null before any has
		/// loaded.
		/// </summary>
		private static AutomaticBattlePanel ms_me;
		RaceModelInfo ThisRaceModel;
		Text TitleText;
		Text NumText;
		Text ChooseTitleText;
		Button TrueBtn;
		Button CancelBtn;
		Button MaxBtn;
		InputField NumInput;
		int ThisEventID;
		/// <summary>
		/// Not reset by Init, so a reused instance shows its last chosen count.
		/// </summary>
		int SetNum = 1;

		public static AutomaticBattlePanel Me {
				get {
						return ms_me;
				}
		}

		void Awake ()
		{
				ms_me = this;
				TitleText = transform.Find ("Title").GetComponent<Text> ();
				NumText = transform.Find ("Num").GetComponent<Text> ();
				ChooseTitleText = transform.Find ("ChooseNum/Title").GetComponent<Text> ();
				TrueBtn = transform.Find ("True").GetComponent<Button> ();
				CancelBtn = transform.Find ("Cancel").GetComponent<Button> ();
				NumInput = transform.Find ("ChooseNum/InputField").GetComponent<InputField> ();
				MaxBtn = transform.Find ("Max").GetComponent<Button> ();
		}

		void Start ()
		{
				TrueBtn.onClick.AddListener (OnClickTrue);
				CancelBtn.onClick.AddListener (OnClickCancel);
				MaxBtn.onClick.AddListener (OnClickMax);
		}
		
		public void Init (int EventID, RaceModelInfo info, AutomaticBattleDelegate callback)
		{
				ThisEventID = EventID;
				ThisRaceModel = info;
				// Plain assignment replaces any earlier callback instead of adding to it.
				AutomaticBattleCallback = callback;
				InitUIInfo ();

		}

		void InitUIInfo ()
		{
				NumInput.text = "" + SetNum;
				CSV.instance_event_def instanceEvent = CSV.instance_event_def.Get (ThisEventID);
				// Event types 1 to 5 each pick a title; any other type leaves the title text as it
				// was.
				if (instanceEvent.event_type == 1) {
						TitleText.text = DescFormat.GetWorldStockDesc (152);
				} else if (instanceEvent.event_type == 2) {
						TitleText.text = DescFormat.GetWorldStockDesc (155);
				} else if (instanceEvent.event_type == 3) {
						TitleText.text = DescFormat.GetWorldStockDesc (156);
				} else if (instanceEvent.event_type == 4) {
						TitleText.text = DescFormat.GetWorldStockDesc (157);
				} else if (instanceEvent.event_type == 5) {
						TitleText.text = DescFormat.GetWorldStockDesc (158);
				}

				NumText.text = DescFormat.GetWorldStockDesc (153) + ThisRaceModel.Num;
				ChooseTitleText.text = DescFormat.GetWorldStockDesc (154);
				TrueBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (111);
				CancelBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (112);
		}

		public void SellAdd ()
		{
				// Each helper reads or rewrites NumInput and returns the value kept in SetNum.
				// ThisRaceModel.Num is passed to the add, change and Max helpers, and 1 to the
				// delete and change helpers.
				SetNum = InputStringFormat.Input_Add (NumInput, ThisRaceModel.Num);
		}
	
		public void SellDelete ()
		{
				SetNum = InputStringFormat.Input_Delete (NumInput, 1);
		}
	
		public void SellChange ()
		{
				SetNum = InputStringFormat.Input_Change (NumInput, ThisRaceModel.Num, 1);
		}
		
		void OnClickMax ()
		{
				SetNum = InputStringFormat.Input_All (NumInput, ThisRaceModel.Num);
		}
	
		//选择数量之后点击确定
		void OnClickTrue ()
		{

				// Without a callback the panel still closes, and the chosen count is dropped.
				if (AutomaticBattleCallback != null) {
						AutomaticBattleCallback (SetNum);
				}
				LoadPanel.ClosePanel (name);
		}
		//取消或关闭界面
		void OnClickCancel ()
		{
				LoadPanel.ClosePanel (name);
		}
		//系统返回关闭界面
		public void OnClickRet ()
		{
				LoadPanel.ClosePanel (name);
		}
}
