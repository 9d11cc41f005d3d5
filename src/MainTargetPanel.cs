/*
 * Shows a panel of nine escape-item icons, IDs 60000 through 60008, with the connecting lines
 * between them, all drawn from the EscapeProps list of IDs already placed. Start looks up the
 * child widgets, reads EscapeProps and then draws the icons and lines. Clicking an icon stores its
 * ID. The panel then shows either the placement page for an item not yet placed or a detail panel
 * for one already placed. Placing an item adds its ID to EscapeProps, takes one of the item from
 * the backpack and redraws the icons. The confirm button opens the finish page only when the list
 * holds at least nine IDs.
 */
using UnityEngine;
using Logic;
using Data;
using UnityEngine.UI;
using System.Collections.Generic;

public class MainTargetPanel : MonoBehaviour {

	private Text TitleText;
	private Button TrueBtn;
	private Button RetBtn;

	private Transform TargetInfoUI;
	private Transform FinishUI;

	/// <summary>
	/// IDs of placed escape items. The icon, line and finish checks read it, and OnClickPutIn only
	/// appends to it.
	/// </summary>
	private List<int> EscapeProps;

	/// <summary>
	/// Set only by OnClickPropItem and read by InitTargetInfoUI and OnClickPutIn, so those two give
	/// correct results only after an icon has been clicked.
	/// </summary>
	private int ClcikEscapePropsID;//记录最近点击的ID

	private void Start () {
		TitleText = transform.Find ("Title").GetComponent<Text> ();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();

		// Must be read before Init runs, because InitIconState and InitLine test membership in
		// this list.
		EscapeProps = PlayerData.Me.GetEscapeProps ();

		TargetInfoUI = transform.Find ("TargetInfoUI");
		FinishUI = transform.Find ("FinishUI");
		// Both pop-up pages start hidden and are opened later by an icon click or by the confirm
		// button.
		TargetInfoUI.gameObject.SetActive (false);
		FinishUI.gameObject.SetActive (false);

		RetBtn.onClick.AddListener (OnClickClose);
		TrueBtn.onClick.AddListener (OnClickTrueBtn);

		Init ();
	}

	private void Init()
	{
		TitleText.text = DescFormat.GetWorldStockDesc (36);
		TrueBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (207);

		InitIconState ();
	}

	private void InitIconState()
	{
		// Each icon child is named by its ID, and its sprite key is the ID minus 59999. For
		// example, 60003 loads "4" when placed and "4_1" when not.
		for (int i = 60000; i < 60009; i++)
		{
			if (EscapeProps.Contains (i))
				transform.Find ("Target/" + i).GetComponent<Image> ().sprite = LoadSprite.GetTarget (""+(i-59999));
			else
				transform.Find ("Target/" + i).GetComponent<Image> ().sprite = LoadSprite.GetTarget (""+(i-59999)+"_1");
		}

		InitLine ();
	}

