/*
 * Shows the fortress gate with one button that opens it the first time and only closes the panel
 * afterwards. Start caches the shared ExplorationSchedule and wires the buttons, and Init picks
 * the text and the label from IsOpenLockDoor.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fortress gate (chapter 2 building 2, place -21). Opening it unlocks the fortress.
/// </summary>
public class OpenDoorPanel : MonoBehaviour
{
	ExplorationSchedule ThisExplorationSchedule;
	Button TrueBtn;

	void Start()
	{
		ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
		TrueBtn = transform.Find("True").GetComponent<Button>();
		transform.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc(CSV.system_chapter2_def.Get(2).name);
		transform.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMapElement("Chapter2_2");
		transform.Find("Ret").GetComponent<Button>().onClick.AddListener(OnClose);
		TrueBtn.onClick.AddListener(OnClickTrue);
		Init();
	}

	void Init()
	{
		if (ThisExplorationSchedule.IsOpenLockDoor)
		{
			transform.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(2017);
			TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
		}
		else
		{
			transform.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(2018);
			TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(2019);
		}
	}

	void OnClickTrue()
	{
		if (ThisExplorationSchedule.IsOpenLockDoor)
		{
			OnClose();
			return;
		}
		// Opening sets both flags and updates the task bar, then Init relabels the button so the
		// next click closes the panel.
		ThisExplorationSchedule.IsOpenLockDoor = true;
		ThisExplorationSchedule.IsUnLockStrength_1 = true;
		TaskbarModule.UpdateTaskbarState_Type112();
		Init();
	}

	void OnClose()
	{
		LoadPanel.ClosePanel(name);
	}
}
