/*
 * Draws the home map with the player's function buildings at fixed spots per device type and opens
 * the matching panel when one is clicked. Every frame it also updates the invasion countdown, the
 * owl billboard and the defend progress bar. Awake caches the singleton, player data and
 * transforms and passes the map size to MapLatticeData; Start places the map, builds the building
 * items and wires the export button. Items are named "listIndex_ID", which the click handler
 * parses to find the matching entry in BuildList. Clicks are ignored while time is out, the map is
 * moving or ListenMouseClick refuses them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class HomeFunctionPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and read through Me.
    /// </summary>
    private static HomeFunctionPanel ms_me;

    private SkinInfo ThisSkinInfo;
    private WorldBaseInfo WorldInfo;
    private HomeInvasionInfo homeInvasionInfo;
    //地图
    private Transform FunctionBuildTrans;
    private Transform BuildItem;
    private Transform HomeMapTrans;
    private Transform InvasionCountdownTrans;
    private Transform OwlTrans;

    private AdvertisementInfo ThisAdvertisementInfo;

    private Button ExportBtn;

    private float SceneHight;
    private float SceneWight;
    //存储建筑信息列表
    private List<FunctionBuild> BuildList = new List<FunctionBuild>();
    private HomeInvasionInfo hInvasionInfo;
    //是否打开过入侵界面
    private bool IsOpenInvasion;
    /// <summary>
    /// Set at the end of Start's setup.
    /// </summary>
    private bool IsFinishInit;
    /// <summary>
    /// While true, building and function clicks return early; changed only through SetIsMoveMap.
    /// </summary>
    private bool IsMoveMap;
    private bool IsClick;
    //防守条目
    private Image DefendFull;
    private Text DefendParaDesc;

    #region 属性
    public static HomeFunctionPanel Me
    {
        get
        {
            return HomeFunctionPanel.ms_me;
        }

    }
    #endregion

    #region Unity回调
    void Awake()
    {
        ms_me = this;
        hInvasionInfo = PlayerData.Me.GethomeInvasion();
        HomeMapTrans = transform.Find("Image");
        FunctionBuildTrans = transform.Find("Image/BuildList");
        BuildItem = transform.Find("Image/BuildItem");
        InvasionCountdownTrans = transform.Find("InvasionCountdown");
        OwlTrans = transform.Find("Image/Owl");

        ExportBtn = transform.Find("FunctionBtn/Export").GetComponent<Button>();


        BuildList = PlayerData.Me.GetFuncionBuildList();
        homeInvasionInfo = PlayerData.Me.GethomeInvasion();
        WorldInfo = PlayerData.Me.GetWorldInfo();
        ThisSkinInfo = PlayerData.Me.GetTHisSkinInfo();

        ThisAdvertisementInfo = PlayerData.Me.GetAdvertisementInfo();

        // The map image's size is truncated to whole units and passed to MapLatticeData.
        MapLatticeData.SetMapCheckX((int)transform.Find("Image").GetComponent<RectTransform>().sizeDelta.x);
        MapLatticeData.SetMapCheckY((int)transform.Find("Image").GetComponent<RectTransform>().sizeDelta.y);

        SceneWight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
        SceneHight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;

    }
    void Start()
    {

        SetStartPosition();
        SetHomeMap();

        float x = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
        float y = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
        // Countdown sits 64 units below the top edge of the canvas.
        InvasionCountdownTrans.localPosition = new Vector3(0, y / 2 - 64);
        PlayerHandPanel.Me.ShowIcon(false);

        //建筑物列表
        InitBuildList();

        IsFinishInit = true;

        Hero.InitLiftAttrrib();

        float QuanMianPingAdjust = 0;
        if (SystemInfo.deviceModel.Contains("iPhone10,3") || SystemInfo.deviceModel.Contains("iPhone10,6") || SystemInfo.deviceModel.Contains("iPhone11")|| SystemInfo.deviceModel.Contains("iPhone12"))
        {
            QuanMianPingAdjust = 50;
        }
        // Worked example: canvas width 1920 with no inset puts the export button at x = 960 - 40 =
        // 920, near the right edge.
        ExportBtn.transform.localPosition = new Vector3(x / 2f - (40 + QuanMianPingAdjust), -y / 2f + 129);
        ExportBtn.onClick.AddListener(OnClickExport);

        TimeSchedule.Me.UpdateFunction();
    }
   
  
   

    /// <summary>
    /// 获得要指引物体的位置
    /// </summary>
    /// <param name="GuideID"></param>
    /// <returns></returns>
    public Vector3 GetGuidePosition(int GuideID)
    {
        Transform TargetTrans = null;

        // Steps 26 and 29 find items by the "index_ID" name, so they depend on each building's
        // position in BuildList.
        if (GuideID == 5|| GuideID == 35)
        {
            if (ExportBtn != null)
            {
                TargetTrans = ExportBtn.transform;
            }
        }
        else if (GuideID == 26)
        {
            TargetTrans = transform.Find("Image/BuildList/0_1000/Image");
        }
        else if (GuideID == 29)
        {
            TargetTrans = transform.Find("Image/BuildList/2_1002/Image");
        }
        if (TargetTrans != null)
        {
            return TargetTrans.position;
        }
        else
        {
            return new Vector3(-20000, -1000);
        }
    }

    #endregion


    //跳转至相应的位置
    private void SetStartPosition()
    {
        // Both branches do the same thing. The map is shifted by the negative entry coordinate so
        // that point lands at the panel origin.
        if (LoadPanel.PanelIsActive("GuidePanel"))
        {
            CSV.instance_def map = CSV.instance_def.Get(1000);
     
            HomeMapTrans.localPosition = new Vector3(-map.enter_coordinate_x, - map.enter_coordinate_y);
        }
        else
        {
            CSV.instance_def map = CSV.instance_def.Get(1000);
            HomeMapTrans.localPosition = new Vector3(-map.enter_coordinate_x, - map.enter_coordinate_y);

        }


    }
    //设置家园地图
    public void SetHomeMap()
    {
        //判断皮肤值：0是默认皮肤
        if (ThisSkinInfo.HomeSkinID == 0)
        {
            // Season 54 uses an alternate default map sprite; a non-zero skin ID always takes
            // precedence.
            if (WorldInfo.SeasonID == 54)
            {
                HomeMapTrans.GetComponent<Image>().sprite = LoadSprite.GetMap("1000_1");
            }
            else
            {
                HomeMapTrans.GetComponent<Image>().sprite = LoadSprite.GetMap("" + 1000);
            }

        }
        else
        {
            HomeMapTrans.GetComponent<Image>().sprite = LoadSprite.GetHomeSkin(ThisSkinInfo.HomeSkinID);
        }
    }
    //设置入侵倒计时
    private void SetInvasionCountdown()
    {
        if (InvasionCountdownTrans.gameObject.activeSelf)
        {
            // Remaining seconds = start time + ContinueTime hours × 3600 - now. Example: start
            // 1000, 2 hours, now 5000 gives 8200 - 5000 = 3200. HappenTime must parse as a long.
            long time = long.Parse(homeInvasionInfo.HappenTime) + homeInvasionInfo.ContinueTime * 60 * 60 - WorldInfo.TheWorldTimeLong;
            InvasionCountdownTrans.Find("Text").GetComponent<Text>().text = TimeFormat.GetTimeFormat_2(time, "时分", "");
        }

    }
    #region 建筑物列表
    //列表创建建筑物
    public void InitBuildList()
    {
        // Removes every existing item, so each call rebuilds the list from scratch.
        DeleteNoUsePanel.DeleteChild(FunctionBuildTrans, "");
        for (int i = 0; i < BuildList.Count; i++)
        {
            CSV.device_def DefDef = CSV.device_def.Get(BuildList[i].ID);
            // Device type 7 is never drawn on the map here.
            if (DefDef.device_type == 7)
            {
                continue;
            }
            CloneBuildItem(i,BuildList[i].ID);
        }
    }
    //摆放位置
    private Vector3 GetBuildPosition(int BuildType)
    {
        // Each device type has one fixed map spot, and unknown types go to the origin. Two
        // buildings of the same type would overlap.
        switch (BuildType)
        {
            case 1://睡觉
                return new Vector3(-713.2f,121f);
            case 2://制药
                return new Vector3(-649.4f,-222.1f);
            case 3://照明
                return new Vector3(-405.4f,-226.2f);
            case 4://种植
                return new Vector3(-370.4f,-62.6f);
            case 5://锻造
                return new Vector3(-159f,-89.6f);
            case 6://垃圾桶
                return new Vector3(-855f, -189.6f);
            default:
                return Vector3.zero;
        }
    }
    //克隆建筑模块
    private void CloneBuildItem(int listIndex,int BuildID)
    {
        Transform A = Instantiate(BuildItem);
        A.gameObject.SetActive(true);
        // The list index keeps two entries with the same ID apart when the name is parsed back.
        A.name = listIndex + "_" + BuildID;
        A.SetParent(FunctionBuildTrans);
        A.localScale = Vector3.one;
        CSV.device_def DefDef = CSV.device_def.Get(BuildID);
        Transform ZhuShi = A.transform.Find("Image");
        // An unbuilt entry gets the Unbuilt sprite and build marker. A built one with Durable
        // above 0 gets its skin or default sprite, and one at 0 or below shows ruins.
        if (BuildList[listIndex].IsBuild == false)//没有建造
        {
            ZhuShi.GetComponent<Image>().sprite = LoadSprite.GetDevice("Unbuilt");
            ZhuShi.Find("Build").gameObject.SetActive(true);

        }
        else
        {
            if (BuildList[listIndex].Durable > 0)
            {
                //睡觉
                if (DefDef.device_type == 1 && ThisSkinInfo.BedSkin > 0)
                {
                    ZhuShi.GetComponent<Image>().sprite = LoadSprite.GetDeviceSkin("" + DefDef.res_id + "_" + ThisSkinInfo.BedSkin);

                }
                else if (DefDef.device_type == 7 && ThisSkinInfo.CrystalSkin > 0)
                {
                    ZhuShi.GetComponent<Image>().sprite = LoadSprite.GetDeviceSkin("" + DefDef.res_id + "_" + ThisSkinInfo.CrystalSkin);
                }
                else
                {
                    ZhuShi.GetComponent<Image>().sprite = LoadSprite.GetDevice("" + DefDef.res_id);
                }
            }
            else
            {
                ZhuShi.GetComponent<Image>().sprite = LoadSprite.GetDevice("BuildRuins");
            }
            ZhuShi.Find("Build").gameObject.SetActive(false);

        }
        // Sized after the sprite is chosen so each sprite shows at its own size.
        ZhuShi.GetComponent<Image>().SetNativeSize();
        A.localPosition = GetBuildPosition(DefDef.device_type);
    }
    //点击导出
    public void OnClickExport()
    {
        if (TimeSchedule.Me.GetIsTimeOut() || !ListenMouseClick.Me.GetButtonIsCanClick())
        {
            return;
        }
        LoadPanel.AddPanel("ExitPanel");
    }
    //是否移动
    public void SetIsMoveMap(bool info)
    {
        // Acts only on a change. MoveStart runs only when moving turns on; turning it off just
        // clears the flag.
        if (IsMoveMap!= info)
        {
            IsMoveMap = info;
            if (IsMoveMap)
            {
                transform.Find("Image").GetComponent<MapMove>().MoveStart();
            }
        }
    }
    //点击建筑
    public void OnClickFunctionBuild(GameObject btn)
    {
        if (TimeSchedule.Me.GetIsTimeOut() || IsMoveMap||!ListenMouseClick.Me.GetButtonIsCanClick())
        {
            return;
        }
        // Splits the "listIndex_ID" name from CloneBuildItem; a name without '_' would throw.
        int listIndex = int.Parse(btn.transform.parent.name.Split('_')[0]);
        int BuilID = int.Parse(btn.transform.parent.name.Split('_')[1]);
        CSV.device_def def = CSV.device_def.Get(BuilID);
        if (def.device_type == 1)//睡觉
        {
            // The hero's bed is recorded before SleepPanel opens. SleepPanel.Me is used right
            // after AddPanel, so AddPanel must make it available.
            PlayerData.Me.GetHero().heroState.bedID = BuilID;
            LoadPanel.AddPanel("SleepPanel");
            SleepPanel.Me.Init(BuildList[listIndex]);
        }
        else if (def.device_type == 2 || def.device_type == 3 || def.device_type == 4 || def.device_type == 6)//制药 照明 种植 垃圾桶
        {
            LoadPanel.AddPanel("DrugHousePanel");
            DrugHousePanel.Me.Init(BuildList[listIndex]);
        }
        else if (def.device_type == 5)//锻造
        {
            LoadPanel.AddPanel("SmithyPanel");
            SmithyPanel.Me.Init(BuildList[listIndex]);
        }
        else if (def.device_type == 7)
        {
            LoadPanel.AddPanel("CrystalPanel");
            CrystalPanel.Me.Init(BuildList[listIndex]);
        }
        // Runs after any building click, including device types with no panel branch.
        transform.Find("Image").GetComponent<MapMove>().MoveSleep();
    }
    //点击滑动地图
    public void SetIsClick(bool info)
    {
        IsClick = info;
    }
    #endregion


    //点击角色
    public void OnClickOwl()
    {
        LoadPanel.AddPanel("OwlPanel");
    }
    private void UpdateOwl()
    {
        // The icon shows when the owl is available; otherwise the billboard shows a text line plus
        // the remaining time.
        if (ThisAdvertisementInfo.IsShowOwl)
        {
            OwlTrans.Find("Icon").gameObject.SetActive(true);
            OwlTrans.Find("Billboard/Text").GetComponent<Text>().text = "";
        }
        else
        {
            OwlTrans.Find("Icon").gameObject.SetActive(false);
            OwlTrans.Find("Billboard/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1091) + "\n"+ TimeFormat.GetTimeFormat_2((long)AdvertisementModule.GetResidualsTime(),"时分秒",":");
        }
    }
    #region 功能按钮
    //点击功能按钮
    public void OnClickFunction(GameObject btn)
    {
        if (TimeSchedule.Me.GetIsTimeOut() || IsMoveMap || !ListenMouseClick.Me.GetButtonIsCanClick())
        {
            return;
        }
        // Only the Defend button is handled. It shows the invasion hint panel when that flag is
        // set, otherwise it jumps to map 101.
        switch (btn.name)
        {
            case "Defend"://防御
                if (homeInvasionInfo.IsShowIntoInvasionHint)
                {
                    LoadPanel.AddPanel("IntoHomeInvasionHintPanel");
                }
                else
                {
                    MapJumpModule.MapJump(101);

                }
                break;
        }

    }


    private void UpdateDefendState()
    {
        if (DefendFull == null)
        {
            DefendFull = transform.Find("Image/Function/Defend/Image").GetComponent<Image>();
            DefendParaDesc = transform.Find("Image/Function/Defend/Text").GetComponent<Text>();
        }
        CSV.animal_attack_days_content initDef = CSV.animal_attack_days_content.Get(hInvasionInfo.ContentTabID);
        if (!hInvasionInfo.InvasionIsHappen)
        {
            // When no invasion is happening, progress is elapsed cooldown over total. Example:
            // CDTime 4 gives 14400 seconds, and 3600 left gives 0.75, shown as "75%".
            long CountDown = long.Parse(hInvasionInfo.NextHappenTime) - WorldInfo.TheWorldTimeLong;
            if (CountDown > 0)
            {
                float MaxCountDown = hInvasionInfo.CDTime * 60 * 60;
                float full = (MaxCountDown - CountDown) / MaxCountDown;
                DefendFull.fillAmount = full;
                DefendParaDesc.text = (int)(full * 100) + "%";
            }
            else
            {
                // A finished cooldown or an invasion in progress both show full.
                DefendFull.fillAmount = 1;
                DefendParaDesc.text = "100%";
            }
        }
        else
        {
            DefendFull.fillAmount = 1;
            DefendParaDesc.text = "100%";
        }
        // The red point appears only when the bar is full.
        if (DefendFull.fillAmount>=1)
        {
            DefendFull.transform.parent.Find("RedPoint").gameObject.SetActive(true);
        }
        else
        {
            DefendFull.transform.parent.Find("RedPoint").gameObject.SetActive(false);
        }

    }
    #endregion
    /// <summary>
    /// All three indicators are refreshed every frame.
    /// </summary>
    void Update()
    {
        SetInvasionCountdown();
        UpdateOwl();
        UpdateDefendState();
    }


}
