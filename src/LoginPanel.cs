/*
 * Handles password login: it reads a name or email and a password, sends them through UserService
 * as a coroutine, and turns the server reply into saved player state and the next panel. The
 * request callback only stores loginData, FailMsg and the IsSuc flag. Update polls that flag each
 * frame, so parsing and all panel changes happen there. A result of 2 runs AnalysisLoginData
 * before routing, because the routing reads the LoginCallBack fields it fills. A result of 1 shows
 * the fail view and resets the flag to 0. The progress and fail views are child objects that are
 * switched against each other.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using SimpleJson;
using System.Text.RegularExpressions;
using Assets.Scripts.NetServices;

public class LoginPanel : MonoBehaviour {

    private Transform LoginProgressUI = null;
    private Transform LoginFailUI = null;
    private Button Btn;
    private Button RetBtn;
    private Button FindPwdBtn;
    private Button OtherLoginWayBtn;

    InputField NameInputField;
    InputField PwdInputField;

    GameSystem GSystem;
    /// <summary>
    /// Result flag written by the login callback and read by Update: 0 idle, 1 failed, 2 succeeded.
    /// </summary>
    int IsSuc = 0;
    /// <summary>
    /// Holds the server code as text until InitLoginFailMsg turns it into a shown message; it is
    /// then cleared.
    /// </summary>
    string FailMsg = string.Empty;
    float ProgressNum = 0;

    /// <summary>
    /// Server payload kept between the callback and the next Update; AnalysisLoginData nulls it
    /// after use, so a repeat call returns early.
    /// </summary>
    JsonObject loginData = null;
    void Start()
    {
        GSystem = PlayerData.Me.GetGSystem();

        Btn = transform.Find("Button").GetComponent<Button>();
        OtherLoginWayBtn = transform.Find("OtherLoginWay").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        FindPwdBtn = transform.Find("FindPwdBtn").GetComponent<Button>();
        NameInputField = transform.Find("NameInputField").GetComponent<InputField>();
        PwdInputField = transform.Find("PwdInputField").GetComponent<InputField>();
        
        LoginProgressUI = transform.Find("LoginProgressUI");
        LoginFailUI = transform.Find("LoginFailUI");

        Btn.onClick.AddListener(OnLogin);
        RetBtn.onClick.AddListener(OnClose);
        // Both status views start hidden; only OnLogin brings up the progress view.
        LoginProgressUI.gameObject.SetActive(false);
        LoginFailUI.gameObject.SetActive(false);
        InitLoginInfor();
        FindPwdBtn.GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1237);
        OtherLoginWayBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1296);
        FindPwdBtn.onClick.AddListener(OnClickFindCode);
        OtherLoginWayBtn.onClick.AddListener(OnClickOtherLoginBtn);
        
    }
    void InitLoginInfor()
    {
        transform.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1203);
        transform.Find("T1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1205);
        transform.Find("T2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1206);
       

        // Fills the fields only when both the last login ID and password are stored.
        // OtherLoginWayPanel stores an empty password, so after that kind of login nothing is
        // prefilled.
        if (GSystem.userInformation.OldLoginID != string.Empty && GSystem.userInformation.OldPassWorld != string.Empty)
        {
            NameInputField.text = GSystem.userInformation.OldLoginID;
            PwdInputField.text = GSystem.userInformation.OldPassWorld;
        }
    }
    void InitLoginProgressUI()
    {
        LoginProgressUI.gameObject.SetActive(true);
        LoginFailUI.gameObject.SetActive(false);

        Image LoginProgressImage = LoginProgressUI.Find("Progress/Image").GetComponent<Image>();
        // Starts the bar at a small random fill between 0.01 and 0.05. UpdateProgress then adds
        // 0.001 each frame, so 0.03 grows to 0.13 after 100 frames and the label reads 13%.
        LoginProgressImage.fillAmount = Random.Range(0.01f, 0.05f);

        LoginProgressUI.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1209);
    }

    void InitLoginFailMsg()
    {
        LoginProgressUI.gameObject.SetActive(false);
        LoginFailUI.gameObject.SetActive(true);

        LoginFailUI.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1222);
        string msg = string.Empty;
        // Code 200 reaches here only when the reply lacked loginData, and it gets its own text.
        // Any other code picks a description by offset, so code 3 reads entry 1062. An empty
        // lookup leaves the raw code as the shown reason.
        if (FailMsg == "200")
            msg = DescFormat.GetWorldStockDesc(1268);
        else
            msg = DescFormat.GetWorldStockDesc(1059 + int.Parse(FailMsg));
        if (msg != string.Empty)
            FailMsg = msg;
        LoginFailUI.Find("Reason").GetComponent<Text>().text = FailMsg;

        LoginFailUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        // Cleared so the next failure starts from a fresh code.
        FailMsg = string.Empty;
    }
    public void OnCloseLoginProgressUI()
    {
        LoginFailUI.gameObject.SetActive(false);
    }
    /// <summary>
    /// Reports a local save when any of the first five file-list entries is not "0". For example,
    /// ["0","0","12"] returns true at index 2; a shorter or empty list stops matching and gives
    /// false.
    /// </summary>
    bool IsHaveFile()
    {
        List<string> fileList = PlayerData.Me.GetFileList();
        for (int i = 0; i < 5; i++)
        if (fileList.Count > i && fileList[i] != "0")
        {
            return true;
        }

        return false;
    }
    void UpdateProgress()
    {
        if (LoginProgressUI.gameObject.activeSelf)
        {
            Image LoginProgressImage = LoginProgressUI.Find("Progress/Image").GetComponent<Image>();
            LoginProgressImage.fillAmount += 0.001f;
            LoginProgressUI.Find("Progress/Num").GetComponent<Text>().text = string.Empty + (int)(LoginProgressImage.fillAmount * 100) + "%";
        }
    }
    void Update()
    {
        UpdateProgress();
        // Success path: the LastRecTime just parsed decides the branch, with null meaning the
        // server sent no lastRecTime.
        if (IsSuc == 2)
        {
            AnalysisLoginData();
            GameServerService.Instance.CloseClient();
            if (GSystem.LoginCallBack.LastRecTime == null)
            {
                //新玩家
                if (GSystem.LoginCallBack.needReport == true && GSystem.LoginCallBack.reportType == 1 && IsHaveFile() == true)
                {
                    //游客需要上传存档
                    LoadPanel.AddPanel("AssetSynchronizationPanel");
                }
                else
                {
                    // Goes straight to StartUIPanel when the player has a positive age on record
                    // or the server's isAuth flag is false; otherwise AuthPanel is opened.
                    if (GSystem.userInformation.IsAuth == true || GSystem.LoginCallBack.isNeedAuth == false)
                    {
                        LoadPanel.ClosePanel("ServicesEntrancePanel");
                        LoadPanel.ClosePanel("LoginListPanel");
                        LoadPanel.AddPanel("StartUIPanel");
                    }
                    else
                    {
                        LoadPanel.AddPanel("AuthPanel");
                    }
                }
            }
            else
            {
                //老玩家
                if (GSystem.LoginCallBack.IsNeedDownFile == true && GSystem.LoginCallBack.FileID != null)
                {
                    // Opens the download panel only when the server's record time differed from
                    // the stored one and a recordID other than -1 was sent.
                    LoadPanel.AddPanel("DataSynchronizationPanel");
                    LoadPanel.ClosePanel(this.name);
                }
                else
                {
                    if (GSystem.userInformation.IsAuth == true || GSystem.LoginCallBack.isNeedAuth == false)
                    {
                        LoadPanel.ClosePanel("ServicesEntrancePanel");
                        LoadPanel.ClosePanel("LoginListPanel");
                        LoadPanel.AddPanel("StartUIPanel");
                    }
                    else
                    {
                        LoadPanel.AddPanel("AuthPanel");
                    }
                }
               
            }


            // Runs after every success branch, so this panel always closes once routing is done.
            LoadPanel.ClosePanel(this.name);
        }

        if (IsSuc == 1)
        {
            // Failure path: shows the fail view with its reason plus a floating hint, then resets
            // the flag so this runs once per failure.
            InitLoginFailMsg();
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1222));
            IsSuc = 0;
        }

    }

    void AnalysisLoginData()
    {
        if (loginData == null)
        {
            return;
        }

        // Copies the reply into LoginCallBack and userInformation. A non-numeric diamonds, age or
        // reportType value, or a non-boolean needReport or isAuth value, makes Parse throw before
        // SaveFile runs.
        GSystem.LoginCallBack.access_token = loginData["accessToken"].ToString();
        GSystem.LoginCallBack.diamonds = int.Parse(loginData["diamonds"].ToString());
        GSystem.LoginCallBack.needReport = bool.Parse(loginData["needReport"].ToString());
        GSystem.LoginCallBack.LoginID = loginData["uname"].ToString();
        // The password comes from the input field, not the reply, and is saved below as
        // OldPassWorld for prefilling.
        GSystem.LoginCallBack.PassWorld = PwdInputField.text;
        GSystem.LoginCallBack.IsNowGame = false;
        string LastRecTime = string.Empty;
        // No lastRecTime marks a new player: LastRecTime stays null, which Update reads to pick
        // the new-player branch.
        if (!loginData.ContainsKey("lastRecTime") || loginData["lastRecTime"] == null)
        {
            //新玩家
            GSystem.userInformation.LastRaceTime = string.Empty;
            LastRecTime = null;
            GSystem.LoginCallBack.IsNeedDownFile = false;

            //判断换账号
            if (GSystem.userInformation.OldLoginID != string.Empty && GSystem.LoginCallBack.LoginID != GSystem.userInformation.OldLoginID)
            {
                GSystem.LoginCallBack.IsNowGame = true;
                GSystem.LoginCallBack.needReport = false;
            }
        }
        else
        {
            LastRecTime = loginData["lastRecTime"].ToString();
            // A record time that differs from the one stored locally requests a download; this
            // branch only ever sets the flag to true.
            if (GSystem.userInformation.LastRaceTime != LastRecTime)
            {
                GSystem.LoginCallBack.IsNeedDownFile = true;
            }
            // Only returning players have their diamond balance overwritten from the server.
            PlayerData.Me.GetGProperty().Diamond = GSystem.LoginCallBack.diamonds;
        }
        GSystem.LoginCallBack.email = loginData["email"].ToString();
        GSystem.LoginCallBack.isNeedAuth = bool.Parse(loginData["isAuth"].ToString());
        GSystem.LoginCallBack.LastLoginTime = loginData["lastLoginTime"].ToString();
        GSystem.LoginCallBack.LastRecTime = LastRecTime;
        GSystem.LoginCallBack.openID = loginData["openID"].ToString();
        GSystem.LoginCallBack.reportType = int.Parse(loginData["reportType"].ToString());
        GSystem.LoginCallBack.todayOnlineTime = loginData["todayOnlineTime"].ToString();
        GSystem.LoginCallBack.userID = loginData["userID"].ToString();
        if (loginData["funcs_json"] != null)
        {
            GSystem.LoginCallBack.ShopList = (Dictionary<string, int>)LitJson.JsonMapper.ToObject<Dictionary<string, int>>(loginData["funcs_json"].ToString());
        }
        GSystem.userInformation.OldEmail = loginData["email"].ToString();
        GSystem.userInformation.LastLoginTime = loginData["lastLoginTime"].ToString();
        // Stored after the switch check above, so that check compares against the login before
        // this one.
        GSystem.userInformation.OldLoginID = GSystem.LoginCallBack.LoginID;
        GSystem.userInformation.OldPassWorld = GSystem.LoginCallBack.PassWorld;
        GSystem.userInformation.age = int.Parse(loginData["age"].ToString());
        // A positive age marks the player as verified; zero or below does not.
        if (GSystem.userInformation.age > 0)
        {
            GSystem.userInformation.IsAuth = true;
        }
        else
        {
            GSystem.userInformation.IsAuth = false;
        }
        // A recordID of -1 means no record and is stored as a null FileID.
        if (loginData["recordID"].ToString() != "-1")
            GSystem.LoginCallBack.FileID = loginData["recordID"].ToString();
        else
            GSystem.LoginCallBack.FileID = null;

        GSystem.userInformation.name = loginData["realName"].ToString();
        // Persists the updated player data before the payload is cleared.
        PlayerData.Me.SaveFile();

        loginData = null;

        
    }
    /// <summary>
    /// 检查邮箱格式
    /// </summary>
    bool CheckEMailValidly(string eMail)
    {
        if (eMail == string.Empty)
        {
            return false;
        }
        // Accepts a local part of word characters, hyphens and dots, then an @, then either a
        // bracketed numeric prefix or dotted word labels, ending in 2 to 4 letters or 1 to 3
        // digits with an optional closing bracket.
        string einf = "^([\\w-\\.]+)@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([\\w-]+\\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\\]?)$";
        if (!Regex.IsMatch(eMail, einf)) //正则表达式验证输入值
        {
            return false;
        }
        return true;
    }
    void OnLogin()
    {
        // Both fields must be non-empty before the network check.
        if (NameInputField.text.Length == 0 || PwdInputField.text.Length == 0)
        {
            GameHintPanel.Me.InitSuspension("请检查输入");
            return;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(498));
        }
        else
        {
            Debug.Log("ready to login user for " + NameInputField.text);

            InitLoginProgressUI();

            string username = NameInputField.text;
            string nameStr = string.Empty;
            string emailStr = string.Empty;
            int type;
            // Input that matches the email pattern is sent as the email with type 6. Anything else
            // is sent as the user name with type 0, and the other field is left empty.
            if (CheckEMailValidly(username))
            {
                emailStr = username;
                type = 6;
            }
            else
            {
                nameStr = username;
                type = 0;
            }

            // Success needs code 200 and a loginData key; any other reply stores its code as
            // FailMsg for Update to show.
            StartCoroutine(UserService.Instance.UserPwdLogin(nameStr, emailStr, PwdInputField.text, type,
                (data) =>
                {
                    if (data.ContainsKey("code") && data["code"].ToString() == "200")
                    {
                        if (data.ContainsKey("loginData"))
                        {
                            Debug.Log("登录成功:");
                            loginData = (JsonObject)data["loginData"];

                            GSystem.IsLogin = true;
                            this.IsSuc = 2;
                        }
                        else
                        {
                            Debug.Log("登录失败");
                            this.FailMsg = data["code"].ToString();
                            this.IsSuc = 1;
                        }
                    }
                    else
                    {
                        Debug.Log("登录失败");
                        this.FailMsg = data["code"].ToString();
                        this.IsSuc = 1;
                    }

                }
            ));

        }

    }

    void GetFileList()
    {
        // Keeps the id of the first returned record as FileID, or null when the request fails or
        // returns none, then sets IsSuc to 4.
        StartCoroutine(GameHttpService.Instance.GetFileList(GSystem.LoginCallBack.openID, GSystem.LoginCallBack.access_token,
            (data) =>
            {
                GSystem.LoginCallBack.FileID = null;

                if (data.ContainsKey("code") && data["code"].ToString() == "200"
                    && data.ContainsKey("records"))
                {
                    JsonArray recordList = (JsonArray)data["records"];
                    if (recordList != null && recordList.Count > 0)
                    {
                        GSystem.LoginCallBack.FileID = ((JsonObject)recordList[0])["id"].ToString();
                    }
                }

                this.IsSuc = 4;


            }
        ));

    }

    void SaveFile()
    {

    }
    void OnClickFindCode()
    {
        LoadPanel.AddPanel("FindPwdByEmailPanel");
    }


    /// <summary>
    /// Return goes back to the login list by closing this panel and opening LoginListPanel again.
    /// </summary>
    void OnClose()
    {
        LoadPanel.ClosePanel(name);
        LoadPanel.AddPanel("LoginListPanel");
    }

    void OnClickOtherLoginBtn()
    {
        LoadPanel.AddPanel("OtherLoginWayPanel");
    }


}
