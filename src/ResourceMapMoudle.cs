/*
 * Keeps two resource maps and their special monsters on refresh timers. Each entry stores its last
 * update as world time held in a string. Once the gap exceeds renew_time × 3600, the map's entry
 * count or the monster's fight count goes back to 1 and the stamp moves to now. PassReward grants
 * a map's one-time first reward and its normal reward, then shows both together.
 */
using UnityEngine;
using System.Collections.Generic;
using CSV;
using Logic;

public class ResourceMapMoudle : MonoBehaviour
{
    /// <summary>
    /// 初始化特殊怪物
    /// </summary>
    public static void InitResourceMonster()
    {
        // Appends one entry per variation table row, each with one fight available and the current
        // world time. Existing entries are kept, so each call adds a full new set.
        List<ResourceMonsterInfo> monsterList = PlayerData.Me.GetResourceMonsterInfoList();
        WorldBaseInfo worldInfo = PlayerData.Me.GetWorldInfo();//获取游戏世界

        foreach (var item in instance_variation_def.ms_table)
        {
            ResourceMonsterInfo monsterInfo = new ResourceMonsterInfo();
            monsterInfo.VariationID = item.Value.id;
            monsterInfo.UpdateTime = "" + worldInfo.TheWorldTimeLong;
            monsterInfo.FightNum = 1;
            monsterList.Add(monsterInfo);
        }
    }

    /// <summary>
    /// 刷新资源地图1
    /// </summary>
    public static void UpdateResourceMap_1()
    {
        HeroInfo HeroInfo = PlayerData.Me.GetHero();
        WorldBaseInfo worldInfo = PlayerData.Me.GetWorldInfo();//获取游戏世界
        instance_disorder_def def = CSV.instance_disorder_def.Get(1);
        ResourceMapInfo resourceMapInfo = PlayerData.Me.GetresourceMapInfo();

        // The map refreshes only while the hero is not on it, and only when the gap is strictly
        // greater: with renew_time 2, a gap of 7200 waits and 7201 refreshes. ClearSceneState then
        // resets its pass state and widgets.
        if (HeroInfo.MoveState.MapID != def.instance_id && worldInfo.TheWorldTimeLong - long.Parse(resourceMapInfo.Map_1_UpdateTime) > def.renew_time * 3600)
        {
            resourceMapInfo.Map_1_Num = 1;
            resourceMapInfo.Map_1_UpdateTime = "" + worldInfo.TheWorldTimeLong;
            ScenePassModule.ClearSceneState(def.instance_id);
        }
    }

    /// <summary>
    /// 刷新资源地图2
    /// </summary>
    public static void UpdateResourceMap_2()
    {
        HeroInfo HeroInfo = PlayerData.Me.GetHero();
        WorldBaseInfo worldInfo = PlayerData.Me.GetWorldInfo();//获取游戏世界
        instance_disorder_def def = CSV.instance_disorder_def.Get(2);
        ResourceMapInfo resourceMapInfo = PlayerData.Me.GetresourceMapInfo();

        // Same rule as map 1, using row 2 of the disorder table.
        if (HeroInfo.MoveState.MapID != def.instance_id && worldInfo.TheWorldTimeLong - long.Parse(resourceMapInfo.Map_2_UpdateTime) > def.renew_time * 3600)
        {
            resourceMapInfo.Map_2_Num = 1;
            resourceMapInfo.Map_2_UpdateTime = "" + worldInfo.TheWorldTimeLong;
            ScenePassModule.ClearSceneState(def.instance_id);
        }
    }

    /// <summary>
    /// 刷新资源地图怪物
    /// </summary>
    public static void UpdateRescourceMonster()
    {
        // No monster refresh happens while the fight event panel is open.
        if (!LoadPanel.PanelIsActive("FightEventPanel"))
        {
            List<ResourceMonsterInfo> monsterList = PlayerData.Me.GetResourceMonsterInfoList();
            WorldBaseInfo worldInfo = PlayerData.Me.GetWorldInfo();//获取游戏世界

            for (int i = 0; i < monsterList.Count; i++)
            {
                ResourceMonsterInfo monsterInfo = monsterList[i];
                instance_variation_def def = instance_variation_def.Get(monsterInfo.VariationID);
           
                // Each monster uses the renew_time of its own variation row, and UpdateTime must
                // hold numeric text or long.Parse throws.
                if (worldInfo.TheWorldTimeLong - long.Parse(monsterInfo.UpdateTime) > def.renew_time * 3600)
                {
                    monsterInfo.FightNum = 1;
                    monsterInfo.UpdateTime = "" + worldInfo.TheWorldTimeLong;
                }
            }
        }
    }

    /// <summary>
    /// 资源地图完成后的奖励
    /// </summary>
    public static void PassReward(int tabid)
    {
        List<string> listDrop = new List<string>();
        // tabid selects the disorder row; any value other than 1 is treated as map 2 for the
        // first-reward check.
        instance_disorder_def def = CSV.instance_disorder_def.Get(tabid);
        ResourceMapInfo resourceMapInfo = PlayerData.Me.GetresourceMapInfo();

        if (tabid == 1)
        {
            // The first drop applies only before IsPassMap_1 is set. SetSceneState sets that flag
            // after calling this method, so the first pass still receives it.
            if (!resourceMapInfo.IsPassMap_1)
            {
                List<string> tempList = DropModule.AnalysisDrop(def.first_drop);
                if (tempList != null)
                {
                    for (int i = 0; i < tempList.Count; i++)
                    {
                        // Each drop string is parsed by position: it is split on '|', and the text
                        // after '=' in parts 0, 1 and 2 gives type, ID and quantity. An entry
                        // shaped like a=2|b=15|c=3 grants type 2, ID 15, quantity 3.
                        string[] nature = tempList[i].Split('|');
                        int type = int.Parse(nature[0].Split('=')[1]);
                        int id = int.Parse(nature[1].Split('=')[1]);
                        int num = int.Parse(nature[2].Split('=')[1]);
                        DropModule.AddDropProp(type, id, num);
                    }
                    listDrop.AddRange(tempList);
                }
            }
        }
        else
        {
            if (!resourceMapInfo.IsPassMap_2)
            {
                List<string> tempList = DropModule.AnalysisDrop(def.first_drop);
                if (tempList != null)
                {
                    for (int i = 0; i < tempList.Count; i++)
                    {
                        string[] nature = tempList[i].Split('|');
                        int type = int.Parse(nature[0].Split('=')[1]);
                        int id = int.Parse(nature[1].Split('=')[1]);
                        int num = int.Parse(nature[2].Split('=')[1]);
                        DropModule.AddDropProp(type, id, num);
                    }
                    listDrop.AddRange(tempList);
                }
            }
        }

        

        // The normal drop is granted on every pass, and both lists are shown in one reward panel.
        List<string> listDrop2 = DropModule.AnalysisDrop(def.normal_drop);
        if (listDrop2 != null)
        {
            for (int i = 0; i < listDrop2.Count; i++)
            {
                string[] nature = listDrop2[i].Split('|');
                int type = int.Parse(nature[0].Split('=')[1]);
                int id = int.Parse(nature[1].Split('=')[1]);
                int num = int.Parse(nature[2].Split('=')[1]);
                DropModule.AddDropProp(type, id, num);
            }
            listDrop.AddRange(listDrop2);
        }

        LoadPanel.AddPanel("ShowRewardPanel");
        ShowRewardPanel.Me.Init(listDrop, false, false,true);
    }
}
