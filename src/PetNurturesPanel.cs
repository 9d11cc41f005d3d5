/*
 * Drives a pet strengthening screen: three top tabs filter the strengthen table into a left list
 * of entries, and picking an entry fills the right side with current and next attribute values
 * plus material costs. InitRight decides whether the entry is in normal strengthening (state 1),
 * waiting on an advance (state 2) or maxed (state 3). OnClickUpliftedBtn then spends backpack
 * items and raises StrengthenLv or AdvancedLv before redrawing. Advances also consume pets of one
 * kind from the player's pet house, picked in a chooser popup whose pending selection lives in
 * PutInMaterialIndex until confirmed.
 */
using CSV;
using Game.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PetNurturesPanel : MonoBehaviour {
    //上层UI
    private Text TitleText;
    /// <summary>
    /// Closes this panel through LoadPanel using the GameObject's own name.
    /// </summary>
    private Button RetBtn;//返回按钮
    //中层UI
    private Transform LeftTrans;//中(左)
    private Transform RightTrans;//中(右)
    /// <summary>
    /// Performs either a normal strengthen or an advance, depending on UIState.
    /// </summary>
    private Button UpliftedBtn;//强化按钮
    /// <summary>
    /// Opens the popup listing the two shop entries referenced by the table row.
    /// </summary>
    private Button TraitRaiseBtn;//获取材料按钮
    //底层UI
    private Transform TraitRaiseUITrans;//获取材料界面
    /// <summary>
    /// Pet-picking popup for the advance material; hidden in Start and shown only while more pets
    /// are still needed.
    /// </summary>
    private Transform ChooseMaterialUITrans;//选择材料界面
    //保存的
    private int UIState = 1;//当前界面状态，1普通强化状态，2突破状态，3已满
    /// <summary>
    /// Ranges over 1 to 3, matching both the "Tips/1".."Tips/3" children and the table's tabs_type
    /// column.
    /// </summary>
    private int ClickTipIndex = 1;//保存当前点击的是哪个TIPS
    /// <summary>
    /// Read and written directly by the click handlers; every level change goes through this object
    /// before the screen is redrawn.
    /// </summary>
    private StrengthenAttrib ThisStrengthenAttrib;//当前强化属性
    /// <summary>
    /// Zero means no entry is selected yet, and InitLeft then adopts the first displayed entry of
    /// the current tab. The left list rows are named with these ids so they can be found again.
    /// </summary>
    private int ClickEquipID;//保存当前点击的是哪个装备id
    /// <summary>
    /// Row of the selected entry; because this field shares its name with the type, InitRight has
    /// to write CSV.pet_strengthen_def to reach the type's Get.
    /// </summary>
    private pet_strengthen_def pet_strengthen_def;//宠物强化表
    /// <summary>
    /// Set true at the top of InitRight and cleared by any slot whose backpack count falls short,
    /// so it only stays true when every listed material is covered.
    /// </summary>
    private bool IsHaveUpliftedMaterial;//强化是否有足够材料
    /// <summary>
    /// Id taken from the advance-material entry of type 103; it is matched against Pet.ID in the
    /// pet house and used to look up pet_def.
    /// </summary>
    private int AdvanceEquipID;//需要放入进阶材料的id
    /// <summary>
    /// Only becomes true when the pets already put in reach NeedPutInNum.
    /// </summary>
    private bool IsPutInAdvanceMaterial;//是否放入完进阶材料
    /// <summary>
    /// Number of pets the current advance requires, computed in InitAdvance from the current
    /// AdvancedLv.
    /// </summary>
    private int NeedPutInNum;
    /// <summary>
    /// Indices into the list returned by GetPetHouse, not pet ids, so they only stay valid while
    /// that list is unchanged between opening the chooser and confirming it.
    /// </summary>
    private List<int> PutInMaterialIndex = new List<int>();//放入材料的下标

    /// <summary>
    /// Awake runs before Start, so every reference used by Start and Init is resolved here first.
    /// </summary>
    private void Awake() {
        TitleText = transform.Find("Title").GetComponent<Text>();

        LeftTrans = transform.Find("Left");
        RightTrans = transform.Find("Right");

        TraitRaiseUITrans = transform.Find("TraitRaiseUI");
        ChooseMaterialUITrans = transform.Find("ChooseMaterialUI");


        UpliftedBtn = RightTrans.Find("Uplifted").GetComponent<Button>();//升级
        TraitRaiseBtn = RightTrans.Find("TraitRaise").GetComponent<Button>();//获取材料

        RetBtn = transform.Find("Ret").GetComponent<Button>();

        SetTopTagsName();
    }

    /// <summary>
    /// Listeners are attached after Init, and the two popups are hidden last so the panel opens on
    /// the main view.
    /// </summary>
    void Start() {
        SetTopTagsImage();
        Init();


        UpliftedBtn.onClick.AddListener(OnClickUpliftedBtn);
        TraitRaiseBtn.onClick.AddListener(OnClickTraitRaiseBtn);
        // The material button reuses the same text id as the material popup's title.
        TraitRaiseBtn.transform.Find("Text").GetComponent<Text>().text =DescFormat.GetWorldStockDesc(742);

        RetBtn.onClick.AddListener(OnClickRetBtn);
        //关闭获取材料界面
        TraitRaiseUITrans.Find("True").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUITrueBtn);
        // Both shop buttons share one handler, so they open the same shop view whichever row is
        // clicked.
        TraitRaiseUITrans.Find("List/0/GoShop").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUIGoShopBtn);
        TraitRaiseUITrans.Find("List/1/GoShop").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUIGoShopBtn);
        TraitRaiseUITrans.Find("Ret").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUITrueBtn);
        TraitRaiseUITrans.gameObject.SetActive(false);
        //关闭选择材料界面
        ChooseMaterialUITrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// Labels the three tabs with consecutive text ids: i = 1, 2, 3 reads ids 765, 766 and 767.
    /// </summary>
    private void SetTopTagsName() {
        for (int i = 1; i <= 3; i++) {
            transform.Find("Tips/" + i + "/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(764 + i);
        }
    }

    /// <summary>
    /// 上层TIPS图片变换
    /// </summary>
    private void SetTopTagsImage() {
        // The tab whose index equals ClickTipIndex gets the "Btn_2" sprite and the other two get
        // "Btn_1".
        for (int i = 1; i <= 3; i++) {
            if (i == ClickTipIndex) {
                transform.Find("Tips/" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_2");
            } else {
                transform.Find("Tips/" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_1");
            }
        }
    }

    /// <summary>
    /// Sets the title and rebuilds both halves; InitLeft has to run first because it may pick
    /// ClickEquipID, which InitRight reads.
    /// </summary>
    private void Init() {
        TitleText.text = DescFormat.GetWorldStockDesc(743);

        InitLeft();
        InitRight();
    }


    /// <summary>
    /// 左边UI初始化
    /// </summary>
    private void InitLeft() {
        Transform item = LeftTrans.Find("Item");
        Transform content = LeftTrans.Find("Scroll View/Viewport/Content");
        // The template is switched on only while it is being cloned, so the copies come out
        // active, and it is hidden again at the end.
        item.gameObject.SetActive(true);

        List<Pet> AID_Material = PlayerData.Me.GetPetHouse();
        // Cleared before the loop so switching tabs does not stack rows from the previous tab.
        DeleteNoUsePanel.DeleteChild(content, string.Empty);

        foreach (var item2 in pet_strengthen_def.ms_table) {
            // Only rows flagged is_disp == 1 whose tabs_type matches the active tab are listed.
            if (item2.Value.is_disp == 1 && item2.Value.tabs_type == ClickTipIndex) {
                if (ClickEquipID == 0) {
                    ClickEquipID = item2.Value.id;
                }
                Transform trans = GameObject.Instantiate(item);
                trans.SetParent(content);
                trans.localScale = Vector3.one;
                // The row is named with the entry id, which OnClickPetItem later parses and uses
                // to find the previously highlighted row.
                trans.name = string.Empty + item2.Value.id;
                trans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetUnitIcon(string.Empty + item2.Value.res_id);
                trans.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(item2.Value.name);

                int count = 0;
                // The shown count adds up PetData.GetPetIDNum over every pet id in the row's
                // pet_id array.
                for (int idx_2 = 0; idx_2 < item2.Value.pet_id.Length; idx_2++) {
                    count += PetData.GetPetIDNum(item2.Value.pet_id[idx_2]);
                }
                trans.Find("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(783) + count;

                // Only the selected row gets the highlighted background; all other clones keep the
                // template's sprite.
                if (ClickEquipID == item2.Value.id) {
                    trans.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("ExClick_2");
                    trans.Find("Image").GetComponent<Image>().SetNativeSize();
                }
            }
        }
        item.gameObject.SetActive(false);
    }

    private void InitRight() {
        // Loads the selected row and its saved levels; every later step on the right side reads
        // these two fields.
        pet_strengthen_def = CSV.pet_strengthen_def.Get(ClickEquipID);
        ThisStrengthenAttrib = StrengthenMoudle.GetStrengthenAttrib(2, ClickEquipID);

        // Each advance level allows 20 strengthen levels, so StrengthenLv must lie between
        // AdvancedLv*20 and (AdvancedLv+1)*20. For example AdvancedLv 3 with StrengthenLv 50 fails
        // 60 > 50, so AdvancedLv becomes 50/20 = 2.
        if (ThisStrengthenAttrib.AdvancedLv * 20 > ThisStrengthenAttrib.StrengthenLv) {
            ThisStrengthenAttrib.AdvancedLv = ThisStrengthenAttrib.StrengthenLv / 20;
        }
        // Caps StrengthenLv at the current stage's ceiling: AdvancedLv 1 with StrengthenLv 50
        // gives a ceiling of 40, so StrengthenLv is set to 40.
        if (ThisStrengthenAttrib.StrengthenLv > (ThisStrengthenAttrib.AdvancedLv + 1) * 20) {
            ThisStrengthenAttrib.StrengthenLv = (ThisStrengthenAttrib.AdvancedLv + 1) * 20;
        }

        // Reset before InitStrengthen or InitAdvance, which clear it whenever a material count is
        // short.
        IsHaveUpliftedMaterial = true;
        int NextAdvanceLv = (ThisStrengthenAttrib.AdvancedLv + 1) * 20;
        int NextStrengthenLv = ThisStrengthenAttrib.StrengthenLv + 1;
        // Maxed only when both levels equal the per-entry maximums; reaching the stage ceiling
        // otherwise means an advance is due. With AdvancedLv 1 and StrengthenLv 40, NextAdvanceLv
        // is 40, so the state is 2.
        if (ThisStrengthenAttrib.StrengthenLv == StrengthenMoudle.GetStrengthenLvMax(2, ClickEquipID) &&
           ThisStrengthenAttrib.AdvancedLv == StrengthenMoudle.GetAdvancedLvMax(2, ClickEquipID)) {
            UIState = 3;
        } else if (ThisStrengthenAttrib.StrengthenLv == NextAdvanceLv) {
            UIState = 2;
        }
        else {
            UIState = 1;
        }

        // State 3 is drawn through InitStrengthen too, which then hides the material block.
        if (UIState == 2) {      //进阶
            InitAdvance();
        }
        else {
            InitStrengthen();    //普通强化
        }

        RightTrans.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(775) + "\n" + 
                                                              DescFormat.GetWorldStockDesc(776) + "\n" + 
                                                              DescFormat.GetWorldStockDesc(777);
    }

    /// <summary>
    /// Values follow a quadratic in level, a*L*L + b*L + c, taken from the base columns, plus the
    /// same form over AdvancedLv from the grade columns once an advance has been made.
    /// </summary>
    private void InitStrengthen() {
        int AdvanceLv = ThisStrengthenAttrib.AdvancedLv;
        int LvUpperLimit = (ThisStrengthenAttrib.AdvancedLv + 1) * 20;
        int StrengthenLv = ThisStrengthenAttrib.StrengthenLv + 1; 
        int NowStrengthenLv = ThisStrengthenAttrib.StrengthenLv;

        // The stage ceiling may not go beyond the entry's absolute maximum; the displayed next
        // level is clamped to that ceiling.
        if (LvUpperLimit > StrengthenMoudle.GetStrengthenLvMax(2, ClickEquipID)) {
            LvUpperLimit = StrengthenMoudle.GetStrengthenLvMax(2, ClickEquipID);
        }
        if (StrengthenLv > LvUpperLimit) {
            StrengthenLv = LvUpperLimit;
        }

        string str = string.Empty;
        string strNext = string.Empty;
        for (int idx = 0; idx < pet_strengthen_def.strengthen_attribute_id.Length; idx++) {
            float value = 0;
            float valueNext = 0;
            string attrName = DescFormat.GetDesc(CSV.role_attribute_def.Get(pet_strengthen_def.strengthen_attribute_id[idx]).attribute_name);

            // At strengthen level 0 the current value stays 0 and the advance bonus is not added
            // either.
            if (NowStrengthenLv > 0) {
                value = pet_strengthen_def.strengthen_attribute_base_value1[idx] * NowStrengthenLv * NowStrengthenLv +
                              pet_strengthen_def.strengthen_attribute_base_value2[idx] * NowStrengthenLv +
                              pet_strengthen_def.strengthen_attribute_base_value3[idx];
                if (AdvanceLv>0) {
                    value += pet_strengthen_def.strengthen_attribute_grade_value1[idx] * AdvanceLv * AdvanceLv +
                              pet_strengthen_def.strengthen_attribute_grade_value2[idx] * AdvanceLv +
                              pet_strengthen_def.strengthen_attribute_grade_value3[idx];
                }
            }


            // Past the maximum level the next column simply repeats the current values.
            if ((NowStrengthenLv + 1) <= StrengthenMoudle.GetStrengthenLvMax(2, ClickEquipID)) {
                valueNext = pet_strengthen_def.strengthen_attribute_base_value1[idx] * (NowStrengthenLv + 1) * (NowStrengthenLv + 1) +
                                    pet_strengthen_def.strengthen_attribute_base_value2[idx] * (NowStrengthenLv + 1) +
                                    pet_strengthen_def.strengthen_attribute_base_value3[idx];
                if (AdvanceLv>0) {
                    valueNext += pet_strengthen_def.strengthen_attribute_grade_value1[idx] * AdvanceLv * AdvanceLv +
                                pet_strengthen_def.strengthen_attribute_grade_value2[idx] * AdvanceLv +
                                pet_strengthen_def.strengthen_attribute_grade_value3[idx];
                }
            }
            else {
                valueNext = value;
            }

            // Values are truncated to int for display, so 12.9 shows as +12.
            str += attrName + "+" + (int)value + "\n";
            strNext += attrName + "+" + (int)valueNext + "\n";
        }

        // The scroll viewport is taller here (101) than in the advance layout (76).
        RightTrans.Find("Now/Scroll View/Viewport").GetComponent<RectTransform>().sizeDelta = new Vector2(200, 101);
        RightTrans.Find("Now/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(744), (NowStrengthenLv + "/" + LvUpperLimit));
        RightTrans.Find("Now/Scroll View/Viewport/Content/Text").GetComponent<Text>().text = str;
        RightTrans.Find("Now/Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(746), ThisStrengthenAttrib.AdvancedLv, NowStrengthenLv);
        RightTrans.Find("Now/Limit").GetComponent<Text>().text =string.Empty;

        RightTrans.Find("Next/Scroll View/Viewport").GetComponent<RectTransform>().sizeDelta = new Vector2(200, 101);
        RightTrans.Find("Next/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(745), StrengthenLv + "/" + LvUpperLimit);
        RightTrans.Find("Next/Scroll View/Viewport/Content/Text").GetComponent<Text>().text = strNext;
        RightTrans.Find("Next/Hint").GetComponent<Text>().text =string.Format(DescFormat.GetWorldStockDesc(747), StrengthenMoudle.GetAdvancedLvMax(2, ClickEquipID), StrengthenMoudle.GetStrengthenLvMax(2, ClickEquipID));
        RightTrans.Find("Next/Limit").GetComponent<Text>().text =string.Empty;

        RightTrans.Find("MaterialTitle").GetComponent<Text>().text =DescFormat.GetWorldStockDesc(748);
        Transform trans = RightTrans.Find("Material");
        trans.Find("Special").gameObject.SetActive(false);

        // In the maxed state the whole material block is hidden and the "Max" label is filled
        // instead.
        if (UIState == 3) {  //已满
            trans.gameObject.SetActive(false);
            RightTrans.Find("Max").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(753);
        }
        else {
            RightTrans.Find("Max").GetComponent<Text>().text =string.Empty;
            trans.gameObject.SetActive(true);
            int[] type = pet_strengthen_def.strengthen_material_type;
            int[] id = pet_strengthen_def.strengthen_material_id;
            // Centres the slots 150 units apart: three materials give x = -150, 0, 150 and two
            // give -75, 75.
            int oft = -75 * (type.Length - 1);

            for (int i = 0; i < type.Length; i++) {
                Transform t = trans.Find(string.Empty + i);
                t.gameObject.SetActive(true);
                t.localPosition = new Vector3(oft + 150 * i, t.localPosition.y);

                // The cost uses the current StrengthenLv, not the next one. With num1 0.5, num2 2,
                // num3 10 at level 4: 8 + 8 + 10 = 26, cast to int.
                int num = (int)(pet_strengthen_def.strengthen_material_num1[i] * ThisStrengthenAttrib.StrengthenLv * ThisStrengthenAttrib.StrengthenLv +
                                    pet_strengthen_def.strengthen_material_num2[i] * ThisStrengthenAttrib.StrengthenLv +
                                    pet_strengthen_def.strengthen_material_num3[i]);
                int haveNum = BackpackModule.GetPropNum(type[i], id[i]);
                string numTex = string.Empty;
                // A shortfall is drawn in red and blocks the strengthen button through
                // IsHaveUpliftedMaterial.
                if (haveNum >= num) {
                    numTex = haveNum + "/" + num;
                } else {
                    numTex = "<color=#ab0e0e>" + haveNum + "/" + num + "</color>";
                    IsHaveUpliftedMaterial = false;
                }

                t.Find("Name").GetComponent<Text>().text = PropModule.GetPropName(type[i], id[i]);
                t.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(type[i], id[i]);
                t.Find("Num").GetComponent<Text>().text = numTex;
            }

            // The layout has fixed slots named "0" to "2"; those with no material behind them are
            // hidden.
            for (int i = type.Length; i < 3; i++) {
                trans.Find(string.Empty + i).gameObject.SetActive(false);
            }
        }
        RightTrans.Find("Uplifted/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(749);
    }

    /// <summary>
    /// Current values use AdvancedLv and next values AdvancedLv+1 over the grade columns, with the
    /// base term at the unchanged StrengthenLv added to both.
    /// </summary>
    private void InitAdvance() {
        // Starts true and is cleared below when the type 103 entry still needs more pets put in.
        IsPutInAdvanceMaterial = true;
        int lv_max = StrengthenMoudle.GetAdvancedLvMax(2, ClickEquipID);
        int lv = ThisStrengthenAttrib.AdvancedLv;
        int lvNext = ThisStrengthenAttrib.AdvancedLv + 1;
        int strengthenLv = ThisStrengthenAttrib.StrengthenLv;

        string str = string.Empty;
        string strNext = string.Empty;
        for (int idx = 0; idx < pet_strengthen_def.strengthen_attribute_id.Length; idx++) {
            float value = 0;
            float valueNext = 0;
            string attrName = DescFormat.GetDesc(CSV.role_attribute_def.Get(pet_strengthen_def.strengthen_attribute_id[idx]).attribute_name);
            if ( lv > 0) {
                value = pet_strengthen_def.strengthen_attribute_grade_value1[idx] * lv * lv +
                            pet_strengthen_def.strengthen_attribute_grade_value2[idx] * lv +
                            pet_strengthen_def.strengthen_attribute_grade_value3[idx];
            }
            value += pet_strengthen_def.strengthen_attribute_base_value1[idx] * strengthenLv * strengthenLv +
                              pet_strengthen_def.strengthen_attribute_base_value2[idx] * strengthenLv +
                              pet_strengthen_def.strengthen_attribute_base_value3[idx];

            valueNext = pet_strengthen_def.strengthen_attribute_grade_value1[idx] *(lv+ 1) * (lv+1) +
                                pet_strengthen_def.strengthen_attribute_grade_value2[idx] * (lv + 1) +
                                pet_strengthen_def.strengthen_attribute_grade_value3[idx];
            valueNext += pet_strengthen_def.strengthen_attribute_base_value1[idx] * strengthenLv * strengthenLv +
                          pet_strengthen_def.strengthen_attribute_base_value2[idx] * strengthenLv +
                          pet_strengthen_def.strengthen_attribute_base_value3[idx];

            str += attrName + "+" + (int)value + "\n";
            strNext += attrName + "+" + (int)valueNext + "\n";
        }

        RightTrans.Find("Now/Scroll View/Viewport").GetComponent<RectTransform>().sizeDelta = new Vector2(200, 76);
        RightTrans.Find("Now/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(754) , lv + "/" + lv_max);
        RightTrans.Find("Now/Scroll View/Viewport/Content/Text").GetComponent<Text>().text = str;
        RightTrans.Find("Now/Hint").GetComponent<Text>().text =string.Format(DescFormat.GetWorldStockDesc(746),ThisStrengthenAttrib.AdvancedLv,ThisStrengthenAttrib.StrengthenLv);
        RightTrans.Find("Now/Limit").GetComponent<Text>().text =DescFormat.GetWorldStockDesc(757) + "=" + (ThisStrengthenAttrib.AdvancedLv + 1) * 20;

        RightTrans.Find("Next/Scroll View/Viewport").GetComponent<RectTransform>().sizeDelta = new Vector2(200, 76);
        RightTrans.Find("Next/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(759),lvNext + "/" + lv_max);
        RightTrans.Find("Next/Scroll View/Viewport/Content/Text").GetComponent<Text>().text = strNext;
        RightTrans.Find("Next/Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(747),StrengthenMoudle.GetAdvancedLvMax(2, ClickEquipID), StrengthenMoudle.GetStrengthenLvMax(2, ClickEquipID));
        // The next stage's ceiling is (AdvancedLv+2)*20 capped at the maximum: AdvancedLv 1 gives
        // 60, or the maximum if that is lower.
        int LimitNext = (ThisStrengthenAttrib.AdvancedLv + 2) * 20;
        if (LimitNext > StrengthenMoudle.GetStrengthenLvMax(2, ClickEquipID)) {
            LimitNext = StrengthenMoudle.GetStrengthenLvMax(2, ClickEquipID);
        }
        RightTrans.Find("Next/Limit").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(757) + "=" + LimitNext;

        RightTrans.Find("MaterialTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(755);
        Transform trans = RightTrans.Find("Material");
        trans.Find("Special").gameObject.SetActive(false);


        RightTrans.Find("Max").GetComponent<Text>().text=string.Empty;
        trans.gameObject.SetActive(true);
        int[] type = pet_strengthen_def.strengthen_grade_material_type;
        int[] id = pet_strengthen_def.strengthen_grade_material_id;
        int oft = -75 * (type.Length - 1);

        // Records which numbered slot the type 103 entry would have taken so that slot can be
        // hidden after the loop.
        int specialIdx = -1;

        for (int i = 0; i < type.Length; i++) {
            // Type 103 entries are not backpack items. They are drawn in the "Special" slot and
            // counted against PutMaterialNum instead of the backpack.
            if (type[i] != 103) {
                Transform t = trans.Find(string.Empty + i);
                t.gameObject.SetActive(true);
                t.localPosition = new Vector3(oft + 150 * i, t.localPosition.y);

                // Advance costs use the current AdvancedLv in the same quadratic form as
                // strengthen costs.
                int num = (int)(pet_strengthen_def.strengthen_grade_material_num1[i] * lv * lv +
                                    pet_strengthen_def.strengthen_grade_material_num2[i] * lv +
                                    pet_strengthen_def.strengthen_grade_material_num3[i]);
                int haveNum = BackpackModule.GetPropNum(type[i], id[i]);
                string numTex = string.Empty;
                if (haveNum >= num) {
                    numTex = haveNum + "/" + num;
                }
                else {
                    numTex = "<color=#ab0e0e>" + haveNum + "/" + num + "</color>";
                    IsHaveUpliftedMaterial = false;
                }

                t.Find("Name").GetComponent<Text>().text =  PropModule.GetPropName(type[i], id[i]);
                t.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(type[i], id[i]);
                t.Find("Num").GetComponent<Text>().text = numTex;
            }
            else {
                specialIdx = i;
                AdvanceEquipID = id[i];
                Transform t = trans.Find("Special");
                t.gameObject.SetActive(true);
                t.localPosition = new Vector3(oft + 150 * i, t.localPosition.y);
                // Stored in a field because the chooser popup and the put-in handlers compare
                // against it later.
                NeedPutInNum = (int)(pet_strengthen_def.strengthen_grade_material_num1[i] * lv * lv +
                                    pet_strengthen_def.strengthen_grade_material_num2[i] * lv +
                                    pet_strengthen_def.strengthen_grade_material_num3[i]);
                int haveNum = ThisStrengthenAttrib.PutMaterialNum;
                string numTex =string.Empty;
                if (NeedPutInNum > haveNum) {
                    numTex = "<color=#ab0e0e>" + ThisStrengthenAttrib.PutMaterialNum + "/" + NeedPutInNum + "</color>";
                    IsPutInAdvanceMaterial = false;
                }
                else {
                    numTex = "<color=#ab0e0e>" + ThisStrengthenAttrib.PutMaterialNum + "/" + NeedPutInNum + "</color>";
                    IsPutInAdvanceMaterial = true;
                }

                t.Find("Name").GetComponent<Text>().text = PropModule.GetPropName(type[i], id[i]);
                t.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(type[i], id[i]);
                t.Find("Num").GetComponent<Text>().text = numTex;
            }

        }

        for (int i = type.Length; i < 3; i++) {
            trans.Find(string.Empty + i).gameObject.SetActive(false);
        }
        // The Special slot sits at the same position, so the numbered slot with the same index is
        // switched off to avoid drawing two items there.
        if (specialIdx >= 0) {
            trans.Find(string.Empty + specialIdx).gameObject.SetActive(false);
        }
        RightTrans.Find("Uplifted/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(756);
    }

    /// <summary>
    /// 初始化获取材料界面
    /// </summary>
    private void InitTraitRaiseUITrans() {
        // Shows the popup and fills its two rows from mall_function_id[0] and [1] of the selected
        // row; each name is followed by the price in brackets.
        TraitRaiseUITrans.gameObject.SetActive(true);
        TraitRaiseUITrans.Find("Title").GetComponent<Text>().text =DescFormat.GetWorldStockDesc(742);

        system_mall_function_def system = system_mall_function_def.Get(pet_strengthen_def.mall_function_id[0]);
        TraitRaiseUITrans.Find("List/0/Name").GetComponent<Text>().text = DescFormat.GetDesc(system.name) + "(" + system.price + DescFormat.GetWorldStockDesc(446) + ")";
        TraitRaiseUITrans.Find("List/0/Desc").GetComponent<Text>().text = DescFormat.GetDesc(system.desc);
        system = system_mall_function_def.Get(pet_strengthen_def.mall_function_id[1]);
        TraitRaiseUITrans.Find("List/1/Name").GetComponent<Text>().text = DescFormat.GetDesc(system.name) + "(" + system.price + DescFormat.GetWorldStockDesc(446) + ")";
        TraitRaiseUITrans.Find("List/1/Desc").GetComponent<Text>().text = DescFormat.GetDesc(system.desc);

        TraitRaiseUITrans.Find("True/Text").GetComponent<Text>().text =DescFormat.GetWorldStockDesc(111);
        TraitRaiseUITrans.Find("List/0/GoShop/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(464);
        TraitRaiseUITrans.Find("List/1/GoShop/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(464);
    }

    #region Button点击事件
    /// <summary>
    /// 点击确定关闭获取材料界面
    /// </summary>
    private void OnClickTraitRaiseUITrueBtn() {
        // Shared by the popup's "True" and "Ret" buttons, so both simply hide it.
        TraitRaiseUITrans.gameObject.SetActive(false);
    }
    /// <summary>
    /// 点击获取材料界面中的"前往商店"，关闭获取材料界面
    /// </summary>
    private void OnClickTraitRaiseUIGoShopBtn() {
        // Hides the popup before opening the shop panel and initialising it with (2, 2).
        TraitRaiseUITrans.gameObject.SetActive(false);
        LoadPanel.AddPanel("ShopPanel");
        ShopPanel.Me.Init(2, 2);
    }

    private void OnClickRetBtn() {
        LoadPanel.ClosePanel(this.name);
    }
    //点击切换宠物圣羽界面
    public void OnClickTips(GameObject btn) {
        // Resetting to zero makes InitLeft select the first displayed entry of the new tab.
        ClickEquipID = 0;
        // The clicked tab's GameObject name must be its index, "1" to "3".
        ClickTipIndex = int.Parse(btn.name);
        Init();
        SetTopTagsImage();
    }
    //点击切换物品
    public void OnClickPetItem(GameObject btn) {
        //先将之前选中的背景消除
        btn.transform.parent.parent.Find(ClickEquipID + "/Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("ExClick_1");
        btn.transform.parent.parent.Find(ClickEquipID + "/Image").GetComponent<Image>().SetNativeSize();
        // The new id comes from the clicked button's parent row name; only the right side is
        // rebuilt, so the left list stays as it is.
        ClickEquipID = int.Parse(btn.transform.parent.name);

        btn.transform.GetComponent<Image>().sprite = LoadSprite.GetCommen("ExClick_2");
        btn.transform.GetComponent<Image>().SetNativeSize();
        InitRight();
    }

    //点击强化按钮
    private void OnClickUpliftedBtn() {
        // Checks run in order: maxed, then backpack materials, then (for advances) pets put in;
        // each failure shows a hint and changes nothing.
        if (UIState != 3) {
            if (IsHaveUpliftedMaterial) {
                // Cleared before spending; the InitRight call at the end sets it again from the
                // backpack.
                IsHaveUpliftedMaterial = false;
                if (UIState == 1) {   //普通强化
                    int[] type = pet_strengthen_def.strengthen_material_type;
                    int[] id = pet_strengthen_def.strengthen_material_id;

                    // Costs are computed at the level before the increment, matching the amounts
                    // InitStrengthen displayed.
                    for (int i = 0; i < type.Length; i++) {
                        int num = (int)(pet_strengthen_def.strengthen_material_num1[i] * ThisStrengthenAttrib.StrengthenLv * ThisStrengthenAttrib.StrengthenLv +
                                            pet_strengthen_def.strengthen_material_num2[i] * ThisStrengthenAttrib.StrengthenLv +
                                            pet_strengthen_def.strengthen_material_num3[i]);
                        BackpackModule.DeleteProp(type[i], id[i], num);
                    }
                    ThisStrengthenAttrib.StrengthenLv += 1;
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(768));
                } else {  //进阶强化
                    if (IsPutInAdvanceMaterial) {
                        int[] type = pet_strengthen_def.strengthen_grade_material_type;
                        int[] id = pet_strengthen_def.strengthen_grade_material_id;
                        for (int i = 0; i < type.Length; i++) {
                            // Only entries of type 1 are taken from the backpack here; the type
                            // 103 requirement is settled by PutMaterialNum, which is reset once
                            // the advance succeeds.
                            if (type[i] == 1)  {
                                int lv = ThisStrengthenAttrib.AdvancedLv;
                                int num = (int)(pet_strengthen_def.strengthen_grade_material_num1[i] * lv * lv +
                                    pet_strengthen_def.strengthen_grade_material_num2[i] * lv +
                                    pet_strengthen_def.strengthen_grade_material_num3[i]);
                                BackpackModule.DeleteProp(type[i], id[i], num);
                            }
                        }
                        ThisStrengthenAttrib.AdvancedLv += 1;
                        ThisStrengthenAttrib.PutMaterialNum = 0;
                        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(769));
                    }
                    else {
                        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
                    }
                }
                // Recomputes UIState, levels and material flags after a strengthen or advance
                // attempt.
                InitRight();
            }
            else {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
            }
        }
        else {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(753));
        }
    }

    /// <summary>
    /// 获取材料
    /// </summary>
    private void OnClickTraitRaiseBtn() {
        InitTraitRaiseUITrans();
    }

    /// <summary>
    /// 点击进阶材料放入框
    /// </summary>
    public void OnClickAdviceMateralBtn() {
        // Opens the chooser only while fewer pets have been put in than the advance needs.
        if (NeedPutInNum > ThisStrengthenAttrib.PutMaterialNum) {
            InitChooseMaterialUITrans();
        }
    }

    /// <summary>
    /// 点击升级材料，弹出物品详细信息
    /// </summary>
    /// <param name="btn"></param>
    public void OnClickUpliftedMaterialIcon(GameObject btn) {
        // The clicked icon's parent is a numbered slot, so its name is the material index. In
        // states other than 1 the grade columns are read, with the count computed from AdvancedLv.
        int idx = int.Parse(btn.transform.parent.name);
        int type = 0;
        int id = 0;
        int num = 0;
        if (UIState == 1) {
            type = pet_strengthen_def.strengthen_material_type[idx];
            id = pet_strengthen_def.strengthen_material_id[idx];
            num = (int)(pet_strengthen_def.strengthen_material_num1[idx] * ThisStrengthenAttrib.StrengthenLv * ThisStrengthenAttrib.StrengthenLv +
                                       pet_strengthen_def.strengthen_material_num2[idx] * ThisStrengthenAttrib.StrengthenLv +
                                       pet_strengthen_def.strengthen_material_num3[idx]);
        }
        else {
            type = pet_strengthen_def.strengthen_grade_material_type[idx];
            id = pet_strengthen_def.strengthen_grade_material_id[idx];
            int lv = ThisStrengthenAttrib.AdvancedLv;
            num = (int)(pet_strengthen_def.strengthen_grade_material_num1[idx] * lv * lv +
                                pet_strengthen_def.strengthen_grade_material_num2[idx] * lv +
                                pet_strengthen_def.strengthen_grade_material_num3[idx]);
        }
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(type, id, num, false, null, null, false);
    }
    #endregion

    /// <summary>
    /// 初始化选择材料界面
    /// </summary>
    private void InitChooseMaterialUITrans() {
        // Drops any earlier unconfirmed picks, so the count restarts at 0 each time the chooser
        // opens.
        PutInMaterialIndex.Clear();

        ChooseMaterialUITrans.gameObject.SetActive(true);
        ChooseMaterialUITrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(780);

        // Shows picks so far against the pets still missing: need 5 with 3 already put in reads
        // 0/2.
        ChooseMaterialUITrans.Find("NeedNum").GetComponent<Text>().text =DescFormat.GetWorldStockDesc(779)+ PutInMaterialIndex.Count + "/" + (NeedPutInNum - ThisStrengthenAttrib.PutMaterialNum);
        ChooseMaterialUITrans.Find("True/Text").GetComponent<Text>().text =DescFormat.GetWorldStockDesc(111);
        ChooseMaterialUITrans.Find("AutomaticityChoose/Text").GetComponent<Text>().text =DescFormat.GetWorldStockDesc(782);

        Transform item = ChooseMaterialUITrans.Find("Item");
        Transform content = ChooseMaterialUITrans.Find("Scroll View/Viewport/Content");
        DeleteNoUsePanel.DeleteChild(content, string.Empty);
        item.gameObject.SetActive(true);

        pet_def pet_def = CSV.pet_def.Get(AdvanceEquipID);

        List<Pet> AID_Material = PlayerData.Me.GetPetHouse();
        List<int> usePetList = new List<int>();
        // Collects indices into the pet house list for pets whose ID matches the advance material.
        for (int i = 0; i < AID_Material.Count; i++) {
            if (AID_Material[i].ID == AdvanceEquipID) {
                usePetList.Add(i);
            }
        }

        if (usePetList.Count > 0) {
            ChooseMaterialUITrans.Find("Null").GetComponent<Text>().text = string.Empty;
            // Exchange sort by FoodValue ascending, so the pets with the least food appear first.
            for (int i = 0; i < usePetList.Count; i++) {
                for (int j = i; j < usePetList.Count; j++) {
                    Pet pet1 = AID_Material[usePetList[i]];
                    Pet pet2 = AID_Material[usePetList[j]];
                    if (pet2.FoodValue < pet1.FoodValue) {
                        int t = usePetList[j];
                        usePetList[j] = usePetList[i];
                        usePetList[i] = t;
                    }
                }
            }
            for (int i = 0; i < usePetList.Count; i++) {
                Transform trans = GameObject.Instantiate(item);
                trans.SetParent(content);
                trans.localScale = Vector3.one;
                // Each row is named with its pet house index, which the selection handlers parse
                // back into PutInMaterialIndex.
                trans.name = string.Empty + usePetList[i];
                trans.GetComponent<Image>().sprite = LoadSprite.GetUnitIcon(string.Empty +  CSV.pet_def.Get(AdvanceEquipID).res_id);
                // Shows fullness as a percentage: FoodValue 30 against food_load 40 displays 75%.
                trans.Find("Text").GetComponent<Text>().text = (int)(AID_Material[usePetList[i]].FoodValue *1.0f / pet_def.food_load * 100) + "%";
            }
        }
        else {
            ChooseMaterialUITrans.Find("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(781);
        }
        item.gameObject.SetActive(false);

    }

    /// <summary>
    /// 点击选择需要放于进阶材料放入框中的装备
    /// </summary>
    public void OnClickAutomaticityChoose() {

        // Marks unmarked rows in display order, lowest FoodValue first, until picks match the pets
        // still needed; rows already marked are skipped and left as they are.
        Transform content = ChooseMaterialUITrans.Find("Scroll View/Viewport/Content");
        for (int i = 0; i < content.childCount; i++) {
            if (PutInMaterialIndex.Count < NeedPutInNum - ThisStrengthenAttrib.PutMaterialNum && !content.GetChild(i).Find("Image").gameObject.activeSelf) {
                Transform t = content.GetChild(i);
                t.Find("Image").gameObject.SetActive(true);
                PutInMaterialIndex.Add(int.Parse(t.name));
            }
        }
        ChooseMaterialUITrans.Find("NeedNum").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(779)+ PutInMaterialIndex.Count + "/" + (NeedPutInNum - ThisStrengthenAttrib.PutMaterialNum);
    }

    /// <summary>
    /// 点击确定，取消界面，将选择的宠物拿掉
    /// </summary>
    public void OnClickChoose() {

        // Confirming adds the picks to PutMaterialNum and removes those pets from the pet house.
        ThisStrengthenAttrib.PutMaterialNum += PutInMaterialIndex.Count;
        List<Pet> AID_Material = PlayerData.Me.GetPetHouse();
        // Indices are removed from the highest down, so earlier removals do not shift later ones:
        // picks [2, 5] remove 5 first, then 2.
        PutInMaterialIndex.Sort();
        for (int i = PutInMaterialIndex.Count - 1; i >= 0; i--) {
            AID_Material.RemoveAt(PutInMaterialIndex[i]);
        }
        PutInMaterialIndex.Clear();
        // Only an exact match with NeedPutInNum sets the flag here; InitRight then recalculates
        // the rest of the state.
        if (ThisStrengthenAttrib.PutMaterialNum == NeedPutInNum) {
            IsPutInAdvanceMaterial = true;
        }
        ChooseMaterialUITrans.gameObject.SetActive(false);
        // Both sides are rebuilt because the left list shows pet counts that the removals just
        // changed.
        InitLeft();
        InitRight();
    }

    /// <summary>
    /// Closing this way discards nothing; the picks stay in PutInMaterialIndex until
    /// InitChooseMaterialUITrans clears them.
    /// </summary>
    public void OnCloseChooseMaterialUITrans() {
        ChooseMaterialUITrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击进阶材料放入框中的装备
    /// </summary>
    /// <param name="btn"></param>
    public void OnClickAdvanceMaterialItem(GameObject btn) {
        // The row's "Image" child is its selection mark; clicking toggles it, and a new pick is
        // only allowed while picks are fewer than the pets still needed.
        if (btn.transform.Find("Image").gameObject.activeSelf) {
            btn.transform.Find("Image").gameObject.SetActive(false);
            PutInMaterialIndex.Remove(int.Parse(btn.name));
        }
        else {
            if ((NeedPutInNum - ThisStrengthenAttrib.PutMaterialNum) > PutInMaterialIndex.Count) {
                btn.transform.Find("Image").gameObject.SetActive(true);
                PutInMaterialIndex.Add(int.Parse(btn.name));
            }
        }
        ChooseMaterialUITrans.Find("NeedNum").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(779)+ PutInMaterialIndex.Count + "/" + (NeedPutInNum - ThisStrengthenAttrib.PutMaterialNum);
    }

    void Update() {

    }
}
