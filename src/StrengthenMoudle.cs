/*
 * Provides enhancement records and level caps for three categories chosen by an int type: 1 uses
 * equipment data, 2 uses pet data and 3 uses the build/home data. GetStrengthenAttrib returns the
 * saved per-ID record from GameStrengthenInfo and creates it on demand. GetStrengthenLvMax and
 * GetAdvancedLvMax add bonuses from the player's functionAccess to caps from config tables.
 * GetBuildProtection reads build record "1" without creating it.
 */
using UnityEngine;

public class StrengthenMoudle : MonoBehaviour
{
	/// <summary>
	/// Records are keyed by the ID written as a decimal string, so ID 12 is stored under "12". A
	/// missing record is created with only ID set and stored before it is returned, so the call can
	/// change saved data. A type other than 1 to 3 returns null.
	/// </summary>
	public static StrengthenAttrib GetStrengthenAttrib(int type , int ID)
	{
		GameStrengthenInfo gameStrengthen = PlayerData.Me.GetGStrengthen();
		if(type == 1)
		{
			if(gameStrengthen.EquipStrengthenInfo.ContainsKey(""+ID))
			{
				return gameStrengthen.EquipStrengthenInfo[""+ID];
			}
			else
			{
				StrengthenAttrib strengthennew = new StrengthenAttrib();
				strengthennew.ID = ID;
				gameStrengthen.EquipStrengthenInfo[""+ID] = strengthennew;
				return gameStrengthen.EquipStrengthenInfo[""+ID];
			}
		}
		else if(type == 2)
		{
			if(gameStrengthen.PetStrengthenInfo.ContainsKey(""+ID))
			{
				return gameStrengthen.PetStrengthenInfo[""+ID];
			}
			else
			{
				StrengthenAttrib strengthennew = new StrengthenAttrib();
				strengthennew.ID = ID;
				gameStrengthen.PetStrengthenInfo[""+ID] = strengthennew;
				return gameStrengthen.PetStrengthenInfo[""+ID];
			}
		}
		else if(type == 3)
		{
			if(gameStrengthen.BuildStrengthenInfo.ContainsKey(""+ID))
			{
				return gameStrengthen.BuildStrengthenInfo[""+ID];
			}
			else
			{
				StrengthenAttrib strengthennew = new StrengthenAttrib();
				strengthennew.ID = ID;
				gameStrengthen.BuildStrengthenInfo[""+ID] = strengthennew;
				return gameStrengthen.BuildStrengthenInfo[""+ID];
			}
		}
		return null;
	}
	//获取强化回目前最大等级
	public static int GetStrengthenLvMax(int type , int ID)
	{
		// The cap is the table's strengthen_lv_max plus the functionAccess bonus for its
		// tabs_type. For example, an equipment row of tabs_type 2 with strengthen_lv_max 10 and
		// AddEquipType_2_LvLimit 5 gives 15. Equipment handles tabs_type 1 to 4 and pets 1 to 3;
		// any other tabs_type or type returns 0.
		GameProperty gameProperty = PlayerData.Me.GetGProperty();
		if(type == 1)//装备
		{
			CSV.equipment_strengthen_def EquipStrengthen = CSV.equipment_strengthen_def.Get(ID);

			if(EquipStrengthen.tabs_type == 1)
			{
				return EquipStrengthen.strengthen_lv_max + gameProperty.functionAccess.AddEquipType_1_LvLimit;
			}
			else if(EquipStrengthen.tabs_type == 2)
			{
				return EquipStrengthen.strengthen_lv_max + gameProperty.functionAccess.AddEquipType_2_LvLimit;
			}
			else if(EquipStrengthen.tabs_type == 3)
			{
				return EquipStrengthen.strengthen_lv_max + gameProperty.functionAccess.AddEquipType_3_LvLimit;
			}
			else if(EquipStrengthen.tabs_type == 4)
			{
				return EquipStrengthen.strengthen_lv_max + gameProperty.functionAccess.AddEquipType_4_LvLimit;
			}
		}
		else if(type == 2)//宠物
		{
			CSV.pet_strengthen_def PetStrengthen = CSV.pet_strengthen_def.Get(ID);
			if(PetStrengthen.tabs_type == 1)
			{
				return PetStrengthen.strengthen_lv_max + gameProperty.functionAccess.AddPetType_1_LvLimit;
			}
			else if(PetStrengthen.tabs_type == 2)
			{
				return PetStrengthen.strengthen_lv_max + gameProperty.functionAccess.AddPetType_2_LvLimit;
			}
			else if(PetStrengthen.tabs_type == 3)
			{
				return PetStrengthen.strengthen_lv_max + gameProperty.functionAccess.AddPetType_3_LvLimit;
			}
		}
		else if(type == 3)//家园
		{
			// For home, ID is unused; the cap comes from the current hero's role_def row.
			HeroInfo heroInfo = PlayerData.Me.GetHero();
			CSV.role_def RoleItem = CSV.role_def.Get(heroInfo.ID);

			return RoleItem.home_strengthen_lv_max;
		}
		return 0;
	}

