/*
 * Runs the home map screen. Awake caches child transforms and reads buildings, pets, monsters,
 * invasion state and world time from PlayerData. Start then lays out the map, the obstacle hints,
 * the function buildings, the defence buildings and the pets, and either starts the invasion
 * display or opens the build placement panel. Placing items happens in an operation mode that
 * works on a virtual copy of the defence list and a list of pet-house indices, checks each
 * footprint against obstacle cell sets, and writes back to the real lists only in TruePlace. A
 * recovery mode returns defence buildings to the backpack and pets to the pet house. Child objects
 * are named after list indices or IDs and the click handlers parse those names back, so views are
 * rebuilt whenever the lists they mirror change.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Point = System.Drawing.Point;

/// <summary>
/// 家园面板
/// </summary>
public class HomePanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Me points at whichever HomePanel woke last; other panels use it to call
    /// back into this one.
    /// </summary>
    static HomePanel ms_me = null;
    public static HomePanel Me { get { return ms_me; } }
    SkinInfo ThisSkinInfo = null;
    /// <summary>
    /// TheWorldTimeLong on this object is the clock that both the invasion countdown and the
    /// defence gauge subtract from.
    /// </summary>
    WorldBaseInfo WorldInfo = null;
    /// <summary>
    /// InvasionIsHappen on this object decides in Start whether the invasion view opens, and it
    /// blocks building, pet and defend-button clicks while true.
    /// </summary>
    HomeInvasionInfo homeInvasionInfo = null;                       // 家园入侵信息
    Transform FunctionBuildTrans = null;                            // 功能建筑列表根节点
    Transform BuildItem = null;                                     // 建筑克隆对象
    Transform DefendBuildItem = null;                               // 防卫建筑克隆对象
    Transform MonsterItemTrans = null;                              // 出现的怪物克隆对象
    Transform MonsterListTrans = null;                              // 出现的怪物列表根节点
    Transform ObstaclesTrans = null;                                // 障碍物根节点
    Transform PetItemTrans = null;                                  // 宠物克隆对象
    Transform PetListTrans = null;                                  // 宠物根节点
    Transform ExportTrans = null;
    Transform OperationModel = null;                                // 操作模式节点
    Transform ModelTrans = null;                                    // 模型克隆对象
    Transform ModelTrueTrans = null;                                // true遮罩对象
    Transform DefendBuildListTrans = null;                          // 防卫建筑根列表节点
    Transform VirtualListTrans = null;                              // 虚拟建筑列表根节点
    Transform VirtualItemTrans = null;                              // 虚拟建筑克隆对象
    Transform RangeHintItemTrans = null;                            // 范围提示物品克隆对象
    Transform RangeHintItem2Trans = null;                           // 范围提示物品克隆对象
    /// <summary>
    /// The localPosition of this node is the map's scroll offset, so negating it gives the map
    /// point shown at the panel origin; OpenOperationModel and PlaceProp depend on that.
    /// </summary>
    Transform HomeMapTrans = null;                                  // 地图根节点
    Transform InvasionCountdownTrans = null;                        // 入侵倒计时

    Transform GridTrans = null;                                     // 格子节点
    Transform InvasionListTrans = null;                             // 入侵列表跟节点
    Transform GuideScope = null;                                    // 引导时的范围提示

    Button Guide_107 = null;                                        // 引导关第三阶段按钮
    AdvertisementInfo ThisAdvertisementInfo = null;                  // 广告信息

    Image DefendFull = null;                                        // 防御值显示
    Text DefendParaDesc = null;                                     // 防御值显示

    Button ExportBtn = null;

    /// <summary>
    /// Clones under PetListTrans are named by their index in this list, and OnClickPet parses that
    /// name back into an index here.
    /// </summary>
    List<Pet> HomePetList = new List<Pet>();                         // 家园宠物
    /// <summary>
    /// While placing pets, PlaceBuildID and every PetIndexList entry are indices into this list, so
    /// it must keep its order until TruePlace commits.
    /// </summary>
    List<Pet> PetHouseList = new List<Pet>();                             // 宠物仓库
    List<FunctionBuild> BuildList = new List<FunctionBuild>();  // 功能建筑列表  
    /// <summary>
    /// Clones under DefendBuildListTrans are named by their index in this list; entries with Hp of
    /// 0 or less get no clone, but the index naming still skips over them.
    /// </summary>
    List<DefenseBuild> DefendBuildList = new List<DefenseBuild>();// 防卫建筑列表  
    List<MonsterInfo> MonsterList = new List<MonsterInfo>();    // 出现的怪物列表
    /// <summary>
    /// Holds the barrier cells from instance row 101 plus the footprint cells of unbuilt function
    /// buildings; SetDeviceRangeHintItem skips any cell found here.
    /// </summary>
    List<Vector2> ObstaclesList = new List<Vector2>();              // 安放物列表（用于判断身位置是否相交）
    /// <summary>
    /// Working copy used during operation mode. PlaceBuild keeps it in descending y order so that
    /// sibling order under VirtualListTrans follows draw depth; an empty list means no snapshot has
    /// been taken yet.
    /// </summary>
    List<DefenseBuild> VirDefendBuildList = new List<DefenseBuild>(); //虚拟防卫建筑列表  
    /// <summary>
    /// Indices into PetHouseList for pets placed in the current operation session; GetMapObstacles
    /// counts their footprints, and TruePlace moves them onto the map.
    /// </summary>
    List<int> PetIndexList= new List<int>();                        // 虚拟操作移动的宠物
    float SceneHight;                                               // 场景的高
    float SceneWight;                                               // 场景的宽
    bool IsOpenInvasion = false;                                    // 是否打开入侵模式
    bool IsFinishInit = false;                                      // 是否完成初始化
    bool IsOpenRoundModule = false;                               // 是否已经操作过环绕模块
    /// <summary>
    /// Seconds between monster spawns in InitMonsterList, read from game_para row 12 in Start.
    /// </summary>
    float MonsterUpdateTime = 0;
    bool IsMoveMap = false;                                         // 是否正在拖动地图
    /// <summary>
    /// Set from outside through SetIsClick; OnClickHomeMap places an item only while this is true.
    /// </summary>
    bool IsClick = false;                                           // 是否正在点击地图

    /// <summary>
    /// A building_def ID for defence buildings, but when PlaceBuildType is 5 it is an index into
    /// PetHouseList instead.
    /// </summary>
    int PlaceBuildID = 0;                                           // 放置的建筑ID
    int PlaceBuildType = 0;                                         // 放置的建筑类型

    bool IsOperationModel = false;                                  // 是否操作（布置）模式
    bool IsRecoveryModel = false;                                   // 是否回收模式
    /// <summary>
    /// Every path looked up here must exist in the prefab: Guide_107 and ExportBtn call
    /// GetComponent straight on the Find result, and OperationModel and VirtualListTrans are
    /// searched further.
    /// </summary>
    void Awake()
    {
        ms_me = this;
        HomeMapTrans = transform.Find("Image");
        FunctionBuildTrans = transform.Find("Image/BuildList");
        BuildItem = transform.Find("Image/BuildItem");
        DefendBuildItem = transform.Find("Image/DefendBuildItem");
        ExportTrans = transform.Find("FunctionBtn/Export");
        OperationModel = transform.Find("Image/OperationModel");
        VirtualListTrans = OperationModel.Find("VirtualList");
        VirtualItemTrans = OperationModel.Find("VirtualItem");
        ModelTrans = VirtualListTrans.Find("Model");
        ModelTrueTrans = VirtualListTrans.Find("ModelTrue");
        RangeHintItemTrans = transform.Find("Image/RangeHintItem");
        RangeHintItem2Trans = transform.Find("Image/RangeHintItem2");
        DefendBuildListTrans = transform.Find("Image/DefendBuildList");
        MonsterListTrans = transform.Find("Image/MonsterList");
        MonsterItemTrans = transform.Find("Image/MonsterItem");
        PetItemTrans = transform.Find("Image/PetItem");
        PetListTrans = transform.Find("Image/PetList");
        InvasionListTrans = transform.Find("Image/InvasionList");

        GridTrans = transform.Find("Image/Grid");

        GuideScope = transform.Find("Image/GuideScope");

        ObstaclesTrans = transform.Find("Image/Obstacles");
        InvasionCountdownTrans = transform.Find("InvasionCountdown");

        Guide_107 = transform.Find("Image/Guide_107").GetComponent<Button>();
        ExportBtn = transform.Find("FunctionBtn/Export").GetComponent<Button>();

        // Loaded in Awake so the Init methods called from Start have data; DefendBuildList is
        // loaded later, in Start.
        BuildList = PlayerData.Me.GetFuncionBuildList();
        MonsterList = PlayerData.Me.GetHomeInvasionMonster();
        HomePetList = PlayerData.Me.GetHomePet();
        PetHouseList = PlayerData.Me.GetPetHouse();
        homeInvasionInfo = PlayerData.Me.GethomeInvasion();
        WorldInfo = PlayerData.Me.GetWorldInfo();
        ThisSkinInfo = PlayerData.Me.GetTHisSkinInfo();
        ThisAdvertisementInfo = PlayerData.Me.GetAdvertisementInfo();
        // The map image size is handed to MapLatticeData, whose GetMapCheckX/GetMapCheckY arrays
        // are indexed by grid column and row across this class to get local positions.
        MapLatticeData.SetMapCheckX((int)transform.Find("Image").GetComponent<RectTransform>().sizeDelta.x);
        MapLatticeData.SetMapCheckY((int)transform.Find("Image").GetComponent<RectTransform>().sizeDelta.y);
        // The canvas size is kept so that PlaceProp can turn mouse pixels into canvas units.
        SceneWight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
        SceneHight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;

        // Caps the pool that SetHomeObstaclesThread queues its obstacle work into.
        ThreadPool.SetMaxThreads(10, 10);
    }
    /// <summary>
    /// The order matters: the map position and data lists are set first, each Init builds views
    /// from those lists, and IsFinishInit must be true before OpenInvasion, which otherwise returns
    /// at once.
    /// </summary>
    void Start()
    {
        SetStartPosition();
        SetHomeMap();                           // 设置地图
        float sceneX = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
        float sceneY = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
        // Pins the countdown 64 units below the top edge; for example, a canvas height of 1920
        // gives y = 960 - 64 = 896.
        InvasionCountdownTrans.localPosition = new Vector3(0, sceneY / 2f - 64);

        OperationModel.gameObject.SetActive(false);
        PlayerHandPanel.Me.ShowIcon(false);
        GridTrans.gameObject.SetActive(false);

        DefendBuildList = PlayerData.Me.GetDefenseBuildList();
        SetObstaclesHint();
        InitBuildList();
        InitDefendBuildList();
        InitPetList();
        IsFinishInit = true;
        // An invasion already in progress opens straight into the invasion view; otherwise the
        // placement panel is added and the countdown is hidden.
        if (homeInvasionInfo.InvasionIsHappen)
        {
            OpenInvasion();
        }
        else
        {
            LoadPanel.AddPanel("HomeBuildPlacePanel");
            InvasionCountdownTrans.gameObject.SetActive(false);
        }

        Hero.InitLiftAttrrib();

        HomeMapTrans.GetComponent<Button>().onClick.AddListener(OnClickHomeMap);
        // The home obstacle cells are worked out on a thread-pool item, so the results from
        // MapLatticeData may not be ready on the first frames.
        SetHomeObstaclesThread();

        Guide_107.onClick.AddListener(OnClickGuideBox);
        // Places the guide button at grid column 30, row 9, which falls inside the 8x8 block that
        // GetMapObstacles reserves during the early guide.
        Guide_107.transform.localPosition = new Vector3(MapLatticeData.GetMapCheckX()[30], MapLatticeData.GetMapCheckY()[9]);
        float leftOffset = 0f;
        // These device models get a 50-unit extra margin from the right edge for the export
        // button.
        if (SystemInfo.deviceModel.Contains("iPhone10,3") || SystemInfo.deviceModel.Contains("iPhone10,6") ||
            SystemInfo.deviceModel.Contains("iPhone11") || SystemInfo.deviceModel.Contains("iPhone12"))
        {
            leftOffset = 50f;
        }
        // For example, with a 1080-wide and 1920-tall canvas and no offset, x = 540 - 40 = 500 and
        // y = -960 + 129 = -831.
        ExportBtn.transform.localPosition = new Vector3(sceneX / 2f - (80f * 0.5f + leftOffset), -sceneY / 2 + 80f + 49);
        ExportBtn.onClick.AddListener(OnClickExport);
        GuideScope.localPosition = new Vector3(250, -380);
        MonsterUpdateTime = CSV.game_para.Get(12).para;

        TimeSchedule.Me.UpdateFunction();

    }
    /// <summary>
    /// Chooses the starting scroll offset of the map; the entry coordinates are negated so that the
    /// chosen map point lands at the panel origin.
    /// </summary>
    void SetStartPosition()
    {
        if (LoadPanel.PanelIsActive("GuidePanel"))
        {
            if (PlayerData.Me.GetexplorationSchedule().GuideID > 105)
            {
                // (-250, 380) is the negation of the GuideScope position (250, -380) set in Start,
                // so during guide steps after 105 the guide scope starts centred.
                HomeMapTrans.localPosition = new Vector3(-250, 380);
            }
            else
            {
                CSV.instance_def game_insatnce = CSV.instance_def.Get(101);
                HomeMapTrans.localPosition = new Vector3(-game_insatnce.enter_coordinate_x, -game_insatnce.enter_coordinate_y);
            }
        }
        else
        {
            // Without the guide, the same entry point from instance row 101 is used as in the
            // early guide steps.
            CSV.instance_def game_insatnce = CSV.instance_def.Get(101);
            HomeMapTrans.localPosition = new Vector3(-game_insatnce.enter_coordinate_x, -game_insatnce.enter_coordinate_y);
        }
    }
    /// <summary>
    /// 设置盛放东西的地图背景
    /// </summary>
    public void SetHomeMap()
    {
    }

    /// <summary>
    /// Called from Update each frame; the guide button is shown only while the guide panel is open
    /// and the guide ID is between 107 and 110 inclusive.
    /// </summary>
    void ShowGuide()
    {
        if (LoadPanel.PanelIsActive("GuidePanel"))
        {
            int guideId = PlayerData.Me.GetexplorationSchedule().GuideID;
            if (guideId >= 107 && guideId <= 110)
            {
                Guide_107.gameObject.SetActive(true);
            }
            else
            {
                Guide_107.gameObject.SetActive(false);
            }
        }
        else
        {
            Guide_107.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Returns the world position of the widget the given guide step points at. Lookups rely on the
    /// names that CloneBuildItem gives ("index_ID", such as "0_1000") and on the first monster
    /// clone being named "0".
    /// </summary>
    public Vector3 GetGuidePosition(int GuideID)
    {
        Transform Tmp = null;
        if (GuideID == 5 || GuideID == 35)
        {
            if (ExportBtn != null)
            {
                Tmp = ExportBtn.transform;
            }
        }
        else if (GuideID == 26)
        {
            Tmp = transform.Find("Image/BuildList/0_1000/Image");
        }
        else if (GuideID == 29)
        {
            Tmp = transform.Find("Image/BuildList/2_1002/Image");
        }
        else if (GuideID == 109)
        {
            if (Guide_107 != null)
            {
                Tmp = Guide_107.transform;
            }
        }
        else if (GuideID == 111)
        {
            Tmp = InvasionListTrans.Find("0");
        }

        if (Tmp != null)
        {
            return Tmp.position;
        }
        else
        {
            // The fallback is a point far off-screen, so a step with no target points nowhere
            // visible.
            return new Vector3(-20000, -1000);
        }
    }
    /// <summary>
    /// Remaining seconds = start + ContinueTime hours - now. For example, HappenTime "1000",
    /// ContinueTime 1 and world time 2800 give 1000 + 3600 - 2800 = 1800 seconds.
    /// </summary>
    void SetInvasionCountdown()
    {
        if (InvasionCountdownTrans.gameObject.activeSelf)
        {
            long timeLong = long.Parse(homeInvasionInfo.HappenTime) + homeInvasionInfo.ContinueTime * 3600 - WorldInfo.TheWorldTimeLong;
            InvasionCountdownTrans.Find("Text").GetComponent<Text>().text = TimeFormat.GetTimeFormat_2(timeLong, "时分");
        }
    }
    /// <summary>
    /// 开始入侵模式
    /// </summary>
    public void OpenInvasion()
    {
        // Calls made before Start finishes are dropped, and once IsOpenInvasion is set, repeat
        // calls do nothing until CloseInvasion clears it.
        if (IsFinishInit == false)
        {
            return;
        }
        if (IsOpenInvasion == false)
        {
            InitInvasionList();
            IsOpenInvasion = true;
            AudioPanel.Me.SetEventBGAudio("Fight");
            if (IsOpenInvasion)
            {
                // Leaving placement first throws away any virtual placements and restores the real
                // defence list view before the fight display.
                CancelPlace();
            }
            if (IsRecoveryModel)
            {
                IsRecoveryModel = false;
                CloseRecoveryHint();
            }
            ExportTrans.gameObject.SetActive(false);
            LoadPanel.ClosePanel("HomeBuildPlacePanel");
        }
    }
    /// <summary>
    /// Builds the invasion view from clones of the current buildings and pets, starts spawning
    /// monsters, hides the originals, and reorders the clones for depth.
    /// </summary>
    void InitInvasionList()
    {
        DeleteNoUsePanel.DeleteChild(InvasionListTrans);
        for (int i = 0; i < FunctionBuildTrans.childCount; i++)
        {
            Transform clone = Instantiate(FunctionBuildTrans.GetChild(i));
            // For example, "0_1000" becomes "0_FunctionBuild"; defence and pet clones are renamed
            // by loop index with "_DefendBuild" and "_Pet".
            clone.name = FunctionBuildTrans.GetChild(i).name.Split('_')[0] + "_FunctionBuild";
            clone.SetParent(InvasionListTrans);
            clone.localPosition = FunctionBuildTrans.GetChild(i).localPosition;
            clone.localScale = Vector3.one;
        }
        for (int i = 0; i < DefendBuildListTrans.childCount; i++)
        {
            Transform clone = Instantiate(DefendBuildListTrans.GetChild(i));
            clone.name = i + "_DefendBuild";
            clone.SetParent(InvasionListTrans);
            clone.localPosition = DefendBuildListTrans.GetChild(i).localPosition;
            clone.localScale = Vector3.one;
        }
        for (int i = 0; i < PetListTrans.childCount; i++)
        {
            Transform clone = Instantiate(PetListTrans.GetChild(i));
            clone.name = i + "_Pet";
            clone.SetParent(InvasionListTrans);
            clone.localPosition = PetListTrans.GetChild(i).localPosition;
            clone.localScale = Vector3.one;
        }
        // StartCoroutine runs the coroutine up to its first yield at once, so monster 0 is already
        // a child when the sort below runs; later monsters are appended afterwards.
        StartCoroutine(InitMonsterList());
        FunctionBuildTrans.gameObject.SetActive(false);
        DefendBuildListTrans.gameObject.SetActive(false);
        PetListTrans.gameObject.SetActive(false);
        // Reorders the children by descending y, so items lower on the map come later and draw on
        // top. For example, y values 10, 50, 30 end up ordered 50, 30, 10.
        for (int i = 0; i < InvasionListTrans.childCount; i++)
        {
            for (int m = i; m < InvasionListTrans.childCount; m++)
            {
                if (InvasionListTrans.GetChild(i).localPosition.y < InvasionListTrans.GetChild(m).localPosition.y)
                {
                    InvasionListTrans.GetChild(m).SetSiblingIndex(InvasionListTrans.GetChild(i).GetSiblingIndex());
                }
            }
        }
    }

    /// <summary>
    /// Ends the invasion view. StopAllCoroutines stops any monster spawning still in progress
    /// before the clones are deleted, and then the normal views are rebuilt from the lists.
    /// </summary>
    public void CloseInvasion()
    {
        StopAllCoroutines();
        DeleteNoUsePanel.DeleteChild(InvasionListTrans);
        FunctionBuildTrans.gameObject.SetActive(true);
        DefendBuildListTrans.gameObject.SetActive(true);
        PetListTrans.gameObject.SetActive(true);
        InitBuildList();
        InitDefendBuildList();
        InitPetList();
        IsOpenInvasion = false;
        AudioPanel.Me.SetBGAudio("BG");
        AudioPanel.Me.SetWeatherAudio(PlayerData.Me.GetWorldInfo().WeatherID);
        FunctionBuild crystal = BuildGenerate.GetFunctionBuildByType(7);
        // The crystal, the function build of type 7, has its Durable reset to the value that
        // BuildGenerate.GetBuildAttrib returns for attribute 1.
        crystal.Durable = (int)BuildGenerate.GetBuildAttrib(crystal, 1);    // 回复怪物入侵前水晶的耐久度

        ExportTrans.gameObject.SetActive(true);
        MainPanel.Me.Show();
        InvasionCountdownTrans.gameObject.SetActive(false);
        LoadPanel.AddPanel("HomeBuildPlacePanel");
        DeleteNoUsePanel.DeleteChild(transform.Find("Image/BulletList"));
    }


    /// <summary>
    /// 初始化障碍物
    /// </summary>
    void SetObstaclesHint()
    {
        // Cleared first so that repeat calls do not pile up duplicate cells; the marker clones are
        // created under ObstaclesTrans alongside the list.
        ObstaclesList.Clear();
        CSV.instance_def InstanceCSV = CSV.instance_def.Get(101);
        if (InstanceCSV != null)
        {
            // home_barrier_y is indexed by the same i, so it needs at least as many entries as
            // home_barrier_x.
            for (int i = 0; i < InstanceCSV.home_barrier_x.Length; i++)
            {
                Vector2 obsPos = new Vector2(InstanceCSV.home_barrier_x[i], InstanceCSV.home_barrier_y[i]);
                CloneRangeHintItem(ObstaclesTrans, obsPos);
                ObstaclesList.Add(obsPos);
            }
        }

        // The function building IDs are checked here; each one that is still unbuilt reserves its
        // whole footprint as obstacle cells.
        List<int> UnbuiltBuildIDList = new List<int> { 1000, 1001, 1002, 1003, 1004, 1005, 1006 };
        // Starts at 1, so 1000, the first id, is never removed and always stays as an obstacle.
        // When an id is removed, the next id moves down into slot i, so i is stepped back and
        // the type checked is taken from the id itself.
        for (int i = 1; i < UnbuiltBuildIDList.Count; i++)
        {
            // The type checked is ID - 1000 + 1; for example, ID 1003 checks function build type
            // 4.
            if (BuildGenerate.GetFunctionBuildByType(UnbuiltBuildIDList[i] - 1000 + 1) != null)  // 如果已经建造则删除虚空建筑
            {
                UnbuiltBuildIDList.RemoveAt(i);
                i -= 1;
            }
        }
        // 枚举剩余未建造的建筑
        for (int i = 0; i < UnbuiltBuildIDList.Count; i++)
        {
            CSV.device_def deviceCSV = CSV.device_def.Get(UnbuiltBuildIDList[i]);
            // For example, a device at (5, 7) covering 2 by 3 cells adds (5,7) to (6,9), which is
            // six cells; cells already listed are skipped.
            for (int x = 0; x < deviceCSV.device_position_cover_x; x++)
            {
                for (int y = 0; y < deviceCSV.device_position_cover_y; y++)
                {
                    Vector2 buildPos = new Vector2(deviceCSV.device_position_x + x, deviceCSV.device_position_y + y);
                    if (!ObstaclesList.Contains(buildPos))
                    {
                        CloneRangeHintItem(ObstaclesTrans, buildPos);
                        ObstaclesList.Add(buildPos);
                    }
                }
            }
        }

        // The markers stay hidden until ShowRangeHint switches them on in operation mode.
        ObstaclesTrans.gameObject.SetActive(false);
    }
    /// <summary>
    /// 初始化功能建筑列表
    /// </summary>
    public void InitBuildList()
    {
        // Only entries whose device_type is 7 get a clone; CloneBuildItem reads the entry back
        // through the same list index.
        DeleteNoUsePanel.DeleteChild(FunctionBuildTrans);
        for (int i = 0; i < BuildList.Count; i++)
        {
            CSV.device_def buildType = CSV.device_def.Get(BuildList[i].ID);
            if (buildType.device_type == 7)
            {
                CloneBuildItem(i, BuildList[i].ID);
            }
        }
    }
    /// <summary>
    /// Creates one function building clone, picks its sprite from the build state, durability and
    /// skin, and places its Hp bar above the image.
    /// </summary>
    void CloneBuildItem(int listIndex, int BuildID)
    {
        Transform clone = Instantiate(BuildItem);
        clone.gameObject.SetActive(true);
        // The "index_ID" name is parsed by OnClickFunctionBuild and ShowRangeHint, and is used by
        // GetGuidePosition and InitInvasionList.
        clone.name = listIndex + "_" + BuildID;       // listIndex+"_"+BuildID
        clone.SetParent(FunctionBuildTrans);
        clone.localScale = Vector3.one;
        CSV.device_def BuildCSV = CSV.device_def.Get(BuildID);
        Transform BuildImageTrans = clone.transform.Find("Image");
        if (BuildList[listIndex].IsBuild == false)
        {
            BuildImageTrans.GetComponent<Image>().sprite = LoadSprite.GetDevice("Unbuilt");   // 没建造
            BuildImageTrans.Find("Build").gameObject.SetActive(true);
        }
        else
        {
            if (BuildList[listIndex].Durable > 0)
            {
                if (BuildCSV.device_type == 1 && ThisSkinInfo.BedSkin > 0)
                {
                    // The skin sprite key is res_id, an underscore, then the skin; for example,
                    // res_id 12 with BedSkin 3 loads "12_3".
                    BuildImageTrans.GetComponent<Image>().sprite = LoadSprite.GetDeviceSkin(string.Empty + BuildCSV.res_id + "_" + ThisSkinInfo.BedSkin);
                }
                else if (BuildCSV.device_type == 7 && ThisSkinInfo.CrystalSkin > 0)
                {
                    BuildImageTrans.GetComponent<Image>().sprite = LoadSprite.GetDeviceSkin(string.Empty + BuildCSV.res_id + "_" + ThisSkinInfo.CrystalSkin);
                }
                else
                {
                    BuildImageTrans.GetComponent<Image>().sprite = LoadSprite.GetDevice(BuildCSV.res_id + string.Empty);   //  建筑物
                }
            }
            else
            {
                // A built entry with Durable of 0 or less shows ruins.
                BuildImageTrans.GetComponent<Image>().sprite = LoadSprite.GetDevice("BuildRuins");   // 建筑物废墟
            }

            BuildImageTrans.Find("Build").gameObject.SetActive(false);
        }

        // The native size must be set before Align and before the Hp bar offset, which is taken
        // from the image position plus hp_bar_y.
        BuildImageTrans.GetComponent<Image>().SetNativeSize();
        BuildImageTrans.GetComponent<ImageAdjust>().Align();
        clone.Find("Hp").localPosition = new Vector3(BuildImageTrans.localPosition.x, BuildImageTrans.localPosition.y + BuildCSV.hp_bar_y);

        // Built items keep this fixed spot; only unbuilt ones are moved to their grid cell below.
        clone.localPosition = new Vector3(-646, 130);
        if (BuildList[listIndex].IsBuild == false)
        {
            Sprite spr = LoadSprite.GetDevice(BuildCSV.res_id + string.Empty);
            // The grid cell is offset by half the sprite size minus 40; for example, a 160x120
            // sprite sits 40 right of and 20 above the cell.
            clone.localPosition = new Vector3(MapLatticeData.GetMapCheckX()[BuildCSV.device_position_x] + spr.textureRect.width / 2f - 40, MapLatticeData.GetMapCheckY()[BuildCSV.device_position_y] + spr.textureRect.height / 2f - 40);  //  建筑物位置
        }
    }
    /// <summary>
    /// Rebuilds the pet clones from HomePetList. Entries with ID 0 are removed from the list itself
    /// so that clone names stay equal to list indices.
    /// </summary>
    public void InitPetList()
    {
        DeleteNoUsePanel.DeleteChild(PetListTrans);
        for (int i = 0; i < HomePetList.Count; i++)
        {
            if (HomePetList[i].ID > 0)
            {
                CSV.pet_def pet = CSV.pet_def.Get(HomePetList[i].ID);

                Transform clone = Instantiate(PetItemTrans);
                clone.gameObject.SetActive(true);
                clone.name = string.Empty + i;
                clone.SetParent(PetListTrans);
                clone.localScale = Vector3.one;
                Transform ImageTrans = clone.transform.Find("Image");
                Sprite spr = LoadSprite.GetUnitPicture(pet.res_id + string.Empty);
                // Range hint cells are built with type 5, so the footprint comes from pet_def;
                // they stay hidden until shown elsewhere.
                SetDefendRangeHintItem(clone.Find("RangeHintList"), 5, HomePetList[i].ID, new Vector2(HomePetList[i].x, HomePetList[i].y));
                clone.Find("RangeHintList").gameObject.SetActive(false);
                ImageTrans.GetComponent<Image>().sprite = spr;
                ImageTrans.GetComponent<Image>().SetNativeSize();
                ImageTrans.GetComponent<ImageAdjust>().Align();
                // The Hp bar sits half the sprite height above the image.
                clone.Find("Hp").localPosition = new Vector3(ImageTrans.localPosition.x, ImageTrans.localPosition.y + spr.textureRect.height / 2f);
                clone.localPosition = new Vector3(MapLatticeData.GetMapCheckX()[HomePetList[i].x], MapLatticeData.GetMapCheckY()[HomePetList[i].y]);
            }
            else
            {
                Debug.Log("PetID=0");
                HomePetList.RemoveAt(i);
                i--;
            }
        }
    }
    /// <summary>
    /// Draws a hint cell for each cell of the device's cover area that is not in ObstaclesList.
    /// </summary>
    void SetDeviceRangeHintItem(Transform cloneparentTrans, int BuildID, Vector2 Box)
    {
        CSV.device_def Building = CSV.device_def.Get(BuildID);
        DeleteNoUsePanel.DeleteChild(cloneparentTrans);
        for (int x = 0; x < Building.device_position_cover_x; x++)
        {
            for (int y = 0; y < Building.device_position_cover_y; y++)
            {
                Vector2 TmpBox = new Vector2(Box.x + x, Box.y + y);
                // 如果该位置有障碍物则不出现移动格子
                if (ObstaclesList.Contains(TmpBox) == false)
                {
                    CloneRangeHintItem(cloneparentTrans, TmpBox);
                }
            }
        }
    }
    /// <summary>
    /// 初始化防卫建筑列表
    /// </summary>
    public void InitDefendBuildList()
    {
        // Rebuilds the defence building clones; each name is the index in DefendBuildList, which
        // OnClickDefendBuild parses back.
        DeleteNoUsePanel.DeleteChild(DefendBuildListTrans);
        for (int i = 0; i < DefendBuildList.Count; i++)
        {
            if (DefendBuildList[i].Hp > 0)
            {
                Transform clone = Instantiate(DefendBuildItem);
                clone.gameObject.SetActive(true);
                clone.name = string.Empty + i;
                clone.SetParent(DefendBuildListTrans);
                clone.localScale = Vector3.one;
                CSV.building_def BuildCSV = CSV.building_def.Get(DefendBuildList[i].ID);
                Transform BuildImageTrans = clone.transform.Find("Image");
                Sprite BuildSprite = LoadSprite.GetBuildElement(BuildCSV.res_id + string.Empty);
                clone.Find("Image").GetComponent<Image>().sprite = BuildSprite;
                clone.Find("Image").GetComponent<Image>().SetNativeSize();

                // The entry's Type goes through, so a Type of 5 would read pet_def rather than
                // building_def.
                SetDefendRangeHintItem(clone.Find("RangeHintList"), DefendBuildList[i].Type, DefendBuildList[i].ID, new Vector2(DefendBuildList[i].x, DefendBuildList[i].y));
                clone.Find("RangeHintList").gameObject.SetActive(false);
                clone.Find("Hp").gameObject.SetActive(false);

                // Rebuilding during recovery mode keeps the green tint that ShowRecoveryHint
                // applied to the old clones.
                if (IsRecoveryModel)
                {
                    clone.Find("Image").GetComponent<Image>().color = new Color(175f / 255f, 1f, 144f / 255f, 1f); // 可回收物增加绿色显示
                }
                BuildImageTrans.GetComponent<ImageAdjust>().Align();
                clone.Find("Hp").localPosition = new Vector3(BuildImageTrans.localPosition.x, BuildImageTrans.localPosition.y + BuildSprite.textureRect.height / 2f);
                // 注意寻找遮挡关系！！
                clone.localPosition = new Vector3(MapLatticeData.GetMapCheckX()[DefendBuildList[i].x], MapLatticeData.GetMapCheckY()[DefendBuildList[i].y]);
                // Offsetting the hint list by minus the clone's position puts its origin back at
                // the map origin, so hint cells placed with BoxToPosition land on their true map
                // cells.
                clone.Find("RangeHintList").localPosition = clone.localPosition * -1;

            }
        }
    }
    /// <summary>
    /// Obstacle markers use the second template and all other hints use the first; every clone is
    /// placed through MapLatticeData.BoxToPosition.
    /// </summary>
    void CloneRangeHintItem(Transform cloneparentTrans, Vector2 Box)
    {
        Transform clone;
        if (cloneparentTrans == ObstaclesTrans)
        {
            clone = Instantiate(RangeHintItem2Trans);
        }
        else
        {
            clone = Instantiate(RangeHintItemTrans);
        }
        clone.gameObject.SetActive(true);
        // The name is "x_y" built from the float coordinates, such as "3_4"; ShowRangeHint finds
        // obstacle markers by building the same string.
        clone.name = string.Empty + Box.x + "_" + Box.y;
        clone.SetParent(cloneparentTrans);
        clone.localScale = Vector3.one;
        clone.localPosition = MapLatticeData.BoxToPosition(Box);
    }
    /// <summary>
    /// Spawns one monster every MonsterUpdateTime seconds. Monsters not marked incarnate start at
    /// full Hp, so for those the stored Hp is not carried over.
    /// </summary>
    IEnumerator InitMonsterList()
    {
        DeleteNoUsePanel.DeleteChild(MonsterListTrans);
        for (int i = 0; i < MonsterList.Count; i++)
        {
            if (MonsterList[i].IsIncarnate == false)
            {
                MonsterList[i].Hp = MonsterList[i].MaxHp;
            }
            Transform clone = Instantiate(MonsterItemTrans);
            clone.gameObject.SetActive(true);
            clone.name = i + string.Empty;
            // Parented to InvasionListTrans, so the DeleteChild calls in CloseInvasion and
            // InitInvasionList remove monsters along with the other invasion clones.
            clone.SetParent(InvasionListTrans);
            clone.localScale = Vector3.one;
            Transform BuildImageTrans = clone.transform.Find("Image");
            Sprite monseterSpr = LoadSprite.GetUnitPicture(string.Empty + CSV.monster_def.Get(MonsterList[i].ID).res_id);
            BuildImageTrans.GetComponent<Image>().sprite = monseterSpr;
            BuildImageTrans.GetComponent<Image>().SetNativeSize();
            // The click collider is half the sprite's width and height; for example, a 200x160
            // sprite gives a 100x80 box.
            BuildImageTrans.transform.GetComponent<BoxCollider2D>().size = new Vector2(monseterSpr.rect.width / 2, monseterSpr.rect.height / 2);
            clone.localPosition = new Vector3(MapLatticeData.GetMapCheckX()[MonsterList[i].x], MapLatticeData.GetMapCheckY()[MonsterList[i].y]);
            // Monsters with res_id 11000 or above are mirrored horizontally.
            if (CSV.monster_def.Get(MonsterList[i].ID).res_id >= 11000)
            {
                BuildImageTrans.localScale = new Vector3(-1, 1, 1);
            }

            yield return new WaitForSeconds(MonsterUpdateTime);
        }
    }

    /// <summary>
    /// Opens the exit panel only when the time-out flag is not set and ListenMouseClick allows a
    /// button click.
    /// </summary>
    public void OnClickExport()
    {
        if (TimeSchedule.Me.GetIsTimeOut())
        {
            return;
        }
        if (ListenMouseClick.Me.GetButtonIsCanClick() == false)
        {
            return;
        }
        LoadPanel.AddPanel("ExitPanel");
    }
    /// <summary>
    /// Acts only on a change, and calls MoveStart only on the switch to dragging, so repeated true
    /// values do not restart the map move.
    /// </summary>
    public void SetIsMoveMap(bool info)
    {
        if (IsMoveMap != info)
        {
            IsMoveMap = info;
            if (IsMoveMap)
            {
                transform.Find("Image").GetComponent<MapMove>().MoveStart();
            }
        }
    }
    /// <summary>
    /// Opens the panel that matches the clicked building's device_type, but only outside operation
    /// mode, recovery mode and invasion, and not while the map is being dragged.
    /// </summary>
    public void OnClickFunctionBuild(GameObject btn)
    {
        if (TimeSchedule.Me.GetIsTimeOut())
        {
            return;
        }
        if (IsMoveMap == true)
        {
            return;
        }
        if (ListenMouseClick.Me.GetButtonIsCanClick() == false)
        {
            return;
        }
        if (IsOperationModel == false && IsRecoveryModel == false && homeInvasionInfo.InvasionIsHappen == false)
        {
            // The parent name is "index_ID" from CloneBuildItem; the index picks the BuildList
            // entry and the ID picks the device row.
            int index = int.Parse(btn.transform.parent.name.Split('_')[0]);
            int id = int.Parse(btn.transform.parent.name.Split('_')[1]);

            CSV.device_def DeviceCSV = CSV.device_def.Get(id);

            if (DeviceCSV.device_type == 1)
            {
                // For a bed, type 1, its ID is stored on the hero state before the sleep panel is
                // opened.
                PlayerData.Me.GetHero().heroState.bedID = id;
                LoadPanel.AddPanel("SleepPanel");
                SleepPanel.Me.Init(BuildList[index]);
            }
            else if (DeviceCSV.device_type == 2 || DeviceCSV.device_type == 3 ||
                DeviceCSV.device_type == 4 || DeviceCSV.device_type == 6)
            {
                LoadPanel.AddPanel("DrugHousePanel");
                DrugHousePanel.Me.Init(BuildList[index]);
            }
            else if (DeviceCSV.device_type == 5)
            {
                LoadPanel.AddPanel("SmithyPanel");
                SmithyPanel.Me.Init(BuildList[index]);
            }
            else if (DeviceCSV.device_type == 7)
            {
                LoadPanel.AddPanel("CrystalPanel");
                CrystalPanel.Me.Init(BuildList[index]);
            }
            // Calls MoveSleep after opening a panel, on the map's MapMove component.
            transform.Find("Image").GetComponent<MapMove>().MoveSleep();
        }
        else if (IsOperationModel == true)
        {
            // In operation mode only a hint is shown; in recovery mode or during an invasion the
            // click does nothing.
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(344));
        }
    }
    /// <summary>
    /// This handler does not check the time-out flag or the invasion state, unlike the function
    /// building click.
    /// </summary>
    public void OnClickDefendBuild(GameObject btn)
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick() == false)
        {
            return;
        }
        if (IsMoveMap == true)
        {
            return;
        }
        // The parent's name is a DefendBuildList index; it has no underscore, so Split gives back
        // the whole name.
        int index = int.Parse(btn.transform.parent.name.Split('_')[0]);
        if (IsRecoveryModel == true)
        {
            // In recovery mode, only a building at full Hp is recovered; a damaged one opens the
            // info panel instead.
            if (DefendBuildList[index].Hp == DefendBuildList[index].MaxHp)
            {
                RecoveryBuild(DefendBuildList[index].Type, index);
            }
            else
            {
                LoadPanel.AddPanel("DefendBuildPanel");
                DefendBuildPanel.Me.Init(DefendBuildList[index]);
            }
        }
        else
        {
            LoadPanel.AddPanel("DefendBuildPanel");
            DefendBuildPanel.Me.Init(DefendBuildList[index]);
        }

        transform.Find("Image").GetComponent<MapMove>().MoveSleep();
    }

    public void SetIsClick(bool info) { IsClick = info; }

    /// <summary>
    /// 回收防御物
    /// </summary>
    public void OpenRecoveryModel()
    {
        // Entering recovery mode drops any virtual placement state and shows the real defence
        // list; being the last call, SetIsTimeOut(true) stays in force because CloseRangeHint
        // clears that flag.
        IsRecoveryModel = true;
        IsOperationModel = false;
        GridTrans.gameObject.SetActive(true);
        VirDefendBuildList.Clear();

        // 回收的不恢复宠物
        PetIndexList.Clear();

        // Model and ModelTrue are named here as the children of VirtualListTrans that this call is
        // not to remove, since ModelTrans and ModelTrueTrans still point at them.
        DeleteNoUsePanel.DeleteChild(VirtualListTrans, new List<string>() { "Model", "ModelTrue" });
        DefendBuildListTrans.gameObject.SetActive(true);
        ModelTrans.gameObject.SetActive(false);
        CloseRangeHint();
        ShowRecoveryHint();

        TimeSchedule.Me.SetIsTimeOut(true);
    }
    /// <summary>
    /// 回收防卫建筑
    /// </summary>
    /// <param name="BuildType">建筑类型</param>
    void RecoveryBuild(int BuildType, int BuildIndex)
    {
        // Anything other than type 5 goes back to the backpack as a prop, and its cells are
        // cleared from MapLatticeData's home obstacles.
        if (BuildType != 5)// 防卫建筑
        {
            PropInfo prop = PropModule.CreatProp(DefendBuildList[BuildIndex].Type, DefendBuildList[BuildIndex].ID, 1);      // 转化为防卫建筑进行回收
            MapLatticeData.DeleteHomeObstacles(DefendBuildList[BuildIndex].ID, new Point(DefendBuildList[BuildIndex].x, DefendBuildList[BuildIndex].y));
            BackpackModule.PutInBackpack(prop);
            // Removing the entry shifts later indices, so InitDefendBuildList must rebuild the
            // clones to rename them before the next click.
            DefendBuildList.RemoveAt(BuildIndex);
        }
        else // 宠物
        {
            // The index here comes from a pet clone name and so refers to PlayerData's home pet
            // list; the pet moves to the pet house and the pet clones are rebuilt.
            PlayerData.Me.GetPetHouse().Add(PlayerData.Me.GetHomePet()[BuildIndex]);
            PlayerData.Me.GetHomePet().RemoveAt(BuildIndex);
            InitPetList();
        }

        InitDefendBuildList();
        // The placement panel's list is refreshed, as recovered items add to what can be placed.
        HomeBuildPlacePanel.Me.InitBuildList();
    }
    /// <summary>
    /// 打开操作模式（放置道具）
    /// </summary>
    /// <param name="buildType">放置建筑类型</param>
    /// <param name="buildID">放置建筑ID</param>
    public void OpenOperationModel(int buildType, int buildID)
    {
        // Can be called again while already in operation mode to switch the item being placed; the
        // snapshot below is taken only on the first entry.
        OperationModel.gameObject.SetActive(true);
        PlaceBuildType = buildType;
        PlaceBuildID = buildID;
        if (IsOperationModel == false)
        {
            IsOperationModel = true;
            IsRecoveryModel = false;
            GridTrans.gameObject.SetActive(true);

            DeleteNoUsePanel.DeleteChild(VirtualListTrans, new List<string>() { "Model", "ModelTrue" });

            DefendBuildListTrans.gameObject.SetActive(false);
            // Only living defence buildings are copied into the virtual list, each drawn as a
            // pink-tinted clone under VirtualListTrans, while the real list view is hidden.
            if (VirDefendBuildList.Count == 0)
            {
                for (int i = 0; i < DefendBuildList.Count; i++)
                {
                    if (DefendBuildList[i].Hp > 0)
                    {
                        VirDefendBuildList.Add(DefendBuildList[i]);
                        CSV.building_def BuildCSV = CSV.building_def.Get(DefendBuildList[i].ID);
                        Transform clone = Instantiate(VirtualItemTrans);
                        clone.gameObject.SetActive(true);
                        // Virtual clones are named by building ID, not by index, so several clones
                        // can share a name.
                        clone.name = string.Empty + DefendBuildList[i].ID;
                        clone.SetParent(VirtualListTrans);
                        clone.localScale = Vector3.one;
                        clone.localPosition = MapLatticeData.BoxToPosition(new Vector2(DefendBuildList[i].x, DefendBuildList[i].y));
                        clone.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetBuildElement(BuildCSV.res_id + string.Empty);
                        clone.Find("Image").GetComponent<Image>().SetNativeSize();
                        clone.Find("Image").GetComponent<ImageAdjust>().Align();
                        clone.Find("Image").GetComponent<Image>().color = new Color(255f / 255f, 182f / 255f, 182f / 255f, 1f);
                        clone.Find("RangeHintList").localPosition = clone.localPosition * -1;
                    }
                }
            }
        }

        // Types 1 and 5 use the draggable model with its confirm and cancel buttons; other types
        // are placed by tapping the map through ToPlace.
        if (buildType == 1 || buildType == 5)   //宠物和防卫建筑
        {
            ModelTrans.gameObject.SetActive(true);
            ModelTrueTrans.gameObject.SetActive(true);
            if (buildType == 1)
            {
                ModelTrans.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetBuildElement(CSV.building_def.Get(buildID).res_id + string.Empty);
            }
            else if (buildType == 5)
            {
                // For pets buildID is a PetHouseList index, so the pet's own ID is read from that
                // entry.
                ModelTrans.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetUnitPicture(CSV.pet_def.Get(PetHouseList[buildID].ID).res_id + string.Empty);
            }
            ModelTrans.Find("Image").GetComponent<Image>().SetNativeSize();
            ModelTrans.Find("Image").GetComponent<ImageAdjust>().Align();
            // 获取显示区域的宽度和高度用于小选择框的定位

            float width = ModelTrans.Find("Image").GetComponent<Image>().sprite.textureRect.width;
            float height = ModelTrans.Find("Image").GetComponent<Image>().sprite.textureRect.height;
            // The buttons sit 20 units right of the sprite; for a 100x80 sprite, True goes to
            // (120, 45) and Cancel to (120, -5).
            ModelTrueTrans.Find("True").localPosition = new Vector3(width + 20, height / 2 - 20 + 25);
            ModelTrueTrans.Find("Cancel").localPosition = new Vector3(width + 20, height / 2 - 20 - 25);

            // Starts the model on the grid cell shown at the panel origin, since the negated map
            // offset is the map point at that origin.
            ModelTrans.transform.localPosition = MapLatticeData.BoxToPosition(MapLatticeData.PostionToBox(HomeMapTrans.localPosition * -1));
            // HomeBuildModeMove is handed SetModelRangeHint, so dragging re-checks and re-layers
            // the model for each new cell.
            ModelTrans.GetComponent<HomeBuildModeMove>().Init(SetModelRangeHint);
            // Called here for its effect on the model: the red or white tint and the move of
            // ModelTrueTrans onto the model.
            bool tmp = IsCanplace(MapLatticeData.PostionToBox(ModelTrans.transform.localPosition));
            ModelTrueTrans.localPosition = ModelTrans.localPosition;
        }
        // The model and its buttons go to the end so they draw above the virtual clones.
        ModelTrans.SetAsLastSibling();
        ModelTrueTrans.SetAsLastSibling();

        CloseRecoveryHint();
        ShowRangeHint();

        TimeSchedule.Me.SetIsTimeOut(true);
    }
    /// <summary>
    /// Shows the obstacle markers, except the ones under the function buildings' footprints, and
    /// tints every placed item pink; it also hides the export button and main panel.
    /// </summary>
    private void ShowRangeHint()
    {
        ObstaclesTrans.gameObject.SetActive(true);
        for (int i = 0; i < FunctionBuildTrans.childCount; i++)
        {
            FunctionBuildTrans.GetChild(i).Find("Image").GetComponent<Image>().color = new Color(255f / 255f, 182f / 255f, 182f / 255f, 1f); // 设置模式下显示颜色需要去除红色显示功能建筑物
            int ID = int.Parse(FunctionBuildTrans.GetChild(i).name.Split('_')[1]);
            CSV.device_def FunBuilding = CSV.device_def.Get(ID);
            // Only buildings with device_type above 1 clear the markers under their footprint;
            // Destroy takes effect at the end of the frame.
            if (FunBuilding.device_type > 1)
            {
                for (int x = 0; x < FunBuilding.device_position_cover_x; x++)
                {
                    for (int y = 0; y < FunBuilding.device_position_cover_y; y++)
                    {
                        Vector2 TmpBox = new Vector2(FunBuilding.device_position_x + x, FunBuilding.device_position_y + y);
                        if (ObstaclesTrans.Find(TmpBox.x + "_" + TmpBox.y) != null)
                        {
                            Destroy(ObstaclesTrans.Find(TmpBox.x + "_" + TmpBox.y).gameObject);
                        }
                    }
                }
            }
        }
        for (int i = 0; i < DefendBuildListTrans.childCount; i++)
        {
            DefendBuildListTrans.GetChild(i).Find("Image").GetComponent<Image>().color = new Color(255f / 255f, 182f / 255f, 182f / 255f, 1f); // 设置模式下显示颜色需要去除红色显示功能建筑物
        }
        for (int i = 0; i < PetListTrans.childCount; i++)
        {
            PetListTrans.GetChild(i).Find("Image").GetComponent<Image>().color = new Color(255f / 255f, 182f / 255f, 182f / 255f, 1f); // 设置模式下显示颜色需要去除红色显示功能建筑物
        }
        ExportTrans.gameObject.SetActive(false);
        MainPanel.Me.Hide();
    }
    /// <summary>
    /// Undoes ShowRangeHint and clears the time-out flag, so callers that must keep the flag set
    /// need to set it again afterwards.
    /// </summary>
    private void CloseRangeHint()
    {
        TimeSchedule.Me.SetIsTimeOut(false);
        ObstaclesTrans.gameObject.SetActive(false);
        for (int i = 0; i < FunctionBuildTrans.childCount; i++)
        {
            FunctionBuildTrans.GetChild(i).Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        for (int i = 0; i < DefendBuildListTrans.childCount; i++)
        {
            DefendBuildListTrans.GetChild(i).Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        for (int i = 0; i < PetListTrans.childCount; i++)
        {
            PetListTrans.GetChild(i).Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        ExportTrans.gameObject.SetActive(true);
        MainPanel.Me.Show();
    }
    /// <summary>
    /// Function buildings are tinted pink, while defence buildings and pets, the things that can be
    /// recovered, are tinted green.
    /// </summary>
    private void ShowRecoveryHint()
    {
        for (int i = 0; i < FunctionBuildTrans.childCount; i++)
        {
            FunctionBuildTrans.GetChild(i).Find("Image").GetComponent<Image>().color = new Color(255f / 255f, 182f / 255f, 182f / 255f, 1f); // 恢复模式下显示颜色需要去除红色显示功能建筑物
        }
        for (int i = 0; i < DefendBuildListTrans.childCount; i++)
        {
            DefendBuildListTrans.GetChild(i).Find("Image").GetComponent<Image>().color = new Color(175f / 255f, 1f, 144f / 255f, 1f);   // 可回收物增加绿色显示
        }
        for (int i = 0; i < PetListTrans.childCount; i++)
        {
            PetListTrans.GetChild(i).Find("Image").GetComponent<Image>().color = new Color(175f / 255f, 1f, 144f / 255f, 1f);   // 可回收物增加绿色显示
        }
        ExportTrans.gameObject.SetActive(false);
        MainPanel.Me.Hide();
    }
    /// <summary>
    /// Restores the normal colours and clears the time-out flag, like CloseRangeHint, but leaves
    /// the obstacle markers alone.
    /// </summary>
    private void CloseRecoveryHint()
    {
        TimeSchedule.Me.SetIsTimeOut(false);
        for (int i = 0; i < FunctionBuildTrans.childCount; i++)
        {
            FunctionBuildTrans.GetChild(i).Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        for (int i = 0; i < DefendBuildListTrans.childCount; i++)
        {
            DefendBuildListTrans.GetChild(i).Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        for (int i = 0; i < PetListTrans.childCount; i++)
        {
            PetListTrans.GetChild(i).Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        ExportTrans.gameObject.SetActive(true);
        MainPanel.Me.Show();
    }

    /// <summary>
    /// Thread-pool callback; the state argument is ignored and MapLatticeData.GetHomeObstacles is
    /// called only for its effect.
    /// </summary>
    void SetHomeObstacles(object state)
    {
        MapLatticeData.GetHomeObstacles();
    }
    void SetHomeObstaclesThread()
    {
        ThreadPool.QueueUserWorkItem(new WaitCallback(SetHomeObstacles));
    }
    /// <summary>
    /// Clears the cached home obstacles before queueing the work again, so after TruePlace the
    /// cells reflect the committed layout.
    /// </summary>
    void ReSetHomeObstacles()
    {
        MapLatticeData.ClearHomeObstacles();
        SetHomeObstaclesThread();
    }

    /// <summary>
    /// 使用临时添加的障碍物【此函数包含了一定的业务逻辑，主要用作判断障碍物，请勿修改。】
    /// </summary>
    /// <returns>临时添加的障碍物</returns>
    public List<System.Drawing.Point> GetMapObstacles()
    {
        // Gathers the cells taken by this session's layout: the virtual defence footprints, the
        // home pets, and the pets placed from the pet house. Contains skips duplicates, and Point
        // compares by value.
        List<System.Drawing.Point> homeObstacles = new List<System.Drawing.Point>();
        // 获取防卫建筑物告诉列表中已有的障碍物
        for (int i = 0; i < VirDefendBuildList.Count; i++)
        {
            CSV.building_def BuildingCSV = CSV.building_def.Get(VirDefendBuildList[i].ID);
            for (int x = 0; x < BuildingCSV.operation_scope_x; x++)
            {
                for (int y = 0; y < BuildingCSV.operation_scope_y; y++)
                {
                    Point TmpBox = new Point(VirDefendBuildList[i].x + x, VirDefendBuildList[i].y + y);
                    if (homeObstacles.Contains(TmpBox) == false)
                    {
                        homeObstacles.Add(TmpBox);
                    }
                }
            }
        }
        // 获取宠物列表中已有的障碍物
        for (int i = 0; i < HomePetList.Count; i++)
        {
            // Home pets count even when they have no clone, as every entry left in HomePetList is
            // counted here.
            CSV.pet_def PetCSV = CSV.pet_def.Get(HomePetList[i].ID);
            for (int x = 0; x < PetCSV.operation_scope_x; x++)
            {
                for (int y = 0; y < PetCSV.operation_scope_y; y++)
                {
                    Point TmpBox = new Point(HomePetList[i].x + x, HomePetList[i].y + y);
                    if (homeObstacles.Contains(TmpBox) == false)
                    {
                        homeObstacles.Add(TmpBox);
                    }
                }
            }
        }
        // 获取宠物栏移动的宠物列表中已有的障碍物
        for (int i = 0; i < PetIndexList.Count; i++)
        {
            // Pets placed this session use the x and y that PlacePet wrote onto their PetHouseList
            // entry.
            CSV.pet_def PetCSV = CSV.pet_def.Get(PetHouseList[PetIndexList[i]].ID);
            for (int x = 0; x < PetCSV.operation_scope_x; x++)
            {
                for (int y = 0; y < PetCSV.operation_scope_y; y++)
                {
                    Point TmpBox = new Point(PetHouseList[PetIndexList[i]].x + x, PetHouseList[PetIndexList[i]].y + y);
                    if (homeObstacles.Contains(TmpBox) == false)
                    {
                        homeObstacles.Add(TmpBox);
                    }
                }
            }
        }
        // 如果是引导关，引导还未结束不能放防御塔
        if (PlayerData.Me.GetexplorationSchedule().GuideID < 105)
        {
            // Before guide step 105, columns 28 to 35 and rows 5 to 12, 64 cells in all, are
            // blocked; the guide button at column 30, row 9 falls inside this block.
            for (int x = 0; x < 8; x++)
            {
                for (int y = 0; y < 8; y++)
                {
                    Point TmpBox = new Point(28 + x, 5 + y);
                    if (homeObstacles.Contains(TmpBox) == false)
                    {
                        homeObstacles.Add(TmpBox);
                    }
                }
            }
        }
        return homeObstacles;
    }
    /// <summary>
    /// Checks every footprint cell of the current item against this session's cells and
    /// MapLatticeData's home and defence obstacles, then moves ModelTrueTrans onto the model and
    /// tints the model white or red.
    /// </summary>
    bool IsCanplace(Vector2 Box)
    {
        bool isCanplace = true;
        List<Point> homeObstacles = GetMapObstacles();
        List<Point> tmpHomeObstacles = MapLatticeData.GetHomeObstacles();
        List<Point> tmpDefendObstacles = MapLatticeData.GetDefendObstacles();

        int width = 1, height = 1;

        // Pets take their footprint from pet_def through the PetHouseList index; everything else
        // takes it from building_def.
        if (PlaceBuildType != 5)
        {
            CSV.building_def buildingCSV = CSV.building_def.Get(PlaceBuildID);
            width = buildingCSV.operation_scope_x;
            height = buildingCSV.operation_scope_y;
        }
        else
        {
            CSV.pet_def petCSV = CSV.pet_def.Get(PetHouseList[PlaceBuildID].ID);
            width = petCSV.operation_scope_x;
            height = petCSV.operation_scope_y;
        }

        // For example, a 2x2 item at cell (10, 4) checks (10,4), (10,5), (11,4) and (11,5); a
        // single hit makes placing fail.
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                Point TmpBox = new Point((int)(Box.x + x), (int)(Box.y + y));
                if (homeObstacles.Contains(TmpBox) || tmpHomeObstacles.Contains(TmpBox) || tmpDefendObstacles.Contains(TmpBox))
                {
                    isCanplace = false;
                }
            }
        }
        ModelTrueTrans.localPosition = ModelTrans.localPosition;
        if (isCanplace)
        {
            ModelTrans.Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        else
        {
            ModelTrans.Find("Image").GetComponent<Image>().color = new Color(255f / 255f, 0, 0, 1);
        }
        return isCanplace;
    }
    //确认放置道具
    public void PlaceProp()
    {
        // An item can be placed if the placement panel still has a count for it, or if it is a
        // pet, which needs no count.
        bool isHavePropBuild = false;
        if (HomeBuildPlacePanel.Me.GetBuilNum(PlaceBuildID) > 0 || PlaceBuildType == 5)
        {
            isHavePropBuild = true;
        }
        if (isHavePropBuild)
        {
            // 放置道具
            Vector2 Box;
            if (PlaceBuildType != 1 && PlaceBuildType != 5)
            {
                // Mouse pixels are scaled to canvas units, centred, and shifted by the map offset.
                // For example, mouse x 960 on a 1920-pixel screen with a 1080 canvas gives
                // 960*1080/1920 - 540 = 0, minus the map offset x.
                VirtualItemTrans.localPosition = new Vector2(Input.mousePosition.x * SceneWight / Screen.width - SceneWight / 2f - HomeMapTrans.localPosition.x, Input.mousePosition.y * SceneHight / Screen.height - SceneHight / 2f - HomeMapTrans.localPosition.y);
                Box = MapLatticeData.PostionToBox(VirtualItemTrans.localPosition);
            }
            else
            {
                // Model-based types use the cell under the dragged model rather than under the
                // pointer.
                Box = MapLatticeData.PostionToBox(ModelTrans.localPosition);
            }
            if (IsCanplace(Box))
            {
                if (PlaceBuildType == 5) // 宠物
                {
                    PlacePet(Box);
                }
                else
                {
                    PlaceBuild(Box);
                }
                // The placement panel is told of the placement, and the model is hidden until the
                // next OpenOperationModel call.
                HomeBuildPlacePanel.Me.AddPlaceBuild();
                ModelTrans.gameObject.SetActive(false);
                ModelTrueTrans.gameObject.SetActive(false);
            }
            else
            {
                // Message 344 marks a blocked cell, the same text shown for clicks in operation
                // mode; message 355 marks an item with none left.
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(344));
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(355));
        }

    }
    /// <summary>
    /// 放置建筑物
    /// </summary>
    void PlaceBuild(Vector2 Box)
    {
        // Adds a virtual clone and a new DefenseBuild at full Hp to VirDefendBuildList; nothing is
        // committed until TruePlace.
        CSV.building_def BuildingCSV = CSV.building_def.Get(PlaceBuildID);
        Transform clone = Instantiate(VirtualItemTrans);
        clone.gameObject.SetActive(true);
        clone.name = string.Empty + PlaceBuildID;
        clone.SetParent(VirtualListTrans);
        clone.localScale = Vector3.one;
        clone.localPosition = MapLatticeData.BoxToPosition(Box);
        clone.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetBuildElement(BuildingCSV.res_id + string.Empty);
        clone.Find("Image").GetComponent<Image>().SetNativeSize();
        clone.Find("Image").GetComponent<ImageAdjust>().Align();
        clone.Find("RangeHintList").localPosition = clone.localPosition * -1;
        SetDefendRangeHintItem(clone.Find("RangeHintList"), PlaceBuildType, PlaceBuildID, Box);
        DefenseBuild defendBuild = new DefenseBuild();
        defendBuild.ID = PlaceBuildID;
        // The prop type comes from the building type; for example, building_type 2 gives Type 301.
        defendBuild.Type = 300 + BuildingCSV.building_type - 1;
        defendBuild.Hp = defendBuild.MaxHp = BuildingCSV.hp;
        defendBuild.x = (int)Box.x;
        defendBuild.y = (int)Box.y;
        // The list is kept in descending y. A new item at or below the last y is appended;
        // otherwise it is inserted before the first item whose y is not above it, and its clone's
        // sibling index is moved to match.
        if (VirDefendBuildList.Count == 0)
        {
            VirDefendBuildList.Add(defendBuild);
        }
        else
        {
            // 根据Y值大小改变防卫建筑层级
            if (defendBuild.y <= VirDefendBuildList[VirDefendBuildList.Count - 1].y)
            {
                VirDefendBuildList.Add(defendBuild);
            }
            else
            {
                for (int i = 0; i < VirDefendBuildList.Count; i++)
                {
                    if (defendBuild.y >= VirDefendBuildList[i].y)
                    {
                        VirDefendBuildList.Insert(i, defendBuild);
                        int modelIndex = ModelTrans.GetSiblingIndex();
                        int buildIndex = i;
                        // If the model sits at or before that sibling slot it takes up one index,
                        // so the clone goes one further to stay in line with the list.
                        if (modelIndex <= i) buildIndex += 1;    // 防止层级相同时占用位置
                        clone.transform.SetSiblingIndex(buildIndex);
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 放置宠物
    /// </summary>
    void PlacePet(Vector2 Box)
    {
        // Draws the pet's virtual clone, writes the chosen cell onto its PetHouseList entry, and
        // records the index in PetIndexList; the pet stays in the pet house until TruePlace.
        Transform clone = Instantiate(VirtualItemTrans);
        clone.gameObject.SetActive(true);
        clone.name = string.Empty + PlaceBuildID;
        clone.SetParent(VirtualListTrans);
        clone.localScale = Vector3.one;
        clone.localPosition = MapLatticeData.BoxToPosition(Box);
        clone.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetUnitPicture(CSV.pet_def.Get(PetHouseList[PlaceBuildID].ID).res_id + string.Empty);
        clone.Find("Image").GetComponent<Image>().SetNativeSize();
        clone.Find("Image").GetComponent<ImageAdjust>().Align();
        clone.Find("RangeHintList").localPosition = clone.localPosition * -1;
        SetDefendRangeHintItem(clone.Find("RangeHintList"), PlaceBuildType, PetHouseList[PlaceBuildID].ID, Box);
        Pet pet=PetHouseList[PlaceBuildID];
        pet.x = (int)Box.x;
        pet.y = (int)Box.y;
        PetIndexList.Add(PlaceBuildID);
    }

    /// <summary>
    /// Drag callback: re-checks placement for the new cell and moves the model among the virtual
    /// clones by the same y rule that PlaceBuild uses, then keeps the buttons on top.
    /// </summary>
    void SetModelRangeHint(Vector2 Box)
    {
        bool tmp = IsCanplace(Box);
        if (VirDefendBuildList.Count == 0)
        {
            ModelTrans.transform.SetSiblingIndex(0);
        }
        else
        {
            // 根据Y值大小改变防卫建筑层级
            if (Box.y <= VirDefendBuildList[VirDefendBuildList.Count - 1].y)
            {
                // When the model is at or below the lowest y, it goes right after all the virtual
                // clones.
                ModelTrans.transform.SetSiblingIndex(VirDefendBuildList.Count);
            }
            else
            {
                for (int i = 0; i < VirDefendBuildList.Count; i++)
                {
                    if (Box.y >= VirDefendBuildList[i].y)
                    {
                        ModelTrans.transform.SetSiblingIndex(i);
                        break;
                    }
                }
            }
        }
        ModelTrueTrans.transform.SetAsLastSibling();
    }
    /// <summary>
    /// Rebuilds the footprint hint cells for a placed item; unlike SetDeviceRangeHintItem, it does
    /// not skip obstacle cells.
    /// </summary>
    void SetDefendRangeHintItem(Transform cloneparentTrans, int BuildType, int BuildID, Vector2 Box)
    {
        int width = 1, height = 1;
        if (BuildType != 5)// 防卫建筑
        {
            CSV.building_def Building = CSV.building_def.Get(BuildID);
            width = Building.operation_scope_x;
            height = Building.operation_scope_y;
        }
        else // 宠物
        {
            CSV.pet_def PetCSV = CSV.pet_def.Get(BuildID);
            width = PetCSV.operation_scope_x;
            height = PetCSV.operation_scope_y;
        }


        DeleteNoUsePanel.DeleteChild(cloneparentTrans);
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                Vector2 TmpBox = new Vector2(Box.x + x, Box.y + y);
                CloneRangeHintItem(cloneparentTrans, TmpBox);
            }
        }

    }
    /// <summary>
    /// Hides only the model and its buttons; operation mode and any virtual placements stay as they
    /// are.
    /// </summary>
    public void OnClickModelCancel()
    {
        ModelTrans.gameObject.SetActive(false);
        ModelTrueTrans.gameObject.SetActive(false);
    }
    public void OnClickModelTrue()
    {
        PlaceProp();
    }
    /// <summary>
    /// Leaves operation mode without committing: the virtual lists are emptied, the virtual clones
    /// are removed, and the real defence list view is shown again.
    /// </summary>
    public void CancelPlace()
    {
        GridTrans.gameObject.SetActive(false);
        IsOperationModel = false;
        VirDefendBuildList.Clear();

        // 宠物栏移动的宠物不恢复
        PetIndexList.Clear();

        DeleteNoUsePanel.DeleteChild(VirtualListTrans, new List<string>() { "Model", "ModelTrue" });
        DefendBuildListTrans.gameObject.SetActive(true);
        ModelTrans.gameObject.SetActive(false);
        ModelTrueTrans.gameObject.SetActive(false);

        CloseRangeHint();
    }
    /// <summary>
    /// Commits the session. In operation mode, new virtual buildings are taken from the backpack,
    /// the defence list is replaced, placed pets move home, and the views are rebuilt; in recovery
    /// mode it just ends the mode. The obstacle cells are recomputed either way.
    /// </summary>
    public void TruePlace()
    {
        if (IsOperationModel)
        {
            IsOperationModel = false;
            GridTrans.gameObject.SetActive(false);
            for (int i = 0; i < VirDefendBuildList.Count; i++)
            {
                // Entries from the original snapshot are in DefendBuildList already, so only items
                // placed this session take a prop from the backpack.
                if (!DefendBuildList.Contains(VirDefendBuildList[i]))
                {
                    BackpackModule.DeleteProp(VirDefendBuildList[i].Type, VirDefendBuildList[i].ID, 1);
                }
            }
            // Clears and refills the list rather than replacing it, so every holder of this list
            // object sees the committed layout.
            DefendBuildList.Clear();
            for (int i = 0; i < VirDefendBuildList.Count; i++)
            {
                DefendBuildList.Add(VirDefendBuildList[i]);
            }

            List<Pet> houseList = PlayerData.Me.GetPetHouse();
            List<Pet> homeList = PlayerData.Me.GetHomePet();
            // 将宠物栏放置的宠物移动到家园
            for (int i = 0; i < PetIndexList.Count; ++i)
            {
                // Each moved slot becomes an empty Pet instead of being removed, so the other
                // PetIndexList indices still point at the right entries during this loop.
                homeList.Add(houseList[PetIndexList[i]]);
                houseList[PetIndexList[i]] = new Pet();
            }
            // 更新宠物栏列表
            for (int i = 0; i < houseList.Count; ++i)
            {
                // Slots with ID 0, which include the placeholders just written, are then removed,
                // closing the gaps.
                if (houseList[i].ID == 0)
                {
                    houseList.RemoveAt(i);
                    i--;
                }
            }

            VirDefendBuildList.Clear();
            PetIndexList.Clear();

            DeleteNoUsePanel.DeleteChild(VirtualListTrans, new List<string>() { "Model", "ModelTrue" });

            DefendBuildListTrans.gameObject.SetActive(true);
            InitDefendBuildList();
            InitPetList();
            ModelTrans.gameObject.SetActive(false);
            ModelTrueTrans.gameObject.SetActive(false);

            CloseRangeHint();
        }
        else if (IsRecoveryModel)
        {
            IsRecoveryModel = false;
            CloseRecoveryHint();
            GridTrans.gameObject.SetActive(false);
        }

        ReSetHomeObstacles();
    }
    /// <summary>
    /// Map taps place only items that have no draggable model, meaning types other than 1 and 5.
    /// </summary>
    void ToPlace()
    {
        if (IsOperationModel && PlaceBuildType != 1 && PlaceBuildType != 5)
        {
            PlaceProp();
        }
    }

    /// <summary>
    /// 点击地图
    /// </summary>
    void OnClickHomeMap()
    {
        // Taps are ignored while the guide panel is open; the guide button reaches ToPlace through
        // OnClickGuideBox instead.
        if (LoadPanel.PanelIsActive("GuidePanel") == false)
        {
            if (IsOperationModel == true && IsClick)
            {
                ToPlace();
            }
        }
    }
    public void OnClickMonster(GameObject btn)
    {
        ListenMouseClick.Me.GetButtonIsCanClick();
        LoadPanel.PanelIsActive("GuidePanel");
    }
    /// <summary>
    /// Pet clicks do nothing during an invasion. Otherwise they open the pet info panel, recover
    /// the pet in recovery mode, or show hint 344 in operation mode.
    /// </summary>
    public void OnClickPet(GameObject btn)
    {
        if (homeInvasionInfo.InvasionIsHappen == false)
        {
            if (IsOperationModel == false)
            {
                // The clone name is the pet's index in HomePetList, as set by InitPetList.
                int index = int.Parse(btn.transform.parent.name);
                if (IsRecoveryModel == false)
                {
                    LoadPanel.AddPanel("PropInfoPanel");
                    PropInfoPanel.Me.InitHomePet(HomePetList[index]);
                }
                else
                {
                    RecoveryBuild(5, index);
                }
            }
            else if (IsOperationModel == true)
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(344));
            }
        }
    }
    /// <summary>
    /// Lets the guide button place the current non-model item through the same path as a map tap.
    /// </summary>
    public void OnClickGuideBox()
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick() == false)
        {
            return;
        }
        ToPlace();
    }

    public bool GetIsOpenRoundModule() { return IsOpenRoundModule; }
    public void SetIsOpenRoundModule(bool info) { IsOpenRoundModule = info; }

    /// <summary>
    /// The guide scope is shown only at guide step 105.
    /// </summary>
    void SetGuideScope()
    {
        if (PlayerData.Me.GetexplorationSchedule().GuideID == 105)
        {
            GuideScope.gameObject.SetActive(true);
        }
        else
        {
            GuideScope.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the defence gauge with the share of the cooldown that has passed. The components are
    /// found on the first call and cached; the red point shows once the gauge is full.
    /// </summary>
    void UpdateDefendState()
    {
        if (DefendFull == null)
        {
            DefendFull = transform.Find("Image/Function/Defend/Image").GetComponent<Image>();
            DefendParaDesc = transform.Find("Image/Function/Defend/Text").GetComponent<Text>();
        }
        CSV.animal_attack_days_content pollContentCSV = CSV.animal_attack_days_content.Get(homeInvasionInfo.ContentTabID);
        if (homeInvasionInfo.InvasionIsHappen == false)
        {
            long timeLong = long.Parse(homeInvasionInfo.NextHappenTime) - WorldInfo.TheWorldTimeLong;
            if (timeLong > 0)
            {
                // For example, a CDTime of 2 hours is 7200 s; with 1800 s left, (7200 - 1800) /
                // 7200 = 0.75, shown as "75%".
                float def = (homeInvasionInfo.CDTime * 3600 - timeLong) * 1.0f / (homeInvasionInfo.CDTime * 3600);
                DefendFull.fillAmount = def;
                DefendParaDesc.text = (int)(def * 100) + "%";
            }
            else
            {
                DefendFull.fillAmount = 1;
                DefendParaDesc.text = (int)(100) + "%";
            }
        }
        else
        {
            DefendFull.fillAmount = 1;
            DefendParaDesc.text = (int)(100) + "%";
        }

        if (DefendFull.fillAmount >= 1)
        {
            DefendFull.transform.parent.Find("RedPoint").gameObject.SetActive(true);
        }
        else
        {
            DefendFull.transform.parent.Find("RedPoint").gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Button names pick the action; "Defend" jumps to map 1000 unless an invasion is happening,
    /// and any other name does nothing.
    /// </summary>
    public void OnClickFunction(GameObject btn)
    {
        if (TimeSchedule.Me.GetIsTimeOut())
        {
            return;
        }
        if (IsMoveMap == true)
        {
            return;
        }
        if (ListenMouseClick.Me.GetButtonIsCanClick() == false)
        {
            return;
        }
        switch (btn.name)
        {
            case "Defend":
                {
                    if (homeInvasionInfo.InvasionIsHappen == false)
                    {
                        MapJumpModule.MapJump(1000);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Refreshes the gauge, the countdown and the guide widgets every frame, so their shown state
    /// follows the data without event hooks.
    /// </summary>
    void Update()
    {

        UpdateDefendState();
        SetInvasionCountdown();
        ShowGuide();
        SetGuideScope();
    }

}
