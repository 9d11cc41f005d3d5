using System;
using CSV;
using UnityEngine;
using UnityEngine.UI;

public class GuidePanel : MonoBehaviour
{
    /// <summary>
    /// 单例模式对象引用
    /// </summary>
    private static GuidePanel ms_me;

    public static GuidePanel Me
    {
        get { return ms_me; }
    }

    private HeroInfo hero = null;
    private GameSystem GSystem = null;
    private ExplorationSchedule ThisExplorationSchedule = null;
    private Transform HandsTrans = null;
    private Image HandImage = null;
    private Transform TextAreaTrans = null;
    private Button PassBtn = null;
    private float ST;
    private float wight;
    private float hight;
    private float ClickBtnST;
    private Vector2 OldPosition;
    private Vector2 DesctionPostion;
    private Vector3 MoveDir;
    private bool IsMove = false;
    private float speed = 10f;
    private int MaxStartGuide = 54;//起始引导最大值
    private int MaxHomeGuide = 113;//家园引导最大值
	private int MaxLostLandGuide = 211;//迷失大陆引导最大值
	private float HandUpdateTime;//手张开之前更新时间;
    void Awake()
    {
        ms_me = this;
        HandsTrans = transform.Find("Hand");
        HandImage = HandsTrans.Find("Image").GetComponent<Image>();
        TextAreaTrans = HandsTrans.Find("TextArea");
        PassBtn = transform.Find("Pass").GetComponent<Button>();
        hero = PlayerData.Me.GetHero();
        GSystem = PlayerData.Me.GetGSystem();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
    }
    void Start()
    {
        wight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
        hight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
        float value = 0f;
        if (
            (SystemInfo.deviceModel.Contains("iPhone10,3") ||
            SystemInfo.deviceModel.Contains("iPhone10,6")) ||
            (SystemInfo.deviceModel.Contains("iPhone11"))
            || (SystemInfo.deviceModel.Contains("iPhone12"))
            )
        {
            value = 50f;
        }
        PassBtn.transform.localPosition = new Vector3(wight / 2 - (62 + value), -hight / 2 + 291);
        PassBtn.onClick.AddListener(OnClickPass);
        PassBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(480);
        if (GSystem.IsCanPassGuild || ThisExplorationSchedule.GuideID >= 100)
        {
            PassBtn.gameObject.SetActive(true);
        }
        else
        {
            PassBtn.gameObject.SetActive(false);
        }
        ST = Time.time;
    }

    /// <summary>
    /// 开始引导值初始化
    /// </summary>
    public void InitStartGuideID()
    {
        if (!hero.MoveState.IsMoving)
        {
            switch (ThisExplorationSchedule.GuideID)
            {
                case 6:
                    ThisExplorationSchedule.GuideID = 5;
                    break;
                case 8:
                    ThisExplorationSchedule.GuideID = 7;
                    break;
                case 9:
                    ThisExplorationSchedule.GuideID = 7;
                    break;
                case 10:
                    ThisExplorationSchedule.GuideID = 7;
                    break;
                case 12:
                    ThisExplorationSchedule.GuideID = 11;
                    break;
                case 13:
                    ThisExplorationSchedule.GuideID = 14;
                    break;
                case 15:
                    ThisExplorationSchedule.GuideID = 14;
                    break;
                case 16:
                    ThisExplorationSchedule.GuideID = 14;
                    break;
                case 17:
                    ThisExplorationSchedule.GuideID = 18;
                    break;
                case 19:
                    ThisExplorationSchedule.GuideID = 18;
                    break;
                case 20:
                    ThisExplorationSchedule.GuideID = 21;
                    break;
                case 22:
                    ThisExplorationSchedule.GuideID = 21;
                    break;
                case 24:
                    ThisExplorationSchedule.GuideID = 23;
                    break;
                case 25:
                    ThisExplorationSchedule.GuideID = 23;
                    break;
                case 27:
                    ThisExplorationSchedule.GuideID = 26;
                    break;
                case 28:
                    //营地的制作
                    if (BuildGenerate.GetFunctionBuild(1000).IsBuild)
                    {
                        ThisExplorationSchedule.GuideID = 29;
                    }
                    else
                    {
                        ThisExplorationSchedule.GuideID = 26;
                    }
                    break;
                case 30:
                    //炼药炉制作
                    ThisExplorationSchedule.GuideID = 29;
                    break;
                case 31:
                    //成就
                    ThisExplorationSchedule.GuideID = 32;
                    break;
                case 33:
                    //成就
                    ThisExplorationSchedule.GuideID = 32;
                    break;
                case 34:
                    //活动
                    ThisExplorationSchedule.GuideID = 35;
                    break;
                case 36:
                    //活动
                    ThisExplorationSchedule.GuideID = 35;
                    break;
                case 38:
                    //切换场景
                    ThisExplorationSchedule.GuideID = 37;
                    break;
                case 39:
                    //切换场景
                    ThisExplorationSchedule.GuideID = 37;
                    break;
                case 40:
                    //切换场景
                    ThisExplorationSchedule.GuideID = 37;
                    break;
                case 42:
                    //点击遗迹
                    ThisExplorationSchedule.GuideID = 41;
                    break;
                case 43:
                    //点击研究
                    ThisExplorationSchedule.GuideID = 41;
                    break;
                case 44:
                    //打开录音机
                    ThisExplorationSchedule.GuideID = 45;
                    break;
                case 46:
                    //打开录音机
                    ThisExplorationSchedule.GuideID = 47;
                    break;
				case 48:
					//开始研究
					ThisExplorationSchedule.GuideID = 49;
					break;
				case 50:
					//打开录音机
					ThisExplorationSchedule.GuideID = 49;
					break;
				case 52:
					//探索世界
					ThisExplorationSchedule.GuideID = 51;
					break;
				case 54:
                    //解锁迷失大陆
                    ThisExplorationSchedule.GuideID = 53;
					break;
			}
		}
	}

