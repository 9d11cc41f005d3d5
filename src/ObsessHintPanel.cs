using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Anti-addiction notice sent by the channel SDK. Confirming quits the game, as the limit requires.
/// </summary>
public class ObsessHintPanel : MonoBehaviour
{
	void Start()
	{
		Button TrueBtn = transform.Find("True").GetComponent<Button>();
		transform.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(689);
		transform.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(2016);
		TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
		TrueBtn.onClick.AddListener(OnClickTrue);
	}

	void OnClickTrue()
	{
		LoadPanel.ClosePanel(name);
		Application.Quit();
	}
}
