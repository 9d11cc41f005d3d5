/*
 * Drives the Android login screen as a small state machine held in IsSuc. Network and platform
 * callbacks only write a status code, and Update polls that code each frame so the work happens on
 * the main loop. A successful account login (state 2) is parsed into GSystem.LoginCallBack and
 * GSystem.userInformation, and then a platform-specific verification runs. When verification
 * succeeds (state 5), Update picks the next panel from the parsed record, upload and real-name
 * flags; failure (1 or 4) resets the screen to the login button. One platform branch first
 * requires the player to accept a privacy screen, remembered through GSystem.IsLookPrivacy and
 * saved to disk.
 */
using Assets.Scripts.NetServices;
using CSV;
using SimpleJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AndroidLoginPanel : MonoBehaviour
{
    private GameSystem GSystem;

    private Image SliderImage;
    private Text SliderDesc;
    private Button LoginBtn;
    /// <summary>
    /// Holds the server's loginData object from the login callback until Update parses it.
    /// AnalysisLoginData sets it back to null once consumed, so a later call to AnalysisLoginData
    /// does nothing.
    /// </summary>
    private JsonObject loginData;  // 玩家数据
    /// <summary>
    /// Transitions: the Login callback sets 1 or 2; Update moves 2 to 3 and starts verification;
    /// the verification callback sets 4 or 5; Update turns 1 and 4 back into 0. Login only sends a
    /// request while the value is 0, so a pending request blocks repeats.
    /// </summary>
    private int IsSuc;  // 0->默认状态    1->登录失败    2->登录成功    3->等待登录校验    4->登录校验失败    5->登录校验成功
    private string FailMsg = "";  // 登录失败信息

    private static AndroidLoginPanel ms_me;
    public static AndroidLoginPanel Me
    {
        get
        {
            return ms_me;
        }
    }

    private void Awake()
    {
        // Each Awake overwrites the static reference, so Me returns the most recently awakened
        // panel, and null before any has awoken.
        ms_me = this;
    }

    private Transform PrivacyTrans;  // 隐私界面Tran

    void Start()
    {
        // Unity calls Start before the first Update, so GSystem is set before Update reads it
        // every frame.
        GSystem = PlayerData.Me.GetGSystem();

        PrivacyTrans = transform.Find("PrivacyUI");

        SliderImage = transform.Find("Image/Image").GetComponent<Image>();
        SliderDesc = transform.Find("Image/Text").GetComponent<Text>();
        SliderImage.fillAmount = 0;
        SliderDesc.text = DescFormat.GetWorldStockDesc(1294);  // 文本：正在登入...

        LoginBtn = transform.Find("LoginBtn").GetComponent<Button>();
        LoginBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1203);  // 按钮：登入
        LoginBtn.onClick.AddListener(OnClickLogin);

        // The privacy screen starts hidden and is opened only by InitPrivacy.
        PrivacyTrans.gameObject.SetActive(false);

        // On this platform the SDK login starts only after the privacy screen has been accepted.
        // Otherwise LoginFail is reused to show the login button (it also shows the failure hint)
        // and the privacy text is opened. Every other platform goes straight to the account login.
        if (PlayerData.Me.GetPlatform() == "MI")
        {
            if (GSystem.IsLookPrivacy)  // 已经点击立即开始
            {
                LoginBtn.gameObject.SetActive(false);
                SliderImage.transform.parent.gameObject.SetActive(true);
                SliderImage.fillAmount = 0;
                Android_MI.Me.Login();
            }
            else
            {
                LoginFail();
                InitPrivacy();
            }
        }
        else
        {
            Login();
        }
    }

    // 解析服务器返回数据
    private void AnalysisLoginData ()
    {
        // Copies the server payload into GSystem.LoginCallBack and GSystem.userInformation, saves
        // the player file, requests server time and clears loginData. int.Parse and bool.Parse
        // throw FormatException on malformed diamonds, needReport, isAuth, reportType or age
        // values.
        if (loginData != null)
        {
            // 设置玩家账户相关信息
            GSystem.LoginCallBack.access_token = loginData["accessToken"].ToString();  // 玩家token
            GSystem.LoginCallBack.diamonds = int.Parse(loginData["diamonds"].ToString());  // 玩家钻石
            GSystem.LoginCallBack.needReport = bool.Parse(loginData["needReport"].ToString());  // 是否需要上传文件并登录（在该账号上是否有过游戏进程记录）
            GSystem.LoginCallBack.LoginID = loginData["uname"].ToString();  // 用户名或者手机号
            GSystem.LoginCallBack.PassWorld = "";  // 密码
            GSystem.LoginCallBack.IsNowGame = false;
            string tempTime = "";
            // A missing or null lastRecTime means the account has no server record. LastRecTime
            // then stays null, which is how Update tells the no-record branch from the record
            // branch.
            if (!loginData.ContainsKey("lastRecTime") || loginData["lastRecTime"] == null)  // 没有文件记录
            {
                GSystem.userInformation.LastRaceTime = "";  // 从网上下载文件的时间    设置为空   以防下载下来是红点
                tempTime = null;
                GSystem.LoginCallBack.IsNeedDownFile = false;
                // This comparison has to run before OldLoginID is overwritten further down.
                // Example: the device last stored account A and the server now returns B, so
                // IsNowGame becomes true and needReport false, which keeps Update from offering
                // the local-file upload for B.
                if (GSystem.userInformation.OldLoginID != "" && GSystem.LoginCallBack.LoginID != GSystem.userInformation.OldLoginID)  // 当前手机上存储的登录信息与上一次登录信息不一致
                {
                    GSystem.LoginCallBack.IsNowGame = true;
                    GSystem.LoginCallBack.needReport = false;
                }
            }
            else  // 有记录
            {
                tempTime = loginData["lastRecTime"].ToString();
                // IsNeedDownFile is only set to true here; when the stored time matches the server
                // time it keeps whatever value it already had.
                if (GSystem.userInformation.LastRaceTime != tempTime)  // 判断是否需要在线下载记录文件
                {
                    GSystem.LoginCallBack.IsNeedDownFile = true;
                }
                // Only the record branch copies the server diamond count into the game property.
                PlayerData.Me.GetGProperty().Diamond = GSystem.LoginCallBack.diamonds;  // 更新钻石信息
            }

            GSystem.LoginCallBack.email = loginData["email"].ToString();  // 验证后的邮箱
            GSystem.LoginCallBack.isNeedAuth = bool.Parse(loginData["isAuth"].ToString());  // 是否需要实名认证
            GSystem.LoginCallBack.LastLoginTime = loginData["lastLoginTime"].ToString();  // 最近登录时间
            GSystem.LoginCallBack.LastRecTime = tempTime;  // 最后记录时间，如果不存在则不返回相应字段

            GSystem.LoginCallBack.openID = loginData["openID"].ToString();  // 玩家的openID
            GSystem.LoginCallBack.reportType = int.Parse(loginData["reportType"].ToString());  // 1本地上传，2账号下载
            GSystem.LoginCallBack.todayOnlineTime = loginData["todayOnlineTime"].ToString();  // 今天在线累计时长
            GSystem.LoginCallBack.userID = loginData["userID"].ToString();  // 玩家的userid
            GSystem.LoginCallBack.ShopList = LitJson.JsonMapper.ToObject<Dictionary<string, int>>(loginData["funcs_json"].ToString());  // 付费商品

            // 设置账户相关设置
            GSystem.userInformation.OldEmail = loginData["email"].ToString();  // 上一次登录账号邮箱密码
            GSystem.userInformation.LastLoginTime = loginData["lastLoginTime"].ToString();  // 记录最后登录时间 方便时间回溯
            // Stored after the comparison above, so the next login compares against this account.
            GSystem.userInformation.OldLoginID = GSystem.LoginCallBack.LoginID;  // 记录上一次账户密码
            GSystem.userInformation.OldPassWorld = GSystem.LoginCallBack.PassWorld;  // 记录上一次账户密码
            // An age above zero counts as authenticated; zero or below leaves IsAuth false, which
            // sends the player to AuthPanel when isAuth requires it.
            GSystem.userInformation.age = int.Parse(loginData["age"].ToString());  // 记录账号年龄（是否认证能使用）
            if (GSystem.userInformation.age > 0)  // 已被认证
            {
                GSystem.userInformation.IsAuth = true;  // 记录账号认证
            }
            else
            {
                GSystem.userInformation.IsAuth = false;
            }

            // 记录登录 以便上线记录
            if (loginData["recordID"].ToString() != "-1")  // 存在记录文件ID
            {
                GSystem.LoginCallBack.FileID = loginData["recordID"].ToString();  // 记录文件ID
            }
            else
            {
                // The string -1 marks no record. A null FileID stops Update from opening the
                // download panel even when IsNeedDownFile is true.
                GSystem.LoginCallBack.FileID = null;
            }
            GSystem.userInformation.name = loginData["realName"].ToString();  // 认证姓名与服务器识别真实姓名区分

            // 保存玩家数据
            PlayerData.Me.SaveFile();

            // Clearing the payload makes the second call from the state-5 branch of Update do
            // nothing, so each login is parsed and saved once.
            loginData = null;

            // 登录成功请求一次服务器时间
            TimeSchedule.Me.SetIsGetServiceTime();
        }
    }

    // 登录失败
    public void LoginFail()
    {
        // Puts the panel back into the idle state: hint shown, IsSuc 0 so Login can send again,
        // login button visible and progress bar hidden. Update performs the same steps itself for
        // states 1 and 4.
        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1222));  // 登录失败
        IsSuc = 0;
        LoginBtn.gameObject.SetActive(true);
        SliderImage.transform.parent.gameObject.SetActive(false);
    }

    // 第三方登录
    public void Login()
    {
        if (IsSuc == 0)
        {
            // Sends an account login as a coroutine, using the stored LoginID and no password
            // values. The callback only sets loginData, FailMsg and IsSuc, and leaves the UI work
            // to Update. A 200 code without loginData, a non-200 code and a null response all end
            // in state 1, with FailMsg holding the code or an empty string.
            StartCoroutine(UserService.Instance.UserPwdLogin(GSystem.LoginCallBack.LoginID, null, null, 8, (data) =>
            {
                Debug.Log($"登录反馈：{(data != null && data.ContainsKey("code") ? data["code"] : null)}");

                if (data != null && data.ContainsKey("code") && data["code"].ToString() == "200")
                {
                    if (data.ContainsKey("loginData"))
                    {
                        Debug.Log($"登录成功:");
                        loginData = (JsonObject)data["loginData"];
                        GSystem.IsLogin = true;
                        IsSuc = 2;
                    }
                    else
                    {
                        Debug.Log($"登录失败");
                        FailMsg = data["code"].ToString();
                        IsSuc = 1;
                    }
                }
                else
                {
                    Debug.Log($"登录失败");
                    FailMsg = (data != null && data.ContainsKey("code")) ? data["code"].ToString() : "";
                    IsSuc = 1;
                }
            }));
        }
    }

    // 登录校验服务
    private void LoginVerify()
    {
        // Each branch asks its platform SDK to verify the login, mapping code 10000 to state 5 and
        // any other code to 4. A platform value matching none of the four branches issues no
        // request, so IsSuc stays at 3 and Update keeps waiting.
        if (PlayerData.Me.GetPlatform() == "VIVO")  // vivo校验
        {
            Android_Vivo.Me.LoginVerify((data) =>
            {
                Debug.Log($"登录校验反馈：{data}");
                if (data["code"].ToString() == "10000")  // 登录校验成功
                {
                    IsSuc = 5;
                }
                else
                {
                    IsSuc = 4;
                }
            });
        }
        else if(PlayerData.Me.GetPlatform() == "OPPO")  // oppo校验
        {
            Android_Oppo.Me.LoginVerify((data) =>
            {
                Debug.Log($"登录校验反馈：{data}");
                if (data["code"].ToString() == "10000")  // 登录校验成功
                {
                    IsSuc = 5;
                }
                else
                {
                    IsSuc = 4;
                }
            });
        }
        else if(PlayerData.Me.GetPlatform() == "HUAWEI")  // 华为校验
        {
            Android_Huawei.Me.LoginVerify((data) =>
            {
                Debug.Log($"登录校验反馈：{data}");
                if (data["code"].ToString() == "10000")  // 登录校验成功
                {
                    IsSuc = 5;
                }
                else
                {
                    IsSuc = 4;
                }
            });
        }
        else if (PlayerData.Me.GetPlatform() == "MI")  // 小米校验
        {
            Android_MI.Me.LoginVerify((data) =>
            {
                Debug.Log($"登录校验反馈：{data}");
                if (data["code"].ToString() == "10000")  // 登录校验成功
                {
                    IsSuc = 5;
                }
                else
                {
                    IsSuc = 4;
                }
            });
        }
    }

    // 已经登录玩家是否有账号信息
    private bool IsHaveFile()
    {
        // Looks at the first five entries of the saved file list and returns true on the first one
        // that is not the string 0. A shorter list is checked only as far as it goes, and an empty
        // list gives false. Example: 0, 0, 7 returns true at the third entry.
        List<string> tempList = PlayerData.Me.GetFileList();
        for (int i = 0; i < 5; i++)
        {
            if (tempList.Count > i && tempList[i] != "0")
            {
                return true;
            }
        }
        return false;
    }

    private void OnClickLogin()
    {
        // Only two platform values are handled here. Each hides the button, resets the bar and
        // starts that platform's SDK login, and the second applies the same privacy gate as Start.
        if (PlayerData.Me.GetPlatform() == "HUAWEI")  // 华为登录
        {
            LoginBtn.gameObject.SetActive(false);
            SliderImage.transform.parent.gameObject.SetActive(true);
            SliderImage.fillAmount = 0;
            Android_Huawei.Me.Login();
        }
        else if(PlayerData.Me.GetPlatform() == "MI")  // 小米登录
        {
            if (GSystem.IsLookPrivacy)  // 已经点击立即开始
            {
                LoginBtn.gameObject.SetActive(false);
                SliderImage.transform.parent.gameObject.SetActive(true);
                SliderImage.fillAmount = 0;
                Android_MI.Me.Login();
            }
            else
            {
                LoginFail();
                InitPrivacy();
            }
        }
    }

    void Update()
    {
        // The bar advances per second of frame time, and Unity clamps fillAmount to 0..1. Starting
        // from 0, it fills in 100 seconds at the slow rate used while LoginID is empty and in 10
        // seconds at the 0.1 rate.
        if (GSystem.LoginCallBack.LoginID == "")  // 下载资源不进度条
        {
            SliderImage.fillAmount += 0.01f * Time.deltaTime;
        }
        else
        {
            SliderImage.fillAmount += 0.1f * Time.deltaTime;
        }

        // After verification the code parses (a no-op if already parsed in state 2), closes the
        // game server client, then routes. Without a server record, the upload panel opens only
        // when the server asks for it, reportType is 1 and a local file exists. Otherwise the
        // player goes to the start screen, or to AuthPanel when real-name checking is required and
        // the age showed none.
        if (IsSuc == 5)  // 登录成功
        {
            AnalysisLoginData();  // 解析数据
            GameServerService.Instance.CloseClient();
            if (GSystem.LoginCallBack.LastRecTime == null)  // 没有记录
            {
                if (GSystem.LoginCallBack.needReport && GSystem.LoginCallBack.reportType == 1 && IsHaveFile())  // 需要上传本地记录文件
                {
                    LoadPanel.AddPanel("AssetSynchronizationPanel");
                }
                else  // 不需要上传
                {
                    if (GSystem.userInformation.IsAuth || !GSystem.LoginCallBack.isNeedAuth)  // 账号已经认证过了 或者 不需要实名认证
                    {
                        // 进入首页
                        LoadPanel.ClosePanel("ServicesEntrancePanel");
                        LoadPanel.ClosePanel("LoginListPanel");
                        LoadPanel.AddPanel("StartUIPanel");  // 创建首界面
                    }
                    else
                    {
                        LoadPanel.AddPanel("AuthPanel");  // 实名认证界面
                    }
                }
            }
            else  // 有记录
            {
                // A record exists: the download panel opens only when the server time differs from
                // the stored one and the server gave a record ID.
                if (GSystem.LoginCallBack.IsNeedDownFile && GSystem.LoginCallBack.FileID != null)  // 在本地没有记录文件 开始下载
                {
                    LoadPanel.AddPanel("DataSynchronizationPanel");
                    LoadPanel.ClosePanel(name);
                }
                else
                {
                    if (GSystem.userInformation.IsAuth || !GSystem.LoginCallBack.isNeedAuth)  // 账号已经认证过了 或者 不需要实名认证
                    {
                        // 进入首页
                        LoadPanel.ClosePanel("ServicesEntrancePanel");
                        LoadPanel.ClosePanel("LoginListPanel");
                        LoadPanel.AddPanel("StartUIPanel");  // 创建首界面
                    }
                    else
                    {
                        LoadPanel.AddPanel("AuthPanel");  // 实名认证界面
                    }
                }
            }
            // The login panel is closed on every route out of state 5.
            LoadPanel.ClosePanel(name);
        }
        else if (IsSuc == 2)  // 登录成功
        {
            // Moving to 3 before starting verification makes the following frames skip every
            // branch while the callback is pending, instead of parsing or verifying again.
            IsSuc = 3;
            AnalysisLoginData();  // 解析数据

            LoginVerify();  // 登录校验
        }
        else if (IsSuc == 1 || IsSuc == 4)  // 登录失败 或者 登录校验失败
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1222));  // 登录失败
            IsSuc = 0;
            LoginBtn.gameObject.SetActive(true);
            SliderImage.transform.parent.gameObject.SetActive(false);
        }
    }

    // 隐私界面
    #region
    // 初始化隐私界面
    private void InitPrivacy()
    {
        // Shows the privacy screen and activates only the content child whose name equals the
        // current language number. Spaces in that text are swapped for no-break spaces (U+00A0) so
        // Unity's Text does not wrap lines at them.
        PrivacyTrans.gameObject.SetActive(true);

        PrivacyTrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1295);  // 隐私界面
        PrivacyTrans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(676);  // 已阅读隐私条例  
        PrivacyTrans.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1388);  // 查看更多隐私条例  

        Transform Tran = PrivacyTrans.Find("Scroll View/Viewport/Content");

        for (int i = 0; i < Tran.childCount; i++)
        {
            if (Tran.GetChild(i).name == "" + GSystem.language)  // 显示相应语言
            {
                Tran.GetChild(i).gameObject.SetActive(true);
                Text tempText = Tran.GetChild(i).GetComponent<Text>();
                if (tempText.text.Contains(" "))
                {
                    tempText.text = tempText.text.Replace(" ", "\u00A0");
                }
            }
            else
            {
                Tran.GetChild(i).gameObject.SetActive(false);
            }
        }

        // Children 2 and 3 are hidden even if the language loop activated one. On the gated
        // platform the child at language + 2 is then shown; for example, language 1 shows child 1
        // and child 3.
        Tran.Find("2").gameObject.SetActive(false);  // 关闭第三方隐私文本
        Tran.Find("3").gameObject.SetActive(false);  // 关闭第三方隐私文本
        if (PlayerData.Me.GetPlatform() == "MI")  // 显示小米第三方隐私文本
        {
            Tran.Find("" + (GSystem.language + 2)).gameObject.SetActive(true);
        }

        // 同意提示
        PrivacyTrans.Find("Hint").GetComponent<Text>().text = DescFormat.GetDesc("登录即同意本隐私政策，如不同意请不要开始游戏。#登錄即同意本隱私政策，如不同意請不要開始遊戲。");
    }

    // 关闭隐私界面
    public void OnCosePrivacy()
    {
        PrivacyTrans.gameObject.SetActive(false);
    }

    // 点击 已阅读 按钮
    public void OnClickPrivacyTrueBtn()
    {
        // Accepting saves IsLookPrivacy so Start skips the privacy screen on later launches, then
        // notifies the platform SDK and switches to the progress bar. No login request is sent
        // from here.
        PrivacyTrans.gameObject.SetActive(false);

        GSystem.IsLookPrivacy = true;  // 点击了查看隐私权限按钮    
        PlayerData.Me.SaveFile();

        Android_MI.Me.alertUserAgreement();  // 小米获得用户隐私权限

        LoginBtn.gameObject.SetActive(false);
        SliderImage.transform.parent.gameObject.SetActive(true);
        SliderImage.fillAmount = 0;
    }
    #endregion
}
