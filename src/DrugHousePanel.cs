/*
 * Drives a building panel with two areas: the top lists the materials for the next upgrade or for
 * construction and runs a timed upgrade bar, and the center lists craftable recipes for devices of
 * the same type and shows the selected recipe's details and costs. Init fills all of these from
 * the CSV tables, and it must run before the first Update, which reads ThisBuild every frame. The
 * flags IsCanLvUp, IsCanMake and IsHaveLifeAttrib are worked out while the material rows are
 * drawn, and the click handlers check them later. OnClickLvUp starts an upgrade and
 * UpdateLvUpProgress finishes it, deducting materials and calling Init again to redraw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DrugHousePanel : MonoBehaviour
{
    /// <summary>
    /// Set to the last instance that ran Awake; Me returns it, so other code reaches the open panel
    /// through this static.
    /// </summary>
    private static DrugHousePanel ms_me;

    FunctionBuild ThisBuild;
    GameProperty GProperty;
    Transform CenterTrans;
    Transform TopTrans;
    Transform NoBuildUI;
    Transform BuildHintTrans;

    Image LvUpSliderImage;
    Transform LvUpTrans;

    /// <summary>
    /// Recipe id of the selected device_make row. A value of 0 means nothing is selected yet, and
    /// InitCenter_Left then picks the first recipe it lists. Init does not reset it, so a selection
    /// survives a redraw.
    /// </summary>
    int ClickPropID;
    /// <summary>
    /// Number of seconds the upgrade bar takes to fill. Init reads it from upgrade_time, and
    /// UpdateLvUpProgress divides each frame's deltaTime by it.
    /// </summary>
    int LvUpTime = 1;
    /// <summary>
    /// InitTop clears this when any upgrade material is short, and OnClickLvUp starts the bar only
    /// while it is true.
    /// </summary>
    [SerializeField]
    bool IsCanLvUp = true;
    /// <summary>
    /// InitMakeMaterial clears this when a recipe material is short. OnClickMake also clears it, to
    /// block a repeat press until InitMakeMaterial recomputes it.
    /// </summary>
    bool IsCanMake = true;
    /// <summary>
    /// False when the recipe's food or vigor cost is above the hero's current value. It stays true
    /// when the Practice_makes_perfect access flag skips that check.
    /// </summary>
    bool IsHaveLifeAttrib = true;

    public static DrugHousePanel Me
    {
        get
        {
            return ms_me;
        }
    }

    /// <summary>
    /// Registers the singleton and caches the fixed child transforms. The paths must match the
    /// prefab hierarchy, because the cached references are used later without null checks.
    /// </summary>
    void Awake()
    {
        ms_me = this;

        TopTrans = transform.Find("Top");
        BuildHintTrans = TopTrans.Find("BuildIcon/Hint");
        LvUpSliderImage = TopTrans.Find("LvUpSlider/Image").GetComponent<Image>();
        CenterTrans = transform.Find("Center");
        NoBuildUI = transform.Find("NoBuild");
        LvUpTrans = TopTrans.Find("LvUpSlider");
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Sets the title and the bar duration from the device_def row for info.ID, stores the
    /// building, then redraws the top, the recipe list and the selected recipe in that order.
    /// InitCenter_Right depends on the ClickPropID that InitCenter_Left may set. The upgrade bar is
    /// hidden here, so calling Init again ends any upgrade in progress.
    /// </summary>
    public void Init(FunctionBuild info)
    {
        GProperty = PlayerData.Me.GetGProperty();
        transform.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc(CSV.device_def.Get(info.ID).device_name);
        LvUpTime = CSV.device_def.Get(info.ID).upgrade_time;

        ThisBuild = info;
        InitTop();
        InitCenter_Left();
        InitCenter_Right();
        LvUpTrans.gameObject.SetActive(false);

        if (ThisBuild.IsBuild)
        {
            NoBuildUI.gameObject.SetActive(false);
        }
        else
        {
            InitNoBuild();
        }
    }

    /// <summary>
    /// Shows the repair hint while durability is zero or below. Update calls this every frame, so
    /// the hint follows durability changes made elsewhere.
    /// </summary>
    private void SetBuildHint()
    {
        if (ThisBuild.Durable <= 0)
        {
            BuildHintTrans.gameObject.SetActive(true);
        }
        else
        {
            BuildHintTrans.gameObject.SetActive(false);
        }
    }

    private void InitNoBuild()
    {
        NoBuildUI.gameObject.SetActive(true);
        NoBuildUI.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(588);
        NoBuildUI.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    /// <summary>
    /// Returns the world position of a guide target: ID 31 maps to the Ret child and ID 30 to
    /// Matrial/ClickScope. Any other ID, or a child that Find cannot locate, gets the fixed
    /// fallback vector.
    /// </summary>
    public Vector3 GetGuidePosition(int GuideID)
    {
        Transform TargetTrans = null;
        if (GuideID == 31)
        {
            TargetTrans = transform.Find("Ret");
        }
        if (GuideID == 30)
        {
            TargetTrans = TopTrans.Find("Matrial/ClickScope");
        }

        if (TargetTrans != null)
        {
            return TargetTrans.position;
        }

        return new Vector3(-20000, -1000);
    }

    /// <summary>
    /// Redraws the top area and recomputes IsCanLvUp. The flag starts true and is cleared for any
    /// material that is short, so the result reflects the backpack at the moment of the call.
    /// </summary>
    public void InitTop()
    {
        IsCanLvUp = true;

        CSV.device_def MyBuild = CSV.device_def.Get(ThisBuild.ID);
        TopTrans.Find("BuildIcon").GetComponent<Image>().sprite = LoadSprite.GetDeviceIcon(MyBuild.res_id);

        // A built device whose upgrade_device_id is -1 has no next level. It shows its description
        // and the button instead of a material list.
        if (ThisBuild.IsBuild && MyBuild.upgrade_device_id == -1)
        {
            TopTrans.Find("Matrial").gameObject.SetActive(false);
            TopTrans.Find("Button").gameObject.SetActive(true);
            TopTrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(546);
            TopTrans.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(MyBuild.device_desc);
        }
        else
        {
            TopTrans.Find("Text").GetComponent<Text>().text = string.Empty;
            TopTrans.Find("Matrial").gameObject.SetActive(true);
            TopTrans.Find("Button").gameObject.SetActive(true);

            //是否已建造 优先拿取相应建造材料表数据
            int[] Type, ID, Num;
            // When built, the costs come from the next level's row; when not yet built, they come
            // from this row. OnClickLvUpMaterial and UpdateLvUpProgress repeat the same choice and
            // must stay in step with it.
            if (ThisBuild.IsBuild)
            {
                CSV.device_def NextBuild = CSV.device_def.Get(MyBuild.upgrade_device_id);
                Type = NextBuild.upgrade_material_type;
                ID = NextBuild.upgrade_material_id;
                Num = NextBuild.upgrade_material_num;
                TopTrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(132);
            }
            else
            {
                Type = MyBuild.upgrade_material_type;
                ID = MyBuild.upgrade_material_id;
                Num = MyBuild.upgrade_material_num;
                TopTrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(370);
            }

            // Fills slot i+1 for each requirement. For example, a need of 5 with 3 in stock shows
            // 3/5 in red and clears IsCanLvUp, while 7 in stock shows 7/5 in plain text.
            for (int i = 0; i < Type.Length; i++)
            {
                TopTrans.Find("Matrial/" + (i + 1)).gameObject.SetActive(true);
                int Count = BackpackModule.GetPropNum(Type[i], ID[i]);
                TopTrans.Find("Matrial/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(Type[i], ID[i]);
                if (Num[i] <= Count)
                {
                    TopTrans.Find("Matrial/" + (i + 1) + "/Text").GetComponent<Text>().text = Count + "/" + Num[i];
                }
                else
                {
                    IsCanLvUp = false;
                    TopTrans.Find("Matrial/" + (i + 1) + "/Text").GetComponent<Text>().text = "<color=#ab0e0e>" + Count + "/" + Num[i] + "</color>";
                }
            }
            // The top has six material slots; those beyond the requirement count are hidden so
            // rows from an earlier draw don't linger.
            for (int i = Type.Length; i < 6; i++)
            {
                TopTrans.Find("Matrial/" + (i + 1)).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Rebuilds the recipe icon list. It first gathers the ids of every device that shares this
    /// device's device_type, then keeps the device_make rows whose make_device is among them. Each
    /// icon is a clone of the Left/Item template, named after its recipe id so OnClickPropIcon can
    /// parse the id back.
    /// </summary>
    private void InitCenter_Left()
    {
        int MyType = CSV.device_def.Get(ThisBuild.ID).device_type;
        List<int> DeviceList = new List<int>();
        var Enumerator = CSV.device_def.ms_table.GetEnumerator();
        while (Enumerator.MoveNext())
        {
            if (Enumerator.Current.Value.device_type == MyType)
            {
                DeviceList.Add(Enumerator.Current.Value.id);
            }
        }

        Transform TempIcon = CenterTrans.Find("Left/Item");
        Transform Content = CenterTrans.Find("Left/Scroll View/Viewport/Content");
        // Removes the previous clones so repeated Init calls don't stack icons.
        DeleteNoUsePanel.DeleteChild(Content, string.Empty);
        var Enu = CSV.device_make.ms_table.GetEnumerator();
        while (Enu.MoveNext())
        {
            if (DeviceList.Contains(Enu.Current.Value.make_device))
            {
                // A recipe with make_show_type 1 is always listed. A recipe with type 0 is listed
                // only when its make_device is this building's id or higher. For example, with
                // ThisBuild.ID 3, a type-0 recipe for device 2 is hidden, while one for device 4
                // is listed but locked.
                if (Enu.Current.Value.make_show_type == 1
                    || (Enu.Current.Value.make_show_type == 0 && Enu.Current.Value.make_device >= ThisBuild.ID))
                {
                    // With no selection yet, the first listed recipe becomes selected, in the
                    // order the table enumerates.
                    if (ClickPropID == 0)
                    {
                        ClickPropID = Enu.Current.Value.id;
                    }

                    Transform MakeIcon = UnityEngine.Object.Instantiate(TempIcon);
                    MakeIcon.SetParent(Content);
                    MakeIcon.gameObject.SetActive(true);
                    MakeIcon.localScale = Vector3.one;
                    MakeIcon.name = string.Empty + Enu.Current.Value.id;
                    MakeIcon.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(Enu.Current.Value.disp_type, Enu.Current.Value.disp_id);

                    //未解锁功能
                    if (Enu.Current.Value.make_device > ThisBuild.ID)
                    {
                        // The level lock comes first: a recipe for a higher device shows the lock
                        // image and lock_tips, and the shop-lock check is reached only when this
                        // lock does not apply.
                        MakeIcon.Find("Image").gameObject.SetActive(true);
                        MakeIcon.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(Enu.Current.Value.lock_tips);
                    }
                    //商城锁
                    else if(Enu.Current.Value.is_make_pay7 == 1 && !GProperty.functionAccess.UnlockTurret)
                    {
                        // Recipes flagged with is_make_pay7 show ShopLock until the UnlockTurret
                        // access flag is set; OnClickMake applies the same rule.
                        MakeIcon.Find("ShopLock").gameObject.SetActive(true);
                        MakeIcon.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(Enu.Current.Value.lock_tips);
                    }

                    // Highlights the icon of the current selection, so the highlight stays on the
                    // right icon after a redraw.
                    if (ClickPropID == Enu.Current.Value.id)
                    {
                        MakeIcon.Find("Click").gameObject.SetActive(true);
                    }
                }
            }            
        }
    }

    /// <summary>
    /// Maps home_attack_type 1 and 2 to their own text entries; any other value falls through to
    /// the third.
    /// </summary>
    private string GetAttType(int ID)
    {
        if (ID == 1)
        {
            return DescFormat.GetWorldStockDesc(86);
        }
        else if (ID == 2)
        {
            return DescFormat.GetWorldStockDesc(87);
        }
        else
        {
            return DescFormat.GetWorldStockDesc(88);
        }
    }

    /// <summary>
    /// Shows the selected recipe's name, lock hint, description or stats, and costs. The name line
    /// formats the item level into text 333. Building type 4 also appends a type label, while other
    /// types pass an empty string.
    /// </summary>
    private void InitCenter_Right()
    {
        CSV.device_make Make = CSV.device_make.Get(ClickPropID);

        if (ThisBuild.Type != 4)
        {
            CenterTrans.Find("Right/Image/Name").GetComponent<Text>().text = PropModule.GetPropName(Make.disp_type, Make.disp_id) + string.Format(DescFormat.GetWorldStockDesc(333), PropModule.GetPropLv(Make.disp_type, Make.disp_id), string.Empty);
        }
        else
        {
            CenterTrans.Find("Right/Image/Name").GetComponent<Text>().text = PropModule.GetPropName(Make.disp_type, Make.disp_id) + string.Format(DescFormat.GetWorldStockDesc(333), PropModule.GetPropLv(Make.disp_type, Make.disp_id), "  " + DescFormat.GetWorldStockDesc(221) + PropModule.GetPropTypeDesc(Make.disp_type));
        }


        // The hint is blank once this building's id reaches the recipe's make_device, which
        // matches the lock rule in InitCenter_Left and OnClickMake.
        if (ThisBuild.ID >= Make.make_device)
        {
            CenterTrans.Find("Right/Image/Hint").GetComponent<Text>().text = string.Empty;
        }
        else
        {
            CenterTrans.Find("Right/Image/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(332);
        }     

        // For type 4, the plain description is emptied and thirteen stat rows are filled. Twelve
        // rows read an attribute from DefendBuildModule for disp_id and truncate it to int. The
        // last row combines the attack type from building_def with attribute 35, which is not
        // truncated.
        if (ThisBuild.Type == 4)
        {
            CenterTrans.Find("Right/Image/Desc_2").gameObject.SetActive(true);
            CenterTrans.Find("Right/Image/Desc_1").GetComponent<Text>().text = string.Empty;
            CenterTrans.Find("Right/Image/Desc_2/1").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(1).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(Make.disp_id, 1);
            CenterTrans.Find("Right/Image/Desc_2/2").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(4).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(Make.disp_id, 4);
            CenterTrans.Find("Right/Image/Desc_2/3").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(9).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(Make.disp_id, 9);
            CenterTrans.Find("Right/Image/Desc_2/4").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(5).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(Make.disp_id, 5);
            CenterTrans.Find("Right/Image/Desc_2/5").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(6).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(Make.disp_id, 6);
            CenterTrans.Find("Right/Image/Desc_2/6").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(7).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(Make.disp_id, 7);
            CenterTrans.Find("Right/Image/Desc_2/7").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(8).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(Make.disp_id, 8);
            CenterTrans.Find("Right/Image/Desc_2/8").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(10).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(Make.disp_id, 10);
            CenterTrans.Find("Right/Image/Desc_2/9").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(11).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(Make.disp_id, 11);
            CenterTrans.Find("Right/Image/Desc_2/10").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(12).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(Make.disp_id, 12);
            CenterTrans.Find("Right/Image/Desc_2/11").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(13).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(Make.disp_id, 13);
            CenterTrans.Find("Right/Image/Desc_2/12").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(14).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(Make.disp_id, 14);
            CenterTrans.Find("Right/Image/Desc_2/13").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(76) + DescFormat.GetWorldStockDesc(45)
                                                                                 + GetAttType(CSV.building_def.Get(Make.disp_id).home_attack_type)
                                                                                 + "，" + DescFormat.GetWorldStockDesc(138) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(Make.disp_id, 35);
        }
        else
        {
            CenterTrans.Find("Right/Image/Desc_2").gameObject.SetActive(false);
            CenterTrans.Find("Right/Image/Desc_1").GetComponent<Text>().text = PropModule.GetPropDesc(Make.disp_type, Make.disp_id);
        }

        CenterTrans.Find("Right/Image/Texing").GetComponent<Text>().text = DescFormat.GetDesc(Make.target_desc1);

        // The material rows and make flags are refreshed for the new selection before the button
        // text is set.
        InitMakeMaterial();
        CenterTrans.Find("Right/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(137);
    }

    /// <summary>
    /// Redraws the recipe's material rows and the food and vigor line, recomputing IsCanMake and
    /// IsHaveLifeAttrib from scratch. Both flags start true and only a shortfall clears them, so
    /// the result reflects the backpack and hero state at the time of the call.
    /// </summary>
    private void InitMakeMaterial()
    {
        IsHaveLifeAttrib = true;
        IsCanMake = true;
        CSV.device_make Make = CSV.device_make.Get(ClickPropID);
        CenterTrans.Find("Right/Material/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(135);
        int[] Type = Make.request_material_type;
        int[] ID = Make.request_material_id;
        int[] Num = Make.request_material_num;
        // Uses the same counting rule as the top area: a row whose stock is below the need is
        // drawn in red and clears IsCanMake.
        for (int i = 0; i < Type.Length; i++)
        {
            CenterTrans.Find("Right/Material/" + (i + 1)).gameObject.SetActive(true);
            CenterTrans.Find("Right/Material/" + (i + 1) + "/Name").GetComponent<Text>().text = PropModule.GetPropName(Type[i], ID[i]);
            CenterTrans.Find("Right/Material/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(Type[i], ID[i]);

            int Count = BackpackModule.GetPropNum(Type[i], ID[i]);
            CenterTrans.Find("Right/Material/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(Type[i], ID[i]);
            if (Num[i] <= Count)
            {
                CenterTrans.Find("Right/Material/" + (i + 1) + "/Text").GetComponent<Text>().text = Count + "/" + Num[i];
            }
            else
            {
                IsCanMake = false;
                CenterTrans.Find("Right/Material/" + (i + 1) + "/Text").GetComponent<Text>().text = "<color=#ab0e0e>" + Count + "/" + Num[i] + "</color>";
            }
        }
        // The recipe panel has five material slots; unused ones are hidden.
        for (int i = Type.Length; i < 5; i++)
        {
            CenterTrans.Find("Right/Material/" + (i + 1)).gameObject.SetActive(false);
        }     


        // When Practice_makes_perfect is set, the cost line shows zero vigor and zero food, and
        // IsHaveLifeAttrib stays true. Otherwise, making is blocked if either cost is above the
        // hero's value; for example, request_food 10 with 8 food clears the flag.
        if (!GProperty.functionAccess.Practice_makes_perfect)
        {
            if (Make.request_food > Hero.GetHeroFood()
                || Make.request_vigor > Hero.GetHeroVigor())
            {
                IsHaveLifeAttrib = false;
            }

            CenterTrans.Find("Right/Material/use").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(136) + DescFormat.GetWorldStockDesc(45) 
                                                                              + DescFormat.GetDesc(CSV.role_attribute_def.Get(2).attribute_name) + Make.request_vigor + "    " + DescFormat.GetDesc(CSV.role_attribute_def.Get(3).attribute_name) + Make.request_food;
        }
        else
        {
            CenterTrans.Find("Right/Material/use").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(136) + DescFormat.GetWorldStockDesc(45) 
                                                                              + DescFormat.GetDesc(CSV.role_attribute_def.Get(2).attribute_name) + "0    " + DescFormat.GetDesc(CSV.role_attribute_def.Get(3).attribute_name) + "0";
        }
    }
    
    /// <summary>
    /// Switches the selected recipe and redraws only the right side; the top area and the recipe
    /// list are left as they are.
    /// </summary>
    public void OnClickPropIcon(GameObject btn)
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            // Turns off the highlight on the icon named after the old selection before switching.
            // That icon may be missing when the old selection is no longer listed.
            Transform OldIcon = btn.transform.parent.Find(string.Empty + ClickPropID);
            if (OldIcon != null)
            {
                OldIcon.Find("Click").gameObject.SetActive(false);
            }
            // The icon's name is the recipe id set in InitCenter_Left, so int.Parse depends on the
            // clones keeping that name.
            ClickPropID = int.Parse(btn.name);
            btn.transform.Find("Click").gameObject.SetActive(true);
            InitCenter_Right();
        }
    }    
    
    /// <summary>
    /// Opens the material list for the next upgrade or for construction. It does nothing while the
    /// upgrade bar is running or while a guide panel is open. The choice of cost row mirrors
    /// InitTop.
    /// </summary>
    public void OnClickLvUpMaterial()
    {
        if (!LvUpTrans.gameObject.activeSelf
            && ListenMouseClick.Me.GetButtonIsCanClick()
            && !LoadPanel.PanelIsActive("GuidePanel"))
        {
            CSV.device_def MyBuild = CSV.device_def.Get(ThisBuild.ID);

            //是否已建造 优先拿取相应建造材料表数据
            int[] Type, ID, Num;
            if (ThisBuild.IsBuild)
            {
                CSV.device_def NextBuild = CSV.device_def.Get(MyBuild.upgrade_device_id);
                Type = NextBuild.upgrade_material_type;
                ID = NextBuild.upgrade_material_id;
                Num = NextBuild.upgrade_material_num;
            }
            else
            {
                Type = MyBuild.upgrade_material_type;
                ID = MyBuild.upgrade_material_id;
                Num = MyBuild.upgrade_material_num;
            }

            LoadPanel.AddPanel("MaterialListInfoPanel");
            MaterialListInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(335), Type, ID, Num);
        }
    }

    /// <summary>
    /// The button name is its one-based slot number, so slot 2 reads index 1 of the selected
    /// recipe's material arrays.
    /// </summary>
    public void OnClickMaterialIcon(GameObject btn)
    {
        if (!LvUpTrans.gameObject.activeSelf && ListenMouseClick.Me.GetButtonIsCanClick())
        {
            CSV.device_make Make = CSV.device_make.Get(ClickPropID);
            int[] Type = Make.request_material_type;
            int[] ID = Make.request_material_id;
            int[] Num = Make.request_material_num;

            int i = int.Parse(btn.name) - 1;
            LoadPanel.AddPanel("PropInfoPanel");
            PropInfoPanel.Me.Init(Type[i], ID[i], Num[i], false, null, null, false);
        }
    }

    /// <summary>
    /// Checks run in this order: built, durability above zero, food and vigor, materials, shop
    /// lock, then device level. The first failure shows its own hint and stops. A successful make
    /// calls MakeProp.ToMakeProp, then redraws the material rows and the top area, because both
    /// read backpack counts.
    /// </summary>
    public void OnClickMake()
    {
        if (!LvUpTrans.gameObject.activeSelf && ListenMouseClick.Me.GetButtonIsCanClick())
        {
            if (ThisBuild.IsBuild)
            {
                if (ThisBuild.Durable > 0)
                {
                    if (IsHaveLifeAttrib)
                    {
                        if (IsCanMake)
                        {
                            // Cleared before the remaining checks so a second press cannot start
                            // another make until InitMakeMaterial runs again.
                            IsCanMake = false;
                            CSV.device_make Make = CSV.device_make.Get(ClickPropID);

                            if (Make.is_make_pay7 == 0 || GProperty.functionAccess.UnlockTurret)
                            {
                                if (Make.make_device <= ThisBuild.ID)
                                {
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
                                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(379));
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
    /// Starts the timed upgrade or construction. It applies when a next level exists or the
    /// building is not yet built, and it needs durability above zero and IsCanLvUp. It then swaps
    /// the materials and button for the bar at zero fill. Nothing is spent here; UpdateLvUpProgress
    /// does that. The durability hint is shown even when clicks are blocked, because that check
    /// comes first.
    /// </summary>
    public void OnClickLvUp()
    {
        CSV.device_def MyBuild = CSV.device_def.Get(ThisBuild.ID);
        if (MyBuild.upgrade_device_id > 0 || !ThisBuild.IsBuild)
        {
            if (ThisBuild.Durable > 0)
            {
                if (ListenMouseClick.Me.GetButtonIsCanClick())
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
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(616));
            }
        }
    }

    /// <summary>
    /// Closes this panel, using its own GameObject name, unless an upgrade bar is running.
    /// </summary>
    public void OnClickRet()
    {
        if (!LvUpTrans.gameObject.activeSelf && ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.ClosePanel(this.name);
        }
    }

    /// <summary>
    /// Opens the repair panel for this building unless an upgrade bar is running.
    /// </summary>
    public void OnClickBuildIcon()
    {
        if (!LvUpTrans.gameObject.activeSelf && ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.AddPanel("BuildRepairPanel");
            BuildRepairPanel.Me.Init(ThisBuild);
        }
    }

    /// <summary>
    /// Advances the bar while it is visible. For example, with LvUpTime 2, a 0.02 s frame adds
    /// 0.01, so the bar fills in about two seconds. Once full, it picks the material list by
    /// InitTop's built or not-built rule before BuildLvUp runs. It then upgrades the building,
    /// deletes each listed material and calls Init, which hides the bar and so ends the loop.
    /// </summary>
    private void UpdateLvUpProgress()
    {
        if (LvUpTrans.gameObject.activeSelf)
        {
            if (LvUpSliderImage.fillAmount < 1)
            {
                LvUpSliderImage.fillAmount += Time.deltaTime / LvUpTime;
            }
            else
            {
                CSV.device_def MyBuild = CSV.device_def.Get(ThisBuild.ID);
                int[] Type, ID, Num;
                if (ThisBuild.IsBuild)
                {
                    CSV.device_def NextBuild = CSV.device_def.Get(MyBuild.upgrade_device_id);
                    Type = NextBuild.upgrade_material_type;
                    ID = NextBuild.upgrade_material_id;
                    Num = NextBuild.upgrade_material_num;
                }
                else
                {
                    Type = MyBuild.upgrade_material_type;
                    ID = MyBuild.upgrade_material_id;
                    Num = MyBuild.upgrade_material_num;
                }

                BuildGenerate.BuildLvUp(ThisBuild);

                for (int i = 0; i < Type.Length; i++)
                {
                    BackpackModule.DeleteProp(Type[i], ID[i], Num[i]);
                }

                Init(ThisBuild);
            }
        }
    }

    /// <summary>
    /// Runs the bar every frame and refreshes the durability percentage and the repair hint. For
    /// example, Durable 45 over an abrasion value of 60 gives 0.75, shown as 75%. The int cast
    /// truncates, so 0.999 shows 99%.
    /// </summary>
    void Update()
    {
        UpdateLvUpProgress();
        CSV.device_def MyBuild = CSV.device_def.Get(ThisBuild.ID);
        float fDurable = (float)ThisBuild.Durable / BuildGenerate.GetBuildAbrasion(ThisBuild.ID);
        TopTrans.Find("BuildIcon/Text").GetComponent<Text>().text = (int)(fDurable * 100) + "%";
        SetBuildHint();
    }
}
