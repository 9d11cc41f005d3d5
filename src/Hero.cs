/*
 * Static helpers that read and change the single hero record returned by PlayerData.Me.GetHero().
 * They cover Hp, Vigor, Food, the two injury values, gold, movement state and derived attribute
 * values built from many CSV tables and collections. GetHeroAttrib is the central calculation: the
 * ChangeHero* methods call it to cap values, and it calls SetAttribPara, which rescales current
 * Hp, Vigor or Food whenever their limit changes. Environmental effects come from
 * role_attribute_relation rows, picked by season, weather, time of day and sleep. The *State
 * methods turn current values into buffs through BuffModule, and arrival at a destination charges
 * food and vigor by distance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Hero : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Hp is stored as a floating value; the int cast truncates toward zero, so 12.9 is read as 12.
    /// The getters below for Vigor, Food and the injuries truncate the same way.
    /// </summary>
    public static int GetHeroHp()
    {
        return (int)PlayerData.Me.GetHero().Hp;
    }

    public static int GetHeroVigor()
    {
        return (int)PlayerData.Me.GetHero().Vigor;
    }

    public static int GetHeroFood()
    {
        return (int)PlayerData.Me.GetHero().Food;
    }

    public static int GetHeroInnerInjury()
    {
        return (int)PlayerData.Me.GetHero().inner_injury;
    }

    public static int GetHeroOuterInjury()
    {
        return (int)PlayerData.Me.GetHero().outer_injury;
    }

    /// <summary>
    /// A raw write with no clamping, no buff refresh and no panel update. The ChangeHero* methods
    /// below do those extra steps, so use them when the value has to stay within its limit.
    /// </summary>
    public static void SetHeroHp(int num)
    {
        PlayerData.Me.GetHero().Hp = num;
    }

    public static void SetHeroVigor(int num)
    {
        PlayerData.Me.GetHero().Vigor = num;
    }

    public static void SetHeroFood(int num)
    {
        PlayerData.Me.GetHero().Food = num;
    }

    /// <summary>
    /// Adds num to Hp and then caps it at the current Hp limit. Only the upper bound is enforced
    /// here. Example: Hp 90, limit 100, num 20 gives 110, which is capped to 100.
    /// </summary>
    public static void ChangeHeroHp(double num)
    {
        HeroInfo heroInfo = PlayerData.Me.GetHero();
        heroInfo.Hp += num;
        // GetHeroAttrib(1) can rescale Hp through SetAttribPara before the cap check if the Hp
        // limit has changed since it was last computed. The cap then applies to the rescaled
        // value.
        var max = (int)GetHeroAttrib(1);
        if (heroInfo.Hp > max)
        {
            heroInfo.Hp = max;
        }

        // The main panel is redrawn only for a non-zero change and only while that panel is
        // loaded, so a zero delta never touches the UI.
        if (num != 0 && LoadPanel.PanelIsActive("MainPanel"))
        {
            MainPanel.Me.UpdateAttrib_Hp();
        }
    }

    /// <summary>
    /// Same add-then-cap pattern as ChangeHeroHp, using attribute 2 as the limit. After the cap it
    /// re-evaluates the vigor buffs.
    /// </summary>
    public static void ChangeHeroVigor(double num)
    {
        HeroInfo heroInfo = PlayerData.Me.GetHero();
        heroInfo.Vigor += num;
        var max = (int)GetHeroAttrib(2);
        if (heroInfo.Vigor > max)
        {
            heroInfo.Vigor = max;
        }

        // The buffs are refreshed after the cap, so the percentage that GetVigorState computes
        // never goes above 100 because of this change.
        GetVigorState();
        if (num != 0 && LoadPanel.PanelIsActive("MainPanel"))
        {
            MainPanel.Me.UpdateAttrib_Vigor();
        }
    }

    /// <summary>
    /// Same add-then-cap pattern, using attribute 3 as the food limit. GetFoodState then re-picks
    /// the food buff from the capped value.
    /// </summary>
    public static void ChangeHeroFood(double num)
    {
        HeroInfo heroInfo = PlayerData.Me.GetHero();
        heroInfo.Food += num;
        var max = (int)GetHeroAttrib(3);
        if (heroInfo.Food > max)
        {
            heroInfo.Food = max;
        }

        GetFoodState();
        if (num != 0 && LoadPanel.PanelIsActive("MainPanel"))
        {
            MainPanel.Me.UpdateAttrib_Food();
        }
    }

    /// <summary>
    /// Injuries are clamped on both sides, to the range 0 through 100,000,000. The injury buff tier
    /// is then recomputed from the clamped value.
    /// </summary>
    public static void ChangeHeroInnerInjury(double num)
    {
        HeroInfo heroInfo = PlayerData.Me.GetHero();
        heroInfo.inner_injury += num;
        // Example: inner_injury 5 with num -8 gives -3, which is raised to 0. The buff lookup in
        // GetInterInjureState then sees 0.
        if (heroInfo.inner_injury > 100000000.0)
        {
            heroInfo.inner_injury = 100000000.0;
        }
        else if (heroInfo.inner_injury < 0.0)
        {
            heroInfo.inner_injury = 0.0;
        }

        GetInterInjureState();
    }

    public static void ChangeHeroOuterInjury(double num)
    {
        HeroInfo heroInfo = PlayerData.Me.GetHero();
        heroInfo.outer_injury += num;
        if (heroInfo.outer_injury > 100000000.0)
        {
            heroInfo.outer_injury = 100000000.0;
        }
        else if (heroInfo.outer_injury < 0.0)
        {
            heroInfo.outer_injury = 0.0;
        }

        GetOutInjureState();
    }

    /// <summary>
    /// Adds Num to gold with an upper cap of 2,100,000,000, which is below int.MaxValue
    /// (2,147,483,647). No lower bound is applied.
    /// </summary>
    public static void ChangeGold(int Num)
    {
        HeroInfo heroInfo = PlayerData.Me.GetHero();
        heroInfo.Gold += Num;
        if (heroInfo.Gold > 2100000000)
        {
            heroInfo.Gold = 2100000000;
        }
    }

    /// <summary>
    /// Keeps the current Hp, Vigor or Food at the same fraction of its limit when that limit
    /// changes, and records the new limit in Old*Limit. Other attribute IDs do nothing. Example: Hp
    /// 50 with OldHpLimit 100 and a new limit of 120 gives a ratio of 0.5, OldHpLimit becomes 120
    /// and Hp becomes 60.
    /// </summary>
    private static void SetAttribPara(int AttribID, float num)
    {
        var heroInfo = PlayerData.Me.GetHero();
        if (AttribID == 1)
        {
            // Only a limit that differs after int truncation triggers a rescale. Repeated
            // GetHeroAttrib calls with an unchanged limit leave the current value alone.
            if (heroInfo.OldHpLimit != (int)num)
            {
                // The ratio must be taken before OldHpLimit is overwritten on the next line.
                // Reversing these two steps would divide by the new limit and make the ratio 1.
                float num2 = GetHeroHp() * 1f / heroInfo.OldHpLimit;
                heroInfo.OldHpLimit = (int)num;
                SetHeroHp((int)(heroInfo.OldHpLimit * num2));
            }
        }
        else if (AttribID == 2)
        {
            if (heroInfo.OldVigorLimit != (int)num)
            {
                float num3 = GetHeroVigor() * 1f / heroInfo.OldVigorLimit;
                heroInfo.OldVigorLimit = (int)num;
                SetHeroVigor((int)(heroInfo.OldVigorLimit * num3));
            }
        }
        else if (AttribID == 3 && heroInfo.OldFoodLimit != (int)num)
        {
            // Same rescale for food, with the ID test and the change test joined into one
            // condition.
            float num4 = GetHeroFood() * 1f / heroInfo.OldFoodLimit;
            heroInfo.OldFoodLimit = (int)num;
            SetHeroFood((int)(heroInfo.OldFoodLimit * num4));
        }
    }

    /// <summary>
    /// A reduced maximum-Hp sum. It leaves out equipment, environment, map, strengthen, advance and
    /// artifact sources, the percentage multiplier and DeleteHp, and it does not call
    /// SetAttribPara. Its result can therefore differ from GetHeroAttrib(1).
    /// </summary>
    public static float GetHeroMaxHp()
    {
        int attribID = 1;
        float num = GetHeroBaseAttrib(attribID) + GetHeroChangeAttrib(attribID) +
                    GetAchievementReward(attribID) + GetShopTalentEffect(attribID) + GetHeroSkinEffect(attribID) +
                    GetHeroHeadFrameIEffect(attribID) + GetHomeSkinIEffect(attribID) + GetHomeDecorateEffect(attribID);
        // The sum is clamped to the attribute_min and attribute_max bounds from the
        // role_attribute_def row for Hp.
        CSV.role_attribute_def role_attribute_def = CSV.role_attribute_def.Get(attribID);
        if (num < role_attribute_def.attribute_min)
        {
            num = role_attribute_def.attribute_min;
        }
        else if (num > role_attribute_def.attribute_max)
        {
            num = role_attribute_def.attribute_max;
        }

        return num;
    }

    /// <summary>
    /// The strengthen bonus is quadratic in the hero's StrengthenLv: L*L*value1 + L*value2 +
    /// value3, read from parallel role_def arrays at the first index whose ID matches. Example: L
    /// 3, values 2, 5 and 10 give 18 + 15 + 10 = 43. The result is 0 when the level is 0 or lower,
    /// or when no entry matches.
    /// </summary>
    private static float GetStrengthenAttrib(int AttribID)
    {
        var heroInfo = PlayerData.Me.GetHero();
        CSV.role_def role_def = CSV.role_def.Get(heroInfo.ID);
        if (heroInfo.StrengthenLv > 0)
        {
            for (int i = 0; i < role_def.strengthen_attribute_id.Length; i++)
            {
                if (AttribID == role_def.strengthen_attribute_id[i])
                {
                    return heroInfo.StrengthenLv * heroInfo.StrengthenLv * role_def.strengthen_attribute_base_value1[i] +
                           heroInfo.StrengthenLv * role_def.strengthen_attribute_base_value2[i] +
                           role_def.strengthen_attribute_base_value3[i];
                }
            }
        }

        return 0f;
    }

    /// <summary>
    /// Same quadratic as GetStrengthenAttrib, but driven by AdvancedLv and the grade_value arrays.
    /// It is still matched against strengthen_attribute_id, so both bonuses share one list of
    /// attribute IDs.
    /// </summary>
    private static float GetAdvanceAttrib(int AttribID)
    {
        var heroInfo = PlayerData.Me.GetHero();
        CSV.role_def role_def = CSV.role_def.Get(heroInfo.ID);
        if (heroInfo.AdvancedLv > 0)
        {
            for (int i = 0; i < role_def.strengthen_attribute_id.Length; i++)
            {
                if (AttribID == role_def.strengthen_attribute_id[i])
                {
                    return heroInfo.AdvancedLv * heroInfo.AdvancedLv * role_def.strengthen_attribute_grade_value1[i] +
                           heroInfo.AdvancedLv * role_def.strengthen_attribute_grade_value2[i] +
                           role_def.strengthen_attribute_grade_value3[i];
                }
            }
        }

        return 0f;
    }

    /// <summary>
    /// Same quadratic form, but the level comes from StrengthenMoudle.GetStrengthenAttrib(3, 1)
    /// instead of the hero record, and the values come from the home_strengthen arrays of the
    /// hero's role_def.
    /// </summary>
    private static float GetHomeStrengthenAttrib(int AttribID)
    {
        var heroInfo = PlayerData.Me.GetHero();
        StrengthenAttrib strengthenAttrib = StrengthenMoudle.GetStrengthenAttrib(3, 1);
        CSV.role_def role_def = CSV.role_def.Get(heroInfo.ID);
        if (strengthenAttrib.StrengthenLv > 0)
        {
            for (int i = 0; i < role_def.home_strengthen_attribute_id.Length; i++)
            {
                if (AttribID == role_def.home_strengthen_attribute_id[i])
                {
                    return strengthenAttrib.StrengthenLv*
                           strengthenAttrib.StrengthenLv*
                           role_def.home_strengthen_attribute_base_value1[i] +
                           strengthenAttrib.StrengthenLv*
                           role_def.home_strengthen_attribute_base_value2[i] +
                           role_def.home_strengthen_attribute_base_value3[i];
                }
            }
        }

        return 0f;
    }

    /// <summary>
    /// The advance counterpart of GetHomeStrengthenAttrib. It uses the AdvancedLv of the same
    /// StrengthenMoudle entry and the home grade_value arrays.
    /// </summary>
    private static float GetHomeAdvanceAttrib(int AttribID)
    {
        var heroInfo = PlayerData.Me.GetHero();
        StrengthenAttrib strengthenAttrib = StrengthenMoudle.GetStrengthenAttrib(3, 1);
        CSV.role_def role_def = CSV.role_def.Get(heroInfo.ID);
        if (strengthenAttrib.AdvancedLv > 0)
        {
            for (int i = 0; i < role_def.home_strengthen_attribute_id.Length; i++)
            {
                if (AttribID == role_def.home_strengthen_attribute_id[i])
                {
                    return strengthenAttrib.AdvancedLv*
                           strengthenAttrib.AdvancedLv*
                           role_def.home_strengthen_attribute_grade_value1[i] +
                           strengthenAttrib.AdvancedLv*
                           role_def.home_strengthen_attribute_grade_value2[i] +
                           role_def.home_strengthen_attribute_grade_value3[i];
                }
            }
        }

        return 0f;
    }

    /// <summary>
    /// Computes the effective value of one attribute ID. Flat sources are summed, then multiplied
    /// by (1 + stored para + artifact percent / 100). For Hp, DeleteHp is subtracted, the result is
    /// clamped to table bounds, and the limit is synced. Some IDs get extra bonuses, and a
    /// multiplier applies in fights. The call has side effects through SetAttribPara, so reading
    /// Hp, Vigor or Food limits can change the current values.
    /// </summary>
    public static float GetHeroAttrib(int AttribID)
    {
        // Example of the multiplier: flat sum 200, para 0.1 and artifact percent 5 give 200 * (1 +
        // 0.1 + 0.05) = 230. The third argument to ArtifactModule.GetAttrib picks the flat part
        // (0) or the percent part (1).
        float num = (GetHeroBaseAttrib(AttribID) + GetHeroChangeAttrib(AttribID) +
            GetHeroEquipAttrib(AttribID) +
            GetEnvironmentEffect(AttribID) + GetMapEffect(AttribID) + GetAchievementReward(AttribID) +
            GetShopTalentEffect(AttribID) +
            GetHeroSkinEffect(AttribID) + GetHeroHeadFrameIEffect(AttribID) + GetHomeSkinIEffect(AttribID) +
            GetHomeDecorateEffect(AttribID) +
            GetStrengthenAttrib(AttribID) + GetAdvanceAttrib(AttribID) + GetHomeStrengthenAttrib(AttribID) +
            GetHomeAdvanceAttrib(AttribID) + ArtifactModule.GetAttrib(AttribID, 1, 0))*
                   (1f + GetHeroChangeAttribPara(AttribID) + ArtifactModule.GetAttrib(AttribID, 1, 1)/100f);
        // DeleteHp lowers the Hp limit after the multiplier, so it is not scaled. It is also
        // subtracted before the clamp, so the clamp minimum still applies.
        if (AttribID == 1)
        {
            num -= PlayerData.Me.GetHero().DeadInfo.DeleteHp;
        }

        // The clamp uses the role_attribute_def row of this same attribute ID. attribute_min is
        // checked first, and attribute_max only when the value is not below it.
        CSV.role_attribute_def role_attribute_def = CSV.role_attribute_def.Get(AttribID);
        bool flag = num < role_attribute_def.attribute_min;
        if (flag)
        {
            num = role_attribute_def.attribute_min;
        }
        else
        {
            bool flag2 = num > role_attribute_def.attribute_max;
            if (flag2)
            {
                num = role_attribute_def.attribute_max;
            }
        }
        // SetAttribPara receives the clamped value from before the bonuses and the fight
        // multiplier below. The stored Old*Limit values therefore never include the fight scaling.
        SetAttribPara(AttribID, num);
        GameProperty property = PlayerData.Me.GetGProperty();
        // PetHouseLimit (ID 36) and MoveSpeed (ID 29) are added after the clamp, so these two
        // attributes can end up above attribute_max.
        if (AttribID == 36)
        {
            num += property.functionAccess.PetHouseLimit;
        }
        else
        {
            bool flag3 = AttribID == 29;
            if (flag3)
            {
                num += (float)property.functionAccess.MoveSpeed;
            }
        }
        // The fight multiplier applies only while HomePanel exists, FightEventPanel is open and
        // LostLandExplorePanel is not open.
        if (HomePanel.Me != null && LoadPanel.PanelIsActive("FightEventPanel") && !LoadPanel.PanelIsActive("LostLandExplorePanel"))
        {
            float num2 = 0f;
            int advancedLv = StrengthenMoudle.GetStrengthenAttrib(3, 1).AdvancedLv;
            // The advanced level picks a home_strengthen_def row. ID 1 uses element 0 of
            // strengthen_player_to_animal_attack, IDs 4 to 8 use element 1, IDs 9 to 13 use
            // element 2 and ID 29 uses element 3. Every other ID keeps num2 at 0.
            if (advancedLv > 0)
            {
                CSV.home_strengthen_def home_strengthen_def = CSV.home_strengthen_def.Get(advancedLv);
                if (AttribID == 1)
                {
                    num2 += home_strengthen_def.strengthen_player_to_animal_attack[0];
                }
                else if (AttribID >= 4 && AttribID <= 8)
                {
                    num2 += home_strengthen_def.strengthen_player_to_animal_attack[1];
                }
                else if (AttribID >= 9 && AttribID <= 13)
                {
                    num2 += home_strengthen_def.strengthen_player_to_animal_attack[2];
                }
                else if (AttribID == 29)
                {
                    num2 += home_strengthen_def.strengthen_player_to_animal_attack[3];
                }
            }
            // The value is multiplied, not added, and only when positive. A factor of 1.5 turns
            // 200 into 300, while a missing level or a zero entry leaves the value unchanged.
            if (num2 > 0f)
            {
                num *= num2;
            }
        }
        return num;
    }

    /// <summary>
    /// Maps attribute IDs 1 to 36 to the matching columns of the current hero's role_def row. Any
    /// other ID falls through the switch and returns 0.
    /// </summary>
    public static float GetHeroBaseAttrib(int AttribID)
    {
        float result = 0f;
        CSV.role_def role_def = CSV.role_def.Get(PlayerData.Me.GetHero().ID);
        switch (AttribID)
        {
            case 1:
                result = role_def.hp;
                break;
            case 2:
                result = role_def.vigor;
                break;
            case 3:
                result = role_def.food;
                break;
            case 4:
                result = role_def.harm;
                break;
            case 5:
                result = role_def.fire;
                break;
            case 6:
                result = role_def.thunder;
                break;
            case 7:
                result = role_def.poison;
                break;
            case 8:
                result = role_def.acid;
                break;
            case 9:
                result = role_def.harm_defend;
                break;
            case 10:
                result = role_def.fire_defend;
                break;
            case 11:
                result = role_def.thunder_defend;
                break;
            case 12:
                result = role_def.poison_defend;
                break;
            case 13:
                result = role_def.acid_defend;
                break;
            case 14:
                result = role_def.attack_speed;
                break;
            case 15:
                result = role_def.accuracy;
                break;
            case 16:
                result = role_def.shield;
                break;
            case 17:
                result = role_def.double_hit_rand;
                break;
            case 18:
                result = role_def.double_hit_power;
                break;
            case 19:
                result = role_def.block_rand;
                break;
            case 20:
                result = role_def.strike_back_rand;
                break;
            case 21:
                result = role_def.strike_back_power;
                break;
            case 22:
                result = role_def.defeat_rand;
                break;
            case 23:
                result = role_def.crit_rand;
                break;
            case 24:
                result = role_def.crit_power;
                break;
            case 25:
                result = role_def.toughness_rand;
                break;
            case 26:
                result = role_def.log_level;
                break;
            case 27:
                result = role_def.dig_level;
                break;
            case 28:
                result = role_def.collect_level;
                break;
            case 29:
                result = role_def.move_speed;
                break;
            case 30:
                result = role_def.rain_resis;
                break;
            case 31:
                result = role_def.temp_resis;
                break;
            case 32:
                result = role_def.inner_injury;
                break;
            case 33:
                result = role_def.outer_injury;
                break;
            case 34:
                result = role_def.home_attack_para;
                break;
            case 35:
                result = role_def.home_attack_vision;
                break;
            case 36:
                result = role_def.partner_num_limit;
                break;
        }
        // The result stays 0 for IDs the switch does not list.
        return result;
    }

    /// <summary>
    /// The same ID-to-column mapping as GetHeroBaseAttrib, but for any role ID passed in instead of
    /// the current hero's.
    /// </summary>
    public static float GetRoleBaseAttrib(int roleID, int AttribID)
    {
        float result = 0f;
        CSV.role_def role_def = CSV.role_def.Get(roleID);
        switch (AttribID)
        {
            case 1:
                result = role_def.hp;
                break;
            case 2:
                result = role_def.vigor;
                break;
            case 3:
                result = role_def.food;
                break;
            case 4:
                result = role_def.harm;
                break;
            case 5:
                result = role_def.fire;
                break;
            case 6:
                result = role_def.thunder;
                break;
            case 7:
                result = role_def.poison;
                break;
            case 8:
                result = role_def.acid;
                break;
            case 9:
                result = role_def.harm_defend;
                break;
            case 10:
                result = role_def.fire_defend;
                break;
            case 11:
                result = role_def.thunder_defend;
                break;
            case 12:
                result = role_def.poison_defend;
                break;
            case 13:
                result = role_def.acid_defend;
                break;
            case 14:
                result = role_def.attack_speed;
                break;
            case 15:
                result = role_def.accuracy;
                break;
            case 16:
                result = role_def.shield;
                break;
            case 17:
                result = role_def.double_hit_rand;
                break;
            case 18:
                result = role_def.double_hit_power;
                break;
            case 19:
                result = role_def.block_rand;
                break;
            case 20:
                result = role_def.strike_back_rand;
                break;
            case 21:
                result = role_def.strike_back_power;
                break;
            case 22:
                result = role_def.defeat_rand;
                break;
            case 23:
                result = role_def.crit_rand;
                break;
            case 24:
                result = role_def.crit_power;
                break;
            case 25:
                result = role_def.toughness_rand;
                break;
            case 26:
                result = role_def.log_level;
                break;
            case 27:
                result = role_def.dig_level;
                break;
            case 28:
                result = role_def.collect_level;
                break;
            case 29:
                result = role_def.move_speed;
                break;
            case 30:
                result = role_def.rain_resis;
                break;
            case 31:
                result = role_def.temp_resis;
                break;
            case 32:
                result = role_def.inner_injury;
                break;
            case 33:
                result = role_def.outer_injury;
                break;
            case 34:
                result = role_def.home_attack_para;
                break;
            case 35:
                result = role_def.home_attack_vision;
                break;
            case 36:
                result = role_def.partner_num_limit;
                break;
        }
        return result;
    }

    /// <summary>
    /// The hero's changes to an attribute are stored as strings at index AttribID - 1 and parsed on
    /// every call. CreateHero fills 36 entries, which matches IDs 1 to 36.
    /// </summary>
    public static float GetHeroChangeAttrib(int AttribID)
    {
        // float.Parse uses the current culture. The string is written back in ChangeAttrib by
        // string concatenation, which also formats with the current culture.
        float result = float.Parse(PlayerData.Me.GetHero().AttribList[AttribID - 1]);
        return result;
    }

    /// <summary>
    /// Reads the percentage-style multiplier term added to 1 in GetHeroAttrib. It uses the same
    /// index layout and string storage as AttribList.
    /// </summary>
    public static float GetHeroChangeAttribPara(int AttribID)
    {
        float result = float.Parse(PlayerData.Me.GetHero().AttribParaList[AttribID - 1]);
        return result;
    }

    /// <summary>
    /// Sums the attribute value of every filled equipment slot. Slots that are null or have ID 0
    /// add nothing.
    /// </summary>
    public static float GetHeroEquipAttrib(int AttribID)
    {
        float num = 0f;
        var heroInfo = PlayerData.Me.GetHero();
        for (int i = 0; i < heroInfo.EquipArray.Length; i++)
        {
            if (heroInfo.EquipArray[i] != null && heroInfo.EquipArray[i].ID != 0)
            {
                num += PropModule.GetEquipAttrib(heroInfo.EquipArray[i].ID, AttribID);
            }
        }

        return num;
    }

    /// <summary>
    /// Achievement bonuses are keyed by the attribute ID as a string, for example "4", and the
    /// value is a string parsed as float. A missing key contributes 0.
    /// </summary>
    private static float GetAchievementReward(int AttribID)
    {
        float result = 0f;
        var heroInfo = PlayerData.Me.GetHero();
        bool flag = heroInfo.AchievementAddAttrib.ContainsKey(string.Empty + AttribID);
        if (flag)
        {
            result = float.Parse(heroInfo.AchievementAddAttrib[string.Empty + AttribID]);
        }

        return result;
    }

    /// <summary>
    /// Adds every matching change_attribute entry of every owned mall talent. A talent that lists
    /// the same ID twice contributes both values.
    /// </summary>
    private static float GetShopTalentEffect(int AttribID)
    {
        GameProperty gProperty = PlayerData.Me.GetGProperty();
        float num = 0f;
        for (int i = 0; i < gProperty.TalentList.Count; i++)
        {
            CSV.system_mall_talent_def system_mall_talent_def =
                CSV.system_mall_talent_def.Get(gProperty.TalentList[i]);
            // change_attribute_id and change_attribute_value are parallel arrays, so index j pairs
            // an attribute ID with its amount.
            for (int j = 0; j < system_mall_talent_def.change_attribute_id.Length; j++)
            {
                if (system_mall_talent_def.change_attribute_id[j] == AttribID)
                {
                    num += system_mall_talent_def.change_attribute_value[j];
                }
            }
        }

        return num;
    }

    /// <summary>
    /// Sums skin bonuses from two lists: the global GProperty list and the per-file shop list.
    /// </summary>
    private static float GetHeroSkinEffect(int AttribID)
    {
        var thisSkinInfo = PlayerData.Me.GetTHisSkinInfo();
        float num = 0f;
        GameProperty gProperty = PlayerData.Me.GetGProperty();
        FileShopInfo thisFileShopInfo = PlayerData.Me.GetThisFileShopInfo();
        for (int i = 0; i < gProperty.SkinList.Count; i++)
        {
            // Removing every globally owned skin from the per-file list means the second loop
            // counts only skins the global list does not hold. Each skin is counted once, and the
            // per-file list is changed as a side effect of reading an attribute.
            if (thisFileShopInfo.SkinList.Contains(gProperty.SkinList[i]))
            {
                thisFileShopInfo.SkinList.Remove(gProperty.SkinList[i]);
            }

            CSV.system_mall_role_skin_def system_mall_role_skin_def =
                CSV.system_mall_role_skin_def.Get(gProperty.SkinList[i]);
            if (system_mall_role_skin_def != null)
            {
                for (int j = 0; j < system_mall_role_skin_def.change_attribute_id.Length; j++)
                {
                    if (system_mall_role_skin_def.change_attribute_id[j] == AttribID)
                    {
                        num += system_mall_role_skin_def.change_attribute_value[j];
                    }
                }
            }
        }

        // The remaining per-file skins are added with the same parallel-array match. Skins with no
        // table row are skipped.
        for (int k = 0; k < thisFileShopInfo.SkinList.Count; k++)
        {
            CSV.system_mall_role_skin_def system_mall_role_skin_def2 =
                CSV.system_mall_role_skin_def.Get(thisFileShopInfo.SkinList[k]);
            if (system_mall_role_skin_def2 != null)
            {
                for (int l = 0; l < system_mall_role_skin_def2.change_attribute_id.Length; l++)
                {
                    if (system_mall_role_skin_def2.change_attribute_id[l] == AttribID)
                    {
                        num += system_mall_role_skin_def2.change_attribute_value[l];
                    }
                }
            }
        }

        return num;
    }

    /// <summary>
    /// The same two-list pattern as GetHeroSkinEffect, applied to head frames. Global entries are
    /// removed from the per-file HeadframeList before it is summed.
    /// </summary>
    private static float GetHeroHeadFrameIEffect(int AttribID)
    {
        var thisSkinInfo = PlayerData.Me.GetTHisSkinInfo();
        float num = 0f;
        GameProperty gProperty = PlayerData.Me.GetGProperty();
        FileShopInfo thisFileShopInfo = PlayerData.Me.GetThisFileShopInfo();
        for (int i = 0; i < gProperty.HeadframeList.Count; i++)
        {
            // This removal runs on every attribute query. After the first call the per-file list
            // holds only frames that are not in the global list.
            if (thisFileShopInfo.HeadframeList.Contains(gProperty.HeadframeList[i]))
            {
                thisFileShopInfo.HeadframeList.Remove(gProperty.HeadframeList[i]);
            }

            CSV.system_mall_role_headframe_def system_mall_role_headframe_def =
                CSV.system_mall_role_headframe_def.Get(gProperty.HeadframeList[i]);
            if (system_mall_role_headframe_def != null)
            {
                for (int j = 0; j < system_mall_role_headframe_def.change_attribute_id.Length; j++)
                {
                    if (system_mall_role_headframe_def.change_attribute_id[j] == AttribID)
                    {
                        num += system_mall_role_headframe_def.change_attribute_value[j];
                    }
                }
            }
        }

        for (int k = 0; k < thisFileShopInfo.HeadframeList.Count; k++)
        {
            CSV.system_mall_role_headframe_def system_mall_role_headframe_def2 =
                CSV.system_mall_role_headframe_def.Get(thisFileShopInfo.HeadframeList[k]);
            if (system_mall_role_headframe_def2 != null)
            {
                for (int l = 0; l < system_mall_role_headframe_def2.change_attribute_id.Length; l++)
                {
                    if (system_mall_role_headframe_def2.change_attribute_id[l] == AttribID)
                    {
                        num += system_mall_role_headframe_def2.change_attribute_value[l];
                    }
                }
            }
        }

        return num;
    }

    /// <summary>
    /// The same two-list pattern for home skins. Each home skin's bonus is counted once, whichever
    /// list holds it.
    /// </summary>
    private static float GetHomeSkinIEffect(int AttribID)
    {
        float num = 0f;
        GameProperty gProperty = PlayerData.Me.GetGProperty();
        FileShopInfo thisFileShopInfo = PlayerData.Me.GetThisFileShopInfo();
        for (int i = 0; i < gProperty.HomeSkinList.Count; i++)
        {
            // HomeSkinList in the per-file shop info is changed here, like the skin and head-frame
            // lists in the methods above.
            if (thisFileShopInfo.HomeSkinList.Contains(gProperty.HomeSkinList[i]))
            {
                thisFileShopInfo.HomeSkinList.Remove(gProperty.HomeSkinList[i]);
            }

            CSV.system_mall_home_skin_def system_mall_home_skin_def =
                CSV.system_mall_home_skin_def.Get(gProperty.HomeSkinList[i]);
            if (system_mall_home_skin_def != null)
            {
                for (int j = 0; j < system_mall_home_skin_def.change_attribute_id.Length; j++)
                {
                    if (system_mall_home_skin_def.change_attribute_id[j] == AttribID)
                    {
                        num += system_mall_home_skin_def.change_attribute_value[j];
                    }
                }
            }
        }

        for (int k = 0; k < thisFileShopInfo.HomeSkinList.Count; k++)
        {
            CSV.system_mall_home_skin_def system_mall_home_skin_def2 =
                CSV.system_mall_home_skin_def.Get(thisFileShopInfo.HomeSkinList[k]);
            if (system_mall_home_skin_def2 != null)
            {
                for (int l = 0; l < system_mall_home_skin_def2.change_attribute_id.Length; l++)
                {
                    if (system_mall_home_skin_def2.change_attribute_id[l] == AttribID)
                    {
                        num += system_mall_home_skin_def2.change_attribute_value[l];
                    }
                }
            }
        }

        return num;
    }

    /// <summary>
    /// The same two-list pattern for home decorations. Entries in both lists are dropped from the
    /// per-file list so they are not counted twice.
    /// </summary>
    private static float GetHomeDecorateEffect(int AttribID)
    {
        var thisSkinInfo = PlayerData.Me.GetTHisSkinInfo();
        float num = 0f;
        GameProperty gProperty = PlayerData.Me.GetGProperty();
        FileShopInfo thisFileShopInfo = PlayerData.Me.GetThisFileShopInfo();
        for (int i = 0; i < gProperty.HomeDecorateList.Count; i++)
        {
            // Contains is checked before Remove, so Remove only runs for decorations that are
            // actually in the per-file list.
            if (thisFileShopInfo.HomeDecorateList.Contains(gProperty.HomeDecorateList[i]))
            {
                thisFileShopInfo.HomeDecorateList.Remove(gProperty.HomeDecorateList[i]);
            }

            CSV.system_mall_home_decorate_def system_mall_home_decorate_def =
                CSV.system_mall_home_decorate_def.Get(gProperty.HomeDecorateList[i]);
            if (system_mall_home_decorate_def != null)
            {
                for (int j = 0; j < system_mall_home_decorate_def.change_attribute_id.Length; j++)
                {
                    if (system_mall_home_decorate_def.change_attribute_id[j] == AttribID)
                    {
                        num += system_mall_home_decorate_def.change_attribute_value[j];
                    }
                }
            }
        }

        for (int k = 0; k < thisFileShopInfo.HomeDecorateList.Count; k++)
        {
            CSV.system_mall_home_decorate_def system_mall_home_decorate_def2 =
                CSV.system_mall_home_decorate_def.Get(thisFileShopInfo.HomeDecorateList[k]);
            if (system_mall_home_decorate_def2 != null)
            {
                for (int l = 0; l < system_mall_home_decorate_def2.change_attribute_id.Length; l++)
                {
                    if (system_mall_home_decorate_def2.change_attribute_id[l] == AttribID)
                    {
                        num += system_mall_home_decorate_def2.change_attribute_value[l];
                    }
                }
            }
        }

        return num;
    }

    /// <summary>
    /// Returns element 0 of the environment result as a standing attribute bonus. Element 1 is the
    /// per-update delta that EnvironmentEffectForUpdate applies.
    /// </summary>
    public static float GetEnvironmentEffect(int AttribID)
    {
        float num = 0f;
        var heroInfo = PlayerData.Me.GetHero();
        // For IDs 3 and below, the relation row whose attri_id equals the attribute ID is used.
        // Only the first match in table iteration order counts, because of the break.
        if (AttribID <= 3)
        {
            foreach (KeyValuePair<int, CSV.role_attribute_relation> current in
                CSV.role_attribute_relation.ms_table)
            {
                if (current.Value.attri_rela_id == heroInfo.ID && current.Value.attri_id == AttribID)
                {
                    num += EnvironmentEffectAttrib(current.Value.id)[0];
                    break;
                }
            }
        }
        else if (AttribID == 29)
        {
            // Move speed (ID 29) reads relation rows with attri_id 6. EnvironmentEffectForUpdate
            // also maps 6 to ChangeAttrib(29), so relation attri_id 6 means move speed in both
            // places.
            foreach (KeyValuePair<int, CSV.role_attribute_relation> current2 in
                CSV.role_attribute_relation.ms_table)
            {
                if (current2.Value.attri_rela_id == heroInfo.ID && current2.Value.attri_id == 6)
                {
                    num += EnvironmentEffectAttrib(current2.Value.id)[0];
                    break;
                }
            }
        }

        return num;
    }

    /// <summary>
    /// Returns the first matching attribute value of the current map's instance_def row, or 0.
    /// </summary>
    public static float GetMapEffect(int AttribID)
    {
        var heroInfo = PlayerData.Me.GetHero();
        // MapID 100 is skipped here, in UpdateMapEffect, and in IntoMap's position update, so map
        // 100 has no instance effects.
        if (heroInfo.MoveState.MapID != 100)
        {
            CSV.instance_def instance_def = CSV.instance_def.Get(heroInfo.MoveState.MapID);
            if (instance_def != null)
            {
                for (int i = 0; i < instance_def.change_attribute_id.Length; i++)
                {
                    if (AttribID == instance_def.change_attribute_id[i])
                    {
                        return instance_def.change_attribute_value[i];
                    }
                }
            }
        }

        return 0f;
    }

    /// <summary>
    /// Applies the current map's per-call deltas to Hp, vigor, food and both injuries through the
    /// ChangeHero* methods, so each delta is capped or clamped and refreshes its buffs.
    /// </summary>
    public static void UpdateMapEffect()
    {
        var heroInfo = PlayerData.Me.GetHero();
        if (heroInfo.MoveState.MapID != 100)
        {
            CSV.instance_def instance_def = CSV.instance_def.Get(heroInfo.MoveState.MapID);
            if (instance_def != null)
            {
                ChangeHeroHp(instance_def.change_hp);
                ChangeHeroVigor(instance_def.change_vigor);
                ChangeHeroFood(instance_def.change_food);
                ChangeHeroInnerInjury(instance_def.change_inner_injury);
                ChangeHeroOuterInjury(instance_def.change_outer_injury);
            }
        }
    }

    /// <summary>
    /// Adds num to the stored change for one attribute. IDs 32 and 33 are routed to the live injury
    /// values instead of AttribList. IDs beyond the list's Count are ignored entirely.
    /// </summary>
    public static void ChangeAttrib(int AttribID, float num)
    {
        if (PlayerData.Me.GetHero().AttribList.Count > AttribID - 1)
        {
            // The injury paths cast to int, which truncates toward zero, so 2.7 becomes 2 and -2.7
            // becomes -2.
            if (AttribID == 32)
            {
                ChangeHeroInnerInjury((int)num);
            }
            else if (AttribID == 33)
            {
                ChangeHeroOuterInjury((int)num);
            }
            else
            {
                // The new sum is written back as a string, because AttribList stores every change
                // in string form.
                PlayerData.Me.GetHero().AttribList[AttribID - 1] = string.Empty +
                                                                   (float.Parse(
                                                                       PlayerData.Me.GetHero().AttribList[AttribID - 1]) +
                                                                    num);
            }

            // Calling GetHeroAttrib for IDs 1 to 3 discards the value but runs SetAttribPara. The
            // current Hp, Vigor or Food is then rescaled to the new limit straight away.
            bool flag = AttribID <= 3;
            if (flag)
            {
                GetHeroAttrib(AttribID);
            }

            // After every accepted change, the building returned for function type 7 has this
            // attribute passed to BuildGenerate.SetBuildAttrib.
            BuildGenerate.SetBuildAttrib(BuildGenerate.GetFunctionBuildByType(7), AttribID);
        }
    }

    /// <summary>
    /// Adds num to the stored multiplier term for one attribute. Like ChangeAttrib, it ignores IDs
    /// beyond the list's Count and resyncs the limit for IDs 1 to 3.
    /// </summary>
    public static void ChangeAttribPara(int AttribID, float num)
    {
        if (PlayerData.Me.GetHero().AttribParaList.Count > AttribID - 1)
        {
            PlayerData.Me.GetHero().AttribParaList[AttribID - 1] = string.Empty +
                                                                   (float.Parse(
                                                                       PlayerData.Me.GetHero().AttribParaList[AttribID - 1]) +
                                                                    num);
            bool flag = AttribID <= 3;
            if (flag)
            {
                GetHeroAttrib(AttribID);
            }
        }
    }

    /// <summary>
    /// Turns vigor into a percentage of its limit and then syncs buffs 1 to 5. Each row whose range
    /// holds the percentage is added and sets VigorState, and every other row's buff is deleted.
    /// Rows missing from the table are left untouched.
    /// </summary>
    public static void GetVigorState()
    {
        var heroInfo = PlayerData.Me.GetHero();
        int heroVigor = GetHeroVigor();
        // Example: vigor 30 with a limit of 120 gives 25. GetHeroAttrib(2) runs SetAttribPara here
        // too, so vigor may be rescaled before this percentage is used.
        float num = heroVigor*1f/GetHeroAttrib(2)*100f;
        for (int i = 1; i <= 5; i++)
        {
            if (CSV.role_attribute_buff.Get(i) != null)
            {
                // Ranges are half-open (min inclusive, max exclusive), so exactly 100 would match
                // no row. Row 1 is therefore also chosen at 100. If ranges overlap, the last
                // matching row sets VigorState.
                if (num >= CSV.role_attribute_buff.Get(i).atrri_iden_life_min &&
                    num < CSV.role_attribute_buff.Get(i).atrri_iden_life_max || (i == 1 && num == 100f))
                {
                    heroInfo.lifeAttribState.VigorState = i;
                    BuffModule.AddBuff(i);
                }
                else
                {
                    BuffModule.DeleteBuff(i);
                }
            }
        }
    }

    /// <summary>
    /// The same percentage and buff-range logic as GetVigorState, for food, using buff rows 6 to
    /// 10.
    /// </summary>
    public static void GetFoodState()
    {
        var heroInfo = PlayerData.Me.GetHero();
        int heroFood = GetHeroFood();
        float num = heroFood*1f/GetHeroAttrib(3)*100f;
        for (int i = 6; i <= 10; i++)
        {
            if (CSV.role_attribute_buff.Get(i) != null)
            {
                // Row 6 also takes exactly 100 percent, which the half-open ranges would otherwise
                // leave unmatched.
                if (num >= CSV.role_attribute_buff.Get(i).atrri_iden_life_min &&
                    num < CSV.role_attribute_buff.Get(i).atrri_iden_life_max || (i == 6 && num == 100f))
                {
                    heroInfo.lifeAttribState.FoodState = i;
                    BuffModule.AddBuff(i);
                }
                else
                {
                    BuffModule.DeleteBuff(i);
                }
            }
        }
    }

    /// <summary>
    /// Sets the heat buff tier from the amount of heat above the base level. The excess is the
    /// temperature minus game_para row 10 minus heat resistance (attribute 31).
    /// </summary>
    private static void HighTemp(float TemVaule)
    {
        var heroInfo = PlayerData.Me.GetHero();
        // Cold buffs 16 to 20 are always removed first, so heat and cold tiers are never active
        // together.
        for (int i = 16; i <= 20; i++)
        {
            BuffModule.DeleteBuff(i);
        }

        // Example: a temperature 8 above game_para 10 with resistance 3 gives an excess of 5. A
        // row with temp_min 5 and temp_max 10 then matches.
        float num = TemVaule - CSV.game_para.Get(10).para - GetHeroAttrib(31);
        bool flag = num > 0f;
        if (flag)
        {
            for (int i = 11; i <= 15; i++)
            {
                if (CSV.role_attribute_buff.Get(i) != null)
                {
                    // A temp_max of -1 makes a row open-ended, so the top tier catches every
                    // excess from its minimum upward.
                    if (num >= CSV.role_attribute_buff.Get(i).atrri_iden_temp_min &&
                        (num < CSV.role_attribute_buff.Get(i).atrri_iden_temp_max ||
                         CSV.role_attribute_buff.Get(i).atrri_iden_temp_max == -1))
                    {
                        heroInfo.lifeAttribState.HightTempState = i;
                        BuffModule.AddBuff(i);
                    }
                    else
                    {
                        BuffModule.DeleteBuff(i);
                    }
                }
            }
        }
        else
        {
            // If resistance covers the whole excess, the heat state is reset to 0 and all heat
            // buffs are removed.
            heroInfo.lifeAttribState.HightTempState = 0;
            for (int i = 11; i <= 15; i++)
            {
                BuffModule.DeleteBuff(i);
            }
        }
    }

    /// <summary>
    /// The cold counterpart of HighTemp. Its deficit is game_para row 11 minus the temperature
    /// minus resistance (attribute 31), and it uses buffs 16 to 20 with DownTempState.
    /// </summary>
    private static void LowTem(float TemVaule)
    {
        var heroInfo = PlayerData.Me.GetHero();
        for (int i = 11; i <= 15; i++)
        {
            BuffModule.DeleteBuff(i);
        }

        // The same resistance attribute 31 reduces both heat and cold. Example: a temperature 6
        // below game_para 11 with resistance 2 gives a deficit of 4.
        float num = CSV.game_para.Get(11).para - TemVaule - GetHeroAttrib(31);
        bool flag = num > 0f;
        if (flag)
        {
            for (int i = 16; i <= 20; i++)
            {
                if (CSV.role_attribute_buff.Get(i) != null)
                {
                    if (num >= CSV.role_attribute_buff.Get(i).atrri_iden_temp_min &&
                        (num < CSV.role_attribute_buff.Get(i).atrri_iden_temp_max ||
                         CSV.role_attribute_buff.Get(i).atrri_iden_temp_max == -1))
                    {
                        heroInfo.lifeAttribState.DownTempState = i;
                        BuffModule.AddBuff(i);
                    }
                    else
                    {
                        BuffModule.DeleteBuff(i);
                    }
                }
            }
        }
        else
        {
            heroInfo.lifeAttribState.DownTempState = 0;
            for (int i = 16; i <= 20; i++)
            {
                BuffModule.DeleteBuff(i);
            }
        }
    }

    /// <summary>
    /// Picks the temperature that applies to the hero's location and sends it to the heat or cold
    /// handler. Between the two thresholds it clears every temperature buff.
    /// </summary>
    public static void GetTemState()
    {
        var heroInfo = PlayerData.Me.GetHero();
        float num = float.Parse(PlayerData.Me.GetWorldInfo().Temperature_Out);
        // Maps 1000 and 101 use Temperature_Home and every other map uses Temperature_Out. Both
        // values are stored as strings and parsed.
        if (heroInfo.MoveState.MapID == 1000 || heroInfo.MoveState.MapID == 101)
        {
            num = float.Parse(PlayerData.Me.GetWorldInfo().Temperature_Home);
        }

        // Both states are cleared first, so only the handler that runs below can set a new tier.
        heroInfo.lifeAttribState.HightTempState = 0;
        heroInfo.lifeAttribState.DownTempState = 0;
        // The fixed thresholds of 30 and 15 only choose which handler runs. The tier inside each
        // handler is measured against game_para rows 10 and 11.
        if (num > 30f)
        {
            HighTemp(num);
        }
        else if (num < 15f)
        {
            LowTem(num);
        }
        else
        {
            for (int i = 11; i <= 20; i++)
            {
                BuffModule.DeleteBuff(i);
            }
        }
    }

    /// <summary>
    /// Sets the inner-injury buff tier (rows 21 to 25) from the truncated injury value. Ranges are
    /// half-open, and a max of -1 means open-ended. If no row matches, Inner_injuryState keeps its
    /// previous value.
    /// </summary>
    public static void GetInterInjureState()
    {
        int value = GetHeroInnerInjury();
        var heroInfo = PlayerData.Me.GetHero();
        for (int i = 21; i <= 25; i++)
        {
            if (CSV.role_attribute_buff.Get(i) != null)
            {
                // Example: an injury of 40 matches a row with min 30 and max 60, but not a row
                // with min 60, because the upper bound is exclusive.
                if (value >= CSV.role_attribute_buff.Get(i).atrri_iden_injury_min &&
                    (value < CSV.role_attribute_buff.Get(i).atrri_iden_injury_max ||
                     CSV.role_attribute_buff.Get(i).atrri_iden_injury_max == -1))
                {
                    heroInfo.lifeAttribState.Inner_injuryState = i;
                    BuffModule.AddBuff(i);
                }
                else
                {
                    BuffModule.DeleteBuff(i);
                }
            }
        }
    }

    /// <summary>
    /// The outer-injury version of GetInterInjureState, using buff rows 26 to 30 and
    /// Outer_injuryState.
    /// </summary>
    public static void GetOutInjureState()
    {
        int value = GetHeroOuterInjury();
        var heroInfo = PlayerData.Me.GetHero();
        for (int i = 26; i <= 30; i++)
        {
            if (CSV.role_attribute_buff.Get(i) != null)
            {
                if (value >= CSV.role_attribute_buff.Get(i).atrri_iden_injury_min &&
                    (value < CSV.role_attribute_buff.Get(i).atrri_iden_injury_max ||
                     CSV.role_attribute_buff.Get(i).atrri_iden_injury_max == -1))
                {
                    heroInfo.lifeAttribState.Outer_injuryState = i;
                    BuffModule.AddBuff(i);
                }
                else
                {
                    BuffModule.DeleteBuff(i);
                }
            }
        }
    }

    /// <summary>
    /// Applies element 1 of every environment relation row for the hero's role as a delta. Relation
    /// attri_id 1 to 3 change Hp, Vigor and Food, 4 and 5 change the injuries, and 6 changes move
    /// speed. Unlike GetEnvironmentEffect, this does not stop at the first match.
    /// </summary>
    public static void EnvironmentEffectForUpdate()
    {
        var heroInfo = PlayerData.Me.GetHero();
        foreach (KeyValuePair<int, CSV.role_attribute_relation> current in CSV.role_attribute_relation.ms_table)
        {
            if (current.Value.attri_rela_id == heroInfo.ID)
            {
                if (current.Value.attri_id == 1)
                {
                    ChangeHeroHp(EnvironmentEffectAttrib(current.Value.id)[1]);
                }
                else if (current.Value.attri_id == 2)
                {
                    ChangeHeroVigor(EnvironmentEffectAttrib(current.Value.id)[1]);
                }
                else if (current.Value.attri_id == 3)
                {
                    ChangeHeroFood(EnvironmentEffectAttrib(current.Value.id)[1]);
                }
                else if (current.Value.attri_id == 4)
                {
                    ChangeHeroInnerInjury(EnvironmentEffectAttrib(current.Value.id)[1]);
                }
                else if (current.Value.attri_id == 5)
                {
                    ChangeHeroOuterInjury(EnvironmentEffectAttrib(current.Value.id)[1]);
                }
                else if (current.Value.attri_id == 6)
                {
                    // The move-speed delta goes through ChangeAttrib, so it builds up permanently
                    // in AttribList instead of being applied once.
                    ChangeAttrib(29, EnvironmentEffectAttrib(current.Value.id)[1]);
                }
            }
        }
    }

    /// <summary>
    /// Builds a two-element result for one relation row by adding the season, weather, time-of-day
    /// and sleep or wake arrays element by element. Element 0 feeds GetEnvironmentEffect and
    /// element 1 feeds EnvironmentEffectForUpdate.
    /// </summary>
    public static float[] EnvironmentEffectAttrib(int TabID)
    {
        var heroInfo = PlayerData.Me.GetHero();
        var worldBaseInfo = PlayerData.Me.GetWorldInfo();
        CSV.role_attribute_relation role_attribute_relation = CSV.role_attribute_relation.Get(TabID);
        float[] result = new float[2];
        float[] result2 = new float[2];
        float[] result3 = new float[2];
        float[] result4 = new float[2];
        float[] result5;
        // Season IDs 51, 52 and 53 select spring, summer and autumn. Any other season ID selects
        // winter.
        switch (worldBaseInfo .SeasonID)
        {
            case 51:
                result5 = role_attribute_relation.spring;
                break;
            case 52:
                result5 = role_attribute_relation.summer;
                break;
            case 53:
                result5 = role_attribute_relation.autumn;
                break;
            default:
                result5 = role_attribute_relation.winter;
                break;
        }
        result[0] = result5[0];
        result[1] = result5[1];
        // Weather IDs 55 to 59 select sunshine, rain, cloud, fog and snow. Any other weather ID
        // selects rainstorm.
        switch (worldBaseInfo.WeatherID)
        {
            case 55:
                result5 = role_attribute_relation.sunshine;
                break;
            case 56:
                result5 = role_attribute_relation.rain;
                break;
            case 57:
                result5 = role_attribute_relation.cloud;
                break;
            case 58:
                result5 = role_attribute_relation.fog;
                break;
            case 59:
                result5 = role_attribute_relation.snow;
                break;
            default:
                result5 = role_attribute_relation.rainstorm;
                break;
        }
        // Only the rain weather (56) has the rest of this block. Other weathers copy both elements
        // unchanged.
        if (worldBaseInfo .WeatherID == 56)
        {
            if (heroInfo.MoveState.MapID != 1000 && heroInfo.MoveState.MapID != 101)
            {
                // Outside the home maps, rain's delta is reduced by rain resistance (attribute 30)
                // and floored at 0. Example: delta 5 with resistance 2 gives 3. GetHeroAttrib(30)
                // returns to GetEnvironmentEffect with ID 30, which adds nothing, so the call does
                // not recurse.
                float num = result5[1] - GetHeroAttrib(30);
                if (num < 0f)
                {
                    num = 0f;
                }
                result2[0] = result5[0];
                result2[1] = num;
            }
            else
            {
                // On maps 1000 and 101, rain contributes nothing to either element.
                result2 = new float[2];
            }
        }
        else
        {
            result2[0] = result5[0];
            result2[1] = result5[1];
        }
        // TimeInterval 1 selects the day array. Any other value selects night.
        if (worldBaseInfo.TimeInterval == 1)
        {
            result5 = role_attribute_relation.day;
        }
        else
        {
            result5 = role_attribute_relation.night;
        }
        result3[0] = result5[0];
        result3[1] = result5[1];
        // While asleep, the sleep delta is scaled by (1 + bed device_para + SleepPara). Example:
        // delta 4 with device_para 0.5 and SleepPara 0 gives 6. Without a bed row the factor is 1.
        // Element 0 is never scaled.
        if (PlayerData.Me.GetHero().heroState.IsSleep)
        {
            result5 = role_attribute_relation.sleep;
            float num2 = 0f;
            if (CSV.device_def.Get(heroInfo.heroState.bedID) != null)
            {
                num2 = CSV.device_def.Get(heroInfo.heroState.bedID).device_para +
                       (float)PlayerData.Me.GetGProperty().functionAccess.SleepPara;
            }
            result4[0] = result5[0];
            result4[1] = result5[1]*(1f + num2);
        }
        else
        {
            result5 = role_attribute_relation.wake;
            result4[0] = result5[0];
            result4[1] = result5[1];
        }
        // The sum runs over the two elements, taking one item from each of the four partial
        // arrays.
        float[] array = new float[result.Length];
        for (int i = 0; i < result.Length; i++)
        {
            array[i] = result[i] + result2[i] + result3[i] + result4[i];
        }

        return array;
    }

    /// <summary>
    /// Resets the hero record for a new role: identity, attribute lists, starting position at scene
    /// 1000, full Hp, Vigor and Food, and fresh equipment slots.
    /// </summary>
    public static void CreateHero(int ID, string Name)
    {
        var heroInfo = PlayerData.Me.GetHero();
        heroInfo.ID = ID;
        heroInfo.Name = Name;
        // The ID has to be set and both lists refilled before GetHeroAttrib runs below. The base
        // values read role_def by ID, and the change lookups index these lists.
        heroInfo.AttribList.Clear();
        heroInfo.AttribParaList.Clear();
        for (int i = 0; i < 36; i++)
        {
            heroInfo.AttribList.Add("0");
            heroInfo.AttribParaList.Add("0");
        }

        // Start and destination are both scene 1000, so SetMoveState would report the hero as not
        // moving. The position is copied as strings from that scene's coordinates.
        heroInfo.MoveState.StartPlaceID = 1000;
        heroInfo.MoveState.DestinationID = 1000;
        heroInfo.MoveState.Position_x = string.Empty + CSV.instance_def.Get(1000).coordinate_x;
        heroInfo.MoveState.Position_y = string.Empty + CSV.instance_def.Get(1000).coordinate_y;
        // GetHeroAttrib may already have rescaled Hp through SetAttribPara using an outdated
        // OldHpLimit. This chained assignment then overwrites both the value and the limit with
        // the computed maximum.
        heroInfo.Hp = heroInfo.OldHpLimit = (int)GetHeroAttrib(1);
        heroInfo.Vigor = heroInfo.OldVigorLimit = (int)GetHeroAttrib(2);
        heroInfo.Food = heroInfo.OldFoodLimit = (int)GetHeroAttrib(3);
        // Each slot gets its own new PropInfo, so the slots do not share an object.
        for (int j = 0; j < heroInfo.EquipArray.Length; j++)
        {
            heroInfo.EquipArray[j] = new PropInfo();
        }
    }

    /// <summary>
    /// The results are discarded. The three calls exist for SetAttribPara, which updates the
    /// Old*Limit fields and rescales current Hp, Vigor and Food to the current limits.
    /// </summary>
    public static void InitLiftAttrrib()
    {
        GetHeroAttrib(1);
        GetHeroAttrib(2);
        GetHeroAttrib(3);
    }

    /// <summary>
    /// Records a new destination. A different place starts movement and clears the arrival and
    /// event-detection flags. Choosing the current start place leaves IsMoving as it was. The
    /// player state is reset to None in both cases.
    /// </summary>
    public static void SetMoveDestination(int ScenceID)
    {
        var heroInfo = PlayerData.Me.GetHero();
        heroInfo.MoveState.DestinationID = ScenceID;
        // The three IsDetectionMoveEvent flags are cleared so their events can be checked again on
        // the new trip.
        if (ScenceID != heroInfo.MoveState.StartPlaceID)
        {
            heroInfo.MoveState.IsMoving = true;
            heroInfo.MoveState.IsArrive = false;
            heroInfo.MoveState.IsDetectionMoveEvent_1 = false;
            heroInfo.MoveState.IsDetectionMoveEvent_2 = false;
            heroInfo.MoveState.IsDetectionMoveEvent_3 = false;
        }

        // This runs even when the destination equals the start place.
        heroInfo.MoveState.state = PlayerState.None;
    }

    public static void SetPlayerState(PlayerState info)
    {
        var heroInfo = PlayerData.Me.GetHero();
        heroInfo.MoveState.state = info;
    }

    /// <summary>
    /// Derives IsMoving from whether the start place and destination differ, without touching the
    /// arrival or event flags.
    /// </summary>
    public static void SetMoveState()
    {
        var heroInfo = PlayerData.Me.GetHero();
        if (heroInfo.MoveState.StartPlaceID != heroInfo.MoveState.DestinationID)
        {
            heroInfo.MoveState.IsMoving = true;
        }
        else
        {
            heroInfo.MoveState.IsMoving = false;
        }
    }

    /// <summary>
    /// Finishes a trip. Food and vigor are charged from a distance scaled by the destination row's
    /// distance_para, as reduce * distance / 1000, truncated to int. The destination then becomes
    /// the new start place and the movement flags are reset. Example: distance 1500 with
    /// reduce_food 10 costs 15 food.
    /// </summary>
    public static void PlayerIsArrive()
    {
        var heroInfo = PlayerData.Me.GetHero();
        // Positive destination IDs are instance_def scenes. Zero and negative IDs are special
        // locations, each mapped below to its own table row.
        if (heroInfo.MoveState.DestinationID > 0)
        {
            CSV.instance_def instance_def = CSV.instance_def.Get(heroInfo.MoveState.DestinationID);
            if (instance_def != null)
            {
                // GetDistance measures between the start and destination positions, and the result
                // is scaled by the destination's distance_para before the per-1000 charge is
                // applied.
                float distance = GetSceneInfo.GetDistance(
                                     GetSceneInfo.GetPosition(heroInfo.MoveState.StartPlaceID),
                                     GetSceneInfo.GetPosition(heroInfo.MoveState.DestinationID))*
                                 instance_def.distance_para;
                // The charge is negated before ChangeHeroFood and ChangeHeroVigor, so it lowers
                // the values. Those methods also refresh the food and vigor buffs.
                Hero.ChangeHeroFood(-(int)(instance_def.reduce_food*distance/1000f));
                Hero.ChangeHeroVigor(-(int)(instance_def.reduce_vigor*distance/1000f));
            }
        }
        else
        {
            int destinationID = heroInfo.MoveState.DestinationID;
            // IDs 0 to -3 all share riddle_pattern_def row 1.
            if (destinationID >= -3)
            {
                CSV.riddle_pattern_def riddle_pattern_def = CSV.riddle_pattern_def.Get(1);
                float distance2 = GetSceneInfo.GetDistance(
                                      GetSceneInfo.GetPosition(heroInfo.MoveState.StartPlaceID),
                                      GetSceneInfo.GetPosition(heroInfo.MoveState.DestinationID))*
                                  riddle_pattern_def.distance_para;
                Hero.ChangeHeroFood(-(int)(riddle_pattern_def.reduce_food*distance2/1000f));
                Hero.ChangeHeroVigor(-(int)(riddle_pattern_def.reduce_vigor*distance2/1000f));
            }
            else if (destinationID == -4)
            {
                CSV.digital_operator_def digital_operator_def = CSV.digital_operator_def.Get(1);
                float distance3 = GetSceneInfo.GetDistance(
                                      GetSceneInfo.GetPosition(heroInfo.MoveState.StartPlaceID),
                                      GetSceneInfo.GetPosition(heroInfo.MoveState.DestinationID))*
                                  digital_operator_def.distance_para;
                Hero.ChangeHeroFood(-(int)(digital_operator_def.reduce_food*distance3/1000f));
                Hero.ChangeHeroVigor(-(int)(digital_operator_def.reduce_vigor*distance3/1000f));
            }
            else if (destinationID == -5)
            {
                CSV.bridge_def bridge_def = CSV.bridge_def.Get(1);
                float distance4 = GetSceneInfo.GetDistance(
                                      GetSceneInfo.GetPosition(heroInfo.MoveState.StartPlaceID),
                                      GetSceneInfo.GetPosition(heroInfo.MoveState.DestinationID))*
                                  bridge_def.distance_para;
                Hero.ChangeHeroFood(-(int)(bridge_def.reduce_food*distance4/1000f));
                Hero.ChangeHeroVigor(-(int)(bridge_def.reduce_vigor*distance4/1000f));
            }
            else
            {
                // IDs -6 to -9 map to toraton_def rows 1 to 4 through -(id + 5), so -6 maps to 1
                // and -9 maps to 4. A missing row skips the charge.
                bool flag = destinationID <= -6 && destinationID >= -9;
                if (flag)
                {
                    // The row index here is worked out from the ID, unlike most branches, which
                    // use a fixed row.
                    CSV.toraton_def toraton_def = CSV.toraton_def.Get(-(destinationID + 5));
                    bool flag2 = toraton_def != null;
                    if (flag2)
                    {
                        float distance5 = GetSceneInfo.GetDistance(
                                              GetSceneInfo.GetPosition(heroInfo.MoveState.StartPlaceID),
                                              GetSceneInfo.GetPosition(heroInfo.MoveState.DestinationID))*
                                          toraton_def.distance_para;
                        Hero.ChangeHeroFood(-(int)(toraton_def.reduce_food*distance5/1000f));
                        Hero.ChangeHeroVigor(-(int)(toraton_def.reduce_vigor*distance5/1000f));
                    }
                }
                else if (destinationID == -10)
                {
                    CSV.altar_def altar_def = CSV.altar_def.Get(1);
                    float distance6 = GetSceneInfo.GetDistance(
                                          GetSceneInfo.GetPosition(heroInfo.MoveState.StartPlaceID),
                                          GetSceneInfo.GetPosition(heroInfo.MoveState.DestinationID))*
                                      altar_def.distance_para;
                    Hero.ChangeHeroFood(-(int)(altar_def.reduce_food*distance6/1000f));
                    Hero.ChangeHeroVigor(-(int)(altar_def.reduce_vigor*distance6/1000f));
                }
                else if (destinationID == -11)
                {
                    CSV.system_chapter2_def system_chapter2_def = CSV.system_chapter2_def.Get(5);
                    float distance7 = GetSceneInfo.GetDistance(
                                          GetSceneInfo.GetPosition(heroInfo.MoveState.StartPlaceID),
                                          GetSceneInfo.GetPosition(heroInfo.MoveState.DestinationID))*
                                      system_chapter2_def.distance_para;
                    Hero.ChangeHeroFood(-(int)(system_chapter2_def.reduce_food*distance7/1000f));
                    Hero.ChangeHeroVigor(-(int)(system_chapter2_def.reduce_vigor*distance7/1000f));
                }
                else if (destinationID == -12)
                {
                    CSV.system_chapter2_def system_chapter2_def2 = CSV.system_chapter2_def.Get(4);
                    float distance8 = GetSceneInfo.GetDistance(
                                          GetSceneInfo.GetPosition(heroInfo.MoveState.StartPlaceID),
                                          GetSceneInfo.GetPosition(heroInfo.MoveState.DestinationID))*
                                      system_chapter2_def2.distance_para;
                    Hero.ChangeHeroFood(-(int)(system_chapter2_def2.reduce_food*distance8/1000f));
                    Hero.ChangeHeroVigor(-(int)(system_chapter2_def2.reduce_vigor*distance8/1000f));
                }
                else if (destinationID == -13)
                {
                    CSV.password_door password_door = CSV.password_door.Get(1);
                    float distance9 = GetSceneInfo.GetDistance(
                                          GetSceneInfo.GetPosition(heroInfo.MoveState.StartPlaceID),
                                          GetSceneInfo.GetPosition(heroInfo.MoveState.DestinationID))*
                                      password_door.distance_para;
                    Hero.ChangeHeroFood(-(int)(password_door.reduce_food*distance9/1000f));
                    Hero.ChangeHeroVigor(-(int)(password_door.reduce_vigor*distance9/1000f));
                }
                else if (destinationID == -14)
                {
                    CSV.purge_device purge_device = CSV.purge_device.Get(1);
                    float distance10 = GetSceneInfo.GetDistance(
                                           GetSceneInfo.GetPosition(heroInfo.MoveState.StartPlaceID),
                                           GetSceneInfo.GetPosition(heroInfo.MoveState.DestinationID))*
                                       purge_device.distance_para;
                    Hero.ChangeHeroFood(-(int)(purge_device.reduce_food*distance10/1000f));
                    Hero.ChangeHeroVigor(-(int)(purge_device.reduce_vigor*distance10/1000f));
                }
                else if (destinationID <= -15 && destinationID >= -18)
                {
                    CSV.moire_def moire_def = CSV.moire_def.Get(1);
                    float distance11 = GetSceneInfo.GetDistance(
                                           GetSceneInfo.GetPosition(heroInfo.MoveState.StartPlaceID),
                                           GetSceneInfo.GetPosition(heroInfo.MoveState.DestinationID))*
                                       moire_def.distance_para;
                    Hero.ChangeHeroFood(-(int)(moire_def.reduce_food*distance11/1000f));
                    Hero.ChangeHeroVigor(-(int)(moire_def.reduce_vigor*distance11/1000f));
                }
                else if (destinationID == -19)
                {
                    CSV.nine_cells_sudoku nine_cells_sudoku = CSV.nine_cells_sudoku.Get(1);
                    float distance12 = GetSceneInfo.GetDistance(
                                           GetSceneInfo.GetPosition(heroInfo.MoveState.StartPlaceID),
                                           GetSceneInfo.GetPosition(heroInfo.MoveState.DestinationID))*
                                       nine_cells_sudoku.distance_para;
                    Hero.ChangeHeroFood(-(int)(nine_cells_sudoku.reduce_food*distance12/1000f));
                    Hero.ChangeHeroVigor(-(int)(nine_cells_sudoku.reduce_vigor*distance12/1000f));
                }
                else if (destinationID <= -20 && destinationID >= -22)
                {
                    // IDs -20 to -22 map to system_chapter2_def rows 1 to 3 through -id - 19, so
                    // -20 maps to 1. IDs -11 and -12 use rows 5 and 4 directly.
                    CSV.system_chapter2_def system_chapter2_def3 = CSV.system_chapter2_def.Get(-destinationID - 19);
                    float distance13 = GetSceneInfo.GetDistance(
                                           GetSceneInfo.GetPosition(heroInfo.MoveState.StartPlaceID),
                                           GetSceneInfo.GetPosition(heroInfo.MoveState.DestinationID))*
                                       system_chapter2_def3.distance_para;
                    Hero.ChangeHeroFood(-(int)(system_chapter2_def3.reduce_food*distance13/1000f));
                    Hero.ChangeHeroVigor(-(int)(system_chapter2_def3.reduce_vigor*distance13/1000f));
                }
                else if (destinationID <= -23 && destinationID >= -28)
                {
                    // IDs -23 to -28 map to land rows 2 to 7 through -id - 21, so -23 maps to 2
                    // and -28 maps to 7.
                    CSV.land land = CSV.land.Get(-destinationID - 21);
                    float distance14 = GetSceneInfo.GetDistance(
                                           GetSceneInfo.GetPosition(heroInfo.MoveState.StartPlaceID),
                                           GetSceneInfo.GetPosition(heroInfo.MoveState.DestinationID))*
                                       land.distance_para;
                    Hero.ChangeHeroFood(-(int)(land.reduce_food*distance14/1000f));
                    Hero.ChangeHeroVigor(-(int)(land.reduce_vigor*distance14/1000f));
                }
                else if (destinationID == -29)
                {
                    CSV.work_desk_radio_def work_desk_radio_def = CSV.work_desk_radio_def.Get(1);
                    float distance15 = GetSceneInfo.GetDistance(
                                           GetSceneInfo.GetPosition(heroInfo.MoveState.StartPlaceID),
                                           GetSceneInfo.GetPosition(heroInfo.MoveState.DestinationID))*
                                       work_desk_radio_def.distance_para;
                    Hero.ChangeHeroFood(-(int)(work_desk_radio_def.reduce_food*distance15/1000f));
                    Hero.ChangeHeroVigor(-(int)(work_desk_radio_def.reduce_vigor*distance15/1000f));
                }
                else
                {
                    // Every other ID, which means -30 and below, uses monster_riddle_def row -id,
                    // for example -31 maps to 31. A missing row skips the charge.
                    CSV.monster_riddle_def monster_riddle_def = CSV.monster_riddle_def.Get(-destinationID);
                    if (monster_riddle_def != null)
                    {
                        float distance16 = GetSceneInfo.GetDistance(
                                               GetSceneInfo.GetPosition(heroInfo.MoveState.StartPlaceID),
                                               GetSceneInfo.GetPosition(heroInfo.MoveState.DestinationID))*
                                           monster_riddle_def.distance_para;
                        Hero.ChangeHeroFood(-(int)(monster_riddle_def.reduce_food*distance16/1000f));
                        Hero.ChangeHeroVigor(-(int)(monster_riddle_def.reduce_vigor*distance16/1000f));
                    }
                }
            }
        }

        // This reset runs on every branch, including those that charged nothing, so arrival is
        // always recorded.
        heroInfo.MoveState.StartPlaceID = heroInfo.MoveState.DestinationID;
        heroInfo.MoveState.IsMoving = false;
        heroInfo.MoveState.IsArrive = true;
        heroInfo.MoveState.IsDetectionMoveEvent_1 = false;
        heroInfo.MoveState.IsDetectionMoveEvent_2 = false;
        heroInfo.MoveState.IsDetectionMoveEvent_3 = false;
    }

    /// <summary>
    /// Moves the hero into a map. It records the map and entry time, places the hero at the scene's
    /// coordinates, and refreshes temperature buffs when entering or leaving a home map.
    /// </summary>
    public static void IntoMap(int SceneID)
    {
        var heroInfo = PlayerData.Me.GetHero();
        bool flag = false;
        // Maps 1000 and 101 use home temperature in GetTemState. Crossing between those maps and
        // any other map is the case that needs a temperature refresh. Example: going from 1000 to
        // 205 sets the flag.
        bool flag2 = heroInfo.MoveState.MapID == 1000 || SceneID == 1000 || heroInfo.MoveState.MapID == 101 ||
                     SceneID == 101;
        if (flag2)
        {
            flag = true;
        }

        // For map 100, start, destination and position are left as they were, because no
        // instance_def coordinates are used for it.
        if (SceneID != 100)
        {
            heroInfo.MoveState.StartPlaceID = heroInfo.MoveState.DestinationID = SceneID;
            heroInfo.MoveState.Position_x = string.Empty + CSV.instance_def.Get(SceneID).coordinate_x;
            heroInfo.MoveState.Position_y = string.Empty + CSV.instance_def.Get(SceneID).coordinate_y;
        }

        // MapID is set before GetTemState runs, so the temperature lookup sees the map being
        // entered rather than the one being left.
        heroInfo.MoveState.MapID = SceneID;
        heroInfo.MoveState.IntoMapTime = string.Empty + PlayerData.Me.GetWorldInfo().TheWorldTimeLong;
        bool flag3 = flag;
        // Moving between two non-home maps keeps the current temperature buffs.
        if (flag3)
        {
            GetTemState();
        }
    }

    /// <summary>
    /// Returns the hero's Hp as a fraction of its limit. Example: Hp 45 with a limit of 90 gives
    /// 0.5.
    /// </summary>
    public static float GetHpVaule(int TargetUnit)
    {
        float result = 0f;
        var heroInfo = PlayerData.Me.GetHero();
        // The limit comes from GetHeroAttrib(1), which can also rescale Hp through SetAttribPara,
        // and inside a fight it includes the fight multiplier.
        result = (float)heroInfo.Hp*1f/GetHeroAttrib(1);
        return result;
    }
}
