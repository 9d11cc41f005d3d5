/*
 * Computes passive talent skill effects for combat as static functions, each loading the
 * skill_passivity_def row for SkillID. Whether the player's BuySkillList contains the SkillID
 * decides between the base fields (trigger_type_rand, effect_para) and their _function
 * counterparts. The bool methods roll a trigger chance. The float methods mostly return attribute
 * 14 of a unit times effect_para[1] plus a FightRule matchup damage times effect_para[0].
 * FightUnit and DefendUnit pick the unit: 1 the hero, 2 the hero's pet, 3 the monster in mInfo. A
 * FightUnit code that a method does not branch on leaves its result at 0.
 */
using System;

/// <summary>
/// 天赋技能效果.
/// </summary>
public class SkillEffect : UnityEngine.MonoBehaviour
{
	/// <summary> 先打击攻击力效果判断 1000 抵挡住一次攻击 参数1 伤害比例</summary>
	public static bool SkillEffect_100 (int FightUnit, int DefendUnit, int SkillID)
	{
		CSV.skill_passivity_def effect = CSV.skill_passivity_def.Get (SkillID);
		// Random.Range with int arguments excludes the upper bound, so the roll is 1 to 9999 and
		// the threshold is a chance out of ten thousand. A threshold of 2500 succeeds on rolls 1
		// to 2499, and a threshold of 1 or less never triggers.
		var random = UnityEngine.Random.Range (1, 10000);
		// An owned skill uses trigger_type_rand_function as the threshold instead.
		if (!PlayerData.Me.GetGProperty ().BuySkillList.Contains (SkillID)) {
			if (random < effect.trigger_type_rand) {
				return true;
			}
		} else {
			if (random < effect.trigger_type_rand_function) {
				return true;
			}
		}
		return false;
	}

	///<summary> 先打击攻击力效果判断 1000 抵挡住一次攻击 参数1 伤害比例 </summary>
	public static float SkillEffect_100_Damage (int FightUnit, int DefendUnit, int SkillID)
	{
		CSV.skill_passivity_def effect = CSV.skill_passivity_def.Get (SkillID);
		var random = UnityEngine.Random.Range (1, 10000);
		if (!PlayerData.Me.GetGProperty ().BuySkillList.Contains (SkillID)) {
			// Returns the stored ratio unscaled, taken from effect_para or effect_para_function
			// depending on ownership.
			return effect.effect_para [0];
		} else {
			return effect.effect_para_function [0];
		}
	}

