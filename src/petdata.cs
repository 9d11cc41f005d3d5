/*
 * Creates pets from CSV.pet_def rows and computes their attributes. Each attribute is a table base
 * value plus strengthen, advance and artifact bonuses, scaled by type and artifact percentages,
 * and then multiplied by a home-defence factor during fight events. It also manages the food value
 * of the hero's active pet, feeding, and counting or deleting pets across the pet house, the home
 * pets and the active pet.
 */
using System.Collections.Generic;
using UnityEngine;


public class PetData : MonoBehaviour
{
    /// <summary>
    /// Returns a new Pet with full Hp and a full food value (food_load), or logs an error and
    /// returns null when PetID has no pet_def row.
    /// </summary>
    public static Pet CreatPet(int PetID)
    {
        CSV.pet_def pt = CSV.pet_def.Get(PetID);

        if (pt!=null)
        {
            Pet p = new Pet();

            p.ID = PetID;
            p.Hp = pt.hp;
            p.MaxHp = p.Hp;
            p.FoodValue = pt.food_load;

            return p;
        }
        else
        {
            Log.Error("宠物数据出错，无法生成宠物");
        }

        return null;
    }

     //---宠物属性相关---//

    public static float GetBaseAttrib(int petID, int AttribID)
    {
        // A missing pet_def row leaves the base at 0, but the bonuses below are still added to it.
        float tempNum = 0;

        CSV.pet_def mt = CSV.pet_def.Get(petID);

        if (mt!=null)
        {
            switch (AttribID)
            {
                case 1:
                    tempNum = mt.hp;
                    break;
                case 2:
                    tempNum = mt.vigor;
                    break;
                case 3:
                    tempNum = mt.food;
                    break;
                case 4:
                    tempNum = mt.harm;
                    break;
                case 5:
                    tempNum = mt.fire;
                    break;
                case 6:
                    tempNum = mt.thunder;
                    break;
                case 7:
                    tempNum = mt.poison;
                    break;
                case 8:
                    tempNum = mt.acid;
                    break;
                case 9:
                    tempNum = mt.harm_defend;
                    break;
                case 10:
                    tempNum = mt.fire_defend;
                    break;
                case 11:
                    tempNum = mt.thunder_defend;
                    break;
                case 12:
                    tempNum = mt.poison_defend;
                    break;
                case 13:
                    tempNum = mt.acid_defend;
                    break;
                case 14:
                    tempNum = mt.attack_speed;
                    break;
                case 15:
                    tempNum = mt.accuracy;
                    break;
                case 16:
                    tempNum = mt.shield;
                    break;
                case 17:
                    tempNum = mt.double_hit_rand;
                    break;
                case 18:
                    tempNum = mt.double_hit_power;
                    break;
                case 19:
                    tempNum = mt.block_rand;
                    break;
                case 20:
                    tempNum = mt.strike_back_rand;
                    break;
                case 21:
                    tempNum = mt.strike_back_power;
                    break;
                case 22:
                    tempNum = mt.defeat_rand;
                    break;
                case 23:
                    tempNum = mt.crit_rand;
                    break;
                case 24:
                    tempNum = mt.crit_power;
                    break;
                case 25:
                    tempNum = mt.toughness_rand;
                    break;
                case 26:
                    tempNum = mt.log_level;
                    break;
                case 27:
                    tempNum = mt.dig_level;
                    break;
                case 28:
                    tempNum = mt.collect_level;
                    break;
                case 29:
                    tempNum = mt.move_speed;
                    break;
                case 30:
                    tempNum = mt.rain_resis;
                    break;
                case 31:
                    tempNum = mt.temp_resis;
                    break;
                case 32:
                    tempNum = mt.inner_injury;
                    break;
                case 33:
                    tempNum = mt.outer_injury;
                    break;
                case 34:
                    tempNum = mt.home_attack_para;
                    break;
                case 35:
                    tempNum = mt.home_attack_vision;
                    break;
                default:
                    break;
            }
        }
        
        // The flat bonus is strengthen + advance + artifact flat. It is multiplied by 1 + the type
        // damage fraction + the artifact percent / 100, then truncated to int. For example, (30 +
        // 10 + 0) * (1 + 0.2 + 10/100) = 52.
        tempNum += ((int)((GePetStrengthenAttrib(AttribID, petID) + GetPetAdvanceAttrib(AttribID, petID)
                    + ArtifactModule.GetAttrib(AttribID, 2, 0))
                    * (1 + GetPetDamageAttrib(AttribID, petID) + ArtifactModule.GetAttrib(AttribID, 2, 1) / 100f)));

        //出击消灭入侵怪物
        if (HomePanel.Me != null && LoadPanel.PanelIsActive("FightEventPanel") && !LoadPanel.PanelIsActive("LostLandExplorePanel"))
        {
            float tempA = 0;

            // The home-defence factor is read from home_strengthen_def at the advance level of
            // strengthen entry (3, 1), and level 0 adds nothing. It uses the same index mapping as
            // the monster invasion multiplier: hp, attack ids 4 to 8, defence ids 9 to 13, and
            // move speed 29.
            int lv = StrengthenMoudle.GetStrengthenAttrib(3, 1).AdvancedLv;

            if (lv > 0)
            {
                CSV.home_strengthen_def hse = CSV.home_strengthen_def.Get(lv);

                if (AttribID == 1)
                {
                    tempA += hse.strengthen_player_to_animal_attack[0];
                }
                else if (AttribID >= 4 && AttribID <= 8)//攻击
                {
                    tempA += hse.strengthen_player_to_animal_attack[1];
                }
                else if (AttribID >= 9 && AttribID <= 13)//防御
                {
                    tempA += hse.strengthen_player_to_animal_attack[2];
                }
                else if (AttribID == 29)//移速
                {
                    tempA += hse.strengthen_player_to_animal_attack[3];
                }
            }

            // A factor of 0 means none applies, so the value is left unscaled.
            if (tempA>0)
            {
                tempNum *= tempA;
            }
        }

        return tempNum;
    }