	private void InitLine()
	{
		// The branches test IDs from highest to lowest, so only the highest placed ID in the chain
		// chooses the layout. For example, with 60001 and 60005 both placed, the 60005 branch
		// shows Line_1 and Line_2 and hides Line_3. ID 60000 alone does not enable any line.
		if (EscapeProps.Contains (60008))
		{
			transform.Find ("Target/Line_3").gameObject.SetActive (true);
			transform.Find ("Target/Line_2").gameObject.SetActive (true);
			transform.Find ("Target/Line_1").gameObject.SetActive (true);
			transform.Find ("Target/Line_3").GetComponent<Image> ().sprite = LoadSprite.GetTarget ("EvolutionLine_7");
			transform.Find ("Target/Line_2").GetComponent<Image> ().sprite = LoadSprite.GetTarget ("EvolutionLine_5");
			transform.Find ("Target/Line_1").GetComponent<Image> ().sprite = LoadSprite.GetTarget ("EvolutionLine_3");
		}
		else if (EscapeProps.Contains (60007))
		{
			transform.Find ("Target/Line_3").gameObject.SetActive (true);
			transform.Find ("Target/Line_2").gameObject.SetActive (true);
			transform.Find ("Target/Line_1").gameObject.SetActive (true);
			transform.Find ("Target/Line_3").GetComponent<Image> ().sprite = LoadSprite.GetTarget ("EvolutionLine_6");
			transform.Find ("Target/Line_2").GetComponent<Image> ().sprite = LoadSprite.GetTarget ("EvolutionLine_5");
			transform.Find ("Target/Line_1").GetComponent<Image> ().sprite = LoadSprite.GetTarget ("EvolutionLine_3");
		}
		else if (EscapeProps.Contains (60006))
		{
			transform.Find ("Target/Line_3").gameObject.SetActive (false);
			transform.Find ("Target/Line_2").gameObject.SetActive (true);
			transform.Find ("Target/Line_1").gameObject.SetActive (true);
			transform.Find ("Target/Line_2").GetComponent<Image> ().sprite = LoadSprite.GetTarget ("EvolutionLine_5");
			transform.Find ("Target/Line_1").GetComponent<Image> ().sprite = LoadSprite.GetTarget ("EvolutionLine_3");
		}
		else if (EscapeProps.Contains (60005))
		{
			transform.Find ("Target/Line_3").gameObject.SetActive (false);
			transform.Find ("Target/Line_2").gameObject.SetActive (true);
			transform.Find ("Target/Line_1").gameObject.SetActive (true);
			transform.Find ("Target/Line_2").GetComponent<Image> ().sprite = LoadSprite.GetTarget ("EvolutionLine_4");
			transform.Find ("Target/Line_1").GetComponent<Image> ().sprite = LoadSprite.GetTarget ("EvolutionLine_3");
		}
		else if (EscapeProps.Contains (60004) || EscapeProps.Contains (60003))
		{
			// 60003 and 60004 share this layout: only the first line is shown.
			transform.Find ("Target/Line_3").gameObject.SetActive (false);
			transform.Find ("Target/Line_2").gameObject.SetActive (false);
			transform.Find ("Target/Line_1").gameObject.SetActive (true);
			transform.Find ("Target/Line_1").GetComponent<Image> ().sprite = LoadSprite.GetTarget ("EvolutionLine_3");
		}
		else if (EscapeProps.Contains (60002))
		{
			transform.Find ("Target/Line_3").gameObject.SetActive (false);
			transform.Find ("Target/Line_2").gameObject.SetActive (false);
			transform.Find ("Target/Line_1").gameObject.SetActive (true);
			transform.Find ("Target/Line_1").GetComponent<Image> ().sprite = LoadSprite.GetTarget ("EvolutionLine_2");
		}
		else if (EscapeProps.Contains (60001))
		{
			transform.Find ("Target/Line_3").gameObject.SetActive (false);
			transform.Find ("Target/Line_2").gameObject.SetActive (false);
			transform.Find ("Target/Line_1").gameObject.SetActive (true);
			transform.Find ("Target/Line_1").GetComponent<Image> ().sprite = LoadSprite.GetTarget ("EvolutionLine_1");
		}
		else
		{
			// No ID from 60001 to 60008 has been placed, so all three lines are hidden.
			transform.Find ("Target/Line_3").gameObject.SetActive (false);
			transform.Find ("Target/Line_2").gameObject.SetActive (false);
			transform.Find ("Target/Line_1").gameObject.SetActive (false);
		}
	}

