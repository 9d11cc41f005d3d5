/*
 * Shows one leaderboard at a time, chosen by a category (players or guilds) and a tag within it,
 * and switches between this week's and last week's list. Awake caches the UI parts and the rank
 * cache from PlayerData, and Start labels the tabs. GetRankList then draws the cached data through
 * Init and, when the cache is stale, asks the server. The reply comes back through
 * GetRankListCallBack, which claims pending rewards and redraws. Tab clicks change TipsID or TagID
 * and repeat GetRankList, while InitRankList rebuilds the scroll list from JSON and merges the
 * player's own local score into this week's list.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;
using System.Collections.Generic;

public class RankListPanel : MonoBehaviour {
    /// <summary>
    /// Selected category, 1 for players and 2 for guilds; it is also the child name of the selected
    /// category button under RankTipsTrans.
    /// </summary>
    private int TipsID = 1;  //Item ID
    /// <summary>
    /// Selected tag within the category, 1 to 4 for players and 1 to 3 for guilds; it goes back to
    /// 1 whenever the category changes.
    /// </summary>
    private int TagID = 1;  //TagID

    private Text TitleText;  //標題
    private Text WeekHintText;  //本週排名文字
    private Text HintText;  //說明玩家名稱
    private Text MyRankText;  //我的排名文字
    private Text MyGradesText;  //我的戰績文字

    private Text NullText;  //空的提示文字

    private Button RewardInfoBtn;  //獎勵說明按鈕
    private Button LastWeekRankBtn;  //上週排名按鈕
    private Button RetBtn;  //返回按鈕

    private Transform RankTipsTrans;  //排名類別 Transform							
    private Transform RankTagsTrans;  //排名tags Transform

    /// <summary>
    /// Cached rank data keyed by the rank_list_id column of rank_list_def, not by the row id;
    /// entries are created empty on first use so the lookups below never miss.
    /// </summary>
    private Dictionary<int, LoadRankInfo> LoadRankDic;  //讀取排名資料

    /// <summary>
    /// Set just before a server request or by GetRankReward; GetRankListCallBack acts only while it
    /// is true and clears it, so a callback with no request behind it does nothing.
    /// </summary>
    private bool IsToGetRankList;  //判斷是否要顯示排名資料

    /// <summary>
    /// Starts at 1, but every Init ends in InitNowWeekRankList, so each redraw after a refresh or a
    /// tab change shows this week; only OnClickLastRankBtn moves it back to 1.
    /// </summary>
    private int RankState = 1; //1===上週排名 0===本週排名

    /// <summary>
    /// Holds the last instance to run Awake; other code reaches the panel through Me.
    /// </summary>
    private static RankListPanel me;
    public static RankListPanel Me
    {
        get
        {
            return me;
        }
    }

    void Awake()
    {
        me = this;

        LoadRankDic = PlayerData.Me.GetLoadRankDic();

        TitleText = transform.Find("Content/Title").GetComponent<Text>();
        WeekHintText = transform.Find("Content/WeekHint").GetComponent<Text>();
        HintText = transform.Find("Content/Hint").GetComponent<Text>();
        MyRankText = transform.Find("Content/MyRank").GetComponent<Text>();
        MyGradesText = transform.Find("Content/MyGrades").GetComponent<Text>();

        NullText = transform.Find("Content/Null").GetComponent<Text>();

        RewardInfoBtn = transform.Find("Content/RewardInfo").GetComponent<Button>();
        LastWeekRankBtn = transform.Find("Content/LastWeekRank").GetComponent<Button>();
        RetBtn = transform.Find("Content/Ret").GetComponent<Button>();

        RankTipsTrans = transform.Find("Content/Tips");
        RankTagsTrans = transform.Find("Content/Tag");
    }

    /// <summary>
    /// Players use TagID directly (1 to 4) and guilds add 4, so guild tag 3 gives row 7;
    /// SetTagsName reads the same rows, 1 to 4 and 5 to 7.
    /// </summary>
    int GetRankListDefID() //根據 2種類別tags 和 4種tags 從rank_list_def tabke中取得RankListDefID
    {
        int Ret = 0;

        if (TipsID == 1)  //if 玩家類ID
        {
            Ret = TagID;
        }
        else  //if 公會類ID
        {
            Ret = TagID + 4;
        }

        return Ret;
    }

    /// <summary>
    /// Returns the rank_list_id column of the selected row, which is the key for LoadRankDic and
    /// for the server calls.
    /// </summary>
    int GetRankID() //根據RankListDefID 取得RankListDefID 從 rank_list_def tabke中取得 與 Dictionary LoadRankDic Key配對的ID
    {
        int Ret = 0;

        int RankListID = GetRankListDefID();

        Ret = CSV.rank_list_def.Get(RankListID).rank_list_id;

        return Ret;
    }

    /// <summary>
    /// Looks up the localized name of the score column from the selected row's rank_desc.
    /// </summary>
    string GetRankGradesName()  //單單取得戰績 的字串
    {
        string Ret = DescFormat.GetDesc(CSV.rank_list_def.Get(GetRankListDefID()).rank_desc);
        return Ret;
    }

    /// <summary>
    /// Creates an empty cache entry if needed and draws it at once through Init, so the panel shows
    /// something before the network answers. A request goes out only when the entry has never been
    /// stamped (GetRankListTime 0) or its stamp is more than 300 seconds behind Time.time. For
    /// example, an entry stamped at 100 s is reused on a visit at 350 s but fetched again on a
    /// visit at 401 s.
    /// </summary>
    void GetRankList() //取得排行榜資料
    {
        int RankID = GetRankID();

        if (!LoadRankDic.ContainsKey(RankID))  //if LoadRankDic.ContainsKey(RankID) == false
        {
            LoadRankDic.Add(RankID, new LoadRankInfo());
        }

        Init();

        if (LoadRankDic[RankID].GetRankListTime == 0 || Time.time - LoadRankDic[RankID].GetRankListTime > 300f) //每五分鐘才重新整理一次列表
        {
            IsToGetRankList = true;
            LoadPanel.AddPanel("LoadingPanel");
            ServicesDataMethod.Me.GetRankList(RankID);
        }
    }

    /// <summary>
    /// Public entry point for the server reply. If the refreshed entry holds pending rewards, only
    /// the first one is claimed, by its matchID, with a loading panel shown; the list is then
    /// redrawn from the cache.
    /// </summary>
    public void GetRankListCallBack()  //取得排行榜資料的回調函數
    {
        if (IsToGetRankList)  //if 符合要求
        {
            IsToGetRankList = false;

            int RankID = GetRankID();

            if (LoadRankDic[RankID].Rewards != null && LoadRankDic[RankID].Rewards.Count > 0)  //if 排名獎勵有資料
            {
                LoadPanel.AddPanel("LoadingPanel");
                // Reads the reward through PlayerData's dictionary; matchID goes through
                // int.Parse, so a missing or non-numeric value throws here.
                JsonObject rewards = (JsonObject)PlayerData.Me.GetLoadRankDic()[RankID].Rewards[0];

                ServicesDataMethod.Me.getReward(RankID, int.Parse(rewards["matchID"].ToString()));  //領取排名獎勵並刪除排名獎勵
            }

            Init();
        }
    }

    /// <summary>
    /// Forces the flag so GetRankListCallBack runs its reward claim and redraw even when no request
    /// is pending.
    /// </summary>
    public void GetRankReward() //獲取排名獎勵
    {
        IsToGetRankList = true;
        GetRankListCallBack();
    }

    /// <summary>
    /// The category buttons are the children named 1 and 2; the selected one gets TagBG_2 and the
    /// other gets TagBG_1.
    /// </summary>
    void SetTipsImage()  //設置 類別切換圖片
    {
        for (int i = 1; i <= 2; i++)
        {
            if (i == TipsID)
            {
                RankTipsTrans.Find("" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("TagBG_2");
            }
            else
            {
                RankTipsTrans.Find("" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("TagBG_1");
            }
        }
    }

    void SetTipsName()  //設置 類別切換的描述文字
    {
        RankTipsTrans.Find("1/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1366);
        RankTipsTrans.Find("2/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1365);
    }

    /// <summary>
    /// Guild mode writes only three labels; tag 4 keeps its old text, but SetTagsBtnImage moves it
    /// out of view.
    /// </summary>
    void SetTagsName()  //設置 Tags的名稱
    {
        if (TipsID == 1)  //if 玩家類別
        {
            RankTagsTrans.Find("1/Text").GetComponent<Text>().text = DescFormat.GetDesc(CSV.rank_list_def.Get(1).name);
            RankTagsTrans.Find("2/Text").GetComponent<Text>().text = DescFormat.GetDesc(CSV.rank_list_def.Get(2).name);
            RankTagsTrans.Find("3/Text").GetComponent<Text>().text = DescFormat.GetDesc(CSV.rank_list_def.Get(3).name);
            RankTagsTrans.Find("4/Text").GetComponent<Text>().text = DescFormat.GetDesc(CSV.rank_list_def.Get(4).name);
        }
        else //if 公會類別
        {
            RankTagsTrans.Find("1/Text").GetComponent<Text>().text = DescFormat.GetDesc(CSV.rank_list_def.Get(5).name);
            RankTagsTrans.Find("2/Text").GetComponent<Text>().text = DescFormat.GetDesc(CSV.rank_list_def.Get(6).name);
            RankTagsTrans.Find("3/Text").GetComponent<Text>().text = DescFormat.GetDesc(CSV.rank_list_def.Get(7).name);
        }
    }

    /// <summary>
    /// In guild mode the fourth tag is pushed to x 10000, outside the view; in player mode it takes
    /// tag 3's x and keeps its own y. Then the tag whose name equals TagID gets Btn_2 and the other
    /// three get Btn_1.
    /// </summary>
    void SetTagsBtnImage()  //設置 Tags的圖片
    {
        if (TipsID == 2) //if 公會類別
        {
            RankTagsTrans.Find("4").localPosition = new Vector3(10000, RankTagsTrans.Find("4").localPosition.y);
        }
        else //if 玩家類別
        {
            RankTagsTrans.Find("4").localPosition = new Vector3(RankTagsTrans.Find("3").localPosition.x, RankTagsTrans.Find("4").localPosition.y);
        }

        for (int i = 1; i <= 4; i++)
        {
            if (i == TagID)
            {
                RankTagsTrans.Find("" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_2");
            }
            else
            {
                RankTagsTrans.Find("" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_1");
            }
        }
    }

    /// <summary>
    /// Labels and images are set before GetRankList so the first Init draws onto finished tabs; the
    /// click listeners are added after that first draw.
    /// </summary>
    void Start()
    {
        SetTipsName();
        SetTagsName();
        SetTagsBtnImage();
        SetTipsImage();

        

        GetRankList(); //取得排行榜資料

        LastWeekRankBtn.onClick.AddListener(OnClickLastRankBtn);
        RewardInfoBtn.onClick.AddListener(OnClickRewardBtn);
        RetBtn.onClick.AddListener(OnClose);
    }


    /// <summary>
    /// Redraws the header for the current row: the title, column titles, button labels and the
    /// hint. Then it shows the player's rank and score and hands off to InitNowWeekRankList, which
    /// sets the week hint, the rank and the score again for this week.
    /// </summary>
    void Init() //初始化介面
    {
        int RankListDefID = GetRankListDefID();

        CSV.rank_list_def tableData = CSV.rank_list_def.Get(RankListDefID);  //從 rank_list_def tabke中取得數據

        // Guards the lookup below for the case where Init runs without GetRankList having created
        // the entry.
        if (!LoadRankDic.ContainsKey(tableData.rank_list_id))  //if LoadRankDic.ContainsKey(RankID) == false
        {
            LoadRankDic.Add(tableData.rank_list_id, new LoadRankInfo());
        }

        LoadRankInfo loadInfo = LoadRankDic[tableData.rank_list_id];


        TitleText.text = DescFormat.GetDesc(tableData.name);  //設置 標題
        transform.Find("Content/TitleBG/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1318);  //設置 "排名"的標題文字
        transform.Find("Content/TitleBG/2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1319);  //設置 "玩家名稱"的標題文字
        transform.Find("Content/TitleBG/3").GetComponent<Text>().text = DescFormat.GetDesc(tableData.rank_desc);  //設置 戰績統計的名稱

        LastWeekRankBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1323);  //"上週排名"
        RewardInfoBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1299);  //"獎勵說明"

        WeekHintText.text = DescFormat.GetWorldStockDesc(1323); //上週排名

        // Guild lists have no last-week view and no reward info, so both buttons are hidden and
        // the reset hint is left blank.
        if (TipsID == 2)  //if 是公會類別
        {
            LastWeekRankBtn.gameObject.SetActive(false);  //隱藏 上週排名按鈕
            RewardInfoBtn.gameObject.SetActive(false); //隱藏獎勵說明按鈕
            HintText.text = string.Empty;  //設置 說明為空
        }
        else
        {
            LastWeekRankBtn.gameObject.SetActive(true); //開啟 上週排名按鈕
            RewardInfoBtn.gameObject.SetActive(true); //顯示獎勵說明按鈕
            HintText.text = DescFormat.GetDesc(tableData.resetting_desc);  //設置 說明
        }

        if (loadInfo.MyRank > 0)  //if 有在排行榜上
        {
            // MyRankString is shown only when it contains the numeric rank as text; with MyRank
            // 12, a string holding "12" is used, otherwise the bare number is shown.
            if (loadInfo.MyRankString.Contains("" + loadInfo.MyRank))
            {
                MyRankText.text = DescFormat.GetWorldStockDesc(1321) + loadInfo.MyRankString;  //"玩家排名 : "
            }
            else
            {
                MyRankText.text = DescFormat.GetWorldStockDesc(1321) + loadInfo.MyRank;  //"玩家排名 : "
            }
        }
        else//if 不在排行榜上
        {
            MyRankText.text = DescFormat.GetWorldStockDesc(1321) + DescFormat.GetWorldStockDesc(399);  //"玩家排名 : "
        }


        // The score label joins the row's rank_desc name, world-stock text 45 and the player's
        // current FightGrades.
        MyGradesText.text = DescFormat.GetDesc(tableData.rank_desc) + DescFormat.GetWorldStockDesc(45) + loadInfo.FightGrades;//設置 戰績統計的數據 是什麼類型 加上 數據
        
        NullText.text = DescFormat.GetWorldStockDesc(1343);  //排行榜無資料 設置 排行榜沒有數據的提示文字

        InitNowWeekRankList();
    }

    /// <summary>
    /// Switches to this week: it sets RankState to 0, labels the toggle button for last week,
    /// blanks the hint for guilds, and builds the list from NowRankList with the local score merged
    /// in.
    /// </summary>
    void InitNowWeekRankList() //設置本週排行榜
    {
        RankState = 0;

        WeekHintText.text = DescFormat.GetWorldStockDesc(1317);  //本週排名
        if (TipsID == 2)  //if 是公會類別
        {
            WeekHintText.text = string.Empty;
        }

        LastWeekRankBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1323);  //"上週排名"

        int RankListDefID = GetRankListDefID();

        CSV.rank_list_def tableData = CSV.rank_list_def.Get(RankListDefID);  //從 rank_list_def tabke中取得數據

        // There is no ContainsKey guard here, so the entry must already exist; Init and
        // GetRankList create it beforehand.
        LoadRankInfo loadInfo = LoadRankDic[tableData.rank_list_id];

        if (loadInfo.MyRank > 0)  //if 有在排行榜上
        {
            if (loadInfo.MyRankString.Contains("" + loadInfo.MyRank))
            {
                MyRankText.text = DescFormat.GetWorldStockDesc(1321) + loadInfo.MyRankString;  //"玩家排名 : "
            }
            else
            {
                MyRankText.text = DescFormat.GetWorldStockDesc(1321) + loadInfo.MyRank;  //"玩家排名 : "
            }
        }
        else//if 不在排行榜上
        {
            MyRankText.text = DescFormat.GetWorldStockDesc(1321) + DescFormat.GetWorldStockDesc(399);  //"玩家排名 : "
        }


        MyGradesText.text = DescFormat.GetDesc(tableData.rank_desc) + DescFormat.GetWorldStockDesc(45) + loadInfo.FightGrades;//設置 戰績統計的數據 是什麼類型 加上 數據

        InitRankList(loadInfo, loadInfo.NowRankList);  //加載列表
    }

    /// <summary>
    /// Switches to last week: the toggle button now reads this week, and LastMyRank and
    /// LastFightGrades take the place of the live values. The list is drawn exactly as the server
    /// sent it.
    /// </summary>
    void InitLastWeekRankList() //設置上週排行榜
    {
        RankState = 1;

        WeekHintText.text = DescFormat.GetWorldStockDesc(1323);  //上週排名

        LastWeekRankBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1317);  //"本週排名"

        int RankListDefID = GetRankListDefID();

        CSV.rank_list_def tableData = CSV.rank_list_def.Get(RankListDefID);  //從 rank_list_def tabke中取得數據

        LoadRankInfo loadInfo = LoadRankDic[tableData.rank_list_id];

        if (loadInfo.LastMyRank > 0)  //if 有在排行榜上
        {
            MyRankText.text = DescFormat.GetWorldStockDesc(1321) + loadInfo.LastMyRank; //"玩家排名 : "
        }
        else//if 不在排行榜上
        {
            MyRankText.text = DescFormat.GetWorldStockDesc(1321) + DescFormat.GetWorldStockDesc(399);  //"玩家排名 : "
        }

        MyGradesText.text = DescFormat.GetDesc(tableData.rank_desc) + DescFormat.GetWorldStockDesc(45) + loadInfo.LastFightGrades;//設置 戰績統計的數據 是什麼類型 加上 數據

        InitRankList(loadInfo, loadInfo.LastRankList);  //加載列表
    }

    /// <summary>
    /// Clears the scroll content, then clones the hidden Item template once for each shown row and
    /// names each clone by its rank. Ranks 1 to 3 show the Top1 to Top3 image; later ranks show
    /// their number in TopDesc.
    /// </summary>
    void InitRankList(LoadRankInfo rankinfo,JsonArray RankJson) //初始化
    {
        Transform contentTrans = transform.Find("Content/Scroll View/Viewport/Content");  //列表trans
        Transform itemTrans = transform.Find("Content/Item"); //原對象trans

        DeleteNoUsePanel.DeleteChild(contentTrans, string.Empty);  //清空列表底下的子物件

        int RankIndex = 0;

        bool MyHasRank = false;  //列表中有玩家自己就為 true 沒有玩家自己為false

        if (RankJson != null && RankJson.Count > 0)  //if 列表數據不為空
        {
            NullText.text = string.Empty; //取消顯示排行榜沒有數據的提示文字

            for (int i = 0; i < RankJson.Count; i++)  //迴圈
            {
                // In last week's view the rank equals the list position plus one and no merge is
                // done.
                if (RankState == 1) //上週排行榜 不作複查處理 直接顯示
                {
                    Transform RankItem = GameObject.Instantiate(itemTrans);  //克隆 原對象
                    RankItem.SetParent(contentTrans); //把 RankItem 指定給 contentTrans 為子物件
                    RankItem.gameObject.SetActive(true);  //顯示
                    RankItem.localScale = Vector3.one; //設置 RankItem scale 為 Vector3.one

                    RankItem.name = "" + (i + 1);

                    if (i < 3)  //if 排名是前3名 
                    {
                        RankItem.Find("TopImage").gameObject.SetActive(true);  //顯示皇冠圖
                        RankItem.Find("TopImage").GetComponent<Image>().sprite = LoadSprite.GetCommen("Top" + (i + 1)); //設置皇冠圖片 對應相應排名
                    }
                    else  //if 排名不是前3名
                    {
                        RankItem.Find("TopDesc").GetComponent<Text>().text = "" + (i + 1);  //設置名次的文字
                    }

                    JsonObject info = (JsonObject)RankJson[i];  //得到 第i筆數據

                    RankItem.Find("Name").GetComponent<Text>().text = info["nickName"].ToString();  //設置 玩家姓名

                    RankItem.Find("Grades").GetComponent<Text>().text = info["score"].ToString();  //設置 玩家數據

                    continue;
                }

                // In this week's view the walk merges the player's local FightGrades into the
                // server order, inserting it before the first entry that scores lower.
                JsonObject userinfo = (JsonObject)RankJson[i];  //拿到 第 i 筆數據

                int Level = int.Parse(userinfo["score"].ToString());  //拿到第 i 個玩家的數據
                string Name = userinfo["nickName"].ToString(); //拿到第 i 個玩家的姓名

                // The player's own server entry shows the higher of the server score and the local
                // score, once. If the player was already inserted above, this entry is replaced by
                // the next one (i++), or by a negative Level when it is the last entry.
                if (Name == rankinfo.MyName)  //if 是玩家自己
                {
                    if (MyHasRank)  //if 列表中 有玩家自己了
                    {
                        if (RankJson.Count > i + 1)
                        {
                            JsonObject nextUserinfo = (JsonObject)RankJson[i + 1];

                            Name = nextUserinfo["nickName"].ToString();
                            Level = int.Parse(nextUserinfo["score"].ToString());

                            i++;
                        }
                        else
                        {
                            Name = null;
                            Level = -10000;
                        }
                    }
                    else //if 列表中 沒有玩家自己
                    {
                        MyHasRank = true;

                        if (rankinfo.FightGrades > Level)
                        {
                            Level = rankinfo.FightGrades;
                        }
                    }
                }
                else if (rankinfo.FightGrades > Level && !MyHasRank) //if 自己的數據比別人高 而且 自己沒有出現在排行索引上
                {
                    MyHasRank = true;

                    Level = rankinfo.FightGrades;
                    Name = rankinfo.MyName;

                    i--;
                }

                // Entries scoring 0 or less are not drawn and take no rank number, so RankIndex
                // can differ from i.
                if (Level > 0)
                {
                    RankIndex++;

                    Transform RankItem = GameObject.Instantiate(itemTrans);  //克隆 原對象
                    RankItem.SetParent(contentTrans); //把 RankItem 指定給 contentTrans 為子物件
                    RankItem.gameObject.SetActive(true);  //顯示
                    RankItem.localScale = Vector3.one; //設置 RankItem scale 為 Vector3.one

                    if (RankIndex <= 3) //if 玩家排名在前三
                    {
                        RankItem.name = "" + RankIndex;  //名次 設置為 預制體 name

                        RankItem.Find("TopImage").gameObject.SetActive(true);  //顯示皇冠圖
                        RankItem.Find("TopImage").GetComponent<Image>().sprite = LoadSprite.GetCommen("Top" + RankIndex);  //設置皇冠圖片
                    }
                    else  //if 玩家排名不在前三
                    {
                        RankItem.name = "" + RankIndex;  //名次 設置為 預制體 name

                        RankItem.Find("TopDesc").GetComponent<Text>().text = "" + RankIndex;  //設置 文字 為排名
                    }

                    RankItem.Find("Name").GetComponent<Text>().text = Name;  //設置 玩家名稱

                    RankItem.Find("Grades").GetComponent<Text>().text = "" + Level;  //設置 玩家數據
                }
            }

            Debug.Log("rankinfo.RankListLimit:" + rankinfo.RankListLimit);
            // When the walk never placed the player, a positive local score is appended at the
            // end. This happens only while the server list holds fewer rows than RankListLimit,
            // and MyRank is then set to that last position.
            if (RankState == 0 && !MyHasRank && RankJson.Count < rankinfo.RankListLimit && rankinfo.FightGrades > 0)  //本週排名 不在排行榜上 並且關卡等級大於0
            {
                RankIndex++;

                Transform RankItem = GameObject.Instantiate(itemTrans);  //克隆 原對象
                RankItem.SetParent(contentTrans); //把 RankItem 指定給 contentTrans 為子物件
                RankItem.gameObject.SetActive(true);  //顯示
                RankItem.localScale = Vector3.one; //設置 RankItem scale 為 Vector3.one

                if (RankIndex <= 3) //if 玩家排名在前三
                {
                    RankItem.name = "" + RankIndex;  //名次 設置為 預制體 name

                    RankItem.Find("TopImage").gameObject.SetActive(true);  //顯示皇冠圖
                    RankItem.Find("TopImage").GetComponent<Image>().sprite = LoadSprite.GetCommen("Top" + RankIndex);  //設置皇冠圖片
                }
                else  //if 玩家排名不在前三
                {
                    RankItem.name = "" + RankIndex;  //名次 設置為 預制體 name

                    RankItem.Find("TopDesc").GetComponent<Text>().text = "" + RankIndex;  //設置 文字 為排名
                }

                RankItem.Find("Name").GetComponent<Text>().text = rankinfo.MyName;  //設置 玩家名稱

                RankItem.Find("Grades").GetComponent<Text>().text = "" + rankinfo.FightGrades;  //設置 玩家數據

                rankinfo.MyRank = RankIndex;
            }
        }
        else if (RankJson == null || RankJson.Count <= 0)  //if 列表數據為空
        {
            if (rankinfo.FightGrades > 0)
            {
                if (RankState == 0)
                {
                    NullText.text = string.Empty; //取消顯示排行榜沒有數據的提示文字

                    RankIndex++;

                    Transform RankItem = GameObject.Instantiate(itemTrans);  //克隆 原對象
                    RankItem.SetParent(contentTrans); //把 RankItem 指定給 contentTrans 為子物件
                    RankItem.gameObject.SetActive(true);  //顯示
                    RankItem.localScale = Vector3.one; //設置 RankItem scale 為 Vector3.one

                    if (RankIndex <= 3) //if 玩家排名在前三
                    {
                        RankItem.name = "" + RankIndex;  //名次 設置為 預制體 name

                        RankItem.Find("TopImage").gameObject.SetActive(true);  //顯示皇冠圖
                        RankItem.Find("TopImage").GetComponent<Image>().sprite = LoadSprite.GetCommen("Top" + RankIndex);  //設置皇冠圖片
                    }
                    else  //if 玩家排名不在前三
                    {
                        RankItem.name = "" + RankIndex;  //名次 設置為 預制體 name

                        RankItem.Find("TopDesc").GetComponent<Text>().text = "" + RankIndex;  //設置 文字 為排名
                    }

                    RankItem.Find("Name").GetComponent<Text>().text = rankinfo.MyName;  //設置 玩家名稱

                    RankItem.Find("Grades").GetComponent<Text>().text = "" + rankinfo.FightGrades;  //設置 玩家數據

                    rankinfo.MyRank = RankIndex;
                }
                else
                {
                    NullText.text = DescFormat.GetWorldStockDesc(1343);  //空 設置排行榜沒數據時顯示的文字
                }
            }
            else
            {
                NullText.text = DescFormat.GetWorldStockDesc(1343);  //空 設置排行榜沒數據時顯示的文字
            }
        }
    }

    /// <summary>
    /// Tag buttons are named by their number, so the name parses to the new TagID; clicking the tag
    /// that is already selected does nothing.
    /// </summary>
    public void OnClickTags(GameObject btn) //點擊Tags
    {
        int ID = int.Parse(btn.name);

        if (ID != TagID)
        {
            TagID = ID;

            SetTagsBtnImage();

            GetRankList();
        }
    }

    /// <summary>
    /// Changing category resets TagID to 1, because guild lists have only three tags, then relabels
    /// and redraws all tabs before loading.
    /// </summary>
    public void OnClickTips(GameObject btn) //點擊Tips
    {
        int ID = int.Parse(btn.name);

        if (ID != TipsID)
        {
            TipsID = ID;
            TagID = 1;

            SetTipsImage();
            SetTagsName();
            SetTagsBtnImage();

            GetRankList(); //取得排行榜資料
        }
    }

    /// <summary>
    /// One button toggles between the two weeks, and RankState tells which week is showing.
    /// </summary>
    void OnClickLastRankBtn() //點擊上週排名按鈕
    {
        if (RankState == 0)
        {
            InitLastWeekRankList();
        }
        else
        {
            InitNowWeekRankList();
        }
    }

    /// <summary>
    /// Opens the reward panel and passes it the rank_list_def row id. RankRewardShowPanel.Me is
    /// read right after AddPanel, so it relies on that panel's Awake having already set it.
    /// </summary>
    void OnClickRewardBtn() //點擊上週獎勵說明按鈕
    {
        LoadPanel.AddPanel("RankRewardShowPanel");

        RankRewardShowPanel.Me.InitRewardList(GetRankListDefID());
    }

    void OnClose()  //點擊關閉按鈕
    {
        LoadPanel.ClosePanel(gameObject);
    }

    void Update()
    {
    }
}
