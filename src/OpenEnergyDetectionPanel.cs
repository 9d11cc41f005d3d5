/*
 * Shows a one-button notice whose text is achievement 608's description; the button only closes
 * the panel and changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shown when task 608 is finished: energy detection is now open.
/// </summary>
public class OpenEnergyDetectionPanel : MonoBehaviour
{
	void Start()
	{
		Button TrueBtn = transform.Find("True").GetComponent<Button>();
		transform.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(906);
		// The row for 608 must exist in achievement_role_function.
		transform.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(CSV.achievement_role_function.Get(608).achievement_desc);
		TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
		TrueBtn.onClick.AddListener(OnClose);
	}

	void OnClose()
	{
		LoadPanel.ClosePanel(name);
	}
}
