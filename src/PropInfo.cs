using System.Collections.Generic;
using LitJson;

/// <summary>
/// 一件道具：类型(item_type_def)、ID、数量，装备另有耐久
/// </summary>
public class PropInfo
{
    public int Type;
    public int ID;
    public int Num;
    public int Durable;     //耐久

    public void Save(JsonData json)
    {
        json["Type"] = Type;
        json["ID"] = ID;
        json["Num"] = Num;
        json["Durable"] = Durable;
    }

    /// <summary>
    /// Writes the list in order, one object each; an empty list saves as [].
    /// </summary>
    internal static JsonData SaveList(List<PropInfo> list)
    {
        JsonData array = new JsonData();
        array.SetJsonType(JsonType.Array);
        foreach (PropInfo item in list)
        {
            JsonData data = new JsonData();
            data.SetJsonType(JsonType.Object);
            item.Save(data);
            array.Add(data);
        }
        return array;
    }
}
