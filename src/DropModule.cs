/*
 * Rolls drop tables into reward entries and grants, removes or describes them. A reward entry is a
 * string of three '|'-separated key=value fields: item type, item ID and count. Every method here
 * reads the text after '=' in those fields by position, so the field order must not change.
 * AnalysisDrop builds entries from a drop_def row, scaling chances and counts by season, weather
 * and time of day through EnvironmentEffectPara. AddDropProp(type, id, num) grants a single entry,
 * routing it to pets, titles, currencies, attributes, shop items, spar, artifacts or the backpack.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropModule : MonoBehaviour
{
    /// <summary>
    /// 解析掉落ID
    /// </summary>
    /// <param name="DropID"></param>
    public static List<string> AnalysisDrop(int DropID)
    {
        if (DropID != 0)
        {
            CSV.drop_def drop = CSV.drop_def.Get(DropID);
            if (drop != null)
            {
                List<string> PropInfo = new List<string>();
                // One roll from 0 to 9999 (integer overload, upper bound excluded) is shared by
                // every slot. Slots with overlapping windows can therefore drop together, while
                // slots with disjoint windows exclude each other.
                float RandomPro = UnityEngine.Random.Range(0, 10000);
                for (int i = 0; i < drop.item_type.Length; i++)//分配每一块奖励
                {
                    float EnvironmentPara = EnvironmentEffectPara(DropID, i);
                    // Both window edges and both count bounds grow by the same factor, 1 +
                    // environment × slot parameter. For example, a window of 0–5000 with
                    // environment 0.2 and rand_para 0.5 becomes 0–5500, so a roll of 5200 hits.
                    float MinNum = drop.min_rand_pos[i] * (1 + EnvironmentPara * drop.rand_para[i]);
                    float MaxNum = drop.max_rand_pos[i] * (1 + EnvironmentPara * drop.rand_para[i]);

                    float LeftNum = drop.min_item_num[i] * (1 + EnvironmentPara * drop.num_para[i]);
                    float RightNum = drop.max_item_num[i] * (1 + EnvironmentPara * drop.num_para[i]);
                    if (RandomPro >= MinNum && RandomPro < MaxNum)//是否有该奖励
                    {
                        // Both bounds are truncated to int and the upper one is made inclusive, so
                        // counts from 1.0 to 3.6 give 1, 2 or 3. A count of zero adds no entry.
                        int Num = UnityEngine.Random.Range((int)LeftNum, (int)RightNum + 1);//掉落的数量
                        if (Num > 0)
                        {
                            string DropInfo = "掉落类型={0}|掉落ID={1}|掉落数量={2}";
                            PropInfo.Add(string.Format(DropInfo, drop.item_type[i], drop.item_id[i], Num));//第i块掉落
                        }
                    }
                }
                // Returns an empty list when no slot hit. It returns null, with an error log, only
                // when DropID is 0 or has no table row, so callers must check for null.
                return PropInfo;
            }
        }
        Log.Error("掉落为空");
        return null;
    }



    /// <summary>
    /// Grants only skins, head frames, home skins and home decorations, by recording their IDs in
    /// the current file's shop lists; entries of any other type are only announced. The count
    /// appears in the hint but is not used for granting.
    /// </summary>
    public static void OtherWayBuyDrop(List<string> DropInfoList)
    {
        for (int i = 0; i < DropInfoList.Count; i++)
        {
            string[] Info = DropInfoList[i].Split('|');
            int Type = int.Parse(Info[0].Split('=')[1]);
            int ID = int.Parse(Info[1].Split('=')[1]);
            int Num = int.Parse(Info[2].Split('=')[1]);


            if (Type == (int)item_type.Skin)
            {
                DropSkin(ID);
            }
            else if (Type == (int)item_type.Frame)
            {
                DropHeadframe(ID);
            }
            else if (Type == (int)item_type.HomeSkin)
            {
                DropHomeSkin(ID);
            }
            else if (Type == (int)item_type.HomeDecoration)
            {
                DropHomeDecorate(ID);
            }
            GameHintPanel.Me.InitSuspension(PropModule.GetPropName(Type, ID) + "*" + Num);
        }
    }



    /// <summary>
    /// Adds the shop ID only once, so a duplicate drop leaves the list unchanged. The three methods
    /// below follow the same rule for their own lists.
    /// </summary>
    public static void DropSkin(int ShopID)
    {
        FileShopInfo _FileShopInfo = PlayerData.Me.GetThisFileShopInfo();
        if (!_FileShopInfo.SkinList.Contains(ShopID))
        {
            _FileShopInfo.SkinList.Add(ShopID);
        }
    }
    public static void DropHeadframe(int ShopID)
    {
        FileShopInfo _FileShopInfo = PlayerData.Me.GetThisFileShopInfo();
        if (!_FileShopInfo.HeadframeList.Contains(ShopID))
        {
            _FileShopInfo.HeadframeList.Add(ShopID);
        }
    }
    public static void DropHomeSkin(int ShopID)
    {
        FileShopInfo _FileShopInfo = PlayerData.Me.GetThisFileShopInfo();
        if (!_FileShopInfo.HomeSkinList.Contains(ShopID))
        {
            _FileShopInfo.HomeSkinList.Add(ShopID);
        }
    }
    public static void DropHomeDecorate(int ShopID)
    {
        FileShopInfo _FileShopInfo = PlayerData.Me.GetThisFileShopInfo();
        if (!_FileShopInfo.HomeDecorateList.Contains(ShopID))
        {
            _FileShopInfo.HomeDecorateList.Add(ShopID);
        }
    }


    /// <summary>
    /// 根据掉落ID做掉落
    /// </summary>
    /// <param name="DropID"></param>
    public static void DropForDropID(int DropID)
    {
        // Grants the rolled entries without any on-screen hint, unlike the list overload of
        // AddDropProp.
        List<string> DropInfoList = AnalysisDrop(DropID);
        if (DropInfoList != null)
        {
            for (int i = 0; i < DropInfoList.Count; i++)
            {
                string[] Info = DropInfoList[i].Split('|');
                int Type = int.Parse(Info[0].Split('=')[1]);
                int ID = int.Parse(Info[1].Split('=')[1]);
                int Num = int.Parse(Info[2].Split('=')[1]);
                AddDropProp(Type, ID, Num);
            }
        }
    }


    /// <summary>
    /// 直接在背包中添加道具
    /// </summary>
    /// <param name="DropInfoList"></param>
    public static void AddDropProp(List<string> DropInfoList)
    {
        for (int i = 0; i < DropInfoList.Count; i++)
        {
            string[] Info = DropInfoList[i].Split('|');
            int Type = int.Parse(Info[0].Split('=')[1]);
            int ID = int.Parse(Info[1].Split('=')[1]);
            int Num = int.Parse(Info[2].Split('=')[1]);
            // Hero attribute changes are applied but not announced.
            if (Type != (int)item_type.HeroAttribute)
            {
                GameHintPanel.Me.InitSuspension(PropModule.GetPropName(Type, ID) + "*" + Num);
            }
            AddDropProp(Type, ID, Num);
        }
    }
    /// <summary>
    /// 直接在背包中删除道具
    /// </summary>
    /// <param name="DropInfoList"></param>
    public static void DeleteDropProp(List<string> DropInfoList)
    {
        for (int i = 0; i < DropInfoList.Count; i++)
        {
            string[] Info = DropInfoList[i].Split('|');
            int Type = int.Parse(Info[0].Split('=')[1]);
            int ID = int.Parse(Info[1].Split('=')[1]);
            int Num = int.Parse(Info[2].Split('=')[1]);
            // Each entry is passed to BackpackModule.DeleteProp with its parsed type, ID and
            // count.
            BackpackModule.DeleteProp(Type, ID, Num);
        }
    }




    public static void AddDropProp(int pType, int pID, int pNum)
    {

        // Task progress is reported for every drop before the type is checked, including types
        // that end up granting nothing.
        TaskbarModule.UpdateTaskbarState_Type5(pType, pID, pNum);//做任务

        if (pType == (int)Drop.Pet)
        {
            for (int i = 0; i < pNum; i++)
            {
                // Pets are created one at a time, pNum times, and a null result skips that pet.
                Pet _Pet = PetData.CreatPet(pID);
                if (_Pet != null)
                {
                    PlayerData.Me.GetPetHouse().Add(_Pet);

                    // The share panel opens at most once per schedule. It requires a platform
                    // other than the three compared here, a guide step above 30 and an unset
                    // reward flag, which this branch then sets.
                    if (PlayerData.Me.GetPlatform() != PlatformType.VIVO.ToString() && PlayerData.Me.GetPlatform() != PlatformType.OPPO.ToString() && PlayerData.Me.GetPlatform() != PlatformType.HUAWEI.ToString()
                        && (!PlayerData.Me.GetexplorationSchedule().IsGetShareReward && PlayerData.Me.GetexplorationSchedule().GuideID > 30))//获得宠物执行分享
                    {
                        LoadPanel.AddPanel(LoadPanelName.SharePetPanel);
                        PlayerData.Me.GetexplorationSchedule().IsGetShareReward = true;
                    }
                }
            }
        }
        else if (pType == (int)Drop.TLTitle)
        {
            // A title already in the volume list is ignored. Otherwise its info panel opens only
            // when the main panel is active, and the ID is recorded either way.
            if (!PlayerData.Me.GetVolumeIDList().Contains(pID))
            {
                if (LoadPanel.PanelIsActive(LoadPanelName.MainPanel))
                {
                    if (pType == (int)Drop.TLTitle)
                    {
                        LoadPanel.AddPanel(LoadPanelName.DebrisInfoPanel);
                        DebrisInfoPanel.Me.Init(pID);
                    }

                }
                PlayerData.Me.GetVolumeIDList().Add(pID);
            }
        }
        else if (pType == (int)Drop.Diamond)
        {
            // Currency totals are combined through NumFormat.DataSum and cast back to int, as are
            // gold and talent points below.
            PlayerData.Me.GetGProperty().Diamond = (int)NumFormat.DataSum(PlayerData.Me.GetGProperty().Diamond, pNum);
        }
        else if (pType == (int)Drop.Gold)
        {
            PlayerData.Me.GetHero().Gold = (int)NumFormat.DataSum(PlayerData.Me.GetHero().Gold, pNum);
        }
        else if (pType == (int)Drop.TalentPoint)
        {
            PlayerData.Me.GetHero().TalentPoint = (int)NumFormat.DataSum(PlayerData.Me.GetHero().TalentPoint, pNum);
        }
        else if (pType == (int)item_type.HeroAttribute)
        {
            // Attribute IDs of 0 or below are ignored.
            if (pID > 0)
            {
                Hero.ChangeAttrib(pID, pNum);
            }
        }
        else if (pType >= (int)Drop.Skin && pType <= (int)Drop.HomeBuildDecorate)
        {
            // Every type whose numeric value lies between Skin and HomeBuildDecorate goes to the
            // purchase dispenser, so this relies on the enum order. Types matched earlier in the
            // chain never reach this branch.
            PurchaseDropModule.DispensedPurchaseShop(pType, pID);
        }
        else if (pType == (int)Drop.Spar)
        {
            // Spar counts are kept in ExpendsDic and AllExpendsDic under the ID as a string key,
            // and both grow by pNum; for example, 5 stored plus 3 dropped gives 8 in each.
            LostLandInfo Plot = PlayerData.Me.GetThisLostLandInfo();
            if (Plot.ExpendsDic.ContainsKey(pID + ""))
            {
                Plot.ExpendsDic[pID + ""] = Plot.ExpendsDic[pID + ""] + pNum;

            }
            else
            {
                Plot.ExpendsDic[pID + ""] = pNum;
            }

            if (Plot.AllExpendsDic.ContainsKey(pID + ""))
            {
                Plot.AllExpendsDic[pID + ""] = Plot.AllExpendsDic[pID + ""] + pNum;
            }
            else
            {
                Plot.AllExpendsDic[pID + ""] = pNum;
            }
        }
        else if (pType == (int)Drop.ArtifactID)
        {
            // An artifact entry is replaced, not added to, so a second drop of the same ID leaves
            // Num equal to the latest pNum.
            ArtifactInfo _ArtifactInfo = new ArtifactInfo();
            _ArtifactInfo.ID = pID;
            _ArtifactInfo.Num = pNum;
            PlayerData.Me.GetArtifactBag().ArtifactDic[pID + ""] = _ArtifactInfo;
        }
        else if (pType == (int)Drop.ArtifactFragments)
        {
            ArtifactBag bag = PlayerData.Me.GetArtifactBag();
            // Fragment counts accumulate per ID, the same way spar counts do.
            if (bag.ArtifactShardsDic.ContainsKey(pID + ""))
            {
                bag.ArtifactShardsDic[pID + ""] = bag.ArtifactShardsDic[pID + ""] + pNum;
            }
            else
            {
                bag.ArtifactShardsDic[pID + ""] = pNum;
            }
        }
        else
        {
            // A type with no item_type_def row puts nothing in the backpack, but the panel checks
            // below still run.
            CSV.item_type_def _Item_type_def = CSV.item_type_def.Get(pType);//物品类型
            if (_Item_type_def != null)
            {
                // A stackable item becomes one prop carrying the whole count; any other item
                // becomes pNum separate props with a count of 1 each.
                if (_Item_type_def.is_stack == (int)Stack.CanStack)
                {
                    PropInfo pProp = PropModule.CreatProp(pType, pID, pNum);
                    if (pProp != null)
                    {
                        BackpackModule.PutInBackpack(pProp);//放到背包里
                    }
                }
                else
                {
                    for (int i = 0; i < pNum; i++)
                    {
                        PropInfo pProp = PropModule.CreatProp(pType, pID, 1);
                        if (pProp != null)
                        {
                            BackpackModule.PutInBackpack(pProp);//放到背包里
                        }
                    }
                }
            }
            // Info panels open only while the main panel is active, so drops granted elsewhere are
            // stored without a panel.
            if (LoadPanel.PanelIsActive(LoadPanelName.MainPanel))
            {
                if (pType == (int)item_type.Force)//弹出逃离
                {
                    // Opens the escape panel for the first auxiliary row whose active_auxiliary_id
                    // matches the item ID; if no row matches, nothing opens.
                    foreach (var item in CSV.island_left_auxiliary_def.ms_table)
                    {
                        if (item.Value.active_auxiliary_id == pID)//活动id相同
                        {
                            LoadPanel.AddPanel(LoadPanelName.EscapeInfoPanel);
                            EscapeInfoPanel.Me.Init(item.Value.get_ui_id);
                            break;
                        }
                    }
                }
                else if (pType == (int)item_type.Cryptic)//弹出解密道具
                {
                    // The NewShip item skips the puzzle panel, but the analytics event below still
                    // fires.
                    if (pID != (int)Cryptic.NewShip)
                    {
                        LoadPanel.AddPanel(LoadPanelName.SolvingPuzzlesInfoPanel);
                        SolvingPuzzlesInfoPanel.Me.Init(pID);
                    }
                    TalkingDataMoudle.GameEventMonitor("获得解密道具—" + PropModule.GetPropName(pType, pID));
                }
            }
        }










    }




    /// <summary>
    /// 获取掉落列表解析
    /// </summary>
    public static List<string> GetDropDesc(List<string> DropInfoList)
    {
        // Builds one 'name*count' line per entry, in input order, for display only; nothing is
        // granted.
        List<string> DropDescList = new List<string>();
        for (int i = 0; i < DropInfoList.Count; i++)
        {
            string[] Info = DropInfoList[i].Split('|');
            int Type = int.Parse(Info[0].Split('=')[1]);
            int ID = int.Parse(Info[1].Split('=')[1]);
            int Num = int.Parse(Info[2].Split('=')[1]);


            DropDescList.Add(PropModule.GetPropName(Type, ID) + "*" + Num);
        }
        return DropDescList;
    }







    /// <summary>
    /// 获取环境影响的参数
    /// </summary>
    /// <param name="DropID"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    static float EnvironmentEffectPara(int DropID, int index)
    {
        // Sums three per-slot parameters for season, weather and time of day. For example, spring
        // 0.1, rain 0.2 and night −0.05 give 0.25, which scales that slot by 1.25. Returns 0 when
        // the drop row is missing.
        float EnvironmentPara = 0;//环境影响的比例
        WorldBaseInfo _WorldBaseInfo = PlayerData.Me.GetWorldInfo();
        CSV.drop_def _Drop_Def = CSV.drop_def.Get(DropID);
        if (_Drop_Def != null)
        {
            // Any season other than spring, summer or autumn uses the winter column.
            switch (_WorldBaseInfo.SeasonID)
            {
                case (int)CSV.buff_list.spring: EnvironmentPara = EnvironmentPara + _Drop_Def.para_spring[index]; break;
                case (int)CSV.buff_list.summer: EnvironmentPara = EnvironmentPara + _Drop_Def.para_summer[index]; break;
                case (int)CSV.buff_list.autumn: EnvironmentPara = EnvironmentPara + _Drop_Def.para_autumn[index]; break;
                default: EnvironmentPara = EnvironmentPara + _Drop_Def.para_winter[index]; break;
            }

            // Any weather not matched below uses the rainstorm column.
            switch (_WorldBaseInfo.WeatherID)
            {
                case (int)CSV.buff_list.clear: EnvironmentPara = EnvironmentPara + _Drop_Def.para_sunshine[index]; break;
                case (int)CSV.buff_list.rain: EnvironmentPara = EnvironmentPara + _Drop_Def.para_rain[index]; break;
                case (int)CSV.buff_list.cloudy: EnvironmentPara = EnvironmentPara + _Drop_Def.para_cloud[index]; break;
                case (int)CSV.buff_list.fog: EnvironmentPara = EnvironmentPara + _Drop_Def.para_fog[index]; break;
                case (int)CSV.buff_list.snow: EnvironmentPara = EnvironmentPara + _Drop_Def.para_snow[index]; break;
                default: EnvironmentPara = EnvironmentPara + _Drop_Def.para_rainstorm[index]; break;
            }

            // Any time interval other than daytime counts as night.
            if (_WorldBaseInfo.TimeInterval == (int)CSV.buff_list.daytime)//白天
            {
                EnvironmentPara = EnvironmentPara + _Drop_Def.para_day[index];
            }
            else
            {
                EnvironmentPara = EnvironmentPara + _Drop_Def.para_night[index];
            }

        }

        return EnvironmentPara;
    }







}
