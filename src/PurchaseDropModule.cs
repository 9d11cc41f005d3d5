/*
 * Grants and records in-game shop purchases. PurchaseDrop picks the reward for a shop type and
 * item ID from that type's CSV row and hands the drop IDs to DropModule. On success it counts the
 * purchase in the GameProperty shop list, and for some types also in the per-file shop info; it
 * then saves and refreshes any open panels. The lookup methods read those same records, so a
 * purchase counts as repeated only after PurchaseDrop has recorded it. DispensedPurchaseShop
 * routes a second family of types, 400 to 406, to unlock methods that set feature flags or add IDs
 * to owned-content lists.
 */
using UnityEngine;
using System.Collections.Generic;
using CSV;
using GameLogicModule;
using Logic;

public class PurchaseDropModule : MonoBehaviour {


    /// <summary>
    /// 设置充值信息
    /// </summary>
    /// <param name="ID"></param>
    static void SetShopInfo(int ShopType, int ShopID)
    {
        // Find-or-add: the first record matching both type and ID has its Num raised by one;
        // otherwise a new record starts at Num 1. Two purchases of type 4 item 100 therefore leave
        // one record with Num 2.
        GameProperty gameproperty = PlayerData.Me.GetGProperty();
        bool isFindShopIdInfo = false;
        for (int i = 0; i < gameproperty.shopInfoList.Count; i++)
        {
            if (gameproperty.shopInfoList[i].ShopType == ShopType && gameproperty.shopInfoList[i].ShopID == ShopID)
            {
                gameproperty.shopInfoList[i].Num ++;
                isFindShopIdInfo = true;
                break;
            }
        }

        if (!isFindShopIdInfo)
        {
            ShoppingInformation info = new ShoppingInformation();
            info.ShopType = ShopType;
            info.ShopID = ShopID;
            info.Num = 1;
            gameproperty.shopInfoList.Add(info);
        }
    }

