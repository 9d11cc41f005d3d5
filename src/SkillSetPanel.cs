/*
 * Runs the pre-fight panel for one monster. Init stores the monster, the event and the fight
 * flags, and pauses the game timer. It then fills four sections: the monster's portrait, its
 * passive skills, the hero's skill cards and the auto-fight count. Clicking a skill item opens a
 * detail sub-panel; for a usable hero card, that sub-panel toggles whether the card is assembled,
 * which edits the hero's and the pet's skill lists and redraws the list. Fight either opens a food
 * hint panel, when the pet has no food, or opens the fight panel and rebuilds the pet's skills
 * from the assembled cards. The static Me exposes the most recently awakened instance to other
 * panels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SkillSetPanel : MonoBehaviour
{
    /// <summary>
    /// All UI references below are looked up by child path once in Awake, so the prefab hierarchy
    /// must keep these names.
    /// </summary>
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
    /// The monster being fought. InitMonsterSkill appends its active passive skills to
    /// MInfo.SkillList, and InitSkillInfoUI reads that list to label a skill as active or inactive.
    /// </summary>
    private MonsterInfo MInfo;
    private HeroInfo hero;
    /// <summary>
    /// IDs of hero cards that may be opened, meaning cards enabled by default or unlocked.
    /// OnClickHeroSkillItem refuses any card not in this list.
    /// </summary>
    private List<int> HeroCardIDList = new List<int>();
    /// <summary>
    /// Passive skills of the monster that passed SkillModule.IsSkillSetUp. The second loop of
    /// InitMonsterSkill uses this list to skip them so that none is listed twice.
    /// </summary>
    private List<int> MonsterCardIDList = new List<int>();
    /// <summary>
    /// Definition of the hero's role. Its skill_card_id and skill_card_is_use arrays are read as
    /// parallel arrays by index.
    /// </summary>
    private CSV.role_def roledef;

    private InputField AutomaticFightInput;
    /// <summary>
    /// Number of fights chosen for auto-fight. It starts at 1, keeps its value between Init calls
    /// and is passed to whichever fight panel opens.
    /// </summary>
    private int AutomaticFightNum = 1;
    private RaceModelInfo ThisRaceModel;
    /// <summary>
    /// Upper limit for AutomaticFightNum. It is the group size of the monster's race model for
    /// events of happen type 2, and 1 otherwise.
    /// </summary>
    private int MonsterMaxNum = 1;
    /// <summary>
    /// An EventID of 0 skips the event definition lookup in Init.
    /// </summary>
    private int ThisEventID;

    private Transform TraitRaiseUITrans;
    private Button MonsterInfoBtn;

    private FightType ThisFightType;

    /// <summary>
    /// Assigned in Awake, so Me is null until a panel instance has awakened.
    /// </summary>
    private static SkillSetPanel me;

    public static SkillSetPanel Me
    {
        get
        {
            return me;
        }
    }

    /// <summary>
    /// Both flags are only stored here and forwarded unchanged to IntoEventHintPanel or
    /// FightEventPanel.
    /// </summary>
    private bool MonsterIsCryptMonster = false;
    private bool MonsterIsRescoure = false;

    /// <summary>
    /// Only OnClickHeroSkillItem sets this field; clicks on monster skills leave it unchanged.
    /// OnClickChooseSkill toggles the card it names.
    /// </summary>
    private int ClickSkillCardID;//关联ID，根据它来初始化技能信息页面

    void Awake()
    {
        // Set first so other code can reach this instance as soon as it exists.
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
        // The input lives under AutomaticFight, so AutomaticFightTrans must already be found at
        // this point.
        AutomaticFightInput = AutomaticFightTrans.Find("ChooseNum/InputField").GetComponent<InputField>();
    }

    // Use this for initialization
    void Start()
    {
        // Return and False both run the same close path, which resumes the timer.
        RetBtn.onClick.AddListener(OnClose); FalseBtn.onClick.AddListener(OnClose);
        FightBtn.onClick.AddListener(OnClickFight);
        MonsterInfoBtn.onClick.AddListener(OnClickLookAttrib);
        TraitRaiseUITrans.Find("True").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUITrueBtn);
        TraitRaiseUITrans.Find("GoShop").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUIGoShopBtn);
        // The Ret button of the trait sub-panel shares the True handler, because both only hide
        // the sub-panel.
        TraitRaiseUITrans.Find("Ret").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUITrueBtn);
        // Both sub-panels start hidden and are shown only by their own init methods.
        TraitRaiseUITrans.gameObject.SetActive(false);
        SkillInfoUITrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// All fields are stored before the four Init* calls at the end, because those calls read
    /// MInfo, hero, roledef and MonsterMaxNum.
    /// </summary>
    public void Init(MonsterInfo monster, int EventID, bool IsCryptMonster = false, bool IsRescoureMonster = false,FightType fightType = FightType.其他)
    {
        ThisFightType = fightType;
        MonsterIsRescoure = IsRescoureMonster;
        MonsterIsCryptMonster = IsCryptMonster;
        // Set to true here and set back to false by both exits, OnClose and the fight path of
        // OnClickFight.
        TimeSchedule.Me.SetIsTimeOut(true);
        MInfo = monster;
        hero = PlayerData.Me.GetHero();
        // The && short-circuits, so an EventID of 0 never reaches instance_event_def. For example,
        // if the race model at monster.ModleIndex has Num 5, up to 5 fights can be chosen.
        if (EventID != 0 && CSV.instance_event_def.Get(EventID).event_happen_type == 2)
        {
            // The race dictionary is keyed by the monster ID as a string, which is why ID + "" is
            // used.
            MonsterMaxNum = PlayerData.Me.GetRaceDic()[MInfo.ID + ""].RaceModelList[monster.ModleIndex].Num;
        }
        else
        {
            MonsterMaxNum = 1;
        }

        roledef = CSV.role_def.Get(hero.ID);
        ThisEventID = EventID;

        TitleText.text = DescFormat.GetWorldStockDesc(810);
        FalseBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
        FightBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(268);
        MonsterInfoBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(857);
        // InitMonsterSkill must run before any skill detail opens, because it fills
        // MInfo.SkillList. IniHeroSkill fills HeroCardIDList.
        InitMonsterInfo();
        InitMonsterSkill();
        IniHeroSkill();
        IniAutomaticFight();
    }

    //初始化Monster
    private void InitMonsterInfo()
    {
        // Normal monsters read monster_def with a unit picture at scale 1. Bosses read
        // monster_riddle_def with a map-element sprite scaled by res_size.
        if (!MInfo.IsBoss)
        {
            CSV.monster_def monsterdef = CSV.monster_def.Get(MInfo.ID);
            MonsterInfoTrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetUnitPicture(monsterdef.res_id + "");
            // SetNativeSize runs before the scale is set, so the scale multiplies the sprite's own
            // pixel size.
            MonsterInfoTrans.Find("Icon").GetComponent<Image>().SetNativeSize();
            MonsterInfoTrans.Find("Icon").localScale = Vector3.one;
            MonsterInfoTrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(monsterdef.monster_explain);
            MonsterInfoTrans.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(monsterdef.monster_name);
        }
        else
        {
            CSV.monster_riddle_def defaultdef = CSV.monster_riddle_def.Get(MInfo.ID);
            MonsterInfoTrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMapElement(defaultdef.res_id + "");
            MonsterInfoTrans.Find("Icon").GetComponent<Image>().SetNativeSize();
            // A res_size of 1.5 shows the boss icon at one and a half times its native size.
            MonsterInfoTrans.Find("Icon").localScale = Vector3.one * defaultdef.res_size;
            MonsterInfoTrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(defaultdef.monster_desc);
            MonsterInfoTrans.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(defaultdef.monster_name);
        }

    }
    //初始化MonsterSkill
    private void InitMonsterSkill()
    {
        MonsterSkillTrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(796);
        MonsterSkillTrans.Find("Info").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(797);
        MonsterSkillTrans.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(798);
        MonsterSkillTrans.Find("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(799);
        Transform childtrans = MonsterSkillTrans.Find("Scroll View/Viewport/Content");
        // Clears the previous items so that a repeated Init does not stack duplicates.
        DeleteNoUsePanel.DeleteChild(childtrans, "");
        int[] monsterSkillID;
        // The template item is activated so that its clones are active; it is hidden again at the
        // end.
        Transform itemTrans = transform.Find("MonsterSkillItem");
        itemTrans.gameObject.SetActive(true);
        if (MInfo.IsBoss == false)
        {
            CSV.monster_def def = CSV.monster_def.Get(MInfo.ID);
            monsterSkillID = def.skill_passivity_id;
        }
        else
        {
            CSV.monster_riddle_def def = CSV.monster_riddle_def.Get(MInfo.ID);
            monsterSkillID = def.skill_passivity_id;
        }

        // A first entry of 0 means the monster has no passive skills. In that case the Null text
        // set above stays visible.
        if (monsterSkillID[0] != 0)
        {
            MonsterSkillTrans.Find("Null").GetComponent<Text>().text = "";
            //先显示已经拥有的怪物技能
            for (int i = 0; i < monsterSkillID.Length; i++)
            {
                CSV.skill_passivity_def skillPassivitydef = CSV.skill_passivity_def.Get(monsterSkillID[i]);
                if (skillPassivitydef != null && SkillModule.IsSkillSetUp(monsterSkillID[i]))
                {
                    Transform monsterSkillItem = GameObject.Instantiate(itemTrans);
                    monsterSkillItem.SetParent(childtrans);
                    monsterSkillItem.localScale = Vector3.one;
                    // The item is named by the skill ID. OnClickMonsterSkillItem parses the name
                    // of the clicked button's parent, so the button must be a direct child of the
                    // item.
                    monsterSkillItem.name = skillPassivitydef.id + "";
                    monsterSkillItem.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetSkillPassivityIcon(skillPassivitydef.res_id);
                    monsterSkillItem.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(skillPassivitydef.name);
                    monsterSkillItem.Find("IsEffect").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(806);
                    MonsterCardIDList.Add(skillPassivitydef.id);
                    MInfo.SkillList.Add(skillPassivitydef.id);
                }
            }

            for (int i = 0; i < monsterSkillID.Length; i++)
            {
                // A skill already listed in the first pass is skipped here. A missing definition
                // is skipped silently in both passes.
                if (!MonsterCardIDList.Contains(monsterSkillID[i]))
                {
                    CSV.skill_passivity_def skillPassivitydef = CSV.skill_passivity_def.Get(monsterSkillID[i]);
                    if (skillPassivitydef != null)
                    {
                        Transform monsterSkillItem = GameObject.Instantiate(itemTrans);
                        monsterSkillItem.SetParent(childtrans);
                        monsterSkillItem.localScale = Vector3.one;
                        monsterSkillItem.name = skillPassivitydef.id + "";
                        monsterSkillItem.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetSkillPassivityIcon(skillPassivitydef.res_id);
                        monsterSkillItem.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(skillPassivitydef.name);
                        monsterSkillItem.Find("IsEffect").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(807);
                    }

                }
            }
        }

        itemTrans.gameObject.SetActive(false);
    }

    //初始化英雄技能
    private void IniHeroSkill()
    {
        HeroSkillTrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(800);
        // Shows the count of assembled cards against the cap, which is game_para 15 plus the
        // CardLimit bonus. With a para of 3 and a bonus of 2, two assembled cards read "2/5".
        HeroSkillTrans.Find("Info").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(797) + "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(801) + hero.AssembleSkillCardList.Count + "/" + (CSV.game_para.Get(15).para + PlayerData.Me.GetGProperty().functionAccess.CardLimit) + "</color>";
        HeroSkillTrans.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(802);
        HeroSkillTrans.Find("Null").GetComponent<Text>().text = "";
        Transform childtrans = HeroSkillTrans.Find("Scroll View/Viewport/Content");
        DeleteNoUsePanel.DeleteChild(childtrans, "");
        Transform itemTrans = transform.Find("HeroSkillItem");
        itemTrans.gameObject.SetActive(true);
        // Uses the same convention: a leading 0 means the role has no skill cards.
        if (roledef.skill_card_id[0] != 0)
        {
            for (int i = 0; i < roledef.skill_card_id.Length; i++)
            {
                CSV.skill_card_def skillCarddef = CSV.skill_card_def.Get(roledef.skill_card_id[i]);
                if (skillCarddef != null)
                {
                    Transform heroSkillItem = GameObject.Instantiate(itemTrans);
                    heroSkillItem.SetParent(childtrans);
                    heroSkillItem.localScale = Vector3.one;
                    heroSkillItem.name = skillCarddef.id + "";
                    heroSkillItem.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetSkillCard(skillCarddef.res_id);
                    heroSkillItem.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(skillCarddef.name);
                    // A card is usable if its flag at the same index in skill_card_is_use is 1, or
                    // if the hero has unlocked it. Only usable cards enter HeroCardIDList.
                    if (roledef.skill_card_is_use[i] == 1 || hero.UnLockSkillCardList.Contains(skillCarddef.id) == true)
                    {
                        heroSkillItem.Find("IsEffect").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(811);
                        HeroCardIDList.Add(skillCarddef.id);
                    }
                    else
                    {
                        heroSkillItem.Find("IsEffect").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(812);
                    }

                    // Assembled cards show the Image marker at full size; the others are shrunk to
                    // 0.8 as a visual cue.
                    if (hero.AssembleSkillCardList.Contains(skillCarddef.id))
                    {
                        heroSkillItem.Find("Image").gameObject.SetActive(true);
                        heroSkillItem.localScale = Vector3.one;
                    }
                    else
                    {
                        heroSkillItem.Find("Image").gameObject.SetActive(false);
                        heroSkillItem.localScale = Vector3.one * 0.8f;
                    }
                }
            }
        }

        itemTrans.gameObject.SetActive(false);
    }

    //初始化一键战斗
    private void IniAutomaticFight()
    {
        AutomaticFightTrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(803);
        AutomaticFightTrans.Find("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(804) + MonsterMaxNum;
        AutomaticFightTrans.Find("ChooseNum/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(805);
        AutomaticFightInput.text = "" + AutomaticFightNum;
    }

    //初始化技能信息页面
    private void InitSkillInfoUI(int skillID, int type)
    {
        // Every field is reset before it is filled, so text from the previously viewed skill
        // cannot remain.
        SkillInfoUITrans.gameObject.SetActive(true);
        SkillInfoUITrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(808);
        SkillInfoUITrans.Find("Desc").GetComponent<Text>().text = "";
        SkillInfoUITrans.Find("Icon").GetComponent<Image>().sprite = null;
        SkillInfoUITrans.Find("Icon/Text").GetComponent<Text>().text = "";
        SkillInfoUITrans.Find("Hint").GetComponent<Text>().text = "";
        // Uses the same count and cap formula as the Info text in IniHeroSkill.
        SkillInfoUITrans.Find("Choose/Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(801) + hero.AssembleSkillCardList.Count + "/" + (CSV.game_para.Get(15).para + PlayerData.Me.GetGProperty().functionAccess.CardLimit);
        SkillInfoUITrans.Find("Choose/Use").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(801);
        SkillInfoUITrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        if (type == 1)
        {
            SkillInfoUITrans.Find("Choose").gameObject.SetActive(false);
            CSV.skill_passivity_def passivitydef = CSV.skill_passivity_def.Get(skillID);
            SkillInfoUITrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(passivitydef.desc);
            SkillInfoUITrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetSkillPassivityIcon(passivitydef.res_id);
            // Relies on MInfo.SkillList as filled by InitMonsterSkill to decide between the active
            // and the inactive label.
            if (MInfo.SkillList.Contains(skillID))
            {
                SkillInfoUITrans.Find("Icon/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(806);
            }
            else
            {
                SkillInfoUITrans.Find("Icon/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(807);
            }

            SkillInfoUITrans.Find("Hint").GetComponent<Text>().text = DescFormat.GetDesc(passivitydef.monster_skill_tips);
        }
        else
        {
            CSV.skill_card_def cardef = CSV.skill_card_def.Get(skillID);
            SkillInfoUITrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(cardef.desc);
            SkillInfoUITrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetSkillCard(cardef.res_id);
            SkillInfoUITrans.Find("Choose").gameObject.SetActive(true);
            // The marker is checked against ClickSkillCardID, not skillID. The callers shown pass
            // the same value for both.
            if (hero.AssembleSkillCardList.Contains(ClickSkillCardID))
            {
                SkillInfoUITrans.Find("Choose/Click/Image").gameObject.SetActive(true);
            }
            else
            {
                SkillInfoUITrans.Find("Choose/Click/Image").gameObject.SetActive(false);
            }
        }
    }
    //点击怪物技能
    public void OnClickMonsterSkillItem(GameObject btn)
    {
        // The parent of the clicked button is the list item, whose name holds the passive skill
        // ID.
        int id = int.Parse(btn.transform.parent.name);
        InitSkillInfoUI(id, 1);
    }

    //点击英雄技能
    public void OnClickHeroSkillItem(GameObject btn)
    {
        // Stored before the check, so OnClickChooseSkill later acts on the last card clicked, even
        // a locked one.
        ClickSkillCardID = int.Parse(btn.transform.parent.name);
        if (HeroCardIDList.Contains(ClickSkillCardID))
        {
            InitSkillInfoUI(ClickSkillCardID, 2);
        }
        else
        {
            // A locked card shows a floating hint instead of the detail sub-panel.
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(813));
        }
    }
    //技能信息页面关闭按钮
    public void OnCloseSkillInfoUI()
    {
        SkillInfoUITrans.gameObject.SetActive(false);
    }

    //技能信息页面选择技能
    public void OnClickChooseSkill(GameObject btn)
    {
        // Toggles assembly of the current card. Removing a card drops the card and the first
        // occurrence of each of its role and pet skill IDs from the hero's and the pet's lists.
        CSV.skill_card_def cardef = CSV.skill_card_def.Get(ClickSkillCardID);
        if (hero.AssembleSkillCardList.Contains(ClickSkillCardID))
        {
            btn.transform.Find("Image").gameObject.SetActive(false);
            hero.AssembleSkillCardList.Remove(ClickSkillCardID);
            if (cardef.role_skill_id[0] != 0)
            {
                for (int i = 0; i < cardef.role_skill_id.Length; i++)
                {
                    hero.SkillList.Remove(cardef.role_skill_id[i]);
                }
            }
            if (cardef.pet_skill_id[0] != 0)
            {
                for (int i = 0; i < cardef.pet_skill_id.Length; i++)
                {
                    hero.pet.SkillList.Remove(cardef.pet_skill_id[i]);
                }
            }
        }
        else
        {
            // A card is added only while the count is below the cap. At the cap nothing changes,
            // but the list and the detail view are still redrawn.
            if (hero.AssembleSkillCardList.Count < (CSV.game_para.Get(15).para + PlayerData.Me.GetGProperty().functionAccess.CardLimit))
            {
                btn.transform.Find("Image").gameObject.SetActive(true);
                hero.AssembleSkillCardList.Add(ClickSkillCardID);
                // A leading 0 in role_skill_id or pet_skill_id means the card grants no skill of
                // that kind.
                if (cardef.role_skill_id[0] != 0)
                {
                    for (int i = 0; i < cardef.role_skill_id.Length; i++)
                    {
                        hero.SkillList.Add(cardef.role_skill_id[i]);
                    }
                }
                if (cardef.pet_skill_id[0] != 0)
                {
                    for (int i = 0; i < cardef.pet_skill_id.Length; i++)
                    {
                        hero.pet.SkillList.Add(cardef.pet_skill_id[i]);
                    }
                }
            }

        }
        // The list is rebuilt before the detail view reopens, so the marker, the scale and both
        // counts reflect the toggle.
        IniHeroSkill();
        InitSkillInfoUI(ClickSkillCardID, 2);
    }

    //按钮Close
    void OnClose()
    {
        // Resumes the timer paused in Init before the panel is removed.
        TimeSchedule.Me.SetIsTimeOut(false);
        LoadPanel.ClosePanel(name);
    }

    void OnClickFight()
    {
        // A pet ID of 0 means there is no pet, and then the food check is skipped. With a pet and
        // no food, the hint panel gets the same data and this panel stays open.
        if (hero.pet.ID != 0 && hero.pet.FoodValue <= 0)//如果没有食物了，弹出面板
        {
            LoadPanel.AddPanel("IntoEventHintPanel");
            IntoEventHintPanel.Me.Init(ThisEventID, MInfo, AutomaticFightNum, MonsterIsCryptMonster, MonsterIsRescoure,ThisFightType);
        }
        else
        {
            LoadPanel.AddPanel("FightEventPanel");
            // FightEventPanel is initialized before the pet skills below are rebuilt and before
            // this panel closes.
            FightEventPanel.Me.Init(ThisEventID, MInfo, MonsterIsCryptMonster, MonsterIsRescoure, AutomaticFightNum, ThisFightType);
            // The pet's skills are replaced entirely by the pet skills of every assembled card, in
            // card order.
            hero.pet.SkillList.Clear();
            for (int i = 0; i < hero.AssembleSkillCardList.Count; i++)
            {
                CSV.skill_card_def cardef = CSV.skill_card_def.Get(hero.AssembleSkillCardList[i]);
                if (cardef.pet_skill_id[0] != 0)
                {
                    for (int j = 0; j < cardef.pet_skill_id.Length; j++)
                    {
                        hero.pet.SkillList.Add(cardef.pet_skill_id[j]);
                    }
                }
            }

            TimeSchedule.Me.SetIsTimeOut(false);
            LoadPanel.ClosePanel(name);
            // Also closes the crypt panel that may have opened this one.
            LoadPanel.ClosePanel("MonsterCryptPanel");
        }
    }

    public void SellAdd()
    {
        // The helper's return value becomes AutomaticFightNum. The add step is given MonsterMaxNum
        // as its limit.
        AutomaticFightNum = InputStringFormat.Input_Add(AutomaticFightInput, MonsterMaxNum);
    }

    public void SellDelete()
    {
        // The delete step is given 1 as its limit.
        AutomaticFightNum = InputStringFormat.Input_Delete(AutomaticFightInput, 1);
    }

    public void SellChange()
    {
        // A typed value is passed with MonsterMaxNum as the upper bound and 1 as the lower bound.
        AutomaticFightNum = InputStringFormat.Input_Change(AutomaticFightInput, MonsterMaxNum, 1);
    }

    //初始化TraitRaiseUI
    private void InitTraitRaiseUITrans()
    {
        TraitRaiseUITrans.gameObject.SetActive(true);
        // Reads one fixed mall function definition for the name, the description and the price
        // shown.
        CSV.system_mall_function_def def = CSV.system_mall_function_def.Get(1258);
        TraitRaiseUITrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(742);
        TraitRaiseUITrans.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(def.name);
        TraitRaiseUITrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(def.desc);
        TraitRaiseUITrans.Find("Prices").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(422) + def.price;
        TraitRaiseUITrans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
        TraitRaiseUITrans.Find("GoShop/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(464);
    }

    //TraitRaiseUI的确定按钮
    private void OnClickTraitRaiseUITrueBtn()
    {
        TraitRaiseUITrans.gameObject.SetActive(false);
    }
    //TraitRaiseUI的前往商店按钮
    private void OnClickTraitRaiseUIGoShopBtn()
    {
        // Hides the sub-panel before opening the shop, then initializes the shop with the
        // arguments 2, 2.
        TraitRaiseUITrans.gameObject.SetActive(false);
        LoadPanel.AddPanel("ShopPanel");
        ShopPanel.Me.Init(2, 2);
    }

    /// <summary>
    /// Public entry point that opens the trait sub-panel. It is not wired in Start.
    /// </summary>
    public void OnClickTraitRaiseBtn()
    {
        InitTraitRaiseUITrans();
    }
    //怪物详细属性按钮
    void OnClickLookAttrib()
    {
        // Opens the detailed attribute panel for the same MonsterInfo object.
        LoadPanel.AddPanel("MonsterInfoPanel");
        MonsterInfoPanel.Me.Init(MInfo);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
