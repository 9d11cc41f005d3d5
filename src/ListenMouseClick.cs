using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Decides whether a click may act now. While the guide is shown, only the button under the
/// guide's hand may act, and that click moves the guide on a step.
/// </summary>
public class ListenMouseClick : MonoBehaviour
{
	static ListenMouseClick ms_me;

	public static ListenMouseClick Me
	{
		get { return ms_me; }
	}

	void Awake()
	{
		ms_me = this;
	}

	//当前被按下的按钮
	GameObject GetPressObject()
	{
		if (EventSystem.current == null)
		{
			return null;
		}
		return EventSystem.current.currentSelectedGameObject;
	}

	/// <summary>
	/// Called from the button handlers. With the guide panel open, the pressed button's position
	/// goes to GuidePanel.IsClickPosition, which accepts it only at the hand and then advances.
	/// </summary>
	public bool GetButtonIsCanClick()
	{
		if (!LoadPanel.PanelIsActive("GuidePanel") || GuidePanel.Me == null)
		{
			return true;
		}
		GameObject PressObj = GetPressObject();
		if (PressObj == null)
		{
			return false;
		}
		return GuidePanel.Me.IsClickPosition(PressObj.transform.position);
	}

	/// <summary>
	/// On a press anywhere but the plot list and its own button, the list may close; presses on
	/// them are left to their handlers.
	/// </summary>
	public bool CloseHomeFunctionList()
	{
		GameObject PressObj = GetPressObject();
		if (PressObj == null || MainPanel.Me == null)
		{
			return true;
		}
		Transform List = MainPanel.Me.transform.Find("RightDown/List1");
		Transform PlotBtn = MainPanel.Me.transform.Find("RightDown/Plot");
		return !(PressObj.transform.IsChildOf(List) || PressObj.transform.IsChildOf(PlotBtn));
	}
}
