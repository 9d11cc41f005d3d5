/*
 * Runs a nine-slot jigsaw. Start loads the saved jigsaw state, then InitMap draws a 3x3 grid from
 * JigsawSchedule and InitDebris lists every piece in DebrisList, marking the pieces already
 * placed. Drops arrive through Me: SetDragTargetInfo records the dragged source, then
 * UpdateJigsawScheduce moves the pieces and redraws both views. The Gluing button compares the
 * layout with the array GetDebrisArray returns for MapID, spends the configured item and sets
 * IsFinishJigsaw. A slot value of 0 means empty, and any other value is a piece ID used to load
 * its sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class JigsawPanel : MonoBehaviour
{
    private static JigsawPanel me;
    public static JigsawPanel Me{  get{ return me; } }

    JigsawInfo ThisJigsaw;
    Transform MapTrans;
    Button RetBtn;
    Button GluingBtn;

    /// <summary>
    /// 1 means DragTargetIndex indexes DebrisList and 2 means it indexes JigsawSchedule; any other
    /// value makes a drop change nothing except the redraw.
    /// </summary>
    int DragTargetType;
    int DragTargetIndex;

    ScrollRect DebrisScroll;
    Transform HintUITrans;
    void Awake()
    {
        me = this;
    }
    // Use this for initialization
    void Start ()
    {
        ThisJigsaw = PlayerData.Me.GetexplorationSchedule().jigsawInfo;

        // A MapID of 0 is treated as no jigsaw set up yet, so the module initializes it before the
        // views are built.
        if (ThisJigsaw.MapID == 0)
        {
            Chapter2SystemModule.InitJigsawInfo();
        }
        HintUITrans = transform.Find("HintUI");

        MapTrans = transform.Find("Map");
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        GluingBtn = transform.Find("Gluing").GetComponent<Button>();

        InitMap();
        InitDebris();
        InitMaterialInfo();

        RetBtn.onClick.AddListener(OnClose);
        GluingBtn.onClick.AddListener(OnClickGluingBtn);
        GluingBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(868);

        DebrisScroll = transform.Find("Scroll View").GetComponent<ScrollRect>();

        transform.Find("Left").GetComponent<Button>().onClick.AddListener(OnClickLeft);
        transform.Find("Right").GetComponent<Button>().onClick.AddListener(OnClickRight);
        HintUITrans.gameObject.SetActive(false);
        transform.Find("HelpBtn").GetComponent<Button>().onClick.AddListener(OnClickHintBtn);
        
        transform.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc(CSV.map_chips.Get(1).title);
    }

    void InitMaterialInfo() // 初始化消耗物质
    {
        // cost_item holds item type, item ID and required amount in that order; OnClickGluingBtn
        // reads the same three values.
        CSV.map_chips CfgChips= CSV.map_chips.Get(1);
        int PropType = CfgChips.cost_item[0];
        int PropID = CfgChips.cost_item[1];
        int PropNum = CfgChips.cost_item[2];

        int ThisNum = BackpackModule.GetPropNum(PropType, PropID);
        if(ThisNum < PropNum)
        {
            transform.Find("Hint").GetComponent<Text>().text= "<color=#ab0e0e>" +PropModule.GetPropName(PropType, PropID) + ":" + ThisNum + "/" + PropNum + "</color>";
        }
        else
        {
            transform.Find("Hint").GetComponent<Text>().text = PropModule.GetPropName(PropType, PropID) + ":" + ThisNum + "/" + PropNum;
        }
        
    }
    void InitMap()// 地图刷新
    {
        Transform Obj = transform.Find("DebrisItem");
        Transform Content = transform.Find("Map");

        // Old children are removed first so each call from UpdateJigsawScheduce rebuilds the grid
        // instead of adding to it.
        DeleteNoUsePanel.DeleteChild(Content, string.Empty);

        // The template is shown only while cloning so every copy starts active, and it is hidden
        // again afterwards.
        Obj.gameObject.SetActive(true);

        for (int i = 0; i < 9; ++i)
        {
            Transform JigsawItem = Instantiate(Obj);
            JigsawItem.SetParent(Content);
            JigsawItem.localScale = Vector3.one;
            JigsawItem.name = string.Empty + i;

            // The slot's root image is made almost fully transparent, so only the piece image
            // inside it shows.
            JigsawItem.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.001f);
            JigsawItem.Find("Image/BG").gameObject.SetActive(false);
            JigsawItem.Find("Image/Map").gameObject.SetActive(false);

            if (ThisJigsaw.JigsawSchedule[i] == 0)
            {
                JigsawItem.Find("Image").gameObject.SetActive(false);
            }
            else
            {
                JigsawItem.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetJigsawDebris(ThisJigsaw.JigsawSchedule[i]);

                JigsawItem.Find("Image").gameObject.SetActive(true);
                JigsawItem.Find("Image").localPosition = Vector2.zero;
            }


            // Columns are 170 apart and rows 127 apart, so slot 4 lands at (125.5, -7) and slot 8
            // at (295.5, -134).
            float X = -44.5f + 170 * (i % 3);
            float Y = 120 - 127 * (i / 3);

            JigsawItem.localPosition = new Vector3(X, Y);
        }
        Obj.gameObject.SetActive(false);
    }
    void InitDebris() // 碎片信息
    {
        Transform Obj = transform.Find("DebrisItem");
        Transform Content = transform.Find("Scroll View/Viewport/Content");

        DeleteNoUsePanel.DeleteChild(Content, string.Empty);

        Obj.gameObject.SetActive(true);

        for (int i = 0; i < ThisJigsaw.DebrisList.Count; i++)
        {
            Transform JigsawItem = Instantiate(Obj);
            JigsawItem.SetParent(Content);
            JigsawItem.localScale = Vector3.one;
            JigsawItem.name = string.Empty + i;
           
            JigsawItem.GetComponent<Image>().sprite = LoadSprite.GetJigsawDebris(ThisJigsaw.DebrisList[i]);
            JigsawItem.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetJigsawDebris(ThisJigsaw.DebrisList[i]);
            JigsawItem.Find("Image/Map").GetComponent<Image>().sprite = LoadSprite.GetJigsawDebris(ThisJigsaw.DebrisList[i]);

            // A placed piece stays in the list but shows the hint text instead of its image.
            if (ThisJigsaw.JigsawSchedule.Contains(ThisJigsaw.DebrisList[i]))// 包含当前碎片则隐藏
            {
                JigsawItem.Find("Image").gameObject.SetActive(false);
                JigsawItem.Find("Hint").gameObject.SetActive(true);
                JigsawItem.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(867);
            }
        }

        Obj.gameObject.SetActive(false);
    }

    public void SetDragTargetInfo(int Type,int Index)
    {
        DragTargetType = Type;
        DragTargetIndex = Index;
    }
    // 更新拼图方案
    public void UpdateJigsawScheduce(Vector2 position)
    {
        // If no distance beats this start value, Min stays above 127 and TargetNum's -1 is never
        // used as an index.
        float Min = 1000000000;
        int TargetNum = -1;
        for (int i = 0; i < 9; i++)
        {
            float length = GetSceneInfo.GetDistance(position, MapTrans.Find(string.Empty + i).localPosition);

            if (length < Min)
            {
                TargetNum = i;
                Min = length;
            }
        }

        // 127 matches the row spacing, so a drop halfway between two slots still snaps to one of
        // them.
        if (Min< 127)
        {
            if(DragTargetType == 1)
            {
                ThisJigsaw.JigsawSchedule[TargetNum] = ThisJigsaw.DebrisList[DragTargetIndex];
            }
            else if(DragTargetType == 2)
            {
                // Swapping through a temp moves the target's previous piece, possibly 0, back into
                // the source slot.
                int TempType = ThisJigsaw.JigsawSchedule[TargetNum];
                ThisJigsaw.JigsawSchedule[TargetNum] = ThisJigsaw.JigsawSchedule[DragTargetIndex];
                ThisJigsaw.JigsawSchedule[DragTargetIndex] = TempType;
            }
        }
        else
        {
            if (DragTargetType == 2)
            {
                ThisJigsaw.JigsawSchedule[DragTargetIndex] = 0;
            }
        }

        InitMap();
        InitDebris();
    }


    void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    /// <summary>
    /// Any single mismatch returns false; only the first JigsawArr.Length slots are compared.
    /// </summary>
    bool IsJigsawTrue()
    {
        CSV.map_chips CfgChips = CSV.map_chips.Get(1);

        int[] JigsawArr = Chapter2SystemModule.GetDebrisArray(ThisJigsaw.MapID);
        for (int i = 0; i < JigsawArr.Length; i++)
        {
            if (JigsawArr[i] != ThisJigsaw.JigsawSchedule[i])
            {
                return false;
            }
        }
        return true;
    }

    void OnClickGluingBtn()
    {
        // A wrong layout is reported before the cost is checked, so it never spends items.
        if (IsJigsawTrue())
        {
            CSV.map_chips CfgChips = CSV.map_chips.Get(1);
            int PropType = CfgChips.cost_item[0];
            int PropID = CfgChips.cost_item[1];
            int PropNum = CfgChips.cost_item[2];

            int ThisSum= BackpackModule.GetPropNum(PropType, PropID);
            if (ThisSum >= PropNum)
            {
                BackpackModule.DeleteProp(PropType, PropID, PropNum);

                PlayerData.Me.GetexplorationSchedule().IsFinishJigsaw = true;// 解开科技改造室事件锁

                TaskbarModule.UpdateTaskbarState_Type111();

                // ShowImageHintPanel.Me is used right after AddPanel, so that panel must have set
                // Me by then; it shows the sprite loaded for MapID.
                LoadPanel.AddPanel("ShowImageHintPanel");
                ShowImageHintPanel.Me.Init(LoadSprite.GetJigsawDebris(ThisJigsaw.MapID), DescFormat.GetWorldStockDesc(870));

                LoadPanel.ClosePanel(gameObject);

                TalkingDataMoudle.GameEventMonitor("拼图玩法_完成");
                TalkingDataMoudle.GameEventMonitor("解锁科技改造室玩法_开启");
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1055));
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(869));
        }
    }
     void OnClickRight()
    {
        // Each click moves the list 1/17 of the scroll range toward the bottom (0), and
        // OnClickLeft moves it toward the top (1), so 17 clicks span the whole list.
        if (DebrisScroll.verticalNormalizedPosition > 0)
        {
            DebrisScroll.verticalNormalizedPosition -= 1.0f/17.0f;
        }
    }
    void OnClickLeft()
    {
        if (DebrisScroll.verticalNormalizedPosition < 1)
        {
            DebrisScroll.verticalNormalizedPosition += 1.0f / 17.0f;
        }
    }
    void OnClickHintBtn()
    {
        InitHintUI();
    }
    void InitHintUI()
    {
        HintUITrans.gameObject.SetActive(true);
        HintUITrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(821);
        string Content= DescFormat.GetWorldStockDesc(1039) + "\n" + DescFormat.GetWorldStockDesc(1040) + "\n" + DescFormat.GetWorldStockDesc(1041);
        if(Content.Contains(" "))
        {
            // Non-breaking spaces also stop Text's word wrap from breaking lines at these spaces.
            Content = Content.Replace(" ", "\u00A0"); //不合并空格(单空格)
        }
        HintUITrans.Find("Desc").GetComponent<Text>().text = Content;
        HintUITrans.Find("Button/Text").GetComponent<Text>().text=DescFormat.GetWorldStockDesc(111);
    }
    public void OnCloseHintUI()
    {
        HintUITrans.gameObject.SetActive(false);
    }
    void Update ()
    {
		
	}
}
