/*
 * Shows an exchange shop for one map widget: Init reads the widget's event row to get a shop ID,
 * lists that shop's displayed offers on the left, and shows the selected offer's details on the
 * right and its required materials below. The selected offer is held in clickTabID, which every
 * refresh method reads. SeExNum turns the offer's limit and the widget's ShopBuyTimes into
 * ExMaxNum. InitMaterial sets IsCanEx, which gates OnClickEx. An exchange adds the reward, removes
 * the materials, records the purchase in ShopBuyTimes and refreshes the limit. Awake must cache
 * the child references before Init runs, and InitLeft must run before the other Init steps because
 * it picks the first selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class WalkerBusinessmanPanel : MonoBehaviour
{
    static WalkerBusinessmanPanel ms_me; 

    /// <summary>
    /// Returns the instance whose Awake ran last; Awake overwrites it each time.
    /// </summary>
    public static WalkerBusinessmanPanel Me
    {
        get
        {
            return ms_me;
        }
    }
    
    void Awake()
    {
        // Child lookups go by fixed paths; if a path is missing, Find returns null and the
        // GetComponent call on it fails.
        ms_me = this;
        RightTrans = transform.Find("Right");
        MaterialTrans = transform.Find("Material");
        ExBtn = transform.Find("Button").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        ExInput = transform.Find("Num/InputField").GetComponent<InputField>();
        TitleText = transform.Find("Title").GetComponent<Text>();
        PropItemTrans = transform.Find("PropItem");
        ContentTrans = transform.Find("Left/Viewport/Content");
    }
    
    void Start()
    {
        ExBtn.onClick.AddListener(OnClickEx);
        RetBtn.onClick.AddListener(OnClickRet);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(MapWidgetNature info)
    {
        ThisMapWidget = info;

        CSV.part_respond_event_def def = CSV.part_respond_event_def.Get(ThisMapWidget.ID);
        TitleText.text = DescFormat.GetDesc(def.name);
        ExBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(222);

        // The event row's first parameter picks which exchange rows belong to this panel; InitLeft
        // compares it with exchange_normal_id.
        ShopID = (int)def.type_para1;

        InitLeft();
        InitRight();
        InitMaterial();
    }

    void InitLeft()
    {
        // Adds a list entry for every row that is displayed and belongs to this shop. The first
        // such row becomes the selection only while clickTabID is still 0. CloneItem runs after
        // that check, so the first entry gets the highlighted sprite.
        foreach (var I in CSV.part_respond_exchange_normal.ms_table)
        {
            if (I.Value.is_display == 1 && I.Value.exchange_normal_id == ShopID)
            {
                if (clickTabID == 0)
                {
                    clickTabID = I.Value.id;
                    SeExNum();
                }

                CloneItem(I.Value.id);
            }
        }
    }

    /// <summary>
    /// The limit is the offer's total count minus what this widget has already bought, keyed by the
    /// offer ID as a string. Example: a limit of 5 with 3 bought gives 2; with 7 bought, it gives
    /// -2, which is clamped to 0.
    /// </summary>
    void SeExNum()
    {
        CSV.part_respond_exchange_normal def = CSV.part_respond_exchange_normal.Get(clickTabID);

        ExMaxNum = def.exchange_normal_time;

        // A negative table limit is replaced by a cap of 100000000, so quantity input and
        // OnClickEx still have an upper bound, and the label shows a fixed text instead of a
        // number.
        if (ExMaxNum < 0)
        {
            ExMaxNum = 100000000;

            transform.Find("Num/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(224) + DescFormat.GetWorldStockDesc(659);
        }
        else
        {
            if (ThisMapWidget.ShopBuyTimes.ContainsKey("" + clickTabID) == true)
                ExMaxNum -= ThisMapWidget.ShopBuyTimes[""+clickTabID];

            if (ExMaxNum < 0)
                ExMaxNum = 0;

            transform.Find("Num/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(224) + ExMaxNum;
        }
    }

    /// <summary>
    /// 克隆物品
    /// </summary>
    void CloneItem(int TabID)
    {
        // The clone is named after its offer ID, so OnClickPropItem can parse the ID back from the
        // name and find the highlighted entry by name.
        Transform item = Instantiate(PropItemTrans);
        item.gameObject.SetActive(true);
        item.SetParent(ContentTrans);
        // SetParent keeps the world transform by default, so the scale is set back to one under
        // the content.
        item.localScale = Vector3.one;
        item.name = "" + TabID;

        CSV.part_respond_exchange_normal def = CSV.part_respond_exchange_normal.Get(TabID);

        item.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(def.reward_auxiliary_type, def.reward_auxiliary_id);
        item.Find("Name").GetComponent<Text>().text = PropModule.GetPropName(def.reward_auxiliary_type, def.reward_auxiliary_id);
        item.Find("Type").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(221) + PropModule.GetPropTypeDesc(def.reward_auxiliary_type);

        // Pet rewards get their pet type appended in brackets after the type text.
        if (def.reward_auxiliary_type == (int)Drop.Pet)
        {
            Text memo = item.Find("Type").GetComponent<Text>();

            memo.text += "(" + DescFormat.GetDesc(PetData.GetPetTypeDesc(def.reward_auxiliary_id)) + ")";
        }

        if (TabID == clickTabID)
            item.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("ExClick_2");
        else
            item.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("ExClick_1");

        item.Find("Image").GetComponent<Image>().SetNativeSize();
    }

    /// <summary>
    /// 右侧描述
    /// </summary>
    void InitRight()
    {
        // Each new selection sets the quantity back to 1. The reward type, ID and per-exchange
        // amount are cached here for OnClickEx.
        ExNum = 1;
        ExInput.text = "" + ExNum;


        CSV.part_respond_exchange_normal def = CSV.part_respond_exchange_normal.Get(clickTabID);
        propType = def.reward_auxiliary_type;
        propID = def.reward_auxiliary_id;
        propNum = def.reward_auxiliary_num;

        // The five listed type codes use the attribute layout in InitRight_2; every other type
        // uses the text description in InitRight_1.
        if (propType != 103 &&
            propType != 300 &&
            propType != 301 &&
            propType != 302 &&
            propType != 303)

            InitRight_1();
        else
            InitRight_2();
    }

    void InitRight_1()
    {
        RightTrans.Find("1").gameObject.SetActive(true);
        RightTrans.Find("2").gameObject.SetActive(false);

        Text desc = RightTrans.Find("1/Scroll View/Viewport/Content/Text").GetComponent<Text>();

        if (propType == 102)
        {
            string str = "";

            // Type 102 lists attribute IDs 1 through 35 whose value is above zero, each followed
            // by a separator line and then the plain description.
            for (int i = 1; i <= 35; i++)
            {
                float val = PropModule.GetEquipAttrib(propID, i);

                if (val > 0)
                    str += DescFormat.GetDesc(CSV.role_attribute_def.Get(i).attribute_name) + "  <color=#ab0e0e>+" + val + "</color>\n";
            }
            str += "----------------------------";

            desc.text = str + "\n";
            desc.text += PropModule.GetPropDesc(propType, propID); 
        }
        else
        {
            desc.text = PropModule.GetPropDesc(propType, propID);


            if (propType == 100)
            {
                desc.text += "\n\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(113) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetDesc(CSV.food_def.Get(propID).food_function_desc) + "</color>";
            }
            else if(propType == 101)
            {
                desc.text += "\n\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(113) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetDesc(CSV.drug_def.Get(propID).drug_function_desc) + "</color>";
            }
            else if(propType == 3)
            {
                // For type 3, the first parameter of the item row is a monster ID. When it is
                // zero, a fixed fallback text is shown instead of a monster name.
                int monsterID = (int)CSV.item_auxiliary_def.Get(propID).type_para1;

                if(monsterID != 0)
                    desc.text += "\n\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(97) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetDesc(CSV.monster_def.Get(monsterID).monster_name) + "</color>";
                else
                    desc.text += "\n\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(97) + DescFormat.GetWorldStockDesc(45) + DescFormat.GetWorldStockDesc(98) + "</color>";
            }
        }
    }

    /// <summary>
    /// GetAttribNumDesc
    /// </summary>
    string GetAttribNumDesc(int AttribID)
    {
        float val = 0;

        // Pets read their base attributes; any other type that reaches InitRight_2 is read as a
        // defensive building.
        if(propType == (int)Drop.Pet)
            val = PetData.GetBaseAttrib(propID, AttribID);
        else
            val = DefendBuildModule.GetDefendBuildAttrib(propID, AttribID);

           
        return DescFormat.GetDesc(CSV.role_attribute_def.Get(AttribID).attribute_name) + DescFormat.GetWorldStockDesc(45) + val;
    }

    /// <summary>
    /// 攻击方案
    /// </summary>
    string GetAttType()
    {
        int hatk = 0;

        if (propType == (int)Drop.Pet)
            hatk = CSV.pet_def.Get(propID).home_attack_type;
        else
            hatk = CSV.building_def.Get(propID).home_attack_type;

        // Attack type 1 and 2 map to their own texts; any other value, including 0, falls through
        // to the third text.
        if (hatk == 1)
            return DescFormat.GetWorldStockDesc(86);
        else if (hatk == 2)
            return DescFormat.GetWorldStockDesc(87);

        return DescFormat.GetWorldStockDesc(88);
    }

    /// <summary>
    /// 宠物、防御
    /// </summary>
    void InitRight_2()
    {
        RightTrans.Find("1").gameObject.SetActive(false);
        RightTrans.Find("2").gameObject.SetActive(true);

        Transform trans = RightTrans.Find("2/Scroll View/Viewport/Content");

        // Slots are fixed: Normal 1 to 11 show attributes 4 to 14, Top 1 to 8 show attributes 15
        // to 25, and Top 3, 5 and 7 also show the hero's attributes 18, 21 and 24.
        trans.Find("Normal/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(66);
        trans.Find("Normal/1").GetComponent<Text>().text = GetAttribNumDesc(4);
        trans.Find("Normal/2").GetComponent<Text>().text = GetAttribNumDesc(5);
        trans.Find("Normal/3").GetComponent<Text>().text = GetAttribNumDesc(6);
        trans.Find("Normal/4").GetComponent<Text>().text = GetAttribNumDesc(7);
        trans.Find("Normal/5").GetComponent<Text>().text = GetAttribNumDesc(8);
        trans.Find("Normal/6").GetComponent<Text>().text = GetAttribNumDesc(9);
        trans.Find("Normal/7").GetComponent<Text>().text = GetAttribNumDesc(10);
        trans.Find("Normal/8").GetComponent<Text>().text = GetAttribNumDesc(11);
        trans.Find("Normal/9").GetComponent<Text>().text = GetAttribNumDesc(12);
        trans.Find("Normal/10").GetComponent<Text>().text = GetAttribNumDesc(13);
        trans.Find("Normal/11").GetComponent<Text>().text = GetAttribNumDesc(14);

        trans.Find("Top/Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(67);
        trans.Find("Top/1").GetComponent<Text>().text = GetAttribNumDesc(15);
        trans.Find("Top/2").GetComponent<Text>().text = GetAttribNumDesc(16);
        trans.Find("Top/3").GetComponent<Text>().text = GetAttribNumDesc(17) + DescFormat.GetWorldStockDesc(49) + Hero.GetHeroAttrib(18) + DescFormat.GetWorldStockDesc(83) + DescFormat.GetWorldStockDesc(50);
        trans.Find("Top/4").GetComponent<Text>().text = GetAttribNumDesc(19);
        trans.Find("Top/5").GetComponent<Text>().text = GetAttribNumDesc(20) + DescFormat.GetWorldStockDesc(49) + Hero.GetHeroAttrib(21) + DescFormat.GetWorldStockDesc(83) + DescFormat.GetWorldStockDesc(50);
        trans.Find("Top/6").GetComponent<Text>().text = GetAttribNumDesc(22);
        trans.Find("Top/7").GetComponent<Text>().text = GetAttribNumDesc(23) + DescFormat.GetWorldStockDesc(49) + Hero.GetHeroAttrib(24) + DescFormat.GetWorldStockDesc(83) + DescFormat.GetWorldStockDesc(50);
        trans.Find("Top/8").GetComponent<Text>().text = GetAttribNumDesc(25);

        trans.Find("Home/1").GetComponent<Text>().text = GetAttribNumDesc(1);
        trans.Find("Home/2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(76) + DescFormat.GetWorldStockDesc(45) + GetAttType();
        trans.Find("Home/3").GetComponent<Text>().text = GetAttribNumDesc(35);
        trans.Find("Home/4").GetComponent<Text>().text = GetAttribNumDesc(34);

        trans.Find("Desc").GetComponent<Text>().text = PropModule.GetPropDesc(propType, propID);
    }

    /// <summary>
    /// 初始化材料显示
    /// </summary>
    void InitMaterial()
    {
        // IsCanEx starts as true and is cleared if any material falls short, so it always reflects
        // the current ExNum.
        IsCanEx = true;

        CSV.part_respond_exchange_normal def = CSV.part_respond_exchange_normal.Get(clickTabID);


        MaterialTrans.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(220) + DescFormat.GetWorldStockDesc(866);

        // If the first need type is 0, the offer has no materials: the slots are left unchanged
        // and IsCanEx stays true.
        if (def.need_auxiliary_type[0] != 0)
        {
            for (int i = 0; i < def.need_auxiliary_type.Length; i++)
            {
                MaterialTrans.Find("" + (i + 1)).gameObject.SetActive(true);
                MaterialTrans.Find("" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(def.need_auxiliary_type[i], def.need_auxiliary_id[i]);
                MaterialTrans.Find("" + (i + 1) + "/Name").GetComponent<Text>().text = PropModule.GetPropName(def.need_auxiliary_type[i], def.need_auxiliary_id[i]);

                int hasNum = BackpackModule.GetPropNum(def.need_auxiliary_type[i], def.need_auxiliary_id[i]);
                // The product is taken as a long so large quantities do not overflow an int.
                // Example: 50000 per exchange times 100000 is 5000000000.
                long needNum = (long)def.need_auxiliary_num[i] * ExNum;

                if (needNum > hasNum)
                {
                    IsCanEx = false;
                    MaterialTrans.Find("" + (i + 1) + "/Num").GetComponent<Text>().text = "<color=#ab0e0e>" + hasNum + "/" + needNum + "</color>";
                }
                else
                    MaterialTrans.Find("" + (i + 1) + "/Num").GetComponent<Text>().text = hasNum + "/" + needNum; 
            }

            // Hides the unused slots up to slot 3. A row with more than three materials would look
            // for slot 4 above.
            for (int i = def.need_auxiliary_type.Length; i < 3; i++)
            {
                MaterialTrans.Find("" + (i + 1)).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Add
    /// </summary>
    public void SellAdd()
    {
        // Re-reads the quantity through InputStringFormat with ExMaxNum passed, then recomputes
        // the material counts for the new quantity.
        ExNum = InputStringFormat.Input_Add(ExInput, ExMaxNum);
        InitMaterial();
    }

    /// <summary>
    /// Delete
    /// </summary>
    public void SellDelete()
    {
        ExNum = InputStringFormat.Input_Delete(ExInput, 1);
        InitMaterial();
    }

    /// <summary>
    /// Change
    /// </summary>
    public void SellChange()
    {
        ExNum = InputStringFormat.Input_Change(ExInput, ExMaxNum, 1);
        InitMaterial();
    }

    /// <summary>
    /// 请求兑换
    /// </summary>
    void OnClickEx()
    {
        // A quantity outside 1 to ExMaxNum does nothing and shows no hint.
        if (ExNum > 0 && ExNum <= ExMaxNum)
        {
            if (IsCanEx)
            {
                // Cleared before anything else so the same click cannot run twice. InitMaterial
                // below sets it again from the reduced backpack.
                IsCanEx = false;

                CSV.part_respond_exchange_normal def = CSV.part_respond_exchange_normal.Get(clickTabID);

                // The reward amount is the per-exchange amount times ExNum. Example: 10 per
                // exchange with ExNum 3 gives 30.
                DropModule.AddDropProp(propType, propID, propNum * ExNum);

                TaskbarModule.UpdateTaskbarState_Type3(propType, propID, propNum * ExNum);


                for (int i = 0; i < def.need_auxiliary_type.Length; i++)
                {
                    BackpackModule.DeleteProp(def.need_auxiliary_type[i], def.need_auxiliary_id[i],def.need_auxiliary_num[i]* ExNum);
                }

                InitMaterial();


                // The purchase is recorded before SeExNum, so the shown limit drops by ExNum. The
                // input keeps the same quantity.
                if(ThisMapWidget.ShopBuyTimes.ContainsKey(""+clickTabID)==true)
                    ThisMapWidget.ShopBuyTimes[""+clickTabID]+= ExNum;
                else
                    ThisMapWidget.ShopBuyTimes[""+clickTabID] = ExNum;


                SeExNum();

                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(562)+PropModule.GetPropName(propType, propID)+"*"+ExNum);
            }
            else
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
        }
    }

    /// <summary>
    /// 选择了兑换一个物品
    /// </summary>
    public void OnClickPropItem(GameObject btn)
    {
        // The old selection is un-highlighted while clickTabID still holds its ID; the order
        // matters. btn's parent is the cloned item, and its parent is the list content.
        btn.transform.parent.parent.Find("" + clickTabID + "/Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("ExClick_1");
        btn.transform.parent.parent.Find("" + clickTabID + "/Image").GetComponent<Image>().SetNativeSize();

        // The item's name is the offer ID set in CloneItem.
        clickTabID = int.Parse(btn.transform.parent.name);

        btn.GetComponent<Image>().sprite = LoadSprite.GetCommen("ExClick_2");
        btn.GetComponent<Image>().SetNativeSize();


        SeExNum();

        InitRight();
        InitMaterial();
    }

    public void OnClickMaterial(GameObject btn)
    {
        CSV.part_respond_exchange_normal def = CSV.part_respond_exchange_normal.Get(clickTabID);

        // Material slots are named 1 to 3, so index 0 to 2 lines up with the need arrays.
        int index = int.Parse(btn.name) - 1;

        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(def.need_auxiliary_type[index], def.need_auxiliary_id[index], def.need_auxiliary_num[index], false, null, null, false);
    }

    /// <summary>
    /// 退出
    /// </summary>
    void OnClickRet()
    {
        // Closes the panel by its GameObject name.
        LoadPanel.ClosePanel(name);
    }

    void Update()
    {

    }




    Transform RightTrans;
    Transform MaterialTrans;
    Transform PropItemTrans;
    Transform ContentTrans;

    /// <summary>
    /// The quantity chosen for one exchange, and the remaining number this widget may still
    /// exchange for the selected offer.
    /// </summary>
    int ExNum;
    int ExMaxNum;

    Text TitleText;
    InputField ExInput;

    Button ExBtn;
    Button RetBtn;

    MapWidgetNature ThisMapWidget;


    int ShopID;

    int clickTabID;

    int propType;
    int propID;
    int propNum;
    bool IsCanEx=true;
}
