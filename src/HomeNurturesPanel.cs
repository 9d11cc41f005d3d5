/*
 * Runs the home strengthen screen for the player's hero. A left card browser steps through
 * home_strengthen_def rows, and a right pane either raises the strengthen level or raises the
 * advanced level. Awake caches the UI nodes, the hero's role_def row and a StrengthenAttrib
 * record. Start clamps the first card, fills both sides and then wires the buttons. InitRight
 * picks UIState from the two levels and hands off to InitStrengthen or InitAdvance, which write
 * the attribute text and material rows and clear IsHaveUpliftedMaterial when any material is
 * short. OnClickUpliftedBtn acts on the UIState and flag left by the last refresh, spends
 * materials, raises a level and redraws both sides.
 */
using CSV;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 打杂家园界面
/// </summary>
public class HomeNurturesPanel : MonoBehaviour
{
    //1升级 2进阶 3满级提示
    int UIState = 1;

    Text TitleText;
    Button RetBtn;
    Button UpliftedBtn;

    Transform LeftTrans;
    Transform RightTrans;

    /// <summary>
    /// The card currently shown on the left. Start puts it in the range 1 to
    /// home_strengthen_grade_max, and the arrow buttons keep it between 1 and 7.
    /// </summary>
    int CardIndex = 1;//当前家园
    /// <summary>
    /// Holds StrengthenLv and AdvancedLv. Every panel calculation reads both levels, and InitRight
    /// and the upgrade click write them back.
    /// </summary>
    StrengthenAttrib ThisStrengthenAttrib;
    role_def role_def;
    /// <summary>
    /// InitRight sets this to true, and the material loops set it to false when any row falls
    /// short. The upgrade click trusts whatever value the most recent refresh left.
    /// </summary>
    bool IsHaveUpliftedMaterial;

    void Awake()
    {
        // This is looked up in Awake because Start reads home_strengthen_grade_max from it right
        // away.
        role_def = CSV.role_def.Get(PlayerData.Me.GetHero().ID);
        TitleText = transform.Find("Title").GetComponent<Text>();
        LeftTrans = transform.Find("Left");
        RightTrans = transform.Find("Right");
        UpliftedBtn = RightTrans.Find("Uplifted").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        //英雄强化
        ThisStrengthenAttrib = StrengthenMoudle.GetStrengthenAttrib(3, 1);
    }

