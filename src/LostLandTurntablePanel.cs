/*
 * Runs a reward wheel for one lost-land event. Init reads the event entry and its raffle table,
 * fills in the wheel icons and pre-rolls the winning slot. A button press starts a spin while free
 * spins remain. Otherwise it goes through a diamond confirmation or a shop prompt, or it removes
 * the event once all paid retries are used. Update turns the pointer, slows it and stops it only
 * over the pre-rolled slot, and then Reward grants that item, updates the counters and text, and
 * rolls the next slot. The shared eventInfo object is changed in place, and Init must run before
 * any click or spin.
 */
using Client;
using ClientFramework;
using ClientService;
using CSV;
using Net;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LostLandTurntablePanel : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake, so other code can reach the most recently created wheel panel.
    /// </summary>
    public static LostLandTurntablePanel Me
    {
        get { return ms_me; }
    }

    private Transform roolPointer;
    /// <summary>
    /// Pointer speed in degrees per second, since Update scales it by Time.deltaTime; a spin ends
    /// when it reaches zero or below.
    /// </summary>
    private float initSpeed;
    private Button TrueBtn;
    private Button RetBtn;
    private Text TitleText;
    private Text RewardText;
    private Text TimesText;

    private LostLandInfo ThisLostLandInfo;
    private int UsedTimes; //玩家已使用钻石抽奖的次数
    private lostland_event_def lostland_Event_Def;
    private Transform ConfirmedUI;
    private Transform GoToShopUI;
    private GameSystem GSystem;

    private static LostLandTurntablePanel ms_me;
    private void Awake()
    {
        ms_me = this;
        ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        GSystem = PlayerData.Me.GetGSystem();
        // Local copy of the hint preference. The dialog checkbox edits only this copy, and it is
        // written back to GSystem when the dialog is closed with either button.
        IsNeedShowRaffleHint = GSystem.IsNeedShowRaffleHint;
        roolPointer = transform.Find("Turntable/Image");
        TitleText = transform.Find("Title").GetComponent<Text>();
        TimesText = transform.Find("LuckyDrawTimes").GetComponent<Text>();
        RewardText = transform.Find("Scroll View/Viewport/Content/RewardDesc").GetComponent<Text>();
        ConfirmedUI = transform.Find("ConfirmedUI");
        GoToShopUI = transform.Find("GoToShopUI");
        TrueBtn = transform.Find("True").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
    }

    private void Start()
    {
        TrueBtn.onClick.AddListener(OnButtonClick);
        RetBtn.onClick.AddListener(OnClose);
    }

    private int EventIndex; //事件索引
    private EventInfo eventInfo;
    /// <summary>
    /// index selects an entry of the current lost-land EventList; later removal and closing use the
    /// same index.
    /// </summary>
    public void Init(int index)
    {
        EventIndex = index;
        eventInfo = ThisLostLandInfo.EventList[index];

        lostland_Event_Def = CSV.lostland_event_def.Get(eventInfo.ID);

        TitleText.text = DescFormat.GetWorldStockDesc(1151);
        TimesText.text = DescFormat.GetWorldStockDesc(1152) + eventInfo.UseTimes;
        // Example: with event_paras1[0] = 3 and UseTimes = 1, two spins are counted as done, so
        // the next log line is numbered 3.
        UsedTimes = (int)lostland_Event_Def.event_paras1[0] - eventInfo.UseTimes;

        RewardText.text = eventInfo.RewardDesc;
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1122);

        // event_paras2[0] picks the raffle table. Slot images are named by their 1-based position
        // under Turntable, so child "1" shows item_types[0]/item_ids[0].
        raffle_def raffle = CSV.raffle_def.Get((int)lostland_Event_Def.event_paras2[0]);
        for (int i = 0; i < raffle.item_types.Length; i++)
        {
            transform.Find("Turntable/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(raffle.item_types[i], raffle.item_ids[i]);
        }
        //每次点击扣除的钻石
        transform.Find("Price").gameObject.SetActive(false);

        // 初始化随机奖励掉落
        InitRewardIndex();
    }

    private int rewardIndex = 0;    //中奖物品下标
    //随机奖励掉落
    private void InitRewardIndex()
    {
        raffle_def raffle = CSV.raffle_def.Get((int)lostland_Event_Def.event_paras2[0]);
        // The int overload excludes the upper bound, so roll is 1..9999. drop_rand_pos is read as
        // rising thresholds, and the first one above roll wins. Example: thresholds 2000, 5000,
        // 10000 with roll 4200 gives index 1. If no threshold is above roll, rewardIndex keeps its
        // previous value.
        int roll = UnityEngine.Random.Range(1, 10000);
        for (int i = 0; i < raffle.drop_rand_pos.Length; i++)
        {
            if (roll < raffle.drop_rand_pos[i])
            {
                rewardIndex = i;
                break;
            }
        }
    }

    /// <summary>
    /// ST is Time.time at spin start, and runTime is how many seconds pass before the pointer may
    /// stop at once.
    /// </summary>
    private float ST;
    private float runTime;

    /// <summary>
    /// 外部调用：开始钻石抽奖转动
    /// </summary>
    public void UpdateState()
    {
        // Starts the pointer like the free-spin branch of OnButtonClick and reports one diamond
        // draw costing raffle.diamonds to TalkingData. The int Range call makes runTime 2 or 3
        // seconds.
        raffle_def raffle = CSV.raffle_def.Get((int)lostland_Event_Def.event_paras2[0]);
        initSpeed = UnityEngine.Random.Range(500, 1000);
        isPause = false;
        ST = Time.time;
        runTime = UnityEngine.Random.Range(2, 4);

        TalkingDataMoudle.GamePurchaseMonitor("迷失之地轮盘钻石抽取", 1, raffle.diamonds);
    }

    private float changeSpeed = 2.5f;
    private bool isPause = true;
    //点击转盘按钮
    public void OnButtonClick()
    {
        // Clicks during a spin are ignored, because isPause stays false until Update stops the
        // pointer.
        if (isPause)
        {
            raffle_def raffle = CSV.raffle_def.Get((int)lostland_Event_Def.event_paras2[0]);
            // Free spins start at once. With none left, paid retries are offered until
            // DiamondsTimes reaches retry_times; after that, a click removes the event and closes
            // the panel.
            if (eventInfo.UseTimes > 0)
            {
                initSpeed = UnityEngine.Random.Range(500, 1000);
                isPause = false;
                ST = Time.time;
                runTime = UnityEngine.Random.Range(2, 4);
            }
            else
            {
                if (eventInfo.DiamondsTimes < raffle.retry_times)
                {
                    if (GSystem.IsNeedShowRaffleHint && !GSystem.IsHaveShowRaffleHint)  //确认是否弹出提示
                    {
                        InitConfirmedUI();
                    }
                    else
                    {
                        // Only a balance strictly above the price is deducted here. Exactly
                        // raffle.diamonds opens the shop prompt. Deducting does not move the
                        // pointer; a paid spin starts through UpdateState.
                        if (PlayerData.Me.GetGProperty().Diamond > raffle.diamonds) //点击抽奖能否扣除钻石
                        {
                            BackpackModule.DeleteDiamond(raffle.diamonds, DiamondBuyType.迷失之地轮盘钻石抽取);
                        }
                        else
                        {
                            InitGoToShopUI();
                        }
                    }
                }
                else
                {
                    LostLandModule.DeleteEvent(EventIndex);
                    LoadPanel.ClosePanel(gameObject);
                }
            }
        }
    }

    //点击物品查看
    public void OnClickItem(GameObject btn)
    {
        // Item buttons are named by their 1-based slot number, so a button named "3" reads raffle
        // index 2. A non-numeric name makes int.Parse throw.
        int index = int.Parse(btn.name) - 1;

        raffle_def raffle = CSV.raffle_def.Get((int)lostland_Event_Def.event_paras2[0]);
        int type = raffle.item_types[index];
        int id = raffle.item_ids[index];
        int num = raffle.item_nums[index];
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(type, id, num, false);
    }
    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
        // When no free spins remain, closing removes the event even if paid retries are still
        // left.
        if (eventInfo.UseTimes <= 0)
        {
            LostLandModule.DeleteEvent(EventIndex);
        }
    }
    //转盘奖品奖励
    private void Reward()
    {
        //先消耗免费抽奖次数再消耗钻石
        if (eventInfo.UseTimes > 0)
        {
            eventInfo.UseTimes--;
        }
        else
        {
            eventInfo.DiamondsTimes++;
        }
        // Keeps the log numbering in step with the table total set up in Init.
        UsedTimes++;
        Debug.Log(rewardIndex);
        raffle_def raffle = CSV.raffle_def.Get((int)lostland_Event_Def.event_paras2[0]);

        int type = raffle.item_types[rewardIndex];
        int id = raffle.item_ids[rewardIndex];
        int num = raffle.item_nums[rewardIndex];
        LostLandModule.LostLandPropDrop(type, id, num);

        // With paid retries left, the counter shows the retries remaining, for example retry_times
        // 3 and DiamondsTimes 1 shows 2. Otherwise it shows the free spins left.
        if (eventInfo.UseTimes <= 0 && eventInfo.DiamondsTimes < raffle.retry_times)
        {
            int times = raffle.retry_times - eventInfo.DiamondsTimes;
            TimesText.text = DescFormat.GetWorldStockDesc(1287) + times;
        }
        else
        {
            TimesText.text = DescFormat.GetWorldStockDesc(1152) + eventInfo.UseTimes;
        }
        // Appends a numbered line to the event's RewardDesc, so the history is shown again when
        // Init reopens this event.
        eventInfo.RewardDesc += string.Format(DescFormat.GetWorldStockDesc(1121), UsedTimes) + DescFormat.GetWorldStockDesc(45) + PropModule.GetPropName(type, id) + "*" + num + "\n";
        RewardText.text = eventInfo.RewardDesc;
        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1171) + PropModule.GetPropName(type, id) + "*" + num);
        transform.Find("Price").gameObject.SetActive(false);
        // A new slot is rolled only when another spin is possible. When retries are exhausted only
        // the button label changes, and the next click removes the event.
        if (eventInfo.UseTimes <= 0)
        {
            if (eventInfo.DiamondsTimes < raffle.retry_times)
            {
                transform.Find("Price").gameObject.SetActive(true);
                InitRewardIndex();
                TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1288);
                transform.Find("Price").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1289) + raffle.diamonds;
            }
            else
            {
                TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
            }
        }
        else
        {
            InitRewardIndex();
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1122);
        }
    }

    private void InitConfirmedUI()
    {
        // Set before the dialog is shown, so OnButtonClick goes straight to the diamond check on
        // later paid clicks.
        GSystem.IsHaveShowRaffleHint = true;
        raffle_def raffle = CSV.raffle_def.Get((int)lostland_Event_Def.event_paras2[0]);
        ConfirmedUI.gameObject.SetActive(true);
        ConfirmedUI.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(689);
        ConfirmedUI.Find("Desc").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(1290), raffle.diamonds);
        ConfirmedUI.Find("Hint/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1291);
        // An active checkmark means the hint should not be shown again, matching
        // IsNeedShowRaffleHint being false; OnClickHintBtn toggles both together.
        if (IsNeedShowRaffleHint)
        {
            ConfirmedUI.Find("Hint/Button/Image").gameObject.SetActive(false);
        }
        else
        {
            ConfirmedUI.Find("Hint/Button/Image").gameObject.SetActive(true);
        }
        ConfirmedUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        ConfirmedUI.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    public void OnClickConfirmedUIFalse()
    {
        ConfirmedUI.gameObject.SetActive(false);
        GSystem.IsNeedShowRaffleHint = IsNeedShowRaffleHint;
    }

    public void OnClickConfirmedUITrue()
    {
        raffle_def raffle = CSV.raffle_def.Get((int)lostland_Event_Def.event_paras2[0]);
        ConfirmedUI.gameObject.SetActive(false);
        GSystem.IsNeedShowRaffleHint = IsNeedShowRaffleHint;
        // Confirming repeats the same strict balance check as OnButtonClick.
        if (PlayerData.Me.GetGProperty().Diamond > raffle.diamonds) //点击抽奖能否扣除钻石
        {
            BackpackModule.DeleteDiamond(raffle.diamonds, DiamondBuyType.迷失之地轮盘钻石抽取);
        }
        else
        {
            InitGoToShopUI();
        }
    }

    // 是否在转盘抽取时弹出确认提示框
    private bool IsNeedShowRaffleHint = true;

    public void OnClickHintBtn(GameObject btn)
    {
        Transform img = btn.transform.Find("Image");
        if (img.gameObject.activeSelf)
        {
            img.gameObject.SetActive(false);
            IsNeedShowRaffleHint = true;
        }
        else
        {
            img.gameObject.SetActive(true);
            IsNeedShowRaffleHint = false;
        }
    }

    private void InitGoToShopUI()
    {
        GoToShopUI.gameObject.SetActive(true);
        ConfirmedUI.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(689);
        GoToShopUI.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1292);
        GoToShopUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
        GoToShopUI.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    public void OnClickGoToShopUIFalse()
    {
        GoToShopUI.gameObject.SetActive(false);
    }

    public void OnClickGoToShopUITrue()
    {
        GoToShopUI.gameObject.SetActive(false);
        LoadPanel.AddPanel("ShopPanel");
        ShopPanel.Me.Init(5, 1);
    }

    void Update()
    {
        if (!isPause)
        {
            // A negative z axis turns the pointer clockwise at initSpeed degrees per second.
            roolPointer.Rotate(new Vector3(0, 0, -1) * initSpeed * Time.deltaTime);
            // After runTime, the pointer stops as soon as it lies in the winning sector. Each
            // sector spans 45 degrees, so z = 100 gives sector 2.
            if (Time.time - ST > runTime)
            {
                if (rewardIndex == (int)(roolPointer.localEulerAngles.z / 45))
                {
                    initSpeed = 0;
                }
            }
            else
            {
                // Before runTime, speed drops by 2.5 per frame down to 50. Below that it drops by
                // 5 only while the pointer is over the winning sector, so it can stop there early.
                if (initSpeed > 50)
                {
                    initSpeed -= changeSpeed;
                }
                else if (initSpeed <= 50)
                {
                    if (rewardIndex == (int)(roolPointer.localEulerAngles.z / 45))
                    {
                        initSpeed -= changeSpeed * 2;
                    }
                }
            }
            // Setting isPause lets clicks through again, and Reward runs once per completed spin.
            if (initSpeed <= 0)
            {
                isPause = true;
                Reward();
            }
        }
    }
}
