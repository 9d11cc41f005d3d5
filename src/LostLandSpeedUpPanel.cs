/*
 * Lets the player spend map-specific speed-up items to skip exploration time, either for the
 * current round or for the whole remaining time. Update calls ShowTime every frame, which keeps
 * RoundTime and FullTime current for both the button labels and the item cap. Choosing a mode sets
 * ClickType and opens the item list. Choosing an item sets ClickIndex and caps ClickMaxNum by both
 * the backpack count and the number of items that would cover the chosen time. The count buttons
 * keep InputNum within that cap, and OnClickPropTrue spends the items and advances rounds through
 * LostLandModule.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LostLandSpeedUpPanel : MonoBehaviour {

    private Transform PropUITrans;
    private Text TitleText;
    private Text DescText;
    private Button LocalPartBtn;
    private Button FullCourtBtn;
    private Button RetBtn;
    //加速时间道具
    private CSV.lostland_map_def lostland_Map_Def;
    //散页信息
    private LostLandInfo ThislostLandInfo;
    private InputField inputField;
    /// <summary>
    /// Selected item count; it carries over when another item is picked and is lowered by
    /// ClampSetNum when the new cap is smaller.
    /// </summary>
    private int InputNum = 1;
    //记录时间
    private double RoundTime;
    private double FullTime;

    /// <summary>
    /// Index into the map's speedup_items arrays; it is -1 while no item is selected.
    /// </summary>
    private int ClickIndex = -1;
    private int ClickPropNum;
    private int ClickMaxNum;
    /// <summary>
    /// 1 selects the current round and 2 the whole remaining time; InitClickMaxNum uses it to
    /// choose between RoundTime and FullTime.
    /// </summary>
    private int ClickType;

    void Start () {

        ThislostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        lostland_Map_Def = CSV.lostland_map_def.Get(ThislostLandInfo.MapID);
        PropUITrans = transform.Find("PropUI");
        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        LocalPartBtn = transform.Find("LocalPart").GetComponent<Button>();
        FullCourtBtn = transform.Find("FullCourt").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        inputField = PropUITrans.Find("SetNum/InputField").GetComponent<InputField>();

        PropUITrans.gameObject.SetActive(false);
        Init();
        RetBtn.onClick.AddListener(OnClose);
        LocalPartBtn.onClick.AddListener(OnClickLocalPartBtn);
        FullCourtBtn.onClick.AddListener(OnClickFullCourtBtn);
    }

    private void Init()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(1124);
        DescText.text = DescFormat.GetWorldStockDesc(1125);
        LocalPartBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1126);
        FullCourtBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1127);
    }

    private void ShowTime()
    {
        RoundTime = LostLandModule.GetThisRoundTime();
        FullTime = LostLandModule.GetResidualsTime();
        // When no residual time is reported, the whole-course option shows the round time instead.
        if(FullTime <= 0)
        {
            FullTime = RoundTime;
        }
        LocalPartBtn.transform.Find("Time").GetComponent<Text>().text = TimeFormat.GetTimeFormat_2((long)RoundTime, "时分秒", ":");
        FullCourtBtn.transform.Find("Time").GetComponent<Text>().text = TimeFormat.GetTimeFormat_2((long)FullTime, "时分秒", ":");
    }

    private void InitClickMaxNum()
    {
        double time;
        if(ClickType == 1)
        {
            time = RoundTime;
        }
        else
        {
            time = FullTime;
        }
        // Each item covers speedup_items_values minutes; 1000 seconds with 5-minute items needs
        // ceil(1000 / 300) = 4 items, so a backpack of 10 is capped at 4.
        int MaxIndexNum = Mathf.CeilToInt((float)(time / (lostland_Map_Def.speedup_items_values[ClickIndex] * 60)));
        if (MaxIndexNum < ClickMaxNum)
        {
            ClickMaxNum = MaxIndexNum;
        }
    }

    private void InitPropUI()
    {
        PropUITrans.gameObject.SetActive(true);
        PropUITrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1128);
        Transform Content = PropUITrans.Find("Top/Scroll View/Viewport/Content");
        Transform Item = PropUITrans.Find("Top/Item");

        // Earlier entries are cleared so that reopening the list does not duplicate items.
        DeleteNoUsePanel.DeleteChild(Content, "");
        ClickIndex = -1;

        for (int i = 0; i < lostland_Map_Def.speedup_items_types.Length; i++)
        {
            Transform ChildObj = Instantiate(Item);
            ChildObj.SetParent(Content);
            ChildObj.gameObject.SetActive(true);
            ChildObj.localScale = Vector3.one;
            // The child's name holds its index, which OnClickItem parses back into ClickIndex.
            ChildObj.name = "" + i; ;
            ChildObj.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(lostland_Map_Def.speedup_items_types[i], lostland_Map_Def.speedup_items_ids[i]);
            // The first item in the list becomes the default selection.
            if(ClickIndex < 0)
            {
                ClickIndex = i;
                ClickMaxNum = BackpackModule.GetPropNum(lostland_Map_Def.speedup_items_types[i], lostland_Map_Def.speedup_items_ids[i]);
                ClickPropNum = ClickMaxNum;
                InitClickMaxNum();
            }
        }
        ClampSetNum();
        PropUITrans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        PropUITrans.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    public void OnClickItem(GameObject btn)
    {
        ClickIndex = int.Parse(btn.name);
        ClickMaxNum = BackpackModule.GetPropNum(lostland_Map_Def.speedup_items_types[ClickIndex], lostland_Map_Def.speedup_items_ids[ClickIndex]);
        ClickPropNum = ClickMaxNum;
        InitClickMaxNum();
        ClampSetNum();
    }

    /// <summary>
    /// Shows the count, lowered to the maximum when a new item or speed-up type has a smaller one.
    /// </summary>
    private void ClampSetNum()
    {
        if (InputNum > ClickMaxNum)
        {
            SellAll();
        }
        else
        {
            InitSetNum();
        }
    }

    private void InitSetNum()
    {
        inputField.text = "" + InputNum;
        PropUITrans.Find("SetNum/Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1150) + BackpackModule.GetPropNum(lostland_Map_Def.speedup_items_types[ClickIndex], lostland_Map_Def.speedup_items_ids[ClickIndex]);
        // The speed-up line shows the minutes per item times InputNum, converted to seconds for
        // formatting.
        PropUITrans.Find("SetNum/SpeedNum").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1129) + DescFormat.GetWorldStockDesc(45) + TimeFormat.GetTimeFormat_2(lostland_Map_Def.speedup_items_values[ClickIndex] * 60 * InputNum, "时分秒", ":");
    }

    public void SellAdd()
    {
        // A negative cap sends control to SellAll, which clamps InputNum to 0.
        if (ClickMaxNum >= 0)
        {
            InputNum = InputStringFormat.Input_Add(inputField, ClickMaxNum);
            InitSetNum();
        }
        else
        {
            SellAll();
        }
    }

    public void SellDelete()
    {
        if (ClickMaxNum >= 0)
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
        if (ClickMaxNum >= 0)
        {
            InputNum = InputStringFormat.Input_Change(inputField, ClickMaxNum, 1);
            InitSetNum();
        }
        else
        {
            SellAll();
        }

    }

    public void SellAll()
    {
        // Sets the count to the cap, and never lets InputNum go below 0.
        InputNum = ClickMaxNum;
        inputField.text = "" + ClickMaxNum;
        if (InputNum < 0)
        {
            InputNum = 0;
        }
        InitSetNum();
    }

    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    private void OnClickLocalPartBtn()
    {
        ClickType = 1;
        InitPropUI();
    }

    private void OnClickFullCourtBtn()
    {
        ClickType = 2;
        InitPropUI();
    }

    public void OnClickPropTrue()
    {
        // The backpack is read again here because the count may have changed since the cap was
        // computed.
        int propNum = BackpackModule.GetPropNum(lostland_Map_Def.speedup_items_types[ClickIndex], lostland_Map_Def.speedup_items_ids[ClickIndex]);
        if(propNum < InputNum)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
        }
        else
        {
            // PropTime is in seconds. It is added to roundTime minus thisRoundTime and the sum is
            // split into whole rounds and a remainder: PropTime 600, roundTime 1000 and
            // thisRoundTime 300 give 1300, so time is 1 and leftTime is 300. With thisRoundTime
            // 700 the sum is 900, so time is 0 and leftTime is 900.
            int PropTime = lostland_Map_Def.speedup_items_values[ClickIndex] * InputNum * 60;
            int roundTime = (int)LostLandModule.GetExploreRoundTime();
            int thisRoundTime = (int)LostLandModule.GetThisRoundTime();

            int leftTime = (PropTime + roundTime - thisRoundTime) % roundTime;
            int time = (PropTime + roundTime - thisRoundTime) / roundTime;
            
            BackpackModule.DeleteProp(lostland_Map_Def.speedup_items_types[ClickIndex], lostland_Map_Def.speedup_items_ids[ClickIndex], InputNum);
            // UpdateRound runs only when at least one whole round is skipped; ResetMoveState
            // always receives the remainder.
            if (time > 0)
            {
                ThislostLandInfo.PropSpeedUpTime += lostland_Map_Def.speedup_items_values[ClickIndex] * InputNum * 60;
                LostLandModule.UpdateRound(time);
                LostLandModule.ResetMoveState(leftTime);
            }
            else
            {
                 ThislostLandInfo.PropSpeedUpTime += PropTime;
                 LostLandModule.ResetMoveState(leftTime);
            }
            LoadPanel.ClosePanel(gameObject);
        }
    }

    /// <summary>
    /// Hides only the item list, leaving the mode buttons on screen.
    /// </summary>
    public void OnClickPropFalse()
    {
        PropUITrans.gameObject.SetActive(false);
    }

    void Update () {
        ShowTime();
    }
}
