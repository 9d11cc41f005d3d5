/*
 * Decides whether a scene, event, widget or record content is shown by checking its rows of
 * display conditions against the player's saved state. Each of the four public checks walks
 * parallel arrays: one of condition IDs and five of parameters. It passes each row to
 * IsMeetCondition and combines the results as OR when disp_condition_type is 2, or as AND for any
 * other value. IsMeetCondition reads world info, exploration progress, tasks, talents and map
 * widgets, then may invert its result through Para5. ComparisonDate supplies the equal, less or
 * greater test that the numeric conditions share.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>事件 组件 场景 事件出现条件检查用</summary>
public class EventDispCondition : MonoBehaviour{
    /// <summary>场景是否显示</summary>
    public static bool SceneIsDisp(CSV.instance_def Idef){
        // All para arrays are read at the same index i, so each must be at least as long as
        // disp_condition; an empty condition list skips the loop entirely.
        for(int i=0; i< Idef.disp_condition.Length; i++){
            bool IsComparison=false;   
            IsComparison=IsMeetCondition(Idef.disp_condition[i],Idef.disp_condition_para1[i],Idef.disp_condition_para2[i],Idef.disp_condition_para3[i],Idef.disp_condition_para4[i],Idef.disp_condition_para5[i]);
            // Type 2 means OR, so the first row that holds returns true; any other type means AND,
            // so the first row that fails returns false.
            if(Idef.disp_condition_type == 2){
                if(IsComparison){
                    return true;
                }
            }else{
                if(!IsComparison){
                    return false;
                }
            }
        }
        // Reaching here means there was no early exit: under OR no row held, so an empty list
        // gives false; under AND every row held, so an empty list gives true.
        if(Idef.disp_condition_type == 2){
            return false;
        }
        return true;
    }

    /// <summary>事件是否显示</summary>
    public static bool EventIsDisp(CSV.instance_event_def Idef){
        // Same OR and AND combination as SceneIsDisp, applied to event rows.
        for(int i=0; i< Idef.disp_condition.Length; i++){
            bool IsComparison=false;   
            IsComparison=IsMeetCondition(Idef.disp_condition[i],Idef.disp_condition_para1[i],Idef.disp_condition_para2[i],Idef.disp_condition_para3[i],Idef.disp_condition_para4[i],Idef.disp_condition_para5[i]);
            if(Idef.disp_condition_type == 2){
                if(IsComparison){
                    return true;
                }
            }else{
                if(!IsComparison){
                    return false;
                }
            }
        }
        if(Idef.disp_condition_type == 2){
            return false;
        }
        return true;
    }

    /// <summary>组件是否显示</summary>
    public static bool WidgetIsDisp(CSV.part_respond_event_def Idef){
        // Same combination again, applied to widget rows; condition 17 also calls this method.
        for(int i=0; i< Idef.disp_condition.Length; i++){
            bool IsComparison=false;   
            IsComparison=IsMeetCondition(Idef.disp_condition[i],Idef.disp_condition_para1[i],Idef.disp_condition_para2[i],Idef.disp_condition_para3[i],Idef.disp_condition_para4[i],Idef.disp_condition_para5[i]);
            if(Idef.disp_condition_type == 2){
                if(IsComparison){
                    return true;
                }
            }else{
                if(!IsComparison){
                    return false;
                }
            }
        }
        if(Idef.disp_condition_type == 2){
            return false;
        }
        return true;
    }

    /// <summary>组件内部内容是否显示</summary>
    public static bool DebirsWidgetIsDisp(CSV.record_content_def Idef){
        // Same combination again, applied to record content rows.
        for(int i=0; i< Idef.disp_condition.Length; i++){
            bool IsComparison=false;   
            IsComparison=IsMeetCondition(Idef.disp_condition[i],Idef.disp_condition_para1[i],Idef.disp_condition_para2[i],Idef.disp_condition_para3[i],Idef.disp_condition_para4[i],Idef.disp_condition_para5[i]);
            if(Idef.disp_condition_type == 2){
                if(IsComparison){
                    return true;
                }
            }else{
                if(!IsComparison){
                    return false;
                }
            }
        }
        if(Idef.disp_condition_type == 2){
            return false;
        }
        return true;
    }


    /// <summary>
    /// Returns true only when type is 1, 2 or 3 and that relation holds; any other type gives
    /// false. For example, para1 5, para2 3 and type 3 give 5 &gt; 3, which is true. Type 1 is an
    /// exact float equality test.
    /// </summary>
    private static bool ComparisonDate(float para1,float para2,float type){
        bool IsComparison=false;
        if(type == 1)          //等于
        {
            if(para1 == para2)
                IsComparison = true;
        }
        else if(type == 2)    //小于
        {
            if(para1 < para2)
                IsComparison = true;
        }
        else if(type == 3)   //大于
        {
            if(para1 > para2)
                IsComparison = true;
        }
        return IsComparison;
    }

    /// <summary>
    /// 条件比较.
    /// </summary>
    /// <param name="ConditionID">检查类型ID.</param>
    /// <param name="Para1">参数1.</param>
    /// <param name="Para2">比较类型 1、【=】  2、【&lt;】 3、【&gt;】.</param>
    /// <param name="Para3">比较参数 数字或者ID.</param>
    public static bool IsMeetCondition(int ConditionID,float Para1,float Para2,float Para3,float Para4,float Para5){
        bool IsComparison=false;
        // Both lists are fetched on every call, even when the condition ID does not use them.
        List<int> ExplorePlaceIDList = PlayerData.Me.GetexplorationSchedule().PassSceneID;
        List<int> PassEventIDList =PlayerData.Me.GetexplorationSchedule().PassEventID;
        if(ConditionID == 1){       //无条件
            IsComparison = true;
        }else if(ConditionID == 2){          //怪特定分类数量比较,int para1 = 怪种类 
            // The live value is passed first and Para3 second, so Para2 of 2 means value < Para3.
            // Para1 is mapped through GetStrengthenMonsterID before the count is taken.
            int MonsterID = Monster.GetStrengthenMonsterID((int)Para1);    
            if(ComparisonDate(Monster.GetRaceNum(MonsterID),Para3,Para2)){
                 IsComparison = true;
            }
        }else if(ConditionID == 3){           //属性值比较,int para1 = 属性值ID
            if(ComparisonDate(Hero.GetHeroAttrib((int)Para1),Para3,Para2)){
                IsComparison = true;
            }
        }else if(ConditionID == 4){          //季节ID是否相等，int para1 = 季节ID
            if(PlayerData.Me.GetWorldInfo().SeasonID == Para1){
                IsComparison = true;
            }
            
        }else if(ConditionID == 5){           //天气ID是否相等，int para1 = 天气ID
            if(PlayerData.Me.GetWorldInfo().WeatherID == Para1){
                IsComparison = true;
            }

        }else if(ConditionID == 6){            // 时分秒
            // The world time is formatted with the 日时分 pattern and split on "|". The second field
            // is then parsed; int.Parse throws if that field is not an integer.
            string[] ResultFomat = TimeFormat.GetTimeFormat_1(PlayerData.Me.GetWorldInfo().TheWorldTimeLong,"日时分","|").Split('|');
            int SchedTime = int.Parse(ResultFomat[1]);
            // The bounds are inclusive: with Para1 6 and Para2 18, a value of 18 passes and 19
            // fails.
            if(SchedTime >= Para1 && SchedTime <= Para2){
                IsComparison = true;
            }
        }else if(ConditionID == 7){            //温度
            // The outside temperature is stored as text; float.Parse throws on text it cannot read
            // and follows the current culture's decimal separator.
            float SchedTemp = float.Parse(PlayerData.Me.GetWorldInfo().Temperature_Out);
            if(SchedTemp >= Para1 && SchedTemp <= Para2){
                IsComparison = true;
            }
        }else if(ConditionID == 8){           //时段
            if(PlayerData.Me.GetWorldInfo().TimeInterval == Para1){
                IsComparison = true;
            }
        }else if(ConditionID == 9){            // 探索场景是否已经通关
            // Para2 of 1 requires that the scene is in the passed list, and 2 requires that it is
            // absent. Any other Para2 leaves the result false before negation.
            if(Para2 == 1){
                if(ExplorePlaceIDList.Contains((int)Para1)){
                    IsComparison = true;
                }
            }else if(Para2 == 2){
                if(!ExplorePlaceIDList.Contains((int)Para1)){
                    IsComparison = true;
                }
            }
        }else if(ConditionID == 10){            //事件是否已经完成
            if(Para2 == 1){
                if(PassEventIDList.Contains((int)Para1)){
                    IsComparison = true;
                }
            }else if(Para2 == 2){
                if(!PassEventIDList.Contains((int)Para1)){
                    IsComparison = true;
                }
            }
        }else if(ConditionID == 11){
            if(PlayerData.Me.GetFullMoon().state){
                IsComparison = true;
            }
        }else if(ConditionID == 12){            // 任务状态
            Dictionary<string,TaskbarNature> TaskbarDic = PlayerData.Me.GetTaskbarDic();
            if(Para2 == 1){
                // Task keys are Para1 turned into text, so a Para1 of 12 looks up "12". Para2 of 1
                // needs FinishState of at least 2, while Para2 of 2 matches a missing task or
                // FinishState exactly 1. A task whose state is below 1 therefore matches neither.
                if(TaskbarDic.ContainsKey(Para1+"") && TaskbarDic[Para1+""].FinishState >= 2){
                    IsComparison = true;
                }
            }else if(Para2 == 2){
                if((!TaskbarDic.ContainsKey(Para1+"")) || TaskbarDic[Para1+""].FinishState == 1){
                    IsComparison = true;
                }
            }
        }else if(ConditionID == 13){            //技能是否已拥有
            if(Para2 == 1){
                if(PlayerData.Me.GetTalentSkillList().Contains((int)Para1)){
                    IsComparison = true;
                }
            }else if(Para2 == 2){
                if(!PlayerData.Me.GetTalentSkillList().Contains((int)Para1)){
                    IsComparison = true;
                }
            }
        }else if(ConditionID == 14){                 //科研帧数是否已发现

        }else if(ConditionID == 15){                 //在此场景停留时间 
            // The stay time is tested the same way as the monster count: Para2 picks the operator
            // and Para3 is the threshold.
            if(ComparisonDate(PlayerData.Me.GetStayTime(),Para3,Para2)){
                IsComparison = true;
            }

        }else if(ConditionID == 16){            //是否搜索 1为已搜索
            // Parameters are ignored; the condition holds whenever the search flag is set.
            if(PlayerData.Me.GetexplorationSchedule().IsViewTrackerResult){
                IsComparison = true;
            }
        }else if(ConditionID == 17){            //组件是否已经被启用过
            HeroInfo MyHero = PlayerData.Me.GetHero();
            // Scans the whole widget table for the row whose id is Para1 and whose instance is the
            // hero's starting place.
            foreach (KeyValuePair<int, CSV.part_respond_event_def> kvp in CSV.part_respond_event_def.ms_table)
            {
                if (kvp.Value.id == Para1 && kvp.Value.instance_id == MyHero.MoveState.StartPlaceID){
                    // Both dictionary levels are keyed by IDs as strings; the indexer throws if
                    // the instance or widget entry is missing.
                    MapWidgetNature MyMapWidget = PlayerData.Me.GetMapWidgetDic()[kvp.Value.instance_id+""][kvp.Value.id+""];
                    //判断是否启用
                    if(WidgetIsDisp(kvp.Value)){
                        // The condition holds if the widget has not been used or if respond_disp
                        // is positive; break stops at the first match.
                        if(MyMapWidget.IsUse == false || kvp.Value.respond_disp > 0){
                            IsComparison = true;
                            break;
                        }
                    }
                }
            }
        }
        // Para5 of 2 inverts whatever was produced, including the default false for an
        // unrecognised condition ID, which then becomes true; any other Para5 leaves the result
        // unchanged.
        if(Para5 == 2){     //类型取反     1 true  2  false
            if(IsComparison){
                IsComparison = false;
            }else{
                IsComparison = true;
            }
        }
        return IsComparison;
    }
}
