/*
 * Maps a fighting unit and an event to a row of the instance_event_desc table, then picks a random
 * line of text from that row. GetActionDesc is the entry point. By attacker code it asks
 * GetHeroActionID, GetPetFightActionID or GetMonsterActionID for a row ID. By description type it
 * draws one entry from that row's attack, being-attacked, dodge, success or fail array and formats
 * it with DescFormat.GetDesc. The hero and monster lookups first turn the event ID into an event
 * type through instance_event_def, with ID 0 meaning type 1. Every lookup returns the first
 * matching row in the table's enumeration order, or 0 when none matches.
 */
using UnityEngine;
using System.Collections.Generic;
using CSV;

/// <summary>
/// Holds only static lookups; none of them reads the component's own state.
/// </summary>
public class EventActionDesc : MonoBehaviour {
      
    /// <summary>
    /// 获取玩家随机攻击动作的编号IDinstance_event_desc
    /// </summary>
    /// <param name="EventID"></param>
    /// <returns></returns>
    public static int GetHeroFightActionID(int EventID)
    {
        // Event ID 0 skips the definition lookup and falls back to type 1, the type
        // GetHeroActionID routes to this fight lookup.
        int EventType = 1;
        if (EventID != 0)
        {
            // The event definition's event_type decides which rows count as matches below.
            instance_event_def fightevent = instance_event_def.Get(EventID);
            EventType = fightevent.event_type;
        }

        HeroInfo hero = PlayerData.Me.GetHero();

        // Rows must be hero rows (target_type 1) of the event's type. A hero with an item in slot
        // 0 takes the first such row whatever its equipment field. A hero with an empty slot 0
        // skips rows until one has equipment 0.
        foreach (KeyValuePair<int, instance_event_desc> temp in instance_event_desc.ms_table)
        {
            if (temp.Value.target_type == 1 && temp.Value.event_desc_id == EventType)
            {
                // An empty slot holds an item of ID 0 (Hero.CreateHero), as the other checks of a slot read it.
                if (hero.EquipArray[0] != null && hero.EquipArray[0].ID != 0)
                {
                    return temp.Value.id;
                }
                else
                {
                    if (temp.Value.equipment == 0)
                    {
                        return temp.Value.id;
                    }
                }
            }
        }

        // 0 means no row matched; GetActionDesc passes it to instance_event_desc.Get and returns
        // an empty string if that gives null.
        return 0;
    }
       
