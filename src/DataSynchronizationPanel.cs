/*
 * Downloads the player's saved record from the server, showing a hint view, a progress view and a
 * result view in turn. Start shows the hint. OnClickTrue switches to the progress view and calls
 * DownFile, whose callback fetches the record file into the zip folder and sets downState. Update
 * reads downState each frame to advance the bar, draw the failure view, or finish by moving to the
 * start UI or the auth panel. A failed download can be retried from OnClickFinish.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.NetServices;
using SimpleJson;

public class DataSynchronizationPanel : MonoBehaviour
{
    GameSystem GSystem;
    private Transform HintUI;
    private Transform ProgressUI;
    private Transform FinishUI;
    private Transform ProgressTrans;//进度条
    private Image ProgressImage;
    private Text ProgressNum;

    /// <summary>
    /// This starts at 未下载, the enum's default value, which is the only state in which OnClickTrue
    /// starts a download.
    /// </summary>
    private DownState downState;

    /// <summary>
    /// Holds the failure reason until InitDownFail has drawn it once.
    /// </summary>
    string FailMsg = string.Empty;
    void Start()
    {
        GSystem = PlayerData.Me.GetGSystem();
        HintUI = transform.Find("HintUI");
        ProgressUI = transform.Find("ProgressUI");
        FinishUI = transform.Find("FinishUI");
        ProgressTrans = ProgressUI.Find("Progress");
        ProgressImage = ProgressTrans.Find("Image").GetComponent<Image>();
        ProgressNum = ProgressTrans.Find("Num").GetComponent<Text>();
        InitHint();
    }


    void InitHint()
    {
        HintUI.gameObject.SetActive(true);
        ProgressUI.gameObject.SetActive(false);
        FinishUI.gameObject.SetActive(false);

        HintUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);

        HintUI.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1239);
    }

    /// <summary>
    /// The bar is reset to zero so that each attempt, retries included, starts at 0%.
    /// </summary>
    private void InitDowning()//启动下载动作
    {
        downState = DownState.正在下载;

        HintUI.gameObject.SetActive(false);
        ProgressUI.gameObject.SetActive(true);
        FinishUI.gameObject.SetActive(false);

        ProgressUI.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1211);

        ProgressImage.fillAmount = 0;
    }
    

    void InitDownFail()
    {
        // The failure view is drawn only while FailMsg is non-empty, and FailMsg is cleared
        // afterwards, so the view is set up once per failure even though Update calls this every
        // frame.
        if (FailMsg != string.Empty)
        {
            downState = DownState.下载失败;

            HintUI.gameObject.SetActive(false);
            ProgressUI.gameObject.SetActive(false);
            FinishUI.gameObject.SetActive(true);
            FinishUI.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(516);
            FinishUI.Find("Reason").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1213) + FailMsg;
            FinishUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);

            FailMsg = string.Empty;
        }
         
    }

    /// <summary>
    /// Moves to the start UI when the user is authenticated or auth is not required, otherwise to
    /// the auth panel. It then closes this panel and copies the last record time from the login
    /// reply.
    /// </summary>
    void InitDownFinish()
    {
        if (GSystem.userInformation.IsAuth|| !GSystem.LoginCallBack.isNeedAuth)
        {
            LoadPanel.ClosePanel("ServicesEntrancePanel");
            LoadPanel.ClosePanel("LoginListPanel");
            LoadPanel.AddPanel("StartUIPanel");
        }
        else
        {
            LoadPanel.AddPanel("AuthPanel");
        }
        LoadPanel.ClosePanel(gameObject);
        GSystem.userInformation.LastRaceTime = GSystem.LoginCallBack.LastRecTime;
    }
    /// <summary>
    /// 确定按钮事件
    /// </summary>
    public void OnClickTrue()
    {
        if(downState== DownState.未下载)
        {
            InitDowning();
            DownFile();
        }
    }
    /// <summary>
    /// 完成按钮事件
    /// </summary>
    public void OnClickFinish()
    {
        if (downState == DownState.下载失败)
        {
            // After a failure, the same button returns to the progress view and requests the file
            // again.
            InitDowning();
            DownFile();
        }
        else if (downState == DownState.下载完成)
        {
            if (GSystem.userInformation.IsAuth || !GSystem.LoginCallBack.isNeedAuth)
            {
                LoadPanel.ClosePanel("ServicesEntrancePanel");
                LoadPanel.ClosePanel("LoginListPanel");
                LoadPanel.AddPanel("StartUIPanel");
            }
            else
            {
                LoadPanel.AddPanel("AuthPanel");
            }
            LoadPanel.ClosePanel(gameObject);
        }
    }

    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    /// <summary>
    /// 下载数据
    /// </summary>
    public void DownFile()
    {
        
        // A request is made only when the login reply carries a FileID; otherwise only OldFileID
        // is assigned and downState keeps its value.
        if(GSystem.LoginCallBack.FileID!=null)
        {
            StartCoroutine(GameHttpService.Instance.DownFile(GSystem.LoginCallBack.openID, GSystem.LoginCallBack.access_token, GSystem.LoginCallBack.FileID, delegate (JsonObject data) {
                if (data.ContainsKey("code"))
                {

                    string code = data["code"].ToString();
                    // Code "200", compared as text, is success, and the reply must then hold a
                    // record object with a path.
                    if (code == "200")
                    {
                        Debug.Log("下载成功");
                        JsonObject recj = (JsonObject)data["record"];
                        string url = "http://files.example/" + recj["path"];

                        // The record path is joined to the file host, and the file is saved as
                        // PlayerFile.rec in the zip folder. The download runs to its end here, and
                        // a file that does not arrive fails as the request would.
                        if (HttpTest.Instance.HttpDownload(url, GameFilePath.GetZipFloderPath() + "/PlayerFile.rec"))
                        {
                            downState = DownState.下载完成;
                        }
                        else
                        {
                            FailMsg = "下载失败";
                            downState = DownState.下载失败;
                        }
                    }
                    else
                    {
                        // For any other code, the server's msg becomes the failure reason when
                        // present; otherwise a fixed message is used.
                        if (data.ContainsKey("msg"))
                        {

                            Debug.Log("" + data["msg"].ToString());
                            FailMsg = data["msg"].ToString();
                            downState = DownState.下载失败;
                        }
                        else
                        {
                            Debug.Log("下载失败");
                            FailMsg = "下载失败";
                            downState = DownState.下载失败;
                        }
                    }
                }
                else
                {

                    Debug.Log("下载失败");
                    FailMsg = "下载失败";
                    downState = DownState.下载失败;
                }

            }));
        }
        else
        {
            GSystem.userInformation.OldFileID = GSystem.LoginCallBack.FileID;
        }
    }

    void UpdateProgress()
    {
        if (downState == DownState.正在下载)
        {
            // The bar advances 0.01 per frame, so it shows 50% after 50 frames whether or not the
            // file has arrived.
            ProgressImage.fillAmount = ProgressImage.fillAmount + 0.01f;
            ProgressNum.text = string.Empty + (int)(ProgressImage.fillAmount * 100) + "%";
        }
    }

    void Update()
    {
        if (downState == DownState.下载失败)
        {
            InitDownFail();
        }
        else if (downState == DownState.下载完成)
        {
            InitDownFinish();
        }
        else if (downState == DownState.正在下载)
        {
            UpdateProgress();
        }
    }

    /// <summary>
    /// These are the states the panel moves through; Update and both button handlers branch on
    /// them.
    /// </summary>
    enum DownState
    {
        未下载,
        正在下载,
        下载完成,
        下载失败
    };
}
