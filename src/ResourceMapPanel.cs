/*
 * Builds and keeps updated a Unity panel that shows two resource maps side by side, the left bound
 * to disorder-instance record 1 and the right to record 2. Awake caches child transforms by path,
 * and Start pulls shared player state from PlayerData.Me. Start then fills both sides through
 * Init, seeds each map's refresh stamp with the current world time if it reads "0", and wires the
 * buttons. Init runs before that seeding, so the first countdown uses the stored stamp until
 * Update's ShowTime rewrites it from the seeded value. Each Go button either enters the map
 * instance or closes the panel and sends the hero toward place -12.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResourceMapPanel : MonoBehaviour
{

    #region 字段
    /// <summary>
    /// The UI references below are looked up once in Awake by fixed child paths.
    /// </summary>
    Text TitleText;
    Button RetBtn;

    Button LeftGoBtn;
    Button RightGoBtn;
    Transform LeftTrans;
    Transform RightTrans;

    /// <summary>
    /// Assigned in Start from PlayerData.Me and read by every later method; Start writes the map
    /// refresh stamps back into ThisResourceMapInfo.
    /// </summary>
    HeroInfo hero;
    ResourceMapInfo ThisResourceMapInfo;
    WorldBaseInfo wInfo;
    ExplorationSchedule ThisExplorationSchedule;


    /// <summary>
    /// Popup for the trait-raise offer, shown by OnClickTraitRaiseBtn and hidden by its True and
    /// Ret buttons.
    /// </summary>
    Transform TraitRaiseUITrans;

    #endregion

    /// <summary>
    /// Each path must exist in the prefab; transform.Find returns null for a missing child and the
    /// chained GetComponent call then throws.
    /// </summary>
    private void Awake()
    {
        TitleText = transform.Find("Title").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        LeftTrans = transform.Find("Left");
        RightTrans = transform.Find("Right");
        LeftGoBtn = transform.Find("Left/Button").GetComponent<Button>();
        RightGoBtn = transform.Find("Right/Button").GetComponent<Button>();

        TraitRaiseUITrans = transform.Find("TraitRaiseUI");
    }


    // Use this for initialization
    void Start()
    {
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        hero = PlayerData.Me.GetHero();
        ThisResourceMapInfo = PlayerData.Me.GetresourceMapInfo();
        wInfo = PlayerData.Me.GetWorldInfo();


        Init();


        //读取最新刷新时的世界时间
        if (ThisResourceMapInfo.Map_1_UpdateTime == "0")
        {
            // The stamp is stored as the decimal string of the world time, so a world time of 5000
            // is stored as "5000"; "0" marks a map that was never stamped.
            ThisResourceMapInfo.Map_1_UpdateTime = "" + wInfo.TheWorldTimeLong;
        }
        if (ThisResourceMapInfo.Map_2_UpdateTime == "0")
        {
            ThisResourceMapInfo.Map_2_UpdateTime = "" + wInfo.TheWorldTimeLong;
        }

        RetBtn.onClick.AddListener(OnClose);
        LeftGoBtn.onClick.AddListener(OnClickLeftGoBtn);
        RightGoBtn.onClick.AddListener(OnClickRightGoBtn);
        TraitRaiseUITrans.Find("True").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUITrueBtn);
        TraitRaiseUITrans.Find("GoShop").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUIGoShopBtn);
        // The popup's Ret button reuses the confirm handler, since both only hide the popup.
        TraitRaiseUITrans.Find("Ret").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUITrueBtn);
    }

    private void Init()
    {
        // Sets the title text and then fills each side once; only the countdown, count and lock
        // are refreshed per frame afterwards.
        TitleText.text = DescFormat.GetDesc(CSV.system_chapter2_def.Get(4).name);

        InitLeft();
        InitRight();
    }




    /// <summary>
    /// Returns true only when the hero's move state starts at place -12, the same id both Go
    /// buttons pass to Hero.SetMoveDestination.
    /// </summary>
    private bool IsArrive()
    {
        if (hero.MoveState.StartPlaceID == -12)
        {
            return true;
        }
        else
        {
            return false;
        }

    }
    //初始化左边页面显示
    private void InitLeft()
    {
        CSV.instance_disorder_def instanceDef = CSV.instance_disorder_def.Get(1);
        CSV.instance_def insDef = CSV.instance_def.Get(instanceDef.instance_id);


        // Seconds left until refresh: renew_time times 3600, minus the world time elapsed since
        // the stamp. With renew_time 2, world time 10000 and stamp 4000, this gives 7200 - 6000 =
        // 1200. The result goes negative once the period has passed, because nothing in this class
        // resets the stamp, and long.Parse throws on a non-numeric stamp.
        long DoubleDropCounter =
                   (instanceDef.renew_time * 3600) -
                   (wInfo.TheWorldTimeLong - long.Parse(ThisResourceMapInfo.Map_1_UpdateTime));



        //标题
        LeftTrans.Find("MapInfo/Condition").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(172);


        //进度条
        if (insDef.mark_event[0] == 0)//如果数组中的第一个是0，表示没有数组，则
        {
            // A leading 0 hides the whole progress bar; the check reads index 0, so mark_event
            // must have at least one entry.
            LeftTrans.Find("MapInfo/Progress").gameObject.SetActive(false);
        }
        else
        {
            // Progress children are named "1" to "n" to match the mark events, so the prefab needs
            // one child per event. Events found in PassEventID get sprite "9" and all others get
            // sprite "10".
            for (int i = 0; i < insDef.mark_event.Length; i++)
            {
                LeftTrans.Find("MapInfo/Progress/" + (i + 1)).gameObject.SetActive(true);
                if (ThisExplorationSchedule.PassEventID.Contains(insDef.mark_event[i]))
                {
                    LeftTrans.Find("MapInfo/Progress/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetCommen("9");
                }
                else
                {
                    LeftTrans.Find("MapInfo/Progress/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetCommen("10");
                }
                // Resizes the image to the sprite just assigned, because the two sprites may
                // differ in size.
                LeftTrans.Find("MapInfo/Progress/" + (i + 1)).GetComponent<Image>().SetNativeSize();
            }
        }


        //资源名字，展示，时间，次数，前页简介
        LeftTrans.Find("MapInfo/Info").GetComponent<Text>().text = DescFormat.GetDesc(instanceDef.produce_desc[0]);
        // produce_desc must hold at least two entries, the first for Info and the second for
        // InfoNum.
        LeftTrans.Find("MapInfo/InfoNum").GetComponent<Text>().text = DescFormat.GetDesc(instanceDef.produce_desc[1]);
        LeftTrans.Find("MapInfo/Name").GetComponent<Text>().text = DescFormat.GetDesc(instanceDef.name);
        LeftTrans.Find("MapInfo/BGInfo").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(851) + DescFormat.GetDesc(instanceDef.story_desc);
        LeftTrans.Find("MapInfo/UpdateTime").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(852) + TimeFormat.GetTimeFormat_2(DoubleDropCounter, "时分");
        // Shows the remaining entry count against a fixed maximum of 1.
        LeftTrans.Find("MapInfo/Times").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(853) + ThisResourceMapInfo.Map_1_Num + "/1";

        //掉落
        LeftTrans.Find("FirstDrop/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(854);
        LeftTrans.Find("OtherDrop/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(855);




        LeftTrans.Find("OtherDrop/Text").GetComponent<Text>().text = DescFormat.GetDesc(instanceDef.normal_drop_desc);


        //前往按钮
        if (IsArrive())
        {
            // Label 166 is shown when the hero has arrived and 167 otherwise, matching the two
            // branches of OnClickLeftGoBtn.
            LeftTrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(166);
        }
        else
        {
            LeftTrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
        }


        //初次掉落
        Transform FirstDropTrans = LeftTrans.Find("FirstDrop");
        Transform FirstDropItemTrans = FirstDropTrans.Find("Item");
        Transform FirstDropContent = FirstDropTrans.Find("Scroll View/Viewport/Content");

        // Clears earlier clones so that a repeated fill does not duplicate icons. The Item
        // template lives outside Content, so it survives this step.
        DeleteNoUsePanel.DeleteChild(FirstDropContent);

        FirstDropItemTrans.gameObject.SetActive(true);

        // A null list leaves the content empty.
        var list = DropModule.AnalysisDrop(instanceDef.first_drop);
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Each entry has three '|' parts, and the number after '=' is taken from each. For
                // example, "x=1|y=2002|z=5" gives tpe 1, cid 2002 and cnt 5. A part without '='
                // makes the index throw.
                string[] tts = list[i].Split('|');
                int tpe = int.Parse(tts[0].Split('=')[1]);
                int cid = int.Parse(tts[1].Split('=')[1]);
                int cnt = int.Parse(tts[2].Split('=')[1]);

                Transform tran = GameObject.Instantiate(FirstDropItemTrans);
                tran.gameObject.SetActive(true);
                // SetParent keeps the world transform by default, so the scale is reset to one
                // under the content.
                tran.SetParent(FirstDropContent);
                tran.localScale = Vector3.one;
                // The name encodes type_id_count (for example "1_2002_5"), which OnClickRewardItem
                // parses back.
                tran.name = "" + tpe + "_" + cid + "_" + cnt;

                tran.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(tpe, cid);

            }
        }
        // The template is hidden again so that only the clones show.
        FirstDropItemTrans.gameObject.SetActive(false);
    }







    //显示刷新时间
    void ShowTime()
    {
        // Runs every frame from Update and repeats the Init countdown formula for both maps. It
        // only rewrites the UpdateTime and Times texts and changes no stamp or count.
        CSV.instance_disorder_def instanceDef = CSV.instance_disorder_def.Get(1);
        long DoubleDropCounter =
                   (instanceDef.renew_time * 3600) -
                   (wInfo.TheWorldTimeLong - long.Parse(ThisResourceMapInfo.Map_1_UpdateTime));
        LeftTrans.Find("MapInfo/UpdateTime").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(852) + TimeFormat.GetTimeFormat_2(DoubleDropCounter, "时分");
        LeftTrans.Find("MapInfo/Times").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(853) + ThisResourceMapInfo.Map_1_Num + "/1";



        instanceDef = CSV.instance_disorder_def.Get(2);
        DoubleDropCounter =
                 (instanceDef.renew_time * 3600) -
                 (wInfo.TheWorldTimeLong - long.Parse(ThisResourceMapInfo.Map_2_UpdateTime));

        RightTrans.Find("MapInfo/UpdateTime").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(852) + TimeFormat.GetTimeFormat_2(DoubleDropCounter, "时分");
        RightTrans.Find("MapInfo/Times").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(853) + ThisResourceMapInfo.Map_2_Num + "/1";
    }





    //初始化右边页面显示
    private void InitRight()
    {

        // Mirrors InitLeft for record 2, using the Map_2 stamp and count, and adds a lock overlay.
        CSV.instance_disorder_def instanceDef = CSV.instance_disorder_def.Get(2);
        CSV.instance_def insDef = CSV.instance_def.Get(instanceDef.instance_id);

        long DoubleDropCounter =
                   (instanceDef.renew_time * 3600) -
                   (wInfo.TheWorldTimeLong - long.Parse(ThisResourceMapInfo.Map_2_UpdateTime));





        //通用条件是否解锁
        if (PlayerData.Me.GetGProperty().functionAccess.IsUnLockRescoureMap)
        {
            // The lock overlay covers the right side until functionAccess.IsUnLockRescoureMap is
            // true, and Update repeats this check every frame.
            RightTrans.Find("Lock").gameObject.SetActive(false);
        }
        else
        {
            RightTrans.Find("Lock").gameObject.SetActive(true);
            RightTrans.Find("Lock/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(856);
        }







        //标题
        RightTrans.Find("MapInfo/Condition").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(172);


        //进度条
        if (insDef.mark_event[0] == 0)//如果数组中的第一个是0，表示没有数组，则
        {
            // Same rule as on the left: a leading 0 hides the progress bar, and at least one entry
            // must exist.
            RightTrans.Find("MapInfo/Progress").gameObject.SetActive(false);
        }
        else
        {
            for (int i = 0; i < insDef.mark_event.Length; i++)
            {
                RightTrans.Find("MapInfo/Progress/" + (i + 1)).gameObject.SetActive(true);
                if (ThisExplorationSchedule.PassEventID.Contains(insDef.mark_event[i]))
                {
                    RightTrans.Find("MapInfo/Progress/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetCommen("9");
                }
                else
                {
                    RightTrans.Find("MapInfo/Progress/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetCommen("10");
                }
                RightTrans.Find("MapInfo/Progress/" + (i + 1)).GetComponent<Image>().SetNativeSize();
            }
        }


        //资源名字，展示，时间，次数，前页简介
        RightTrans.Find("MapInfo/Info").GetComponent<Text>().text = DescFormat.GetDesc(instanceDef.produce_desc[0]);
        RightTrans.Find("MapInfo/InfoNum").GetComponent<Text>().text = DescFormat.GetDesc(instanceDef.produce_desc[1]);
        RightTrans.Find("MapInfo/Name").GetComponent<Text>().text = DescFormat.GetDesc(instanceDef.name);
        RightTrans.Find("MapInfo/BGInfo").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(851) + DescFormat.GetDesc(instanceDef.story_desc);
        RightTrans.Find("MapInfo/UpdateTime").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(852) + TimeFormat.GetTimeFormat_2(DoubleDropCounter, "时分");
        RightTrans.Find("MapInfo/Times").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(853) + ThisResourceMapInfo.Map_2_Num + "/1";

        //掉落
        RightTrans.Find("FirstDrop/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(854);
        RightTrans.Find("OtherDrop/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(855);
        RightTrans.Find("OtherDrop/Text").GetComponent<Text>().text = DescFormat.GetDesc(instanceDef.normal_drop_desc);


        //前往按钮
        if (IsArrive())
        {
            RightTrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(166);
        }
        else
        {
            RightTrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
        }






        //初次掉落
        Transform FirstDropTrans = RightTrans.Find("FirstDrop");
        Transform FirstDropItemTrans = FirstDropTrans.Find("Item");
        Transform FirstDropContent = FirstDropTrans.Find("Scroll View/Viewport/Content");


        // Clears the right side's earlier clones; the template is toggled on for cloning and
        // hidden again afterwards, as on the left.
        DeleteNoUsePanel.DeleteChild(FirstDropContent);

        FirstDropItemTrans.gameObject.SetActive(true);

        var list = DropModule.AnalysisDrop(instanceDef.first_drop);
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Uses the same "key=value|key=value|key=value" parsing as the left side, and the
                // clone name feeds OnClickRewardItem.
                string[] tts = list[i].Split('|');
                int tpe = int.Parse(tts[0].Split('=')[1]);
                int cid = int.Parse(tts[1].Split('=')[1]);
                int cnt = int.Parse(tts[2].Split('=')[1]);

                Transform tran = GameObject.Instantiate(FirstDropItemTrans);
                tran.gameObject.SetActive(true);
                tran.SetParent(FirstDropContent);
                tran.localScale = Vector3.one;
                tran.name = "" + tpe + "_" + cid + "_" + cnt;

                tran.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(tpe, cid);

            }
        }
        FirstDropItemTrans.gameObject.SetActive(false);
    }



    //关闭界面
    private void OnClose()
    {
        // Closes this panel by its GameObject, while the Go handlers close it by name.
        LoadPanel.ClosePanel(gameObject);
    }

    //左边按钮点击事件
    private void OnClickLeftGoBtn()
    {
        // Checks arrival first and then the remaining count; the count is only read here and never
        // decremented.
        CSV.instance_disorder_def instanceDef = CSV.instance_disorder_def.Get(1);
        if (IsArrive())
        {

            // Zero or a negative count shows hint 1032 and keeps the panel open.
            if (ThisResourceMapInfo.Map_1_Num > 0)
            {
                MapJumpModule.MapJump(instanceDef.instance_id);
                // The jump is started before the panel closes.
                LoadPanel.ClosePanel(name);
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1032));
            }
        }
        else
        {
            // Before arrival, the panel closes and the hero is sent to place -12, the place
            // IsArrive tests for.
            LoadPanel.ClosePanel(name);

            Hero.SetMoveDestination(-12);
        }
    }

    //右边按钮点击事件
    private void OnClickRightGoBtn()
    {
        // Checks arrival, then the unlock, then the count. A hero who has not arrived is sent to
        // -12 even while the map is locked.
        CSV.instance_disorder_def instanceDef = CSV.instance_disorder_def.Get(2);

        //启动条件检查，到达目标
        if (IsArrive())
        {
            if (PlayerData.Me.GetGProperty().functionAccess.IsUnLockRescoureMap)
            {

                if (ThisResourceMapInfo.Map_2_Num > 0)
                {
                    MapJumpModule.MapJump(instanceDef.instance_id);
                    LoadPanel.ClosePanel(name);
                }
                else
                {
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1032));
                }
            }
            else
            {
                // Arrived but locked shows hint 1004.
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1004));
            }
        }
        else
        {
            LoadPanel.ClosePanel(name);
            Hero.SetMoveDestination(-12);
        }
    }


    //掉落物品点击，查看物品
    public void OnClickRewardItem(GameObject btn)
    {
        // Expects a GameObject named like "1_2002_5", which gives type 1, id 2002 and count 5.
        // Fewer than three '_' parts or a non-numeric part makes this throw.
        int ItemType = int.Parse(btn.name.Split('_')[0]);
        int ItemId = int.Parse(btn.name.Split('_')[1]);
        int ItemCount = int.Parse(btn.name.Split('_')[ 2 ]);


        // AddPanel has to create the panel before PropInfoPanel.Me is used.
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(ItemType, ItemId, ItemCount);


    }

    /// <summary>
    /// Opens the pass-condition hint for record 1's instance; OnClickConditionBtn_2 does the same
    /// for record 2.
    /// </summary>
    public void OnClickConditionBtn_1()
    {
        CSV.instance_disorder_def instanceDef = CSV.instance_disorder_def.Get(1);
        LoadPanel.AddPanel("PassConditionHintPanel");
        PassConditionHintPanel.Me.Init(instanceDef.instance_id);

    }
    public void OnClickConditionBtn_2()
    {
        CSV.instance_disorder_def instanceDef = CSV.instance_disorder_def.Get(2);
        LoadPanel.AddPanel("PassConditionHintPanel");
        PassConditionHintPanel.Me.Init(instanceDef.instance_id);

    }


    #region 提升天赋技能
    /// <summary>
    /// 初始化字面
    /// </summary>
    void InitTraitRaiseUITrans()
    {
        TraitRaiseUITrans.gameObject.SetActive(true);

        // The popup texts come from mall function record 1150, with its price appended after label
        // 422.
        CSV.system_mall_function_def def = CSV.system_mall_function_def.Get(1150);

        TraitRaiseUITrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1038);
        TraitRaiseUITrans.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(def.name);
        TraitRaiseUITrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(def.desc);
        TraitRaiseUITrans.Find("Prices").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(422) + def.price;
        TraitRaiseUITrans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
        TraitRaiseUITrans.Find("GoShop/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(464);

    }

    //确定
    void OnClickTraitRaiseUITrueBtn()
    {
        TraitRaiseUITrans.gameObject.SetActive(false);
    }
    //去商店
    void OnClickTraitRaiseUIGoShopBtn()
    {
        // Hides the popup before opening the shop, so the popup is not left showing under it.
        TraitRaiseUITrans.gameObject.SetActive(false);
        LoadPanel.AddPanel("ShopPanel");
        ShopPanel.Me.Init(2, 3);
    }

    /// <summary>
    /// Public entry that shows and fills the trait-raise popup.
    /// </summary>
    public void OnClickTraitRaiseBtn()
    {
        InitTraitRaiseUITrans();
    }
    #endregion


    /// <summary>
    /// Runs every frame: refreshes both countdowns and counts, then re-applies the right side's
    /// lock state, so an unlock made while the panel is open takes effect without reopening it.
    /// </summary>
    void Update()
    {
        ShowTime();

        //通用条件是否解锁
        if (PlayerData.Me.GetGProperty().functionAccess.IsUnLockRescoureMap)
        {
            RightTrans.Find("Lock").gameObject.SetActive(false);
        }
        else
        {
            RightTrans.Find("Lock").gameObject.SetActive(true);
            RightTrans.Find("Lock/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(856);
        }
    }
}
