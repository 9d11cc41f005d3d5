/*
 * Computes attribute values for defensive buildings from the building_def table.
 * GetDefendBuildAttrib picks one column by attribute ID, then adds a bonus from
 * GetHomeAdvanceAttrib. That bonus grows quadratically with the protection level from
 * StrengthenMoudle, but only for attributes the building lists as strengthenable.
 */
using UnityEngine;
using CSV;

public class DefendBuildModule : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Returns 0 when the protection level is 0 or below, or when AttribID is not in
    /// strengthen_attribute_id. Otherwise the three grade arrays, read at the first matching index,
    /// act as the coefficients.
    /// </summary>
    private static float GetHomeAdvanceAttrib(int BuildID, int AttribID)
    {
        HeroInfo ThisHero = PlayerData.Me.GetHero();
        building_def ThisDef = building_def.Get(BuildID);

        int BuildProtection = StrengthenMoudle.GetBuildProtection();

        //庇护等级
        if (BuildProtection > 0)
        {
            for (int i = 0; i < ThisDef.strengthen_attribute_id.Length; i++)
            {
                // With level L the bonus is L*L*value1 + L*value2 + value3. For example, L = 2
                // with values 1, 3 and 5 gives 4 + 6 + 5 = 15.
                if (AttribID == ThisDef.strengthen_attribute_id[i])
                {
                    //X2
                    return BuildProtection * BuildProtection * ThisDef.strengthen_attribute_grade_value1[i] + BuildProtection * ThisDef.strengthen_attribute_grade_value2[i] + ThisDef.strengthen_attribute_grade_value3[i];
                }
            }
        }

        return 0;
    }

    public static float GetDefendBuildAttrib(int BuildID, int AttribID)
    {

        // An ID outside 1 to 35 leaves the base at 0, so only the protection bonus can apply, and
        // that is 0 unless the ID is listed as strengthenable.
        float Result = 0;

        building_def ThisDef = building_def.Get(BuildID);

        // IDs 1 to 3 read hp, vigor and food; 4 to 8 the damage types; 9 to 13 the matching
        // defences; 17 to 25 the chance and power values; 26 to 28 the gathering levels; and 34
        // and 35 the home attack parameter and vision.
        switch (AttribID)
        {
            case 1:
                Result = ThisDef.hp;
                break;
            case 2:
                Result = ThisDef.vigor;
                break;
            case 3:
                Result = ThisDef.food;
                break;
            case 4:
                Result = ThisDef.harm;
                break;
            case 5:
                Result = ThisDef.fire;
                break;
            case 6:
                Result = ThisDef.thunder;
                break;
            case 7:
                Result = ThisDef.poison;
                break;
            case 8:
                Result = ThisDef.acid;
                break;
            case 9:
                Result = ThisDef.harm_defend;
                break;
            case 10:
                Result = ThisDef.fire_defend;
                break;
            case 11:
                Result = ThisDef.thunder_defend;
                break;
            case 12:
                Result = ThisDef.poison_defend;
                break;
            case 13:
                Result = ThisDef.acid_defend;
                break;
            case 14:
                Result = ThisDef.attack_speed;
                break;
            case 15:
                Result = ThisDef.accuracy;
                break;
            case 16:
                Result = ThisDef.shield;
                break;

            case 17:
                Result = ThisDef.double_hit_rand;
                break;
            case 18:
                Result = ThisDef.double_hit_power;
                break;
            case 19:
                Result = ThisDef.block_rand;
                break;
            case 20:
                Result = ThisDef.strike_back_rand;
                break;
            case 21:
                Result = ThisDef.strike_back_power;
                break;
            case 22:
                Result = ThisDef.defeat_rand;
                break;
            case 23:
                Result = ThisDef.crit_rand;
                break;
            case 24:
                Result = ThisDef.crit_power;
                break;
            case 25:
                Result = ThisDef.toughness_rand;
                break;
            case 26:
                Result = ThisDef.log_level;
                break;
            case 27:
                Result = ThisDef.dig_level;
                break;
            case 28:
                Result = ThisDef.collect_level;
                break;
            case 29:
                Result = ThisDef.move_speed;
                break;

            case 30:
                Result = ThisDef.rain_resis;
                break;
            case 31:
                Result = ThisDef.temp_resis;
                break;
            case 32:
                Result = ThisDef.inner_injury;
                break;
            case 33:
                Result = ThisDef.outer_injury;
                break;
            case 34:
                Result = ThisDef.home_attack_para;
                break;
            case 35:
                Result = ThisDef.home_attack_vision;
                break;
        }

        //建筑强化Buff
        Result += GetHomeAdvanceAttrib(BuildID, AttribID);
        // The result is the table column plus the protection bonus. For example, an hp of 200 with
        // a bonus of 15 returns 215.
        return Result;
    }
}
