/*
 * Carries out one crafting attempt for a device_make recipe. It grants the crafted item, updates
 * the achievement, leaderboard and task bar counters, then charges materials, vigor and food. A
 * per-recipe counter in PlayerData's make-times dictionary gives a guaranteed equipment item once
 * it reaches device_make_security_times; otherwise a weighted roll out of 10000 picks at most one
 * target. Unlocks in GameProperty.functionAccess can switch the roll table, waive the materials,
 * or waive the vigor and food cost.
 */
using UnityEngine;
using System.Collections.Generic;
using CSV;

public class MakeProp : MonoBehaviour
{
    public static void ToMakeProp(int PropID)
    {
        Dictionary<string, int> ThisObj = PlayerData.Me.GetPropMakeTimesDic();

        GameProperty GP = PlayerData.Me.GetGProperty();

        CSV.device_make Info = CSV.device_make.Get(PropID);

        int[] TempArr;

        if (Info != null)
        {
            {
                // In the guaranteed branch the counter is reset only when the item is actually
                // created, so a null result leaves the counter at or above the threshold for the
                // next attempt.
                if (ThisObj.ContainsKey(string.Empty + PropID) && ThisObj[string.Empty + PropID] >= Info.device_make_security_times)
                {

                    PropInfo Prop = PropModule.CreatProp(102, Info.device_make_security_id, 1);

                    if (Prop != null)
                    {
                        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(364));
                        string Name = PropModule.GetPropName(102, Info.device_make_security_id) + "*" + 1;

                        CSV.equipment_def ThisProp = (CSV.equipment_def.Get(Info.device_make_security_id));

                        // Star 2 and star 3 equipment names get blue and red rich-text colour
                        // tags; other stars stay plain.
                        if (ThisProp.equip_star == 2)
                        {
                            Name = "<color=#17508a>" + Name + "</color>";
                        }
                        else if (ThisProp.equip_star == 3)
                        {
                            Name = "<color=#961212>" + Name + "</color>";
                        }

                        GameHintPanel.Me.InitSuspension(Name);

                        BackpackModule.PutInBackpack(Prop);

                        PlayerData.Me.GetGAchievement().MakeProp += 1;

                        //上传对应排行榜数据  来自制造物品
                        LeaderboardMoudle.SubmitMakePropScore(PlayerData.Me.GetGAchievement().MakeProp);

                        TaskbarModule.UpdateTaskbarState_Type3(102, Info.device_make_security_id, 1);

                        ThisObj[string.Empty + PropID] = 0;

                        //tds排行榜
                        ServicesDataMethod.Me.reportScore(rank_list_def.Get(3).rank_list_id, 1);
                    }
                }
                else
                {
                    // Rand falls in 0 to 9999, and each table entry is a weight. For example,
                    // weights 3000, 5000 and 2000 with Rand 6500 skip the first (6500 - 3000 =
                    // 3500) and pick the second, because 3500 < 5000.
                    int Rand = Random.Range(0, 10000);
                    // target_rand_pay5 is indexed in step with target_type, so it needs at least
                    // as many entries.
                    if (GP.functionAccess.JuniorBlacksmith)
                    {
                        TempArr = Info.target_rand_pay5;
                    }
                    else
                    {
                        TempArr = Info.target_rand;
                    }

                    //第几个目标物品
                    for (int i = 0; i < Info.target_type.Length; i++)
                    {
                        //当前概率内
                        if (Rand < TempArr[i])
                        {
                            int PropStack = 0;

                            if(CSV.item_type_def.Get(Info.target_type[i]) != null)
                            {
                                PropStack = CSV.item_type_def.Get(Info.target_type[i]).is_stack;
                            }

                            PropInfo Prop = PropModule.CreatProp(Info.target_type[i], Info.target_id[i], 1);
                            if (Prop != null)
                            {
                                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(364));
                                string Name = PropModule.GetPropName(Info.target_type[i], Info.target_id[i]) + "*" + 1;

                                if (Info.target_type[i] == 102)
                                {
                                    //增加制作次数
                                    if (ThisObj.ContainsKey(string.Empty + PropID))
                                    {
                                        // The counter rises only when the recipe already has an
                                        // entry in the dictionary; this method never creates one.
                                        ThisObj[string.Empty + PropID]++;
                                    }

                                    CSV.equipment_def ThisProp = (CSV.equipment_def.Get(Info.target_id[i]));

                                    if (ThisProp.equip_star == 2)
                                    {
                                        Name = "<color=#17508a>" + Name + "</color>";
                                    }
                                    else if (ThisProp.equip_star == 3)
                                    {
                                        Name = "<color=#961212>" + Name + "</color>";
                                        //清空制作次数
                                        if (ThisObj.ContainsKey(string.Empty + PropID))
                                        {
                                            // A star 3 result from the normal roll also resets the
                                            // counter, so the guarantee counts crafts made since
                                            // the last star 3 item.
                                            ThisObj[string.Empty + PropID] = 0;
                                        }
                                    }
                                }

                                GameHintPanel.Me.InitSuspension(Name);
                                BackpackModule.PutInBackpack(Prop);

                                PlayerData.Me.GetGAchievement().MakeProp += 1;

                                //上传对应排行榜数据  来自制造物品
                                LeaderboardMoudle.SubmitMakePropScore(PlayerData.Me.GetGAchievement().MakeProp);

                                TaskbarModule.UpdateTaskbarState_Type3(Info.target_type[i], Info.target_id[i], 1);

                                ServicesDataMethod.Me.reportScore(rank_list_def.Get(3).rank_list_id, 1);
                                // The loop stops after the first item granted, so one attempt
                                // yields at most one item.
                                break;
                            }
                        }
                        else
                        {
                            // Subtracting each missed weight makes the loop a cumulative pick. If
                            // the weights sum to less than 10000, a high roll misses every entry
                            // and no item is created, but the costs below are still charged.
                            Rand -= TempArr[i];
                        }
                    }
                }

                //扣除材料
                //设备属性加成 降低上次
                bool IsNeedMaterial = true;

                // Device types 4 and 5 use MasterArts, and types 2 and 3 use DrugArts, as the
                // chance to skip materials. Any other type always pays materials.
                int DeviceType = device_def.Get(Info.make_device).device_type;

                if (DeviceType == 4 || DeviceType == 5)
                {
                    // Integer Random.Range excludes 10000, so a MasterArts of 500 succeeds on 1 to
                    // 499, which is 499 of 9999 values.
                    if (Random.Range(1, 10000) < GP.functionAccess.MasterArts)
                    {
                        IsNeedMaterial = false;
                    }
                }
                else if (DeviceType == 2 || DeviceType == 3)
                {
                    if (Random.Range(1, 10000) < GP.functionAccess.DrugArts)
                    {
                        IsNeedMaterial = false;
                    }
                }


                //扣除材料
                if (IsNeedMaterial)
                {
                    // Each material's type, ID and count are read from parallel arrays at the same
                    // index.
                    for (int i = 0; i < Info.request_material_type.Length; i++)
                    {
                        BackpackModule.DeleteProp(Info.request_material_type[i], Info.request_material_id[i], Info.request_material_num[i]);
                    }
                }
                else
                {
                    if (DeviceType == 4 || DeviceType == 5)
                    {
                        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(377));
                    }
                    else if (DeviceType == 2 || DeviceType == 3)
                    {
                        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(378));
                    }
                }

                //扣除体力食物
                if (!GP.functionAccess.Practice_makes_perfect)
                {
                    // Practice_makes_perfect removes the vigor and food cost entirely; otherwise
                    // both are subtracted through Hero.
                    Hero.ChangeHeroVigor(-Info.request_vigor);
                    Hero.ChangeHeroFood(-Info.request_food);
                }
            }
        }
    }

}