	//获取強化到目前的最大等级
	public static int GetAdvancedLvMax(int type , int ID)
	{
		// Mirrors GetStrengthenLvMax but uses strengthen_grade_max and the AdvanceLimit bonuses,
		// with the same fallback to 0.
		HeroInfo heroInfo = PlayerData.Me.GetHero();
		GameProperty gameProperty = PlayerData.Me.GetGProperty();
		if(type == 1)//装备
		{
			CSV.equipment_strengthen_def EquipStrengthen = CSV.equipment_strengthen_def.Get(ID);
			
			if(EquipStrengthen.tabs_type == 1)
			{
				return EquipStrengthen.strengthen_grade_max + gameProperty.functionAccess.AddEquipType_1_AdvanceLimit;
			}
			else if(EquipStrengthen.tabs_type == 2)
			{
				return EquipStrengthen.strengthen_grade_max + gameProperty.functionAccess.AddEquipType_2_AdvanceLimit;
			}
			else if(EquipStrengthen.tabs_type == 3)
			{
				return EquipStrengthen.strengthen_grade_max + gameProperty.functionAccess.AddEquipType_3_AdvanceLimit;
			}
			else if(EquipStrengthen.tabs_type == 4)
			{
				return EquipStrengthen.strengthen_grade_max + gameProperty.functionAccess.AddEquipType_4_AdvanceLimit;
			}
		}
		else if(type == 2)//宠物
		{
			CSV.pet_strengthen_def PetStrengthen = CSV.pet_strengthen_def.Get(ID);
			if(PetStrengthen.tabs_type == 1)
			{
				return PetStrengthen.strengthen_grade_max + gameProperty.functionAccess.AddPetType_1_AdvanceLimit;
			}
			else if(PetStrengthen.tabs_type == 2)
			{
				return PetStrengthen.strengthen_grade_max + gameProperty.functionAccess.AddPetType_2_AdvanceLimit;
			}
			else if(PetStrengthen.tabs_type == 3)
			{
				return PetStrengthen.strengthen_grade_max + gameProperty.functionAccess.AddPetType_3_AdvanceLimit;
			}
		}
		else if(type == 3)//家园
		{			
			CSV.role_def RoleItem = CSV.role_def.Get(heroInfo.ID);
			return RoleItem.home_strengthen_grade_max;
		}
		return 0;
	}
	//得到家园的保护等级
	public static int GetBuildProtection()
	{
		// Returns AdvancedLv of build record "1", or 0 when that record does not exist yet, such
		// as before any GetStrengthenAttrib(3, 1) call.
		GameStrengthenInfo gameStrengthen = PlayerData.Me.GetGStrengthen();

		if( gameStrengthen.BuildStrengthenInfo.ContainsKey("1"))
		{
			StrengthenAttrib strengthenItem = gameStrengthen.BuildStrengthenInfo["1"];
			return strengthenItem.AdvancedLv;
		}
		return 0;
	}
}
