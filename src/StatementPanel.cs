using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// First screen at launch: the health gaming statement. After a few seconds it hands on to the
/// channel's sign-in screen and closes.
/// </summary>
public class StatementPanel : MonoBehaviour
{
	float ShowTime = 3f;
	float ST;
	bool IsGoOn = false;

	void Start()
	{
		transform.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc("健康游戏忠告#健康遊戲忠告");
		transform.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(
			"抵制不良游戏，拒绝盗版游戏。\n注意自我保护，谨防受骗上当。\n适度游戏益脑，沉迷游戏伤身。\n合理安排时间，享受健康生活。#" +
			"抵制不良遊戲，拒絕盜版遊戲。\n注意自我保護，謹防受騙上當。\n適度遊戲益腦，沉迷遊戲傷身。\n合理安排時間，享受健康生活。");
		ST = Time.time;
	}

	/// <summary>
	/// The Android channels that sign in through their own SDK use AndroidLoginPanel; YYB and Baidu
	/// sign in from the start screen; the others use the game's own accounts when the service
	/// system is open.
	/// </summary>
	void GoOn()
	{
		string platform = PlayerData.Me.GetPlatform();
		if (platform == "MI" || platform == "VIVO" || platform == "OPPO" || platform == "HUAWEI")
		{
			if (platform == "VIVO")
			{
				Android_Vivo.Me.GetIsStartFromGameCenter();
			}
			LoadPanel.AddPanel("AndroidLoginPanel");
		}
		else if (platform == "YYB" || platform == "BAIDU" || !PlayerData.Me.IsOpenServiceSystem)
		{
			LoadPanel.AddPanel("StartUIPanel");
			if (platform == "YYB")
			{
				Android_YYB.Me.GetIsLogIN();
			}
			else if (platform == "BAIDU")
			{
				Android_Baidu.Me.LogInGame();
			}
		}
		else
		{
			LoadPanel.AddPanel("ServicesEntrancePanel");
		}
		LoadPanel.ClosePanel(name);
	}

	void Update()
	{
		if (!IsGoOn && Time.time - ST > ShowTime)
		{
			IsGoOn = true;
			GoOn();
		}
	}
}
