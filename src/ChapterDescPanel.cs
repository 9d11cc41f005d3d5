/*
 * Shows a chapter's name and description from instance_chapter_def for the ID passed to Init,
 * labels the single button with text 111, and closes itself by object name when that button is
 * pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class ChapterDescPanel : MonoBehaviour {
	
	private static ChapterDescPanel ms_me;
	public static ChapterDescPanel Me
	{
		get
		{
			return ms_me;
		}
	}
	
	Text TitleText;
	Text DescText;
	Button Btn;
	
	void Awake()
	{
		ms_me = this;
		
		TitleText = transform.Find("Title").GetComponent<Text>();
		DescText = transform.Find("Desc").GetComponent<Text>();
		Btn = transform.Find("Button").GetComponent<Button>();
	}
	
	// Use this for initialization
	void Start () 
	{
		Btn.onClick.AddListener(OnClickBtn);
	}
	
	public void Init(int chapterID)
	{
		instance_chapter_def data = instance_chapter_def.Get(chapterID);
		TitleText.text = DescFormat.GetDesc(data.chapter_name);
		DescText.text = DescFormat.GetDesc(data.chapter_desc);
		Btn.transform.Find("Text").GetComponent<Text>().text = 
			DescFormat.GetWorldStockDesc(111);
	}
	
	void OnClickBtn()
	{
		LoadPanel.ClosePanel(name);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
