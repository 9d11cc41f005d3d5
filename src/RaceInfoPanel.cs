/*
 * Shows one monster race, read from the monster_def and monster_grow tables by race ID. The view
 * covers picture, description, count against maximum, expected change, drops and predator/prey
 * links. Awake caches the child references and publishes the instance through Me, Start wires the
 * four buttons, and Init fills the view. Init must run before any click, because the handlers read
 * the ThisRace and GProperty values it sets. A race with a count of zero can be revived through a
 * confirm box priced at reborn_cost_diamond. UpdateState calls Monster.AddRace and rebuilds the
 * view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 种族信息界面
/// </summary>

public class RaceInfoPanel : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so Me returns the most recently awakened panel.
    /// </summary>
    private static RaceInfoPanel ms_me;
    private Text TitleText;
    private Text DescTitleText;
    private Text RaceInfoTitleText;
    private Text BiologicalChainTitleText;
    private Image MonsterIcon;
    private Text MonsterDesc;
    private Transform RaceInfoTrans;
    private Text BiologicalChain;
    private Text HintDesc;
    private Button Btn;
    private Button ReLiveBtn;
    private Transform ReLiveHintUI;
    private Button ReLiveTrueBtn;
    private Button ReLiveFalseBtn;

    /// <summary>
    /// Set by Init. InitReLiveUI, the click handlers and UpdateState all read it.
    /// </summary>
    private RaceInfo ThisRace;
    private HeroInfo hero;
    private GameProperty GProperty;

    public static RaceInfoPanel Me
    {
        get { return ms_me; }
    }

    void Awake()
    {
        ms_me = this;
        MonsterIcon = transform.Find("Icon").GetComponent<Image>();
        MonsterDesc = transform.Find("Desc/Desc").GetComponent<Text>();
        DescTitleText = transform.Find("Desc/Title").GetComponent<Text>();
        RaceInfoTitleText = transform.Find("RaceInfo/Title").GetComponent<Text>();
        BiologicalChainTitleText = transform.Find("BiologicalChain/Title").GetComponent<Text>();
        RaceInfoTrans = transform.Find("RaceInfo");
        BiologicalChain = transform.Find("BiologicalChain/Desc").GetComponent<Text>();
        HintDesc = transform.Find("Hint").GetComponent<Text>();
        Btn = transform.Find("Button").GetComponent<Button>();
        ReLiveBtn = transform.Find("ReLiveBtn").GetComponent<Button>();
        TitleText = transform.Find("Title").GetComponent<Text>();


        ReLiveHintUI = transform.Find("ReLiveHintUI");
        ReLiveTrueBtn = ReLiveHintUI.Find("True").GetComponent<Button>();
        ReLiveFalseBtn = ReLiveHintUI.Find("False").GetComponent<Button>();

    }

    // Use this for initialization
    void Start()
    {
        ReLiveBtn.onClick.AddListener(OnClickReLiveBtn);
        Btn.onClick.AddListener(OnClickBtn);
        ReLiveTrueBtn.onClick.AddListener(OnClickTrueBtn);
        ReLiveFalseBtn.onClick.AddListener(OnClickFalseBtn);
    }

    public void Init(RaceInfo info)
    {
        GProperty = PlayerData.Me.GetGProperty();
        hero = PlayerData.Me.GetHero();
        ThisRace = info;
        CSV.monster_def monster_def = CSV.monster_def.Get(info.ID);
        CSV.monster_grow monster_grow = CSV.monster_grow.Get(info.ID);
        DescTitleText.text = DescFormat.GetWorldStockDesc(621);
        RaceInfoTitleText.text = DescFormat.GetWorldStockDesc(622);
        BiologicalChainTitleText.text = DescFormat.GetWorldStockDesc(623);
        MonsterIcon.sprite = LoadSprite.GetUnitPicture("" + monster_def.res_id);
        MonsterDesc.text = DescFormat.GetDesc(monster_def.monster_explain);
        TitleText.text = DescFormat.GetDesc(monster_grow.monster_name);
        RaceInfoTrans.Find("1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(168) + info.Num + "/" + monster_grow.max_unit_num;
        ExplorationSchedule data = PlayerData.Me.GetexplorationSchedule();
        float readPara = 1f;
        // Breeding is halved while the code door is open and the purifier is not. PurifierPanel
        // ends this state when it sets IsOpenPurifier.
        if (data.IsOpenCodeDoor && !data.IsOpenPurifier)
        {
            readPara = 0.5f;
        }
        // SeasonID minus 51 indexes the per-season arrays, so SeasonID 51 reads element 0.
        float breed = monster_grow.breed_probability * monster_grow.breed_season_para[PlayerData.Me.GetWorldInfo().SeasonID - 51] * readPara;
        float die = monster_grow.die_probability * monster_grow.die_season_para[PlayerData.Me.GetWorldInfo().SeasonID - 51];
        // The rates are divided by 10000 and then scaled by the current count. With season factors
        // of 1, breed 300, die 100 and Num 50 give (300-100)/10000*50 = 1.00, printed with two
        // decimals. A negative result means the race is shrinking.
        float changeNum = (breed - die) * 1.0f / 10000 * info.Num;
        RaceInfoTrans.Find("2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(169) + changeNum.ToString("f2");
        RaceInfoTrans.Find("3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(163) + DescFormat.GetDesc(monster_grow.drop_desc);
        // Cleared first because the text is built up with +=, and Init runs again from
        // UpdateState.
        BiologicalChain.text = string.Empty;
        HintDesc.text = DescFormat.GetWorldStockDesc(171);
        // The string "0" marks a missing link. When both links are missing a single stock line is
        // shown; otherwise each present link gets its own line.
        if (monster_grow.kill_target == "0" && monster_grow.be_kill_target == "0")
        {
            BiologicalChain.text += DescFormat.GetWorldStockDesc(147);
        }
        else
        {
            if (monster_grow.kill_target != "0")
            {
                BiologicalChain.text += DescFormat.GetDesc(monster_grow.kill_target) + "\n";
            }
            if (monster_grow.be_kill_target != "0")
            {
                BiologicalChain.text += DescFormat.GetDesc(monster_grow.be_kill_target) + "\n";
            }
        }
        Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        ReLiveBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(630);
        // A count above zero picks RaceBtn_2, and zero or below picks RaceBtn_1, which matches the
        // condition OnClickReLiveBtn checks.
        if (ThisRace.Num > 0)
        {
            ReLiveBtn.transform.GetComponent<Image>().sprite = LoadSprite.GetCommen("RaceBtn_2");
        }
        else
        {
            ReLiveBtn.transform.GetComponent<Image>().sprite = LoadSprite.GetCommen("RaceBtn_1");
        }
        // Called after the sprite swap so the button takes on the size of the new sprite.
        ReLiveBtn.transform.GetComponent<Image>().SetNativeSize();
    }

    void InitReLiveUI()
    {
        CSV.monster_grow monster_grow = CSV.monster_grow.Get(ThisRace.ID);
        int num = monster_grow.reborn_cost_diamond;

        ReLiveHintUI.gameObject.SetActive(true);
        ReLiveHintUI.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(630);
        // The diamond cost fills the placeholder in stock text 632.
        ReLiveHintUI.Find("Desc").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(632),num);
        ReLiveTrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        ReLiveFalseBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    private void OnClickReLiveBtn()
    {
        // Only a race with a count of zero or less opens the confirm box; for any other race the
        // click does nothing.
        if (ThisRace.Num <= 0)
        {
            InitReLiveUI();
        }
    }

    public void UpdateState()
    {
        Monster.AddRace(ThisRace.ID);
        // The race is re-read from the race dictionary, keyed by the ID as a string, so the view
        // is rebuilt from the entry as it stands after AddRace.
        Init(PlayerData.Me.GetRaceDic()["" + ThisRace.ID]);
        ReLiveHintUI.gameObject.SetActive(false);

        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(633));
    }

    private void OnClickTrueBtn()
    {
        CSV.monster_grow monster_grow = CSV.monster_grow.Get(ThisRace.ID);
        int num = monster_grow.reborn_cost_diamond;
        // With enough diamonds, the cost is deducted under the 种族刷新 purchase type. Otherwise the
        // shop prompt panel opens and nothing is charged.
        if (GProperty.Diamond >= num)
        {
            BackpackModule.DeleteDiamond(num, DiamondBuyType.种族刷新);
        }
        else
        {
            LoadPanel.AddPanel("GoToShopPanel");
        }
    }

    private void OnClickFalseBtn()
    {
        // Cancel only hides the confirm box and leaves the race unchanged.
        ReLiveHintUI.gameObject.SetActive(false);
    }

    private void OnClickBtn()
    {
        LoadPanel.ClosePanel(name);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
