/*
 * Drives the sleep panel: a top strip showing a sleep building's icon, durability percentage and
 * upgrade or construction materials, and a content area that shows exactly one of four child
 * groups, "1" to "4", picked from the hero's sleep state and cooldown. Init must run after Awake
 * and before Update touches build; it chooses the building, the content group and the top strip.
 * Update then advances the timed upgrade progress, and moves the content from group 2 to 3 when a
 * sleep finishes and from 4 to 1 when the cooldown runs out. Sleep times are stored on
 * hero.heroState as strings of world time, and hour counts are converted with 3600 per hour.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class SleepPanel : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so Me returns the most recently awoken panel and is null before any panel has
    /// awoken.
    /// </summary>
    static SleepPanel ms_me;
    public static SleepPanel Me
    {
        get { return ms_me; }
    }

    /// <summary>
    /// These transforms are cached once in Awake from fixed child paths, so renaming a child in the
    /// prefab breaks the lookup.
    /// </summary>
    private Transform BuildHintTrans = null;
    private Transform ContentTrans = null;
    private Transform TopTrans = null;
    private HeroInfo hero;
    private WorldBaseInfo WorldInfo;
    private GameProperty GProperty;
    /// <summary>
    /// The same image as Content/2/Slider/Image; Update refills it each frame while group 2 is
    /// active.
    /// </summary>
    private Image SleepSlider = null;
    private FunctionBuild build = null;
    private Transform RetBtn = null;
    private Transform NoBuildUI = null;
    private Image LvUpSliderImage = null;
    private Transform LvUpTrans = null;
    /// <summary>
    /// Seconds the upgrade progress bar takes to fill; copied from upgrade_time in Init and used as
    /// a divisor in UpdateLvUpProgress.
    /// </summary>
    private int LvUpTime = 1;
    /// <summary>
    /// Recomputed by every InitTop call: set true, then cleared if any required material is short;
    /// OnClickLvUp reads it.
    /// </summary>
    [SerializeField]
    private bool IsCanLvUp = true;

    void Awake()
    {
        // PlayerData.Me must already exist, because the hero, world and property objects are
        // fetched here and kept for the panel's lifetime.
        ms_me = this;
        TopTrans = transform.Find("Top");
        BuildHintTrans = TopTrans.Find("BuildIcon/Hint");
        ContentTrans = transform.Find("Content");
        LvUpSliderImage = TopTrans.Find("LvUpSlider/Image").GetComponent<Image>();
        LvUpTrans = TopTrans.Find("LvUpSlider");
        NoBuildUI = transform.Find("NoBuild");
        SleepSlider = ContentTrans.Find("2/Slider/Image").GetComponent<Image>();
        RetBtn = transform.Find("Ret");

        hero = PlayerData.Me.GetHero();
        WorldInfo = PlayerData.Me.GetWorldInfo();
        GProperty = PlayerData.Me.GetGProperty();
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// When info is null, every device_def row of type SleepBuild is checked, and the last one with
    /// a non-null FunctionBuild wins. After the building is chosen, the hero state picks the
    /// content group, the upgrade bar is hidden, and the top strip and no-build overlay are
    /// refreshed.
    /// </summary>
    public void Init(FunctionBuild info)
    {
        build = info;
        if (build == null)
        {
            foreach (var KV in device_def.ms_table)
            {
                if (KV.Value.device_type == (int)DeviceType.SleepBuild)
                {
                    FunctionBuild TempBuild = BuildGenerate.GetFunctionBuild(KV.Value.id);
                    if (TempBuild != null)
                    {
                        build = TempBuild;
                    }
                }
            }
        }
        transform.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc(device_def.Get(build.ID).device_name);

        // Copied on every Init, so a building that changes ID after an upgrade gets its own
        // upgrade duration.
        LvUpTime = device_def.Get(build.ID).upgrade_time;
        if (hero.heroState.IsSleep)
        {
            InitSleepState_2();
        }
        else
        {
            // Remaining cooldown is cooldown hours times 3600 minus the time since sleep ended.
            // Example: SleepCDTime 2, SleepEndTime 1000, now 5000 gives 7200 - 4000 = 3200, which
            // is still positive, so group 4 is shown.
            long RemainTime = hero.heroState.SleepCDTime * 3600 - (WorldInfo.TheWorldTimeLong - long.Parse(hero.heroState.SleepEndTime));
            if (RemainTime > 0)
            {
                InitSleepState_4();
            }
            else
            {
                InitSleepState_1();
            }
        }
        // Hiding the bar here also ends an upgrade, because UpdateLvUpProgress only runs while it
        // is active and calls Init when it completes.
        LvUpTrans.gameObject.SetActive(false);
        InitTop();
        // An unbuilt building covers the panel with the NoBuild overlay.
        if (build.IsBuild)
        {
            NoBuildUI.gameObject.SetActive(false);
        }
        else
        {
            InitNoBuild();
        }
    }

    /// <summary>
    /// Called every frame from Update, so the hint follows durability changes made elsewhere
    /// without another Init.
    /// </summary>
    private void SetBuildHint()
    {
        if (build.Durable <= 0)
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
    /// A building that is built and has upgrade_device_id -1 shows only its description. Otherwise
    /// the material slots are filled: a built building lists what the next device needs, and an
    /// unbuilt one lists what the current device needs to be built.
    /// </summary>
    public void InitTop()
    {
        IsCanLvUp = true;
        device_def dfdef = device_def.Get(build.ID);
        TopTrans.Find("BuildIcon").GetComponent<Image>().sprite = LoadSprite.GetDeviceIcon(dfdef.res_id);
        // Durability as a fraction of the abrasion maximum, truncated to a whole percent. Example:
        // Durable 30 of 60 gives 0.5, shown as "50%".
        float rate = (build.Durable * 1f) / BuildGenerate.GetBuildAbrasion(build.ID);
        TopTrans.Find("BuildIcon/Text").GetComponent<Text>().text = ((int)(rate * 100f)) + "%";
        if (build.IsBuild && dfdef.upgrade_device_id == -1)
        {
            TopTrans.Find("Matrial").gameObject.SetActive(false);
            TopTrans.Find("Button").gameObject.SetActive(true);
            TopTrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(546);
            TopTrans.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(dfdef.device_desc);
        }
        else
        {
            TopTrans.Find("Text").GetComponent<Text>().text = string.Empty;
            TopTrans.Find("Matrial").gameObject.SetActive(true);
            TopTrans.Find("Button").gameObject.SetActive(true);
            int[] MaterialTypeArray;
            int[] MaterialIDArray;
            int[] MaterialNumArray;
            if (build.IsBuild)
            {
                device_def dfdef2 = device_def.Get(dfdef.upgrade_device_id);
                MaterialTypeArray = dfdef2.upgrade_material_type;
                MaterialIDArray = dfdef2.upgrade_material_id;
                MaterialNumArray = dfdef2.upgrade_material_num;
                TopTrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(132);
            }
            else
            {
                MaterialTypeArray = dfdef.upgrade_material_type;
                MaterialIDArray = dfdef.upgrade_material_id;
                MaterialNumArray = dfdef.upgrade_material_num;
                TopTrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(370);
            }
            // Slots are children "Matrial/1" upward and are indexed in step with the type array,
            // so the ID and number arrays must be at least as long as it.
            for (int i = 0; i < MaterialTypeArray.Length; ++i)
            {
                TopTrans.Find("Matrial/" + (i + 1)).gameObject.SetActive(true);
                TopTrans.Find("Matrial/" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(MaterialTypeArray[i], MaterialIDArray[i]);

                // NeedNum holds the count the backpack owns; the label reads owned/required, and a
                // shortfall only colours it and clears IsCanLvUp.
                int NeedNum = BackpackModule.GetPropNum(MaterialTypeArray[i], MaterialIDArray[i]);
                if (MaterialNumArray[i] <= NeedNum)
                {
                    TopTrans.Find("Matrial/" + (i + 1) + "/Text").GetComponent<Text>().text = NeedNum + "/" + MaterialNumArray[i];
                }
                else
                {
                    IsCanLvUp = false;
                    // Unity rich-text colour tags mark a missing amount in red.
                    TopTrans.Find("Matrial/" + (i + 1) + "/Text").GetComponent<Text>().text = "<color=#ab0e0e>" + NeedNum + "/" + MaterialNumArray[i] + "</color>";
                }
            }
            // The slots after the used ones, up to slot 6, are hidden so entries from a previous
            // device do not linger.
            for (int i = MaterialTypeArray.Length; i < 6; ++i)
            {
                TopTrans.Find("Matrial/" + (i + 1)).gameObject.SetActive(false);
            }
        }
    }
    // 没有在睡觉，恢复时间已到
    private void InitSleepState_1()
    {
        ContentTrans.Find("1").gameObject.SetActive(true);
        ContentTrans.Find("2").gameObject.SetActive(false);
        ContentTrans.Find("3").gameObject.SetActive(false);
        ContentTrans.Find("4").gameObject.SetActive(false);
        // Ret is shown again here because group 2 hides it.
        RetBtn.gameObject.SetActive(true);

        // The hour values 2, 4, 8 and 12 match the child names, which OnClickSleepBtn parses as
        // the hour count of the clicked button.
        ContentTrans.Find("1/2/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(125), 2);
        ContentTrans.Find("1/4/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(125), 4);
        ContentTrans.Find("1/8/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(125), 8);
        ContentTrans.Find("1/12/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(125), 12);
        ContentTrans.Find("1/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(133);
    }
    // 正在睡觉
    private void InitSleepState_2()
    {
        ContentTrans.Find("1").gameObject.SetActive(false);
        ContentTrans.Find("2").gameObject.SetActive(true);
        ContentTrans.Find("3").gameObject.SetActive(false);
        ContentTrans.Find("4").gameObject.SetActive(false);
        // Hiding Ret keeps the panel open while the hero sleeps.
        RetBtn.gameObject.SetActive(false);
        ContentTrans.Find("2/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(134);
        // Progress is elapsed seconds over SleepContinueTime hours. Example: started at 0, now
        // 1800, 2 hours gives 1800 / 3600 / 2 = 0.25.
        ContentTrans.Find("2/Slider/Image").GetComponent<Image>().fillAmount = (WorldInfo.TheWorldTimeLong - long.Parse(hero.heroState.SleepStartTime)) / 3600.0f / hero.heroState.SleepContinueTime;
    }
    // 睡觉结束领取奖励
    private void InitSleepState_3()
    {
        ContentTrans.Find("1").gameObject.SetActive(false);
        ContentTrans.Find("2").gameObject.SetActive(false);
        ContentTrans.Find("3").gameObject.SetActive(true);
        ContentTrans.Find("4").gameObject.SetActive(false);
        RetBtn.gameObject.SetActive(true);
        // This local shadows the hero field with a fresh fetch from PlayerData.
        HeroInfo hero = PlayerData.Me.GetHero();

        // Each parameter takes sleep[1] from a relation row whose attri_rela_id matches the hero;
        // if several rows match the same attribute, the later row in the table overwrites the
        // earlier one.
        int lvPara = 0, straPara = 0, spePara = 0, phyPara = 0, hpPara = 0, spPara = 0;
        foreach (var KV in CSV.role_attribute_relation.ms_table)
        {
            if (KV.Value.attri_rela_id == hero.ID)
            {
                if (KV.Value.attri_id == (int)RoleAttributeID.RoleLv)
                {
                    lvPara = (int)KV.Value.sleep[1];
                }
                else if (KV.Value.attri_id == (int)RoleAttributeID.Strength)
                {
                    straPara = (int)KV.Value.sleep[1];
                }
                else if (KV.Value.attri_id == (int)RoleAttributeID.Speciality)
                {
                    spePara = (int)KV.Value.sleep[1];
                }
                else if (KV.Value.attri_id == 4)
                {
                    phyPara = (int)KV.Value.sleep[1];
                }
                else if (KV.Value.attri_id == 5)
                {
                    hpPara = (int)KV.Value.sleep[1];
                }
                else if (KV.Value.attri_id == 6)
                {
                    spPara = (int)KV.Value.sleep[1];
                }
            }
        }
        // The multiplier adds the device bonus and the global sleep bonus to 1. Example:
        // device_para 0.2 and SleepPara 0.1 give 1.3, so lvPara 5 over 4 hours shows +26 after
        // truncation.
        float rate = 1 + device_def.Get(build.ID).device_para + GProperty.functionAccess.SleepPara;
        // Only non-zero parameters add a line, and a newline is inserted only between entries,
        // never at the start.
        string Rewarddesc = string.Empty;
        if (lvPara != 0)
        {
            Rewarddesc += (DescFormat.GetDesc(role_attribute_def.Get((int)RoleAttributeID.RoleLv).attribute_name) + "+" + (int)(lvPara * hero.heroState.SleepContinueTime * rate));
        }
        if (straPara != 0)
        {
            if (Rewarddesc != string.Empty)
            {
                Rewarddesc += "\n";
            }
            Rewarddesc += (DescFormat.GetDesc(role_attribute_def.Get((int)RoleAttributeID.Strength).attribute_name) + "+" + (int)(straPara * hero.heroState.SleepContinueTime * rate));
        }
        if (spePara != 0)
        {
            if (Rewarddesc != string.Empty)
            {
                Rewarddesc += "\n";
            }
            Rewarddesc += (DescFormat.GetDesc(role_attribute_def.Get((int)RoleAttributeID.Speciality).attribute_name) + "+" + (int)(spePara * hero.heroState.SleepContinueTime * rate));
        }
        if (phyPara != 0)
        {
            if (Rewarddesc != string.Empty)
            {
                Rewarddesc += "\n";
            }
            Rewarddesc += (DescFormat.GetDesc(role_attribute_def.Get(32).attribute_name) + (int)(phyPara * hero.heroState.SleepContinueTime * rate));
        }
        if (hpPara != 0)
        {
            if (Rewarddesc != string.Empty)
            {
                Rewarddesc += "\n";
            }
            Rewarddesc += (DescFormat.GetDesc(role_attribute_def.Get(33).attribute_name) + (int)(hpPara * hero.heroState.SleepContinueTime * rate));
        }
        if (spPara != 0)
        {
            if (Rewarddesc != string.Empty)
            {
                Rewarddesc += "\n";
            }
            Rewarddesc += (DescFormat.GetDesc(role_attribute_def.Get(29).attribute_name) + "+" + (int)(spPara * hero.heroState.SleepContinueTime * rate));
        }
        ContentTrans.Find("3/Text").GetComponent<Text>().text = Rewarddesc;
        ContentTrans.Find("3/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }
    // 恢复时间还没到
    private void InitSleepState_4()
    {
        ContentTrans.Find("1").gameObject.SetActive(false);
        ContentTrans.Find("2").gameObject.SetActive(false);
        ContentTrans.Find("3").gameObject.SetActive(false);
        ContentTrans.Find("4").gameObject.SetActive(true);
        RetBtn.gameObject.SetActive(true);
        // Same remaining-cooldown formula as Init; Update keeps refreshing this text while group 4
        // is visible.
        long ShowTime = hero.heroState.SleepCDTime * 3600 - (WorldInfo.TheWorldTimeLong - long.Parse(hero.heroState.SleepEndTime));
        string str = TimeFormat.GetTimeFormat_1(ShowTime, "时分", string.Empty);

        ContentTrans.Find("4/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(126), str);
    }

    /// <summary>
    /// Blocked while the upgrade bar runs, while the hero sleeps, or when the shared click gate
    /// refuses. It picks the material arrays the same way InitTop does, so the list matches the
    /// slots shown.
    /// </summary>
    public void OnClickLvUpMaterial()
    {
        if (!LvUpTrans.gameObject.activeSelf && !hero.heroState.IsSleep && ListenMouseClick.Me.GetButtonIsCanClick())
        {
            device_def dfdef = device_def.Get(build.ID);
            int[] MaterialTypeArray;
            int[] MaterialIDArray;
            int[] MaterialNumArray;
            if (build.IsBuild)
            {
                device_def dfdef2 = device_def.Get(dfdef.upgrade_device_id);
                MaterialTypeArray = dfdef2.upgrade_material_type;
                MaterialIDArray = dfdef2.upgrade_material_id;
                MaterialNumArray = dfdef2.upgrade_material_num;
            }
            else
            {
                MaterialTypeArray = dfdef.upgrade_material_type;
                MaterialIDArray = dfdef.upgrade_material_id;
                MaterialNumArray = dfdef.upgrade_material_num;
            }
            LoadPanel.AddPanel("MaterialListInfoPanel");
            MaterialListInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(335), MaterialTypeArray, MaterialIDArray, MaterialNumArray);
        }
    }
    /// <summary>
    /// Only starts the progress bar. Materials are consumed and the building changes later, in
    /// UpdateLvUpProgress, once the bar is full.
    /// </summary>
    public void OnClickLvUp()
    {
        if (hero.heroState.IsSleep)
        {
            return;
        }
        device_def dfdef = device_def.Get(build.ID);
        // A built building with no positive upgrade target has nothing left to upgrade, so the
        // click does nothing.
        if (dfdef.upgrade_device_id <= 0 && build.IsBuild)
        {
            return;
        }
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
    /// <summary>
    /// Needs a built building and no running upgrade. The clicked object's name gives the hours,
    /// and the cooldown is set to the same number of hours.
    /// </summary>
    public void OnClickSleepBtn(GameObject btn)
    {
        if (!LvUpTrans.gameObject.activeSelf && ListenMouseClick.Me.GetButtonIsCanClick())
        {
            if (build.IsBuild)
            {
                int ret = int.Parse(btn.name);
                hero.heroState.IsSleep = true;
                hero.heroState.SleepContinueTime = ret;
                hero.heroState.SleepCDTime = ret;
                // Stored as a string of world time and read back with long.Parse in Update and
                // InitSleepState_2.
                hero.heroState.SleepStartTime = string.Empty + WorldInfo.TheWorldTimeLong;
                // Reset so the bar does not show an old value before Update recomputes it.
                SleepSlider.fillAmount = 0;
                InitSleepState_2();
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(371));
            }
        }
    }
    public void OnClickRewardBtn()
    {
        // Moves to the cooldown countdown, which is measured from the SleepEndTime that Update
        // recorded when the sleep ended.
        InitSleepState_4();
    }

    public void OnClickRet()
    {
        if (!LvUpTrans.gameObject.activeSelf && ListenMouseClick.Me.GetButtonIsCanClick())
        {
            // The panel is closed by its GameObject name through LoadPanel.
            LoadPanel.ClosePanel(name);
        }
    }
    public void OnClickBuildIcon()
    {
        // Repairs are refused during an upgrade or sleep; the click gate is checked only after
        // those checks pass.
        if (!LvUpTrans.gameObject.activeSelf && !hero.heroState.IsSleep)
        {
            if (ListenMouseClick.Me.GetButtonIsCanClick())
            {
                LoadPanel.AddPanel("BuildRepairPanel");
                BuildRepairPanel.Me.Init(build);
            }
        }
    }
    #region other
    /// <summary>
    /// The bar grows by deltaTime/LvUpTime each frame, so it fills in about LvUpTime seconds.
    /// Example: LvUpTime 5 at 60 frames per second adds about 1/300 per frame.
    /// </summary>
    private void UpdateLvUpProgress()
    {
        if (LvUpTrans.gameObject.activeSelf)
        {
            if (LvUpSliderImage.fillAmount < 1)
            {
                LvUpSliderImage.fillAmount += (Time.deltaTime / LvUpTime);
            }
            else
            {
                // The material arrays are read before BuildLvUp is called, so the items removed
                // are the ones InitTop listed for this upgrade, whatever that call changes.
                device_def dfdef = device_def.Get(build.ID);
                int[] MaterialTypeArray;
                int[] MaterialIDArray;
                int[] MaterialNumArray;


                if (build.IsBuild)
                {
                    device_def dfdef2 = device_def.Get(dfdef.upgrade_device_id);
                    MaterialTypeArray = dfdef2.upgrade_material_type;
                    MaterialIDArray = dfdef2.upgrade_material_id;
                    MaterialNumArray = dfdef2.upgrade_material_num;
                }
                else
                {
                    MaterialTypeArray = dfdef.upgrade_material_type;
                    MaterialIDArray = dfdef.upgrade_material_id;
                    MaterialNumArray = dfdef.upgrade_material_num;
                }

                BuildGenerate.BuildLvUp(build);
                for (int i = 0; i < MaterialTypeArray.Length; ++i)
                {
                    BackpackModule.DeleteProp(MaterialTypeArray[i], MaterialIDArray[i], MaterialNumArray[i]);
                }
                // Re-running Init redraws everything and hides LvUpTrans, which stops this
                // completion branch from running again.
                Init(build);
            }
        }
    }
    #endregion
    // 引导相关操作
    public Vector3 GetGuidePosition(int GuideID)
    {
        // Returns the world position of the UI element a guide step points at. Guide 28 resolves
        // only when the building is built.
        Transform UITrans = null;

        if (GuideID == 27)
        {
            // 升级
            UITrans = TopTrans.Find("Button");
        }
        else if (GuideID == 28 && build.IsBuild)
        {
            // 返回
            UITrans = transform.Find("Ret");
        }

        if (UITrans != null)
        {
            return UITrans.position;
        }
        // A fixed fallback position returned when no element matches the guide ID.
        return new Vector3(-20000, -1000);
    }

    // Update is called once per frame
    void Update()
    {
        // Upgrade progress and the durability hint are updated before the content group, and only
        // one of groups 2 and 4 is ticked per frame.
        UpdateLvUpProgress();
        SetBuildHint();
        if (ContentTrans.Find("2").gameObject.activeSelf)
        {
            // Same elapsed-over-duration ratio as InitSleepState_2; the seconds are divided by
            // hours times 3600.
            SleepSlider.fillAmount = (WorldInfo.TheWorldTimeLong - long.Parse(hero.heroState.SleepStartTime)) * 1.0f / (hero.heroState.SleepContinueTime * 3600);
            if (SleepSlider.fillAmount >= 1)
            {
                // Recording the end time before showing group 3 starts the cooldown that group 4
                // later counts down from.
                hero.heroState.SleepEndTime = string.Empty + WorldInfo.TheWorldTimeLong;
                hero.heroState.IsSleep = false;
                InitSleepState_3();
            }
        }
        else if (ContentTrans.Find("4").gameObject.activeSelf)
        {
            long ShowTime = hero.heroState.SleepCDTime * 3600 - (WorldInfo.TheWorldTimeLong - long.Parse(hero.heroState.SleepEndTime));
            if (ShowTime > 0)
            {
                string str = TimeFormat.GetTimeFormat_1(ShowTime, "时分", string.Empty);
                ContentTrans.Find("4/Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(126), str);
            }
            else
            {
                // Once the cooldown reaches zero, the panel returns to the hour-choice group, and
                // the hero can sleep again.
                InitSleepState_1();
            }
        }
    }
}
