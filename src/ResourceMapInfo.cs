/*
 * Holds the two resource maps' remaining counts, refresh times and pass flags, writing each under
 * its field name. Counts start at 1, and times are strings starting at "0".
 */
using LitJson;

/// <summary>
/// 两张资源地图的剩余次数与刷新时间
/// </summary>
public class ResourceMapInfo
{
    public int Map_1_Num = 1;   //剩余次数
    public string Map_1_UpdateTime = "0";
    public bool IsPassMap_1;
    public int Map_2_Num = 1;
    public string Map_2_UpdateTime = "0";
    public bool IsPassMap_2;

    public void Save(JsonData json)
    {
        json["Map_1_Num"] = Map_1_Num;
        json["Map_1_UpdateTime"] = Map_1_UpdateTime;
        json["IsPassMap_1"] = IsPassMap_1;
        json["Map_2_Num"] = Map_2_Num;
        json["Map_2_UpdateTime"] = Map_2_UpdateTime;
        json["IsPassMap_2"] = IsPassMap_2;
    }
}