	//逃生物品展开页面
	private void InitTargetInfoUI()
	{
		TargetInfoUI.gameObject.SetActive (true);
		// The held-or-missing state comes from the backpack count of the linked item, not from
		// EscapeProps. This page only opens for IDs that are not yet placed, so it shows whether
		// the item can be placed now.
		CSV.island_left_auxiliary_def item = CSV.island_left_auxiliary_def.Get (ClcikEscapePropsID);
		//已经获得
		if (BackpackModule.GetPropNum (item.active_auxiliary_type, item.active_auxiliary_id) > 0)
		{
			// When the item is held, the item name and a 1/1 count are shown. When it is missing,
			// the lack_name text fills both title and name, with a 0/1 count.
			TargetInfoUI.Find ("Title").GetComponent<Text> ().text = DescFormat.GetDesc (item.get_name);
			TargetInfoUI.Find ("Icon/Name").GetComponent<Text> ().text = PropModule.GetPropName (item.active_auxiliary_type, item.active_auxiliary_id);
			TargetInfoUI.Find ("Icon/Num").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc(100)+DescFormat.GetWorldStockDesc(45)+"1/1";
		}
		else//未获得
		{
			TargetInfoUI.Find ("Title").GetComponent<Text> ().text = DescFormat.GetDesc (item.lack_name);
			TargetInfoUI.Find ("Icon/Name").GetComponent<Text> ().text = DescFormat.GetDesc (item.lack_name);
			TargetInfoUI.Find ("Icon/Num").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc(100)+DescFormat.GetWorldStockDesc(45)+"0/1";
		}
		// The description and button labels are the same whether or not the item is held.
		TargetInfoUI.Find ("Desc").GetComponent<Text> ().text = DescFormat.GetDesc (item.lack_desc);
		TargetInfoUI.Find ("PutIn/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (213);
		TargetInfoUI.Find ("Button/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (111);
	}

	//成功逃生展开页面
	private void InitFinishUI()
	{
		FinishUI.gameObject.SetActive (true);
		// The cover image restarts fully filled. Update then drains it over about one second, and
		// the page cannot be closed until it is empty.
		FinishUI.Find ("Zhedang").GetComponent<Image> ().fillAmount = 1;
		FinishUI.Find ("Title").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (36);
		FinishUI.Find ("Desc").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (214) + "\n" + DescFormat.GetWorldStockDesc (215)
			+ "\n" + DescFormat.GetWorldStockDesc (216);
		FinishUI.Find ("Button/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (111);
	}





	//----------点击----------//
	//放入
	public void OnClickPutIn()
	{
		CSV.island_left_auxiliary_def item = CSV.island_left_auxiliary_def.Get (ClcikEscapePropsID);
		//已经获得
		if (BackpackModule.GetPropNum(item.active_auxiliary_type, item.active_auxiliary_id) > 0)
		{
			// The membership check stops a repeated put-in from adding the same ID twice. One
			// backpack item is still consumed on every successful click.
			if (!EscapeProps.Contains (ClcikEscapePropsID))
				EscapeProps.Add (ClcikEscapePropsID);
			BackpackModule.DeleteProp (item.active_auxiliary_type, item.active_auxiliary_id, 1);
			TargetInfoUI.gameObject.SetActive (false);
			// Redraws icons and lines so the newly placed ID shows at once.
			InitIconState ();
			GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc(615));
		}
		else
		{
			GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc(191));
		}
	}

	//关闭展开页面
	public void OnClickTargetInfoUIBtn()
	{
		TargetInfoUI.gameObject.SetActive (false);
	}

	//关闭成功逃生页面
	public void OnClickFinshClose()
	{
		// Clicks are ignored while the cover image is still draining.
		if (FinishUI.Find ("Zhedang").GetComponent<Image> ().fillAmount <= 0)
			FinishUI.gameObject.SetActive (false);
	}

	//ICON按钮
	public void OnClickPropItem(GameObject btn)
	{
		// The clicked icon's GameObject name must be a plain integer ID, as in the names used by
		// InitIconState, or int.Parse throws.
		ClcikEscapePropsID =int.Parse(btn.name);

		// An ID not yet placed opens the placement page. A placed ID opens a separate detail panel
		// using that row's put_ui_id.
		if (!EscapeProps.Contains (ClcikEscapePropsID))
			InitTargetInfoUI ();
		else//点击已获得的。弹出详情
		{
			LoadPanel.AddPanel ("EscapeInfoPanel");
			EscapeInfoPanel.Me.Init (CSV.island_left_auxiliary_def.Get(ClcikEscapePropsID).put_ui_id);
		}
	}

	#region 检测完成
	private void OnClickTrueBtn()
	{
		// Only the number of entries is checked here, compared with the nine icon IDs drawn by
		// InitIconState.
		if (EscapeProps.Count >= 9)
		{
			InitFinishUI ();
		}else
			GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc(217));
	}

	private void OnClickClose()
	{
		LoadPanel.ClosePanel (name);
	}
	#endregion





	private void Update () 
	{
		if (FinishUI.gameObject.activeSelf) {
			Image img = FinishUI.Find ("Zhedang").GetComponent<Image> ();
			// At one unit per second, a cover starting at 1 reaches 0 after about a second of
			// frame time.
			if (img.fillAmount > 0)
				img.fillAmount -= 1 * Time.deltaTime;
		}
	}
}
