/*
 * Lists a chapter's scenes as cloned rows inside a scroll view. InitSceneList collects the
 * chapter's displayable scenes from the instance table and clones a full row for the first scene.
 * It then clones a row for each scene whose predecessor has been passed, and stops at the first
 * unpassed predecessor with one hint row naming it. Each row is named after its scene id, and the
 * click handlers parse the clicked button's parent name to find the scene. Start sets the player
 * state to the scene-list state, and OnClickRet sets it back to None.
 */
using UnityEngine;

using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

public class ChapterSceneListPanel : MonoBehaviour {
	
	private static ChapterSceneListPanel ms_me;
	
	/// <summary>
	/// Assigned in InitSceneList and used by CloneItem and OnClickGo, so those rely on
	/// InitSceneList having run.
	/// </summary>
	private HeroInfo hero;
	
	public static ChapterSceneListPanel Me
	{
		get 
		{
			return ms_me;
		}
	}
	#region Param
	
	private Transform SceneCloneItem;
	private Transform SceneHintItem;



    private Transform SceneListContent;
	
	
	private Text TitleText;
	
	/// <summary>
	/// Fetched once in Awake, and read later to check passed scenes and passed events.
	/// </summary>
	private ExplorationSchedule ThisExplorationSchedule;
	
	/// <summary>
	/// SetSceneIDList only appends to this list and nothing here clears it, so each Init call adds
	/// to it.
	/// </summary>
	private List<int> SceneIDList = new List<int>();
	
	#endregion
	
	private void Awake()
	{
		ms_me = this;
		
		
		TitleText = transform.Find("Title").GetComponent<Text>();
		SceneCloneItem = transform.Find("SceneItem");
		SceneHintItem = transform.Find("SceneHintItem");
        SceneListContent = transform.Find("SceneList/Viewport/Content");
		
		ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
		
		
	}

    private void Start()
    {
        Hero.SetPlayerState(PlayerState.ChapterSceneList);
    }
	
	private void Update () 
	{
		
	}
	
	/// <summary>
	/// 设置场景
	/// </summary>
	private void SetSceneIDList( int ClickChapter )
	{
        // Rows appear in the order in which ms_table yields its entries. The unlock chain in
        // InitSceneList treats that order as the play order.
        foreach (var data in CSV.instance_def.ms_table)
        {
            if (data.Value.chapter == ClickChapter && EventDispCondition.SceneIsDisp(data.Value))
            {
                SceneIDList.Add(data.Value.id);
            } 
        }
	}


	
	/// <summary>
	/// 初始化
	/// </summary>
	public void Init( int ClickChapter )
	{


	    CSV.instance_chapter_def chapterDef = CSV.instance_chapter_def.Get( ClickChapter );
		TitleText.text = DescFormat.GetDesc( chapterDef.chapter_name );

		
		InitSceneList( ClickChapter );
	}

	/// <summary>
	/// Guide 54 targets the button of the row named "1002", and any other guide targets "1001". If
	/// that row was not cloned, the fixed fallback point is returned.
	/// </summary>
	public Vector3 GetGuidePosition(int GuideID)
	{
		Transform guideObject = null; 
		
		if(GuideID == 54)
		{
            guideObject = SceneListContent.Find("1002/Button");
			
			
			
		}else
		{
            guideObject = SceneListContent.Find("1001/Button");
			
		}

		if(guideObject!=null)
		{
			return guideObject.position;
			
		}
		
		return new Vector3(-20000,-1000);
	}

	
	
	/// <summary>
	/// 初始化场景列表
	/// </summary>
	public void InitSceneList( int ClickChapter )
	{

        hero = PlayerData.Me.GetHero();

        // intPosition is the list index of the hero's current scene. allPlacePassNum is the last
        // index the loop reached.
        int intPosition=0;
        int allPlacePassNum=0;

        //得到场景数组
	    SetSceneIDList(ClickChapter);

        for (int i = 0; i < SceneIDList.Count; i++)
        {
            if (i == 0)
            {
                CloneItem(SceneIDList[i]);
            }
            else
            {
                allPlacePassNum = i;
                // A scene is unlocked only if the scene before it is passed. For scenes [A, B, C]
                // with only A passed, the rows are A and B, then a hint row naming B, and the loop
                // stops.
                if ( ThisExplorationSchedule.PassSceneID.Contains( SceneIDList[i-1] ) )
                {
                    CloneItem(SceneIDList[i]);
                }
                else
                {
                    CloneHintItem(SceneIDList[i-1]);
                    break;
                }
            }
            // After a break, this check is not reached for that index.
            if ( hero.MoveState.StartPlaceID == SceneIDList[i] )
            {
                intPosition = i;
            }
        }

        // Scrolls only when the hero's scene is beyond the third row. For index 3 of a last index
        // of 6, the position is 1 − 3/6 = 0.5. The last index is at least intPosition, so the
        // divisor is never zero here.
        if (intPosition > 2)
        {
            transform.Find ("SceneList").GetComponent<ScrollRect> ().verticalNormalizedPosition = (1f - (intPosition *1f / (allPlacePassNum * 1f)));
        }
	}
	
