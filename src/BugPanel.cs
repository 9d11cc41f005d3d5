/*
 * Runs the bug-report panel: an intro screen, an e-mail form, a looping progress bar and a result
 * screen. Start wires the buttons and removes any zip file or copy folder left from an earlier
 * report. Confirming a valid e-mail address saves the report time and description, shows the
 * progress UI and hands the zip-and-upload work to a background task. That task reports back only
 * through UpResult (0 pending, 1 success, 2 failure), which Update polls every frame before
 * switching to the result screen.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

public class BugPanel : MonoBehaviour 
{
    #region 定义

    Text TitleText;
    Text DescText;
    Button Btn;
    Button RetBtn;

    Transform EMailUI;
    Text EmailPathTitleText;
    InputField EmailPathInputField;
    Text EmailPathDescText;
    InputField EmailDescInputField;
    Button EmailTrueBtn;
    Button EmailFalseBtn;

    Transform ProgressUITrans;
    Text ProgressTitleText;
    Image ProgressSliderImage;

    Transform ResultUITrans;
    Text ResultDescText;
    Button ResultUIBtn;


    GameSystem GSystem;

    /// <summary>
    /// UpResult is written by the background task and read by Update, and OnClickEmailTrueBtn
    /// resets it to 0 before each attempt.
    /// </summary>
    int UpResult=0;
    int ProgressSpeed;

    /// <summary>
    /// Runs on a thread-pool thread via Task.Run, so it must not touch Unity objects; it zips
    /// the game folder and then uploads with the e-mail as the name.
    /// </summary>
    Func<string, bool> UpFileEvent = (EmaliName) =>
    {
        FileCompression fileCompression = new FileCompression();
        fileCompression.Zip(GameFilePath.GetFileParPath(), GameFilePath.GetZipPath(), false);
        return FtpTest.Me.UpText("Bug", EmaliName);
    };

    #endregion
    #region 默认方法
    void Start () 
	{
        GSystem = PlayerData.Me.GetGSystem();

        TitleText =transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        Btn = transform.Find("Button").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();

        EMailUI = transform.Find("EMailUI");
        EmailPathTitleText = EMailUI.Find("Path/Title").GetComponent<Text>();
        EmailPathInputField = EMailUI.Find("Path/InputField").GetComponent<InputField>();
        EmailPathDescText = EMailUI.Find("Desc/Title").GetComponent<Text>();
        EmailDescInputField = EMailUI.Find("Desc/InputField").GetComponent<InputField>();
        EmailTrueBtn= EMailUI.Find("True").GetComponent<Button>();
        EmailFalseBtn = EMailUI.Find("False").GetComponent<Button>();

        ProgressUITrans = transform.Find("ProgressUI");
        ProgressTitleText = ProgressUITrans.Find("Title").GetComponent<Text>();
        ProgressSliderImage = ProgressUITrans.Find("Slider/Image").GetComponent<Image>();


        ResultUITrans = transform.Find("ResultUI");
        ResultDescText = ResultUITrans.Find("Desc").GetComponent<Text>();
        ResultUIBtn= ResultUITrans.Find("Button").GetComponent<Button>();

        Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(491);
        EmailTrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(494);
        EmailFalseBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
        ResultUIBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);

        Btn.onClick.AddListener(OnClickBtn);
        RetBtn.onClick.AddListener(OnClose);

        EmailTrueBtn.onClick.AddListener(OnClickEmailTrueBtn);
        EmailFalseBtn.onClick.AddListener(OnClickEmailFalseBtn);
        ResultUIBtn.onClick.AddListener(OnClickReslutBtn);

        Init();

        // Output from an earlier report is removed so the next zip starts from nothing.
        string ZipPath = GameFilePath.GetZipPath();
        if(File.Exists(ZipPath))
        {
            File.Delete(ZipPath);
        }
        string CopyPath = GameFilePath.GetMoveFloderPath();
        if(Directory.Exists(CopyPath))
        {
            Directory.Delete(CopyPath,true);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        // The bar is just an animation: it fills and restarts at random speeds until the upload
        // result arrives.
        if(ProgressUITrans.gameObject.activeSelf)
        {
            if(ProgressSliderImage.fillAmount<1)
            {
                ProgressSliderImage.fillAmount += ProgressSpeed * Time.deltaTime;
            }
            else
            {
                ProgressSliderImage.fillAmount = 0;
                // Random.Range with int bounds returns 1 to 3, so one pass of the bar takes
                // between one third of a second and one second.
                ProgressSpeed = UnityEngine.Random.Range(1, 4);
            }
            // Once the task has set a result, the progress UI is hidden, so this check runs only
            // once per upload.
            if (UpResult!=0)
            {
                ProgressUITrans.gameObject.SetActive(false);
                SetResult();
            }
        }
    }
    #endregion
    #region 自定义方法

    void Init()
    {
        EMailUI.gameObject.SetActive(false);
        ProgressUITrans.gameObject.SetActive(false);
        ResultUITrans.gameObject.SetActive(false);
        TitleText.text= DescFormat.GetWorldStockDesc(493);
        DescText.text= DescFormat.GetWorldStockDesc(483) + "\n" + "\n"+
             DescFormat.GetWorldStockDesc(484) + "\n" + "\n" +
                DescFormat.GetWorldStockDesc(485) ;
    }

    void InitEMailUI()
    {
        EMailUI.gameObject.SetActive(true);
        EmailPathTitleText.text = DescFormat.GetWorldStockDesc(492);
        EmailPathInputField.transform.Find("Placeholder").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(486);
        EmailPathDescText.text = DescFormat.GetWorldStockDesc(495);
        EmailDescInputField.transform.Find("Placeholder").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(486);
    }
    void InitProgressUI()
    {
        ProgressUITrans.gameObject.SetActive(true);
        ProgressTitleText.text= DescFormat.GetWorldStockDesc(488);
        ProgressSliderImage.fillAmount = 0;
        ProgressSpeed = UnityEngine.Random.Range(1, 4);
    }
    public void SetResult()
    {
        ResultUITrans.gameObject.SetActive(true);
        // Only 1 counts as success; 2, or any other value, shows failure text 490.
        if(UpResult==1)
        {
            ResultDescText.text = DescFormat.GetWorldStockDesc(489);
        }
        else
        {
            ResultDescText.text = DescFormat.GetWorldStockDesc(490);
        }
    }

    /// <summary>
    /// 检查网络后打开邮箱填写界面
    /// </summary>
    void OnClickBtn()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(498));
            return;
        }
        InitEMailUI();
    }

    void OnClickEmailTrueBtn()
    {
        UpResult = 0;
        string partern = @"^\s*([A-Za-z0-9_-]+(\.\w+)*@(\w+\.)+\w{2,5})\s*$";
        Regex r = new Regex(partern);
        if(r.IsMatch(EmailPathInputField.text))
        {
            // Seconds are counted from 1970-01-01 using local time, because DateTime.Now is used
            // rather than UTC.
            DateTime dateTimeNow = new DateTime(1970, 1, 1);
            TimeSpan ts = DateTime.Now.Subtract(dateTimeNow);
            long s = (long)ts.TotalSeconds;         //获取总秒数
            Debug.Log("EmailTrue"+s);

            // BugUpTime must hold an integer string, or long.Parse throws; the upload goes ahead
            // only when the current count is not earlier than the stored one.
            if (s-long.Parse(GSystem.BugUpTime)>=0)
            {
                GSystem.BugUpTime =  string.Empty + s;
                GSystem.BugDesc = EmailDescInputField.text;
                // The time and description are saved before the upload starts, so they are kept
                // even if the upload fails.
                PlayerData.Me.SaveFile();
                InitProgressUI();
                EMailUI.gameObject.SetActive(false);
                // The address is copied into a local variable so the background task never reads
                // the InputField.
                string EmailName = EmailPathInputField.text;
                // The lambda only runs the upload and sets UpResult; all UI changes are left to
                // Update on the main thread.
                System.Threading.Tasks.Task.Run(() =>
                {
                    bool reslut = UpFileEvent(EmailName);
                    if (reslut)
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
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(496));
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(497));
        }
    }

    void OnClickEmailFalseBtn()
    {
        EMailUI.gameObject.SetActive(false);
    }

    void OnClickReslutBtn()
    {
        ResultUITrans.gameObject.SetActive(false);
    }

    void OnClose()
    {
        LoadPanel.ClosePanel(name);
    }
    #endregion

}
