/*
 * Shows the player's start-game achievements in four types: a main list with one row per type, and
 * a sub-list opened by clicking a row. Start caches widgets, wires the buttons and calls Init,
 * which picks for each type the first achievement in table order whose target is not yet reached
 * and fills the four rows from it. Every row, in either list, is filled by InitAchievementItem
 * from the achievement table and the counters in GameAchievement. The sub-list is rebuilt from a
 * hidden template row each time a type is clicked.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
public class GameAchievementPanel : MonoBehaviour {

    private Text TitleText;
    private Button TrueBtn;
    private Button SecondTrueBtn;
    private Button RetBtn;
    private Button SecondRetBtn;
    private Transform AchievementListTrans;
    private Transform AchievementTypeListTrans;
    private Transform ContentTrans;
    private Transform AchievementItemTrans;
    /// <summary>
    /// Id shown for each type in the main list; 0 means not chosen yet and is replaced during
    /// GetAchievementProgress.
    /// </summary>
    private int AchievementType_1_ID = 0;
    private int AchievementType_2_ID = 0;
    private int AchievementType_3_ID = 0;
    private int AchievementType_4_ID = 0;
    private GameAchievement GAchievement;
    private ScrollRect AchieveListScrollRect;
	// Use this for initialization
	void Start () {
        TitleText = transform.Find("Title").GetComponent<Text>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        AchievementListTrans = transform.Find("AchievementList/Viewport/Content");

        AchievementTypeListTrans = transform.Find("AchievementTypeList");
        SecondTrueBtn = AchievementTypeListTrans.Find("True").GetComponent<Button>();
        SecondRetBtn = AchievementTypeListTrans.Find("Ret").GetComponent<Button>();
        ContentTrans = AchievementTypeListTrans.Find("List/Viewport/Content");
        AchieveListScrollRect = AchievementTypeListTrans.Find("List").GetComponent<ScrollRect>();
        AchievementItemTrans = AchievementTypeListTrans.Find("AchievementItem");
        GAchievement = PlayerData.Me.GetGAchievement();
        // The main-list rows are named 1 to 4, matching achievement types 1 to 4.
        for (int i = 1; i <= 4; i++)
        {
            Button ItemBtn = AchievementListTrans.Find(string.Empty+i).GetComponent<Button>();
            // ItemBtn is declared inside the loop, so each listener captures its own button and
            // passes that row's name.
            ItemBtn.onClick.AddListener(() => { OnClickItem(ItemBtn.name); });
        }
        TrueBtn.onClick.AddListener(OnClickBtn);
        SecondTrueBtn.onClick.AddListener(OnSecondBtn);
        // RetBtn closes the panel just as TrueBtn does, and SecondRetBtn hides the sub-list just
        // as SecondTrueBtn does.
        RetBtn.onClick.AddListener(OnClickBtn);
        SecondRetBtn.onClick.AddListener(OnSecondBtn);
        Init();
	}
    /// <summary>
    /// 获取拥有的最低成就;
    /// </summary>
    private void GetAchievementProgress()
    {
        // Each type compares a different GAchievement counter with para_1; for each type only the
        // first unreached row met in table order is kept, since the id is set only while still 0.
        foreach (KeyValuePair<int, CSV.achievement_start_game_def> info in CSV.achievement_start_game_def.ms_table)
        {
            // Example: with SurvivalDays 5 and type-1 rows with targets 3, 7 and 15 in that order,
            // the row with target 3 is skipped as reached and the one with target 7 is chosen.
            if ( info.Value.type == 1&& GAchievement.SurvivalDays < info.Value.para_1)
            {
                if (AchievementType_1_ID == 0)
                {
                    AchievementType_1_ID = info.Value.id;
                }
            }
            else if (info.Value.type == 2 && GAchievement.OpenChapterNum < info.Value.para_1)
            {
                if (AchievementType_2_ID == 0)
                {
                    AchievementType_2_ID = info.Value.id;
                }
            }
            else if (info.Value.type == 3 && GAchievement.KillAnimal < info.Value.para_1)
            {
                if (AchievementType_3_ID == 0)
                {
                    AchievementType_3_ID = info.Value.id;
                }
            }
            else if (info.Value.type == 4 && GAchievement.Cumulative < info.Value.para_1)
            {
                if (AchievementType_4_ID == 0)
                {
                    AchievementType_4_ID = info.Value.id;
                }
            }
        }
        // When every row of a type is reached, fixed ids 3, 6, 9 and 12 are used so the row still
        // shows an entry.
        if( AchievementType_1_ID == 0)
        {
            AchievementType_1_ID = 3;
        }
        if (AchievementType_2_ID == 0)
        {
            AchievementType_2_ID = 6;
        }
        if (AchievementType_3_ID == 0)
        {
            AchievementType_3_ID = 9;
        }
        if (AchievementType_4_ID == 0)
        {
            AchievementType_4_ID = 12;
        }
    }
    /// <summary>
    /// 初始化成就信息;
    /// </summary>
    private void InitAchievementInfo()
    {
        // Row j of the main list is filled with the id chosen for type j.
        for (int j=1;j<=4;j++)
        {
            Transform Trans = AchievementListTrans.Find(string.Empty + j);
            int id = 0;
            if (j == 1)
            {
                id = AchievementType_1_ID;
            }
            else if (j == 2)
            {
                id = AchievementType_2_ID;
            }
            else if (j == 3)
            {
                id = AchievementType_3_ID;
            }
            else if (j == 4)
            {
                id = AchievementType_4_ID;
            }
            InitAchievementItem(Trans, id);
        }
    }
    /// <summary>
    /// 初始化成就条目;
    /// </summary>
    private void InitAchievementItem(Transform AchievementTrans,int AchievementID)
    {
        // Fills one row from a table id; an id not in the table leaves the row as it is. The
        // counter read depends on the row's type, and a type other than 1 to 4 reads 0.
        CSV.achievement_start_game_def AddAchievementInfo = CSV.achievement_start_game_def.Get(AchievementID);
        if (AddAchievementInfo == null)
        {
            return;
        }
        int num = 0;
        if ( AddAchievementInfo.type == 1)
        {
            num = GAchievement.SurvivalDays;
        }
        else if (AddAchievementInfo.type == 2)
        {
            num = GAchievement.OpenChapterNum;
        }
        else if (AddAchievementInfo.type == 3)
        {
            num = GAchievement.KillAnimal;
        }
        else if (AddAchievementInfo.type == 4)
        {
            num = GAchievement.Cumulative;
        }

        if (AddAchievementInfo != null)
        {
            // Progress is the counter over the target para_1: with 4 kills and a target of 10 it
            // is 0.4, the text reads 4/10 and FinishTags stays hidden; at 10 or more it reaches 1
            // and the tag shows.
            float Progress = num * 1.0f / AddAchievementInfo.para_1;
            // The icon sprite is chosen by type as AchievementType_1 to AchievementType_4.
            AchievementTrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetCommen("AchievementType_" + AddAchievementInfo.type);
            AchievementTrans.Find("Icon").GetComponent<Image>().SetNativeSize();
            AchievementTrans.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(AddAchievementInfo.name) + DescFormat.GetWorldStockDesc(45);
            AchievementTrans.Find("Progress").GetComponent<Text>().text = num + "/" + AddAchievementInfo.para_1;
            AchievementTrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(AddAchievementInfo.desc);
            AchievementTrans.Find("Reward").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(580) + DescFormat.GetDesc(AddAchievementInfo.award_desc);
            AchievementTrans.Find("Slider/Image").GetComponent<Image>().fillAmount = Progress;
            /// 完成;
            if (Progress >= 1)
            {
                AchievementTrans.Find("FinishTags").gameObject.SetActive(true);
            }
            else
            {
                AchievementTrans.Find("FinishTags").gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 初始化;
    /// </summary>
    private void Init()
    {
        // 获取目标;
        GetAchievementProgress();
        /// 初始化已获得的最低成就目标;
        InitAchievementInfo();
        AchievementTypeListTrans.gameObject.SetActive(false);
        TitleText.text = DescFormat.GetWorldStockDesc(388);// 成就面板;
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);// "确定";
        SecondTrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);// "确定";
    }
    /// <summary>
    /// 初始化子成就类型界面;
    /// </summary>
    private void InitAchievementTypeListTrans(int ClickType)
    {
        // Lists every table row of the clicked type, reached or not, so the sub-list shows the
        // whole chain for that type.
        AchievementTypeListTrans.gameObject.SetActive(true);
        AchievementTypeListTrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(387);// 子成就面板;

        // Runs on every open, before the rows for the clicked type are created again.
        DeleteNoUsePanel.DeleteChild(ContentTrans, string.Empty);
        foreach (KeyValuePair<int, CSV.achievement_start_game_def> info in CSV.achievement_start_game_def.ms_table)
        {

            if (info.Value.type == ClickType)
            {
                Transform AchievementTrans = (Transform)GameObject.Instantiate(AchievementItemTrans);
                AchievementTrans.gameObject.SetActive(true);
                // SetParent keeps world values by default, so the clone's local scale is set back
                // to one afterwards.
                AchievementTrans.SetParent(ContentTrans);
                AchievementTrans.transform.localScale = Vector3.one;
                // Each clone is named after its achievement id.
                AchievementTrans.name = string.Empty + info.Value.id;
                InitAchievementItem(AchievementTrans, info.Value.id);
            }
        }
        // A vertical normalized position of 1 scrolls the list back to its top.
        AchieveListScrollRect.verticalNormalizedPosition = 1f;
    }

    private void OnClickBtn()
    {
        LoadPanel.ClosePanel(name);
    }
    private void OnClickItem(string btnName)
    {
        // The button name is the type number, so int.Parse turns it back into the type to list.
        InitAchievementTypeListTrans(int.Parse(btnName));
    }
    private void OnSecondBtn()
    {
        AchievementTypeListTrans.gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update () {
		
	}
}
