/*
 * Connects the game's HTTP service calls to Unity's main thread. Request methods keep their
 * arguments in fields and start a request through GameHttpService; the callbacks only update
 * player data and set flags, and Update polls those flags each frame to open or close panels. When
 * most requests get a 403, the callback sets IsResetToken and records in restTokenState which
 * request to repeat; Update then refreshes the access token through UserService and, once that
 * succeeds, calls the recorded method again with the stored arguments. Rank loading is chained
 * across frames: GetRankList, then GetLastRankList, then getBossID for type 101, and SLoadEnd
 * notifies the rank panels at the end. Save upload runs in two stages: a zip on a thread-pool
 * task, then an upload that Update starts once the zip reports success.
 */
using UnityEngine;
using Assets.Scripts.NetServices;
using SimpleJson;
using System;
using System.Collections.Generic;

public class ServicesDataMethod : MonoBehaviour
{
    /// <summary>
    /// Names the request that Update repeats after a successful token refresh; N means nothing is
    /// pending, and each replay branch sets the state back to N before calling again.
    /// </summary>
    public enum RestTokenState
    {
        deleteGoods,    //钻石买东西
        getReward,      //领取奖励
        MatchConsume,   //消费上报
        reportScore,    //上传积分
        GetRankList,    //获取排行榜

        consumeDiamond,     //消耗钻石
        buyBossTimes,       //购买Boss有尽次数
        deleteDiamondsBuyGoods,  //钻石购买物品

        deleteDiamondsOtherThings,  //钻石购买其他物品
        N,
    }

    /// <summary>
    /// Set by several success and failure callbacks; SLoadEnd reads it on the next Update, clears
    /// it, closes LoadingPanel and calls RankListPanel's callback if that panel is open.
    /// </summary>
    private bool IsloadEnd = false;
    /// <summary>
    /// Assigned in Awake and read through Me by other code, so it is null until this component has
    /// woken.
    /// </summary>
    private static ServicesDataMethod ms_me;
    public static ServicesDataMethod Me
    {
        get { return ms_me; }
    }

    RestTokenState restTokenState = RestTokenState.N;

    /// <summary>
    /// IsResetToken asks Update to start a token refresh. IsFinishResetToken becomes true only when
    /// that refresh returns code 200, and is cleared again whenever another refresh starts.
    /// </summary>
    bool IsResetToken = false;
    bool IsFinishResetToken = false;
    //钻石买东西
    string DeleteGoodsName = string.Empty;
    /// <summary>
    /// Name and amount of the last diamond deduction. deleteGoods, consumeDiamond and
    /// deleteDiamondsBuyGoods share them, and buyBossTimes shares the amount, so a replay uses the
    /// values from whichever of these ran last.
    /// </summary>
    int DeleteGoodsNum = 0;

    //文件压缩与上传
    public bool IsStartUp = false;
    /// <summary>
    /// IsNeedUpFile marks a pending upload, IsZipFinish is set by the background zip task, and
    /// IsUpFileing keeps Update from starting a second upload while one is outstanding.
    /// </summary>
    bool IsNeedUpFile = false;
    bool IsZipFinish = false;
    bool IsUpFileing = false;
    /// <summary>
    /// Runs on a thread-pool thread through Task.Run. The string argument is not used; only the
    /// return value of Zip matters.
    /// </summary>
    Func<string, bool> UpFileEvent = (EmaliName) =>
    {
        FileCompression _FileCompression = new FileCompression();
        return _FileCompression.Zip(GameFilePath.GetFileParPath(), GameFilePath.GetZipPath(), false);
    };

    //钻石商店购买商品
    int diamondsBuyShopType = 0;
    int diamondsBuyShopID = 0;
    int diamondsBuyShopNum = 0;
    /// <summary>
    /// deleteGoods and consumeDiamond also overwrite this with the buy type's name, so it holds
    /// replay data for the most recent call, not a fixed shop description.
    /// </summary>
    string diamondsBuyShopDesc = string.Empty;

    //钻石消耗
    bool consumeDiamondFinish = false;
    /// <summary>
    /// Kept so that a replayed deleteGoods or consumeDiamond passes the same type and reaches the
    /// same follow-up branch.
    /// </summary>
    DiamondBuyType diamondBuyType = DiamondBuyType.无; //特殊操作

    //Boss有尽次数购买
    bool buyBossTimesFinish = false;

    //请求失败
    bool ActionIsFail = false;
    /// <summary>
    /// Title and hint for ShowHintInfoPanel. Callbacks fill them together with ActionIsFail, and
    /// Update shows them after closing LoadingPanel.
    /// </summary>
    string FailTitle = string.Empty;
    string FailHint = string.Empty;

