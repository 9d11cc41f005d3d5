/*
 * Shows the world-boss leaderboard and switches between the current period and the previous one.
 * Awake caches the child widgets and the player's BossOfWorld data. Start wires the buttons and
 * fills the fixed labels, then either builds the current list from cached data or requests a fresh
 * list and shows a loading overlay; FinishLoad builds the list once that load is done. The current
 * list merges the player's own local score into the server ranking, while the previous list is
 * shown as received. RankState records which list is on screen so the toggle button can swap
 * between them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using SimpleJson;

public class BossofWorldChartsPanel : MonoBehaviour {
    private Text NullText;
    private Text TitleText;
    private Text TagText;
    private Text MyRankText;
    private Text MyGradesText;
    private Button RetBtn;

    private Button LastRankBtn;
    private Button ResetNameBtn;

    /// <summary>
    /// Player's world-boss state from PlayerData. Every rank list, name and score shown here is
    /// read from it, and InitRankList can write MyRank back into it.
    /// </summary>
    private BossOfWorld ThisbossOfWorld;

    private int RankState = 0;// 0是当期，1是上期

    void Awake () {
        // Registers this instance for the static Me accessor. Me is null until a panel has woken
        // and then points at the most recently awoken one.
        ms_me = this;

        ThisbossOfWorld = PlayerData.Me.GetBossOfWorld();

        NullText = transform.Find("Null").GetComponent<Text>();
        TitleText = transform.Find("Title").GetComponent<Text>();
        TagText = transform.Find("Tag").GetComponent<Text>();
        MyRankText = transform.Find("MyRank").GetComponent<Text>();
        MyGradesText = transform.Find("MyGrades").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();

        LastRankBtn = transform.Find("LastRank").GetComponent<Button>();
        ResetNameBtn = transform.Find("ResetName").GetComponent<Button>();
    }

    void Start () {
        RetBtn.onClick.AddListener(OnClose);

        LastRankBtn.onClick.AddListener(OnClickLastRankBtn);
        ResetNameBtn.onClick.AddListener(OnClickResetNameBtn);

        InitDesc();

        // Reuses the cached ranking if it was fetched within the last 300 seconds of Time.time:
        // lastGetRakTime 100 and Time.time 350 gives 250, so no request is sent. Otherwise a new
        // list is requested for the rank list id of Boss_of_World_def row 1, and the loading
        // overlay stays up until FinishLoad.
        if(Time.time - ThisbossOfWorld.lastGetRakTime > 5 * 60)
        {
            ServicesDataMethod.Me.GetRankList(CSV.Boss_of_World_def.Get(1).rank_list_id);
            LoadPanel.AddPanel("LoadingPanel");
        }
        else
        {
            LoadPanel.ClosePanel("LoadingPanel");
            InitRankList();
        }
    }

    /// <summary>
    /// Closes the loading overlay opened in Start and builds the current-period list from whatever
    /// ThisbossOfWorld now holds.
    /// </summary>
    public void FinishLoad()
    {
        LoadPanel.ClosePanel("LoadingPanel");
        InitRankList();
    }

    /// <summary>
    /// Runs once from Start, before any list exists, so the header, rank and score lines are filled
    /// even while the list is still loading.
    /// </summary>
    void InitDesc()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(1316);
        transform.Find("TopTitle/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1318);
        transform.Find("TopTitle/2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1319);
        transform.Find("TopTitle/3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1320);
        TagText.text = DescFormat.GetWorldStockDesc(1317);
        (LastRankBtn.transform.Find("Text")).GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1323);
        ResetNameBtn.GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1330);

        if(ThisbossOfWorld.MyRank > 0)
        {
            // MyRankString is shown only when it contains the numeric rank as text. MyRank 12 with
            // MyRankString "12" shows the string, while "9" falls back to 12. A rank of 0 or less
            // shows the fallback text 399 instead.
            if(ThisbossOfWorld.MyRankString.Contains(""+ThisbossOfWorld.MyRank))
            {
                MyRankText.text = DescFormat.GetWorldStockDesc(1321) + ThisbossOfWorld.MyRankString;
            }
            else
            {
                MyRankText.text = DescFormat.GetWorldStockDesc(1321) + ThisbossOfWorld.MyRank;
            }
        }
        else
        {
            MyRankText.text = DescFormat.GetWorldStockDesc(1321) + DescFormat.GetWorldStockDesc(399);
        }
        MyGradesText.text = DescFormat.GetWorldStockDesc(1322) + ThisbossOfWorld.FightGrades;

        NullText.text = DescFormat.GetWorldStockDesc(1343);
    }

    /// <summary>
    /// Restores the header and toggle label for state 0 and rebuilds the current-period rows, so
    /// this method is also the way back from the previous-period view.
    /// </summary>
    public void InitRankList()
    {
        RankState = 0;

        TagText.text = DescFormat.GetWorldStockDesc(1317);
        (LastRankBtn.transform.Find("Text")).GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1323);

        if(ThisbossOfWorld.MyRank > 0)
        {
            if (ThisbossOfWorld.MyRankString.Contains("" + ThisbossOfWorld.MyRank))
            {
                MyRankText.text = DescFormat.GetWorldStockDesc(1321) + ThisbossOfWorld.MyRankString;
            }
            else
            {
                MyRankText.text = DescFormat.GetWorldStockDesc(1321) + ThisbossOfWorld.MyRank;
            }
        }
        else
        {
            MyRankText.text = DescFormat.GetWorldStockDesc(1321) + DescFormat.GetWorldStockDesc(399);
        }
        MyGradesText.text = DescFormat.GetWorldStockDesc(1322) + ThisbossOfWorld.FightGrades;

        Transform Content = transform.Find("Scroll View/Viewport/Content");       
        Transform Item_prefab=transform.Find("Item");

        // Existing rows under Content are passed to DeleteChild before new rows are instantiated
        // from the hidden Item template.
        DeleteNoUsePanel.DeleteChild(Content, "");
        // rankNum counts only rows that are actually created, so entries with a score of 0 or less
        // take no rank. isShowMy becomes true once the player's own row has been placed.
        int rankNum = 0;
        bool isShowMy = false;
        if (ThisbossOfWorld.RankList != null && ThisbossOfWorld.RankList.Count > 0)
        {
            NullText.text = "";
            for (int i = 0; i < ThisbossOfWorld.RankList.Count; i++)
            {
                JsonObject rankInfo = (JsonObject)ThisbossOfWorld.RankList[i];
                int grade = int.Parse(rankInfo["score"].ToString());
                string name = rankInfo["nickName"].ToString();

                // This is the player's own server entry. The first time it is met it becomes their
                // row, using the higher of the server score and the local FightGrades.
                if (name == ThisbossOfWorld.MyName)
                {
                    // The player was already inserted earlier, so this duplicate is skipped: the
                    // next entry takes its place and i advances past it. At the end of the list it
                    // becomes a null name with score -10000, which the grade > 0 check drops.
                    if (isShowMy)
                    {
                        if (ThisbossOfWorld.RankList.Count > i + 1)
                        {
                            JsonObject rankInfoNext = (JsonObject)ThisbossOfWorld.RankList[i+1];
                            name = rankInfoNext["nickName"].ToString();
                            grade = int.Parse(rankInfoNext["score"].ToString());
                            ++i;
                        }
                        else
                        {
                            name = null;
                            grade = -10000;
                        }
                    }
                    else
                    {
                        isShowMy = true;
                        if(ThisbossOfWorld.FightGrades > grade)
                        {
                            grade = ThisbossOfWorld.FightGrades;
                        }
                    }
                }
                else
                {
                    // Inserts the player before the first other entry scoring below FightGrades,
                    // then decrements i so that entry is processed again and lands one row lower.
                    // Trace: A 500, B 300, me 200, C 100 with FightGrades 400 gives A 500, me 400,
                    // B 300, C 100, with the server "me" entry swapped for C.
                    if(ThisbossOfWorld.FightGrades > grade && !isShowMy)
                    {
                        isShowMy = true;
                        grade = ThisbossOfWorld.FightGrades;
                        name = ThisbossOfWorld.MyName;
                        --i;
                    }
                }
                if(grade > 0)
                {
                    rankNum++;
                    Transform Item = Object.Instantiate<Transform>(Item_prefab);
                    Item.SetParent(Content);
                    Item.gameObject.SetActive(true);
                    Item.localScale = Vector3.one;                
                    Item.name = "" + rankNum;

                    // Rows 1 to 3 show the Top1 to Top3 sprite; later rows show their number in
                    // TopDesc instead.
                    if (rankNum <= 3)
                    {
                        Item.Find("TopImage").gameObject.SetActive(true);
                        Item.Find("TopImage").GetComponent<Image>().sprite = LoadSprite.GetCommen("Top" + rankNum);
                    }
                    else
                    {
                        Item.Find("TopDesc").GetComponent<Text>().text = "" + rankNum;
                    }
                    Item.Find("Name").GetComponent<Text>().text = name;
                    Item.Find("Grades").GetComponent<Text>().text = "" + grade;
                }
            }

            Debug.Log("ThisbossOfWorld.RankListLimit:" + ThisbossOfWorld.RankListLimit);
            // Appends the player at the bottom only when no earlier row was theirs, they have a
            // positive score and the server list is shorter than RankListLimit. This is the only
            // place in the method that writes the computed position back to MyRank.
            if(!isShowMy && ThisbossOfWorld.RankList.Count < ThisbossOfWorld.RankListLimit && ThisbossOfWorld.FightGrades > 0)
            {
                rankNum++;
                Transform Item = Object.Instantiate<Transform>(Item_prefab);
                Item.SetParent(Content);
                Item.gameObject.SetActive(true);
                Item.localScale = Vector3.one;
                Item.name = "" + rankNum;

                if (rankNum <= 3)
                {
                    Item.Find("TopImage").gameObject.SetActive(true);
                    Item.Find("TopImage").GetComponent<Image>().sprite = LoadSprite.GetCommen("Top" + rankNum);
                }
                else
                {
                    Item.Find("TopDesc").GetComponent<Text>().text = "" + rankNum;
                }
                Item.Find("Name").GetComponent<Text>().text = ThisbossOfWorld.MyName;
                Item.Find("Grades").GetComponent<Text>().text = "" + ThisbossOfWorld.FightGrades;

                ThisbossOfWorld.MyRank = rankNum;
            }
        }
        else
        {
            // For a null or empty list no rows are built and the empty-list message is shown.
            NullText.text = DescFormat.GetWorldStockDesc(1343);
        }
    }

    /// <summary>
    /// Shows the previous period exactly as stored in LastRankList. Rank is position i + 1, scores
    /// are shown as raw strings and the local score is not merged in. Sets RankState to 1 and swaps
    /// the tag and toggle labels relative to InitRankList.
    /// </summary>
    private void InitLastRankList()
    {
        RankState = 1;
        TagText.text = DescFormat.GetWorldStockDesc(1323);
        (LastRankBtn.transform.Find("Text")).GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1317);

        if (ThisbossOfWorld.LastMyRank > 0)
        {
            MyRankText.text = DescFormat.GetWorldStockDesc(1321) + ThisbossOfWorld.LastMyRank;
        }
        else
        {
            MyRankText.text = DescFormat.GetWorldStockDesc(1321) + DescFormat.GetWorldStockDesc(399);
        }
        MyGradesText.text = DescFormat.GetWorldStockDesc(1322) + ThisbossOfWorld.LastFightGrades;

        Transform Content = transform.Find("Scroll View/Viewport/Content");
        Transform Item_prefab = transform.Find("Item");

        DeleteNoUsePanel.DeleteChild(Content, "");
        if (ThisbossOfWorld.LastRankList != null && ThisbossOfWorld.LastRankList.Count > 0)
        {
            NullText.text = "";
            for (int i=0;i< ThisbossOfWorld.LastRankList.Count;i++)
            {
                Transform Item = Object.Instantiate<Transform>(Item_prefab);
                Item.SetParent(Content);
                Item.gameObject.SetActive(true);
                Item.localScale = Vector3.one;
                Item.name = "" + (i+1);

                if (i < 3)
                {
                    Item.Find("TopImage").gameObject.SetActive(true);
                    Item.Find("TopImage").GetComponent<Image>().sprite = LoadSprite.GetCommen("Top" + (i + 1));
                }
                else
                {
                    Item.Find("TopDesc").GetComponent<Text>().text = "" + (i + 1);
                }

                JsonObject rankInfo = (JsonObject)ThisbossOfWorld.LastRankList[i];
                Item.Find("Name").GetComponent<Text>().text = rankInfo["nickName"].ToString();
                Item.Find("Grades").GetComponent<Text>().text = rankInfo["score"].ToString();
            }
        }
        else
        {
            NullText.text = DescFormat.GetWorldStockDesc(1343);
        }
    }

    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    /// <summary>
    /// Each Init method sets RankState itself, so repeated clicks alternate between the two views.
    /// </summary>
    private void OnClickLastRankBtn()
    {
        if(RankState == 0)
        {
            InitLastRankList();
        }
        else
        {
            InitRankList();
        }
    }

    private void OnClickResetNameBtn()
    {
        LoadPanel.AddPanel("ResetNamePanel");
    }

    void Update () {
	
	}

    #region

    private static BossofWorldChartsPanel ms_me;

    /// <summary>
    /// Unity creates MonoBehaviours itself, so the instance is registered in Awake rather than
    /// here.
    /// </summary>
    public BossofWorldChartsPanel()
    {
    }

    public static BossofWorldChartsPanel Me
    {
        get
        {
            return ms_me;
        }
    }

    #endregion
}
