/*
 * Reports the player's diamonds and owned shop items to the game server, showing a progress bar
 * and then a result view. Start finds the UI, switches to the progress view and calls
 * Synchronization, which fills AssetDic from the shop list and starts the report coroutine. The
 * server callback only sets upState, and Update turns that state into UI each frame. The finish
 * button then reopens login after a failure, or moves on to the start UI or the auth panel after a
 * success.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.NetServices;
using SimpleJson;

public class AssetSynchronizationPanel : MonoBehaviour
{
    GameProperty GProperty;
    GameSystem GSystem;
    private Transform ProgressUI;
    private Transform FinishUI;
    private Transform ProgressTrans;//进度条
    private Image ProgressImage;
    private Text ProgressNum;

    private UpState upState;
    /// <summary>
    /// Maps each built item key to its owned count; keys must be unique, because Dictionary.Add
    /// throws on a duplicate key.
    /// </summary>
    private Dictionary<string, int> AssetDic = new Dictionary<string, int>();
    /// <summary>
    /// Holds the reason from a failed report; InitUpFail redraws only while this is non-empty and
    /// then clears it, so the failure view is set up once per failure.
    /// </summary>
    string FailMsg = string.Empty;
    void Start()
    {
        GProperty = PlayerData.Me.GetGProperty();
        GSystem = PlayerData.Me.GetGSystem();

        ProgressUI = transform.Find("ProgressUI");
        FinishUI = transform.Find("FinishUI");
        ProgressTrans = ProgressUI.Find("Progress");
        ProgressImage = ProgressTrans.Find("Image").GetComponent<Image>();
        ProgressNum = ProgressTrans.Find("Num").GetComponent<Text>();
        InitUping();
        Synchronization();
    }


    void InitHint()
    {
       
    }

    /// <summary>
    /// The bar is reset to zero before the state changes, so each run starts at 0%.
    /// </summary>
    private void InitUping()//启动下载动作
    {
        ProgressImage.fillAmount = 0;
        upState = UpState.正在同步;

        ProgressUI.gameObject.SetActive(true);
        FinishUI.gameObject.SetActive(false);

        ProgressUI.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1212);
    }
    

    void InitUpFail()
    {
        // The callback puts the server code here when it is not 10000, so the reason line shows
        // the prefix text followed by that code.
        if (FailMsg != string.Empty)
        {
            upState = UpState.同步失败;

            ProgressUI.gameObject.SetActive(false);
            FinishUI.gameObject.SetActive(true);
            FinishUI.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1240);
            FinishUI.Find("Reason").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1213) + FailMsg;
            FinishUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);

            FailMsg = string.Empty;
        }
         
    }

    void InitUpFinish()
    {
        upState = UpState.同步完成;

        ProgressUI.gameObject.SetActive(false);
        FinishUI.gameObject.SetActive(true);
        FinishUI.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1214);
        FinishUI.Find("Reason").GetComponent<Text>().text = string.Empty;
        FinishUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);

        if (GSystem.LoginCallBack.IsNowGame)
        {
            PlayerData.Me.GetNullFile();
        }
    }
    /// <summary>
    /// 确定按钮事件
    /// </summary>
    void OnClickTrue()
    {
        // This runs only while upState is 未同步, the enum's default value.
        if(upState== UpState.未同步)
        {
            InitUping();
            Synchronization();
        }
    }
    /// <summary>
    /// 完成按钮事件
    /// </summary>
    public void OnClickFinish()
    {
        if (upState == UpState.同步失败)
        {
            LoadPanel.AddPanel("LoginPanel");
            LoadPanel.ClosePanel(gameObject);
        }
        else if (upState == UpState.同步完成)
        {
            // Goes straight to the start UI when the user is already authenticated or the login
            // reply says no auth is needed; otherwise the auth panel opens first.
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
    /// Only shop types 2 and 3 are kept, keyed as Survivor_&lt;type&gt;_&lt;ShopID&gt;_Game; for
    /// example type 2, ShopID 15, Num 4 adds "Survivor_2_15_Game" with the value 4. Entries of any
    /// other type are skipped.
    /// </summary>
    void SetAssetDic()
    {
        for (int i = 0; i < GProperty.shopInfoList.Count; i++)
        {
            string itemName = "";
            if (GProperty.shopInfoList[i].ShopType == 2)
            {
                itemName = "Survivor_2_" + GProperty.shopInfoList[i].ShopID + "_Game";
                AssetDic.Add(itemName, GProperty.shopInfoList[i].Num);
            }
            if (GProperty.shopInfoList[i].ShopType == 3)
            {
                itemName = "Survivor_3_" + GProperty.shopInfoList[i].ShopID + "_Game";
                AssetDic.Add(itemName, GProperty.shopInfoList[i].Num);
            }
        }
    }
    /// <summary>
    /// 同步资产
    /// </summary>
    public void Synchronization()
    {

        SetAssetDic();
        // A request is sent only when there is something to report; with zero diamonds and no
        // matching items the panel goes straight to the finished view and makes no request.
        if(PlayerData.Me.GetGProperty().Diamond>0|| AssetDic.Count>0)
        {
            StartCoroutine(GameHttpService.Instance.oldGoodsReport(GSystem.LoginCallBack.openID, GSystem.LoginCallBack.access_token, AssetDic, delegate (JsonObject data) {
                // A reply without a code counts as a failure with a fixed message. Code "10000",
                // compared as text, means success, and any other code becomes the failure reason.
                if (data.ContainsKey("code"))
                {

                    string code = data["code"].ToString();
                    if (code == "10000")
                    {
                        Debug.Log("同步成功");
                        upState = UpState.同步完成;
                    }
                    else
                    {
                        FailMsg = string.Empty + code;
                        upState = UpState.同步失败;
                    }
                }
                else
                {

                    Debug.Log("同步失败");
                    FailMsg = "同步失败";
                    upState = UpState.同步失败;
                }
            }));
        }
        else
        {
            InitUpFinish();
        }
    }

    void UpdateProgress()
    {
        if (upState == UpState.正在同步)
        {
            // The bar grows by 0.01 each frame whether or not the request has finished. The int
            // cast truncates, so a fill of 0.375 shows as "37%".
            ProgressImage.fillAmount = ProgressImage.fillAmount + 0.01f;
            ProgressNum.text = string.Empty + (int)(ProgressImage.fillAmount * 100) + "%";
        }
    }


    void Update()
    {
        if (upState == UpState.同步失败)
        {
            InitUpFail();
        }
        else if (upState == UpState.同步完成)
        {
            InitUpFinish();
        }
        else if (upState == UpState.正在同步)
        {
            UpdateProgress();
        }
    }

    /// <summary>
    /// These are the states the panel moves through; Update and both button handlers branch on
    /// them.
    /// </summary>
    enum UpState
    {
        未同步,
        正在同步,
        同步完成,
        同步失败
    };
}