    /// <summary>
    /// 获取玩家随机砍树动作的编号IDinstance_event_desc
    /// </summary>
    /// <param name="EventID"></param>
    /// <returns></returns>
    public static int GetHeroFellActionID(int EventID)
    {
        int EventType = 1;
        if (EventID != 0)
        {
            instance_event_def fightevent = instance_event_def.Get(EventID);
            EventType = fightevent.event_type;
        }

        HeroInfo hero = PlayerData.Me.GetHero();

        foreach (KeyValuePair<int, instance_event_desc> temp in instance_event_desc.ms_table)
        {
            if (temp.Value.target_type == 1 && temp.Value.event_desc_id == EventType)
            {
                // Same scan as the fight lookup, but slot 4 is tested, and only for null rather
                // than for an item of ID 0.
                if (hero.EquipArray[4] != null)//斧头::hero.EquipArray[4]
                {
                    return temp.Value.id;
                }
                else
                {
                    if (temp.Value.equipment == 0)
                    {
                        return temp.Value.id;
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// 获取玩家随机挖矿动作的编号IDinstance_event_desc
    /// </summary>
    /// <param name="EventID"></param>
    /// <returns></returns>
    public static int GetHeroDigActionID(int EventID)
    {
        int EventType = 1;
        if (EventID != 0)
        {
            instance_event_def fightevent = instance_event_def.Get(EventID);
            EventType = fightevent.event_type;
        }

        HeroInfo hero = PlayerData.Me.GetHero();

        foreach (KeyValuePair<int, instance_event_desc> temp in instance_event_desc.ms_table)
        {
            if (temp.Value.target_type == 1 && temp.Value.event_desc_id == EventType)
            {
                // Same pattern as the felling lookup, testing slot 5 for null.
                if (hero.EquipArray[5] != null)//镐头::hero.EquipArray[5]
                {
                    return temp.Value.id;
                }
                else
                {
                    if (temp.Value.equipment == 0)
                    {
                        return temp.Value.id;
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// 获取玩家随机采药动作的编号IDinstance_event_desc
    /// </summary>
    /// <param name="EventID"></param>
    /// <returns></returns>
    public static int GetHeroCollectActionID(int EventID)
    {
        int EventType = 1;
        if (EventID != 0)
        {
            instance_event_def fightevent = instance_event_def.Get(EventID);
            EventType = fightevent.event_type;
        }

        HeroInfo hero = PlayerData.Me.GetHero();

        foreach (KeyValuePair<int, instance_event_desc> temp in instance_event_desc.ms_table)
        {
            if (temp.Value.target_type == 1 && temp.Value.event_desc_id == EventType)
            {
                // Same pattern again, testing slot 6 for null.
                if (hero.EquipArray[6] != null)//镰刀::hero.EquipArray[6]
                {
                    return temp.Value.id;
                }
                else
                {
                    if (temp.Value.equipment == 0)
                    {
                        return temp.Value.id;
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// 获取玩家随机拾取动作的编号IDinstance_event_desc
    /// </summary>
    /// <param name="EventID"></param>
    /// <returns></returns>
    public static int GetHeroPickUpActionID(int EventID)
    {
        int EventType = 1;
        if (EventID != 0)
        {
            instance_event_def fightevent = instance_event_def.Get(EventID);
            EventType = fightevent.event_type;
        }

        HeroInfo hero = PlayerData.Me.GetHero();

        foreach (KeyValuePair<int, instance_event_desc> temp in instance_event_desc.ms_table)
        {
            // No equipment test here: the first hero row of the event's type is taken.
            if (temp.Value.target_type == 1 && temp.Value.event_desc_id == EventType)
            {
                return temp.Value.id;
            }
        }

        return 0;
    }

    /// <summary>
    /// 获取玩家随机动作的编号IDinstance_event_desc
    /// </summary>
    /// <param name="EventID"></param>
    /// <returns></returns>
    public static int GetHeroActionID(int EventID)
    {
        // Resolves the type once to choose a lookup; the chosen lookup resolves it again from the
        // same EventID.
        int EventType = 1;
        if (EventID != 0)
        {
            instance_event_def fightevent = instance_event_def.Get(EventID);
            EventType = fightevent.event_type;
        }

        if (EventType == 1)
        {
            return GetHeroFightActionID(EventID);
        }
        else if (EventType == 2)//砍树事件
        {
            return GetHeroFellActionID(EventID);
        }
        else if (EventType == 3)//挖矿事件
        {
            return GetHeroDigActionID(EventID);
        }
        else if (EventType == 4)//采药事件
        {
            return GetHeroCollectActionID(EventID);
        }
        else if (EventType == 5)//拾取采药事件
        {
            return GetHeroPickUpActionID(EventID);
        }
        // Types other than 1 to 5 get 0, which makes GetActionDesc return an empty string.
        return 0;
    }

    /// <summary>
    /// 获取宠物攻击动作编号instance_event_desc
    /// </summary>
    /// <returns></returns>
    public static int GetPetFightActionID()
    {
        // Pet rows (target_type 2) are matched by the pet's ID in action_target with no event
        // type, so a pet uses the same row in every event.
        int PetID = PlayerData.Me.GetHero().pet.ID;
        foreach (KeyValuePair<int, instance_event_desc> temp in instance_event_desc.ms_table)
        {
            if (temp.Value.target_type == 2 && temp.Value.action_target == PetID)
            {
                return temp.Value.id;
            }
        }
        return 0;
    }

    /// <summary>
    /// 获取怪物攻击动作编号instance_event_desc
    /// </summary>
    /// <param name="MonsterID"></param>
    /// <returns></returns>
    public static int GetMonsterActionID(int EventID,int MonsterID)
    {
        int EventType = 1;
        if (EventID != 0)
        {
            instance_event_def fightevent = instance_event_def.Get(EventID);
            EventType = fightevent.event_type;
        }

        foreach (KeyValuePair<int, instance_event_desc> temp in instance_event_desc.ms_table)
        {
            // Monster rows need all three: target_type 3, the monster's ID in action_target, and
            // the event's type.
            if (temp.Value.target_type == 3 && temp.Value.action_target == MonsterID && temp.Value.event_desc_id == EventType)
            {
                return temp.Value.id;
            }
        }
        return 0;
    }

    /// <summary>
    /// 获取动作描述
    /// </summary>
    /// <param name="FightUnit">攻击方</param>
    /// <param name="MonsterID">怪物ID</param>
    /// <param name="EventID">事件ID</param>
    /// <param name="DescType">动作类型</param>
    /// <returns></returns>
    public static string GetActionDesc(int FightUnit, int MonsterID, int EventID, int DescType)
    {
        int ActionID = 0;
        // FightUnit 1 is the hero, 2 the pet, 3 a monster; any other value leaves ActionID at 0.
        if (FightUnit == 1)
        {
            ActionID = GetHeroActionID(EventID);
        }
        else if (FightUnit == 2)
        {
            ActionID = GetPetFightActionID();
        }
        else if (FightUnit == 3)
        {
            ActionID = GetMonsterActionID(EventID, MonsterID);
        }

        string AttackStr = string.Empty;

        instance_event_desc actiondesc = instance_event_desc.Get(ActionID);
        if (actiondesc != null)
        {
            // DescType picks the array: 1 attack, 2 being attacked, 3 dodge, 4 success result, 5
            // fail result. Other values return the empty string.
            if (DescType == 1)
            {
                // The int overload of Random.Range excludes its upper bound, so an array of 3
                // entries gives index 0, 1 or 2 with equal chance.
                AttackStr = DescFormat.GetDesc(actiondesc.attack_action[Random.Range(0, actiondesc.attack_action.Length)]);
            }
            else if (DescType == 2)
            {
                AttackStr = DescFormat.GetDesc(actiondesc.being_attacked_action[Random.Range(0, actiondesc.being_attacked_action.Length)]);
            }
            else if (DescType == 3)
            {
                AttackStr = DescFormat.GetDesc(actiondesc.dodge_action[Random.Range(0, actiondesc.dodge_action.Length)]);
            }
            else if (DescType == 4)
            {
                AttackStr = DescFormat.GetDesc(actiondesc.success_result_desc[Random.Range(0, actiondesc.success_result_desc.Length)]);
            }
            else if (DescType == 5)
            {
                AttackStr = DescFormat.GetDesc(actiondesc.fail_result_desc[Random.Range(0, actiondesc.fail_result_desc.Length)]);
            }
        }

        return AttackStr;
    }
}
