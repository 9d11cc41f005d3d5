/*
 * Asks the player to confirm leaving for the lost land. Confirming opens the lost land panel if
 * the exploration has ended; otherwise it settles the exploration reward and opens the explore
 * panel. Cancelling just closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks before leaving home for the lost land; going on opens it as the main panel does away from
/// home.
/// </summary>
public class GoToLostLandPanel : MonoBehaviour
{
	void Start()
	{
		Button TrueBtn = transform.Find("True").GetComponent<Button>();
		Button FalseBtn = transform.Find("False").GetComponent<Button>();
		transform.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(689);
		transform.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(2005);
		TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
		FalseBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
		TrueBtn.onClick.AddListener(OnClickTrue);
		FalseBtn.onClick.AddListener(OnClose);
	}

	void OnClickTrue()
	{
		// While the guide is shown, only the button under the guide's hand passes this check, so
		// other clicks do nothing.
		if (ListenMouseClick.Me.GetButtonIsCanClick())
		{
			LoadPanel.ClosePanel(name);
			if (PlayerData.Me.GetThisLostLandInfo().IsEndExplore)
			{
				LoadPanel.AddPanel("LostLandPanel");
			}
			else
			{
				// The reward is settled before the explore panel is added.
				LostLandModule.ConclusionExploreReward();
				LoadPanel.AddPanel("LostLandExplorePanel");
			}
		}
	}

	void OnClose()
	{
		// Unlike confirming, this skips the click check, so cancelling works even while the guide
		// is shown.
		LoadPanel.ClosePanel(name);
	}
}