    void Start()
    {
        // The first card shown is the current advanced level, clamped to the role's grade maximum,
        // with 0 mapped to card 1. For example, AdvancedLv 0 opens card 1, and AdvancedLv 9 with a
        // maximum of 7 opens card 7.
        CardIndex = ThisStrengthenAttrib.AdvancedLv;
        int roleMax = role_def.home_strengthen_grade_max;
        if (CardIndex > roleMax)
        {
            CardIndex = roleMax;
        }
        else if (CardIndex == 0)
        {
            CardIndex = 1;
        }
        // Both sides are filled before any click listener is attached.
        Init();
        LeftTrans.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() => { OnClickLeftBtn(); });
        LeftTrans.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() => { OnClickRightBtn(); });
        UpliftedBtn.onClick.AddListener(() => { OnClickUpliftedBtn(); });
        RetBtn.onClick.AddListener(() => { OnClickRetBtn(); });
    }

    void Init()
    {
        //打杂家园
        TitleText.text = DescFormat.GetWorldStockDesc(786);
        // InitLeft runs first, so its unlock check sees AdvancedLv before InitRight can lower it.
        InitLeft();
        InitRight();
    }

    void InitLeft()
    {
        // The card row comes from CardIndex alone. Only the unlocked or locked suffix depends on
        // the hero's current AdvancedLv.
        home_strengthen_def def = home_strengthen_def.Get(CardIndex);
        LeftTrans.Find("CardInfo/Icon").GetComponent<Image>().sprite = LoadSprite.GetHomeNurturesPanel("Home_" + CardIndex);
        LeftTrans.Find("CardInfo/Icon").GetComponent<Image>().SetNativeSize();
        LeftTrans.Find("CardInfo/Name").GetComponent<Text>().text = DescFormat.GetDesc(def.name);
        //描述
        string descStr = DescFormat.GetWorldStockDesc(784);
        // A card counts as unlocked once AdvancedLv reaches its unlock_condition. Otherwise the
        // suffix is tinted red.
        if (ThisStrengthenAttrib.AdvancedLv >= def.unlock_condition)
        {
            descStr = descStr + "(" + DescFormat.GetWorldStockDesc(785) + ")";
        }
        else
        {
            descStr = descStr + "<color=#ab0e0e>(" + DescFormat.GetWorldStockDesc(758) + ")</color>";
        }
        //具体描述
        for (int i = 0; i < def.desc.Length; i++)
        {
            descStr = descStr + "\n" + DescFormat.GetDesc(def.desc[i]);
        }
        // Ordinary spaces become non-breaking spaces, so the Text component does not wrap the
        // description at those spaces.
        if (descStr.Contains(" "))
        {
            descStr = descStr.Replace(" ", "\u00A0");
        }
        LeftTrans.Find("CardInfo/Desc").GetComponent<Text>().text = descStr;
        //解锁条件
        LeftTrans.Find("CardInfo/Hint").GetComponent<Text>().text = DescFormat.GetDesc(def.unlock_condition_desc);
    }

    void InitRight()
    {
        // Levels are tied in bands of 20: advanced level a allows a strengthen level of up to
        // (a+1)*20. This first step lowers AdvancedLv when the strengthen level is too low for it.
        // For example, AdvancedLv 3 with StrengthenLv 45 gives 80 > 45, so AdvancedLv becomes 2.
        if (ThisStrengthenAttrib.AdvancedLv * 20 > ThisStrengthenAttrib.StrengthenLv)
        {
            ThisStrengthenAttrib.AdvancedLv = ThisStrengthenAttrib.StrengthenLv / 20;
        }
        // This step then caps StrengthenLv at the band top. For example, AdvancedLv 2 with
        // StrengthenLv 70 becomes 60. Both corrections are written back into ThisStrengthenAttrib.
        if (ThisStrengthenAttrib.StrengthenLv > (ThisStrengthenAttrib.AdvancedLv + 1) * 20)
        {
            ThisStrengthenAttrib.StrengthenLv = (ThisStrengthenAttrib.AdvancedLv + 1) * 20;
        }

        //进阶等级上限
        int maxLv = (ThisStrengthenAttrib.AdvancedLv + 1) * 20;
        //强化等级上限
        int nextLv = ThisStrengthenAttrib.StrengthenLv + 1;
        // The flag is reset to true before the detail methods run, because they only ever switch
        // it off.
        IsHaveUpliftedMaterial = true;
        // The state is 3 when both levels equal the module's maxima. It is 2 when the strengthen
        // level sits at the band top, for example AdvancedLv 1 with StrengthenLv 40. Otherwise it
        // is 1.
        if (ThisStrengthenAttrib.StrengthenLv == StrengthenMoudle.GetStrengthenLvMax(3, 1) && ThisStrengthenAttrib.AdvancedLv == StrengthenMoudle.GetAdvancedLvMax(3, 1))
        {
            //满级
            UIState = 3;
        }
        else if (ThisStrengthenAttrib.StrengthenLv == maxLv)
        {
            //进阶
            UIState = 2;
        }
        else
        {
            //升级
            UIState = 1;
        }
        // State 3 also goes through InitStrengthen, which hides the materials and shows the max
        // text in that case.
        if (UIState == 2)
        {
            InitAdvance();
        }
        else
        {
            InitStrengthen();
        }
        //强化提升属性
        RightTrans.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(787) + "\n" + DescFormat.GetWorldStockDesc(788) + "\n" + DescFormat.GetWorldStockDesc(789);
    }

    /// <summary>
    /// 升级逻辑
    /// </summary>
    void InitStrengthen()
    {
        //进阶等级上限
        int maxLv = (ThisStrengthenAttrib.AdvancedLv + 1) * 20;
        int nextMaxLv = ThisStrengthenAttrib.AdvancedLv;
        //强化等级上限
        int nextLv = ThisStrengthenAttrib.StrengthenLv + 1;
        int nowLv = ThisStrengthenAttrib.StrengthenLv;
        // The band top is further limited by the role's strengthen level cap. nextLv is clamped to
        // it, so the "next" label never passes the cap.
        if (maxLv > role_def.home_strengthen_lv_max)
        {
            maxLv = role_def.home_strengthen_lv_max;
        }
        if (nextLv > maxLv)
        {
            nextLv = maxLv;
        }
        //当前属性
        string nowKey = string.Empty;
        //下一级属性
        string nextKey = string.Empty;
        for (int i = 0; i < role_def.home_strengthen_attribute_id.Length; i++)
        {
            float thisNow = 0;
            float thisNext = 0;
            string attributeName = DescFormat.GetDesc(role_attribute_def.Get(role_def.home_strengthen_attribute_id[i]).attribute_name);
            // The base part is quadratic in the strengthen level L: v1*L*L + v2*L + v3. For
            // example, v1=1, v2=2, v3=3 and L=4 give 27. A grade quadratic in AdvancedLv is added
            // when AdvancedLv is above 0. At L 0 the current value stays 0.
            if (nowLv > 0)
            {
                thisNow = (float)(role_def.home_strengthen_attribute_base_value1[i] * nowLv * nowLv + role_def.home_strengthen_attribute_base_value2[i] * nowLv + role_def.home_strengthen_attribute_base_value3[i]);

                if (ThisStrengthenAttrib.AdvancedLv > 0)
                {
                    thisNow = thisNow + (float)(role_def.home_strengthen_attribute_grade_value1[i] * ThisStrengthenAttrib.AdvancedLv * ThisStrengthenAttrib.AdvancedLv + role_def.home_strengthen_attribute_grade_value2[i] * ThisStrengthenAttrib.AdvancedLv + role_def.home_strengthen_attribute_grade_value3[i]);
                }
            }

            // The next value uses L+1 unless that passes the role's level cap. In that case it
            // repeats the current value.
            if ((nowLv + 1) <= role_def.home_strengthen_lv_max)
            {
                thisNext = (float)(role_def.home_strengthen_attribute_base_value1[i] * (nowLv + 1) * (nowLv + 1) + role_def.home_strengthen_attribute_base_value2[i] * (nowLv + 1) + role_def.home_strengthen_attribute_base_value3[i]);
                if (ThisStrengthenAttrib.AdvancedLv > 0)
                {
                    thisNext = thisNext + (float)(role_def.home_strengthen_attribute_grade_value1[i] * ThisStrengthenAttrib.AdvancedLv * ThisStrengthenAttrib.AdvancedLv + role_def.home_strengthen_attribute_grade_value2[i] * ThisStrengthenAttrib.AdvancedLv + role_def.home_strengthen_attribute_grade_value3[i]);
                }
            }
            else
            {
                thisNext = thisNow;
            }
            // The (int) cast truncates, so 27.9 displays as +27.
            nowKey = nowKey + attributeName + "+" + (int)thisNow + "\n";
            nextKey = nextKey + attributeName + "+" + (int)thisNext + "\n";
        }

        RightTrans.Find("Now/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(744), nowLv + "/" + maxLv);
        RightTrans.Find("Now/Scroll View/Viewport/Content/Text").GetComponent<Text>().text = nowKey;
        RightTrans.Find("Now/Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(746), ThisStrengthenAttrib.AdvancedLv, nowLv);
        RightTrans.Find("Now/Limit").GetComponent<Text>().text = string.Empty;

        RightTrans.Find("Next/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(745), nextLv + "/" + maxLv);
        RightTrans.Find("Next/Scroll View/Viewport/Content/Text").GetComponent<Text>().text = nextKey;
        RightTrans.Find("Next/Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(747), role_def.home_strengthen_grade_max, role_def.home_strengthen_lv_max);
        RightTrans.Find("Next/Limit").GetComponent<Text>().text = string.Empty;
        //升级材料设置
        RightTrans.Find("MaterialTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(748);
        Transform materialTrs = RightTrans.Find("Material");
        // At full level the material row is hidden, and the Max label shows the full-level text.
        if (UIState == 3)
        {
            materialTrs.gameObject.SetActive(false);
            RightTrans.Find("Max").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(753);
        }
        else
        {
            RightTrans.Find("Max").GetComponent<Text>().text = string.Empty;
            materialTrs.gameObject.SetActive(true);
            int[] type = role_def.home_strengthen_material_type;
            int[] id = role_def.home_strengthen_material_id;

            // Material slots sit 150 apart, centred on x 0. Three types give x -150, 0 and 150;
            // two types give -75 and 75. Slots are child objects named "0", "1" and "2".
            int gap = -75 * (type.Length - 1);
            for (int i = 0; i < type.Length; i++)
            {
                Transform materialBtn = materialTrs.Find(string.Empty + i);
                materialBtn.gameObject.SetActive(true);
                materialBtn.localPosition = new Vector3(gap + 150 * i, materialBtn.localPosition.y);

                // The cost for each material is quadratic in the current StrengthenLv: n1*L*L +
                // n2*L + n3, truncated to int. The click handler and the icon info use the same
                // formula, so the shown cost matches what is spent.
                int needNum = (int)(role_def.home_strengthen_material_num1[i] * ThisStrengthenAttrib.StrengthenLv * ThisStrengthenAttrib.StrengthenLv + role_def.home_strengthen_material_num2[i] * ThisStrengthenAttrib.StrengthenLv + role_def.home_strengthen_material_num3[i]);
                int myNum = BackpackModule.GetPropNum(type[i], id[i]);
                string numStr = string.Empty;
                // If any material is short, its count turns red and the upgrade flag is cleared.
                if (myNum >= needNum)
                {
                    numStr = myNum + "/" + (needNum);
                }
                else
                {
                    numStr = "<color=#ab0e0e>" + myNum + "/" + (needNum) + "</color>";
                    IsHaveUpliftedMaterial = false;
                }
                materialBtn.Find("Name").GetComponent<Text>().text = PropModule.GetPropName(type[i], id[i]);
                materialBtn.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(type[i], id[i]);
                materialBtn.Find("Num").GetComponent<Text>().text = numStr;
            }
            // Slots past the role's material count are hidden. This loop only covers indices up to
            // 2.
            for (int i = type.Length; i < 3; i++)
            {
                materialTrs.Find(string.Empty + i).gameObject.SetActive(false);
            }
        }

        RightTrans.Find("Uplifted/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(749);
    }
    void InitAdvance()
    {
        //进阶等级上限
        int roleMax = role_def.home_strengthen_grade_max;
        // Here nextLv holds the current advanced level and thisLv the one after it. The current
        // value is grade(a) + base(L), and the next value is grade(a+1) + base(L), because
        // advancing leaves StrengthenLv unchanged.
        int nextLv = ThisStrengthenAttrib.AdvancedLv;
        int thisLv = ThisStrengthenAttrib.AdvancedLv + 1;
        int nowLv = ThisStrengthenAttrib.StrengthenLv;
        //当前属性
        string nowKey = string.Empty;
        //下一级属性
        string nextKey = string.Empty;
        for (int i = 0; i < role_def.home_strengthen_attribute_id.Length; i++)
        {
            float thisNow = 0;
            float thisNext = 0;
            string attributeName = DescFormat.GetDesc(role_attribute_def.Get(role_def.home_strengthen_attribute_id[i]).attribute_name);
            // The grade part is skipped at advanced level 0. The next value always uses thisLv,
            // which is at least 1.
            if (nextLv > 0)
            {
                thisNow = (float)(role_def.home_strengthen_attribute_grade_value1[i] * nextLv * nextLv + role_def.home_strengthen_attribute_grade_value2[i] * nextLv + role_def.home_strengthen_attribute_grade_value3[i]);
            }

            if (nowLv > 0)
            {
                thisNow = thisNow + (float)(role_def.home_strengthen_attribute_base_value1[i] * nowLv * nowLv + role_def.home_strengthen_attribute_base_value2[i] * nowLv + role_def.home_strengthen_attribute_base_value3[i]);
            }

            thisNext = (float)(role_def.home_strengthen_attribute_grade_value1[i] * thisLv * thisLv + role_def.home_strengthen_attribute_grade_value2[i] * thisLv + role_def.home_strengthen_attribute_grade_value3[i]);
            if (nowLv > 0)
            {
                thisNext = thisNext + (float)(role_def.home_strengthen_attribute_base_value1[i] * nowLv * nowLv + role_def.home_strengthen_attribute_base_value2[i] * nowLv + role_def.home_strengthen_attribute_base_value3[i]);
            }

            nowKey = nowKey + attributeName + "+" + (int)thisNow + "\n";
            nextKey = nextKey + attributeName + "+" + (int)thisNext + "\n";
        }

        RightTrans.Find("Now/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(754), nextLv + "/" + roleMax);
        RightTrans.Find("Now/Scroll View/Viewport/Content/Text").GetComponent<Text>().text = nowKey;
        RightTrans.Find("Now/Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(746), ThisStrengthenAttrib.AdvancedLv, ThisStrengthenAttrib.StrengthenLv);
        // The Now limit shows the current band top, (a+1)*20.
        RightTrans.Find("Now/Limit").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(757) + "=" + (ThisStrengthenAttrib.AdvancedLv + 1) * 20;

        RightTrans.Find("Next/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(759), thisLv + "/" + roleMax);
        RightTrans.Find("Next/Scroll View/Viewport/Content/Text").GetComponent<Text>().text = nextKey;
        RightTrans.Find("Next/Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(747), role_def.home_strengthen_grade_max, role_def.home_strengthen_lv_max);
        // The Next limit is the band top after advancing, (a+2)*20, capped by the role's level
        // maximum. For example, a=1 with a cap of 100 shows 40 now and 60 next.
        int maxLv = (ThisStrengthenAttrib.AdvancedLv + 2) * 20;
        if (maxLv > role_def.home_strengthen_lv_max)
        {
            maxLv = role_def.home_strengthen_lv_max;
        }
        RightTrans.Find("Next/Limit").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(757) + "=" + maxLv;
        //升级材料设置
        RightTrans.Find("MaterialTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(755);
        Transform materialTrs = RightTrans.Find("Material");
        RightTrans.Find("Max").GetComponent<Text>().text = string.Empty;
        materialTrs.gameObject.SetActive(true);
        int[] typeG = role_def.home_strengthen_grade_material_type;
        int[] idG = role_def.home_strengthen_grade_material_id;

        int gapG = -75 * (typeG.Length - 1);
        for (int i = 0; i < typeG.Length; i++)
        {
            Transform materialBtn = materialTrs.Find(string.Empty + i);
            materialBtn.gameObject.SetActive(true);
            materialBtn.localPosition = new Vector3(gapG + 150 * i, materialBtn.localPosition.y);

            // The advancement cost uses the AdvancedLv before the increment, matching what the
            // click handler spends.
            int needNum = (int)(role_def.home_strengthen_grade_material_num1[i] * nextLv * nextLv + role_def.home_strengthen_grade_material_num2[i] * nextLv + role_def.home_strengthen_grade_material_num3[i]);
            int myNum = BackpackModule.GetPropNum(typeG[i], idG[i]);
            string numStr = string.Empty;
            if (myNum >= needNum)
            {
                numStr = myNum + "/" + (needNum);
            }
            else
            {
                numStr = "<color=#ab0e0e>" + myNum + "/" + (needNum) + "</color>";
                IsHaveUpliftedMaterial = false;
            }
            materialBtn.Find("Name").GetComponent<Text>().text = PropModule.GetPropName(typeG[i], idG[i]);
            materialBtn.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(typeG[i], idG[i]);
            materialBtn.Find("Num").GetComponent<Text>().text = numStr;
        }

        for (int i = typeG.Length; i < 3; i++)
        {
            materialTrs.Find(string.Empty + i).gameObject.SetActive(false);
        }
        RightTrans.Find("Uplifted/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(756);
    }

    void OnClickRetBtn()
    {
        // The panel is closed by its own GameObject name, and BuildLvUpPanel is opened in its
        // place.
        LoadPanel.ClosePanel(name);
        LoadPanel.AddPanel("BuildLvUpPanel");
    }
    void OnClickLeftBtn()
    {
        // Browsing cards only redraws the left side. The levels and the right pane are untouched.
        if (CardIndex > 1)
        {
            --CardIndex;
            InitLeft();
        }
    }
    void OnClickRightBtn()
    {
        if (CardIndex < 7)
        {
            ++CardIndex;
            InitLeft();
        }
    }

    /// <summary>
    /// 强化/进阶
    /// </summary>
    void OnClickUpliftedBtn()
    {
        // Spending happens only when not at full level and the last refresh found enough of every
        // material.
        if (UIState != 3)
        {
            if (IsHaveUpliftedMaterial)
            {
                IsHaveUpliftedMaterial = false;
                //升级
                if (UIState == 1)
                {
                    int[] type = role_def.home_strengthen_material_type;
                    int[] id = role_def.home_strengthen_material_id;
                    for (int i = 0; i < type.Length; i++)
                    {
                        // The cost is computed from StrengthenLv before the increment below, so it
                        // equals the count InitStrengthen displayed.
                        int needNum = (int)(role_def.home_strengthen_material_num1[i] * ThisStrengthenAttrib.StrengthenLv * ThisStrengthenAttrib.StrengthenLv + role_def.home_strengthen_material_num2[i] * ThisStrengthenAttrib.StrengthenLv + role_def.home_strengthen_material_num3[i]);
                        //道具消耗
                        BackpackModule.DeleteProp(type[i], id[i], needNum);
                    }
                    ThisStrengthenAttrib.StrengthenLv = ThisStrengthenAttrib.StrengthenLv + 1;
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(768));
                }
                else
                {
                    //进阶
                    int[] type = role_def.home_strengthen_grade_material_type;
                    int[] id = role_def.home_strengthen_grade_material_id;
                    for (int i = 0; i < type.Length; i++)
                    {
                        int levelMax = ThisStrengthenAttrib.AdvancedLv;
                        int needNum = (int)(role_def.home_strengthen_grade_material_num1[i] * levelMax * levelMax + role_def.home_strengthen_grade_material_num2[i] * levelMax + role_def.home_strengthen_grade_material_num3[i]);
                        //道具消耗
                        BackpackModule.DeleteProp(type[i], id[i], needNum);
                    }
                    // AdvancedLv is incremented first. The home_strengthen_def row for the new
                    // level then supplies the function id handed to CreateOutputBuild. For
                    // example, advancing from 2 to 3 reads row 3.
                    ThisStrengthenAttrib.AdvancedLv = ThisStrengthenAttrib.AdvancedLv + 1;
                    //添加解锁的建筑
                    OutPutBuildModule.CreateOutputBuild(CSV.home_strengthen_def.Get(ThisStrengthenAttrib.AdvancedLv).strengthen_unlock_function_id);

                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(769));
                }
                //刷新界面
                InitLeft();
                // InitRight recomputes UIState, the band clamps and the material flag for the next
                // click.
                InitRight();
            }
            else
            {
                //材料不足
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
            }
        }
        else
        {
            // At full level the hint reuses the same text id that the Max label shows.
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(753));
        }
    }

    public void OnClickUpliftedMaterialIcon(GameObject btn)
    {
        // The slot index is parsed from the parent object's name ("0", "1" or "2"). int.Parse
        // throws if that name is not numeric.
        int index = int.Parse(btn.transform.parent.name);
        int type; int id; int needNum;
        // Any state other than 1, including 3, reads the advancement material arrays and the
        // AdvancedLv-based cost.
        if (UIState == 1)
        {
            type = role_def.home_strengthen_material_type[index];
            id = role_def.home_strengthen_material_id[index];
            needNum = (int)(role_def.home_strengthen_material_num1[index] * ThisStrengthenAttrib.StrengthenLv * ThisStrengthenAttrib.StrengthenLv + role_def.home_strengthen_material_num2[index] * ThisStrengthenAttrib.StrengthenLv + role_def.home_strengthen_material_num3[index]);
        }
        else
        {
            type = role_def.home_strengthen_grade_material_type[index];
            id = role_def.home_strengthen_grade_material_id[index];
            int lvMax = ThisStrengthenAttrib.AdvancedLv;
            needNum = (int)(role_def.home_strengthen_grade_material_num1[index] * lvMax * lvMax + role_def.home_strengthen_grade_material_num2[index] * lvMax + role_def.home_strengthen_grade_material_num3[index]);
        }
        // The info panel is added first, then filled through its Me instance with the slot's type,
        // id and required count.
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(type, id, needNum, false, null, null, false);
    }

    void Update()
    {
    }
}
