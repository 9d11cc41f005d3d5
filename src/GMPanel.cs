/*
 * Runs a GM screen that uploads the player's save to, or downloads it from, a remote store through
 * FtpTest, keyed by the login id. The flow goes intro screen, Up/Down choice, confirm box,
 * progress screen, result box. Confirming runs UpFileEvent or DownFileEvent on a pool thread, and
 * that thread only writes UpResult. Update on the main thread animates the bar, polls UpResult
 * and, once it is non-zero, calls SetResult, which shows the text and saves or reloads PlayerData.
 * UpType, UpResult, ResultString and TransferNum carry state between these steps.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
public class GMPanel : MonoBehaviour {

    /// <summary>
    /// Failure text shown in place of the default download-failure message; filled only when
    /// connectivity is lost, and reset on each Up or Down press.
    /// </summary>
    private string ResultString = string.Empty;
    /// <summary>
    /// Id passed to the transfer functions; stays empty when LogIn finds no network or
    /// authentication is still pending.
    /// </summary>
    private string LoginID =string.Empty;
    private int UpType = 1;///1,是上传，2，是下载；
    private Transform State_1_Trans;
    private Transform State_2_Trans;
    private Transform ProgressUITrans;
    private Text ProgressTitleText;
    private Image ProgressSliderImage;
    private Transform ResultUITrans;
    private Text ResultDescText;
    private Button ResultUIBtn;
    private Transform ConfirmUI;
    private GameSystem GSystem;
    /// <summary>
    /// 0，没出结果，1，成功，2，失败
    /// </summary>
    private int UpResult;
    private int ProgressSpeed;
    /// <summary>
    /// The number of the latest transfer; a thread whose transfer is no longer the latest does not
    /// set UpResult.
    /// </summary>
    private int TransferNum;
    
    /// <summary>
    /// This runs on a thread-pool thread through Task.Run. It zips the save folder and then
    /// uploads it under the player's login id. The result of Zip is not checked, so only the upload
    /// result decides success.
    /// </summary>
    private Func<string, bool> UpFileEvent = (string EmaliName)=> {

        FileCompression FCompression = new FileCompression();
        FCompression.Zip(GameFilePath.GetFileParPath(), GameFilePath.GetZipPath(), false);
        return FtpTest.Me.UpText("GM_Up", EmaliName);
    };
    /// <summary>
    /// Runs on a pool thread: downloads under the login id, unzips the archive and moves the
    /// extracted folder over the save folder. It returns false at the first step that fails, so a
    /// failed unzip never reaches MoveFolder.
    /// </summary>
    private Func<string, bool> DownFileEvent = (string EmaliName) => {

        bool Result=FtpTest.Me.LoadText("GM_Down", EmaliName);
        if (Result)
        {
            FileCompression FCompression = new FileCompression();
            bool Unzip = FCompression.UnZip(GameFilePath.GetZipPath(), GameFilePath.GetUnZipPath(), false);
            if (Unzip)
            {
                return FCompression.MoveFolder(GameFilePath.GetMoveFloderPath(), GameFilePath.GetFileParPath());
        }
            return false;
        }
        return false;
    };
    void Start () {
        // GSystem must be set before Init, since LogIn reads its LoginCallBack.
        GSystem = PlayerData.Me.GetGSystem();
        /// 基础ui
        State_1_Trans = transform.Find("1");
        State_2_Trans = transform.Find("2");
        /// Progress;
        ProgressUITrans = transform.Find("ProgressUI");
        ProgressTitleText = ProgressUITrans.Find("Title").GetComponent<Text>();
        ProgressSliderImage = ProgressUITrans.Find("Slider/Image").GetComponent<Image>();
        /// ResultUI
        ResultUITrans = transform.Find("ResultUI");
        ResultDescText = ResultUITrans.Find("Desc").GetComponent<Text>();
        ResultUIBtn = ResultUITrans.Find("Button").GetComponent<Button>();
        /// Confirm;
        ConfirmUI = transform.Find("ConfirmUI");

        ResultUIBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        ResultUIBtn.onClick.AddListener(OnClickReslutBtn);
        ///初始化通用按钮监听事件
        ConfirmUI.Find("True").GetComponent<Button>().onClick.AddListener(OnClickConfirmTrue);
        ConfirmUI.Find("False").GetComponent<Button>().onClick.AddListener(OnClickConfirmFalse);
        State_1_Trans.Find("True").GetComponent<Button>().onClick.AddListener(OnClickState_1_True);
        State_1_Trans.Find("False").GetComponent<Button>().onClick.AddListener(OnClose);
        State_2_Trans.Find("Up").GetComponent<Button>().onClick.AddListener(OnClickUpBtn);
        State_2_Trans.Find("Down").GetComponent<Button>().onClick.AddListener(OnClickDownBtn);
        State_2_Trans.Find("Ret").GetComponent<Button>().onClick.AddListener(OnClose);

        Init();
    }

    private void Init()
    {
        ///登录状态，以及id获取；
        LogIn();
        /// 删除压缩包；
        UpResult = 0;
        // Leftovers from an earlier transfer are removed so a new zip or extraction does not meet
        // stale files.
        string ZipFilePath = GameFilePath.GetZipPath();
        if (System.IO.File.Exists(ZipFilePath))
        {
            System.IO.File.Delete(ZipFilePath);
        }
        ///删除解压文件
        string UnZipPath = GameFilePath.GetUnZipPath();
        if (System.IO.Directory.Exists(UnZipPath))
        {
            System.IO.Directory.Delete(UnZipPath, true);
        }
        InitState_1_Trans();
    }
    private void LogIn()
    {
        // With no network LogIn only shows a hint and leaves LoginID as it was.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(498));/// 联网情况无法获取ID;
        }
        else
        {
            // Game-system login wins over the platform social login; if neither is active,
            // Authenticate is started and LoginID is filled later by AuthenticateCallBack.
            if (PlayerData.Me.GetGSystem().IsLogin)
            {
                LoginID = GSystem.LoginCallBack.LoginID;
            }
            else
            {
                ///谷歌登陆方式，不需要code;
                if (Social.localUser.authenticated)
                {
                    LoginID = Social.localUser.id;
                }
                else
                {
                    Social.localUser.Authenticate(AuthenticateCallBack);
                }
            }
        }
    }
    /// <summary>
    /// A failed authentication leaves LoginID unchanged.
    /// </summary>
    private void AuthenticateCallBack(bool Success)
    {
        if (Success)
        {
            LoginID = Social.localUser.id;
        }
    }

    /// <summary>
    /// 状态转换控制组件
    /// </summary>
    private void InitState_1_Trans()
    {
        // Resets the panel to the intro screen with every other layer hidden.
        State_2_Trans.gameObject.SetActive(false);
        ConfirmUI.gameObject.SetActive(false);
        ProgressUITrans.gameObject.SetActive(false);
        ResultUITrans.gameObject.SetActive(false);
        State_1_Trans.gameObject.SetActive(true);
        State_1_Trans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(717);// "GM跨服工具";
        State_1_Trans.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(718) + "\n\n" + DescFormat.GetWorldStockDesc(719)+ "\n\n<color=#ab0e0e>"+ DescFormat.GetWorldStockDesc(720)+ "</color>";
        State_1_Trans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        State_1_Trans.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }
    private void InitState_2_Trans()
    {
        State_1_Trans.gameObject.SetActive(false);
        State_2_Trans.gameObject.SetActive(true);
        State_2_Trans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(724);// "GM工具";
        string Desc = DescFormat.GetWorldStockDesc(721);
        // Turns <br> markers in the string-table text into real line breaks for the Text
        // component.
        if (Desc.Contains("<br>"))
        {
            Desc = Desc.Replace("<br>", "\n");
        }
        State_2_Trans.Find("Desc").GetComponent<Text>().text = Desc;
        State_2_Trans.Find("Up/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(520);
        State_2_Trans.Find("Down/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(521);
    }
    private void InitConfirmUI()
    {
        ConfirmUI.gameObject.SetActive(true);
        // UpType picks the confirm text: 1 for upload, otherwise download.
        if (UpType == 1)
        {
            ConfirmUI.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(722);
        }
        else {
            ConfirmUI.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(723);
        }
        ConfirmUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        ConfirmUI.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    private void InitProgressUI()
    {
        ProgressUITrans.gameObject.SetActive(true);
        if (UpType == 1)
        {
            ProgressTitleText.text = DescFormat.GetWorldStockDesc(488);// 上传进度;
        }
        else {
            ProgressTitleText.text = DescFormat.GetWorldStockDesc(514);// 下载进度
        }
        // The bar does not reflect real transfer progress; Update just refills it in a loop until
        // UpResult is set.
        ProgressSliderImage.fillAmount = 0;
        // An integer Random.Range excludes the upper bound, so the speed is 1, 2 or 3 full bars
        // per second.
        ProgressSpeed = UnityEngine.Random.Range(1, 4);
    }
    /// <summary>
    /// Update calls this once UpResult is non-zero; on success it also saves after an upload, or
    /// reloads PlayerData after a download so the game uses the downloaded save.
    /// </summary>
    public void SetResult()
    {
        ResultUITrans.gameObject.SetActive(true);
        if (UpResult == 1)
        {
            if (UpType == 1)
            {
                ResultDescText.text = DescFormat.GetWorldStockDesc(489);// 上传完成;
                PlayerData.Me.SaveFile();
            }
            else
            {
                ResultDescText.text = DescFormat.GetWorldStockDesc(515);// 下载完成;
                // 替换数据;
                PlayerData.Me.ReLoadFile();
                PlayerData.Me.loadFileSaveResult();
            }
        }
        else
        {
            // Upload failures always show the fixed text; only download failures can show
            // ResultString, so the connectivity message from Update appears for downloads only.
            if ( UpType == 1)
            {
                ResultDescText.text = DescFormat.GetWorldStockDesc(490);// 上传失败，请稍后重试;
            }
            else
            {
                if (ResultString == string.Empty)
                {
                    ResultDescText.text = DescFormat.GetWorldStockDesc(516);
                }
                else
                {
                    ResultDescText.text = ResultString;
                }
            }
        }
    }
    private void OnClickState_1_True()
    {
        InitState_2_Trans();
    }

    private void OnClickUpBtn()
    {
        // Same login check as LogIn, so a confirmed transfer has an id source; without it a hint
        // is shown and no state changes.
        if (PlayerData.Me.GetGSystem().IsLogin || Social.localUser.authenticated)
        {
            UpType = 1;
            UpResult = 0;
            ResultString = string.Empty;
            InitConfirmUI();
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(528));
        }
    }
    private void OnClickDownBtn()
    {
        if (PlayerData.Me.GetGSystem().IsLogin || Social.localUser.authenticated)
        {
            UpType = 2;
            UpResult = 0;
            ResultString = string.Empty;
            InitConfirmUI();
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(528));
        }
    }

    private void OnClickConfirmTrue()
    {
        // The id is read again, as the player may have logged in since the panel opened.
        LogIn();
        ///隐藏ConfirmUI;
        ///显示进度条;
        InitProgressUI();
        // Each confirm gets a new number, and the task compares it after its work so a result from
        // an older transfer cannot overwrite the state of a newer one. Example: confirm twice,
        // numbers 1 and 2; when task 1 finishes TransferNum is 2, so it returns without touching
        // UpResult.
        int ThisTransferNum = ++TransferNum;
        if (UpType == 1)
        {
            System.Threading.Tasks.Task.Run(() => {

                // This runs off the main thread, so it touches no UI and only sets UpResult.
                bool Result = UpFileEvent(LoginID);
                if (ThisTransferNum != TransferNum)
                {
                    return;
                }
                if (Result)
                {
                    UpResult = 1;
                }
                else
                {
                    UpResult = 2;
                }

            });
        }
        else
        {
            System.Threading.Tasks.Task.Run(() => {

                // Same pattern as the upload task, with the download, unzip and move chain.
                bool Result = DownFileEvent(LoginID);
                if (ThisTransferNum != TransferNum)
                {
                    return;
                }
                if (Result)
                {
                    UpResult = 1;
                }
                else
                {
                    UpResult = 2;
                }
            });
        }
        // The confirm box closes right away while the task keeps running in the background.
        ConfirmUI.gameObject.SetActive(false);
    }
    private void OnClickConfirmFalse()
    {
        ConfirmUI.gameObject.SetActive(false);
    }
    private void OnClickReslutBtn()
    {
        ResultUITrans.gameObject.SetActive(false);
    }
    /// <summary>
    /// Closing also deletes the zip and the extraction folder, the same removal Init does, so no
    /// archive from this panel is left on disk.
    /// </summary>
    private void OnClose()
    {
        LoadPanel.ClosePanel(name);
        /// 删除压缩包；
        string ZipFilePath = GameFilePath.GetZipPath();
        if (System.IO.File.Exists(ZipFilePath))
        {
            System.IO.File.Delete(ZipFilePath);
        }
        ///删除解压文件
        string UnZipPath = GameFilePath.GetUnZipPath();
        if (System.IO.Directory.Exists(UnZipPath))
        {
            System.IO.Directory.Delete(UnZipPath,true);
        }

    }

    /// <summary>
    /// Works only while the progress screen is shown: it animates the bar, checks connectivity and
    /// turns a non-zero UpResult into the result box.
    /// </summary>
    void Update () {
        if (ProgressUITrans.gameObject.activeSelf)
        {
            if (ProgressSliderImage.fillAmount < 1)
            {
                ProgressSliderImage.fillAmount += ProgressSpeed * Time.deltaTime;
            }
            else
            {
                // A full bar wraps back to 0 with a new random speed, giving an endless loading
                // loop.
                ProgressSliderImage.fillAmount = 0;
                ProgressSpeed = UnityEngine.Random.Range(1, 4);
            }
            // When connectivity is lost, the progress screen is marked as failed even though the
            // background transfer may still be running; its result is dropped once another
            // transfer has started.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                UpResult =2;
                ResultString = DescFormat.GetWorldStockDesc(728);
            }
            // Hiding the progress screen here stops further polling, so SetResult runs once each
            // time the progress screen is shown.
            if ( UpResult != 0)
            {
                ProgressUITrans.gameObject.SetActive(false);
                SetResult();
            }
        }
    }
}
