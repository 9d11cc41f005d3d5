/*
 * Runs the in-game shop window: Init(tab, subtab) shows exactly one of the ten content panes under
 * Content/1..10 and fills it from CSV tables and ShopModule.GetShopInfo. Buy buttons open a
 * confirmation dialog, and its accept handler either starts a real-money payment through a
 * platform bridge, spends diamonds through a server call, or deducts gold and grants drops
 * locally. The selection state is shared by every handler: ClickTips and ClickTipsType pick the
 * page, ShopType is derived from them, ShopID is the selected row, and BuyNum, ShopCurrencyType
 * and ShopPrice are written when a dialog opens and read when it is accepted. Awake must run
 * before Start, and Init must run before any buy handler. Update then refreshes countdowns, the
 * VIP pane and the gold and diamond display every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Assets.Scripts.NetServices;

public class ShopPanel : MonoBehaviour
{
    // Pages of Init: 4 is the appearance mall (system_mall_appear_def).
    public enum EShopPageID
    {
        HomeMall = 4,
    }

    /// <summary>
    /// First-level tab, 1 to 5, parsed from the clicked tab button's name in OnClickTips; Init,
    /// GetShopType and most handlers branch on it.
    /// </summary>
    int ClickTips = 0;//ID
    /// <summary>
    /// Second-level tab, parsed from the top-tag button name; reset to 1 whenever the first-level
    /// tab changes.
    /// </summary>
    int ClickTipsType = 0;//类型
    /// <summary>
    /// Shop category passed as the first argument to every ShopModule and PurchaseDropModule
    /// lookup; recomputed by GetShopType in Init, but OnClickBuyPackage overwrites it with
    /// PackageType until the next Init.
    /// </summary>
    int ShopType = 0;//商店类型
    /// <summary>
    /// Currently selected row id. 0 means "nothing chosen yet", and the list builders then take the
    /// first listed row. The tab handlers reset it to 0, while Init alone keeps it, so a refresh
    /// preserves the selection.
    /// </summary>
    int ShopID = 0;           //物品ID
    /// <summary>
    /// Quantity for the pane 4 purchase. InitContentType_4_Right resets it to 1, and the Buy_4
    /// handlers replace it with the value the input helper returns.
    /// </summary>
    int ShopNum = 0;          //当前购买数量
    /// <summary>
    /// Remaining purchasable amount for the selected pane 4 row; 1000000 is the sentinel for "no
    /// limit" and selects the unlimited label.
    /// </summary>
    int ShopMaxNum = 0;       //最大购买数量
    /// <summary>
    /// Seconds from 1970-01-01 to the time TimeFormat.GetBeijingTime returned at the last Init;
    /// UpdateShopUpdateTime adds the seconds elapsed since then to get a running clock.
    /// </summary>
    double NowBeijingTime = 0;//当前北京时间
    /// <summary>
    /// Pop-up dialogs and tab bars found under Content in Awake; Start hides most of them, and each
    /// Init*UI method activates its own.
    /// </summary>
    Transform PurchasedInfoUI;
    Transform OtherWayConfirmedUI;  //另一个方式确认界面
    Transform BuyAgainConfirmedUI;  //再次购买确认界面
    Transform AchievementUI;    //成就界面
    Transform ConfirmedUI;    //购买验证
    Transform BuyAccessUI;  //购买权限界面
    Transform PiggyBankLvUpUI;  //小猪储蓄罐升级界面
    Transform TopTrans;
    Transform TipsTrans;
    /// <summary>
    /// The ten content panes; every InitContentType_N method activates its own pane and deactivates
    /// all the others, so only one is visible at a time.
    /// </summary>
    Transform ContentType_1;
    Transform ContentType_2;
    Transform ContentType_3;
    Transform ContentType_4;
    Transform ContentType_5;
    Transform ContentType_6;
    Transform ContentType_7;
    Transform ContentType_8;
    Transform ContentType_9;
    Transform ContentType_10;
    GameProperty GProperty;//玩家信息
    WorldBaseInfo WorldInfo;
    FileShopInfo ThisFileShopInfo;
    HeroInfo hero;
    /// <summary>
    /// Day index taken once in Start; compared with the stored VIP gift day and piggy bank claim
    /// day to allow one claim per day.
    /// </summary>
    int NowDay;
    int MaxVIPGiftTimes = 20;
    InputField ContentType_4_Input;
    InputField ContentType_7_1_Input, ContentType_7_2_Input;
    /// <summary>
    /// Quantities for the two fixed chests on pane 7: _1 belongs to diamond-table row 101 and _2 to
    /// row 100.
    /// </summary>
    int BuyShopNum_7_1, BuyShopNum_7_2;
    /// <summary>
    /// Drop entries of the current limited offer, filled by InitContentType_3 and read by
    /// OnClickMaterial when the first-level tab is not 1.
    /// </summary>
    List<string> DropInfoList;
    private static ShopPanel ms_me;
    /// <summary>
    /// Time.time when Init last ran; subtracting it from the current Time.time gives the seconds
    /// spent on the panel since NowBeijingTime was taken.
    /// </summary>
    float IntoPanelST;
    GameSystem GSystem;
    /// <summary>
    /// Selected package on pane 10; 0 lets InitContentType10_Item pick the first package it adds,
    /// and the value survives tab changes.
    /// </summary>
    int ClickPackageID;
    /// <summary>
    /// Remaining buys for the selected package from GetMaxBuyNum: negative means unlimited and 0
    /// means sold out; OnClickBuyPackage checks it.
    /// </summary>
    int MaxPackageNum;
    /// <summary>
    /// Level shown in the decoration preview, derived from the building id as (ID - 1000) / 100 + 1
    /// and stepped by the left/right arrow handlers.
    /// </summary>
    int DecorateLv = 1;
    /// <summary>
    /// Shop type used for all package lookups on pane 10; OnClickBuyPackage copies it into ShopType
    /// so that the shared confirm path reads the package tables.
    /// </summary>
    int PackageType = 9;

    public static ShopPanel Me
    {
        // Single live instance, set in Awake; other panels reach the shop through it, and it holds
        // whichever ShopPanel woke last.
        get { return ms_me; }
    }
    void Awake()
    {
        // Registers the singleton before anything else, so that external callers reaching Me
        // during this frame already see this panel.
        ms_me = this;
        // Every child path is looked up once here; the rest of the class assumes these transforms
        // exist and will throw NullReferenceException if a path is missing from the prefab.
        PurchasedInfoUI = transform.Find("Content/PurchasedInfoUI");
        ConfirmedUI = transform.Find("Content/ConfirmedUI");//购买验证界面
        OtherWayConfirmedUI = transform.Find("Content/OtherWayConfirmedUI");
        BuyAgainConfirmedUI = transform.Find("Content/BuyAgainConfirmedUI");
        AchievementUI = transform.Find("Content/AchievementHintUI");
        BuyAccessUI = transform.Find("Content/BuyAccessUI");
        PiggyBankLvUpUI = transform.Find("Content/PiggyBankLvUpUI");
        TopTrans = transform.Find("Content/Top");
        TipsTrans = transform.Find("Content/Tips");
        ContentType_1 = transform.Find("Content/1");
        ContentType_2 = transform.Find("Content/2");
        ContentType_3 = transform.Find("Content/3");
        ContentType_4 = transform.Find("Content/4");
        ContentType_5 = transform.Find("Content/5");
        ContentType_6 = transform.Find("Content/6");
        ContentType_7 = transform.Find("Content/7");
        ContentType_8 = transform.Find("Content/8");
        ContentType_9 = transform.Find("Content/9");
        ContentType_10 = transform.Find("Content/10");
        // The player data objects are cached once; handlers mutate them directly (gold, diamonds,
        // unlock lists), so the changes land in the shared player state.
        GProperty = PlayerData.Me.GetGProperty();
        WorldInfo = PlayerData.Me.GetWorldInfo();
        GSystem = PlayerData.Me.GetGSystem();
        ThisFileShopInfo = PlayerData.Me.GetThisFileShopInfo();
        hero = PlayerData.Me.GetHero();

        // Quantity input fields for pane 4 and both pane 7 slots, handed to InputStringFormat by
        // the Buy_* handlers.
        ContentType_4_Input = ContentType_4.Find("Right/SetNum/InputField").GetComponent<InputField>();
        ContentType_7_1_Input = ContentType_7.Find("1/SetNum/InputField").GetComponent<InputField>();
        ContentType_7_2_Input = ContentType_7.Find("2/SetNum/InputField").GetComponent<InputField>();
    }
    // Use this for initialization
    void Start()
    {
        // Today's day index, used later by the VIP gift and piggy bank once-per-day checks.
        NowDay = TimeFormat.GetNowDay();
        // Canvas height picks the vertical offset: below 634 units the content sits at y 0,
        // otherwise it is lowered by 23; x is -28 in both cases.
        float a = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
        if (a < 634)
        {
            transform.Find("Content").localPosition = new Vector3(-28, 0);
        }
        else
        {
            transform.Find("Content").localPosition = new Vector3(-28, -23);
        }
        // The dialogs start hidden, so the first Init shows only the selected pane.
        ConfirmedUI.gameObject.SetActive(false);
        PurchasedInfoUI.gameObject.SetActive(false);
        BuyAccessUI.gameObject.SetActive(false);
        OtherWayConfirmedUI.gameObject.SetActive(false);
        BuyAgainConfirmedUI.gameObject.SetActive(false);
        AchievementUI.gameObject.SetActive(false);
        // Tab labels only depend on the description table, so they are set once here rather than
        // on every Init.
        SetTagsName();
    }
    /// <summary>
    /// Maps the tab pair to a shop category. For tab 1, subtab 1 gives 1, subtab 2 gives 3, subtab
    /// 4 gives 7, and any other subtab gives 2. Tabs 2, 3, 4 and 5 give 2, 4, 5 and 6, and anything
    /// else gives 0. For example, tab 1 with subtab 4 returns 7, which is the type
    /// InitPurchasedInfoUI also queries for limited goods.
    /// </summary>
    int GetShopType()
    {
        if (ClickTips == 1)
        {
            if (ClickTipsType == 1)
            { return 1; }
            else if (ClickTipsType == 2)
            { return 3; }
            else if (ClickTipsType == 4)
            { return 7; }
            else
            { return 2; }
        }
        else if (ClickTips == 2)
        {
            return 2;
        }
        else if (ClickTips == 3)
        {
            return 4;
        }
        else if (ClickTips == 4)
        {
            return 5;
        }
        else if (ClickTips == 5)
        {
            return 6;
        }
        return 0;//防错代码
    }
    void SetTagsName()
    {
        // Labels the five first-level tabs with world-stock descriptions 424 to 428 (424 + i - 1
        // for i = 1..5).
        for (int i = 1; i <= 5; i++)
        {
            TipsTrans.Find(i + "/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(424 + i - 1);
        }
    }
    /// <summary>
    /// Labels and shows the top tags for the current tab, then hides the unused ones. Each tab sets
    /// a starting description id Talk and a count n, and tags 1..n get Talk, Talk+1 and so on. Tab
    /// 3 gives 435..438, tab 4 gives 439..442, and tab 5 falls through to one tag labelled 443.
    /// Tabs 1 and 2 then overwrite or add some tags individually.
    /// </summary>
    void SetTopTagsName()
    {
        int n = 1;
        int Talk = 443;
        if (ClickTips == 1)
        {
            Talk = 429;
            n = 4;
        }
        else if (ClickTips == 2)
        {
            Talk = 434;
            n = 1;
        }
        else if (ClickTips <= 4)
        {
            // Tabs 3 and 4 share this formula: tab 3 starts at 435 and tab 4 at 435 + 4 = 439,
            // each with four tags.
            Talk = 435 + 4 * (ClickTips - 3);
            n = 4;
        }
        for (int i = 1; i <= n; i++)
        {
            TopTrans.Find("Tips/" + i).gameObject.SetActive(true);
            TopTrans.Find("Tips/" + i + "/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(Talk + i - 1);
        }
        // Tab 2 first gets one tag (434), then tags 2 to 4 are set to 771, 859 and 433 and n
        // becomes 4. Tab 1 keeps 430 to 432 on tags 2 to 4, has tag 1 relabelled to 1358, and
        // gains a fifth tag labelled 1072.
        if (ClickTips == 2)
        {
            n = 4;
            TopTrans.Find("Tips/" + 2).gameObject.SetActive(true);
            TopTrans.Find("Tips/" + 2 + "/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(771);
            TopTrans.Find("Tips/" + 3).gameObject.SetActive(true);
            TopTrans.Find("Tips/" + 3 + "/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(859);
            TopTrans.Find("Tips/" + 4).gameObject.SetActive(true);
            TopTrans.Find("Tips/" + 4 + "/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(433);
        }
        else if (ClickTips == 1)
        {
            n = 5;
            TopTrans.Find("Tips/" + 5).gameObject.SetActive(true);
            TopTrans.Find("Tips/" + 5 + "/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1072);
            TopTrans.Find("Tips/" + 1 + "/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1358);
        }

        // Hides every tag after the last one used, up to the six tag slots; for example, tab 5
        // leaves tags 2 to 6 hidden.
        for (int i = n + 1; i <= 6; i++)
        {
            TopTrans.Find("Tips/" + i).gameObject.SetActive(false);
        }
    }
    void SetTagsImage()
    {
        // Highlights the selected first-level tab with TagBG_2 and resets the other four to
        // TagBG_1; it must run after ClickTips is set.
        for (int i = 1; i <= 5; i++)
        {

            if (i == ClickTips)
            {
                TipsTrans.Find(i + "").GetComponent<Image>().sprite = LoadSprite.GetCommen("TagBG_2");
            }
            else
            {
                TipsTrans.Find(i + "").GetComponent<Image>().sprite = LoadSprite.GetCommen("TagBG_1");
            }

        }
    }
    void SetTopTagsImage()
    {
        // Same highlighting for the six top tags, keyed on ClickTipsType, using Btn_2 and Btn_1.
        for (int i = 1; i <= 6; i++)
        {
            if (i == ClickTipsType)
            {
                TopTrans.Find("Tips/" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_2");
            }
            else
            {
                TopTrans.Find("Tips/" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_1");
            }
        }
    }
    /// <summary>
    /// Shows gold and diamonds in one of two layouts, depending on whether the parent rect is
    /// taller than 650. Update calls this every frame, so the numbers follow purchases without an
    /// explicit refresh.
    /// </summary>
    void SetProperty()
    {
        if (transform.parent.GetComponent<RectTransform>().sizeDelta.y > 650)
        {
            transform.Find("Content/Property/2").gameObject.SetActive(true);
            transform.Find("Content/Property/1").gameObject.SetActive(false);
            transform.Find("Content/Property/2/Gold/Num").GetComponent<Text>().text = "" + hero.Gold;
            transform.Find("Content/Property/2/Diamond/Num").GetComponent<Text>().text = "" + PlayerData.Me.GetGProperty().Diamond;
        }
        else
        {
            transform.Find("Content/Property/2").gameObject.SetActive(false);
            transform.Find("Content/Property/1").gameObject.SetActive(true);
            transform.Find("Content/Property/1/Gold/Num").GetComponent<Text>().text = "" + hero.Gold;
            transform.Find("Content/Property/1/Diamond/Num").GetComponent<Text>().text = "" + PlayerData.Me.GetGProperty().Diamond;
        }
    }
    /// <summary>
    /// Rebuilds the whole panel for a tab pair. It snapshots the clock, records the tabs, updates
    /// the tag sprites, derives ShopType, and only then builds a pane, because the builders look
    /// rows up by ShopType. ShopID is not touched here: the tab handlers clear it first, while
    /// refreshes after a purchase keep the current selection.
    /// </summary>
    public void Init(int TipsID, int TipsType)
    {
        System.DateTime currentTime = TimeFormat.GetBeijingTime(); //当前北京时间
        System.DateTime startTime = new System.DateTime(1970, 1, 1); // 当地时区
        // Tick difference divided into seconds. For example, a current time one day after
        // 1970-01-01 gives 86400.
        System.TimeSpan temp = new System.TimeSpan(currentTime.Ticks - startTime.Ticks);
        NowBeijingTime = temp.TotalSeconds;
        IntoPanelST = Time.time; //进入时的真实时间
        ClickTips = TipsID;
        ClickTipsType = TipsType;
        SetTagsImage();
        SetTopTagsImage();
        ShopType = GetShopType();
        // Branch table. Tab 1 gives pane 10, 6, 4, 3 or 2, or 9 for subtabs 1 to 5. Tab 2 gives
        // pane 5 for subtab 4 and pane 4 otherwise. Tab 3 gives pane 7 for subtab 1 and pane 4
        // otherwise. Tab 4 always gives pane 5, and tab 5 gives pane 8.
        if (ClickTips == 1)//装备
        {
            if (ClickTipsType == 1)//首充
            {
                InitContentType_10();
            }
            else if (ClickTipsType == 2)//VIP
            {
                InitContentType_6();
            }
            else if (ClickTipsType == 3)//钻石
            {
                InitContentType_4();
            }
            else if (ClickTipsType == 4)//限时
            {
                // Refreshes the limited-shop state first, so the open flag read on the next line
                // decides between the open offer (pane 3) and the cooldown view (pane 2).
                ShopModule.UpdateLimitShop();
                if (ThisFileShopInfo.LimitShopIsOpen)
                {
                    InitContentType_3();
                }
                else
                {
                    InitContentType_2();
                }
            }
            else if (ClickTipsType == 5)//储蓄
            {
                InitContentType_9();
            }
        }
        else if (ClickTips == 2)//基地
        {
            if (ClickTipsType == 4)
            {
                InitContentType_5();//界面5
            }
            else
            {
                InitContentType_4();
            }
        }
        else if (ClickTips == 3)//塌方
        {
            if (ClickTipsType == 1)
            {
                InitContentType_7();
            }
            else
            {
                InitContentType_4();
            }
        }
        else if (ClickTips == 4)//防御
        {
            InitContentType_5();
        }
        else if (ClickTips == 5)//插件
        {
            InitContentType_8();
        }
        // Labels are set after the pane is built; SetTopTagsName depends only on ClickTips.
        SetTopTagsName();
        SetProperty();
    }
    /// <summary>
    /// Cooldown view shown while the limited shop is closed: a countdown to reopening plus fixed
    /// texts.
    /// </summary>
    void InitContentType_2()//界面2
    {
        ContentType_1.gameObject.SetActive(false);
        ContentType_2.gameObject.SetActive(true);
        ContentType_3.gameObject.SetActive(false);
        ContentType_4.gameObject.SetActive(false);
        ContentType_5.gameObject.SetActive(false);
        ContentType_6.gameObject.SetActive(false);
        ContentType_7.gameObject.SetActive(false);
        ContentType_8.gameObject.SetActive(false);
        ContentType_9.gameObject.SetActive(false);
        ContentType_10.gameObject.SetActive(false);

        // Remaining cooldown in seconds is LimitShopCDTime hours minus the time since the stored
        // close time. For example, CD 24, close at 1000 and now at 4600 give 86400 - 3600 = 82800.
        // The close time is stored as a string, so long.Parse throws if it is not numeric. Here a
        // negative result is passed on unclamped, whereas Update clamps it to 0.
        long CloseTime = ThisFileShopInfo.LimitShopCDTime * 3600 - (WorldInfo.TheWorldTimeLong - long.Parse(ThisFileShopInfo.LimitShopCloseTime));
        string CloseTimeStr = TimeFormat.GetTimeFormat_2(CloseTime, "日时分", string.Empty);
        ContentType_2.Find("Time").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(405) + CloseTimeStr;
        ContentType_2.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(406);
        ContentType_2.Find("AttribInfoBtn").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(455);
        ContentType_2.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }
    /// <summary>
    /// Open limited offer: countdown, package name, prices and either an item description or up to
    /// six reward icons.
    /// </summary>
    void InitContentType_3()//界面3
    {
        ContentType_1.gameObject.SetActive(false);
        ContentType_2.gameObject.SetActive(false);
        ContentType_3.gameObject.SetActive(true);
        ContentType_4.gameObject.SetActive(false);
        ContentType_5.gameObject.SetActive(false);
        ContentType_6.gameObject.SetActive(false);
        ContentType_7.gameObject.SetActive(false);
        ContentType_8.gameObject.SetActive(false);
        ContentType_9.gameObject.SetActive(false);
        ContentType_10.gameObject.SetActive(false);

        // Row 1 of system_limit_time_def holds the opening length in hours, and the offer row
        // comes from the stored LimitShopID.
        CSV.system_limit_time_def LimitTimeStrat = CSV.system_limit_time_def.Get(1);
        CSV.system_limit_time_content LimitTimeContent = CSV.system_limit_time_content.Get(ThisFileShopInfo.LimitShopID);
        // Time left open is open_last_time hours minus the time since LimitShopOpenTime; the
        // arithmetic is the same as the cooldown in InitContentType_2.
        long OpenTime = LimitTimeStrat.open_last_time * 3600 - (WorldInfo.TheWorldTimeLong - long.Parse(ThisFileShopInfo.LimitShopOpenTime));
        string OpenTimeStr = TimeFormat.GetTimeFormat_2(OpenTime, "日时分", string.Empty);
        ContentType_3.Find("Time").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(407) + OpenTimeStr;
        ContentType_3.Find("Image/Text").GetComponent<Text>().text = DescFormat.GetDesc(LimitTimeContent.package_name);
        ContentType_3.Find("Value").GetComponent<Text>().text = DescFormat.GetDesc(LimitTimeContent.goods_favour_desc);
        ContentType_3.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(412) + LimitTimeContent.price;
        ContentType_3.Find("OriginalPrice/Text").GetComponent<Text>().text = DescFormat.GetDesc(LimitTimeContent.goods_favour_button);

        ContentType_3.Find("AttribInfoBtn").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(455);
        // goods_type 1 shows the Info block (name and description) instead of the reward grid;
        // InitPurchasedInfoUI lists exactly these offers later.
        if (LimitTimeContent.goods_type == 1)
        {
            ContentType_3.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(411);//如果是道具类型的话，奖励为空
            ContentType_3.Find("Reward").gameObject.SetActive(false);
            ContentType_3.Find("Info").gameObject.SetActive(true);
            ContentType_3.Find("Info/Name").GetComponent<Text>().text = DescFormat.GetDesc(LimitTimeContent.goods_name);
            ContentType_3.Find("Info/Desc").GetComponent<Text>().text = DescFormat.GetDesc(LimitTimeContent.goods_desc);

        }
        else
        {
            ContentType_3.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(410);
            ContentType_3.Find("Reward").gameObject.SetActive(true);
            ContentType_3.Find("Info").gameObject.SetActive(false);
            // The list is kept in the DropInfoList field so that OnClickMaterial can resolve a
            // clicked reward slot by its 1-based name.
            DropInfoList = DropModule.AnalysisDrop(LimitTimeContent.drop_id);
            if (DropInfoList != null)
            {
                for (int i = 0; i < DropInfoList.Count; i++)
                {
                    ContentType_3.Find("Reward/" + (i + 1)).gameObject.SetActive(true);
                    // Each entry holds three '|'-separated parts, and only the text after '=' in
                    // each is read, as type, id and count. For example, "a=3|b=20|c=5" yields type
                    // 3, id 20 and count 5. int.Parse throws on a malformed part.
                    string[] TotalArr = DropInfoList[i].Split('|');
                    int PropType = int.Parse(TotalArr[0].Split('=')[1]);
                    int PropID = int.Parse(TotalArr[1].Split('=')[1]);
                    int PropNum = int.Parse(TotalArr[2].Split('=')[1]);
                    ContentType_3.Find("Reward/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(PropType, PropID);
                    ContentType_3.Find("Reward/" + (i + 1) + "/Text").GetComponent<Text>().text = "" + PropNum;
                }
                // Hides the leftover slots up to six; the slots run from 1 to 6, so a drop list
                // longer than six has no slot for the extra entries.
                for (int i = DropInfoList.Count; i < 6; i++)
                {
                    ContentType_3.Find("Reward/" + (i + 1)).gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// List-and-detail pane. It clears previous item instances, adds one per matching table row,
    /// then fills the detail side for ShopID. Tab 2 subtabs 1, 2 and 3 take function-mall rows of
    /// mall_type 3, 4 and 5, tab 1 takes mall_type 1, and tab 3 takes diamond-mall rows whose
    /// goods_type equals the subtab. Only rows with is_disp 1 are shown.
    /// </summary>
    void InitContentType_4()//界面4
    {
        ContentType_1.gameObject.SetActive(false);
        ContentType_2.gameObject.SetActive(false);
        ContentType_3.gameObject.SetActive(false);
        ContentType_4.gameObject.SetActive(true);
        ContentType_5.gameObject.SetActive(false);
        ContentType_6.gameObject.SetActive(false);
        ContentType_7.gameObject.SetActive(false);
        ContentType_8.gameObject.SetActive(false);
        ContentType_9.gameObject.SetActive(false);
        ContentType_10.gameObject.SetActive(false);

        Transform ContentTrans = ContentType_4.Find("Left/Scroll View/Viewport/Content");
        Transform ItemTrans = ContentType_4.Find("Left/Item");
        // Removes earlier instances so that repeated Init calls do not stack duplicates.
        DeleteNoUsePanel.DeleteChild(ContentTrans, "");
        if (ClickTips == 2)
        {
            foreach (var Value in CSV.system_mall_function_def.ms_table)
            {
                if ((ClickTipsType == 1 && Value.Value.mall_type == 3)
                    || (ClickTipsType == 2 && Value.Value.mall_type == 4)
                    || (ClickTipsType == 3 && Value.Value.mall_type == 5))
                {
                    if (Value.Value.is_disp == 1)
                    {
                        // With no selection yet, the first displayed row in table enumeration
                        // order becomes selected; this must happen before the item is built so
                        // that it gets the highlighted sprite.
                        if (ShopID == 0)
                        {
                            ShopID = Value.Value.id;
                        }
                        InitContentType_4_Item(ContentTrans, ItemTrans, ShopType, Value.Value.id, Value.Value.drop_id);
                    }
                }
            }
        }
        else if (ClickTips == 1)
        {
            foreach (var Value in CSV.system_mall_function_def.ms_table)
            {
                if (Value.Value.mall_type == 1 && Value.Value.is_disp == 1)
                {
                    if (ShopID == 0)
                    {
                        ShopID = Value.Value.id;
                    }
                    InitContentType_4_Item(ContentTrans, ItemTrans, ShopType, Value.Value.id, Value.Value.drop_id);
                }
            }
        }
        else if (ClickTips == 3)
        {
            foreach (var Value in CSV.system_mall_diamond_def.ms_table)
            {
                if (Value.Value.goods_type == ClickTipsType && Value.Value.is_disp == 1)
                {
                    if (ShopID == 0)
                    {
                        ShopID = Value.Value.id;
                    }
                    InitContentType_4_Item(ContentTrans, ItemTrans, ShopType, Value.Value.id, Value.Value.drop_id);
                }
            }
        }
        // Runs after the list, because it needs the ShopID the loop may have chosen.
        InitContentType_4_Right();
    }
    /// <summary>
    /// Fills the detail side for ShopID. Field 6 of GetShopInfo is the purchase cap: if it is empty
    /// or at most 0, ShopMaxNum becomes the 1000000 sentinel. Otherwise the amount already bought
    /// is subtracted. For example, cap 5 with 2 bought leaves 3, shown through format text 582.
    /// </summary>
    void InitContentType_4_Right()
    {
        ShopNum = 1;
        string PropMaxNum = ShopModule.GetShopInfo(ShopType, ShopID, 6);
        if (PropMaxNum != string.Empty && int.Parse(PropMaxNum) > 0)
        {
            if (ClickTips == 3)
            {
                // Tab 3 counts purchases with GetExpendsBuyNum and the other tabs with GetBuyNum;
                // the item builder and OnClickBuyContent4 make the same split.
                ShopMaxNum = int.Parse(PropMaxNum) - PurchaseDropModule.GetExpendsBuyNum(ShopType, ShopID);
            }
            else
            {
                ShopMaxNum = int.Parse(PropMaxNum) - PurchaseDropModule.GetBuyNum(ShopType, ShopID);
            }
        }
        else
        {
            ShopMaxNum = 1000000;
        }
        ContentType_4.Find("Right/Name").GetComponent<Text>().text = ShopModule.GetShopInfo(ShopType, ShopID, 1);
        ContentType_4.Find("Right/Desc").GetComponent<Text>().text = ShopModule.GetShopInfo(ShopType, ShopID, 2);
        string MaxNum = string.Empty;
        if (ShopMaxNum == 1000000)
        {
            MaxNum = DescFormat.GetWorldStockDesc(581);
        }
        else
        {
            MaxNum = string.Format(DescFormat.GetWorldStockDesc(582), ShopMaxNum);
        }
        ContentType_4.Find("Right/SetNum/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(413) + MaxNum;
        ContentType_4.Find("Right/SetNum/GoldTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(414);
        // Field 8 is the currency type. 0 shows text 412 with no icon, and any other value shows
        // the PriceType_N icon, so currency 2 uses PriceType_2.
        int PropCurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 8));
        if (PropCurrencyType == 0)
        {
            ContentType_4.Find("Right/SetNum/GoldIcon").gameObject.SetActive(false);
            ContentType_4.Find("Right/SetNum/GoldType").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(412);
        }
        else
        {
            ContentType_4.Find("Right/SetNum/GoldType").GetComponent<Text>().text = string.Empty;
            ContentType_4.Find("Right/SetNum/GoldIcon").gameObject.SetActive(true);
            ContentType_4.Find("Right/SetNum/GoldIcon").GetComponent<Image>().sprite = LoadSprite.GetCommen("PriceType_" + PropCurrencyType);
            ContentType_4.Find("Right/SetNum/GoldIcon").GetComponent<Image>().SetNativeSize();
        }
        // Total is field 3 times ShopNum plus the currency suffix; with price 30 and the fresh
        // quantity 1 it shows 30.
        ContentType_4.Find("Right/SetNum/GoldNum").GetComponent<Text>().text = string.Empty + (int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 3)) * ShopNum) + GetCurrencyTypeDesc(PropCurrencyType);
        ContentType_4.Find("Right/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(404);
        ContentType_4.Find("Recover/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(415);
        string ShopTip = ShopModule.GetShopInfo(ShopType, ShopID, 7);
        if (ClickTips == 2 || ClickTips == 1)
        {
            ContentType_4.Find("Time").GetComponent<Text>().text = string.Empty;
            ContentType_4.Find("Recover/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(411);
        }
        else
        {
            ContentType_4.Find("Recover/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(410);
        }
        // Sets the refresh countdown; Update keeps calling it while pane 4 is active.
        UpdateShopUpdateTime();
        ContentType_4_Input.text = string.Empty + ShopNum;
        // For tab 2, rows with buy_need_gold above 0 need a one-time gold unlock. The hint shows
        // text 596 once ShopID is in BuyAccessList, and text 597 with the gold amount before that.
        if (ClickTips == 2)
        {
            CSV.system_mall_function_def Item = CSV.system_mall_function_def.Get(ShopID);
            if (Item.buy_need_gold > 0)
            {
                if (GProperty.BuyAccessList.Contains(ShopID))
                {
                    ContentType_4.Find("Right/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(596);
                }
                else
                {
                    ContentType_4.Find("Right/Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(597), Item.buy_need_gold);
                }
            }
            else
            {
                ContentType_4.Find("Right/Hint").GetComponent<Text>().text = string.Empty;
            }
        }
        else
        {
            ContentType_4.Find("Right/Hint").GetComponent<Text>().text = string.Empty;
        }
    }
    /// <summary>
    /// Builds one list entry. The instance is named after the row id, which is how OnClickType4Item
    /// finds the previous selection and reads the clicked one.
    /// </summary>
    void InitContentType_4_Item(Transform ContentTrans, Transform itemTrans, int PropType, int PropID, int DropID)
    {
        Transform ItemIns = Instantiate(itemTrans) as Transform;
        ItemIns.gameObject.SetActive(true);
        ItemIns.SetParent(ContentTrans);
        ItemIns.localScale = Vector3.one;
        ItemIns.name = "" + PropID;

        if (PropID == ShopID)
        {
            ItemIns.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_2");
        }
        else
        {
            ItemIns.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_1");
        }
        // Field 5 goes on the small badge over the icon, and the icon comes from the first drop
        // entry; DropInfoList[0] throws if the row's drop is empty.
        ItemIns.Find("Image/Image/Text").GetComponent<Text>().text = ShopModule.GetShopInfo(PropType, PropID, 5);
        List<string> DropInfoList = DropModule.AnalysisDrop(DropID);
        string[] TotalArr = DropInfoList[0].Split('|');
        int aPropType = int.Parse(TotalArr[0].Split('=')[1]);
        int aPropID = int.Parse(TotalArr[1].Split('=')[1]);
        ItemIns.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(aPropType, aPropID);
        int PropCurrencyType = int.Parse(ShopModule.GetShopInfo(PropType, PropID, 8));
        // Tabs 1 and 2, and tab 3 subtab 4, use single-price layout 1 with the badge hidden.
        // Everything else uses layout 2, which shows fields 4 and 3 and keeps the badge.
        if (ClickTips == 1 || ClickTips == 2 || (ClickTips == 3 && ClickTipsType == 4))
        {
            ItemIns.Find("Price/1").gameObject.SetActive(true);
            ItemIns.Find("Price/2").gameObject.SetActive(false);
            ItemIns.Find("Image/Image").gameObject.SetActive(false);
            ItemIns.Find("Price/1/Title").GetComponent<Text>().text = ShopModule.GetShopInfo(PropType, PropID, 1);
            ItemIns.Find("Price/1/1").GetComponent<Text>().text = ShopModule.GetShopInfo(PropType, PropID, 3);
            if (PropCurrencyType == 0)
            {
                ItemIns.Find("Price/1/Image").gameObject.SetActive(false);
                ItemIns.Find("Price/1/GoldType").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(412);
            }
            else
            {
                ItemIns.Find("Price/1/GoldType").GetComponent<Text>().text = string.Empty;
                ItemIns.Find("Price/1/Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("PriceType_" + PropCurrencyType);
            }
            ItemIns.Find("Price/1/Image").GetComponent<Image>().SetNativeSize();
        }
        else
        {
            ItemIns.Find("Price/1").gameObject.SetActive(false);
            ItemIns.Find("Price/2").gameObject.SetActive(true);
            ItemIns.Find("Image/Image").gameObject.SetActive(true);
            ItemIns.Find("Price/2/Title").GetComponent<Text>().text = ShopModule.GetShopInfo(PropType, PropID, 1);
            ItemIns.Find("Price/2/1").GetComponent<Text>().text = ShopModule.GetShopInfo(PropType, PropID, 4);
            ItemIns.Find("Price/2/2").GetComponent<Text>().text = ShopModule.GetShopInfo(PropType, PropID, 3);
            if (PropCurrencyType == 0)
            {
                ItemIns.Find("Price/1/Image").gameObject.SetActive(false);
                ItemIns.Find("Price/1/GoldType").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(412);
                ItemIns.Find("Price/1/Image1").gameObject.SetActive(false);
                ItemIns.Find("Price/1/GoldType1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(412);
            }
            else
            {
                ItemIns.Find("Price/2/Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("PriceType_" + PropCurrencyType);
                ItemIns.Find("Price/2/Image1").GetComponent<Image>().sprite = LoadSprite.GetCommen("PriceType_" + PropCurrencyType);
            }

        }
        // Sold-out check: a cap that is empty or at most 0 becomes -1, meaning unlimited.
        // Otherwise SellOut shows when purchases reach the cap; for example, cap 3 with 3 bought
        // shows it.
        string MaxNum = ShopModule.GetShopInfo(PropType, PropID, 6);
        int PropMaxNum = 0;
        int BuyNum;
        if (ClickTips == 3)
        {
            BuyNum = PurchaseDropModule.GetExpendsBuyNum(PropType, PropID);
        }
        else
        {
            BuyNum = PurchaseDropModule.GetBuyNum(PropType, PropID);
        }
        if (MaxNum != string.Empty && int.Parse(MaxNum) > 0)
        {
            PropMaxNum = int.Parse(MaxNum);
        }
        else
        {
            PropMaxNum = -1;
        }
        if (PropMaxNum < 0 || BuyNum < PropMaxNum)
        {
            ItemIns.Find("SellOut").gameObject.SetActive(false);
        }
        else
        {
            ItemIns.Find("SellOut").gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Appearance pane. Tab 2 subtab 4 lists function-mall rows of mall_type 2, with no is_disp
    /// filter. Every other route here (tab 4) lists appearance-mall rows whose goods_type equals
    /// the subtab. The first row becomes the selection when ShopID is 0.
    /// </summary>
    void InitContentType_5()
    {
        ContentType_1.gameObject.SetActive(false);
        ContentType_2.gameObject.SetActive(false);
        ContentType_3.gameObject.SetActive(false);
        ContentType_4.gameObject.SetActive(false);
        ContentType_5.gameObject.SetActive(true);
        ContentType_6.gameObject.SetActive(false);
        ContentType_7.gameObject.SetActive(false);
        ContentType_8.gameObject.SetActive(false);
        ContentType_9.gameObject.SetActive(false);
        ContentType_10.gameObject.SetActive(false);
        Transform ContentTrans = ContentType_5.Find("Left/Scroll View/Viewport/Content");
        Transform ItemTrans = ContentType_5.Find("Left/Item");
        DeleteNoUsePanel.DeleteChild(ContentTrans, "");
        if (ClickTips == 2 && ClickTipsType == 4)
        {
            DeleteNoUsePanel.DeleteChild(ContentTrans, "");
            foreach (var Value in CSV.system_mall_function_def.ms_table)
            {
                if (Value.Value.mall_type == 2)
                {
                    if (ShopID == 0)
                    {
                        ShopID = Value.Value.id;
                    }
                    InitContentType_5_Item(ContentTrans, ItemTrans, ShopType, Value.Value.id, Value.Value.drop_id);
                }
            }
        }
        else
        {
            foreach (var Value in CSV.system_mall_appear_def.ms_table)
            {
                if (Value.Value.goods_type == ClickTipsType)
                {
                    if (ShopID == 0)
                    {
                        ShopID = Value.Value.id;
                    }
                    InitContentType_5_Item(ContentTrans, ItemTrans, ShopType, Value.Value.id, Value.Value.drop_id);
                }
            }
        }
        // Detail side is filled after the loops set ShopID; the recover button label is the same
        // as on pane 4.
        InitContentType_5_Right();
        ContentType_5.Find("Recover/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(415);
    }
    /// <summary>
    /// Detail side of pane 5, with two modes. For tab 2 subtab 4 it shows a role preview from the
    /// function-mall row. Otherwise it reads the appearance-mall row and chooses buttons from
    /// access_type, then picks a preview: role skin or heads for subtabs 1 and 2, and a scene or
    /// decoration preview for subtabs 3 and up.
    /// </summary>
    void InitContentType_5_Right()
    {
        int PropCurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 8));
        if (ClickTips == 2 && ClickTipsType == 4)
        {
            ContentType_5.Find("Right/AchievementBtn").gameObject.SetActive(false);
            ContentType_5.Find("Right/GoldBtn").gameObject.SetActive(false);
            ContentType_5.Find("Right/DiamonBtn").gameObject.SetActive(false);
            ContentType_5.Find("Right/NormalBtn").gameObject.SetActive(false);
            CSV.system_mall_function_def Item = CSV.system_mall_function_def.Get(ShopID);
            // The first drop entry's id is used both as the role_def key and for the body sprite;
            // the sex label is world-stock text 83 + sex_id.
            List<string> DropList = DropModule.AnalysisDrop(Item.drop_id);
            string[] Drop = DropList[0].Split('|');
            int PropType = int.Parse(Drop[0].Split('=')[1]);
            int PropID = int.Parse(Drop[1].Split('=')[1]);
            CSV.role_def roleCSV = CSV.role_def.Get(PropID);
            ContentType_5.Find("Right/1").gameObject.SetActive(true);
            ContentType_5.Find("Right/2").gameObject.SetActive(false);
            ContentType_5.Find("Right/3").gameObject.SetActive(false);
            ContentType_5.Find("Right/1/Name").GetComponent<Text>().text = DescFormat.GetDesc(Item.name);
            ContentType_5.Find("Right/1/Sex").GetComponent<Text>().text = "" + DescFormat.GetWorldStockDesc(73) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetWorldStockDesc(roleCSV.sex_id + 83);
            ContentType_5.Find("Right/1/Info/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(583);
            ContentType_5.Find("Right/1/Info/2").GetComponent<Text>().text = DescFormat.GetDesc(Item.desc);
            ContentType_5.Find("Right/1/Info/3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(584);
            ContentType_5.Find("Right/1/Info/4").GetComponent<Text>().text = DescFormat.GetDesc(Item.function_desc);
            ContentType_5.Find("Right/1/AttribInfoBtn").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(418);
            ContentType_5.Find("Right/1/Icon").GetComponent<Image>().sprite = LoadSprite.GetRoleBody(PropID);
            ContentType_5.Find("Right/1/Icon").GetComponent<Image>().SetNativeSize();
        }
        else
        {
            CSV.system_mall_appear_def Item = CSV.system_mall_appear_def.Get(ShopID);
            // access_type 0 is a plain priced item with the normal buy button. Values 1, 2 and 3
            // hide it and show one alternative button (achievement, gold or diamonds) next to
            // NormalBtn.
            if (Item.access_type == 0)
            {
                ContentType_5.Find("Right/GoldTitle").gameObject.SetActive(true);
                ContentType_5.Find("Right/GoldType").gameObject.SetActive(true);
                ContentType_5.Find("Right/GoldNum").gameObject.SetActive(true);
                ContentType_5.Find("Right/Button").gameObject.SetActive(true);
                ContentType_5.Find("Right/AchievementBtn").gameObject.SetActive(false);
                ContentType_5.Find("Right/GoldBtn").gameObject.SetActive(false);
                ContentType_5.Find("Right/DiamonBtn").gameObject.SetActive(false);
                ContentType_5.Find("Right/NormalBtn").gameObject.SetActive(false);
                ContentType_5.Find("Right/GoldTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(414);
                ContentType_5.Find("Right/GoldNum").GetComponent<Text>().text = ShopModule.GetShopInfo(ShopType, ShopID, 3) + GetCurrencyTypeDesc(PropCurrencyType);
                ContentType_5.Find("Right/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(404);

            }
            else
            {
                ContentType_5.Find("Right/GoldTitle").gameObject.SetActive(false);
                ContentType_5.Find("Right/GoldType").gameObject.SetActive(false);
                ContentType_5.Find("Right/GoldNum").gameObject.SetActive(false);
                ContentType_5.Find("Right/Button").gameObject.SetActive(false);
                ContentType_5.Find("Right/AchievementBtn").gameObject.SetActive(false);
                ContentType_5.Find("Right/GoldBtn").gameObject.SetActive(false);
                ContentType_5.Find("Right/DiamonBtn").gameObject.SetActive(false);
                if (Item.access_type == 1)
                {
                    ContentType_5.Find("Right/AchievementBtn").gameObject.SetActive(true);
                }
                else if (Item.access_type == 2)
                {
                    ContentType_5.Find("Right/GoldBtn").gameObject.SetActive(true);
                    // The alternative price is the row's access value formatted into text 707 for
                    // gold or 708 for diamonds; the same value becomes ShopPrice in
                    // InitOtherWayBuyConfirmedUI.
                    ContentType_5.Find("Right/GoldBtn/Price").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(707), Item.access);
                    ContentType_5.Find("Right/GoldBtn/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(710);
                }
                else if (Item.access_type == 3)
                {
                    ContentType_5.Find("Right/DiamonBtn").gameObject.SetActive(true);
                    ContentType_5.Find("Right/DiamonBtn/Price").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(708), Item.access);
                    ContentType_5.Find("Right/DiamonBtn/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(710);
                }
                ContentType_5.Find("Right/NormalBtn").gameObject.SetActive(true);
                ContentType_5.Find("Right/AchievementBtn/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(709);
                // Once the item has been obtained through the gold or diamond route, both buttons
                // read text 482 instead of 404; OnClickBuySHAPE uses the same check.
                if (!IsHaveSameShop())
                {
                    ContentType_5.Find("Right/GoldBtn/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(404);
                    ContentType_5.Find("Right/DiamonBtn/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(404);
                }
                else
                {
                    ContentType_5.Find("Right/GoldBtn/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(482);
                    ContentType_5.Find("Right/DiamonBtn/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(482);
                }
                ContentType_5.Find("Right/NormalBtn/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(404);
                ContentType_5.Find("Right/NormalBtn/Price").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(414)
                    + ShopModule.GetShopInfo(ShopType, ShopID, 3) + GetCurrencyTypeDesc(PropCurrencyType) + DescFormat.GetWorldStockDesc(404);

            }
            // Subtabs 1 and 2 preview on the current hero. Subtab 1 shows a skin sprite keyed
            // "dropId-heroId" (drop 7 for hero 2 gives "7-2"). Subtab 2 shows the hero's square
            // and round heads with the drop's image over frames 3 and 4.
            if (ClickTipsType <= 2)
            {
                CSV.role_def Role = CSV.role_def.Get(PlayerData.Me.GetHero().ID);
                ContentType_5.Find("Right/1").gameObject.SetActive(false);
                ContentType_5.Find("Right/2").gameObject.SetActive(false);
                ContentType_5.Find("Right/3").gameObject.SetActive(true);

                ContentType_5.Find("Right/3/Title").GetComponent<Text>().text = DescFormat.GetDesc(Item.name);
                ContentType_5.Find("Right/3/Name").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(451) + DescFormat.GetDesc(Role.role_name);
                ContentType_5.Find("Right/3/Sex").GetComponent<Text>().text = "" + DescFormat.GetWorldStockDesc(73) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetWorldStockDesc(Role.sex_id + 83);
                ContentType_5.Find("Right/3/Info/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(585);
                ContentType_5.Find("Right/3/Info/2").GetComponent<Text>().text = DescFormat.GetDesc(Item.desc);
                ContentType_5.Find("Right/3/Info/3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(586);
                ContentType_5.Find("Right/3/Info/4").GetComponent<Text>().text = DescFormat.GetDesc(Item.function_desc);
                if (ClickTipsType == 1)
                {
                    ContentType_5.Find("Right/3/Icon").gameObject.SetActive(true);
                    ContentType_5.Find("Right/3/ImageEffects").gameObject.SetActive(false);
                    List<string> DropList = DropModule.AnalysisDrop(Item.drop_id);
                    string[] Drop = DropList[0].Split('|');
                    int PropType = int.Parse(Drop[0].Split('=')[1]);
                    int PropID = int.Parse(Drop[1].Split('=')[1]);
                    ContentType_5.Find("Right/3/ImageEffects/3/Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(PropType, PropID);
                    ContentType_5.Find("Right/3/ImageEffects/4/Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(PropType, PropID);
                    ContentType_5.Find("Right/3/Icon").GetComponent<Image>().sprite = LoadSprite.GetRoleSkin(PropID + "-" + hero.ID);
                    ContentType_5.Find("Right/3/Icon").GetComponent<Image>().SetNativeSize();
                }
                else
                {
                    ContentType_5.Find("Right/3/Icon").gameObject.SetActive(false);
                    ContentType_5.Find("Right/3/ImageEffects").gameObject.SetActive(true);
                    ContentType_5.Find("Right/3/ImageEffects/1").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadSquare(Role.id);
                    ContentType_5.Find("Right/3/ImageEffects/2").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadRound(Role.id);
                    ContentType_5.Find("Right/3/ImageEffects/3").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadSquare(Role.id);
                    ContentType_5.Find("Right/3/ImageEffects/4").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadRound(Role.id);
                    List<string> DropList = DropModule.AnalysisDrop(Item.drop_id);
                    string[] Drop = DropList[0].Split('|');
                    int PropType = int.Parse(Drop[0].Split('=')[1]);
                    int PropID = int.Parse(Drop[1].Split('=')[1]);
                    ContentType_5.Find("Right/3/ImageEffects/3/Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(PropType, PropID);
                    ContentType_5.Find("Right/3/ImageEffects/4/Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(PropType, PropID);
                }
            }
            else
            {
                ContentType_5.Find("Right/1").gameObject.SetActive(false);
                ContentType_5.Find("Right/2").gameObject.SetActive(true);
                ContentType_5.Find("Right/3").gameObject.SetActive(false);
                ContentType_5.Find("Right/2/Info/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(585);
                ContentType_5.Find("Right/2/Info/2").GetComponent<Text>().text = DescFormat.GetDesc(Item.desc);
                ContentType_5.Find("Right/2/Info/3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(586);
                ContentType_5.Find("Right/2/Info/4").GetComponent<Text>().text = DescFormat.GetDesc(Item.function_desc);
                // Rows 1700 and 1701 use the building previews 2/2 and 2/3; every other row uses
                // the plain image 2/1.
                if (ShopID == 1700)
                {
                    ContentType_5.Find("Right/2/1").gameObject.SetActive(false);
                    ContentType_5.Find("Right/2/2").gameObject.SetActive(true);
                    ContentType_5.Find("Right/2/3").gameObject.SetActive(false);
                }
                else if (ShopID == 1701)
                {
                    ContentType_5.Find("Right/2/1").gameObject.SetActive(false);
                    ContentType_5.Find("Right/2/2").gameObject.SetActive(false);
                    ContentType_5.Find("Right/2/3").gameObject.SetActive(true);
                }
                else
                {
                    ContentType_5.Find("Right/2/1").gameObject.SetActive(true);
                    ContentType_5.Find("Right/2/2").gameObject.SetActive(false);
                    ContentType_5.Find("Right/2/3").gameObject.SetActive(false);
                }
                // Subtab 4 previews a decoration on a building: type 1 for 2/2 and type 7 for 2/3.
                // The level is (ID - 1000) / 100 + 1, so building 1300 gives level 4. The sprite
                // is keyed "buildId_shopId", which the arrow handlers later split on '_'.
                if (ClickTipsType == 4)
                {
                    string Name = string.Empty;
                    if (ContentType_5.Find("Right/2/2").gameObject.activeSelf)
                    {
                        FunctionBuild Build = BuildGenerate.GetFunctionBuildByType(1);
                        DecorateLv = (Build.ID - 1000) / 100 + 1;
                        ContentType_5.Find("Right/2/2/Image").GetComponent<Image>().sprite = LoadSprite.GetDeviceSkin(Build.ID + "_" + ShopID);
                        Name = DescFormat.GetDesc(CSV.device_def.Get(Build.ID).device_name);
                        ContentType_5.Find("Right/2/2/Name").GetComponent<Text>().text = Name;
                    }
                    else
                    {
                        FunctionBuild Build = BuildGenerate.GetFunctionBuildByType(7);
                        DecorateLv = (Build.ID - 1000) / 100 + 1;
                        ContentType_5.Find("Right/2/3/Image").GetComponent<Image>().sprite = LoadSprite.GetDeviceSkin(Build.ID + "_" + ShopID);
                        Name = DescFormat.GetDesc(CSV.device_def.Get(Build.ID).device_name);
                        ContentType_5.Find("Right/2/3/Name").GetComponent<Text>().text = Name;
                    }
                    ContentType_5.Find("Right/2/Left").gameObject.SetActive(true);
                    ContentType_5.Find("Right/2/Right").gameObject.SetActive(true);
                    ContentType_5.Find("Right/2/Name").GetComponent<Text>().text = ShopModule.GetShopInfo(ShopType, ShopID, 1);

                }
                else
                {
                    ContentType_5.Find("Right/2/Left").gameObject.SetActive(false);
                    ContentType_5.Find("Right/2/Right").gameObject.SetActive(false);
                    ContentType_5.Find("Right/2/Name").GetComponent<Text>().text = ShopModule.GetShopInfo(ShopType, ShopID, 1);
                    List<string> DropList = DropModule.AnalysisDrop(Item.drop_id);
                    string[] Drop = DropList[0].Split('|');
                    int PropID = int.Parse(Drop[1].Split('=')[1]);
                    // Subtabs other than 4 show a home skin named by the drop id;
                    // OnClickHomeSkinImage parses that sprite name back into an id.
                    ContentType_5.Find("Right/2/1").GetComponent<Image>().sprite = LoadSprite.GetHomeSkinView("" + PropID);
                    ContentType_5.Find("Right/2/1").GetComponent<Image>().SetNativeSize();
                }
            }
        }
        // These price texts are written in every mode, even when the access_type branch has hidden
        // them.
        ContentType_5.Find("Right/GoldTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(414);
        ContentType_5.Find("Right/GoldNum").GetComponent<Text>().text = ShopModule.GetShopInfo(ShopType, ShopID, 3) + GetCurrencyTypeDesc(PropCurrencyType);
        ContentType_5.Find("Right/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(404);
        ContentType_5.Find("Right/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(411);
    }
    /// <summary>
    /// List entry for pane 5, named after the row id for OnClickType5Item. Unlike the pane 4
    /// builder, purchases here are always counted with GetBuyNum.
    /// </summary>
    void InitContentType_5_Item(Transform ContentTrans, Transform itemTrans, int PropType, int PropID, int DropID)
    {
        Transform ItemIns = Instantiate(itemTrans) as Transform;
        ItemIns.gameObject.SetActive(true);
        ItemIns.SetParent(ContentTrans);
        ItemIns.localScale = Vector3.one;
        if (PropID == ShopID)
        {
            ItemIns.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_2");
        }
        else
        {
            ItemIns.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_1");

        }
        List<string> DropInfoList = DropModule.AnalysisDrop(DropID);
        string[] TotalArr = DropInfoList[0].Split('|');
        int aPropType = int.Parse(TotalArr[0].Split('=')[1]);
        int aPropID = int.Parse(TotalArr[1].Split('=')[1]);
        ItemIns.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(aPropType, aPropID);

        ItemIns.name = "" + PropID;
        ItemIns.Find("Title").GetComponent<Text>().text = ShopModule.GetShopInfo(PropType, PropID, 1);
        ItemIns.Find("Num").GetComponent<Text>().text = ShopModule.GetShopInfo(PropType, PropID, 3);
        int PropCurrencyType = int.Parse(ShopModule.GetShopInfo(PropType, PropID, 8));
        if (PropCurrencyType == 0)
        {
            ItemIns.Find("Icon").gameObject.SetActive(false);
            ItemIns.Find("GoldType").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(412);
        }
        else
        {
            ItemIns.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetCommen("PriceType_" + PropCurrencyType);
        }
        ItemIns.Find("Icon").GetComponent<Image>().SetNativeSize();

        // Same cap rule as the pane 4 item: a cap that is empty or at most 0 means unlimited, and
        // otherwise SellOut shows once purchases reach the cap.
        string MaxNum = ShopModule.GetShopInfo(PropType, PropID, 6);
        int PropMaxNum = 0;
        if (MaxNum != string.Empty && int.Parse(MaxNum) > 0)
        {
            PropMaxNum = int.Parse(MaxNum);
        }
        else
        {
            PropMaxNum = -1;
        }
        if (PropMaxNum < 0 || PurchaseDropModule.GetBuyNum(PropType, PropID) < PropMaxNum)
        {
            ItemIns.Find("SellOut").gameObject.SetActive(false);
        }
        else
        {
            ItemIns.Find("SellOut").gameObject.SetActive(true);
        }

    }
    /// <summary>
    /// VIP pane for row 1300 of system_vip_function_def. Each of desc1 to desc3 is an array whose
    /// element 0 is the title, while the remaining elements are resolved and joined with newlines.
    /// For example, three ids t, a and b give title GetDesc(t) and body GetDesc(a) + "\n" +
    /// GetDesc(b).
    /// </summary>
    void InitContentType_6()
    {
        ContentType_1.gameObject.SetActive(false);
        ContentType_2.gameObject.SetActive(false);
        ContentType_3.gameObject.SetActive(false);
        ContentType_4.gameObject.SetActive(false);
        ContentType_5.gameObject.SetActive(false);
        ContentType_6.gameObject.SetActive(true);
        ContentType_7.gameObject.SetActive(false);
        ContentType_8.gameObject.SetActive(false);
        ContentType_9.gameObject.SetActive(false);
        ContentType_10.gameObject.SetActive(false);
        CSV.system_vip_function_def VIP = CSV.system_vip_function_def.Get(1300);
        Transform det = ContentType_6.Find("Right");
        string[] Str = VIP.desc1;
        string TempStr = string.Empty;
        for (int i = 1; i < Str.Length; i++)//1才是描述
        {
            TempStr += DescFormat.GetDesc(Str[i]);
            if (i < Str.Length - 1)
            {
                TempStr += "\n";
            }
        }
        det.Find("T1BG/Text").GetComponent<Text>().text = DescFormat.GetDesc(Str[0]);
        det.Find("T1BG/Desc").GetComponent<Text>().text = TempStr;
        Str = VIP.desc2;
        TempStr = string.Empty;
        for (int i = 1; i < Str.Length; i++)//1才是描述
        {
            TempStr += DescFormat.GetDesc(Str[i]);
            if (i < Str.Length - 1)
            {
                TempStr += "\n";
            }
        }
        det.Find("T2BG/Text").GetComponent<Text>().text = DescFormat.GetDesc(Str[0]);
        det.Find("T2BG/Desc").GetComponent<Text>().text = TempStr;
        Str = VIP.desc3;
        TempStr = string.Empty;
        for (int i = 1; i < Str.Length; i++)//1才是描述
        {
            TempStr += DescFormat.GetDesc(Str[i]);
            if (i < Str.Length - 1)
            {
                TempStr += "\n";
            }
        }
        det.Find("T3BG/Text").GetComponent<Text>().text = DescFormat.GetDesc(Str[0]);
        det.Find("T3BG/Desc").GetComponent<Text>().text = TempStr;
        det.Find("T3BG/Icon").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadSquare(hero.ID);
        det.Find("T3BG/Icon2").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadSquare(hero.ID);
        Str = VIP.desc4;
        det.Find("T4BG/Text").GetComponent<Text>().text = DescFormat.GetDesc(Str[0]);
        det.Find("T4BG/Hint").GetComponent<Text>().text = string.Empty;
        // Recomputes today locally rather than using the field. If today is after the stored gift
        // day, the gift is claimable: the hint moves to x 56, shows 1355 and the diamond amount.
        // Otherwise it moves to x 98 and shows 1354.
        int NowDay = TimeFormat.GetNowDay();
        if (NowDay > GProperty.Vip.GetVIPGiftDay)
        {
            det.Find("T4BG/Hint").localPosition = new Vector3(56, det.Find("T4BG/Hint").localPosition.y);
            det.Find("T4BG/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1355);
            det.Find("T4BG/Price").gameObject.SetActive(true);
            det.Find("T4BG/Price/Text").GetComponent<Text>().text = VIP.diamond_drop + string.Empty;
        }
        else
        {
            det.Find("T4BG/Hint").localPosition = new Vector3(98, det.Find("T4BG/Hint").localPosition.y);
            det.Find("T4BG/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1354);
            det.Find("T4BG/Price").gameObject.SetActive(false);
        }
        det.Find("T4BG/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(444);

        ContentType_6.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(404);
        ContentType_6.Find("Button/Price").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1289) + VIP.price;
        ContentType_6.Find("IsHave/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(482);
        // Purchases are counted under the current ShopType (3 for tab 1 subtab 2); any purchase of
        // row 1300 swaps the buy button for the owned label.
        if (PurchaseDropModule.GetBuyNum(ShopType, 1300) > 0)
        {
            ContentType_6.Find("Button").gameObject.SetActive(false);
            ContentType_6.Find("IsHave").gameObject.SetActive(true);
        }
        else
        {
            ContentType_6.Find("Button").gameObject.SetActive(true);
            ContentType_6.Find("IsHave").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Two fixed chest slots from diamond-mall rows 101 and 100, each with its own quantity
    /// starting at 1 and its own currency icon.
    /// </summary>
    void InitContentType_7()
    {
        ContentType_1.gameObject.SetActive(false);
        ContentType_2.gameObject.SetActive(false);
        ContentType_3.gameObject.SetActive(false);
        ContentType_4.gameObject.SetActive(false);
        ContentType_5.gameObject.SetActive(false);
        ContentType_6.gameObject.SetActive(false);
        ContentType_7.gameObject.SetActive(true);
        ContentType_8.gameObject.SetActive(false);
        ContentType_9.gameObject.SetActive(false);
        ContentType_10.gameObject.SetActive(false);

        BuyShopNum_7_1 = 1; BuyShopNum_7_2 = 1;
        CSV.system_mall_diamond_def aitem = CSV.system_mall_diamond_def.Get(101);
        ContentType_7.Find("1/Title").GetComponent<Text>().text = DescFormat.GetDesc(aitem.name);
        ContentType_7.Find("1/Desc").GetComponent<Text>().text = DescFormat.GetDesc(aitem.desc);
        ContentType_7.Find("1/GoldTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(422);
        ContentType_7.Find("1/GoldNum").GetComponent<Text>().text = "" + aitem.price;
        ContentType_7.Find("1/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(404);
        ContentType_7.Find("1/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(410);
        ContentType_7.Find("1/SetNum/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(413);
        ContentType_7.Find("1/SetNum/GoldTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(414);
        ContentType_7.Find("1/SetNum/GoldNum").GetComponent<Text>().text = "" + aitem.price * BuyShopNum_7_1;
        int PropCurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, 101, 8));
        ContentType_7.Find("1/GoldIcon").GetComponent<Image>().sprite = LoadSprite.GetCommen("PriceType_" + PropCurrencyType);
        ContentType_7.Find("1/GoldIcon").GetComponent<Image>().SetNativeSize();
        ContentType_7.Find("1/SetNum/GoldIcon").GetComponent<Image>().sprite = LoadSprite.GetCommen("PriceType_" + PropCurrencyType);
        ContentType_7.Find("1/SetNum/GoldIcon").GetComponent<Image>().SetNativeSize();


        aitem = CSV.system_mall_diamond_def.Get(100);
        ContentType_7.Find("2/Title").GetComponent<Text>().text = DescFormat.GetDesc(aitem.name);
        ContentType_7.Find("2/Desc").GetComponent<Text>().text = DescFormat.GetDesc(aitem.desc);
        ContentType_7.Find("2/GoldTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(422);
        ContentType_7.Find("2/GoldNum").GetComponent<Text>().text = "" + aitem.price;
        ContentType_7.Find("2/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(404);
        ContentType_7.Find("2/SetNum/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(413);
        ContentType_7.Find("2/SetNum/GoldTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(414);
        ContentType_7.Find("2/SetNum/GoldNum").GetComponent<Text>().text = "" + aitem.price * BuyShopNum_7_2;
        PropCurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, 100, 8));
        ContentType_7.Find("2/GoldIcon").GetComponent<Image>().sprite = LoadSprite.GetCommen("PriceType_" + PropCurrencyType);
        ContentType_7.Find("2/GoldIcon").GetComponent<Image>().SetNativeSize();
        ContentType_7.Find("2/SetNum/GoldIcon").GetComponent<Image>().sprite = LoadSprite.GetCommen("PriceType_" + PropCurrencyType);
        ContentType_7.Find("2/SetNum/GoldIcon").GetComponent<Image>().SetNativeSize();

        ContentType_7_1_Input.text = string.Empty + BuyShopNum_7_1;
        ContentType_7_2_Input.text = string.Empty + BuyShopNum_7_2;
    }
    /// <summary>
    /// Diamond recharge list with one instance per system_recharge_diamond_def row, named by id for
    /// OnClickBuyDiamonds.
    /// </summary>
    void InitContentType_8()
    {
        ContentType_1.gameObject.SetActive(false);
        ContentType_2.gameObject.SetActive(false);
        ContentType_3.gameObject.SetActive(false);
        ContentType_4.gameObject.SetActive(false);
        ContentType_5.gameObject.SetActive(false);
        ContentType_6.gameObject.SetActive(false);
        ContentType_7.gameObject.SetActive(false);
        ContentType_8.gameObject.SetActive(true);
        ContentType_9.gameObject.SetActive(false);
        ContentType_10.gameObject.SetActive(false);
        Transform ContentTrans = ContentType_8.Find("Scroll View/Viewport/Content");
        Transform ItemTrans = ContentType_8.Find("Item");
        DeleteNoUsePanel.DeleteChild(ContentTrans, "");
        foreach (var Item in CSV.system_recharge_diamond_def.ms_table)
        {
            Transform ItemIns = Instantiate(ItemTrans) as Transform;
            ItemIns.gameObject.SetActive(true);
            ItemIns.SetParent(ContentTrans);
            ItemIns.localScale = Vector3.one;
            ItemIns.name = "" + Item.Value.id;
            ItemIns.Find("Num").GetComponent<Text>().text = "" + Item.Value.recharge_base_num;
            ItemIns.Find("ExtraNum").GetComponent<Text>().text = "+" + Item.Value.recharge_extra_num;
            ItemIns.Find("Price").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(412) + Item.Value.price;
            ItemIns.Find("FirstCharge/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(423);
            ItemIns.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetDiamonds("" + Item.Value.id);
            ItemIns.Find("Icon").GetComponent<Image>().SetNativeSize();
            // The first-purchase badge is left visible until the row has been bought at least once
            // under the current ShopType.
            if (PurchaseDropModule.GetBuyNum(ShopType, Item.Value.id) > 0)
            {
                ItemIns.Find("FirstCharge").gameObject.SetActive(false);
            }
        }
        ContentType_8.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(587);
    }
    /// <summary>
    /// Currency suffix text is 446 + type, so type 1 reads text 447 and type 2 reads text 448.
    /// </summary>
    string GetCurrencyTypeDesc(int CurrencyType)
    {
        return DescFormat.GetWorldStockDesc(446 + CurrencyType);
    }
    /// <summary>
    /// Purchase parameters written when a confirm dialog opens and read by the matching accept
    /// handler; they stay valid only until another dialog overwrites them.
    /// </summary>
    int BuyNum;
    int ShopCurrencyType;
    int ShopPrice;
    /// <summary>
    /// Opens the standard confirm dialog. ShopPrice is field 3 times the quantity; for example,
    /// price 30 with 4 units gives 120, shown in text 445 with the name and count. Currency 0 takes
    /// the real-money path on accept.
    /// </summary>
    void InitConfirmedUI(int buyNum, int CurrencyType)
    {
        BuyNum = buyNum;
        ShopCurrencyType = CurrencyType;
        ConfirmedUI.gameObject.SetActive(true);
        ShopPrice = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 3)) * buyNum;
        string Cost = "" + ShopPrice + GetCurrencyTypeDesc(CurrencyType);
        string ItemName = ShopModule.GetShopInfo(ShopType, ShopID, 1);
        ConfirmedUI.Find("Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(445), Cost, ItemName, buyNum);
        ConfirmedUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        ConfirmedUI.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }
    /// <summary>
    /// Dialog offering the one-time gold unlock of a tab 2 subtab 1 row, priced by buy_need_gold.
    /// </summary>
    void InitBuyAccessUI()
    {
        BuyAccessUI.gameObject.SetActive(true);
        string ItemName = ShopModule.GetShopInfo(ShopType, ShopID, 1);
        CSV.system_mall_function_def Item = CSV.system_mall_function_def.Get(ShopID);
        BuyAccessUI.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(613);
        BuyAccessUI.Find("Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(592), Item.buy_need_gold);
        BuyAccessUI.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(593);
        BuyAccessUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        BuyAccessUI.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }
    public void OnCloseBuyAccessUI()
    {
        BuyAccessUI.gameObject.SetActive(false);
    }
    /// <summary>
    /// Pays the unlock when gold covers buy_need_gold: gold is deducted, ShopID joins BuyAccessList
    /// and the pane 4 hint is rewritten. Since ShopID was just added, the hint shows 596 whenever
    /// buy_need_gold is above 0. Too little gold only shows message 595.
    /// </summary>
    public void OnClickBuyAccess()
    {
        CSV.system_mall_function_def Item = CSV.system_mall_function_def.Get(ShopID);
        if (hero.Gold >= Item.buy_need_gold)
        {
            hero.Gold -= Item.buy_need_gold;
            GProperty.BuyAccessList.Add(ShopID);
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(594));
            BuyAccessUI.gameObject.SetActive(false);
            if (ClickTips == 2 && ClickTipsType == 1)
            {
                if (Item.buy_need_gold > 0)
                {
                    if (GProperty.BuyAccessList.Contains(ShopID))
                    {
                        ContentType_4.Find("Right/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(596);
                    }
                    else
                    {
                        ContentType_4.Find("Right/Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(597), Item.buy_need_gold);
                    }
                }
                else
                {
                    ContentType_4.Find("Right/Hint").GetComponent<Text>().text = string.Empty;
                }
            }
            else
            {
                ContentType_4.Find("Right/Hint").GetComponent<Text>().text = string.Empty;
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(595));
        }
    }
    /// <summary>
    /// Lists every limited offer of goods_type 1 bought at least once under shop type 7, the type
    /// GetShopType returns for tab 1 subtab 4. With none found, the scroll view is hidden and the
    /// empty text 452 is shown.
    /// </summary>
    void InitPurchasedInfoUI()
    {
        PurchasedInfoUI.gameObject.SetActive(true);
        Transform ContentTrans = PurchasedInfoUI.Find("Scroll View/Viewport/Content");
        Transform ItemTrans = PurchasedInfoUI.Find("Item");
        DeleteNoUsePanel.DeleteChild(ContentTrans, "");
        bool IsActive = false;
        foreach (var Item in CSV.system_limit_time_content.ms_table)
        {
            if (Item.Value.goods_type == 1)
            {
                if (PurchaseDropModule.GetBuyNum(7, Item.Value.id) > 0)
                {
                    IsActive = true;
                    Transform ItemIns = Instantiate(ItemTrans) as Transform;
                    ItemIns.gameObject.SetActive(true);
                    ItemIns.SetParent(ContentTrans);
                    ItemIns.localScale = Vector3.one;
                    ItemIns.name = "" + Item.Value.id;
                    ItemIns.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(Item.Value.goods_name);
                    ItemIns.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(Item.Value.goods_desc);
                }
            }
        }
        PurchasedInfoUI.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(454);
        if (!IsActive)
        {
            PurchasedInfoUI.Find("Scroll View").gameObject.SetActive(false);
            PurchasedInfoUI.Find("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(452);
            PurchasedInfoUI.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(453);

        }
        else
        {
            PurchasedInfoUI.Find("Scroll View").gameObject.SetActive(true);
            PurchasedInfoUI.Find("Null").GetComponent<Text>().text = string.Empty;
            PurchasedInfoUI.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(453);
        }
        PurchasedInfoUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }
    public void OnClosePurchasedInfoUI()
    {
        PurchasedInfoUI.gameObject.SetActive(false);
    }
    /**一级按钮**/
    public void OnClickTips(GameObject btn)
    {
        // Button names are the tab numbers. The subtab is forced to 1 and ShopID cleared, so the
        // new pane selects its first row.
        ClickTips = int.Parse(btn.name);
        ClickTipsType = 1;
        ShopType = GetShopType();
        ShopID = 0;
        Init(ClickTips, ClickTipsType);
    }
    /**二级按钮**/
    public void OnClickTopTips(GameObject btn)
    {
        // Keeps the first-level tab and clears ShopID, so the new subtab's list starts from its
        // first row.
        ClickTipsType = int.Parse(btn.name);
        ShopType = GetShopType();
        ShopID = 0;
        Init(ClickTips, ClickTipsType);
    }
    /// <summary>
    /// Accepts the open confirm dialog using ShopCurrencyType, ShopPrice and BuyNum from
    /// InitConfirmedUI. Currency 0 is real money and hands off to the platform, currency 1 spends
    /// diamonds through the server, and currency 2 deducts gold locally. Afterwards the pane is
    /// rebuilt and the dialog closed.
    /// </summary>
    public void OnClickConfirmedTrue()//验证界面确认
    {
        GameSystem GSystem = PlayerData.Me.GetGSystem();
        int PropPrice = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 3));
        string ItemName = ShopModule.GetShopInfo(ShopType, ShopID, 1);
        if (ShopCurrencyType == 0)
        {
            // Guest accounts with no binding and empty stored credentials cannot pay. The dialog
            // closes, the limited-offer flag is cleared, and a re-login prompt is shown instead.
            if (GSystem.userInformation.bindingType == 0 && GSystem.LoginCallBack.LoginID == string.Empty && GSystem.LoginCallBack.PassWorld == string.Empty)
            {
                ConfirmedUI.gameObject.SetActive(false);
                hero.IsBuyLimitShop = false;
                LoadPanel.AddPanel("ShowHintInfoPanel");
                ShowHintInfoPanel.Me.Init("提示", "账号异常请重新登录", true);
                return;
            }
            // A fresh order id is stored in GSystem and reported before the platform call; the
            // product id sent everywhere is "Survivor_{ShopType}_{ShopID}_Game", so type 9 with id
            // 12 gives "Survivor_9_12_Game".
            GSystem.OrderForm = TalkingDataMoudle.CreateOrderID();
            TalkingDataMoudle.GameMakePayMonitor(GSystem.OrderForm, ShopModule.GetShopInfo(ShopType, ShopID, 1), PropPrice, "CNY", PropPrice, "测试");
            TalkingDataMoudle.GameEventMonitor("支付_开始_" + PlayerData.Me.GetPlatform());
            string Platform = PlayerData.Me.GetPlatform();
            // Three channel strings go through the order request first. Otherwise iPhone goes
            // through the in-app purchase helper, and Android is dispatched by channel string to
            // its bridge class.
            if (Platform == "TAPTAP" || Platform == "3839" || Platform == "FNGAME")
            {
                WXAPI.Me.GetPayOrder("Survivor_" + ShopType + "_" + ShopID + "_Game", ShopModule.GetShopInfo(ShopType, ShopID, 1));
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                IAPExample.Me.BuyCommodity("Survivor_" + ShopType + "_" + ShopID + "_Game");
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                if (PlayerData.Me.GetPlatform() == "YYB")
                {
                    // The description sent to the bridge is field 2, or the item name when field 2
                    // is empty.
                    string TempStr = ShopModule.GetShopInfo(ShopType, ShopID, 2);
                    if (TempStr == string.Empty)
                    {
                        TempStr = ShopModule.GetShopInfo(ShopType, ShopID, 1);
                    }
                    Android_YYB.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(ShopType, ShopID, 3),
                        ShopModule.GetShopInfo(ShopType, ShopID, 1), TempStr,
                        "Survivor_" + ShopType + "_" + ShopID + "_Game");
                }
                else if (PlayerData.Me.GetPlatform() == "VIVO")
                {
                    string TempStr = ShopModule.GetShopInfo(ShopType, ShopID, 2);
                    if (TempStr == string.Empty)
                    {
                        TempStr = ShopModule.GetShopInfo(ShopType, ShopID, 1);
                    }
                    Android_Vivo.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(ShopType, ShopID, 3),
                        ShopModule.GetShopInfo(ShopType, ShopID, 1), TempStr,
                        "Survivor_" + ShopType + "_" + ShopID + "_Game");
                }
                else if (PlayerData.Me.GetPlatform() == "OPPO")
                {
                    string TempStr = ShopModule.GetShopInfo(ShopType, ShopID, 2);
                    if (TempStr == string.Empty)
                    {
                        TempStr = ShopModule.GetShopInfo(ShopType, ShopID, 1);
                    }
                    Android_Oppo.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(ShopType, ShopID, 3),
                        ShopModule.GetShopInfo(ShopType, ShopID, 1), TempStr,
                        "Survivor_" + ShopType + "_" + ShopID + "_Game");
                }
                else if (PlayerData.Me.GetPlatform() == "360")
                {
                    string TempStr = ShopModule.GetShopInfo(ShopType, ShopID, 2);
                    if (TempStr == string.Empty)
                    {
                        TempStr = ShopModule.GetShopInfo(ShopType, ShopID, 1);
                    }
                    Android_360.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(ShopType, ShopID, 3),
                        ShopModule.GetShopInfo(ShopType, ShopID, 1), TempStr,
                        "Survivor_" + ShopType + "_" + ShopID + "_Game");
                }
                else if (PlayerData.Me.GetPlatform() == "MI")
                {
                    Android_MI.Me.UnityToAndroidBuy("Survivor_" + ShopType + "_" + ShopID + "_Game");
                }
                else if (PlayerData.Me.GetPlatform() == "BAIDU")
                {
                    string TempStr = ShopModule.GetShopInfo(ShopType, ShopID, 2);
                    if (TempStr == string.Empty)
                    {
                        TempStr = ShopModule.GetShopInfo(ShopType, ShopID, 1);
                    }
                    Android_Baidu.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(ShopType, ShopID, 3),
                        ShopModule.GetShopInfo(ShopType, ShopID, 1), TempStr,
                        "Survivor_" + ShopType + "_" + ShopID + "_Game");
                }
                else if (PlayerData.Me.GetPlatform() == "UCSA")
                {
                    string TempStr = ShopModule.GetShopInfo(ShopType, ShopID, 2);
                    if (TempStr == string.Empty)
                    {
                        TempStr = ShopModule.GetShopInfo(ShopType, ShopID, 1);
                    }
                    Android_UCSA.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(ShopType, ShopID, 3),
                        ShopModule.GetShopInfo(ShopType, ShopID, 1), TempStr,
                        "Survivor_" + ShopType + "_" + ShopID + "_Game");
                }
                else if (PlayerData.Me.GetPlatform() == "HUAWEI")
                {
                    // BuyType 1 is sent for shop types 1, 2, 3 and 5, for type 7 offers of
                    // goods_type 1, and for type 9 packages of package_type 1. Every other item
                    // gets 0.
                    int BuyType = 0;
                    if (ShopType == 1 || ShopType == 2 || ShopType == 3 || ShopType == 5
                            || (ShopType == 7 && CSV.system_limit_time_content.Get(ShopID).goods_type == 1)
                            || (ShopType == 9 && CSV.system_mall_package_def.Get(ShopID).package_type == 1)
                            )
                    {
                        BuyType = 1;
                    }
                    Android_Huawei.Me.UnityToAndroidBuy("Survivor_" + ShopType + "_" + ShopID + "_Game", BuyType);
                    
                }
            }
            else
            {
                // On any other runtime the items are granted locally BuyNum times without a
                // payment call.
                for (int i = 0; i < BuyNum; i++)
                {
                    PurchaseDropModule.PurchaseDrop(ShopType, ShopID);
                }
            }
        }
        else if (ShopCurrencyType == 1)
        {
            // Diamond purchases need enough balance. A positive price goes to the server call with
            // the total and count, while a zero price grants locally. When the balance is short
            // nothing happens here, because OnClickBuyContent4 already checked it.
            if (GProperty.Diamond >= ShopPrice)
            {
                if (ShopPrice > 0)
                {
                    ServicesDataMethod.Me.deleteDiamondsBuyGoods(ShopType, ShopID, BuyNum, "diamonds", ShopPrice, ItemName);
                }
                else
                {
                    for (int i = 0; i < BuyNum; i++)
                    {
                        PurchaseDropModule.PurchaseDrop(ShopType, ShopID);
                    }
                }
                TalkingDataMoudle.GamePurchaseMonitor(ItemName, BuyNum, PropPrice);
            }
        }
        else if (ShopCurrencyType == 2)
        {
            // Gold purchases are fully local: the total is deducted and the drop granted once per
            // unit.
            if (PlayerData.Me.GetHero().Gold >= ShopPrice)
            {
                PlayerData.Me.GetHero().Gold -= ShopPrice;
                for (int i = 0; i < BuyNum; i++)
                {
                    PurchaseDropModule.PurchaseDrop(ShopType, ShopID);
                }
                TalkingDataMoudle.GamePurchaseMonitor(ItemName, BuyNum, PropPrice);
            }
        }
        // On tab 1 subtab 5 the limited shop is marked closed and its close time set to the
        // current world time, which restarts the countdown computed in InitContentType_2.
        if (ClickTips == 1 && ClickTipsType == 5)//刷新限时商店信息
        {
            ThisFileShopInfo.LimitShopIsOpen = false;
            ThisFileShopInfo.LimitShopCloseTime = "" + WorldInfo.TheWorldTimeLong;
        }
        // The rebuild keeps ShopID, so the selected row stays highlighted with updated counts.
        Init(ClickTips, ClickTipsType);
        ConfirmedUI.gameObject.SetActive(false);
    }
    public void OnClickConfirmedFalse()//验证界面取消
    {
        ConfirmedUI.gameObject.SetActive(false);
        // Cancelling also clears the limited-offer flag that OnClickBuyLimitBag set.
        hero.IsBuyLimitShop = false;
    }

    /// <summary>
    /// Opens item details for a clicked reward slot whose name is its 1-based index. On tab 1 the
    /// drop comes from first-pay rows 100, 101 or 102 chosen by the parent's name (subtab 1), or
    /// from the current limited offer (subtab 4). DropID stays 0 for other subtabs. Other tabs use
    /// the list cached by InitContentType_3.
    /// </summary>
    public void OnClickMaterial(GameObject btn)//首充
    {
        if (ClickTips == 1)
        {
            int DropID = 0;
            if (ClickTipsType == 1)
            {
                if (btn.transform.parent.name == "1")
                {
                    DropID = CSV.system_first_pay_def.Get(100).drop_id;
                }
                else if (btn.transform.parent.name == "2")
                {
                    DropID = CSV.system_first_pay_def.Get(101).drop_id;
                }
                else if (btn.transform.parent.name == "3")
                {
                    DropID = CSV.system_first_pay_def.Get(102).drop_id;
                }
            }
            else if (ClickTipsType == 4)
            {
                CSV.system_limit_time_content aitem = CSV.system_limit_time_content.Get(ThisFileShopInfo.LimitShopID);
                DropID = aitem.drop_id;
            }
            List<string> DropInfoList = DropModule.AnalysisDrop(DropID);
            // Slot "3" reads entry index 2; the entry is parsed as type, id and count after each
            // '='.
            int i = int.Parse(btn.name) - 1;
            string[] TotalArr = DropInfoList[i].Split('|');
            int PropType = int.Parse(TotalArr[0].Split('=')[1]);
            int PropID = int.Parse(TotalArr[1].Split('=')[1]);
            int PropNum = int.Parse(TotalArr[2].Split('=')[1]);
            LoadPanel.AddPanel("PropInfoPanel");
            PropInfoPanel.Me.Init(PropType, PropID, PropNum, false, null, null,false);
        }
        else
        {
            int i = int.Parse(btn.name) - 1;
            string[] TotalArr = DropInfoList[i].Split('|');
            int PropType = int.Parse(TotalArr[0].Split('=')[1]);
            int PropID = int.Parse(TotalArr[1].Split('=')[1]);
            int PropNum = int.Parse(TotalArr[2].Split('=')[1]);
            LoadPanel.AddPanel("PropInfoPanel");
            PropInfoPanel.Me.Init(PropType, PropID, PropNum, false, null, null,false);
        }
    }
    /// <summary>
    /// Restores earlier purchases on iPhone, or asks the matching Android channel bridge to resume
    /// and reissue them; any other platform does nothing.
    /// </summary>
    public void OnClickRecover()//恢复
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IAPExample.Me.restore();
        }
        else if (PlayerData.Me.GetPlatform() == "HUAWEI")
        {
            Android_Huawei.Me.ResumeBuying();
            Android_Huawei.Me.ReissueShop();
        }
        
    }

    public void Buy_4_NumAdd()
    {
        // The input helper gets ShopMaxNum as the ceiling, returns the quantity now in the field,
        // and the total is recomputed as field 3 times that quantity.
        ShopNum = InputStringFormat.Input_Add(ContentType_4_Input, ShopMaxNum);
        int PropCurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 8));
        ContentType_4.Find("Right/SetNum/GoldNum").GetComponent<Text>().text = string.Empty + (int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 3)) * ShopNum) + GetCurrencyTypeDesc(PropCurrencyType);
    }
    public void Buy_4_NumDelete()
    {
        // Lower bound 1 keeps the quantity positive, so the total never drops to zero.
        ShopNum = InputStringFormat.Input_Delete(ContentType_4_Input, 1);
        int PropCurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 8));
        ContentType_4.Find("Right/SetNum/GoldNum").GetComponent<Text>().text = string.Empty + (int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 3)) * ShopNum) + GetCurrencyTypeDesc(PropCurrencyType);
    }
    public void Buy_4_NumChange()
    {
        // Manual typing is clamped between 1 and ShopMaxNum by the helper before the total is
        // redrawn.
        ShopNum = InputStringFormat.Input_Change(ContentType_4_Input, ShopMaxNum, 1);
        int PropCurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 8));
        ContentType_4.Find("Right/SetNum/GoldNum").GetComponent<Text>().text = string.Empty + (int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 3)) * ShopNum) + GetCurrencyTypeDesc(PropCurrencyType);
    }

    public void Buy_7_1_NumAdd()
    {
        // Ceiling for chest row 101 is limit_times minus purchases when the limit is positive; for
        // example, 10 with 4 bought gives 6. A limit of 0 or less is passed on unchanged.
        CSV.system_mall_diamond_def aitem = CSV.system_mall_diamond_def.Get(101);
        int MaxBuyNum = aitem.limit_times;
        if (MaxBuyNum > 0)
        {
            MaxBuyNum = MaxBuyNum - PurchaseDropModule.GetBuyNum(ShopType, 101);
        }
        BuyShopNum_7_1 = InputStringFormat.Input_Add(ContentType_7_1_Input, MaxBuyNum);
        int PropCurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, 101, 8));
        ContentType_7.Find("1/SetNum/GoldNum").GetComponent<Text>().text = string.Empty + aitem.price * BuyShopNum_7_1;
    }
    public void Buy_7_1_NumDelete()
    {
        // Decrement with floor 1; the total is row 101's price times the new quantity.
        CSV.system_mall_diamond_def aitem = CSV.system_mall_diamond_def.Get(101);
        BuyShopNum_7_1 = InputStringFormat.Input_Delete(ContentType_7_1_Input, 1);
        int PropCurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, 101, 8));
        ContentType_7.Find("1/SetNum/GoldNum").GetComponent<Text>().text = string.Empty + aitem.price * BuyShopNum_7_1;
    }
    public void Buy_7_1_NumChange()
    {
        // Same ceiling rule as the increment handler, applied to typed input.
        CSV.system_mall_diamond_def aitem = CSV.system_mall_diamond_def.Get(101);
        int MaxBuyNum = aitem.limit_times;
        if (MaxBuyNum > 0)
        {
            MaxBuyNum = MaxBuyNum - PurchaseDropModule.GetBuyNum(ShopType, 101);
        }
        BuyShopNum_7_1 = InputStringFormat.Input_Change(ContentType_7_1_Input, MaxBuyNum, 1);
        int PropCurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, 101, 8));
        ContentType_7.Find("1/SetNum/GoldNum").GetComponent<Text>().text = string.Empty + aitem.price * BuyShopNum_7_1;
    }

    public void Buy_7_2_NumAdd()
    {
        // Ceiling for chest row 100 follows the same rule as row 101.
        CSV.system_mall_diamond_def aitem = CSV.system_mall_diamond_def.Get(100);
        int MaxBuyNum = aitem.limit_times;
        if (MaxBuyNum > 0)
        {
            MaxBuyNum = MaxBuyNum - PurchaseDropModule.GetBuyNum(ShopType, 100);
        }
        BuyShopNum_7_2 = InputStringFormat.Input_Add(ContentType_7_2_Input, MaxBuyNum);
        int PropCurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, 100, 8));
        ContentType_7.Find("2/SetNum/GoldNum").GetComponent<Text>().text = string.Empty + aitem.price * BuyShopNum_7_2;
    }
    public void Buy_7_2_NumDelete()
    {
        // Decrement with floor 1; the total is row 100's price times the new quantity.
        BuyShopNum_7_2 = InputStringFormat.Input_Delete(ContentType_7_2_Input, 1);
        CSV.system_mall_diamond_def aitem = CSV.system_mall_diamond_def.Get(100);
        int PropCurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, 100, 8));
        ContentType_7.Find("2/SetNum/GoldNum").GetComponent<Text>().text = string.Empty + aitem.price * BuyShopNum_7_2;
    }
    public void Buy_7_2_NumChange()
    {
        // Same ceiling rule applied to typed input for row 100.
        CSV.system_mall_diamond_def aitem = CSV.system_mall_diamond_def.Get(100);
        int MaxBuyNum = aitem.limit_times;
        if (MaxBuyNum > 0)
        {
            MaxBuyNum = MaxBuyNum - PurchaseDropModule.GetBuyNum(ShopType, 100);
        }
        BuyShopNum_7_2 = InputStringFormat.Input_Change(ContentType_7_2_Input, MaxBuyNum, 1);
        int PropCurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, 100, 8));
        ContentType_7.Find("2/SetNum/GoldNum").GetComponent<Text>().text = string.Empty + aitem.price * BuyShopNum_7_2;
    }


    public void OnClickType4Item(GameObject btn)
    {
        // The previous selection is found among the siblings by its name, which equals ShopID;
        // InitContentType_4 always selects a listed row, so the lookup succeeds.
        btn.transform.parent.Find(ShopID + "").GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_1");
        ShopID = int.Parse(btn.name);
        btn.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_2");
        InitContentType_4_Right();
    }

    public void OnClickType5Item(GameObject btn)
    {
        // Same selection swap for pane 5, followed by a rebuild of its detail side.
        btn.transform.parent.Find(ShopID + "").GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_1");
        ShopID = int.Parse(btn.name);
        btn.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_2");
        InitContentType_5_Right();
    }
    public void OnClickRoleInfo()
    {
        // Shows the info panel for the first drop entry of the selected function-mall row, with
        // count 1.
        CSV.system_mall_function_def aitem = CSV.system_mall_function_def.Get(ShopID);
        List<string> DropList = DropModule.AnalysisDrop(aitem.drop_id);
        string[] Drop = DropList[0].Split('|');
        int PropType = int.Parse(Drop[0].Split('=')[1]);
        int PropID = int.Parse(Drop[1].Split('=')[1]);
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(PropType, PropID, 1, false, null, null,false);
    }
    public void OnClose()
    {
        // Closes by this GameObject's name, then lets the death panel refresh its buttons if it is
        // open.
        LoadPanel.ClosePanel(name);
        if (DeadPanel.Me != null)
        {
            DeadPanel.Me.SetBtn();
        }
    }

    public void OnClickBuyBeginnerbag(GameObject btn)//购买开局礼包
    {
        // Button names are slot numbers offset by 99, so slot "1" buys row 100, the same ids
        // OnClickMaterial reads for first-pay rewards; they are always real-money purchases.
        ShopID = int.Parse(btn.name) + 99;
        InitConfirmedUI(1, 0);
    }

    public void OnClickBuyLimitBag()//购买ID的限时礼包
    {
        // Buys the current limited offer in its own currency. The flag set afterwards is cleared
        // again by cancel or by the account check in OnClickConfirmedTrue.
        ShopID = ThisFileShopInfo.LimitShopID;
        int PropCurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 8));
        InitConfirmedUI(1, PropCurrencyType);
        hero.IsBuyLimitShop = true;
    }
    public void OnClickPurchasedInfo()
    {
        InitPurchasedInfoUI();
    }

    public void OnClickBuyContent4()//商铺中商品购买
    {
        // Tab 2 subtab 1 rows with a gold unlock cost open the unlock dialog first, and the
        // purchase cannot proceed until ShopID is in BuyAccessList.
        if (ClickTips == 2 && ClickTipsType == 1)
        {
            CSV.system_mall_function_def Item = CSV.system_mall_function_def.Get(ShopID);
            if (Item.buy_need_gold > 0)
            {
                if (!GProperty.BuyAccessList.Contains(ShopID))
                {
                    InitBuyAccessUI();
                    return;
                }
            }
        }
        // Cap check with the same rule as the list: a cap that is empty or at most 0 means
        // unlimited, and tab 3 counts consumable purchases. A capped row that is used up shows
        // message 449.
        string PropMaxNum = ShopModule.GetShopInfo(ShopType, ShopID, 6);
        int PropMaxNum1 = 0;
        int PropBuyNum;
        if (ClickTips == 3)
        {
            PropBuyNum = PurchaseDropModule.GetExpendsBuyNum(ShopType, ShopID);
        }
        else
        {
            PropBuyNum = PurchaseDropModule.GetBuyNum(ShopType, ShopID);
        }
        if (PropMaxNum != string.Empty && int.Parse(PropMaxNum) > 0)
        {
            PropMaxNum1 = int.Parse(PropMaxNum);
        }
        else
        {
            PropMaxNum1 = -1;
        }
        if (PropMaxNum1 < 0 || PropBuyNum < PropMaxNum1)
        {
            bool IsNormal = true;
            int PropCurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 8));
            // Balance check for the whole quantity; for example, 50 diamonds times 3 units needs
            // 150. Currency 0 skips the check because payment happens outside the game.
            int PropPrice = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 3)) * ShopNum;
            if (PropCurrencyType == 1)
            {
                if (GProperty.Diamond < PropPrice)
                {
                    IsNormal = false;
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(456));
                }
            }
            else if (PropCurrencyType == 2)
            {
                if (PlayerData.Me.GetHero().Gold < PropPrice)
                {
                    IsNormal = false;
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(457));
                }
            }
            if (IsNormal)
            {
                InitConfirmedUI(ShopNum, PropCurrencyType);
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(449));
        }
    }

    public void OnClickBuyVIP()//购买VIP
    {
        // Only offers the purchase before VIP is owned; row 1300 is bought with real money.
        if (!GProperty.Vip.IsBuyVIP)
        {
            ShopID = 1300;
            InitConfirmedUI(1, 0);
        }
    }
    /// <summary>
    /// Set by the gift request's callback; Update polls it and closes the loading panel on the next
    /// frame.
    /// </summary>
    bool IsLodingEnd = false;
    /// <summary>
    /// Claims the daily VIP diamonds through the server once per day. On code "10000" the diamonds
    /// are added, GetGiftNum is decremented and the day recorded. Codes 10601, 10602 and 20000 map
    /// to messages, and other codes are shown raw.
    /// </summary>
    public void GetVipGift()
    {
        if (GProperty.Vip.IsBuyVIP)
        {
            if (GProperty.Vip.GetVIPGiftDay < NowDay)
            {
                IsLodingEnd = false;
                LoadPanel.AddPanel("LoadingPanel");
                CSV.system_vip_function_def aitem = CSV.system_vip_function_def.Get(1300);
                int GetDiamondNum = aitem.diamond_drop;
                GameHttpService.Instance.vipDiamonds(GetDiamondNum, (data) =>
                {
                    string code = data["code"].ToString();
                    IsLodingEnd = true;
                    if (code == "10000")
                    {
                        ThisFileShopInfo.GetGiftNum--;
                        GProperty.Diamond += GetDiamondNum;
                        GProperty.Vip.GetVIPGiftDay = NowDay;
                        GameHintPanel.Me.InitSuspension(string.Format(DescFormat.GetWorldStockDesc(1070), GetDiamondNum));
                    }
                    else
                    {
                        string Temp = string.Empty;
                        if (code == "10601")
                        {
                            Temp = DescFormat.GetWorldStockDesc(1281);
                        }
                        else if (code == "10602")
                        {
                            Temp = DescFormat.GetWorldStockDesc(1359);
                        }
                        else if (code == "20000")
                        {
                            Temp = DescFormat.GetWorldStockDesc(1283);
                        }
                        if (Temp == string.Empty)
                        {
                            Temp = code;
                        }
                        GameHintPanel.Me.InitSuspension(Temp);
                    }
                });
                // The pane is rebuilt right after sending the request, before any answer; Update
                // rebuilds it every frame while VIP is owned, so the result shows once the
                // callback runs.
                InitContentType_6();
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1281));
            }
        }
    }

    public void OnClickBuySHAPE()//购买SHAPE
    {
        // Appearance purchase: the cap check as elsewhere, then the normal confirm dialog, or a
        // buy-again warning if the item was already obtained through gold or diamonds.
        string PropMaxNum = ShopModule.GetShopInfo(ShopType, ShopID, 6);
        int PropMaxNum1 = 0;
        if (PropMaxNum != string.Empty && int.Parse(PropMaxNum) > 0)
        {
            PropMaxNum1 = int.Parse(PropMaxNum);
        }
        else
        {
            PropMaxNum1 = -1;
        }
        if (PropMaxNum1 < 0 || PurchaseDropModule.GetBuyNum(ShopType, ShopID) < PropMaxNum1)
        {
            int PropCurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 8));
            if(!IsHaveSameShop())
                InitConfirmedUI(1, PropCurrencyType);
            else
                InitBuyAgainConfirmedUI();
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(449));
        }
    }

    public void OnClickCaveChest_1()//购买洞穴宝箱1
    {
        // Chest slot 1 is row 101, bought in quantity BuyShopNum_7_1 after the same balance check
        // as pane 4.
        ShopID = 101;
        int PropCurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 8));
        bool IsNormal = true;
        int PropPrice = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 3)) * BuyShopNum_7_1;
        if (PropCurrencyType == 1)
        {
            if (GProperty.Diamond < PropPrice)
            {
                IsNormal = false;
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(456));
            }
        }
        else if (PropCurrencyType == 2)
        {
            if (PlayerData.Me.GetHero().Gold < PropPrice)
            {
                IsNormal = false;
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(457));
            }
        }
        if (IsNormal)
        {
            InitConfirmedUI(BuyShopNum_7_1, PropCurrencyType);
        }
    }
    public void OnClickCaveChest_2()//购买洞穴宝箱2
    {
        // Chest slot 2 is row 100 with quantity BuyShopNum_7_2.
        ShopID = 100;
        int PropCurrencyType = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 8));
        bool IsNormal = true;
        int PropPrice = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 3)) * BuyShopNum_7_2;
        if (PropCurrencyType == 1)
        {
            if (GProperty.Diamond < PropPrice)
            {
                IsNormal = false;
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(456));
            }
        }
        else if (PropCurrencyType == 2)
        {
            if (PlayerData.Me.GetHero().Gold < PropPrice)
            {
                IsNormal = false;
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(457));
            }
        }
        if (IsNormal)
        {
            InitConfirmedUI(BuyShopNum_7_2, PropCurrencyType);
        }
    }
    public void OnClickBuyDiamonds(GameObject btn)//购买钻石
    {
        // Recharge rows are named by id and are always real-money purchases of one unit.
        ShopID = int.Parse(btn.name);
        InitConfirmedUI(1, 0);
    }

    public void OnClickDecorateLeft()
    {
        // Steps the decoration preview down one level. The building id is the part of the sprite
        // name before '_'; for example, "1300_1700" gives 1300, which becomes 1200. Ids below 1100
        // are not lowered, so the preview stops at the first level.
        if (ContentType_5.Find("Right/2/2").gameObject.activeSelf)
        {
            Image BuildTrans = ContentType_5.Find("Right/2/2/Image").GetComponent<Image>();
            int BuildID = int.Parse(BuildTrans.sprite.name.Split('_')[0]);
            if (BuildID >= 1100)
            {
                BuildID -= 100;
                DecorateLv--;
            }
            // The suffix after '_' (the shop row) is reused, so only the building level changes.
            BuildTrans.sprite = LoadSprite.GetDeviceSkin(BuildID + "_" + BuildTrans.sprite.name.Split('_')[1]);
            string Name = DescFormat.GetDesc(CSV.device_def.Get(BuildID).device_name);
            ContentType_5.Find("Right/2/2/Name").GetComponent<Text>().text = Name;
        }
        else
        {
            Image BuildTrans = ContentType_5.Find("Right/2/3/Image").GetComponent<Image>();
            int BuildID = int.Parse(BuildTrans.sprite.name.Split('_')[0]);
            if (BuildID >= 1100)
            {
                BuildID -= 100;
                DecorateLv--;
            }
            BuildTrans.sprite = LoadSprite.GetDeviceSkin(BuildID + "_" + BuildTrans.sprite.name.Split('_')[1]);
            string Name = DescFormat.GetDesc(CSV.device_def.Get(BuildID).device_name);
            ContentType_5.Find("Right/2/3/Name").GetComponent<Text>().text = Name;
        }
        ContentType_5.Find("Right/2/Name").GetComponent<Text>().text = ShopModule.GetShopInfo(ShopType, ShopID, 1);
    }
    public void OnClickDecorateRight()
    {
        // Steps the preview up one level while DecorateLv is under disp_lvl of decorate row 1
        // (building 2/2) or row 2 (building 2/3). For example, level 3 with maximum 5 turns 1300
        // into 1400.
        if (ContentType_5.Find("Right/2/2").gameObject.activeSelf)
        {
            Image BuildTrans = ContentType_5.Find("Right/2/2/Image").GetComponent<Image>();
            int BuildID = int.Parse(BuildTrans.sprite.name.Split('_')[0]);
            int MaxLv = CSV.system_mall_home_decorate_def.Get(1).disp_lvl;
            if (DecorateLv < MaxLv)
            {
                BuildID += 100;
                DecorateLv++;
            }
            BuildTrans.sprite = LoadSprite.GetDeviceSkin(BuildID + "_" + BuildTrans.sprite.name.Split('_')[1]);
            string Name = DescFormat.GetDesc(CSV.device_def.Get(BuildID).device_name);
            ContentType_5.Find("Right/2/2/Name").GetComponent<Text>().text = Name;
        }
        else
        {
            Image BuildTrans = ContentType_5.Find("Right/2/3/Image").GetComponent<Image>();
            int BuildID = int.Parse(BuildTrans.sprite.name.Split('_')[0]);
            int MaxLv = CSV.system_mall_home_decorate_def.Get(2).disp_lvl;
            if (DecorateLv < MaxLv)
            {
                BuildID += 100;
                DecorateLv++;
            }
            BuildTrans.sprite = LoadSprite.GetDeviceSkin(BuildID + "_" + BuildTrans.sprite.name.Split('_')[1]);
            string Name = DescFormat.GetDesc(CSV.device_def.Get(BuildID).device_name);
            ContentType_5.Find("Right/2/3/Name").GetComponent<Text>().text = Name;
        }
        ContentType_5.Find("Right/2/Name").GetComponent<Text>().text = ShopModule.GetShopInfo(ShopType, ShopID, 1);
    }
    public void OnClickHomeSkinImage()
    {
        // The preview sprite's name must parse as an integer skin id to open the full-size image.
        int SkinID = int.Parse(ContentType_5.Find("Right/2/1").GetComponent<Image>().sprite.name);
        LoadPanel.AddPanel("DisplayImagePanel");
        DisplayImagePanel.Me.Init(LoadSprite.GetHomeSkin(SkinID));
    }
    /// <summary>
    /// 用来刷新商店界面的信息
    /// </summary>
    public void ResetShopInfo()
    {
        // Public refresh hook that does nothing while the confirm dialog is open, so a pending
        // purchase's pane is not rebuilt underneath it.
        if (!ConfirmedUI.gameObject.activeSelf)
        {
            Init(ClickTips, ClickTipsType);
        }
    }


    /// <summary>
    /// Countdown text on pane 4. Tabs 1 and 2 have none. Tab 3 subtab 2 counts down to the next
    /// daily refresh and subtab 3 to the weekly one; the other tab 3 subtabs show nothing.
    /// </summary>
    void UpdateShopUpdateTime()
    {
        if (ClickTips == 1 || ClickTips == 2)
        {
            ContentType_4.Find("Time").GetComponent<Text>().text = string.Empty;
        }
        else
        {
            string GetTime = string.Empty;
            if (ClickTips == 3)
            {
                // Running clock is the Init snapshot plus the seconds since entering.
                double NowTime = NowBeijingTime + Time.time - IntoPanelST;
                if (ClickTipsType == 2)
                {
                    // Stored update times are day counts. For example, day 19000 with now 72000
                    // seconds past 19000 × 86400 leaves 86400 - 72000 = 14400 seconds. A negative
                    // value triggers the daily refresh instead of text.
                    float CloseTime = (float)(86400d - (NowTime - ThisFileShopInfo.DayShopUpdateTime * 86400d));
                    if (CloseTime < 0)
                    {
                        ShopModule.UpdateDayShop();
                    }
                    else
                    {
                        GetTime = TimeFormat.GetTimeFormat_2((long)CloseTime, "时分秒", string.Empty);
                    }
                }
                else if (ClickTipsType == 3)
                {
                    // Weekly version: 604800 seconds from the stored day; the text includes days.
                    float CloseTime = (float)(604800d - (NowTime - ThisFileShopInfo.WeekShopUpdateTime * 86400d));
                    if (CloseTime < 0)
                    {
                        ShopModule.UpdateWeekShop();
                    }
                    else
                    {
                        GetTime = TimeFormat.GetTimeFormat_2((long)CloseTime, "日时分秒", string.Empty);
                    }
                }
            }
            if (GetTime != string.Empty)
            {
                ContentType_4.Find("Time").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(668) + GetTime;
            }
            else
            {
                ContentType_4.Find("Time").GetComponent<Text>().text = string.Empty;
            }
        }
    }
    /// <summary>
    /// Per-frame work: close the loading panel after the VIP callback, tick the limited-shop
    /// countdowns and switch between panes 2 and 3 when the open state flips, refresh pane 4's
    /// timer, rebuild the VIP pane while VIP is owned, and redraw the balances.
    /// </summary>
    void Update()
    {
        if (IsLodingEnd)
        {
            IsLodingEnd = false;
            LoadPanel.ClosePanel("LoadingPanel");
        }
        if (ClickTips == 1 && ClickTipsType == 4)
        {
            ShopModule.UpdateLimitShop();
            if (ThisFileShopInfo.LimitShopIsOpen)
            {
                CSV.system_limit_time_def LimitTimeStrat = CSV.system_limit_time_def.Get(1);
                // Both countdowns are clamped to 0 so the text never goes negative while waiting
                // for the state to flip.
                long OpenTime = LimitTimeStrat.open_last_time * 3600 - (WorldInfo.TheWorldTimeLong - long.Parse(ThisFileShopInfo.LimitShopOpenTime));
                if (OpenTime < 0)
                {
                    OpenTime = 0;
                }
                string OpenTimeStr = TimeFormat.GetTimeFormat_2(OpenTime, "日时分", string.Empty);
                ContentType_3.Find("Time").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(407) + OpenTimeStr;
                // Rebuilds only when the other pane was showing, so the full rebuild happens once
                // per state change, not every frame.
                if (!ContentType_3.gameObject.activeSelf)
                {
                    InitContentType_3();
                }
            }
            else
            {
                long CloseTime = ThisFileShopInfo.LimitShopCDTime * 3600 - (WorldInfo.TheWorldTimeLong - long.Parse(ThisFileShopInfo.LimitShopCloseTime));
                if (CloseTime < 0)
                {
                    CloseTime = 0;
                }
                string CloseTimeStr = TimeFormat.GetTimeFormat_2(CloseTime, "日时分", string.Empty);
                ContentType_2.Find("Time").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(405) + CloseTimeStr;
                if (!ContentType_2.gameObject.activeSelf)
                {
                    InitContentType_2();
                }

            }
        }
        else if (ContentType_4.gameObject.activeSelf)
        {
            UpdateShopUpdateTime();
        }
        else if (ContentType_6.gameObject.activeSelf)
        {
            if (GProperty.Vip.IsBuyVIP)
            {
                InitContentType_6();
            }
        }
        SetProperty();

    }

    /// <summary>
    /// 成就界面
    /// </summary>
    public void OnClickAchievement()
    {
        InitAchievementUI();
    }

    #region 限购中转界面
    /// <summary>
    /// 检验是否已经有相同的为购买过的商品了
    /// </summary>
    /// <returns>true 有，false 没有</returns>
    bool IsHaveSameShop()
    {
        // True when the selected ShopID and ShopType pair was already recorded as bought through
        // the gold or diamond route; both fields must match.
        for (int i = 0; i < ThisFileShopInfo.OtherWayshopInfoList.Count; i++)
        {
            if (ThisFileShopInfo.OtherWayshopInfoList[i].ShopID == ShopID &&
                ThisFileShopInfo.OtherWayshopInfoList[i].ShopType == ShopType)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 限购的金币按钮
    /// </summary>
    public void OnClickGoldBuyBtn()
    {
        // Gold route for access_type 2 items, allowed only if the item was never obtained through
        // either route; it opens the dialog for one unit in currency 2.
        if(!IsHaveSameShop() && PurchaseDropModule.GetBuyNum(ShopType, ShopID) == 0)
            InitOtherWayBuyConfirmedUI(1, 2);
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(449));
        }
    }

    /// <summary>
    /// 限购的钻石按钮
    /// </summary>
    public void OnClickDiamonBuyBtn()
    {
        // Diamond route for access_type 3 items, with the same single-acquisition rule and
        // currency 1.
        if (!IsHaveSameShop() && PurchaseDropModule.GetBuyNum(ShopType, ShopID) == 0)
            InitOtherWayBuyConfirmedUI(1, 1);
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(449));
        }
    }

    /// <summary>
    /// 另一个方式购买确认界面
    /// </summary>
    /// <param name="buyNum">购买的数量</param>
    /// <param name="CurrencyType">货币类型</param>
    void InitOtherWayBuyConfirmedUI(int buyNum, int CurrencyType)
    {
        // Dialog price is the row's access value times the quantity; for example, access 500 and
        // one unit give 500. Warning text 710 is appended in red via rich-text color tags.
        BuyNum = buyNum;
        ShopCurrencyType = CurrencyType;
        OtherWayConfirmedUI.gameObject.SetActive(true);
        CSV.system_mall_appear_def Item = CSV.system_mall_appear_def.Get(ShopID);

        ShopPrice = Item.access * buyNum;
        string Cost = "" + ShopPrice + GetCurrencyTypeDesc(CurrencyType);
        string ItemName = ShopModule.GetShopInfo(ShopType, ShopID, 1);
        OtherWayConfirmedUI.Find("Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(445), Cost, ItemName, buyNum) + "\n\n<color=#AB0E0E>" + DescFormat.GetWorldStockDesc(710) + "</color>";
        OtherWayConfirmedUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        OtherWayConfirmedUI.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }
    /// <summary>
    /// 另一种方式购买道具成功之后刷新界面
    /// </summary>
    public void UpdateOtherWayBuyState()
    {
        // Completes a gold or diamond acquisition: grants the drop, closes the dialog, records the
        // pair so that IsHaveSameShop becomes true, and rebuilds the pane.
        CSV.system_mall_appear_def Item = CSV.system_mall_appear_def.Get(ShopID);
        int DropID = Item.drop_id;
        List<string> DropInfoList = DropModule.AnalysisDrop(DropID);
        if (DropInfoList != null)
        {
            DropModule.OtherWayBuyDrop(DropInfoList);
        }
        OtherWayConfirmedUI.gameObject.SetActive(false);
        ShoppingInformation Info = new ShoppingInformation();
        Info.ShopID = ShopID;
        Info.ShopType = ShopType;
        ThisFileShopInfo.OtherWayshopInfoList.Add(Info);
        Init(ClickTips, ClickTipsType);
    }
    /// <summary>
    /// 另一种方式购买道具
    /// </summary>
    public void OnClickOtherWayBuyTrue()
    {
        // Pays for the alternative route. In the diamond branch IsBuy is left false, so the grant
        // below runs only for gold; UpdateOtherWayBuyState carries out the same grant steps
        // separately.
        bool IsBuy = false;
        if (ShopCurrencyType == 1)
        {
            if (GProperty.Diamond >= ShopPrice)
            {
                BackpackModule.DeleteDiamond(ShopPrice, DiamondBuyType.钻石临时购买商品);
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(631));
            }
        }
        else if (ShopCurrencyType == 2)
        {
            if (PlayerData.Me.GetHero().Gold >= ShopPrice)
            {
                PlayerData.Me.GetHero().Gold -= ShopPrice;
                IsBuy = true;
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(457));
            }
        }
        // After a gold payment the drop is granted and the item recorded, so the buttons switch to
        // the owned label on rebuild.
        if (IsBuy)
        {
            CSV.system_mall_appear_def Item = CSV.system_mall_appear_def.Get(ShopID);
            int DropID = Item.drop_id;
            List<string> DropInfoList = DropModule.AnalysisDrop(DropID);
            if (DropInfoList != null)
            {
                DropModule.OtherWayBuyDrop(DropInfoList);
            }
            OtherWayConfirmedUI.gameObject.SetActive(false);
            ShoppingInformation Info = new ShoppingInformation();
            Info.ShopID = ShopID;
            Info.ShopType = ShopType;
            ThisFileShopInfo.OtherWayshopInfoList.Add(Info);
            Init(ClickTips, ClickTipsType);
        }
    }
    public void OnClickOtherWayBuyFalse()//验证界面取消
    {
        OtherWayConfirmedUI.gameObject.SetActive(false);
    }
    /// <summary>
    /// 再次购买确认界面
    /// </summary>
    void InitBuyAgainConfirmedUI()
    {
        // Warns that the item is already owned before letting the player buy it again.
        BuyAgainConfirmedUI.gameObject.SetActive(true);
        BuyAgainConfirmedUI.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(689);
        BuyAgainConfirmedUI.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(714);
        BuyAgainConfirmedUI.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(715);
        BuyAgainConfirmedUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        BuyAgainConfirmedUI.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }
    public void OnClickBuyAgainTrue()
    {
        // Always opens the standard dialog for one unit with currency type 0, the real-money path.
        InitConfirmedUI(1, 0);
        BuyAgainConfirmedUI.gameObject.SetActive(false);
    }
    public void OnClickBuyAgainFalse()
    {
        BuyAgainConfirmedUI.gameObject.SetActive(false);
    }
    /// <summary>
    /// 成就界面
    /// </summary>
    void InitAchievementUI()
    {
        // For access_type 1 items, the access value is the achievement id whose name and
        // description are shown.
        AchievementUI.gameObject.SetActive(true);
        CSV.system_mall_appear_def Item = CSV.system_mall_appear_def.Get(ShopID);
        AchievementUI.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(711);
        CSV.achievement_start_game_def A = CSV.achievement_start_game_def.Get(Item.access);
        AchievementUI.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(712) + DescFormat.GetDesc(A.name) + "\n" + DescFormat.GetDesc(A.desc) + "\n\n" + DescFormat.GetWorldStockDesc(713);
        AchievementUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }
    public void OnClickAchievementTrue()
    {
        AchievementUI.gameObject.SetActive(false);
    }
    #endregion
    #region 小猪储蓄罐
    /// <summary>
    /// 小猪储蓄罐，获取最大的储存钻石的数量
    /// </summary>
    /// <returns></returns>
    private int GetMaxSaveNum()
    {
        // Savings cap from row 1 of diamond_save_def: the upgraded limit after the piggy bank
        // upgrade is bought, otherwise the base limit.
        CSV.diamond_save_def CSVDSave = CSV.diamond_save_def.Get(1);
        if (GProperty.functionAccess.IsBuyPiggyBankLvUp)
        {
            return CSVDSave.diamond_save_limit_pay;
        }
        return CSVDSave.diamond_save_limit;
    }
    public void InitContentType_9()
    {
        // Refetches the game system object so that the savings and claim day shown are current.
        GSystem = PlayerData.Me.GetGSystem();
        ContentType_1.gameObject.SetActive(false);
        ContentType_2.gameObject.SetActive(false);
        ContentType_3.gameObject.SetActive(false);
        ContentType_4.gameObject.SetActive(false);
        ContentType_5.gameObject.SetActive(false);
        ContentType_6.gameObject.SetActive(false);
        ContentType_7.gameObject.SetActive(false);
        ContentType_8.gameObject.SetActive(false);
        ContentType_9.gameObject.SetActive(true);
        ContentType_10.gameObject.SetActive(false);
        CSV.diamond_save_def CSVDSave = CSV.diamond_save_def.Get(1);
        Sprite PiggyBank;
        if (GProperty.functionAccess.IsBuyPiggyBankLvUp)
        {
            PiggyBank = LoadSprite.GetCommen("PiggyBank_LV2");
        }
        else
        {
            PiggyBank = LoadSprite.GetCommen("PiggyBank_LV1");
        }
        string[] Str = CSVDSave.tips_not_receive;
        ContentType_9.Find("Icon").GetComponent<Image>().sprite = PiggyBank;
        // Claimable when a new day has started and something is saved. The amount is the savings
        // times diamond_get, truncated; for example, 300 × 0.1 gives 30.
        if (NowDay > GSystem.GetDiamondDay && GSystem.SaveDiamondNum > 0)
        {
            int GetNum = (int)(GSystem.SaveDiamondNum * CSVDSave.diamond_get);
            ContentType_9.Find("Hint1").GetComponent<Text>().text = DescFormat.GetDesc(Str[0]);
            ContentType_9.Find("Hint2").GetComponent<Text>().text = DescFormat.GetDesc(Str[1]);
            ContentType_9.Find("Hint3").GetComponent<Text>().text = GetNum + DescFormat.GetDesc(Str[2]);
            ContentType_9.Find("Hint4").GetComponent<Text>().text = string.Empty;
            ContentType_9.Find("DIcon").gameObject.SetActive(true);
            if (GSystem.SaveDiamondNum > 0)
            {
                ContentType_9.Find("HintBtn").gameObject.SetActive(true);
            }
            else
            {
                ContentType_9.Find("HintBtn").gameObject.SetActive(false);
            }
        }
        else
        {
            ContentType_9.Find("Hint1").GetComponent<Text>().text = string.Empty;
            ContentType_9.Find("Hint2").GetComponent<Text>().text = string.Empty;
            ContentType_9.Find("Hint3").GetComponent<Text>().text = string.Empty;
            string TempStr = string.Empty;
            // Otherwise Hint4 shows the already-claimed texts concatenated without separators, or
            // the nothing-saved text.
            if (GSystem.SaveDiamondNum > 0)
            {
                for (int i = 0; i < CSVDSave.tips_is_receive.Length; i++)
                {
                    TempStr += DescFormat.GetDesc(CSVDSave.tips_is_receive[i]);
                }
            }
            else
            {
                TempStr += DescFormat.GetDesc(CSVDSave.tips_no_diamond);
            }
            ContentType_9.Find("Hint4").GetComponent<Text>().text = TempStr;
            ContentType_9.Find("DIcon").gameObject.SetActive(false);
            ContentType_9.Find("HintBtn").gameObject.SetActive(false);
        }

        // Shows saved / cap, for example "150/500".
        ContentType_9.Find("DNumBG/Num").GetComponent<Text>().text = "" + GSystem.SaveDiamondNum + "/" + GetMaxSaveNum();
        ContentType_9.Find("SaveDiamond/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1061);
        ContentType_9.Find("SaveDiamond/Hint").GetComponent<Text>().text = DescFormat.GetDesc(CSVDSave.tips_save_diamond);
        ContentType_9.Find("TakeOutDiamond/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1062);
        ContentType_9.Find("LvUp/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1063);
        ContentType_9.Find("LvUp/Hint").GetComponent<Text>().text = DescFormat.GetDesc(CSVDSave.tips_upgrade);
        ContentType_9.Find("LvUp/Price").GetComponent<Text>().text = DescFormat.GetDesc(CSVDSave.tips_price);
    }
    /// <summary>
    /// 购买储蓄罐升级界面
    /// </summary>
    private void InitPiggyBankLvUpUI()
    {
        // Upgrade offer dialog; the description is the first two entries of tips_second_page on
        // separate lines.
        PiggyBankLvUpUI.gameObject.SetActive(true);
        CSV.diamond_save_def CSVDSave = CSV.diamond_save_def.Get(1);
        string[] Str = CSVDSave.tips_second_page;
        PiggyBankLvUpUI.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc(CSVDSave.title);
        PiggyBankLvUpUI.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(Str[0]) + "\n" + DescFormat.GetDesc(Str[1]);
        PiggyBankLvUpUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        PiggyBankLvUpUI.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }
    /// <summary>
    /// 存储储蓄罐钻石
    /// </summary>
    public void OnClickSaveDiamond()
    {
        // Deposits diamond_save_everytime diamonds through BackpackModule when under the cap and
        // the balance covers it. Otherwise it shows message 1067 when full or 1066 when short. The
        // pane is redrawn in every case.
        CSV.diamond_save_def CSVDSave = CSV.diamond_save_def.Get(1);
        int PropNum = CSVDSave.diamond_save_everytime;
        if (GSystem.SaveDiamondNum >= GetMaxSaveNum())
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1067));
        }
        else if (GProperty.Diamond >= PropNum)
        {
            BackpackModule.DeleteDiamond(PropNum, DiamondBuyType.存入钻石);
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1066));
        }
        InitContentType_9();
    }
    /// <summary>
    /// 取出钻石
    /// </summary>
    public void OnClickTakeOutDiamond()
    {
        // Moves up to one step of savings back into diamonds. For example, 70 saved with a step of
        // 100 moves 70 and leaves 0. The message shows the amount moved, or 1068 when nothing is
        // saved.
        CSV.diamond_save_def CSVDSave = CSV.diamond_save_def.Get(1);
        int PropNum = CSVDSave.diamond_save_everytime;
        if (GSystem.SaveDiamondNum > 0)
        {
            if (GSystem.SaveDiamondNum >= PropNum)
            {
                GSystem.SaveDiamondNum -= PropNum;
                GProperty.Diamond += PropNum;
            }
            else
            {
                PropNum = GSystem.SaveDiamondNum;
                GProperty.Diamond += GSystem.SaveDiamondNum;
                GSystem.SaveDiamondNum = 0;
            }
            GameHintPanel.Me.InitSuspension(string.Format(DescFormat.GetWorldStockDesc(1065), PropNum));
           
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1068));
        }
        InitContentType_9();
    }
    /// <summary>
    /// 小猪储蓄罐
    /// </summary>
    public void OnClickPiggyBank()
    {
        // Daily claim with a random multiplier. A roll in 0..9999 is matched against the [min,
        // max) ranges, and the first match supplies the scale. For example, a roll of 1234 in
        // [1000, 1500) with scale 2, on 500 saved at 0.1, claims 100. Without a match the scale
        // stays 1.
        if (GSystem.GetDiamondDay < NowDay)
        {
            if (GSystem.SaveDiamondNum > 0)
            {
                CSV.diamond_save_def CSVDSave = CSV.diamond_save_def.Get(1);
                int RandomValue = UnityEngine.Random.Range(0, 10000);
                float Para = 1;
                for (int i = 0; i < CSVDSave.diamond_get_crit_min_rand.Length; i++)
                {
                    if (RandomValue >= CSVDSave.diamond_get_crit_min_rand[i] && RandomValue < CSVDSave.diamond_get_crit_max_rand[i])
                    {
                        Para = CSVDSave.diamond_get_crit_scale[i];
                        break;
                    }
                }
                int GetDiamondNum = (int)(GSystem.SaveDiamondNum * CSVDSave.diamond_get * Para);
                // The server call runs as a coroutine; diamonds and the claim day are only updated
                // on code "10000", and the multiplier is mentioned only when above 1.
                StartCoroutine(GameHttpService.Instance.withdraw(GetDiamondNum, (data) =>
                {
                    string code = data["code"].ToString();
                    if (code == "10000")
                    {
                        GProperty.Diamond += GetDiamondNum;
                        GSystem.GetDiamondDay = NowDay;
                        if (Para > 1)
                        {
                            GameHintPanel.Me.InitSuspension(Para + DescFormat.GetWorldStockDesc(1069) + "," + string.Format(DescFormat.GetWorldStockDesc(1070), GetDiamondNum));
                        }
                        else
                        {
                            GameHintPanel.Me.InitSuspension(string.Format(DescFormat.GetWorldStockDesc(1070), GetDiamondNum));
                        }
                    }
                    else
                    {
                        string Temp = string.Empty;
                        if (code == "10601")
                        {
                            Temp = DescFormat.GetWorldStockDesc(1281);
                        }
                        else if (code == "10602")
                        {
                            Temp = DescFormat.GetWorldStockDesc(1282);
                        }
                        else if (code == "20000")
                        {
                            Temp = DescFormat.GetWorldStockDesc(1283);
                        }
                        if (Temp == string.Empty)
                        {
                            Temp = code;
                        }
                        GameHintPanel.Me.InitSuspension(Temp);
                    }
                }));
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1068));
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1071));
        }
        // Redrawn immediately, before the server answers.
        InitContentType_9();
    }
    /// <summary>
    /// 购买储蓄罐升级
    /// </summary>
    public void OnClickLvUpPiggyBank()
    {
        // The upgrade can be bought once; after that only message 1073 is shown.
        if (!GProperty.functionAccess.IsBuyPiggyBankLvUp)
        {
            InitPiggyBankLvUpUI();
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1073));
        }
    }
    /// <summary>
    /// Real-money purchase of shop type 2, row 900, with the same platform routing as
    /// OnClickConfirmedTrue. Here the description is always field 2, with no name fallback. Other
    /// runtimes grant it locally. The dialog closes in every case.
    /// </summary>
    public void OnClickLvUpPiggyBankTrue()
    {
        if (!GProperty.functionAccess.IsBuyPiggyBankLvUp)
        {
            GameSystem GSystem = PlayerData.Me.GetGSystem();
            GSystem.OrderForm = TalkingDataMoudle.CreateOrderID();
            int PropPrice = int.Parse(ShopModule.GetShopInfo(2, 900, 3));
            string ItemName = ShopModule.GetShopInfo(2, 900, 1);
            TalkingDataMoudle.GameMakePayMonitor(GSystem.OrderForm, ShopModule.GetShopInfo(2, 900, 1), PropPrice, "CNY", PropPrice, "测试");
            // The analytics start event carries the game version, the current diamonds and the
            // total invested amount.
            Dictionary<string, object> Dic = new Dictionary<string, object>();
            Dic.Add("版本号", PlayerData.Me.GetGSystem().GameVersion);
            Dic.Add("钻石", PlayerData.Me.GetGProperty().Diamond);
            Dic.Add("充值金额", PlayerData.Me.GetGProperty().InvestMoney);
            TalkingDataGA.OnEvent("支付_开始_" + PlayerData.Me.GetPlatform(), Dic);
            string Platform = PlayerData.Me.GetPlatform();
            if (Platform == "TAPTAP" || Platform == "3839" || Platform == "FNGAME")
            {
                WXAPI.Me.GetPayOrder("Survivor_" + 2 + "_" + 900 + "_Game", ShopModule.GetShopInfo(2, 900, 1));
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                IAPExample.Me.BuyCommodity("Survivor_" + 2 + "_" + 900 + "_Game");
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                int ShopType1 = 2;
                int ShopID1 = 900;
                if (PlayerData.Me.GetPlatform() == "YYB")
                {
                    Android_YYB.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(ShopType1, ShopID1, 3),
                        ShopModule.GetShopInfo(ShopType1, ShopID1, 1), ShopModule.GetShopInfo(ShopType1, ShopID1, 2),
                        "Survivor_" + ShopType1 + "_" + ShopID1 + "_Game");
                }
                else if (PlayerData.Me.GetPlatform() == "VIVO")
                {
                    Android_Vivo.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(ShopType1, ShopID1, 3),
                        ShopModule.GetShopInfo(ShopType1, ShopID1, 1), ShopModule.GetShopInfo(ShopType1, ShopID1, 2),
                        "Survivor_" + ShopType1 + "_" + ShopID1 + "_Game");
                }
                else if (PlayerData.Me.GetPlatform() == "OPPO")
                {
                    Android_Oppo.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(ShopType1, ShopID1, 3),
                        ShopModule.GetShopInfo(ShopType1, ShopID1, 1), ShopModule.GetShopInfo(ShopType1, ShopID1, 2),
                        "Survivor_" + ShopType1 + "_" + ShopID1 + "_Game");
                }
                else if (PlayerData.Me.GetPlatform() == "360")
                {
                    Android_360.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(ShopType1, ShopID1, 3),
                        ShopModule.GetShopInfo(ShopType1, ShopID1, 1), ShopModule.GetShopInfo(ShopType1, ShopID1, 2),
                        "Survivor_" + ShopType1 + "_" + ShopID1 + "_Game");
                }
                else if (PlayerData.Me.GetPlatform() == "MI")
                {
                    Android_MI.Me.UnityToAndroidBuy("Survivor_" + ShopType1 + "_" + ShopID1 + "_Game");
                }
                else if (PlayerData.Me.GetPlatform() == "BAIDU")
                { 
                    Android_Baidu.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(ShopType1, ShopID1, 3),
                        ShopModule.GetShopInfo(ShopType1, ShopID1, 1), ShopModule.GetShopInfo(ShopType1, ShopID1, 2),
                        "Survivor_" + ShopType1 + "_" + ShopID1 + "_Game");
                }
                else if (PlayerData.Me.GetPlatform() == "UCSA")
                {
                    Android_UCSA.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(ShopType1, ShopID1, 3),
                        ShopModule.GetShopInfo(ShopType1, ShopID1, 1), ShopModule.GetShopInfo(ShopType1, ShopID1, 2),
                        "Survivor_" + ShopType1 + "_" + ShopID1 + "_Game");
                }
                else if (PlayerData.Me.GetPlatform() == "HUAWEI")
                {
                    Android_Huawei.Me.UnityToAndroidBuy("Survivor_" + ShopType1 + "_" + ShopID1 + "_Game", 1);
                }
            }
            else
            {
                PurchaseDropModule.PurchaseDrop(2, 900);
            }
        }
        PiggyBankLvUpUI.gameObject.SetActive(false);
    }
    public void OnClickLvUpPiggyBankFalse()//验证界面取消
    {
        PiggyBankLvUpUI.gameObject.SetActive(false);
    }
    #endregion
    #region 限时礼包
    /// <summary>
    /// Remaining buys of a package. With a positive limit, purchases are subtracted and the result
    /// clamped at 0: limit 3 with 1 bought gives 2, with 5 bought gives 0. package_type 1 counts
    /// with GetBuyNum, others with GetExpendsBuyNum. A limit of 0 or less is returned as is, so 0
    /// reads as sold out.
    /// </summary>
    private int GetMaxBuyNum(int type, int id)
    {
        CSV.system_mall_package_def csv = CSV.system_mall_package_def.Get(id);
        if (csv.limit_buy_times > 0)
        {//部分礼包有购买次数
            int buyNum = 0;
            if (csv.package_type == 1)
            {//非消耗品类
                buyNum = PurchaseDropModule.GetBuyNum(type, id);
            }
            else
            {//消耗型类
                buyNum = PurchaseDropModule.GetExpendsBuyNum(type, id);
            }
            int maxBuyNum = csv.limit_buy_times - buyNum;
            if (maxBuyNum < 0)
            {
                maxBuyNum = 0;
            }
            return maxBuyNum;
        }
        return csv.limit_buy_times;
    }

    void InitContentType_10()
    {
        ContentType_1.gameObject.SetActive(false);
        ContentType_2.gameObject.SetActive(false);
        ContentType_3.gameObject.SetActive(false);
        ContentType_4.gameObject.SetActive(false);
        ContentType_5.gameObject.SetActive(false);
        ContentType_6.gameObject.SetActive(false);
        ContentType_7.gameObject.SetActive(false);
        ContentType_8.gameObject.SetActive(false);
        ContentType_9.gameObject.SetActive(false);
        ContentType_10.gameObject.SetActive(true);
        Transform ContentTrans = ContentType_10.Find("Left/Scroll View/Viewport/Content");
        Transform ItemTrans = ContentType_10.Find("Left/Item");
        DeleteNoUsePanel.DeleteChild(ContentTrans, "");
        // Three passes fix the list order: i = 1 adds buyable rows with is_top 1, i = 0 buyable
        // rows with is_top 0, and i = -1 appends sold-out rows whose sell_out_type is 1. Sold-out
        // rows with any other sell_out_type are never listed.
        for (int i = 1; i >= -1; i--)
        {
            foreach (var Value in CSV.system_mall_package_def.ms_table)
            {
                int CanBuyNum = GetMaxBuyNum(PackageType, Value.Value.id);
                if (i > -1)
                {
                    if (CanBuyNum != 0 && Value.Value.is_top == i)
                    {
                        if (Value.Value.sell_out_type == 1 || CanBuyNum != 0)
                        {
                            InitContentType10_Item(ItemTrans, ContentTrans, Value.Value, CanBuyNum);
                        }
                    }
                }
                else
                {
                    if (CanBuyNum == 0 && Value.Value.sell_out_type == 1)
                    {
                        InitContentType10_Item(ItemTrans, ContentTrans, Value.Value, CanBuyNum);
                    }
                }
            }
        }
        InitContentType10_Right();
    }
    /// <summary>
    /// Builds one package entry named by id for OnClickPackageItem. If nothing is selected yet, the
    /// first package added becomes selected, which is normally the first is_top 1 row.
    /// </summary>
    void InitContentType10_Item(Transform ItemTrans, Transform ContentTrans, CSV.system_mall_package_def Value, int CanBuyNum)
    {
        Transform ItemIns = Instantiate(ItemTrans) as Transform;
        ItemIns.gameObject.SetActive(true);
        ItemIns.SetParent(ContentTrans);
        ItemIns.localScale = Vector3.one;
        ItemIns.name = "" + Value.id;
        if (ClickPackageID == 0)
        {
            ClickPackageID = Value.id;
        }
        // A discount below 10 shows the badge as the discount followed by text 1357; 10 or more
        // hides it.
        if (Value.discount < 10)
        {
            ItemIns.Find("Image/Text").GetComponent<Text>().text = Value.discount + DescFormat.GetWorldStockDesc(1357);
        }
        else
        {
            ItemIns.Find("Image").gameObject.SetActive(false);
        }
        ItemIns.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(Value.name);
        ItemIns.Find("OldPrice").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(412) + Value.original_price;
        ItemIns.Find("Price").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(412) + Value.price;
        ItemIns.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetLostLandShopIcon(Value.res_id);
        ItemIns.Find("Icon").GetComponent<Image>().SetNativeSize();
        if (CanBuyNum == 0)
        {
            ItemIns.Find("SellOut").gameObject.SetActive(true);
        }
        // Background depends on selection and package_type: selected rows get PackageBG4 or
        // PackageBG2, unselected ones PackageBG3 or PackageBG, with the first of each pair for
        // package_type 1.
        if (Value.id == ClickPackageID)
        {
            if (Value.package_type == 1)
            {
                ItemIns.GetComponent<Image>().sprite = LoadSprite.GetCommen("PackageBG4");
            }
            else
            {
                ItemIns.GetComponent<Image>().sprite = LoadSprite.GetCommen("PackageBG2");
            }
        }
        else
        {
            if (Value.package_type == 1)
            {
                ItemIns.GetComponent<Image>().sprite = LoadSprite.GetCommen("PackageBG3");
            }
            else
            {
                ItemIns.GetComponent<Image>().sprite = LoadSprite.GetCommen("PackageBG");
            }
        }
    }
    /// <summary>
    /// Detail side for ClickPackageID: name, description, type hint, reward icons, remaining buys
    /// and price.
    /// </summary>
    void InitContentType10_Right()
    {
        CSV.system_mall_package_def Value = CSV.system_mall_package_def.Get(ClickPackageID);
        Transform RightTrans = ContentType_10.Find("Right");
        RightTrans.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(Value.name);
        RightTrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(Value.desc);
        if (Value.package_type == 1)
        {
            RightTrans.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1360);
        }
        else
        {
            RightTrans.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1361);
        }
        RightTrans.Find("RewardList/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1356);
        Transform ContentTrans = ContentType_10.Find("Right/RewardList/Scroll View/Viewport/Content");
        Transform ItemTrans = ContentType_10.Find("Right/RewardList/Item");
        DeleteNoUsePanel.DeleteChild(ContentTrans, "");
        // item_type and item_id are parallel arrays; each reward icon is named by its index so
        // OnClickRewardItem can read both arrays and item_quantity at that position.
        for (int i = 0; i < Value.item_id.Length; i++)
        {
            Transform ItemIns = Instantiate(ItemTrans) as Transform;
            ItemIns.gameObject.SetActive(true);
            ItemIns.SetParent(ContentTrans);
            ItemIns.localScale = Vector3.one;
            ItemIns.name = "" + i;
            ItemIns.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(Value.item_type[i], Value.item_id[i]);
            ItemIns.GetComponent<Image>().SetNativeSize();
        }
        // Also stored in MaxPackageNum for OnClickBuyPackage. A negative value shows the unlimited
        // text 581, and any other count is formatted into text 582, including 0.
        MaxPackageNum = GetMaxBuyNum(PackageType, ClickPackageID);
        string MaxNum = string.Empty;
        if (MaxPackageNum < 0)
        {
            MaxNum = DescFormat.GetWorldStockDesc(581);
        }
        else
        {
            MaxNum = string.Format(DescFormat.GetWorldStockDesc(582), MaxPackageNum);
        }
        RightTrans.Find("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(413) + MaxNum;
        RightTrans.Find("Price").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1289) + DescFormat.GetWorldStockDesc(412) + Value.price;
        RightTrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(404);
    }

    public void OnClickRewardItem(GameObject Btn)
    {
        // Reward index comes from the icon's name. Item types 401, 403, 405 and 406 open the
        // introduction panel; all others open the generic info panel with the quantity.
        int ClickValue = int.Parse(Btn.name);
        CSV.system_mall_package_def Value = CSV.system_mall_package_def.Get(ClickPackageID);
        int PropType = Value.item_type[ClickValue];
        List<int> IsSpecific = new List<int> { 401, 403, 405, 406 };//初始化皮肤集合
        if (IsSpecific.Contains(PropType))
        {
            LoadPanel.AddPanel("ShopIntroductionPanel");
            ShopIntroductionPanel.Me.Init(Value.item_type[ClickValue], Value.item_id[ClickValue]);
        }
        else
        {
            LoadPanel.AddPanel("PropInfoPanel");
            PropInfoPanel.Me.Init(Value.item_type[ClickValue], Value.item_id[ClickValue], Value.item_quantity[ClickValue],false,null,null,false);
        }
    }
    /// <summary>
    /// 购买礼包
    /// </summary>
    public void OnClickBuyPackage()
    {
        // Any value other than 0 may be bought, including negative values for unlimited packages.
        // ShopType is switched to PackageType so the shared confirm path looks the package up, and
        // the next Init restores it.
        if (MaxPackageNum != 0)
        {
            ShopType = PackageType;
            ShopID = ClickPackageID;
            InitConfirmedUI(1, 0);
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(449));
        }
    }

    public void OnClickPackageItem(GameObject Btn)
    {
        // The previous selection is looked up by name and restored to its unselected background
        // only if present. Then the clicked package is selected, highlighted and the detail side
        // rebuilt.
        CSV.system_mall_package_def Value = CSV.system_mall_package_def.Get(ClickPackageID);
        if (Btn.transform.parent.Find("" + ClickPackageID) != null)
        {
            Image TempImage = Btn.transform.parent.Find("" + ClickPackageID).GetComponent<Image>();
            if (Value.package_type == 1)
            {
                TempImage.sprite = LoadSprite.GetCommen("PackageBG3");
            }
            else
            {
                TempImage.sprite = LoadSprite.GetCommen("PackageBG");
            }
        }
        ClickPackageID = int.Parse(Btn.name);
        Value = CSV.system_mall_package_def.Get(ClickPackageID);
        if (Value.package_type == 1)
        {
            Btn.GetComponent<Image>().sprite = LoadSprite.GetCommen("PackageBG4");
        }
        else
        {
            Btn.GetComponent<Image>().sprite = LoadSprite.GetCommen("PackageBG2");
        }
        InitContentType10_Right();
    }
    #endregion
}
