using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one picture full size; a tap on Ret closes it.
/// </summary>
public class DisplayImagePanel : MonoBehaviour
{
	static DisplayImagePanel ms_me;
	public static DisplayImagePanel Me
	{
		get { return ms_me; }
	}

	Image ShowImage;
	Button RetBtn;

	void Awake()
	{
		ms_me = this;
		ShowImage = transform.Find("Image").GetComponent<Image>();
		RetBtn = transform.Find("Ret").GetComponent<Button>();
	}

	void Start()
	{
		RetBtn.onClick.AddListener(OnClose);
	}

	public void Init(Sprite sprite)
	{
		ShowImage.sprite = sprite;
	}

	/// <summary>
	/// Guide step 103 points at the close button.
	/// </summary>
	public Vector3 GetGuidePosition(int GuideID)
	{
		if (GuideID == 103)
		{
			return RetBtn.transform.position;
		}
		return new Vector3(-20000, -1000);
	}

	void OnClose()
	{
		if (ListenMouseClick.Me.GetButtonIsCanClick())
		{
			LoadPanel.ClosePanel(name);
		}
	}
}
