/*
 * Shows the world boss screen: the current boss's name, art and stats on the left, and the
 * player's rank, score and remaining fight count on the right, all read from the shared
 * BossOfWorld record in PlayerData and the Boss_of_World tables. Awake caches the record and child
 * UI and wires the buttons. Start runs the daily boss HP refresh, clamps the fight count, draws
 * both sides and may request the rank list. The server reply arrives through GetRankListCallBack,
 * which redraws. Fighting takes two clicks: the Fight button opens a confirmation overlay, and its
 * confirm handler opens the fight panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using SimpleJson;

using CSV;

public class BossOfWorldPanel : MonoBehaviour {

    private Button RetBtn;
    private Button RankBtn;
    private Button RewardExplainBtn;
    private Button BuyTimesBtn;
    private Button ExchangeBtn;
    private Button FightBtn;

    private Transform LeftTrans;
    private Transform RightTrans;
    private Transform FightHintUITrans;

    private BossOfWorld ThisBossOfWorld;
    private Boss_of_World boss_Of_World;
    private Boss_of_World_def boss_Of_World_Def;

    /// <summary>
    /// Set in Awake to the latest instance, so outside code can reach the panel through Me, for
    /// example to deliver GetRankListCallBack.
    /// </summary>
    private static BossOfWorldPanel me;
    public static BossOfWorldPanel Me
    {
        get
        {
            return me;
        }
    }
    /// <summary>
    /// True only while a rank request sent by this panel is pending, so GetRankListCallBack ignores
    /// replies this panel did not ask for.
    /// </summary>
    private bool IsToGetRankList = false;

	void Awake () 
    {
        me = this;
        ThisBossOfWorld = PlayerData.Me.GetBossOfWorld();
        // A BossID of 0 becomes 1, so the Boss_of_World lookup below and in GetRankListCallBack
        // uses boss row 1.
        if (ThisBossOfWorld.BossID == 0)
        {
            ThisBossOfWorld.BossID = 1;
        }
        // The shared rules, such as the fight limit, rank list id and descriptions, always come
        // from definition row 1, whichever boss is current.
        boss_Of_World_Def = Boss_of_World_def.Get(1);
        boss_Of_World = Boss_of_World.Get(ThisBossOfWorld.BossID);
        LeftTrans = transform.Find("Left");
        RightTrans = transform.Find("Right");
        FightHintUITrans = transform.Find("FightHintUI");
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        RankBtn = LeftTrans.Find("Rank").GetComponent<Button>();
        RewardExplainBtn = LeftTrans.Find("RewardExplain").GetComponent<Button>();
        BuyTimesBtn = RightTrans.Find("BuyTimes").GetComponent<Button>();
        ExchangeBtn = RightTrans.Find("Exchange").GetComponent<Button>();
        FightBtn = RightTrans.Find("Fight").GetComponent<Button>();
        RetBtn.onClick.AddListener(OnClose);
        RankBtn.onClick.AddListener(OnClickRank);
        RewardExplainBtn.onClick.AddListener(OnClickRewardExplainBtn);
        BuyTimesBtn.onClick.AddListener(OnClickBuyTimesBtn);
        ExchangeBtn.onClick.AddListener(OnClickExchangeBtn);
        FightBtn.onClick.AddListener(OnClickFightBtn);
    }

    void Start()
    {
        int today = TimeFormat.GetNowDay();
        // Runs once per day number: stamping today first means later opens on the same day skip
        // UpdateBossHp.
        if (ThisBossOfWorld.LastGetTimesDay < today)
        {
            ThisBossOfWorld.LastGetTimesDay = today;
            BossOfWorldModule.UpdateBossHp();
        }
        // Clamps the fight count into 0..battle_time_limit; with a limit of 5, a stored 7 becomes
        // 5 and -1 becomes 0.
        if (ThisBossOfWorld.HaveFightTimes > boss_Of_World_Def.battle_time_limit)
        {
            ThisBossOfWorld.HaveFightTimes = boss_Of_World_Def.battle_time_limit;
        }
        else if (ThisBossOfWorld.HaveFightTimes < 0)
        {
            ThisBossOfWorld.HaveFightTimes = 0;
        }
        transform.Find("Tag/Boss/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1297);
        InitLeft();
        InitRight();
        FightHintUITrans.gameObject.SetActive(false);
        GetRankList();
        // The IsOpen flag lets the analytics event fire only the first time this panel starts for
        // this record.
        if (!ThisBossOfWorld.IsOpen)
        {
            ThisBossOfWorld.IsOpen = true;
            TalkingDataMoudle.GameEventMonitor("无尽Boss_开启");
        }
    }

    private void GetRankList()
    {
        // Requests a fresh list when no time is recorded or more than 300 seconds of Time.time
        // have passed; with a last time of 100 and now 450, 350 > 300 so a request is sent and a
        // loading panel is shown.
        if (ThisBossOfWorld.lastGetRakTime == 0 || Time.time - ThisBossOfWorld.lastGetRakTime > 300)
        {
            IsToGetRankList = true;
            LoadPanel.AddPanel("LoadingPanel");
            ServicesDataMethod.Me.GetRankList(Boss_of_World_def.Get(1).rank_list_id);
        }
    }

    public void GetRankListCallBack()
    {
        if (IsToGetRankList)
        {
            IsToGetRankList = false;
            // The boss row is looked up again because the reply may have changed BossID.
            boss_Of_World = Boss_of_World.Get(ThisBossOfWorld.BossID);
            // When rewards are pending, only the first one is shown, and IsGetReward stops it
            // being shown again on later replies.
            if (ThisBossOfWorld.Rewards != null && ThisBossOfWorld.Rewards.Count > 0)
            {
                if (!ThisBossOfWorld.IsGetReward)
                {
                    ThisBossOfWorld.IsGetReward = true;
                    LoadPanel.AddPanel("RankRewardPanel");
                    RankRewardPanel.Me.Init(0, (JsonObject)ThisBossOfWorld.Rewards[0]);
                }
            }
            else if (ThisBossOfWorld.MyName == null || ThisBossOfWorld.MyName == string.Empty)
            {
                // The name prompt appears only when no rewards are pending and the player has no
                // name; pending rewards that were already shown skip both panels.
                LoadPanel.AddPanel("ResetNameHintPanel");
            }
            Debug.Log("GetRankListCallBack");
            // Both sides are redrawn so the new boss row, rank and score appear.
            InitLeft();
            InitRight();
        }
    }

    private void InitLeft()
    {
        LeftTrans.Find("BossName").GetComponent<Text>().text = DescFormat.GetDesc(boss_Of_World.boss_name);
        LeftTrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetBossOfWorldIcon(boss_Of_World.boss_res);
        LeftTrans.Find("Icon").GetComponent<Image>().SetNativeSize();
        LeftTrans.Find("Hint").GetComponent<Text>().text = DescFormat.GetDesc(boss_Of_World_Def.settling_day_desc);
        LeftTrans.Find("RankInfo/Text").GetComponent<Text>().text = DescFormat.GetDesc(boss_Of_World.boss_desc);
        RankBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1298);
        RewardExplainBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1299);
    }

    private void InitRight()
    {
        RightTrans.Find("BossInfo/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1300);
        RightTrans.Find("BossInfo/DamageType").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1301) + DescFormat.GetDesc(boss_Of_World.damage_type_desc);
        RightTrans.Find("BossInfo/WeaknessType").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1302) + DescFormat.GetDesc(boss_Of_World.weakness_damage_desc);
        RightTrans.Find("BossInfo/Ability").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1303) + DescFormat.GetDesc(boss_Of_World.special_ability_desc);
        RightTrans.Find("RankInfo/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1304);
        // A rank of 0 or below shows the no-rank text. Otherwise the rank string is shown when it
        // contains the rank's digits, and the bare number when it does not; with MyRank 7, any
        // string containing "7", such as one for rank 17, counts as a match.
        if (ThisBossOfWorld.MyRank > 0)
        {
            if (ThisBossOfWorld.MyRankString.Contains("" + ThisBossOfWorld.MyRank))
            {
                RightTrans.Find("RankInfo/Rank").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1305) + ThisBossOfWorld.MyRankString;
            }
            else
            {
                RightTrans.Find("RankInfo/Rank").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1305) + ThisBossOfWorld.MyRank;
            }
        }
        else
        {
            RightTrans.Find("RankInfo/Rank").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1305) + DescFormat.GetWorldStockDesc(399);
        }
        RightTrans.Find("RankInfo/Integral").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1322) + ThisBossOfWorld.FightGrades;
        RightTrans.Find("Hint").GetComponent<Text>().text = DescFormat.GetDesc(boss_Of_World_Def.battle_time_desc);
        // Drawn as "current/limit", e.g. 3/5, using the value clamped in Start.
        RightTrans.Find("ResidualsTimes").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1307) + ThisBossOfWorld.HaveFightTimes + "/" + boss_Of_World_Def.battle_time_limit;
        BuyTimesBtn.transform.GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1308);
        ExchangeBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1309);
        FightBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1310);
    }

    /// <summary>
    /// Fills the confirmation overlay that sits between the Fight button and the fight panel.
    /// </summary>
    private void InitFightUI()
    {
        FightHintUITrans.gameObject.SetActive(true);
        FightHintUITrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(689);
        FightHintUITrans.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1314);
        FightHintUITrans.Find("NowTimes").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1312) + ThisBossOfWorld.HaveFightTimes;
        // Shows the count left after this fight: with 3 fights left it shows 2.
        FightHintUITrans.Find("NextTimes").GetComponent<Text>().text = "" + (ThisBossOfWorld.HaveFightTimes - 1);
        FightHintUITrans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        FightHintUITrans.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    private void OnClickRank()
    {
        LoadPanel.AddPanel("BossofWorldChartsPanel");
    }

    private void OnClickRewardExplainBtn()
    {
        LoadPanel.AddPanel("RewardExplainPanel");
    }

    private void OnClickBuyTimesBtn()
    {
        LoadPanel.AddPanel("RecoveryTimesPanel");
    }

    private void OnClickExchangeBtn()
    {
        LoadPanel.AddPanel("BossOfWorldExchangePanel");
    }

    /// <summary>
    /// Checks that the event is open and that fights remain before showing the overlay; a failed
    /// check shows a floating hint instead.
    /// </summary>
    private void OnClickFightBtn()
    {
        if (BossOfWorldModule.BossOfWorldIsOpen())
        {
            if (ThisBossOfWorld.HaveFightTimes > 0)
            {
                InitFightUI();
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1315));
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1329));
        }
    }

    public void OnCloseFightUI()
    {
        FightHintUITrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs the same two checks again at confirm time before opening the fight panel and hiding the
    /// overlay.
    /// </summary>
    public void OnClickFightUITrueBtn()
    {
        if (BossOfWorldModule.BossOfWorldIsOpen())
        {
            if (ThisBossOfWorld.HaveFightTimes > 0)
            {
                LoadPanel.AddPanel("BossOfWorldFightPanel");
                FightHintUITrans.gameObject.SetActive(false);
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1315));
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1329));
        }
    }

    /// <summary>
    /// Rewrites the rank, score and fight-count texts every frame, so changes made by other panels,
    /// such as buying fights or finishing a fight, appear without calling InitRight.
    /// </summary>
    void Update()
    {
        if (ThisBossOfWorld.MyRank > 0)
        {
            if (ThisBossOfWorld.MyRankString.Contains("" + ThisBossOfWorld.MyRank))
            {
                RightTrans.Find("RankInfo/Rank").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1305) + ThisBossOfWorld.MyRankString;
            }
            else
            {
                RightTrans.Find("RankInfo/Rank").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1305) + ThisBossOfWorld.MyRank;
            }
        }
        else
        {
            RightTrans.Find("RankInfo/Rank").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1305) + DescFormat.GetWorldStockDesc(399);
        }
        RightTrans.Find("RankInfo/Integral").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1322) + ThisBossOfWorld.FightGrades;
        RightTrans.Find("ResidualsTimes").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1307) + ThisBossOfWorld.HaveFightTimes + "/" + boss_Of_World_Def.battle_time_limit;
    }
}
