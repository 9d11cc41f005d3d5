/*
 * Builds one row per Boss_of_World_mall entry from a hidden template, each showing an icon, the
 * name with its count, the cost lines and the remaining limit. InitItem fills in the parts that
 * change, and OnClickBuy refreshes every row after a purchase, since the items spent may appear in
 * other rows' costs. Purchase counts live in the world boss shop's buyShopTimesDic, keyed by the
 * entry ID as a string.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// World boss exchange (Boss_of_World_mall): goods bought with the items the boss fights give,
/// each up to its limit (0 is no limit); the counts are kept with the world boss data.
/// </summary>
public class BossOfWorldExchangePanel : MonoBehaviour
{
	LosLandShop ThisShop;
	Transform ItemTrans;
	Transform ContentTrans;

	void Start()
	{
		ThisShop = PlayerData.Me.GetBossOfWorld().losLandShop;
		ItemTrans = transform.Find("Item");
		ContentTrans = transform.Find("Scroll View/Viewport/Content");
		ItemTrans.gameObject.SetActive(false);
		transform.Find("Ret").GetComponent<Button>().onClick.AddListener(OnClose);
		foreach (var item in CSV.Boss_of_World_mall.ms_table)
		{
			CloneItem(item.Value);
		}
	}

	void CloneItem(CSV.Boss_of_World_mall def)
	{
		Transform item = Instantiate(ItemTrans);
		item.gameObject.SetActive(true);
		item.SetParent(ContentTrans);
		item.localScale = Vector3.one;
		item.name = "" + def.id;
		item.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(def.type, def.item_id);
		item.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(def.name) + "*" + def.item_num;
		// The listener keeps only this ID and looks the entry up again on each click.
		int id = def.id;
		item.Find("Buy").GetComponent<Button>().onClick.AddListener(delegate { OnClickBuy(id); });
		InitItem(item, def);
	}

	int GetBuyTimes(int id)
	{
		// An entry never bought has no key and counts as 0.
		return ThisShop.buyShopTimesDic.ContainsKey("" + id) ? ThisShop.buyShopTimesDic["" + id] : 0;
	}

	void InitItem(Transform item, CSV.Boss_of_World_mall def)
	{
		string cost = string.Empty;
		for (int i = 0; i < def.cost_item_types.Length; i++)
		{
			int have = BackpackModule.GetPropNum(def.cost_item_types[i], def.cost_item_ids[i]);
			string line = PropModule.GetPropName(def.cost_item_types[i], def.cost_item_ids[i]) + " " + have + "/" + def.cost_item_nums[i];
			// A line whose cost is not met is wrapped in a colour tag, and every line ends with a
			// newline.
			cost += (have < def.cost_item_nums[i] ? "<color=#ab0e0e>" + line + "</color>" : line) + "\n";
		}
		item.Find("Cost").GetComponent<Text>().text = cost;
		if (def.limit_times > 0)
		{
			// Worked example: a limit of 5 with 2 bought fills 3 into the text as the remaining
			// count.
			item.Find("Limit").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(582), def.limit_times - GetBuyTimes(def.id));
		}
		else
		{
			item.Find("Limit").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(581);
		}
		// The button text switches once the limit is reached; an entry with no limit never
		// switches.
		item.Find("Buy/Text").GetComponent<Text>().text = def.limit_times > 0 && GetBuyTimes(def.id) >= def.limit_times ? DescFormat.GetWorldStockDesc(449) : DescFormat.GetWorldStockDesc(222);
	}

	void OnClickBuy(int id)
	{
		CSV.Boss_of_World_mall def = CSV.Boss_of_World_mall.Get(id);
		if (def.limit_times > 0 && GetBuyTimes(id) >= def.limit_times)
		{
			GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(449));
			return;
		}
		// Every cost is checked before any is removed, so a missing item leaves the backpack
		// unchanged.
		for (int i = 0; i < def.cost_item_types.Length; i++)
		{
			if (BackpackModule.GetPropNum(def.cost_item_types[i], def.cost_item_ids[i]) < def.cost_item_nums[i])
			{
				GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
				return;
			}
		}
		for (int i = 0; i < def.cost_item_types.Length; i++)
		{
			BackpackModule.DeleteProp(def.cost_item_types[i], def.cost_item_ids[i], def.cost_item_nums[i]);
		}
		DropModule.AddDropProp(def.type, def.item_id, def.item_num);
		// The count is raised even for entries with no limit.
		ThisShop.buyShopTimesDic["" + id] = GetBuyTimes(id) + 1;
		GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(562) + DescFormat.GetDesc(def.name) + "*" + def.item_num);
		// Rows are matched back to their entries by name, which CloneItem set to the entry ID.
		for (int i = 0; i < ContentTrans.childCount; i++)
		{
			Transform item = ContentTrans.GetChild(i);
			InitItem(item, CSV.Boss_of_World_mall.Get(int.Parse(item.name)));
		}
	}

	void OnClose()
	{
		LoadPanel.ClosePanel(name);
	}
}
