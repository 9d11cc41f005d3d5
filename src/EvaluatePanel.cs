/*
 * Shows a rate-the-game prompt. Start fills the title, the text and the button labels from
 * GetWorldStockDesc and wires the buttons. Yes records the rating, opens the store page and closes
 * the panel; No only closes it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks the player to rate the game in the store; rating marks it as done.
/// </summary>
public class EvaluatePanel : MonoBehaviour
{
	void Start()
	{
		Button TrueBtn = transform.Find("True").GetComponent<Button>();
		Button FalseBtn = transform.Find("False").GetComponent<Button>();
		transform.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(689);
		transform.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(2003);
		TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
		FalseBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
		TrueBtn.onClick.AddListener(OnClickTrue);
		FalseBtn.onClick.AddListener(OnClose);
	}

	void OnClickTrue()
	{
		// The flag is set before the page opens, whether or not the player then rates, and
		// GameSystem.Save writes it.
		PlayerData.Me.GetGSystem().IsHaveEvaluate = true;
		Application.OpenURL("https://apps.apple.com/cn/app/idAPP_STORE_ID");
		LoadPanel.ClosePanel(name);
	}

	void OnClose()
	{
		LoadPanel.ClosePanel(name);
	}
}
