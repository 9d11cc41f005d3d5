/*
 * Runs a smelter screen over the player's shared MeltingCasting progress data. Fuel and EnergyNum
 * are stored in tenths of a percent. Every 1000 energy converts into one CanMakeEquipNum. Adding
 * fuel spends a prop and raises Fuel. The add-equip sub-view lists smeltable equipment from the
 * backpack, lets the player toggle items into ClickPropList and previews the result. OnClickMake
 * then applies the same arithmetic and removes the chosen items from the backpack. GoTo swaps this
 * panel for AnvilPanel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 熔炼界面
/// </summary>
public class MeltingFurnacePanel : MonoBehaviour {

    #region 脚本工具生成的代码
    private Text TitleText; //title_text
    private Button RetBtn;  //ret_Btn
    private Text SliderTitleText;   //slider_title_text
    private Image SliderImage;  //slider_image
    private Text FuelNum;   //fuel_num
    private Button GoToBtn; //goto_Btn
    private Button AddFuelBtn;  //add_fuel_Btn
    private Button AddEquipBtn; //add_equip_Btn
    private Transform AddEquipUI;   //add_equip_UI
    private Text HintText;  //hint_text
    #endregion

    /// <summary>
    /// Holds references to PropInfo entries in the backpack list. Contains and Remove work on these
    /// same objects when toggling and deleting.
    /// </summary>
    List<PropInfo> ClickPropList = new List<PropInfo>();

    ProgressInfo ThisProgressInfo;

	// Use this for initialization
	void Start () {
        // Fetched first because Init, InitNum and all handlers read and write MeltingCasting
        // through this reference.
        ThisProgressInfo = PlayerData.Me.GetprogressInfo();

        #region 脚本工具生成的代码
        TitleText = transform.Find("Title").GetComponent<Text>();   //title_text
        RetBtn = transform.Find("Ret").GetComponent<Button>();  //ret_Btn
        SliderTitleText = transform.Find("SliderTitle_1").GetComponent<Text>(); //slider_title_text
        SliderImage = transform.Find("Slider_1/Image").GetComponent<Image>();   //slider_image
        FuelNum = transform.Find("FuelNum").GetComponent<Text>();   //fuel_num
        GoToBtn = transform.Find("Button/GoTo").GetComponent<Button>(); //goto_Btn
        AddFuelBtn = transform.Find("Button/AddFuel").GetComponent<Button>();   //add_fuel_Btn
        AddEquipBtn = transform.Find("Button/AddEquip").GetComponent<Button>(); //add_equip_Btn
        AddEquipUI = transform.Find("AddEquipUI");  //add_equip_UI
        HintText = transform.Find("Hint").GetComponent<Text>(); //hint_text
        #endregion

        #region 按钮回调
        GoToBtn.onClick.AddListener(OnClickGoToBtn);
        AddFuelBtn.onClick.AddListener(OnClickAddFuelBtn);
        AddEquipBtn.onClick.AddListener(OnClickAddEquipBtn);
        RetBtn.onClick.AddListener(OnClose);
        #endregion
        #region 初始化
        // The sub-view starts hidden. InitAddEquipUI shows it, and a successful make or
        // OnCloseAddEquipUI hides it.
        AddEquipUI.gameObject.SetActive(false);
        #endregion
        Init();
	}

    #region 初始化
    void Init()
    {
        CSV.smelter_def Smelter = CSV.smelter_def.Get(1);
        TitleText.text = DescFormat.GetWorldStockDesc(1008);
        InitNum();
        GoToBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1013);
        GoToBtn.transform.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1012) + ThisProgressInfo.MeltingCasting.CanMakeEquipNum;
        AddFuelBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1014);
        // The item_cost of smelter row 1 is inserted into the format string of description 1015.
        AddFuelBtn.transform.Find("Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(1015), Smelter.item_cost);
        AddEquipBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1016);
        AddEquipBtn.transform.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1017);
        HintText.text = DescFormat.GetWorldStockDesc(1018);
    }
    #endregion

    #region 数据设置
    void InitNum()
    {
        // Converts tenths to percent. For example, an EnergyNum of 735 shows as 73.5% and fills
        // the bar to 0.735.
        float energyNum = ThisProgressInfo.MeltingCasting.EnergyNum * 1.0f / 10.0f;
        SliderTitleText.text = DescFormat.GetWorldStockDesc(1010) + energyNum  + "%";
        SliderImage.fillAmount = energyNum / 100f;
        FuelNum.text = DescFormat.GetWorldStockDesc(1011) + ThisProgressInfo.MeltingCasting.Fuel * 1.0f / 10.0f + "%";
        // Repeated from Init so the count updates after a make.
        GoToBtn.transform.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1012) + ThisProgressInfo.MeltingCasting.CanMakeEquipNum;
    }

    bool EquipIsShow(int equipID)
    {
        // Scans the whole table and compares each row's id field, so it returns false when no row
        // matches.
        foreach (var item in CSV.smelter_disassemble_def.ms_table)
        {
            if (item.Value.id == equipID)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 设定界面配置
    /// </summary>
    private void InitAddEquipUIHint()
    {
        #region 计算
        // This part only computes a preview. It writes nothing back to MeltingCasting.
        int fuel = ThisProgressInfo.MeltingCasting.Fuel;
        int energyNum = ThisProgressInfo.MeltingCasting.EnergyNum;
        int equipNum = ThisProgressInfo.MeltingCasting.CanMakeEquipNum;
        int fuelNum = 0;
        int energyRise = 0;
        if (ClickPropList.Count > 0)
        {
            for (int i = 0; i < ClickPropList.Count; i++)
            {
                CSV.equipment_def equipment = CSV.equipment_def.Get(ClickPropList[i].ID);
                CSV.smelter_disassemble_def DsDef = CSV.smelter_disassemble_def.Get(ClickPropList[i].ID);
                // Each selected item costs fuel_cost times 10 tenths of fuel.
                fuelNum += DsDef.fuel_cost * 10;
                // Energy scales with remaining durability over the equipment's abrasion value and
                // is truncated per item. For example, energy_raise 20 with durability 50 out of
                // 100 adds (int)(20*0.5*10) = 100, which is 10%.
                energyRise += (int)(DsDef.energy_raise * (ClickPropList[i].Durable * 1.0f / PropModule.GetEquipAbrasion(equipment.id)) * 10);
            }
        }
        int toFuel = fuel - fuelNum;
        int toEnergyNum = energyNum + energyRise;
        // Energy overflow becomes equipment. For example, 950 + 120 = 1070 gives one extra
        // CanMakeEquipNum and leaves 70, which is 7%.
        int eq = toEnergyNum / 1000;
        toEnergyNum %= 1000;
        int toEquipNum = equipNum + eq;
        #endregion

        AddEquipUI.Find("Hint").GetComponent<Text>().text =
            DescFormat.GetWorldStockDesc(1011) + fuel * 1.0 / 10.0 + "%" + "  ==>  " + toFuel * 1.0 / 10.0 + "%" + "\n" +
            DescFormat.GetWorldStockDesc(1010) + energyNum * 1.0 / 10.0 + "%" + "  ==>  " + toEnergyNum * 1.0 / 10.0 + "%" + "\n" +
            DescFormat.GetWorldStockDesc(1011) + equipNum + "  ==>  " + toEquipNum;
    }

    /// <summary>
    /// 添加装备界面
    /// </summary>
    void InitAddEquipUI()
    {
        // Starts each opening with no selection, so the highlights on the rebuilt clones match
        // ClickPropList.
        ClickPropList.Clear();
        AddEquipUI.gameObject.SetActive(true);
        AddEquipUI.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1016);
        #region 设定配置
        InitAddEquipUIHint();
        AddEquipUI.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1022);
        #endregion
        #region 加载装备列表
        Transform Content = AddEquipUI.Find("Scroll View/Viewport/Content");
        Transform EquipItem = AddEquipUI.Find("EquipItem");
        DeleteNoUsePanel.DeleteChild(Content, "");
        // The template is activated before cloning so the clones start active, then deactivated
        // afterwards so the template itself stays hidden.
        EquipItem.gameObject.SetActive(true);
        Backpack backpack = PlayerData.Me.GetbackpackInfo();
        for (int i = 0; i < backpack.PropList.Count; i++)
        {
            // Only props of type 102 that have a smelter_disassemble_def row are listed.
            if (backpack.PropList[i].Type == 102 && EquipIsShow(backpack.PropList[i].ID))
            {
                CSV.equipment_def equipment = CSV.equipment_def.Get(backpack.PropList[i].ID);
                Transform EquipItemClone = Instantiate(EquipItem);
                EquipItemClone.SetParent(Content);
                EquipItemClone.localScale = Vector3.one;
                // Each clone is named after its index in PropList, and OnClickEquipItem parses
                // that index back. The names stay correct only while PropList is unchanged after
                // the list is built.
                EquipItemClone.name = "" + i;
                EquipItemClone.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(102, backpack.PropList[i].ID);
                // Shows truncated durability. For example, 37 out of 50 shows as 74%.
                EquipItemClone.Find("Text").GetComponent<Text>().text = (int)(backpack.PropList[i].Durable * 1.0f / PropModule.GetEquipAbrasion(equipment.id) * 100) + "%";
            }
        }
        EquipItem.gameObject.SetActive(false);
        #endregion
    }
    #endregion
    #region 事件回调

    public void OnClickEquipItem(GameObject Btn)
    {
        // The index comes from the clicked clone's name, as set in InitAddEquipUI.
        int PropInfoIndex = int.Parse(Btn.name);
        PropInfo propInfo = PlayerData.Me.GetbackpackInfo().PropList[PropInfoIndex];
        // The selection toggles, and the clone's "Image" child mirrors whether the item is
        // selected.
        if (ClickPropList.Contains(propInfo))
        {
            ClickPropList.Remove(propInfo);
            Btn.transform.Find("Image").gameObject.SetActive(false);
        }
        else
        {
            ClickPropList.Add(propInfo);
            Btn.transform.Find("Image").gameObject.SetActive(true);
        }
        // The preview is recomputed after each toggle.
        InitAddEquipUIHint();
    }

    public void OnClickMake()
    {
        #region 计算
        int fuel = ThisProgressInfo.MeltingCasting.Fuel;
        int energyNum = ThisProgressInfo.MeltingCasting.EnergyNum;
        int equipNum = ThisProgressInfo.MeltingCasting.CanMakeEquipNum;
        int fuelNum = 0;
        int energyRise = 0;
        // With an empty selection, it shows hint 1028 and changes nothing.
        if (ClickPropList.Count > 0)
        {
            for (int i = 0; i < ClickPropList.Count; i++)
            {
                CSV.equipment_def equipment = CSV.equipment_def.Get(ClickPropList[i].ID);
                CSV.smelter_disassemble_def DsDef = CSV.smelter_disassemble_def.Get(ClickPropList[i].ID);
                fuelNum += DsDef.fuel_cost * 10;
                energyRise += (int)(DsDef.energy_raise * (ClickPropList[i].Durable * 1.0f / PropModule.GetEquipAbrasion(equipment.id)) * 10);
            }
            int toFuel = fuel - fuelNum;
            int toEnergyNum = energyNum + energyRise;
            int eq = toEnergyNum / 1000;
            toEnergyNum %= 1000;
            int toEquipNum = equipNum + eq;
            #endregion

            // The make is allowed only when fuel stays at or above zero. Otherwise hint 1023 is
            // shown and no state changes.
            if (toFuel >= 0)
            {
                ThisProgressInfo.MeltingCasting.Fuel = toFuel;
                ThisProgressInfo.MeltingCasting.EnergyNum = toEnergyNum;
                ThisProgressInfo.MeltingCasting.CanMakeEquipNum = toEquipNum;

                AddEquipUI.gameObject.SetActive(false);

                #region 物品的删除
                Backpack backpack = PlayerData.Me.GetbackpackInfo();
                for (int i = 0; i < ClickPropList.Count; i++)
                {
                    // Removes the items by reference, so the indices in the clone names no longer
                    // match until the sub-view is rebuilt.
                    backpack.PropList.Remove(ClickPropList[i]);
                }
                #endregion
                InitNum();
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1027));

            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1023));
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1028));
        }
    }

    void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    void OnClickGoToBtn()
    {
        // AnvilPanel is added before this panel closes.
        LoadPanel.AddPanel("AnvilPanel");
        LoadPanel.ClosePanel(gameObject);
    }

    void OnClickAddFuelBtn()
    {
        CSV.smelter_def Smelter = CSV.smelter_def.Get(1);
        // The cost is paid from the prop with type 1 and ID 10002.
        int num = BackpackModule.GetPropNum(1, 10002);
        if (num >= Smelter.item_cost)
        {
            // The limit is checked before adding, so a Fuel of 950 plus a fuel_raise of 10 (100
            // tenths) ends at 1050. The prop is deleted after the fuel and display update.
            if (ThisProgressInfo.MeltingCasting.Fuel < 1000)
            {
                ThisProgressInfo.MeltingCasting.Fuel += Smelter.fuel_raise * 10;
                InitNum();
                BackpackModule.DeleteProp(1, 10002, Smelter.item_cost);
            }
            else
            {
                // Shown when Fuel is already at or above 1000.
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1025));
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
        }
    }

    void OnClickAddEquipBtn()
    {
        InitAddEquipUI();
    }

    /// <summary>
    /// Public, and not registered in Start. It hides the sub-view and leaves ClickPropList as it is
    /// until the next InitAddEquipUI.
    /// </summary>
    public void OnCloseAddEquipUI()
    {
        AddEquipUI.gameObject.SetActive(false);
    }
    #endregion
    // Update is called once per frame
    void Update () {
	}
}
