/*
 * Draws an energy-reading graph for one of three places. While the panel shows the place the hero
 * stands at, it adds a random reading to the graph every three seconds. Start picks the place from
 * the hero's position, then either redraws readings already stored in the exploration schedule or
 * starts sampling. Update keeps calling AddPoint, which appends to YLIST and redraws through Init.
 * Readings are stored in EnergyDataList[PlaceID] after 50 samples, or earlier when the confirm
 * button is pressed with 16 readings. Once all three places hold data, a two-page finish view
 * opens.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


/// <summary>
/// 能量检测Panel
/// </summary>
public class EnergyDetectionPanel : MonoBehaviour {
    private Text TitleText;                 //标题
    private Button RetBtn;                  //返回按钮
    private Button TrueBtn;                 //确认按钮
    private ExplorationSchedule ThisExplorationSchedule;
    private HeroInfo hero;
    /// <summary>
    /// Readings shown on the graph, capped at 16 while sampling; after loading or saving, this list
    /// is the same object as the schedule's entry, since List is a reference type.
    /// </summary>
    private List<int> YLIST = new List<int>();       //能量测试的Y值
    /// <summary>
    /// Horizontal step between neighbouring graph points, in local UI units.
    /// </summary>
    private float XInterval = 26.5f;        //点的X间隔
    private int FinishState = 1;            //1，提示进入下一区域，2提示测试完成
    private Transform FinshUITrans;
    private int PlaceID;                    //当前所进行能量探测的区域ID

    /// <summary>
    /// Reset by ResetAtlas whenever the viewed place changes.
    /// </summary>
    private int AddPointNum;                //画点计数，超过50则不再生成
    /// <summary>
    /// Time.time of the last sample; because it starts at 0, the first sample is taken once the
    /// game clock has passed 3 seconds.
    /// </summary>
    private float AddTime;

	void Start () {
        hero = PlayerData.Me.GetHero();

        InitPlaceID();

        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        TitleText = transform.Find("Title").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
        FinshUITrans = transform.Find("FinishUI");
        // A place with stored readings is only redrawn, while a place without them starts sampling
        // right away.
        if (ThisExplorationSchedule.energyDetectoinInfo.EnergyDataList[PlaceID] != null &&
            ThisExplorationSchedule.energyDetectoinInfo.EnergyDataList[PlaceID].Count > 0)
        {
            YLIST = ThisExplorationSchedule.energyDetectoinInfo.EnergyDataList[PlaceID];
            Init();
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1035); //前往荒島I
        }
        else
        {
            AddPoint();
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1048); //前往前哨站
        }
        RetBtn.onClick.AddListener(OnClose);
        TrueBtn.onClick.AddListener(OnClickRecords);

        transform.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(907); //輕按鄰近的螢幕，進行偵測
        TitleText.text = DescFormat.GetWorldStockDesc(906); //偵測能量I

        // The finish view stays hidden until a save finds data for all three places.
        FinshUITrans.gameObject.SetActive(false);
	}
    /// <summary>
    /// 初始化所选择的世界地图Id
    /// </summary>
    private void InitPlaceID()
    {
        // Hero place -23 maps to index 1 and -24 to index 2; any other position leaves PlaceID at
        // its default of 0.
        if (hero.MoveState.StartPlaceID == -23)
        {
            PlaceID = 1;
        }
        else if (hero.MoveState.StartPlaceID == -24)
        {
            PlaceID = 2;
        }
    }

    /// <summary>
    /// 界面初始化
    /// </summary>
    void Init()
    {
        // x is the left edge of the graph: point i sits at x + 26.5*i with y = -110 + reading*2.5,
        // so i=2 with a reading of 40 lands at (-135, -10).
        float x = -188;
        // Land rows are numbered from 1 while PlaceID starts at 0, hence the +1.
        CSV.land landCsv = CSV.land.Get(PlaceID+1);
        transform.Find("islandName").GetComponent<Text>().text = DescFormat.GetDesc(landCsv.res_name);
        Transform PointTrans = transform.Find("Point");
        Transform LineTrans = transform.Find("Line");
        for (int i = 0; i < YLIST.Count; i++)
        {
            // Children of Point are looked up by the names "1" to "20" and children of Line by "1"
            // to "19"; line n joins points n and n+1.
            Transform ChildTrans = PointTrans.Find(string.Empty + (i + 1));
            ChildTrans.gameObject.SetActive(true);
            ChildTrans.localPosition = new Vector3(x + XInterval * i, -110 + YLIST[i] * 2.5f);
            if (i < YLIST.Count - 1)
            {
                Transform LineChildTrans = LineTrans.Find(string.Empty + (i + 1));
                LineChildTrans.gameObject.SetActive(true);
            }
        }
        // Hides the unused slots up to 20 points and 19 lines, so an empty list hides the whole
        // graph.
        for (int i = YLIST.Count; i < 20; i++)
        {
            Transform ChildTrans = PointTrans.Find(string.Empty + (i + 1));
            ChildTrans.gameObject.SetActive(false);
            if (i < 19)
            {
                Transform LineChildTrans = LineTrans.Find(string.Empty + (i + 1));
                LineChildTrans.gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < YLIST.Count - 1; i++)
        {
            Transform ChildTrans = PointTrans.Find(string.Empty + (i + 1));
            Transform ChildNextTrans = PointTrans.Find(string.Empty + (i + 2));
            Transform LineChildTrans = LineTrans.Find(string.Empty + (i + 1));
            LineChildTrans.gameObject.SetActive(true);
            // Each line faces from point i+1 toward point i+2, is stretched to their distance with
            // a thickness of 3, and is centred at their midpoint.
            LineChildTrans.right = -(ChildTrans.position - ChildNextTrans.position).normalized;
            float Distance = GetSceneInfo.GetDistance(ChildTrans.localPosition,ChildNextTrans.localPosition);
            LineChildTrans.GetComponent<RectTransform>().sizeDelta = new Vector2(Distance, 3f);
            LineChildTrans.localPosition = ChildTrans.localPosition + (ChildNextTrans.localPosition-ChildTrans.localPosition)/2f;
           
        }
    }

    /// <summary>
    /// 添加点
    /// </summary>
    void AddPoint()
    {
        // Nothing is sampled once this place has stored readings; this also stops sampling right
        // after the 50-sample save, because YLIST then is that stored list.
        if (ThisExplorationSchedule.energyDetectoinInfo.EnergyDataList[PlaceID] != null &&
            ThisExplorationSchedule.energyDetectoinInfo.EnergyDataList[PlaceID].Count > 0)
            return;
        // Samples at most once per 3 seconds of game time.
        if (Time.time - AddTime > 3.0f)
        {
            if (AddPointNum < 50)
            {
                AddPointNum++;
                CSV.energy_test energyTestCsv = CSV.energy_test.Get(PlaceID + 1);
                // With int arguments, Random.Range never returns energy_max itself.
                YLIST.Add(Random.Range(energyTestCsv.energy_min, energyTestCsv.energy_max)); //添加随机检测数据
                // Keeps a sliding window of the latest 16 readings: the 17th sample pushes out the
                // oldest.
                if (YLIST.Count > 16)
                {
                    YLIST.RemoveAt(0);
                    
                    TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(908); //检测成功I
                }
            }
            else //到达最大值，
            {
                // After 50 samples, the current window is saved for this place.
                ThisExplorationSchedule.energyDetectoinInfo.EnergyDataList[PlaceID] = YLIST;
                // The finish view opens only when all three place lists are non-empty.
                if (ThisExplorationSchedule.energyDetectoinInfo.EnergyDataList[0].Count > 0
                    && ThisExplorationSchedule.energyDetectoinInfo.EnergyDataList[1].Count > 0
                    && ThisExplorationSchedule.energyDetectoinInfo.EnergyDataList[2].Count > 0)
                    InitFinishUI();
                TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1035); //前往荒島I
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1002));
                
            }
            // The timer restarts and the graph redraws after every tick, including the save tick.
            AddTime = Time.time;

            Init();
        }
    }
    /// <summary>
    /// 完成界面初始化
    /// </summary>
    void InitFinishUI()
    {
        FinshUITrans.gameObject.SetActive(true);
        // Page 1 records completion in the schedule, updates the taskbar and sends the analytics
        // events; page 2 only swaps the text.
        if (FinishState == 1)
        {
            ThisExplorationSchedule.IsFinishEnergyDetectoin = true;
            TaskbarModule.UpdateTaskbarState_Type117();
            FinshUITrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(903) + "\n" +
                DescFormat.GetWorldStockDesc(904) + "\n" + DescFormat.GetWorldStockDesc(905);
            FinshUITrans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);

            TalkingDataMoudle.GameEventMonitor("能量检测_完成");
            TalkingDataMoudle.GameEventMonitor("石台激活_开启");
        }
        else
        {
            FinshUITrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1058) + "\n" +
                DescFormat.GetWorldStockDesc(1059); 
            FinshUITrans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        }

    }
    /// <summary>
    /// 关闭完成界面
    /// </summary>
    public void OnCloseFinishUI()
    {
        // The first close moves to page 2 and rebuilds the view; the second close hides it and
        // closes the panel.
        if ( FinishState == 2)
        {
            FinshUITrans.gameObject.SetActive(false);
            LoadPanel.ClosePanel(gameObject);
        }
        else
        {
            FinishState = 2;
            InitFinishUI();
        }
    }
    /// <summary>
    /// 关闭
    /// </summary>
    void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }
    /// <summary>
    /// 确认探测
    /// </summary>
    void OnClickRecords()
    {
        // Three outcomes: the place is already recorded; the hero is at this place, where the
        // window is saved if it is full; or the hero is elsewhere.
        if (ThisExplorationSchedule.energyDetectoinInfo.EnergyDataList[PlaceID] != null &&
            ThisExplorationSchedule.energyDetectoinInfo.EnergyDataList[PlaceID].Count > 0)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1049));
        }
        else if ((PlaceID == 0 && hero.MoveState.StartPlaceID != -23 && hero.MoveState.StartPlaceID != -24)
            || (PlaceID == 1 && hero.MoveState.StartPlaceID == -23)
            || (PlaceID == 2 && hero.MoveState.StartPlaceID == -24))
        {
            // YLIST does not grow past 16 while sampling, so this holds once the window has
            // filled, well before the automatic save at 50 samples.
            if (YLIST.Count >= 16)
            {
                ThisExplorationSchedule.energyDetectoinInfo.EnergyDataList[PlaceID] = YLIST;
                if (ThisExplorationSchedule.energyDetectoinInfo.EnergyDataList[0].Count > 0
                        && ThisExplorationSchedule.energyDetectoinInfo.EnergyDataList[1].Count > 0
                        && ThisExplorationSchedule.energyDetectoinInfo.EnergyDataList[2].Count > 0)
                    InitFinishUI();
                TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1035); //前往荒島I
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1002));
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1003)); //能量检测未完成
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1034)); //去往荒岛获取能量数据
        }
    }
    /// <summary>
    /// 左切换
    /// </summary>
    public void OnClickLeft()
    {
        // Wraps from index 0 around to 2.
        if (PlaceID > 0)
        {
            PlaceID--;
        }
        else
        {
            PlaceID = 2;
        }

        ResetAtlas();
    }
    /// <summary>
    /// 右切换
    /// </summary>
    public void OnClickRight()
    {
        // Wraps from index 2 around to 0.
        if (PlaceID < 2)
        {
            PlaceID++;
        }
        else
        {
            PlaceID = 0;
        }

        ResetAtlas();
    }
    private void ResetAtlas()
    {
        // Restarts the sample count for the newly viewed place; a fresh empty list is used unless
        // stored readings exist.
        AddPointNum = 0;
        YLIST = new List<int>();
        if (ThisExplorationSchedule.energyDetectoinInfo.EnergyDataList[PlaceID] != null &&
            ThisExplorationSchedule.energyDetectoinInfo.EnergyDataList[PlaceID].Count > 0)
        {
            YLIST = ThisExplorationSchedule.energyDetectoinInfo.EnergyDataList[PlaceID];
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1035); //前往荒島I
        }
        else
        {
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(908); //检测成功I
        }
        Init();
    }
	void Update () {
        // Sampling runs only while the viewed place matches the hero's position, so switching away
        // and back restarts it from an empty list.
        if ((PlaceID == 0 && hero.MoveState.StartPlaceID != -23 && hero.MoveState.StartPlaceID != -24)
            || (PlaceID == 1 && hero.MoveState.StartPlaceID == -23)
            || (PlaceID == 2 && hero.MoveState.StartPlaceID == -24))
        {
            AddPoint();
        }
        
    }
}
