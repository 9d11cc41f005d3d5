/*
 * Holds the player's items and writes them under PropList in a save JSON object.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 玩家道具背包
/// </summary>
public class Backpack
{
    public List<PropInfo> PropList = new List<PropInfo>();

    public void Save(JsonData json)
    {
        json["PropList"] = PropInfo.SaveList(PropList);
    }
}
