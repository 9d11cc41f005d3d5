/*
 * Lets the player lock one of two energy nodes by spending one item of the lock_red_material type
 * and ID from riddle_pattern_def row 1, or else travel to that node first. Callers reach the
 * instance through Me and pass 1 or 2 to Init. Init maps that number to place ID -2 or -3, fills
 * in the texts, and decides from the hero's position and the schedule's lock flags what the button
 * does. OnClickBtn then consumes the item and sets a flag, closes the panel, or starts movement,
 * and re-runs Init after a lock to refresh the view.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 能量解锁Panel
/// </summary>
public class EnergyLockPanel : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so Me returns the last instance that woke, or null before any has.
    /// </summary>
    private static EnergyLockPanel ms_me;
    private ExplorationSchedule ThisExplorationSchedule;
    private HeroInfo hero;
    private Text titleText;             //标题
    private Text DescText;              //描述
    private Text NumText;               //所需石头数量
    private Text LockHintText;          //解锁提示
    private Button TrueBtn;
    private Button RetBtn;              //返回按钮
    private bool IsArrive;              //玩家是否到达该岛
    private bool IsLock;                //是否已经解锁
    private int DestinationID;          //目的地ID

    public static  EnergyLockPanel Me
    {
        get
        {
            return  ms_me;
        }
    }

    void Awake()
    {
        ms_me = this;
        hero = PlayerData.Me.GetHero();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        titleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        NumText = transform.Find("Num").GetComponent<Text>();
        LockHintText = transform.Find("LockHint").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
    }
	void Start () {
	    TrueBtn.onClick.AddListener(OnClickBtn);
        RetBtn.onClick.AddListener(OnClickRet);
	}
    /// <summary>
    /// 根据下第一岛或第二岛进行初始化
    /// </summary>
    /// <param name="PointID">1,2</param>
    public void Init(int PointID)
    {
        // PointID 1 gives place ID -2 and PointID 2 gives -3; OnClickBtn reverses this with
        // -(DestinationID + 1).
        DestinationID = -PointID - 1;
        titleText.text = DescFormat.GetWorldStockDesc(267);  //能量锁定
        DescText.text = DescFormat.GetWorldStockDesc(266);   //需在三个地点采集能量数据，进行解锁。是否锁定？

        CSV.riddle_pattern_def riddleCsv = CSV.riddle_pattern_def.Get(1);
        // Shows the held count against a requirement of 1, wrapped in a red colour tag when none
        // is held.
        int Num = BackpackModule.GetPropNum(riddleCsv.lock_red_material_type,riddleCsv.lock_red_material_id);
        if (Num > 0)
        {
            NumText.text = string.Format(DescFormat.GetWorldStockDesc(264), 
                PropModule.GetPropName(riddleCsv.lock_red_material_type, riddleCsv.lock_red_material_id)) + Num + "/1";
        }
        else
        {
            NumText.text = "<color=#ab0e0e>" + string.Format(DescFormat.GetWorldStockDesc(264),
                PropModule.GetPropName(riddleCsv.lock_red_material_type, riddleCsv.lock_red_material_id)) + Num + "/1</color>";
        }
        
        // Any PointID other than 1 reads the second lock flag.
        if (PointID == 1)
        {
            if (ThisExplorationSchedule.IsFinishLocking_1)
            {
                IsLock = true;
            }
        }
        else
        {
            if (ThisExplorationSchedule.IsFinishLocking_2)
            {
                IsLock = true;
            }
        }
        if (IsLock)
        {
            LockHintText.text = DescFormat.GetWorldStockDesc(270);
        }
        else
        {
            LockHintText.text = string.Empty;
        }
        // The hero counts as arrived when standing on this node's place ID.
        if (hero.MoveState.StartPlaceID == -PointID - 1)
        {
            IsArrive = true;
            if (!IsLock)
            {
                TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(213);
            }
            else
            {
                TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
            }
        }
        else
        {
            IsArrive = false;
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
        }
    }
    /// <summary>
    /// 确认操作 锁定能量节点   消耗石头
    /// </summary>
    void OnClickBtn()
    {
        if (IsArrive)
        {
            if (!IsLock)
            {
                CSV.riddle_pattern_def riddleCsv = CSV.riddle_pattern_def.Get(1);
                int Num = BackpackModule.GetPropNum(riddleCsv.lock_red_material_type, riddleCsv.lock_red_material_id);
                if (Num > 0)
                {
                    // Place -2 sets the first lock flag; any other place sets the second.
                    if (hero.MoveState.StartPlaceID == -2)
                        ThisExplorationSchedule.IsFinishLocking_1 = true;
                    else
                        ThisExplorationSchedule.IsFinishLocking_2 = true;
                    TaskbarModule.UpdateTaskbarState_Type102();
                    BackpackModule.DeleteProp(riddleCsv.lock_red_material_type, riddleCsv.lock_red_material_id, 1);
                    // Recovers the original PointID, e.g. DestinationID -3 gives 2, so the texts
                    // refresh with the new lock state.
                    Init(-(DestinationID + 1));
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(566)); //能量锁定成功
                }
                else
                {
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191)); //红色定石不足
                }
            }
            else
            {
                LoadPanel.ClosePanel(name);
            }
        }
        else
        {
            // When the hero is not at the node, this clears the player state, sets the node as the
            // move destination and closes the panel.
            Hero.SetPlayerState(PlayerState.None);
            Hero.SetMoveDestination(DestinationID);
            LoadPanel.ClosePanel(name);
        }
    }
    /// <summary>
    /// 关闭该Panel
    /// </summary>
    void OnClickRet()
    {
        LoadPanel.ClosePanel(name);
        
    }
	void Update () {
	
	}
}
