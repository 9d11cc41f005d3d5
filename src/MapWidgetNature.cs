/*
 * Holds one map widget's ID, position, level, use state and purchase counts per item, and writes
 * them into a LitJson object. Save nests ShopBuyTimes as string keys mapped to int counts, which
 * saves as {} when empty.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 地图指挥器(part_respond_event_def)的状态，存于 PlayerData.MapWidgetDic[地图ID][ID]
/// </summary>
public class MapWidgetNature
{
    public int ID;
    public int x;
    public int y;
    public int Lv;
    public bool IsUse;                  //已使用
    public string UseTime = "0";        //使用时的世界时间
    public Dictionary<string, int> ShopBuyTimes = new Dictionary<string, int>(); //商品ID -> 已购次数

    public void Save(JsonData json)
    {
        json["ID"] = ID;
        json["x"] = x;
        json["y"] = y;
        json["Lv"] = Lv;
        json["IsUse"] = IsUse;
        json["UseTime"] = UseTime;
        JsonData dic = new JsonData();
        dic.SetJsonType(JsonType.Object);
        foreach (string key in ShopBuyTimes.Keys)
        {
            // Counts are saved as JSON integers.
            dic[key] = ShopBuyTimes[key];
        }
        json["ShopBuyTimes"] = dic;
    }
}
