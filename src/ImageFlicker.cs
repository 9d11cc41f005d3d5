using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the object's Image out and in. FlickerTimes is the number of flickers left: -1 flickers
/// until it is set to 0, and 0 stops with the image fully shown.
/// </summary>
public class ImageFlicker : MonoBehaviour
{
	public float FlickerTimes = 0f;

	//一次闪烁的秒数
	float FlickerCycle = 1f;

	float CycleTime = 0f;

	Image ThisImage;

	void Start()
	{
		ThisImage = GetComponent<Image>();
	}

	void Update()
	{
		if (ThisImage == null)
		{
			return;
		}
		Color color = ThisImage.color;
		if (FlickerTimes == 0)
		{
			CycleTime = 0f;
			color.a = 1f;
		}
		else
		{
			CycleTime += Time.deltaTime;
			if (CycleTime >= FlickerCycle)
			{
				CycleTime -= FlickerCycle;
				if (FlickerTimes > 0)
				{
					FlickerTimes = Mathf.Max(FlickerTimes - 1, 0);
				}
			}
			// Alpha goes 1 to 0 over the first half of a cycle and back over the second.
			color.a = Mathf.Abs(1f - 2f * CycleTime / FlickerCycle);
		}
		ThisImage.color = color;
	}
}