    /// <summary>
    /// 开始引导获取位置
    /// </summary>
    Vector3 GetStartGuidePosition(int GuideID)
    {
		Vector3 pos = new Vector3();
        switch (GuideID)
        {
            #region 序章
            case 1:
                //完成召唤
                if(LoadPanel.PanelIsActive("HomeGuideHintPanel"))
                {
                    pos = LoadPanel.GetPanelTrans("HomeGuideHintPanel").GetComponent<HomeGuideHintPanel>().GetGuidePosition(GuideID);
                }
                else
                {
                    LoadPanel.AddPanel("HomeGuideHintPanel");
                }           
                break;
            case 2:
                //角色
                if (MainPanel.Me != null)
                {
                    pos = MainPanel.Me.GetGuidePosition(GuideID);
                }else
                {
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 3:
                //迷失之地
                if (MainPanel.Me != null)
                {
                    pos = MainPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 4:
                //工具
                if (MainPanel.Me != null)
                {
                    pos = MainPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 5:
                //营地
                if(HomePanel.Me != null)
                {
                    pos = HomePanel.Me.GetGuidePosition(GuideID);
                }else
                {
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 6:
                //点击退出打开地图
                if(LoadPanel.PanelIsActive("ExitPanel")){
                    pos = LoadPanel.GetPanelTrans("ExitPanel").GetComponent<ExitPanel>().GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 7:
                //选择试验场
                if(WorldMapPanel.Me != null)
                {
                    pos = WorldMapPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 8:
                //确定进入试验场
                if(ChapterSceneListPanel.Me != null)
                {
                    pos = ChapterSceneListPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 9:
                //继续探索
                if(SceneInfoPanel.Me != null)
                {
                    pos = SceneInfoPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    if(!hero.MoveState.IsMoving)
                    {
                        //添加场景信息界面
                        if (Time.time - ClickBtnST > .5f)
                        {
                            LoadPanel.AddPanel("SceneInfoPanel");
                            SceneInfoPanel.Me.Init(1001);
                            ClickBtnST = Time.time;
                        }
                    }
                    else
                    {
                        ClickBtnST = Time.time;
                    }
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 10:
                //继续探索
                if(SceneInfoPanel.Me != null)
                {
                    pos = SceneInfoPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    if(!hero.MoveState.IsMoving)
                    {
                        //添加场景信息界面
                        if (Time.time - ClickBtnST > .5f)
                        {
                            LoadPanel.AddPanel("SceneInfoPanel");
                            SceneInfoPanel.Me.Init(1001);
                            ClickBtnST = Time.time;
                        }
                    }
                    else
                    {
                        ClickBtnST = Time.time;
                    }
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 11:
                //进度值
                if(SceneMapPanel.Me != null)
                {
                    pos = SceneMapPanel.Me.GetGuidePosition(GuideID);
                }else
                {
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 12:
                //点击妖魔巢穴
                if(OtherEventPanel.Me != null)
                {
                    pos = OtherEventPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 13:
                //击退
                if(OtherEventPanel.Me != null)
                {
                    pos = OtherEventPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 14:
                //主界面血量
                if (MainPanel.Me != null)
                {
                    pos = MainPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 15:
                //角色界面
                if(PlayerInfoPanel.Me != null)
                {
                    pos = PlayerInfoPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 16:
                //装备界面
                if(PropInfoPanel.Me != null)
                {
                    pos = PropInfoPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 17:
                //主界面经验条
                if(PlayerInfoPanel.Me != null)
                {
                    pos = PlayerInfoPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 18:
                //点击打 boss
                if(SceneMapPanel.Me != null)
                {
                    pos = SceneMapPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 19:
                //打 boss
                if(OtherEventPanel.Me != null)
                {
                    pos = OtherEventPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 20:
                //探索氏族据点
                if(OtherEventPanel.Me != null)
                {
                    pos = OtherEventPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 21:
                //研究共生体
                if(SceneMapPanel.Me != null)
                {
                    pos = SceneMapPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 22:
                //探索整个世界
                if(LoadPanel.PanelIsActive("ExitPanel")){
                    pos = LoadPanel.GetPanelTrans("ExitPanel").GetComponent<ExitPanel>().GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 23:
                //点击破旧小镇
                if(WorldMapPanel.Me != null)
                {
                    pos = WorldMapPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 24:
                //开始探险
                if(SceneInfoPanel.Me != null)
                {
                    pos = SceneInfoPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    if(!hero.MoveState.IsMoving)
                    {
                        //添加场景信息界面
                        if (Time.time - ClickBtnST > .5f)
                        {
                            LoadPanel.AddPanel("SceneInfoPanel");
                            SceneInfoPanel.Me.Init(1001);
                            ClickBtnST = Time.time;
                        }
                    }
                    else
                    {
                        ClickBtnST = Time.time;
                    }
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 25:
                //开始探险
                if(SceneInfoPanel.Me != null)
                {
                    pos = SceneInfoPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    if(!hero.MoveState.IsMoving)
                    {
                        //添加场景信息界面
                        if (Time.time - ClickBtnST > .5f)
                        {
                            LoadPanel.AddPanel("SceneInfoPanel");
                            SceneInfoPanel.Me.Init(1001);
                            ClickBtnST = Time.time;
                        }
                    }
                    else
                    {
                        ClickBtnST = Time.time;
                    }
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 26:
                //点击营地
                if(HomeFunctionPanel.Me != null)
                {
                    pos = HomeFunctionPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 27:
                //点击睡眠
                if(SleepPanel.Me != null)
                {
                    pos = SleepPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 28:
                //点击睡眠
                if(SleepPanel.Me != null)
                {
                    pos = SleepPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 29:
                //点击营地
                if(HomeFunctionPanel.Me != null)
                {
                    pos = HomeFunctionPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 30:
                //点击炼药炉
                if(DrugHousePanel.Me != null)
                {
                    pos = DrugHousePanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 31:
                //制作生命药水
                if(DrugHousePanel.Me != null)
                {
                    pos = DrugHousePanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 32:
                if (MainPanel.Me != null)
                {
                    pos = MainPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 33:
                //打开成就
                if(LoadPanel.PanelIsActive("AchievementPanel")){
                    pos = LoadPanel.GetPanelTrans("AchievementPanel").GetComponent<AchievementPanel>().GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 34:
                //进度
                if(LoadPanel.PanelIsActive("AchievementPanel")){
                    pos = LoadPanel.GetPanelTrans("AchievementPanel").GetComponent<AchievementPanel>().GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 35:
                //点击营地
                if(HomeFunctionPanel.Me != null)
                {
                    pos = HomeFunctionPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 36:
                //点击退出打开地图
                if(LoadPanel.PanelIsActive("ExitPanel")){
                    pos = LoadPanel.GetPanelTrans("ExitPanel").GetComponent<ExitPanel>().GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 37:
                //切换场景
                if(WorldMapPanel.Me != null)
                {
                    pos = WorldMapPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 38:
                //切换场景
                if(ChapterSceneListPanel.Me != null)
                {
                    pos = ChapterSceneListPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 39:
                //继续探索
                if(SceneInfoPanel.Me != null)
                {
                    pos = SceneInfoPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    if(!hero.MoveState.IsMoving)
                    {
                        //添加场景信息界面
                        if (Time.time - ClickBtnST > .5f)
                        {
                            LoadPanel.AddPanel("SceneInfoPanel");
                            SceneInfoPanel.Me.Init(1001);
                            ClickBtnST = Time.time;
                        }
                    }
                    else
                    {
                        ClickBtnST = Time.time;
                    }
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 40:
                //继续探索
                if(SceneInfoPanel.Me != null)
                {
                    pos = SceneInfoPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    if(!hero.MoveState.IsMoving)
                    {
                        //添加场景信息界面
                        if (Time.time - ClickBtnST > .5f)
                        {
                            LoadPanel.AddPanel("SceneInfoPanel");
                            SceneInfoPanel.Me.Init(1001);
                            ClickBtnST = Time.time;
                        }
                    }
                    else
                    {
                        ClickBtnST = Time.time;
                    }
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 41:
                //点击遗迹
                if(SceneMapPanel.Me != null)
                {
                    pos = SceneMapPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 42:
                //继续探索
                if(SceneInfoPanel.Me != null)
                {
                    pos = SceneInfoPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    if(!hero.MoveState.IsMoving)
                    {
                        //添加场景信息界面
                        if (Time.time - ClickBtnST > .5f)
                        {
                            LoadPanel.AddPanel("SceneInfoPanel");
                            SceneInfoPanel.Me.Init(1001);
                            ClickBtnST = Time.time;
                        }
                    }
                    else
                    {
                        ClickBtnST = Time.time;
                    }
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 43:
                //继续探索
                if(SceneInfoPanel.Me != null)
                {
                    pos = SceneInfoPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    if(!hero.MoveState.IsMoving)
                    {
                        //添加场景信息界面
                        if (Time.time - ClickBtnST > .5f)
                        {
                            LoadPanel.AddPanel("SceneInfoPanel");
                            SceneInfoPanel.Me.Init(1001);
                            ClickBtnST = Time.time;
                        }
                    }
                    else
                    {
                        ClickBtnST = Time.time;
                    }
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 44:
                //继续探索
                if(SceneInfoPanel.Me != null)
                {
                    pos = SceneInfoPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    if(!hero.MoveState.IsMoving)
                    {
                        //添加场景信息界面
                        if (Time.time - ClickBtnST > .5f)
                        {
                            LoadPanel.AddPanel("SceneInfoPanel");
                            SceneInfoPanel.Me.Init(1001);
                            ClickBtnST = Time.time;
                        }
                    }
                    else
                    {
                        ClickBtnST = Time.time;
                    }
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 45:
                //点击遗迹
                if(SceneMapPanel.Me != null)
                {
                    pos = SceneMapPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 46:
                //点击遗物
                if(OtherEventPanel.Me != null)
                {
                    pos = OtherEventPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 47:
                //点击开始研究
                if(SceneMapPanel.Me != null)
                {
                    pos = SceneMapPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 48:
                //点击录音机
                if(OtherEventPanel.Me != null)
                {
                    pos = OtherEventPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 49:
                //点击开始研究
                if(SceneMapPanel.Me != null)
                {
                    pos = SceneMapPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 50:
                //继续探索
                if(SceneInfoPanel.Me != null)
                {
                    pos = SceneInfoPanel.Me.GetGuidePosition(GuideID);
                }
                else
                {
                    if(!hero.MoveState.IsMoving)
                    {
                        //添加场景信息界面
                        if (Time.time - ClickBtnST > .5f)
                        {
                            LoadPanel.AddPanel("SceneInfoPanel");
                            SceneInfoPanel.Me.Init(1001);
                            ClickBtnST = Time.time;
                        }
                    }
                    else
                    {
                        ClickBtnST = Time.time;
                    }
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 51:
                //点击遗物
                if(SceneMapPanel.Me != null)
                {
                    pos = SceneMapPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 52:
                if(LoadPanel.PanelIsActive("ExitPanel")){
                    pos = LoadPanel.GetPanelTrans("ExitPanel").GetComponent<ExitPanel>().GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 53:
                if(WorldMapPanel.Me != null)
                {
                    pos = WorldMapPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 54:
                if(ChapterSceneListPanel.Me != null)
                {
                    pos = ChapterSceneListPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            #endregion
		}
		return pos;
	}

    /// <summary>
    /// 家园引导值初始化
    /// </summary>
	public void InitHomeGuideID(){
		switch (ThisExplorationSchedule.GuideID) {
			case 102:
			//邀请对话
			ThisExplorationSchedule.GuideID = 101;
			break;
			case 103:
			//清除杂物
			ThisExplorationSchedule.GuideID = 101;
			break;
			case 104:
			//清除杂物
			ThisExplorationSchedule.GuideID = 101;
			break;
			case 107:
			//建造炼药炉
			ThisExplorationSchedule.GuideID = 106;
			break;
			case 108:
			//建造炼药炉
			ThisExplorationSchedule.GuideID = 106;
			break;
			case 109:
			//建造炼药炉
			ThisExplorationSchedule.GuideID = 106;
			break;
			case 110:
			//建造炼药炉
			ThisExplorationSchedule.GuideID = 106;
			break;
			case 112:
			//清除杂物
			ThisExplorationSchedule.GuideID = 113;
			break;
		}
	}

    /// <summary>
    /// 家园引导获取位置
    /// </summary>
    Vector3 GetHomeGuidePosition(int GuideID)
    {

        Vector3 pos = new Vector3();
        switch (GuideID)
        {
            #region 家园引导
            case 100:
                //增加前方杂物
                if (LoadPanel.PanelIsActive("HomeGuideHintPanel"))
                {
                    pos = LoadPanel.GetPanelTrans("HomeGuideHintPanel").GetComponent<HomeGuideHintPanel>().GetGuidePosition(GuideID);
                }
                else
                {
                    LoadPanel.AddPanel("HomeGuideHintPanel");
                }
                break;
            case 101:
                //返回家园
                if(LoadPanel.PanelIsActive("MainPanel")){
                    pos = MainPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 102:
                //家园逆转警报
                if(LoadPanel.PanelIsActive("HomeInvasionHintPanel")){
                    pos = HomeInvasionHintPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 103:
                //查看活人像
                if(LoadPanel.PanelIsActive("DisplayImagePanel"))
                {
                    pos = DisplayImagePanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 104:
                //逆转
                if(LoadPanel.PanelIsActive("HomeInvasionHintPanel")){
                    pos = HomeInvasionHintPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 105:
                //返回主界面
                if(LoadPanel.PanelIsActive("MainPanel")){
                    pos = MainPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 106:
                //建造炼药炉
                if(LoadPanel.PanelIsActive("HomeBuildPlacePanel")){
                    pos = HomeBuildPlacePanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 107:
                //建造炼药炉
                if(LoadPanel.PanelIsActive("HomeBuildPlacePanel")){
                    pos = HomeBuildPlacePanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 108:
                //建造炼药炉
                if(LoadPanel.PanelIsActive("HomeBuildPlacePanel")){
                    pos = HomeBuildPlacePanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 109:
                //建造炼药炉
                if(HomePanel.Me != null)
                {
                    pos = HomePanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 110:
                //建造炼药炉
                if(LoadPanel.PanelIsActive("HomeBuildPlacePanel")){
                    pos = HomeBuildPlacePanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 111:
                //返回营地
                if(HomePanel.Me != null)
                {
                    pos = HomePanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 112:
                //家园逆转警报
                if(LoadPanel.PanelIsActive("HomeInvasionHintPanel")){
                    pos = HomeInvasionHintPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 113:
                //返回主界面
                if(LoadPanel.PanelIsActive("MainPanel")){
                    pos = MainPanel.Me.GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            #endregion
        }
        return pos;
	}

	/// <summary>
    /// 迷失大陆引导值初始化
    /// </summary>
	public void InitLostLandGuideID(){
		switch (ThisExplorationSchedule.GuideID) {
			case 204:
			//点击清除庇护所前杂物
			ThisExplorationSchedule.GuideID = 206;
			break;
			case 205:
			//点击清除庇护所前杂物
			ThisExplorationSchedule.GuideID = 206;
			break;
			case 207:
			//选择一名流浪者
			ThisExplorationSchedule.GuideID = 206;
			break;
			case 208:
			//选择一名流浪者
			ThisExplorationSchedule.GuideID = 206;
			break;
			case 209:
			//选择一名流浪者
			ThisExplorationSchedule.GuideID = 206;
			break;
			case 210:
			//选择一名流浪者
			ThisExplorationSchedule.GuideID = 206;
			break;
			case 211:
			//选择一名流浪者
			ThisExplorationSchedule.GuideID = 206;
			break;
		
		}
	}

    /// <summary>
    /// 迷失大陆引导获取位置
    /// </summary>
    Vector3 GetLostLandGuidePosition(int GuideID){

        Vector3 pos = new Vector3();
        switch (GuideID)
        {
            #region 迷失大陆引导
            case 200:
                //点击庇护所
                if (LoadPanel.PanelIsActive("LostLandExplorePanel"))
                {
                    pos = LoadPanel.GetPanelTrans("LostLandExplorePanel").GetComponent<LostLandExplorePanel>().GetGuidePosition(GuideID);
                }else
                {
                    LoadPanel.AddPanel("LostLandExplorePanel");
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 201:
                //点击调度长
                if(LoadPanel.PanelIsActive("LostLandExplorePanel")){
                    pos = LoadPanel.GetPanelTrans("LostLandExplorePanel").GetComponent<LostLandExplorePanel>().GetGuidePosition(GuideID);
                }else{
                    LoadPanel.AddPanel("LostLandExplorePanel");
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 202:
                //点击残留勘探队
                if(LoadPanel.PanelIsActive("LostLandExplorePanel")){
                    pos = LoadPanel.GetPanelTrans("LostLandExplorePanel").GetComponent<LostLandExplorePanel>().GetGuidePosition(GuideID);
                }else{
                    LoadPanel.AddPanel("LostLandExplorePanel");
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 203:
                //准备完毕
                if(LoadPanel.PanelIsActive("LostLandExplorePanel")){
                    pos = LoadPanel.GetPanelTrans("LostLandExplorePanel").GetComponent<LostLandExplorePanel>().GetGuidePosition(GuideID);
                }else{
                    LoadPanel.AddPanel("LostLandExplorePanel");
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 204:
                //点击清除庇护所前杂物
                if(LoadPanel.PanelIsActive("LostLandBagPanel")){
                    pos = LoadPanel.GetPanelTrans("LostLandBagPanel").GetComponent<LostLandBagPanel>().GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 205:
                //选择勘探队成员按钮
                if(LoadPanel.PanelIsActive("LostLandBagPanel")){
                    pos = LoadPanel.GetPanelTrans("LostLandBagPanel").GetComponent<LostLandBagPanel>().GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 206:
                //选择残留勘探队
                if(LoadPanel.PanelIsActive("LostLandExplorePanel")){
                    pos = LoadPanel.GetPanelTrans("LostLandExplorePanel").GetComponent<LostLandExplorePanel>().GetGuidePosition(GuideID);
                }else{
                    LoadPanel.AddPanel("LostLandExplorePanel");
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 207:
                //选择一名流浪者
                if(LoadPanel.PanelIsActive("LostLandChildPanel")){
                    pos =LoadPanel.GetPanelTrans("LostLandChildPanel").GetComponent<LostLandChildPanel>().GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 208:
                //选择一名流浪者
                if(LoadPanel.PanelIsActive("LostLandChildPanel")){
                    pos =LoadPanel.GetPanelTrans("LostLandChildPanel").GetComponent<LostLandChildPanel>().GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 209:
                //选择一名流浪者
                if(LoadPanel.PanelIsActive("LostLandChildPanel")){
                    pos =LoadPanel.GetPanelTrans("LostLandChildPanel").GetComponent<LostLandChildPanel>().GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 210:
                //选择一名流浪者
                if(LoadPanel.PanelIsActive("LostLandChildPanel")){
                    pos =LoadPanel.GetPanelTrans("LostLandChildPanel").GetComponent<LostLandChildPanel>().GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            case 211:
                //选择一名流浪者
                if(LoadPanel.PanelIsActive("LostLandChildPanel")){
                    pos =LoadPanel.GetPanelTrans("LostLandChildPanel").GetComponent<LostLandChildPanel>().GetGuidePosition(GuideID);
                }else{
                    pos = new Vector3(-10000f, -1000f);
                }
                break;
            #endregion
        }
        return pos;
    }
    

    /// <summary>
    /// 设置箭头方向
    /// </summary>
    void SetMoveDir()
    {
        if (ThisExplorationSchedule.GuideID == 100)
        {
            HandsTrans.position = GetHomeGuidePosition(ThisExplorationSchedule.GuideID);
            OldPosition = GetHomeGuidePosition(ThisExplorationSchedule.GuideID);
        }
        else if (OldPosition != DesctionPostion)
        {
            if (!IsMove)
            {
                MoveDir = (OldPosition - DesctionPostion).normalized;
                HandsTrans.position = OldPosition;
                IsMove = true;
                TextAreaTrans.gameObject.SetActive(false);
            }
        }
        else
        {
            HandsTrans.position = DesctionPostion;
        }
    }

    /// <summary>
    /// 手移动
    /// </summary>
    void HandMove()
    {
        if (IsMove)
        {
            Vector2 handPos = HandsTrans.position - MoveDir * speed * Time.deltaTime;
            float oldDis = GetSceneInfo.GetDistance(OldPosition, DesctionPostion);
            if (oldDis > 50)
            {
                handPos = HandsTrans.position - MoveDir * speed * 100f * Time.deltaTime;
            }
            float olddis = GetSceneInfo.GetDistance(HandsTrans.position, DesctionPostion);
            float dis = GetSceneInfo.GetDistance(handPos, DesctionPostion);
            if (olddis > dis)
            {
                HandsTrans.position = handPos;
            }
            else
            {
                HandsTrans.position = DesctionPostion;
                OldPosition = DesctionPostion;
                IsMove = false;
                UpdateTextPosition();
            }

        }
    }
    /// <summary>
    /// 判断是否点击到引导的点
    /// </summary>
    public bool IsClickPosition(Vector3 MouseClickPosition)
    {
        bool isClickPositon = false;
        if ((int)(MouseClickPosition.x * 1000) == (int)(HandsTrans.position.x * 1000))
        {
            if ((int)(MouseClickPosition.y * 1000) == (int)(HandsTrans.position.y * 1000))
            {
                isClickPositon = true;
                TimeSchedule.Me.SetIsTimeOut(false);
                bool ret = false;
                if (ThisExplorationSchedule.GuideID == 9 ||
                    ThisExplorationSchedule.GuideID == 24 ||
                    ThisExplorationSchedule.GuideID == 39)
                {
                    //开始探索
                    if (PlayerData.Me.GetHero().MoveState.StartPlaceID == PlayerData.Me.GetHero().MoveState.DestinationID)
                    {
                        ThisExplorationSchedule.GuideID += 2;
                    }
                    else
                    {
                        ThisExplorationSchedule.GuideID += 1;
                    }
                }
                else
                {
                    //新手引导值+1
                    ThisExplorationSchedule.GuideID += 1;
                }
                //指引值到最大
                if (ThisExplorationSchedule.GuideID < 100)
                {
                    if (ThisExplorationSchedule.GuideID > MaxStartGuide)
                    {
                        GSystem.IsCanPassGuild = true;
                        LoadPanel.ClosePanel(name);
                        ret = true;
                    }
                }
                else if (ThisExplorationSchedule.GuideID < 200)
                {
                    if (ThisExplorationSchedule.GuideID > MaxHomeGuide)
                    {
                        LoadPanel.ClosePanel(name);
                        ret = true;
                    }
                }
                else
                {
                    if (ThisExplorationSchedule.GuideID > MaxLostLandGuide)
                    {
                        LoadPanel.ClosePanel(name);
                        ThisExplorationSchedule.IsFinishLostLandGuide = true;
                        ThisExplorationSchedule.GuideID = ThisExplorationSchedule.OldGuideID;
                        ret = true;
                    }
                }
                ST = Time.time;
            }
        }
        return isClickPositon;
    }
    public void OnClickGuide(Vector3 position)
    {
        if (position == HandsTrans.position)
        {
            TimeSchedule.Me.SetIsTimeOut(false);
            ClickBtnST = Time.time;
            //新手引导值+1
            ThisExplorationSchedule.GuideID += 1;
            bool ret = false;
            //指引值到最大
            if (ThisExplorationSchedule.GuideID < 100)
            {
                if (ThisExplorationSchedule.GuideID > MaxStartGuide)
                {
                    GSystem.IsCanPassGuild = true;
                    LoadPanel.ClosePanel(name);
                    ret = true;
                }
            }
            else if (ThisExplorationSchedule.GuideID < 200)
            {
                if (ThisExplorationSchedule.GuideID > MaxHomeGuide)
                {
                    LoadPanel.ClosePanel(name);
                    ret = true;
                }
            }
            else
            {
                //指引值到最大
                if (ThisExplorationSchedule.GuideID > MaxLostLandGuide)
                {
                    LoadPanel.ClosePanel(name);
                    ThisExplorationSchedule.IsFinishLostLandGuide = true;
                    ThisExplorationSchedule.GuideID = ThisExplorationSchedule.OldGuideID;
                    ret = true;
                }
            }
            ST = Time.time;
        }
    }

    public void UpdateTextPosition(){
        //获取检查CSV文件
        game_guide_def csvGuide = game_guide_def.Get(ThisExplorationSchedule.GuideID);
        if (csvGuide != null)
        {
            TextAreaTrans.localPosition = new Vector3(csvGuide.x_ratio, csvGuide.y_ratio);
            string text = DescFormat.GetDesc(csvGuide.desc);
            if (text != string.Empty && text != "0")
            {
                TextAreaTrans.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(csvGuide.desc);
                if (ThisExplorationSchedule.GuideID == 1 || ThisExplorationSchedule.GuideID == 100)
                {
                    TextAreaTrans.gameObject.SetActive(false);
                }
                else
                {
                    TextAreaTrans.gameObject.SetActive(true);
                }
            }
            else
            {
                TextAreaTrans.gameObject.SetActive(false);
            }
        }
    }

	/// <summary>
	/// 更新手张开之前图片
	/// </summary>
	void UpdateHandImage(){
		if (Time.time - HandUpdateTime > 0.3) {
			if(HandImage.sprite.name == "gide")
			{
				HandImage.sprite = LoadSprite.GetCommen("gide2");
			}else{
				HandImage.sprite = LoadSprite.GetCommen("gide");
			}
			HandUpdateTime = Time.time;
		}
	}

    void Update()
    {
        if (Time.time - ST > 0.01f)
        {
            Vector2 newPositon;
            //是开始引导
            if (ThisExplorationSchedule.GuideID < 100)
            {
                newPositon = GetStartGuidePosition(ThisExplorationSchedule.GuideID);
            }
            else if (ThisExplorationSchedule.GuideID < 200)
            {
                newPositon = GetHomeGuidePosition(ThisExplorationSchedule.GuideID);
            }
            else
            {
                newPositon = GetLostLandGuidePosition(ThisExplorationSchedule.GuideID);
            }
            if (newPositon.x <= -10000f)
            {
                HandsTrans.position = newPositon;
            }
            else
            {
                DesctionPostion = newPositon;
                SetMoveDir();
            }
            if (ThisExplorationSchedule.GuideID == 105)
            {
                HandImage.gameObject.SetActive(false);
            }
            else
            {
                HandImage.gameObject.SetActive(true);
            }
            //手移动
            HandMove();
        }
        else
        {
            HandsTrans.position = new Vector3(-10000f, -1000f);
        }

		UpdateHandImage ();
	}

    /// <summary>
    /// 跳过引导
    /// </summary>
    void OnClickPass()
    {
        if (ThisExplorationSchedule.GuideID < 100)
        {
            ThisExplorationSchedule.GuideID = MaxStartGuide + 1;
        }
        else if (ThisExplorationSchedule.GuideID < 200)
        {
            //如果没有入侵
            if (PlayerData.Me.GetexplorationSchedule().GuideID <= 114)
            {
                //设置前方障碍1层
                FunctionBuild build = BuildGenerate.GetFunctionBuildByType(7);
                build.Durable = (int)BuildGenerate.GetBuildAttrib(build, 1);
                BuildGenerate.RetSetBuidAttrib(build);
                //触发家园入侵说明
                HomeInvasionInfo invasion = PlayerData.Me.GethomeInvasion();
                WorldBaseInfo world = PlayerData.Me.GetWorldInfo();
                HomePanel.Me.OpenInvasion();
                invasion.HappenTime = "" + world.TheWorldTimeLong;
                invasion.InvasionIsHappen = true;
                ThisExplorationSchedule.GuideID = MaxHomeGuide + 1;
                TimeSchedule.Me.SetIsTimeOut(false);
                TimeSchedule.Me.SetUITimeSpeedPara(1f);
            }
			ThisExplorationSchedule.GuideID = MaxHomeGuide + 1;
        }
        else
        {
            ThisExplorationSchedule.GuideID = MaxLostLandGuide + 1;
            ThisExplorationSchedule.IsFinishLostLandGuide = true;
            ThisExplorationSchedule.GuideID = ThisExplorationSchedule.OldGuideID;
        }
        LoadPanel.ClosePanel(name);
    }
}
