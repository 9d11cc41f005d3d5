/*
 * Lets the player pick a food item of type 100 from the backpack and a quantity to convert into
 * resource value for the current lost-land map. Awake registers the static Me, caches the child
 * widgets and loads the map definition. Init(ResValue) then fills the item list, the selected item
 * and the quantity view. The selection, the amount owned and the cap ClickMaxNum are shared state
 * that the item and quantity handlers update, and each handler ends by calling InitSetNum to
 * redraw the gain. Confirming hands the chosen ID and quantity to ReadjustResourcesPanel.Me and
 * closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class FoodTransmutesPanel : MonoBehaviour {

    private Text TitleText;
    private Transform TopTrans;
    private Transform CenterTrans;
    private Transform SetNumTrans;
    private Button RetBtn;
    private Button FalseBtn;
    private Button TrueBtn;

    private int ClickPropID;
    private int ClickPropNum;
    private int ClickMaxNum;
    private int InputNum;
    private int allResValue;

    private InputField inputField;

    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    private static FoodTransmutesPanel ms_me;

    public static FoodTransmutesPanel Me
    {
        get { return ms_me; }
    }

    private CSV.lostland_map_def lostland_Map_Def;

    private LostLandInfo ThislostLandInfo;

    void Awake()
    {
        ms_me = this;
        ThislostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        lostland_Map_Def = CSV.lostland_map_def.Get(ThislostLandInfo.MapID);
        TitleText = transform.Find("Title").GetComponent<Text>();

        TopTrans = transform.Find("Top");
        CenterTrans = transform.Find("Center");
        SetNumTrans = transform.Find("SetNum");
        inputField = SetNumTrans.Find("InputField").GetComponent<InputField>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        FalseBtn = transform.Find("False").GetComponent<Button>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
    }

	// Use this for initialization
	void Start () {
        RetBtn.onClick.AddListener(OnClose);
        FalseBtn.onClick.AddListener(OnClose);
        TrueBtn.onClick.AddListener(OnClickTrueBtn);
	}

    /// <summary>
    /// allResValue is the resource value before conversion, and GetMaxNum measures the cap against
    /// it. InitTop must run first, because it picks the initial selection that InitCenter and
    /// InitSetNum display.
    /// </summary>
    public void Init(int ResValue)
    {
        allResValue = ResValue;
        TitleText.text = DescFormat.GetWorldStockDesc(1116);
        InitTop();
        InitCenter();
        InitSetNum();
        FalseBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    /// <summary>
    /// Each unit converts to satiation_material_rate * increase_food. Example: with a rate of 0.5
    /// and an increase of 10, each unit gives 5; owning 30 with allResValue 80 and a limit of 100
    /// gives CurrValue 230, which is above 100, so ClickMaxNum = ceil(20 / 5) = 4.
    /// </summary>
    private void GetMaxNum()
    {
        CSV.food_def a_foodDef = CSV.food_def.Get(ClickPropID);
        // Casting to int truncates the fractional part of the total.
        int CurrValue = (int)(lostland_Map_Def.satiation_material_rate*a_foodDef.increase_food * ClickPropNum + allResValue);//全部转换后的采集度
        int resourceMax = LostLandModule.GetResourceValueLimit();//采集度上限

        //如果全部数量转换后超出上限
        if (resourceMax < CurrValue)
        {
            // Because of rounding up, the last allowed unit can carry the total past the limit by
            // less than one unit's gain. If allResValue is already above the limit, the result is
            // negative and is clamped to 0.
            ClickMaxNum = Mathf.CeilToInt((resourceMax - allResValue) * 1f / (lostland_Map_Def.satiation_material_rate * a_foodDef.increase_food));
            if (ClickMaxNum < 0) ClickMaxNum = 0;
        }
        else
        {
            ClickMaxNum = ClickPropNum;
        }
    }

    /// <summary>
    /// 食材背包初始化
    /// </summary>
    private void InitTop()
    {
        Backpack _backpack = PlayerData.Me.GetbackpackInfo();
        Transform Content = transform.Find("Top/Scroll View/Viewport/Content");
        Transform ItemTrans = transform.Find("Top/Item");

        TopTrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1149);
        
        foreach (PropInfo info_prop in _backpack.PropList)
        {
            // Only type 100 items are listed. Each item's name holds its ID, which OnClickItem
            // parses back.
            if (info_prop.Type == 100)
            {
                Transform _item = GameObject.Instantiate(ItemTrans);
                _item.SetParent(Content);
                _item.gameObject.SetActive(true);
                _item.localScale = Vector3.one;
                _item.name = string.Empty + info_prop.ID;

                _item.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(100, info_prop.ID);
                // The first food item found becomes the selection. If the backpack has none,
                // ClickPropID stays 0.
                if (ClickPropID == 0)
                {
                    ClickPropID = info_prop.ID;
                    ClickPropNum = info_prop.Num;
                    GetMaxNum();
                }
            }
        }
    }
    
    /// <summary>
    /// 食材初始化
    /// </summary>
    private void InitCenter()
    {
        CenterTrans.Find("Name").GetComponent<Text>().text = PropModule.GetPropName(100, ClickPropID);
        CenterTrans.Find("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1150) + ClickPropNum;
        CenterTrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(100, ClickPropID);
    }

    /// <summary>
    /// 数量计算初始化
    /// </summary>
    private void InitSetNum()
    {
        inputField.text = string.Empty + InputNum;
        CSV.food_def a_foodDef = CSV.food_def.Get(ClickPropID);
        // The displayed gain uses the same per-unit formula as GetMaxNum, applied to InputNum and
        // truncated.
        int addResValue = (int)(a_foodDef.increase_food * lostland_Map_Def.satiation_material_rate * InputNum);

        SetNumTrans.Find("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1120) + addResValue;
    }

    /// <summary>
    /// Each input handler lets InputStringFormat adjust the field with ClickMaxNum as the upper
    /// bound, stores the returned count in InputNum and redraws the gain.
    /// </summary>
    public void SellAdd()
    {
        if (ClickMaxNum >= 0)
        {
            InputNum = InputStringFormat.Input_Add(inputField, ClickMaxNum);
            InitSetNum();
        }
        else SellAll();
    }
    public void SellDelete()
    {
        if (ClickMaxNum >= 0)
        {
            InputNum = InputStringFormat.Input_Delete(inputField, 1);
            InitSetNum();
        }
        else SellAll();
    }
    public void SellChange()
    {
        if (ClickMaxNum >= 0)
        {
            InputNum = InputStringFormat.Input_Change(inputField, ClickMaxNum, 1);
            InitSetNum();
        }
        else SellAll();

    }
    public void SellAll()
    {
        // The field shows ClickMaxNum as it is, while InputNum is floored at 0.
        InputNum = ClickMaxNum;
        inputField.text = string.Empty + ClickMaxNum;
        if (InputNum < 0) InputNum = 0;
        InitSetNum();
    }

    public void OnClickItem(GameObject Btn)
    {
        // The button's name is the item ID written by InitTop. Choosing an item reloads its count
        // and cap, and the quantity is reset to 0 before the final redraw.
        ClickPropID = int.Parse(Btn.name);
        ClickPropNum = BackpackModule.GetPropNum(100, ClickPropID);
        GetMaxNum();
        InitCenter();
        InitSetNum();
        InputNum = 0;
        InitSetNum();
    }
    
    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    //确认兑换
    private void OnClickTrueBtn()
    {
        // Confirming takes effect only for a quantity from 1 up to the amount owned; otherwise the
        // click does nothing and the panel stays open.
        if (InputNum > 0&&InputNum <= ClickPropNum)
        {
            // When no ReadjustResourcesPanel is open, the panel still closes but nothing is
            // recorded.
            if (ReadjustResourcesPanel.Me != null)
            {
                ReadjustResourcesPanel.Me.AddFoodDic(ClickPropID, InputNum);
            }
            LoadPanel.ClosePanel(gameObject);
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}
