/*
 * Tracks which scenes and events the player has passed. A scene counts as passed when every event
 * in its mark_event list has been passed, or at once when the first mark_event entry is 0.
 * EventPass records events and re-checks the hero's current scene, and passing a resource map also
 * grants its reward and may reopen it. ClearSceneState undoes a scene's pass and resets its
 * widgets so the scene can be played again. Task bar states are refreshed after these changes.
 */
using UnityEngine;
using System.Collections.Generic;
using CSV;
using Logic;

public class ScenePassModule : MonoBehaviour {

    /// <summary>
    /// 事件通关后更新场景状态
    /// </summary>
    /// <param name="EventID"></param>
    public static void EventPass(int EventID)
    {
        // An event is recorded once. The scene check runs only when the event is new, but the type
        // 4 and type 7 task bar updates run on every call.
        List<int> PassEventID = PlayerData.Me.GetexplorationSchedule().PassEventID;
        if (!PassEventID.Contains(EventID))
        {
            PassEventID.Add(EventID);
            SetSceneState();
        }

        TaskbarModule.UpdateTaskbarState_Type4();
        TaskbarModule.UpdateTaskbarState_Type7();
 
    }

    /// <summary>
    /// 设置场景完成状态
    /// </summary>
    public static void SetSceneState()
    {
        // Works on the map the hero is on now rather than on a passed-in ID. SetSceneState(int)
        // below makes the same check for any scene, without the resource-map handling.
        HeroInfo Hero = PlayerData.Me.GetHero();
        List<int> PassSceneID = PlayerData.Me.GetexplorationSchedule().PassSceneID;
        List<int> PassEventID = PlayerData.Me.GetexplorationSchedule().PassEventID;
        instance_def def = instance_def.Get(Hero.MoveState.MapID);

        if (def != null)
        {
            if (!PassSceneID.Contains(Hero.MoveState.MapID))
            {
                // A first entry of 0 means no events are required; mark_event needs at least one
                // entry for this index to be read.
                if (def.mark_event[0] == 0)
                {
                    PassSceneID.Add(Hero.MoveState.MapID);
                }
                else
                {
                    bool isPass = true;
                    // Stops at the first listed event not yet passed.
                    for (int i = 0; i < def.mark_event.Length; i++)
                    {
                        if (!PassEventID.Contains(def.mark_event[i]))
                        {
                            isPass = false;
                             break;
                        }
                    }

                    if (isPass)
                    {
                        PassSceneID.Add(Hero.MoveState.MapID);
                        ResourceMapInfo resourceMapInfo = PlayerData.Me.GetresourceMapInfo();
                        WorldBaseInfo worldInfo = PlayerData.Me.GetWorldInfo();//获取游戏世界

                        // Passing resource map 1 calls PassReward(1) before IsPassMap_1 is set, so
                        // the first reward is still given. The entry count then drops to 0 and the
                        // pass counter rises.
                        if (Hero.MoveState.MapID == CSV.instance_disorder_def.Get(1).instance_id)
                        {
                            ResourceMapMoudle.PassReward(1);
                            resourceMapInfo.IsPassMap_1 = true;
                            resourceMapInfo.Map_1_Num = 0;
                            PlayerData.Me.GetexplorationSchedule().PassResourceMapTimes++;
                            TaskbarModule.UpdateTaskbarState_Type9();
                            CSV.instance_disorder_def def2 = CSV.instance_disorder_def.Get(1);
                            // If the refresh time has already gone by, the map reopens at once. It
                            // takes the current world time as its new update time.
                            if (worldInfo.TheWorldTimeLong - long.Parse(resourceMapInfo.Map_1_UpdateTime) > def2.renew_time * 3600)
                            {
                                resourceMapInfo.Map_1_Num = 1;
                                resourceMapInfo.Map_1_UpdateTime = worldInfo.TheWorldTimeLong.ToString();
                                ClearSceneState(def2.instance_id);
                            }
                        }
                        else if (Hero.MoveState.MapID == CSV.instance_disorder_def.Get(2).instance_id)
                        {
                            // Map 2 follows the same order of steps.
                            ResourceMapMoudle.PassReward(2);
                            PlayerData.Me.GetresourceMapInfo().IsPassMap_2 = true;
                            PlayerData.Me.GetresourceMapInfo().Map_2_Num = 0;
                            PlayerData.Me.GetexplorationSchedule().PassResourceMapTimes++;
                            TaskbarModule.UpdateTaskbarState_Type9();

                            CSV.instance_disorder_def def2 = CSV.instance_disorder_def.Get(2);
                            if (worldInfo.TheWorldTimeLong - long.Parse(resourceMapInfo.Map_2_UpdateTime) > def2.renew_time * 3600)
                            {
                                resourceMapInfo.Map_2_Num = 1;
                                // The mirror case: map 2 takes the current world time.
                                resourceMapInfo.Map_2_UpdateTime = worldInfo.TheWorldTimeLong.ToString();
                                ClearSceneState(def2.instance_id);
                            }
                        }  

                        // An existing scene map panel rebuilds its widgets for the newly passed
                        // scene.
                        if (SceneMapPanel.Me != null)
                        {
                            SceneMapPanel.Me.SetWidgetIDList();
                            SceneMapPanel.Me.InitWidgetList();
                        }

                        // Logs an analytics event whose name is the scene's description text plus
                        // a completion suffix.
                        TalkingDataMoudle.GameEventMonitor(DescFormat.GetDesc(def.instance_name) + "_完成");
                    }
                }
            }
        }

        // Runs whether or not anything changed.
        TaskbarModule.UpdateTaskbarState_Type2();
    }

