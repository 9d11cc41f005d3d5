/*
 * Drives a building's detail panel. Init recomputes the building's attributes, then fills the top
 * strip (icon, durability percent, and either upgrade materials or a final-level description), the
 * left picture and the right attribute list. An upgrade is a timed step spread over several calls.
 * OnClickLvUp only shows a fill bar when the last InitTop found enough materials, and Update grows
 * that bar each frame. When the bar is full, the building is levelled, its materials are removed
 * from the backpack and Init runs again, which hides the bar and ends the cycle. Awake must run
 * before Init, because Init relies on the transforms that Awake caches.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrystalPanel : MonoBehaviour
{
    /// <summary>
    /// Set to the most recently awakened instance, so other code reaches the open panel through Me.
    /// </summary>
    private static CrystalPanel ms_me;
    public static CrystalPanel Me { get { return ms_me; } }

    /// <summary>
    /// The building being shown; Init sets it, and every later refresh and click handler reads it.
    /// </summary>
    FunctionBuild ThisBuild;

    /// <summary>
    /// Whether this image's parent object is active serves as the "upgrade in progress" flag that
    /// UpdateLvUpProgress checks.
    /// </summary>
    private Image LvUpSliderImage;
    /// <summary>
    /// Seconds the bar takes to fill, read from the device table's upgrade_time in Init; it divides
    /// the per-frame step.
    /// </summary>
    private int LvUpTime = 1;

    private Transform CenterTrans, TopTrans, HintUITrans;
    private HeroInfo hero;
    void Awake()
    {
        ms_me = this;
        TopTrans = transform.Find("Top");
        CenterTrans = transform.Find("Center");
        HintUITrans = transform.Find("HintUI");
        LvUpSliderImage = TopTrans.Find("LvUpSlider/Image").GetComponent<Image>();
        // Read once here; InitCenter_Right uses this hero's home_attack_type in the last attribute
        // row.
        hero = PlayerData.Me.GetHero();
    }
    void Start()
    {
        HintUITrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// Becomes false once InitTop finds any material short, and OnClickLvUp refuses to start the
    /// bar while it is false. It stays true on the final-level branch, where OnClickLvUp's own
    /// condition blocks the upgrade instead.
    /// </summary>
    private bool IsCanLvUp = true;
    public void Init(FunctionBuild info)
    {
        // After the attributes are recomputed, Durable is set to attribute 1, which the rest of
        // the panel uses as the maximum, so right after Init the building shows full durability
        // (100%).
        BuildGenerate.RetSetBuidAttrib(info);
        info.Durable = (int)BuildGenerate.GetBuildAttrib(info , 1);

        // Hiding the bar here is what ends an upgrade: UpdateLvUpProgress only acts while the bar
        // is visible, and it calls Init on completion.
        LvUpSliderImage.transform.parent.gameObject.SetActive(false);
        transform.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc(CSV.device_def.Get(info.ID).device_name);
        LvUpTime = CSV.device_def.Get(info.ID).upgrade_time;

        ThisBuild = info;

        InitTop();
        InitCenter_Left();
        InitCenter_Right();
    }
    /// <summary>
    /// Rebuilds the top strip and recalculates IsCanLvUp from current backpack counts; it is
    /// public, so other code can refresh the strip without rerunning Init.
    /// </summary>
    public void InitTop()
    {
        IsCanLvUp = true;
        CSV.device_def CSVDevice = CSV.device_def.Get(ThisBuild.ID);

        TopTrans.Find("BuildIcon").GetComponent<Image>().sprite = LoadSprite.GetDeviceIcon(CSVDevice.res_id);
        // Current over maximum durability, truncated to a whole percent: 45 of 60 gives 0.75 and
        // shows "75%", while 59 of 60 gives 0.983 and shows "98%".
        float Rate = (float)ThisBuild.Durable / (int)BuildGenerate.GetBuildAttrib( ThisBuild , 1);
        TopTrans.Find("BuildIcon/Text").GetComponent<Text>().text = (int)(Rate*100) + "%";

        // A built device whose upgrade_device_id is -1 has no further level, so no materials are
        // listed and only its description and a button are shown.
        if (ThisBuild.IsBuild && CSVDevice.upgrade_device_id == -1)
        {
            TopTrans.Find("Matrial").gameObject.SetActive(false);
            TopTrans.Find("Button").gameObject.SetActive(true);
            TopTrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(546);
            TopTrans.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(CSVDevice.device_desc);
        }
        else
        {
            TopTrans.Find("Text").GetComponent<Text>().text = string.Empty;
            TopTrans.Find("Matrial").gameObject.SetActive(true);
            TopTrans.Find("Button").gameObject.SetActive(true);

            int[] Type = null , ID = null , Num = null;
            // A built device takes its cost from the row of the device it upgrades into, while one
            // not yet built uses its own row. OnClickLvUpMaterial and UpdateLvUpProgress choose
            // the arrays the same way, so the cost shown, listed and deducted stay the same.
            if (ThisBuild.IsBuild)
            {
                CSV.device_def MaterialInfo = CSV.device_def.Get(CSVDevice.upgrade_device_id);
                Type = MaterialInfo.upgrade_material_type;
                ID = MaterialInfo.upgrade_material_id;
                Num = MaterialInfo.upgrade_material_num;
                TopTrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(132);
            }
            else
            {
                Type = CSVDevice.upgrade_material_type;
                ID = CSVDevice.upgrade_material_id;
                Num = CSVDevice.upgrade_material_num;
                TopTrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(370);
            }

            // Type, ID and Num are read as parallel arrays indexed together; slot objects are
            // named "1" upward, so index i fills slot i + 1.
            for (int i = 0; i < Type.Length; i++)
            {
                TopTrans.Find("Matrial/" + (i + 1)).gameObject.SetActive(true);
                int PropNum = BackpackModule.GetPropNum(Type[i], ID[i]);
                TopTrans.Find("Matrial/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(Type[i], ID[i]);
                // Compares the held count with the required count: with 3 held and 5 needed, the
                // slot shows "3/5" in red and blocks the upgrade; with 5 or more held, it shows
                // without colour.
                if (Num[i] <= PropNum)
                {
                    TopTrans.Find("Matrial/" + (i + 1) + "/Text").GetComponent<Text>().text = PropNum + "/" + Num[i];
                }
                else
                {
                    IsCanLvUp = false;
                    TopTrans.Find("Matrial/" + (i + 1) + "/Text").GetComponent<Text>().text = "<color=#ab0e0e>" + PropNum + "/" + Num[i] + "</color>";
                }
            }
            // The material row has six slots, and those past the number of materials are hidden so
            // that entries from a previously shown device don't linger.
            for (int i = Type.Length; i < 6; i++)
            {
                TopTrans.Find("Matrial/" + (i + 1)).gameObject.SetActive(false);
            }
        }
    }
    private void InitCenter_Left()
    {
        CenterTrans.Find("Left/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(139);
        CenterTrans.Find("Left/Image").GetComponent<Image>().sprite = LoadSprite.GetDevice("" + CSV.device_def.Get(ThisBuild.ID).res_id);
        CenterTrans.Find("Left/Image").GetComponent<Image>().SetNativeSize();
    }
    /// <summary>
    /// Maps an attack type value to its label: 1 and 2 each have their own label, and every other
    /// value falls to the third.
    /// </summary>
    private string GetAttType(int ID)
    {
        if (ID == 1)
            return DescFormat.GetWorldStockDesc(86);
        else if (ID == 2)
            return DescFormat.GetWorldStockDesc(87);
        return DescFormat.GetWorldStockDesc(88);
    }
    /// <summary>
    /// Fills the thirteen right-hand rows; rows 2 to 12 pair the role_attribute_def names for IDs 4
    /// to 14 with the building's attribute of the same ID.
    /// </summary>
    private void InitCenter_Right()
    {
        CenterTrans.Find("Right/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(140) + "\n\n" + DescFormat.GetWorldStockDesc(141);
        CenterTrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(145);

        // Row 1 shows current/maximum durability, then the same ratio as a percent with two
        // decimals, e.g. 45/60 and 75.00%.
        CenterTrans.Find("Right/Attrib/1").GetComponent<Text>().text =
            DescFormat.GetDesc(CSV.role_attribute_def.Get(1).attribute_name) + //耐久
            DescFormat.GetWorldStockDesc(45) +
            ThisBuild.Durable + "/"+ ((int)BuildGenerate.GetBuildAttrib(ThisBuild, 1)) +
            DescFormat.GetWorldStockDesc(49) + 
            ((float)ThisBuild.Durable / (int)BuildGenerate.GetBuildAttrib(ThisBuild, 1) * 100).ToString("F2") + "%" +
            DescFormat.GetWorldStockDesc(50);
        CenterTrans.Find("Right/Attrib/2").GetComponent<Text>().text =
            DescFormat.GetDesc(CSV.role_attribute_def.Get(4).attribute_name) +
            DescFormat.GetWorldStockDesc(45) + (int)BuildGenerate.GetBuildAttrib(ThisBuild, 4);
        CenterTrans.Find("Right/Attrib/3").GetComponent<Text>().text =
            DescFormat.GetDesc(CSV.role_attribute_def.Get(5).attribute_name) +
            DescFormat.GetWorldStockDesc(45) + (int)BuildGenerate.GetBuildAttrib(ThisBuild, 5);
        CenterTrans.Find("Right/Attrib/4").GetComponent<Text>().text =
            DescFormat.GetDesc(CSV.role_attribute_def.Get(6).attribute_name) +
            DescFormat.GetWorldStockDesc(45) + (int)BuildGenerate.GetBuildAttrib(ThisBuild, 6);
        CenterTrans.Find("Right/Attrib/5").GetComponent<Text>().text =
            DescFormat.GetDesc(CSV.role_attribute_def.Get(7).attribute_name) +
            DescFormat.GetWorldStockDesc(45) + (int)BuildGenerate.GetBuildAttrib(ThisBuild, 7);
        CenterTrans.Find("Right/Attrib/6").GetComponent<Text>().text =
            DescFormat.GetDesc(CSV.role_attribute_def.Get(8).attribute_name) +
            DescFormat.GetWorldStockDesc(45) + (int)BuildGenerate.GetBuildAttrib(ThisBuild, 8);
        CenterTrans.Find("Right/Attrib/7").GetComponent<Text>().text =
            DescFormat.GetDesc(CSV.role_attribute_def.Get(9).attribute_name) +
            DescFormat.GetWorldStockDesc(45) + (int)BuildGenerate.GetBuildAttrib(ThisBuild, 9);
        CenterTrans.Find("Right/Attrib/8").GetComponent<Text>().text =
            DescFormat.GetDesc(CSV.role_attribute_def.Get(10).attribute_name) +
            DescFormat.GetWorldStockDesc(45) + (int)BuildGenerate.GetBuildAttrib(ThisBuild, 10);
        CenterTrans.Find("Right/Attrib/9").GetComponent<Text>().text =
            DescFormat.GetDesc(CSV.role_attribute_def.Get(11).attribute_name) +
            DescFormat.GetWorldStockDesc(45) + (int)BuildGenerate.GetBuildAttrib(ThisBuild, 11);
        CenterTrans.Find("Right/Attrib/10").GetComponent<Text>().text =
            DescFormat.GetDesc(CSV.role_attribute_def.Get(12).attribute_name) +
            DescFormat.GetWorldStockDesc(45) + (int)BuildGenerate.GetBuildAttrib(ThisBuild, 12);
        CenterTrans.Find("Right/Attrib/11").GetComponent<Text>().text =
            DescFormat.GetDesc(CSV.role_attribute_def.Get(13).attribute_name) +
            DescFormat.GetWorldStockDesc(45) + (int)BuildGenerate.GetBuildAttrib(ThisBuild, 13);
        // Unlike the rows above, this value is not cast to int, so it prints with its fractional
        // part.
        CenterTrans.Find("Right/Attrib/12").GetComponent<Text>().text =
            DescFormat.GetDesc(CSV.role_attribute_def.Get(14).attribute_name) +
            DescFormat.GetWorldStockDesc(45) + (BuildGenerate.GetBuildAttrib(ThisBuild, 14));

        // The last row combines the hero's attack type label with building attribute 35.
        CenterTrans.Find("Right/Attrib/13").GetComponent<Text>().text =
         DescFormat.GetWorldStockDesc(76) +//攻击类型
         DescFormat.GetWorldStockDesc(45) + GetAttType(CSV.role_def.Get(hero.ID).home_attack_type) + "，" +
         DescFormat.GetWorldStockDesc(138) + DescFormat.GetWorldStockDesc(45) + (BuildGenerate.GetBuildAttrib(ThisBuild, 35));

    }

    /// <summary>
    /// Shows the help overlay that Start hides; OnClickDetailedBtn opens it and OnClickHintBtn
    /// closes it.
    /// </summary>
    private void InitHintUI()
    {
        HintUITrans.gameObject.SetActive(true);

        HintUITrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(145);
        HintUITrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(142) + "\n\n" +
            DescFormat.GetWorldStockDesc(143) + "\n\n" + DescFormat.GetWorldStockDesc(144);
        HintUITrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(106);
    }


    public void OnClickHintBtn()
    {
        HintUITrans.gameObject.SetActive(false);
    }
    public void OnClickDetailedBtn()
    {
        InitHintUI();
    }

    /// <summary>
    /// Opens the material list for the same cost that InitTop shows, using the same built/not-built
    /// choice of source row.
    /// </summary>
    public void OnClickLvUpMaterial()
    {
        CSV.device_def CSVDevice = CSV.device_def.Get(ThisBuild.ID);
        int[] Type = null, ID = null, Num = null;
        if (ThisBuild.IsBuild)
        {
            CSV.device_def MaterialInfo = CSV.device_def.Get(CSVDevice.upgrade_device_id);
            Type = MaterialInfo.upgrade_material_type;
            ID = MaterialInfo.upgrade_material_id;
            Num = MaterialInfo.upgrade_material_num;
        }
        else
        {
            Type = CSVDevice.upgrade_material_type;
            ID = CSVDevice.upgrade_material_id;
            Num = CSVDevice.upgrade_material_num;
        }

        LoadPanel.AddPanel("MaterialListInfoPanel");
        MaterialListInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(335), Type, ID, Num);

    }
    /// <summary>
    /// Starting an upgrade costs nothing yet: it hides the material row and button and resets the
    /// bar to empty. A built device with no upgrade target gets no response, and when materials are
    /// short only a hint is shown.
    /// </summary>
    public void OnClickLvUp()
    {
        CSV.device_def CSVDevice = CSV.device_def.Get(ThisBuild.ID);
        if (CSVDevice.upgrade_device_id > 0 || !ThisBuild.IsBuild)
        {
            if (IsCanLvUp)
            {
                TopTrans.Find("Matrial").gameObject.SetActive(false);
                TopTrans.Find("Button").gameObject.SetActive(false);
                LvUpSliderImage.transform.parent.gameObject.SetActive(true);
                LvUpSliderImage.fillAmount = 0f;
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
            }
        }
    }

    public void OnClickRet()
    {
        LoadPanel.ClosePanel(this.name);
    }

    public void OnClickBuildIcon()
    {
        LoadPanel.AddPanel("BuildRepairPanel");
        BuildRepairPanel.Me.Init(ThisBuild);
    }

    /// <summary>
    /// Called every frame. With LvUpTime 4 at a steady 60 frames per second, each frame adds about
    /// 0.0042, so the bar fills in about four seconds. Image keeps fillAmount between 0 and 1, so
    /// the last step lands on 1 and the next frame takes the completion branch.
    /// </summary>
    private void UpdateLvUpProgress()
    {
        if (LvUpSliderImage.transform.parent.gameObject.activeSelf)
        {
            if (LvUpSliderImage.fillAmount < 1f) //正在升级
            {
                LvUpSliderImage.fillAmount += Time.deltaTime / LvUpTime;
            }
            else //升级成功
            {
                CSV.device_def CSVDevice = CSV.device_def.Get(ThisBuild.ID);
                // The cost arrays are read before BuildLvUp, so the amounts deducted are the ones
                // shown for this upgrade, even if levelling changes the building's row.
                int[] Type = null, ID = null, Num = null;
                if (ThisBuild.IsBuild)
                {
                    CSV.device_def MaterialInfo = CSV.device_def.Get(CSVDevice.upgrade_device_id);
                    Type = MaterialInfo.upgrade_material_type;
                    ID = MaterialInfo.upgrade_material_id;
                    Num = MaterialInfo.upgrade_material_num;
                }
                else
                {
                    Type = CSVDevice.upgrade_material_type;
                    ID = CSVDevice.upgrade_material_id;
                    Num = CSVDevice.upgrade_material_num;
                }
                BuildGenerate.BuildLvUp(ThisBuild);
                for (int i = 0; i < Type.Length; i++)
                {
                    // One DeleteProp call per material, using the same count that InitTop compared
                    // against.
                    BackpackModule.DeleteProp(Type[i], ID[i], Num[i]);
                }
                // Re-running Init refreshes every section for the new level and hides the bar, so
                // this branch runs once per upgrade.
                Init(ThisBuild);
            }
        }

    }



    void Update()
    {
        UpdateLvUpProgress();
    }
}
