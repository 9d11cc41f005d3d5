/*
 * Runs a scene map screen where the hero's current place shows monster groups, clickable map
 * widgets and debris markers, all built from CSV tables filtered by the hero's start place id.
 * Awake caches child transforms by path. Start loads player data, builds the map through Init,
 * clamps the map's start position and places the two function buttons. Update polls the
 * OnButtonPressed components collected while monsters are cloned, and turns their states into
 * click or long-click handling. Clone names carry ids such as "EventID_MonsterID", the model index
 * or the widget id, and the click handlers parse these back. UseSpecialProp switches the screen
 * into a capture mode, in which a click on a matching monster creates a pet instead of opening a
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

/// <summary>
/// Receives the final IsUseElfball value once UseSpecialProp has run its checks: true means capture
/// mode was entered.
/// </summary>
public delegate void UseSpecialPropDelegate(bool IsSuccess);
/// <summary>
/// A component on the map panel; the hierarchy needs "Image" with MonsterList, WidgetList,
/// DebrisList and the item templates under it, plus FunctionBtn and SpecialPropUseUI.
/// </summary>
public class SceneMapPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Me returns the most recently awoken panel and is null before any panel has
    /// awoken.
    /// </summary>
    private static SceneMapPanel ms_me;
    public static SceneMapPanel Me { get { return ms_me; } }
    /// <summary>
    /// This field initializer runs when the component instance is created, before Awake, so
    /// PlayerData.Me must already exist by then.
    /// </summary>
    private HeroInfo hero = PlayerData.Me.GetHero();
    private WorldBaseInfo Worldinfo;
    /// <summary>
    /// Inactive template. CloneItem instantiates one copy per race model and places each copy
    /// inside a race clone.
    /// </summary>
    private Transform MonsterItem;
    /// <summary>
    /// Inactive template for a whole monster group; each copy is named "EventID_MonsterID" and
    /// placed under Image/MonsterList.
    /// </summary>
    private Transform RaceItem;
    /// <summary>
    /// Inactive template for map widgets; InitWidgetList names each copy with its
    /// part_respond_event id.
    /// </summary>
    private Transform WidgetItem;
    /// <summary>
    /// Inactive template for debris markers; InitDebris parents each copy under DebrisListTrans.
    /// </summary>
    private Transform DebrisItem;
    /// <summary>
    /// Parent of all debris clones.
    /// </summary>
    private Transform DebrisListTrans;
    /// <summary>
    /// Capture-mode banner. While it is active, clicks on monsters become capture attempts instead
    /// of opening panels.
    /// </summary>
    private Transform SpecialPropUseUI;
    private Transform JigsawEntranceTrans;
    private Transform ManuscriptsTrans;

    private Button ExportBtn;
    private Button SceneInfoBtn;
    //事件所在c_i_e表里的id
    private List<int> EventIDList = new List<int>();
    /// <summary>
    /// Ids of part_respond_event rows at this place that currently pass WidgetIsDisp;
    /// SetWidgetIDList rebuilds it from scratch.
    /// </summary>
    private List<int> WidgetIDList = new List<int>();
    /// <summary>
    /// Shared exploration progress. Init adds entered scenes to it and ShowJigsawEntrance reads it
    /// every frame.
    /// </summary>
    private ExplorationSchedule ThisExplorationSchedule;
    private GameProperty GProperty;
    //Map相关
    private Dictionary<string, Dictionary<string, MapWidgetNature>> MapWidgetDic = new Dictionary<string, Dictionary<string, MapWidgetNature>>();
    //用来保存Button的回访
    List<OnButtonPressed> OnButtonPressedList = new List<OnButtonPressed>();
    //是否正在移动地图
    private bool IsMoveMap = false;
    //保存现在还没有显示的事件，以后解锁就显示
    List<int> HidingEventID = new List<int>();

    /// <summary>
    /// All lookups are by path. A missing path makes Find return null, and the GetComponent calls
    /// chained on it then throw.
    /// </summary>
    private void Awake()
    {
        ms_me = this;
        GProperty = PlayerData.Me.GetGProperty();
        //Monster相关
        RaceItem = transform.Find("Image/RaceItem");
        MonsterItem = transform.Find("Image/MonsterItem");
        SpecialPropUseUI = transform.Find("SpecialPropUseUI");
        //Widget相关
        WidgetItem = transform.Find("Image/WidgetItem");
        //地图碎片相关
        DebrisItem = transform.Find("Image/DebrisItem");
        DebrisListTrans = transform.Find("Image/DebrisList");
        //页面功能按钮
        ExportBtn = transform.Find("FunctionBtn/Export").GetComponent<Button>();
        SceneInfoBtn = transform.Find("FunctionBtn/SceneInfo").GetComponent<Button>();
        //拼图游戏入口
        JigsawEntranceTrans = transform.Find("Image/JigsawEntrance");
        //原稿
        ManuscriptsTrans = transform.Find("Image/Manuscripts");
        // The world info is read once here.
        Worldinfo = PlayerData.Me.GetWorldInfo();
    }

    /// <summary>
    /// Order matters: MapWidgetDic and the schedule are assigned before Init, because Init writes
    /// widget entries into MapWidgetDic and reads IntoSceneID. SetStartPosition runs after Init
    /// because Init's SetNativeSize gives the map rect the size that the clamping uses.
    /// </summary>
    void Start()
    {
        MapWidgetDic = PlayerData.Me.GetMapWidgetDic();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();

        PlayerHandPanel.Me.ShowIcon(false);
        Init();
        SetStartPosition();

        Hero.InitLiftAttrrib();

        // Buttons are pinned to the bottom-right corner. For example, a 1334x750 canvas with
        // offset 0 puts Export at (627, -246) and SceneInfo at (627, -165).
        float WidthCanvas = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
        float HeightCanvas = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
        float offset = 0;
        // For the listed device model strings the buttons move a further 50 units inward from the
        // right edge.
        if (SystemInfo.deviceModel.Contains("iPhone10,3") || SystemInfo.deviceModel.Contains("iPhone10,6") || SystemInfo.deviceModel.Contains("iPhone11") || SystemInfo.deviceModel.Contains("iPhone12"))
        {
            offset = 50;
        }
        //退出按钮
        ExportBtn.transform.localPosition = new Vector3(WidthCanvas / 2f - (40 + offset), -HeightCanvas / 2f + 129);
        //场景详情按钮
        SceneInfoBtn.transform.localPosition = new Vector3(WidthCanvas / 2f - (40 + offset), -HeightCanvas / 2f + 210);

        ExportBtn.onClick.AddListener(OnClickExport);
        SceneInfoBtn.onClick.AddListener(OnClickSceneInfoBtn);

        InitJigsawEntrance();

        // Called after the buttons and map are set up.
        TimeSchedule.Me.UpdateFunction();
    }

    //初始化拼图入口
    private void InitJigsawEntrance()
    {
        // The entrance always uses row 1 of map_chips for its position, sprite and title.
        CSV.map_chips data = CSV.map_chips.Get(1);
        JigsawEntranceTrans.localPosition = new Vector3(data.x_radio, data.y_radio);
        //设置贴图
        Sprite newSprite = LoadSprite.GetPartRespond("" + data.res_id);
        if (newSprite != null)
        {
            // texture.height is an int, so the half is integer division. A 101-pixel texture puts
            // the label at 50 + 20 = 70.
            JigsawEntranceTrans.Find("Image/Name").localPosition = new Vector3(0, newSprite.texture.height / 2 + 20);
        }
        JigsawEntranceTrans.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetPartRespond("" + data.res_id);
        JigsawEntranceTrans.Find("Image/Name").GetComponent<Text>().text = DescFormat.GetDesc(data.title);
    }

    //设置出生点
    private void SetStartPosition()
    {
        Transform mapImage = transform.Find("Image");
        CSV.instance_def data = CSV.instance_def.Get(hero.MoveState.StartPlaceID);
        mapImage.localPosition = new Vector3(-data.enter_coordinate_x, -data.enter_coordinate_y);
        float x = mapImage.localPosition.x;
        float y = mapImage.localPosition.y;
        float canvasWidth = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
        float canvasHeight = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
        // The (int) cast truncates the map size before the canvas size is subtracted.
        float maxY = (int)mapImage.GetComponent<RectTransform>().sizeDelta.y - canvasHeight;
        float maxX = (int)mapImage.GetComponent<RectTransform>().sizeDelta.x - canvasWidth;
        if (x > maxX / 2)
        {
            x = maxX / 2;
        }
        else if (x < -maxX / 2)
        {
            x = -maxX / 2;
        }
        if (y > maxY / 2)
        {
            y = maxY / 2;
        }
        else if (y < -maxY / 2)
        {
            y = -maxY / 2;
        }
        mapImage.localPosition = new Vector3(x, y);
    }

    /// <summary>
    /// Only the first registered button whose state is 1 (click) or 2 (long click) is handled in
    /// each frame, because of the break. The others wait for later frames.
    /// </summary>
    private void Update()
    {
        //放置太快，按钮状态还没有恢复导致点击失效
        for (int i = 0; i < OnButtonPressedList.Count; i++)
        {
            int state = OnButtonPressedList[i].Getstate();
            if (state == 1)
            {
                OnClickUnit(OnButtonPressedList[i].gameObject);
                break;
            }
            else if (state == 2)
            {
                LongClickUnit(OnButtonPressedList[i].gameObject);
                break;
            }
        }
        //看看要不要显示拼图入口
        ShowJigsawEntrance();
        //看看是否有不能显示的事件变为可以显示
        UpdateEvent();
    }

    /// <summary>
    /// Records the scene as entered and loads its map. It then builds event, widget and debris
    /// clones and hides the capture banner.
    /// </summary>
    private void Init()
    {
        CSV.instance_def data = CSV.instance_def.Get(hero.MoveState.StartPlaceID);
        // The analytics event fires only the first time a scene id is added to IntoSceneID.
        if (!ThisExplorationSchedule.IntoSceneID.Contains(data.id))
        {
            ThisExplorationSchedule.IntoSceneID.Add(data.id);
            TalkingDataMoudle.GameEventMonitor(DescFormat.GetDesc(data.instance_name) + "_开启");
        }
        //地图图片
        transform.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetMap("" + CSV.instance_def.Get(hero.MoveState.StartPlaceID).instance_resource);
        // Resizes the map rect to its sprite. Both SetStartPosition's clamp and the clone
        // coordinates depend on this size.
        transform.Find("Image").GetComponent<Image>().SetNativeSize();
        //先判断有没有怪物
        SetEventIDList();
        // Called after SetEventIDList and before InitEventList or InitWidgetList, so both lists
        // are filled before any clones are built.
        SetWidgetIDList();
        //如果有怪物但是未到达则怪物显示在对应的位置
        InitEventList();
        InitWidgetList();
        //地图上的碎片
        InitDebris();
        //怪物捕获面板
        SpecialPropUseUI.gameObject.SetActive(false);
        //根据屏幕的高度设置SpecialPropUseUI的位置
        float heightCanvas = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
        // Keeps the banner 184 units below the top edge; on a 750-high canvas that is y = 191.
        SpecialPropUseUI.localPosition = new Vector3(0, heightCanvas / 2 - 184);
    }

    /// <summary>
    /// Returns the world position of the element a guide step points at. The MonsterList paths
    /// follow CloneItem's "EventID_MonsterID/modelIndex/Image" naming, so they resolve only while
    /// that event's clone exists.
    /// </summary>
    public Vector3 GetGuidePosition(int GuideID)
    {
        Transform trans = null;
        if (GuideID == 11)
        {//现在是获得草兔的指向
            // Resolves to the Image of race model index 2 inside the clone named "9_50000".
            trans = transform.Find("Image/MonsterList/9_50000/2/Image");
        }
        else if (GuideID == 18)
        {//现在是获得软泥怪的指向
            trans = transform.Find("Image/MonsterList/14_20002/2/Image");
        }
        else if (GuideID == 21 || GuideID == 51)
        {//退出按钮
            if (ExportBtn != null)
            {
                trans = ExportBtn.transform;
            }
        }
        else if (GuideID == 41 || GuideID == 49)
        {//场景信息按钮
            if (SceneInfoBtn != null)
            {
                trans = SceneInfoBtn.transform;
            }
        }
        else if (GuideID == 45)
        {//森之碎片
            trans = transform.Find("Image/MonsterList/13_50004/0/Image");
        }
        else if (GuideID == 47)
        {//水之碎片
            trans = transform.Find("Image/MonsterList/11_50002/0/Image");
        }
        if (trans != null)
        {
            return trans.position;
        }
        else
        {
            // A point far off screen, returned when the id has no case or the object is not found.
            return new Vector3(-20000, -1000);
        }
    }

    /// <summary>
    /// Sorts this place's events with happen type 2 into shown and hidden lists. It does not clear
    /// either list, and Init calls it once.
    /// </summary>
    private void SetEventIDList()
    {
        foreach (var item in CSV.instance_event_def.ms_table)
        {
            if (item.Value.instance_id == hero.MoveState.StartPlaceID
                && item.Value.event_happen_type == 2
                )
            {//条件是在这里被发现
                if (EventDispCondition.EventIsDisp(item.Value))
                {
                    EventIDList.Add(item.Value.id);
                }
                else
                {
                    HidingEventID.Add(item.Value.id);
                }
            }
        }
    }

    /// <summary>
    /// Runs every frame. The Contains check keeps an event that has already been revealed from
    /// being cloned again, because HidingEventID entries are never removed.
    /// </summary>
    private void UpdateEvent()
    {
        for (int i = 0; i < HidingEventID.Count; i++)
        {
            if (!EventIDList.Contains(HidingEventID[i]))
            {
                var data = CSV.instance_event_def.Get(HidingEventID[i]);
                if (data != null)
                {
                    if (EventDispCondition.EventIsDisp(data))
                    {//可以显示了
                        EventIDList.Add(data.id);
                        // The event joins EventIDList first, so FindMonsterID sees it as soon as
                        // its clone appears.
                        CloneItem(data.id);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Registers a default MapWidgetNature at each widget's table position, keyed by place id
    /// string and then widget id string. Existing entries are left alone, so saved state such as
    /// IsUse survives reloads.
    /// </summary>
    public void SetWidgetIDList()
    {
        WidgetIDList.Clear();
        //part_respond_event_id MapWidget
        foreach (var item in CSV.part_respond_event_def.ms_table)
        {
            if (item.Value.instance_id == hero.MoveState.StartPlaceID)
            {
                if (!MapWidgetDic.ContainsKey(item.Value.instance_id + ""))
                {
                    // The inner dictionary is created on first use for a place.
                    MapWidgetDic[item.Value.instance_id + ""] = new Dictionary<string, MapWidgetNature>();
                }
                if (!MapWidgetDic[item.Value.instance_id + ""].ContainsKey(item.Value.id + ""))
                {
                    MapWidgetNature tempNature = new MapWidgetNature();
                    tempNature.ID = item.Value.id;
                    tempNature.x = item.Value.instance_position_x;
                    tempNature.y = item.Value.instance_position_y;
                    MapWidgetDic[item.Value.instance_id + ""][item.Value.id + ""] = tempNature;
                }

                // Only widgets that pass WidgetIsDisp are cloned; the rest still get a saved entry
                // above.
                if (EventDispCondition.WidgetIsDisp(item.Value))
                {
                    if (!WidgetIDList.Contains(item.Value.id))
                    {
                        WidgetIDList.Add(item.Value.id);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 初始化怪物列表
    /// </summary>
    public void InitEventList()
    {
        // Old clones are removed and the polled button list is cleared before rebuilding, so
        // Update never polls components from deleted clones.
        DeleteNoUsePanel.DeleteChild(transform.Find("Image/MonsterList"), "");
        OnButtonPressedList.Clear();
        for (int i = 0; i < EventIDList.Count; i++)
        {
            CloneItem(EventIDList[i]);
        }
    }

    public void InitWidgetList()
    {
        // Rebuilds every widget clone at its table position, with its sprite and name.
        DeleteNoUsePanel.DeleteChild(transform.Find("Image/WidgetList"), "");
        for (int i = 0; i < WidgetIDList.Count; i++)
        {
            CSV.part_respond_event_def data = CSV.part_respond_event_def.Get(WidgetIDList[i]);
            Transform clone = Instantiate(WidgetItem);
            clone.gameObject.SetActive(true);
            clone.SetParent(transform.Find("Image/WidgetList"));
            //本地缩放归1
            clone.localScale = Vector3.one;
            clone.localPosition = new Vector3(data.instance_position_x, data.instance_position_y);
            // OnClickWidget and ResetWidgetName parse this name back into a widget id.
            clone.name = "" + WidgetIDList[i];
            clone.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetPartRespond("" + data.resource_id);
            clone.Find("Image").GetComponent<Image>().SetNativeSize();
            clone.Find("Image/Name").GetComponent<Text>().text = DescFormat.GetDesc(data.name);
            Sprite sprite = clone.Find("Image").GetComponent<Image>().sprite;
            if (sprite != null)
            {
                // Moves the label 20 units above the sprite's top edge.
                clone.Find("Image/Name").localPosition = new Vector3(0, sprite.texture.height / 2 + 20);
            }
        }
    }

    /// <summary>
    /// 重置Widget名字
    /// </summary>
    public void ResetWidgetName()
    {
        // Every child of WidgetList must be named with an integer id, otherwise int.Parse throws.
        Transform WidgetList = transform.Find("Image/WidgetList");
        for (int i = 0; i < WidgetList.childCount; i++)
        {
            int TempIndex = int.Parse(WidgetList.GetChild(i).name);
            CSV.part_respond_event_def data = CSV.part_respond_event_def.Get(TempIndex);
            WidgetList.GetChild(i).Find("Image/Name").GetComponent<Text>().text = DescFormat.GetDesc(data.name);
        }
    }

    /// <summary>
    /// 初始化地图碎片
    /// </summary>
    private void InitDebris()
    {
        // Debris at this place is shown only if it passes its display check and its id is not yet
        // in the player's volume id list.
        List<int> VolumeIDList = PlayerData.Me.GetVolumeIDList();
        foreach (var item in CSV.record_content_def.ms_table)
        {
            if (item.Value.instance_id == hero.MoveState.StartPlaceID
                && EventDispCondition.DebirsWidgetIsDisp(item.Value)
                && !VolumeIDList.Contains(item.Value.id)
                )
            {
                Transform clone = Instantiate(DebrisItem);
                clone.gameObject.SetActive(true);
                clone.SetParent(DebrisListTrans);
                //本地缩放归1
                clone.localScale = Vector3.one;
                clone.localPosition = new Vector3(item.Value.instance_position_x, item.Value.instance_position_y);
                // OnClickDebris parses btn.name directly, so the click target is this clone root.
                clone.name = item.Value.id + "";
            }
        }
    }

    /// <summary>
    /// 克隆怪物头像
    /// </summary>
    private void CloneItem(int EventID)
    {
        // The event target is mapped through GetStrengthenMonsterID first. Nothing is built unless
        // the race dictionary has that monster id, so a missing race shows no marker.
        CSV.instance_event_def TempData = CSV.instance_event_def.Get(EventID);
        int MonsterID = Monster.GetStrengthenMonsterID(TempData.event_target);
        CSV.monster_nameplate data = CSV.monster_nameplate.Get(MonsterID);

        Dictionary<string, RaceInfo> RaceDic = PlayerData.Me.GetRaceDic();
        if (RaceDic.ContainsKey(MonsterID + ""))
        {
            Transform clone = Instantiate(RaceItem);
            clone.SetParent(transform.Find("Image/MonsterList"));
            clone.localPosition = Vector3.zero;
            clone.gameObject.SetActive(true);
            // The clone root stays at zero, and its Image child carries the nameplate coordinate.
            // OnClickRaceNameplate relies on the Image's parent being this named root.
            clone.Find("Image").localPosition = new Vector2(data.coordinate_x, data.coordinate_y);
            //本地缩放归1
            clone.localScale = Vector3.one;
            // For example, event 9 with monster 50000 gives "9_50000", the name GetGuidePosition
            // looks up.
            clone.name = EventID + "_" + MonsterID;
            clone.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetUnitTips("" + data.res_id);
            clone.Find("Image").GetComponent<Image>().SetNativeSize();
            for (int j = 0; j < RaceDic[MonsterID + ""].RaceModelList.Count; j++)
            {
                RaceModelInfo TempInfo = RaceDic[MonsterID + ""].RaceModelList[j];
                Transform monster = Instantiate(MonsterItem);
                monster.SetParent(clone);
                monster.localPosition = new Vector2(TempInfo.x, TempInfo.y);
                monster.localScale = Vector3.one;
                monster.gameObject.SetActive(true);
                // The child index j doubles as the RaceModelList index that OnClickUnit parses
                // from the parent name.
                monster.name = j + "";
                monster.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(CSV.monster_def.Get(MonsterID).monster_name);
                // Shows the current and maximum count, for example "3/5".
                monster.Find("Num").GetComponent<Text>().text = TempInfo.Num + "" + "/" + TempInfo.MaxNum;
                Sprite sprite = LoadSprite.GetUnitPicture("" + CSV.monster_def.Get(MonsterID).res_id);
                monster.Find("Image").GetComponent<Image>().sprite = sprite;
                monster.Find("Image").GetComponent<Image>().SetNativeSize();
                // Registers this model's button for polling in Update.
                OnButtonPressedList.Add(monster.Find("Image").GetComponent<OnButtonPressed>());
                if (sprite != null)
                {
                    // Labels sit relative to the sprite's textureRect height: the name 20 units
                    // above the count.
                    monster.Find("Name").localPosition = new Vector3(0, sprite.textureRect.height / 2 + 20);
                    monster.Find("Num").localPosition = new Vector3(0, sprite.textureRect.height / 2);
                }

                // Growth colour 2 tints the name red (171, 14, 14).
                if (CSV.monster_grow.Get(MonsterID).monster_grow_name_color == 2)
                {
                    monster.Find("Name").GetComponent<Text>().color = new Color(171f / 255f, 14f / 255f, 14f / 255f);
                }
            }
        }
    }

    /// <summary>
    /// The clicked Image's parent is the race root, whose name yields both ids. In capture mode a
    /// matching target creates a pet and removes one unit from the race. A mismatch only leaves
    /// capture mode. The return keeps the info panel from opening in either case.
    /// </summary>
    public void OnClickRaceNameplate(GameObject btn)
    {
        if (!TimeSchedule.Me.GetIsTimeOut() && ListenMouseClick.Me.GetButtonIsCanClick() && !IsMoveMap)
        {
            string StrID = btn.transform.parent.name;
            int EventID = int.Parse(StrID.Split('_')[0]);
            int MonsterID = int.Parse(StrID.Split('_')[1]);
            CSV.instance_event_def NowE = CSV.instance_event_def.Get(EventID);
            if (SpecialPropUseUI.gameObject.activeSelf)
            {
                // type_para1 of the prop row is the monster id that the prop can capture.
                int MonsterId = (int)CSV.item_auxiliary_def.Get(hero.heroState.ElfballID).type_para1;
                if (NowE.event_target == MonsterId)
                {
                    //创建宠物
                    Pet TempPet = PetData.CreatPet((int)CSV.item_auxiliary_def.Get(hero.heroState.ElfballID).type_para2);
                    if (TempPet != null)
                    {
                        PlayerData.Me.GetPetHouse().Add(TempPet);
                    }
                    //种族消失
                    if (PlayerData.Me.GetRaceDic()[MonsterID + ""].Num > 0)
                    {
                        PlayerData.Me.GetRaceDic()[MonsterID + ""].Num--;
                        // Decrements the first model that still has units; counts [0,2,1] become
                        // [0,1,1].
                        for (int j = 0; j < PlayerData.Me.GetRaceDic()[MonsterID + ""].RaceModelList.Count; j++)
                        {
                            if (PlayerData.Me.GetRaceDic()[MonsterID + ""].RaceModelList[j].Num > 0)
                            {
                                PlayerData.Me.GetRaceDic()[MonsterID + ""].RaceModelList[j].Num--;
                                break;
                            }
                        }
                    }
                    SpecialPropUseUI.gameObject.SetActive(false);
                    hero.heroState.IsUseElfball = false;
                    BackpackModule.DeleteProp(hero.heroState.ElfballType, hero.heroState.ElfballID);
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(352));
                }
                else
                {
                    SpecialPropUseUI.gameObject.SetActive(false);
                    hero.heroState.IsUseElfball = false;
                }
                return;
            }
            LoadPanel.AddPanel("RaceInfoPanel");
            RaceInfoPanel.Me.Init(PlayerData.Me.GetRaceDic()[MonsterID + ""]);
        }
    }

    /// <summary>
    /// The button is a model Image, so the race root is two levels up. Long clicks are ignored
    /// while the guide panel is open or the map is moving.
    /// </summary>
    public void LongClickUnit(GameObject btn)
    {
        if (!LoadPanel.PanelIsActive("GuidePanel") && !IsMoveMap)
        {
            string StrID = btn.transform.parent.parent.name;
            int EventID = int.Parse(StrID.Split('_')[0]);
            int MonsterID = int.Parse(StrID.Split('_')[1]);
            LoadPanel.AddPanel("RaceInfoPanel");
            RaceInfoPanel.Me.Init(PlayerData.Me.GetRaceDic()[MonsterID + ""]);
        }
    }

    /// <summary>
    /// Only changes of state reach MapMove, so repeated calls with the same value do nothing. While
    /// the flag is true, the click handlers ignore input.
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
            else
            {
                transform.Find("Image").GetComponent<MapMove>().MoveEnd();
            }
        }
    }

    /// <summary>
    /// btn.transform.parent.name is the model index and parent.parent.name is "EventID_MonsterID".
    /// </summary>
    public void OnClickUnit(GameObject btn)
    {
        if (!TimeSchedule.Me.GetIsTimeOut() && ListenMouseClick.Me.GetButtonIsCanClick() && !IsMoveMap)
        {
            string StrID = btn.transform.parent.parent.name;
            int EventID = int.Parse(StrID.Split('_')[0]);
            int MonsterID = int.Parse(StrID.Split('_')[1]);
            CSV.instance_event_def NowE = CSV.instance_event_def.Get(EventID);
            if (SpecialPropUseUI.gameObject.activeSelf)
            {
                int MonsterId = (int)CSV.item_auxiliary_def.Get(hero.heroState.ElfballID).type_para1;
                // Capture needs both the prop's target and units left on this specific model, not
                // merely on the race.
                if (NowE.event_target == MonsterId && PlayerData.Me.GetRaceDic()[MonsterID + ""].RaceModelList[int.Parse(btn.transform.parent.name)].Num > 0)
                {
                    //创建宠物
                    Pet TempPet = PetData.CreatPet((int)CSV.item_auxiliary_def.Get(hero.heroState.ElfballID).type_para2);
                    if (TempPet != null)
                    {
                        PlayerData.Me.GetPetHouse().Add(TempPet);
                        // The share panel opens once, after the first successful capture with
                        // GuideID above 30, and the flag stops it from opening again.
                        if (!PlayerData.Me.GetexplorationSchedule().IsGetShareReward)
                        {
                            if (PlayerData.Me.GetexplorationSchedule().GuideID > 30)
                            {
                                LoadPanel.AddPanel("SharePetPanel");
                                PlayerData.Me.GetexplorationSchedule().IsGetShareReward = true;
                            }
                        }
                    }
                    // Both the race total and this model's count drop by one. The prop is then
                    // consumed and capture mode ends.
                    PlayerData.Me.GetRaceDic()[MonsterID + ""].Num--;
                    PlayerData.Me.GetRaceDic()[MonsterID + ""].RaceModelList[int.Parse(btn.transform.parent.name)].Num--;
                    SpecialPropUseUI.gameObject.SetActive(false);
                    hero.heroState.IsUseElfball = false;
                    BackpackModule.DeleteProp(hero.heroState.ElfballType, hero.heroState.ElfballID);
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(352));
                }
                else
                {
                    SpecialPropUseUI.gameObject.SetActive(false);
                    hero.heroState.IsUseElfball = false;
                }
                return;
            }
            // With no units left on the model only hint 353 is shown. Event type 1 opens the skill
            // setup. Types 2, 3 and 4 each need equipment slots 4, 5 or 6, where null or ID 0
            // counts as empty. Type 5 has no requirement.
            if (PlayerData.Me.GetRaceDic()[MonsterID + ""].RaceModelList[int.Parse(btn.transform.parent.name)].Num > 0)
            {
                if (NowE.event_type == 1)
                {
                    LoadPanel.AddPanel("SkillSetPanel");
                    SkillSetPanel.Me.Init(Monster.CreateMonster(MonsterID, int.Parse(btn.transform.parent.name)), EventID);
                }
                else if (NowE.event_type == 2 || NowE.event_type == 3 || NowE.event_type == 4 || NowE.event_type == 5)
                {
                    bool isCanChallenge = true;
                    if (NowE.event_type == 2)
                    {
                        if (hero.EquipArray[4] == null || hero.EquipArray[4].ID == 0)
                        {
                            isCanChallenge = false;
                            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(575));
                        }
                    }
                    else if (NowE.event_type == 3)
                    {
                        if (hero.EquipArray[5] == null || hero.EquipArray[5].ID == 0)
                        {
                            isCanChallenge = false;
                            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(576));
                        }
                    }
                    else if (NowE.event_type == 4)
                    {
                        if (hero.EquipArray[6] == null || hero.EquipArray[6].ID == 0)
                        {
                            isCanChallenge = false;
                            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(577));
                        }
                    }
                    if (isCanChallenge)
                    {
                        LoadPanel.AddPanel("OtherEventPanel");
                        OtherEventPanel.Me.Init(EventID, Monster.CreateMonster(MonsterID, int.Parse(btn.transform.parent.name)));
                    }
                }
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(353));
            }
        }
    }

    /// <summary>
    /// Enters capture mode and then runs two checks that can undo it. The callback receives the
    /// result before the banner is shown.
    /// </summary>
    public void UseSpecialProp(int pType, int pID, UseSpecialPropDelegate UseSpecialPropCallBack)
    {
        hero.heroState.ElfballType = pType;
        hero.heroState.ElfballID = pID;
        hero.heroState.IsUseElfball = true;
        if (!FindMonsterID((int)CSV.item_auxiliary_def.Get(hero.heroState.ElfballID).type_para1))
        {
            hero.heroState.IsUseElfball = false;
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(342));
        }
        // Blocks when the pet count has reached the hero attribute 36 cap; for example, 10 pets
        // with a cap of 10 is blocked.
        if (hero.heroState.IsUseElfball && PetData.GetPetNum() >= Hero.GetHeroAttrib(36))
        {
            hero.heroState.IsUseElfball = false;
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(354));
        }
        UseSpecialPropCallBack(hero.heroState.IsUseElfball);
        if (hero.heroState.IsUseElfball)
        {
            InitSpecialPropUseUI();
        }
    }

    /// <summary>
    /// Compares raw event targets, not strengthened ids, and only for events that are shown; hidden
    /// events do not count.
    /// </summary>
    public bool FindMonsterID(int MonsterID)
    {
        for (int i = 0; i < EventIDList.Count; i++)
        {
            CSV.instance_event_def data = CSV.instance_event_def.Get(EventIDList[i]);
            if (MonsterID == data.event_target)
            {
                return true;
            }
        }
        return false;
    }

    private void InitSpecialPropUseUI()
    {
        SpecialPropUseUI.gameObject.SetActive(true);
        int MonsterId = (int)CSV.item_auxiliary_def.Get(hero.heroState.ElfballID).type_para1;
        SpecialPropUseUI.Find("Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(373), DescFormat.GetDesc(CSV.monster_def.Get(MonsterId).monster_name)) + "\n" + DescFormat.GetWorldStockDesc(374);
        SpecialPropUseUI.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    /// <summary>
    /// Leaves capture mode without using the prop.
    /// </summary>
    public void OnClcikSpecialPropUseUICancel()
    {
        SpecialPropUseUI.gameObject.SetActive(false);
        hero.heroState.IsUseElfball = false;
    }

    /// <summary>
    /// The saved entry is looked up by the hero's MapID, and SetWidgetIDList created it under
    /// StartPlaceID. The dictionary indexer throws if the two ids don't match.
    /// </summary>
    public void OnClickWidget(GameObject btn)
    {
        if (!TimeSchedule.Me.GetIsTimeOut() && ListenMouseClick.Me.GetButtonIsCanClick() && !IsMoveMap)
        {
            int ID = int.Parse(btn.transform.parent.name);
            //是否需要让其消失
            MapWidgetNature TempNature = PlayerData.Me.GetMapWidgetDic()[PlayerData.Me.GetHero().MoveState.MapID + ""][ID + ""];
            // Used widgets and widgets whose is_click is not 1 ignore clicks. Types 1 and 2 share
            // panel 1, types 6 and 7 have their own panels, and any other type opens panel 2.
            if (!TempNature.IsUse)
            {//是否可以点击
                CSV.part_respond_event_def TempData = CSV.part_respond_event_def.Get(ID);
                if (TempData.is_click == 1)
                {
                    if (TempData.type == 1 || TempData.type == 2)
                    {
                        LoadPanel.AddPanel("MapWidgetPanel_1");
                        MapWidgetPanel_1.Me.Init(ID);
                    }
                    else if (TempData.type == 6)
                    {
                        LoadPanel.AddPanel("MapWidgetPanel_6");
                        MapWidgetPanel_6.Me.Init(ID);
                    }
                    else if (TempData.type == 7)
                    {
                        LoadPanel.AddPanel("MapWidgetPanel_7");
                        MapWidgetPanel_7.Me.Init(ID);
                    }
                    else
                    {
                        LoadPanel.AddPanel("MapWidgetPanel_2");
                        MapWidgetPanel_2.Me.Init(ID);
                    }
                }
            }
        }
    }

    public void OnClickDebris(GameObject btn)
    {
        // btn.name is parsed before the guard, so a clone name that is not an integer throws even
        // while clicks are blocked.
        int ID = int.Parse(btn.name);
        if (!TimeSchedule.Me.GetIsTimeOut() && ListenMouseClick.Me.GetButtonIsCanClick() && !IsMoveMap)
        {
            LoadPanel.AddPanel("DebrisInfoPanel");
            DebrisInfoPanel.Me.Init(ID);
        }
    }

    /// <summary>
    /// Unlike the map clicks, this does not check IsMoveMap.
    /// </summary>
    void OnClickExport()
    {
        if (!TimeSchedule.Me.GetIsTimeOut() && ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.AddPanel("ExitPanel");
        }
    }

    void OnClickSceneInfoBtn()
    {
        if (!TimeSchedule.Me.GetIsTimeOut() && ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.AddPanel("SceneInfoPanel");
            SceneInfoPanel.Me.Init(hero.MoveState.MapID);
        }
    }

    //展示拼图入口
    void ShowJigsawEntrance()
    {
        // Runs every frame. The entrance shows only on map 1010 after that scene is passed and
        // while the jigsaw is unfinished.
        if (hero.MoveState.MapID == 1010 && ThisExplorationSchedule.PassSceneID.Contains(1010) && !ThisExplorationSchedule.IsFinishJigsaw)
        {
            JigsawEntranceTrans.gameObject.SetActive(true);
        }
        else
        {
            JigsawEntranceTrans.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Map 1007 grants a different drop and a four-line text; every other map gets the three-line
    /// text.
    /// </summary>
    public void OnClickManuscriptsTrans()
    {
        if (hero.MoveState.MapID == 1007)
        {
            DropModule.AddDropProp(106, 7, 1);
            LoadPanel.AddPanel("ManuscriptsPanel");
            //设置文案
            string tempStr = DescFormat.GetWorldStockDesc(939) + "\n" + DescFormat.GetWorldStockDesc(940)
+ "\n" + DescFormat.GetWorldStockDesc(941) + "\n" + DescFormat.GetWorldStockDesc(942);
            ManuscriptsPanel.Me.Init(tempStr);
        }
        else
        {
            DropModule.AddDropProp(106, 8, 1);
            LoadPanel.AddPanel("ManuscriptsPanel");
            //设置文案
            string tempStr = DescFormat.GetWorldStockDesc(943) + "\n" + DescFormat.GetWorldStockDesc(944)
+ "\n" + DescFormat.GetWorldStockDesc(945);
            ManuscriptsPanel.Me.Init(tempStr);
        }
    }

    /// <summary>
    /// Opens the jigsaw panel without the time-out or click guards.
    /// </summary>
    public void OnClickJigsawEntrance()
    {
        LoadPanel.AddPanel("IntoJigsawPanel");
    }


}
