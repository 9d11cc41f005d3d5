using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tells the player the device is low on memory; the game has already saved and freed what it
/// could.
/// </summary>
public class MemoryWarningPanel : MonoBehaviour
{
	void Start()
	{
		Button TrueBtn = transform.Find("True").GetComponent<Button>();
		transform.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(689);
		transform.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(2015);
		TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
		TrueBtn.onClick.AddListener(OnClose);
	}

	void OnClose()
	{
		LoadPanel.ClosePanel(name);
	}
}
