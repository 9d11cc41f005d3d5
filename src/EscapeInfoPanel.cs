/*
 * A singleton Unity panel that pages through island_left_auxiliary_event_def rows. Awake records
 * the instance in ms_me and finds the child widgets. Init loads a row by id and redraws title,
 * text, picture and buttons, and Go and Back call Init again with go_id or back_id. Me stays null
 * until a panel has woken.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pages about an escape item (island_left_auxiliary_event_def): each page leads back or on to
/// another, and the last one closes the panel.
/// </summary>
public class EscapeInfoPanel : MonoBehaviour
{
	static EscapeInfoPanel ms_me;
	public static EscapeInfoPanel Me
	{
		get { return ms_me; }
	}

	Text TitleText;
	Text DescText;
	Image PictureImage;
	Button GoBtn;
	Button BackBtn;
	CSV.island_left_auxiliary_event_def ThisPage;

	void Awake()
	{
		ms_me = this;
		TitleText = transform.Find("Title").GetComponent<Text>();
		DescText = transform.Find("Desc").GetComponent<Text>();
		PictureImage = transform.Find("Image").GetComponent<Image>();
		GoBtn = transform.Find("Go").GetComponent<Button>();
		BackBtn = transform.Find("Back").GetComponent<Button>();
	}

	void Start()
	{
		GoBtn.onClick.AddListener(OnClickGo);
		BackBtn.onClick.AddListener(OnClickBack);
	}

	public void Init(int PageID)
	{
		ThisPage = CSV.island_left_auxiliary_event_def.Get(PageID);
		// An unknown id closes the panel instead of drawing an empty page.
		if (ThisPage == null)
		{
			LoadPanel.ClosePanel(name);
			return;
		}
		TitleText.text = DescFormat.GetDesc(ThisPage.ui_name);
		DescText.text = DescFormat.GetDesc(ThisPage.ui_desc);
		PictureImage.sprite = LoadSprite.GetTarget("" + ThisPage.ui_picture);
		GoBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(ThisPage.ui_button);
		// Back shows only for a non-zero back_id, so a click never asks Init for id 0.
		BackBtn.gameObject.SetActive(ThisPage.back_id != 0);
	}

	void OnClickGo()
	{
		// is_end 1 or go_id 0 closes the panel; any other go_id loads that page.
		if (ThisPage.is_end == 1 || ThisPage.go_id == 0)
		{
			LoadPanel.ClosePanel(name);
		}
		else
		{
			Init(ThisPage.go_id);
		}
	}

	void OnClickBack()
	{
		Init(ThisPage.back_id);
	}
}
