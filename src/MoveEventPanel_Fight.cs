/*
 * Shows a confirm dialog for a map event tied to a monster and routes the player's choice. Awake
 * publishes the instance through Me and caches the child widgets, and Start wires the buttons.
 * Init must then be given an event id; it fills the text and icon from the event and monster rows
 * and keeps the id. Confirming hands the event to a follow-up panel chosen by event type, while
 * cancelling returns the hero to moving.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveEventPanel_Fight : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Me stays null until a panel instance has woken.
    /// </summary>
    private static MoveEventPanel_Fight ms_me;
    private Text TitleText;
    private Text DescText;
    private Text HintText;

    private Button TrueBtn;
    private Button CancelBtn;
    private Button RetBtn;

    /// <summary>
    /// Kept by Init so the confirm handler can look up the same event row again on click.
    /// </summary>
    private int ThisEventID;

    public static MoveEventPanel_Fight Me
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
        HintText = transform.Find("Hint").GetComponent<Text>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
        CancelBtn = transform.Find("Cancel").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
    }

    // Use this for initialization
    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickTrueBtn);
        CancelBtn.onClick.AddListener(OnClickCancelBtn);
        // The return button shares the cancel handler, so both end the event the same way.
        RetBtn.onClick.AddListener(OnClickCancelBtn);
    }
    public void Init(int EventID)
    {
        ThisEventID = EventID;
        CSV.instance_event_def iedef = CSV.instance_event_def.Get(EventID);
        CSV.monster_def mdef = CSV.monster_def.Get(iedef.event_target);

        TitleText.text = DescFormat.GetWorldStockDesc(331);
        DescText.text = DescFormat.GetDesc(iedef.event_ui_desc);
        // Picks one hint line at random; the int overload of Range excludes its upper bound, so
        // every index of begin_ui_disp can come up, and the array needs at least one entry.
        HintText.text = DescFormat.GetDesc(iedef.begin_ui_disp[UnityEngine.Random.Range(0, iedef.begin_ui_disp.Length)]);
        transform.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetUnitPicture("" + mdef.res_id);
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        CancelBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    void OnClickTrueBtn()
    {
        CSV.instance_event_def iedef = CSV.instance_event_def.Get(ThisEventID);
        // Type 1 goes to SkillSetPanel with a freshly created monster; every other type goes to
        // OtherEventPanel with the same kind of monster.
        if (iedef.event_type == 1)
        {
            HeroInfo hero = PlayerData.Me.GetHero();
            LoadPanel.AddPanel("SkillSetPanel");
            SkillSetPanel.Me.Init(Monster.CreateMonster(iedef.event_target, 0, false),
                ThisEventID, false, false, FightType.其他);
        }
        else
        {
            LoadPanel.AddPanel("OtherEventPanel");
            OtherEventPanel.Me.Init(ThisEventID, Monster.CreateMonster(iedef.event_target, 0, false));
        }
        // Runs after the next panel has been opened and initialised, so the flow moves on before
        // this dialog goes away.
        LoadPanel.ClosePanel(name);
    }

    void OnClickCancelBtn()
    {
        Hero.SetMoveState();
        LoadPanel.ClosePanel(name);
    }
}