    public static void DeleteShopNote(int ShopType, int ShopID)
    {
        // Removes only the first record matching both type and ID from the GameProperty list.
        // Afterwards IsFirstBuyShop reports the item as new again, and the per-file list is left
        // unchanged.
        GameProperty gameproperty = PlayerData.Me.GetGProperty();
        for (int i = 0; i < gameproperty.shopInfoList.Count; i++)
        {
            if (gameproperty.shopInfoList[i].ShopType == ShopType && gameproperty.shopInfoList[i].ShopID == ShopID)
            {
                gameproperty.shopInfoList.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// 设置开天限购信息
    /// </summary>
    /// <param name="ID"></param>
    static void SetExpendsShopInfo(int ShopType, int ShopID)
    {
        // Same find-or-add as SetShopInfo, but on the per-file shop list that GetExpendsBuyNum
        // reads.
        FileShopInfo shopInfo = PlayerData.Me.GetThisFileShopInfo();
        bool isFindShopIdInfo = false;
        for (int i = 0; i < shopInfo.shopInfoList.Count; i++)
        {
            if (shopInfo.shopInfoList[i].ShopType == ShopType && shopInfo.shopInfoList[i].ShopID == ShopID)
            {
                shopInfo.shopInfoList[i].Num++;
                isFindShopIdInfo = true;
                break;
            }
        }

        if (!isFindShopIdInfo)
        {
            ShoppingInformation info = new ShoppingInformation();
            info.ShopType = ShopType;
            info.ShopID = ShopID;
            info.Num = 1;
            // BuyDay is set only when the record is created; later purchases raise Num but keep
            // the first day.
            info.BuyDay = TimeFormat.GetNowDay();
            shopInfo.shopInfoList.Add(info);
        }
    }

    /// <summary>
    /// 是否是首次购买
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public static bool IsFirstBuyShop(int ShopType, int ShopID)
    {
        // True when no GameProperty record has this type and ID. PurchaseDrop calls it before
        // SetShopInfo, so during a purchase it reflects the state before that purchase is counted.
        GameProperty gameproperty = PlayerData.Me.GetGProperty();

        for (int i = 0; i < gameproperty.shopInfoList.Count; i++)
        {
            if (gameproperty.shopInfoList[i].ShopType == ShopType && gameproperty.shopInfoList[i].ShopID == ShopID)
            {
                return false;
            }
        }

        return true;
    }



    public static int GetExpendsBuyNum( int ShopType,int ShopID)
    {
        // Returns Num of the first per-file record matching type and ID, or 0 when there is none.
        FileShopInfo shopInfo = PlayerData.Me.GetThisFileShopInfo();
        for (int i = 0; i < shopInfo.shopInfoList.Count; i++)
        {
            if (shopInfo.shopInfoList[i].ShopType == ShopType && shopInfo.shopInfoList[i].ShopID == ShopID)
            {
                return shopInfo.shopInfoList[i].Num;
            }
        }

        return 0;
    }

    public static bool IsHaveSameShopByOtherWay(int ShopType, int ShopID)
    {
        // Looks only in OtherWayshopInfoList, which is separate from the list SetExpendsShopInfo
        // fills; nothing in this class adds to it.
        FileShopInfo shopInfo = PlayerData.Me.GetThisFileShopInfo();
        for (int i = 0; i < shopInfo.OtherWayshopInfoList.Count; i++)
        {
            if (shopInfo.OtherWayshopInfoList[i].ShopID == ShopID && shopInfo.OtherWayshopInfoList[i].ShopType == ShopType)
            {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// 获得可以购买的次数
    /// </summary>
    /// <param name="ShopType"></param>
    /// <param name="ShopID"></param>
    /// <returns></returns>
    public static int GetBuyNum(int ShopType,int ShopID)
    {
        // First pass: a direct record returns its stored count.
        GameProperty gameproperty = PlayerData.Me.GetGProperty();

        for (int i = 0; i < gameproperty.shopInfoList.Count; i++)
        {
            if (gameproperty.shopInfoList[i].ShopType == ShopType && gameproperty.shopInfoList[i].ShopID == ShopID)
            {
                return gameproperty.shopInfoList[i].Num;
            }
        }

        //判断礼包里面是否包含
        for (int i = 0; i < gameproperty.shopInfoList.Count; i++)
        {
            // Second pass: an item that was not bought directly still counts as 1 when a recorded
            // type 9 package lists it. mall_type and mall_id are parallel arrays, so a package
            // holding 2 and 7 at index 0 makes GetBuyNum(2, 7) return 1.
            if (gameproperty.shopInfoList[i].ShopType == 9)
            {
                system_mall_package_def def = CSV.system_mall_package_def.Get(gameproperty.shopInfoList[i].ShopID);
                // Package IDs with no CSV row are skipped.
                if (def != null)
                {
                    for (int k = 0; k < def.mall_type.Length; k ++)
                    {
                        if (def.mall_type[k] == ShopType && def.mall_id[k] == ShopID)
                        {
                            return 1;
                        }
                    }
                }
            }
        }

        // Reached when the item was neither bought directly nor found inside a recorded package.
        return 0;
    }


    /// <summary>
    /// /充值掉落
    /// </summary>
    public static void PurchaseDrop(int ShopType, int ShopID)
    {
        // isSuccess decides whether the purchase is recorded at the end, and branches that find
        // the item already bought leave it false. DropIDList collects drop IDs that are expanded
        // after the branch.
        bool isSuccess = false;
        List<int> DropIDList = new List<int>();
        if (ShopType == 1)
        {
            // Type 1 works once per item. Its drop goes into the initial-drop list and straight to
            // EnterGameModule.PurchaseDrop, not through DropIDList.
            if (IsFirstBuyShop(ShopType, ShopID))
            {
                isSuccess = true;
                system_first_pay_def def = CSV.system_first_pay_def.Get(ShopID);
                GameProperty gameproperty = PlayerData.Me.GetGProperty();
                gameproperty.functionAccess.InitialDropIDList.Add(def.drop_id);
                EnterGameModule.PurchaseDrop(def.drop_id);
            }
        }
        else if (ShopType == 2)
        {
            // Types 2 and 5 grant their drop only on the first purchase of the item.
            if (IsFirstBuyShop(ShopType,ShopID))
            {
                isSuccess = true;
                CSV.system_mall_function_def def = CSV.system_mall_function_def.Get(ShopID);
                DropIDList.Add(def.drop_id);
            }
        }
        else if (ShopType == 3)
        {
            CSV.system_vip_function_def def = CSV.system_vip_function_def.Get(ShopID);

            GameProperty gameproperty = PlayerData.Me.GetGProperty();
            // Type 3 grants only while no VIP has been bought, whatever ShopID is. It stamps the
            // purchase with the world time as text and sets the per-file gift count to 1.
            if (!gameproperty.Vip.IsBuyVIP)
            {
                isSuccess = true;
                gameproperty.Vip.IsBuyVIP = true;
                gameproperty.Vip.BuyVIPTime = "" + PlayerData.Me.GetWorldInfo().TheWorldTimeLong;
                PlayerData.Me.GetThisFileShopInfo().GetGiftNum = 1;
                DropIDList.Add(def.drop_id);
            }
        }
        else if (ShopType == 4)
        {
            // Type 4 always succeeds and can be bought any number of times; it is also counted in
            // the per-file list below.
            CSV.system_mall_diamond_def def = CSV.system_mall_diamond_def.Get(ShopID);
            DropIDList.Add(def.drop_id);
            isSuccess = true;
        }
        else if (ShopType == 5)
        {
            if (IsFirstBuyShop(ShopType, ShopID))
            {
                system_mall_appear_def def = CSV.system_mall_appear_def.Get(ShopID);
                DropIDList.Add(def.drop_id);
                isSuccess = true;
            }
        }
        else if (ShopType == 6)
        {
            // Type 6 always succeeds. The first purchase of an item gets first_diamond_drop_id and
            // later ones get normal_diamond_drop_id. This check must run before SetShopInfo below,
            // which would otherwise make every purchase look repeated.
            isSuccess = true;
            CSV.system_recharge_diamond_def def = CSV.system_recharge_diamond_def.Get(ShopID);
            if (IsFirstBuyShop(ShopType, ShopID))
            {
                DropIDList.Add(def.first_diamond_drop_id);
            }
            else
            {
                DropIDList.Add(def.normal_diamond_drop_id);
            }
        }
        else if (ShopType == 7)
        {
            system_limit_time_content ctx = CSV.system_limit_time_content.Get(ShopID);
            // A goods_type of 1 limits the item to one purchase; any other goods_type allows
            // repeats.
            if (ctx.goods_type == 1)
            {
                if (IsFirstBuyShop(ShopType, ShopID))
                {
                    DropIDList.Add(ctx.drop_id);
                    isSuccess = true;
                }

            }
            else
            {
                DropIDList.Add(ctx.drop_id);
                isSuccess = true;
            }
        }
        else if (ShopType == 8)
        {
            // Type 8 always grants its pack drop.
            CSV.gift_pack ctx = CSV.gift_pack.Get(ShopID);
            DropIDList.Add(ctx.pack_drop);
            isSuccess = true;
        }
        else if (ShopType == 9)
        {
            // Package types grant their listed items directly rather than through drop IDs.
            // item_type, item_id and item_quantity are read as parallel arrays by index, and each
            // grant shows a floating hint of the item name followed by '*3' for a quantity of 3.
            DropIDList.Clear();
            CSV.system_mall_package_def ctx = CSV.system_mall_package_def.Get(ShopID);
            for (int i = 0; i < ctx.item_type.Length; i++)
            {
                DropModule.AddDropProp(ctx.item_type[i], ctx.item_id[i], ctx.item_quantity[i]);
                GameHintPanel.Me.InitSuspension(PropModule.GetPropName(ctx.item_type[i], ctx.item_id[i]) + "*" + ctx.item_quantity[i]);
            }

            // The package ID is also kept in the per-file gift list.
            PlayerData.Me.GetThisFileShopInfo().GetGiftIDList.Add(ShopID);
            isSuccess = true;
        }
        else if (ShopType == 10)
        {
            DropIDList.Clear();
            // Type 10 works like type 9 with the drop_type, drop_id and drop_quantity arrays, but
            // adds no gift list entry.
            CSV.holiday_package_def ctx = CSV.holiday_package_def.Get(ShopID);
            for (int i = 0; i < ctx.drop_type.Length; i++)
            {
                DropModule.AddDropProp(ctx.drop_type[i], ctx.drop_id[i], ctx.drop_quantity[i]);
                GameHintPanel.Me.InitSuspension(PropModule.GetPropName(ctx.drop_type[i], ctx.drop_id[i]) + "*" + ctx.drop_quantity[i]);
            }

            isSuccess = true;
        }

        // A drop ID of 0 means no drop and is skipped. AnalysisDrop turns a drop ID into a list of
        // item strings or null, and a null result adds nothing.
        for (int i = 0; i < DropIDList.Count; i++)
        {
            if (DropIDList[i] != 0)
            {
                List<string> DropString = DropModule.AnalysisDrop(DropIDList[i]);
                if (DropString != null)
                {
                    DropModule.AddDropProp(DropString);
                }
                // Only type 4 items 100 and 101 open ShowRewardPanel with the expanded drop.
                if (ShopType == 4)
                {
                    if (ShopID == 100 || ShopID == 101)
                    {
                    LoadPanel.AddPanel("ShowRewardPanel");
                    ShowRewardPanel.Me.Init(DropString, false, false, false);
                    }
                }
            }
        }

        // Any ShopType value outside 1 to 10 arrives here with isSuccess false, so it grants and
        // records nothing but still saves and refreshes.
        if (isSuccess)
        {
            // Every successful purchase is counted in GameProperty. Types 4, 8 and 10 are also
            // counted in the per-file list, and so are type 9 packages with package_type 0; other
            // package types are not.
            SetShopInfo(ShopType, ShopID);
            if (ShopType == 4)
            {
                SetExpendsShopInfo(ShopType, ShopID);
            }
            else if (ShopType == 8)
            {
                SetExpendsShopInfo(ShopType, ShopID);
            }
            else if (ShopType == 10)
            {
                SetExpendsShopInfo(ShopType, ShopID);
            }
            else if(ShopType == 9)
            {
                CSV.system_mall_package_def ctx = CSV.system_mall_package_def.Get(ShopID);
                if (ctx.package_type == 0)
                {
                    SetExpendsShopInfo(ShopType, ShopID);
                }
            }
        }



        // The save runs on every call, including calls that granted nothing.
        PlayerData.Me.SaveFile();
        if (LoadPanel.PanelIsActive("ShopPanel"))
        {
            // With the shop panel open, its entries are rebuilt and the hero's IsBuyLimitShop flag
            // is cleared; when the panel is closed the flag is left alone.
            ShopPanel.Me.ResetShopInfo();
            PlayerData.Me.GetHero().IsBuyLimitShop = false;
        }
        if (LoadPanel.PanelIsActive("SelectPeoplePanel"))
        {
            SelectPeoplePanel.Me.InitUnitList();
        }
        if (LoadPanel.PanelIsActive("LostLandShopPanel"))
        {
            LostLandShopPanel.Me.ResetUIState();
        }
        // The feast gift panel is checked through its instance rather than through LoadPanel.
        if (FeastsGiftPanel.Me != null)
        {
            FeastsGiftPanel.Me.Init();
        }
    }

    /// <summary>
    /// 奖励掉落
    /// </summary>
    /// <param name="ShopType"></param>
    /// <param name="ShopID"></param>
    public static void DispensedPurchaseShop(int ShopType,int ShopID)
    {
        // Types 400 to 406 each map to one unlock method; any other type does nothing.
        switch (ShopType)
        {
            case 400:
                DropFunction(ShopID);
                break;
            case 401:
                DropRole(ShopID);
                break;
            case 402:
                DropTalent(ShopID);
                break;
            case 403:
                DropSkin(ShopID);
                break;
            case 404:
                DropHeadframe(ShopID);
                break;
            case 405:
                DropHomeSkin(ShopID);
                break;
            case 406:
                DropHomeDecorate(ShopID);
                break;
        }
    }

    public static void DropFunction(int ShopID)
    {
        // Applies one permanent perk from the authority function row for ShopID; an unknown ID or
        // function_type changes nothing. Float parameters are cast to int where the target is an
        // int, which truncates, so 2.9 becomes 2.
        GameProperty gameproperty = PlayerData.Me.GetGProperty();
        system_mall_authority_function_def def = CSV.system_mall_authority_function_def.Get(ShopID);

        if (def != null)
        {
            switch (def.function_type)
            {
                case 1:
                    gameproperty.functionAccess.NondestructiveResurrection = true;
                    break;
                case 2:
                    // Numeric perks add to the current value, so perks stack: two purchases with
                    // para1 5 raise PetHouseLimit by 10.
                    gameproperty.functionAccess.PetHouseLimit += (int)def.para1;
                    break;
                case 3:
                    gameproperty.functionAccess.MoveSpeed += def.para1;
                    break;
                case 4:
                    // Types 4 and 10 take the drop ID from para2 rather than para1, and handle it
                    // the same way a type 1 purchase does.
                    gameproperty.functionAccess.InitialDropIDList.Add((int)def.para2);
                    EnterGameModule.PurchaseDrop((int)def.para2);
                    break;
                case 5:
                    gameproperty.functionAccess.JuniorBlacksmith = true;
                    break;
                case 6:
                    gameproperty.functionAccess.SeniorBlacksmith = true;
                    break;
                case 7:
                    gameproperty.functionAccess.UnlockTurret = true;
                    break;
                case 8:
                    gameproperty.functionAccess.Chick = true;
                    break;
                case 9:
                    gameproperty.functionAccess.PetHate = true;
                    break;
                case 10:
                    gameproperty.functionAccess.InitialDropIDList.Add((int)def.para2); 
                    EnterGameModule.PurchaseDrop((int)def.para2);
                    break;
                case 11:
                    gameproperty.functionAccess.MasterCraftsman = true;
                    break;
                case 12:
                    gameproperty.functionAccess.SleepPara  += def.para1;
                    break;
                case 13:
                    gameproperty.functionAccess.CrystalPara += def.para1;
                    break;
                case 14:
                    gameproperty.functionAccess.MasterArts += def.para1;
                    break;
                case 15:
                    gameproperty.functionAccess.DrugArts += def.para1;
                    break;
                case 16:
                    gameproperty.functionAccess.Practice_makes_perfect = true;
                    break;
                case 17:
                    gameproperty.functionAccess.Dexterity += def.para1;
                    break;
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                case 24:
                case 25:
                    // Types 18 to 25 all add the skill ID in para1 to BuySkillList, at most once.
                    if (!gameproperty.BuySkillList.Contains((int)def.para1))
                    {
                        gameproperty.BuySkillList.Add((int)def.para1);
                    }
                    break;
                case 26:
                    gameproperty.functionAccess.CardLimit += (int)def.para1;
                    break;
                case 27:
                    // Equipment and pet limit perks raise two values: the level limit by para1 and
                    // the advance limit by para5.
                    gameproperty.functionAccess.AddEquipType_1_LvLimit += (int)def.para1;
                    gameproperty.functionAccess.AddEquipType_1_AdvanceLimit += (int)def.para5;
                    break;
                case 28:
                    gameproperty.functionAccess.AddEquipType_2_LvLimit += (int)def.para1;
                    gameproperty.functionAccess.AddEquipType_2_AdvanceLimit += (int)def.para5;
                    break;
                case 29:
                    gameproperty.functionAccess.AddEquipType_3_LvLimit += (int)def.para1;
                    gameproperty.functionAccess.AddEquipType_3_AdvanceLimit += (int)def.para5;
                    break;
                case 30:
                    gameproperty.functionAccess.AddEquipType_4_LvLimit += (int)def.para1;
                    gameproperty.functionAccess.AddEquipType_4_AdvanceLimit += (int)def.para5;
                    break;
                case 31:
                    // Damage bonuses are stored as text, so each one is parsed, increased and
                    // written back: '1.5' plus a para1 of 0.5 becomes '2'.
                    gameproperty.functionAccess.AddEquipType_1_Damage = "" + (float.Parse(gameproperty.functionAccess.AddEquipType_1_Damage) + def.para1);
                    break;
                case 32:
                    gameproperty.functionAccess.AddEquipType_2_Damage = "" + (float.Parse(gameproperty.functionAccess.AddEquipType_2_Damage) + def.para1);
                    break;
                case 33:
                    gameproperty.functionAccess.AddEquipType_3_Damage = "" + (float.Parse(gameproperty.functionAccess.AddEquipType_3_Damage) + def.para1);
                    break;
                case 34:
                    gameproperty.functionAccess.AddEquipType_4_Damage = "" + (float.Parse(gameproperty.functionAccess.AddEquipType_4_Damage) + def.para1);
                    break;
                case 35:
                    gameproperty.functionAccess.AddPetType_1_LvLimit += (int)def.para1;
                    gameproperty.functionAccess.AddPetType_1_AdvanceLimit += (int)def.para5;
                    break;
                case 36:
                    gameproperty.functionAccess.AddPetType_2_LvLimit += (int)def.para1;
                    gameproperty.functionAccess.AddPetType_2_AdvanceLimit += (int)def.para5;
                    break;
                case 37:
                    gameproperty.functionAccess.AddPetType_3_LvLimit += (int)def.para1;
                    gameproperty.functionAccess.AddPetType_3_AdvanceLimit += (int)def.para5;
                    break;
                case 38:
                    gameproperty.functionAccess.AddPetType_1_Damage = "" + (float.Parse(gameproperty.functionAccess.AddPetType_1_Damage) + def.para1);
                    break;
                case 39:
                    gameproperty.functionAccess.AddPetType_2_Damage = "" + (float.Parse(gameproperty.functionAccess.AddPetType_2_Damage) + def.para1);
                    break;
                case 40:
                    gameproperty.functionAccess.AddPetType_3_Damage = "" + (float.Parse(gameproperty.functionAccess.AddPetType_3_Damage) + def.para1);
                    break;
                case 41:
                    gameproperty.functionAccess.IsUnLockRescoureMap = true;
                    break;
                case 42:
                    // This append does not check for duplicates, unlike the skill list above.
                    gameproperty.functionAccess.UnLockResourceMonsterList.Add((int)def.para1);
                    break;
                case 43:
                    // Sets rather than adds: the boss strength under the key made from para1 is
                    // replaced by para2. Bosses are then strengthened, and an open scene map
                    // reloads its event list.
                    gameproperty.functionAccess.BossStrengthDic[""+(int)def.para1] = (int)def.para2;
                    Monster.StrengthenBoss();
                    if (LoadPanel.PanelIsActive("SceneMapPanel"))
                    {
                        SceneMapPanel.Me.InitEventList();
                    }
                    break;
                case 44:
                    // Stored as para1 and para2 joined by '_', so 3 and 5 give '3_5'.
                    gameproperty.functionAccess.AnimalInvasionTime = "" + def.para1 + "_" + def.para2;
                    break;
                case 45:
                    gameproperty.functionAccess.IsBuyStrengthenAnimalInvasion = true;
                    break;
                case 46:
                    gameproperty.functionAccess.IsBuyPiggyBankLvUp = true;
                    if (LoadPanel.PanelIsActive("ShopPanel"))
                    {
                        // An open shop panel redraws its type 9 content after the flag changes.
                        ShopPanel.Me.InitContentType_9();
                    }
                    break;
            }
        }
    }

    public static void DropRole(int ShopID)
    {
        // Each unlock method adds ShopID to one owned list only when it is absent, so repeated
        // grants leave a single entry.
        GameProperty gameproperty = PlayerData.Me.GetGProperty();
        if (!gameproperty.RoleList.Contains(ShopID))
        {
            gameproperty.RoleList.Add(ShopID);
        }
    }

    public static void DropTalent(int ShopID)
    {
        // Same add-if-absent rule for talents.
        GameProperty gameproperty = PlayerData.Me.GetGProperty();
        if (!gameproperty.TalentList.Contains(ShopID))
        {
            gameproperty.TalentList.Add(ShopID);
        }
    }

    public static void DropSkin(int ShopID)
    {
        // Same add-if-absent rule for skins.
        GameProperty gameproperty = PlayerData.Me.GetGProperty();
        if (!gameproperty.SkinList.Contains(ShopID))
        {
            gameproperty.SkinList.Add(ShopID);
        }
    }

    public static void DropHeadframe(int ShopID)
    {
        GameProperty gameproperty = PlayerData.Me.GetGProperty();
        if (!gameproperty.HeadframeList.Contains(ShopID))
        {
            gameproperty.HeadframeList.Add(ShopID);
        }
    }


    public static void DropHomeSkin(int ShopID)
    {
        GameProperty gameproperty = PlayerData.Me.GetGProperty();
        if (!gameproperty.HomeSkinList.Contains(ShopID))
        {
            gameproperty.HomeSkinList.Add(ShopID);
        }
    }

    public static void DropHomeDecorate(int ShopID)
    {
        GameProperty gameproperty = PlayerData.Me.GetGProperty();
        if (!gameproperty.HomeDecorateList.Contains(ShopID))
        {
            gameproperty.HomeDecorateList.Add(ShopID);
        }
    }
}
