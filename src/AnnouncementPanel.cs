/*
 * Joins the description of every notice_def row into one scrolling text, with a blank line between
 * entries, and wires the close button to close the panel by name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's announcements: every notice_def row in table order.
/// </summary>
public class AnnouncementPanel : MonoBehaviour
{
	void Start()
	{
		transform.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(533);
		string desc = string.Empty;
		foreach (var item in CSV.notice_def.ms_table)
		{
			if (desc != string.Empty)
			{
				desc += "\n\n";
			}
			desc += DescFormat.GetDesc(item.Value.desc);
		}
		transform.Find("Scroll View/Viewport/Content/Text").GetComponent<Text>().text = desc;
		transform.Find("Ret").GetComponent<Button>().onClick.AddListener(OnClose);
	}

	void OnClose()
	{
		LoadPanel.ClosePanel(name);
	}
}