    /// <summary>
    /// Returns L² * value1 + L * value2 + value3 for the first matching attribute, where L is the
    /// strengthen level. For example, L = 3 with values 2, 5 and 10 gives 18 + 15 + 10 = 43. It
    /// returns 0 at level 0 or when nothing matches, and expects a pet_def row for petID.
    /// </summary>
    static float GePetStrengthenAttrib(int AttribID,int petID)
    {
        HeroInfo h = PlayerData.Me.GetHero();

        CSV.pet_def mt = CSV.pet_def.Get(petID);

        StrengthenAttrib sa = StrengthenMoudle.GetStrengthenAttrib(2, mt.strengthen_id);

        if (CSV.pet_strengthen_def.ms_table.ContainsKey(mt.strengthen_id))
        {
            CSV.pet_strengthen_def psse = CSV.pet_strengthen_def.Get(mt.strengthen_id);

            if (sa.StrengthenLv>0)
            {
                for (int i = 0; i < psse.strengthen_attribute_id.Length; i++)
                {
                    if (AttribID==psse.strengthen_attribute_id[i])
                    {
                        return sa.StrengthenLv * sa.StrengthenLv * psse.strengthen_attribute_base_value1[i] + sa.StrengthenLv * psse.strengthen_attribute_base_value2[i] + psse.strengthen_attribute_base_value3[i];
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Uses the same quadratic as GePetStrengthenAttrib, but with the advance level and the grade
    /// value arrays.
    /// </summary>
    static float GetPetAdvanceAttrib(int AttribID, int petID)
    {
        HeroInfo h = PlayerData.Me.GetHero();

        CSV.pet_def mt = CSV.pet_def.Get(petID);

        StrengthenAttrib sa = StrengthenMoudle.GetStrengthenAttrib(2, mt.strengthen_id);

        if (CSV.pet_strengthen_def.ms_table.ContainsKey(mt.strengthen_id))
        {
            CSV.pet_strengthen_def psse = CSV.pet_strengthen_def.Get(mt.strengthen_id);

            if (sa.AdvancedLv > 0)
            {
                for (int i = 0; i < psse.strengthen_attribute_id.Length; i++)
                {
                    if (AttribID == psse.strengthen_attribute_id[i])
                    {
                        return sa.AdvancedLv * sa.AdvancedLv * psse.strengthen_attribute_grade_value1[i] + sa.AdvancedLv * psse.strengthen_attribute_grade_value2[i] + psse.strengthen_attribute_grade_value3[i];
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Returns the damage fraction configured in functionAccess for the pet's strengthen tab type.
    /// Types other than 1 to 3 give 0, and float.Parse throws if the stored string is not a number.
    /// </summary>
    static float GetPetDamageAttrib(int AttribID, int petID)
    {
        float t = 0;

        CSV.pet_def mt = CSV.pet_def.Get(petID);

        StrengthenAttrib sa = StrengthenMoudle.GetStrengthenAttrib(2, mt.strengthen_id);

        if (CSV.pet_strengthen_def.ms_table.ContainsKey(mt.strengthen_id))
        {
            CSV.pet_strengthen_def psse = CSV.pet_strengthen_def.Get(mt.strengthen_id);

            GameProperty gp = PlayerData.Me.GetGProperty();

            // The parsed value is later added to 1 without dividing by 100, so it is a fraction
            // rather than a percent.
            if (psse.tabs_type==1)
            {
                t = float.Parse(gp.functionAccess.AddPetType_1_Damage);
            }
            else if (psse.tabs_type == 2)
            {
                t = float.Parse(gp.functionAccess.AddPetType_2_Damage);
            }
            else if (psse.tabs_type == 3)
            {
                t = float.Parse(gp.functionAccess.AddPetType_3_Damage);
            }
        }

        return t;
    }

    #region 宠物饱食度

    /// <summary>
    /// The three ReduceFood methods act only on the hero's active pet. They subtract a per-event
    /// table amount and floor the result at 0.
    /// </summary>
    public static void ReduceFoodForDay()
    {
        Pet p = PlayerData.Me.GetHero().pet;

        // An ID of 0 means no active pet. The pet object itself must not be null.
        if (p.ID!=0)
        {
            CSV.pet_def pdt = CSV.pet_def.Get(p.ID);

            p.FoodValue -= pdt.food_reduce_day;

            if (p.FoodValue<0)
            {
                p.FoodValue=0;
            }
        }
    }

    /// <summary>
    /// Same as the daily reduction, but uses food_reduce_each.
    /// </summary>
    public static void ReduceFoodForFight()
    {
        Pet p = PlayerData.Me.GetHero().pet;

        if (p.ID!=0)
        {
            CSV.pet_def pdt = CSV.pet_def.Get(p.ID);
            p.FoodValue -= pdt.food_reduce_each;

            if (p.FoodValue<0)
            {
                p.FoodValue=0;
            }
        }
    }

    /// <summary>
    /// Same again, with food_reduce_die.
    /// </summary>
    public static void ReduceFoodForDie()
    {
        Pet p = PlayerData.Me.GetHero().pet;

        if (p.ID != 0)
        {
            CSV.pet_def pdt = CSV.pet_def.Get(p.ID);
            p.FoodValue -= pdt.food_reduce_die;

            if (p.FoodValue < 0)
            {
                p.FoodValue = 0;
            }
        }
    }

    /// <summary>
    /// Each feed adds 10 food, capped at food_load. Hp is then raised, never lowered, so that its
    /// fraction of the table hp is at least the food fraction.
    /// </summary>
    public static void FeedPet(Pet p)
    {
        CSV.pet_def pfs = CSV.pet_def.Get(p.ID);
        if (pfs!=null)
        {
            p.FoodValue += 10;

            if (p.FoodValue > pfs.food_load)
            {
                p.FoodValue = pfs.food_load;
            }

            // For example, with food_load 100 and table hp 200, food going from 40 to 50 with Hp
            // 80 gives 0.4 < 0.5, so Hp becomes 100.
            if (((p.Hp*1.0f)/(pfs.hp))<((p.FoodValue*1.0f)/(pfs.food_load)))
            {
                p.Hp = (int)(((p.FoodValue * 1.0f) / (pfs.food_load)) * (pfs.hp));
            }
        }
    }

    #endregion

    #region 多宠物管理

    /// <summary>
    /// Counts pets in the pet house and home lists, plus the active pet when it exists with a
    /// nonzero ID.
    /// </summary>
    public static int GetPetNum()
    {
        HeroInfo hRoleInfo = PlayerData.Me.GetHero();

        int num=PlayerData.Me.GetPetHouse().Count+PlayerData.Me.GetHomePet().Count;

        if (hRoleInfo.pet!=null && hRoleInfo.pet.ID!=0)
        {
            num += 1;
        }

        return num;
    }

    /// <summary>
    /// Counts pets with this ID in all three places. The hero's pet object must not be null.
    /// </summary>
    public static int GetPetIDNum(int ID)
    {
        int num = 0;
        List<Pet> pl = PlayerData.Me.GetPetHouse();
        for (int i = 0; i < pl.Count; i++)
        {
            if (pl[i].ID == ID)
            {
                num++;
            }
        }

        List<Pet> pl1 = PlayerData.Me.GetHomePet();
        for (int i = 0; i < pl1.Count; i++)
        {
            if (pl1[i].ID == ID)
            {
                num++;
            }
        }

        HeroInfo hRoleInfo = PlayerData.Me.GetHero();

        if (hRoleInfo.pet.ID == ID)
        {
            num++;
        }

        return num;
    }

    /// <summary>
    /// Removes Num pets with this ID from the pet house only, taking those with the lowest
    /// FoodValue first. Num must not exceed the number of matches, or the index lookup throws.
    /// </summary>
    public static void DeletePetIDNum(int ID, int Num)
    {
        List<Pet> pl = PlayerData.Me.GetPetHouse();

        List<int> id = new List<int>();

        for (int i = 0; i < pl.Count; i++)
        {
            if (pl[i].ID == ID)
            {
                id.Add(i);
            }
        }

        if (id.Count>0)
        {
            // This exchange sort orders the collected indices by ascending FoodValue. For example,
            // indices 0, 2 and 5 with food 30, 10 and 20 become 2, 5, 0.
            for (int i = 0; i < id.Count; i++)
            {
                for (int j = i; j < id.Count; j++)
                {
                    Pet p1 = pl[id[i]];
                    Pet p2 = pl[id[j]];

                    if (p2.FoodValue<p1.FoodValue)
                    {
                        int tempID = id[j];
                        id[j] = id[i];
                        id[i] = tempID;
                    }
                }
            }

            List<Pet> pDelete = new List<Pet>();

            // Pet references are collected before any removal, so earlier removals cannot shift
            // the stored indices.
            for (int i = 0; i < Num; i++)
            {
                pDelete.Add(pl[id[i]]);
            }

            for (int i = 0; i < pDelete.Count; i++)
            {
                pl.Remove(pDelete[i]);
            }
        }
    }

    #endregion

    /// <summary>
    /// Hp is not clamped here and may go below 0 or above MaxHp.
    /// </summary>
    public static void ChangePetHp(Pet p, int Num)
    {
        p.Hp += Num;
    }

    /// <summary>
    /// Returns the active pet's Hp as a fraction of MaxHp, computed from the hero's pet whatever
    /// unit id is passed.
    /// </summary>
    public static float GetHpVaule(int TargetUnit)
    {
        float temp = 0;

        HeroInfo hRoleInfo = PlayerData.Me.GetHero();

        // This is float division, so a MaxHp of 0 yields infinity or NaN instead of an exception.
        temp=(hRoleInfo.pet.Hp*1.0f)/(hRoleInfo.pet.MaxHp);

        return temp;
    }

    /// <summary>
    /// Returns a localized description chosen by the pet's table type. Types other than 1 to 3
    /// return an empty string.
    /// </summary>
    public static string GetPetTypeDesc(int PetID)
    {
        string str=string.Empty;

        int t = CSV.pet_def.Get(PetID).type;

        if (t==1)
        {
            str +=DescFormat.GetWorldStockDesc(766);
        }
        else if (t==2)
        {
            str +=DescFormat.GetWorldStockDesc(767);
        }
        else if (t==3)
        {
            str +=DescFormat.GetWorldStockDesc(765);
        }

        return str;
    }
}