	/// <summary> 先打击伤害增益判断 1001  提高a%伤害+提高b%攻击 参数1（攻击伤害系数） 参数2（攻击攻击力系数） </summary>
	public static float SkillEffect_101 (MonsterInfo mInfo, int FightUnit, int DefendUnit, int SkillID)
	{
		CSV.skill_passivity_def effect = CSV.skill_passivity_def.Get (SkillID);
		float damage = 0;
		if (!PlayerData.Me.GetGProperty ().BuySkillList.Contains (SkillID)) {
			// Hero attacker example: attribute 14 of 100, effect_para[1] of 0.2,
			// HeroVsMonsterDamge of 50 and effect_para[0] of 0.5 give 100*0.2 + 50*0.5 = 45.
			if (FightUnit == 1) {
				damage = ((Hero.GetHeroAttrib (14) * effect.effect_para [1]) + (FightRule.HeroVsMonsterDamge (mInfo) * effect.effect_para [0]));
			} else if (FightUnit == 2) {
				// A pet attacker uses the pet's base attribute 14 from PetData and its damage
				// against the monster.
				damage = ((PetData.GetBaseAttrib (PlayerData.Me.GetHero ().pet.ID, 14) * effect.effect_para [1]) + (FightRule.PetVsMonsterDamge (mInfo, PlayerData.Me.GetHero ().pet) * effect.effect_para [0]));
			} else if (FightUnit == 3) {
				// A monster attacker scales its own attribute 14. The damage term follows the
				// defender: DefendUnit 1 uses monster-versus-hero damage, and any other value uses
				// monster-versus-pet damage against the hero's pet.
				damage = (Monster.GetMonsterAttrib (mInfo, 14) * effect.effect_para [1]);
				if (DefendUnit == 1) {
					damage += (FightRule.MonsterVsHeroDamge (mInfo) * effect.effect_para [0]);
				} else {
					damage += (FightRule.MonsterVsPetDamge (mInfo, PlayerData.Me.GetHero ().pet) * effect.effect_para [0]);
				}
			}

		} else {
			// Same formulas as the branch above, with the _function coefficients for an owned
			// skill.
			if (FightUnit == 1) {
				damage = ((Hero.GetHeroAttrib (14) * effect.effect_para_function [1]) + (FightRule.HeroVsMonsterDamge (mInfo) * effect.effect_para_function [0]));
			} else if (FightUnit == 2) {
				damage = ((PetData.GetBaseAttrib (PlayerData.Me.GetHero ().pet.ID, 14) * effect.effect_para_function [1]) + (FightRule.PetVsMonsterDamge (mInfo, PlayerData.Me.GetHero ().pet) * effect.effect_para_function [0]));
			} else if (FightUnit == 3) {
				damage = (Monster.GetMonsterAttrib (mInfo, 14) * effect.effect_para_function [1]);
				if (DefendUnit == 1) {
					damage += (FightRule.MonsterVsHeroDamge (mInfo) * effect.effect_para_function [0]);
				} else {
					damage += (FightRule.MonsterVsPetDamge (mInfo, PlayerData.Me.GetHero ().pet) * effect.effect_para_function [0]);
				}
			}
		}

		return damage;
	}

	/// <summary> 攻击后触发判断 1002 附加一次概率攻击 参数1 伤害比例 </summary>
	public static bool SkillEffect_102 (int FightUnit, int DefendUnit, int SkillID)
	{
		CSV.skill_passivity_def effect = CSV.skill_passivity_def.Get (SkillID);
		// Same one-in-ten-thousand roll as SkillEffect_100, with the same ownership switch of
		// threshold.
		var random = UnityEngine.Random.Range (1, 10000);
		if (!PlayerData.Me.GetGProperty ().BuySkillList.Contains (SkillID)) {
			if (random < effect.trigger_type_rand) {
				return true;
			}
		} else {
			if (random < effect.trigger_type_rand_function) {
				return true;
			}
		}
		return false;
	}

