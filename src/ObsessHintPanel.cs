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
		transform.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc("根据防沉迷规定，您当前无法继续游戏，请合理安排游戏时间。#根據防沉迷規定，您當前無法繼續遊戲，請合理安排遊戲時間。");
		TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
		TrueBtn.onClick.AddListener(OnClickTrue);
	}

	void OnClickTrue()
	{
		LoadPanel.ClosePanel(name);
		Application.Quit();
	}
}
