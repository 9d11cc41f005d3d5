//====================================================
// 描述：成就系统
//=====================================================
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Static helpers that keep the player's task dictionary in step with the achievement table.
/// Entries are keyed by the row id written as a decimal string, e.g. id 608 is stored under "608".
/// FinishState is read as follows: a missing entry or state 1 means unfinished, 2 means finished
/// but not yet claimed, and 3 or more means claimed. Each UpdateTaskbarState method scans the whole
/// table for rows of its achievement_type and marks matches, then calls TaskEffect.
/// </summary>
public class TaskbarModule : MonoBehaviour
{
    public TaskbarModule()
    { }
    /// <summary>
    /// 成就任务统一效果
    /// </summary>
    private static void TaskEffect()
    {
        // The red hint is refreshed only while MainPanel is open; when it is closed, the hint is
        // not touched here.
        if (LoadPanel.PanelIsActive("MainPanel")) { MainPanel.Me.SetRedHint(); }
        // Scoring runs after every update, so a tip group that has just become fully finished is
        // scored in the same call that finished its last task.
        GetTaskIntegral();
    }
    /// <summary>
    /// 类型1-生成某种建筑物 
    /// </summary>
    /// <param name="BuildID"></param>
    public static void UpdateTaskbarState_Type1(int BuildID)
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            if (var.Value.achievement_type == 1 && var.Value.type_para1 == BuildID)
            {
                SetTaskFinshState(var.Value.id);
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// 类型2-探访新动物生态圈
    /// </summary>
    public static void UpdateTaskbarState_Type2()
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();
        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            // Each type-2 row is checked against every scene recorded in PassSceneID, not only the
            // newest one. Rows for earlier scenes match again, and SetTaskFinshState ignores them
            // because their state is no longer 1.
            if (var.Value.achievement_type == 2 && exploration.PassSceneID.Contains(var.Value.type_para1))
            {
                SetTaskFinshState(var.Value.id);
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// 类型3-获取道具
    /// </summary>
    /// <param name="propType"></param>
    /// <param name="propID"></param>
    /// <param name="propNum"></param>
    public static void UpdateTaskbarState_Type3(int propType, int propID, int propNum)
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();
        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            if (var.Value.achievement_type == 3 && var.Value.type_para2 == propType && var.Value.type_para3 == propID)
            {
                int taskKey = var.Value.id;
                // Amounts add up across calls. For example, with a goal of 10, a stored count of 7
                // plus a gain of 4 gives 11, which reaches the goal.
                if (TaskList.ContainsKey(string.Empty + taskKey)) { TaskList[string.Empty + taskKey].FinishNum += propNum; }
                else
                {
                    // A first gain creates the entry with only TaskbarID and FinishNum set, so its
                    // FinishState is whatever TaskbarNature sets by default.
                    TaskbarNature tnature = new TaskbarNature();
                    tnature.TaskbarID = taskKey;
                    tnature.FinishNum = propNum;
                    TaskList[string.Empty + taskKey] = tnature;
                }
                // The state moves from 1 to 2 directly here instead of through SetTaskFinshState.
                // Item tasks therefore never open the task-4 or task-608 panels and never report
                // the completion event. Entries that are already 2 or 3 keep counting but do not
                // change state.
                if (TaskList[string.Empty + taskKey].FinishState == 1 && TaskList[string.Empty + taskKey].FinishNum >= var.Value.type_para4)
                {
                    TaskList[string.Empty + taskKey].FinishState = 2;
                }
            }
        }
        TaskEffect();
    }

