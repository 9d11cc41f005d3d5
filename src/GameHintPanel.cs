using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Resident hint layer of the whole game: short notices that rise and fade (InitSuspension) and a
/// marquee line that runs across the top (InitMarquee).
/// </summary>
public class GameHintPanel : MonoBehaviour
{
	static GameHintPanel ms_me;
	public static GameHintPanel Me
	{
		get { return ms_me; }
	}

	Transform SuspensionItem;
	Transform MarqueeTrans;
	Text MarqueeText;
	// Notices in slot order: the first is slot "1", the top one that leaves next.
	List<Transform> SuspensionList = new List<Transform>();
	Queue<string> MarqueeQueue = new Queue<string>();
	float MarqueeSpeed = 150f;
	float MarqueeStartX = 700f;

	void Awake()
	{
		ms_me = this;
		SuspensionItem = transform.Find("Suspension");
		MarqueeTrans = transform.Find("Marquee");
		MarqueeText = MarqueeTrans.Find("Text").GetComponent<Text>();
		// The template is only cloned; its SuspensionMove must never run.
		SuspensionItem.gameObject.SetActive(false);
		MarqueeTrans.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows a notice that rises into the next free slot, waits there, and leaves from the top.
	/// </summary>
	public void InitSuspension(string desc)
	{
		Transform item = (Transform)Instantiate(SuspensionItem);
		item.SetParent(SuspensionItem.parent);
		item.localScale = Vector3.one;
		item.localPosition = Vector3.zero;
		item.Find("Text").GetComponent<Text>().text = desc;
		SuspensionList.Add(item);
		// SuspensionMove reads its slot from the object name.
		item.name = "" + SuspensionList.Count;
		item.gameObject.SetActive(true);
		item.GetComponent<SuspensionMove>().Init(delegate { OnSuspensionMoveEnd(item); });
	}

	/// <summary>
	/// The top notice has waited its time: it becomes "0", rises off and destroys itself, and every
	/// other notice moves up one slot.
	/// </summary>
	void OnSuspensionMoveEnd(Transform item)
	{
		if (item.name != "1")
		{
			return;
		}
		item.name = "0";
		SuspensionList.Remove(item);
		for (int i = 0; i < SuspensionList.Count; i++)
		{
			SuspensionList[i].name = "" + (i + 1);
		}
	}

	/// <summary>
	/// Runs a line across the top; lines that come while one runs wait their turn.
	/// </summary>
	public void InitMarquee(string desc)
	{
		MarqueeQueue.Enqueue(desc);
		if (!MarqueeTrans.gameObject.activeSelf)
		{
			NextMarquee();
		}
	}

	void NextMarquee()
	{
		if (MarqueeQueue.Count > 0)
		{
			MarqueeText.text = MarqueeQueue.Dequeue();
			MarqueeText.transform.localPosition = new Vector3(MarqueeStartX, 0);
			MarqueeTrans.gameObject.SetActive(true);
		}
		else
		{
			MarqueeTrans.gameObject.SetActive(false);
		}
	}

	void Update()
	{
		if (MarqueeTrans.gameObject.activeSelf)
		{
			Vector3 pos = MarqueeText.transform.localPosition;
			MarqueeText.transform.localPosition = new Vector3(pos.x - MarqueeSpeed * Time.deltaTime, pos.y);
			if (MarqueeText.transform.localPosition.x < -MarqueeStartX)
			{
				NextMarquee();
			}
		}
	}
}
