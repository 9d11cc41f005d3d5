/*
 * Save writes all four fields into the given JsonData node, each under a key equal to its field
 * name, and keeps UpdateTime as a string.
 */
using LitJson;

/// <summary>
/// 资源地图上一只变异怪(instance_variation_def)的挑战次数
/// </summary>
public class ResourceMonsterInfo
{
    public int VariationID;
    public int FightNum;                //剩余挑战次数
    public string UpdateTime = "0";     //上次刷新的世界时间
    public bool IsPass;                 //已击败过

    public void Save(JsonData json)
    {
        json["VariationID"] = VariationID;
        json["FightNum"] = FightNum;
        json["UpdateTime"] = UpdateTime;
        json["IsPass"] = IsPass;
    }
}
