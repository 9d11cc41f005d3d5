/*
 * Runs a hero development screen with two halves. The left half pages through the hero's
 * unlockable skill cards and unlocks one by spending a study material, once the hero's advanced
 * level meets the card's condition. The right half compares attribute values now and after the
 * next step, then spends materials to raise the strengthen level or, at each 20-level band cap,
 * the advanced level. Awake caches the hero, its role_def row and the panel transforms, and Start
 * fills the UI through Init before wiring the buttons. InitLeft and InitRight recompute three
 * readiness flags that the click handlers read, and the handlers that spend materials run them
 * again afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerNurturesPanel : MonoBehaviour
{
    private Text TitleText;
    private Button RetBtn;
    private Button UpliftedBtn;
    private Button UnLockBtn;
    private Button TraitRaiseBtn;

    private Transform LeftTrans;
    private Transform RightTrans;
    private Transform TraitRaiseUITrans;

    /// <summary>
    /// Index into role_def.skill_card_id_unlock for the card shown on the left. The arrow handlers
    /// keep it between 0 and 7.
    /// </summary>
    private int CardIndex = 0;
    /// <summary>
    /// Set by InitRight. It picks which builder fills the right side, and which material set
    /// OnClickUpliftedBtn spends and OnClickUpliftedMaterialIcon describes.
    /// </summary>
    private int UIState = 1;//1 : Strengthen 2 : Advance 3: Max

    private HeroInfo hero;
    private CSV.role_def role_def;

    /// <summary>
    /// InitLeft writes the first two flags and InitRight writes the third. Click handlers only read
    /// them, so they describe the hero and backpack as of the last refresh.
    /// </summary>
    bool IsUnLockSkillConditionFinish = false;
    bool IsHaveUnLockMaterial = false;
    bool IsHaveUpliftedMaterial = false;

    private void Awake()
    {
        // Awake runs before Start, so hero and role_def are already set when Init and the later
        // builders read them.
        hero = PlayerData.Me.GetHero();
        role_def = CSV.role_def.Get(hero.ID);

        TitleText = transform.Find("Title").GetComponent<Text>();

        LeftTrans = transform.Find("Left");
        RightTrans = transform.Find("Right");
        TraitRaiseUITrans = transform.Find("TraitRaiseUI");

        UpliftedBtn = RightTrans.Find("Uplifted").GetComponent<Button>();

        UnLockBtn = LeftTrans.Find("CardInfo/UnLock").GetComponent<Button>();
        TraitRaiseBtn = LeftTrans.Find("CardInfo/TraitRaise").GetComponent<Button>();

        RetBtn = transform.Find("Ret").GetComponent<Button>();
    }
    // Use this for initialization
    void Start()
    {
        // Init fills every label before any listener exists, so the first click always sees
        // computed flags and UIState.
        Init();
        LeftTrans.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(OnClickLeftBtn);
        LeftTrans.Find("RightBtn").GetComponent<Button>().onClick.AddListener(OnClickRightBtn);
        UpliftedBtn.onClick.AddListener(OnClickUpliftedBtn);
        UnLockBtn.onClick.AddListener(OnClickUnLockSkill);
        TraitRaiseBtn.onClick.AddListener(OnClickTraitRaiseBtn);
        RetBtn.onClick.AddListener(OnClickRetBtn);

        TraitRaiseUITrans.Find("True").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUITrueBtn);
        TraitRaiseUITrans.Find("GoShop").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUIGoShopBtn);
        // The popup's Ret button reuses the True handler, so both of them just hide the popup.
        TraitRaiseUITrans.Find("Ret").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUITrueBtn);
        // The popup starts hidden, and OnClickTraitRaiseBtn shows it through
        // InitTraitRaiseUITrans.
        TraitRaiseUITrans.gameObject.SetActive(false);
    }

    private void Init()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(743);
        InitLeft();
        InitRight();
    }

    private void InitLeft()
    {
        // The unlock list needs an entry at CardIndex, which means up to eight entries given the
        // arrows' 0 to 7 range.
        int SkillCardID = role_def.skill_card_id_unlock[CardIndex];
        CSV.skill_card_def skill_card_def = CSV.skill_card_def.Get(SkillCardID);

        LeftTrans.Find("CardInfo/Icon/Image").GetComponent<Image>().sprite = LoadSprite.GetSkillCard(skill_card_def.res_id);
        LeftTrans.Find("CardInfo/Icon/Name").GetComponent<Text>().text = DescFormat.GetDesc(skill_card_def.name);
        // The unlock button's label switches between the already-unlocked text and the unlock
        // text, depending on whether the hero's list holds this card.
        if (hero.UnLockSkillCardList.Contains(SkillCardID))
        {
            LeftTrans.Find("CardInfo/UnLock/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(785);
        }
        else
        {
            LeftTrans.Find("CardInfo/UnLock/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(741);
        }
        LeftTrans.Find("CardInfo/Info/Name").GetComponent<Text>().text = DescFormat.GetDesc(skill_card_def.name);
        LeftTrans.Find("CardInfo/Info/Desc").GetComponent<Text>().text = DescFormat.GetDesc(skill_card_def.desc);

        LeftTrans.Find("CardInfo/Condiction/Name").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(740);
        string tempStr = string.Empty;
        // The condition is met when the hero's advanced level is at least study_condition. When it
        // is not met, the status text is wrapped in a red rich-text color tag and the flag is
        // cleared.
        if (hero.AdvancedLv >= skill_card_def.study_condition)
        {
            tempStr = DescFormat.GetWorldStockDesc(544);
            IsUnLockSkillConditionFinish = true;
        }
        else
        {
            tempStr = "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(545) + "</color>";
            IsUnLockSkillConditionFinish = false;
        }
        LeftTrans.Find("CardInfo/Condiction/Desc").GetComponent<Text>().text = DescFormat.GetDesc(skill_card_def.study_condition_desc) + tempStr;

        // Only the first entry of each study material array is read, both here and where the
        // unlock spends it.
        int materialType = skill_card_def.study_material_type[0];
        int materialID = skill_card_def.study_material_id[0];
        int materialnum = skill_card_def.study_material_num[0];

        LeftTrans.Find("CardInfo/Material/Name").GetComponent<Text>().text = PropModule.GetPropName(materialType, materialID);
        LeftTrans.Find("CardInfo/Material/Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(materialType, materialID);

        int nowHaveNum = BackpackModule.GetPropNum(materialType, materialID);

        string nummStr = string.Empty;
        // For example, having 3 of a required 5 shows "3/5" in red and clears
        // IsHaveUnLockMaterial. Having 5 or more shows plain text and sets the flag.
        if (nowHaveNum >= materialnum)
        {
            nummStr = nowHaveNum + "/" + materialnum;
            IsHaveUnLockMaterial = true;
        }
        else
        {
            nummStr = "<color=#ab0e0e>" + nowHaveNum + "/" + materialnum + "</color>";
            IsHaveUnLockMaterial = false;
        }
        LeftTrans.Find("CardInfo/Material/Num").GetComponent<Text>().text = nummStr;
        LeftTrans.Find("CardInfo/TraitRaise/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(742);
    }

    private void InitRight()
    {
        // Starts true, and InitStrengthen or InitAdvance clears it if any listed material is
        // short. In the max state the material loop is skipped, so it stays true, but the button
        // handler rejects that state first.
        IsHaveUpliftedMaterial = true;

        // Each advanced level opens a band of 20 strengthen levels, from 20*g up to 20*(g+1).
        // These two checks write back into hero to pull the stored pair into that band. For
        // example, AdvancedLv 3 with StrengthenLv 45 fails 60 > 45, so AdvancedLv becomes 45/20 =
        // 2 by integer division. Then StrengthenLv 65 with AdvancedLv 2 exceeds the cap of 60 and
        // is cut to 60.
        if ((hero.AdvancedLv * 20) > hero.StrengthenLv)
        {
            hero.AdvancedLv = hero.StrengthenLv / 20;
        }
        if (hero.StrengthenLv > (hero.AdvancedLv + 1) * 20)
        {
            hero.StrengthenLv = (hero.AdvancedLv + 1) * 20;
        }
        // This is the strengthen level at which the band is full and advancing is required.
        int nextGrage = (hero.AdvancedLv + 1) * 20;
        int nextLv = hero.StrengthenLv + 1;
        // The max state needs both values to equal their table maxima exactly. Otherwise a full
        // band, such as StrengthenLv 40 with AdvancedLv 1, gives state 2, and anything below the
        // cap gives state 1.
        if (hero.StrengthenLv == role_def.strengthen_lv_max && hero.AdvancedLv == role_def.strengthen_grade_max)
        {
            UIState = 3;//Max
        }
        else if (hero.StrengthenLv == nextGrage)
        {
            UIState = 2;//Advenced
        }
        else
        {
            UIState = 1;//Strengthen
        }

        // State 3 also goes through InitStrengthen, which hides the material row and shows the max
        // text instead.
        if (UIState == 2)
        {
            InitAdvance();
        }
        else
        {
            InitStrengthen();
        }

        //Hint
        RightTrans.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(750) + "\n" + DescFormat.GetWorldStockDesc(751) + "\n" + DescFormat.GetWorldStockDesc(752);
    }

    private void InitStrengthen()
    {
        // maxLv is the top of the current band, clamped to the table's strengthen_lv_max. For
        // example, AdvancedLv 1 with a table max of 30 turns 40 into 30, and nextLv is then
        // clamped to that value too.
        int maxLv = (hero.AdvancedLv + 1) * 20;
        int nowGrade = hero.AdvancedLv;
        int nowLv = hero.StrengthenLv;

        int nextLv = hero.StrengthenLv + 1;

        if (maxLv > role_def.strengthen_lv_max)
        {
            maxLv = role_def.strengthen_lv_max;
        }
        if (nextLv > maxLv)
        {
            nextLv = maxLv;
        }

        string nowAttributeStr = string.Empty;
        string nextAttributeStr = string.Empty;

        // For each attribute the value at strengthen level L is b1*L*L + b2*L + b3, plus g1*G*G +
        // g2*G + g3 when the grade G is above 0. Level 0 shows 0. For example, b1 = 0.5, b2 = 2,
        // b3 = 10 at L = 4 gives 8 + 8 + 10 = 26.
        for (int i = 0; i < role_def.strengthen_attribute_id.Length; i++)
        {
            float nowNum = 0;
            float nextNum = 0;
            string name = DescFormat.GetDesc(CSV.role_attribute_def.Get(role_def.strengthen_attribute_id[i]).attribute_name);

            if (nowLv > 0)
            {
                nowNum = role_def.strengthen_attribute_base_value1[i] * nowLv * nowLv + role_def.strengthen_attribute_base_value2[i] * nowLv + role_def.strengthen_attribute_base_value3[i];
                if (nowGrade > 0)
                {
                    nowNum += role_def.strengthen_attribute_grade_value1[i] * nowGrade * nowGrade + role_def.strengthen_attribute_grade_value2[i] * nowGrade + role_def.strengthen_attribute_grade_value3[i];
                }
            }
            // The next value uses L+1 at the same grade. Past the table maximum it repeats the
            // current value, so the preview shows no gain.
            if (nowLv + 1 <= role_def.strengthen_lv_max)
            {
                nextNum = role_def.strengthen_attribute_base_value1[i] * (nowLv + 1) * (nowLv + 1) + role_def.strengthen_attribute_base_value2[i] * (nowLv + 1) + role_def.strengthen_attribute_base_value3[i];
                if (nowGrade > 0)
                {
                    nextNum += role_def.strengthen_attribute_grade_value1[i] * nowGrade * nowGrade + role_def.strengthen_attribute_grade_value2[i] * nowGrade + role_def.strengthen_attribute_grade_value3[i];
                }
            }
            else
            {
                nextNum = nowNum;
            }
            // Values are truncated to int when displayed, and each attribute gets its own line.
            nowAttributeStr = nowAttributeStr + name + "+" + (int)nowNum + "\n";
            nextAttributeStr = nextAttributeStr + name + "+" + (int)nextNum + "\n";
        }

        RightTrans.Find("Now/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(744), nowLv + "/" + maxLv);
        RightTrans.Find("Now/Scroll View/Viewport/Content/Text").GetComponent<Text>().text = nowAttributeStr;
        RightTrans.Find("Now/Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(746), hero.AdvancedLv, nowLv);
        RightTrans.Find("Now/Limit").GetComponent<Text>().text = string.Empty;

        RightTrans.Find("Next/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(745), nextLv + "/" + maxLv);
        RightTrans.Find("Next/Scroll View/Viewport/Content/Text").GetComponent<Text>().text = nextAttributeStr;
        RightTrans.Find("Next/Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(747), role_def.strengthen_grade_max, role_def.strengthen_lv_max);
        RightTrans.Find("Next/Limit").GetComponent<Text>().text = string.Empty;

        RightTrans.Find("MaterialTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(748);

        Transform materialTrans = RightTrans.Find("Material");
        if (UIState == 3)
        {
            materialTrans.gameObject.SetActive(false);
            RightTrans.Find("Max").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(753);
        }
        else
        {
            RightTrans.Find("Max").GetComponent<Text>().text = string.Empty;
            materialTrans.gameObject.SetActive(true);

            int[] materialType = role_def.strengthen_material_type;
            int[] materialID = role_def.strengthen_material_id;

            // This centers the material slots 150 units apart. The multiply and divide happen in
            // int before conversion, so 3 materials start at -150 (giving -150, 0, 150) and 2
            // start at -75 (giving -75, 75).
            float worldPosX = (-1) * 150 / 2 * (materialType.Length - 1);
            for (int i = 0; i < materialType.Length; i++)
            {
                // Slots are child transforms named "0", "1" and "2". The loop below hides the
                // slots beyond the material count up to 3, so at most three materials can be laid
                // out.
                Transform childTrans = materialTrans.Find(string.Empty + i);
                childTrans.gameObject.SetActive(true);
                childTrans.localPosition = new Vector3(worldPosX + 150 * i, childTrans.localPosition.y);

                // The cost grows with the current strengthen level as n1*L*L + n2*L + n3 and is
                // truncated to int. For example, n1 = 1, n2 = 5, n3 = 20 at L = 10 costs 100 + 50
                // + 20 = 170. OnClickUpliftedBtn spends the same amount.
                int nowNeedNum = (int)(role_def.strengthen_material_num1[i] * hero.StrengthenLv * hero.StrengthenLv + role_def.strengthen_material_num2[i] * hero.StrengthenLv + role_def.strengthen_material_num3[i]);//当前等级升级所需材料
                int nowHaveNum = BackpackModule.GetPropNum(materialType[i], materialID[i]);//当前背包拥有的材料
                string nummStr = string.Empty;
                if (nowHaveNum >= nowNeedNum)
                {
                    nummStr = nowHaveNum + "/" + nowNeedNum;
                }
                else
                {
                    nummStr = "<color=#ab0e0e>" + nowHaveNum + "/" + nowNeedNum + "</color>";
                    IsHaveUpliftedMaterial = false;
                }

                childTrans.Find("Name").GetComponent<Text>().text = PropModule.GetPropName(materialType[i], materialID[i]);
                childTrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(materialType[i], materialID[i]);
                childTrans.Find("Num").GetComponent<Text>().text = nummStr;
            }
            for (int i = materialType.Length; i < 3; i++)
            {
                materialTrans.Find(string.Empty + i).gameObject.SetActive(false);
            }
        }
        RightTrans.Find("Uplifted/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(749);
    }

    /// <summary>
    /// Runs when the strengthen level has filled the current band. It previews the effect of
    /// raising the advanced level by one.
    /// </summary>
    private void InitAdvance()
    {
        int maxGrade = role_def.strengthen_grade_max;
        int nowGrade = hero.AdvancedLv;
        int nowLv = hero.StrengthenLv;

        int nextGrade = hero.AdvancedLv + 1;

        string nowAttributeStr = string.Empty;
        string nextAttributeStr = string.Empty;

        for (int i = 0; i < role_def.strengthen_attribute_id.Length; i++)
        {
            float nowNum = 0;
            float nextNum = 0;
            string name = DescFormat.GetDesc(CSV.role_attribute_def.Get(role_def.strengthen_attribute_id[i]).attribute_name);

            // The current value is the grade part at G (when G > 0) plus the base part at L (when
            // L > 0). The next value is the grade part at G+1 plus the same base part, so the
            // preview isolates the gain from the grade.
            if (nowGrade > 0)
            {
                nowNum = role_def.strengthen_attribute_grade_value1[i] * nowGrade * nowGrade + role_def.strengthen_attribute_grade_value2[i] * nowGrade + role_def.strengthen_attribute_grade_value3[i];
            }
            if (nowLv > 0)
            {
                nowNum += role_def.strengthen_attribute_base_value1[i] * nowLv * nowLv + role_def.strengthen_attribute_base_value2[i] * nowLv + role_def.strengthen_attribute_base_value3[i];
            }
            nextNum = role_def.strengthen_attribute_grade_value1[i] * (nowGrade + 1) * (nowGrade + 1) + role_def.strengthen_attribute_grade_value2[i] * (nowGrade + 1) + role_def.strengthen_attribute_grade_value3[i];
            if (nowLv > 0)
            {
                nextNum += role_def.strengthen_attribute_base_value1[i] * nowLv * nowLv + role_def.strengthen_attribute_base_value2[i] * nowLv + role_def.strengthen_attribute_base_value3[i];
            }
            nowAttributeStr = nowAttributeStr + name + "+" + (int)nowNum + "\n";
            nextAttributeStr = nextAttributeStr + name + "+" + (int)nextNum + "\n";
        }
        //Now
        RightTrans.Find("Now/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(754), nowGrade + "/" + maxGrade);
        RightTrans.Find("Now/Scroll View/Viewport/Content/Text").GetComponent<Text>().text = nowAttributeStr;
        RightTrans.Find("Now/Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(746), hero.AdvancedLv, hero.StrengthenLv);
        // The Now and Next limits show the current band cap (G+1)*20 and the following cap
        // (G+2)*20, the latter clamped to the table max. For G = 1 these read 40 and 60.
        RightTrans.Find("Now/Limit").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(757) + "=" + ((hero.AdvancedLv + 1) * 20);

        //Next
        RightTrans.Find("Next/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(759), nextGrade + "/" + maxGrade);
        RightTrans.Find("Next/Scroll View/Viewport/Content/Text").GetComponent<Text>().text = nextAttributeStr;
        RightTrans.Find("Next/Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(747), role_def.strengthen_grade_max, role_def.strengthen_lv_max);
        int nextMaxLv = (hero.AdvancedLv + 2) * 20;
        if (nextMaxLv > role_def.strengthen_lv_max)
        {
            nextMaxLv = role_def.strengthen_lv_max;
        }
        RightTrans.Find("Next/Limit").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(757) + "=" + nextMaxLv;

        RightTrans.Find("MaterialTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(755);

        Transform materialTrans = RightTrans.Find("Material");

        RightTrans.Find("Max").GetComponent<Text>().text = string.Empty;
        materialTrans.gameObject.SetActive(true);

        int[] materialType = role_def.strengthen_grade_material_type;
        int[] materialID = role_def.strengthen_grade_material_id;

        float worldPosX = (-1) * 150 / 2 * (materialType.Length - 1);
        for (int i = 0; i < materialType.Length; i++)
        {
            Transform childTrans = materialTrans.Find(string.Empty + i);
            childTrans.gameObject.SetActive(true);
            childTrans.localPosition = new Vector3(worldPosX + 150 * i, childTrans.localPosition.y);

            // The advance cost is computed from the current grade before it increases, so at grade
            // 0 the cost is just num3.
            int nowNeedNum = (int)(role_def.strengthen_grade_material_num1[i] * nowGrade * nowGrade + role_def.strengthen_grade_material_num2[i] * nowGrade + role_def.strengthen_grade_material_num3[i]);//当前等级升级所需材料
            int nowHaveNum = BackpackModule.GetPropNum(materialType[i], materialID[i]);//当前背包拥有的材料
            string nummStr = string.Empty;
            if (nowHaveNum >= nowNeedNum)
            {
                nummStr = nowHaveNum + "/" + nowNeedNum;
            }
            else
            {
                nummStr = "<color=#ab0e0e>" + nowHaveNum + "/" + nowNeedNum + "</color>";
                IsHaveUpliftedMaterial = false;
            }

            childTrans.Find("Name").GetComponent<Text>().text = PropModule.GetPropName(materialType[i], materialID[i]);
            childTrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(materialType[i], materialID[i]);
            childTrans.Find("Num").GetComponent<Text>().text = nummStr;
        }
        for (int i = materialType.Length; i < 3; i++)
        {
            materialTrans.Find(string.Empty + i).gameObject.SetActive(false);
        }
        RightTrans.Find("Uplifted/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(756);
    }

    /// <summary>
    /// Shows the popup for the mall entry linked to the current card through mall_function_id, with
    /// its name, description and price appended to a label.
    /// </summary>
    private void InitTraitRaiseUITrans()
    {
        TraitRaiseUITrans.gameObject.SetActive(true);
        int SkillCardID = role_def.skill_card_id_unlock[CardIndex];
        CSV.skill_card_def skill_card_def = CSV.skill_card_def.Get(SkillCardID);
        CSV.system_mall_function_def system_mall_function_def = CSV.system_mall_function_def.Get(skill_card_def.mall_function_id);
        TraitRaiseUITrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(742);
        TraitRaiseUITrans.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(system_mall_function_def.name);
        TraitRaiseUITrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(system_mall_function_def.desc);
        TraitRaiseUITrans.Find("Prices").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(422) + system_mall_function_def.price;
        TraitRaiseUITrans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
        TraitRaiseUITrans.Find("GoShop/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(464);
    }

    private void OnClickTraitRaiseUITrueBtn()
    {
        TraitRaiseUITrans.gameObject.SetActive(false);
    }
    /// <summary>
    /// Hides the popup, opens ShopPanel and calls its Init with 2 and 2.
    /// </summary>
    private void OnClickTraitRaiseUIGoShopBtn()
    {
        TraitRaiseUITrans.gameObject.SetActive(false);
        LoadPanel.AddPanel("ShopPanel");
        ShopPanel.Me.Init(2, 2);
    }
    private void OnClickRetBtn()
    {
        // Closes this panel by its GameObject name.
        LoadPanel.ClosePanel(this.name);
    }

    private void OnClickLeftBtn()
    {
        // The left arrow stops at 0 and the right arrow stops at 7. Only the left half is
        // refreshed, because the right half does not depend on the card.
        if (CardIndex > 0)
        {
            CardIndex--;
            InitLeft();
        }
    }
    private void OnClickRightBtn()
    {
        if (CardIndex < 7)
        {
            CardIndex++;
            InitLeft();
        }
    }
    private void OnClickUnLockSkill()
    {
        // An already unlocked card only shows a hint. Otherwise both flags from the last InitLeft
        // must be true. The first study material is then deducted, the card is added to the hero's
        // list, and InitLeft runs again so the label, counts and flags match the new state.
        if (hero.UnLockSkillCardList.Contains(role_def.skill_card_id_unlock[CardIndex]))
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(785));
        }
        else if (IsUnLockSkillConditionFinish && IsHaveUnLockMaterial)
        {
            int SkillCardID = role_def.skill_card_id_unlock[CardIndex];
            CSV.skill_card_def skill_card_def = CSV.skill_card_def.Get(SkillCardID);

            int materialType = skill_card_def.study_material_type[0];
            int materialID = skill_card_def.study_material_id[0];
            int materialnum = skill_card_def.study_material_num[0];

            BackpackModule.DeleteProp(materialType, materialID, materialnum);

            hero.UnLockSkillCardList.Add(SkillCardID);

            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(770));
            InitLeft();
        }
        else
        {
            // Both failure hints can be shown in turn when both the condition and the material are
            // missing.
            if (IsUnLockSkillConditionFinish == false)
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(760));
            }
            if (IsHaveUnLockMaterial == false)
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
            }
        }
    }
    private void OnClickUpliftedBtn()
    {
        // The max state and missing materials only show hints. Otherwise the step spends materials
        // and then InitRight recomputes UIState, the previews and the flag.
        if (UIState != 3)//!Max
        {
            if (IsHaveUpliftedMaterial == true)
            {
                // InitRight at the end of this branch sets the flag again from the new backpack
                // counts.
                IsHaveUpliftedMaterial = false;
                if (UIState == 1)
                {
                    int[] materialType = role_def.strengthen_material_type;
                    int[] materialID = role_def.strengthen_material_id;

                    // Each cost is computed from StrengthenLv before the increment, which matches
                    // the amount InitStrengthen displayed. Moving the increment above this loop
                    // would charge the next level's price.
                    for (int i = 0; i < materialType.Length; i++)
                    {
                        int nowNeedNum = (int)(role_def.strengthen_material_num1[i] * hero.StrengthenLv * hero.StrengthenLv + role_def.strengthen_material_num2[i] * hero.StrengthenLv + role_def.strengthen_material_num3[i]);//当前等级升级所需材料
                        BackpackModule.DeleteProp(materialType[i], materialID[i], nowNeedNum);
                    }
                    hero.StrengthenLv++;
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(768));
                }
                else
                {
                    int[] materialType = role_def.strengthen_grade_material_type;
                    int[] materialID = role_def.strengthen_grade_material_id;

                    for (int i = 0; i < materialType.Length; i++)
                    {
                        // The cost uses the grade before AdvancedLv is incremented, matching
                        // InitAdvance. InitLeft runs afterwards because the skill unlock condition
                        // compares against AdvancedLv.
                        int grade = hero.AdvancedLv;
                        int nowNeedNum = (int)(role_def.strengthen_grade_material_num1[i] * grade * grade + role_def.strengthen_grade_material_num2[i] * grade + role_def.strengthen_grade_material_num3[i]);//当前等级升级所需材料
                        BackpackModule.DeleteProp(materialType[i], materialID[i], nowNeedNum);
                    }
                    hero.AdvancedLv++;
                    InitLeft();
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(769));
                }
                InitRight();
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(753));
        }
    }
    private void OnClickTraitRaiseBtn()
    {
        InitTraitRaiseUITrans();
    }



    public void OnClickUnLockMaterialIcon(GameObject btn)
    {
        // Opens PropInfoPanel for the current card's first study material with the required
        // amount, but only when ListenMouseClick allows clicks.
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            int SkillCardID = role_def.skill_card_id_unlock[CardIndex];
            CSV.skill_card_def skill_card_def = CSV.skill_card_def.Get(SkillCardID);

            int materialType = skill_card_def.study_material_type[0];
            int materialID = skill_card_def.study_material_id[0];
            int materialnum = skill_card_def.study_material_num[0];

            LoadPanel.AddPanel("PropInfoPanel");
            PropInfoPanel.Me.Init(materialType, materialID, materialnum, false, null, null, false);
        }
    }
    public void OnClickUpliftedMaterialIcon(GameObject btn)
    {
        // The slot index comes from the parent's name, "0" to "2". int.Parse throws if that name
        // is not numeric. The cost formulas match the display, so the info panel shows the same
        // required amount.
        int temp = int.Parse(btn.transform.parent.name);

        int materialType;
        int materialID;
        int nowNeedNum;
        if (UIState == 1)
        {
            materialType = role_def.strengthen_material_type[temp];
            materialID = role_def.strengthen_material_id[temp];
            nowNeedNum = (int)(role_def.strengthen_material_num1[temp] * hero.StrengthenLv * hero.StrengthenLv + role_def.strengthen_material_num2[temp] * hero.StrengthenLv + role_def.strengthen_material_num3[temp]);//当前等级升级所需材料
        }
        else
        {
            materialType = role_def.strengthen_grade_material_type[temp];
            materialID = role_def.strengthen_grade_material_id[temp];
            int grade = hero.AdvancedLv;
            nowNeedNum = (int)(role_def.strengthen_grade_material_num1[temp] * grade * grade + role_def.strengthen_grade_material_num2[temp] * grade + role_def.strengthen_grade_material_num3[temp]);//当前等级升级所需材料
        }

        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(materialType, materialID, nowNeedNum, false, null, null, false);
    }


    // Update is called once per frame
    void Update()
    {

    }
}
