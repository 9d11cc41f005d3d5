/*
 * Shows the story text for a newly opened chapter. If the previous chapter (id − 1) has an ending
 * text, that ending is shown first, and the button then switches to the new chapter's intro;
 * otherwise the intro is shown at once. Pressing the button while the intro is showing commits the
 * opening: it increments NowOpenChapterID, keeps the achievement count of opened chapters at least
 * that high, tells the world map, closes the panel and hands out a reward.
 */
using UnityEngine;

using UnityEngine.UI;


public class ChapterScenarioPanel : MonoBehaviour {
	
	private static ChapterScenarioPanel ms_me;
	
	
	
	
	public static ChapterScenarioPanel Me
	{
		get 
		{
			return ms_me;
		}
	}
	#region Param
	
	private Text TitleText;
	private Text DescText;
	
	private Button Btn;
	
	private int OpenChapterID;
	
	/// <summary>
	/// False while the previous chapter's ending is showing and true once the intro is showing. It
	/// decides what the single button does.
	/// </summary>
	private bool IsShowAllDesc;
	
	#endregion
	
	private void Awake()
	{
		ms_me = this;
		
		TitleText = transform.Find("Title").GetComponent<Text>();
		DescText = transform.Find("Desc").GetComponent<Text>();
		
		Btn = transform.Find("Button").GetComponent<Button>();
	}
	
	
	
	
	
	
	
	
	
	
	private void Start () 
	{

		Btn.onClick.AddListener( OnClickBtn );
		
	}
	
	
	/// <summary>
	/// 初始化
	/// </summary>
	public void Init( int chapterID )
	{
		IsShowAllDesc = false;
		OpenChapterID = chapterID;
		// A missing previous chapter, such as for the first chapter, or an ending text of "0"
		// skips straight to the intro.
		if ( CSV.instance_chapter_def.Get( OpenChapterID-1 ) == null || CSV.instance_chapter_def.Get( OpenChapterID-1 ).chapter_out_desc == "0" )
		{
			InitStartDesc();
		}
		else
		{
			InitEndDesc();
		}
	}
	
	/// <summary>
	/// 初始化结尾
	/// </summary>
	private void InitEndDesc()
	{
		CSV.instance_chapter_def chapterDef = CSV.instance_chapter_def.Get( OpenChapterID-1 );

		TitleText.text = DescFormat.GetDesc(chapterDef.chapter_name) + DescFormat.GetWorldStockDesc(1030);
		DescText.text = DescFormat.GetDesc( chapterDef.chapter_out_desc );
		
		Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
	}
	
	/// <summary>
	/// 初始化开始
	/// </summary>
	private void InitStartDesc()
	{
		IsShowAllDesc = true;
		CSV.instance_chapter_def chapterDef = CSV.instance_chapter_def.Get( OpenChapterID );

		TitleText.text = DescFormat.GetDesc(chapterDef.chapter_name) + DescFormat.GetWorldStockDesc(1031);
		DescText.text = DescFormat.GetDesc( chapterDef.chapter_in_desc );
		
		Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
	}
	
	/// <summary>
	/// 点击按钮
	/// </summary>
	private void OnClickBtn()
	{
		if ( IsShowAllDesc == false )
		{
			InitStartDesc();
		}
		else
		{

			// Commits the chapter. The achievement count is only ever raised, so it holds the
			// highest chapter number reached.
			PlayerData.Me.GetHero().NowOpenChapterID += 1;
			if ( PlayerData.Me.GetGAchievement().OpenChapterNum < PlayerData.Me.GetHero().NowOpenChapterID )
			{
				PlayerData.Me.GetGAchievement().OpenChapterNum = PlayerData.Me.GetHero().NowOpenChapterID;
			}

			WorldMapPanel.Me.OpenChapter();
	
			LoadPanel.ClosePanel(name);
	        AdvertisementModule.HandOutChapter2AttribReward();
	
		}
		
	}
	
	

	
	private void Update () 
	{
		
	}
	

}
