/*
 * Shows the single work-desk job kept in the shared progress record, and lets the player start,
 * replace, cancel or speed up that job. Start looks up the child transforms once, wires the
 * buttons and calls Init, which draws either tab 0 (recipe list plus current job) or tab 1
 * (buttons that open other panels). Picking a recipe opens the material dialog, which sizes the
 * batch against backpack counts. Confirming writes the job straight into the record, or goes
 * through the replace/cancel dialog when a job already runs. The speed-up dialog pays with
 * diamonds or with an item, and each popup pauses TimeSchedule until its close path resumes it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ProcessingPanel : MonoBehaviour
{
    private Transform TipsTrans;
    /// <summary>
    /// Tab roots are named "0" and "1" so that OnClickTips can parse the clicked button's name
    /// straight into ClickTips.
    /// </summary>
    private Transform Tips_0_Trans;
    private Transform Tips_1_Trans;

    private Transform LeftTrans;
    private Transform RightTrans;

    private Transform ProcessInfoUI;
    private Transform ReplaceHintUI;
    private Transform SpeedUpUI;

    private Button RetBtn;
    private Button CancelBtn;
    private Button FastBtn;

    /// <summary>
    /// Shared record from PlayerData that this panel edits in place. ID 0 means no job. passTime is
    /// a string that is parsed with long.Parse on each use, so it must always hold a whole number.
    /// </summary>
    private ProgressInfo ThisProgressInfo;
    private WorldBaseInfo WInfo;

    /// <summary>
    /// work_desk_def row id of the recipe picked in the left list, parsed from the clicked clone's
    /// name.
    /// </summary>
    private int ClickPropID;
    /// <summary>
    /// Upper bound for ProcessNum: the smallest HaveNum / per-unit cost over the recipe's
    /// materials. Example: 7 ore at cost 2 and 10 coal at cost 5 give min(3, 2) = 2.
    /// </summary>
    private int MaxNum;
    /// <summary>
    /// Batch size for the picked recipe. OnClickProcessItem resets it to 1 for each new pick.
    /// </summary>
    private int ProcessNum = 1;
    /// <summary>
    /// Set by InitReplaceHintUI and read by OnClickReplaceTrueBtn to choose between starting the
    /// picked recipe and only clearing the job.
    /// </summary>
    private int ReplaceType = 1;//替换类型 1是开始加工 2是取消加工

    //加快加工UI
    private int ClickSeedUpUITips = 1;//砖石加速 道具加速
    /// <summary>
    /// Number of diamonds to spend; each one buys quicken_time seconds of work.
    /// </summary>
    private int SetMoneyNum;
    private InputField SetProcessNumInput;
    private InputField SetMoneyNumInput;

    private GameProperty GProperty;


    private Transform SpeedHintTrans;
    private Image SpeedHintImage;

    private int ClickTips;//点击的页签

    /// <summary>
    /// Cap for SetMoneyNum: the diamonds needed to cover the remaining time, clipped to the
    /// player's diamond count. Recomputed on each InitMoneySpeedUp.
    /// </summary>
    private int MaxMoney;

    /// <summary>
    /// Singleton reference. Awake overwrites it, so the instance that woke last is the one
    /// returned.
    /// </summary>
    private static ProcessingPanel me;
    public static ProcessingPanel Me
    {
        get
        {
            return me;
        }
    }

    /// <summary>
    /// Runs before any Start, so other scripts can use Me from their own Start.
    /// </summary>
    void Awake()
    {
        me = this;
    }


    /// <summary>
    /// Every Find path must exist under this panel, or the GetComponent calls that follow throw.
    /// build1 and build2 are loaded before Init because InitRightTop can assign build1.
    /// </summary>
    void Start()
    {
        GProperty = PlayerData.Me.GetGProperty();
        ThisProgressInfo = PlayerData.Me.GetprogressInfo();
        WInfo = PlayerData.Me.GetWorldInfo();

        TipsTrans = transform.Find("Tips");
        Tips_0_Trans = transform.Find("0");
        Tips_1_Trans = transform.Find("1");

        LeftTrans = transform.Find("0/Left");
        RightTrans = transform.Find("0/Right");

        ProcessInfoUI = transform.Find("ProcessInfoUI");
        ReplaceHintUI = transform.Find("ReplaceHintUI");
        SpeedUpUI = transform.Find("SpeedUpUI");


        SetProcessNumInput = ProcessInfoUI.Find("SetNum/InputField").GetComponent<InputField>();
        SetMoneyNumInput = SpeedUpUI.Find("1/SetNum/InputField").GetComponent<InputField>();

        RetBtn = transform.Find("Ret").GetComponent<Button>();
        CancelBtn = RightTrans.Find("Down/Cancel").GetComponent<Button>();
        FastBtn = RightTrans.Find("Down/Fast").GetComponent<Button>();

        SpeedHintTrans = RightTrans.Find("Down/SpeedHint");
        SpeedHintImage = SpeedHintTrans.Find("Image").GetComponent<Image>();

        // All three popups start hidden; only the click handlers open them.
        ProcessInfoUI.gameObject.SetActive(false);
        ReplaceHintUI.gameObject.SetActive(false);
        SpeedUpUI.gameObject.SetActive(false);

        RetBtn.onClick.AddListener(OnClose);
        CancelBtn.onClick.AddListener(OnClickCancelBtn);
        FastBtn.onClick.AddListener(OnClickFastBtn);

        build1 = LoadSprite.GetCommen("Build_1");
        build2 = LoadSprite.GetCommen("Build_2");


        // ClickTips starts at 0, so the panel always opens on tab 0.
        Init();

        SpeedHintTrans.Find("SpeedHintDesc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1042);


        Tips_1_Trans.Find("MeltingFurnace").GetComponent<Button>().onClick.AddListener(OnClickMeltingFurnace);
        Tips_1_Trans.Find("Anvil").GetComponent<Button>().onClick.AddListener(OnClickAnvil);
    }



    /// <summary>
    /// Redraws the tab header first, then only the content of the selected tab.
    /// </summary>
    private void Init()
    {
        InitTips();

        if (ClickTips == 0)
        {
            InitTips_0();
        }
        else
        {
            InitTips_1();
        }
    }

    /// <summary>
    /// The selected tab gets the "Btn_2" sprite and the other tab gets "Btn_1"; InitSpeedUpTips
    /// swaps sprites the same way.
    /// </summary>
    private void InitTips()
    {
        TipsTrans.Find("0/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(982);
        TipsTrans.Find("1/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1007);

        if (ClickTips == 0)
        {
            TipsTrans.Find("0").GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_2");
            TipsTrans.Find("1").GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_1");
        }
        else
        {
            TipsTrans.Find("1").GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_2");
            TipsTrans.Find("0").GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_1");
        }
    }






    private void InitTips_0()
    {
        Tips_0_Trans.gameObject.SetActive(true);
        Tips_1_Trans.gameObject.SetActive(false);

        InitLeft();
        InitRight();
    }

    /// <summary>
    /// Clears the list, then clones the hidden template once per work_desk_def row, in the
    /// dictionary's enumeration order. The template is switched on while cloning so the clones come
    /// out active, and switched off again afterwards.
    /// </summary>
    private void InitLeft()
    {
        Transform ViewportContent = LeftTrans.Find("Scroll View/Viewport/Content");
        Transform ChildItem = LeftTrans.Find("Item");
        DeleteNoUsePanel.DeleteChild(ViewportContent, string.Empty);
        ChildItem.gameObject.SetActive(true);

        Dictionary<int, CSV.work_desk_def>.Enumerator em = CSV.work_desk_def.ms_table.GetEnumerator();
        while (em.MoveNext())
        {
            Transform Clone = Transform.Instantiate(ChildItem);
            Clone.SetParent(ViewportContent);
            Clone.localScale = Vector3.one;
            // The clone's name is the row id; OnClickProcessItem turns it back into ClickPropID.
            Clone.name = string.Empty + em.Current.Value.id;

            Clone.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(em.Current.Value.process_item_type, em.Current.Value.process_item_id);
        }

        ChildItem.gameObject.SetActive(false);
    }

    private void InitRight()
    {
        InitRightTop();
        InitRightDown();
    }

    /// <summary>
    /// Called every frame from Update, so the time, progress and count always follow the shared
    /// record.
    /// </summary>
    private void InitRightTop()
    {
        Transform Top = RightTrans.Find("Top");
        Top.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(983);
        if (ThisProgressInfo.ID > 0)
        {
            CSV.work_desk_def wInfo = CSV.work_desk_def.Get(ThisProgressInfo.ID);
            // Remaining seconds are the full time of the units not yet started plus what is left
            // of the current unit. Example: need_time 120, ResidualsNum 3, passTime 30 give 120*2
            // + 90 = 330.
            long time = wInfo.need_time * (ThisProgressInfo.ResidualsNum - 1) + (wInfo.need_time - long.Parse(ThisProgressInfo.passTime));
            Top.Find("Time").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(984) + TimeFormat.GetTimeFormat_2(time, "日时分", string.Empty);

            // Progress covers only the current unit: 30 / 120 gives 0.25, shown as 25% and as the
            // slider fill.
            float ProgressNum = (long.Parse(ThisProgressInfo.passTime) * 1f / wInfo.need_time);
            Top.Find("Progress").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(985) + (int)(ProgressNum * 100) + "%";
            // Shows the total units (remaining plus finished) before the slash and the finished
            // units after it.
            Top.Find("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(986) + (ThisProgressInfo.ResidualsNum + ThisProgressInfo.FinishNum) + "/" + ThisProgressInfo.FinishNum;
            Top.Find("Slider/Image").GetComponent<Image>().fillAmount = ProgressNum;

            Top.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(wInfo.process_item_type, wInfo.process_item_id);
            Top.Find("Icon/Name").GetComponent<Text>().text = PropModule.GetPropName(wInfo.process_item_type, wInfo.process_item_id);
            Top.Find("Icon/Text").GetComponent<Text>().text = string.Empty + wInfo.process_item_quantity;
        }
        else
        {
            Top.Find("Time").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(984) + TimeFormat.GetTimeFormat_2(0, "日时分", string.Empty);
            Top.Find("Progress").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(985) + "0%";
            Top.Find("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(986) + "0/0";
            Top.Find("Slider/Image").GetComponent<Image>().fillAmount = 0;

            Top.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetCommen("Null");
            Top.Find("Icon/Name").GetComponent<Text>().text = string.Empty;
            Top.Find("Icon/Text").GetComponent<Text>().text = string.Empty;
        }


        // The sprite is seeded only when empty, so this per-frame call does not restart the
        // blinking that UpdateSpeedUPImage drives.
        if (ThisProgressInfo.IsSeedUp)
        {
            SpeedHintTrans.gameObject.SetActive(true);
            if (SpeedHintImage.sprite == null)
            {
                SpeedHintImage.sprite = build1;
            }
        }
        else
        {
            SpeedHintTrans.gameObject.SetActive(false);
        }

    }

    private void InitRightDown()
    {
        Transform Down = RightTrans.Find("Down");
        CancelBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(987);
        FastBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(988);
        Down.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(998);
    }

    /// <summary>
    /// Tab 1 only sets its labels; Start wired its two buttons once.
    /// </summary>
    private void InitTips_1()
    {
        Tips_0_Trans.gameObject.SetActive(false);
        Tips_1_Trans.gameObject.SetActive(true);

        Tips_1_Trans.Find("MeltingFurnace/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1008);
        Tips_1_Trans.Find("Anvil/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1009);
    }


    /// <summary>
    /// Cleared by InitProcessInfoUI when any material is short for the current ProcessNum. It gates
    /// OnClickProcess.
    /// </summary>
    private bool IsHaveProcessMaterial;
    /// <summary>
    /// Draws the picked recipe's cost into material slots named "0".."3", marking each row with
    /// have/need for ProcessNum units. It also recomputes MaxNum from the backpack counts.
    /// </summary>
    private void InitProcessInfoUI()
    {
        IsHaveProcessMaterial = true;
        ProcessInfoUI.gameObject.SetActive(true);
        CSV.work_desk_def wInfo = CSV.work_desk_def.Get(ClickPropID);

        ProcessInfoUI.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(982);
        ProcessInfoUI.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(wInfo.process_item_type, wInfo.process_item_id);

        ProcessInfoUI.Find("Icon/Name").GetComponent<Text>().text = PropModule.GetPropName(wInfo.process_item_type, wInfo.process_item_id);

        Transform Material = ProcessInfoUI.Find("Material");
        Material.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(135);
        Material.Find("Time").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(989) + TimeFormat.GetTimeFormat_2(wInfo.need_time, "日时分", string.Empty);
        MaxNum = 0;
        for (int i = 0; i < wInfo.cost_item_type.Length; i++)
        {
            Transform Child = Material.Find(string.Empty + i);
            Child.gameObject.SetActive(true);

            int Type = wInfo.cost_item_type[i];
            int ID = wInfo.cost_item_id[i];
            int Num = wInfo.cost_item_quantity[i] * ProcessNum;

            Child.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(Type, ID);
            Child.Find("Name").GetComponent<Text>().text = PropModule.GetPropName(Type, ID);
            int HaveNum = BackpackModule.GetPropNum(Type, ID);

            // MaxNum starts at 0 and takes the first ratio, then any smaller ratio after it.
            if (MaxNum == 0 || MaxNum > HaveNum / wInfo.cost_item_quantity[i])
            {
                MaxNum = HaveNum / wInfo.cost_item_quantity[i];
            }

            // A short material row is shown in red, and the batch is blocked through
            // IsHaveProcessMaterial.
            if (HaveNum < Num)
            {
                IsHaveProcessMaterial = false;
                Child.Find("Num").GetComponent<Text>().text = "<color=#ab0e0e>" + HaveNum + "/" + Num + "</color>";
            }
            else
            {
                Child.Find("Num").GetComponent<Text>().text = HaveNum + "/" + Num;
            }
        }

        // Slots past the recipe's material count, up to slot 3, are hidden.
        for (int i = wInfo.cost_item_type.Length; i < 4; i++)
        {
            Transform Child = Material.Find(string.Empty + i);
            Child.gameObject.SetActive(false);
        }


        ProcessInfoUI.Find("SetNum/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(990);
        SetProcessNumInput.text = string.Empty + ProcessNum;

        ProcessInfoUI.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(982);

    }


    /// <summary>
    /// Stores the helper's result as the new batch size, with MaxNum passed as the limit.
    /// </summary>
    public void SetProcessNumAdd()
    {
        ProcessNum = InputStringFormat.Input_Add(SetProcessNumInput, MaxNum);
    }

    /// <summary>
    /// Stores the helper's result, with 1 passed as the bound.
    /// </summary>
    public void SetProcessNumDelete()
    {
        ProcessNum = InputStringFormat.Input_Delete(SetProcessNumInput, 1);
    }

    /// <summary>
    /// Stores the value typed into the field, with MaxNum and 1 passed as the bounds.
    /// </summary>
    public void SetProcessNumChange()
    {
        ProcessNum = InputStringFormat.Input_Change(SetProcessNumInput, MaxNum, 1);
    }

    /// <summary>
    /// The batch size never drops below 1. Example: MaxNum 0 (a material is short) still gives 1,
    /// and the material check then reports the shortage.
    /// </summary>
    public void SetProcessMaxNum()
    {
        ProcessNum = MaxNum;
        if (ProcessNum < 1)
        {
            ProcessNum = 1;
        }
        SetProcessNumInput.text = string.Empty + ProcessNum;
    }



    /// <summary>
    /// Type 1 confirms replacing the running job with the picked recipe; type 2 confirms cancelling
    /// it. Time is paused until OnCloseReplaceHintUI or OnClickReplaceTrueBtn resumes it.
    /// </summary>
    private void InitReplaceHintUI(int type)
    {
        ReplaceType = type;
        ReplaceHintUI.gameObject.SetActive(true);

        string HintDesc = string.Empty;
        if (type == 1)
        {
            HintDesc = DescFormat.GetWorldStockDesc(993);
        }
        else
        {
            HintDesc = DescFormat.GetWorldStockDesc(992);
        }

        ReplaceHintUI.Find("Text").GetComponent<Text>().text = HintDesc;
        ReplaceHintUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        ReplaceHintUI.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);

        TimeSchedule.Me.SetIsTimeOut(true);
    }

    /// <summary>
    /// Also called again when the page tab switches. Each call pauses TimeSchedule again, and the
    /// dialog's close paths resume it.
    /// </summary>
    private void InitSpeedUpUI()
    {

        SpeedUpUI.gameObject.SetActive(true);
        SpeedUpUI.Find("Tips/1/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(994);
        SpeedUpUI.Find("Tips/2/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(995);
        SpeedUpUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        SpeedUpUI.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);

        if (ClickSeedUpUITips == 1)
        {
            InitMoneySpeedUp();
        }
        else
        {
            InitPropSpeedUp();
        }

        TimeSchedule.Me.SetIsTimeOut(true);
    }

    private void InitSpeedUpTips()
    {
        if (ClickSeedUpUITips == 1)
        {
            SpeedUpUI.Find("Tips/1").GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_2");
            SpeedUpUI.Find("Tips/2").GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_1");
        }
        else
        {
            SpeedUpUI.Find("Tips/2").GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_2");
            SpeedUpUI.Find("Tips/1").GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_1");
        }

    }

    /// <summary>
    /// Needs a running job, because it looks up the row by ThisProgressInfo.ID. PassTime here is
    /// the remaining time, computed as in InitRightTop.
    /// </summary>
    private void InitMoneySpeedUp()
    {
        CSV.work_desk_def wInfo = CSV.work_desk_def.Get(ThisProgressInfo.ID);
        CSV.work_quicken_def QInfo = CSV.work_quicken_def.Get(1);

        Transform SpeedUp_1 = SpeedUpUI.Find("1");
        SpeedUpUI.Find("2").gameObject.SetActive(false);
        SpeedUp_1.gameObject.SetActive(true);

        SpeedUp_1.Find("MoneyNum/Num").GetComponent<Text>().text = string.Empty + GProperty.Diamond;

        SpeedUp_1.Find("SetNum/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(996);
        SpeedUp_1.Find("SetNum/Hint").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(999), QInfo.quicken_time);
        SetMoneyNumInput.text = string.Empty + SetMoneyNum;

        long PassTime = wInfo.need_time * (ThisProgressInfo.ResidualsNum - 1) + (wInfo.need_time - long.Parse(ThisProgressInfo.passTime));
        // Example: 330 s remaining with quicken_time 60 gives ceil(5.5) = 6 diamonds; a player
        // holding 4 diamonds gets a cap of 4.
        MaxMoney = (int)Mathf.Ceil(PassTime * 1f / QInfo.quicken_time);
        if (MaxMoney > GProperty.Diamond)
        {
            MaxMoney = GProperty.Diamond;
        }

        // Shows the remaining time before and after spending. Example: 330 s with 2 diamonds at 60
        // s each shows 330 s, then 210 s.
        SpeedUp_1.Find("Time").GetComponent<Text>().text = TimeFormat.GetTimeFormat_2(PassTime, "日时分", string.Empty) + "   >>>>>   " + TimeFormat.GetTimeFormat_2(PassTime - QInfo.quicken_time * SetMoneyNum, "日时分", string.Empty);
    }


    /// <summary>
    /// Each money handler bounds the input by MaxMoney from the last redraw, then redraws to
    /// refresh the time preview and the cap.
    /// </summary>
    public void SetMoneyNumAdd()
    {
        SetMoneyNum = InputStringFormat.Input_Add(SetMoneyNumInput, MaxMoney);
        InitMoneySpeedUp();
    }

    public void SetMoneyNumDelete()
    {
        SetMoneyNum = InputStringFormat.Input_Delete(SetMoneyNumInput, 1);
        InitMoneySpeedUp();
    }

    public void SetMoneyNumChange()
    {
        SetMoneyNum = InputStringFormat.Input_Change(SetMoneyNumInput, MaxMoney, 1);
        InitMoneySpeedUp();
    }

    /// <summary>
    /// Sets the amount to the cap but keeps at least one diamond, even when the cap is 0.
    /// </summary>
    public void SetMoneyMaxNum()
    {
        SetMoneyNum = MaxMoney;
        if (SetMoneyNum < 1)
        {
            SetMoneyNum = 1;
        }
        SetMoneyNumInput.text = string.Empty + SetMoneyNum;
        InitMoneySpeedUp();
    }

    /// <summary>
    /// cost_item holds three entries: item type, item id and the count needed for one speed-up.
    /// </summary>
    private void InitPropSpeedUp()
    {
        CSV.work_desk_def wInfo = CSV.work_desk_def.Get(ThisProgressInfo.ID);
        CSV.work_quicken_def QInfo = CSV.work_quicken_def.Get(1);


        Transform SpeedUp_2 = SpeedUpUI.Find("2");
        SpeedUpUI.Find("1").gameObject.SetActive(false);
        SpeedUp_2.gameObject.SetActive(true);

        int Type = QInfo.cost_item[0];
        int ID = QInfo.cost_item[1];
        int NeedNum = QInfo.cost_item[2];

        SpeedUp_2.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(Type, ID);
        SpeedUp_2.Find("Icon/Name").GetComponent<Text>().text = PropModule.GetPropName(Type, ID);
        int HavaNum = BackpackModule.GetPropNum(Type, ID);
        // A short item count is shown in red; OnClickSpeedUpTrueBtn checks the count again before
        // it finishes the job.
        if (HavaNum < NeedNum)
        {
            SpeedUp_2.Find("Icon/Num").GetComponent<Text>().text = "<color=#ab0e0e>" + HavaNum + "/" + NeedNum + "</color>";
        }
        else
        {
            SpeedUp_2.Find("Icon/Num").GetComponent<Text>().text = HavaNum + "/" + NeedNum;
        }


        SpeedUp_2.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(997);
    }

    #region 点击方法


    /// <summary>
    /// 点击加工的物品
    /// </summary>
    /// <param name="Btn"></param>
    public void OnClickProcessItem(GameObject Btn)
    {
        // The button's name is the row id given to the clone in InitLeft.
        ClickPropID = int.Parse(Btn.name);
        ProcessNum = 1;
        InitProcessInfoUI();
    }


    /// <summary>
    /// 点击取消
    /// </summary>
    public void OnClickCancelBtn()
    {
        // Cancel opens the confirmation only while a job exists; otherwise it shows a floating
        // hint.
        if (ThisProgressInfo.ID > 0)
        {
            InitReplaceHintUI(2);
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1001));
        }
    }


    /// <summary>
    /// 点击加速
    /// </summary>
    public void OnClickFastBtn()
    {
        // Each time the dialog opens it starts on the diamond page with one diamond selected.
        if (ThisProgressInfo.ID > 0)
        {
            ClickSeedUpUITips = 1;
            SetMoneyNum = 1;
            InitSpeedUpUI();
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1001));
        }


    }

    /// <summary>
    /// 关闭加工面板
    /// </summary>
    public void OnCloseProcessInfoUI()
    {
        ProcessInfoUI.gameObject.SetActive(false);
    }


    /// <summary>
    /// 点击加工
    /// </summary>
    public void OnClickProcess()
    {
        // With no job running, the batch cost is taken from the backpack right away and the job
        // starts. With a job running, the choice goes to the type-1 confirmation, which takes the
        // new materials itself.
        if (IsHaveProcessMaterial)
        {
            if (ThisProgressInfo.ID == 0)
            {
                // The new job starts at zero progress, with ProcessNum units waiting.
                ThisProgressInfo.ID = ClickPropID;
                ThisProgressInfo.ResidualsNum = ProcessNum;
                ThisProgressInfo.FinishNum = 0;
                ThisProgressInfo.passTime = "0";

                CSV.work_desk_def wInfo = CSV.work_desk_def.Get(ThisProgressInfo.ID);

                for (int i = 0; i < wInfo.cost_item_type.Length; i++)
                {
                    int Type = wInfo.cost_item_type[i];
                    int ID = wInfo.cost_item_id[i];
                    int Num = wInfo.cost_item_quantity[i] * ProcessNum;
                    BackpackModule.DeleteProp(Type, ID, Num);

                }
                ProcessInfoUI.gameObject.SetActive(false);
            }
            else
            {
                InitReplaceHintUI(1);
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
        }
    }

    /// <summary>
    /// 关闭替换物品界面
    /// </summary>
    public void OnCloseReplaceHintUI()
    {
        ReplaceHintUI.gameObject.SetActive(false);
        TimeSchedule.Me.SetIsTimeOut(false);
    }



    /// <summary>
    /// 替换界面点击是
    /// </summary>
    public void OnClickReplaceTrueBtn()
    {

        // Before the job changes, materials for every unit not yet finished are given back through
        // DropModule. Example: cost 2 per unit and ResidualsNum 3 return 6; finished units return
        // nothing.
        CSV.work_desk_def wInfo = CSV.work_desk_def.Get(ThisProgressInfo.ID);

        for (int i = 0; i < wInfo.cost_item_type.Length; i++)
        {
            int Type = wInfo.cost_item_type[i];
            int ID = wInfo.cost_item_id[i];
            int Num = wInfo.cost_item_quantity[i] * ThisProgressInfo.ResidualsNum;
            DropModule.AddDropProp(Type, ID, Num);

        }


        // Type 1 starts the picked recipe with ProcessNum units and takes its cost, in the same
        // way as OnClickProcess.
        if (ReplaceType == 1)
        {
            ThisProgressInfo.ID = ClickPropID;
            ThisProgressInfo.ResidualsNum = ProcessNum;
            ThisProgressInfo.FinishNum = 0;
            ThisProgressInfo.passTime = "0";
            wInfo = CSV.work_desk_def.Get(ThisProgressInfo.ID);

            for (int i = 0; i < wInfo.cost_item_type.Length; i++)
            {
                int Type = wInfo.cost_item_type[i];
                int ID = wInfo.cost_item_id[i];
                int Num = wInfo.cost_item_quantity[i] * ProcessNum;
                BackpackModule.DeleteProp(Type, ID, Num);

            }
        }
        else
        {
            // Type 2 only clears the job fields. passTime is set to "0" by the next start.
            ThisProgressInfo.ID = 0;
            ThisProgressInfo.ResidualsNum = 0;
            ThisProgressInfo.FinishNum = 0;
        }

        ReplaceHintUI.gameObject.SetActive(false);
        TimeSchedule.Me.SetIsTimeOut(false);
    }



    /// <summary>
    /// 关闭加速界面
    /// </summary>
    public void OnCloseSpeedUpUI()
    {
        SpeedUpUI.gameObject.SetActive(false);
        TimeSchedule.Me.SetIsTimeOut(false);
    }


    /// <summary>
    /// Turns SetMoneyNum * quicken_time seconds, plus the current passTime, into whole finished
    /// units. The units are awarded, and the leftover seconds are carried into the next unit.
    /// </summary>
    public void UpdateState()
    {
        CSV.work_quicken_def QInfo = CSV.work_quicken_def.Get(1);
        CSV.work_desk_def wInfo = CSV.work_desk_def.Get(ThisProgressInfo.ID);
        // Example: 4 diamonds at 60 s plus passTime 110 give 350 s; divided by need_time 120 and
        // truncated, that is Ret 2.
        int Ret = (int)((SetMoneyNum * QInfo.quicken_time + long.Parse(ThisProgressInfo.passTime)) * 1f / wInfo.need_time);
        if (Ret > 0)
        {
            // Bought time can never finish more units than remain.
            if (Ret > ThisProgressInfo.ResidualsNum)
            {
                Ret = ThisProgressInfo.ResidualsNum;
            }
            ThisProgressInfo.ResidualsNum -= Ret;
            ThisProgressInfo.FinishNum += Ret;
            DropModule.AddDropProp(wInfo.process_item_type, wInfo.process_item_id, wInfo.process_item_quantity * Ret);//加上获取到的物品
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1056) + PropModule.GetPropName(wInfo.process_item_type, wInfo.process_item_id) + "*" + wInfo.process_item_quantity * Ret);
            // The old passTime is kept before the reset so the carried-over time below includes it.
            long OldPassTime = long.Parse(ThisProgressInfo.passTime);
            ThisProgressInfo.passTime = "0";
            if (ThisProgressInfo.ResidualsNum <= 0)
            {
                ThisProgressInfo.ID = 0;
                ThisProgressInfo.ResidualsNum = 0;
                ThisProgressInfo.FinishNum = 0;
            }
            else
            {
                // The bought seconds plus the old passTime are taken modulo need_time. Example:
                // 350 % 120 = 110 becomes the new passTime.
                ThisProgressInfo.passTime = string.Empty + ((OldPassTime + SetMoneyNum * QInfo.quicken_time) % wInfo.need_time);
            }

            // The number of units finished is reported to the rank list given by rank_list_def row
            // 3.
            ServicesDataMethod.Me.reportScore(CSV.rank_list_def.Get(3).rank_list_id, Ret);
        }
        else
        {
            // Ret 0 means passTime plus the bought seconds is below need_time, so the % (which
            // binds before +) leaves the bought seconds unchanged here.
            ThisProgressInfo.passTime = string.Empty + (long.Parse(ThisProgressInfo.passTime) + SetMoneyNum * QInfo.quicken_time % wInfo.need_time);
        }
    }


    /// <summary>
    /// 加速界面确定
    /// </summary>
    public void OnClickSpeedUpTrueBtn()
    {
        // The diamond branch only deducts SetMoneyNum diamonds here, with the furnace speed-up
        // purchase type. In this code, UpdateState is the method that turns SetMoneyNum into
        // progress.
        if (ClickSeedUpUITips == 1)//钻石加速
        {
            if (GProperty.Diamond >= SetMoneyNum)
            {
                BackpackModule.DeleteDiamond(SetMoneyNum, DiamondBuyType.熔炉加速);
            }
            else
            {
                // When diamonds run short only the hint appears; the dialog still closes below.
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(456));
            }
        }
        else//道具加速
        {
            CSV.work_quicken_def QInfo = CSV.work_quicken_def.Get(1);
            CSV.work_desk_def wInfo = CSV.work_desk_def.Get(ThisProgressInfo.ID);

            if (BackpackModule.GetPropNum(QInfo.cost_item[0], QInfo.cost_item[1]) < QInfo.cost_item[2])
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
                return;
            }

            // The count is captured before ResidualsNum is zeroed, so the score report gets the
            // number of units finished.
            int FinishCount = ThisProgressInfo.ResidualsNum;
            // The item path finishes every remaining unit at once and drops their products.
            DropModule.AddDropProp(wInfo.process_item_type, wInfo.process_item_id, wInfo.process_item_quantity * ThisProgressInfo.ResidualsNum);//加上获取到的物品
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1056) + PropModule.GetPropName(wInfo.process_item_type, wInfo.process_item_id) + "*" + wInfo.process_item_quantity * ThisProgressInfo.ResidualsNum);
            ThisProgressInfo.passTime = "0";
            ThisProgressInfo.ID = 0;
            ThisProgressInfo.ResidualsNum = 0;
            ThisProgressInfo.FinishNum = 0;
            ServicesDataMethod.Me.reportScore(CSV.rank_list_def.Get(3).rank_list_id, FinishCount);
            // The speed-up item is taken after the job is cleared. The count is checked above;
            // InitPropSpeedUp also colours the count red.
            BackpackModule.DeleteProp(QInfo.cost_item[0], QInfo.cost_item[1], QInfo.cost_item[2]);
        }
        // Reached by every path except the early return for a missing item. It closes the dialog,
        // resumes time and redraws the current-job area.
        SpeedUpUI.gameObject.SetActive(false);
        TimeSchedule.Me.SetIsTimeOut(false);
        InitRight();
    }


    /// <summary>
    /// 点击当前加工的物品
    /// </summary>
    public void OnClickProcessingItem()
    {
        // Opens the item info panel for the running job's product; nothing happens without a job.
        if (ThisProgressInfo.ID > 0)
        {
            CSV.work_desk_def wInfo = CSV.work_desk_def.Get(ThisProgressInfo.ID);
            LoadPanel.AddPanel("PropInfoPanel");
            PropInfoPanel.Me.Init(wInfo.process_item_type, wInfo.process_item_id, wInfo.process_item_quantity, false);
        }
    }


    /// <summary>
    /// 点击选择界面的icon
    /// </summary>
    public void OnClickClickProcessingItemIcon()
    {
        // ClickPropID stays 0 until a recipe is picked, so the icon does nothing before then.
        if (ClickPropID > 0)
        {
            CSV.work_desk_def wInfo = CSV.work_desk_def.Get(ClickPropID);
            LoadPanel.AddPanel("PropInfoPanel");
            PropInfoPanel.Me.Init(wInfo.process_item_type, wInfo.process_item_id, wInfo.process_item_quantity, false);
        }
    }



    /// <summary>
    /// 点击左侧材料
    /// </summary>
    public void OnClickProcessMaterialItem(GameObject Btn)
    {
        // Slot names "0".."3" index the recipe's cost arrays, so only the slots InitProcessInfoUI
        // left visible can be clicked.
        int Index = int.Parse(Btn.name);

        CSV.work_desk_def wInfo = CSV.work_desk_def.Get(ClickPropID);
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(wInfo.cost_item_type[Index], wInfo.cost_item_id[Index], wInfo.cost_item_quantity[Index], false);

    }



    /// <summary>
    /// 加速界面点击物品
    /// </summary>
    public void OnClickSpeedUpMaterial()
    {
        CSV.work_quicken_def QInfo = CSV.work_quicken_def.Get(1);
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(QInfo.cost_item[0], QInfo.cost_item[1], QInfo.cost_item[2], false);
    }



    /// <summary>
    /// The tab's name becomes ClickSeedUpUITips, and the dialog is redrawn on that page.
    /// </summary>
    public void OnClickSpeedUpTips(GameObject Btn)
    {
        ClickSeedUpUITips = int.Parse(Btn.name);
        InitSpeedUpUI();
    }
    #endregion

    /// <summary>
    /// Clearing IsSeedUp makes InitRightTop hide the speed hint the next time it runs.
    /// </summary>
    private void OnClose()
    {
        LoadPanel.ClosePanel(this.gameObject);
        ThisProgressInfo.IsSeedUp = false;
    }

    /// <summary>
    /// The tab button's name "0" or "1" selects the content, and the whole panel is redrawn.
    /// </summary>
    public void OnClickTips(GameObject btn)
    {
        ClickTips = int.Parse(btn.name);
        Init();
    }


    private void OnClickMeltingFurnace()
    {
        LoadPanel.AddPanel("MeltingFurnacePanel");
    }

    private void OnClickAnvil()
    {
        LoadPanel.AddPanel("AnvilPanel");
    }


    /// <summary>
    /// Time.time of the last sprite swap; swaps happen at least 0.5 s apart.
    /// </summary>
    private float AnmationSTTime = 0;
    private Sprite build1;
    private Sprite build2;

    /// <summary>
    /// While the hint is visible, it swaps between build1 and build2 about every half second,
    /// choosing by whether the current sprite's name contains "1". While hidden, the sprite is
    /// cleared so the next show starts again from build1.
    /// </summary>
    private void UpdateSpeedUPImage()
    {
        if (SpeedHintTrans.gameObject.activeSelf)
        {
            if (Time.time - AnmationSTTime > 0.5f)
            {
                if (SpeedHintImage.sprite == null)
                {
                    SpeedHintImage.sprite = build1;
                }
                else if (SpeedHintImage.sprite.name.Contains("1"))
                {
                    SpeedHintImage.sprite = build2;
                }
                else
                {
                    SpeedHintImage.sprite = build1;
                }



                AnmationSTTime = Time.time;
            }
        }
        else
        {
            if (SpeedHintImage.sprite != null)
            {
                SpeedHintImage.sprite = null;
            }
        }
    }


    /// <summary>
    /// Redraws the current job every frame, so changes any code makes to the shared record show at
    /// once, then advances the hint animation.
    /// </summary>
    void Update()
    {
        InitRightTop();
        UpdateSpeedUPImage();
    }

}