    void Awake()
    {
        // Overwrites any earlier reference, so Me points at the instance that woke most recently.
        ms_me = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Requests a token refresh without touching restTokenState, so no request is replayed unless a
    /// state was already pending. With IsPay it also opens BuyShopHintPanel at once.
    /// </summary>
    public void SetIsResetToken(bool IsPay = false)
    {
        IsResetToken = true;
        if (IsPay)
        {
            LoadPanel.AddPanel("BuyShopHintPanel");
            BuyShopHintPanel.Me.Init("连接失败，请重试");
        }
    }
    #region 压缩并上传上传
    //压缩文件并上传
    public void ZipFileToUp()
    {
        // When the service system is off the upload is skipped entirely and the flags keep their
        // earlier values.
        if (!PlayerData.Me.IsOpenServiceSystem)
            return;

        // Resets every stage flag so a new call restarts the zip-then-upload sequence, even if an
        // earlier upload left IsUpFileing true.
        IsStartUp = true;
        IsNeedUpFile = true;
        IsZipFinish = false;
        IsUpFileing = false;
        //压缩文件
        string zipName = "Survivor2-" + Social.localUser.id;
        // The zip runs on a thread-pool thread, and its result reaches the main thread only
        // through IsZipFinish, which Update polls. If the zip fails nothing is set, so
        // IsNeedUpFile stays true and no upload starts.
        System.Threading.Tasks.Task.Run(() =>
        {
            bool data = UpFileEvent(zipName);
            if (data)
            {
                IsZipFinish = true;
            }
        });

    }
    //上传文件
    public void UpdateFile()
    {
        // Set before the openID check. If openID is null or empty no request is sent and
        // IsUpFileing stays true, which keeps Update from calling this again until ZipFileToUp
        // resets it.
        IsUpFileing = true;
        GameSystem _GameSystem = PlayerData.Me.GetGSystem();
        if(_GameSystem.LoginCallBack.openID != null && _GameSystem.LoginCallBack.openID != string.Empty)
        StartCoroutine(GameHttpService.Instance.SaveFile(_GameSystem.LoginCallBack.openID
            , _GameSystem.LoginCallBack.access_token, _GameSystem.LoginCallBack.FileID, (data) =>
          {
              // Every response clears all three upload flags whatever its code, so a failed upload
              // is not retried automatically.
              IsUpFileing = false;
              IsNeedUpFile = false;
              IsStartUp = false;
              if (data.ContainsKey("code"))
              {
                  string code = data["code"].ToString();
                  // The upload service signals success with "200", while the game-service
                  // callbacks in this class check for "10000".
                  if (code == "200")
                  {
                      Debug.Log("上传成功");
                      // The server-issued id becomes both the current and the remembered file id,
                      // and SaveFile persists them together with the returned time.
                      _GameSystem.LoginCallBack.FileID = data["id"].ToString();
                      _GameSystem.userInformation.OldFileID = _GameSystem.LoginCallBack.FileID;

                      _GameSystem.userInformation.LastRaceTime = data["lastRecTime"].ToString();
                      PlayerData.Me.SaveFile();
                  }
                  else if (data["code"].ToString() == "403")
                  {
                      // A 403 starts a token refresh but records no replay, so the upload only
                      // happens again after a later ZipFileToUp.
                      SetIsResetToken();
                  }
                  else
                  {
                      if (data.ContainsKey("msg"))
                      {
                          Debug.Log("" + data["msg"].ToString());
                      }
                      else
                      {
                          Debug.Log("上传失败");
                      }
                  }
              }
              else
              {
                  Debug.Log("上传失败");
              }
          }));
    }

    #endregion

    #region 钻石买物品

    /// <summary>
    /// Arguments are stored first so a 403 replay can call this method again with the same values.
    /// The server receives name, num and desc; ShopType, ShopID and BuyNum are used only locally on
    /// success.
    /// </summary>
    public void deleteDiamondsBuyGoods(int ShopType, int ShopID, int BuyNum, string name, int num, string desc)
    {
        diamondsBuyShopDesc = desc;
        diamondsBuyShopType = ShopType;
        diamondsBuyShopID = ShopID;
        diamondsBuyShopNum = BuyNum;
        DeleteGoodsName = name;
        DeleteGoodsNum = num;

        GameSystem _GameSystem = PlayerData.Me.GetGSystem();
        StartCoroutine(GameHttpService.Instance.consumeGoods(_GameSystem.LoginCallBack.openID
            , _GameSystem.LoginCallBack.access_token, name, num, desc, (data) =>
            {
                if (data["code"].ToString() == "10000")
                {
                    // Diamonds are reduced by num without the zero clamp that deleteGoods applies.
                    // PurchaseDrop then runs once per unit bought, so a BuyNum of 3 gives three
                    // drops for the same ShopType and ShopID.
                    PlayerData.Me.GetGProperty().Diamond -= num;
                    for (int i = 0; i < BuyNum; i++)
                    {
                        PurchaseDropModule.PurchaseDrop(ShopType, ShopID);
                    }
                }
                else if (data["code"].ToString() == "403")
                {
                    IsResetToken = true;
                    restTokenState = RestTokenState.deleteDiamondsBuyGoods;
                }
                else
                {
                    ActionIsFail = true;
                    FailTitle = DescFormat.GetWorldStockDesc(689);
                    // The failure hint is the localized text with the raw code appended; Update
                    // shows it and closes LoadingPanel.
                    FailHint = DescFormat.GetWorldStockDesc(1213) + data["code"].ToString();
                }
            }));
    }

    #endregion

    #region 钻石购买

    //扣钻石 正常的购买操作
    public void deleteGoods(string name, int num, DiamondBuyType type)
    {
        // The request sends the buy type's name as its description. All four fields are replay
        // data in case of a 403.
        diamondBuyType = type;
        diamondsBuyShopDesc = type.ToString();
        DeleteGoodsName = name;
        DeleteGoodsNum = num;

        GameSystem _GameSystem = PlayerData.Me.GetGSystem();
        StartCoroutine(GameHttpService.Instance.consumeGoods(_GameSystem.LoginCallBack.openID
            , _GameSystem.LoginCallBack.access_token, name, num, diamondsBuyShopDesc, (data) =>
            {
                if (data["code"].ToString() == "10000")
                {
                    // Raising IsloadEnd makes the next Update close LoadingPanel.
                    IsloadEnd = true;
                    GameProperty _GameProperty = PlayerData.Me.GetGProperty();
                    _GameProperty.Diamond -= num;
                    // Clamped so the local balance never shows below zero: a balance of 5 minus 8
                    // becomes 0.
                    if (_GameProperty.Diamond < 0)
                        _GameProperty.Diamond = 0;
                    // Only the types listed here trigger follow-up work; other types just update
                    // the balance. Each panel is checked for null because it may not be open.
                    if (type == DiamondBuyType.迷失之地轮盘钻石抽取)
                    {
                        if (LostLandTurntablePanel.Me != null)
                        {
                            LostLandTurntablePanel.Me.UpdateState();
                        }
                    }
                    else if (type == DiamondBuyType.种族刷新)
                    {
                        if (RaceInfoPanel.Me != null)
                        {
                            RaceInfoPanel.Me.UpdateState();
                        }
                    }
                    else if (type == DiamondBuyType.存入钻石)
                    {
                        // Diamonds taken from the balance are added to SaveDiamondNum in the same
                        // amount, and a floating hint shows num formatted into a localized string.
                        _GameSystem.SaveDiamondNum += num;
                        GameHintPanel.Me.InitSuspension(string.Format(DescFormat.GetWorldStockDesc(1064), num));
                    }
                    else if (type == DiamondBuyType.钻石临时购买商品)
                    {
                        if (ShopPanel.Me != null)
                            ShopPanel.Me.UpdateOtherWayBuyState();
                    }
                    else if (type == DiamondBuyType.熔炉加速)
                    {
                        if (ProcessingPanel.Me != null)
                            ProcessingPanel.Me.UpdateState();
                    }
                }
                else if (data["code"].ToString() == "403")
                {
                    IsResetToken = true;
                    restTokenState = RestTokenState.deleteGoods;
                }
                else
                {
                    ActionIsFail = true;
                    FailTitle = DescFormat.GetWorldStockDesc(689);
                    FailHint = DescFormat.GetWorldStockDesc(1213) + data["code"].ToString();
                }
            }));
    }

    //扣钻石 特殊操作
    public void consumeDiamond(string name, int num, DiamondBuyType type)
    {
        // This method has no failure branch: codes other than 10000 and 403 set no flag, so this
        // class neither closes LoadingPanel nor shows a hint for them.
        diamondsBuyShopDesc = type.ToString();
        DeleteGoodsName = name;
        DeleteGoodsNum = num;
        diamondBuyType = type;
        // Cleared before the request and set only when the server accepts it.
        consumeDiamondFinish = false;
        GameSystem _GameSystem = PlayerData.Me.GetGSystem();
        StartCoroutine(GameHttpService.Instance.consumeGoods(_GameSystem.LoginCallBack.openID, _GameSystem.LoginCallBack.access_token, name, num, type.ToString(), (data) =>
            {
                if (data["code"].ToString() == "10000")
                {
                    IsloadEnd = true;
                    PlayerData.Me.GetGProperty().Diamond -= num;
                    consumeDiamondFinish = true;
                    // The Boss有尽 type also removes backpack items for each cost row of
                    // Boss_of_World_def 1 and then adds one fight and one bought time.
                    if (diamondBuyType == DiamondBuyType.Boss有尽)
                    {
                        BossOfWorld _BossOfWorld = PlayerData.Me.GetBossOfWorld();
                        CSV.Boss_of_World_def bwdef = CSV.Boss_of_World_def.Get(1);
                        for (int i = 0; i < bwdef.cost_item_id.Length; i++)
                        {
                            int ackingk = bwdef.cost_item_type[i];
                            int itnum = bwdef.cost_item_id[i];
                            // The cost grows with purchases already made and uses mBoughtTimes
                            // before the increment below: a base of 10, an add of 5 and two
                            // earlier buys give 10 + 5*2 = 20 of that item.
                            int AddResetNum = bwdef.cost_item_quantity[i] + (bwdef.cost_item_quantity_add[i] * _BossOfWorld.mBoughtTimes);
                            BackpackModule.DeleteProp(ackingk, itnum, AddResetNum);
                        }
                        _BossOfWorld.HaveFightTimes += 1;
                        // Incremented after the loop so the cost above uses the old count; the
                        // next purchase costs one step more.
                        _BossOfWorld.mBoughtTimes += 1;
                    }
                }
                else if (data["code"].ToString() == "403")
                {
                    IsResetToken = true;
                    restTokenState = RestTokenState.consumeDiamond;
                }
            }));
    }


    #endregion

    #region 购买Boss有尽次数

    /// <summary>
    /// num is both the diamond amount and the value sent to buyTimes, and it is stored so a 403
    /// replay resends it.
    /// </summary>
    public void buyBossTimes(int num)
    {
        DeleteGoodsNum = num;
        buyBossTimesFinish = false;
        GameSystem _GameSystem = PlayerData.Me.GetGSystem();
        GameHttpService.Instance.buyTimes(CSV.Boss_of_World_def.Get(1).rank_list_id, num, (data) =>
        {
            if (data["code"].ToString() == "10000")
            {
                // Diamonds are deducted only when num is positive, so a zero num leaves the
                // balance unchanged while the item cost below is still paid.
                if (num > 0)
                {
                    PlayerData.Me.GetGProperty().Diamond -= num;
                }
                // When Update sees this flag it closes LoadingPanel and RecoveryTimesPanel, shows
                // a hint and logs an analytics event.
                buyBossTimesFinish = true;
                BossOfWorld _BossOfWorld = PlayerData.Me.GetBossOfWorld();
                CSV.Boss_of_World_def bwdef = CSV.Boss_of_World_def.Get(1);
                for (int i = 0; i < bwdef.cost_item_id.Length; i++)
                {
                    int ackingk = bwdef.cost_item_type[i];
                    int itnum = bwdef.cost_item_id[i];
                    int AddResetNum = bwdef.cost_item_quantity[i] + (bwdef.cost_item_quantity_add[i] * _BossOfWorld.mBoughtTimes);
                    BackpackModule.DeleteProp(ackingk, itnum, AddResetNum);
                }
                _BossOfWorld.HaveFightTimes += 1;
                _BossOfWorld.mBoughtTimes += 1;
            }
            else if (data["code"].ToString() == "403")
            {
                IsResetToken = true;
                restTokenState = RestTokenState.buyBossTimes;
            }
            else
            {
                ActionIsFail = true;
                FailTitle = DescFormat.GetWorldStockDesc(689);
                FailHint = DescFormat.GetWorldStockDesc(1213) + data["code"].ToString();
            }
        });
    }

    #endregion

    #region 防沉迷

    bool IsLogOut = false;
    int LogOutType = 0;
    bool IsTimeOut = false;
    bool IsNoLoginTime = false;

    /// <summary>
    /// The anti-addiction setters only raise flags; Update opens the matching panel on its next
    /// frame.
    /// </summary>
    public void SetIsLogOut(int type)
    {
        IsLogOut = true;
        // The type is passed unchanged to LogOutHintPanel.Init.
        LogOutType = type;
    }

    public void SetIsTimeOut()
    {
        IsTimeOut = true;
    }

    public void SetIsNoLoginTime()
    {
        IsNoLoginTime = true;
    }

    #endregion

    #region 排行榜信息

    #region 获取排行榜
    int LoadRankListID = 0;
    bool IsGetLastRankList = false;
    bool IsGetBossID = false;
    bool IsGetBossIDEnd = false;
    /// <summary>
    /// Starts the rank-loading chain. On success it sets IsGetLastRankList, so Update calls
    /// GetLastRankList with LoadRankListID on a later frame. The type is kept in LoadRankListID for
    /// that step and for a 403 replay.
    /// </summary>
    public void GetRankList(int type)
    {
        LoadRankListID = type;
        BossOfWorld ThisBossOfWorld = PlayerData.Me.GetBossOfWorld();
        Dictionary<int, LoadRankInfo> LoadRankDic = PlayerData.Me.GetLoadRankDic();
        GameHttpService.Instance.getCurRank(type, (data) =>
        {
            if (data["code"].ToString() == "10000")
            {
                JsonObject Info = (JsonObject)data["matchInfo"];
                // Type 101 also copies the current rank data into BossOfWorld, in addition to the
                // LoadRankDic entry that is filled below for every type.
                if (type == 101)
                {
                    // Records when this rank data was fetched, as Time.time in seconds since play
                    // started.
                    ThisBossOfWorld.lastGetRakTime = UnityEngine.Time.time;
                    if (Info.ContainsKey("rank"))
                    {
                        ThisBossOfWorld.MyRank = int.Parse(Info["rank"].ToString());
                    }
                    if (Info.ContainsKey("rankDesc"))
                        ThisBossOfWorld.MyRankString = Info["rankDesc"].ToString();

                    ThisBossOfWorld.MyName = Info["nickName"].ToString();
                    if (Info.ContainsKey("score"))
                        ThisBossOfWorld.FightGrades = int.Parse(Info["score"].ToString());

                    // A negative score from the server is shown as 0.
                    if (ThisBossOfWorld.FightGrades < 0)
                    {
                        ThisBossOfWorld.FightGrades = 0;
                    }

                    ThisBossOfWorld.RankList = (JsonArray)Info["ranklist"];
                    ThisBossOfWorld.Rewards = (JsonArray)Info["rewards"];
                    ThisBossOfWorld.RankListLimit = int.Parse(Info["maxlength"].ToString());
                }

                // Entries are created on first use, so every type that succeeds here has a
                // LoadRankDic entry; getReward indexes that entry directly.
                if (!LoadRankDic.ContainsKey(type))
                    LoadRankDic.Add(type, new LoadRankInfo());

                if (Info.ContainsKey("rank"))
                    LoadRankDic[type].MyRank = int.Parse(Info["rank"].ToString());
                if (Info.ContainsKey("rankDesc"))
                    LoadRankDic[type].MyRankString = Info["rankDesc"].ToString();
                LoadRankDic[type].MyName = Info["nickName"].ToString();
                if (Info.ContainsKey("score"))
                    LoadRankDic[type].FightGrades = int.Parse(Info["score"].ToString());

                if (LoadRankDic[type].FightGrades < 0)
                {
                    LoadRankDic[type].FightGrades = 0;
                }
                LoadRankDic[type].NowRankList = (JsonArray)Info["ranklist"];
                LoadRankDic[type].Rewards = (JsonArray)Info["rewards"];
                LoadRankDic[type].RankListLimit = int.Parse(Info["maxlength"].ToString());
                LoadRankDic[type].GetRankListTime = Time.time;
                // Overwrites a backpack item count with the server's currency value instead of
                // adding to it.
                BackpackModule.ResetPropNum(505, 16002, int.Parse(Info["currency"].ToString()));
                IsGetLastRankList = true;
            }
            else if (data["code"].ToString() == "403")
            {
                IsResetToken = true;
                restTokenState = RestTokenState.GetRankList;
            }
            else
            {
                // A failure ends the chain: IsloadEnd closes LoadingPanel on the next frame and
                // LoadRankListID goes back to 0.
                IsloadEnd = true;
                LoadRankListID = 0;
            }
        });
    }
    #endregion

    #region 获取上一期排行榜

    /// <summary>
    /// Second step of the chain, called from Update. For 101 it sets IsGetBossID so the boss id is
    /// fetched next; for other types it ends the chain itself by raising IsloadEnd.
    /// </summary>
    public void GetLastRankList(int type)
    {
        BossOfWorld ThisBossOfWorld = PlayerData.Me.GetBossOfWorld();
        Dictionary<int, LoadRankInfo> LoadRankDic = PlayerData.Me.GetLoadRankDic();

        GameHttpService.Instance.getLastRank(type, (data) =>
        {
            if (data["code"].ToString() == "10000")
            {
                JsonObject Info = (JsonObject)data["matchInfo"];
                if (type == 101)
                {
                    // Fills the Last* fields with the previous period's rank, name, score and
                    // list, clamping a negative score to 0.
                    ThisBossOfWorld.LastMyRank = int.Parse(Info["rank"].ToString());
                    ThisBossOfWorld.LastMyName = Info["nickName"].ToString();
                    ThisBossOfWorld.LastFightGrades = int.Parse(Info["score"].ToString());
                    if (ThisBossOfWorld.LastFightGrades < 0)
                    {
                        ThisBossOfWorld.LastFightGrades = 0;
                    }
                    ThisBossOfWorld.LastRankList = (JsonArray)Info["ranklist"];
                    IsGetBossID = true;
                }
                else
                {
                    LoadRankListID = 0;
                    IsloadEnd = true;
                }

                if (!LoadRankDic.ContainsKey(type))
                    LoadRankDic.Add(type, new LoadRankInfo());

                if (Info.ContainsKey("rank"))
                    LoadRankDic[type].LastMyRank = int.Parse(Info["rank"].ToString());
                if (Info.ContainsKey("rankDesc"))
                    LoadRankDic[type].LastMyRankString = Info["rankDesc"].ToString();
                LoadRankDic[type].LastMyName = Info["nickName"].ToString();
                if (Info.ContainsKey("score"))
                    LoadRankDic[type].LastFightGrades = int.Parse(Info["score"].ToString());

                if (LoadRankDic[type].LastFightGrades < 0)
                {
                    LoadRankDic[type].LastFightGrades = 0;
                }
                LoadRankDic[type].LastRankList = (JsonArray)Info["ranklist"];
            }
            else if (data["code"].ToString() == "403")
            {
                IsResetToken = true;
                // Reuses the GetRankList state, so after a token refresh the whole chain restarts
                // from GetRankList with the LoadRankListID stored earlier.
                restTokenState = RestTokenState.GetRankList;
            }
            else
            {
                IsloadEnd = true;
                LoadRankListID = 0;
            }

        });
    }

    #endregion

    #region 获取bossID
    /// <summary>
    /// Last step for type 101. On success it sets both IsGetBossIDEnd and IsloadEnd, so SLoadEnd
    /// also notifies BossOfWorldPanel. There is no 403 branch; any code other than 10000 shows the
    /// failure hint.
    /// </summary>
    public void getBossID(int type)
    {
        IsGetBossIDEnd = false;
        BossOfWorld ThisBossOfWorld = PlayerData.Me.GetBossOfWorld();
        GameHttpService.Instance.getBossID(type, (data) =>
        {
            if (data["code"].ToString() == "10000")
            {
                IsGetBossIDEnd = true;
                IsloadEnd = true;
                // The server's counts replace the local fight and bought-time counters that
                // consumeDiamond and buyBossTimes change locally.
                ThisBossOfWorld.HaveFightTimes = int.Parse(data["times"].ToString());
                ThisBossOfWorld.mBoughtTimes = int.Parse(data["mBoughtTimes"].ToString());
                BossOfWorldModule.UpdateBossOfWorld(int.Parse(data["matchID"].ToString()), int.Parse(data["bossID"].ToString()));
            }
            else
            {
                ActionIsFail = true;
                FailTitle = DescFormat.GetWorldStockDesc(689);
                FailHint = DescFormat.GetWorldStockDesc(1213) + data["code"].ToString();
            }
        });
    }
    #endregion

    #region 上传积分
    int reportScoreNum = 0;
    int reportScoreType = 0;
    bool IsReportScore = false;
    /// <summary>
    /// Stores type and score for a 403 replay. Type 101 updates BossOfWorld and opens the reward
    /// panel through IsReportScore; other types update LoadRankDic without any UI.
    /// </summary>
    public void reportScore(int type, int score)
    {
        reportScoreType = type;
        reportScoreNum = score;
        Dictionary<int, LoadRankInfo> LoadRankDic = PlayerData.Me.GetLoadRankDic();
        GameHttpService.Instance.reportScore(type, score, (data) =>
        {
            if (data["code"].ToString() == "10000")
            {
                Debug.Log("积分上传成功");
                if (type == 101)
                {
                    BossOfWorld _BossOfWorld = PlayerData.Me.GetBossOfWorld();
                    // For 101 the score is added to the running total, and one fight is used up
                    // after a successful report.
                    _BossOfWorld.FightGrades += score;
                    _BossOfWorld.MyRank = int.Parse(data["rank"].ToString());
                    if (data.ContainsKey("rankDesc"))
                        _BossOfWorld.MyRankString = data["rankDesc"].ToString();

                    _BossOfWorld.FightDrop = int.Parse(data["rewardCurr"].ToString());

                    _BossOfWorld.HaveFightTimes -= 1;
                    IsReportScore = true;
                }
                else
                {
                    if (!LoadRankDic.ContainsKey(type))
                        LoadRankDic.Add(type, new LoadRankInfo());
                    // Types below 300 add up scores and the others keep the best one. With 50
                    // stored and 30 reported, type 200 ends at 80, while type 300 stays at 50 and
                    // would become 70 only if 70 were reported.
                    if (type < 300)
                    {
                        LoadRankDic[type].FightGrades += score;
                    }
                    else if (LoadRankDic[type].FightGrades < score)
                        LoadRankDic[type].FightGrades = score;
                    LoadRankDic[type].MyRank = int.Parse(data["rank"].ToString());
                    if (data.ContainsKey("rankDesc")) 
                    {
                        LoadRankDic[type].MyRankString = data["rankDesc"].ToString();
                    }
                }
            }
            else if (data["code"].ToString() == "403")
            {
                IsResetToken = true;
                restTokenState = RestTokenState.reportScore;
            }
            else if (type == 101)
            {
                // Failures for types other than 101 are not shown to the player.
                ActionIsFail = true;
                FailTitle = DescFormat.GetWorldStockDesc(689);
                FailHint = DescFormat.GetWorldStockDesc(1213) + data["code"].ToString();
            }
        });
    }
    #endregion

    #region 领取排行榜奖励
    int RankType = 0;
    int Rankmatchid = 0;
    bool IsShowRankReward = false;
    int RankRewardID = 0;
    JsonObject RewardInfo;
    /// <summary>
    /// Stores type and matchid for a 403 replay. For types other than 101, the LoadRankDic entry
    /// for the type must already exist with a non-empty Rewards array, because both are read
    /// directly.
    /// </summary>
    public void getReward(int type, int matchid)
    {
        RankType = type;
        Rankmatchid = matchid;
        Dictionary<int, LoadRankInfo> LoadRankDic = PlayerData.Me.GetLoadRankDic();
        GameHttpService.Instance.getReward(type, matchid, (data) =>
        {
            if (data["code"].ToString() == "10000")
            {
                if (type == 101)
                {
                    // The 101 reward is added as a drop of the returned num, and
                    // BossOfWorld.Rewards is cleared.
                    DropModule.AddDropProp(505, 16002, int.Parse(data["num"].ToString()));
                    PlayerData.Me.GetBossOfWorld().Rewards = null;
                }
                else
                {
                    // The server level is 1-based and becomes a 0-based index into drop, so level
                    // 1 picks drop[0].
                    int level = int.Parse(data["level"].ToString()) - 1;
                    LoadRankDic[type].RewardIndex = level;

                    // Takes the first rank_list_def row whose rank_list_id matches the type, in
                    // the table's enumeration order, and drops only that row's entry.
                    foreach (KeyValuePair<int, CSV.rank_list_def> kv in CSV.rank_list_def.ms_table)
                    {
                        if (kv.Value.rank_list_id == type)
                        {
                            RankRewardID = kv.Value.id;

                            DropModule.DropForDropID(kv.Value.drop[level]);
                            break;
                        }
                    }
                    // The first reward entry and the matched row id are passed to RankRewardPanel
                    // by Update, which also closes LoadingPanel.
                    RewardInfo = (JsonObject)LoadRankDic[type].Rewards[0];
                    IsShowRankReward = true;
                }
            }
            else if (data["code"].ToString() == "403")
            {
                IsResetToken = true;
                restTokenState = RestTokenState.getReward;
            }
            else
            {
                ActionIsFail = true;
                FailTitle = DescFormat.GetWorldStockDesc(689);
                FailHint = DescFormat.GetWorldStockDesc(1213) + data["code"].ToString();
            }

        });
    }

    #endregion

    #region 上传钻石消耗
    int MatchConsumeNum = 0;
    int MatchConsumeType = 0;
    /// <summary>
    /// Sends type and num through consume without any UI. Only a 403 has an effect, queueing a
    /// replay with the stored values; other codes are ignored.
    /// </summary>
    public void MatchConsume(int type, int num)
    {
        MatchConsumeType = type;
        MatchConsumeNum = num;
        GameHttpService.Instance.consume(type, num, (data) =>
        {
            if (data["code"].ToString() == "10000")
            {
                Debug.Log("消费上报成功");
            }
            else if (data["code"].ToString() == "403")
            {
                IsResetToken = true;
                restTokenState = RestTokenState.MatchConsume;
            }
        });
    }
    #endregion

    #region 更新角色名称

    bool IsFinishupdateNickName = false;
    int updateNickNameCode = 0;
    /// <summary>
    /// The response code is kept in updateNickNameCode for ResetNamePanel.Finish. Codes 10000,
    /// 11048 and 11049 end through that panel, and only 10000 changes the stored name.
    /// </summary>
    public void updateNickName(String Name)
    {
        IsFinishupdateNickName = false;
        updateNickNameCode = 0;
        GameHttpService.Instance.updateNickName(Name, (data) =>
        {
            updateNickNameCode = int.Parse(data["code"].ToString());
            if (data["code"].ToString() == "10000")
            {
                PlayerData.Me.GetBossOfWorld().MyName = Name;
                IsFinishupdateNickName = true;
                Debug.Log("昵称更新成功");
            }
            else if (data["code"].ToString() == "11048")
            {
                IsFinishupdateNickName = true;
            }
            else if (data["code"].ToString() == "11049")
            {
                IsFinishupdateNickName = true;
            }
            else
            {

                // A 403 starts a token refresh but sets no replay state, and the failure hint is
                // still shown.
                if (data["code"].ToString() == "403")
                {
                    IsResetToken = true;
                }

                ActionIsFail = true;
                FailTitle = DescFormat.GetWorldStockDesc(689);
                FailHint = DescFormat.GetWorldStockDesc(1213);
                string code = data["code"].ToString();
                // Four known codes get a localized explanation appended; any other code is
                // appended as raw text.
                if (code == "11040")
                {
                    FailHint += DescFormat.GetWorldStockDesc(1339);
                }
                else if (code == "11042")
                {
                    FailHint += DescFormat.GetWorldStockDesc(1340);
                }
                else if (code == "11043")
                {
                    FailHint += DescFormat.GetWorldStockDesc(1341);
                }
                else if (code == "11044")
                {
                    FailHint += DescFormat.GetWorldStockDesc(1342);
                }
                else
                {
                    FailHint += code;
                }
            }
        });
    }
    #endregion

    #endregion

    /// <summary>
    /// Runs first in every Update. IsGetBossIDEnd is only read while IsloadEnd is also true, and
    /// getBossID sets the two together.
    /// </summary>
    void SLoadEnd()
    {
        if (IsloadEnd)
        {
            IsloadEnd = false;
            LoadPanel.ClosePanel("LoadingPanel");
            if (RankListPanel.Me != null)
            {
                RankListPanel.Me.GetRankListCallBack();
            }
            if (IsGetBossIDEnd)
            {
                IsGetBossIDEnd = false;
                if (BossOfWorldPanel.Me != null)
                {
                    BossOfWorldPanel.Me.GetRankListCallBack();
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Each flag below is cleared before its panel work, so each result is handled on exactly
        // one frame.
        SLoadEnd();
        if (IsShowRankReward)
        {
            IsShowRankReward = false;
            LoadPanel.ClosePanel("LoadingPanel");
            LoadPanel.AddPanel("RankRewardPanel");
            RankRewardPanel.Me.Init(RankRewardID, RewardInfo);
        }

        if (IsFinishupdateNickName)
        {
            IsFinishupdateNickName = false;
            if (ResetNamePanel.Me != null)
            {
                ResetNamePanel.Me.Finish(updateNickNameCode);
            }
        }

        if (ActionIsFail)
        {
            ActionIsFail = false;
            LoadPanel.ClosePanel("LoadingPanel");
            LoadPanel.AddPanel("ShowHintInfoPanel");
            ShowHintInfoPanel.Me.Init(FailTitle, FailHint, true);

        }

        if (IsReportScore)
        {
            IsReportScore = false;
            LoadPanel.ClosePanel("LoadingPanel");
            LoadPanel.AddPanel("BossOfWorldRewardPanel");
        }

        if (buyBossTimesFinish)
        {
            buyBossTimesFinish = false;
            LoadPanel.ClosePanel("LoadingPanel");
            LoadPanel.ClosePanel("RecoveryTimesPanel");
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1345));

            // The comparison runs after buyBossTimes has already incremented mBoughtTimes. With
            // diamond_cost_times of 3, the fourth purchase (4 > 3) is logged as the diamond event
            // and the first three as the material event.
            if (PlayerData.Me.GetBossOfWorld().mBoughtTimes > CSV.Boss_of_World_def.Get(1).diamond_cost_times)
            {

                TalkingDataMoudle.GameEventMonitor("无尽Boss恢复次数_钻石");
            }
            else
            {
                TalkingDataMoudle.GameEventMonitor("无尽Boss恢复次数_材料");
            }
        }

        // The else-if lets only one chain step start per frame, so a GetRankList result is
        // followed by GetLastRankList before any boss id request.
        if (IsGetLastRankList)
        {
            IsGetLastRankList = false;
            GetLastRankList(LoadRankListID);
        }
        else if (IsGetBossID)
        {
            if (BossofWorldChartsPanel.Me != null)
            {
                BossofWorldChartsPanel.Me.FinishLoad();
            }
            IsGetBossID = false;
            // Fetches the boss id using the rank list id from Boss_of_World_def 1, not
            // LoadRankListID.
            getBossID(CSV.Boss_of_World_def.Get(1).rank_list_id);
        }

        // Only one anti-addiction panel opens per frame, in this priority; a lower flag stays set
        // and is handled on a later frame.
        if (IsLogOut)
        {
            IsLogOut = false;
            LoadPanel.AddPanel("LogOutHintPanel");
            LogOutHintPanel.Me.Init(LogOutType);
        }
        else if (IsNoLoginTime)
        {
            IsNoLoginTime = false;
            LoadPanel.AddPanel("AntiAddictionPanel");
            AntiAddictionPanel.Me.Init(1);
        }
        else if (IsTimeOut)
        {
            IsTimeOut = false;
            LoadPanel.AddPanel("AntiAddictionPanel");
            AntiAddictionPanel.Me.Init(2);
        }

        // A refresh request takes precedence over replays in the same frame. Replays run on a
        // later frame, only after a 200 response sets IsFinishResetToken. If the refresh fails,
        // the pending state is kept until another refresh succeeds.
        if (IsResetToken)
        {
            IsResetToken = false;
            IsFinishResetToken = false;
            GameSystem _GameSystem = PlayerData.Me.GetGSystem();
            StartCoroutine(UserService.Instance.UserResetToken(_GameSystem.LoginCallBack.LoginID, _GameSystem.LoginCallBack.PassWorld
                , _GameSystem.userInformation.bindingType, (data) =>
                {
                    if (data["code"].ToString() == "200")
                    {
                        // The new token and openID replace the ones that every later request reads
                        // from LoginCallBack.
                        _GameSystem.LoginCallBack.access_token = (string)data["access_token"];
                        JsonObject userInfo = (JsonObject)data["userInfo"];
                        _GameSystem.LoginCallBack.openID = (string)userInfo["openid"];
                        IsFinishResetToken = true;
                    }
                })
            );

        }
        else if (restTokenState == RestTokenState.deleteGoods && IsFinishResetToken)
        {
            // Each replay clears the state before calling, so the repeated request can record a
            // new state if it gets another 403.
            restTokenState = RestTokenState.N;
            deleteGoods(DeleteGoodsName, DeleteGoodsNum, diamondBuyType);
        }
        else if (restTokenState == RestTokenState.consumeDiamond && IsFinishResetToken)
        {
            restTokenState = RestTokenState.N;
            consumeDiamond(DeleteGoodsName, DeleteGoodsNum, diamondBuyType);
        }
        else if (restTokenState == RestTokenState.getReward && IsFinishResetToken)
        {
            restTokenState = RestTokenState.N;
            getReward(RankType, Rankmatchid);
        }
        else if (restTokenState == RestTokenState.MatchConsume && IsFinishResetToken)
        {
            restTokenState = RestTokenState.N;
            MatchConsume(MatchConsumeType, MatchConsumeNum);
        }
        else if (restTokenState == RestTokenState.reportScore && IsFinishResetToken)
        {
            restTokenState = RestTokenState.N;
            reportScore(reportScoreType, reportScoreNum);
        }
        else if (restTokenState == RestTokenState.GetRankList && IsFinishResetToken)
        {
            restTokenState = RestTokenState.N;
            GetRankList(LoadRankListID);
        }
        else if (restTokenState == RestTokenState.buyBossTimes && IsFinishResetToken)
        {
            restTokenState = RestTokenState.N;
            buyBossTimes(DeleteGoodsNum);
        }
        else if (restTokenState == RestTokenState.deleteDiamondsBuyGoods && IsFinishResetToken)
        {
            restTokenState = RestTokenState.N;
            deleteDiamondsBuyGoods(diamondsBuyShopType, diamondsBuyShopID, diamondsBuyShopNum, DeleteGoodsName, DeleteGoodsNum, diamondsBuyShopDesc);
        }

        // Polled every frame: the upload starts once the zip task has reported success and no
        // upload is outstanding. UpdateFile sets IsUpFileing, so it runs once per zip.
        if (IsNeedUpFile && IsZipFinish && !IsUpFileing)
        {
            UpdateFile();
        }
    }
}
