using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Story hint that opens a guide part (steps 1 and 100): it shows the step's text, and its button
/// is the step's target.
/// </summary>
public class HomeGuideHintPanel : MonoBehaviour
{
	Button TrueBtn;

	void Awake()
	{
		TrueBtn = transform.Find("True").GetComponent<Button>();
	}

	void Start()
	{
		CSV.game_guide_def csvGuide = CSV.game_guide_def.Get(PlayerData.Me.GetexplorationSchedule().GuideID);
		if (csvGuide != null)
		{
			transform.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(csvGuide.desc);
		}
		TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
		TrueBtn.onClick.AddListener(OnClickTrue);
	}

	public Vector3 GetGuidePosition(int GuideID)
	{
		if (GuideID == 1 || GuideID == 100)
		{
			return TrueBtn.transform.position;
		}
		return new Vector3(-20000, -1000);
	}

	void OnClickTrue()
	{
		// The panel stays until the guide takes the click (the hand must have reached the button).
		ExplorationSchedule ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
		int GuideID = ThisExplorationSchedule.GuideID;
		if (GuidePanel.Me != null)
		{
			GuidePanel.Me.OnClickGuide(TrueBtn.transform.position);
		}
		if (GuidePanel.Me == null || ThisExplorationSchedule.GuideID != GuideID)
		{
			LoadPanel.ClosePanel(name);
		}
	}
}