	/// <summary> 攻击后触发伤害增益判断 1003  万分之【触发概率】 附加(设自身攻击伤害*a)% +(设自身攻击*b)%伤害 参数1（攻击伤害系数） 参数2（攻击攻击力系数） </summary>
	public static float SkillEffect_103 (MonsterInfo mInfo, int FightUnit, int DefendUnit, int SkillID)
	{
		CSV.skill_passivity_def effect = CSV.skill_passivity_def.Get (SkillID);
		// Same computation as SkillEffect_101, for each unit and each ownership branch.
		float damage = 0;
		if (!PlayerData.Me.GetGProperty ().BuySkillList.Contains (SkillID)) {
			if (FightUnit == 1) {
				damage = ((Hero.GetHeroAttrib (14) * effect.effect_para [1]) + (FightRule.HeroVsMonsterDamge (mInfo) * effect.effect_para [0]));
			} else if (FightUnit == 2) {
				damage = ((PetData.GetBaseAttrib (PlayerData.Me.GetHero ().pet.ID, 14) * effect.effect_para [1]) + (FightRule.PetVsMonsterDamge (mInfo, PlayerData.Me.GetHero ().pet) * effect.effect_para [0]));
			} else if (FightUnit == 3) {
				damage = (Monster.GetMonsterAttrib (mInfo, 14) * effect.effect_para [1]);
				if (DefendUnit == 1) {
					damage += (FightRule.MonsterVsHeroDamge (mInfo) * effect.effect_para [0]);
				} else {
					damage += (FightRule.MonsterVsPetDamge (mInfo, PlayerData.Me.GetHero ().pet) * effect.effect_para [0]);
				}
			}

		} else {
			if (FightUnit == 1) {
				damage = ((Hero.GetHeroAttrib (14) * effect.effect_para_function [1]) + (FightRule.HeroVsMonsterDamge (mInfo) * effect.effect_para_function [0]));
			} else if (FightUnit == 2) {
				damage = ((PetData.GetBaseAttrib (PlayerData.Me.GetHero ().pet.ID, 14) * effect.effect_para_function [1]) + (FightRule.PetVsMonsterDamge (mInfo, PlayerData.Me.GetHero ().pet) * effect.effect_para_function [0]));
			} else if (FightUnit == 3) {
				damage = (Monster.GetMonsterAttrib (mInfo, 14) * effect.effect_para_function [1]);
				if (DefendUnit == 1) {
					damage += (FightRule.MonsterVsHeroDamge (mInfo) * effect.effect_para_function [0]);
				} else {
					damage += (FightRule.MonsterVsPetDamge (mInfo, PlayerData.Me.GetHero ().pet) * effect.effect_para_function [0]);
				}
			}
		}

		return damage;
	}

	/// <summary> 受到伤害判触发伤害降低判断 1004  受到伤害-(怪物攻击伤害*a)%-(怪物攻击*b)% 参数1（伤害系数） 参数2（攻击系数）  </summary>
	public static float SkillEffect_104 (MonsterInfo mInfo, int FightUnit, int DefendUnit, int SkillID)
	{
		CSV.skill_passivity_def effect = CSV.skill_passivity_def.Get (SkillID);
		float damage = 0;
		if (!PlayerData.Me.GetGProperty ().BuySkillList.Contains (SkillID)) {
			// The damage term here always uses MonsterVsHeroDamge whatever DefendUnit is, and only
			// the monster's attribute 14 is scaled. FightUnit is not read.
			damage = (Monster.GetMonsterAttrib (mInfo, 14) * effect.effect_para [1]);
			damage += (FightRule.MonsterVsHeroDamge (mInfo) * effect.effect_para [0]);
		} else {
			damage = (Monster.GetMonsterAttrib (mInfo, 14) * effect.effect_para_function [1]);
			damage += (FightRule.MonsterVsHeroDamge (mInfo) * effect.effect_para_function [0]);
		}

		return damage;
	}

	/// <summary> 主角当攻击英雄时触发伤害降低判断 1005 受到伤害-(怪物攻击伤害*a)%-(怪物攻击*b)% 参数1（伤害系数） 参数2（攻击系数） </summary>
	public static float SkillEffect_105 (MonsterInfo mInfo, int FightUnit, int DefendUnit, int SkillID)
	{
		float damage = 0;
		// Only a hero defender (DefendUnit 1) gets a value. Any other defender returns 0 without
		// loading the skill row.
		if (DefendUnit == 1) {
			CSV.skill_passivity_def effect = CSV.skill_passivity_def.Get (SkillID);
			if (!PlayerData.Me.GetGProperty ().BuySkillList.Contains (SkillID)) {
				damage = (Monster.GetMonsterAttrib (mInfo, 14) * effect.effect_para [1]);
				damage += (FightRule.MonsterVsHeroDamge (mInfo) * effect.effect_para [0]);
			} else {
				damage = (Monster.GetMonsterAttrib (mInfo, 14) * effect.effect_para_function [1]);
				damage += (FightRule.MonsterVsHeroDamge (mInfo) * effect.effect_para_function [0]);
			}
		}
		return damage;
	}

