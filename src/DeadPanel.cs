/*
 * Builds the death screen from the hero's record and offers ways to revive. Start fills the texts,
 * clears other panels, wires the buttons and sets TimeSchedule's timeout flag. Each revive handler
 * resets the hero's stats, refreshes MainPanel if it is open, continues the game, clears that flag
 * and closes this panel. The NondestructiveResurrection access flag decides which buttons appear:
 * either a single free revive, or a revive that increases the hero's HP penalty plus one that
 * spends the item with type 1 and ID 10081. When that item is missing, a hint offers a trip to the
 * shop, and Update keeps the item count current.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DeadPanel : MonoBehaviour
{
    /// <summary>
    /// Most recently awakened instance, reached through Me.
    /// </summary>
    private static DeadPanel ms_me;
    public static DeadPanel Me { get { return ms_me; } }

    private Image heroIcon;
    private Text NameText, DescText;
    private Transform AttribTrans, StateTrans, PunishmentDesc;
    private Button NormalResurgence, PropResurgence, NondestructiveResurgence;
    /// <summary>
    /// hero and GProperty are fetched once in Awake, and the revive handlers write to the hero.
    /// </summary>
    private HeroInfo hero;
    private GameProperty GProperty;

    void Awake()
    {
        ms_me = this;
        NameText = transform.Find("Name").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        heroIcon = transform.Find("Icon").GetComponent<Image>();
        AttribTrans = transform.Find("Attrib");
        StateTrans = transform.Find("State");
        PunishmentDesc = transform.Find("PunishmentDesc");
        DeadHintPanelTrans = transform.Find("DeadHintUI");
        NormalResurgence = transform.Find("NormalResurgence").GetComponent<Button>();
        PropResurgence = transform.Find("PropResurgence").GetComponent<Button>();
        NondestructiveResurgence = transform.Find("NondestructiveResurgence").GetComponent<Button>();
        hero = PlayerData.Me.GetHero();
        GProperty = PlayerData.Me.GetGProperty();
    }
    void Start()
    {
        Init();
        LoadPanel.ClearPanel();

        NormalResurgence.onClick.AddListener(OnClickNormalResurgence);
        PropResurgence.onClick.AddListener(OnClickPropResurgence);
        NondestructiveResurgence.onClick.AddListener(OnClickNondestructiveResurgence);
        // Set here, and cleared by every revive handler before the panel closes.
        TimeSchedule.Me.SetIsTimeOut(true);

        DeadHintPanelTrans.Find("ShopBtn").GetComponent<Button>().onClick.AddListener(OnClickGoToShop);
        DeadHintPanelTrans.Find("Cancel").GetComponent<Button>().onClick.AddListener(CloseDeadHintPanelTrans);
        DeadHintPanelTrans.gameObject.SetActive(false);
    }
    /// <summary>
    /// Assigned in Awake, so it is ready before Start wires its buttons.
    /// </summary>
    Transform DeadHintPanelTrans;
    private void Init()
    {
        heroIcon.sprite = LoadSprite.GetRoleHeadRound(hero.ID);
        heroIcon.SetNativeSize();

        NameText.text = string.Format(DescFormat.GetWorldStockDesc(194), hero.Name);

        DescText.text = string.Format(DescFormat.GetWorldStockDesc(195), PlayerData.Me.GetTimeUpadteInfo().LastUpdateDay);

        AttribTrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(196);
        // The HP row is written as a literal 0 instead of being read from the hero; the Vigor and
        // Food rows show the name of the hero's current state buff for each.
        AttribTrans.Find("1").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(1).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)0;
        AttribTrans.Find("2").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(2).attribute_name) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetDesc(CSV.role_attribute_buff.Get(hero.lifeAttribState.VigorState).attri_buff_name);
        AttribTrans.Find("3").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(3).attribute_name) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetDesc(CSV.role_attribute_buff.Get(hero.lifeAttribState.FoodState).attri_buff_name);

        StateTrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(197);
        string Str = string.Empty;
        // The buff keys are copied into a list and parsed as integer buff IDs, and int.Parse
        // throws on any key that is not a number. Only buffs with is_disp 1 are listed, joined by
        // "、": visible buffs A and B give "A、B", and none leaves Str empty.
        List<string> MyKeys = new List<string>(hero.BuffDic.Keys);
        for (int i = 0; i < MyKeys.Count; i++)
        {
            CSV.role_attribute_buff RoleAttributeBuff = CSV.role_attribute_buff.Get( int.Parse( MyKeys[i] ) );
            if (RoleAttributeBuff.is_disp == 1) {
                if (Str != string.Empty)
                    Str += "、";

                Str += DescFormat.GetDesc(RoleAttributeBuff.attri_buff_name);
            }
        }
        StateTrans.Find("1").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(201), Str);


        // MonsterID 0 means no killer is recorded. IsBoss picks which table the ID is looked up
        // in, and a missing row adds nothing. Separator 606 is added only when buff text already
        // comes before the killer's name.
        if (hero.DeadInfo.MonsterID != 0)
        {
            if (!hero.DeadInfo.IsBoss)
            {
                CSV.monster_def CSVMonster = CSV.monster_def.Get(hero.DeadInfo.MonsterID);
                if (CSVMonster != null)
                {
                    if (Str != string.Empty)
                        StateTrans.Find("1").GetComponent<Text>().text += DescFormat.GetWorldStockDesc(606);
                    StateTrans.Find("1").GetComponent<Text>().text += string.Format(DescFormat.GetWorldStockDesc(202), DescFormat.GetDesc(CSVMonster.monster_name));
                }
            }
            else
            {
                CSV.monster_riddle_def CSVMonster = CSV.monster_riddle_def.Get(hero.DeadInfo.MonsterID);
                if (CSVMonster != null)
                {
                    if (Str != string.Empty)
                        StateTrans.Find("1").GetComponent<Text>().text += DescFormat.GetWorldStockDesc(606);
                    StateTrans.Find("1").GetComponent<Text>().text += string.Format(DescFormat.GetWorldStockDesc(202), DescFormat.GetDesc(CSVMonster.monster_name));
                }
            }
        }

        // DeleteHp is the accumulated HP penalty, which the normal revive increases and the other
        // two revives reset to 0.
        PunishmentDesc.Find("1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(198) + hero.DeadInfo.DeleteHp;
        PunishmentDesc.Find("2").GetComponent<Text>().text =DescFormat.GetWorldStockDesc(199);

        // Same button setup as SetBtn: the free revive alone when the flag is set, otherwise the
        // normal and item revives with their cost hints.
        if (GProperty.functionAccess.NondestructiveResurrection)
        {
            NondestructiveResurgence.gameObject.SetActive(true);
            NormalResurgence.gameObject.SetActive(false);
            PropResurgence.gameObject.SetActive(false);
            NondestructiveResurgence.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(376);
        }
        else {
            NondestructiveResurgence.gameObject.SetActive(false);
            NormalResurgence.gameObject.SetActive(true);
            PropResurgence.gameObject.SetActive(true);
            NormalResurgence.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(225); //原地复活
            CSV.revival_def CSVRevival = CSV.revival_def.Get(1);
            NormalResurgence.transform.Find("Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(200), CSVRevival.reduce_hp);
            PropResurgence.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(226);
            PropResurgence.transform.Find("Hint").GetComponent<Text>().text = PropModule.GetPropName(1, 10081) + DescFormat.GetWorldStockDesc(45) + BackpackModule.GetPropNum(1, 10081);
        }

    }

    private void InitDeadHintPanelTrans()
    {
        DeadHintPanelTrans.gameObject.SetActive(true);
        DeadHintPanelTrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(624);
        DeadHintPanelTrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(625);
        DeadHintPanelTrans.Find("ShopBtn/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        DeadHintPanelTrans.Find("Cancel/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }
    /// <summary>
    /// Public, so the buttons can be refreshed after the access flag changes without rebuilding the
    /// rest of the panel.
    /// </summary>
    public void SetBtn()
    {
        if (GProperty.functionAccess.NondestructiveResurrection)
        {
            NondestructiveResurgence.gameObject.SetActive(true);
            NormalResurgence.gameObject.SetActive(false);
            PropResurgence.gameObject.SetActive(false);
            NondestructiveResurgence.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(376);
        }
        else {
            NondestructiveResurgence.gameObject.SetActive(false);
            NormalResurgence.gameObject.SetActive(true);
            PropResurgence.gameObject.SetActive(true);
            NormalResurgence.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(225); //原地复活
            CSV.revival_def CSVRevival = CSV.revival_def.Get(1);
            NormalResurgence.transform.Find("Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(200), CSVRevival.reduce_hp);
            PropResurgence.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(226);
            PropResurgence.transform.Find("Hint").GetComponent<Text>().text = PropModule.GetPropName(1, 10081) + DescFormat.GetWorldStockDesc(45) + BackpackModule.GetPropNum(1, 10081);
        }
    }
    /// <summary>
    /// Opens the shop with arguments 3 and 4 and hides the hint, leaving the death screen open
    /// underneath so that Update can show any newly bought count.
    /// </summary>
    void OnClickGoToShop()
    {
        LoadPanel.AddPanel("ShopPanel");
        ShopPanel.Me.Init(3, 4);
        DeadHintPanelTrans.gameObject.SetActive(false);
    }
    void CloseDeadHintPanelTrans()
    {
        DeadHintPanelTrans.gameObject.SetActive(false);
    }
    /// <summary>
    /// The penalty grows by reduce_hp but is capped so that max HP minus the penalty never drops
    /// below limit_hp. With max 100, penalty 50, reduce_hp 20 and limit_hp 40, the penalty becomes
    /// 70, leaving 30, which is below 40, so the penalty is set to 60.
    /// </summary>
    void OnClickNormalResurgence()
    {
        // Clearing the killer keeps a later death screen from showing it unless it is set again.
        hero.DeadInfo.MonsterID = 0;
        CSV.revival_def CSVRevival = CSV.revival_def.Get(1);
        hero.DeadInfo.DeleteHp += CSVRevival.reduce_hp;
        if (Hero.GetHeroMaxHp() - hero.DeadInfo.DeleteHp < CSVRevival.limit_hp)
        {
            hero.DeadInfo.DeleteHp = (int)Hero.GetHeroMaxHp() - CSVRevival.limit_hp;
        }

        // Hp, Vigor and Food are refilled from attributes 1 to 3 and both injury values are
        // cleared, the same as in the other two handlers.
        hero.Hp = (int)Hero.GetHeroAttrib(1);
        hero.Vigor = (int)Hero.GetHeroAttrib(2);
        hero.Food = (int)Hero.GetHeroAttrib(3);
        hero.inner_injury = 0;
        hero.outer_injury = 0;
        if (LoadPanel.PanelIsActive("MainPanel"))
        {
            MainPanel.Me.UpdateAttrib_Food();
            MainPanel.Me.UpdateAttrib_Hp();
            MainPanel.Me.UpdateAttrib_Vigor();
        }
        // Continuing the game, clearing the timeout flag and then closing the panel; all three
        // handlers end in this order.
        EnterGameModule.ContinueGame();
        TimeSchedule.Me.SetIsTimeOut(false);
        LoadPanel.ClosePanel(this.name);
    }
    /// <summary>
    /// Spends one of the item and removes the HP penalty entirely; when none is held, the shop hint
    /// opens instead and the death screen stays.
    /// </summary>
    void OnClickPropResurgence()
    {
        int PropNum = BackpackModule.GetPropNum(1, 10081);
        if (PropNum > 0)
        {
            BackpackModule.DeleteProp(1, 10081, 1);
            hero.DeadInfo.MonsterID = 0;
            hero.DeadInfo.DeleteHp = 0;
            hero.Hp = (int)Hero.GetHeroAttrib(1);
            hero.Vigor = (int)Hero.GetHeroAttrib(2);
            hero.Food = (int)Hero.GetHeroAttrib(3);
            hero.inner_injury = 0;
            hero.outer_injury = 0;
            if (LoadPanel.PanelIsActive("MainPanel"))
            {
                MainPanel.Me.UpdateAttrib_Food();
                MainPanel.Me.UpdateAttrib_Hp();
                MainPanel.Me.UpdateAttrib_Vigor();
            }
            EnterGameModule.ContinueGame();
            TimeSchedule.Me.SetIsTimeOut(false);
            LoadPanel.ClosePanel(this.name);
        }
        else
        {
            InitDeadHintPanelTrans();

        }
    }
    /// <summary>
    /// Free revive, shown only when the access flag is set; it also removes the whole HP penalty.
    /// </summary>
    void OnClickNondestructiveResurgence()
    {
        hero.DeadInfo.MonsterID = 0;
        hero.DeadInfo.DeleteHp =0;
        hero.Hp = (int)Hero.GetHeroAttrib(1);
        hero.Vigor = (int)Hero.GetHeroAttrib(2);
        hero.Food = (int)Hero.GetHeroAttrib(3);
        hero.inner_injury = 0;
        hero.outer_injury = 0;
        if (LoadPanel.PanelIsActive("MainPanel"))
        {
            MainPanel.Me.UpdateAttrib_Food();
            MainPanel.Me.UpdateAttrib_Hp();
            MainPanel.Me.UpdateAttrib_Vigor();
        }
        EnterGameModule.ContinueGame();
        TimeSchedule.Me.SetIsTimeOut(false);
        LoadPanel.ClosePanel(this.name);
    }

    /// <summary>
    /// Rewritten every frame so the item count follows purchases, or use, while the panel is open.
    /// </summary>
    void Update() {
        PropResurgence.transform.Find("Hint").GetComponent<Text>().text = PropModule.GetPropName(1, 10081) + DescFormat.GetWorldStockDesc(45) + BackpackModule.GetPropNum(1, 10081);
    }
}
