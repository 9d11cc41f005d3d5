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
		transform.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(2020);
		transform.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(2021);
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
