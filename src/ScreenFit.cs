/*
 * Returns a UI scale factor: the geometric mean of the screen's width and height ratios to a
 * 1024x768 design size.
 */
using UnityEngine;

public class ScreenFit : MonoBehaviour {

	//定义初始设计宽高
	static int InitialWight = 1024;
	static int InitialHight = 768;

	/// <summary>
	/// 获取缩放系数
	/// </summary>
	/// <returns>The scale factor.</returns>
	/// 取宽高比例的平均值，来等比例缩放，保证能够在任意宽高下全屏，并且宽高的比例不会一起
	public static float GetScaleFactor () {
		float ScaleWith = Screen.width * 1.0f / InitialWight;
		float ScaleHigh = Screen.height * 1.0f / InitialHight;

		//计算对数
	 	float LogWith = Mathf.Log (ScaleWith, 2);
		float LogHigh = Mathf.Log (ScaleHigh, 2);

		// At 2048x768 the ratios are 2 and 1, their logs 1 and 0, the midpoint 0.5, giving about
		// 1.414.
		float LogWeight = Mathf.Lerp (LogWith, LogHigh, 0.5f);
		return Mathf.Pow (2, LogWeight);
	}
}
