/*
 * Lets the player lock one of three numbered props in the exploration schedule by spending one
 * lock material named in stone_table_def row 1. The instance publishes itself through Me in Awake.
 * Callers must call Init with the slot number, because Init sets ElementIndex and IsLock and fills
 * the texts. The main button then either consumes the material, locks the slot and reruns Init to
 * redraw, or closes the panel when the slot is already locked.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class HiddenElementPanel : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so Me stays null until a panel instance has awakened, and afterwards points to
	/// the most recently awakened one.
	/// </summary>
	private static HiddenElementPanel ms_me;
	private Text TitleText;
	private Text DescText;
	private Text PropNumText;
	private Text StateText;
	private Button TrueBtn;
	private Button RetBtn;
	private ExplorationSchedule ThisExplorationSchedule;
    private int ElementIndex;
    private bool IsLock;

	public static HiddenElementPanel Me{
		get{
			return ms_me;
		}
	}

	void Awake () {
		ms_me = this;
		TitleText = transform.Find("Title").GetComponent<Text>();
		DescText = transform.Find("Desc").GetComponent<Text>();
		PropNumText = transform.Find("PropNum").GetComponent<Text>();
		StateText = transform.Find("State").GetComponent<Text>();
		RetBtn = transform.Find("Ret").GetComponent<Button>();
		TrueBtn = transform.Find("Button").GetComponent<Button>();
		ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
	}

	// Use this for initialization
	void Start () {
		//按鈕添加事件
		TrueBtn.onClick.AddListener(OnClickBtn);
		RetBtn.onClick.AddListener(OnClickRet);
	}

    public void Init(int info) {
        stone_table_def stoneTable = stone_table_def.Get(1);
        ElementIndex = info;
        IsLock = false;
        // A slot number other than 1, 2 or 3 leaves IsLock false.
        if (info == 1) {
            IsLock = ThisExplorationSchedule.Prop_1_IsLock;
        }
        else if (info == 2) {
            IsLock = ThisExplorationSchedule.Prop_2_IsLock;
        }
        else if (info == 3) {
            IsLock = ThisExplorationSchedule.Prop_3_IsLock;
        }
        TitleText.text = DescFormat.GetWorldStockDesc(328);
        DescText.text = DescFormat.GetWorldStockDesc(322);
        int num = BackpackModule.GetPropNum(stoneTable.lock_material_type, stoneTable.lock_material_id);
        PropNumText.text = PropModule.GetPropName(stoneTable.lock_material_type, stoneTable.lock_material_id) +
                           DescFormat.GetWorldStockDesc(45) + num + "/1";
        if (IsLock) {
            StateText.text = DescFormat.GetWorldStockDesc(324) + DescFormat.GetWorldStockDesc(325);
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        }
        else {
            StateText.text = DescFormat.GetWorldStockDesc(324) + DescFormat.GetWorldStockDesc(326);
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(323);
        }
    }

    private void OnClickBtn () {
        if (!this.IsLock) {
            stone_table_def stoneTable = stone_table_def.Get(1);
            int num = BackpackModule.GetPropNum(stoneTable.lock_material_type, stoneTable.lock_material_id);
            // The lock goes ahead only when the held count is above zero; otherwise a hint is
            // shown and nothing changes.
            if (num > 0) {
                if (this.ElementIndex == 1) {
                    this.ThisExplorationSchedule.Prop_1_IsLock = true;
                }
                else if (this.ElementIndex == 2) {
                    this.ThisExplorationSchedule.Prop_2_IsLock = true;
                }
                else if (this.ElementIndex == 3) {
                    this.ThisExplorationSchedule.Prop_3_IsLock = true;
                }
                TaskbarModule.UpdateTaskbarState_Type110();
                BackpackModule.DeleteProp(stoneTable.lock_material_type, stoneTable.lock_material_id, 1); //消耗禁锢道具
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(572));
                // Rerunning Init after the material is deleted refreshes the count and switches
                // the texts to the locked state, so the next click closes the panel.
                this.Init(this.ElementIndex);
            }
            else {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
            }
        }
        else {
            LoadPanel.ClosePanel(this.name);
        }
    }

	private void OnClickRet(){
		LoadPanel.ClosePanel (this.name);
	}

    // Update is called once per frame
    void Update() {

    }
}
