/*
 * Holds an output building's ID, level, last output time and unclaimed products, and writes them
 * into a LitJson object, nesting each PropInfo under its string key.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 产出建筑：等级、上次产出时间和未领取的产物(键为道具ID)
/// </summary>
public class OutputBuildInfo
{
    public int ID;
    public int Lv;
    public string LastGetTime = "0";    //上次产出的世界时间
    public Dictionary<string, PropInfo> PropList = new Dictionary<string, PropInfo>();

    public void Save(JsonData json)
    {
        json["ID"] = ID;
        json["Lv"] = Lv;
        json["LastGetTime"] = LastGetTime;
        // Typed first, so a building with no pending products saves them as {}.
        JsonData dic = new JsonData();
        dic.SetJsonType(JsonType.Object);
        foreach (string key in PropList.Keys)
        {
            JsonData data = new JsonData();
            data.SetJsonType(JsonType.Object);
            PropList[key].Save(data);
            dic[key] = data;
        }
        json["PropList"] = dic;
    }
}
