/*
 * Applies the effects of lost-land skills to the player's current LostLandInfo, and sums learned
 * effects for later use. Skill_Effect reads a skill's row from lostland_skill_def. For each entry
 * of effect_types it calls the matching private Skill_N handler with the parameter at the same
 * index, so the effect arrays must stay aligned. Most handlers change a counter on the shared
 * LostLandInfo, and the box handlers also refresh LostLandExplorePanel when it is open.
 * GetSkillEffect later walks SkillsLearnedList to turn one effect type into a percentage-style
 * total.
 */
using UnityEngine;
using System;
using UnityEngine.Networking;

public class LostLandSkillModule : MonoBehaviour {

    void Start()
    {
    }

    /// <summary>
    /// like逻辑：随时随地更改某个功能之前的状态
    /// 【indexes{1}<types{1}=1>    正整数】开出箱子时按箱子local id升级计数加1（local id一致的箱子，计数统一增加）
    /// </summary>
    private static void Skill_1(int BoxID)
    {
        LostLandInfo info = PlayerData.Me.GetThisLostLandInfo();
        // Box levels are keyed by the box ID as a string, the same key LostLandTrellisPanel reads
        // to choose an event level.
        if(info.BoxLvDic.ContainsKey(BoxID + ""))
        {
            info.BoxLvDic[BoxID + ""] = info.BoxLvDic[BoxID + ""] + 1;
            if(LostLandExplorePanel.Me != null)
            {
                LostLandExplorePanel.Me.UpdateBoxState(BoxID);
            }
        }
        else
        {
            // A box with no entry yet is stored as level 1, so its first upgrade moves it from the
            // implicit level 0 to 1.
            info.BoxLvDic[BoxID + ""] = 1;
            if (LostLandExplorePanel.Me != null)
            {
                LostLandExplorePanel.Me.UpdateBoxState(BoxID);
            }
        }
    }

    /// <summary>
    ///like逻辑：解锁某个格子
    /// 【indexes{1}<types{1}=2>    正整数】开启箱子时，解锁指定箱子格子（指定格子local id，会将相对应的1格子内容解锁，而非全部）
    /// </summary>
    private static void Skill_2(int BoxID)
    {
        LostLandInfo info = PlayerData.Me.GetThisLostLandInfo();
        // Adding a box that is already unlocked changes nothing and skips the panel refresh.
        if(!info.UnLockBox.Contains(BoxID))
        {
            info.UnLockBox.Add(BoxID);
            if(LostLandExplorePanel.Me != null)
            {
                LostLandExplorePanel.Me.UpdateBoxState(BoxID);
            }
        }
    }

    /// <summary>
    ///like逻辑：迷雾扫描额外掉落次数
    /// 【indexes{1}<types{1}=3>    正整数】移动至黄昏区域时，掉落次数提升指定千分比
    /// </summary>
    private static void Skill_3(int para)
    {
        LostLandInfo info = PlayerData.Me.GetThisLostLandInfo();
        // The parameter is scaled by 100 before it is stored; a parameter of 5 adds 500.
        info.SecondDropPara += para * 100;
    }

    /// <summary>
    ///like逻辑：增加玩家属性
    /// 【indexes{1}<types{1}=4>    正整数  格式为attrib_id;target】更改指定英雄属性（如为扫描地图解锁的能力，有效值为attrib_id=29）
    /// </summary>
    private static void Skill_4(int para1,float para2)
    {
        Hero.ChangeAttrib(para1, para2);
    }

    /// <summary>
    ///like逻辑：移动时间与步行的时间
    /// 【indexes{1}<types{1}=5>    正整数】移动至黄昏区域时，移动时间减少
    /// </summary>
    private static void Skill_5(int para)
    {
        LostLandInfo info = PlayerData.Me.GetThisLostLandInfo();
        info.MoveSpeed -= para;
        // Lowering MoveSpeed is followed at once by ResetMoveSpeed so that the new value is put
        // into effect.
        LostLandModule.ResetMoveSpeed();
    }

    /// <summary>
    ///like逻辑：探索消耗的资源
    /// 【indexes{1}<types{1}=6>    正整数】移动至黄昏区域时，资源消耗减少
    /// </summary>
    private static void Skill_6(int para)
    {
        LostLandInfo info = PlayerData.Me.GetThisLostLandInfo();
        info.ResourceExpendsSpeed -= para;
    }

