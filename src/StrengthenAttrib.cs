/*
 * Save copies ID and the three level counters into the given JsonData node under their field
 * names, with no range checks.
 */
using LitJson;

/// <summary>
/// 一件装备、一只妖精或一座建筑的强化与进阶等级
/// </summary>
public class StrengthenAttrib
{
    public int ID;
    public int StrengthenLv;        //强化等级
    public int AdvancedLv;          //进阶等级
    public int PutMaterialNum;      //已放入的进阶材料数

    public void Save(JsonData json)
    {
        json["ID"] = ID;
        json["StrengthenLv"] = StrengthenLv;
        json["AdvancedLv"] = AdvancedLv;
        json["PutMaterialNum"] = PutMaterialNum;
    }
}
