using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Tells a tap from a long press. Getstate gives 1 for a tap and 2 for a long press once, then 0.
/// </summary>
public class OnButtonPressed : MonoBehaviour, IPointerDownHandler
{
	public event System.Action ButtonDownEvent;

	const float LONG_PRESS_TIME = 1f;

	bool IsPressed = false;
	float PressST = 0f;
	int state = 0;

	public void OnPointerDown(PointerEventData eventData)
	{
		IsPressed = true;
		PressST = Time.time;
		state = 0;
		if (ButtonDownEvent != null)
		{
			ButtonDownEvent();
		}
	}

	void Update()
	{
		if (!IsPressed)
		{
			return;
		}
		if (Time.time - PressST >= LONG_PRESS_TIME)
		{
			IsPressed = false;
			state = 2;
		}
		else if (Input.GetKeyUp(KeyCode.Mouse0))
		{
			IsPressed = false;
			state = 1;
		}
	}

	public int Getstate()
	{
		int ret = state;
		state = 0;
		return ret;
	}
}
