/*
 * Shows a repair panel for a bridge that goes up one level per repair stage, from 0 to the
 * schedule's MaxBridgeLv, using row 1 of the bridge table. Start caches the child UI plus the
 * player's hero and exploration schedule, then Init shows either the current stage's material
 * costs or a finished view. The main button sends the hero toward place -5, or, once the hero is
 * there and has enough materials, starts a progress bar that Update advances each frame. When the
 * bar fills, UpdateCollectProgress spends the materials, raises BridgeLv and turns the button into
 * a close button.
 */
using UnityEngine;
using UnityEngine.UI;

public class BridgePanel : MonoBehaviour 
{

    #region 定义

    Text TitleText;
    Text LvText;
    Text FinishDescText;
    Transform TopTrans;
    Transform MaterialTrans;
    Transform ProgressTrans;
    Image BridgeIcon;
    Button RetBtn;
    Button TrueBtn;
    HeroInfo hero;
    ExplorationSchedule ThisExplorationSchedule;
    bool IsCanRepair;
    /// <summary>
    /// IsRepairing is set by OnClickRepair and cleared by UpdateCollectProgress once the bar fills;
    /// IsCanRepair and IsFinshRepair decide what the next button click does.
    /// </summary>
    bool IsRepairing=false;
    bool IsFinshRepair;
    int RepairTime;
    #endregion

    #region 默认方法
    // Use this for initialization
    void Start ()
    {
        // The hero and schedule are read once, when the panel opens, and Init and the click
        // handlers all rely on them.
        hero = PlayerData.Me.GetHero();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        TitleText= transform.Find("Title").GetComponent<Text>();
        LvText = transform.Find("Lv").GetComponent<Text>();
        FinishDescText= transform.Find("FinishDesc").GetComponent<Text>();
        TopTrans = transform.Find("Top");
        MaterialTrans = transform.Find("Material");
        ProgressTrans = transform.Find("Progress");
        BridgeIcon = TopTrans.Find("Icon").GetComponent<Image>();
        RetBtn= transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
        RetBtn.onClick.AddListener(OnClickRet);
        TrueBtn.onClick.AddListener(OnClickRepair);
        // Init runs after every lookup above because it writes into those cached components.
        Init();
    }
    
    
	// Update is called once per frame
	void Update ()
    { 
        // While TimeSchedule reports a timeout the bar stops advancing; IsRepairing stays set, so
        // progress carries on once the timeout ends.
        if(!TimeSchedule.Me.GetIsTimeOut())
        {
            UpdateCollectProgress();
        }
    }
    #endregion

