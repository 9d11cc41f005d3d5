/*
 * Shows a confirmation panel before a boss or monster fight and hands off to the fight. Init fills
 * the panel in order: the monster's picture and text, icons for the drop rewards, the hero's skill
 * cards and the auto-fight count. While the panel is open, TimeSchedule's time-out flag is set to
 * true, and it is set back to false on close or when the fight starts. Click handlers get their
 * IDs by parsing GameObject names written while the lists were filled. Picking skill cards changes
 * the hero's assembled card list and skill lists. The fight button either opens a hint panel or
 * opens the fight panel, rebuilds the pet's skills and closes this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

//boss战
public class LostLandBossPanel : MonoBehaviour
{
    private Text TitleText;
    private Transform MonsterInfoTrans;
    private Transform MonsterSkillTrans;
    private Transform HeroSkillTrans;
    private Transform AutomaticFightTrans;
    private Transform SkillInfoUITrans;
    private Button RetBtn;
    private Button FightBtn;
    private Button FalseBtn;
    /// <summary>
    /// Created fresh in each Init call, then read by the skill popup, the attribute view and both
    /// fight hand-offs.
    /// </summary>
    private MonsterInfo MInfo;
    private HeroInfo hero;
    /// <summary>
    /// The role_def row for the hero's ID, whose skill_card_id and skill_card_is_use arrays are
    /// read in parallel by index.
    /// </summary>
    private CSV.role_def roledef;
    private InputField AutomaticFightInput;
    private RaceModelInfo ThisRaceModel;
    private Transform TraitRaiseUITrans;
    private Button MonsterInfoBtn;

    /// <summary>
    /// Set in Awake, so Me returns the most recently awakened panel; callers use it right after
    /// LoadPanel.AddPanel, following the same Panel.Me.Init pattern this class uses for other
    /// panels.
    /// </summary>
    private static LostLandBossPanel me;

    public static LostLandBossPanel Me
    {
        get { return me; }
    }

    /// <summary>
    /// These two flags are passed on as they are to both IntoEventHintPanel.Init and
    /// FightEventPanel.Init.
    /// </summary>
    private bool MonsterIsCryptMonster;
    private bool MonsterIsRescoure;
    private LostLandInfo ThisLostLandInfo;
    private int EventIndex;
    /// <summary>
    /// The drop_def key used to build the reward icons in InitReward.
    /// </summary>
    private int MonsterDropID;
    private FightType ThisFightType;

    /// <summary>
    /// IDs of unlocked skill cards, added by IniHeroSkill; OnClickHeroSkillItem opens the card
    /// popup only for IDs found here.
    /// </summary>
    private List<int> HeroCardIDList = new List<int>();
    private List<int> MonsterCardIDList = new List<int>();
    /// <summary>
    /// Number of automatic fights; it starts at 1, is updated by the plus, minus and edit handlers,
    /// and is passed to the fight panels.
    /// </summary>
    private int AutomaticFightNum = 1;
    /// <summary>
    /// Reset to 1 by Init and used as the upper bound for the auto-fight input.
    /// </summary>
    private int MonsterMaxNum = 1;
    /// <summary>
    /// Card last clicked in the hero list; OnClickChooseSkill and the popup's marker both depend on
    /// it being set first.
    /// </summary>
    private int ClickSkillCardID;

    /// <summary>
    /// Caches child references by hierarchy path, so renaming a child in the prefab makes the
    /// matching GetComponent call throw a NullReferenceException here.
    /// </summary>
    private void Awake()
    {
        me = this;
        TitleText = transform.Find("Title").GetComponent<Text>();
        MonsterInfoTrans = transform.Find("MonsterInfo");
        MonsterSkillTrans = transform.Find("MonsterSkill");
        HeroSkillTrans = transform.Find("HeroSkill");
        AutomaticFightTrans = transform.Find("AutomaticFight");
        SkillInfoUITrans = transform.Find("SkillInfo");
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        FightBtn = transform.Find("Fight").GetComponent<Button>();
        FalseBtn = transform.Find("False").GetComponent<Button>();
        MonsterInfoBtn = transform.Find("MonsterInfo/MonsterInfoBtn").GetComponent<Button>();
        TraitRaiseUITrans = transform.Find("TraitRaiseUI");

        AutomaticFightInput = AutomaticFightTrans.Find("ChooseNum/InputField").GetComponent<InputField>();
    }

    /// <summary>
    /// Both the trait prompt's True and Ret buttons close it the same way; both overlays start
    /// hidden until a click shows them.
    /// </summary>
    private void Start()
    {
        RetBtn.onClick.AddListener(OnClose);
        FalseBtn.onClick.AddListener(OnClose);
        FightBtn.onClick.AddListener(OnClickFight);
        MonsterInfoBtn.onClick.AddListener(OnClickLookAttrib);

        TraitRaiseUITrans.Find("True").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUITrueBtn);
        TraitRaiseUITrans.Find("GoShop").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUIGoShopBtn);
        TraitRaiseUITrans.Find("Ret").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUITrueBtn);

        TraitRaiseUITrans.gameObject.SetActive(false);
        SkillInfoUITrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fields are assigned before the Init helpers run because those helpers read MInfo, hero,
    /// roledef and MonsterDropID.
    /// </summary>
    public void Init(int MosterID, int DropID, FightType fightType)
    {
        ThisFightType = fightType;
        MonsterDropID = DropID;
        ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        TimeSchedule.Me.SetIsTimeOut(true);
        MInfo = Monster.CreateMonster(MosterID, 0, false);
        hero = PlayerData.Me.GetHero();
        MonsterMaxNum = 1;
        roledef = CSV.role_def.Get(hero.ID);

        // The numeric arguments are keys into the localized text table, used for the titles and
        // button labels.
        TitleText.text = DescFormat.GetWorldStockDesc(810);
        FalseBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
        FightBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(268);
        MonsterInfoBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(857);

        InitMonsterInfo();
        InitReward();
        IniHeroSkill();
        IniAutomaticFight();
    }

    /// <summary>
    /// Bosses take their data from monster_riddle_def, a map-element sprite and a scale from the
    /// table; other monsters use monster_def and a unit picture at scale 1.
    /// </summary>
    private void InitMonsterInfo()
    {
        if (!MInfo.IsBoss)
        {
            CSV.monster_def MonsterDef = CSV.monster_def.Get(MInfo.ID);
            MonsterInfoTrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetUnitPicture(MonsterDef.res_id + "");
            // SetNativeSize runs before scaling, so a res_size of 1.5 gives one and a half times
            // the sprite's native size.
            MonsterInfoTrans.Find("Icon").GetComponent<Image>().SetNativeSize();
            MonsterInfoTrans.Find("Icon").localScale = Vector3.one;
            MonsterInfoTrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(MonsterDef.monster_explain);
            MonsterInfoTrans.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(MonsterDef.monster_name);
        }
        else
        {
            CSV.monster_riddle_def boss_monster_def = CSV.monster_riddle_def.Get(MInfo.ID);
            MonsterInfoTrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMapElement(boss_monster_def.res_id + "");
            MonsterInfoTrans.Find("Icon").GetComponent<Image>().SetNativeSize();
            MonsterInfoTrans.Find("Icon").localScale = Vector3.one * boss_monster_def.res_size;
            MonsterInfoTrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(boss_monster_def.monster_desc);
            MonsterInfoTrans.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(boss_monster_def.monster_name);
        }
    }

    /// <summary>
    /// Clears the reward grid first so that a second Init does not stack icons, then clones the
    /// RewardItem template once per drop entry.
    /// </summary>
    private void InitReward()
    {
        MonsterSkillTrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1169);
        MonsterSkillTrans.Find("Info").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(797);
        MonsterSkillTrans.Find("Hint").GetComponent<Text>().text = string.Empty;
        MonsterSkillTrans.Find("Null").GetComponent<Text>().text = string.Empty;
        Transform RewardItem = transform.Find("RewardItem");
        Transform grid = MonsterSkillTrans.Find("Scroll View/Viewport/Content");
        DeleteNoUsePanel.DeleteChild(grid, string.Empty);
        int drop_id = MonsterDropID;
        CSV.drop_def drop_def_data = CSV.drop_def.Get(drop_id);
        // item_type, item_id and max_item_num are parallel arrays; item_type's length drives the
        // loop, so the other two need at least as many entries.
        for (int j = 0; j < drop_def_data.item_type.Length; j++)
        {
            int value = drop_def_data.item_type[j];
            int calss = drop_def_data.item_id[j];
            int num = drop_def_data.max_item_num[j];

            Transform item = UnityEngine.Object.Instantiate(RewardItem);
            item.SetParent(grid);
            item.gameObject.SetActive(true);
            item.localScale = Vector3.one;
            item.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(value, calss);
            // Encodes type, class and count; for example, type 3, class 1001 and count 5 gives
            // "3_1001_5", which OnClickItem splits back into three integers.
            item.name = value + "_" + calss + "_" + num;
        }
    }

    /// <summary>
    /// Rebuilds the hero card list and the "assembled/limit" line, where the limit is game_para 15
    /// plus the CardLimit from function access; for example, para 3 and CardLimit 1 with two
    /// assembled cards reads 2/4.
    /// </summary>
    private void IniHeroSkill()
    {
        HeroSkillTrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(800);
        HeroSkillTrans.Find("Info").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(797) + "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(801) + hero.AssembleSkillCardList.Count + "/" + (CSV.game_para.Get(15).para + PlayerData.Me.GetGProperty().functionAccess.CardLimit) + "</color>";
        HeroSkillTrans.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(802);
        HeroSkillTrans.Find("Null").GetComponent<Text>().text = string.Empty;
        Transform SkillItem = transform.Find("HeroSkillItem");
        Transform grid = HeroSkillTrans.Find("Scroll View/Viewport/Content");
        DeleteNoUsePanel.DeleteChild(grid, string.Empty);
        // The template is switched on before cloning so the clones are active, then switched off
        // again at the end.
        SkillItem.gameObject.SetActive(true);

        // A zero in the first slot means the role has no skill cards, and the list stays empty.
        if(roledef.skill_card_id[0] != 0)
        {
            for(int i = 0;i < roledef.skill_card_id.Length;i++)
            {
                CSV.skill_card_def equipment = CSV.skill_card_def.Get(roledef.skill_card_id[i]);
                if (equipment != null)
                {
                    Transform Item = UnityEngine.Object.Instantiate(SkillItem);
                    Item.SetParent(grid);
                    Item.localScale = Vector3.one;
                    // The card ID is stored as the item name because click handlers parse
                    // btn.transform.parent.name, so the clickable object has to be a child of this
                    // item.
                    Item.name = string.Empty + equipment.id;
                    Item.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetSkillCard(equipment.res_id);
                    Item.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(equipment.name);

                    // A card counts as usable if the config marks it in use or the hero has
                    // unlocked it; only those cards are added to HeroCardIDList.
                    if (roledef.skill_card_is_use[i] == 1 || hero.UnLockSkillCardList.Contains(equipment.id))
                    {
                        Item.Find("IsEffect").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(811);
                        HeroCardIDList.Add(equipment.id);
                    }
                    else
                    {
                        //未解锁
                        Item.Find("IsEffect").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(812);
                    }

                    // Assembled cards show the Image marker at full size, and the others are
                    // shrunk to 0.8 without a marker.
                    if (hero.AssembleSkillCardList.Contains(equipment.id))
                    {
                        Item.Find("Image").gameObject.SetActive(true);
                        Item.localScale = Vector3.one;
                    }
                    else
                    {
                        Item.Find("Image").gameObject.SetActive(false);
                        Item.localScale = Vector3.one * 0.8f;
                    }
                }
            }
        }
        SkillItem.gameObject.SetActive(false);
    }

    /// <summary>
    /// The Num line shows MonsterMaxNum, and the input is seeded with the current count.
    /// </summary>
    private void IniAutomaticFight()
    {
        AutomaticFightTrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(803);
        AutomaticFightTrans.Find("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(804) + MonsterMaxNum;
        AutomaticFightTrans.Find("ChooseNum/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(805);
        AutomaticFightInput.text = string.Empty + AutomaticFightNum;
    }

    /// <summary>
    /// A type of 1 shows a passive monster skill; any other value shows a skill card with the
    /// assemble toggle. Every field is blanked first so text or sprites from the last skill shown
    /// do not remain.
    /// </summary>
    private void InitSkillInfoUI(int skillID, int type)
    {
        SkillInfoUITrans.gameObject.SetActive(true);
        SkillInfoUITrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(808);
        SkillInfoUITrans.Find("Desc").GetComponent<Text>().text = string.Empty;
        SkillInfoUITrans.Find("Icon").GetComponent<Image>().sprite = null;
        SkillInfoUITrans.Find("Icon/Text").GetComponent<Text>().text = string.Empty;
        SkillInfoUITrans.Find("Hint").GetComponent<Text>().text = string.Empty;
        SkillInfoUITrans.Find("Choose/Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(801) + hero.AssembleSkillCardList.Count + "/" + (CSV.game_para.Get(15).para + PlayerData.Me.GetGProperty().functionAccess.CardLimit);
        SkillInfoUITrans.Find("Choose/Use").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(801);
        SkillInfoUITrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        if (type == 1)
        {
            SkillInfoUITrans.Find("Choose").gameObject.SetActive(false);

            CSV.skill_passivity_def skilldef = CSV.skill_passivity_def.Get(skillID);
            SkillInfoUITrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(skilldef.desc);
            SkillInfoUITrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetSkillPassivityIcon(skilldef.res_id);
            // The icon caption depends on whether the current monster actually has this passive
            // skill.
            if (MInfo.SkillList.Contains(skillID))
            {
                SkillInfoUITrans.Find("Icon/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(806);
            }
            else
            {
                SkillInfoUITrans.Find("Icon/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(807);
            }

            SkillInfoUITrans.Find("Hint").GetComponent<Text>().text = DescFormat.GetDesc(skilldef.monster_skill_tips);
        }
        else
        {
            CSV.skill_card_def skilldef = CSV.skill_card_def.Get(skillID);
            SkillInfoUITrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(skilldef.desc);
            SkillInfoUITrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetSkillCard(skilldef.res_id);

            SkillInfoUITrans.Find("Choose").gameObject.SetActive(true);
            // The marker checks ClickSkillCardID rather than skillID, so callers pass the same ID
            // for both.
            if (hero.AssembleSkillCardList.Contains(ClickSkillCardID))
                SkillInfoUITrans.Find("Choose/Click/Image").gameObject.SetActive(true);
            else
                SkillInfoUITrans.Find("Choose/Click/Image").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// int.Parse throws if the name does not hold three numeric parts separated by underscores, as
    /// written by InitReward.
    /// </summary>
    public void OnClickItem(GameObject btn)
    {
        string[] str = btn.name.Split('_');
        int Type = int.Parse(str[0]);
        int Class = int.Parse(str[1]);
        int Num = int.Parse(str[2]);
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(Type, Class, Num, false, null, null, false);
    }

    public void OnClickMonsterSkillItem(GameObject btn)
    {
        // Expects the button's parent to be named with a passive skill ID.
        int value = int.Parse(btn.transform.parent.name);
        InitSkillInfoUI(value, 1);
    }

    public void OnClickHeroSkillItem(GameObject btn)
    {
        // Locked cards show a floating hint instead of the popup, but their ID is still kept in
        // ClickSkillCardID.
        ClickSkillCardID = int.Parse(btn.transform.parent.name);
        if (HeroCardIDList.Contains(ClickSkillCardID))
        {
            InitSkillInfoUI(ClickSkillCardID, 2);
        }
        else
        {
            //未解锁
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(813));
        }
    }

    public void OnCloseSkillInfoUI()
    {
        SkillInfoUITrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// Switches ClickSkillCardID in or out of the assembled list. Removing it also removes its role
    /// and pet skill IDs; adding happens only while the count is below the limit. At the limit
    /// nothing changes, but both views are redrawn anyway.
    /// </summary>
    public void OnClickChooseSkill(GameObject btn)
    {
        CSV.skill_card_def skilldef = CSV.skill_card_def.Get(ClickSkillCardID);
        if (hero.AssembleSkillCardList.Contains(ClickSkillCardID))
        {
            btn.transform.Find("Image").gameObject.SetActive(false);
            // List.Remove takes out only the first match, so IDs added twice need two removals.
            hero.AssembleSkillCardList.Remove(ClickSkillCardID);
            // A zero in the first slot of role_skill_id or pet_skill_id means the card grants none
            // of that kind.
            if(skilldef.role_skill_id[0] != 0)
            {
                for (int i = 0; i < skilldef.role_skill_id.Length; i++)
                {
                    hero.SkillList.Remove(skilldef.role_skill_id[i]);
                }
            }

            if (skilldef.pet_skill_id[0] != 0)
            {
                for (int j = 0; j < skilldef.pet_skill_id.Length; j++)
                {
                    hero.pet.SkillList.Remove(skilldef.pet_skill_id[j]);
                }
            }
        }
        else if (hero.AssembleSkillCardList.Count < CSV.game_para.Get(15).para + PlayerData.Me.GetGProperty().functionAccess.CardLimit)
        {
            btn.transform.Find("Image").gameObject.SetActive(true);
            hero.AssembleSkillCardList.Add(ClickSkillCardID);
            if (skilldef.role_skill_id[0] != 0)
            {
                for (int i = 0; i < skilldef.role_skill_id.Length; i++)
                {
                    hero.SkillList.Add(skilldef.role_skill_id[i]);
                }
            }

            if (skilldef.pet_skill_id[0] != 0)
            {
                for (int j = 0; j < skilldef.pet_skill_id.Length; j++)
                {
                    hero.pet.SkillList.Add(skilldef.pet_skill_id[j]);
                }
            }
        }

        // Redraws the card list and the popup so the count, markers and scale match the new
        // selection.
        IniHeroSkill();
        InitSkillInfoUI(ClickSkillCardID, 2);
    }

    /// <summary>
    /// Clears the time-out flag before closing; the panel closes itself using its own GameObject
    /// name as the key.
    /// </summary>
    private void OnClose()
    {
        TimeSchedule.Me.SetIsTimeOut(false);
        LoadPanel.ClosePanel(name);
    }

    private void OnClickFight()
    {
        // A hero with a pet (ID not zero) whose food is at or below zero gets the hint panel
        // instead, and this panel stays open.
        if (hero.pet.ID != 0 && hero.pet.FoodValue <= 0)
        {
            LoadPanel.AddPanel("IntoEventHintPanel");
            IntoEventHintPanel.Me.Init(0, MInfo, AutomaticFightNum, MonsterIsCryptMonster, MonsterIsRescoure, ThisFightType);
        }
        else
        {
            LoadPanel.AddPanel("FightEventPanel");
            FightEventPanel.Me.Init(0, MInfo, MonsterIsCryptMonster, MonsterIsRescoure, AutomaticFightNum, ThisFightType);

            // The pet's skill list is cleared and rebuilt only from the cards now assembled, so
            // skills from cards removed earlier are dropped.
            hero.pet.SkillList.Clear();
            for (int i = 0; i < hero.AssembleSkillCardList.Count; i++)
            {
                CSV.skill_card_def card = CSV.skill_card_def.Get(hero.AssembleSkillCardList[i]);
                if (card.pet_skill_id[0] != 0)
                {
                    for (int j = 0; j < card.pet_skill_id.Length; j++)
                    {
                        hero.pet.SkillList.Add(card.pet_skill_id[j]);
                    }
                }
            }

            TimeSchedule.Me.SetIsTimeOut(false);
            LoadPanel.ClosePanel(name);
            // Also closes MonsterCryptPanel, as the fight replaces both panels.
            LoadPanel.ClosePanel("MonsterCryptPanel");
        }
    }

    #region 加减按钮
    public void SellAdd()
    {
        // MonsterMaxNum is passed as the upper bound, and the helper's return value becomes the
        // new count.
        AutomaticFightNum = InputStringFormat.Input_Add(AutomaticFightInput, MonsterMaxNum);
    }

    public void SellDelete()
    {
        // 1 is passed as the lower bound for decreasing.
        AutomaticFightNum = InputStringFormat.Input_Delete(AutomaticFightInput, 1);
    }

    public void SellChange()
    {
        // Handles typed edits, passing MonsterMaxNum as the upper bound and 1 as the lower bound.
        AutomaticFightNum = InputStringFormat.Input_Change(AutomaticFightInput, MonsterMaxNum, 1);
    }
    #endregion

    #region 解锁特性
    //特性解锁界面
    private void InitTraitRaiseUITrans()
    {
        // Shows the purchase prompt, filling its name, description and price from a fixed
        // system_mall_function_def entry.
        TraitRaiseUITrans.gameObject.SetActive(true);

        CSV.system_mall_function_def system_mall = CSV.system_mall_function_def.Get(1258);

        TraitRaiseUITrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(742);
        TraitRaiseUITrans.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(system_mall.name);
        TraitRaiseUITrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(system_mall.desc);
        TraitRaiseUITrans.Find("Prices").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(422) + system_mall.price;
        TraitRaiseUITrans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
        TraitRaiseUITrans.Find("GoShop/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(464);
    }

    private void OnClickTraitRaiseUITrueBtn()
    {
        TraitRaiseUITrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the prompt before opening the shop, so the prompt is not left showing behind it.
    /// </summary>
    private void OnClickTraitRaiseUIGoShopBtn()
    {
        TraitRaiseUITrans.gameObject.SetActive(false);
        //打开商城
        LoadPanel.AddPanel("ShopPanel");
        ShopPanel.Me.Init(2, 2);
    }

    public void OnClickTraitRaiseBtn()
    {
        InitTraitRaiseUITrans();
    }
    #endregion

    /// <summary>
    /// Opens the attribute view for the monster created in Init.
    /// </summary>
    private void OnClickLookAttrib()
    {
        LoadPanel.AddPanel("MonsterInfoPanel");
        MonsterInfoPanel.Me.Init(MInfo);
    }

    private void Update()
    {

    }
}
