/*
 * Builds the altar panel from altar_def row 1 and from the five needed amounts kept in the
 * exploration schedule, drawing those amounts once if all five are still zero. Init refreshes each
 * material slot with its have/need count, sets IsCanSummon, and picks the confirm button text for
 * three cases: the summon has already started, the hero's StartPlaceID is -10, or the hero is
 * elsewhere. OnClickTrue follows the same three cases. It closes the panel, sends the hero to the
 * altar, or, when every amount is met, removes the materials, marks the summon as started and
 * refreshes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The oracle altar (altar_def row 1, place -10): offering its five materials, in the amounts drawn
/// for this game, summons the mutant lizard man.
/// </summary>
public class AltarsPanel : MonoBehaviour
{
	HeroInfo hero;
	ExplorationSchedule gExplor;
	CSV.altar_def csv;
	Transform MaterialTrans;
	Button TrueBtn;
	/// <summary>
	/// Recomputed by every Init; OnClickTrue reads it, so Init must have run first, as Start makes
	/// sure.
	/// </summary>
	bool IsCanSummon;

	void Start()
	{
		hero = PlayerData.Me.GetHero();
		gExplor = PlayerData.Me.GetexplorationSchedule();
		csv = CSV.altar_def.Get(1);
		// The amounts are drawn the first time the altar is seen.
		if (gExplor.SummonMaterial_1_num == 0 && gExplor.SummonMaterial_2_num == 0 && gExplor.SummonMaterial_3_num == 0
			&& gExplor.SummonMaterial_4_num == 0 && gExplor.SummonMaterial_5_num == 0)
		{
			PlayerTipsModule.InitSummonMaterialNum();
		}
		MaterialTrans = transform.Find("Material");
		TrueBtn = transform.Find("True").GetComponent<Button>();
		transform.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc(csv.name);
		transform.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(csv.desc);
		transform.Find("Ret").GetComponent<Button>().onClick.AddListener(OnClose);
		TrueBtn.onClick.AddListener(OnClickTrue);
		Init();
	}

	void Init()
	{
		IsCanSummon = true;
		for (int i = 1; i <= 5; i++)
		{
			Transform item = MaterialTrans.Find("" + i);
			int type = GetMaterialType(i);
			int id = GetMaterialID(i);
			int need = GetNeedNum(i);
			int have = BackpackModule.GetPropNum(type, id);
			item.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(type, id);
			item.Find("Name").GetComponent<Text>().text = PropModule.GetPropName(type, id);
			// One short material is enough to block the summon, and its count is wrapped in a
			// colour tag.
			if (have < need)
			{
				IsCanSummon = false;
				item.Find("Num").GetComponent<Text>().text = "<color=#ab0e0e>" + have + "/" + need + "</color>";
			}
			else
			{
				item.Find("Num").GetComponent<Text>().text = have + "/" + need;
			}
		}
		// The order of these checks matters: a summon already under way wins over the hero's
		// place.
		if (gExplor.IsSummoningMutantLizardMan)
		{
			TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
		}
		else if (hero.MoveState.StartPlaceID == -10)
		{
			TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(2002);
		}
		else
		{
			TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
		}
	}

	/// <summary>
	/// Index 1 to 4 map to their own position, and any other index, 5 included, reads position 5;
	/// GetMaterialID and GetNeedNum follow the same rule.
	/// </summary>
	int GetMaterialType(int index)
	{
		switch (index)
		{
			case 1: return csv.position_1_material_type;
			case 2: return csv.position_2_material_type;
			case 3: return csv.position_3_material_type;
			case 4: return csv.position_4_material_type;
			default: return csv.position_5_material_type;
		}
	}

	int GetMaterialID(int index)
	{
		switch (index)
		{
			case 1: return csv.position_1_material_id;
			case 2: return csv.position_2_material_id;
			case 3: return csv.position_3_material_id;
			case 4: return csv.position_4_material_id;
			default: return csv.position_5_material_id;
		}
	}

	int GetNeedNum(int index)
	{
		switch (index)
		{
			case 1: return gExplor.SummonMaterial_1_num;
			case 2: return gExplor.SummonMaterial_2_num;
			case 3: return gExplor.SummonMaterial_3_num;
			case 4: return gExplor.SummonMaterial_4_num;
			default: return gExplor.SummonMaterial_5_num;
		}
	}

	void OnClickTrue()
	{
		if (gExplor.IsSummoningMutantLizardMan)
		{
			LoadPanel.ClosePanel(name);
		}
		else if (hero.MoveState.StartPlaceID != -10)
		{
			// Away from the altar the button sends the hero there.
			Hero.SetPlayerState(PlayerState.None);
			Hero.SetMoveDestination(-10);
			LoadPanel.ClosePanel(name);
		}
		else if (!IsCanSummon)
		{
			GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
		}
		else
		{
			// Removal runs only when the last Init found every amount held; the flag is set
			// afterwards, and Init then switches the button to its summoning text.
			for (int i = 1; i <= 5; i++)
			{
				BackpackModule.DeleteProp(GetMaterialType(i), GetMaterialID(i), GetNeedNum(i));
			}
			gExplor.IsSummoningMutantLizardMan = true;
			Init();
		}
	}

	void OnClose()
	{
		LoadPanel.ClosePanel(name);
	}
}
