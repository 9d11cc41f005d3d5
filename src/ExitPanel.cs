using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Leaving the home, the camp or a scene: confirming goes out to the world map.
/// </summary>
public class ExitPanel : MonoBehaviour
{
	Button TrueBtn;
	Button FalseBtn;

	void Awake()
	{
		TrueBtn = transform.Find("True").GetComponent<Button>();
		FalseBtn = transform.Find("False").GetComponent<Button>();
	}

	void Start()
	{
		transform.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(2004);
		TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
		FalseBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
		TrueBtn.onClick.AddListener(OnClickTrue);
		FalseBtn.onClick.AddListener(OnClickFalse);
	}

	/// <summary>
	/// Guide steps 6, 22, 36 and 52 lead out to the world map.
	/// </summary>
	public Vector3 GetGuidePosition(int GuideID)
	{
		if (GuideID == 6 || GuideID == 22 || GuideID == 36 || GuideID == 52)
		{
			return TrueBtn.transform.position;
		}
		return new Vector3(-20000, -1000);
	}

	void OnClickTrue()
	{
		if (!TimeSchedule.Me.GetIsTimeOut() && ListenMouseClick.Me.GetButtonIsCanClick())
		{
			LoadPanel.ClosePanel(name);
			MapJumpModule.MapJump((int)CSV.maps.WorldMap);
		}
	}

	void OnClickFalse()
	{
		if (ListenMouseClick.Me.GetButtonIsCanClick())
		{
			LoadPanel.ClosePanel(name);
		}
	}
}
