using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Floats a hint text up from where it was placed, fading it out, and destroys it at the end.
/// </summary>
public class ActionDamageMove : MonoBehaviour
{
	float Speed = 40f;
	float LifeTime = 1.5f;
	float ST;
	Text ThisText;

	void Start()
	{
		ST = Time.time;
		ThisText = GetComponent<Text>();
	}

	void Update()
	{
		transform.localPosition += new Vector3(0, Speed * Time.deltaTime);
		float Pass = (Time.time - ST) / LifeTime;
		if (ThisText != null)
		{
			Color color = ThisText.color;
			color.a = Mathf.Max(0f, 1f - Pass);
			ThisText.color = color;
		}
		if (Pass >= 1f)
		{
			Destroy(gameObject);
		}
	}
}
