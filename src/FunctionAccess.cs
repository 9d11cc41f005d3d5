/*
 * Holds the bonuses, limits and unlocks granted by purchased function permissions, and writes them
 * into a LitJson object. GameProperty.Save creates an object-typed JsonData, passes it to Save and
 * stores it under "functionAccess". Save writes one key per field, each spelled like its field.
 * Ints, floats and bools become JSON numbers and booleans, the dictionary becomes a nested object,
 * and int lists become arrays through GameProperty.IntArray.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 购买的功能权限(system_mall_authority_function_def)带来的加成
/// The damage bonuses are kept as float strings ("0" before any purchase), as their callers
/// float.Parse them; the other rates are floats and are saved as JSON numbers.
/// </summary>
public class FunctionAccess
{
    /// <summary>
    /// Boss IDs are kept as string keys, so Save can copy each pair straight into a JSON object,
    /// whose keys are strings.
    /// </summary>
    public Dictionary<string, int> BossStrengthDic = new Dictionary<string, int>(); //首领ID -> 强化等级
    public float MoveSpeed;                     //移动速度
    public int PetHouseLimit;                   //妖精大全上限
    /// <summary>
    /// Save writes the IDs in list order, and a repeated ID is written again.
    /// </summary>
    public List<int> InitialDropIDList = new List<int>();   //已发放的掉落
    public bool NondestructiveResurrection;     //无损复活
    public bool JuniorBlacksmith;
    public bool SeniorBlacksmith;
    public bool MasterCraftsman;
    public bool UnlockTurret;
    public bool Chick;
    public bool PetHate;
    public float CrystalPara;                   //水晶加成
    public float MasterArts;
    public float DrugArts;
    public bool Practice_makes_perfect;
    public float Dexterity;                     //灵巧(万分比)
    public float SleepPara;                     //睡眠加成
    public int CardLimit;                       //技能卡上限
    /// <summary>
    /// All limit fields start at 0 and are written as JSON integers.
    /// </summary>
    public int AddEquipType_1_LvLimit;
    public int AddEquipType_2_LvLimit;
    public int AddEquipType_3_LvLimit;
    public int AddEquipType_4_LvLimit;
    public int AddEquipType_1_AdvanceLimit;
    public int AddEquipType_2_AdvanceLimit;
    public int AddEquipType_3_AdvanceLimit;
    public int AddEquipType_4_AdvanceLimit;
    /// <summary>
    /// Starting at "0" rather than null means a never-bought bonus still saves as a parsable float
    /// string.
    /// </summary>
    public string AddEquipType_1_Damage = "0";
    public string AddEquipType_2_Damage = "0";
    public string AddEquipType_3_Damage = "0";
    public string AddEquipType_4_Damage = "0";
    public int AddPetType_1_LvLimit;
    public int AddPetType_2_LvLimit;
    public int AddPetType_3_LvLimit;
    public int AddPetType_1_AdvanceLimit;
    public int AddPetType_2_AdvanceLimit;
    public int AddPetType_3_AdvanceLimit;
    public string AddPetType_1_Damage = "0";
    public string AddPetType_2_Damage = "0";
    public string AddPetType_3_Damage = "0";
    public bool IsUnLockRescoureMap;            //资源地图解锁
    public List<int> UnLockResourceMonsterList = new List<int>();
    /// <summary>
    /// Starts as "0" and is saved as the same string, unparsed.
    /// </summary>
    public string AnimalInvasionTime = "0";     //"最小_最大"小时
    public bool IsBuyStrengthenAnimalInvasion;
    public bool IsBuyPiggyBankLvUp;

    /// <summary>
    /// Fills the caller's JsonData, which must accept string keys; any key already present is
    /// replaced with the current field value.
    /// </summary>
    public void Save(JsonData json)
    {
        // Typing the object first makes an empty BossStrengthDic save as {} instead of an untyped
        // value.
        JsonData dic = new JsonData();
        dic.SetJsonType(JsonType.Object);
        foreach (string key in BossStrengthDic.Keys)
        {
            // Each level becomes a JSON integer under its boss ID key, e.g. a level of 3 for boss
            // "101" saves as {"101": 3}.
            dic[key] = BossStrengthDic[key];
        }
        json["BossStrengthDic"] = dic;
        json["MoveSpeed"] = MoveSpeed;
        json["PetHouseLimit"] = PetHouseLimit;
        // IntArray builds a new array, so later changes to the list do not alter the saved JSON.
        json["InitialDropIDList"] = GameProperty.IntArray(InitialDropIDList);
        json["NondestructiveResurrection"] = NondestructiveResurrection;
        json["JuniorBlacksmith"] = JuniorBlacksmith;
        json["SeniorBlacksmith"] = SeniorBlacksmith;
        json["MasterCraftsman"] = MasterCraftsman;
        json["UnlockTurret"] = UnlockTurret;
        json["Chick"] = Chick;
        json["PetHate"] = PetHate;
        json["CrystalPara"] = CrystalPara;
        json["MasterArts"] = MasterArts;
        json["DrugArts"] = DrugArts;
        json["Practice_makes_perfect"] = Practice_makes_perfect;
        json["Dexterity"] = Dexterity;
        json["SleepPara"] = SleepPara;
        json["CardLimit"] = CardLimit;
        json["AddEquipType_1_LvLimit"] = AddEquipType_1_LvLimit;
        json["AddEquipType_2_LvLimit"] = AddEquipType_2_LvLimit;
        json["AddEquipType_3_LvLimit"] = AddEquipType_3_LvLimit;
        json["AddEquipType_4_LvLimit"] = AddEquipType_4_LvLimit;
        json["AddEquipType_1_AdvanceLimit"] = AddEquipType_1_AdvanceLimit;
        json["AddEquipType_2_AdvanceLimit"] = AddEquipType_2_AdvanceLimit;
        json["AddEquipType_3_AdvanceLimit"] = AddEquipType_3_AdvanceLimit;
        json["AddEquipType_4_AdvanceLimit"] = AddEquipType_4_AdvanceLimit;
        // Damage bonuses are written as JSON strings, not numbers, unlike the float rates above.
        json["AddEquipType_1_Damage"] = AddEquipType_1_Damage;
        json["AddEquipType_2_Damage"] = AddEquipType_2_Damage;
        json["AddEquipType_3_Damage"] = AddEquipType_3_Damage;
        json["AddEquipType_4_Damage"] = AddEquipType_4_Damage;
        json["AddPetType_1_LvLimit"] = AddPetType_1_LvLimit;
        json["AddPetType_2_LvLimit"] = AddPetType_2_LvLimit;
        json["AddPetType_3_LvLimit"] = AddPetType_3_LvLimit;
        json["AddPetType_1_AdvanceLimit"] = AddPetType_1_AdvanceLimit;
        json["AddPetType_2_AdvanceLimit"] = AddPetType_2_AdvanceLimit;
        json["AddPetType_3_AdvanceLimit"] = AddPetType_3_AdvanceLimit;
        json["AddPetType_1_Damage"] = AddPetType_1_Damage;
        json["AddPetType_2_Damage"] = AddPetType_2_Damage;
        json["AddPetType_3_Damage"] = AddPetType_3_Damage;
        json["IsUnLockRescoureMap"] = IsUnLockRescoureMap;
        json["UnLockResourceMonsterList"] = GameProperty.IntArray(UnLockResourceMonsterList);
        json["AnimalInvasionTime"] = AnimalInvasionTime;
        json["IsBuyStrengthenAnimalInvasion"] = IsBuyStrengthenAnimalInvasion;
        json["IsBuyPiggyBankLvUp"] = IsBuyPiggyBankLvUp;
    }
}