    /// <summary>
    ///like逻辑：触发探索点中心舞台事件概率
    /// 【indexes{1}<types{1}=7>    大于0为增加小于0为减少】修改探索点出现事件概率，修改值/10000作为系数，乘以地图基础系数，再乘以99 / 100即为事件概率
    /// </summary>
    private static void Skill_7(int para)
    {
        LostLandInfo info = PlayerData.Me.GetThisLostLandInfo();
        info.QuestPointPara += para;
    }

    /// <summary>
    ///like逻辑：增加资源获取硬上限
    /// 【indexes{1}<types{1}=8>    正整数】增加资源获取硬上限
    /// </summary>
    private static void Skill_8(int para)
    {
        LostLandInfo info = PlayerData.Me.GetThisLostLandInfo();
        info.AddResourceValueLimit += para;
    }

    /// <summary>
    ///技能效果触发（其中迷雾试探继承失落大陆地图累计资源，因此不单独计算效果 10 技能生效后探索阶段 不会进入10天了 ）
    /// </summary>
    public static void Skill_Effect(int skillID)
    {
        CSV.lostland_skill_def lostland_Skill_Def = CSV.lostland_skill_def.Get(skillID);
        // Parameters are read at index i of effect_paras1 and effect_paras2 and cast to int where
        // needed, so fractional values are truncated; types outside 1 to 9 fall through the switch
        // with no effect.
        for (int i = 0; i < lostland_Skill_Def.effect_types.Length; i++)
        {
            switch (lostland_Skill_Def.effect_types[i])
            {
                case 1:
                    Skill_1((int)lostland_Skill_Def.effect_paras1[i]);
                    break;
                case 2:
                    Skill_2((int)lostland_Skill_Def.effect_paras1[i]);
                    break;
                case 3:
                    Skill_3((int)lostland_Skill_Def.effect_paras1[i]);
                    break;
                case 4:
                    Skill_4((int)lostland_Skill_Def.effect_paras1[i], lostland_Skill_Def.effect_paras2[i]);
                    break;
                case 5:
                    Skill_5((int)lostland_Skill_Def.effect_paras1[i]);
                    break;
                case 6:
                    Skill_6((int)lostland_Skill_Def.effect_paras1[i]);
                    break;
                case 7:
                    Skill_7((int)lostland_Skill_Def.effect_paras1[i]);
                    break;
                case 8:
                    Skill_8((int)lostland_Skill_Def.effect_paras1[i]);
                    break;
                case 9:
                    // LostLandSkillPanel adds the skill to SkillsLearnedList only after calling
                    // this method, so the drop runs on the first learn and is skipped if the
                    // effect is applied again for a skill already learned.
                    if (!PlayerData.Me.GetThisLostLandInfo().SkillsLearnedList.Contains(skillID))
                    {
                        LostLandModule.LostLandDrop((int)lostland_Skill_Def.effect_paras1[i]);
                    }
                    break;
            }
        }
    }

    /// <summary>
    ///计算某意义的技能作用总和（may_use_id字段规定有意义的技能）
    /// </summary>
    public static float GetSkillEffect(int effectType)
    {
        LostLandInfo info = PlayerData.Me.GetThisLostLandInfo();
        float ret = 0;
        for (int i = 0; i < info.SkillsLearnedList.Count; i++)
        {
            CSV.lostland_skill_def skillDef = CSV.lostland_skill_def.Get(info.SkillsLearnedList[i]);
            for (int j = 0; j < skillDef.effect_types.Length; j++)
            {
                if (skillDef.effect_types[j] == effectType) 
                {
                    // An entry counts when its effect_paras2 is 1, or when the skill's map_id
                    // matches the current map.
                    if (skillDef.effect_paras2[j] == 1 || skillDef.map_id == info.MapID) 
                    {
                        ret += skillDef.effect_paras1[j];
                    }
                }
            }
        }
        // 消耗和房间数特殊计算方式
        if (effectType != 7) 
        {
            ret = 100 - ret;
        }
        else 
        {
            ret = 100 + ret;
        }
        return ret;
    }
	// Update is called once per frame
	void Update () {
	}
}
