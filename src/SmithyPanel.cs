/*
 * Drives the crafting and upgrade panel for one building. Init reads the building's device row and
 * fills three areas: the top strip shows the icon, durability percentage and build or upgrade
 * materials; the left scroll view lists recipes; the right side shows the selected recipe's
 * outcomes and costs. ClickPropID ties the left list, the right details and OnClickMake together.
 * IsCanLvUp, IsCanMake and IsHaveLifeAttrib are cached by the Init methods and read later by the
 * click handlers. Upgrading runs as a timed bar advanced from Update; while it is visible most
 * buttons are ignored, and when it fills the building is upgraded, materials are removed and the
 * panel is rebuilt.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SmithyPanel : MonoBehaviour
{

    /// <summary>
    /// Seconds the upgrade bar takes to fill, set from upgrade_time in Init; it divides
    /// Time.deltaTime each frame, so a value of 2 adds 0.5 of fill per second.
    /// </summary>
    int LvUpTime = 1;

    /// <summary>
    /// Most recently awakened instance, exposed through Me; a newer panel overwrites it.
    /// </summary>
    static SmithyPanel ms_me;

    /// <summary>
    /// Badge on the building icon, shown while durability is zero or below.
    /// </summary>
    Transform BuildHintTrans;

    FunctionBuild ThisBuild;
    GameProperty GProperty;

    Transform CenterTrans;

    Transform TopTrans;
    Transform NoBuildUI;
    Transform LvUpTrans;
    Image LvUpSliderImage;

    /// <summary>
    /// Cleared by InitTop when any build or upgrade material is short; OnClickLvUp refuses to start
    /// the upgrade while it is false.
    /// </summary>
    bool IsCanLvUp = true;
    /// <summary>
    /// Cleared by InitMakeMaterial when any material for the selected recipe is short.
    /// </summary>
    bool IsCanMake = true;
    /// <summary>
    /// Cleared by InitMakeMaterial when the hero lacks the food or vigor the recipe needs; it is
    /// never cleared while Practice_makes_perfect access is on.
    /// </summary>
    bool IsHaveLifeAttrib = true;

    /// <summary>
    /// Per-recipe counter shared with PlayerData, keyed by the recipe id as a string;
    /// InitCenter_Left seeds 0 for each listed recipe that has no entry yet.
    /// </summary>
    Dictionary<string,int> PropMakeTimesDic;

    public static SmithyPanel Me
    {
        get{return ms_me;}
    }

    /// <summary>
    /// Child transforms are cached by hierarchy path, so renaming Top, Center, NoBuild or their
    /// children breaks these lookups.
    /// </summary>
    void Awake()
    {
        ms_me = this;

        TopTrans = transform.Find("Top");
        BuildHintTrans = TopTrans.Find("BuildIcon/Hint");
        CenterTrans = transform.Find("Center");

        LvUpSliderImage = TopTrans.Find("LvUpSlider/Image").GetComponent<Image>();
        LvUpTrans = TopTrans.Find("LvUpSlider");
        NoBuildUI = transform.Find("NoBuild");

        GProperty = PlayerData.Me.GetGProperty();
        PropMakeTimesDic = PlayerData.Me.GetPropMakeTimesDic();
    }

    void Start()
    {
        
    }

    //初始化功能界面
    public void Init(FunctionBuild info)
    {
        // Must run before the first Update, which reads ThisBuild. InitCenter_Left has to run
        // before InitCenter_Right because it picks ClickPropID when none is set.
        // UpdateLvUpProgress also calls this to rebuild after an upgrade.
        transform.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc(CSV.device_def.Get(info.ID).device_name);
        LvUpTime = CSV.device_def.Get(info.ID).upgrade_time;
        ThisBuild = info;
        InitTop();
        InitCenter_Left();
        InitCenter_Right();
        // Hiding the bar on every rebuild also ends a finished upgrade and re-enables the handlers
        // gated on it.
        LvUpTrans.gameObject.SetActive(false);

        //是否建造功能UI
        if (ThisBuild.IsBuild)
        {
            NoBuildUI.gameObject.SetActive(false);
        }
        else
        {
            InitNoBuild();
        }
    }

    //设置更换部件角标
    void SetBuildHint()
    {
        // Called every frame from Update, so the badge follows durability changes made elsewhere,
        // such as by repair.
        if (ThisBuild.Durable <= 0)
        {
            BuildHintTrans.gameObject.SetActive(true);
        }
        else
        {
            BuildHintTrans.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 初始化无建筑UI
    /// </summary>
    void InitNoBuild()
    {
        // Shown over the panel when the building is not yet built; the building stays buildable
        // through the top button.
        NoBuildUI.gameObject.SetActive(true);
        NoBuildUI.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(588);
        NoBuildUI.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    //初始化顶部
    public void InitTop()
    {
        // Reset before the material loop so a shortage from an earlier refresh does not linger.
        IsCanLvUp = true;
        CSV.device_def dec = CSV.device_def.Get(ThisBuild.ID);
        TopTrans.Find("BuildIcon").GetComponent<Image>().sprite = LoadSprite.GetDeviceIcon(dec.res_id);
        // Durability as a fraction of the value from BuildGenerate.GetBuildAbrasion; for example,
        // 30 of 120 gives 0.25, shown as 25%, and the int cast truncates 0.999 to 99%.
        float durable = ThisBuild.Durable * 1f / BuildGenerate.GetBuildAbrasion(ThisBuild.ID);
        TopTrans.Find("BuildIcon/Text").GetComponent<Text>().text = (int)(durable * 100) + "%";
        // A built device whose upgrade_device_id is -1 has no next level, so the material row is
        // hidden and the description is shown instead.
        if (ThisBuild.IsBuild && dec.upgrade_device_id == -1)
        {
            TopTrans.Find("Matrial").gameObject.SetActive(false);
            TopTrans.Find("Button").gameObject.SetActive(true);
            TopTrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(546); 
            TopTrans.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(dec.device_desc);
        }
        else
        {
            TopTrans.Find("Text").GetComponent<Text>().text = string.Empty;
            TopTrans.Find("Matrial").gameObject.SetActive(true);
            TopTrans.Find("Button").gameObject.SetActive(true);
            int[] types;
            int[] ids;
            int[] nums;
            // A built device shows the next level's costs; an unbuilt one shows its own cost to be
            // built.
            if (ThisBuild.IsBuild)
            {
                CSV.device_def nextDec = CSV.device_def.Get(dec.upgrade_device_id);
                types = nextDec.upgrade_material_type;
                ids = nextDec.upgrade_material_id;
                nums = nextDec.upgrade_material_num;
                TopTrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(132);
            }
            else
            {
                types = dec.upgrade_material_type;
                ids = dec.upgrade_material_id;
                nums = dec.upgrade_material_num;
                TopTrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(370);
            }
            
            // The type, id and count arrays are read in parallel by index. Slot i+1 under Matrial
            // shows held/needed, in red when the backpack holds fewer than needed.
            for (int i = 0; i < types.Length; i++)
            {
                TopTrans.Find("Matrial/" + (i + 1)).gameObject.SetActive(true);
                int has = BackpackModule.GetPropNum(types[i], ids[i]);
                TopTrans.Find("Matrial/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(types[i], ids[i]);
                if (nums[i] <= has)
                {
                    TopTrans.Find("Matrial/" + (i + 1) + "/Text").GetComponent<Text>().text = has + "/" + nums[i];
                }
                else
                {
                    IsCanLvUp = false;
                    TopTrans.Find("Matrial/" + (i + 1) + "/Text").GetComponent<Text>().text = "<color=#ab0e0e>" + has + "/" + nums[i] +"</color>";
                }
            }

            // Unused slots up to the sixth are hidden; with 2 materials, slots 3 to 6 are hidden.
            for (int i = types.Length; i < 6; i++)
            {
                TopTrans.Find("Matrial/" + (i + 1)).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 初始化左边功能UI
    /// </summary>
    void InitCenter_Left()
    {
        // Collects every device id sharing this building's device_type, so recipes made at any
        // level of the device line are considered.
        int type = CSV.device_def.Get(ThisBuild.ID).device_type;
        List<int> devID = new List<int>();
        foreach (KeyValuePair<int, CSV.device_def> kv in CSV.device_def.ms_table)
        {
            if (kv.Value.device_type == type)
            {
                devID.Add(kv.Value.id);
            }
        }
        Transform item = CenterTrans.Find("Left/Item");
        Transform content = CenterTrans.Find("Left/Scroll View/Viewport/Content");
        DeleteNoUsePanel.DeleteChild(content, string.Empty);
        foreach (KeyValuePair<int, CSV.device_make> kv in CSV.device_make.ms_table)
        {
            if (devID.Contains(kv.Value.make_device))
            {
                // make_show_type 1 always lists the recipe, 0 lists it only when its make_device
                // id is at or above this building's id, and other values hide it. For example,
                // with building id 3, a type-0 recipe at device 2 is hidden and one at device 4 is
                // listed but locked.
                if (kv.Value.make_show_type == 1 || (kv.Value.make_show_type == 0 && kv.Value.make_device >= ThisBuild.ID))
                {
                    // The first listed recipe becomes the selection when none is set.
                    if (ClickPropID == 0)
                        ClickPropID = kv.Value.id;
                    Transform trans = GameObject.Instantiate(item);
                    trans.SetParent(content);
                    trans.gameObject.SetActive(true);
                    trans.localScale = Vector3.one;
                    // The item is named by its recipe id, which OnClickPropIcon parses back and
                    // uses to find the previous selection among siblings.
                    trans.name = string.Empty + kv.Value.id;
                    trans.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(kv.Value.disp_type, kv.Value.disp_id);
                    // Recipes needing a higher device id than this building get a lock overlay and
                    // their lock_tips text.
                    if (kv.Value.make_device > ThisBuild.ID)
                    {
                        trans.Find("Image").gameObject.SetActive(true);
                        trans.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(kv.Value.lock_tips);
                    }
                    if (ClickPropID == kv.Value.id)
                        trans.Find("Click").gameObject.SetActive(true);

                    // Only missing keys are seeded, so existing counts are kept across rebuilds.
                    if (!PropMakeTimesDic.ContainsKey(string.Empty + kv.Value.id))
                    {
                        PropMakeTimesDic[string.Empty + kv.Value.id] = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds one line per attribute id from 1 to ATTRIBUTE.MAX whose value for the equipment is
    /// positive, as the attribute name followed by a red +value; it returns an empty string when
    /// none are positive.
    /// </summary>
    string GetEquipAttribDesc(int EquipID)
    {
        string strAttrib = string.Empty;
        for (int i = 1; i <= (int)ATTRIBUTE.MAX; i++)
        {
            
            float value = PropModule.GetEquipAttrib(EquipID, i);
            if (value > 0)
            {
                strAttrib += DescFormat.GetDesc(CSV.role_attribute_def.Get(i).attribute_name)
                + "  <color=#ab0e0e>+" + value + "</color>\n";
            }
        }
        return strAttrib;
    }

    /// <summary>
    /// 初始化右边制造描述UI
    /// </summary>
    void InitCenter_Right()
    {
        // Shows the selected recipe's three outcome columns, reading index 0 to 2 of each target
        // array, so those arrays need at least three entries.
        CSV.device_make info = CSV.device_make.Get(ClickPropID);
        CenterTrans.Find("Right/Image/Name").GetComponent<Text>().text = PropModule.GetPropName(info.disp_type, info.disp_id);
        if (ThisBuild.ID >= info.make_device)
            CenterTrans.Find("Right/Image/Hint").GetComponent<Text>().text = string.Empty;
        else
            CenterTrans.Find("Right/Image/Hint").GetComponent<Text>().text = string.Empty;
        // The first text of each column comes from target_desc2 without JuniorBlacksmith access
        // and from target_rand_pay5_desc with it.
        if (!GProperty.functionAccess.JuniorBlacksmith)
        {
            CenterTrans.Find("Right/Image/1/1").GetComponent<Text>().text = DescFormat.GetDesc(info.target_desc2[0]);
            CenterTrans.Find("Right/Image/2/1").GetComponent<Text>().text = DescFormat.GetDesc(info.target_desc2[1]);
            CenterTrans.Find("Right/Image/3/1").GetComponent<Text>().text = DescFormat.GetDesc(info.target_desc2[2]);
        }
        else
        {
            CenterTrans.Find("Right/Image/1/1").GetComponent<Text>().text = DescFormat.GetDesc(info.target_rand_pay5_desc[0]);
            CenterTrans.Find("Right/Image/2/1").GetComponent<Text>().text = DescFormat.GetDesc(info.target_rand_pay5_desc[1]);
            CenterTrans.Find("Right/Image/3/1").GetComponent<Text>().text = DescFormat.GetDesc(info.target_rand_pay5_desc[2]);
        }
        CenterTrans.Find("Right/Image/1/2").GetComponent<Text>().text = DescFormat.GetDesc(info.target_desc3[0]);
        CenterTrans.Find("Right/Image/2/2").GetComponent<Text>().text = DescFormat.GetDesc(info.target_desc3[1]);
        CenterTrans.Find("Right/Image/3/2").GetComponent<Text>().text = DescFormat.GetDesc(info.target_desc3[2]);
        CenterTrans.Find("Right/Image/1/3").GetComponent<Text>().text = GetEquipAttribDesc(info.target_equip_disp_id[0]);
        CenterTrans.Find("Right/Image/2/3").GetComponent<Text>().text = GetEquipAttribDesc(info.target_equip_disp_id[1]);
        CenterTrans.Find("Right/Image/3/3").GetComponent<Text>().text = GetEquipAttribDesc(info.target_equip_disp_id[2]);
        // Refreshes the costs and the IsCanMake and IsHaveLifeAttrib flags for the new selection.
        InitMakeMaterial();
        CenterTrans.Find("Right/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(137); 
    }

    /// <summary>
    /// 初始化制造需要材料
    /// </summary>
    void InitMakeMaterial()
    {
        // Both flags are reset first and then cleared by any shortage found below.
        IsHaveLifeAttrib = true;
        IsCanMake = true;
        CSV.device_make info = CSV.device_make.Get(ClickPropID);
        CenterTrans.Find("Right/Material/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(135); 
        int[] Types = info.request_material_type;
        int[] Ids = info.request_material_id;
        int[] Nums = info.request_material_num;
        for (int i = 0; i < Types.Length; i++)
        {
            CenterTrans.Find("Right/Material/" + (i + 1)).gameObject.SetActive(true);
            CenterTrans.Find("Right/Material/" + (i + 1) + "/Name").GetComponent<Text>().text = PropModule.GetPropName(Types[i], Ids[i]);
            int has = BackpackModule.GetPropNum(Types[i], Ids[i]);
            CenterTrans.Find("Right/Material/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(Types[i], Ids[i]);
            if(Nums[i] <= has)
            {
                CenterTrans.Find("Right/Material/" + (i + 1) + "/Text").GetComponent<Text>().text = has + "/" + Nums[i];
            }
            else
            {
                IsCanMake = false;
                CenterTrans.Find("Right/Material/" + (i + 1) + "/Text").GetComponent<Text>().text ="<color=#ab0e0e>" + has + "/" + Nums[i] + "</color>";
            }
        }
        // This area has five material slots; with 3 materials, slots 4 and 5 are hidden.
        for (int i = Types.Length; i < 5; i++)
        {
            CenterTrans.Find("Right/Material/" + (i + 1)).gameObject.SetActive(false);
        }
        // Without Practice_makes_perfect access, the food and vigor costs are checked against the
        // hero and shown. With it, the check is skipped and both costs are displayed as 0.
        if (!GProperty.functionAccess.Practice_makes_perfect)
        {
            if (info.request_food > Hero.GetHeroFood() || info.request_vigor > Hero.GetHeroVigor())
            {
                IsHaveLifeAttrib = false;
            }
            CenterTrans.Find("Right/Material/use").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(136) + DescFormat.GetWorldStockDesc(45)
                + DescFormat.GetDesc(CSV.role_attribute_def.Get((int)ATTRIBUTE.VIGOR).attribute_name) + info.request_vigor
                + "    " + DescFormat.GetDesc(CSV.role_attribute_def.Get((int)ATTRIBUTE.FOOD).attribute_name) + info.request_food;
        }
        else
        {
            CenterTrans.Find("Right/Material/use").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(136) + DescFormat.GetWorldStockDesc(45)
                + DescFormat.GetDesc(CSV.role_attribute_def.Get((int)ATTRIBUTE.VIGOR).attribute_name) + "0"
                + "    " + DescFormat.GetDesc(CSV.role_attribute_def.Get((int)ATTRIBUTE.FOOD).attribute_name) + "0";
        }
    }

    /// <summary>
    /// Id of the selected recipe; 0 means none, and InitCenter_Left replaces it with the first
    /// listed recipe.
    /// </summary>
    int ClickPropID = 0;

    /// <summary>
    /// 点击制作道具图标
    /// </summary>
    public void OnClickPropIcon(GameObject btn)
    {
        // The old highlight is found among the clicked item's siblings by the old id used as a
        // name. The new id is then parsed from the clicked item's name.
        btn.transform.parent.Find(string.Empty + ClickPropID).Find("Click").gameObject.SetActive(false);
        ClickPropID = int.Parse(btn.name);
        btn.transform.Find("Click").gameObject.SetActive(true);
        InitCenter_Right();
    }

    /// <summary>
    /// 点击制造材料图标
    /// </summary>
    public void OnClickMaterialIcon(GameObject btn)
    {
        // Ignored while upgrading. The button name is the 1-based slot number, so slot "2" opens
        // PropInfoPanel for material index 1 of the selected recipe.
        if (!LvUpTrans.gameObject.activeSelf)
        {
            CSV.device_make info = CSV.device_make.Get(ClickPropID);
            int[] Types = info.request_material_type;
            int[] Ids = info.request_material_id;
            int[] Nums = info.request_material_num;
            int index = int.Parse(btn.name) - 1;
            LoadPanel.AddPanel("PropInfoPanel");
            PropInfoPanel.Me.Init(Types[index], Ids[index], Nums[index]);
        }
    } 

    /// <summary>
    /// 点击升级材料图标
    /// </summary>
    public void OnClickLvUpMaterial()
    {
        // Recomputes the same material set InitTop shows and opens it in MaterialListInfoPanel.
        if (!LvUpTrans.gameObject.activeSelf)
        {
            CSV.device_def dec = CSV.device_def.Get(ThisBuild.ID);
            int[] types;
            int[] ids;
            int[] nums;
            if (ThisBuild.IsBuild)
            {
                CSV.device_def nextDec = CSV.device_def.Get(dec.upgrade_device_id);
                types = nextDec.upgrade_material_type;
                ids = nextDec.upgrade_material_id;
                nums = nextDec.upgrade_material_num;
            }
            else
            {
                types = dec.upgrade_material_type;
                ids = dec.upgrade_material_id;
                nums = dec.upgrade_material_num;
            }
            LoadPanel.AddPanel("MaterialListInfoPanel");
            MaterialListInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(335), types, ids, nums);
        }
    }

    /// <summary>
    /// 点击制造
    /// </summary>
    public void OnClickMake()
    {
        // Checks run in this order: building built, durability above zero, hero food and vigor,
        // materials, then recipe device not above this one. The first failed check shows its hint
        // and stops.
        if (!LvUpTrans.gameObject.activeSelf)
        {
            if (ThisBuild.IsBuild)
            {
                if (ThisBuild.Durable > 0)
                {
                    if (IsHaveLifeAttrib)
                    {
                        if (IsCanMake)
                        {
                            CSV.device_make info = CSV.device_make.Get(ClickPropID);
                            if (info.make_device <= ThisBuild.ID)
                            {
                                // After crafting, both cost areas are redrawn so the counts and
                                // cached flags match the backpack again.
                                MakeProp.ToMakeProp(ClickPropID);
                                InitMakeMaterial();
                                InitTop();
                            }
                            else
                            {
                                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(332));
                            }
                        }
                        else
                        {
                            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
                        }
                    }
                    else
                    {
                        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(656));
                    }
                }
                else
                {
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(616));
                }
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(371));
            }
        }
    }

    /// <summary>
    /// 点击升级
    /// </summary>
    public void OnClickLvUp()
    {
        // Acts only for an unbuilt building or for a built one whose next level id is above 0. It
        // only starts the timed bar by hiding the materials and button and zeroing the fill; the
        // change itself happens in UpdateLvUpProgress.
        CSV.device_def dec = CSV.device_def.Get(ThisBuild.ID);
        if (dec.upgrade_device_id > 0 || !ThisBuild.IsBuild)
        {
            if (ThisBuild.Durable > 0)
            {
                if (IsCanLvUp)
                {
                    TopTrans.Find("Matrial").gameObject.SetActive(false);
                    TopTrans.Find("Button").gameObject.SetActive(false);
                    LvUpTrans.gameObject.SetActive(true);
                    LvUpSliderImage.fillAmount = 0;
                }
                else
                {
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
                }
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(616));
            }
        }
    }

    /// <summary>
    /// While the bar is visible it grows by deltaTime / LvUpTime each frame; for example, LvUpTime
    /// 2 at 60 fps adds about 0.0083 per frame and fills in about 2 seconds.
    /// </summary>
    void UpdateLvUpProgress()
    {
        if (LvUpTrans.gameObject.activeSelf)
        {
            if (LvUpSliderImage.fillAmount < 1)
            {
                LvUpSliderImage.fillAmount += Time.deltaTime / LvUpTime;
            }
            else
            {
                // The cost set is taken from ThisBuild before BuildGenerate.BuildLvUp is called,
                // then each entry is removed from the backpack.
                CSV.device_def dec = CSV.device_def.Get(ThisBuild.ID);
                int[] types;
                int[] ids;
                int[] nums;
                if (ThisBuild.IsBuild)
                {
                    CSV.device_def nextDec = CSV.device_def.Get(dec.upgrade_device_id);
                    types = nextDec.upgrade_material_type;
                    ids = nextDec.upgrade_material_id;
                    nums = nextDec.upgrade_material_num;
                }
                else
                {
                    types = dec.upgrade_material_type;
                    ids = dec.upgrade_material_id;
                    nums = dec.upgrade_material_num;
                }
                BuildGenerate.BuildLvUp(ThisBuild);
                for (int i = 0; i < types.Length; i++)
                {
                    BackpackModule.DeleteProp(types[i], ids[i], nums[i]);
                }
                // Clearing the selection lets InitCenter_Left pick a fresh recipe from the new
                // list; Init also hides the bar, which ends the upgrade.
                ClickPropID = 0;
                Init(ThisBuild);
            }
        }
    }

    /// <summary>
    /// 点击返回
    /// </summary>
    public void OnClickRet()
    {
        // Closing is blocked while the upgrade bar is running.
        if (!LvUpTrans.gameObject.activeSelf)
        {
            LoadPanel.ClosePanel(this.name);
        }
    }

    /// <summary>
    /// 点击部件维修图标
    /// </summary>
    public void OnClickBuildIcon()
    {
        // Opens the repair panel for this building unless an upgrade is running.
        if (!LvUpTrans.gameObject.activeSelf)
        {
            LoadPanel.AddPanel("BuildRepairPanel");
            BuildRepairPanel.Me.Init(ThisBuild);
        }
    }

    //加载动画相关
    void Update()
    {
        // The durability percentage is recomputed every frame with the same formula InitTop uses.
        UpdateLvUpProgress();
        SetBuildHint();
        CSV.device_def dec = CSV.device_def.Get(ThisBuild.ID);
        float durable = ThisBuild.Durable * 1f / BuildGenerate.GetBuildAbrasion(ThisBuild.ID);
        TopTrans.Find("BuildIcon/Text").GetComponent<Text>().text = (int)(durable * 100) + "%";
    }
}
