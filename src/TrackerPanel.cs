/*
 * Runs the tracker device as a two-state panel. State 1 covers inserting the tracking item and
 * waiting. One item is taken from the backpack and the insertion time is saved in
 * ExplorationSchedule, then Update redraws the countdown every frame until bio_track_time hours of
 * world time have passed. Confirming after that switches to state 2, sets IsViewTrackerResult and
 * updates the taskbar; while that flag is true, opening the panel shows state 2. While the hero is
 * travelling (StartPlaceID not -1), the main button cancels the trip instead.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

//==============================
//生态追踪仪
//==============================

public class TrackerPanel : MonoBehaviour {

    private ExplorationSchedule ThisExplorationSchedule;
    private WorldBaseInfo winfo;
    private HeroInfo hero;

    private Text titleText;

    private Transform State_1;
    private Transform State_2;



    private Button TrueBtn;
    private Button RetBtn;

    /// <summary>
    /// Everything is looked up here rather than in Awake, and Init runs last because it needs the
    /// buttons and both state roots.
    /// </summary>
    void Start()
    {
        hero = PlayerData.Me.GetHero();
        winfo = PlayerData.Me.GetWorldInfo();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        titleText = transform.Find("Title").GetComponent<Text>();
        State_1 = transform.Find("1");
        State_2 = transform.Find("2");
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
        TrueBtn.onClick.AddListener(OnClickBtn);
        RetBtn.onClick.AddListener(OnClickRet);

        Init();
    }

    private void Init()
    {
        titleText.text = DescFormat.GetWorldStockDesc(253);
        if (ThisExplorationSchedule.IsViewTrackerResult == false)
        {
            InitState_1();
        }
        else
        {
            InitState_2();
        }
        
    }

    private void InitState_1()
    {
        State_1.gameObject.SetActive(true);
        State_2.gameObject.SetActive(false);

        State_1.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(254);
        // Hint and Time are cleared first because Update calls this method every frame and only
        // one of them is refilled below.
        State_1.Find("Hint").GetComponent<Text>().text = string.Empty;
        State_1.Find("Time").GetComponent<Text>().text = string.Empty;


        if (ThisExplorationSchedule.IsPutInTracker == true)
        {
            // Remaining seconds until the result is ready. Example: bio_track_time 12 gives 43200;
            // inserted at 1000 with world time 31000, elapsed is 30000 and 13200 seconds remain.
            // At 0 or below, the ready hint is shown instead of the countdown.
            long passMark = CSV.riddle_pattern_def.Get(1).bio_track_time * 3600 - (winfo.TheWorldTimeLong - long.Parse(ThisExplorationSchedule.PutInTrackerTime));
            if (passMark <= 0)
            {
                State_1.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(256);

                TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(262);
            }
            else
            {
                State_1.Find("Time").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(255) + DescFormat.GetWorldStockDesc(49) + TimeFormat.GetTimeFormat_2(passMark, "日时分", string.Empty) + DescFormat.GetWorldStockDesc(50);

                TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
            }
        }
        else
        {
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(263);
        }


        // Checked last, so the trip-cancel label overrides whichever label the tracker state
        // chose.
        if (hero.MoveState.StartPlaceID != -1)
        {
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
        }
    }

    private void InitState_2()
    {
        State_1.gameObject.SetActive(false);
        State_2.gameObject.SetActive(true);

        State_2.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(257);
        State_2.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(258) + "\n" + DescFormat.GetWorldStockDesc(259);


        if (hero.MoveState.StartPlaceID != -1)
        {
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
        }
        else
        {
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        }

       
    }

    /// <summary>
    /// The branches match the labels set by InitState_1 and InitState_2: cancel travel, insert an
    /// item, view a finished result, or just close.
    /// </summary>
    private void OnClickBtn()
    {
        if (hero.MoveState.StartPlaceID == -1)
        {
            if (ThisExplorationSchedule.IsPutInTracker == false)
            {
                CSV.riddle_pattern_def riddle_pattern_Data = CSV.riddle_pattern_def.Get(1);
                int propNum = BackpackModule.GetPropNum(riddle_pattern_Data.bio_track_item_type, riddle_pattern_Data.bio_track_item_id);
                // With no item in the backpack, only a floating hint appears and nothing is
                // consumed.
                if (propNum > 0)
                {
                    BackpackModule.DeleteProp(riddle_pattern_Data.bio_track_item_type, riddle_pattern_Data.bio_track_item_id, 1);
                    ThisExplorationSchedule.IsPutInTracker = true;
                    // Saved as the decimal string of the world time, which InitState_1 and this
                    // method read back with long.Parse.
                    ThisExplorationSchedule.PutInTrackerTime = string.Empty + winfo.TheWorldTimeLong;

                    InitState_1();
                }
                else
                {
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(271));
                }

            }
            else if (ThisExplorationSchedule.IsViewTrackerResult == false)
            {
                long passMark = CSV.riddle_pattern_def.Get(1).bio_track_time * 3600 - (winfo.TheWorldTimeLong - long.Parse(ThisExplorationSchedule.PutInTrackerTime));
                if (passMark <= 0)
                {
                    // Showing state 2 hides State_1, which stops Update from redrawing the
                    // countdown.
                    InitState_2();
                    ThisExplorationSchedule.IsViewTrackerResult = true;
                    TaskbarModule.UpdateTaskbarState_Type101();

                    // Sent only when the result is first viewed, since IsViewTrackerResult is now
                    // true and later clicks take the closing branch.
                    TalkingDataMoudle.GameEventMonitor("生态追踪仪_完成");
                    TalkingDataMoudle.GameEventMonitor("召唤巨型蜥蜴_开启");
                }
                else
                {
                    LoadPanel.ClosePanel(name);
                }
            }
            else
            {
                LoadPanel.ClosePanel(name);
            }
        }
        else
        {
            // Resets the player state and sets the destination to -1, the value tested above as
            // "not travelling", then closes.
            Hero.SetPlayerState(PlayerState.None);
            Hero.SetMoveDestination(-1);
            LoadPanel.ClosePanel(name);
        }
    }

    private void OnClickRet()
    {
        LoadPanel.ClosePanel(name);
    }

    void Update()
    {
        // Keeps the countdown live while state 1 is visible and an item has been inserted; before
        // insertion nothing on it changes over time.
        if (State_1.gameObject.activeSelf == true)
        {
            if (ThisExplorationSchedule.IsPutInTracker == true)
            {
                InitState_1();
            }
        }
    }
}
