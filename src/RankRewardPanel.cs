/*
 * Shows a ranking reward popup with the player's rank and score from a server JSON object plus the
 * reward items. Init must be called after Awake with a type: 0 means the world-boss ranking, and
 * any other value is a rank_list_def row. For the world boss the reward is one item counted by
 * currNum and a getReward request is sent; other types read their items from a drop table. Closing
 * removes the shown reward from that ranking's pending list and may ask RankListPanel for the next
 * one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using SimpleJson;
using System;
using System.Collections.Generic;

public class RankRewardPanel : MonoBehaviour {
    private Transform MaterialTrans;
    private Text Title;
    private Text InfoTitle;
    private Text MyRankText;
    private Text MyGradesText;
    private Button RetBtn;
    private Button TrueBtn;

    private BossOfWorld ThisBossOfWorld;

    /// <summary>
    /// Server JSON read for the rank, score and currNum fields, plus matchID on the type-0 path.
    /// </summary>
    private JsonObject RewardInfo;
    private int RewardNum;

    private static RankRewardPanel me;

    public static RankRewardPanel Me
    {
        get
        {
            return me;
        }
    }

    /// <summary>
    /// 0 selects the world-boss path; any other value is used as the row id for CSV.rank_list_def.
    /// </summary>
    private int rankType;

    void Awake () {
        me = this;
        ThisBossOfWorld = PlayerData.Me.GetBossOfWorld();
        MaterialTrans = transform.Find("Material");
        Title = transform.Find("Title").GetComponent<Text>();
        InfoTitle = transform.Find("RankInfo/Title").GetComponent<Text>();
        MyRankText = transform.Find("RankInfo/Rank").GetComponent<Text>();
        MyGradesText = transform.Find("RankInfo/Grades").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
    }

    void Start () {
        RetBtn.onClick.AddListener(OnClose);
        TrueBtn.onClick.AddListener(OnClose);
    }

	/// <summary>
	/// Stores the arguments and builds the panel immediately, so the widgets cached in Awake must
	/// already exist.
	/// </summary>
	public void Init(int type,JsonObject info)
    {
        rankType = type;
        RewardInfo = info;
        InitDesc();
    }
	
    void InitDesc()
    {
        Title.text = DescFormat.GetWorldStockDesc(1338);

        if(rankType == 0)
        {
            int Index = 1;
            CSV.Boss_of_World_def def = CSV.Boss_of_World_def.Get(Index);

            InfoTitle.text = DescFormat.GetWorldStockDesc(1337);
            MyRankText.text = DescFormat.GetWorldStockDesc(1321) + RewardInfo["rank"].ToString();
            MyGradesText.text = DescFormat.GetWorldStockDesc(1322) + RewardInfo["score"].ToString();
            // currNum is parsed in both branches, but only the type-0 path displays it as the
            // reward count.
            RewardNum = int.Parse(RewardInfo["currNum"].ToString());

            // Sends the reward request for this match, keyed by the world-boss rank list id.
            ServicesDataMethod.Me.getReward(def.rank_list_id, int.Parse(RewardInfo["matchID"].ToString()));
        }
        else
        {
            CSV.rank_list_def def = CSV.rank_list_def.Get(rankType);

            InfoTitle.text = DescFormat.GetWorldStockDesc(1337);
            MyRankText.text = DescFormat.GetWorldStockDesc(1321) + RewardInfo["rank"].ToString();
            MyGradesText.text = DescFormat.GetWorldStockDesc(1322) + RewardInfo["score"].ToString();
            RewardNum = int.Parse(RewardInfo["currNum"].ToString());
        }

        InitRewardList();
        (TrueBtn.transform.Find("Text")).GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    /// <summary>
    /// Uses four reward slots, children 0 to 3 of MaterialTrans. Unused slots are moved to x =
    /// -10000 rather than deactivated.
    /// </summary>
    void InitRewardList()
    {
        (MaterialTrans.Find("Title")).GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1328);
        if(rankType == 0)
        {
            int Index = 1;
            CSV.Boss_of_World_def def = CSV.Boss_of_World_def.Get(Index);
            int PropType = def.rank_drop_type;
            int PropID = def.rank_drop_id;
            int PropNum = RewardNum;

            (MaterialTrans.Find("0").GetComponent<Image>()).sprite = LoadSprite.GetMaterialSprite(PropType, PropID);
            // The single world-boss reward sits centred in slot 0.
            MaterialTrans.Find("0").localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            (MaterialTrans.Find("0/Text")).GetComponent<Text>().text = "" + PropNum;

            for (int i = 1; i < 4; i++)
            {
                MaterialTrans.Find("" + i).localPosition = new Vector3(-10000.0f, 0.0f, 0.0f);
            }
        }
        else
        {
            CSV.rank_list_def def = CSV.rank_list_def.Get(rankType);

            // The drop entry picked by this ranking's LoadRankInfo.RewardIndex expands into
            // strings of three '|'-separated key=value parts: type, id, then count. Only the text
            // after each '=' is parsed.
            List<string> rewards = DropModule.AnalysisDrop(def.drop[PlayerData.Me.GetLoadRankDic()[def.rank_list_id].RewardIndex]);
            // Centres the row with 90-unit spacing using x = -45 * (count - 1) + 90 * i, so three
            // rewards sit at -90, 0 and 90.
            float density = -45 * (rewards.Count - 1);
            for (int i=0;i< rewards.Count;i++)
            {
                string[] reward = rewards[i].Split('|');
                int PropType = int.Parse(reward[0].Split('=')[1]);
                int PropID = int.Parse(reward[1].Split('=')[1]);
                int PropNum = int.Parse(reward[2].Split('=')[1]);

                (MaterialTrans.Find("" + i).GetComponent<Image>()).sprite = LoadSprite.GetMaterialSprite(PropType, PropID);
                MaterialTrans.Find("" + i).localPosition = new Vector3(density + 90 * i, 0.0f, 0.0f);
                (MaterialTrans.Find(i + "/Text")).GetComponent<Text>().text = "" + PropNum;
            }
            for (int i = rewards.Count; i < 4; i++)
            {
                MaterialTrans.Find("" + i).localPosition = new Vector3(-10000.0f, 0.0f, 0.0f);
            }
        }
    }

    /// <summary>
    /// The clicked slot's GameObject name is its index. For type 0 the single reward is shown
    /// whichever slot is clicked. Otherwise the drop entry is parsed again exactly as in
    /// InitRewardList and indexed by that name.
    /// </summary>
    public void OnClickPropItem(GameObject btn)
    {
        if (rankType == 0)
        {
            int Index = 1;
            CSV.Boss_of_World_def def = CSV.Boss_of_World_def.Get(Index);
            int BtnNum = int.Parse(btn.name);
            int PropType = def.rank_drop_type;
            int PropID = def.rank_drop_id;
            int PropNum = RewardNum;

            LoadPanel.AddPanel("PropInfoPanel");
            PropInfoPanel.Me.Init(PropType, PropID, PropNum, false, null);
        }
        else
        {
            CSV.rank_list_def def = CSV.rank_list_def.Get(rankType);
            List<string> rewards = DropModule.AnalysisDrop(def.drop[PlayerData.Me.GetLoadRankDic()[def.rank_list_id].RewardIndex]);

            int BtnNum = int.Parse(btn.name);
            string[] reward = rewards[BtnNum].Split('|');
            int PropType = int.Parse(reward[0].Split('=')[1]);
            int PropID = int.Parse(reward[1].Split('=')[1]);
            int PropNum = int.Parse(reward[2].Split('=')[1]);

            LoadPanel.AddPanel("PropInfoPanel");
            PropInfoPanel.Me.Init(PropType, PropID, PropNum, false, null);
        }
    }

    /// <summary>
    /// Closes this popup and the fight panel. For ranking types other than 0, it then drops the
    /// reward just shown from the front of that ranking's Rewards list.
    /// </summary>
    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
        LoadPanel.ClosePanel("BossOfWorldFightPanel");

        if(rankType != 0)
        {
            CSV.rank_list_def def = CSV.rank_list_def.Get(rankType);
            int RankId = def.rank_list_id;
            Dictionary<int, LoadRankInfo> LoadRankDic = PlayerData.Me.GetLoadRankDic();
            if (LoadRankDic.ContainsKey(RankId))
            {
                if(LoadRankDic[RankId].Rewards != null && LoadRankDic[RankId].Rewards.Count > 0)
                {
                    // With more than one pending reward, the first is removed and RankListPanel,
                    // if present, gets GetRankReward. With exactly one, the list is cleared and
                    // nothing follows. Example: three pending leaves two and calls GetRankReward.
                    if(LoadRankDic[RankId].Rewards.Count>1)
                    {
                        LoadRankDic[RankId].Rewards.RemoveAt(0);

                        if(RankListPanel.Me!=null)
                        {
                            RankListPanel.Me.GetRankReward();
                        }
                    }
                    else
                    {
                        LoadRankDic[RankId].Rewards.Clear();
                    }
                }

            }
        }
    }

	void Update () {
	
	}
}
