/*
 * Lets the player pick how many of one carried material to convert into lost-land resource value.
 * Init looks up the material for a slot of the current map, reads the backpack count and caps the
 * choosable amount so the converted value stays within LostLandModule's limit. The add, subtract,
 * edit and max handlers keep InputNum and the field under that cap and refresh the preview.
 * Confirming hands the slot and amount to ReadjustResourcesPanel. Awake resolves the map
 * definition, so Init must come after it.
 */
using Client;
using ClientService;
using CSV;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MaterialsTransmutesPanel : MonoBehaviour {
    public static MaterialsTransmutesPanel Me
    {
        get { return ms_me; }
    }
    private Text TitleText;

    private Transform TopTrans;
    private Transform CenterTrans;
    private Transform SetNumTrans;

    private Button RetBtn;
    private Button FalseBtn;
    private Button TrueBtn;

    private int PropNum;
    private int PropMaxNum; //资源值溢出时最大的
    private int InputNum;
    private InputField inputField;

    private LostLandInfo ThislostLandInfo;
    private lostland_map_def lostland_Map_Def;
    private int PropType;
    private int PropID;
    private int ClcikIndex; //可转换的物资类型点击过后下标

    private static MaterialsTransmutesPanel ms_me;
    void Awake()
    {
        ms_me = this;
        TitleText = transform.Find("Title").GetComponent<Text>();
        TopTrans = transform.Find("Top");
        CenterTrans = transform.Find("Center");
        SetNumTrans = transform.Find("SetNum");
        inputField = SetNumTrans.Find("InputField").GetComponent<InputField>();

        RetBtn = transform.Find("Ret").GetComponent<Button>();
        FalseBtn = transform.Find("False").GetComponent<Button>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
        ThislostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        lostland_Map_Def = CSV.lostland_map_def.Get(ThislostLandInfo.MapID);
    }

    void Start()
    {
        RetBtn.onClick.AddListener(OnClose);
        FalseBtn.onClick.AddListener(OnClose);
        TrueBtn.onClick.AddListener(OnClickTrueBtn);
    }
    /// <param name="type">所点的物资类型属于lostland_map_def哪一个下标</param>
    /// <param name="ResValue">目前已有资源值</param>
    /// <param name="num">背包默认输出值</param>
    public void Init(int type,int ResValue,int num)
    {
        ClcikIndex = type;
        InputNum = num;
        PropType = lostland_Map_Def.materials_carried_type[type];
        PropID = lostland_Map_Def.materials_carried_ids[type];
        PropNum = BackpackModule.GetPropNum(PropType, PropID);
        TitleText.text = PropModule.GetPropName(PropType, PropID);

        //判断资源值是否溢出
        int TheoryResNum = (int)(lostland_Map_Def.materials_rate[ClcikIndex] * PropNum + ResValue);
        int resourceValueLimit = LostLandModule.GetResourceValueLimit();
        if (resourceValueLimit < TheoryResNum)
        {
            // Example: limit 1000, ResValue 800, rate 2.5 gives 200 / 2.5 = 80 items. A ResValue
            // already over the limit gives a negative result, which is clamped to 0.
            PropMaxNum = (int)((resourceValueLimit - ResValue) * 1.0f / lostland_Map_Def.materials_rate[ClcikIndex]);
            if(PropMaxNum < 0)
            {
                PropMaxNum = 0;
            }
                       
        }
        else
        {
            PropMaxNum = PropNum;
        }


        InitTop();
        InitCenter();
        InitSetNum();
        FalseBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    private void InitTop()
    {
        TopTrans.Find("Title").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(1119), PropModule.GetPropName(PropType, PropID));      
    }

    private void InitCenter()
    {
        CenterTrans.Find("Name").GetComponent<Text>().text = PropModule.GetPropName(PropType, PropID);
        CenterTrans.Find("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1150) + PropNum;
        CenterTrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(PropType, PropID);
    }

    private void InitSetNum()
    {
        inputField.text = string.Empty + InputNum;
        // The preview is rate × InputNum truncated, so rate 2.5 with 3 items shows 7.
        SetNumTrans.Find("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1120) + (int)(lostland_Map_Def.materials_rate[ClcikIndex] * InputNum);
    }

    public void SellAdd()
    {
        // PropMaxNum is never negative after Init, so these handlers pass it as the upper bound to
        // the InputStringFormat helpers and take back the chosen number.
        if (PropMaxNum >= 0)
        {
            InputNum = InputStringFormat.Input_Add(inputField, PropMaxNum);
            InitSetNum();
        }
        else
        {
            SellAll();
        }
    }

    public void SellDelete()
    {
        if (PropMaxNum >= 0)
        {
            InputNum = InputStringFormat.Input_Delete(inputField, 1);
            InitSetNum();
        }
        else
        {
            SellAll();
        }

    }

    public void SellChange()
    {
        if (PropMaxNum >= 0)
        {
            InputNum = InputStringFormat.Input_Change(inputField, PropMaxNum, 1);
            InitSetNum();
        }
        else
        {
            SellAll();
        }

    }

    /// <summary>
    /// 当前最大选值碎片数量
    /// </summary>
    public void SellAll()
    {
        // Sets both the field text and InputNum to the cap, then refreshes the preview.
        InputNum = PropMaxNum;
        inputField.text = string.Empty + PropMaxNum;
        if(InputNum < 0)
        {
            InputNum = 0;
        }
        InitSetNum();
    }

    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    private void OnClickTrueBtn()
    {
        // A zero amount leaves the panel open. The receiver gets the slot index, not the material
        // id, and the panel closes even when no ReadjustResourcesPanel exists.
        if (InputNum > 0)
        {
            if (ReadjustResourcesPanel.Me != null)
            {
                ReadjustResourcesPanel.Me.AddOtherMaterial(ClcikIndex, InputNum);
            }
            LoadPanel.ClosePanel(gameObject);
        }
    }

    void Update()
    {

    }
}
