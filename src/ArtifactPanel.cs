/*
 * Runs the artifact screen. The left list holds every displayable artifact definition, filtered by
 * a tab and sorted so owned artifacts come first, and the right pane shows the selected artifact's
 * level, advance stars and effect text. Selecting an item sets ClickArtifactID, and InitRight then
 * derives NowLv, NowAdvance and one of four ArtifactState values that every popup and the confirm
 * button branch on. The level-up popup lists required materials and sets IsCanLvUp; confirming
 * deducts those materials, updates the owned ArtifactInfo and rebuilds both panes. At advances 3
 * and 4, extra same-color shards must also be picked through the shard list and count popups,
 * which store picks in ChooseLvvUpPropDic until an advance succeeds.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using CSharpAutoTool.ModClass;
using UnityEngine.EventSystems;

/// <summary>
/// All panel state lives in these fields. The public On* handlers take button GameObjects whose
/// names carry an ID or tag number, read back with int.Parse, so item names must stay numeric.
/// </summary>
public class ArtifactPanel : MonoBehaviour {

    private Text TitleText;
    private Button RetBtn;

    /// <summary>
    /// Tag 1 shows every artifact. Tags 2 to 5 show only artifacts whose type equals the tag minus
    /// 2, so tag 3 shows type 1.
    /// </summary>
    private int ClickTags = 1;  //当前筛选精灵
    /// <summary>
    /// Zero means nothing is selected yet; the next CloneItem pass then selects the first item it
    /// builds.
    /// </summary>
    private int ClickArtifactID;  //当前点击精灵ID
    private Transform LeftTrans;  //左边ListView UI
    private Transform RightTrans;   //右边信息UI

    private Transform LvUpUITrans;    //升级UI
    private Transform ArtifactUITrans;  //精灵信息UI
    private Transform GetArtifactUI;   //解锁的UI界面
    private Transform PropListUI;     //材料列表UI
    private Transform PropSetNumUI;   //材料设置数量UI

    /// <summary>
    /// Owned artifacts keyed by artifact ID as a string, so every lookup appends + "" to the int
    /// ID. An ID with no entry is treated as not yet synthesized.
    /// </summary>
    private Dictionary<string, ArtifactInfo> ArtifactDic;
    /// <summary>
    /// Shard counts keyed by artifact ID string. GetChipNum indexes it directly, so any ID passed
    /// there must already be a key.
    /// </summary>
    private Dictionary<string, int> ArtifactShardsDic;
    /// <summary>
    /// Set only by InitRight. It decides which materials GetMaterialDesc checks, what
    /// DeleteMaterial removes and which branch the confirm button takes.
    /// </summary>
    private ArtifactState artifactState;

    /// <summary>
    /// Set to -1 while the artifact is not owned, which makes GetEffectDesc report zero values for
    /// the current column.
    /// </summary>
    private int NowLv;//当前等级
    private int NextLv;//下一等级
    private int NowAdvance;  //当前进阶
    private int NextAdvance;  //下一进阶
    /// <summary>
    /// Recomputed by GetMaterialDesc each time the level-up popup is built and cleared by
    /// DeleteMaterial, so a confirm only goes through after the popup has re-checked materials.
    /// </summary>
    private bool IsCanLvUp;  //是否可以升级进阶
    private InputField inputField;	//进阶材料数量
    /// <summary>
    /// Shared shards chosen for the current promotion: shard/artifact ID to count. Cleared by quick
    /// selection, after a successful promotion or when the selection may change, so picks survive
    /// closing and reopening the popups.
    /// </summary>
    private Dictionary<int, int> ChooseLvvUpPropDic = new Dictionary<int, int>();  //选择的进阶材料
    /// <summary>
    /// Parsed from the clicked shard row's name, which InitPropListUI sets to that shard's ID
    /// string.
    /// </summary>
    private int ClickPropID;  //当前点击的进阶材料ID
    private int ClickPropNum;  //当前点击进阶材料的数量
    /// <summary>
    /// Upper bound handed to the input helpers. When it is negative, the Sell* handlers fall back
    /// to SellAll, which clamps the chosen count to 0.
    /// </summary>
    private int PropMaxNum;   //材料碎片最大数量，分为自己最大数量和需要数量，作比较返回最小值


    /// <summary>
    /// InitRight picks one of these: 合成 for an unowned artifact, 升级 for a normal level step, 进阶
    /// when the level sits on a multiple of ten above the advance, and 达到上限 when both caps are
    /// reached.
    /// </summary>
    enum ArtifactState
    {
        合成,
        升级,
        进阶,
        达到上限,
    }

    /// <summary>
    /// Caches the bag dictionaries and the child transforms, hides all five popups, then builds the
    /// view through Init. Each popup is shown again only by its own Init* method.
    /// </summary>
    void Start()
    {
        // The panel writes to ArtifactDic directly on synthesis, level-up and advance, and later
        // reads go through these same references.
        ArtifactDic = PlayerData.Me.GetArtifactBag().ArtifactDic;
        ArtifactShardsDic = PlayerData.Me.GetArtifactBag().ArtifactShardsDic;
        TitleText = transform.Find("Image/Title").GetComponent<Text>();
        RetBtn = transform.Find("Image/Ret").GetComponent<Button>();
        LeftTrans = transform.Find("Image/Left");
        RightTrans = transform.Find("Image/Right");

        LvUpUITrans = transform.Find("LvUpUI");
        ArtifactUITrans = transform.Find("ArtifactInfoUI");
        GetArtifactUI = transform.Find("GetArtifactUI");
        PropListUI = transform.Find("PropListUI");
        PropSetNumUI = transform.Find("PropSetNumUI");

        RetBtn.onClick.AddListener(OnClose);

        LvUpUITrans.gameObject.SetActive(false);
        ArtifactUITrans.gameObject.SetActive(false);
        GetArtifactUI.gameObject.SetActive(false);
        PropListUI.gameObject.SetActive(false);
        PropSetNumUI.gameObject.SetActive(false);
        Init();
    }

    /// <summary>
    /// Tag 1 gets a fixed label; tags 2 to 5 take type definitions 0 to 3, matching the ClickTags -
    /// 2 filter used in InitLeft.
    /// </summary>
    void SetTagName()
    {
        transform.Find("Tag/1/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1179);
        for (int i = 2; i <= 5; i++)
        {
            transform.Find("Tag/" + i + "/Text").GetComponent<Text>().text = DescFormat.GetDesc(CSV.artifact_type_def.Get(i - 2).desc);
        }
    }
    /// <summary>
    /// Only the tab whose number equals ClickTags gets the selected background; the other four get
    /// the plain one.
    /// </summary>
    void SetTagBG()
    {
        for (int i = 1; i <= 5; i++)
        {
            if (ClickTags == i)
            {
                transform.Find("Tag/" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("TagBG_2");
            }
            else
            {
                transform.Find("Tag/" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("TagBG_1");
            }
        }
    }
    /// <summary>
    /// InitLeft must run before InitRight. When ClickArtifactID is 0, CloneItem sets it to the
    /// first item built, and InitRight reads that ID.
    /// </summary>
    void Init()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(1173);
        SetTagName();
        SetTagBG();
        InitLeft();
        InitRight();
    }


    /// <summary>
    /// 初始化左边ListView内容
    /// 先排序，已合成显示在最前面，并按照颜色排序，
	/// 颜色相同的按照进阶排序，排序完成后再创建
    /// </summary>
    void InitLeft()
    {
        // The old rows are deleted first, so each call rebuilds the whole list.
        Transform ContentTrans = LeftTrans.Find("Scroll View/Viewport/Content");
        Transform ItemExample = LeftTrans.Find("Item");
        DeleteNoUsePanel.DeleteChild(ContentTrans, "");
        // The sort compares keys[i] with each later keys[j] and swaps whenever the later key
        // should come first. Position i therefore ends up holding the best remaining key under the
        // rules below.
        List<int> keys = new List<int>(CSV.artifact_def.ms_table.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            for (int j = i; j < keys.Count; j++)
            {
                //如果两个精灵都没有合成，颜色排序
                //如果一个合成，一个没有合成，已合成的显示在前面
                //如果两个精灵都合成了，按照颜色排序，颜色相同的按照进阶排序
                if (!ArtifactDic.ContainsKey(keys[i] + "") && ArtifactDic.ContainsKey(keys[j] + ""))
                {
                    // An unowned key at i swaps with an owned key at j. The continue skips the
                    // remaining checks for this pair.
                    int key = keys[i];
                    keys[i] = keys[j];
                    keys[j] = key;
                    continue;
                }
                if (ArtifactDic.ContainsKey(keys[i] + "") && ArtifactDic.ContainsKey(keys[j] + ""))
                {
                    // Both keys owned: the higher color moves forward, and for equal colors the
                    // higher AdvanceLv moves forward. For example, colors 2 at i and 3 at j swap
                    // so color 3 sits at i.
                    CSV.artifact_def artifact_1 = CSV.artifact_def.Get(keys[i]);
                    CSV.artifact_def artifact_2 = CSV.artifact_def.Get(keys[j]);
                    int NowAdvance_1 = ArtifactDic[keys[i] + ""].AdvanceLv;
                    int NowAdvance_2 = ArtifactDic[keys[j] + ""].AdvanceLv;
                    if (artifact_1.color < artifact_2.color)
                    {
                        int key = keys[i];
                        keys[i] = keys[j];
                        keys[j] = key;
                    }
                    else if (artifact_1.color == artifact_2.color && NowAdvance_1 < NowAdvance_2)
                    {
                        int key = keys[i];
                        keys[i] = keys[j];
                        keys[j] = key;
                    }
                }
                if (!ArtifactDic.ContainsKey(keys[i] + "") && !ArtifactDic.ContainsKey(keys[j] + ""))
                {
                    // Both keys unowned: only color decides, with the higher color first. An owned
                    // key at i facing an unowned key at j is left in place.
                    CSV.artifact_def artifact_1 = CSV.artifact_def.Get(keys[i]);
                    CSV.artifact_def artifact_2 = CSV.artifact_def.Get(keys[j]);
                    if (artifact_1.color < artifact_2.color)
                    {
                        int key = keys[i];
                        keys[i] = keys[j];
                        keys[j] = key;
                    }
                }
            }

        }


        // Rows are built only for is_display == 1. Hidden definitions still go through the sort
        // but never appear in the list.
        for (int i = 0; i < keys.Count; i++)
        {
            CSV.artifact_def csv = CSV.artifact_def.Get(keys[i]);
            if (csv.is_display == 1)
            {
                // ClickTags 1 accepts all types; other tags need type == ClickTags - 2.
                if (ClickTags == 1 || csv.type == ClickTags - 2)
                {
                    CloneItem(ContentTrans, ItemExample, keys[i]);
                }
            }
        }
    }


    /// <summary>
    /// 创建精灵
    /// </summary>
    /// <param name="ContentTrans"></param>
    /// <param name="ItemExample"></param>
    /// <param name="id"></param>
    void CloneItem(Transform ContentTrans, Transform ItemExample, int id)
    {
        // Only the first item built in a pass claims the selection when none exists. This is why
        // OnClickTags resets the ID to 0 before rebuilding.
        if (ClickArtifactID == 0)
        {
            ClickArtifactID = id;
        }
        CSV.artifact_def ArtifactCSV = CSV.artifact_def.Get(id);
        GameObject go = Instantiate(ItemExample.gameObject);
        Transform trans = go.transform;
        trans.SetParent(ContentTrans);
        go.SetActive(true);
        trans.localScale = Vector3.one;
        trans.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetArtifactIcon(id);
        // Owned shard count, used for the progress hint of unowned artifacts below.
        int ChipNum = BackpackModule.GetPropNum(502, id);   //拥有碎片的数量
        trans.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(ArtifactCSV.name);
        if (ArtifactDic.ContainsKey(id + ""))  //判断是否合成精灵，如果已经合成
        {
            trans.Find("Hint").GetComponent<Text>().text = "";   //将碎片换成已有标识
            int Advance = ArtifactDic[id + ""].AdvanceLv;
            // Owned artifacts show one star slot per advance up to strengthen_grade_max, with the
            // inner fill only up to the current AdvanceLv. For example, max 5 and advance 2 show
            // five slots with two filled.
            for (int i = 1; i <= ArtifactCSV.strengthen_grade_max; i++)
            {
                trans.Find("Star/" + i).gameObject.SetActive(true);
            }
            for (int i = 1; i <= Advance; i++)
            {
                trans.Find("Star/" + i + "/Image").gameObject.SetActive(true);
            }
            trans.Find("Hint").GetComponent<Text>().text = "";
        }
        else
        {
            trans.Find("Star").gameObject.SetActive(false);
            // IsShowRedPoint drives both this ready-to-activate hint and the red dot set further
            // down.
            if (ArtifactModule.IsShowRedPoint(id))  //碎片够合成，显示可激活
            {
                trans.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1181);
            }
            else  //碎片不够合成，显示数量
            {
                // Shows owned shards against fragment_num, for example 3/10.
                trans.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(758) + "(" +
                                                               ChipNum + "/" + ArtifactCSV.fragment_num + ")";
            }
        }
        // The highlight sprite goes only to the row matching the current selection.
        if (ClickArtifactID == id)
        {
            go.GetComponent<Image>().sprite = LoadSprite.GetCommen("ArtifactClick_2");
        }
        else
        {
            go.GetComponent<Image>().sprite = LoadSprite.GetCommen("ArtifactClick_1");
        }
        // The row is named by its ID, so OnClickItem can Find it by ClickArtifactID and parse the
        // clicked button's name.
        go.name = id + "";
        if (ArtifactModule.IsShowRedPoint(id))
        {
            trans.Find("RedPoint").gameObject.SetActive(true);
        }
        else
        {
            trans.Find("RedPoint").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 获取当前等级效果描述
    /// </summary>
    /// <param name="Lv">当前等级</param>
    /// <param name="Advance">当前进阶</param>
    /// <returns></returns>
    string GetEffectDesc(int Lv, int Advance)
    {
        // Builds one line per effect_ids entry for the selected artifact at the given level and
        // advance. The per-effect arrays are indexed in step with effect_ids.
        CSV.artifact_def csv = CSV.artifact_def.Get(ClickArtifactID);
        string descr = "";
        for (int i = 0; i < csv.effect_ids.Length; i++)
        {
            float value = 0;
            // A level below zero, such as the -1 used for unowned artifacts, leaves value at 0.
            // Otherwise value is the base effect_paras3 plus the level term and the advance term
            // from ArtifactModule.
            if (Lv >= 0)
            {
                value = csv.effect_paras3[i] +
                       ArtifactModule.StrengthPara(ClickArtifactID, Lv, csv.effect_lv_paras1[i], csv.effect_lv_paras2[i], csv.effect_lv_paras3[i]) +
                       ArtifactModule.AdvancePara(ClickArtifactID, Advance, csv.effect_grade_paras1[i], csv.effect_grade_paras2[i], csv.effect_grade_paras3[i]);
            }

            //如果有达成条件
            if (csv.term_ids.Length > i && csv.term_ids[i] > 0)
            {
                // Reached only when term_ids has an entry at i greater than 0. Effects past the
                // end of a shorter term array have no condition text.
                float need = ArtifactModule.GetConditionPara(csv.term_ids[i], csv.term_paras1[i], csv.term_paras2[i], csv.term_paras3[i]);
                float progress = RewardEventCondition.GetConditionProgress(csv.term_ids[i], csv.term_paras1[i], csv.term_paras2[i], csv.term_paras3[i],0);
                // Progress is capped at effect_max times term_paras3 and shown as progress/max in
                // the second format slot. For example, effect_max 5 and term_paras3 20 cap
                // progress at 100.
                float max = csv.effect_max[i] * csv.term_paras3[i];
                if (progress > max)
                {
                    progress = max;
                }
                // Positive values are printed with two decimals; zero or negative values are
                // passed as the raw float.
                if (value > 0)
                {
                    descr += string.Format(DescFormat.GetDesc(csv.effect_desc[i]), value.ToString("f2"), progress + "/" + max) + "\n";
                }
                else
                {
                    descr += string.Format(DescFormat.GetDesc(csv.effect_desc[i]), value, progress + "/" + max) + "\n";
                }
            }
            else if (value > 0)
            {
                descr += string.Format(DescFormat.GetDesc(csv.effect_desc[i]), value.ToString("f2")) + "\n";
            }
            else
            {
                descr += string.Format(DescFormat.GetDesc(csv.effect_desc[i]), value) + "\n";
            }
        }
        return descr;
    }

    
    /// <summary>
    /// 初始化右边信息UI
    /// </summary>
    void InitRight()
    {
        // Re-reads the owned data for ClickArtifactID on every call, so calling it after a change
        // to Lv or AdvanceLv refreshes both the state and the labels.
        CSV.artifact_def csv = CSV.artifact_def.Get(ClickArtifactID);

        int chipNum = 0;  //碎片数量
        // The shard count shown stays 0 when the dictionary has no entry for this ID.
        if (ArtifactShardsDic.ContainsKey(ClickArtifactID + ""))
        {
            chipNum = ArtifactShardsDic[ClickArtifactID + ""];  //碎片个数
        }
        //如果已经合成，显示当前等级、进阶，下一级等级、进阶
        if (ArtifactDic.ContainsKey(ClickArtifactID + ""))
        {
            NowLv = ArtifactDic[ClickArtifactID + ""].Lv;
            NowAdvance = ArtifactDic[ClickArtifactID + ""].AdvanceLv;
            // The next values are clamped to the level and advance caps from the definition.
            NextLv = NowLv + 1;
            NextAdvance = NowAdvance + 1;
            if (NextLv > csv.strengthen_lv_max)
            {
                NextLv = csv.strengthen_lv_max;
            }
            if (NextAdvance > csv.strengthen_grade_max)
            {
                NextAdvance = csv.strengthen_grade_max;
            }
            // The cap state needs both conditions: level at or above strengthen_lv_max and advance
            // equal to strengthen_grade_max.
            if (NowLv >= csv.strengthen_lv_max && NowAdvance == csv.strengthen_grade_max)
            {
                artifactState = ArtifactState.达到上限;
               
            }
            else if (NowLv % 10 == 0 && NowLv / 10 > NowAdvance)
            {
                // This is the advance gate: a level that is a multiple of 10 whose tenth exceeds
                // the advance. For example, Lv 20 with advance 1 gives 20/10 = 2 > 1, so 进阶; after
                // advancing to 2 it returns to 升级. Lv 0 with advance 0 is 升级, because 0 > 0 fails.
                artifactState = ArtifactState.进阶;
            }
            else
            {
                artifactState = ArtifactState.升级;
            }
            RightTrans.Find("State").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(746), NowAdvance, NowLv);
        }
        else  //如果未合成，显示未合成信息
        {
            // Unowned: NowLv -1 and NextLv 0 make the current column show zero values and the next
            // column show level-0 values.
            artifactState = ArtifactState.合成;
            NowLv = -1;
            NextLv = 0;
            NowAdvance = 0;
            NextAdvance = 0;
            RightTrans.Find("State").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1180);
        }

        RightTrans.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(csv.name);
        RightTrans.Find("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1174) + chipNum;
        RightTrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetArtifactPic(ClickArtifactID);
        RightTrans.Find("Icon").GetComponent<Image>().SetNativeSize();

        // Star slots are centered. The start x is -11.5 * (n - 1) and slots sit 23 units apart, so
        // n = 3 gives x positions -23, 0 and 23.
        int advanceLv = csv.strengthen_grade_max;
        float x = -11.5f * (advanceLv - 1);
        float y = RightTrans.Find("Icon/1").localPosition.y;
        for (int i = 1; i <= 5; i++)
        {
            Transform trans = RightTrans.Find("Icon/" + i);
            if (i <= advanceLv)
            {
                trans.localPosition = new Vector3(x + 23 * (i - 1), y);
                if (i <= NowAdvance)
                {
                    trans.Find("Image").localPosition = Vector3.zero;
                }
                else
                {
                    // Unfilled stars are moved to x 10000 rather than deactivated.
                    trans.Find("Image").localPosition = new Vector3(10000, 0, 0);
                }
            }
            else
            {
                // Slots beyond strengthen_grade_max, among the five in the layout, are moved to x
                // 10000 the same way.
                trans.localPosition = new Vector3(10000, y);
            }
        }

        // 进阶 compares the same level at the current and next advance. The other states compare the
        // current and next level at the current advance.
        if (artifactState == ArtifactState.进阶)
        {
            RightTrans.Find("NowLv/Lv/Desc").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(1190), NowAdvance + "/" + csv.strengthen_grade_max);
            RightTrans.Find("NowLv/Info/Desc").GetComponent<Text>().text = GetEffectDesc(NowLv, NowAdvance);
            RightTrans.Find("NextLv/Lv/Desc").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(1195), NextAdvance + "/" + csv.strengthen_grade_max);
            RightTrans.Find("NextLv/Info/Desc").GetComponent<Text>().text = GetEffectDesc(NowLv, NextAdvance);
            RightTrans.Find("Info/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1154);
            RightTrans.Find("LvUp/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(756);
        }
        else
        {
            RightTrans.Find("NowLv/Info/Desc").GetComponent<Text>().text = GetEffectDesc(NowLv, NowAdvance);
            RightTrans.Find("NextLv/Info/Desc").GetComponent<Text>().text = GetEffectDesc(NextLv, NowAdvance);
            RightTrans.Find("Info/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1154);
            switch (artifactState)
            {
                case ArtifactState.合成:
                RightTrans.Find("NowLv/Lv/Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1192);
                RightTrans.Find("NextLv/Lv/Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1193);
                RightTrans.Find("LvUp/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1175);
                    break;
                case ArtifactState.升级:
                RightTrans.Find("LvUp/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(132);
                // The level is shown against NextAdvance * 10, the level at which the next advance
                // gate opens. For example, Lv 13 with advance 1 shows 13/20.
                RightTrans.Find("NowLv/Lv/Desc").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(1190), NowLv + "/" + (NextAdvance*10));
                RightTrans.Find("NextLv/Lv/Desc").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(1191), NextLv+"/"+(NextAdvance*10));
                    break;
                case ArtifactState.达到上限:
                RightTrans.Find("LvUp/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(132);
                RightTrans.Find("NowLv/Lv/Desc").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(1190), NowLv + "/" + (NextAdvance * 10));
                // At the cap, the next column's level and effect text are replaced with fixed
                // strings.
                RightTrans.Find("NextLv/Lv/Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1194);
                RightTrans.Find("NextLv/Info/Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(753);
                    break;

            }
        }
        RightTrans.Find("Fight/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1131);

    }
   
    
   

    /// <summary>
    /// 初始化选择材料数量条件
    /// </summary>
    /// <returns></returns>
    string GetLvUpTitle()
    {
        // Gives the same label as the right-pane button: one for 升级, one for 合成, and the advance
        // label for any other state.
        if(artifactState==ArtifactState.升级)
        {
            return DescFormat.GetWorldStockDesc(132);
        }
        else if(artifactState==ArtifactState.合成)
        {
            return DescFormat.GetWorldStockDesc(1175);
        }
        return DescFormat.GetWorldStockDesc(756);
    }


    //描述材料需求数量
    string GetMaterialDesc()
    {
        // Starts true and turns false on any shortfall, so the flag reflects only the state
        // checked by this call. Shortfall lines are wrapped in a rich-text color tag.
        IsCanLvUp = true;
        CSV.artifact_def csv = CSV.artifact_def.Get(ClickArtifactID);
        string descr = "";
       
        if (artifactState == ArtifactState.合成)
        {
            int need = csv.fragment_num;
            int Already = BackpackModule.GetPropNum(502,ClickArtifactID);
            if (need > Already)
            {
                IsCanLvUp = false;
                descr += "<color=#ab0e0e>" + PropModule.GetPropName(502, ClickArtifactID) + DescFormat.GetWorldStockDesc(45) + Already + "/" + need + "</color>\n";
            }
            else
            {
                descr += PropModule.GetPropName(502, ClickArtifactID) + DescFormat.GetWorldStockDesc(45) + Already + "/" + need + "\n";
            }
        }
        else if (artifactState == ArtifactState.升级)
        {
            for (int i = 0; i < csv.lv_material_ids.Length; i++)
            {
                // Level materials are computed by MaterialNeedNum at NowLv. DeleteMaterial
                // computes the same amounts, so the two loops must stay in step.
                int need = (int)ArtifactModule.MaterialNeedNum(NowLv, csv.lv_material_paras1[i], csv.lv_material_paras2[i], csv.lv_material_paras3[i]);
                int Already = BackpackModule.GetPropNum(csv.lv_material_types[i], csv.lv_material_ids[i]);
                if (need > Already)
                {
                    IsCanLvUp = false;
                    descr += "<color=#ab0e0e>" + PropModule.GetPropName(csv.lv_material_types[i], csv.lv_material_ids[i]) + DescFormat.GetWorldStockDesc(45) + Already + "/" + need + "</color>\n";
                }
                else
                {
                    descr += PropModule.GetPropName(csv.lv_material_types[i], csv.lv_material_ids[i]) + DescFormat.GetWorldStockDesc(45) + Already + "/" + need ;
                }
            }
        }
        else if(artifactState==ArtifactState.进阶)
        {
            for (int i = 0; i < csv.grade_material_ids.Length; i++)
            {
                // Advance materials use NowAdvance. The artifact's own shard cost comes from
                // grade_material_chip indexed by NowAdvance; shared shards for advances 3 and 4
                // are checked in OnClickLvUpUITrueBtn, not here.
                int need = (int)ArtifactModule.MaterialNeedNum(NowAdvance, csv.grade_material_paras1[i], csv.grade_material_paras2[i], csv.grade_material_paras3[i]);
                int Already = BackpackModule.GetPropNum(csv.grade_material_types[i], csv.grade_material_ids[i]);
                if (need > Already)
                {
                    IsCanLvUp = false;
                    descr += "<color=#ab0e0e>" + PropModule.GetPropName(csv.grade_material_types[i], csv.grade_material_ids[i]) + DescFormat.GetWorldStockDesc(45) + Already + "/" + need + "</color>\n";
                }
                else
                {
                    descr += PropModule.GetPropName(csv.grade_material_types[i], csv.grade_material_ids[i]) + DescFormat.GetWorldStockDesc(45) + Already + "/" + need +"\n";
                }
            }
            int chips = csv.grade_material_chip[NowAdvance];
            int AlreadyChip = BackpackModule.GetPropNum(502, ClickArtifactID);
            if (chips > AlreadyChip)
            {
                IsCanLvUp = false;
                descr += "<color=#ab0e0e>" + PropModule.GetPropName(502, ClickArtifactID) + DescFormat.GetWorldStockDesc(45) + AlreadyChip + "/" + chips + "</color>\n";
            }
            else
            {
                descr += PropModule.GetPropName(502, ClickArtifactID) + DescFormat.GetWorldStockDesc(45) + AlreadyChip + "/" + chips;
            }
        }
        return descr;

    }

    //升级进阶扣除材料
    void DeleteMaterial()
    {
        // Removes exactly what GetMaterialDesc listed for the current state. It must run before Lv
        // or AdvanceLv is incremented, because the amounts depend on NowLv and NowAdvance.
        CSV.artifact_def csv = CSV.artifact_def.Get(ClickArtifactID);
        if (artifactState == ArtifactState.合成)
        {
            int need = csv.fragment_num;
            BackpackModule.DeleteProp(502, ClickArtifactID, need);
        }
        else if (artifactState == ArtifactState.升级)
        {
            for (int i = 0; i < csv.lv_material_ids.Length; i++)
            {
                int need = (int)ArtifactModule.MaterialNeedNum(NowLv, csv.lv_material_paras1[i], csv.lv_material_paras2[i], csv.lv_material_paras3[i]);
                BackpackModule.DeleteProp(csv.lv_material_types[i], csv.lv_material_ids[i], need);
            }
        }
        else if (artifactState == ArtifactState.进阶)
        {
            for (int i = 0; i < csv.grade_material_ids.Length; i++)
            {
                int need = (int)ArtifactModule.MaterialNeedNum(NowAdvance, csv.grade_material_paras1[i], csv.grade_material_paras2[i], csv.grade_material_paras3[i]);
                BackpackModule.DeleteProp(csv.grade_material_types[i], csv.grade_material_ids[i], need);
            }
            BackpackModule.DeleteProp(502, ClickArtifactID, csv.grade_material_chip[NowAdvance]);
        }
        // Clearing the flag forces a fresh GetMaterialDesc before the next confirm.
        IsCanLvUp = false;
    }


    //计算当前选择的材料数量
    int GetChooseLvvUpPropNum()
    {
        // Sum of the counts picked across all shard IDs; an empty selection gives 0.
        int num = 0;
        foreach (int value in ChooseLvvUpPropDic.Values)
        {
            num += value;
            
        }
        return num;
    }

    /// <summary>
    /// 获取自己的碎片数量如果神器碎片数量大于需求，返回值需要减去需求 ，因为ID=神器ID是有两个进阶材料
    /// </summary>
    /// <param name="PropID"></param>
    /// <returns></returns>
    int GetChipNum(int PropID)
    {
        CSV.artifact_def csv = CSV.artifact_def.Get(ClickArtifactID);

        // For the selected artifact's own shards, the part reserved for its own advance cost is
        // subtracted. For example, 15 owned with a cost of 10 leaves 5, and the result can go
        // below zero.
        if (PropID == ClickArtifactID)
        {
            return ArtifactShardsDic[PropID + ""] - csv.grade_material_chip[NowAdvance];
        }
        // PropID must be a key of ArtifactShardsDic here, or the indexer throws.
        return ArtifactShardsDic[PropID + ""];
    }

    /// <summary>
    /// 获取需要的通用材料碎片数量
    /// </summary>
    /// <returns></returns>
    int GetNeedCommonChipsNum()
    {
        CSV.artifact_def csv = CSV.artifact_def.Get(ClickArtifactID);
        // Shared shards are needed only at advance 3 (first entry) and advance 4 (second entry).
        // Any other advance returns 0, meaning none are needed.
        if (NowAdvance == 3)
        {
            return csv.grade_material_chip_current[0];
        }
        else if (NowAdvance == 4)
        {
            return csv.grade_material_chip_current[1];
        }
        else
        {
            return 0;
        }
    }
    

    /// <summary>
    /// 获取ID类型最小值为进阶需求的材料数量与碎片数量的最小值
    /// </summary>
    void SetPropMaxNum()
    {
        // Caps the input at min(shared shards still needed, spare shards of the clicked ID). For
        // example, need 10 and spare 7 gives 7.
        PropMaxNum = GetNeedCommonChipsNum() - GetChooseLvvUpPropNum();
        // GetChipNum returns the spare count, so the shards reserved for the selected artifact's
        // own cost can never be picked here.
        int num = GetChipNum(ClickPropID);
        if (num < PropMaxNum)
        {
            PropMaxNum = num;
        }
        
    }

    
    /// <summary>
    /// 初始化进阶UI
    /// </summary>
    void InitLvUpUI()
    {
        // Building the description calls GetMaterialDesc, which is what refreshes IsCanLvUp before
        // the confirm button can be used.
        LvUpUITrans.gameObject.SetActive(true);
        LvUpUITrans.Find("Title").GetComponent<Text>().text = GetLvUpTitle();
        LvUpUITrans.Find("Desc").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(1176),GetLvUpTitle())+"\n"+GetMaterialDesc();
        LvUpUITrans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        LvUpUITrans.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
        LvUpUITrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetArtifactPic(ClickArtifactID);
        LvUpUITrans.Find("Icon").GetComponent<Image>().SetNativeSize();
        CSV.artifact_def csv = CSV.artifact_def.Get(ClickArtifactID);
        // The shared-shard counter appears only while advancing from advance 3 or above with a
        // non-zero need. It reflects picks already in ChooseLvvUpPropDic, which stay across
        // reopenings.
        if (artifactState == ArtifactState.进阶 && NowAdvance >= 3)
        {
            int need = GetNeedCommonChipsNum();
            if (need > 0)
            {
                LvUpUITrans.Find("PropIcon").gameObject.SetActive(true);
                // Color 2 uses the blue shared-shard icon; every other color uses the red one.
                if (csv.color == 2)
                {
                    LvUpUITrans.Find("PropIcon").GetComponent<Image>().sprite = LoadSprite.GetArtifactChipIcon("CommonBlue");
                }
                else
                {
                    LvUpUITrans.Find("PropIcon").GetComponent<Image>().sprite = LoadSprite.GetArtifactChipIcon("CommonRed");
                }
                LvUpUITrans.Find("PropIcon/Text").GetComponent<Text>().text = "" + GetChooseLvvUpPropNum() + "/" + need;
            }
            else
            {
                LvUpUITrans.Find("PropIcon").gameObject.SetActive(false);
            }
           
        }
        else {
            
            LvUpUITrans.Find("PropIcon").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 初始化精灵信息UI
    /// </summary>
    void InitArtifactUITrans()
    {
        // The info popup shows the description, then label 1264 followed by the chips_from text.
        ArtifactUITrans.gameObject.SetActive(true);
        CSV.artifact_def csv = CSV.artifact_def.Get(ClickArtifactID);
        ArtifactUITrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetArtifactPic(ClickArtifactID);
        ArtifactUITrans.Find("Icon").GetComponent<Image>().SetNativeSize();
        ArtifactUITrans.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc(csv.name);
        ArtifactUITrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(csv.desc) + "\n\n\n"+DescFormat.GetWorldStockDesc(1264)+
                                                                 DescFormat.GetDesc(csv.chips_from);
        ArtifactUITrans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    /// <summary>
    /// 初始化解锁的UI界面
    /// </summary>
    void InitGetArtifactUI()
    {
        // Shown only after a successful synthesis, naming the newly gained artifact.
        GetArtifactUI.gameObject.SetActive(true);
        CSV.artifact_def csv = CSV.artifact_def.Get(ClickArtifactID);
        GetArtifactUI.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1177);
        GetArtifactUI.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(csv.name);
        GetArtifactUI.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetArtifactIcon(ClickArtifactID);
    }

    /// <summary>
    /// 初始化材料列表UI
    /// </summary>
    void InitPropListUI()
    {
        // Rebuilt from scratch on every call, so any change to the picks is shown by calling it
        // again.
        PropListUI.gameObject.SetActive(true);
        PropListUI.Find("Title").GetComponent<Text>().text = GetLvUpTitle();
        PropListUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        PropListUI.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1187);
        CSV.artifact_def csv = CSV.artifact_def.Get(ClickArtifactID);
        Transform ContentTrans = PropListUI.Find("Scroll View/Viewport/Content");
        Transform ItemExample = PropListUI.Find("Item");
        DeleteNoUsePanel.DeleteChild(ContentTrans, "");
        if (ArtifactShardsDic.Count > 0)
        {
            PropListUI.Find("Null").GetComponent<Text>().text = "";
            foreach (string key in ArtifactShardsDic.Keys)
            {
                //颜色相同的精灵碎片
                if (CSV.artifact_def.Get(int.Parse(key)).color == csv.color)
                {
                    //创建条件
                    //碎片ID与当前精灵ID不一样或者数量足够本身需求才会创建
                    if (int.Parse(key) != ClickArtifactID || ArtifactShardsDic[key] >= csv.grade_material_chip[NowAdvance])
                    {
                        // Only shards of the same color as the selected artifact are listed. Its
                        // own shard ID appears only when the count covers its own advance cost, so
                        // the spare count shown for it is never negative.
                        GameObject go = Instantiate(ItemExample.gameObject);
                        Transform trans = go.transform;
                        trans.SetParent(ContentTrans);
                        go.SetActive(true);
                        trans.localScale = Vector3.one;
                        go.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(502, int.Parse(key));
                        //如果等于当前精灵ID则减去本身需求数量
                        trans.Find("Text").GetComponent<Text>().text = "" + GetChipNum(int.Parse(key));
                        
                        // The row is named by the shard ID, which OnClickPropItem parses into
                        // ClickPropID.
                        go.name = key;
                        // Picked shards show their chosen count, for example +4.
                        if (ChooseLvvUpPropDic.ContainsKey(int.Parse(key)))
                        {
                            trans.Find("Image").gameObject.SetActive(true);
                            trans.Find("Image/Num").GetComponent<Text>().text = "+" + ChooseLvvUpPropDic[int.Parse(key)];
                        }
                    }
                }

            }
        }
        else
        {
            // This empty hint is used only when the player has no shard entries at all.
            PropListUI.Find("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1182);
        }
    }

    /// <summary>
    /// 获取需要设置的材料数量
    /// </summary>
    void InitPropSetNumUI()
    {
        // The cap is computed before the popup opens, because every Sell* handler reads
        // PropMaxNum.
        SetPropMaxNum();
        PropSetNumUI.gameObject.SetActive(true);
        PropSetNumUI.Find("Title").GetComponent<Text>().text = GetLvUpTitle();
        PropSetNumUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        PropSetNumUI.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
        CSV.artifact_def csv = CSV.artifact_def.Get(ClickArtifactID);
        PropSetNumUI.Find("Center/Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(502, ClickPropID);
        // Shows the spare count from GetChipNum, which for the artifact's own shards excludes its
        // reserved cost.
        PropSetNumUI.Find("Center/Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1174) + GetChipNum(ClickPropID);
        inputField = PropSetNumUI.Find("SetNum/InputField").GetComponent<InputField>();
        InitSetNum();
    }

    /// <summary>
    /// 初始化设置材料数量
    /// </summary>
    void InitSetNum()
    {
        // The field always mirrors ClickPropNum, so each handler stores its result there before
        // calling this.
        inputField.text = "" + ClickPropNum;
    }
   

    #region 所有输入以及材料列表点击事件通用
    /// <summary>
    /// 点击批量卖出再点击输入框中点击增加按钮
    /// </summary>
    public void SellAdd()
    {
        if (PropMaxNum >= 0)
        {
            // The helper receives the cap, and its return value becomes the chosen count.
            ClickPropNum = InputStringFormat.Input_Add(inputField, PropMaxNum);
            InitSetNum();
        }
        else
        {
            SellAll();
        }

    }

    /// <summary>
    /// 点击批量卖出再点击输入框中点击删减按钮
    /// </summary>
    public void SellDelete()
    {
        if (PropMaxNum >= 0)
        {
            // The decrease path does not pass PropMaxNum; only the returned value is stored.
            ClickPropNum = InputStringFormat.Input_Delete(inputField, 1);
            InitSetNum();
        }
        else
        {
            SellAll();
        }
    }

    /// <summary>
    /// 点击批量卖出再点击输入并改变
    /// </summary>
    public void SellChange()
    {
        if (PropMaxNum >= 0)
        {
            // Typed input is passed through the helper with the cap, and its return value replaces
            // the chosen count.
            ClickPropNum = InputStringFormat.Input_Change(inputField, PropMaxNum, 1);
            InitSetNum();
        }
        else
        {
            SellAll();
        }

    }

    /// <summary>
    /// 点击批量卖出点击全选按钮
    /// </summary>
    public void SellAll()
    {
        // The field first receives the raw cap; the clamp and InitSetNum then overwrite it. For
        // example, a cap of -2 ends as 0 in both ClickPropNum and the field.
        ClickPropNum = PropMaxNum;
        inputField.text = "" + PropMaxNum;
        if (ClickPropNum < 0)
        {
            ClickPropNum = 0;
        }
        InitSetNum();
    }
    #endregion



    #region 进阶UI
    public void OnClickCommonProp()
    {
        // Opens the shard list with the current picks marked.
        InitPropListUI();
    }

    /// <summary>
    /// 一键选择
    /// </summary>
    public void OnClickQuickSelection()
    {
        //一键选择无非是对材料列表中的每种颜色选择数量进行向上递增
        ChooseLvvUpPropDic.Clear();
        // Greedy fill in dictionary order: each same-color shard with a positive spare count is
        // taken whole until the remainder fits. For example, need 10 with spares A 4 and B 8 gives
        // A 4 (remainder 6), then B 6, then stop. If spares run out, the total stays below need.
        int NeedChips = GetNeedCommonChipsNum();
        foreach (string id in ArtifactShardsDic.Keys)  //id是碎片ID
        {
            if (CSV.artifact_def.Get(int.Parse(id)).color == CSV.artifact_def.Get(ClickArtifactID).color)
            {
                int num = GetChipNum(int.Parse(id));  //本身碎片数量
                if (num <= 0)
                {
                    continue;
                }
                if (num < NeedChips)
                {
                    ChooseLvvUpPropDic[int.Parse(id)] = num;
                    NeedChips = NeedChips - num;
                }
                else
                {
                    // With NeedChips 0, the first shard with a positive spare count gets an entry
                    // of 0 and the loop stops.
                    ChooseLvvUpPropDic[int.Parse(id)] = NeedChips;
                    break;
                }
            }
        }
        InitPropListUI();
    }

    public void OnClickPropItem(GameObject btn)
    {
        // The count resets so the count popup starts at 0 for each click.
        ClickPropID = int.Parse(btn.name);
        ClickPropNum = 0;
        // Clicking an already-picked shard removes the pick instead of editing it.
        if (ChooseLvvUpPropDic.ContainsKey(ClickPropID))
        {
            ChooseLvvUpPropDic.Remove(ClickPropID);
            InitPropListUI();
        }
        else if (GetChooseLvvUpPropNum() < GetNeedCommonChipsNum())
        {
            // The count popup opens only while the picked total is still below the shared need.
            InitPropSetNumUI();
        }
        else
        {
            // Shown when the picked total already meets the need.
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1186));
        }
    }

    public void OnClickPropTrue()
    {
        // Updates the counter in the level-up popup before the list closes.
        LvUpUITrans.Find("PropIcon/Text").GetComponent<Text>().text = "" + GetChooseLvvUpPropNum() + "/" + GetNeedCommonChipsNum();
        PropListUI.gameObject.SetActive(false);
    }
    public void OnClickPropSetNumTrue()
    {
        // Skips storing when no shard ID has been set. A count of 0 is still stored and listed as
        // +0.
        if (ClickPropID > 0)
        {
            ChooseLvvUpPropDic[ClickPropID] = ClickPropNum;
            InitPropListUI();
        }
        PropSetNumUI.gameObject.SetActive(false);
    }
    public void OnClosePropListUI()
    {
        PropListUI.gameObject.SetActive(false);
    }
    public void OnClosePropSetNumUI()
    {
        PropSetNumUI.gameObject.SetActive(false);
    }
    public void OnCloseGetArtifactUI()
    {
        GetArtifactUI.gameObject.SetActive(false);
    }
    public void OnCloseArtifactUI()
    {
        ArtifactUITrans.gameObject.SetActive(false);
    }
    public void OnCloseLvUpUI()
    {
        LvUpUITrans.gameObject.SetActive(false);
    }
    public void OnClickLvUpUITrueBtn()
    {
        // Relies on IsCanLvUp as set by the last InitLvUpUI.
        if (IsCanLvUp)
        {
            //如果是合成未合成状态
            if (artifactState == ArtifactState.合成)
            {
                //材料需求足够，扣除碎片，激活精灵,按照等级排序，按照是否合成排序 
                DeleteMaterial();
                // The new entry gets ID, type and Num 1 and is stored under the string ID.
                // InitRight then finds it owned and leaves the 合成 state.
                CSV.artifact_def csv = CSV.artifact_def.Get(ClickArtifactID);
                ArtifactInfo Info = new ArtifactInfo();   //获取的精灵
                Info.ID = ClickArtifactID;
                Info.type = csv.type;
                Info.Num = 1;
                ArtifactDic[ClickArtifactID + ""] = Info;
                InitGetArtifactUI();
                InitLeft();
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1183));
                TalkingDataMoudle.GameEventMonitor("神器合成");
                InitRight();
                LvUpUITrans.gameObject.SetActive(false);
            }
            else if (artifactState == ArtifactState.升级)
            {
                //材料足够，扣除材料
                DeleteMaterial();
                // Incremented only after DeleteMaterial has used the old NowLv for the amounts.
                ArtifactDic[ClickArtifactID + ""].Lv += 1;

                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1184));
                TalkingDataMoudle.GameEventMonitor("神器升级");
                InitLeft();
                InitRight();
                LvUpUITrans.gameObject.SetActive(false);
            }
            else if (artifactState == ArtifactState.进阶)  //如果是进阶，则需要扣除的材料需要
            {
                // Need 0 covers every advance except 3 and 4, so the shared-shard check passes
                // without any picks.
                int Need = GetNeedCommonChipsNum();
                if (Need == 0 || GetChooseLvvUpPropNum() >= Need)
                {
                    DeleteMaterial();
                    // Picked shards are deducted after the artifact's own materials. Because picks
                    // never include the reserved part, 15 own shards with a cost of 10 and 5
                    // picked end at 0.
                    foreach (int id in ChooseLvvUpPropDic.Keys)
                    {
                        BackpackModule.DeleteProp(502, id, ChooseLvvUpPropDic[id]);
                    }
                    // Clearing after a success starts the next advance with an empty selection.
                    ChooseLvvUpPropDic.Clear();
                    ArtifactDic[ClickArtifactID + ""].AdvanceLv += 1;
                    InitLeft();
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1185));
                    InitRight();
                    LvUpUITrans.gameObject.SetActive(false);
                    // Submits ArtifactModule.GetArtifactStart() to the rank list from
                    // rank_list_def entry 6.
                    ServicesDataMethod.Me.reportScore(CSV.rank_list_def.Get(6).rank_list_id, ArtifactModule.GetArtifactStart());
                }
                else
                {
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1188));
                }
                TalkingDataMoudle.GameEventMonitor("神器升阶");
            }
        }
        else
        {
            // Shown whenever the last material check found a shortfall or DeleteMaterial has since
            // cleared the flag.
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
        }

    }
    #endregion
    void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }
    public void OnClickTags(GameObject btn)
    {
        // The button name is the tag number, 1 to 5.
        ClickTags = int.Parse(btn.name);
        // Resetting the ID makes InitLeft select the first item of the new filter; the picks are
        // cleared along with it.
        ClickArtifactID = 0;
        ChooseLvvUpPropDic.Clear();
        Init();
    }

    public void OnClickInfoBtn()
    {
        InitArtifactUITrans();
    }

    public void OnClickLvUpBtn()
    {
        // At both caps only a hint is shown, and the level-up popup does not open.
        if (artifactState == ArtifactState.达到上限)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1178));
        }
        else
        {
            InitLvUpUI();
        }
    }

    public void OnClickFightBtn()
    {
    }

    /// <summary>
    /// 点击创建Item
    /// </summary>
    /// <param name="btn"></param>
    public void OnClickItem(GameObject btn)
    {
        Transform contentTrans=LeftTrans.Find("Scroll View/Viewport/Content"); ;
        //取消原来的颜色更换
        contentTrans.Find(ClickArtifactID + "").GetComponent<Image>().sprite = LoadSprite.GetCommen("ArtifactClick_1");
        if (ClickArtifactID != int.Parse(btn.name))
        {
            // Picks are cleared only when a different artifact is selected.
            ChooseLvvUpPropDic.Clear();
        }
        ClickArtifactID = int.Parse(btn.name);
        contentTrans.Find(ClickArtifactID + "").GetComponent<Image>().sprite = LoadSprite.GetCommen("ArtifactClick_2");
        
        // Only the right pane is refreshed; the list keeps its order and rows.
        InitRight();
    }

    public void OnClickChoosePropIcon()
    {
        LoadPanel.AddPanel("PropInfoPanel");
        // Opens the info panel for the last clicked shard ID, ClickPropID.
        PropInfoPanel.Me.Init(502, ClickPropID, 1, false, null, null, false);
    }

    void Update()
    {

    }

   
}
