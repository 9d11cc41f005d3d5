/*
 * Holds strengthen levels for equipment, pets and buildings, plus output-building state, each
 * keyed by string ID, and writes them into a LitJson object. Save sends the three StrengthenAttrib
 * dictionaries through SaveDic. It builds the OutputBuildInfo object itself in the same way, since
 * that dictionary holds a different value type.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 强化信息，键为装备、妖精、建筑的ID
/// </summary>
public class GameStrengthenInfo
{
    public Dictionary<string, StrengthenAttrib> EquipStrengthenInfo = new Dictionary<string, StrengthenAttrib>();
    public Dictionary<string, StrengthenAttrib> PetStrengthenInfo = new Dictionary<string, StrengthenAttrib>();
    public Dictionary<string, StrengthenAttrib> BuildStrengthenInfo = new Dictionary<string, StrengthenAttrib>();
    public Dictionary<string, OutputBuildInfo> OutputBuildInfoDic = new Dictionary<string, OutputBuildInfo>();

    public void Save(JsonData json)
    {
        json["EquipStrengthenInfo"] = SaveDic(EquipStrengthenInfo);
        json["PetStrengthenInfo"] = SaveDic(PetStrengthenInfo);
        json["BuildStrengthenInfo"] = SaveDic(BuildStrengthenInfo);
        JsonData dic = new JsonData();
        dic.SetJsonType(JsonType.Object);
        foreach (string key in OutputBuildInfoDic.Keys)
        {
            JsonData data = new JsonData();
            data.SetJsonType(JsonType.Object);
            OutputBuildInfoDic[key].Save(data);
            dic[key] = data;
        }
        json["OutputBuildInfoDic"] = dic;
    }

    /// <summary>
    /// Returns a new JSON object with one nested object per key, each filled by the value's own
    /// Save; an empty dictionary gives {}.
    /// </summary>
    private static JsonData SaveDic(Dictionary<string, StrengthenAttrib> info)
    {
        JsonData dic = new JsonData();
        dic.SetJsonType(JsonType.Object);
        foreach (string key in info.Keys)
        {
            JsonData data = new JsonData();
            data.SetJsonType(JsonType.Object);
            info[key].Save(data);
            dic[key] = data;
        }
        return dic;
    }
}
