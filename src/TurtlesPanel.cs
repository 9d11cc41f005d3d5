/*
 * Shows one creature from ExplorationSchedule.TurtlesList, chosen by a 1-based index, with its
 * name, picture, a spoken line and a drop hint. Each creature's spot is encoded as place ID -5
 * minus the index, so index 1 is -6 and index 3 is -8. When the hero's StartPlaceID equals that
 * value, the button starts a fight through SkillSetPanel; otherwise it sends the hero there.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

//==============================
//巨型蜥蜴说明面板
//==============================

public class TurtlesPanel : MonoBehaviour {

    private static TurtlesPanel ms_me;

    private Text TitleText;
    private Text DescText;
    private Text InfoText;
    private Text DropDescText;

    private Text TalkText;
    private Text HintText;

    private Image IconImage;

    private Transform ColorInfoTrans;

    private Button RetBtn;
    private Button TrueBtn;

    private ExplorationSchedule ThisExplorationSchedule;
    private HeroInfo hero;

    public static TurtlesPanel Me
    {
        get
        {
            return ms_me;
        }
    }

    void Awake()
    {
        ms_me = this;

        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        InfoText = transform.Find("Info").GetComponent<Text>();
        DropDescText = transform.Find("DropDesc").GetComponent<Text>();
        TalkText = transform.Find("Talk").GetComponent<Text>();
        HintText = transform.Find("Hint").GetComponent<Text>();
        IconImage = transform.Find("Icon").GetComponent<Image>();
        ColorInfoTrans = transform.Find("ColorInfo");
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();

        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        hero = PlayerData.Me.GetHero();
    }

    void Start()
    {
        RetBtn.onClick.AddListener(OnClickRet);
        TrueBtn.onClick.AddListener(OnClickBtn);
    }

    /// <summary>
    /// The 1-based index given to Init, which OnClickBtn reuses, so Init must run before the button
    /// is pressed.
    /// </summary>
    private int ThisTurtlesIndex;

    public void Init(int TurtlesIndex)
    {
        ThisTurtlesIndex = TurtlesIndex;
        // The list is 0-based, so index 1 reads element 0, while toraton_def is looked up with the
        // 1-based index unchanged.
        TurtlesInfo info = ThisExplorationSchedule.TurtlesList[TurtlesIndex - 1];
        CSV.toraton_def def = CSV.toraton_def.Get(TurtlesIndex);
        CSV.monster_riddle_def d = CSV.monster_riddle_def.Get(info.Turtles_ID);
        // If no monster_riddle_def row exists, the title, description and icon keep whatever they
        // showed before.
        if (d != null)
        {
            TitleText.text = DescFormat.GetDesc(d.monster_name);
            DescText.text = DescFormat.GetDesc(d.monster_desc);
            IconImage.sprite = LoadSprite.GetBossPicture(d.res_id);
           
        }

        // Turtles_TalkIndex and Turtles_ColorIndex are 0-based positions in the speak_tips and
        // drop_tips arrays of this creature's toraton_def row.
        TalkText.text = DescFormat.GetWorldStockDesc(568) + DescFormat.GetDesc(def.speak_tips[info.Turtles_TalkIndex]) + DescFormat.GetWorldStockDesc(569);
        DropDescText.text = DescFormat.GetWorldStockDesc(163) + DescFormat.GetDesc(def.drop_tips[info.Turtles_ColorIndex]);
        InfoText.text = DescFormat.GetWorldStockDesc(570);

        for (int i = 1; i <= 5; i++)
        {
            // Fills children "1" to "5" with consecutive description entries, 314 for "1" up to
            // 318 for "5".
            ColorInfoTrans.Find(string.Empty + i).GetComponent<Text>().text = DescFormat.GetWorldStockDesc(314 + i - 1);
        }
        HintText.text = DescFormat.GetWorldStockDesc(319);
 
        if (hero.MoveState.StartPlaceID == -5 - TurtlesIndex)
        {
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(268);
        }
        else
        {
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
        }
    }

    private void OnClickBtn()
    {
        if (hero.MoveState.StartPlaceID == -5 - ThisTurtlesIndex)
        {
            MonsterInfo monInfo = Monster.CreateMonster(ThisExplorationSchedule.TurtlesList[ThisTurtlesIndex - 1].Turtles_ID, 0, true);
            monInfo.IsTurtles = true;
            // Stored 0-based, matching the TurtlesList position rather than the panel's 1-based
            // index.
            monInfo.TurtlesIndex = ThisTurtlesIndex - 1;
            LoadPanel.AddPanel("SkillSetPanel");
            // SkillSetPanel.Me is read right after AddPanel, so the panel is opened before Init is
            // called on it.
            SkillSetPanel.Me.Init(monInfo, 0, false, false, FightType.其他);

            LoadPanel.ClosePanel(name);
        }
        else
        {
            Hero.SetPlayerState(PlayerState.None);
            // Uses the same -5 minus index encoding that Init compares against; for example, index
            // 2 sends the hero to -7.
            Hero.SetMoveDestination(-5 - ThisTurtlesIndex);
            LoadPanel.ClosePanel(name);
        }
    }

    private void OnClickRet()
    {
        LoadPanel.ClosePanel(name);
    }

    void Update()
    {

    }
}
