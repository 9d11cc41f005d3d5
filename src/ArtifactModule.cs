/*
 * Derives artifact stat bonuses and red-dot hints from the player's owned artifacts and the
 * artifact_def rows. Each public total (GetAttrib, GetEquipAttrib, GetPara, GetFightAttrib) walks
 * the owned artifacts and sums one per-artifact helper. Each helper scans that artifact's effect
 * slots, gates each slot through ConditionIsEnough, and builds a value from a fixed amount, a
 * level quadratic and an advance quadratic. It then multiplies that value by GetConditionPara and
 * clamps the multiplier at effect_max. The red-dot checks compare backpack counts against the
 * quadratic material costs for compose, level-up or advance.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArtifactModule : MonoBehaviour
{
    //条件配置表(用于判断神器能否获得对应属性)
    static bool ComparisonDate(float para1,float para2,float type)
    {
        // Picks the comparison by type: 1 means equality, 2 means para1 < para2 and 3 means para1
        // > para2. Any other type leaves the result false; for example, (3, 5, 2) is false and (3,
        // 5, 3) is true.
        bool result = false;
        if(type == 1)
        {
            if(para1 == para2)
            {
                result = true;
            }
        }
        else if(type == 2)
        {
            if(para1 < para2)
            {
                result = true;
            }
        }
        else if(type == 3)
        {
            if(para1 > para2)
            {
                result = true;
            }
        }
        return result;
    }
    //当前英雄的某个属性
    static bool Condition_1(int Para2, int Para3)
    {
        // Passes when the hero attribute Para2 is at least Para3. A value of 9.5 against Para3 =
        // 10 fails, because the int threshold is compared as a float.
        float EquipNum = Hero.GetHeroAttrib(Para2);
        if (EquipNum >= Para3)
        {
            return true;
        }
        return false;
    }
    //判断某个位置的的装备达到某个属性
    static bool Condition_2(int Para1,int Para2, int Para3)
    {
        // Makes the same at-least test as Condition_1, but reads attribute Para2 of the equipment
        // at position Para1 through PropModule.
        float EquipNum = PropModule.GetEquipAttrib(Para1, Para2);
        if (EquipNum >= Para3)
        {
            return true;
        }
        return false;
    }
    //每开服多少天,取整数
    static int Condition_3(int Para3)
    {
        long worldtimeLong = PlayerData.Me.GetWorldInfo().TheWorldTimeLong;
        // Both divisions are integer divisions, so partial periods are dropped. For example,
        // 200000 / 86400 = 2, and then 2 / Para3 with Para3 = 2 gives 1.
        long KaifuDay = worldtimeLong / 86400;
        int counts = (int)(KaifuDay / Para3);
        return  counts;
    }
    //每玩家累计占领多少个关卡,不足不计,-1代表所有的总累积
    static int Condition_4(int Para1, int Para3)
    {
        LostLandInfo thisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        int counts = 0;
        // If the box dictionary is empty, the count stays 0 and the result is 0 whatever Para1 is.
        if (thisLostLandInfo.ExploreBoxNumDic.Count > 0)
        {
            // A Para1 of -1 sums every world's count, and any other value reads only the entry
            // keyed by its string form. A missing key counts as 0.
            if(Para1 == -1)
            {
                foreach(int count in thisLostLandInfo.ExploreBoxNumDic.Values)
                {
                    counts += count;
                }
            }
            else
            {
                if (thisLostLandInfo.ExploreBoxNumDic.ContainsKey("" + Para1))
                {
                    counts = thisLostLandInfo.ExploreBoxNumDic["" + Para1];
                }
            }
        }
        // The integer division keeps only complete multiples of Para3. For example, counts of 3, 4
        // and 5 with Para1 = -1 and Para3 = 5 give 12 / 5 = 2.
        return counts / Para3;
    }
    //在某个世界累计消耗多少单位资源，不足不计
    static int Condition_5(int Para2, int Para3)
    {
        // The AllExpendsDic key is the string form of Para2. A missing key yields 0 rather than
        // throwing.
        if (PlayerData.Me.GetThisLostLandInfo().AllExpendsDic.ContainsKey("" + Para2))
        {
            int counts = PlayerData.Me.GetThisLostLandInfo().AllExpendsDic["" + Para2];
            return counts / Para3;
        }
        return 0;
    }
    //全身装备进阶星级 
    static int Condition_6(int Para3)
    {
        // Uses the sum of AdvanceLv over every owned artifact, counted in whole multiples of
        // Para3.
        int counts = GetArtifactStart();
        return counts / Para3;
    }
    //统计神器数量中蓝色个数
    static int Condition_7(int Para3)
    {
        // Counts owned artifacts whose def color is 2. Condition_8 does the same for color 3.
        int counts = GetColorArtifact(2);
        return counts / Para3;
    }
    //统计神器数量中紫色个数
    static int Condition_8(int Para3)
    {
        int counts = GetColorArtifact(3);
        return counts / Para3;
    }
    //统计全部神器数量
    static int Condition_9(int Para3)
    {
        // Counts dictionary entries, so each artifact ID counts once regardless of its Num.
        int counts = PlayerData.Me.GetArtifactBag().ArtifactDic.Count;
        return counts / Para3;
    }
    //统计海盗船资源
    static int Condition_10(int Para3)
    {
        int counts = LostLandModule.GetResourceValueLimit();
        return counts / Para3;
    }
    //查询道具数量是否满足条件
    static bool Condition_11(int Para1, int Para2, int Para3)
    {
        // Passes when the backpack count for prop type Para1 and ID Para2, as resolved by
        // BackpackModule.GetPropNum, is at least Para3.
        int counts = BackpackModule.GetPropNum(Para1, Para2);
        return counts >= Para3 ? true : false;
    }
    //判断某个神器进阶星级
    static bool Condition_12(int Para1, int Para2, int Para3)
    {
        ArtifactBag AB = PlayerData.Me.GetArtifactBag();
        // The gate fails if the player does not own artifact Para1.
        if (!AB.ArtifactDic.ContainsKey("" + Para1))
        {
            return false;
        }
        // Passes once the owned artifact's advance level reaches Para3.
        int AdvanceLv = AB.ArtifactDic["" + Para1].AdvanceLv;
        if (AdvanceLv >= Para3)
        {
            return true;
        }
        return false;
    }
    //在指定世界浪迹次数
    static int Condition_13(int Para1, int Para2, int Para3)
    {
        if (PlayerData.Me.GetThisLostLandInfo().WinBossTimes.ContainsKey("" + Para1))
        {
            // This is the only value condition that tolerates a Para3 of zero or less. In that
            // case it returns the raw win count instead of dividing it.
            if (Para3 > 0)
            {
                return PlayerData.Me.GetThisLostLandInfo().WinBossTimes["" + Para1] / Para3;
            }
            return PlayerData.Me.GetThisLostLandInfo().WinBossTimes["" + Para1];
        }
        return 0;
    }
    //是否拥有某个技能
    static bool Condition_14(int Para1, int Para2, int Para3)
    {
        // Passes when skill ID Para1 appears in the learned-skill list of the current lost-land
        // info.
        if (PlayerData.Me.GetThisLostLandInfo().SkillsLearnedList.Contains(Para1))
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Acts as a yes/no gate. Only condition IDs 1, 2, 11, 12 and 14 are actually tested, and any
    /// other ID, including 0 and the value-type IDs, returns true. Those other IDs then contribute
    /// through GetConditionPara instead.
    /// </summary>
    static bool ConditionIsEnough(int ConditionID,int Para1,int Para2,int Para3)
    {
        if (ConditionID == 1)
        {
           return Condition_1(Para2, Para3);
        }
        else if(ConditionID == 2)
        {
           return Condition_2(Para1, Para2, Para3);
        }
        else if (ConditionID == 11)
        {
            return Condition_11(Para1, Para2, Para3);
        }
        else if (ConditionID == 12)
        {
            return Condition_12(Para1, Para2, Para3);
        }
        else if (ConditionID == 14)
        {
            return Condition_14(Para1, Para2, Para3);
        }
        return true;
    }

    //条件参数
    public static int GetConditionPara(int ConditionID, int Para1, int Para2, int Para3)
    {
        // Returns the multiplier applied to an effect. Value-type IDs (3–10 and 13) return a
        // count. Every other ID returns 1, so gate-type conditions that passed ConditionIsEnough
        // apply the effect exactly once.
        if (ConditionID == 3)
        {
            return Condition_3(Para3);
        }
        else if (ConditionID == 4)
        {
            return Condition_4(Para1,Para3);
        }
        else if (ConditionID == 5)
        {
            return Condition_5(Para2, Para3);
        }
        else if (ConditionID == 6)
        {
            return  Condition_6(Para3);
        }
        else if (ConditionID == 7)
        {
            return Condition_7(Para3);
        }
        else if (ConditionID == 8)
        {
            return Condition_8(Para3);
        }
        else if (ConditionID == 9)
        {
            return Condition_9(Para3);
        }
        else if (ConditionID == 10)
        {
            return Condition_10(Para3);
        }
        else if (ConditionID == 13)
        {
            return Condition_13(Para1, Para2, Para3);
        }
        return 1;
    }
    //计算所有装备的进阶总属性
    public static float GetAttrib(int AttribID,int TargetType,int IsPercent)
    {
        // An artifact whose ID has no artifact_def row is skipped, and an empty bag returns 0.
        // GetEquipAttrib, GetPara and GetFightAttrib follow the same pattern with a different
        // per-artifact helper.
        ArtifactBag AB = PlayerData.Me.GetArtifactBag();
        float EquipNum = 0;
        if (AB.ArtifactDic.Count > 0)
        {
            foreach (ArtifactInfo info in AB.ArtifactDic.Values)
            {
                if (CSV.artifact_def.Get(info.ID) != null)
                {
                    EquipNum += GetArtifactAttrib(info, TargetType, AttribID, IsPercent);
                }
            }
        }
        return EquipNum;
    }
    //计算所有装备的穿戴效果属性数值
    public static float GetEquipAttrib(int EquipID, int AttribID, int IsPercent)
    {
        ArtifactBag AB = PlayerData.Me.GetArtifactBag();
        float EquipNum = 0;
        if (AB.ArtifactDic.Count > 0)
        {
            foreach (ArtifactInfo info in AB.ArtifactDic.Values)
            {
                if (CSV.artifact_def.Get(info.ID) != null)
                {
                    EquipNum += GetArtifactEquipAttrib(info, EquipID, AttribID, IsPercent);
                }
            }
        }
        return EquipNum;
    }
    //神器是否有某射击参数效果
    public static float GetPara(int effectType, int IsPercent)
    {
        ArtifactBag AB = PlayerData.Me.GetArtifactBag();
        float EquipNum = 0;
        if (AB.ArtifactDic.Count > 0)
        {
            foreach (ArtifactInfo info in AB.ArtifactDic.Values)
            {
                if (CSV.artifact_def.Get(info.ID) != null)
                {
                    // Unlike the other totals, this one is selected by effect type alone. It goes
                    // through GetArtifactResPara, which does not filter on effect_paras1 or
                    // effect_paras2.
                    EquipNum += GetArtifactResPara(info, effectType, IsPercent);
                }
            }
        }
        return EquipNum;
    }
    /// <summary>
    /// Sums effect slots of type 8 over the owned artifacts, matched by target type and attribute,
    /// in the same way GetAttrib does for type 1.
    /// </summary>
    public static float GetFightAttrib(int AttribID, int TargetType, int IsPercent)
    {
        ArtifactBag AB = PlayerData.Me.GetArtifactBag();
        float EquipNum = 0;
        if (AB.ArtifactDic.Count > 0)
        {
            foreach (ArtifactInfo info in AB.ArtifactDic.Values)
            {
                if (CSV.artifact_def.Get(info.ID) != null)
                {
                    EquipNum += GetArtifactFightAttrib(info, TargetType, AttribID, IsPercent);
                }
            }
        }

        return EquipNum;
    }


    //知道目标类型和类型索引和属性索引的情况下，计算神器总属性
    static float GetArtifactAttrib(ArtifactInfo artifactInfo, int TargetType, int AttribID, int IsPercent)
    {
        float EquipNum = 0;
        CSV.artifact_def artifactCSV = CSV.artifact_def.Get(artifactInfo.ID);
        if (artifactCSV != null)
        {
            // All per-slot arrays (effect_ids, effect_paras1..3, is_percent, the term_* arrays,
            // the effect_lv_* and effect_grade_* arrays, and effect_max) are read with the same
            // index i. They are therefore expected to have at least effect_ids.Length entries.
            for (int i = 0; i < artifactCSV.effect_ids.Length; i++)
            {
                if (artifactCSV.effect_ids[i] == 1)
                {
                    // A slot counts only when its target type, its attribute ID and its percent
                    // flag all match the request. Percent and flat bonuses are therefore summed
                    // separately.
                    if (artifactCSV.effect_paras1[i] == TargetType && artifactCSV.effect_paras2[i] == AttribID && IsPercent == artifactCSV.is_percent[i])
                    {
                        if (ConditionIsEnough(artifactCSV.term_ids[i], artifactCSV.term_paras1[i], artifactCSV.term_paras2[i], artifactCSV.term_paras3[i]))
                        {
                            //属性固定值
                            float EffectPara = artifactCSV.effect_paras3[i];
                            //强化属性值
                            EffectPara += StrengthPara(artifactInfo.ID, artifactInfo.Lv, artifactCSV.effect_lv_paras1[i], artifactCSV.effect_lv_paras2[i], artifactCSV.effect_lv_paras3[i]);
                            //进阶属性值
                            EffectPara += AdvancePara(artifactInfo.ID, artifactInfo.AdvanceLv, artifactCSV.effect_grade_paras1[i], artifactCSV.effect_grade_paras2[i], artifactCSV.effect_grade_paras3[i]);
                            //条件参数，如果条件是固定值则直接读取;如果是变数，则根据情况变化
                            float ConditionPara = GetConditionPara(artifactCSV.term_ids[i], artifactCSV.term_paras1[i], artifactCSV.term_paras2[i], artifactCSV.term_paras3[i]);
                            // The multiplier scales the per-slot value. For example, EffectPara 5
                            // with ConditionPara 3 adds 15; for gate-type conditions ConditionPara
                            // is 1, so the value adds once.
                            float addValue = EffectPara * ConditionPara;
                            //条件是变数、有效果加成上限的
                            if (artifactCSV.term_ids[i] != 0 && artifactCSV.effect_max[i] < ConditionPara)
                            {
                                // When the condition is non-zero and the count exceeds effect_max,
                                // the count is replaced by effect_max. For example, with
                                // EffectPara 5, ConditionPara 7 and effect_max 4, the slot adds 20
                                // instead of 35. A term ID of 0 is never capped.
                                addValue = artifactCSV.effect_max[i] * EffectPara;
                            }
                            EquipNum += addValue;
                           }
                    }
                }
            }
        }
        return EquipNum;
    }
    //知道装备位置和类型索引和属性索引的情况下，计算神器属性
    static float GetArtifactEquipAttrib(ArtifactInfo artifactInfo,int EquipID,int AttribID,int IsPercent)
    {
        float EquipNum = 0;
        CSV.artifact_def artifactCSV = CSV.artifact_def.Get(artifactInfo.ID);
        if (artifactCSV != null)
        {
            for (int i = 0; i < artifactCSV.effect_ids.Length; i++)
            {
                // Handles effect type 2, where effect_paras1 holds the equipment position to match
                // instead of a target type. The value computation is otherwise identical to
                // GetArtifactAttrib.
                if (artifactCSV.effect_ids[i] == 2)
                {
                    if (artifactCSV.effect_paras1[i] == EquipID && artifactCSV.effect_paras2[i] == AttribID && IsPercent == artifactCSV.is_percent[i])
                    {
                        if (ConditionIsEnough(artifactCSV.term_ids[i], artifactCSV.term_paras1[i], artifactCSV.term_paras2[i], artifactCSV.term_paras3[i]))
                        {
                            //属性固定值
                            float EffectPara = artifactCSV.effect_paras3[i];
                            //强化属性值
                            EffectPara += StrengthPara(artifactInfo.ID, artifactInfo.Lv, artifactCSV.effect_lv_paras1[i], artifactCSV.effect_lv_paras2[i], artifactCSV.effect_lv_paras3[i]);
                            //进阶属性值
                            EffectPara += AdvancePara(artifactInfo.ID, artifactInfo.AdvanceLv, artifactCSV.effect_grade_paras1[i], artifactCSV.effect_grade_paras2[i], artifactCSV.effect_grade_paras3[i]);
                            //条件参数，如果条件是固定值则直接读取;如果是变数，则根据情况变化
                            float ConditionPara = GetConditionPara(artifactCSV.term_ids[i], artifactCSV.term_paras1[i], artifactCSV.term_paras2[i], artifactCSV.term_paras3[i]);
                            float addValue = EffectPara * ConditionPara;
                            //条件是变数、有效果加成上限的
                            if (artifactCSV.term_ids[i] != 0 && artifactCSV.effect_max[i] < ConditionPara)
                            {
                                addValue = artifactCSV.effect_max[i] * EffectPara;
                            }
                            EquipNum += addValue;
                         }
                    }
                }
            }
        }
        return EquipNum;
    }
    //神器是否有某射击参数效果附加值
    static float GetArtifactResPara(ArtifactInfo artifactInfo, int effectType, int IsPercent)
    {
        float EquipNum = 0;
        CSV.artifact_def artifactCSV = CSV.artifact_def.Get(artifactInfo.ID);
        // The def row is not null-checked here, so callers must pass only artifacts that have a
        // row. GetPara checks this before calling.
        for (int i = 0; i < artifactCSV.effect_ids.Length; i++)
        {
            // A slot matches on effect type and percent flag only, so every slot of that type adds
            // to the total whatever its paras1 and paras2 are.
            if (artifactCSV.effect_ids[i] == effectType && IsPercent == artifactCSV.is_percent[i])
            {
                if (ConditionIsEnough(artifactCSV.term_ids[i], artifactCSV.term_paras1[i], artifactCSV.term_paras2[i], artifactCSV.term_paras3[i]))
                {
                    //属性固定值
                    float EffectPara = artifactCSV.effect_paras3[i];
                    //强化属性值
                    EffectPara += StrengthPara(artifactInfo.ID, artifactInfo.Lv, artifactCSV.effect_lv_paras1[i], artifactCSV.effect_lv_paras2[i], artifactCSV.effect_lv_paras3[i]);
                    //进阶属性值
                    EffectPara += AdvancePara(artifactInfo.ID, artifactInfo.AdvanceLv, artifactCSV.effect_grade_paras1[i], artifactCSV.effect_grade_paras2[i], artifactCSV.effect_grade_paras3[i]);
                    //条件参数，如果条件是固定值则直接读取;如果是变数，则根据情况变化
                    float ConditionPara = GetConditionPara(artifactCSV.term_ids[i],artifactCSV.term_paras1[i], artifactCSV.term_paras2[i], artifactCSV.term_paras3[i]);
                    float addValue = EffectPara * ConditionPara;
                    //条件是变数、有效果加成上限的
                    if (artifactCSV.term_ids[i] != 0 && artifactCSV.effect_max[i] < ConditionPara)
                    {
                        addValue = artifactCSV.effect_max[i] * EffectPara;
                    }
                    EquipNum += addValue;
                }
            }
        }
        return EquipNum;
    }

    //知道目标和属性格子的情况下，计算神器总属性
    static float GetArtifactFightAttrib(ArtifactInfo artifactInfo, int TargetType, int AttribID, int IsPercent)
    {
        float EquipNum = 0;
        CSV.artifact_def artifactCSV = CSV.artifact_def.Get(artifactInfo.ID);

        if (artifactCSV != null)
        {
            for (int i = 0; i < artifactCSV.effect_ids.Length; i++)
            {
                // Handles effect type 8. It uses the same target, attribute and percent filter and
                // the same capped multiplier as the type-1 helper.
                if (artifactCSV.effect_ids[i] == 8)
                {
                    if (artifactCSV.effect_paras1[i] == TargetType && artifactCSV.effect_paras2[i] == AttribID && IsPercent == artifactCSV.is_percent[i])
                    {
                        if (ConditionIsEnough(artifactCSV.term_ids[i], artifactCSV.term_paras1[i], artifactCSV.term_paras2[i], artifactCSV.term_paras3[i]))
                        {
                            //属性固定值
                            float EffectPara = artifactCSV.effect_paras3[i];
                            //强化属性值
                            EffectPara += StrengthPara(artifactInfo.ID, artifactInfo.Lv, artifactCSV.effect_lv_paras1[i], artifactCSV.effect_lv_paras2[i], artifactCSV.effect_lv_paras3[i]);
                            //进阶属性值
                            EffectPara += AdvancePara(artifactInfo.ID, artifactInfo.AdvanceLv, artifactCSV.effect_grade_paras1[i], artifactCSV.effect_grade_paras2[i], artifactCSV.effect_grade_paras3[i]);
                            //条件参数，如果条件是固定值则直接读取;如果是变数，则根据情况变化
                            float ConditionPara = GetConditionPara(artifactCSV.term_ids[i], artifactCSV.term_paras1[i], artifactCSV.term_paras2[i], artifactCSV.term_paras3[i]);
                            float addValue = EffectPara * ConditionPara;
                            //条件是变数、有效果加成上限的
                            if (artifactCSV.term_ids[i] != 0 && artifactCSV.effect_max[i] < ConditionPara)
                            {
                                addValue = artifactCSV.effect_max[i] * EffectPara;
                             }
                            EquipNum += addValue;
                           }
                    }
                }
            }
        }
        return EquipNum;
    }
   

    //强化加成属性
    public static float StrengthPara(int ArtifactID,int Lv,float para1,float para2,float para3)
    {
        CSV.artifact_def artifactCSV = CSV.artifact_def.Get(ArtifactID);
        float addShu = 0;
        // Computes para1·Lv² + para2·Lv + para3. For example, Lv 3 with paras (2, 1, 5) gives 18 +
        // 3 + 5 = 26. At Lv 0 only para3 remains.
        addShu = para1 * Lv * Lv + Lv * para2 + para3; 
        return addShu;
    }
    //进阶加成属性
    public static float AdvancePara(int ArtifactID, int Lv, float para1, float para2, float para3)
    {
        CSV.artifact_def artifactCSV = CSV.artifact_def.Get(ArtifactID);
        float addShu = 0;
        // Uses the same quadratic as StrengthPara, applied to the advance level.
        addShu = para1 * Lv * Lv + Lv * para2 + para3;
        return addShu;
    }
    //材料需求量配置表
    public static float MaterialNeedNum(int Lv, float para1, float para2, float para3)
    {
        // Computes the material cost with the same quadratic as the bonus curves.
        // GetMaterialIsEnough truncates the result to an int.
        return para1 * Lv * Lv + Lv * para2 + para3;
    }
    //获取材料是否足够
    static bool GetMaterialIsEnough(int ArtifactID, int Lv,string type)
    {
        // Starts as true and is only ever set to false, so an unrecognised type string reports
        // that enough material is available.
        bool IsEnough = true;
        CSV.artifact_def artifactCSV = CSV.artifact_def.Get(ArtifactID);
        if(type == "合成")
        {
            // Compose compares fragment_num against the backpack count of prop type 502 for this
            // artifact ID. Lv is not read on this branch.
            int needNum = artifactCSV.fragment_num;
            int materialNum = BackpackModule.GetPropNum(502, ArtifactID);//碎片数
            if (needNum > materialNum)
            {
                IsEnough = false;
            }
        }
        else if(type == "升级")
        {
            for (int i = 0; i < artifactCSV.lv_material_ids.Length; i++)
            {
                // The (int) cast truncates, so a cost of 7.9 is treated as 7.
                int NeedNum = (int)MaterialNeedNum(Lv, artifactCSV.lv_material_paras1[i], artifactCSV.lv_material_paras2[i], artifactCSV.lv_material_paras3[i]);
                int materialNum = BackpackModule.GetPropNum(artifactCSV.lv_material_types[i], artifactCSV.lv_material_ids[i]);
                if (NeedNum > materialNum)
                {
                    // Stops at the first material that falls short, because one shortfall already
                    // decides the result.
                    IsEnough = false;
                    break;
                }
            }
        }
        else if(type == "进阶")
        {
            for (int i = 0; i < artifactCSV.grade_material_ids.Length; i++)
            {
                int NeedNum = (int)MaterialNeedNum(Lv, artifactCSV.grade_material_paras1[i], artifactCSV.grade_material_paras2[i], artifactCSV.grade_material_paras3[i]);
                int materialNum = BackpackModule.GetPropNum(artifactCSV.grade_material_types[i], artifactCSV.grade_material_ids[i]);
                if (NeedNum > materialNum)
                {
                    IsEnough = false;
                    break;
                }
            }

            // The chip array is indexed by the advance level passed in as Lv. It therefore needs
            // an entry for every level from which an advance is possible. This chip check runs
            // even after a material shortfall, but it can only keep the result false.
            int needchip = artifactCSV.grade_material_chip[Lv];//神器碎片
            int materialchips = BackpackModule.GetPropNum(502, ArtifactID);
            if (needchip > materialchips)
            {
                IsEnough = false;
            }
        }
       return IsEnough;
    }

    //该神器是否显示红点？
    public static bool IsShowRedPoint(int ArtifactID)
    {
        Dictionary<string, ArtifactInfo> ArtifactDic = PlayerData.Me.GetArtifactBag().ArtifactDic;
        CSV.artifact_def artifactCSV = CSV.artifact_def.Get(ArtifactID);
        // An owned artifact is checked for upgrade or advance. An unowned one is checked for
        // whether it can be composed.
        if (ArtifactDic.ContainsKey("" + ArtifactID))
        {
            int oldLv = ArtifactDic["" + ArtifactID].Lv;
            int oldAdvance = ArtifactDic["" + ArtifactID].AdvanceLv;
            if (oldLv < artifactCSV.strengthen_lv_max)
            {
                // Each advance star unlocks ten more levels. For example, with AdvanceLv 1 the
                // ceiling is 20: Lv 15 checks level-up materials, while Lv 20 needs an advance
                // first.
                if (oldLv < (oldAdvance + 1) * 10)//小于某个进阶星级，只能满级升级
                {
                    return GetMaterialIsEnough(ArtifactID, oldLv,"升级");
                }
                else//否则需要满级就进阶
                {
                    return GetMaterialIsEnough(ArtifactID, oldAdvance,"进阶");
                }
            }
            else
            {
                // At the level cap, only advancing remains. Once both caps are reached, the dot
                // never shows.
                if (oldAdvance < artifactCSV.strengthen_grade_max)
                {
                    return GetMaterialIsEnough(ArtifactID, oldAdvance,"进阶");
                }
                else
                {
                    return false;
                }
            }
        }
        else
        {
            // Passes 0 as the level, since compose ignores it.
            return GetMaterialIsEnough(ArtifactID, 0,"合成");
        }
    }
    //神器主建筑是否显示红点？
    public static bool IsShowMainPanlRedPoint()
    {
        // Walks every artifact_def row, owned or not, and returns on the first artifact that would
        // show a dot.
        foreach(KeyValuePair<int,CSV.artifact_def> kv in CSV.artifact_def.ms_table)
        {
            if(IsShowRedPoint(kv.Value.id))
            {
                return true;
            }
        }
        return false;
    }
    //全身神器进阶星级
    public static int GetArtifactStart()
    {
        ArtifactBag AB = PlayerData.Me.GetArtifactBag();
        if (AB.ArtifactDic.Count > 0)
        {
            int countStar = 0;
            foreach (ArtifactInfo info in AB.ArtifactDic.Values)
            {
                // Sums AdvanceLv across owned artifacts. For example, levels 2, 0 and 3 give 5,
                // and an empty bag gives 0.
                countStar += info.AdvanceLv;
            } 
            return countStar;
        }
        return 0;
    }
    //某颜色的神器数量
    public static int GetColorArtifact(int ColorID)
    {
        ArtifactBag AB = PlayerData.Me.GetArtifactBag();
        if (AB.ArtifactDic.Count > 0)
        {
            int countColor = 0;
            foreach (ArtifactInfo info in AB.ArtifactDic.Values)
            {
                CSV.artifact_def artifactCSV = CSV.artifact_def.Get(info.ID);
                // Compares the def row's color with ColorID; a count is only added when the two
                // are equal.
                if (artifactCSV.color == ColorID)
                {
                    countColor ++;
                }
            }
            return countColor;
        }
        return 0;
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
