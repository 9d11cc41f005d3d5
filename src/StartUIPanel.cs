/*
 * Runs the game's opening screen. Awake finds the child panels and registers the singleton. Start
 * wires the buttons, sets localized labels, places buttons from the canvas size, picks the login
 * or start view by platform string, and opens the user-agreement and privacy dialogs until the
 * GameSystem flags record that they were accepted. Update runs every frame: it animates the rain
 * and thunder sprite frames, keeps audio in line with the settings, mirrors the acceptance flags
 * into checkmarks and, on VIVO, retries the start-reward prompt. The handlers share state through
 * the GSystem cache and persist it with PlayerData.Me.SaveFile.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;

public class StartUIPanel : MonoBehaviour 
{	
    /// <summary>
    /// 唯一对象
    /// </summary>
    static private StartUIPanel ms_me;

    // Start Isolation Data
    private Transform PrivacyTrans;                                 // 隐私协议界面

    /// <summary>
    /// The AgreementUI child. InitAgreementUI shows it, and the True, False and Ret buttons hide
    /// it.
    /// </summary>
    private Transform AgreementTrans;                               // 协议界面

    /// <summary>
    /// These three are found in Start inside AgreementUI. False and Ret share the OnClickAgreeRet
    /// handler, so both dismiss the dialog without recording consent.
    /// </summary>
    private Button AgreeTrueBtn;                                //同意勾选按钮
    private Button AgreeFalseBtn;                               //取消同意按钮
    private Button AgreeRetBtn;                                 //返回同意按钮

    /// <summary>
    /// This start-screen checkbox is a different button from AgreeTrueBtn. Its "Image" child is the
    /// checkmark that SetAgreeState switches every frame.
    /// </summary>
    private Button AgreeGouBtn;                                    //同意勾选
    private Button PrivacyGouBtn;                                 //隐私勾选

    private Button PrivacyInfoBtn;                               //隐私条款按钮
    /// <summary>
    /// Its children are named by language number. InitAgreementUI shows only the child that matches
    /// GSystem.language.
    /// </summary>
    private Transform AgreeDescContent;                             //用户协议描述内容

    /// <summary>
    /// Container for the left column of function buttons, assigned in InitStartUI and positioned in
    /// Start.
    /// </summary>
    private Transform FunctionBtnTrans; 

    // End

    private GameSystem GSystem;                                     // 系统缓存

    private Button StartBtn;                                        // 开始游戏按钮

    private Button AchievementBtn;                                  // 成就按钮

    private Button RankListBtn;                                     // 排行榜按钮

    private Button AccountInfoBtn;                                  // 账号信息按钮

    private Button BugBtn;                                          // Bug按钮

    private Button CloudBtn;                                          // iCloud按钮

    private Button SystemBtn;                                       // 系统按钮

    private Button AnnouncementBtn;                                 // 公告按钮

    private Button GMBtn;                                           // GM工具按钮

    private Button AgreeInfoBtn;                                  // 用户协议按钮

    private Button PrivacyBtn;                                     // 隐私条款按钮

    private Button StartGameRewardBtn;                              // 开局奖励按钮

    private Button QQLoginBtn;                                      // QQ登入按钮

    private Button WXLoginBtn;                                      // WX登入按钮

    private Button SwitchAccountsBtn;                               // 切换账户按钮

    private Image RainImage;                                        // 下雨图片

    private Image ThunderImage;                                     // 闪电下雨图片

    private AudioSource ThunderAudio;                               // 闪电下雨声音

    private AudioSource RainAudio;                                  // 下雨声音

    /// <summary>
    /// Time.time when Start ran. The thunder schedule in ThunderTime is counted from here.
    /// </summary>
    private float StartTime;                                        // 进入游戏时间

	private Transform StartUI;                                      // 游戏开始界面

    private Transform LoginUI;                                      // 登录界面

    /// <summary>
    /// Becomes true on the first ShowStartRewardUI call made while TimeFormat.GetNowDay() is above
    /// zero, so the prompt is evaluated once per panel.
    /// </summary>
    private bool IsShowStartRewardUI = false;                       // 是否显示开局奖励界面

    /// <summary>
    /// Seconds after StartTime at which the next thunder flash fires. SetThunder pushes it later
    /// after each flash.
    /// </summary>
    private float ThunderTime = 7f;                                 // 闪电时间，7秒钟

    /// <summary>
    /// Frame interval used by both the rain and the thunder animations. At 0.1 s, one 12-frame rain
    /// cycle lasts 1.2 s.
    /// </summary>
    private float CDTime = 0.1f;                                    // 时间间隔

    /// <summary>
    /// Highest frame number. Sprite names are parsed as integers and compared with this value.
    /// </summary>
    private float MaxRainNum = 12;                                  // 最大

    /// <summary>
    /// Time.time of the last rain frame change.
    /// </summary>
    private float RainST;                                           // 下雨计时器

    /// <summary>
    /// Time.time of the last thunder frame change.
    /// </summary>
    private float ThunderST;                                        // 闪电计时器

    /// <summary>
    /// Finds the child panels and StartGameRewardBtn before any Start runs, so other objects can
    /// use Me during their own Start.
    /// </summary>
    void Awake()
    {
        //初使化唯一对象
        ms_me = this;
        LoginUI = transform.Find("LoginUI");
        StartUI = transform.Find("StartUI");
        AgreementTrans = transform.Find("AgreementUI");
        PrivacyTrans = transform.Find("PrivacyUI");
        StartGameRewardBtn = StartUI.Find("StartGameRewardBtn").GetComponent<Button>();
        TimeSchedule.Me.SetIsGetServiceTime();
    }

    //  为静态对象定义属性
    static public StartUIPanel Me
    {
        get
        {
            return ms_me;
        }
    }

    // 开始游戏
    private void Start()
    {
        // Added here rather than in Awake. The button reference itself is already set by Awake.
        StartGameRewardBtn.onClick.AddListener(OnClickStartGameRewardBtn);

        BackpackModule.ResetFunctionShopList();

        //初始化游戏系统
        GSystem = PlayerData.Me.GetGSystem();

        PlayerData.Me.SetIsStartGame(true);

        // Runs only on first launch. It stores the detected language, saves, reloads, fetches
        // GSystem again so this panel holds what GetGSystem returns after the reload, and then
        // applies the font.
        if (!GSystem.IsSetLanguage)
        {
            GSystem.language = SetLanguage.GetLanguage();
            GSystem.IsSetLanguage = true;
            PlayerData.Me.SaveFile();
            PlayerData.Me.ReLoadFile();
            GSystem = PlayerData.Me.GetGSystem();
            SetFont.Me.SetNowFont();
        }

        // InitLoginUI and InitStartUI must come before the positioning code below, because they
        // assign FunctionBtnTrans, SwitchAccountsBtn, RankListBtn and AchievementBtn.
        InitLoginUI();

        InitStartUI();

        RainImage = transform.Find("Rain").GetComponent<Image>();
        ThunderImage = transform.Find("Thunder").GetComponent<Image>();
        ThunderAudio = transform.Find("ThunderAudio").GetComponent<AudioSource>();
        RainAudio = transform.Find("RainAudio").GetComponent<AudioSource>();

        // Canvas size in UI units. The positions below treat the panel origin as the canvas
        // centre, so ±Width/2 and ±Height/2 are the edges.
        float WidthValue = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.x;
        float HeightValue = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;

        //  判断是否是刘海屏IPhoneX
        float LiuHaiValue = 0;

        // When the device model string contains any of these identifiers, left and top placements
        // move 50 units further in.
        if (SystemInfo.deviceModel.Contains("iPhone10,3") ||
            SystemInfo.deviceModel.Contains("iPhone10,6") ||
            SystemInfo.deviceModel.Contains("iPhone11") ||
            SystemInfo.deviceModel.Contains("iPhone12"))
        {
            LiuHaiValue = 50f;
        }

        // Places the column near the top-left corner. For a 1334×750 canvas: x = -667 + 92 = -575
        // and y = -260 - 124 + 375 = -9. With the 50 offset, x becomes -525.
        FunctionBtnTrans.localPosition = new Vector3(-WidthValue / 2 + (92 + LiuHaiValue), -260 + (-124) +HeightValue/2, 0);


        // SwitchAccounts and RankList share one bottom-right spot. InitStartUI always hides
        // RankList and shows SwitchAccounts only on Android with YYB, so they never appear
        // together. For 1334×750 the spot is (453, -279).
        SwitchAccountsBtn.transform.localPosition = new Vector3(WidthValue / 2 - 214, 96 - HeightValue / 2, 0);
        RankListBtn.transform.localPosition = new Vector3(WidthValue / 2 - 214, 96 - HeightValue / 2, 0);
        AchievementBtn.transform.localPosition = new Vector3(WidthValue / 2 - 292, 96 - HeightValue / 2, 0);

        // The agreement references are only found here. InitAgreementUI and Init must therefore
        // not run before this point in Start.
        AgreeDescContent = AgreementTrans.Find("Scroll View/Viewport/Content");

        AgreeTrueBtn = AgreementTrans.Find("True").GetComponent<Button>();
        AgreeFalseBtn = AgreementTrans.Find("False").GetComponent<Button>();
        AgreeRetBtn = AgreementTrans.Find("Ret").GetComponent<Button>();

        StartTime = Time.time;
        UpdateCumulative();
        BugPatch();

        // 根据平台来判断哪个界面先显示
        if (PlayerData.Me.GetPlatform() == "YYB")
        {
            // On YYB the QQ/WX login view comes first. Every other platform goes straight to the
            // start view.
            ShowLoginUI();
        }
        else
        {
            ShowStartUI();
        }

        AgreeTrueBtn.onClick.AddListener(OnClickAgreeTrue);
        AgreeFalseBtn.onClick.AddListener(OnClickAgreeRet);
        AgreeRetBtn.onClick.AddListener(OnClickAgreeRet);

        // The agreement dialog opens first if either agreement flag is unset. Closing or accepting
        // it then chains to the privacy dialog when privacy is still unaccepted. Otherwise the
        // privacy dialog opens here directly if needed.
        if (!GSystem.IsLookAgree || !GSystem.IsLookAdAgree)
        {
            InitAgreementUI();
        }
        else
        {
            AgreementTrans.gameObject.SetActive(false);
            if (!GSystem.IsLookPrivacy)
            {
                InitPrivacy();
            }
            else
            {
                PrivacyTrans.gameObject.SetActive(false);
            }
        }

        if (PlayerData.Me.GetPlatform() == "OPPO")
        {
            // OPPO asks for the login id and looks up a stored order only when OPPOOrderID is
            // non-empty.
            Android_Oppo.Me.GetLoginID();
            if(GSystem.OPPOOrderID != string.Empty)
            {
                Android_Oppo.Me.FindOrder();
            }
        }
        else if (PlayerData.Me.GetPlatform() == "HUAWEI")
        {
            Android_Huawei.Me.ResumeBuying();
            Android_Huawei.Me.GetIshasNotch();
            Android_Huawei.Me.FindReissueShop();
        }

        // OnClickStartBtn makes the same call before it opens a save panel.
        if (GSystem.LoginCallBack.IsNowGame){PlayerData.Me.GetNullFile();}

        // The upload runs only when LastRecTime is null and IsNowGame is false.
        if ((GSystem.LoginCallBack.LastRecTime == null) && !GSystem.LoginCallBack.IsNowGame) ServicesDataMethod.Me.ZipFileToUp();

        // At launch, only ages 1 to 17 open the anti-addiction panel. OnClickStartBtn also sends
        // age 0 to that panel.
        if (GSystem.userInformation.age > 0 && GSystem.userInformation.age < 18)
        {
            LoadPanel.AddPanel("AntiAddictionPanel");
            AntiAddictionPanel.Me.Init(AntiAddictionType.OpenGame);
        }

        // Top-right placement below the notch offset. For 1334×750 without a notch this gives
        // (375, 295).
        StartGameRewardBtn.transform.localPosition = new Vector3(WidthValue / 2 - 292, HeightValue/2 - (80 + LiuHaiValue), 0);
        StartGameRewardBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(CSV.place_activity.Get(1).title[3]);

        // Only VIVO shows the reward button. Update keeps calling ShowStartRewardUI on VIVO until
        // its flag is set.
        if (PlayerData.Me.GetPlatform() == "VIVO")
        {
            StartGameRewardBtn.gameObject.SetActive(true);
            ShowStartRewardUI();
        }

        else
        {
            StartGameRewardBtn.gameObject.SetActive(false);
        }
    }

    // 弹出手机游戏中心送元宝界面
    private void ShowStartRewardUI()
    {        
        // If GetNowDay is still 0, nothing happens and the flag stays false, so Update retries on
        // later frames. Once the flag is set, the outcome is final for this panel, even when the
        // reward was already claimed today and neither popup opens.
        if (IsShowStartRewardUI==false && TimeFormat.GetNowDay() > 0)
        {
            IsShowStartRewardUI = true;
            // A launch not from the game center and not claimed today opens the reward purchase
            // panel. A game-center launch not yet claimed today shows a hint instead.
            if (!GSystem.IsStartFromGameCenter && GSystem.GetStartRewardTime != TimeFormat.GetNowDay())
            {
                LoadPanel.AddPanel("StartGameRewardPanel");
                StartGameRewardPanel.Me.Init(RewardType.BuyFromGameCenter);
            }
            else if (GSystem.GetStartRewardTime != TimeFormat.GetNowDay())
            {
                LoadPanel.AddPanel("ShowHintInfoPanel");
                ShowHintInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(689), DescFormat.GetWorldStockDesc(1380), true);
            }
        }        
    }

    // 初始化登录界面UI
    private void InitLoginUI()
    {
        // The QQ/WX buttons call the Android_YYB login methods.
        QQLoginBtn = LoginUI.Find("QQ").GetComponent<Button>();
        WXLoginBtn = LoginUI.Find("WX").GetComponent<Button>();

        QQLoginBtn.onClick.AddListener(OnClickQQLogin);
        WXLoginBtn.onClick.AddListener(OnClickWXLogin);

        QQLoginBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(729);
        WXLoginBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(730);
    }
    
    // 初始化游戏开始界面UI
    private void InitStartUI()
    {
        // Every lookup here assumes the child exists in the StartUI hierarchy. A missing name
        // makes Find return null, and the following GetComponent call throws.
        StartBtn = StartUI.Find("Start").GetComponent<Button>();
        FunctionBtnTrans = StartUI.Find("FunctionBtn");
        AchievementBtn = StartUI.Find("Achievement").GetComponent<Button>();
        RankListBtn = StartUI.Find("RankList").GetComponent<Button>();
        SwitchAccountsBtn = StartUI.Find("SwitchAccounts").GetComponent<Button>();
        AgreeInfoBtn = StartUI.Find("AgreeInfoBtn").GetComponent<Button>();
        // StartUI's "AgreeTrueBtn" child is the checkbox, which is separate from the AgreementUI
        // "True" button held in AgreeTrueBtn.
        AgreeGouBtn = StartUI.Find("AgreeTrueBtn").GetComponent<Button>();
        PrivacyGouBtn = StartUI.Find("PrivacyTrueBtn").GetComponent<Button>();
        PrivacyInfoBtn = StartUI.Find("PrivacyInfoBtn").GetComponent<Button>();


        StartBtn.onClick.AddListener(OnClickStartBtn);
        StartBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(183);

        AchievementBtn.onClick.AddListener(OnClickAchievement);
        AchievementBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(388);

        RankListBtn.onClick.AddListener(OnClickRankListBtn);
        RankListBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(401);

        SwitchAccountsBtn.onClick.AddListener(OnClickDeleteLogin);
        SwitchAccountsBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(735);
        

        AgreeGouBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(677);
        PrivacyGouBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1295);
        // These two info buttons carry their Text on their own object, not on a "Text" child.
        AgreeInfoBtn.transform.GetComponent<Text>().text = DescFormat.GetWorldStockDesc(678);
        PrivacyInfoBtn.transform.GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1295);

        AgreeInfoBtn.onClick.AddListener(OnClickAgree);
        // Clicking the agreement checkbox accepts directly through the same handler as the
        // dialog's True button, so no dialog is shown first.
        AgreeGouBtn.onClick.AddListener(OnClickAgreeTrue);
        PrivacyGouBtn.onClick.AddListener(OnClickPrivacyTrueBtn);
        PrivacyInfoBtn.onClick.AddListener(OnClickPrivacy);

        //  初始化开始游戏左侧按钮，考虑本地平台区别
        InitStartFunctionBtn();

        if (Application.platform == RuntimePlatform.Android)
        {
            CloudBtn.gameObject.SetActive(false);
            RankListBtn.gameObject.SetActive(false);

            // On Android the column is stacked 80 units apart from y = 235: 235, 155, 75, -5 and
            // -85. PrivacyBtn is placed even though InitStartFunctionBtn has already hidden it.
            int posValue = 235;
            BugBtn.transform.localPosition = new Vector3(0, posValue);
            SystemBtn.transform.localPosition = new Vector3(0, posValue - 80);
            AnnouncementBtn.transform.localPosition = new Vector3(0, posValue - 160);
            GMBtn.transform.localPosition = new Vector3(0, posValue - 240);
            PrivacyBtn.transform.localPosition = new Vector3(0, posValue - 320);

            // 当平台为应用宝时，修改开始界面，添加切换账户按钮
            if (PlayerData.Me.GetPlatform() == "YYB")
            {
                SwitchAccountsBtn.gameObject.SetActive(true);
            }                        
            else
            {
                SwitchAccountsBtn.gameObject.SetActive(false);
            }
            
        }
        else
        {
            CloudBtn.gameObject.SetActive(false);
            RankListBtn.gameObject.SetActive(false);
            SwitchAccountsBtn.gameObject.SetActive(false);

            // Other platforms position four buttons only. AccountInfoBtn keeps its scene position
            // on both paths.
            int posValue = 235;
            BugBtn.transform.localPosition = new Vector3(0, posValue);
            SystemBtn.transform.localPosition = new Vector3(0, posValue - 80);
            AnnouncementBtn.transform.localPosition = new Vector3(0, posValue - 160);
            GMBtn.transform.localPosition = new Vector3(0, posValue - 240);
        }
    }

    // 初始化开始游戏左侧按钮
    private void InitStartFunctionBtn()
    {
        AccountInfoBtn = StartUI.Find("FunctionBtn/AccountInfo").GetComponent<Button>();
        BugBtn = StartUI.Find("FunctionBtn/Bug").GetComponent<Button>();
        CloudBtn = StartUI.Find("FunctionBtn/iCloud").GetComponent<Button>();
        SystemBtn = StartUI.Find("FunctionBtn/System").GetComponent<Button>();
        AnnouncementBtn = StartUI.Find("FunctionBtn/Announcement").GetComponent<Button>();
        GMBtn = StartUI.Find("FunctionBtn/GM").GetComponent<Button>();
        PrivacyBtn = StartUI.Find("FunctionBtn/Privacy").GetComponent<Button>();

        AccountInfoBtn.onClick.AddListener(OnClickAccountInfoBtn);
        BugBtn.onClick.AddListener(OnClickBug);
        CloudBtn.onClick.AddListener(OnClickiCloud);
        SystemBtn.onClick.AddListener(OnClickSystemBtn);
        AnnouncementBtn.onClick.AddListener(OnClickAnnouncementBtn);
        GMBtn.onClick.AddListener(OnClickGM);
        PrivacyBtn.onClick.AddListener(OnClickPrivacy);

        AccountInfoBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(526);
        BugBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(493);
        CloudBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(519);
        SystemBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(529);
        AnnouncementBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(533);
        GMBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(724);
        PrivacyBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1295);

        // The privacy dialog stays reachable through PrivacyInfoBtn on the start screen.
        PrivacyBtn.gameObject.SetActive(false);
    }

    // 显示登录界面
    public void ShowLoginUI()
    {
        // ShowLoginUI and ShowStartUI swap the two views, so exactly one of them is active after
        // either call.
        LoginUI.gameObject.SetActive(true);
        StartUI.gameObject.SetActive(false);
    }

    // 进入开始界面
    public void ShowStartUI()
    {
        LoginUI.gameObject.SetActive(false);
        StartUI.gameObject.SetActive(true);
    }

    // 更新累计登录天数，然后领取奖励
    private void UpdateCumulative()
    {
        // Counts days of login and grants cumulative-login achievement drops.
        var tAchievement = PlayerData.Me.GetGAchievement();
        System.DateTime _now = TimeFormat.GetBeijingTime();
        System.DateTime _old = new System.DateTime(1970, 1, 1);
        System.TimeSpan t = new System.TimeSpan(_now.Ticks - _old.Ticks);
        // Whole days since 1970-01-01, taken from Beijing time. For example, 1,641,600,000 seconds
        // gives day 19000. Cumulative rises at most once per new day, however many times Start
        // runs that day.
        int day = (int)(t.TotalSeconds / (24 * 3600));
        if (day > tAchievement.LastStartDay)
        {
            tAchievement.Cumulative++;
            tAchievement.LastStartDay = day;
        }

        // Whether a row pays out depends only on Cumulative compared with para_1. Nothing in this
        // loop marks a row as granted, so matching rows add their drops on every call.
        foreach (var vAchievement in CSV.achievement_start_game_def.ms_table)
        {
            if (vAchievement.Value.type == 4)    // 累计成就
            {
                if (tAchievement.Cumulative >= vAchievement.Value.para_1)
                {
                    // award_type, award_id and award_num are read in parallel by index, so all
                    // three arrays need at least award_type.Length entries.
                    for (int i = 0; i < vAchievement.Value.award_type.Length; i++)
                    {
                        DropModule.AddDropProp(vAchievement.Value.award_type[i], vAchievement.Value.award_id[i], vAchievement.Value.award_num[i]);
                    }
                }
            }
        }

    }

    // 当前语种改变时候调用此方法
    public void Init()
    {
        // Relabels the start screen after a language change. It reads AgreeTrueBtn and
        // AgreeFalseBtn, so it needs Start to have finished.
        StartBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(183);
        AchievementBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(388);
        RankListBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(401);

        AgreeTrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(676);
        AgreeFalseBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);

        AccountInfoBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(526);
        BugBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(493);
        CloudBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(519);
        SystemBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(529);
        AnnouncementBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(533);

        AgreeGouBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(677);
        AgreeInfoBtn.transform.GetComponent<Text>().text = DescFormat.GetWorldStockDesc(678);
    }

    // 设置协议状态
    private void SetAgreeState()
    {
        // The agreement checkmark needs both agreement flags. The privacy checkmark follows
        // IsLookPrivacy alone.
        if (GSystem.IsLookAgree && GSystem.IsLookAdAgree)
        {
            AgreeGouBtn.transform.Find("Image").gameObject.SetActive(true);
        }
        else
        {
            AgreeGouBtn.transform.Find("Image").gameObject.SetActive(false);
        }

        if (GSystem.IsLookPrivacy)
        {
            PrivacyGouBtn.transform.Find("Image").gameObject.SetActive(true);
        }
        else
        {
            PrivacyGouBtn.transform.Find("Image").gameObject.SetActive(false);
        }
    }
    // 点击开始游戏
    private void OnClickStartBtn()
    {
        // Negative ages and ages 18 or over may continue. Ages 0 to 17 get the anti-addiction
        // panel instead.
        if (GSystem.userInformation.age < 0 || GSystem.userInformation.age >= 18)
        {
            // All three flags must be set. Otherwise the missing dialog opens, with the agreement
            // checked before privacy.
            if (GSystem.IsLookAgree && GSystem.IsLookAdAgree && GSystem.IsLookPrivacy)
            {
                if (GSystem.LoginCallBack.IsNowGame){PlayerData.Me.GetNullFile();}

                // A first game opens character selection. Otherwise the save-reading panel opens.
                if (GSystem.IsFirstGame)
                {
                    LoadPanel.AddPanel("SelectPeoplePanel");
                }
                else
                {
                    LoadPanel.AddPanel("ReadSavePanel");
                }
            }
            else if(!GSystem.IsLookAgree || !GSystem.IsLookAdAgree)
            {
                InitAgreementUI();
            }
            else
            {
                InitPrivacy();
            }
        }
        else
        {
            LoadPanel.AddPanel("AntiAddictionPanel");
            AntiAddictionPanel.Me.Init(AntiAddictionType.OpenGame);
        }
        
    }

    // 点击成就
    private void OnClickAchievement()
    {
        LoadPanel.AddPanel("GameAchievementPanel");
    }

    // 点击排行榜摁钮
    private void OnClickRankListBtn()
    {
        LoadPanel.AddPanel("RankListPanel");
    }

    // 点击账号信息按钮
    private void OnClickAccountInfoBtn()
    {
        // The account panel opens only when the service system is on and the platform is neither
        // VIVO nor HUAWEI. All other cases open AccountInformationPanel.
        if (PlayerData.Me.IsOpenServiceSystem && PlayerData.Me.GetPlatform() != "VIVO" && PlayerData.Me.GetPlatform() != "HUAWEI")
        {
            LoadPanel.AddPanel("UserInfoPanel");
        }
        else
        {
            LoadPanel.AddPanel("AccountInformationPanel"); 
        }
       
    }

    // 点击Bug按钮
    private void OnClickBug()
    {
        LoadPanel.AddPanel("BugPanel");    
    }

    // 点击iCloud按钮
    private void OnClickiCloud()
    {
        LoadPanel.AddPanel("iCloudUploadPanel");
    }

    // 点击游戏系统按钮
    private void OnClickSystemBtn()
    {
        LoadPanel.AddPanel("SystemPanel");
    }

    // 点击游戏公告按钮
    private void OnClickAnnouncementBtn()
    {
        LoadPanel.AddPanel("AnnouncementPanel");
    }

    // 点击GM按钮
    private void OnClickGM()
    {
        LoadPanel.AddPanel("GMPanel");
    }

    public void OnClickanalysisRec()    
    {
        HttpTest.Instance.analysisRec();
    }

    //  初始化隐私条款
    private void InitPrivacy()
    {
        // Shows the privacy dialog and relabels it on every call, so reopening refreshes the text
        // for the current language.
        PrivacyTrans.gameObject.SetActive(true);
        PrivacyTrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1295);
        PrivacyTrans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(676);
        PrivacyTrans.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1388);

        Transform Content = PrivacyTrans.Find("Scroll View/Viewport/Content");

        // Shows only the child named after the language number. Replacing spaces with non-breaking
        // spaces keeps Text from wrapping lines at those spaces. After the first replacement no
        // plain spaces remain, so later calls change nothing.
        for (int i = 0; i < Content.childCount; i++)
        {
            if (Content.GetChild(i).name == ("" + GSystem.language))
            {
                Content.GetChild(i).gameObject.SetActive(true);
                var TempText = Content.GetChild(i).GetComponent<Text>();
                if (TempText.text.Contains(" "))
                {
                    TempText.text = TempText.text.Replace(" ", "\u00A0");
                }
            }
            else
            {
                Content.GetChild(i).gameObject.SetActive(false);
            }
        }

        // Children "2" and "3" are always hidden after the loop and reappear only through the MI
        // branch. On MI, language 0 shows child "2" and language 1 shows child "3".
        Content.Find("2").gameObject.SetActive(false);
        Content.Find("3").gameObject.SetActive(false);

        if (PlayerData.Me.GetPlatform() == "MI")
        {
            Content.Find("" + (GSystem.language + 2)).gameObject.SetActive(true);
        }

        // The hint comes from DescFormat.GetDesc on a literal, unlike the table-indexed labels
        // above.
        PrivacyTrans.Find("Hint").GetComponent<Text>().text = DescFormat.GetDesc("登录即同意本隐私政策，如不同意请不要开始游戏。#登錄即同意本隱私政策，如不同意請不要開始遊戲。");

    }

    //  点击隐私条款按钮
    private void OnClickPrivacy()
    {
        InitPrivacy();
    }

    /// <summary>
    /// Closes without setting IsLookPrivacy, so OnClickStartBtn opens the dialog again on the next
    /// start.
    /// </summary>
    public void OnCosePrivacy()
    {
        PrivacyTrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// Accepting hides the dialog, sets the flag and saves immediately.
    /// </summary>
    public void OnClickPrivacyTrueBtn()
    {
        PrivacyTrans.gameObject.SetActive(false);
        GSystem.IsLookPrivacy = true;
        PlayerData.Me.SaveFile();

    }

    // OPPO应用切换账号，重新登录
    public void OnSwitchQQAccount()
    {
        ShowLoginUI();
    }

    // 下雨实现
    private void Rain()
    {
        // On the first call the image is inactive, so it is switched on at frame 1. After that it
        // advances one frame each CDTime and wraps from 12 back to 1. Sprite names must parse as
        // integers, or int.Parse throws.
        if (RainImage.gameObject.activeSelf)
        {
            if (Time.time - RainST > CDTime)
            {
                if (int.Parse(RainImage.sprite.name) < MaxRainNum)
                {
                    RainImage.sprite = LoadSprite.GetRain(int.Parse(RainImage.sprite.name)+1);
                }
                else
                {
                    RainImage.sprite = LoadSprite.GetRain(1);
                }
                RainST = Time.time;
            }
        }
        else
        {
            RainImage.gameObject.SetActive(true);
            RainImage.sprite = LoadSprite.GetRain(1);
            RainST = Time.time;
            CDTime = 0.1f;
        }

    }

    // 闪电下雨实现
    private void Thunder()
    {
        // Plays frames up to 12 once and then hides the image. While the image is hidden, this
        // method does nothing until SetThunder shows it again.
        if (ThunderImage.gameObject.activeSelf)
        {
            if (Time.time - ThunderST > CDTime)
            {
                if (int.Parse(ThunderImage.sprite.name) < MaxRainNum)
                {
                    ThunderImage.sprite = LoadSprite.GetThunder(int.Parse(ThunderImage.sprite.name) + 1);
                }
                else
                {  
                    ThunderImage.gameObject.SetActive(false); 
                }
                ThunderST = Time.time;
            }
        }
    }

    // 设置闪电条件
    private void SetThunder()
    {
        // When the elapsed time passes ThunderTime, the flash restarts at frame 1 and the sound
        // plays if enabled. ThunderTime then grows by 9 s at least once, with each further step a
        // 50% chance, up to 10 steps (9 to 90 s). The first flash comes after 7 s, and the next
        // after 16 s with probability 1/2 or 25 s with 1/4.
        if ((Time.time - StartTime) > ThunderTime)
        {
            ThunderImage.gameObject.SetActive(true);
            if(GSystem.IsOpenSound)
            {
                ThunderAudio.Play();
            }
            ThunderImage.sprite = LoadSprite.GetThunder(1);
            for(int i=0;i<10;i++)
            {
                ThunderTime = ThunderTime + 9f;
                if (UnityEngine.Random.Range(0,10000) < 5000)
                {
                    break;
                }
            }
        }
    }

    // 设置下雨声音
    private void SetAudio()
    {
        // Volumes are parsed from the stored strings on every frame. Thunder volume is set here,
        // but thunder playback starts only in SetThunder.
        RainAudio.volume = float.Parse(GSystem.MusicVolume);
        ThunderAudio.volume = float.Parse(GSystem.SoundVolume);
        if(GSystem.IsOpenMusic)
        {
            // Rain audio starts or stops to match IsOpenMusic. The isPlaying checks stop Play from
            // restarting the clip every frame.
            if(!RainAudio.isPlaying)
            {
                RainAudio.Play();
            }
        }
        else
        {
            if(RainAudio.isPlaying)
            {
                RainAudio.Stop();
            }
        }
    }

    //QQ登录
    private void OnClickQQLogin()
    {
        Android_YYB.Me.LogInQQ();
    }
    //WX登录
    private void OnClickWXLogin()
    {
        Android_YYB.Me.LogINWX();
    }

    // 删除掉之前的登录
    private void OnClickDeleteLogin()
    {
        // Only shows the login view. No account state is touched here.
        ShowLoginUI();
    }

    // 点击开局礼包按钮调用
    private void OnClickStartGameRewardBtn()
    {
        // Opens the same panel and reward type as the automatic VIVO path in ShowStartRewardUI.
        LoadPanel.AddPanel("StartGameRewardPanel");
        StartGameRewardPanel.Me.Init(RewardType.BuyFromGameCenter);
    }

    //  点击用户协议按钮
    private void OnClickAgree()
    {
        InitAgreementUI();
    }

    //  初始化协议UI
    private void InitAgreementUI()
    {
        AgreementTrans.gameObject.SetActive(true);
        // Setting the value to 1 scrolls the agreement text back to the top each time it opens.
        AgreementTrans.Find("Scroll View").GetComponent<ScrollRect>().verticalNormalizedPosition = 1;

        AgreementTrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(675);
        AgreeTrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(676);
        AgreeFalseBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1388);
        // Uses the same per-language child selection and space replacement as InitPrivacy.
        for (int i = 0; i < AgreeDescContent.childCount; i++)
        {
            if (AgreeDescContent.GetChild(i).name == ("" + GSystem.language))
            {
                AgreeDescContent.GetChild(i).gameObject.SetActive(true);
                var TempText = AgreeDescContent.GetChild(i).GetComponent<Text>();
                if (TempText.text.Contains(" "))
                {
                    TempText.text = TempText.text.Replace(" ", "\u00A0");
                }
            }
            else
            {
                AgreeDescContent.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    //  点击协议消除按钮
    private void OnClickAgreeRet()
    {
        // Dismisses without setting any agreement flag, then chains to the privacy dialog when
        // privacy is still unaccepted.
        AgreementTrans.gameObject.SetActive(false);
        if(!GSystem.IsLookPrivacy)
        {
            InitPrivacy();
        }
        else
        {
            PrivacyTrans.gameObject.SetActive(false);
        }       
    }

    //  点击协议同意按钮
    private void OnClickAgreeTrue()
    {
        // Sets both agreement flags and saves before chaining, so the consent is stored even if
        // the privacy dialog is then dismissed.
        AgreementTrans.gameObject.SetActive(false);
        GSystem.IsLookAgree = true;
        GSystem.IsLookAdAgree = true;
        PlayerData.Me.SaveFile();
        if (!GSystem.IsLookPrivacy)
        {
            InitPrivacy();
        }
        else
        {
            PrivacyTrans.gameObject.SetActive(false);
        }
    }

    // 删除掉之前的浏览面板的Bug
    private void BugPatch()
    {
        //  删除掉一个bug
        GameProperty tGameProperty = PlayerData.Me.GetGProperty();

        // Rewrites the stored ids in place: headframe 1501 becomes 2, 1502 becomes 3, and home
        // skin 1601 becomes 2. Nothing here calls SaveFile.
        for (int i = 0; i < tGameProperty.HeadframeList.Count; i++)
        {
            if (tGameProperty.HeadframeList[i] == 1501)
            {
                tGameProperty.HeadframeList[i] = 2;
            }
            else if(tGameProperty.HeadframeList[i] == 1502)
            {
                tGameProperty.HeadframeList[i] = 3;
            }
        }

        for (int i = 0; i < tGameProperty.HomeSkinList.Count; i++)
        {
            if (tGameProperty.HomeSkinList[i] == 1601)
            {
                tGameProperty.HomeSkinList[i] = 2;
            }
        }
    }

	// 每帧更新
	private void Update()
	{
        // SetThunder runs before Thunder, so a flash set to frame 1 this frame starts advancing
        // after CDTime. Rain and Thunder read the same CDTime.
        Rain();
        SetThunder();
        Thunder();
        SetAudio();
        SetAgreeState();
        if(PlayerData.Me.GetPlatform() == "VIVO")
        {
            ShowStartRewardUI();
            // The reward button's Image is hidden after a game-center launch or once
            // GetStartRewardTime is positive and equals today. Otherwise it is shown.
            if((GSystem.IsStartFromGameCenter) ||
                (GSystem.GetStartRewardTime > 0 && GSystem.GetStartRewardTime == TimeFormat.GetNowDay()))
            {   
                StartGameRewardBtn.transform.Find("Image").gameObject.SetActive(false);
            }
            else
            {
                StartGameRewardBtn.transform.Find("Image").gameObject.SetActive(true);
            }
        }
    }
 
}
