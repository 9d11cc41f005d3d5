/*
 * A Unity panel for a three-desk console. Start reads row 1 of digital_operator_def and the
 * player's exploration schedule, wires the desk, confirm and return buttons, and draws through
 * Init. A desk click works only while the hero's StartPlaceID is -4: it spends one unit of the
 * desk's material, writes a random digit and the woken flag into the schedule, and calls Init to
 * redraw. All state lives in the schedule, not the panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The digital console (digital_operator_def row 1, place -4): three desks, each woken by its
/// material. A woken desk shows its digit; the three digits give the hour the sunlight comes.
/// </summary>
public class DigitalConsolePanel : MonoBehaviour
{
	HeroInfo hero;
	ExplorationSchedule ThisExplorationSchedule;
	CSV.digital_operator_def csv;
	Transform DeskTrans;
	Button TrueBtn;

	void Start()
	{
		hero = PlayerData.Me.GetHero();
		ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
		csv = CSV.digital_operator_def.Get(1);
		DeskTrans = transform.Find("Desk");
		TrueBtn = transform.Find("True").GetComponent<Button>();
		transform.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc(csv.name);
		transform.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(csv.desc);
		transform.Find("Ret").GetComponent<Button>().onClick.AddListener(OnClose);
		TrueBtn.onClick.AddListener(OnClickTrue);
		for (int i = 1; i <= 3; i++)
		{
			// index is a fresh copy on each pass, so each listener keeps its own desk number;
			// capturing i would give every button 4, its value after the loop.
			int index = i;
			DeskTrans.Find("" + i).GetComponent<Button>().onClick.AddListener(delegate { OnClickDesk(index); });
		}
		Init();
	}

	void Init()
	{
		for (int i = 1; i <= 3; i++)
		{
			Transform desk = DeskTrans.Find("" + i);
			int type = GetMaterialType(i);
			int id = GetMaterialID(i);
			desk.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(type, id);
			if (IsActivate(i))
			{
				desk.Find("Text").GetComponent<Text>().text = "" + GetDeskNum(i);
			}
			else
			{
				// A sleeping desk shows the material's name and the held count over 1, such as 0/1
				// when none is held.
				desk.Find("Text").GetComponent<Text>().text = PropModule.GetPropName(type, id) + " " + BackpackModule.GetPropNum(type, id) + "/1";
			}
		}
		// Away from the console the button sends the hero there.
		if (hero.MoveState.StartPlaceID == -4)
		{
			TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
		}
		else
		{
			TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
		}
	}

	/// <summary>
	/// Any index other than 1 or 2 maps to position 3, as in the three helpers below.
	/// </summary>
	int GetMaterialType(int index)
	{
		return index == 1 ? csv.position_1_material_type : index == 2 ? csv.position_2_material_type : csv.position_3_material_type;
	}

	int GetMaterialID(int index)
	{
		return index == 1 ? csv.position_1_material_id : index == 2 ? csv.position_2_material_id : csv.position_3_material_id;
	}

	bool IsActivate(int index)
	{
		return index == 1 ? ThisExplorationSchedule.IsActivateDigitalDesk_1 : index == 2 ? ThisExplorationSchedule.IsActivateDigitalDesk_2 : ThisExplorationSchedule.IsActivateDigitalDesk_3;
	}

	int GetDeskNum(int index)
	{
		return index == 1 ? ThisExplorationSchedule.DigitalDesk_1_num : index == 2 ? ThisExplorationSchedule.DigitalDesk_2_num : ThisExplorationSchedule.DigitalDesk_3_num;
	}

	/// <summary>
	/// Wakes a desk with one piece of its material; it draws a digit from 0 to 9.
	/// </summary>
	void OnClickDesk(int index)
	{
		// Does nothing away from place -4 or on a woken desk, so a digit is never re-rolled and
		// material is not spent twice.
		if (hero.MoveState.StartPlaceID != -4 || IsActivate(index))
		{
			return;
		}
		int type = GetMaterialType(index);
		int id = GetMaterialID(index);
		if (BackpackModule.GetPropNum(type, id) < 1)
		{
			GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
			return;
		}
		BackpackModule.DeleteProp(type, id, 1);
		// The int overload excludes the upper bound, so num is 0 to 9.
		int num = Random.Range(0, 10);
		if (index == 1)
		{
			ThisExplorationSchedule.IsActivateDigitalDesk_1 = true;
			ThisExplorationSchedule.DigitalDesk_1_num = num;
		}
		else if (index == 2)
		{
			ThisExplorationSchedule.IsActivateDigitalDesk_2 = true;
			ThisExplorationSchedule.DigitalDesk_2_num = num;
		}
		else
		{
			ThisExplorationSchedule.IsActivateDigitalDesk_3 = true;
			ThisExplorationSchedule.DigitalDesk_3_num = num;
		}
		// Example: digits 7, 5 and 9 sum to 21, and 21 % 8 is 5, so Sunshine_Hour becomes 13. The
		// hour is set only once all three desks are woken.
		if (IsActivate(1) && IsActivate(2) && IsActivate(3))
		{
			// The sunlight comes in the collector's hours, 8 to 15: 8 plus the digit sum modulo 8.
			ThisExplorationSchedule.Sunshine_Hour = 8 + (GetDeskNum(1) + GetDeskNum(2) + GetDeskNum(3)) % 8;
		}
		TaskbarModule.UpdateTaskbarState_Type103();
		Init();
	}

	void OnClickTrue()
	{
		// Away from the console, this clears the player state and sends the hero to -4; the panel
		// closes in either case.
		if (hero.MoveState.StartPlaceID != -4)
		{
			Hero.SetPlayerState(PlayerState.None);
			Hero.SetMoveDestination(-4);
		}
		LoadPanel.ClosePanel(name);
	}

	void OnClose()
	{
		LoadPanel.ClosePanel(name);
	}
}
