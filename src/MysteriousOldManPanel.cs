/*
 * Lets the player trade materials for special goods at a map event. Awake caches the child
 * widgets, hides the row template and publishes the instance through Me. Init must follow with the
 * event's MapWidgetNature; it fills the texts, clones one row per matching exchange entry and
 * selects the first. InitMaterial is the shared check: it rebuilds the material list for ClickID
 * and reports whether every need is met, and both row clicks and OnClickEx rely on it. OnClickEx
 * spends the materials, grants the reward and refreshes the list.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mysterious old man (map event type 4): trades the rare goods of part_respond_exchange_special
/// whose exchange_type is the event's type_para1, each for its listed materials.
/// </summary>
public class MysteriousOldManPanel : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; Me is null until some instance has woken.
	/// </summary>
	static MysteriousOldManPanel ms_me;
	public static MysteriousOldManPanel Me
	{
		get { return ms_me; }
	}

	Text TitleText;
	Text DescText;
	Text MaterialText;
	Transform PropItemTrans;
	Transform ContentTrans;
	Button ExBtn;
	MapWidgetNature ThisMapWidget;
	/// <summary>
	/// ID of the selected exchange row; 0 means nothing is selected and blocks the trade.
	/// </summary>
	int ClickID;

	void Awake()
	{
		ms_me = this;
		TitleText = transform.Find("Title").GetComponent<Text>();
		DescText = transform.Find("Desc").GetComponent<Text>();
		MaterialText = transform.Find("Material").GetComponent<Text>();
		PropItemTrans = transform.Find("PropItem");
		ContentTrans = transform.Find("Left/Viewport/Content");
		ExBtn = transform.Find("Button").GetComponent<Button>();
		// The template stays hidden; CloneItem activates each copy.
		PropItemTrans.gameObject.SetActive(false);
	}

	void Start()
	{
		ExBtn.onClick.AddListener(OnClickEx);
		transform.Find("Ret").GetComponent<Button>().onClick.AddListener(OnClickRet);
	}

	public void Init(MapWidgetNature info)
	{
		ThisMapWidget = info;
		CSV.part_respond_event_def def = CSV.part_respond_event_def.Get(ThisMapWidget.ID);
		TitleText.text = DescFormat.GetDesc(def.name);
		DescText.text = DescFormat.GetDesc(def.desc_begin);
		ExBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(222);
		// Cleared so the first matching row below becomes the default choice.
		ClickID = 0;
		foreach (var item in CSV.part_respond_exchange_special.ms_table)
		{
			if (item.Value.exchange_type == (int)def.type_para1)
			{
				// Only the first match in table enumeration order is taken; e.g. if rows 5 then 9
				// match, ClickID stays at 5.
				if (ClickID == 0)
				{
					ClickID = item.Key;
				}
				CloneItem(item.Value);
			}
		}
		InitMaterial();
	}

	void CloneItem(CSV.part_respond_exchange_special def)
	{
		Transform item = Instantiate(PropItemTrans);
		item.gameObject.SetActive(true);
		item.SetParent(ContentTrans);
		item.localScale = Vector3.one;
		item.name = "" + def.id;
		item.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(def.reward_auxiliary_type, def.reward_auxiliary_id);
		item.Find("Name").GetComponent<Text>().text = PropModule.GetPropName(def.reward_auxiliary_type, def.reward_auxiliary_id) + "*" + def.reward_auxiliary_num;
		// The handler captures this row's id, so each button selects its own trade.
		int id = def.id;
		item.GetComponent<Button>().onClick.AddListener(delegate { OnClickItem(id); });
	}

	/// <summary>
	/// Lists what the chosen trade takes, held against needed; a short material is shown in red.
	/// </summary>
	bool InitMaterial()
	{
		// With nothing selected, the text is cleared and the trade is refused.
		bool IsCanEx = ClickID != 0;
		string str = string.Empty;
		if (IsCanEx)
		{
			CSV.part_respond_exchange_special def = CSV.part_respond_exchange_special.Get(ClickID);
			for (int i = 0; i < def.need_auxiliary_type.Length; i++)
			{
				int HaveNum = BackpackModule.GetPropNum(def.need_auxiliary_type[i], def.need_auxiliary_id[i]);
				string line = PropModule.GetPropName(def.need_auxiliary_type[i], def.need_auxiliary_id[i]) + " " + HaveNum + "/" + def.need_auxiliary_num[i];
				// E.g. having 3 of 5 needed gives "name 3/5" in red and refuses the trade, but the
				// later lines are still listed.
				if (HaveNum < def.need_auxiliary_num[i])
				{
					IsCanEx = false;
					line = "<color=#ab0e0e>" + line + "</color>";
				}
				str += line + "\n";
			}
		}
		MaterialText.text = str;
		return IsCanEx;
	}

	void OnClickItem(int id)
	{
		ClickID = id;
		InitMaterial();
	}

	void OnClickEx()
	{
		// Counts are checked again at click time, since the backpack may have changed after the
		// row was chosen.
		if (!InitMaterial())
		{
			GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
			return;
		}
		CSV.part_respond_exchange_special def = CSV.part_respond_exchange_special.Get(ClickID);
		for (int i = 0; i < def.need_auxiliary_type.Length; i++)
		{
			// All materials are removed before the reward is added.
			BackpackModule.DeleteProp(def.need_auxiliary_type[i], def.need_auxiliary_id[i], def.need_auxiliary_num[i]);
		}
		DropModule.AddDropProp(def.reward_auxiliary_type, def.reward_auxiliary_id, def.reward_auxiliary_num);
		TaskbarModule.UpdateTaskbarState_Type3(def.reward_auxiliary_type, def.reward_auxiliary_id, def.reward_auxiliary_num);
		// Refreshes the counts shown after spending.
		InitMaterial();
		GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(562) + PropModule.GetPropName(def.reward_auxiliary_type, def.reward_auxiliary_id) + "*" + def.reward_auxiliary_num);
	}

	void OnClickRet()
	{
		LoadPanel.ClosePanel(name);
	}
}