    /// <summary>
    /// 类型4-初次移动到随机动物探测坐标点
    /// </summary>
    public static void UpdateTaskbarState_Type4()
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();
        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            // Type 4 is met once the row's event id (type_para1) appears in PassEventID.
            if (var.Value.achievement_type == 4 && exploration.PassEventID.Contains(var.Value.type_para1))
            {
                SetTaskFinshState(var.Value.id);
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// 类型5-获取道具（不限制次数）11，16101-16104
    /// </summary>
    /// <param name="propType"></param>
    /// <param name="propID"></param>
    /// <param name="propNum"></param>
    public static void UpdateTaskbarState_Type5(int propType, int propID, int propNum)
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();
        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            if (var.Value.achievement_type == 5 && var.Value.type_para2 == propType && var.Value.type_para3 == propID)
            {
                int taskKey = var.Value.id;
                if (TaskList.ContainsKey(string.Empty + taskKey)) { TaskList[string.Empty + taskKey].FinishNum += propNum; }
                else
                {
                    TaskbarNature tnature = new TaskbarNature();
                    tnature.TaskbarID = taskKey;
                    tnature.FinishNum = propNum;
                    TaskList[string.Empty + taskKey] = tnature;
                }
                if (TaskList[string.Empty + taskKey].FinishState == 1 && TaskList[string.Empty + taskKey].FinishNum >= var.Value.type_para4)
                {
                    TaskList[string.Empty + taskKey].FinishState = 2;
                }
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// 类型6-击杀boss
    /// </summary>
    public static void UpdateTaskbarState_Type6()
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();
        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            // Completes each type-6 row whose boss id (type_para1) is in KillBossID, so repeat
            // calls after later kills also recheck earlier bosses.
            if (var.Value.achievement_type == 6 && exploration.KillBossID.Contains(var.Value.type_para1))
            {
                SetTaskFinshState(var.Value.id);
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// 类型7-发生事件
    /// </summary>
    public static void UpdateTaskbarState_Type7()
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();
        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            if (var.Value.achievement_type == 7)
            {
                // A type-7 row whose five parameters are all zero has no event condition, so any
                // call to this method completes it.
                if (var.Value.type_para1 == 0 && var.Value.type_para2 == 0 && var.Value.type_para3 == 0 && var.Value.type_para4 == 0 && var.Value.type_para5 == 0)
                {
                    SetTaskFinshState(var.Value.id);
                }
                else
                {
                    // Otherwise a parameter of 0 means unused, and a match on any one used event
                    // id is enough. continue skips the remaining checks once the row has been
                    // marked.
                    if (var.Value.type_para1 != 0 && exploration.PassEventID.Contains(var.Value.type_para1))
                    {
                        SetTaskFinshState(var.Value.id);
                        continue;
                    }
                    if (var.Value.type_para2 != 0 && exploration.PassEventID.Contains(var.Value.type_para2))
                    {
                        SetTaskFinshState(var.Value.id);
                        continue;
                    }
                    if (var.Value.type_para3 != 0 && exploration.PassEventID.Contains(var.Value.type_para3))
                    {
                        SetTaskFinshState(var.Value.id);
                        continue;
                    }
                    if (var.Value.type_para4 != 0 && exploration.PassEventID.Contains(var.Value.type_para4))
                    {
                        SetTaskFinshState(var.Value.id);
                        continue;
                    }
                    if (var.Value.type_para5 != 0 && exploration.PassEventID.Contains(var.Value.type_para5))
                    {
                        SetTaskFinshState(var.Value.id);
                        continue;
                    }
                }
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// 类型8-收集资源小怪数统计
    /// </summary>
    public static void UpdateTaskbarState_Type8()
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();

        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            if (var.Value.achievement_type == 8)
            {
                // The counter is copied, not added to, so FinishNum mirrors
                // KillResourceMonsterNum. The indexer needs an entry for every type-8 row to exist
                // already; a missing key throws KeyNotFoundException.
                TaskList[string.Empty + var.Value.id].FinishNum = exploration.KillResourceMonsterNum;
                // For example, with type_para1 = 20 and a kill count of 20, the task completes. At
                // 19 it stays open while FinishNum shows the count of 19.
                if (exploration.KillResourceMonsterNum >= var.Value.type_para1)
                {
                    SetTaskFinshState(var.Value.id);
                }
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// 类型9-通关废土关卡统计
    /// </summary>
    public static void UpdateTaskbarState_Type9()
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();

        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            if (var.Value.achievement_type == 9)
            {
                // Same pattern as type 8, using the number of cleared resource maps. An entry for
                // each type-9 row must already be in the dictionary.
                TaskList[string.Empty + var.Value.id].FinishNum = exploration.PassResourceMapTimes;
                if (exploration.PassResourceMapTimes >= var.Value.type_para1)
                {
                    SetTaskFinshState(var.Value.id);
                }
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// 类型100-观察蝴蝶
    /// </summary>
    public static void UpdateTaskbarState_Type100()
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();

        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            // For types 100 to 103 and 110 to 119, only the state flags stored in
            // ExplorationSchedule are checked. The row parameters are not read, except for type
            // 116.
            if (var.Value.achievement_type == 100 && exploration.IsShowButterfly)
            {
                SetTaskFinshState(var.Value.id);
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// 类型101-查看推理结果
    /// </summary>
    public static void UpdateTaskbarState_Type101()
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();

        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            if (var.Value.achievement_type == 101 && exploration.IsViewTrackerResult)
            {
                SetTaskFinshState(var.Value.id);
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// 类型102-全部雷管解锁
    /// </summary>
    public static void UpdateTaskbarState_Type102()
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();

        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            // Both lock flags must be set before the row completes; one of them alone does
            // nothing.
            if (var.Value.achievement_type == 102 && exploration.IsFinishLocking_1 && exploration.IsFinishLocking_2)
            {
                SetTaskFinshState(var.Value.id);
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// 类型103-激活所有标尺桌面
    /// </summary>
    public static void UpdateTaskbarState_Type103()
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();
        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            // All three desk flags are needed, so calling this after only the first or second desk
            // has no effect.
            if (var.Value.achievement_type == 103 && exploration.IsActivateDigitalDesk_1 && exploration.IsActivateDigitalDesk_2 && exploration.IsActivateDigitalDesk_3)
            {
                SetTaskFinshState(var.Value.id);
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// 类型104到类型109
    /// </summary>
    /// <param name="TaskType"></param>
    public static void UpdateTaskbarState_Type104_109(int TaskType)
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();
        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            if (var.Value.achievement_type == TaskType)
            {
                SetTaskFinshState(var.Value.id);
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// 类型110-获取所有未激活陷阱
    /// </summary>
    public static void UpdateTaskbarState_Type110()
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();
        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            // The three Prop_n_IsLock flags must all be true for the row to complete.
            if (var.Value.achievement_type == 110 && exploration.Prop_1_IsLock && exploration.Prop_2_IsLock && exploration.Prop_3_IsLock)
            {
                SetTaskFinshState(var.Value.id);
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// 类型111-完成拼图碎片
    /// </summary>
    public static void UpdateTaskbarState_Type111()
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();
        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            if (var.Value.achievement_type == 111 && exploration.IsFinishJigsaw)
            {
                SetTaskFinshState(var.Value.id);
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// 类型112-打开上锁的大门
    /// </summary>
    public static void UpdateTaskbarState_Type112()
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();
        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            if (var.Value.achievement_type == 112 && exploration.IsOpenLockDoor)
            {
                SetTaskFinshState(var.Value.id);
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// 类型113-激活密码门
    /// </summary>
    public static void UpdateTaskbarState_Type113()
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();
        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            if (var.Value.achievement_type == 113 && exploration.IsOpenCodeDoor)
            {
                SetTaskFinshState(var.Value.id);
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// 类型114-激活净化仪6个按钮
    /// </summary>
    public static void UpdateTaskbarState_Type114()
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();
        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            if (var.Value.achievement_type == 114 && exploration.IsOpenPurifier)
            {
                SetTaskFinshState(var.Value.id);
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// 类型115-打开光谱
    /// </summary>
    public static void UpdateTaskbarState_Type115()
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();
        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            if (var.Value.achievement_type == 115 && exploration.IsFinishSpectrum)
            {
                SetTaskFinshState(var.Value.id);
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// 类型116-击杀茧巢等级10
    /// </summary>
    public static void UpdateTaskbarState_Type116()
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();
        MonsterCryptInfo code = PlayerData.Me.GetMonsterCrypt();
        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            // Type 116 compares the monster crypt level with the row's type_para1. For example,
            // with type_para1 = 10, levels 10 and 12 complete the row and level 9 does not.
            if (var.Value.achievement_type == 116 && code.Lv >= var.Value.type_para1)
            {
                SetTaskFinshState(var.Value.id);
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// 类型117-完成探测仪
    /// </summary>
    public static void UpdateTaskbarState_Type117()
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();
        MonsterCryptInfo code = PlayerData.Me.GetMonsterCrypt();
        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            // Completes type-117 rows only after IsFinishEnergyDetectoin is set. That flag is
            // separate from IsStartEnergyDetectoin, which task 608 sets in SetTaskFinshState.
            if (var.Value.achievement_type == 117 && exploration.IsFinishEnergyDetectoin)
            {
                SetTaskFinshState(var.Value.id);
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// Completes type-118 rows only when all three stone desk flags are set.
    /// </summary>
    public static void UpdateTaskbarState_Type118()
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();
        MonsterCryptInfo code = PlayerData.Me.GetMonsterCrypt();
        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            if (var.Value.achievement_type == 118 && exploration.IsActivateStoneDesk_1 && exploration.IsActivateStoneDesk_2 && exploration.IsActivateStoneDesk_3)
            {
                SetTaskFinshState(var.Value.id);
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// Completes type-119 rows once IsOpenSudoku is true.
    /// </summary>
    public static void UpdateTaskbarState_Type119()
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();
        MonsterCryptInfo code = PlayerData.Me.GetMonsterCrypt();
        foreach (KeyValuePair<int, CSV.achievement_role_function> var in CSV.achievement_role_function.ms_table)
        {
            if (var.Value.achievement_type == 119 && exploration.IsOpenSudoku)
            {
                SetTaskFinshState(var.Value.id);
            }
        }
        TaskEffect();
    }
    /// <summary>
    /// 任务完成更新信息
    /// </summary>
    /// <param name="TaskID"></param>
    private static void SetTaskFinshState(int TaskID)
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();

        if (!TaskList.ContainsKey(string.Empty + TaskID) || TaskList[string.Empty + TaskID].FinishState == 1)
        {
            if (TaskList.ContainsKey(string.Empty + TaskID))
            {
                TaskList[string.Empty + TaskID].FinishState = 2;
                // Finishing task 4 opens EvaluatePanel on every platform except the three string
                // values excluded below.
                if (TaskID == 4)
                {
                   if (PlayerData.Me.GetPlatform() != "VIVO" && PlayerData.Me.GetPlatform() != "OPPO" && PlayerData.Me.GetPlatform() != "HUAWEI")
                    {
                        LoadPanel.AddPanel("EvaluatePanel");
                    }
                }
                else if (TaskID == 608)
                {
                    // Finishing task 608 switches on the energy detection flag before its panel
                    // opens, so the panel sees the flag already set.
                    PlayerData.Me.GetexplorationSchedule().IsStartEnergyDetectoin = true;
                    LoadPanel.AddPanel("OpenEnergyDetectionPanel");
                }
                // The event name is a fixed prefix plus the formatted description of the
                // achievement row. CSV.achievement_role_function.Get(TaskID) must return a row for
                // this id.
                TalkingDataMoudle.GameEventMonitor("任务完成_" + DescFormat.GetDesc(CSV.achievement_role_function.Get(TaskID).achievement_desc));
            }
            else
            {
                // A task with no entry yet is created directly in state 2. This branch skips the
                // task-4 and task-608 panels and the completion event.
                TaskbarNature CA = new TaskbarNature();
                CA.TaskbarID = TaskID;
                CA.FinishState = 2;
                TaskList[string.Empty + TaskID] = CA;
            }
        }
    }
    /// <summary>
    /// 获得当前任务提示ID
    /// </summary>
    /// <returns></returns>
    public static int GetOpenTips()
    {
        HeroInfo heroInfo = PlayerData.Me.GetHero();
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        int tipsID = 0;
        foreach (KeyValuePair<int, CSV.achievement_role_def> var in CSV.achievement_role_def.ms_table)
        {
            // Groups whose open_chapter is above the hero's NowOpenChapterID are skipped
            // completely, even if their tasks are finished.
            if (var.Value.open_chapter <= heroInfo.NowOpenChapterID)
            {
                for (int i = 0; i < var.Value.include_function_id.Length; i++)
                {
                    // One unfinished or missing task is enough to stop the scan and return this
                    // group straight away.
                    if (!TaskList.ContainsKey(string.Empty + var.Value.include_function_id[i]) || TaskList[string.Empty + var.Value.include_function_id[i]].FinishState == 1)
                    { return var.Value.id; }
                    // This is assigned only after a task has passed the check, so a group with an
                    // empty include_function_id never becomes tipsID.
                    tipsID = var.Value.id;
                }
            }
        }
        return tipsID;
    }
    /// <summary>
    /// 提示任务是否完成
    /// </summary>
    /// <param name="tipsID"></param>
    /// <returns></returns>
    public static bool TaskTipsIsFinish(int tipsID)
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        CSV.achievement_role_def def = CSV.achievement_role_def.Get(tipsID);
        if (def != null)
        {
            for (int i = 0; i < def.include_function_id.Length; i++)
            {
                if (!TaskList.ContainsKey(string.Empty + def.include_function_id[i]) || TaskList[string.Empty + def.include_function_id[i]].FinishState == 1)
                { return false; }
            }
        }
        return true;
    }
    /// <summary>
    /// 返回提示任务完成的进度
    /// </summary>
    /// <param name="tipsID"></param>
    /// <returns></returns>
    public static string TaskTipsFinshProgress(int tipsID)
    {
        int Num1 = 0;
        int Num2 = 0;
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        CSV.achievement_role_def def = CSV.achievement_role_def.Get(tipsID);
        if (def != null)
        {
            for (int i = 0; i < def.include_function_id.Length; i++)
            {
                Num1++;
                if (TaskList.ContainsKey(string.Empty + def.include_function_id[i]) && TaskList[string.Empty + def.include_function_id[i]].FinishState > 1)
                { Num2++; }
            }
        }
        return Num2 + "/" + Num1;
    }
    /// <summary>
    /// 判断提示任务是否领取完成
    /// </summary>
    /// <param name="tipsID"></param>
    /// <returns></returns>
    public static bool TaskTipsGetRewardProgress(int tipsID)
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        CSV.achievement_role_def def = CSV.achievement_role_def.Get(tipsID);
        if (def != null)
        {
            for (int i = 0; i < def.include_function_id.Length; i++)
            {
                if (TaskList.ContainsKey(string.Empty + def.include_function_id[i]) && TaskList[string.Empty + def.include_function_id[i]].FinishState < 3)
                { return false; }
            }
        }
        return true;
    }
    /// <summary>
    /// 判断是不是有任务完成未领取
    /// </summary>
    /// <returns></returns>
    public static bool IsHaveFinishTask()
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        int MaxTips = GetOpenTips();
        // When GetOpenTips returns 0, the loop does not run and the method returns false.
        for (int i = 1; i <= MaxTips; i++)
        {
            CSV.achievement_role_def def = CSV.achievement_role_def.Get(i);
            if (def != null)
            {
                for (int j = 0; j < def.include_function_id.Length; j++)
                {
                    if (TaskList.ContainsKey(string.Empty + def.include_function_id[j]) && TaskList[string.Empty + def.include_function_id[j]].FinishState == 2)
                    { return true; }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 判断是不是有TipsID内的任务完成未领取
    /// </summary>
    /// <returns></returns>
    public static bool IsHaveFinishTask(int TipsID)
    {
        Dictionary<string, TaskbarNature> TaskList = PlayerData.Me.GetTaskbarDic();
        {
            CSV.achievement_role_def def = CSV.achievement_role_def.Get(TipsID);
            if (def != null)
            {
                for (int j = 0; j < def.include_function_id.Length; j++)
                {
                    if (TaskList.ContainsKey(string.Empty + def.include_function_id[j]) && TaskList[string.Empty + def.include_function_id[j]].FinishState == 2)
                    { return true; }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 更新获得的积分
    /// </summary>
    private static void GetTaskIntegral()
    {
        HomeInvasionInfo homeInvasion = PlayerData.Me.GethomeInvasion();
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();
        GameAchievement gameAchievement = PlayerData.Me.GetGAchievement();
        int TipsID = 0;
        // Groups are taken in order. Once all four integrals are non-zero, TipsID stays 0 and
        // nothing happens.
        if (exploration.TaskTips1Integral == 0) { TipsID = 1; }
        else if (exploration.TaskTips2Integral == 0) { TipsID = 2; }
        else if (exploration.TaskTips3Integral == 0) { TipsID = 3; }
        else if (exploration.TaskTips4Integral == 0) { TipsID = 4; }
        if (TipsID != 0 && TaskTipsIsFinish(TipsID))
        {
            // Time settings and curve factors come from row 1 of animal_attack_def, with one
            // happen time and one parameter array for each group.
            CSV.animal_attack_def def = CSV.animal_attack_def.Get(1);
            // EndTime is the world time elapsed since the previous group was scored.
            // LastTipsEndTime must hold a number, or long.Parse throws.
            long EndTime = PlayerData.Me.GetWorldInfo().TheWorldTimeLong - long.Parse(homeInvasion.LastTipsEndTime);
            long NowTime = 0;
            float[] MulArray;
            if (TipsID == 1)
            {
                NowTime = def.first_happen_time;
                MulArray = def.first_happen_para;
            }
            else if (TipsID == 2)
            {
                NowTime = def.second_happen_time;
                MulArray = def.second_happen_para;
            }
            else if (TipsID == 3)
            {
                NowTime = def.third_happen_time;
                MulArray = def.third_happen_para;
            }
            else
            {
                NowTime = def.forth_happen_time;
                MulArray = def.forth_happen_para;
            }
            float Integral = 0;
            // The group's happen time is in hours and is multiplied by 3600, then any time left
            // over from the previous group is added. For example, 2 hours plus a stored 600 gives
            // an allowance of 7800.
            NowTime = NowTime * 3600 + long.Parse(homeInvasion.LastBequeathTime);
            if (EndTime <= NowTime)
            {
                // Finishing within the allowance gives p0 + p1 × time left. The leftover carries
                // over to the next group: with an allowance of 7800 and 5000 elapsed, the leftover
                // is 2800.
                Integral = MulArray[0] + MulArray[1] * (NowTime - EndTime);
                homeInvasion.LastBequeathTime = "" + (NowTime - EndTime);
            }
            else
            {
                // When late, the score falls off with the ratio allowance/(allowance + elapsed),
                // and the carried-over time resets to 0. For example, an allowance of 7800 with
                // 10000 elapsed gives p2 + p3 × 0.438.
                Integral = MulArray[2] + MulArray[3] * (NowTime * 1f / (NowTime + EndTime));
                homeInvasion.LastBequeathTime = "0";
            }
            // The float score is cast to int, which drops the fraction. The result is stored in
            // the group's slot on ExplorationSchedule.
            if (TipsID == 1) { exploration.TaskTips1Integral = (int)Integral; }
            else if (TipsID == 2) { exploration.TaskTips2Integral = (int)Integral; }
            else if (TipsID == 3) { exploration.TaskTips3Integral = (int)Integral; }
            else { exploration.TaskTips4Integral = (int)Integral; }
            LoadPanel.AddPanel("TaskChallengePanel");
            // Init receives the scored group after the panel has been added.
            TaskChallengePanel.Me.Init(TipsID);
            // The clock restarts here, so the next group's elapsed time is measured from this
            // award.
            homeInvasion.LastTipsEndTime = "" + PlayerData.Me.GetWorldInfo().TheWorldTimeLong;
        }
    }
    /// <summary>
    /// 获取现在的积分
    /// </summary>
    /// <returns></returns>
    public static int GetNowIntegral(int TipsID)
    {
        ExplorationSchedule exploration = PlayerData.Me.GetexplorationSchedule();
        if (TipsID == 1) { return exploration.TaskTips1Integral; }
        else if (TipsID == 2) { return exploration.TaskTips2Integral; }
        else if (TipsID == 3) { return exploration.TaskTips3Integral; }
        else { return exploration.TaskTips4Integral; }
    }
    /// <summary>
    /// 获取原来的积分
    /// </summary>
    /// <returns></returns>
    public static int GetOldIntegral(int TipsID)
    {
        GameAchievement GAchievement = PlayerData.Me.GetGAchievement();
        if (TipsID == 1) { return GAchievement.TaskTips1Integral; }
        else if (TipsID == 2) { return GAchievement.TaskTips2Integral; }
        else if (TipsID == 3) { return GAchievement.TaskTips3Integral; }
        else { return GAchievement.TaskTips4Integral; }
    }
}