	/// <summary>
	/// 克隆项目
	/// </summary>
	private void CloneItem( int SceneID )
	{
		// Each row is an activated copy of the hidden template, with its scale and position reset
		// after parenting. Its name is set to the scene id, which the click handlers parse back.
		Transform item = Instantiate(SceneCloneItem);
		item.gameObject.SetActive( true );
		item.SetParent( SceneListContent );
		item.localScale = Vector3.one;
		item.localPosition = Vector3.zero;
		item.name = "" + SceneID;


        CSV.instance_def instanceDef = CSV.instance_def.Get(SceneID);
        item.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetSmallMap("" + instanceDef.instance_resource);
        item.Find("Icon").GetComponent<Image>().SetNativeSize();
        item.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(instanceDef.instance_name);
        item.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(instanceDef.instance_desc);
        item.Find("DropDesc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(163) + DescFormat.GetDesc(instanceDef.drop_desc);
        item.Find("PassCondition").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(172);

        item.Find("HeroHead").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadRound(hero.ID);
        // The row for the hero's current scene shows the hero head and button text 166. All other
        // rows hide the head and use 167.
        if (hero.MoveState.StartPlaceID == SceneID)
        {
            item.Find("HeroHead").gameObject.SetActive(true);
            item.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(166);
        }
        else
        {
            item.Find("HeroHead").gameObject.SetActive(false);
            item.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
        }

        // A first mark event of 0 hides the progress bar. Otherwise each event lights child
        // "Progress/n" with sprite "9" if passed or "10" if not, so a child must exist for each
        // event.
        if (instanceDef.mark_event[0] == 0)
        {
            item.Find("Progress").gameObject.SetActive(false);
        }
        else
        {
            for (int i = 0; i < instanceDef.mark_event.Length; i++)
            {
                item.Find("Progress/" + (i + 1)).gameObject.SetActive(true);
                if (ThisExplorationSchedule.PassEventID.Contains(instanceDef.mark_event[i]))
                {
                    item.Find("Progress/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetCommen("9");
                }
                else
                {
                    item.Find("Progress/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetCommen("10");
                }
                item.Find("Progress/" + (i + 1)).GetComponent<Image>().SetNativeSize();
            }
        }
	}
	

	
	/// <summary>
	/// 克隆提示项目
	/// </summary>
	private void CloneHintItem( int SceneID )
	{
		// Hint rows are named after the blocking scene, which is the last one shown, and display
		// its name in stock format text 574.
		Transform item = Instantiate(SceneHintItem);
		item.gameObject.SetActive( true );
		item.SetParent( SceneListContent );
		item.localScale = Vector3.one;
		item.localPosition = Vector3.zero;
		item.name = "" + SceneID;


	    CSV.instance_def instanceDef = CSV.instance_def.Get(SceneID);
		item.Find("Desc").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(574), DescFormat.GetDesc(instanceDef.instance_name));
    }
	
	/// <summary>
	/// 点击传送
	/// </summary>
	public void OnClickGo( GameObject btn )
	{
        // Every click handler here that is guarded by this check does nothing while the click
        // listener reports buttons as blocked.
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            // Reads the scene id from the parent row's name, opens the scene info panel for it,
            // and closes this list.
            int intId = int.Parse(btn.transform.parent.name);
            if (hero.MoveState.StartPlaceID == intId)
            {
                LoadPanel.AddPanel("SceneInfoPanel");
                SceneInfoPanel.Me.Init(intId);
            }
            else
            {
                LoadPanel.AddPanel("SceneInfoPanel");
                SceneInfoPanel.Me.Init(intId);
            }

            LoadPanel.ClosePanel(name);
        }
		
	}
	
    /// <summary>
    /// 点击检查通过需求
    /// </summary>
    public void OnClickPassCondition(GameObject btn)
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.AddPanel("PassConditionHintPanel");
            // Opens the pass-condition hint for the row's scene and keeps this list open.
            PassConditionHintPanel.Me.Init( int.Parse( btn.transform.parent.name));
        }
    }

    /// <summary>
    /// 点击icon
    /// </summary>
    public void OnClickIcon(GameObject btn)
    {
        // Opens the scene info panel for the row's scene and closes this list.
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.AddPanel("SceneInfoPanel");
            SceneInfoPanel.Me.Init(int.Parse(btn.transform.parent.name));
            LoadPanel.ClosePanel(name);
        }
    }

    /// <summary>
    /// 点击未开放地图
    /// </summary>
    public void OnClickHintItem()
    {
        // Hint rows only show a suspension message and open nothing.
        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(573));

    }

    /// <summary>
    /// 点击重返
    /// </summary>
    public void OnClickRet()
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            // Closes the list and resets the player state that Start set.
            LoadPanel.ClosePanel(name);

            Hero.SetPlayerState(PlayerState.None);
        }
    }
}
