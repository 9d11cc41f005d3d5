/*
 * Drives an equipment enhancement panel with two sides: a list of equipment entries filtered by
 * one of four tabs, and a detail side that shows either a strengthening step or an advancement
 * step for the selected entry. Tab and item clicks set ClickTipIndex and ClickEquipID, and
 * InitLeft and InitRight rebuild both sides from the equipment_strengthen_def row and the
 * StrengthenAttrib levels for that ID. InitRight picks UIState from those levels, and the render
 * methods record whether requirements are met in IsHaveUpliftedMaterial and
 * IsPutInAdvanceMaterial. OnClickUpliftedBtn reads those flags before it deducts materials and
 * raises a level. One popup lets the player feed individual backpack copies toward the advancement
 * requirement, and another leads to the shop.
 */
using CSV;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class EquipNurturesPanel : MonoBehaviour
{
    /// <summary>
    /// Chosen only by InitRight from the current levels and read by the render and click handlers;
    /// state 3 still renders through InitStrengthen, with the material row hidden.
    /// </summary>
    private int UIState = 1; //1.强化 2.进阶 3.满级
    /// <summary>
    /// Tab number 1 to 4, parsed from the clicked tab's object name, and also the tabs_type value
    /// that InitLeft filters rows on.
    /// </summary>
    private int ClickTipIndex = 1;//tips按钮索引
    /// <summary>
    /// Levels of the selected entry, fetched in InitRight; OnClickUpliftedBtn and OnClickChoose
    /// change its StrengthenLv, AdvancedLv and PutMaterialNum directly.
    /// </summary>
    private StrengthenAttrib ThisStrengthenAttrib;
    /// <summary>
    /// 0 means nothing is selected yet, in which case InitLeft adopts the first row it displays for
    /// the current tab.
    /// </summary>
    private int ClickEquipID;//点击装备ID
    /// <summary>
    /// This field shares its name with its type, so calls to the static Get and ms_table resolve to
    /// the type. Elsewhere the name means this field, which holds the row for ClickEquipID once
    /// InitRight has run.
    /// </summary>
    private equipment_strengthen_def equipment_strengthen_def;


    /// <summary>
    /// Holds indices into the backpack's PropList, not item IDs; on confirm, each listed entry
    /// gives up one unit.
    /// </summary>
    private List<int> PutInMaterialIndex = new List<int>();//投入升阶材料背包索引

    private Text TitleText;
    private Button RetBtn;
    private Button UpliftedBtn;
    private Button TraitRaiseBtn;
    private Transform LeftTrans;
    private Transform RightTrans;
    private Transform TraitRaiseUITrans;
    private Transform ChooseMaterialUITrans;
    /// <summary>
    /// Caches the child transforms that every later method uses and fills the tab labels; Unity
    /// runs Awake before Start, so these references are ready when Start builds the view.
    /// </summary>
    void Awake()
    {
        TitleText = transform.Find("Title").GetComponent<Text>();
        LeftTrans = transform.Find("Left");
        RightTrans = transform.Find("Right");
        TraitRaiseUITrans = transform.Find("TraitRaiseUI");
        ChooseMaterialUITrans = transform.Find("ChooseMaterialUI");

        UpliftedBtn = RightTrans.Find("Uplifted").GetComponent<Button>();
        TraitRaiseBtn = RightTrans.Find("TraitRaise").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();



        SetTopTagsName();
    }
    /// <summary>
    /// Builds both sides before wiring the buttons, then hides both popups so the panel opens on
    /// its main view; the trait popup's Ret button shares the close handler with its True button.
    /// </summary>
    void Start()
    {
        SetTopTagsImage();
        Init();

        UpliftedBtn.onClick.AddListener(OnClickUpliftedBtn);
        TraitRaiseBtn.onClick.AddListener(OnClickTraitRaiseBtn);
        TraitRaiseBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(742);

        RetBtn.onClick.AddListener(OnClickRetBtn);
        TraitRaiseUITrans.Find("True").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUITrueBtn);
        TraitRaiseUITrans.Find("List/0/GoShop").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUIGoShopBtn);
        TraitRaiseUITrans.Find("List/1/GoShop").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUIGoShopBtn);
        TraitRaiseUITrans.Find("Ret").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUITrueBtn);
        TraitRaiseUITrans.gameObject.SetActive(false);
        ChooseMaterialUITrans.gameObject.SetActive(false);
    }
    /// <summary>
    /// 设置tips名称
    /// </summary>
    private void SetTopTagsName()
    {
        // Tab children are named "1" to "4" under Tips, and their label text ids run from 761 to
        // 764 as 760 + i.
        for (int i = 1; i <= 4; i++)
        {
            transform.Find("Tips/" + i + "/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(760 + i);
        }
    }

    /// <summary>
    /// 设置tips按钮上的图片
    /// </summary>
    private void SetTopTagsImage()
    {
        for (int i = 1; i <= 4; i++)
        {
            // The selected tab gets the "Btn_2" sprite and every other tab gets "Btn_1";
            // OnClickTips calls this again to move the highlight.
            if (i == ClickTipIndex)
            {
                transform.Find("Tips/" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_2");
            }
            else
            {
                transform.Find("Tips/" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_1");
            }
        }
    }
    /// <summary>
    /// 界面初始化
    /// </summary>
    private void Init()
    {
        // InitLeft must run before InitRight because, after a tab switch, it is what sets
        // ClickEquipID, and InitRight loads the row for that ID.
        TitleText.text = DescFormat.GetWorldStockDesc(743);
        InitLeft();
        InitRight();
    }

    /// <summary>
    /// 左边装备界面初始化
    /// </summary>
    private void InitLeft()
    {
        var item = LeftTrans.Find("Item");
        var contant = LeftTrans.Find("Scroll View/Viewport/Content");
        // The template is switched on so that the clones come out active, and it is hidden again
        // at the end so the template itself never shows.
        item.gameObject.SetActive(true);

        // Removes the rows from the previous build, so calling this again does not duplicate the
        // list.
        DeleteNoUsePanel.DeleteChild(contant, "");

        // Rows appear, and the default pick is made, in the enumeration order of ms_table.
        foreach (var v in equipment_strengthen_def.ms_table)
        {
            var data = v.Value;
            if (data.is_disp == 1 && data.tabs_type == ClickTipIndex)
            {
                // Right after OnClickTips resets the ID to 0, the first row that passes the filter
                // becomes the selection.
                if (ClickEquipID == 0)
                {
                    ClickEquipID = data.id;
                }
                var trans = GameObject.Instantiate(item);
                trans.SetParent(contant);
                trans.localScale = Vector3.one;
                // The clone is named by the row id; OnClickEquipItem parses this name back and
                // finds the previously selected row by it.
                trans.name = "" + data.id;
                trans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetequipmentByResId(data.res_id);
                trans.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(data.name);
                int num = 0;
                for (int i = 0; i < data.equipment_id.Length; i++)
                {
                    num = BackpackModule.GetPropNum(102, data.equipment_id[i]);
                }
                trans.Find("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(783) + num;

                // Only the selected row gets the "ExClick_2" highlight; the others keep the
                // template's image.
                if (ClickEquipID == data.id)
                {
                    trans.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("ExClick_2");
                    trans.Find("Image").GetComponent<Image>().SetNativeSize();
                }
            }
        }
        item.gameObject.SetActive(false);
    }

    /// <summary>
    /// 右边界面初始化
    /// </summary>
    private void InitRight()
    {
        // The row is reloaded here because OnClickEquipItem changes ClickEquipID without running
        // InitLeft.
        equipment_strengthen_def = equipment_strengthen_def.Get(ClickEquipID);
        ThisStrengthenAttrib = StrengthenMoudle.GetStrengthenAttrib(1, ClickEquipID);

        // Each advance tier spans 20 strengthen levels, so the advance level is pulled down to
        // what the strengthen level supports. Example: StrengthenLv 45 with AdvancedLv 3 gives 60
        // > 45, so AdvancedLv becomes 45 / 20 = 2.
        if (ThisStrengthenAttrib.AdvancedLv * 20 > ThisStrengthenAttrib.StrengthenLv)
        {
            ThisStrengthenAttrib.AdvancedLv = ThisStrengthenAttrib.StrengthenLv / 20;
        }
        // The strengthen level is capped at the top of the current tier. Example: AdvancedLv 1
        // with StrengthenLv 65 gives 65 > 40, so StrengthenLv becomes 40.
        if (ThisStrengthenAttrib.StrengthenLv > (ThisStrengthenAttrib.AdvancedLv + 1) * 20)
        {
            ThisStrengthenAttrib.StrengthenLv = (ThisStrengthenAttrib.AdvancedLv + 1) * 20;
        }
        // Starts as sufficient until a material slot in InitStrengthen or InitAdvance finds a
        // shortfall; resetting it here also re-arms the upgrade button after OnClickUpliftedBtn
        // has cleared it.
        IsHaveUpliftedMaterial = true;

        int advancedLvMax = (ThisStrengthenAttrib.AdvancedLv + 1) * 20;
        int NextStrengthenLv = ThisStrengthenAttrib.StrengthenLv + 1;

        // State 3 is tested first because a fully maxed entry also sits at its tier cap and would
        // otherwise show the advance view. Example: AdvancedLv 1 and StrengthenLv 40 gives a cap
        // of 40, so the state is 2 (advance); at StrengthenLv 39 the state is 1.
        if (ThisStrengthenAttrib.StrengthenLv >= StrengthenMoudle.GetStrengthenLvMax(1, ClickEquipID) &&
            ThisStrengthenAttrib.AdvancedLv >= StrengthenMoudle.GetAdvancedLvMax(1, ClickEquipID)) //达到强化等级上限且已经进阶到上限
        {
            UIState = 3;
        }
        else if (ThisStrengthenAttrib.StrengthenLv == advancedLvMax)//强化达到了允许强化的最大等级
        {
            UIState = 2;
        }
        else
        {
            UIState = 1;
        }

        // Only state 2 shows advancement; states 1 and 3 both use the strengthen layout.
        if (UIState == 2)
        {
            InitAdvance();
        }
        else
        {
            InitStrengthen();
        }
        RightTrans.Find("Hint").GetComponent<Text>().text =
        DescFormat.GetWorldStockDesc(772) + "\n" +
        DescFormat.GetWorldStockDesc(773) + "\n" +
        DescFormat.GetWorldStockDesc(774);
    }

    /// <summary>
    /// 强化
    /// </summary>
    private void InitStrengthen()
    {
        // The displayed cap is the tier cap clamped to the entry's overall maximum. Example:
        // AdvancedLv 2 gives 60, but with a maximum of 50 the cap is 50, and the next level shown
        // never passes it.
        int advancedLvMax = (ThisStrengthenAttrib.AdvancedLv + 1) * 20;
        int NowAdvancedLv = ThisStrengthenAttrib.AdvancedLv;
        int NextStrengthenLv = ThisStrengthenAttrib.StrengthenLv + 1;
        int NowStrengthenLv = ThisStrengthenAttrib.StrengthenLv;

        if (advancedLvMax > StrengthenMoudle.GetStrengthenLvMax(1, ClickEquipID))
        {
            advancedLvMax = StrengthenMoudle.GetStrengthenLvMax(1, ClickEquipID);
        }
        if (NextStrengthenLv > advancedLvMax)
        {
            NextStrengthenLv = advancedLvMax;
        }

        string NowText = string.Empty;
        string NextText = string.Empty;

        // Each attribute is a quadratic in the strengthen level, base1*L*L + base2*L + base3. When
        // an advance level A is above 0, grade1*A*A + grade2*A + grade3 is added to it.
        for (int i = 0; i < equipment_strengthen_def.strengthen_attribute_id.Length; i++)
        {
            float NowAttribValue = 0;
            float NextAttribValue = 0;

            string zhName = DescFormat.GetDesc(role_attribute_def.Get(equipment_strengthen_def.strengthen_attribute_id[i]).attribute_name);


            // The current value stays 0 at strengthen level 0, even when advance levels exist,
            // because the advance bonus is only added inside this branch. Example: base values
            // 0.5, 2 and 10 at L 4 give 8 + 8 + 10 = 26.
            if (NowStrengthenLv > 0)
            {
                NowAttribValue = equipment_strengthen_def.strengthen_attribute_base_value1[i] * NowStrengthenLv * NowStrengthenLv + equipment_strengthen_def.strengthen_attribute_base_value2[i] * NowStrengthenLv + equipment_strengthen_def.strengthen_attribute_base_value3[i];
                if (NowAdvancedLv > 0)
                {
                    NowAttribValue = NowAttribValue + equipment_strengthen_def.strengthen_attribute_grade_value1[i] * NowAdvancedLv * NowAdvancedLv + equipment_strengthen_def.strengthen_attribute_grade_value2[i] * NowAdvancedLv + equipment_strengthen_def.strengthen_attribute_grade_value3[i];
                }
            }

            // While another level is available, the next column uses L + 1; with the values above,
            // L 5 gives 12.5 + 10 + 10 = 32.5. At the overall maximum, the next column repeats the
            // current value.
            if (NowStrengthenLv + 1 <= StrengthenMoudle.GetStrengthenLvMax(1, ClickEquipID))
            {
                NextAttribValue = equipment_strengthen_def.strengthen_attribute_base_value1[i] * (NowStrengthenLv + 1) * (NowStrengthenLv + 1) + equipment_strengthen_def.strengthen_attribute_base_value2[i] * (NowStrengthenLv + 1) + equipment_strengthen_def.strengthen_attribute_base_value3[i];
                if (NowAdvancedLv > 0)
                {
                    NextAttribValue += equipment_strengthen_def.strengthen_attribute_grade_value1[i] * NowAdvancedLv * NowAdvancedLv + equipment_strengthen_def.strengthen_attribute_grade_value2[i] * NowAdvancedLv + equipment_strengthen_def.strengthen_attribute_grade_value3[i];
                }
            }
            else
            {
                NextAttribValue = NowAttribValue;
            }


            // The int cast truncates toward zero, so 32.5 is shown as 32.
            NowText = NowText + zhName + "+" + (int)NowAttribValue + "\n";
            NextText = NextText + zhName + "+" + (int)NextAttribValue + "\n";
        }

        // The heading shows "level/cap", for example "40/60".
        RightTrans.Find("Now/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(744), NowStrengthenLv + "/" + advancedLvMax);
        RightTrans.Find("Now/Scroll View/Viewport/Content/Text").GetComponent<Text>().text = NowText;
        RightTrans.Find("Now/Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(746), ThisStrengthenAttrib.AdvancedLv, ThisStrengthenAttrib.StrengthenLv);
        RightTrans.Find("Now/Limit").GetComponent<Text>().text = string.Empty;


        RightTrans.Find("Next/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(745), NextStrengthenLv + "/" + advancedLvMax);
        RightTrans.Find("Next/Scroll View/Viewport/Content/Text").GetComponent<Text>().text = NextText;
        RightTrans.Find("Next/Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(747), StrengthenMoudle.GetAdvancedLvMax(1, ClickEquipID), StrengthenMoudle.GetStrengthenLvMax(1, ClickEquipID));
        RightTrans.Find("Next/Limit").GetComponent<Text>().text = string.Empty;


        RightTrans.Find("MaterialTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(748);

        Transform materialTrans = RightTrans.Find("Material");
        materialTrans.Find("Special").gameObject.SetActive(false);

        // A fully maxed entry shows the max text and hides the whole material row.
        if (UIState == 3)
        {
            materialTrans.gameObject.SetActive(false);
            RightTrans.Find("Max").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(753);
        }
        else
        {
            RightTrans.Find("Max").GetComponent<Text>().text = string.Empty;
            materialTrans.gameObject.SetActive(true);
            int[] type = equipment_strengthen_def.strengthen_material_type;
            int[] id = equipment_strengthen_def.strengthen_material_id;
            // Centres up to three slots 150 units apart: three materials sit at x -150, 0 and 150,
            // two at -75 and 75, and one at 0.
            int startOffsetX = (int)(75 * -(type.Length - 1));
            for (int i = 0; i < type.Length; i++)
            {
                Transform trans = materialTrans.Find("" + i);
                trans.gameObject.SetActive(true);

                trans.localPosition = new Vector3(startOffsetX + 150 * i, trans.localPosition.y);

                // The need uses the current StrengthenLv, the same formula that OnClickUpliftedBtn
                // deducts by and OnClickUpliftedMaterialIcon shows, so the display, the cost and
                // the detail view agree.
                int NeedNum = (int)(equipment_strengthen_def.strengthen_material_num1[i] * ThisStrengthenAttrib.StrengthenLv * ThisStrengthenAttrib.StrengthenLv + equipment_strengthen_def.strengthen_material_num2[i] * ThisStrengthenAttrib.StrengthenLv + equipment_strengthen_def.strengthen_material_num3[i]);
                int HaveNum = BackpackModule.GetPropNum(type[i], id[i]);
                string numText = string.Empty;
                if (HaveNum >= NeedNum)
                {
                    numText = HaveNum + "/" + NeedNum;
                }
                else
                {
                    // Any single shortfall turns its counter red and blocks the upgrade button.
                    numText = "<color=#ab0e0e>" + HaveNum + "/" + NeedNum + "</color>";
                    IsHaveUpliftedMaterial = false;
                }

                trans.Find("Name").GetComponent<Text>().text = PropModule.GetPropName(type[i], id[i]);
                trans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(type[i], id[i]);
                trans.Find("Num").GetComponent<Text>().text = numText;
            }

            // Slot objects are named "0" to "2"; those beyond the recipe's length are hidden.
            for (int i = type.Length; i < 3; i++) //0~2材料
            {
                Transform trans = materialTrans.Find("" + i);
                trans.gameObject.SetActive(false);
            }
        }

        RightTrans.Find("Uplifted/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(749);

    }
    /// <summary>
    /// Written by InitRight and by the material loops; read, and cleared before spending, by
    /// OnClickUpliftedBtn.
    /// </summary>
    private bool IsHaveUpliftedMaterial;
    /// <summary>
    /// The ID of the type-102 advancement material recorded by InitAdvance; the feeding dialog
    /// matches backpack entries against it.
    /// </summary>
    private int AdvanceEquipID;
    /// <summary>
    /// 进阶
    /// </summary>
    private void InitAdvance()
    {
        // Stays true when the recipe has no type-102 entry, so such a recipe never waits on fed
        // material.
        IsPutInAdvanceMaterial = true;

        int NowStrengthenLv = ThisStrengthenAttrib.StrengthenLv;
        int NowAdvancedLv = ThisStrengthenAttrib.AdvancedLv;
        int NextAdvancedLv = ThisStrengthenAttrib.AdvancedLv + 1;
        int AdvancedLvMax = StrengthenMoudle.GetAdvancedLvMax(1, ClickEquipID);

        string NowAttribText = string.Empty;
        string NextAttribText = string.Empty;

        for (int i = 0; i < equipment_strengthen_def.strengthen_attribute_id.Length; i++)
        {
            float NowAttribValue = 0;
            float NextAttribValue = 0;
            string zhName = DescFormat.GetDesc(role_attribute_def.Get(equipment_strengthen_def.strengthen_attribute_id[i]).attribute_name);

            // The current value is grade(A) when A > 0, plus base(L). The next value is grade(A +
            // 1) plus the same base(L), because advancing leaves StrengthenLv unchanged.
            if (NowAdvancedLv > 0)
            {
                NowAttribValue = equipment_strengthen_def.strengthen_attribute_grade_value1[i] * NowAdvancedLv * NowAdvancedLv + equipment_strengthen_def.strengthen_attribute_grade_value2[i] * NowAdvancedLv + equipment_strengthen_def.strengthen_attribute_grade_value3[i];
            }
            NowAttribValue += equipment_strengthen_def.strengthen_attribute_base_value1[i] * NowStrengthenLv * NowStrengthenLv + equipment_strengthen_def.strengthen_attribute_base_value2[i] * NowStrengthenLv + equipment_strengthen_def.strengthen_attribute_base_value3[i];

            NextAttribValue = equipment_strengthen_def.strengthen_attribute_grade_value1[i] * (NowAdvancedLv + 1) * (NowAdvancedLv + 1) + equipment_strengthen_def.strengthen_attribute_grade_value2[i] * (NowAdvancedLv + 1) + equipment_strengthen_def.strengthen_attribute_grade_value3[i];
            NextAttribValue += equipment_strengthen_def.strengthen_attribute_base_value1[i] * NowStrengthenLv * NowStrengthenLv + equipment_strengthen_def.strengthen_attribute_base_value2[i] * NowStrengthenLv + equipment_strengthen_def.strengthen_attribute_base_value3[i];

            NowAttribText = NowAttribText + zhName + "+" + (int)NowAttribValue + "\n";
            NextAttribText = NextAttribText + zhName + "+" + (int)NextAttribValue + "\n";
        }


        RightTrans.Find("Now/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(754), NowAdvancedLv + "/" + AdvancedLvMax);
        RightTrans.Find("Now/Scroll View/Viewport/Content/Text").GetComponent<Text>().text = NowAttribText;
        RightTrans.Find("Now/Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(746), ThisStrengthenAttrib.AdvancedLv, ThisStrengthenAttrib.StrengthenLv);
        // State 2 is only reached at the tier cap, so this limit of (AdvancedLv + 1) * 20 equals
        // the current StrengthenLv.
        RightTrans.Find("Now/Limit").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(757) + "=" + ((ThisStrengthenAttrib.AdvancedLv + 1) * 20);

        RightTrans.Find("Next/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(759), NextAdvancedLv + "/" + AdvancedLvMax);
        RightTrans.Find("Next/Scroll View/Viewport/Content/Text").GetComponent<Text>().text = NextAttribText;
        RightTrans.Find("Next/Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(747), StrengthenMoudle.GetAdvancedLvMax(1, ClickEquipID), StrengthenMoudle.GetStrengthenLvMax(1, ClickEquipID));


        // The next tier's limit is min((AdvancedLv + 2) * 20, the overall maximum). Example:
        // AdvancedLv 1 gives 60, or the entry maximum if that is lower.
        int tempRiseQualityMaxLv = (ThisStrengthenAttrib.AdvancedLv + 2) * 20;
        if (tempRiseQualityMaxLv > StrengthenMoudle.GetStrengthenLvMax(1, ClickEquipID))
        {
            tempRiseQualityMaxLv = StrengthenMoudle.GetStrengthenLvMax(1, ClickEquipID);
        }

        RightTrans.Find("Next/Limit").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(757) + "=" + tempRiseQualityMaxLv;


        RightTrans.Find("MaterialTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(755);


        Transform materialTrans = RightTrans.Find("Material");
        materialTrans.Find("Special").gameObject.SetActive(false);

        RightTrans.Find("Max").GetComponent<Text>().text = string.Empty;
        materialTrans.gameObject.SetActive(true);

        int[] type = equipment_strengthen_def.strengthen_grade_material_type;
        int[] id = equipment_strengthen_def.strengthen_grade_material_id;
        int startOffsetX = (int)(75 * -(type.Length - 1));

        int specialIndex = -1;

        for (int i = 0; i < type.Length; i++)
        {
            // A type-102 entry is not checked against the backpack total but against
            // PutMaterialNum, the units already fed through the choose dialog; the other types are
            // checked like strengthen materials.
            if (type[i] != 102)
            {
                Transform trans = materialTrans.Find("" + i);
                trans.gameObject.SetActive(true);

                trans.localPosition = new Vector3(startOffsetX + 150 * i, trans.localPosition.y);

                // The need is computed at the current AdvancedLv, matching the deduction in
                // OnClickUpliftedBtn.
                int NeedNum = (int)(equipment_strengthen_def.strengthen_grade_material_num1[i] * NowAdvancedLv * NowAdvancedLv + equipment_strengthen_def.strengthen_grade_material_num2[i] * NowAdvancedLv + equipment_strengthen_def.strengthen_grade_material_num3[i]);
                int HaveNum = BackpackModule.GetPropNum(type[i], id[i]);

                string numText = string.Empty;
                if (HaveNum >= NeedNum)
                {
                    numText = HaveNum + "/" + NeedNum;
                }
                else
                {
                    numText = "<color=#ab0e0e>" + HaveNum + "/" + NeedNum + "</color>";
                    // A shortage of a regular advancement material clears the same flag that
                    // strengthening uses.
                    IsHaveUpliftedMaterial = false;
                }

                trans.Find("Name").GetComponent<Text>().text = PropModule.GetPropName(type[i], id[i]);
                trans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(type[i], id[i]);
                trans.Find("Num").GetComponent<Text>().text = numText;
            }
            else
            {
                // The Special slot takes over index i's position, and the numbered slot at that
                // index is hidden after the loop. If several entries have type 102, the last one
                // sets AdvanceEquipID and NeedPutInNum.
                specialIndex = i;
                AdvanceEquipID = id[i];
                Transform trans = materialTrans.Find("Special");
                trans.gameObject.SetActive(true);

                trans.localPosition = new Vector3(startOffsetX + 150 * i, trans.localPosition.y);

                // Kept on a field so that OnClickAdviceMateralBtn and the choose dialog can
                // compute how many units are still missing.
                NeedPutInNum = (int)(equipment_strengthen_def.strengthen_grade_material_num1[i] * NowAdvancedLv * NowAdvancedLv + equipment_strengthen_def.strengthen_grade_material_num2[i] * NowAdvancedLv + equipment_strengthen_def.strengthen_grade_material_num3[i]);
                int HavePutInNum = ThisStrengthenAttrib.PutMaterialNum;

                string numText = string.Empty;

                // This counter is drawn red whether or not the requirement is met.
                numText = numText = "<color=#ab0e0e>" + ThisStrengthenAttrib.PutMaterialNum + "/" + NeedPutInNum + "</color>";

                trans.Find("Name").GetComponent<Text>().text = PropModule.GetPropName(type[i], id[i]);
                trans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(type[i], id[i]);
                trans.Find("Num").GetComponent<Text>().text = numText;

                // Advancement is allowed only once the fed count reaches the need.
                if (NeedPutInNum > HavePutInNum)
                {
                    IsPutInAdvanceMaterial = false;
                }
                else
                {
                    IsPutInAdvanceMaterial = true;
                }
            }
        }

        for (int i = type.Length; i < 3; i++) //0~2材料
        {
            Transform trans = materialTrans.Find("" + i);
            trans.gameObject.SetActive(false);
        }

        // Hides the numbered slot whose position the Special slot now uses.
        if (specialIndex >= 0)
        {
            materialTrans.Find("" + specialIndex).gameObject.SetActive(false);
        }
        RightTrans.Find("Uplifted/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(756);

    }

    /// <summary>
    /// 弹出属性提升界面
    /// </summary>
    void InitTraitRaiseUITrans()
    {
        // Fills the two entries from the first two mall_function_id values of the current row;
        // each name is followed by its price and a label text in parentheses.
        TraitRaiseUITrans.gameObject.SetActive(true);
        TraitRaiseUITrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(742);
        system_mall_function_def tempdata = system_mall_function_def.Get(equipment_strengthen_def.mall_function_id[0]);
        TraitRaiseUITrans.Find("List/0/Name").GetComponent<Text>().text = DescFormat.GetDesc(tempdata.name) + "(" + tempdata.price + DescFormat.GetWorldStockDesc(446) + ")";
        TraitRaiseUITrans.Find("List/0/Desc").GetComponent<Text>().text = DescFormat.GetDesc(tempdata.desc);

        tempdata = system_mall_function_def.Get(equipment_strengthen_def.mall_function_id[1]);
        TraitRaiseUITrans.Find("List/1/Name").GetComponent<Text>().text = DescFormat.GetDesc(tempdata.name) + "(" + tempdata.price + DescFormat.GetWorldStockDesc(446) + ")";
        TraitRaiseUITrans.Find("List/1/Desc").GetComponent<Text>().text = DescFormat.GetDesc(tempdata.desc);

        TraitRaiseUITrans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        TraitRaiseUITrans.Find("List/0/GoShop/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(464);
        TraitRaiseUITrans.Find("List/1/GoShop/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(464);
    }

    /// <summary>
    /// 点击属性提升勾选按钮
    /// </summary>
    void OnClickTraitRaiseUITrueBtn()
    {
        // Closes the popup without any other effect; the popup's Ret button uses this handler too.
        TraitRaiseUITrans.gameObject.SetActive(false);
    }


    /// <summary>
    /// 点击属性提升了界面立即提升
    /// </summary>
    void OnClickTraitRaiseUIGoShopBtn()
    {
        // Both GoShop buttons share this handler: it closes the popup, opens ShopPanel and then
        // calls Init(2, 2) on ShopPanel.Me.
        TraitRaiseUITrans.gameObject.SetActive(false);
        LoadPanel.AddPanel("ShopPanel");
        ShopPanel.Me.Init(2, 2);
    }


    void OnClickRetBtn()
    {
        LoadPanel.ClosePanel(name);
    }
    /// <summary>
    /// tips按钮被点击
    /// </summary>
    /// <param name="btn"></param>
    public void OnClickTips(GameObject btn)
    {
        // Resetting the ID makes InitLeft pick the first row of the new tab; tab button names must
        // parse as integers.
        ClickEquipID = 0;
        ClickTipIndex = int.Parse(btn.name);
        Init();
        SetTopTagsImage();
    }

    public void OnClickEquipItem(GameObject btn)
    {
        // The old row is found under the list content by the current ClickEquipID, so this has to
        // happen before the ID is overwritten. Only the detail side is rebuilt afterwards; the
        // list changes only in its highlights.
        btn.transform.parent.parent.Find(ClickEquipID + "/Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("ExClick_1");
        btn.transform.parent.parent.Find(ClickEquipID + "/Image").GetComponent<Image>().SetNativeSize();

        ClickEquipID = int.Parse(btn.transform.parent.name);


        btn.transform.GetComponent<Image>().sprite = LoadSprite.GetCommen("ExClick_2");
        btn.transform.GetComponent<Image>().SetNativeSize();
        InitRight();
    }

    /// <summary>
    /// 提升按钮被点击
    /// </summary>
    void OnClickUpliftedBtn()
    {
        // A maxed entry only shows the max hint. Otherwise the material flag decides, and state 1
        // strengthens while state 2 advances.
        if (UIState != 3)
        {
            if (IsHaveUpliftedMaterial)
            {
                // Cleared before spending so that a second click before the refresh cannot spend
                // again; InitRight sets it back.
                IsHaveUpliftedMaterial = false;
                if (UIState == 1) //强化
                {
                    // Strengthening stops at the overall maximum even if the flag is set.
                    if (ThisStrengthenAttrib.StrengthenLv < StrengthenMoudle.GetStrengthenLvMax(1, ClickEquipID))
                    {
                        int[] type = equipment_strengthen_def.strengthen_material_type;
                        int[] id = equipment_strengthen_def.strengthen_material_id;
                        for (int i = 0; i < type.Length; i++)
                        {
                            // The need uses the level before the increment, the same amounts the
                            // slots displayed.
                            int needNum = (int)(equipment_strengthen_def.strengthen_material_num1[i] * ThisStrengthenAttrib.StrengthenLv * ThisStrengthenAttrib.StrengthenLv + equipment_strengthen_def.strengthen_material_num2[i] * ThisStrengthenAttrib.StrengthenLv + equipment_strengthen_def.strengthen_material_num3[i]);
                            BackpackModule.DeleteProp(type[i], id[i], needNum);
                        }
                        ThisStrengthenAttrib.StrengthenLv++;
                        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(768));
                    }
                }
                else//进阶
                {
                    if (IsPutInAdvanceMaterial)
                    {
                        int[] type = equipment_strengthen_def.strengthen_grade_material_type;
                        int[] id = equipment_strengthen_def.strengthen_grade_material_id;
                        for (int i = 0; i < type.Length; i++)
                        {
                            // Only entries of type 1 are deducted here; the type-102 requirement
                            // was already taken from the backpack when it was fed in
                            // OnClickChoose.
                            if (type[i] == 1)
                            {
                                int lvtemp = ThisStrengthenAttrib.AdvancedLv;
                                int needNum = (int)(equipment_strengthen_def.strengthen_grade_material_num1[i] * lvtemp * lvtemp + equipment_strengthen_def.strengthen_grade_material_num2[i] * lvtemp + equipment_strengthen_def.strengthen_grade_material_num3[i]);
                                BackpackModule.DeleteProp(type[i], id[i], needNum);
                            }
                        }
                        // The fed counter resets for the next tier. Example: AdvancedLv 1 with
                        // StrengthenLv 40 becomes AdvancedLv 2 with a cap of 60, so the next
                        // InitRight shows state 1.
                        ThisStrengthenAttrib.AdvancedLv++;
                        ThisStrengthenAttrib.PutMaterialNum = 0;
                        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(769));
                    }
                    else
                    {
                        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
                    }
                }
                // Recomputes the state, the texts and both flags from the updated levels.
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

    /// <summary>
    /// 属性提升按钮被点击
    /// </summary>
    void OnClickTraitRaiseBtn()
    {
        InitTraitRaiseUITrans();
    }
    /// <summary>
    /// 点击投入升阶材料按钮
    /// </summary>
    public void OnClickAdviceMateralBtn()
    {
        // The dialog opens only while the fed count is below the need that the latest InitAdvance
        // stored.
        if (ThisStrengthenAttrib.PutMaterialNum < NeedPutInNum)
        {
            InitChooseMaterialUITrans();
        }
    }
    /// <summary>
    /// 点击提升条件中的材料图标
    /// </summary>
    /// <param name="btn"></param>
    public void OnClickUpliftedMaterialIcon(GameObject btn)
    {
        // The slot index comes from the parent's name ("0" to "2"). State 1 reads the strengthen
        // arrays at StrengthenLv and other states read the advancement arrays at AdvancedLv, using
        // the same need formulas as the display; the result is then shown in PropInfoPanel.
        int index = int.Parse(btn.transform.parent.name);
        int type;
        int id;
        int num;
        if (UIState == 1)
        {
            type = equipment_strengthen_def.strengthen_material_type[index];
            id = equipment_strengthen_def.strengthen_material_id[index];
            num = (int)(equipment_strengthen_def.strengthen_material_num1[index] * ThisStrengthenAttrib.StrengthenLv * ThisStrengthenAttrib.StrengthenLv + equipment_strengthen_def.strengthen_material_num2[index] * ThisStrengthenAttrib.StrengthenLv + equipment_strengthen_def.strengthen_material_num3[index]);
        }
        else
        {
            type = equipment_strengthen_def.strengthen_grade_material_type[index];
            id = equipment_strengthen_def.strengthen_grade_material_id[index];
            int lvTemp = ThisStrengthenAttrib.AdvancedLv;
            num = (int)(equipment_strengthen_def.strengthen_grade_material_num1[index] * lvTemp * lvTemp + equipment_strengthen_def.strengthen_grade_material_num2[index] * lvTemp + equipment_strengthen_def.strengthen_grade_material_num3[index]);
        }
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(type, id, num, false);
    }


    #region 投入升阶材料界面
    /// <summary>
    /// Set by InitAdvance; its difference from PutMaterialNum is the number of units the dialog may
    /// still select.
    /// </summary>
    private int NeedPutInNum;
    /// <summary>
    /// 投入升阶材料界面
    /// </summary>
    private void InitChooseMaterialUITrans()
    {
        // The selection starts empty each time the dialog opens, and the counter shows selected
        // units against the remaining need.
        PutInMaterialIndex.Clear();
        ChooseMaterialUITrans.gameObject.SetActive(true);
        ChooseMaterialUITrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(780);
        ChooseMaterialUITrans.Find("NeedNum").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(779) + PutInMaterialIndex.Count + "/" + (NeedPutInNum - ThisStrengthenAttrib.PutMaterialNum);
        ChooseMaterialUITrans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        ChooseMaterialUITrans.Find("AutomaticityChoose/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(782);

        var item = ChooseMaterialUITrans.Find("Item");
        var contant = ChooseMaterialUITrans.Find("Scroll View/Viewport/Content");
        DeleteNoUsePanel.DeleteChild(contant, "");
        item.gameObject.SetActive(true);
        equipment_def equipment_def = equipment_def.Get(AdvanceEquipID);

        Backpack backpacktemp = PlayerData.Me.GetbackpackInfo();
        List<int> haveListindex = new List<int>();
        // Collects the backpack indices of every entry whose type is 102 and whose ID equals
        // AdvanceEquipID.
        for (int i = 0; i < backpacktemp.PropList.Count; i++)
        {
            if (backpacktemp.PropList[i].Type == 102 && backpacktemp.PropList[i].ID == AdvanceEquipID)
            {
                haveListindex.Add(i);
            }
        }
        if (haveListindex.Count > 0)
        {
            ChooseMaterialUITrans.Find("Null").GetComponent<Text>().text = string.Empty;
            // Swaps any later entry with a lower Durable into place, giving ascending durability.
            // Example: durabilities 5, 2, 8 become 2, 5, 8 after the first pass, and later passes
            // leave them unchanged.
            for (int i = 0; i < haveListindex.Count; i++)
            {
                for (int j = i; j < haveListindex.Count; j++)
                {
                    PropInfo tempi = backpacktemp.PropList[haveListindex[i]];
                    PropInfo tempj = backpacktemp.PropList[haveListindex[j]];
                    if (tempj.Durable < tempi.Durable)
                    {
                        int temp = haveListindex[j];
                        haveListindex[j] = haveListindex[i];
                        haveListindex[i] = temp;
                    }
                }
            }
            for (int i = 0; i < haveListindex.Count; i++)
            {
                var trans = GameObject.Instantiate(item);
                trans.SetParent(contant);
                trans.localScale = Vector3.one;
                // The row is named by its backpack index, which the selection handlers parse back
                // into PutInMaterialIndex.
                trans.name = "" + haveListindex[i];
                trans.GetComponent<Image>().sprite = LoadSprite.Getequipment(AdvanceEquipID);
                trans.Find("Text").GetComponent<Text>().text = "" + backpacktemp.PropList[haveListindex[i]].Durable + "";
                // The Image child serves as the check mark and doubles as the row's selected
                // state.
                trans.Find("Image").gameObject.SetActive(false);
            }
        }
        else
        {
            // With no matching copies, the empty-state text is shown and the list stays empty.
            ChooseMaterialUITrans.Find("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(781);
        }
        item.gameObject.SetActive(false);
    }

    public void OnClickAutomaticityChoose()
    {
        PutInMaterialIndex.Clear();
        var contant = ChooseMaterialUITrans.Find("Scroll View/Viewport/Content");
        // Picks the first rows in list order, which after the sort are the lowest-durability
        // copies, up to the remaining need. Example: a need of 3 with only 2 rows selects 2.
        for (int i = 0; i < NeedPutInNum - ThisStrengthenAttrib.PutMaterialNum; i++)
        {
            if (i < contant.childCount)
            {
                var child = contant.GetChild(i);
                child.Find("Image").gameObject.SetActive(true);
                PutInMaterialIndex.Add(int.Parse(child.name));
            }
        }
        ChooseMaterialUITrans.Find("NeedNum").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(779) + PutInMaterialIndex.Count + "/" + (NeedPutInNum - ThisStrengthenAttrib.PutMaterialNum);
    }

    public void OnClickChoose()
    {
        // Adds the picked count to the fed total and then removes one unit at each picked backpack
        // index. InitLeft refreshes the held counts, and InitRight refreshes the Special counter
        // and IsPutInAdvanceMaterial.
        ThisStrengthenAttrib.PutMaterialNum += PutInMaterialIndex.Count;
        for (int i = 0; i < PutInMaterialIndex.Count; i++)
        {
            BackpackModule.DeletePropByIndex(PutInMaterialIndex[i], 1);
        }
        PutInMaterialIndex.Clear();
        ChooseMaterialUITrans.gameObject.SetActive(false);
        InitLeft();
        InitRight();
    }

    public void OnCloseChooseMaterialUITrans()
    {
        // Closes without committing; the pending picks are discarded the next time the dialog
        // opens.
        ChooseMaterialUITrans.gameObject.SetActive(false);
    }

    public void OnClickAdvanceMaterialItem(GameObject btn)
    {
        // A click on a checked row unchecks it and drops its index. Checking a row is refused once
        // the picks already cover the remaining need.
        if (btn.transform.Find("Image").gameObject.activeSelf)
        {
            btn.transform.Find("Image").gameObject.SetActive(false);
            PutInMaterialIndex.Remove(int.Parse(btn.name));
        }
        else
        {
            if (NeedPutInNum - ThisStrengthenAttrib.PutMaterialNum > PutInMaterialIndex.Count)
            {
                btn.transform.Find("Image").gameObject.SetActive(true);
                PutInMaterialIndex.Add(int.Parse(btn.name));
            }
        }
        ChooseMaterialUITrans.Find("NeedNum").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(779) + PutInMaterialIndex.Count + "/" + (NeedPutInNum - ThisStrengthenAttrib.PutMaterialNum);
    }

    /// <summary>
    /// Set by InitAdvance from the fed count and read by OnClickUpliftedBtn before advancing.
    /// </summary>
    private bool IsPutInAdvanceMaterial;
    #endregion

    /// <summary>
    /// Left empty; the panel only refreshes in response to clicks.
    /// </summary>
    void Update()
    {

    }
}
