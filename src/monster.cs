/*
 * Runs a per-tick population simulation for monster races and computes the combat attributes of
 * individual monsters. Race state lives in the string-keyed dictionary returned by
 * PlayerData.Me.GetRaceDic(): each RaceInfo holds a total Num, a DeadTime stamp and one
 * RaceModelInfo per team slot, and its rows come from the CSV.monster_grow table. MonsterGrow
 * drives a tick in this order: recompute totals, roll deaths and births per individual through
 * MonsterDead and MonsterBreed, recompute again, then let MonsterRelation push counts of
 * neighbouring races up or down. AddRace creates or resets a race, and the growth, relive and
 * position passes call it. Attribute lookups start from a base table value (monster_def, or
 * monster_riddle_def for bosses), add home-invasion bonuses, apply season, weather and day/night
 * factors, and clamp the result to role_attribute_def limits.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Monster : MonoBehaviour
{
    // Attribute ids that MonsterAI reads (PetAI reads the same ids as numbers).
    public static class AttribID
    {
        /// <summary>
        /// Each value is the case number that GetMonsterBaseAttrib switches on for that field, e.g.
        /// AttSpeed 14 reads attack_speed and AttScope 35 reads home_attack_vision.
        /// </summary>
        public const int Hp = 1;
        public const int AttSpeed = 14;
        public const int MoveSpeed = 29;
        public const int AttBonus = 34;
        public const int AttScope = 35;
    }

    /// <summary>
    /// Builds a fresh MonsterInfo whose starting and maximum Hp both come from GetMonsterAttrib
    /// with attribute id 1, so they already include invasion bonuses, environment factors and
    /// clamping.
    /// </summary>
    public static MonsterInfo CreateMonster(int MonsterID, int ModleIndex, bool IsBoss = false)
    {
        MonsterInfo minfo = new MonsterInfo();

        minfo.ID = MonsterID;
        minfo.IsBoss = IsBoss;
        // ID and IsBoss must be set before this call, because the attribute lookup picks its table
        // and row from them. The float result is truncated by the int cast.
        minfo.Hp = (int)GetMonsterAttrib(minfo, 1);
        minfo.MaxHp = minfo.Hp;
        minfo.ModleIndex = ModleIndex;

        return minfo;
    }

    /// <summary>
    /// Creates, or replaces, the race entry for RaceID from its monster_grow row. If the row is
    /// missing, nothing happens. This method also respawns races in MonsterGrow and MonsterReLive
    /// and rebuilds them in ResetMonsterPosition.
    /// </summary>
    public static void AddRace(int RaceID)
    {
        //创建种族数据
        Dictionary<string, RaceInfo> rDic = PlayerData.Me.GetRaceDic();

        CSV.monster_grow mgt = CSV.monster_grow.Get(RaceID);

        if (mgt != null)
        {
            RaceInfo rinfo = new RaceInfo();

            rinfo.ID = RaceID;
            // This value does not last: the closing ResetRaceNum overwrites Num with the sum of
            // the slot counts.
            rinfo.Num = mgt.base_unit_num;

            // One RaceModelInfo is made per team slot, so every per-slot array in the row must
            // have at least monster_team_num entries.
            for (int i = 0; i < mgt.monster_team_num; i++)
			{
                RaceModelInfo rmodelinfo = new RaceModelInfo();

                rmodelinfo.Num = mgt.monster_team_include_num[i];
                rmodelinfo.MaxNum = mgt.monster_team_max_num[i];
                rmodelinfo.x = mgt.monster_grow_unit_position_x[i];
                rmodelinfo.y = mgt.monster_grow_unit_position_y[i]; 
                rinfo.RaceModelList.Add(rmodelinfo);
			}

            // The current world time is stored as a decimal string, which later respawn checks
            // read back with long.Parse.
            rinfo.DeadTime = "" + PlayerData.Me.GetWorldInfo().TheWorldTimeLong;

            // Indexer assignment replaces any existing entry, which wipes its counts and MaxNum
            // history.
            rDic[""+RaceID] = rinfo;

            ResetRaceNum(RaceID);
        }
    }

    /// <summary>
    /// Re-applies table positions to races that already exist. Races missing from the dictionary
    /// are skipped.
    /// </summary>
    public static void ResetMonsterPosition()
    {
        Dictionary<string, RaceInfo> rDic = PlayerData.Me.GetRaceDic();

        foreach (KeyValuePair<int, CSV.monster_grow> item in CSV.monster_grow.ms_table)
        {
            if (rDic.ContainsKey("" + item.Value.id))
            {
                // If the table's slot count no longer matches the stored list, the whole race is
                // rebuilt from the table, which also resets its counts. Otherwise only x and y are
                // copied, slot by slot.
                if (rDic["" + item.Value.id].RaceModelList.Count != item.Value.monster_team_num)
                {
                    AddRace(item.Value.id);
                }
                else
                {
                    for (int i = 0; i < item.Value.monster_team_num; i++)
                    {
                        rDic["" + item.Value.id].RaceModelList[i].x = item.Value.monster_grow_unit_position_x[i];
                        rDic["" + item.Value.id].RaceModelList[i].y = item.Value.monster_grow_unit_position_y[i];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the race total after recomputing it from the slots, or 0 when the race has no entry.
    /// </summary>
    public static int GetRaceNum(int RaceID)
    {
        Dictionary<string, RaceInfo> rDic = PlayerData.Me.GetRaceDic();

        if (rDic.ContainsKey("" + RaceID))
        {
            ResetRaceNum(RaceID);

            return rDic["" + RaceID].Num;
        }

        return 0;
    }

    /// <summary>
    /// Sets the race total to the sum of its slot counts, floored at 0. For example, slots of 2 and
    /// -5 sum to -3 and are stored as 0, while slots of 3 and 4 give 7. Many methods call this
    /// first so they can trust Num.
    /// </summary>
    public static void ResetRaceNum(int RaceID)
    {
        Dictionary<string, RaceInfo> rDic = PlayerData.Me.GetRaceDic();

        if (rDic.ContainsKey("" + RaceID))
        {
            int num = 0;

            for (int i = 0; i < rDic["" + RaceID].RaceModelList.Count; i++)
            {
                num += rDic["" + RaceID].RaceModelList[i].Num;
            }

            if (num < 0)
            {
                num = 0;
            }

            rDic["" + RaceID].Num = num;
        }
    }

    /// <summary>
    /// Removes one individual from the given slot and from the race total. The race must already
    /// exist and the index must be valid, or the indexers throw.
    /// </summary>
    public static void KillMonster(int RaceID,int RaceModelIndex)
    {
        Dictionary<string, RaceInfo> rDic = PlayerData.Me.GetRaceDic();

        rDic[""+RaceID].RaceModelList[RaceModelIndex].Num-=1;

        rDic[""+RaceID].Num-=1;

        // Only the slot count is floored at 0 here. The race total may go below 0 until the next
        // ResetRaceNum recomputes it.
        if (rDic[""+RaceID].RaceModelList[RaceModelIndex].Num < 0)
        {
            rDic[""+RaceID].RaceModelList[RaceModelIndex].Num=0;
        }

        // A total at or below 0 stamps DeadTime, which starts the respawn cooldown that
        // MonsterGrow and MonsterReLive check.
        if (rDic[""+RaceID].Num <= 0)
        {
            rDic[""+RaceID].DeadTime = "" + PlayerData.Me.GetWorldInfo().TheWorldTimeLong;
        }
    }

    /// <summary>
    /// Rolls a natural death for one individual of the slot. It returns true and removes that
    /// individual from the slot and the race total when the roll succeeds.
    /// </summary>
    public static bool MonsterDead(int RaceID,RaceModelInfo rModelInfo)
    {
         CSV.monster_grow mgt = CSV.monster_grow.Get(RaceID);

         Dictionary<string, RaceInfo> rDic = PlayerData.Me.GetRaceDic();

        // The chance is per ten thousand. SeasonID - 51 turns season ids 51 and up into indices
        // from 0. For example, die_probability 200 with a season factor of 0.5 gives 300, which is
        // a 3% chance.
        float curDieP = mgt.die_probability * (1 + mgt.die_season_para[PlayerData.Me.GetWorldInfo().SeasonID - 51]);

        // With two int arguments, Random.Range returns an integer from 0 to 9999, so rannum <
        // curDieP succeeds curDieP times out of 10000.
        float rannum = UnityEngine.Random.Range(0, 10000);

        if (rannum<curDieP)
        {
            rModelInfo.Num -= 1;

            rDic["" + RaceID].Num--;

            return true;
        }
        else
        {
            // A survivor roll on a race whose total is already 0 still refreshes DeadTime.
            if (rDic["" + RaceID].Num == 0)
            {
                rDic["" + RaceID].DeadTime = "" + PlayerData.Me.GetWorldInfo().TheWorldTimeLong;
            }
        }

        return false;
    }

    /// <summary>
    /// Rolls one birth for the slot, using the same per-ten-thousand scheme and season index as
    /// MonsterDead, but with breed_probability and breed_season_para.
    /// </summary>
    public static void MonsterBreed(int RaceID,RaceModelInfo rModelInfo)
    {
        CSV.monster_grow mgt = CSV.monster_grow.Get(RaceID);

        Dictionary<string, RaceInfo> rDic = PlayerData.Me.GetRaceDic();

        // This is a fixed multiplier of 1, so it leaves the breed chance unchanged.
        float normalPara = 1;

        float curBreedP = mgt.breed_probability * (1 + mgt.breed_season_para[PlayerData.Me.GetWorldInfo().SeasonID - 51]) * normalPara;

        float rannum = UnityEngine.Random.Range(0, 10000);

        if (rannum < curBreedP)
        {
            rModelInfo.Num++;
            rDic["" + RaceID].Num++;

            // MaxNum works as a high-water mark: it only rises, and it follows Num whenever a
            // birth passes it.
            if (rModelInfo.Num > rModelInfo.MaxNum)
            {
                rModelInfo.MaxNum = rModelInfo.Num;
            }
        }
    }

    /// <summary>
    /// Applies this race's effect on each race listed in influence_unit. It skips targets that are
    /// missing or have no individuals left, and it adds or removes target individuals in proportion
    /// to LastRaceNum, the pre-tick size of this race.
    /// </summary>
    public static void MonsterRelation(int RaceID,int LastRaceNum)
    {
        CSV.monster_grow mgt = CSV.monster_grow.Get(RaceID);

        Dictionary<string, RaceInfo> rDic = PlayerData.Me.GetRaceDic();

        for (int i = 0; i < mgt.influence_unit.Length; i++)
        {
            // The target's total is recomputed first, so the checks and caps below work on the sum
            // of its slot counts.
            ResetRaceNum(mgt.influence_unit[i]);

            if (rDic.ContainsKey("" + mgt.influence_unit[i]) && rDic["" + mgt.influence_unit[i]].Num>0)
            {
                // This is the fill ratio of the acting race against its own max_unit_num. For
                // example, 30 individuals against a maximum of 60 gives 0.5.
                float para = rDic["" + RaceID].Num * 1.0f / mgt.max_unit_num;

                // The change scales LastRaceNum by influence_para and by how far base^ratio is
                // from base^balance_para. For example, with base 2, balance 0.5, ratio 1,
                // influence 0.1 and LastRaceNum 20: 0.1 * 20 * (2 - 1.414) = 1.17, which truncates
                // to 1.
                int tempAllChange = (int)(mgt.influence_para[i] * LastRaceNum * (Mathf.Pow(mgt.base_balance_para[i], para) - Mathf.Pow(mgt.base_balance_para[i], mgt.balance_para[i])));

                if (tempAllChange > 0)
                {
					int killmaxnum = CSV.monster_grow.Get(mgt.influence_unit[i]).max_unit_num;

					// Growth is capped so the target total does not pass the target's own
					// max_unit_num.
					if (rDic["" + mgt.influence_unit[i]].Num + tempAllChange > killmaxnum)
					{
						tempAllChange = killmaxnum - rDic["" + mgt.influence_unit[i]].Num;
					}

                    rDic["" + mgt.influence_unit[i]].Num += tempAllChange;

                    int rModelIndex = 0;

                    // New individuals are dealt round-robin from slot 0. For example, 5 additions
                    // over 2 slots give slot 0 three and slot 1 two, and any slot that passes its
                    // MaxNum raises it.
                    for (int j = 0; j < tempAllChange; j++)
                    {
                         rDic["" + mgt.influence_unit[i]].RaceModelList[rModelIndex].Num++;

                         if (rDic["" + mgt.influence_unit[i]].RaceModelList[rModelIndex].Num>rDic["" + mgt.influence_unit[i]].RaceModelList[rModelIndex].MaxNum)
                         {
                             rDic["" + mgt.influence_unit[i]].RaceModelList[rModelIndex].MaxNum = rDic["" + mgt.influence_unit[i]].RaceModelList[rModelIndex].Num;
                         }

                         if (rModelIndex < rDic["" + mgt.influence_unit[i]].RaceModelList.Count-1)
	                     {
                            rModelIndex++;
	                     }
                        else
                        {
                            rModelIndex=0;
                        }
                    }
                }
                else
                {
                    // A cut that would reach zero or below is limited to the whole current total,
                    // so the race is wiped out exactly.
                    if (rDic["" + mgt.influence_unit[i]].Num + tempAllChange <= 0)
                    {
                        tempAllChange = -rDic["" + mgt.influence_unit[i]].Num;

                        float tempCD = CSV.monster_grow.Get(mgt.influence_unit[i]).renew;

                        // renew is multiplied by 60*60*24 and compared with the time since
                        // DeadTime. A race whose last death stamp is older than that gets a fresh
                        // stamp here.
                        if (tempCD > 0 && (PlayerData.Me.GetWorldInfo().TheWorldTimeLong - long.Parse(rDic["" + mgt.influence_unit[i]].DeadTime) > tempCD * 60 * 60 * 24))
                        {
                            rDic["" + mgt.influence_unit[i]].DeadTime = "" + PlayerData.Me.GetWorldInfo().TheWorldTimeLong;
                        }
                    }

                    rDic["" + mgt.influence_unit[i]].Num += tempAllChange;

                    int rModelIndex = 0;

                    // Removals also go round-robin from slot 0. The total was just recomputed as
                    // the slot sum and the cut is capped at it, so enough individuals exist for
                    // the loop to finish.
                    for (int j = 0; j < -tempAllChange; j++)
                    {
                         if (rDic["" + mgt.influence_unit[i]].RaceModelList[rModelIndex].Num>0)
                         {
                             rDic["" + mgt.influence_unit[i]].RaceModelList[rModelIndex].Num--;

                            if (rModelIndex < rDic["" + mgt.influence_unit[i]].RaceModelList.Count - 1)
                            {
                                rModelIndex++;
                            }
                            else
                            {
                                rModelIndex = 0;
                            }
                         } 
                         else
                         {
                            if (rModelIndex < rDic["" + mgt.influence_unit[i]].RaceModelList.Count - 1)
                            {
                                rModelIndex++;
                            }
                            else
                            {
                                rModelIndex = 0;
                            }

                            // An empty slot does not count as a removal: j is stepped back so the
                            // same removal is retried on the next slot.
                            j--;
                         }
                    }

                    // DeadTime is stamped only when this pass actually removed individuals and
                    // left the race empty.
                    if (tempAllChange!=0 && rDic["" + mgt.influence_unit[i]].Num <= 0)
                    {
                        rDic["" + mgt.influence_unit[i]].DeadTime = "" + PlayerData.Me.GetWorldInfo().TheWorldTimeLong;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rows are handled in table order. A race changed by an earlier row's MonsterRelation is
    /// therefore ticked with its new counts later in the same call.
    /// </summary>
    public static void MonsterGrow()
    {
        // 种族生长
        // 1. 各年龄层获取个体是否自然死亡；如果没死，判断是否有个体诞生（可以通过调整种族最大值系数进行死亡个体重生）
        // 2. 种族数量时候发生增减
        // 3. 对周边种族进行影响

        Dictionary<string, RaceInfo> rDic = PlayerData.Me.GetRaceDic();

        foreach (KeyValuePair<int, CSV.monster_grow> item in CSV.monster_grow.ms_table)
        {
            //创建种族数据
            if (rDic.ContainsKey("" + item.Value.id))
            {
                ResetRaceNum(item.Value.id);

                if (rDic["" + item.Value.id].Num > 0)
                {
                    // This is the pre-tick total, which MonsterRelation later uses as LastRaceNum.
                    int tempRaceNum = rDic["" + item.Value.id].Num;

                    for (int j = 0; j < rDic["" + item.Value.id].RaceModelList.Count; j++)
                    {
                        // The slot count is captured before rolling, so individuals born during
                        // this loop are not rolled again in the same tick.
                        int killNumTemp = rDic["" + item.Value.id].RaceModelList[j].Num;

                        for (int z = 0; z < killNumTemp; z++)
                         {
                             bool isdead = MonsterDead(item.Value.id,rDic["" + item.Value.id].RaceModelList[j]);

                             // A birth is rolled only for a survivor, and only while the race
                             // total is below max_unit_num.
                             if (!isdead && rDic["" + item.Value.id].Num < item.Value.max_unit_num)
                             {
                                 MonsterBreed(item.Value.id,rDic["" + item.Value.id].RaceModelList[j]);
                             }
                         }
                    }

                   // The slot counts changed during the rolls, so the total is recomputed from
                   // them before MonsterRelation uses the current Num.
                   ResetRaceNum(item.Value.id);

                   MonsterRelation(item.Value.id, tempRaceNum);

                   //添加冷却时间
                   if (rDic[""+item.Value.id].Num==0)
                   {
                       rDic["" + item.Value.id].DeadTime = "" + PlayerData.Me.GetWorldInfo().TheWorldTimeLong;
                   }
                }
                else if (item.Value.renew > 0 && (PlayerData.Me.GetWorldInfo().TheWorldTimeLong - long.Parse(rDic["" + item.Value.id].DeadTime) > item.Value.renew * 60 * 60 * 24-10))
                {
                    // An empty race respawns from its table row once more than renew * 86400 - 10
                    // has passed since DeadTime. The -10 makes the threshold slightly earlier. A
                    // renew of 0 or less never respawns.
                    AddRace(item.Value.id);
                }
            }
            else
            {
               // A table row with no dictionary entry is created on first sight.
               AddRace(item.Value.id);
            }
        }

        // The scene map widgets are rebuilt only when the map panel exists, so they show the new
        // counts.
        if (SceneMapPanel.Me!=null)
        {
            SceneMapPanel.Me.SetWidgetIDList();
            SceneMapPanel.Me.InitWidgetList();
        }
    }

    /// <summary>
    /// Runs only the respawn part of MonsterGrow: it creates missing races and revives empty ones
    /// whose cooldown has passed, without any death, birth or relation rolls.
    /// </summary>
    public static void MonsterReLive()
    {
        Dictionary<string, RaceInfo> rDic = PlayerData.Me.GetRaceDic();

        foreach (KeyValuePair<int, CSV.monster_grow> item in CSV.monster_grow.ms_table)
        {
            //创建种族数据
            if (rDic.ContainsKey("" + item.Value.id))
            {
                ResetRaceNum(item.Value.id);

                if (rDic["" + item.Value.id].Num <= 0 && item.Value.renew > 0 && (PlayerData.Me.GetWorldInfo().TheWorldTimeLong - long.Parse(rDic["" + item.Value.id].DeadTime) > item.Value.renew * 60 * 60 * 24-10))
                {
                    AddRace(item.Value.id);
                }
            }
            else
            {
                AddRace(item.Value.id);
            }
        }
    }

    /// <summary>
    /// Reads the unmodified table value for one attribute id. Non-bosses read monster_def by Mon.ID
    /// and bosses read monster_riddle_def.
    /// </summary>
    public static float GetMonsterBaseAttrib(MonsterInfo Mon, int AttribID)
    {
        float tempNum = 0;

        if (!Mon.IsBoss)
        {
            CSV.monster_def mt = CSV.monster_def.Get(Mon.ID);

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
                // An id outside 1 to 35 returns 0.
                default:
                    break;
            }
        }
        else
        {
            tempNum = GetBossBaseAttrib(Mon.ID, AttribID);
        }

        return tempNum;
    }

    /// <summary>
    /// Uses the same id-to-field mapping as GetMonsterBaseAttrib, read from the boss table row for
    /// MonsterID.
    /// </summary>
    static float GetBossBaseAttrib(int MonsterID,int AttribID)
    {
        float tempNum = 0;

        CSV.monster_riddle_def mt = CSV.monster_riddle_def.Get(MonsterID);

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

        return tempNum;
    }

    /// <summary>
    /// Returns the sum of three table factors for the current season, weather and time of day.
    /// Bosses always get 0.
    /// </summary>
    public static float EnvironmentEffectPara(MonsterInfo Mon)
    {
        float tempNum = 0;

        WorldBaseInfo wInfo = PlayerData.Me.GetWorldInfo();

        if (!Mon.IsBoss)
        {
            CSV.monster_def mt = CSV.monster_def.Get(Mon.ID);

            // Season ids 51 to 53 pick spring, summer and autumn. Any other id uses the winter
            // factor.
            switch (wInfo.SeasonID)
            {
                case 51:
                    tempNum += mt.para_spring;
                    break;
                case 52:
                    tempNum += mt.para_summer;
                    break;
                case 53:
                    tempNum += mt.para_autumn;
                    break;
                default:
                    tempNum += mt.para_winter;
                    break;
            }

            // Weather ids 55 to 59 map to their own factors. Any other id falls back to
            // para_rainstorm.
            switch (wInfo.WeatherID)
            {
                case 55:
                    tempNum += mt.para_sunshine;
                    break;
                case 56:
                    tempNum += mt.para_rain;
                    break;
                case 57:
                    tempNum += mt.para_cloud;
                    break;
                case 58:
                    tempNum += mt.para_fog;
                    break;
                case 59:
                    tempNum += mt.para_snow;
                    break;
                default:
                    tempNum += mt.para_rainstorm;
                    break;
            }

            // TimeInterval 1 selects the day factor. Every other value counts as night.
            if (wInfo.TimeInterval == 1)
            {
                tempNum += mt.para_day;
            }
            else
            {
                tempNum += mt.para_night;
            }
        }

        return tempNum;
    }

    

    /// <summary>
    /// Hp is not clamped here. A negative Num deals damage and Hp can go below 0 or above MaxHp.
    /// </summary>
    public static void ChangeMonsterHp(MonsterInfo minfo, int Num)
    {
         minfo.Hp += Num;    
    }

    /// <summary>
    /// Returns a flat bonus for non-boss monsters during an active invasion whose number is at most
    /// 4 and whose task tip is not yet finished.
    /// </summary>
    private static float HomeMonsterAddAttrib(MonsterInfo Mon,int AttribID)
    {
        float tempNum = 0;

        if (!Mon.IsBoss)
        {
            HomeInvasionInfo homeInf = PlayerData.Me.GethomeInvasion();

            if (homeInf.InvasionIsHappen && homeInf.InvasionTimes <= 4)
            {
                if (!TaskbarModule.TaskTipsIsFinish(homeInf.InvasionTimes))
                {
                    CSV.monster_def mt = CSV.monster_def.Get(Mon.ID);

                    // Only the first matching entry of animal_attack_extra_id counts, and its
                    // paired value at the same index is added.
                    for (int i = 0; i < mt.animal_attack_extra_id.Length; i++)
                    {
                        if (mt.animal_attack_extra_id[i]==AttribID)
                        {
                            tempNum += mt.animal_attack_extra_value[i];
                            break;
                        }
                    }
                }
            }
        }

        return tempNum;
    }

    /// <summary>
    /// Returns an invasion multiplier for non-bosses, or 0 when none applies. Index 0 covers hp (id
    /// 1), 1 covers ids 4 to 8, 2 covers ids 9 to 13, and 3 covers move speed (id 29).
    /// </summary>
    private static float HomeMonsterAddAttribPara(MonsterInfo Mon, int AttribID)
    {
        float tempNum = 0;

        if (!Mon.IsBoss)
        {
            HomeInvasionInfo homeInf = PlayerData.Me.GethomeInvasion();

            if (homeInf.InvasionIsHappen)
            {
                if (homeInf.InvasionTimes <= 4)
                {
                    // For invasions 1 to 4, the multiplier applies only after the task tip is
                    // finished. This makes it exclusive with the flat bonus in
                    // HomeMonsterAddAttrib.
                    if (TaskbarModule.TaskTipsIsFinish(homeInf.InvasionTimes))
                    {
                        CSV.animal_attack_days_content aadc = CSV.animal_attack_days_content.Get(homeInf.ContentTabID);

                        //血量
                        if (AttribID == 1)
                        {
                            tempNum += aadc.animal_attack_para[0];
                        }
                        else if (AttribID >= 4 && AttribID <= 8)//攻击
                        {
                            tempNum += aadc.animal_attack_para[1];
                        }
                        else if (AttribID >= 9 && AttribID <= 13)//防御
                        {
                            tempNum += aadc.animal_attack_para[2];
                        }
                        else if (AttribID == 29)//移速
                        {
                            tempNum += aadc.animal_attack_para[3];
                        }
                    }
                }
                else
                {
                    // After the fourth invasion, the multiplier applies regardless of task tips.
                    CSV.animal_attack_days_content aadc = CSV.animal_attack_days_content.Get(homeInf.ContentTabID);

                    //血量
                    if (AttribID == 1)
                    {
                        tempNum += aadc.animal_attack_para[0];
                    }
                    else if (AttribID >= 4 && AttribID <= 8)//攻击
                    {
                        tempNum += aadc.animal_attack_para[1];
                    }
                    else if (AttribID >= 9 && AttribID <= 13)//防御
                    {
                        tempNum += aadc.animal_attack_para[2];
                    }
                    else if (AttribID == 29)//移速
                    {
                        tempNum += aadc.animal_attack_para[3];
                    }
                }
            }
        }

        return tempNum;
    }

    /*
    attrib id
    */
    public static float GetMonsterAttrib(MonsterInfo Mon, int AttribID)
    {
       // Combines the base value, the flat invasion bonus, the invasion multiplier and the
       // environment factor, in that order.
       float tempNum=GetMonsterBaseAttrib(Mon, AttribID);

       tempNum += HomeMonsterAddAttrib(Mon, AttribID);

       float tempPara = HomeMonsterAddAttribPara(Mon, AttribID);

       // A multiplier of 0 means none applies, so it is skipped instead of zeroing the value. For
       // example, 100 base + 20 flat × 1.5 = 180.
       if (tempPara > 0)
       {
           tempNum *= tempPara;
       }

       //0~33为环境影响值
       if (AttribID <= 33)
       {
           // Continuing the example, an environment sum of 0.1 turns 180 into 198. Ids 34 and 35
           // skip this step.
           tempNum *= (1 + EnvironmentEffectPara(Mon));
       }

       // The result is clamped to the row's attribute_min and attribute_max, so every id passed in
       // needs a role_attribute_def row.
       CSV.role_attribute_def rin = CSV.role_attribute_def.Get(AttribID);

       if (tempNum < rin.attribute_min)
       {
           tempNum = rin.attribute_min;
       }
       else if (tempNum > rin.attribute_max)
       {
           tempNum = rin.attribute_max;
       }

       return tempNum;
    }

    //开启boss强化
    /// <summary>
    /// 当玩家面板对应种族存在时直接替换
    /// </summary>
    public static void StrengthenBoss()
    {
        GameProperty gp = PlayerData.Me.GetGProperty();

        Dictionary<string, RaceInfo> rDic = PlayerData.Me.GetRaceDic();

        // BossStrengthDic maps an old race key string to a new race id. Each matching race entry
        // is moved to the new key and its ID is rewritten to match.
        foreach (string item in gp.functionAccess.BossStrengthDic.Keys)
        {
            if (rDic.ContainsKey(item))
            {
                rDic[""+gp.functionAccess.BossStrengthDic[item]] = rDic[item];

                rDic.Remove(item);

                rDic[""+gp.functionAccess.BossStrengthDic[item]].ID = gp.functionAccess.BossStrengthDic[item];
            }
        }
    }

    /// <summary>
    /// Returns the id that BossStrengthDic maps this id to, or the id itself when it has no
    /// mapping.
    /// </summary>
    public static int GetStrengthenMonsterID(int id)
    {
        GameProperty gp = PlayerData.Me.GetGProperty();

        if (gp.functionAccess.BossStrengthDic.ContainsKey(""+id))
        {
            return gp.functionAccess.BossStrengthDic["" + id];
        }

        return id;
    }
}
