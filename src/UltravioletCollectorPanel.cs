/*
 * Lets the player collect sunlight at the current in-game hour. Every frame, UpdateTime shows the
 * world clock and either the current hour or the hour already stored in CollectSunshine_Hour,
 * where -1 means none. Collecting is allowed only from hour 8 to 15. The hour is captured on click
 * and confirmed in a secondary dialog, after which a progress bar fills over about five seconds of
 * real time. On completion the hour is saved, fog dispersal starts if it matches Sunshine_Hour,
 * the taskbar is updated and Init resets the UI.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

//==============================
//紫外线收集器
//==============================

public class UltravioletCollectorPanel : MonoBehaviour {

    private Text TitleText;
    private Transform CenterTrans;
    private Button CollectBtn;
    private Button RetBtn;

    private Transform SecondaryUITrans;
    private Button SecondaryTrueBtn;
    private Button SecondaryCancelBtn;

    private Transform ProgressTrans;

    private WorldBaseInfo WorldInfor;
    private ExplorationSchedule ThisExplorationSchedule;
    /// <summary>
    /// Data and UI references are fetched here and Init runs last; Update relies on CenterTrans,
    /// ProgressTrans and WorldInfor being set.
    /// </summary>
    void Start()
    {
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        WorldInfor = PlayerData.Me.GetWorldInfo();

        TitleText = transform.Find("Title").GetComponent<Text>();
        CenterTrans = transform.Find("Center");
        SecondaryUITrans = transform.Find("SecondaryUI");
        ProgressTrans = transform.Find("Progress");
        CollectBtn = transform.Find("CollectBtn").GetComponent<Button>();
        SecondaryTrueBtn = SecondaryUITrans.Find("True").GetComponent<Button>();
        SecondaryCancelBtn = SecondaryUITrans.Find("False").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        CollectBtn.onClick.AddListener(OnClickCollect);
        SecondaryTrueBtn.onClick.AddListener(OnClickSecondaryTrueBtn);
        SecondaryCancelBtn.onClick.AddListener(OnClickSecondaryCancelBtn);
        RetBtn.onClick.AddListener(OnClickRet);

        Init();
    }

    private void Init()
    {
        CollectBtn.gameObject.SetActive(true);
        TitleText.text = DescFormat.GetDesc(CSV.riddle_def.Get(4).riddle_name);
        CenterTrans.Find("1").GetComponent<Text>().text = DescFormat.GetDesc(CSV.riddle_def.Get(4).riddle_desc); 


        // Converts seconds into the day to whole hours: world time 123456 gives 123456 % 86400 =
        // 37056, and 37056 / 3600 = 10.
        long Hour = WorldInfor.TheWorldTimeLong % 86400 / 3600;
        CenterTrans.Find("2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(290) + TimeFormat.GetTimeFormat_1(WorldInfor.TheWorldTimeLong, "时分", ":");
        string hintText = string.Empty;
        // A stored hour of 0 or more replaces the live hour in the line below, so after a
        // collection the panel shows the collected hour.
        if (ThisExplorationSchedule.CollectSunshine_Hour >= 0)
        {
            hintText = DescFormat.GetWorldStockDesc(296);
            Hour = ThisExplorationSchedule.CollectSunshine_Hour;
        }
        else
        {
            hintText = DescFormat.GetWorldStockDesc(295);
        }
        CenterTrans.Find("3").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(291), Hour) + DescFormat.GetWorldStockDesc(49) + hintText + DescFormat.GetWorldStockDesc(50);

        CollectBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(292);

        ProgressTrans.gameObject.SetActive(false);
        SecondaryUITrans.gameObject.SetActive(false);
    }

    private void InitSecondaryUI()
    {
        SecondaryUITrans.gameObject.SetActive(true);
        SecondaryUITrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(292);
        long Hour = WorldInfor.TheWorldTimeLong % 86400 / 3600;

        string text = string.Empty;
        // -1 means nothing has been collected yet; otherwise the text names both the previously
        // collected hour and the current one.
        if (ThisExplorationSchedule.CollectSunshine_Hour == -1)
        {
            text = string.Format(DescFormat.GetWorldStockDesc(293), Hour);

        }
        else
        {
            text = string.Format(DescFormat.GetWorldStockDesc(294), ThisExplorationSchedule.CollectSunshine_Hour, Hour);
        }
        SecondaryUITrans.Find("Desc").GetComponent<Text>().text = text;
        SecondaryTrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        SecondaryCancelBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    /// <summary>
    /// The hour captured when Collect is pressed. This is the value stored, even if the world clock
    /// moves into another hour while the dialog or progress bar is up.
    /// </summary>
    int CollectHour = 0;
    private void OnClickCollect()
    {
        long Hour = WorldInfor.TheWorldTimeLong % 86400 / 3600;
        // The range is inclusive: hour 15 is accepted, while hours 7 and 16 only show a floating
        // hint.
        if (Hour >= 8 && Hour <= 15)
        {
            CollectHour = (int)Hour;
            InitSecondaryUI();
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(313));
        }
        
    }

    private void OnClickSecondaryTrueBtn()
    {
        IsCollecting = true;
        ProgressTrans.gameObject.SetActive(true);
        ProgressTrans.Find("Image").GetComponent<Image>().fillAmount = 0;
        ProgressTrans.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(297);
        // Hiding the Collect button stops a second collection from starting while the bar is
        // filling.
        CollectBtn.gameObject.SetActive(false);
        SecondaryUITrans.gameObject.SetActive(false);
    }

    private void OnClickSecondaryCancelBtn()
    {
        SecondaryUITrans.gameObject.SetActive(false);
    }

    private void OnClickRet()
    {
        LoadPanel.ClosePanel(name);
    }

    private bool IsCollecting = false;

    void Update()
    {
        UpdateCollectProgress();
        UpdateTime();
    }

    private void UpdateCollectProgress()
    {
        if (IsCollecting == true)
        {
            // Adding a fifth of each frame's seconds fills the bar from 0 to 1 in about five
            // seconds; for example, 60 frames at 1/60 s add 0.2.
            ProgressTrans.Find("Image").GetComponent<Image>().fillAmount += Time.deltaTime / 5;

            if (ProgressTrans.Find("Image").GetComponent<Image>().fillAmount >= 1)
            {
                IsCollecting = false;
                // The collected hour is stored whether or not it matches Sunshine_Hour; only a
                // match sets the dispersal fields.
                ThisExplorationSchedule.CollectSunshine_Hour = CollectHour;
                // The sunlight of the hour that the digital console shows drives the fog off the
                // bridge for the riddle's dispel_mist_time hours.
                if (CollectHour == ThisExplorationSchedule.Sunshine_Hour)
                {
                    ThisExplorationSchedule.IsDisperse = true;
                    ThisExplorationSchedule.DisperseStartTime = string.Empty + WorldInfor.TheWorldTimeLong;
                    ThisExplorationSchedule.DisperseContinueTime = CSV.riddle_def.Get(4).dispel_mist_time;
                }
                TaskbarModule.UpdateTaskbarState_Type104_109(104);
                // Runs after the state change, so the hour line shows the stored hour, the
                // progress bar and dialog are hidden and Collect is visible again.
                Init();
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(567));
            }
            
         
        }
    }

    private void UpdateTime()
    {
        // Rewrites rows "2" and "3" every frame with the same logic as Init, so the clock and the
        // hour line stay current while the panel is open.
        CenterTrans.Find("2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(290) + TimeFormat.GetTimeFormat_1(WorldInfor.TheWorldTimeLong, "时分", ":");

        long Hour = WorldInfor.TheWorldTimeLong % 86400 / 3600;
        string hintText = string.Empty;
        if (ThisExplorationSchedule.CollectSunshine_Hour >= 0)
        {
            hintText = DescFormat.GetWorldStockDesc(296);
            Hour = ThisExplorationSchedule.CollectSunshine_Hour;
        }
        else
        {
            hintText = DescFormat.GetWorldStockDesc(295);
        }
        CenterTrans.Find("3").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(291), Hour) + DescFormat.GetWorldStockDesc(49) + hintText + DescFormat.GetWorldStockDesc(50);
    }
}