    #region 自定义方法
    void Init()
    {
        TitleText.text = DescFormat.GetDesc(CSV.bridge_def.Get(1).bridge_name);
        TopTrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(CSV.bridge_def.Get(1).bridge_desc);
        // The level label always uses a fixed denominator of 3, whatever MaxBridgeLv holds.
        LvText.text = DescFormat.GetWorldStockDesc(307) + ThisExplorationSchedule.BridgeLv + "/3";
        int tempBridgeLv = ThisExplorationSchedule.BridgeLv;
        // Below the maximum the icon matches the level, so level 1 shows "Bridge_1"; at or above
        // it, the icon is fixed to "Bridge_3".
        if (tempBridgeLv<ThisExplorationSchedule.MaxBridgeLv)
        {
            BridgeIcon.sprite = LoadSprite.GetMapElement("Bridge_" + tempBridgeLv);
        }
        else
        {
            BridgeIcon.sprite = LoadSprite.GetMapElement("Bridge_3");
        }
       
        if (tempBridgeLv < ThisExplorationSchedule.MaxBridgeLv)
        {
            // The button caption depends on where the hero is: text 312 when the hero's start
            // place is -5, otherwise text 167.
            if (hero.MoveState.StartPlaceID == -5)
            {
                TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(312);
            }
            else
            {
                TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
            }
            FinishDescText.text = string.Empty;
            // InitMaterial also sets IsCanRepair and RepairTime for this stage, so it must run
            // before any repair click.
            InitMaterial();
            ProgressTrans.gameObject.SetActive(false);
        }
        else
        {
            ProgressTrans.gameObject.SetActive(false);
            MaterialTrans.gameObject.SetActive(false);
            FinishDescText.text = DescFormat.GetWorldStockDesc(310);
            TrueBtn.gameObject.SetActive(true);
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
            // With this flag set, OnClickRepair closes the panel instead of starting another
            // repair.
            IsFinshRepair = true;
        }
        
    }
    void InitMaterial()
    {
        CSV.bridge_def csv = CSV.bridge_def.Get(1);
        MaterialTrans.gameObject.SetActive(true);
        MaterialTrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(311);
        int[] Type;
        int[] Id;
        int[] Num;

        // The level picks the stage columns: 0 gives stage 1, 1 gives stage 2, and any other level
        // gives stage 3.
        if (ThisExplorationSchedule.BridgeLv == 0)
        {
            Type = csv.stage_1_material_type;
            Id = csv.stage_1_material_id;
            Num = csv.stage_1_material_num;
            RepairTime=csv.stage_1_time;
        }
        else if (ThisExplorationSchedule.BridgeLv == 1)
        {
            Type = csv.stage_2_material_type;
            Id = csv.stage_2_material_id;
            Num = csv.stage_2_material_num;
            RepairTime = csv.stage_2_time;
        }
        else
        {
            Type = csv.stage_3_material_type;
            Id = csv.stage_3_material_id;
            Num = csv.stage_3_material_num;
            RepairTime = csv.stage_3_time;
        }
        // Starts true, and any one material the backpack holds too little of clears it.
        IsCanRepair = true;
        for (int i = 0; i < Type.Length; i++)
        {
            // Material slots are children named "1", "2" and "3", and entry i of the arrays fills
            // slot i+1.
            MaterialTrans.Find((i + 1) + "/Name").GetComponent<Text>().text =PropModule.GetPropName(Type[i], Id[i]);
            MaterialTrans.Find((i + 1) + "").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(Type[i], Id[i]);
            int CurNum = BackpackModule.GetPropNum(Type[i], Id[i]);
            // A short material shows its count in red; for example, holding 2 of a required 5
            // gives "2/5" in red.
            if (CurNum < Num[i])
            {
                IsCanRepair = false;
                MaterialTrans.Find((i + 1) + "/Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(110)+ DescFormat.GetWorldStockDesc(45) + "<color=#ab0e0e>" + CurNum + "/"+ Num[i]+ "</color>";
            }
            else
            {
                MaterialTrans.Find((i + 1) + "/Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(110)+DescFormat.GetWorldStockDesc(45) + CurNum + "/" + Num[i];
            }
        }
        // Slots beyond the stage's material count are hidden; with two materials, slot "3" is
        // turned off.
        for (int i=Type.Length;i<3;i++)
        {
            MaterialTrans.Find(string.Empty+(i+1)).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Removes the current stage's materials; it must run before BridgeLv is raised.
    /// </summary>
    void DeleteMaterial()
    {
        CSV.bridge_def csv = CSV.bridge_def.Get(1);
        int[] Type;
        int[] Id;
        int[] Num;
        if (ThisExplorationSchedule.BridgeLv == 0)
        {
            Type = csv.stage_1_material_type;
            Id = csv.stage_1_material_id;
            Num = csv.stage_1_material_num;
        }
        else if (ThisExplorationSchedule.BridgeLv == 1)
        {
            Type = csv.stage_2_material_type;
            Id = csv.stage_2_material_id;
            Num = csv.stage_2_material_num;
        }
        else
        {
            Type = csv.stage_3_material_type;
            Id = csv.stage_3_material_id;
            Num = csv.stage_3_material_num;
        }
        for(int i=0;i< Type.Length;i++)
        {
            BackpackModule.DeleteProp(Type[i], Id[i], Num[i]);
        }
    }

    void OnClickRet()
    {
        LoadPanel.ClosePanel(name);
    }

    public void OnClickMaterial(GameObject btn)
    {

        // The clicked slot's name is turned into an array index, so slot "2" gives index 1.
        int Index = int.Parse(btn.transform.name)-1;
        CSV.bridge_def csv = CSV.bridge_def.Get(1);
        MaterialTrans.gameObject.SetActive(true);
        MaterialTrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(311);
        int[] Type;
        int[] Id;
        int[] Num;

        // The stage is chosen from BridgeLv in the same way as in InitMaterial, so the index
        // matches the slot that was shown.
        if (ThisExplorationSchedule.BridgeLv == 0)
        {
            Type = csv.stage_1_material_type;
            Id = csv.stage_1_material_id;
            Num = csv.stage_1_material_num;
        }
        else if (ThisExplorationSchedule.BridgeLv == 1)
        {
            Type = csv.stage_2_material_type;
            Id = csv.stage_2_material_id;
            Num = csv.stage_2_material_num;
        }
        else
        {
            Type = csv.stage_3_material_type;
            Id = csv.stage_3_material_id;
            Num = csv.stage_3_material_num;
        }
        LoadPanel.AddPanel("PropInfoPanel");
        // Init is called right after AddPanel, so it relies on PropInfoPanel.Me being available
        // once the panel is added.
        PropInfoPanel.Me.Init(Type[Index], Id[Index], Num[Index],false,null,null,false);
    }

    void OnClickRepair()
    {
        // Repairs only happen at place -5; from anywhere else the hero is sent there and the panel
        // closes.
        if (hero.MoveState.StartPlaceID == -5)
        {
            if (!IsFinshRepair)
            {
                if (IsCanRepair)
                {
                    // IsCanRepair was computed when the panel opened, so materials gained or lost
                    // since then are not counted.
                    IsRepairing = true;
                    ProgressTrans.gameObject.SetActive(true);
                    ProgressTrans.Find("Image").GetComponent<Image>().fillAmount = 0;
                    ProgressTrans.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(308);
                    MaterialTrans.gameObject.SetActive(false);
                    // Hiding the button means no second repair can start while the bar is filling.
                    TrueBtn.gameObject.SetActive(false);
                }
                else
                {
                    // Text 610 is shown as a hint when a required material is short.
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(610));
                }
            }
            else
            {
                LoadPanel.ClosePanel(name);
            }
        }
        else
        {
            // The player state is reset before the new destination is set, then the panel closes
            // so the hero can walk.
            Hero.SetPlayerState(PlayerState.None);
            Hero.SetMoveDestination(-5);
            LoadPanel.ClosePanel(name);
        }
    }

    void UpdateCollectProgress()
    {
        if (IsRepairing)
        {
            // Each frame adds deltaTime/5, so the bar fills in about 5 seconds of unscaled play;
            // for example, at 50 frames per second it gains 0.004 per frame.
            ProgressTrans.Find("Image").GetComponent<Image>().fillAmount = ProgressTrans.Find("Image").GetComponent<Image>().fillAmount + Time.deltaTime / 5f;
            if (ProgressTrans.Find("Image").GetComponent<Image>().fillAmount >= 1)
            {
                IsRepairing = false;
                // The stage's materials go before the level rises, as DeleteMaterial chooses its
                // stage from the level.
                DeleteMaterial();
                // The level label is rewritten right after the raise, because Init does not run
                // again while the panel stays open.
                ThisExplorationSchedule.BridgeLv++;
                LvText.text = DescFormat.GetWorldStockDesc(307) + ThisExplorationSchedule.BridgeLv + "/3";
                // Every completed stage resets the schedule's disperse flag and its continue time
                // to zero.
                ThisExplorationSchedule.IsDisperse = false;
                ThisExplorationSchedule.DisperseContinueTime = 0;
                ProgressTrans.gameObject.SetActive(false);
                // Reaching the maximum records the finish: the taskbar is updated with 106 and two
                // game events are sent.
                if (ThisExplorationSchedule.BridgeLv >= ThisExplorationSchedule.MaxBridgeLv)
                {
                     FinishDescText.text = DescFormat.GetWorldStockDesc(310);
                    //玩家行为埋点——修复木桥_完成
                    //玩家行为埋点——召唤蜥蜴人_开启
                    TaskbarModule.UpdateTaskbarState_Type104_109(106);
                    TalkingDataMoudle.GameEventMonitor("修复木桥_完成");
                    TalkingDataMoudle.GameEventMonitor("召唤蜥蜴人_开启");
                }
                else
                {
                    FinishDescText.text = DescFormat.GetWorldStockDesc(309);
                    // After a stage that is not the last, IsClickBridge is cleared on the
                    // schedule.
                    ThisExplorationSchedule.IsClickBridge = false;
                }
                TrueBtn.gameObject.SetActive(true);
                TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
                // This flag is set after any stage, so the next click closes the panel; when the
                // panel is reopened, Init shows the next stage.
                IsFinshRepair = true;
            }
        }


    }
    #endregion

}
