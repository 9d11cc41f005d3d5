/*
 * Grants timed production from output buildings. Each building's record keeps a level and the
 * world time of its last collection, stored as a string. UpdateOutput compares the elapsed world
 * time with the level's production period from the strengthen-function table and rolls up to three
 * material drops. It merges them into the building's own PropList through AddProp and returns the
 * gained amounts as text, keyed by building ID. CreateOutputBuild adds a building's record at
 * level 1.
 */
using System.Collections.Generic;
using UnityEngine;

public  class OutPutBuildModule  : MonoBehaviour
{
    /// <summary>
    /// Merges num of one material into the building's PropList, keyed by the ID as a string, and
    /// returns how much was actually added. A first grant creates the entry with the full num and
    /// returns it without checking MaxNum. Later grants search for an entry with both the same type
    /// and the same ID, and return 0 if none matches.
    /// </summary>
    private static int AddProp(OutputBuildInfo o,int type, int id, int num, int MaxNum)
    {
        int AddCunt = 0;
        if (!o.PropList.ContainsKey("" + id))
        {
            PropInfo prop = PropModule.CreatProp(type, id, num);
            o.PropList["" + id] = prop;
            return num;
        }
        foreach (PropInfo temProp in o.PropList.Values)
        {
            if (temProp.Type == type && temProp.ID == id)
            {
                temProp.Num+=num;
                AddCunt = num;
                if (temProp.Num > MaxNum)
                {
                    // Only the part below the cap counts: holding 8 and adding 5 with MaxNum 10
                    // gives Num 13, so AddCunt = 5 - (13 - 10) = 2 and Num is clamped to 10.
                    AddCunt = num - (temProp.Num - MaxNum);
                    temProp.Num = MaxNum;
                }
                break;
            }
        }


        return AddCunt;
    }

    /// <summary>
    /// 领取产出
    /// </summary>
    public static Dictionary<int, List<string>>  UpdateOutput()
    {
        Dictionary<int, List<string>> dic = new Dictionary<int, List<string>>();

        WorldBaseInfo world = PlayerData.Me.GetWorldInfo();
        GameStrengthenInfo gStrenthen = PlayerData.Me.GetGStrengthen();

        foreach (OutputBuildInfo build in gStrenthen.OutputBuildInfoDic.Values)
        {
            CSV.home_strengthen_function_def csv = CSV.home_strengthen_function_def.Get(build.ID);
            // A building produces only once its elapsed world time exceeds produce_time for its
            // level scaled by TimeSpeed, and the per-level arrays are indexed directly by Lv.
            // Buildings not yet due get no entry in the returned dictionary.
            if (world.TheWorldTimeLong - long.Parse(build.LastGetTime) > (csv.produce_time[build.Lv] * world.TimeSpeed))
            {
                List<string> l=new List<string>();
                // Unity's integer Random.Range excludes its upper bound, so the roll is 1 to 9999
                // and the drop happens when it is below the level's rand value; 5000 passes for
                // rolls 1 to 4999. Slots 2 and 3 repeat this with their own columns, and an ID of
                // 0 skips the slot.
                if (csv.produce_material_id_1 != 0 && Random.Range(1, 10000) < csv.produce_material_rand_1[build.Lv])
                {
                    int count = AddProp(build, csv.produce_material_type_1, csv.produce_material_id_1, csv.produce_material_num_1[build.Lv], csv.produce_material_num_max_1[build.Lv]);
                   
                    l.Add(PropModule.GetPropName(csv.produce_material_type_1, csv.produce_material_id_1)+"+"+count);
                }
              

                if (csv.produce_material_id_2 != 0 && Random.Range(1, 10000) < csv.produce_material_rand_2[build.Lv])
                {
                    int count = AddProp(build, csv.produce_material_type_2, csv.produce_material_id_2, csv.produce_material_num_2[build.Lv], csv.produce_material_num_max_2[build.Lv]);
                    l.Add(PropModule.GetPropName(csv.produce_material_type_2, csv.produce_material_id_2) + "+" + count);

                }

                if (csv.produce_material_id_3 != 0 && Random.Range(1, 10000) < csv.produce_material_rand_3[build.Lv])
                {
                    int  count=AddProp(build, csv.produce_material_type_3, csv.produce_material_id_3, csv.produce_material_num_3[build.Lv], csv.produce_material_num_max_3[build.Lv]);
                    l.Add(PropModule.GetPropName(csv.produce_material_type_3, csv.produce_material_id_3) + "+" + count);

                }
                dic[build.ID] = l;
                // The timer restarts at the current world time, so time beyond one period is not
                // carried into the next collection.
                build.LastGetTime = "" + world.TheWorldTimeLong;
            }

        }
        return dic;
       
        }
    /// <summary>
    /// 创建数据
    /// </summary>
    /// <param name="buildID"></param>
    public static void CreateOutputBuild(int buildID)
    {
        GameStrengthenInfo gStrenthen = PlayerData.Me.GetGStrengthen();
        // Repeated calls for the same ID leave the existing record untouched. A new record starts
        // at level 1 with its timer at the current world time, so its first output needs a full
        // period.
        if (!gStrenthen.OutputBuildInfoDic.ContainsKey("" + buildID))
        {
            OutputBuildInfo data = new OutputBuildInfo();
            data.ID = buildID;
            data.Lv = 1;
            data.LastGetTime = "" + PlayerData.Me.GetWorldInfo().TheWorldTimeLong;
            gStrenthen.OutputBuildInfoDic["" + buildID] = data;
        }
    }
}
