/*
 * Shows one of four leaderboards fetched through Unity's Social API and GameCenterManager. Init or
 * a tab click sets RankType, fills the headers and calls ToLoadRank, which on iPhone with network
 * shows a loading overlay and authenticates before requesting the board. SetIsLoad signals that
 * results are ready: Update then starts wait, which reads the arrays, builds the list and the
 * player's row, and hides the overlay. Update also animates the overlay text, and after 30 seconds
 * it flags a timeout that lets a tap dismiss the overlay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

public class LeaderboardPanel : MonoBehaviour
{
    private static LeaderboardPanel ms_me;
    public static LeaderboardPanel Me
    {
        get { return ms_me; }
    }
    Transform LoadTrans;
    Transform ContentTrans;
    Transform ItemTrans;
    Transform MyRankTrans;
    Transform RankTitleTrans;
    Transform RankTipsTrans;
    Transform HelpUI;

    Text TitleText;
    Button RetBtn;
    Button HelpBtn;
    Button HelpRetBtn;
    Button loadbgBtn;

    /// <summary>
    /// PST is when the current load began and drives the 30-second timeout; ST is when the loading
    /// dots last advanced.
    /// </summary>
    float PST;
    float ST;

    bool IsAuthenticated;
    bool IsLoad;
    private int JoinType;

    string[] UserID;
    string[] UserName;
    Int64[] Scores;

    /// <summary>
    /// RankType runs from 1 to 4, matching the tab buttons named "1" to "4" and the score fields
    /// SetNullMyRank reads.
    /// </summary>
    int RankType=1;
    string RankName=string.Empty;

    int num;
    /// <summary>
    /// Set once loading has run for 30 seconds; while it is set, Update ignores IsLoad and
    /// OnClickBG can hide the overlay.
    /// </summary>
    bool isTimeOut=false;

    void Awake()
    {
        ms_me = this;
        HelpUI = transform.Find("HelpUI");
        LoadTrans = transform.Find("Load");
        ContentTrans = transform.Find("Scroll View/Viewport/Content");
        ItemTrans = transform.Find("Item");
        MyRankTrans = transform.Find("MyRank");
        RankTitleTrans = transform.Find("RankTitle");
        RankTipsTrans = transform.Find("Tips");


        TitleText = transform.Find("Title").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        HelpBtn = transform.Find("Help").GetComponent<Button>();
        HelpRetBtn = HelpUI.Find("Ret").GetComponent<Button>();
        loadbgBtn = LoadTrans.Find("Image").GetComponent<Button>();
    }
    // Use this for initialization
    void Start ()
    {
        HelpRetBtn.onClick.AddListener(OnClickHelpRet);
        RetBtn.onClick.AddListener(OnClickRetBtn);
        HelpBtn.onClick.AddListener(OnClickHelpBtn);
        loadbgBtn.onClick.AddListener(OnClickBG);
        
        for (int i = 1; i <= 4; i++)
        {
            // tipsBtn is declared inside the loop, so each lambda captures its own button and
            // passes that button's name, "1" to "4", as the rank type.
            Button tipsBtn = RankTipsTrans.Find(string.Empty + i).GetComponent<Button>();
            tipsBtn.onClick.AddListener(() => { OnClickTipsBtn(tipsBtn.name); });

            // Tabs 1 to 3 get texts 395, 396 and 397, and tab 4's text is overwritten just below
            // with 652.
            RankTipsTrans.Find(string.Empty + i + "/Text").GetComponent<Text>().text =DescFormat.GetWorldStockDesc(395+i-1);

            if (i==4)
            {
                RankTipsTrans.Find(string.Empty + i + "/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(652);
            }
        }
    }
	
    public void Init(int ID)
    {     
        RankType = ID;
        RankName = LeaderboardMoudle.GetRankName(RankType);
        TitleText.text = DescFormat.GetWorldStockDesc(394);
        MyRankTrans.Find("Title").GetComponent<Text>().text= DescFormat.GetWorldStockDesc(398);
        MyRankTrans.Find("NoMyRank").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(399); 

        ToLoadRank();

        HelpUI.gameObject.SetActive(false);

        InitRankTitle();

        SetTipsBtnImage();
    }
    void SetTipsBtnImage()
    {
        for (int i = 1; i <= 4; i++)
        {
            if(i == RankType)
            {
                RankTipsTrans.Find(string.Empty + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_2");
            }
            else
            {
                RankTipsTrans.Find(string.Empty + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_1");
            }
            
        }
    }
    void ToLoadRank()
    {
        // Clearing IsLoad discards a result signal left over from a previous tab, and resetting
        // PST restarts the 30-second timeout.
        LoadTrans.gameObject.SetActive(true);
        IsAuthenticated = false;
        IsLoad = false;
        PST = Time.time;
        ST = Time.time;
        LoadTrans.Find("Text").GetComponent<Text>().text = string.Empty;
        // Boards are fetched only on iPhone with network; anywhere else the overlay is hidden at
        // once and the list stays empty.
        if (Application.internetReachability != NetworkReachability.NotReachable && Application.platform == RuntimePlatform.IPhonePlayer)
        {
            LogIn();
        }
        else
        {
            LoadTrans.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// If the player is already signed in, the board is requested directly; otherwise Authenticate
    /// runs first, and AuthenticateCallBack requests the board on success.
    /// </summary>
    void LogIn()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(498));
        }
        else if (Social.localUser.authenticated)
        {
            IsAuthenticated = true;
            GameCenterManager.GetInstance().ShowScore(RankName);
        }
        else
        {
            Social.localUser.Authenticate(AuthenticateCallBack);
        }
    }
    void AuthenticateCallBack(bool Success)
    {
        if (Success)
        {
            IsAuthenticated = true;
            GameCenterManager.GetInstance().ShowScore(RankName);
        }
        else
        {
            // On failure, the overlay is hidden and the list stays empty.
            LoadTrans.gameObject.SetActive(false);
        }
    }
    void InitRankTitle()
    {
        RankTitleTrans.Find("1").GetComponent<Text>().text =DescFormat.GetWorldStockDesc(389);
        RankTitleTrans.Find("2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(390);
        // Column three shows the score label for the type: types 1 to 3 use 391, 392 and 393, and
        // type 4 uses 653.
        RankTitleTrans.Find("3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(391 + RankType - 1);

        if (RankType == 4)
        {
            RankTitleTrans.Find("3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(653);
        }
    }
    void GetRankInfo()
    {
        UserID = GameCenterManager.GetInstance().GetUserID();
        UserName = GameCenterManager.GetInstance().GetUserName();
        Scores = GameCenterManager.GetInstance().GetUserScore();
    }
    void InitRankList()
    {
        DeleteNoUsePanel.DeleteChild(ContentTrans, string.Empty);
        // 防止排行榜里数据为空
        if(UserID!=null)
        {
            // UserName and Scores are indexed with the same i, so both must be at least as long as
            // UserID. Row i shows rank i + 1, so entries must arrive in rank order.
            for (int i = 0; i < UserID.Length; i++)
            {
                Transform item = Instantiate(ItemTrans);
                item.gameObject.SetActive(true);
                item.SetParent(ContentTrans);
                item.localScale = Vector3.one;

                item.Find("1").GetComponent<Text>().text = string.Empty + (i + 1);
                item.Find("2").GetComponent<Text>().text = string.Empty + UserName[i];
                item.Find("3").GetComponent<Text>().text = string.Empty + Scores[i];
            }
        }
    }
    void GetMyRankInfo()
    {
        IScore[] MyRank = GameCenterManager.GetInstance().GetUserScores();
        string[] nu = GameCenterManager.GetInstance().GetBestUserName();
        // Falls back to SetNullMyRank when no score array comes back or its first entry is null;
        // when it does come back, nu must hold at least one name.
        if (MyRank != null && MyRank[0] != null)
        {
            MyRankTrans.Find("Info").gameObject.SetActive(true);
            MyRankTrans.Find("NoMyRank").gameObject.SetActive(false);

            MyRankTrans.Find("Info/1").GetComponent<Text>().text = string.Empty + MyRank[0].rank;
            MyRankTrans.Find("Info/2").GetComponent<Text>().text = string.Empty + nu[0];
            MyRankTrans.Find("Info/3").GetComponent<Text>().text = string.Empty + MyRank[0].value;
        }
        else
        {
            SetNullMyRank();
        }
    }

    /// <summary>
    /// Shows the local player without a rank. The rank column gets text 399, the name comes from
    /// Social.localUser, and the score is taken from the saved achievements for RankType.
    /// </summary>
    void SetNullMyRank()
    {
        MyRankTrans.Find("Info").gameObject.SetActive(true);
        MyRankTrans.Find("NoMyRank").gameObject.SetActive(false);

        MyRankTrans.Find("Info/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(399);
        MyRankTrans.Find("Info/2").GetComponent<Text>().text = string.Empty+Social.localUser.userName;

        GameAchievement AchiveInfo = PlayerData.Me.GetGAchievement();
        int Score = 0;
        if (RankType==1)
        {
            Score = AchiveInfo.SurvivalDays;
        }
        else if(RankType==2)
        {
            Score = AchiveInfo.KillAnimal;
        }
        else if (RankType == 3)
        {
            Score = AchiveInfo.MakeProp;
        }
        else if (RankType == 4)
        {
            // Type 4 sums the four task tips scores, for example 10 + 20 + 0 + 5 = 35; an unknown
            // type leaves 0.
            Score = AchiveInfo.TaskTips1Integral + AchiveInfo.TaskTips2Integral + AchiveInfo.TaskTips3Integral + AchiveInfo.TaskTips4Integral;
        }
        MyRankTrans.Find("Info/3").GetComponent<Text>().text = string.Empty + Score;
    }
    void InitHintUI()
    {
        HelpUI.gameObject.SetActive(true);
        HelpUI.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(402);

        HelpUI.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(403);
    }
    void OnClickHelpRet()
    {
        HelpUI.gameObject.SetActive(false);
    }

    public void SetIsLoad()
    {
        IsLoad = true;
    }
    /// <summary>
    /// The one-second wait runs before the arrays are read, and InitRankList must follow
    /// GetRankInfo because it uses the arrays GetRankInfo has just filled.
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(1);
        GetRankInfo();
        InitRankList();
        GetMyRankInfo();
        LoadTrans.gameObject.SetActive(false);
    }

    void OnClickTipsBtn(string btnName)
    {
        // The old rows and player row are cleared before Init restarts loading for the new type,
        // and clearing isTimeOut lets the new result through.
        isTimeOut = false;
        RankType = int.Parse(btnName);
        RankName = LeaderboardMoudle.GetRankName(RankType);
        DeleteNoUsePanel.DeleteChild(ContentTrans, string.Empty);
        MyRankTrans.Find("Info").gameObject.SetActive(false);
        MyRankTrans.Find("NoMyRank").gameObject.SetActive(true);
        
        Init(RankType);
    }
    void OnClickRetBtn()
    {
        LoadPanel.ClosePanel(this.name);
    }
    void OnClickHelpBtn()
    {
        InitHintUI();
    }
    void OnClickBG()
    {
        if (isTimeOut)
        {
            LoadTrans.gameObject.SetActive(false);
            isTimeOut = false;
        }
    }
    void SetLoad()
    {
        Text LoadText = LoadTrans.Find("Text").GetComponent<Text>();
        // num values 0 to 4 give one to five dots, and after 4 it wraps to 0, so the text cycles
        // every five calls.
        if(num==0)
        {
            LoadText.text = "Loading.";
        }
        else if(num == 1)
        {
            LoadText.text = "Loading..";
        }
        else if (num == 2)
        {
            LoadText.text = "Loading...";
        }
        else if (num == 3)
        {
            LoadText.text = "Loading....";
        }
        else if (num == 4)
        {
            LoadText.text = "Loading.....";
        }

        if (num >= 4)
        {
            num = 0;
        }
        else
        {
            num++;
        }
    }
    // Update is called once per frame
    void Update ()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable && Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (LoadTrans.gameObject.activeSelf)
            {
                // Within 30 seconds of PST the dots advance at most once every 0.2 seconds; after
                // that the timeout text is written every frame.
                if (Time.time - PST < 30)
                {
                    if (Time.time - ST > 0.2f)
                    {
                        SetLoad();
                        ST = Time.time;
                    }
                }
                else
                {
                    isTimeOut = true;
                    LoadTrans.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(400);
                }
            }
            // During a timeout, IsLoad stays set until OnClickBG clears isTimeOut, and wait starts
            // after that; a tab click discards the signal instead through ToLoadRank. Clearing
            // IsLoad right after StartCoroutine keeps wait from starting again on the next frame.
            if(!isTimeOut)
            {
                if (IsLoad)
                {
                    StartCoroutine(wait());
                    IsLoad = false;
                }
            }
        }


	}
}