	/// <summary> 宠物当攻击英雄时触发伤害降低判断 1006 受到伤害-(怪物攻击伤害*a)%-(怪物攻击*b)% 参数1（伤害系数） 参数2（攻击系数） </summary>
	public static float SkillEffect_106 (MonsterInfo mInfo, int FightUnit, int DefendUnit, int SkillID)
	{
		float damage = 0;
		// Only a pet defender (DefendUnit 2) gets a value, built from the monster's attribute 14
		// and its damage against the hero's current pet. Other codes return 0.
		if (DefendUnit == 2) {
			CSV.skill_passivity_def effect = CSV.skill_passivity_def.Get (SkillID);
			if (!PlayerData.Me.GetGProperty ().BuySkillList.Contains (SkillID)) {
				damage = (Monster.GetMonsterAttrib (mInfo, 14) * effect.effect_para [1]);
				damage += (FightRule.MonsterVsPetDamge (mInfo, PlayerData.Me.GetHero ().pet) * effect.effect_para [0]);
			} else {
				damage = (Monster.GetMonsterAttrib (mInfo, 14) * effect.effect_para_function [1]);
				damage += (FightRule.MonsterVsPetDamge (mInfo, PlayerData.Me.GetHero ().pet) * effect.effect_para_function [0]);
			}
		}
		return damage;
	}

	/// <summary> 主角当受到攻击时触发进行反击判断 1007 主角反击 参数1（伤害系数） 参数2（攻击系数） </summary>
	public static float SkillEffect_107 (MonsterInfo mInfo, int FightUnit, int DefendUnit, int SkillID)
	{
		float damage = 0;
		// Only a hero attacker (FightUnit 1) produces a counterattack amount from the hero's
		// attribute 14 and hero-versus-monster damage. Other codes return 0.
		if (FightUnit == 1) {
			CSV.skill_passivity_def effect = CSV.skill_passivity_def.Get (SkillID);
			if (!PlayerData.Me.GetGProperty ().BuySkillList.Contains (SkillID)) {
				damage = (Hero.GetHeroAttrib (14) * effect.effect_para [1]);
				damage += (FightRule.HeroVsMonsterDamge (mInfo) * effect.effect_para [0]);
			} else {
				damage = (Hero.GetHeroAttrib (14) * effect.effect_para_function [1]);
				damage += (FightRule.HeroVsMonsterDamge (mInfo) * effect.effect_para_function [0]);
			}

		}

		return damage;
	}

	/// <summary> 宠物当受到攻击时触发进行反击判断 1008 主角反击 参数1（伤害系数） 参数2（攻击系数） </summary>
	public static float SkillEffect_108 (MonsterInfo mInfo, int FightUnit, int DefendUnit, int SkillID)
	{
		float damage = 0;
		// Only a pet attacker (FightUnit 2) produces an amount from the pet's base attribute 14
		// and its damage against the monster. Other codes return 0.
		if (FightUnit == 2) {
			CSV.skill_passivity_def effect = CSV.skill_passivity_def.Get (SkillID);
			if (!PlayerData.Me.GetGProperty ().BuySkillList.Contains (SkillID)) {
				damage = (PetData.GetBaseAttrib (PlayerData.Me.GetHero ().pet.ID, 14) * effect.effect_para [1]);
				damage += (FightRule.PetVsMonsterDamge (mInfo, PlayerData.Me.GetHero ().pet) * effect.effect_para [0]);
			} else {
				damage = (PetData.GetBaseAttrib (PlayerData.Me.GetHero ().pet.ID, 14) * effect.effect_para_function [1]);
				damage += (FightRule.PetVsMonsterDamge (mInfo, PlayerData.Me.GetHero ().pet) * effect.effect_para_function [0]);
			}

		}

		return damage;
	}