    /// <summary>
    /// 清空场景完成状态
    /// </summary>
    public static void ClearSceneState(int MapID)
    {
        ResourceMapInfo resourceMapInfo = PlayerData.Me.GetresourceMapInfo();
        List<int> PassSceneID = PlayerData.Me.GetexplorationSchedule().PassSceneID;
        List<int> PassEventID = PlayerData.Me.GetexplorationSchedule().PassEventID;
        instance_def def = instance_def.Get(MapID);

        if (def != null)
        {
            // Removes the scene and each of its mark events from the pass lists so the scene can
            // be passed again. When the instance row is missing, only the steps after this block
            // run.
            if (PassSceneID.Contains(MapID))
            {
                PassSceneID.Remove(MapID);
            }

            for (int i = 0; i < def.mark_event.Length; i++)
            {
                if (PassEventID.Contains(def.mark_event[i]))
                {
                    PassEventID.Remove(def.mark_event[i]);
                }
            }
        }

        // A resource map gets one entry back.
        if (MapID == CSV.instance_disorder_def.Get(1).instance_id)
        {
            resourceMapInfo.Map_1_Num = 1;
        }
        else if (MapID == CSV.instance_disorder_def.Get(2).instance_id)
        {
            resourceMapInfo.Map_2_Num = 1;
        }

        //获得部件信息
        Dictionary<string, Dictionary<string, MapWidgetNature>> MapWidgetDic = PlayerData.Me.GetMapWidgetDic();
        // Each widget row for this map is created with its table position when absent, or reset
        // when present: marked unused, shop purchase counts cleared and level set to 0. Map and
        // widget IDs serve as dictionary keys in decimal text, so map 12 is key "12".
        foreach (var info in CSV.part_respond_event_def.ms_table)
        {
            if (info.Value.instance_id == MapID)
            {
                if (!MapWidgetDic.ContainsKey("" + info.Value.instance_id))
                {
                    MapWidgetDic["" + info.Value.instance_id] = new Dictionary<string, MapWidgetNature>();
                }

                if (!MapWidgetDic["" + info.Value.instance_id].ContainsKey("" + info.Value.id))
                {
                    MapWidgetNature nature = new MapWidgetNature();
                    nature.ID = info.Value.id;
                    nature.x = info.Value.instance_position_x;
                    nature.y = info.Value.instance_position_y;
                    MapWidgetDic["" + info.Value.instance_id]["" + info.Value.id] = nature;
                }
                else
                {
                    MapWidgetDic["" + info.Value.instance_id]["" + info.Value.id].IsUse = false;
                    MapWidgetDic["" + info.Value.instance_id]["" + info.Value.id].ShopBuyTimes.Clear();
                    MapWidgetDic["" + info.Value.instance_id]["" + info.Value.id].Lv = 0;
                }
            }
        }

        Dictionary<string, RaceInfo> RaceDic = PlayerData.Me.GetRaceDic();

        foreach (var item in CSV.instance_event_def.ms_table)
        {
            if (item.Value.instance_id == MapID)
            {
                // Events of happen type 2 on this map call AddRace for the strengthened form of
                // their target monster, and this happens again on each clear.
                if (item.Value.event_happen_type == 2)//强化怪物
                {
                    int MonsterID = Monster.GetStrengthenMonsterID(item.Value.event_target);
                    Monster.AddRace(MonsterID);
                }
            }
        }
 
    }

    public static void SetSceneState(int SceneID)
    {
        // Same pass test as the parameterless version for any scene ID, but passing here grants no
        // resource-map reward and sends no analytics event.
        List<int> PassSceneID = PlayerData.Me.GetexplorationSchedule().PassSceneID;
        List<int> PassEventID = PlayerData.Me.GetexplorationSchedule().PassEventID;
        instance_def def = instance_def.Get(SceneID);

        if (def != null)
        {
            if (!PassSceneID.Contains(SceneID))
            {
                if (def.mark_event[0] == 0)
                {
                    PassSceneID.Add(SceneID);
                }
                else
                {
                    bool isPass = true;
                    for (int i = 0; i < def.mark_event.Length; i++)
                    {
                        if (!PassEventID.Contains(def.mark_event[i]))
                        {
                            isPass = false;
                            break;
                        }
                    }

                    if (isPass)
                    {
                        PassSceneID.Add(SceneID);
                    }
                }
            }
        }

        TaskbarModule.UpdateTaskbarState_Type2();
    }
}
