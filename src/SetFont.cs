using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the font of the current language (0 simplified, 1 traditional) and puts it on every Text
/// of a panel. A language with no font file keeps the texts' own font.
/// </summary>
public class SetFont : MonoBehaviour
{
	static SetFont ms_me;

	public static SetFont Me
	{
		get { return ms_me; }
	}

	Font NowFont;

	void Awake()
	{
		ms_me = this;
	}

	/// <summary>
	/// Loads the font of the player's language and applies it to the panels already open.
	/// </summary>
	public void SetNowFont()
	{
		int language = PlayerData.Me.GetGSystem().language;
		NowFont = Resources.Load<Font>("Font/" + language);
		if (NowFont == null)
		{
			Log.Info("SetFont未查找到字体" + language);
		}
		GameObject Canvas = GameObject.Find("Canvas");
		if (Canvas != null)
		{
			SetText(Canvas.transform);
		}
	}

	public void SetText(Transform Panel)
	{
		if (NowFont == null)
		{
			return;
		}
		Text[] Texts = Panel.GetComponentsInChildren<Text>(true);
		for (int i = 0; i < Texts.Length; i++)
		{
			Texts[i].font = NowFont;
		}
	}
}