	/// <summary> 受到怪物攻击时触发伤害降低判断 1009   伤害降低[伤害降低值]%  参数1（伤害系数） 参数2（攻击系数）  </summary>
	public static float SkillEffect_109 (MonsterInfo mInfo, int FightUnit, int DefendUnit, int SkillID)
	{
		CSV.skill_passivity_def effect = CSV.skill_passivity_def.Get (SkillID);
		float damage = 0;
		if (!PlayerData.Me.GetGProperty ().BuySkillList.Contains (SkillID)) {
			// Unlike SkillEffect_104, the damage term follows the defender: DefendUnit 1 uses the
			// hero matchup and any other value the pet matchup.
			damage = (Monster.GetMonsterAttrib (mInfo, 14) * effect.effect_para [1]);
			if (DefendUnit == 1) {
				damage += (FightRule.MonsterVsHeroDamge (mInfo) * effect.effect_para [0]);
			} else {
				damage += (FightRule.MonsterVsPetDamge (mInfo, PlayerData.Me.GetHero ().pet) * effect.effect_para [0]);
			}
		} else {
			damage = (Monster.GetMonsterAttrib (mInfo, 14) * effect.effect_para_function [1]);
			if (DefendUnit == 1) {
				damage += (FightRule.MonsterVsHeroDamge (mInfo) * effect.effect_para_function [0]);
			} else {
				damage += (FightRule.MonsterVsPetDamge (mInfo, PlayerData.Me.GetHero ().pet) * effect.effect_para_function [0]);
			}
		}

		return damage;
	}

	/// <summary> 触发回血判断 1010  恢复玩家或宠物自身攻击和攻击伤害之和×[回血系数]%的生命值（计算公式：受到伤害*0.1） 参数1（伤害系数） 参数2（攻击系数）参数3（回血系数） </summary>
	public static float SkillEffect_110 (MonsterInfo mInfo, int FightUnit, int DefendUnit, int SkillID)
	{
		CSV.skill_passivity_def effect = CSV.skill_passivity_def.Get (SkillID);
		float damage = 0;
		if (!PlayerData.Me.GetGProperty ().BuySkillList.Contains (SkillID)) {
			if (FightUnit == 1) {
				// The weighted sum is multiplied by effect_para[2]. Attribute 14 of 100, matchup
				// damage of 50 and coefficients 0.5, 0.2 and 0.1 give (20 + 25) * 0.1 = 4.5.
				damage = ((Hero.GetHeroAttrib (14) * effect.effect_para [1]) + (FightRule.HeroVsMonsterDamge (mInfo) * effect.effect_para [0])) * effect.effect_para [2];
			} else if (FightUnit == 2) {
				damage = ((PetData.GetBaseAttrib (PlayerData.Me.GetHero ().pet.ID, 14) * effect.effect_para [1]) + (FightRule.PetVsMonsterDamge (mInfo, PlayerData.Me.GetHero ().pet) * effect.effect_para [0])) * effect.effect_para [2];
			} else if (FightUnit == 3) {
				damage = (Monster.GetMonsterAttrib (mInfo, 14) * effect.effect_para [1]);
				if (DefendUnit == 1) {
					damage += (FightRule.MonsterVsHeroDamge (mInfo) * effect.effect_para [0]);
				} else {
					damage += (FightRule.MonsterVsPetDamge (mInfo, PlayerData.Me.GetHero ().pet) * effect.effect_para [0]);
				}
				// For a monster, the sum is built in two steps and is scaled by effect_para[2]
				// only after the defender-dependent term has been added.
				damage *= effect.effect_para [2];
			}
		} else {
			if (FightUnit == 1) {
				damage = ((Hero.GetHeroAttrib (14) * effect.effect_para_function [1]) + (FightRule.HeroVsMonsterDamge (mInfo) * effect.effect_para_function [0])) * effect.effect_para_function [2];
			} else if (FightUnit == 2) {
				damage = ((PetData.GetBaseAttrib (PlayerData.Me.GetHero ().pet.ID, 14) * effect.effect_para_function [1]) + (FightRule.PetVsMonsterDamge (mInfo, PlayerData.Me.GetHero ().pet) * effect.effect_para_function [0])) * effect.effect_para_function [2];
			} else if (FightUnit == 3) {
				damage = (Monster.GetMonsterAttrib (mInfo, 14) * effect.effect_para_function [1]);
				if (DefendUnit == 1) {
					damage += (FightRule.MonsterVsHeroDamge (mInfo) * effect.effect_para_function [0]);
				} else {
					damage += (FightRule.MonsterVsPetDamge (mInfo, PlayerData.Me.GetHero ().pet) * effect.effect_para_function [0]);
				}
				damage *= effect.effect_para_function [2];
			}
		}
		return damage;
	}

