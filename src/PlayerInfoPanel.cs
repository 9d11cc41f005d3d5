/*
 * Drives a tabbed player information panel. Tags 1 to 4 share a two-column layout: the left side
 * shows hero equipment and bars or a pet list, and the right side shows the hero profile, detailed
 * attributes, a grouped backpack or the selected pet. Tags 5 and 6 switch to a grid of skins or
 * head frames with a detail pane. Awake caches child transforms and the player's hero, pets,
 * backpack and skin data. Init(tag) rebuilds the views for that tag, and handlers that change data
 * call Init again or rebuild the affected side. Selections live in shared fields: ClickPetInfo as
 * "type_index", backpack and equipment indices, and ClickPropID. Rebuilt UI items are named with
 * these same keys so handlers can find them by name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class PlayerInfoPanel : MonoBehaviour
{
    /// <summary>
    /// Singleton exposed through Me; it is assigned in Awake, so Me is only set once a panel has
    /// awoken and then points to the last one that did.
    /// </summary>
    private static PlayerInfoPanel ms_me;
    private Transform FreeHintUITrans;//宠物遣散窗体
    private Transform InfoTrans_Type1;//类型1界面
    private Transform InfoTrans_Type2;//类型2界面
    private Transform LeftTrans;
    private Transform RightTrans;
    private HeroInfo hero;
    /// <summary>
    /// Pet house pets are list type 3 and HomePet entries are list type 2 in ClickPetInfo; an index
    /// into either list forms the part after the underscore.
    /// </summary>
    private List<Pet> PetHouse;
    private List<Pet> HomePet;
    private Backpack MyBackpack;
    /// <summary>
    /// Tag currently shown, 1 to 6; it decides which builders Init runs and which branch
    /// SetTitleName, the shape views, OnClickUse and OnClickGoToShop take.
    /// </summary>
    private int NowTagID;

    /// <summary>
    /// Backpack item of bag type 6 whose equipment def has equip_type 5; assigned while InitRight_3
    /// lays out items and returned by GetGuidePosition for guide 15. Stays null until such an item
    /// has been laid out.
    /// </summary>
    private Transform EquipGuildTrans;

    private bool IsCanClickBtn = true;
    //Pet ：PetType_PetIndex
    private string ClickPetInfo = string.Empty;
    /// <summary>
    /// Equipment slot 0 to 6 chosen by OnClickEquipIcon and read by UnLoadEquip; -1 means no slot
    /// has been chosen yet.
    /// </summary>
    private int ClickEquipIndex = -1;
    /// <summary>
    /// Backpack index of the last clicked item, read by the sell and use callbacks and
    /// GetClickProp; -1 until a bag item is clicked.
    /// </summary>
    private int ClickBagPropIndex = -1;
    //形象
    private Transform SHAPELeftTrans;
    private Transform SHAPERightTrans;
    private Transform SHAPEContentTrans;
    private Transform SHAPEItemTrans;
    /// <summary>
    /// Selected skin or head frame id in the shape grid; 0 means none, and InitSHAPE then picks the
    /// first table entry.
    /// </summary>
    private int ClickPropID = 0;

    private GameProperty Gproprety;
    /// <summary>
    /// Holds the skin and head frame ids in use; OnClickUse sets either back to 0 when the in-use
    /// item is clicked again.
    /// </summary>
    private SkinInfo ThisSkinInfo;

    public static PlayerInfoPanel Me
    {
        get
        {
            return ms_me;
        }
    }
    /// <summary>
    /// Init and every builder read these cached fields without null checks, so Awake has to run
    /// before any Init call.
    /// </summary>
    void Awake()
    {
        ms_me = this;

        InfoTrans_Type1 = transform.Find("Content/BG/1");
        InfoTrans_Type2 = transform.Find("Content/BG/2");

        LeftTrans = transform.Find("Content/BG/1/Left");
        RightTrans = transform.Find("Content/BG/1/Right");

        SHAPELeftTrans = transform.Find("Content/BG/2/Left");
        SHAPERightTrans = transform.Find("Content/BG/2/Right");
        // The shape grid content and its hidden template item sit under the left shape view;
        // InitSHAPEItem clones the template into this content.
        SHAPEContentTrans = SHAPELeftTrans.Find("Scroll View/Viewport/Content");
        SHAPEItemTrans = SHAPELeftTrans.Find("Item");

        Gproprety = PlayerData.Me.GetGProperty();
        hero = PlayerData.Me.GetHero();
        PetHouse = PlayerData.Me.GetPetHouse();
        HomePet = PlayerData.Me.GetHomePet();
        MyBackpack = PlayerData.Me.GetbackpackInfo();
        ThisSkinInfo = PlayerData.Me.GetTHisSkinInfo();

        FreeHintUITrans = transform.Find("FreeHintUI");
    }

    /// <summary>
    /// If the canvas is shorter than 634 units, the Content root is moved to the local origin;
    /// otherwise it keeps its authored position.
    /// </summary>
    void Start()
    {
        //最高界面匹配
        float para = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
        if (para < 634)
        {
            transform.Find("Content").localPosition = new Vector3(0, 0);
        }
    }

    /// <summary>
    /// Tags 1, 2 and 3 share the hero equipment view on the left and differ only on the right. Tag
    /// 4 shows the pet list and pet details. Any tag of 5 or more resets ClickPropID so the first
    /// table entry becomes selected. A tag of 0 or less builds nothing but still shows the first
    /// layout and updates the labels.
    /// </summary>
    public void Init(int IntoTag)
    {
        NowTagID = IntoTag;
        if (IntoTag == 1)
        {
            InitLeft_1();
            InitRight_1();
        }
        else if (IntoTag == 2)
        {
            InitLeft_1();
            InitRight_2();
        }
        else if (IntoTag == 3)
        {
            InitLeft_1();
            InitRight_3();
        }
        else if (IntoTag == 4)
        {
            InitLeft_2();
            InitRight_4();
        }
        else if (IntoTag >= 5)
        {
            ClickPropID = 0;
            InitSHAPE();
        }


        // Both layouts are toggled so only one is visible: tags up to 4 use the two-column view,
        // higher tags the shape view.
        if (IntoTag <= 4)
        {
            InfoTrans_Type1.gameObject.SetActive(true);
            InfoTrans_Type2.gameObject.SetActive(false);
        }
        else
        {
            InfoTrans_Type1.gameObject.SetActive(false);
            InfoTrans_Type2.gameObject.SetActive(true);
        }

        SetTagName();
        SetTagBG();
        SetTitleName();
        SetProperty();

        // The free confirmation is hidden on every rebuild, including the one DeletePet triggers
        // after a pet is freed.
        FreeHintUITrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows one of two gold and diamond layouts chosen by the parent's height: 650 or less uses
    /// Property/1, taller uses Property/2, and the other is hidden. It is called from Init and from
    /// Update every frame, so both numbers follow changes made elsewhere.
    /// </summary>
    private void SetProperty()
    {
        //最高界面匹配
        float para = transform.parent.GetComponent<RectTransform>().sizeDelta.y;
        if (para <= 650)
        {
            transform.Find("Content/Property/2").gameObject.SetActive(false);
            transform.Find("Content/Property/1").gameObject.SetActive(true);
            transform.Find("Content/Property/1/Gold/Num").GetComponent<Text>().text = "" + hero.Gold;
            transform.Find("Content/Property/1/Diamond/Num").GetComponent<Text>().text = "" + PlayerData.Me.GetGProperty().Diamond;
        }
        else
        {
            transform.Find("Content/Property/2").gameObject.SetActive(true);
            transform.Find("Content/Property/1").gameObject.SetActive(false);
            transform.Find("Content/Property/2/Gold/Num").GetComponent<Text>().text = "" + hero.Gold;
            transform.Find("Content/Property/2/Diamond/Num").GetComponent<Text>().text = "" + PlayerData.Me.GetGProperty().Diamond;
        }
    }
    /// <summary>
    /// 设置标签名字
    /// </summary>
    private void SetTagName()
    {
        // Labels for the six tag buttons; SetTitleName uses the same string ids, so a tag's title
        // matches its button text.
        transform.Find("Content/Tag/1/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(93);
        transform.Find("Content/Tag/2/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(94);
        transform.Find("Content/Tag/3/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(95);
        transform.Find("Content/Tag/4/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(96);
        transform.Find("Content/Tag/5/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(465);
        transform.Find("Content/Tag/6/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(466);
    }
    /// <summary>
    /// 设置标签背景
    /// </summary>
    private void SetTagBG()
    {
        // The tag whose number equals NowTagID gets TagBG_2 and the other five get TagBG_1; a
        // NowTagID outside 1 to 6 leaves all six on TagBG_1.
        for (int i = 1; i <= 6; i++)
        {
            if (NowTagID == i)
            {
                transform.Find("Content/Tag/" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("TagBG_2");
            }
            else
            {
                transform.Find("Content/Tag/" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("TagBG_1");
            }
        }
    }
    /// <summary>
    /// 设置标题名字
    /// </summary>
    private void SetTitleName()
    {
        // Maps the tag onto the ids SetTagName uses: tag 3 gives 93 + 3 - 1 = 95, and tag 6 gives
        // 465 + 6 - 5 = 466.
        if (NowTagID <= 4)
        {
            transform.Find("Content/BG/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(93 + NowTagID - 1);
        }
        else
        {
            transform.Find("Content/BG/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(465 + NowTagID - 5);
        }
    }

    /// <summary>
    /// 初始化左侧人物界面装备
    /// </summary>
    private void InitEquip()
    {
        // EquipList children are named 0 to 7: 0 to 6 mirror hero.EquipArray, and 7 shows the
        // hero's pet.
        Transform EquipTrans = LeftTrans.Find("1/EquipList");
        for (int i = 0; i < 7; i++)
        {
            // A slot counts as filled only when its entry exists and has a non-zero ID. Filled
            // slots show the equipment sprite and durability. Empty slots show the Null sprite and
            // placeholder string 56 + i; for example, slot 2 uses 58.
            if (hero.EquipArray[i] != null && hero.EquipArray[i].ID != 0)
            {
                CSV.equipment_def para_1 = CSV.equipment_def.Get(hero.EquipArray[i].ID);
                EquipTrans.Find("" + i).GetComponent<Image>().sprite = LoadSprite.Getequipment(hero.EquipArray[i].ID);
                EquipTrans.Find("" + i + "/Text").GetComponent<Text>().text = string.Empty;
                EquipTrans.Find("" + i + "/Durability").GetComponent<Text>().text = "" + hero.EquipArray[i].Durable;
            }
            else
            {
                EquipTrans.Find("" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("Null");
                EquipTrans.Find("" + i + "/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(56 + i);
                EquipTrans.Find("" + i + "/Durability").GetComponent<Text>().text = string.Empty;
            }
        }
        // The pet slot shows food as a truncated percentage of the pet def's food_load: FoodValue
        // 30 of 50 gives 0.6 × 100 = 60, shown as 60%.
        if (hero.pet != null && hero.pet.ID != 0)
        {
            EquipTrans.Find("7").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(103, hero.pet.ID);
            EquipTrans.Find("7/Text").GetComponent<Text>().text = string.Empty;
            EquipTrans.Find("7/Durability").GetComponent<Text>().text = (int)((hero.pet.FoodValue * 1f / CSV.pet_def.Get(hero.pet.ID).food_load) * 100) + "%";
        }
        else
        {
            EquipTrans.Find("7").GetComponent<Image>().sprite = LoadSprite.GetCommen("Null");
            EquipTrans.Find("7/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(63);
            EquipTrans.Find("7/Durability").GetComponent<Text>().text = string.Empty;
        }
    }
    /// <summary>
    ///  初始化左侧属性
    /// </summary>
    private void InitAttrib()
    {
        Transform AttribTrans = LeftTrans.Find("1/Attrib");
        AttribTrans.Find("Hp/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(27) + DescFormat.GetWorldStockDesc(45);
        AttribTrans.Find("Vigor/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(28) + DescFormat.GetWorldStockDesc(45);
        AttribTrans.Find("Food/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(29) + DescFormat.GetWorldStockDesc(45);

        // Fill ratios are the current value over the maximum from Hero.GetHeroAttrib 1, 2 and 3.
        // Hp 75 against a maximum of 100 fills 0.75, and the label reads 75/100, with both label
        // values truncated to int.
        float para_1 = (float)(hero.Hp * 1f / Hero.GetHeroAttrib(1));
        float para_2 = (float)(hero.Vigor * 1f / Hero.GetHeroAttrib(2));
        float para_3 = (float)(hero.Food * 1f / Hero.GetHeroAttrib(3));

        AttribTrans.Find("Hp/Slider/Image").GetComponent<Image>().fillAmount = para_1;
        AttribTrans.Find("Vigor/Slider/Image").GetComponent<Image>().fillAmount = para_2;
        AttribTrans.Find("Food/Slider/Image").GetComponent<Image>().fillAmount = para_3;

        AttribTrans.Find("Hp/Slider/Text").GetComponent<Text>().text = "" + (int)hero.Hp + "/" + (int)Hero.GetHeroAttrib(1);
        AttribTrans.Find("Vigor/Slider/Text").GetComponent<Text>().text = "" + (int)hero.Vigor + "/" + (int)Hero.GetHeroAttrib(2);
        AttribTrans.Find("Food/Slider/Text").GetComponent<Text>().text = "" + (int)hero.Food + "/" + (int)Hero.GetHeroAttrib(3);
    }

    /// <summary>
    /// 初始化左侧界面
    /// </summary>
    private void InitLeft_1()
    {
        // Shows the hero view and hides the pet view; the Null text is cleared so a message left
        // by the pet tab does not remain.
        LeftTrans.Find("1").gameObject.SetActive(true);
        LeftTrans.Find("2").gameObject.SetActive(false);

        LeftTrans.Find("Null").GetComponent<Text>().text = string.Empty;

        InitEquip();
        InitAttrib();
    }
    /// <summary>
    /// 初始化左侧宠物界面
    /// </summary>
    private void InitLeft_2()
    {
        LeftTrans.Find("1").gameObject.SetActive(false);
        LeftTrans.Find("2").gameObject.SetActive(true);

        LeftTrans.Find("Null").GetComponent<Text>().text = string.Empty;

        //遣散
        LeftTrans.Find("2/Free/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(672);

        // The hint shows the pet count against hero attribute 36, the same cap UsePropNum checks
        // before a type 3 prop can be used.
        LeftTrans.Find("2/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(92) + DescFormat.GetWorldStockDesc(45) + PetData.GetPetNum() + "/" + Hero.GetHeroAttrib(36);

        // Old items are removed before cloning so repeated calls do not stack duplicates in the
        // list.
        DeleteNoUsePanel.DeleteChild(LeftTrans.Find("2/Scroll View/Viewport/Content"));

        // Pets are listed in a fixed order: the hero's pet (type 1, index 0), then home pets (type
        // 2), then pet house pets (type 3). When nothing is selected, the first pet listed becomes
        // the selection. After DeletePet clears ClickPetInfo, the selection therefore falls back
        // to the hero's pet if there is one.
        bool IsNull = true;
        if (hero.pet != null && hero.pet.ID != 0)
        {
            IsNull = false;
            if (ClickPetInfo == string.Empty)
            {
                ClickPetInfo = "1_0";
            }
            // The hero's pet is restored to MaxHp each time the list is built.
            hero.pet.Hp = hero.pet.MaxHp;
            ClonePetItem(1, 0, hero.pet);
        }
        for (int i = 0; i < HomePet.Count; i++)
        {
            IsNull = false;
            if (ClickPetInfo == string.Empty)
            {
                ClickPetInfo = "2_" + i;
            }
            ClonePetItem(2, i, HomePet[i]);
        }
        for (int i = 0; i < PetHouse.Count; i++)
        {
            IsNull = false;
            if (ClickPetInfo == string.Empty)
            {
                ClickPetInfo = "3_" + i;
            }
            ClonePetItem(3, i, PetHouse[i]);
        }

        // IsNull stays true only when there is no hero pet and both lists are empty; the Null text
        // then shows string 90.
        if (IsNull)
        {
            LeftTrans.Find("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(90);
        }
    }
    /// <summary>
    /// Clones the hidden PetItem template into the scroll content and names it type_index, the same
    /// key as ClickPetInfo, so OnClickPet can find the previous item by name. Types 1 and 2 append
    /// a red label built from strings 49, 64 or 65, and 50; type 3 gets none.
    /// </summary>
    private void ClonePetItem(int PetType, int PetIndex, Pet p)
    {
        Transform tempPetItemTrans = LeftTrans.Find("2/PetItem");
        Transform ConTent = LeftTrans.Find("2/Scroll View/Viewport/Content");
        Transform NewPetItemTrans = Instantiate(tempPetItemTrans);
        NewPetItemTrans.SetParent(ConTent);
        NewPetItemTrans.gameObject.SetActive(true);
        NewPetItemTrans.localScale = Vector3.one;

        NewPetItemTrans.name = PetType + "_" + PetIndex;

        NewPetItemTrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(103, p.ID);

        string str_Battle = string.Empty;
        if (PetType == 1)
        {
            str_Battle = "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(49) + DescFormat.GetWorldStockDesc(64) + DescFormat.GetWorldStockDesc(50) + "</color>";
        }
        else if (PetType == 2)
        {
            str_Battle = "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(49) + DescFormat.GetWorldStockDesc(65) + DescFormat.GetWorldStockDesc(50) + "</color>";
        }
        NewPetItemTrans.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(CSV.pet_def.Get(p.ID).pet_name) + str_Battle;
        // A negative Hp is clamped to 0 on the pet itself, not only in the display.
        if (p.Hp < 0)
        {
            p.Hp = 0;
        }
        // Type label: pet def types 1, 2 and 3 map to strings 766, 767 and 765; any other type
        // leaves only the prefix string 860.
        string str_Type = DescFormat.GetWorldStockDesc(860);
        switch (CSV.pet_def.Get(p.ID).type)
        {
            case 1: str_Type += DescFormat.GetWorldStockDesc(766); break;
            case 2: str_Type += DescFormat.GetWorldStockDesc(767); break;
            case 3: str_Type += DescFormat.GetWorldStockDesc(765); break;
        }
        NewPetItemTrans.Find("Type").GetComponent<Text>().text = str_Type;
        // MaxHp is overwritten with base attribute 1 for the pet's ID, and the Hp line shows that
        // same base value on both sides of the slash.
        p.MaxHp = (int)PetData.GetBaseAttrib(p.ID, 1);
        NewPetItemTrans.Find("Hp").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(27) + DescFormat.GetWorldStockDesc(45) + PetData.GetBaseAttrib(p.ID, 1) + "/" + PetData.GetBaseAttrib(p.ID, 1);
        // Only the item matching the current selection gets the ExClick_2 highlight; the others
        // keep the template's sprite.
        if (ClickPetInfo == NewPetItemTrans.name)
        {
            NewPetItemTrans.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("ExClick_2");
            NewPetItemTrans.Find("Image").GetComponent<Image>().SetNativeSize();
        }
    }

    #region 右侧界面
    //获取主角的一项属性并格式化返回
    private string GetHeroAttribNumDesc(int AttribID)
    {
        // Builds the attribute name, separator 45 and the value. Attributes 17, 20 and 23 are
        // divided by 100 and printed with one decimal and a % sign, so 1250 becomes 12.5%; all
        // other attributes are printed as returned.
        string NumDesc = string.Empty;
        if (AttribID == 17 || AttribID == 20 || AttribID == 23)
        {
            NumDesc = (Hero.GetHeroAttrib(AttribID) / 100f).ToString("F1") + "%";
        }
        else
        {
            NumDesc = "" + Hero.GetHeroAttrib(AttribID);
        }
        return DescFormat.GetDesc(CSV.role_attribute_def.Get(AttribID).attribute_name) + DescFormat.GetWorldStockDesc(45) + NumDesc;
    }
    //获取宠物的一项属性并格式化返回
    private string GetPetAttribNumDesc(int petID, int AttribID)
    {
        // Same format as GetHeroAttribNumDesc, but values come from PetData.GetBaseAttrib with the
        // pet's ID rather than from fields of a Pet instance.
        string NumDesc = string.Empty;
        if (AttribID == 17 || AttribID == 20 || AttribID == 23)
        {
            NumDesc = (PetData.GetBaseAttrib(petID, AttribID) / 100f).ToString("F1") + "%";
        }
        else
        {
            NumDesc = "" + PetData.GetBaseAttrib(petID, AttribID);
        }
        return DescFormat.GetDesc(CSV.role_attribute_def.Get(AttribID).attribute_name) + DescFormat.GetWorldStockDesc(45) + NumDesc;
    }
    //获取性别
    private string GetSexDesc(int ID)
    {
        // sex_id 1 gives string 84; every other value gives 85.
        if (ID == 1)
        {
            return DescFormat.GetWorldStockDesc(84);
        }
        else
        {
            return DescFormat.GetWorldStockDesc(85);
        }
    }
    //获取攻击类型
    private string GetAttType(int ID)
    {
        // Attack type 1 gives string 86, 2 gives 87, and anything else gives 88.
        if (ID == 1)
        {
            return DescFormat.GetWorldStockDesc(86);
        }
        else if (ID == 2)
        {
            return DescFormat.GetWorldStockDesc(87);
        }
        else
        {
            return DescFormat.GetWorldStockDesc(88);
        }
    }

    /// <summary>
    /// 初始化右侧属性
    /// </summary>
    private void InitRight_1()
    {
        // Shows right panel 1 only, then fills the hero's profile from the role_def of hero.ID:
        // name, career, role name, sex, description, skill description, home attack type, and
        // attributes 35 and 34.
        RightTrans.Find("1").gameObject.SetActive(true);
        RightTrans.Find("2").gameObject.SetActive(false);
        RightTrans.Find("3").gameObject.SetActive(false);
        RightTrans.Find("4").gameObject.SetActive(false);

        RightTrans.Find("Null").GetComponent<Text>().text = string.Empty;


        Transform ContentTrans = RightTrans.Find("1/Scroll View/Viewport/Content");
        CSV.role_def roleDef = CSV.role_def.Get(hero.ID);
        //Info
        ContentTrans.Find("Info/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(69);
        ContentTrans.Find("Info/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(70) + DescFormat.GetWorldStockDesc(45) + hero.Name;
        ContentTrans.Find("Info/2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(71) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetDesc(roleDef.role_career);
        ContentTrans.Find("Info/3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(72) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetDesc(roleDef.role_name);
        ContentTrans.Find("Info/4").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(73) + DescFormat.GetWorldStockDesc(45) + GetSexDesc(roleDef.sex_id);
        //Introduction
        ContentTrans.Find("Introduction/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(74);
        ContentTrans.Find("Introduction/1").GetComponent<Text>().text = DescFormat.GetDesc(roleDef.role_desc);
        //SkillDesc
        ContentTrans.Find("SkillDesc/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(565);
        ContentTrans.Find("SkillDesc/1").GetComponent<Text>().text = DescFormat.GetDesc(roleDef.special_skill_desc);
        //HomeAttrib
        ContentTrans.Find("HomeAttrib/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(75);
        ContentTrans.Find("HomeAttrib/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(76) + DescFormat.GetWorldStockDesc(45) + GetAttType(roleDef.home_attack_type);
        ContentTrans.Find("HomeAttrib/2").GetComponent<Text>().text = GetHeroAttribNumDesc(35);
        ContentTrans.Find("HomeAttrib/3").GetComponent<Text>().text = GetHeroAttribNumDesc(34);
        // Children from index 4 on are destroyed, leaving the first four sections. Unity's Destroy
        // takes effect at the end of the frame, so childCount does not shrink while this loop
        // runs.
        for (int i = 4; i < ContentTrans.childCount; i++)
        {
            Destroy(ContentTrans.GetChild(i).gameObject);
        }

        Transform tempStateItemTrans = RightTrans.Find("1/StateItem");
        Transform tempStateSpaceTrans = RightTrans.Find("1/StateSpaceItem");
    }

    /// <summary>
    /// Guide 15 points at the equipment item remembered by InitRight_3, and any other guide points
    /// at the Ret button. If the chosen transform is missing, the fixed point (-20000, -1000) is
    /// returned. A destroyed transform also compares equal to null under Unity's overloaded
    /// operator and returns that point too.
    /// </summary>
    public Vector3 GetGuidePosition(int GuideID)
    {
        Transform TempTrans = null;
        if (GuideID == 15)
        {
            TempTrans = EquipGuildTrans;
        }
        else
        {
            TempTrans = transform.Find("Content/Ret");
        }
        if (TempTrans != null)
        {
            return TempTrans.position;
        }
        return new Vector3(-20000, -1000);
    }

    /// <summary>
    /// 初始化右侧详细属性
    /// </summary>
    private void InitRight_2()
    {
        // Shows right panel 2 and fills three groups of hero attributes. Rows are not filled in id
        // order: Normal goes 4, 9, 5, 10, 6, 11, 7, 12, 8, 13, 14.
        RightTrans.Find("1").gameObject.SetActive(false);
        RightTrans.Find("2").gameObject.SetActive(true);
        RightTrans.Find("3").gameObject.SetActive(false);
        RightTrans.Find("4").gameObject.SetActive(false);

        RightTrans.Find("Null").GetComponent<Text>().text = string.Empty;

        Transform ContentTrans = RightTrans.Find("2/Scroll View/Viewport/Content");
        //Normal
        ContentTrans.Find("Normal/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(66);
        ContentTrans.Find("Normal/1").GetComponent<Text>().text = GetHeroAttribNumDesc(4);
        ContentTrans.Find("Normal/2").GetComponent<Text>().text = GetHeroAttribNumDesc(9);
        ContentTrans.Find("Normal/3").GetComponent<Text>().text = GetHeroAttribNumDesc(5);
        ContentTrans.Find("Normal/4").GetComponent<Text>().text = GetHeroAttribNumDesc(10);
        ContentTrans.Find("Normal/5").GetComponent<Text>().text = GetHeroAttribNumDesc(6);
        ContentTrans.Find("Normal/6").GetComponent<Text>().text = GetHeroAttribNumDesc(11);
        ContentTrans.Find("Normal/7").GetComponent<Text>().text = GetHeroAttribNumDesc(7);
        ContentTrans.Find("Normal/8").GetComponent<Text>().text = GetHeroAttribNumDesc(12);
        ContentTrans.Find("Normal/9").GetComponent<Text>().text = GetHeroAttribNumDesc(8);
        ContentTrans.Find("Normal/10").GetComponent<Text>().text = GetHeroAttribNumDesc(13);
        ContentTrans.Find("Normal/11").GetComponent<Text>().text = GetHeroAttribNumDesc(14);
        //Top
        ContentTrans.Find("Top/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(67);
        ContentTrans.Find("Top/1").GetComponent<Text>().text = GetHeroAttribNumDesc(15);
        ContentTrans.Find("Top/2").GetComponent<Text>().text = GetHeroAttribNumDesc(16);
        // Attributes 17, 20 and 23 get a second value appended: attribute 18, 21 or 24 divided by
        // 100 with two decimals, wrapped in strings 49 and 50, with string 83 after the number.
        // For example, 150 shows as 1.50.
        ContentTrans.Find("Top/3").GetComponent<Text>().text = GetHeroAttribNumDesc(17) + DescFormat.GetWorldStockDesc(49) + (Hero.GetHeroAttrib(18) / 100f).ToString("F2") + DescFormat.GetWorldStockDesc(83) + DescFormat.GetWorldStockDesc(50);
        ContentTrans.Find("Top/4").GetComponent<Text>().text = GetHeroAttribNumDesc(19);
        ContentTrans.Find("Top/5").GetComponent<Text>().text = GetHeroAttribNumDesc(20) + DescFormat.GetWorldStockDesc(49) + (Hero.GetHeroAttrib(21) / 100f).ToString("F2") + DescFormat.GetWorldStockDesc(83) + DescFormat.GetWorldStockDesc(50);
        ContentTrans.Find("Top/6").GetComponent<Text>().text = GetHeroAttribNumDesc(22);
        ContentTrans.Find("Top/7").GetComponent<Text>().text = GetHeroAttribNumDesc(23) + DescFormat.GetWorldStockDesc(49) + (Hero.GetHeroAttrib(24) / 100f).ToString("F2") + DescFormat.GetWorldStockDesc(83) + DescFormat.GetWorldStockDesc(50);
        ContentTrans.Find("Top/8").GetComponent<Text>().text = GetHeroAttribNumDesc(25);
        //Life
        ContentTrans.Find("Life/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(68);
        // Life rows likewise interleave the ids: 26, 29, 27, 30, 28, 31.
        ContentTrans.Find("Life/1").GetComponent<Text>().text = GetHeroAttribNumDesc(26);
        ContentTrans.Find("Life/2").GetComponent<Text>().text = GetHeroAttribNumDesc(29);
        ContentTrans.Find("Life/3").GetComponent<Text>().text = GetHeroAttribNumDesc(27);
        ContentTrans.Find("Life/4").GetComponent<Text>().text = GetHeroAttribNumDesc(30);
        ContentTrans.Find("Life/5").GetComponent<Text>().text = GetHeroAttribNumDesc(28);
        ContentTrans.Find("Life/6").GetComponent<Text>().text = GetHeroAttribNumDesc(31);
    }
    /// <summary>
    /// 初始化右侧背包
    /// </summary>
    private void InitRight_3()
    {
        // Shows right panel 3 only and rebuilds the backpack grid from MyBackpack.PropList.
        RightTrans.Find("1").gameObject.SetActive(false);
        RightTrans.Find("2").gameObject.SetActive(false);
        RightTrans.Find("3").gameObject.SetActive(true);
        RightTrans.Find("4").gameObject.SetActive(false);

        Transform ContentTrans = RightTrans.Find("3");

        // Old grid children are removed first so a rebuild after selling or using does not
        // duplicate sections.
        DeleteNoUsePanel.DeleteChild(ContentTrans.Find("Scroll View/Viewport/Content"));

        RightTrans.Find("Null").GetComponent<Text>().text = string.Empty;
        if (MyBackpack.PropList.Count > 0)
        {
            // Groups backpack indices by the bag_type of each item's type def, keeping list order
            // inside each group. Items whose type has no def, or whose bag_type is 0, are skipped.
            // If every item is skipped, no section is built and the Null text stays empty.
            Dictionary<int, List<int>> para_1 = new Dictionary<int, List<int>>();
            for (int i = 0; i < MyBackpack.PropList.Count; i++)
            {
                CSV.item_type_def tDef = CSV.item_type_def.Get(MyBackpack.PropList[i].Type);
                if (tDef != null && tDef.bag_type != 0)
                {
                    if (para_1.ContainsKey(tDef.bag_type))
                    {
                        para_1[tDef.bag_type].Add(i);
                    }
                    else
                    {
                        para_1[tDef.bag_type] = new List<int>();
                        para_1[tDef.bag_type].Add(i);
                    }
                }
            }

            Transform TempTitleItemTrans = ContentTrans.Find("Title");
            Transform TempPropListTrans = ContentTrans.Find("PropList");
            Transform TempPropItemTrans = ContentTrans.Find("PropItem");
            Transform TempLineTrans = ContentTrans.Find("Line");
            Transform Content = ContentTrans.Find("Scroll View/Viewport/Content");

            // Sections are laid out for bag types 1 to 8 in that order. Each has a title (string
            // 114 + i - 1), a PropList block sized to its rows, the items and a separator line.
            // Bag types above 8 are grouped but never shown.
            for (int i = 1; i <= 8; i++)
            {
                if (para_1.ContainsKey(i))
                {
                    Transform NewTitle = Instantiate(TempTitleItemTrans);
                    NewTitle.gameObject.SetActive(true);
                    NewTitle.SetParent(Content);
                    NewTitle.localScale = Vector3.one;
                    NewTitle.Find("Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(114 + i - 1);

                    Transform NewProp = Instantiate(TempPropListTrans);
                    NewProp.gameObject.SetActive(true);
                    NewProp.SetParent(Content);
                    NewProp.localScale = Vector3.one;

                    // The row count is the item count divided by 6, rounded up. Block height adds
                    // a 10-unit gap around and between 64-unit rows, so 7 items give 2 rows and 10
                    // × 3 + 64 × 2 = 158.
                    int LineNum = para_1[i].Count / 6;
                    if (para_1[i].Count % 6 > 0)
                    {
                        LineNum++;
                    }

                    int NewHeight = 10 * (LineNum + 1) + 64 * LineNum;
                    NewProp.GetComponent<RectTransform>().sizeDelta = new Vector2(NewProp.GetComponent<RectTransform>().sizeDelta.x, NewHeight);
                    // Items start at x = -174, with y placed half a row below the block's top gap;
                    // for a 158-high block that is 79 - 10 - 32 = 37.
                    int Pos_1 = -174;
                    int Pos_2 = NewHeight / 2 - 10 - 32;
                    for (int m = 0; m < para_1[i].Count; m++)
                    {
                        Transform PropItem = Instantiate(TempPropItemTrans);
                        PropItem.gameObject.SetActive(true);
                        PropItem.SetParent(NewProp);
                        // The item is named by its backpack index; OnClickBagProp parses the
                        // button's parent name to recover it.
                        PropItem.name = "" + para_1[i][m];
                        PropItem.localScale = Vector3.one;
                        PropItem.localPosition = new Vector3(Pos_1, Pos_2);

                        PropItem.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(MyBackpack.PropList[para_1[i][m]].Type, MyBackpack.PropList[para_1[i][m]].ID);
                        PropItem.Find("Num").GetComponent<Text>().text = "" + MyBackpack.PropList[para_1[i][m]].Num;
                        // Each item moves 74 to the right. After x = 196 the next x would be 270,
                        // so it wraps to -174 one row (74) lower, giving six per row to match
                        // LineNum.
                        Pos_1 += 64 + 10;

                        if (Pos_1 > 196)
                        {
                            Pos_1 = -174;
                            Pos_2 -= 64 + 10;
                        }
                        // Bag type 6 items show durability in place of count. An item whose
                        // equipment def has equip_type 5 is remembered in EquipGuildTrans; with
                        // several such items, the last one laid out wins.
                        if (i == 6)
                        {
                            //显示装备耐久
                            CSV.equipment_def tempDef = CSV.equipment_def.Get(MyBackpack.PropList[para_1[i][m]].ID);
                            if (tempDef.equip_type == 5)
                            {
                                EquipGuildTrans = PropItem;
                            }
                            PropItem.Find("Num").GetComponent<Text>().text = "" + MyBackpack.PropList[para_1[i][m]].Durable;
                        }
                    }
                    Transform NewLine = Instantiate(TempLineTrans);
                    NewLine.gameObject.SetActive(true);
                    NewLine.SetParent(Content);
                    NewLine.localScale = Vector3.one;
                }
            }
            //检测是否有装备的Guide
            if (LoadPanel.PanelIsActive("GuidePanel") && PlayerData.Me.GetexplorationSchedule().GuideID == 15)
            {
                StartCoroutine(SetBagScrollRect());
            }
        }
        else
        {
            // An empty backpack shows string 89 in place of the grid.
            RightTrans.Find("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(89);
        }
    }
    /// <summary>
    /// Waits before reading positions so the freshly instantiated items have been placed. Then the
    /// local y of the item's PropList block, divided by the content height, becomes the scroll
    /// view's vertical normalized position.
    /// </summary>
    private IEnumerator SetBagScrollRect()
    {
        yield return new WaitForSeconds(0f);
        float GuideSetedPosition = EquipGuildTrans.parent.localPosition.y / RightTrans.Find("3/Scroll View/Viewport/Content").GetComponent<RectTransform>().sizeDelta.y;
        RightTrans.Find("3").Find("Scroll View").GetComponent<ScrollRect>().verticalNormalizedPosition = GuideSetedPosition;
    }


    /// <summary>
    /// 获取点击的宠物
    /// </summary>
    /// <returns></returns>
    private Pet GetClickPet()
    {
        // Decodes ClickPetInfo: type 1 returns the hero's pet, type 2 the home pet at the index,
        // and any other type the pet house entry. ClickPetInfo must be non-empty, since splitting
        // an empty string yields one empty part and int.Parse throws; InitRight_4 checks this
        // before calling.
        string[] str = ClickPetInfo.Split('_');//类型，下标
        int PetType = int.Parse(str[0]);
        int PetIndex = int.Parse(str[1]);
        if (PetType == 1)
        {
            return hero.pet;
        }
        else if (PetType == 2)
        {
            return HomePet[PetIndex];
        }
        else
        {
            return PetHouse[PetIndex];
        }
    }

    private void DeletePet()
    {
        // Frees the selected pet. The hero's pet object is kept but its ID is zeroed, which
        // InitEquip and InitLeft_2 treat as no pet. Home and house pets are removed from their
        // lists, and a home removal also refreshes HomePanel when it exists. The selection is then
        // cleared, and Init rebuilds and picks the first remaining pet.
        string[] str = ClickPetInfo.Split('_');//类型，下标
        int PetType = int.Parse(str[0]);
        int PetIndex = int.Parse(str[1]);
        if (PetType == 1)
        {
            hero.pet.ID = 0;
        }
        else if (PetType == 2)
        {
            HomePet.RemoveAt(PetIndex);
            if (HomePanel.Me != null)
            {
                HomePanel.Me.InitPetList();
            }
        }
        else
        {
            PetHouse.RemoveAt(PetIndex);
        }
        ClickPetInfo = string.Empty;
        Init(NowTagID);
    }

    private void DeleteClickPet()
    {
        // Removes the selected pet from where it is without refreshing any UI; OnClickPetBattle
        // calls it after copying the pet into hero.pet. A type 1 selection is replaced with a new
        // empty Pet.
        string[] str = ClickPetInfo.Split('_');//类型，下标
        int PetType = int.Parse(str[0]);
        int PetIndex = int.Parse(str[1]);
        if (PetType == 1)
        {
            hero.pet = new Pet();
        }
        else if (PetType == 2)
        {
            HomePet.RemoveAt(PetIndex);
        }
        else
        {
            PetHouse.RemoveAt(PetIndex);
        }
    }

    /// <summary>
    /// 初始化宠物右侧界面
    /// </summary>
    private void InitRight_4()
    {
        // All four right panels are hidden first. Panel 4 is shown only when a pet is selected;
        // otherwise the Null text shows string 91.
        RightTrans.Find("1").gameObject.SetActive(false);
        RightTrans.Find("2").gameObject.SetActive(false);
        RightTrans.Find("3").gameObject.SetActive(false);
        RightTrans.Find("4").gameObject.SetActive(false);

        RightTrans.Find("Null").GetComponent<Text>().text = string.Empty;

        Transform ContentTrans = RightTrans.Find("4");
        if (ClickPetInfo != string.Empty)
        {
            RightTrans.Find("4").gameObject.SetActive(true);

            Pet ClickPet = GetClickPet();
            int petId = ClickPet.ID;
            //Normal
            ContentTrans.Find("Normal/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(66);
            ContentTrans.Find("Normal/1").GetComponent<Text>().text = GetPetAttribNumDesc(petId, 4);
            ContentTrans.Find("Normal/2").GetComponent<Text>().text = GetPetAttribNumDesc(petId, 9);
            ContentTrans.Find("Normal/3").GetComponent<Text>().text = GetPetAttribNumDesc(petId, 5);
            ContentTrans.Find("Normal/4").GetComponent<Text>().text = GetPetAttribNumDesc(petId, 10);
            ContentTrans.Find("Normal/5").GetComponent<Text>().text = GetPetAttribNumDesc(petId, 6);
            ContentTrans.Find("Normal/6").GetComponent<Text>().text = GetPetAttribNumDesc(petId, 11);
            ContentTrans.Find("Normal/7").GetComponent<Text>().text = GetPetAttribNumDesc(petId, 7);
            ContentTrans.Find("Normal/8").GetComponent<Text>().text = GetPetAttribNumDesc(petId, 12);
            ContentTrans.Find("Normal/9").GetComponent<Text>().text = GetPetAttribNumDesc(petId, 8);
            ContentTrans.Find("Normal/10").GetComponent<Text>().text = GetPetAttribNumDesc(petId, 13);
            ContentTrans.Find("Normal/11").GetComponent<Text>().text = GetPetAttribNumDesc(petId, 14);
            //Top
            ContentTrans.Find("Top/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(67);
            ContentTrans.Find("Top/1").GetComponent<Text>().text = GetPetAttribNumDesc(petId, 15);
            ContentTrans.Find("Top/2").GetComponent<Text>().text = GetPetAttribNumDesc(petId, 16);
            ContentTrans.Find("Top/3").GetComponent<Text>().text = GetPetAttribNumDesc(petId, 17) + DescFormat.GetWorldStockDesc(49) + (PetData.GetBaseAttrib(petId, 18) / 100f).ToString("F2") + DescFormat.GetWorldStockDesc(83) + DescFormat.GetWorldStockDesc(50);
            ContentTrans.Find("Top/4").GetComponent<Text>().text = GetPetAttribNumDesc(petId, 19);
            ContentTrans.Find("Top/5").GetComponent<Text>().text = GetPetAttribNumDesc(petId, 20) + DescFormat.GetWorldStockDesc(49) + (PetData.GetBaseAttrib(petId, 21) / 100f).ToString("F2") + DescFormat.GetWorldStockDesc(83) + DescFormat.GetWorldStockDesc(50);
            ContentTrans.Find("Top/6").GetComponent<Text>().text = GetPetAttribNumDesc(petId, 22);
            ContentTrans.Find("Top/7").GetComponent<Text>().text = GetPetAttribNumDesc(petId, 23) + DescFormat.GetWorldStockDesc(49) + (PetData.GetBaseAttrib(petId, 24) / 100f).ToString("F2") + DescFormat.GetWorldStockDesc(83) + DescFormat.GetWorldStockDesc(50);
            ContentTrans.Find("Top/8").GetComponent<Text>().text = GetPetAttribNumDesc(petId, 25);
            //Other
            CSV.pet_def pet_def = CSV.pet_def.Get(petId);
            int BaseFoodValue = pet_def.food_load;
            // Other/1 shows food as FoodValue/food_load plus a truncated percentage, for example
            // 30/50 (60%). Other/3 shows how many of the def's feed_item (prop type 1) the
            // backpack holds, against the one unit a feeding consumes.
            ContentTrans.Find("Other/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(80) + DescFormat.GetWorldStockDesc(45) + ClickPet.FoodValue + "/" + BaseFoodValue + DescFormat.GetWorldStockDesc(49) + (int)(ClickPet.FoodValue * 1f / BaseFoodValue * 100) + "%" + DescFormat.GetWorldStockDesc(50);
            ContentTrans.Find("Other/2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(76) + DescFormat.GetWorldStockDesc(45) + GetAttType(pet_def.home_attack_type);
            ContentTrans.Find("Other/3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(81) + DescFormat.GetWorldStockDesc(45) + BackpackModule.GetPropNum(1, pet_def.feed_item) + "/1";
            ContentTrans.Find("Other/4").GetComponent<Text>().text = GetPetAttribNumDesc(petId, 34) + "    " + GetPetAttribNumDesc(petId, 35);

            SetPetBtnText();
        }
        else
        {
            RightTrans.Find("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(91);
        }
    }

    private void SetPetBtnText()
    {
        // The fight button text depends on where the pet is: 124 for the hero's pet, 65 for home
        // and 123 for the pet house. OnClickPetBattle branches on the same type.
        string[] str_Index = ClickPetInfo.Split('_');
        int PetType = int.Parse(str_Index[0]);
        if (PetType == 1)
        {
            RightTrans.Find("4/Fight/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(124);
        }
        else if (PetType == 2)
        {
            RightTrans.Find("4/Fight/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(65);
        }
        else if (PetType == 3)
        {
            RightTrans.Find("4/Fight/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(123);
        }
        RightTrans.Find("4/Feed/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(122);
    }

    #endregion

    #region 点击方法
    public void OnClickTag(GameObject btn)
    {
        // Tag buttons are named by their tag number, which is parsed and passed to Init. Clicks
        // are ignored while ListenMouseClick reports that buttons cannot be clicked.
        if (ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            int TagID = int.Parse(btn.name);
            Init(TagID);
        }
    }
    public void OnClickRet()
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            LoadPanel.ClosePanel(name);
        }
    }
    public void OnClickEquipPet()
    {
        // Jumps straight to the pet tab, rebuilding both sides for tag 4.
        if (ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            Init(4);
        }
    }
    public void OnClickEquipIcon(GameObject btn)
    {
        // Slot buttons are named 0 to 6. A filled slot remembers its index and opens PropInfoPanel
        // with UnLoadEquip as the callback; an empty slot shows hint 339.
        int ID = int.Parse(btn.name);
        if (hero.EquipArray[ID] != null && hero.EquipArray[ID].ID != 0)
        {
            ClickEquipIndex = ID;
            LoadPanel.AddPanel("PropInfoPanel");
            PropInfoPanel.Me.Init(hero.EquipArray[ID].Type, hero.EquipArray[ID].ID, 1, true, UnLoadEquip, null, true);
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(339));
        }
    }
    //点击背包中的道具
    public void OnClickBagProp(GameObject btn)
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick() && IsCanClickBtn)
        {
            // The button's parent is the grid item named by backpack index in InitRight_3. Type 4
            // items open EscapeInfoPanel with the bag_ui_id of the first auxiliary def whose
            // active_auxiliary_id matches; with no match, nothing opens. Type 106 items with IDs 1
            // and 3 to 9 open their own panels. Everything else opens PropInfoPanel with
            // SellPropNum and UsePropNum as callbacks.
            ClickBagPropIndex = int.Parse(btn.transform.parent.name);
            if (MyBackpack.PropList[ClickBagPropIndex].Type == 4)//便携防御
            {
                foreach (var v in CSV.island_left_auxiliary_def.ms_table)
                {
                    if (v.Value.active_auxiliary_id == MyBackpack.PropList[ClickBagPropIndex].ID)
                    {
                        LoadPanel.AddPanel("EscapeInfoPanel");
                        EscapeInfoPanel.Me.Init(v.Value.bag_ui_id);
                        break;
                    }
                }
            }
            else if (MyBackpack.PropList[ClickBagPropIndex].Type == 106 && MyBackpack.PropList[ClickBagPropIndex].ID == 1)//刮刮乐
            {
                LoadPanel.AddPanel("ScratchingMusicPanel");
            }
            else if (MyBackpack.PropList[ClickBagPropIndex].Type == 106 && MyBackpack.PropList[ClickBagPropIndex].ID == 4)//采集器
            {
                LoadPanel.AddPanel("UltravioletCollectorPanel");
            }
            else if (MyBackpack.PropList[ClickBagPropIndex].Type == 106 && MyBackpack.PropList[ClickBagPropIndex].ID == 3)//怀表
            {
                LoadPanel.AddPanel("PocketWatchPanel");
            }
            else if (MyBackpack.PropList[ClickBagPropIndex].Type == 106 && MyBackpack.PropList[ClickBagPropIndex].ID == 9)//扫射仪
            {
                LoadPanel.AddPanel("EnergyDetectionPanel");
            }
            else if (MyBackpack.PropList[ClickBagPropIndex].Type == 106 && MyBackpack.PropList[ClickBagPropIndex].ID == 7)//手稿
            {
                LoadPanel.AddPanel("ManuscriptsPanel");
                // IDs 7 and 8 share ManuscriptsPanel, each with its own strings joined by
                // newlines. Init is called right after AddPanel, and the code relies on
                // ManuscriptsPanel.Me being available by then.
                string str = DescFormat.GetWorldStockDesc(939) + "\n" + DescFormat.GetWorldStockDesc(940) + "\n" + DescFormat.GetWorldStockDesc(941) + "\n" + DescFormat.GetWorldStockDesc(942);
                ManuscriptsPanel.Me.Init(str);
            }
            else if (MyBackpack.PropList[ClickBagPropIndex].Type == 106 && MyBackpack.PropList[ClickBagPropIndex].ID == 5)//信
            {
                LoadPanel.AddPanel("LettersPanel");
            }
            else if (MyBackpack.PropList[ClickBagPropIndex].Type == 106 && MyBackpack.PropList[ClickBagPropIndex].ID == 6)//磁带
            {
                LoadPanel.AddPanel("MagneticTapePanel");
            }
            else if (MyBackpack.PropList[ClickBagPropIndex].Type == 106 && MyBackpack.PropList[ClickBagPropIndex].ID == 8)//笔记
            {
                LoadPanel.AddPanel("ManuscriptsPanel");
                string str = DescFormat.GetWorldStockDesc(943) + "\n" + DescFormat.GetWorldStockDesc(944) + "\n" + DescFormat.GetWorldStockDesc(945);
                ManuscriptsPanel.Me.Init(str);
            }
            else
            {
                LoadPanel.AddPanel("PropInfoPanel");
                PropInfoPanel.Me.Init(MyBackpack.PropList[ClickBagPropIndex].Type, MyBackpack.PropList[ClickBagPropIndex].ID, MyBackpack.PropList[ClickBagPropIndex].Num, true, SellPropNum, UsePropNum, false);
            }
        }
    }

    private void UnLoadEquip(int num)
    {
        // Callback from PropInfoPanel; num is ignored. It unloads the remembered slot and rebuilds
        // the current tag so the equipment and backpack views match.
        if (ClickEquipIndex >= 0)
        {
            PropModule.UnloadEquip(ClickEquipIndex);
            Init(NowTagID);
        }
    }

    private void SellPropNum(int Num)
    {
        if (ClickBagPropIndex >= 0)
        {
            // Credits the prop's sell value times the sold count: a value of 15 with Num 3 gives
            // 45 gold.
            int GetCoin = PropModule.GetPropSellValue(MyBackpack.PropList[ClickBagPropIndex].Type, MyBackpack.PropList[ClickBagPropIndex].ID) * Num;
            Hero.ChangeGold(GetCoin);
            GameHintPanel.Me.InitSuspension(string.Format(DescFormat.GetWorldStockDesc(550), GetCoin));
            // The check and the PropInfoPanel refresh run before DeletePropByIndex, while the
            // index still holds the sold entry. The panel reopens with the stack minus the sold
            // count, so a stack of 5 with 3 sold shows 2. Selling the whole stack closes the panel
            // instead.
            if (MyBackpack.PropList[ClickBagPropIndex].Num > Num)
            {
                if (LoadPanel.PanelIsActive("PropInfoPanel"))
                {
                    PropInfoPanel.Me.Init(MyBackpack.PropList[ClickBagPropIndex].Type, MyBackpack.PropList[ClickBagPropIndex].ID, MyBackpack.PropList[ClickBagPropIndex].Num - Num, true, SellPropNum, UsePropNum, false);
                }
            }
            else
            {
                LoadPanel.ClosePanel("PropInfoPanel");
            }
            // Removes the sold units, then Init rebuilds the grid so item names match the
            // backpack's new indices.
            BackpackModule.DeletePropByIndex(ClickBagPropIndex, Num);
            Init(NowTagID);
        }
    }

    public PropInfo GetClickProp()
    {
        // Returns the entry at the last clicked backpack index; this is valid only after
        // OnClickBagProp has set it and while the backpack still has that index.
        return MyBackpack.PropList[ClickBagPropIndex];
    }

    private void UsePropNum(int Num)
    {
        // Type 3 props take a separate path: they need the pet count below hero attribute 36 and
        // an active SceneMapPanel, which reports back through UseSpecialPropCallBack. Other types
        // call PropModule.UseProp once per unit, then refresh or close PropInfoPanel and delete
        // the units as SellPropNum does.
        if (ClickBagPropIndex >= 0)
        {
            if (MyBackpack.PropList[ClickBagPropIndex].Type != 3)
            {
                // UseProp receives the same entry on every pass; the units are removed from the
                // backpack only after this loop.
                for (int i = 0; i < Num; i++)
                {
                    PropModule.UseProp(MyBackpack.PropList[ClickBagPropIndex]);
                }

                if (MyBackpack.PropList[ClickBagPropIndex].Num > Num)
                {
                    if (LoadPanel.PanelIsActive("PropInfoPanel"))
                    {
                        PropInfoPanel.Me.Init(MyBackpack.PropList[ClickBagPropIndex].Type, MyBackpack.PropList[ClickBagPropIndex].ID, MyBackpack.PropList[ClickBagPropIndex].Num - Num, true, SellPropNum, UsePropNum, false);
                    }
                }
                else
                {
                    LoadPanel.ClosePanel("PropInfoPanel");
                }
                BackpackModule.DeletePropByIndex(ClickBagPropIndex, Num);
                Init(NowTagID);
            }
            else
            {
                if (PetData.GetPetNum() < Hero.GetHeroAttrib(36))
                {
                    if (LoadPanel.PanelIsActive("SceneMapPanel"))
                    {
                        SceneMapPanel.Me.UseSpecialProp(MyBackpack.PropList[ClickBagPropIndex].Type, MyBackpack.PropList[ClickBagPropIndex].ID, UseSpecialPropCallBack);
                    }
                    else
                    {
                        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(342));
                    }
                }
                else
                {
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(354));
                }
            }
        }
    }

    /// <summary>
    /// 特殊道具的ret
    /// </summary>
    /// <param name="IsCanUse">Is can use.</param>
    private void UseSpecialPropCallBack(bool IsCanUse)
    {
        // On success, this panel and PropInfoPanel both close; on failure, both stay open.
        if (IsCanUse)
        {
            LoadPanel.ClosePanel(name);
            LoadPanel.ClosePanel("PropInfoPanel");
        }
    }

    public void OnClickPet(GameObject btn)
    {
        // Pet buttons sit under items named type_index, whose parent is the list content. The
        // previously selected item is found there by ClickPetInfo and reset to ExClick_1 before
        // the selection changes, and only the right side is rebuilt.
        btn.transform.parent.parent.Find(ClickPetInfo + "/Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("ExClick_1");
        btn.transform.parent.parent.Find(ClickPetInfo + "/Image").GetComponent<Image>().SetNativeSize();
        ClickPetInfo = btn.transform.parent.name;
        btn.transform.GetComponent<Image>().sprite = LoadSprite.GetCommen("ExClick_2");
        btn.transform.GetComponent<Image>().SetNativeSize();
        InitRight_4();
    }
    /// <summary>
    /// 宠物出战按钮
    /// </summary>
    public void OnClickPetBattle()
    {
        // Type 1 moves the hero's pet to the front of the pet house and leaves an empty Pet, and
        // the selection becomes 3_0, which is that pet. Type 2 only shows hint 349.
        string[] str = ClickPetInfo.Split('_');//类型，下标
        int PetType = int.Parse(str[0]);
        if (PetType == 1)
        {
            PetHouse.Insert(0, hero.pet);
            hero.pet = new Pet();
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(348));
            ClickPetInfo = "3_0";
        }
        else if (PetType == 2)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(349));
        }
        else if (PetType == 3)
        {
            Pet ClickPet = GetClickPet();
            // Pet house pets whose def type is 2 are refused with hint 380. Otherwise the selected
            // pet becomes hero.pet and any previous hero pet is appended to the pet house.
            // GetClickPet and DeleteClickPet both decode ClickPetInfo, so they must run before it
            // is changed to 1_0.
            if (CSV.pet_def.Get(ClickPet.ID).type != 2)
            {
                if (hero.pet == null || hero.pet.ID == 0)
                {
                    hero.pet = GetClickPet();
                    DeleteClickPet();
                }
                else
                {
                    Pet TempPet = hero.pet;
                    hero.pet = GetClickPet();
                    DeleteClickPet();
                    PetHouse.Add(TempPet);
                }

                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(350));
                ClickPetInfo = "1_0";
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(380));
            }
        }
        Init(NowTagID);
    }
    /// <summary>
    /// 宠物喂食
    /// </summary>
    public void OnClickPetFeed()
    {
        // Feeding needs food below the def's food_load and at least one feed_item (prop type 1).
        // It feeds through PetData.FeedPet, removes one item and rebuilds both pet views so the
        // food values update. A full pet gives hint 351, and missing food gives hint 191.
        Pet p = GetClickPet();
        CSV.pet_def pet_def = CSV.pet_def.Get(p.ID);
        if (pet_def.food_load > p.FoodValue)
        {
            if (BackpackModule.GetPropNum(1, pet_def.feed_item) > 0)
            {
                PetData.FeedPet(p);
                BackpackModule.DeleteProp(1, pet_def.feed_item, 1);
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(356));
                InitLeft_2();
                InitRight_4();
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(351));
        }
    }
    /// <summary>
    /// 初始化形象界面
    /// </summary>
    private void InitSHAPE()
    {
        // Clears and refills the grid: tag 5 lists every skin def, and any other shape tag lists
        // every head frame def, in the table's enumeration order. With ClickPropID at 0, the first
        // entry is selected before its item is built, so that item gets the highlight.
        DeleteNoUsePanel.DeleteChild(SHAPEContentTrans);
        if (NowTagID == 5)//形象
        {
            foreach (var v in CSV.system_mall_role_skin_def.ms_table)
            {
                if (ClickPropID == 0)
                {
                    ClickPropID = v.Value.id;
                }
                InitSHAPEItem(v.Value.id);
            }
        }
        else
        {
            foreach (var v in CSV.system_mall_role_headframe_def.ms_table)
            {
                if (ClickPropID == 0)
                {
                    ClickPropID = v.Value.id;
                }
                InitSHAPEItem(v.Value.id);
            }
        }

        InitSHAPERight();
    }
    private void InitSHAPERight()
    {
        // Does nothing while ClickPropID is 0, as after InitSHAPE with an empty table. Otherwise
        // it fills the title and texts from the selected def and from the hero's role_def.
        if (ClickPropID > 0)
        {
            CSV.role_def para_1 = CSV.role_def.Get(PlayerData.Me.GetHero().ID);

            string str_Title = string.Empty;
            string str_Desc = string.Empty;
            string str_FuncDesc = string.Empty;
            if (NowTagID == 5)
            {
                CSV.system_mall_role_skin_def skinDef = CSV.system_mall_role_skin_def.Get(ClickPropID);
                str_Title = DescFormat.GetDesc(skinDef.name);
                str_Desc = DescFormat.GetDesc(skinDef.desc);
                str_FuncDesc = DescFormat.GetDesc(skinDef.function_desc);
            }
            else
            {
                CSV.system_mall_role_headframe_def headframe = CSV.system_mall_role_headframe_def.Get(ClickPropID);
                str_Title = DescFormat.GetDesc(headframe.name);
                str_Desc = DescFormat.GetDesc(headframe.desc);
                str_FuncDesc = DescFormat.GetDesc(headframe.function_desc);
            }

            SHAPERightTrans.Find("Title").GetComponent<Text>().text = str_Title;
            SHAPERightTrans.Find("Name").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(451) + DescFormat.GetDesc(para_1.role_name);
            // The sex string is 84 + sex_id - 1, so sex_id 1 gives 84 and 2 gives 85, the same ids
            // GetSexDesc uses.
            SHAPERightTrans.Find("Sex").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(73) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetWorldStockDesc(84 + para_1.sex_id - 1);
            SHAPERightTrans.Find("Info/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(585);
            SHAPERightTrans.Find("Info/2").GetComponent<Text>().text = str_Desc;
            SHAPERightTrans.Find("Info/3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(586);
            SHAPERightTrans.Find("Info/4").GetComponent<Text>().text = str_FuncDesc;

            if (NowTagID == 5)//人物形象
            {
                SHAPERightTrans.Find("Icon").gameObject.SetActive(true);
                SHAPERightTrans.Find("ImageEffects").gameObject.SetActive(false);

                // The skin sprite key joins the skin id and the hero id, for example skin 3 on
                // hero 12 gives "3-12".
                SHAPERightTrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetRoleSkin(ClickPropID + "-" + hero.ID);
                SHAPERightTrans.Find("Icon").GetComponent<Image>().SetNativeSize();

            }
            else
            {
                SHAPERightTrans.Find("Icon").gameObject.SetActive(false);
                SHAPERightTrans.Find("ImageEffects").gameObject.SetActive(true);

                // Head frames preview square and round hero heads; the last two have the selected
                // frame (material type 404) drawn over them.
                SHAPERightTrans.Find("ImageEffects/1").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadSquare(para_1.id);
                SHAPERightTrans.Find("ImageEffects/2").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadRound(para_1.id);
                SHAPERightTrans.Find("ImageEffects/3").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadSquare(para_1.id);
                SHAPERightTrans.Find("ImageEffects/4").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadRound(para_1.id);
                SHAPERightTrans.Find("ImageEffects/3/Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(404, ClickPropID);
                SHAPERightTrans.Find("ImageEffects/4/Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(404, ClickPropID);
            }

            // The Use button reads 461 when the selected id is the one in use for this tag, and
            // 462 otherwise; OnClickUse toggles on the same comparison.
            bool IsUse = false;
            if (NowTagID == 5 && ThisSkinInfo.HeroSkinID == ClickPropID)
            {
                IsUse = true;
            }
            else if (NowTagID != 5 && ThisSkinInfo.HeroHeadFrameID == ClickPropID)
            {
                IsUse = true;
            }
            if (IsUse)
            {
                SHAPERightTrans.Find("Use/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(461);
            }
            else
            {
                SHAPERightTrans.Find("Use/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(462);
            }
            SHAPERightTrans.Find("GoToShop/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(464);
            SHAPELeftTrans.Find("Default/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(463);

            SHAPERightTrans.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(612);
        }

    }

    private void InitSHAPEItem(int PropID)
    {
        // Items are named by their id so OnClickItem and UpdateLock can find them. An item is
        // unlocked when its id is in GameProperty's list or in the current file's shop info list,
        // and the item in use shows string 479.
        Transform NewItemTrans = Instantiate(SHAPEItemTrans);
        NewItemTrans.gameObject.SetActive(true);
        NewItemTrans.SetParent(SHAPEContentTrans);
        NewItemTrans.localScale = Vector3.one;
        if (PropID == ClickPropID)
        {
            NewItemTrans.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_2");
        }
        else
        {
            NewItemTrans.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_1");
        }

        string str_Title = string.Empty;
        string str_Desc = string.Empty;
        string str_FuncDesc = string.Empty;
        int MaterialType = 0;

        if (NowTagID == 5)
        {
            CSV.system_mall_role_skin_def skinDef = CSV.system_mall_role_skin_def.Get(PropID);
            str_Title = DescFormat.GetDesc(skinDef.name);
            str_Desc = DescFormat.GetDesc(skinDef.desc);
            str_FuncDesc = DescFormat.GetDesc(skinDef.function_desc);
            MaterialType = 403;//人物形象Type
            if (ThisSkinInfo.HeroSkinID == PropID)
            {
                NewItemTrans.Find("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(479);
            }
            else
            {
                NewItemTrans.Find("Num").GetComponent<Text>().text = string.Empty;
            }

            if (Gproprety.SkinList.Contains(PropID) || PlayerData.Me.GetThisFileShopInfo().SkinList.Contains(PropID))
            {
                NewItemTrans.Find("Lock").gameObject.SetActive(false);
            }
            else
            {
                NewItemTrans.Find("Lock").gameObject.SetActive(true);
            }
        }
        else
        {
            CSV.system_mall_role_headframe_def headframe = CSV.system_mall_role_headframe_def.Get(PropID);
            str_Title = DescFormat.GetDesc(headframe.name);
            str_Desc = DescFormat.GetDesc(headframe.desc);
            str_FuncDesc = DescFormat.GetDesc(headframe.function_desc);
            MaterialType = 404;//人物头像框
            if (ThisSkinInfo.HeroHeadFrameID == PropID)
            {
                NewItemTrans.Find("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(479);
            }
            else
            {
                NewItemTrans.Find("Num").GetComponent<Text>().text = string.Empty;
            }

            if (Gproprety.HeadframeList.Contains(PropID) || PlayerData.Me.GetThisFileShopInfo().HeadframeList.Contains(PropID))
            {
                NewItemTrans.Find("Lock").gameObject.SetActive(false);
            }
            else
            {
                NewItemTrans.Find("Lock").gameObject.SetActive(true);
            }
        }

        NewItemTrans.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(MaterialType, PropID);
        NewItemTrans.name = "" + PropID;
        NewItemTrans.Find("Title").GetComponent<Text>().text = str_Title;
    }

    private void UpdateLock()
    {
        // Runs every frame from Update and unlocks grid items for ids in GameProperty's skin or
        // head frame list, relying on items being named by id. Ids held only in the file shop info
        // are handled when InitSHAPEItem builds the grid. On tags 1 to 4 the list stays empty and
        // nothing happens.
        List<int> PropIDList = new List<int>();
        if (NowTagID == 5)
        {
            PropIDList = Gproprety.SkinList;
        }
        else if (NowTagID == 6)
        {
            PropIDList = Gproprety.HeadframeList;
        }
        for (int i = 0; i < PropIDList.Count; i++)
        {
            SHAPEContentTrans.Find(PropIDList[i] + "/Lock").gameObject.SetActive(false);
        }
    }

    public void OnClickUse()
    {
        // Toggles the choice: clicking the item already in use sets the id back to 0, an owned
        // item becomes the one in use, and an unowned item only shows a hint. Head frame changes
        // also refresh MainPanel when it is active, and always refresh PlayerHandPanel. InitSHAPE
        // then rebuilds with ClickPropID kept, so the selection stays.
        if (NowTagID == 5)//形象
        {
            if (ThisSkinInfo.HeroSkinID == ClickPropID)
            {
                ThisSkinInfo.HeroSkinID = 0;
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(475));
            }
            else if (Gproprety.SkinList.Contains(ClickPropID) || PlayerData.Me.GetThisFileShopInfo().SkinList.Contains(ClickPropID))
            {
                ThisSkinInfo.HeroSkinID = ClickPropID;
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(474));
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(473));
            }
        }
        else if (NowTagID == 6)//头像框
        {
            if (ThisSkinInfo.HeroHeadFrameID == ClickPropID)
            {
                ThisSkinInfo.HeroHeadFrameID = 0;
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(478));
            }
            else if (Gproprety.HeadframeList.Contains(ClickPropID) || PlayerData.Me.GetThisFileShopInfo().HeadframeList.Contains(ClickPropID))
            {
                ThisSkinInfo.HeroHeadFrameID = ClickPropID;
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(477));
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(476));
            }
            if (LoadPanel.PanelIsActive("MainPanel"))
            {
                MainPanel.Me.SetHeroHeadFrame();
            }
            PlayerHandPanel.Me.SetHeadFrame();
        }
        InitSHAPE();
    }

    public void OnClickGoToShop()
    {
        // Skins open ShopPanel with (4, NowTagID - 4), which for tag 5 is (4, 1). Head frames
        // follow jump_type: 1 opens (4, 2), 2 opens (1, 4), 3 opens (1, 1), and any other
        // jump_type opens nothing.
        if (NowTagID == 5)//形象
        {
            LoadPanel.AddPanel("ShopPanel");
            ShopPanel.Me.Init(4, NowTagID - 4);
        }
        else
        {
            CSV.system_mall_role_headframe_def headframe = CSV.system_mall_role_headframe_def.Get(ClickPropID);
            if (headframe.jump_type == 1)
            {
                LoadPanel.AddPanel("ShopPanel");
                ShopPanel.Me.Init(4, NowTagID - 4);
            }
            else if (headframe.jump_type == 2)
            {
                LoadPanel.AddPanel("ShopPanel");
                ShopPanel.Me.Init(1, 4);
            }
            else if (headframe.jump_type == 3)
            {
                LoadPanel.AddPanel("ShopPanel");
                ShopPanel.Me.Init(1, 1);
            }
        }
    }
    //不去任何地方
    private void OnClickDefault()
    {

    }

    public void OnClickItem(GameObject btn)
    {
        // Grid items are siblings named by id, so the previous selection is found in the button's
        // parent and reset to ShopClick_1 before ClickPropID is replaced; only the detail pane is
        // rebuilt.
        btn.transform.parent.Find("" + ClickPropID).GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_1");
        ClickPropID = int.Parse(btn.name);
        btn.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_2");
        InitSHAPERight();
    }
    #endregion
    //点击宠物遣散
    public void OnClickPetFree()
    {
        InitFreeUI();
    }

    private void InitFreeUI()
    {
        // Opens the free confirmation for the selected pet, naming it in red. Nothing changes
        // until OnClickFreeTrue calls DeletePet, and OnClickFreeFalse only hides the dialog.
        Pet p = GetClickPet();
        CSV.pet_def pet_def = CSV.pet_def.Get(p.ID);
        FreeHintUITrans.gameObject.SetActive(true);
        FreeHintUITrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(669);
        FreeHintUITrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(670) + "\n\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(671) + DescFormat.GetDesc(pet_def.pet_name) + "</color>";
        FreeHintUITrans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        FreeHintUITrans.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    public void OnClickFreeTrue()
    {
        DeletePet();

        FreeHintUITrans.gameObject.SetActive(false);
    }

    public void OnClickFreeFalse()
    {
        FreeHintUITrans.gameObject.SetActive(false);
    }

    void Update()
    {
        // Every frame refreshes the gold and diamond readout and the grid locks, so purchases made
        // elsewhere show without another Init call.
        SetProperty();
        UpdateLock();
    }

}
