/*
 * Drives a code-door panel that moves through three child views: an intro ("1"), a digit-entry
 * view ("2") and an unlocked view ("3"), plus a "GetCodeUI" overlay for buying hints. It reads and
 * writes the shared codeDoorInfo on the player's exploration schedule. FixCode holds the target
 * digits, InputCode the player's digits, and GetCodeTimes counts how many leading digits have been
 * revealed. Revealing a digit spends configured materials and copies FixCode into InputCode at
 * that position, after which that position is locked. Unlocking compares the two lists and spends
 * one use item.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class CodeDoorPanel : MonoBehaviour  {
  /// <summary>
  /// Child views found by name in Start; every Init*_Trans method toggles all three so only one is
  /// visible at a time.
  /// </summary>
  Transform State_1_Trans, State_2_Trans,State_3_Trans;
  HeroInfo hero;
  ExplorationSchedule ThisExplorationSchedule;
  Transform GetCodeUITrans;
  /// <summary>
  /// Set only by InitGetCodeUI, so OnClickGetCode relies on the overlay having been built first in
  /// the same panel session.
  /// </summary>
  bool IsHaveMaterial;

  void Start () {
    hero = PlayerData.Me.GetHero();
    ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
    // Initialisation runs only when FixCode is still empty, so a code already stored on the
    // schedule is kept across panel openings.
    if (ThisExplorationSchedule.codeDoorInfo.FixCode.Count == 0)
    {
      Chapter2SystemModule.InitCodeDoor();
    }

    State_1_Trans = transform.Find("1");
    State_2_Trans = transform.Find("2");
    State_3_Trans = transform.Find("3");
    GetCodeUITrans = transform.Find("GetCodeUI");
    // The hint-purchase overlay starts hidden and is shown only through OnClickGetCodeBtn.
    GetCodeUITrans.gameObject.SetActive(false);
    InitState_1_Trans();
	}

  void InitState_1_Trans(){
    State_1_Trans.gameObject.SetActive(true);
    State_2_Trans.gameObject.SetActive(false);
    State_3_Trans.gameObject.SetActive(false);

    CSV.password_door passwordDoorInfo = CSV.password_door.Get(1);

    State_1_Trans.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc(CSV.system_chapter2_def.Get(1).name);
    State_1_Trans.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(871);
    State_1_Trans.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(871);
    State_1_Trans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(875);
  }

  void InitState_2_Trans(){
    State_1_Trans.gameObject.SetActive(false);
    State_2_Trans.gameObject.SetActive(true);
    State_3_Trans.gameObject.SetActive(false);
    State_2_Trans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(936);

    for (int i = 0; i < ThisExplorationSchedule.codeDoorInfo.FixCode.Count; i++)
    {
      // Each hint slot has one child per digit value, and the child named by the stored digit is
      // highlighted; for example FixCode[0] = 7 targets "CodeHint/0/7".
      State_2_Trans.Find("CodeHint/" + i + "/" + ThisExplorationSchedule.codeDoorInfo.FixCode[i]).GetComponent<Image>().sprite = LoadSprite.GetCommen("CodeBox_2");
    }
    for (int i = 0; i < ThisExplorationSchedule.codeDoorInfo.InputCode.Count; i++)
    {
      // Positions below GetCodeTimes were revealed by OnClickGetCode and are drawn in red;
      // positions from GetCodeTimes onward remain player-editable and are drawn plain.
      if (i >= ThisExplorationSchedule.codeDoorInfo.GetCodeTimes)
      {
        State_2_Trans.Find("Code/" + i+"/Image/Text").GetComponent<Text>().text = ""+ ThisExplorationSchedule.codeDoorInfo.InputCode[i];
      }
      else
      {
        State_2_Trans.Find("Code/" + i + "/Image/Text").GetComponent<Text>().text ="<color=#ab0e0e>"+ ThisExplorationSchedule.codeDoorInfo.InputCode[i]+ "</color>";
      }
    }
    State_2_Trans.Find("UnLockBtn/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(741);
    State_2_Trans.Find("GetCodeBtn/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(872);

    CSV.password_door passwordDoorInfo = CSV.password_door.Get(1);
    // Shows the use item's name in the formatted hint followed by "(owned/1)", since
    // OnClickUnLockBtn consumes exactly one of it.
    State_2_Trans.Find("Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(873),PropModule.GetPropName(1, passwordDoorInfo.use_item_id)) + "(" + BackpackModule.GetPropNum(1, passwordDoorInfo.use_item_id) + "/1)";
  }

  void InitState_3_Trans()
  {
    State_3_Trans.gameObject.SetActive(true);
    State_1_Trans.gameObject.SetActive(false);
    State_2_Trans.gameObject.SetActive(false);
    State_3_Trans.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(878);
    State_3_Trans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
  }

  void InitGetCodeUI()
  {
    // Starts as true and is cleared by any cost line the backpack cannot cover, so one short item
    // blocks the purchase.
    IsHaveMaterial = true;
    GetCodeUITrans.gameObject.SetActive(true);
    CSV.password_door passwordDoorInfo = CSV.password_door.Get(1);

    GetCodeUITrans.Find("Material/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(884);
    // The cost_item_type, cost_item_id and cost_item_quantity arrays are read in parallel with the
    // same index, so they must have equal lengths.
    for (int i = 0; i < passwordDoorInfo.cost_item_type.Length; i++)
    {
      Transform trans = GetCodeUITrans.Find("Material/" + (i + 1));
      trans.gameObject.SetActive(true);
      trans.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(passwordDoorInfo.cost_item_type[i], passwordDoorInfo.cost_item_id[i]);
      trans.Find("Name").GetComponent<Text>().text = PropModule.GetPropName(passwordDoorInfo.cost_item_type[i], passwordDoorInfo.cost_item_id[i]);
      int num = BackpackModule.GetPropNum(passwordDoorInfo.cost_item_type[i], passwordDoorInfo.cost_item_id[i]);
      if (num < passwordDoorInfo.cost_item_quantity[i])
      {
        trans.Find("Num").GetComponent<Text>().text = "<color=#ab0e0e>" + num + "/" + passwordDoorInfo.cost_item_quantity[i]+ "</color>";
        IsHaveMaterial = false;
      }
      else
      {
        trans.Find("Num").GetComponent<Text>().text = "" + num + "/" + passwordDoorInfo.cost_item_quantity[i];
      }
    }
    // The overlay has six material slots named "1" to "6"; with two cost items, slots 1 and 2 are
    // filled and 3 to 6 are hidden.
    for (int j = passwordDoorInfo.cost_item_type.Length; j < 6; j++)
    {
      Transform trans = GetCodeUITrans.Find("Material/" + (j + 1));
      trans.gameObject.SetActive(false);
    }

    GetCodeUITrans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(872);
    GetCodeUITrans.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(876);
  }

  #region 触发方法
  public void OnClose()
  {
    LoadPanel.ClosePanel(this.gameObject);
  }

  public void OnClickState_1_Btn()
  {
    // Entry to the digit view requires the hero's move state to start at place -20; otherwise the
    // panel closes and the hero is sent to that place instead.
    if (hero.MoveState.StartPlaceID == -20)
    {
      InitState_2_Trans();
    }
    else
    {
      LoadPanel.ClosePanel(name);
      Hero.SetMoveDestination(-20);
    }
  }

  public void OnClickGetCodeBtn()
  {
    // Eight reveals is the cap, also rechecked in OnClickGetCode before anything is spent.
    if (ThisExplorationSchedule.codeDoorInfo.GetCodeTimes < 8)
    {
      InitGetCodeUI();
    }
    else
    {
      GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(886));
    }
  }

  /// <summary>
  /// Compares position by position over FixCode's length, so InputCode must be at least that long;
  /// an empty FixCode yields true.
  /// </summary>
  bool InputCodeIsTrue()
  {
    for (int i = 0; i < ThisExplorationSchedule.codeDoorInfo.FixCode.Count; i++)
    {
      if (ThisExplorationSchedule.codeDoorInfo.FixCode[i] != ThisExplorationSchedule.codeDoorInfo.InputCode[i])
      {
        return false;
      }
    }
    return true;
  }

  public void OnClickUnLockBtn()
  {
    if (InputCodeIsTrue()==true)
    {
      CSV.password_door passwordDoorInfo = CSV.password_door.Get(1);
      int num = BackpackModule.GetPropNum(1, passwordDoorInfo.use_item_id);
      // The code must match before the item is checked, and the item is removed only when both
      // checks pass.
      if (num>= 1)
      {
        BackpackModule.DeleteProp(1, passwordDoorInfo.use_item_id, 1);
        // Sets both schedule flags before refreshing the taskbar, so the taskbar update sees the
        // door as open.
        ThisExplorationSchedule.IsUnLockStrength_2 = true;
        ThisExplorationSchedule.IsOpenCodeDoor = true;
        TaskbarModule.UpdateTaskbarState_Type113();
        InitState_3_Trans();
        TalkingDataMoudle.GameEventMonitor("解锁生存改造室玩法_完成");
        TalkingDataMoudle.GameEventMonitor("击败狂暴变异人_开启");
      }
      else
      {
        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
      }
    }
    else
    {
      GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(877));
    }
  }

  public void OnClickGetCode()
  {
    if (IsHaveMaterial == true)
    {
      if (ThisExplorationSchedule.codeDoorInfo.GetCodeTimes < 8)
      {
        CSV.password_door passwordDoorInfo = CSV.password_door.Get(1);
        for (int i = 0; i < passwordDoorInfo.cost_item_type.Length; i++)
        {
          // All costs are deducted in full here, relying on the IsHaveMaterial check made when the
          // overlay was built.
          BackpackModule.DeleteProp(passwordDoorInfo.cost_item_type[i], passwordDoorInfo.cost_item_id[i], passwordDoorInfo.cost_item_quantity[i]);
        }
        // With GetCodeTimes = 3, InputCode[3] takes FixCode[3] and the count becomes 4, so
        // positions 0 to 3 are then shown in red and refuse edits.
        ThisExplorationSchedule.codeDoorInfo.InputCode[ThisExplorationSchedule.codeDoorInfo.GetCodeTimes] = ThisExplorationSchedule.codeDoorInfo.FixCode[ThisExplorationSchedule.codeDoorInfo.GetCodeTimes];
        ThisExplorationSchedule.codeDoorInfo.GetCodeTimes++;
        // Redraws the digit view so the newly revealed digit and the updated count appear before
        // the overlay closes.
        InitState_2_Trans();
        GetCodeUITrans.gameObject.SetActive(false);
      }
    }
    else
    {
        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
    }
  }

  public void OnCloseGetCodeUI()
  {
    GetCodeUITrans.gameObject.SetActive(false);
  }

  public void OnClickAddCodeNum(GameObject btn)
  {
    // The button's parent object is named by its code position, so that name gives the InputCode
    // index.
    int index = int.Parse(btn.transform.parent.name);
    if (index >= ThisExplorationSchedule.codeDoorInfo.GetCodeTimes)
    {
      // Digits wrap upward: 9 becomes 0, and otherwise the digit increases by one.
      if (ThisExplorationSchedule.codeDoorInfo.InputCode[index] == 9)
      {
        ThisExplorationSchedule.codeDoorInfo.InputCode[index] = 0;
      }
      else
      {
        ThisExplorationSchedule.codeDoorInfo.InputCode[index] = ThisExplorationSchedule.codeDoorInfo.InputCode[index] + 1;
      }
      State_2_Trans.Find("Code/" + index + "/Image/Text").GetComponent<Text>().text = "" + ThisExplorationSchedule.codeDoorInfo.InputCode[index];
    }
    else
    {
        // Revealed positions (index below GetCodeTimes) cannot be changed.
        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(885));
    }
  }

  public void OnClickDeleteCodeNum(GameObject btn)
  {
    int index = int.Parse(btn.transform.parent.name);
    if (index >= ThisExplorationSchedule.codeDoorInfo.GetCodeTimes)
    {
      // Digits wrap downward: 0 becomes 9, and otherwise the digit decreases by one.
      if (ThisExplorationSchedule.codeDoorInfo.InputCode[index] == 0)
      {
        ThisExplorationSchedule.codeDoorInfo.InputCode[index] = 9;
      }
      else
      {
        ThisExplorationSchedule.codeDoorInfo.InputCode[index] = ThisExplorationSchedule.codeDoorInfo.InputCode[index] - 1;
      }
      State_2_Trans.Find("Code/" + index + "/Image/Text").GetComponent<Text>().text = "" + ThisExplorationSchedule.codeDoorInfo.InputCode[index];
    }
    else
    {
        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(885));
    }
  }

  public void OnClickMaterialItem(GameObject btn)
  {
    // Material slots are named from 1, so subtracting 1 gives the index into the cost arrays.
    int index = int.Parse(btn.transform.parent.name)-1;
    CSV.password_door passwordDoorInfo = CSV.password_door.Get(1);

    LoadPanel.AddPanel("PropInfoPanel");
    int type = passwordDoorInfo.cost_item_type[index];
    int id = passwordDoorInfo.cost_item_id[index];
    int num = passwordDoorInfo.cost_item_quantity[index];
    PropInfoPanel.Me.Init(type, id, num, false, null, null, false);
  }
  #endregion

  void Update () {

  }
}