	/// <summary> 主角击杀敌人时触发回血判断 1011  击杀怪物后，恢复自身生命上限×[回血系数] %的生命值（计算公式：怪物生命上限×0.1） 参数1（回血系数)  </summary>
	public static float SkillEffect_112 (MonsterInfo mInfo, int FightUnit, int DefendUnit, int SkillID)
	{
		float damage = 0;
		if (!PlayerData.Me.GetGProperty ().BuySkillList.Contains (SkillID)) {
			if (FightUnit == 1) {
				CSV.skill_passivity_def effect = CSV.skill_passivity_def.Get (SkillID);
				// A flat amount plus a scaled attribute, with no FightRule matchup damage.
				// effect_para[0] of 30, attribute 14 of 100 and effect_para[1] of 0.1 give 30 + 10
				// = 40.
				damage = effect.effect_para [0] + Hero.GetHeroAttrib (14) * effect.effect_para [1];
			} else if (FightUnit == 2) {
				CSV.skill_passivity_def effect = CSV.skill_passivity_def.Get (SkillID);
				damage = effect.effect_para [0] + PetData.GetBaseAttrib (PlayerData.Me.GetHero ().pet.ID, 14) * effect.effect_para [1];
			} else if (FightUnit == 3) {
				CSV.skill_passivity_def effect = CSV.skill_passivity_def.Get (SkillID);
				damage = effect.effect_para [0] + Monster.GetMonsterAttrib (mInfo, 14) * effect.effect_para [1];
			}
		} else {
			if (FightUnit == 1) {
				CSV.skill_passivity_def effect = CSV.skill_passivity_def.Get (SkillID);
				damage = effect.effect_para_function [0] + Hero.GetHeroAttrib (14) * effect.effect_para_function [1];
			} else if (FightUnit == 2) {
				CSV.skill_passivity_def effect = CSV.skill_passivity_def.Get (SkillID);
				damage = effect.effect_para_function [0] + PetData.GetBaseAttrib (PlayerData.Me.GetHero ().pet.ID, 14) * effect.effect_para_function [1];
			} else if (FightUnit == 3) {
				CSV.skill_passivity_def effect = CSV.skill_passivity_def.Get (SkillID);
				damage = effect.effect_para_function [0] + Monster.GetMonsterAttrib (mInfo, 14) * effect.effect_para_function [1];
			}
		}

		return damage;
	}

	/// <summary> 受到怪物攻击时触发闪避判断 1012  受到怪物攻击伤害降低100%  参数1（伤害降低系数） </summary>
	public static float SkillEffect_113 (MonsterInfo mInfo, int FightUnit, int DefendUnit, int SkillID)
	{
		float damage = 0;
		// Returns effect_para[0] or its _function value unchanged. mInfo, FightUnit and DefendUnit
		// are not read, so every matchup gets the same value.
		CSV.skill_passivity_def effect = CSV.skill_passivity_def.Get (SkillID);
		if (!PlayerData.Me.GetGProperty ().BuySkillList.Contains (SkillID)) {
			damage = effect.effect_para [0];
		} else {
			damage = effect.effect_para_function [0];
		}

		return damage;
	}
}
