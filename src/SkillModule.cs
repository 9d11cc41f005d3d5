using UnityEngine;
using System;
using System.Collections.Generic;

public class SkillModule : MonoBehaviour
{

	/// <summary>
	/// 天赋技能是否触发.
	/// </summary>
	/// <returns><c>true</c>, if skill set up was ised, <c>false</c> otherwise.</returns>
	/// <param name="SkillID">Skill I.</param>
	public static bool IsSkillSetUp (int SkillID)
	{
		// disp_condition_type 2 means any condition suffices; every other value requires all
		// conditions. The parallel para arrays must be at least as long as disp_condition.
		CSV.skill_passivity_def skillInfo = CSV.skill_passivity_def.Get (SkillID);
		//检查条件是否触发了技能
		for (int i = 0; i < skillInfo.disp_condition.Length; i++) {
			var Tg_IsMeet = false;
			Tg_IsMeet = EventDispCondition.IsMeetCondition (skillInfo.disp_condition [i], skillInfo.disp_condition_para1 [i], skillInfo.disp_condition_para2 [i],
				skillInfo.disp_condition_para3 [i], skillInfo.disp_condition_para4 [i], skillInfo.disp_condition_para5 [i]);

			//如果是或则 只存在一个条件则直接触发
			if (skillInfo.disp_condition_type == 2) {
				if (Tg_IsMeet) {
					return true;
				}
			} else {
				if (!Tg_IsMeet) {
					return false;
				}
			}
		}

		//如果是或则遍历全部都没有符合条件
		if (skillInfo.disp_condition_type == 2) {
			// With no conditions at all, an any-of skill never triggers while an all-of skill
			// always does.
			return false;
		}

		return true;
	}

	/// <summary>
	/// 是否首位天赋效果
	/// </summary>
	/// <returns><c>true</c>, if go first skill was ised, <c>false</c> otherwise.</returns>
	/// <param name="SkillID">Skill I.</param>
	public static bool IsGoFirstSkill (int SkillID)
	{
		CSV.skill_passivity_def skillInfo = CSV.skill_passivity_def.Get (SkillID);
		// Effect ids treated as resolving first; this compares the base effect_id, not the
		// purchased variant.
		List<int> effectList = new List<int> () { 102, 111, 112, 113 };
		if (effectList.Contains (skillInfo.effect_id)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// 获取天赋技能效果.
	/// </summary>
	/// <returns>The skill effect I.</returns>
	/// <param name="SkillID">Skill I.</param>
	public static int GetSkillEffectID (int SkillID)
	{
		CSV.skill_passivity_def skillInfo = CSV.skill_passivity_def.Get (SkillID);
		// Purchased skills switch to the alternate effect id, so lookups by effect must go through
		// this method.
		if (!PlayerData.Me.GetGProperty ().BuySkillList.Contains (skillInfo.id)) {
			return skillInfo.effect_id;
		} else {
			return skillInfo.effect_id_function;
		}
	}

	/// <summary>
	/// 索引天赋技能是否触发效果.
	/// </summary>
	/// <returns><c>true</c>, if skill set up was ised, <c>false</c> otherwise.</returns>
	/// <param name="SkillID">Skill I.</param>
	public static int FindSkillByEffectID (List<int> SkillList, int EffectID)
	{
		// Returns the first matching skill in list order; 0 means none matched, so 0 must not be a
		// valid skill id.
		for (int i = 0; i < SkillList.Count; i++) {
			CSV.skill_passivity_def skillInfo = CSV.skill_passivity_def.Get (SkillList [i]);

			//检查条件是否触发了技能
			if (SkillModule.GetSkillEffectID (SkillList [i]) == EffectID) {
				return SkillList [i];
			}
		}

		return 0;
	}
}
