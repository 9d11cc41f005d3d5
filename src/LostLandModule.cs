/*
 * Runs a timed exploration over one map's loop of grid cells, reading and writing the single
 * LostLandInfo that PlayerData returns. InitLostLandInfo starts a trip, and InitNextActive picks
 * the next target cell and sets the marker's speed. UpdateExploreProgress advances one live round
 * at a time, and ConclusionExploreReward replays missed rounds through UpdateRound. Each round
 * grants experience, pays the resource cost, moves to the target cell and resolves its event or
 * drops, then starts another round or ends the trip when resources or time run short. Cell IDs run
 * from grids_start_id to grids_stop_id and wrap back to the start.
 */
using UnityEngine;
using System.Collections.Generic;
using CSV;
using System;


public class LostLandModule : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 初始化废土探险信息
    /// </summary>
    public static void InitLostLandInfo(int MapID)
    {
        // Resets the per-trip counters, lists and timestamps. ResourceValue, BoxLvDic, UnLockBox
        // and the per-map dictionaries are left as they are, so they carry into the new trip.
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        CSV.lostland_map_def map_Def = CSV.lostland_map_def.Get(MapID);

        TimeSystem time = PlayerData.Me.GetTimeSystem();
        // Current time on the clock every stored timestamp uses: the saved real time plus the
        // seconds Unity has run since entering the game. The same expression is repeated
        // throughout this class.
        double Timer = time.RealTime + (Time.time - time.IntoGameTime);

        ThisLostLandInfo.MapID = MapID;
        ThisLostLandInfo.PropSpeedUpTime = 0;
        ThisLostLandInfo.NowBoxId = map_Def.grids_start_id;
        ThisLostLandInfo.StartTime = Timer;
        ThisLostLandInfo.IsEndExplore = false;
        ThisLostLandInfo.LastUpdateProgressTime = Timer;
        ThisLostLandInfo.ExploreBoxNum = 0;
        ThisLostLandInfo.PassRoundTimes = 0;
        ThisLostLandInfo.ExpendsResourceValue = 0;
        ThisLostLandInfo.ExploreExperience = 0;
        ThisLostLandInfo.ChallengeBossTimes = 0;
        ThisLostLandInfo.ChallengeBossWinTimes = 0;
        ThisLostLandInfo.EventList.Clear();
        ThisLostLandInfo.DropList.Clear();
        ThisLostLandInfo.lostLandExploreState.ArrivePointTime = Timer;

        ThisLostLandInfo.IsFinishExplore = false;

        // Must come after MapID and NowBoxId are set, because it reads the map definition and the
        // start cell to choose the first target and place the marker.
        InitNextActive();
    }
    /// <summary>
    /// 获取资源上限
    /// </summary>
    public static int GetResourceValueLimit()
    {
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        // The artifact parameters add a fractional multiplier and then a flat bonus to the base of
        // 2000, and the result is truncated. Example: AddResourceValueLimit 20, GetPara(9,1)=0.1
        // and GetPara(9,0)=50 give 2000*(1.2+0.1)+50 = 2650.
        return (int)((2000f * ((100 + ThisLostLandInfo.AddResourceValueLimit) * 1f / 100f + ArtifactModule.GetPara(9, 1)) + ArtifactModule.GetPara(9, 0)));
    }
    /// <summary>
    /// 获取总探险时间
    /// </summary>
    static double GetExploreMaxTime()
    {
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        CSV.lostland_map_def map_Def = CSV.lostland_map_def.Get(ThisLostLandInfo.MapID);
        // max_time is multiplied by 60 to put it on the seconds scale of the game clock, so the
        // table holds minutes.
        return map_Def.max_time * 60;
    }
    /// <summary>
    /// 获取每轮探险时间
    /// </summary>
    public static double GetExploreRoundTime()
    {
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        CSV.lostland_map_def map_Def = CSV.lostland_map_def.Get(ThisLostLandInfo.MapID);

        // The skill effect is a percentage of the table's round length. One artifact parameter
        // lowers that percentage and the other subtracts flat seconds, and each step clamps at
        // zero. Example: time_round 60, skill 100, GetPara(4,1)=10 and GetPara(4,0)=5 give
        // 60*0.9-5 = 49 seconds.
        float f_Skill_One = LostLandSkillModule.GetSkillEffect(5) - ArtifactModule.GetPara(4, 1);
        if (f_Skill_One < 0)
        {
            f_Skill_One = 0;
        }

        double ExploreRoundTime = map_Def.time_round * (f_Skill_One / 100f) - ArtifactModule.GetPara(4, 0);
        if (ExploreRoundTime < 0)
        {
            ExploreRoundTime = 0;
        }

        return ExploreRoundTime;
    }
    /// <summary>
    /// 获取探险剩余时间
    /// </summary>
    public static double GetExploreRemainingTime()
    {
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        TimeSystem time = PlayerData.Me.GetTimeSystem();
        CSV.lostland_map_def map_Def = CSV.lostland_map_def.Get(ThisLostLandInfo.MapID);

        double NowTime = time.RealTime + (Time.time - time.IntoGameTime);

        // PropSpeedUpTime counts as time already spent, so speed-ups shorten what remains.
        // Example: a 3600-second trip after 1000 real seconds and 600 seconds of speed-up leaves
        // 2000. The result goes negative once the trip has overrun.
        return (GetExploreMaxTime() - ((NowTime + ThisLostLandInfo.PropSpeedUpTime) - ThisLostLandInfo.StartTime));
    }
    /// <summary>
    /// 清理探险信息
    /// </summary>
    public static void ClearExplore()
    {
        // Clears the map, the cell pointers and the per-trip tallies. StartTime, EndTime,
        // ResourceValue, ExploreBoxNumDic and the movement state keep their values.
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();

        ThisLostLandInfo.MapID = 0;
        ThisLostLandInfo.PropSpeedUpTime = 0;
        ThisLostLandInfo.IsFinishExplore = false;
        ThisLostLandInfo.NowBoxId = 0;
        ThisLostLandInfo.NextBoxID = 0;
        ThisLostLandInfo.ExploreBoxNum = 0;
        ThisLostLandInfo.ExpendsResourceValue = 0;
        ThisLostLandInfo.ExploreExperience = 0;
        ThisLostLandInfo.ChallengeBossTimes = 0;
        ThisLostLandInfo.ChallengeBossWinTimes = 0;
        ThisLostLandInfo.EventList.Clear();
        ThisLostLandInfo.DropList.Clear();
    }



    /// <summary>
    /// 获取每轮消耗的资源
    /// </summary>
    static float GetRoundResourceConsumption(LostLandInfo ThisLostLandInfo, CSV.lostland_map_def lostland_Map_Def)
    {
        // Built the same way as the round time: the skill-6 percentage minus one artifact
        // parameter, applied to energy_cost_per_round, then minus a flat artifact amount, with
        // each clamped at zero. Example: a cost of 10 at 80 percent with both parameters zero
        // gives 8 per round.
        float f_Skill_One = LostLandSkillModule.GetSkillEffect(6) - ArtifactModule.GetPara(3, 1);
        if (f_Skill_One < 0)
        {
            f_Skill_One = 0;
        }

        float f_ResourceConsumption = lostland_Map_Def.energy_cost_per_round * (f_Skill_One / 100f) - ArtifactModule.GetPara(3, 0);

        if (f_ResourceConsumption < 0)
        {
            f_ResourceConsumption = 0;
        }

        return f_ResourceConsumption;
    }


    /// <summary>
    /// 消耗资源
    /// </summary>
    static void ResourceConsumption(LostLandInfo ThisLostLandInfo, CSV.lostland_map_def lostland_Map_Def)
    {
        // ResourceValue stops at zero, but ExpendsResourceValue adds the full computed cost even
        // when less than that was left.
        float f_ResourceConsumption = GetRoundResourceConsumption(ThisLostLandInfo, lostland_Map_Def);

        ThisLostLandInfo.ResourceValue -= f_ResourceConsumption;
        if (ThisLostLandInfo.ResourceValue < 0)
        {
            ThisLostLandInfo.ResourceValue = 0;
        }
        ThisLostLandInfo.ExpendsResourceValue += f_ResourceConsumption;
    }

    /// <summary>
    /// True when the stock covers at least one full round's cost. A cost clamped to zero makes it
    /// true for any non-negative stock.
    /// </summary>
    static bool ResourceIsEnough(LostLandInfo ThisLostLandInfo, CSV.lostland_map_def lostland_Map_Def)
    {
        if (ThisLostLandInfo.ResourceValue >= GetRoundResourceConsumption(ThisLostLandInfo, lostland_Map_Def))
        {
            return true;
        }
        else
        {
            return false;
        }
    }





    /// <summary>
    /// 更新探险进度
    /// </summary>
    public static void UpdateExploreProgress()
    {
        // Drives live progress, presumably once per frame. At most one round completes per call,
        // however much time has passed.
        TimeSystem time = PlayerData.Me.GetTimeSystem();
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        CSV.lostland_map_def map_Def = CSV.lostland_map_def.Get(ThisLostLandInfo.MapID);

        // A finished trip no longer advances.
        if (ThisLostLandInfo.IsFinishExplore)
        {
            return;
        }

        double NowTime = time.RealTime + (Time.time - time.IntoGameTime);
        double ExploreRoundTime = GetExploreRoundTime();
        if ((NowTime - ThisLostLandInfo.LastUpdateProgressTime) > ExploreRoundTime)
        {
            // Moves the round start forward by exactly one round length. If the trip continues,
            // ArriveTarget then reaches InitNextActive, which resets LastUpdateProgressTime to the
            // current time.
            ThisLostLandInfo.LastUpdateProgressTime += ExploreRoundTime;
            ArriveTarget();
        }
    }

    /// <summary>
    /// Places the marker as if `time` seconds of the current round had passed. The count of points
    /// covered is time*MoveSpeed, truncated. Walking from NowBoxId toward NextBoxID, each cell
    /// costs one step for its centre plus one per route point. Example: MoveSpeed 2 and time 3 give
    /// 6. A first cell with 3 route points uses 4, leaving 2. On the second cell one step goes to
    /// its centre and the marker lands on route index 1.
    /// </summary>
    public static void ResetMovePosition(int time)
    {
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        CSV.lostland_map_def lostland_Map_Def = CSV.lostland_map_def.Get(ThisLostLandInfo.MapID);

        int TempTime = (int)(time * ThisLostLandInfo.lostLandExploreState.MoveSpeed);
        int TempNowPositionIndex = ThisLostLandInfo.lostLandExploreState.NowPositionIndex;

        // The target lies past the end of the loop. The walk covers NowBoxId through
        // grids_stop_id, then continues from grids_start_id.
        if (ThisLostLandInfo.NowBoxId > ThisLostLandInfo.NextBoxID)
        {
            for (int i = ThisLostLandInfo.NowBoxId; i <= lostland_Map_Def.grids_stop_id; i++)
            {
                CSV.lostland_grid_def lostland_Grid_Def = CSV.lostland_grid_def.Get(i);
                // No steps left means the marker sits on this cell's own map position, which index
                // -1 marks.
                if (TempTime == 0)
                {
                    ThisLostLandInfo.lostLandExploreState.StartMoveBoxID = i;
                    // The cell after the last one wraps to the first cell of the map.
                    if (i + 1 <= lostland_Map_Def.grids_stop_id)
                    {
                        ThisLostLandInfo.lostLandExploreState.StartNextBoxID = i + 1;
                    }
                    else
                    {
                        ThisLostLandInfo.lostLandExploreState.StartNextBoxID = lostland_Map_Def.grids_start_id;
                    }
                    ThisLostLandInfo.lostLandExploreState.NowPositionIndex = -1;
                    // Position and arrival time are only rewritten when the point index differs
                    // from the one held on entry.
                    if (TempNowPositionIndex != ThisLostLandInfo.lostLandExploreState.NowPositionIndex)
                    {
                        SetNowPosition(ThisLostLandInfo, lostland_Grid_Def);
                    }
                    return;
                }
                else
                {
                    TempTime -= 1;
                    if (TempTime >= lostland_Grid_Def.route_xs.Length)
                    {
                        TempTime = TempTime - lostland_Grid_Def.route_xs.Length;
                    }
                    else
                    {
                        ThisLostLandInfo.lostLandExploreState.StartMoveBoxID = i;
                        ThisLostLandInfo.lostLandExploreState.NowPositionIndex = TempTime;
                        if (i + 1 <= lostland_Map_Def.grids_stop_id)
                        {
                            ThisLostLandInfo.lostLandExploreState.StartNextBoxID = i + 1;
                        }
                        else
                        {
                            ThisLostLandInfo.lostLandExploreState.StartNextBoxID = lostland_Map_Def.grids_start_id;
                        }
                        if (TempNowPositionIndex != ThisLostLandInfo.lostLandExploreState.NowPositionIndex)
                        {
                            SetNowPosition(ThisLostLandInfo, lostland_Grid_Def);
                        }
                        return;
                    }
                }
            }

            // The second leg of the wrapped walk stops before NextBoxID. If the steps outlast
            // every cell, the method returns without changing the state.
            for (int i = lostland_Map_Def.grids_start_id; i < ThisLostLandInfo.NextBoxID; i++)
            {
                CSV.lostland_grid_def lostland_Grid_Def = CSV.lostland_grid_def.Get(i);
                if (TempTime == 0)
                {
                    ThisLostLandInfo.lostLandExploreState.StartMoveBoxID = i;
                    ThisLostLandInfo.lostLandExploreState.StartNextBoxID = i + 1;
                    ThisLostLandInfo.lostLandExploreState.NowPositionIndex = -1;
                    if (TempNowPositionIndex != ThisLostLandInfo.lostLandExploreState.NowPositionIndex)
                    {
                        SetNowPosition(ThisLostLandInfo, lostland_Grid_Def);
                    }
                    return;
                }
                else
                {
                    TempTime -= 1;
                    if (TempTime >= lostland_Grid_Def.route_xs.Length)
                    {
                        TempTime = TempTime - lostland_Grid_Def.route_xs.Length;
                    }
                    else
                    {
                        ThisLostLandInfo.lostLandExploreState.StartMoveBoxID = i;
                        ThisLostLandInfo.lostLandExploreState.StartNextBoxID = i + 1;
                        ThisLostLandInfo.lostLandExploreState.NowPositionIndex = TempTime;
                        if (TempNowPositionIndex != ThisLostLandInfo.lostLandExploreState.NowPositionIndex)
                        {
                            SetNowPosition(ThisLostLandInfo, lostland_Grid_Def);
                        }
                        return;
                    }
                }
            }
        }
        else
        {
            // The target is ahead without wrapping, so only cells NowBoxId through NextBoxID-1 are
            // walked.
            for (int i = ThisLostLandInfo.NowBoxId; i < ThisLostLandInfo.NextBoxID; i++)
            {
                CSV.lostland_grid_def lostland_Grid_Def = CSV.lostland_grid_def.Get(i);
                if (TempTime == 0)
                {
                    ThisLostLandInfo.lostLandExploreState.StartMoveBoxID = i;
                    ThisLostLandInfo.lostLandExploreState.StartNextBoxID = i + 1;
                    ThisLostLandInfo.lostLandExploreState.NowPositionIndex = -1;
                    if (TempNowPositionIndex != ThisLostLandInfo.lostLandExploreState.NowPositionIndex)
                    {
                        SetNowPosition(ThisLostLandInfo, lostland_Grid_Def);
                    }
                    return;
                }
                else
                {
                    TempTime -= 1;
                    if (TempTime >= lostland_Grid_Def.route_xs.Length)
                    {
                        TempTime = TempTime - lostland_Grid_Def.route_xs.Length;
                    }
                    else
                    {
                        ThisLostLandInfo.lostLandExploreState.StartMoveBoxID = i;
                        ThisLostLandInfo.lostLandExploreState.StartNextBoxID = i + 1;
                        ThisLostLandInfo.lostLandExploreState.NowPositionIndex = TempTime;
                        if (TempNowPositionIndex != ThisLostLandInfo.lostLandExploreState.NowPositionIndex)
                        {
                            SetNowPosition(ThisLostLandInfo, lostland_Grid_Def);
                        }
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stamps the arrival time and copies coordinates. A negative index means the cell's centre,
    /// and any other index selects that entry of the cell's parallel route arrays.
    /// </summary>
    static void SetNowPosition(LostLandInfo ThisLostLandInfo, CSV.lostland_grid_def lostland_Grid_Def)
    {
        Debug.Log("??");
        TimeSystem time = PlayerData.Me.GetTimeSystem();
        double ArrivePointTime = time.RealTime + (Time.time - time.IntoGameTime);
        ThisLostLandInfo.lostLandExploreState.ArrivePointTime = ArrivePointTime;

        if (ThisLostLandInfo.lostLandExploreState.NowPositionIndex < 0)
        {
            ThisLostLandInfo.lostLandExploreState.NowPositionX = lostland_Grid_Def.map_x;
            ThisLostLandInfo.lostLandExploreState.NowPositionY = lostland_Grid_Def.map_y;
        }
        else
        {
            ThisLostLandInfo.lostLandExploreState.NowPositionX = lostland_Grid_Def.route_xs[ThisLostLandInfo.lostLandExploreState.NowPositionIndex];
            ThisLostLandInfo.lostLandExploreState.NowPositionY = lostland_Grid_Def.route_ys[ThisLostLandInfo.lostLandExploreState.NowPositionIndex];
        }
    }


    /// <summary>
    /// Rewinds the round clock so that `time` seconds count as already elapsed, then repositions
    /// the marker to match. Example: now 1000 and time 30 set both timestamps to 970.
    /// </summary>
    public static void ResetMoveState(int time)
    {
        TimeSystem TimeSystem = PlayerData.Me.GetTimeSystem();
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        double Timer = TimeSystem.RealTime + (Time.time - TimeSystem.IntoGameTime);
        CSV.lostland_map_def lostland_Map_Def = CSV.lostland_map_def.Get(ThisLostLandInfo.MapID);

        ThisLostLandInfo.LastUpdateProgressTime = Timer - time;
        ThisLostLandInfo.lostLandExploreState.ThisRoundStartTime = Timer - time;
        ResetMovePosition(time);
    }


    /// <summary>
    /// Order matters here. Experience is settled on the cell being left, before ExploreEventTrigger
    /// replaces NowBoxId with the target, and the next round is set up last.
    /// </summary>
    public static void ArriveTarget()
    {
        // 结算经验
        GetExp();
        // 事件
        ExploreEventTrigger(true);

        UpdateNextRound();
    }

    /// <summary>
    /// The cell's level, an override or the table value, indexes its experience arrays. The amount
    /// is scaled by the skill-7 percentage and truncated: 50 at 120 percent gives 60. That amount
    /// is credited to ExploreExperience and also handed out as a prop drop.
    /// </summary>
    static void GetExp()
    {
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();

        CSV.lostland_grid_def lostland_Grid_def = CSV.lostland_grid_def.Get(ThisLostLandInfo.NowBoxId);
        int lv = GetBoxLv(ThisLostLandInfo.NowBoxId);
        int GetSkillEffect_7 = (int)(lostland_Grid_def.exp_values[lv] * (LostLandSkillModule.GetSkillEffect(7) / 100f));

        ThisLostLandInfo.ExploreExperience += GetSkillEffect_7;
        LostLandPropDrop(lostland_Grid_def.exp_types[lv], lostland_Grid_def.exp_ids[lv], GetSkillEffect_7);
    }

    /// <summary>
    /// Counts the visited cell per map and per trip, optionally charges the round's cost, moves
    /// onto the target cell and resolves the event for that cell's level.
    /// </summary>
    static void ExploreEventTrigger(bool IsNeedExpends)
    {
        TimeSystem time = PlayerData.Me.GetTimeSystem();
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        CSV.lostland_map_def map_Def = CSV.lostland_map_def.Get(ThisLostLandInfo.MapID);


        // Per-map visit counts are keyed by the map ID as text and are not cleared by
        // ClearExplore.
        if (ThisLostLandInfo.ExploreBoxNumDic.ContainsKey(ThisLostLandInfo.MapID + ""))
        {
            ThisLostLandInfo.ExploreBoxNumDic[string.Empty + ThisLostLandInfo.MapID]++;
        }
        else
        {
            ThisLostLandInfo.ExploreBoxNumDic[string.Empty + ThisLostLandInfo.MapID] = 1;
        }

        ThisLostLandInfo.ExploreBoxNum++;
        // UpdateRoundNoExpends passes false, so those rounds cost no resources.
        if (IsNeedExpends)
        {
            ResourceConsumption(ThisLostLandInfo, map_Def);
        }

        ThisLostLandInfo.NowBoxId = ThisLostLandInfo.NextBoxID;
        int EventID = CSV.lostland_grid_def.Get(ThisLostLandInfo.NowBoxId).event_levels_ids[GetBoxLv(ThisLostLandInfo.NowBoxId)];
        CSV.lostland_event_def lostland_Event_Def = CSV.lostland_event_def.Get(EventID);
        // Events other than type 1 are queued for the player, with their use count taken from the
        // first parameter. Type 1 resolves at once as drops.
        if (lostland_Event_Def.event_type != 1)
        {
            EventInfo tempEventInfo = new EventInfo();
            tempEventInfo.ID = EventID;
            tempEventInfo.Type = lostland_Event_Def.event_type;
            tempEventInfo.UseTimes = (int)(lostland_Event_Def.event_paras1[0]);
            ThisLostLandInfo.EventList.Add(tempEventInfo);
            if (LostLandExplorePanel.Me != null)
            {
                // At this point NextBoxID equals the new NowBoxId, so the icon goes on the cell
                // just reached.
                LostLandExplorePanel.Me.InitDropIcon(ThisLostLandInfo.NextBoxID, null, EventID);
            }
        }
        else
        {
            List<string> DropMessage = new List<string>();
            DropMessage.AddRange(LostLandDrop(lostland_Event_Def.drop_id));
            // Each extra drop rolls 0 to 9999 against a chance out of 10000. For example, a first
            // parameter of 2500 fires about a quarter of the time.
            int TempInt = UnityEngine.Random.Range(0, 10000);
            if (TempInt < lostland_Event_Def.event_paras1[0])
            {
                DropMessage.AddRange(LostLandDrop((int)lostland_Event_Def.event_paras2[0]));
            }

            TempInt = UnityEngine.Random.Range(0, 10000);
            if (TempInt < lostland_Event_Def.event_paras3[0])
            {
                DropMessage.AddRange(LostLandDrop((int)lostland_Event_Def.event_paras4[0]));
            }

            if (LostLandExplorePanel.Me != null)
            {
                LostLandExplorePanel.Me.InitDropIcon(ThisLostLandInfo.NextBoxID, DropMessage, 0);
            }

        }

        // 下一格Box
        ThisLostLandInfo.NextBoxID = 0;

    }

    /// <summary>
    /// Either starts another round, or marks the trip finished with the current time and shows the
    /// end hint when the exploration panel is open.
    /// </summary>
    static void UpdateNextRound()
    {
        if (!SetIsExploreFinish())
        {
            InitNextActive();
        }
        else
        {
            TimeSystem time = PlayerData.Me.GetTimeSystem();
            double NowTime = time.RealTime + (Time.time - time.IntoGameTime);
            LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();

            ThisLostLandInfo.IsFinishExplore = true;
            ThisLostLandInfo.EndTime = NowTime;
            if (LostLandExplorePanel.Me != null)
            {
                LoadPanel.AddPanel("ShowHintInfoPanel");
                ShowHintInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(1167), DescFormat.GetWorldStockDesc(1168), true);
            }
        }


    }

    /// <summary>
    /// True when resources cannot pay another round, when elapsed time plus speed-up exceeds the
    /// maximum, or when the remaining time is shorter than one round. Example: 40 seconds left with
    /// a 49-second round ends the trip. EndTime is written only in the time cases, and the caller
    /// writes it again.
    /// </summary>
    static bool SetIsExploreFinish()
    {
        TimeSystem time = PlayerData.Me.GetTimeSystem();
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        CSV.lostland_map_def map_Def = CSV.lostland_map_def.Get(ThisLostLandInfo.MapID);
        if (!ResourceIsEnough(ThisLostLandInfo, map_Def))
        {
            return true;
        }

        double NowTime = time.RealTime + (Time.time - time.IntoGameTime);
        double ExploreRoundTime = GetExploreRoundTime();
        if ((NowTime - ThisLostLandInfo.StartTime + ThisLostLandInfo.PropSpeedUpTime) > GetExploreMaxTime() || GetExploreRemainingTime() < ExploreRoundTime)
        {
            ThisLostLandInfo.EndTime = NowTime;
            return true;
        }
        return false;

    }

    /// <summary>
    /// Sets up a round: choose a target, restart the round clock, put the marker on the current
    /// cell's centre, and derive the movement speed from the length of the path.
    /// </summary>
    static void InitNextActive()
    {
        TimeSystem time = PlayerData.Me.GetTimeSystem();
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        CSV.lostland_map_def map_Def = CSV.lostland_map_def.Get(ThisLostLandInfo.MapID);

        GetNextBoxID();


        double NowTime = time.RealTime + (Time.time - time.IntoGameTime);
        ThisLostLandInfo.LastUpdateProgressTime = NowTime;


        ThisLostLandInfo.lostLandExploreState.StartMoveBoxID = ThisLostLandInfo.NowBoxId;
        // The start cell's successor wraps to grids_start_id past the last cell.
        ThisLostLandInfo.lostLandExploreState.StartNextBoxID = ThisLostLandInfo.lostLandExploreState.StartMoveBoxID + 1;
        if (ThisLostLandInfo.lostLandExploreState.StartNextBoxID > map_Def.grids_stop_id)
        {

            ThisLostLandInfo.lostLandExploreState.StartNextBoxID = map_Def.grids_start_id;
        }

        ThisLostLandInfo.lostLandExploreState.NowPositionX = CSV.lostland_grid_def.Get(ThisLostLandInfo.NowBoxId).map_x;
        ThisLostLandInfo.lostLandExploreState.NowPositionY = CSV.lostland_grid_def.Get(ThisLostLandInfo.NowBoxId).map_y;
        ThisLostLandInfo.lostLandExploreState.NowPositionIndex = 0;


        // The count matches the steps ResetMovePosition walks: each cell from NowBoxId up to but
        // excluding NextBoxID adds its route points plus one for its centre. Example: cells with 3
        // and 2 route points total 7.
        int TotalPointCount = 0;
        if (ThisLostLandInfo.NowBoxId > ThisLostLandInfo.NextBoxID)
        {
            for (int i = ThisLostLandInfo.NowBoxId; i <= map_Def.grids_stop_id; i++)
            {
                CSV.lostland_grid_def lostland_Grid_Def = CSV.lostland_grid_def.Get(i);
                TotalPointCount += lostland_Grid_Def.route_xs.Length + 1;
            }

            for (int i = map_Def.grids_start_id; i < ThisLostLandInfo.NextBoxID; i++)
            {
                CSV.lostland_grid_def lostland_Grid_Def = CSV.lostland_grid_def.Get(i);
                TotalPointCount += lostland_Grid_Def.route_xs.Length + 1;
            }
        }
        else
        {
            for (int i = ThisLostLandInfo.NowBoxId; i < ThisLostLandInfo.NextBoxID; i++)
            {
                CSV.lostland_grid_def lostland_Grid_Def = CSV.lostland_grid_def.Get(i);
                TotalPointCount += lostland_Grid_Def.route_xs.Length + 1;
            }
        }

        ThisLostLandInfo.lostLandExploreState.ThisRoundStartTime = ThisLostLandInfo.LastUpdateProgressTime;

        // Points per second. With 7 points, time_round 60 and skill 100 percent, the speed is
        // about 0.117. ResetMovePosition multiplies elapsed seconds by this value.
        ThisLostLandInfo.lostLandExploreState.MoveSpeed = (TotalPointCount * 1f) / (map_Def.time_round * ((LostLandSkillModule.GetSkillEffect(5) * 1f) / 100f));
        ThisLostLandInfo.lostLandExploreState.IsMoving = true;


        if (LostLandExplorePanel.Me != null)
        {
            LostLandExplorePanel.Me.InitLight();
        }


    }

    /// <summary>
    /// Recomputes MoveSpeed the way InitNextActive does, without touching the target, the
    /// timestamps or the position.
    /// </summary>
    public static void ResetMoveSpeed()
    {
        TimeSystem time = PlayerData.Me.GetTimeSystem();
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        CSV.lostland_map_def map_Def = CSV.lostland_map_def.Get(ThisLostLandInfo.MapID);


        int TotalPointCount = 0;
        if (ThisLostLandInfo.NowBoxId > ThisLostLandInfo.NextBoxID)
        {
            for (int i = ThisLostLandInfo.NowBoxId; i <= map_Def.grids_stop_id; i++)
            {
                CSV.lostland_grid_def lostland_Grid_Def = CSV.lostland_grid_def.Get(i);
                TotalPointCount += lostland_Grid_Def.route_xs.Length + 1;
            }

            for (int i = map_Def.grids_start_id; i < ThisLostLandInfo.NextBoxID; i++)
            {
                CSV.lostland_grid_def lostland_Grid_Def = CSV.lostland_grid_def.Get(i);
                TotalPointCount += lostland_Grid_Def.route_xs.Length + 1;
            }
        }
        else
        {
            for (int i = ThisLostLandInfo.NowBoxId; i < ThisLostLandInfo.NextBoxID; i++)
            {
                CSV.lostland_grid_def lostland_Grid_Def = CSV.lostland_grid_def.Get(i);
                TotalPointCount += lostland_Grid_Def.route_xs.Length + 1;
            }
        }

        ThisLostLandInfo.lostLandExploreState.MoveSpeed = (TotalPointCount * 1f) / (map_Def.time_round * ((LostLandSkillModule.GetSkillEffect(5) * 1f) / 100f));
    }

    /// <summary>
    /// Seconds left in the current round, clamped to between zero and one round length. Example: a
    /// 49-second round begun 10 seconds ago returns 39.
    /// </summary>
    public static double GetThisRoundTime()
    {
        TimeSystem time = PlayerData.Me.GetTimeSystem();
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        CSV.lostland_map_def map_Def = CSV.lostland_map_def.Get(ThisLostLandInfo.MapID);

        double NowTime = time.RealTime + (Time.time - time.IntoGameTime);

        double ExploreRoundTime = GetExploreRoundTime();
        double ResidualsTime = ThisLostLandInfo.lostLandExploreState.ThisRoundStartTime;

        double EndTime = ExploreRoundTime - (NowTime - ResidualsTime);
        if (EndTime < 0)
        {
            return 0;
        }
        else if (EndTime > ExploreRoundTime)
        {
            return ExploreRoundTime;
        }
        else
        {
            return EndTime;
        }

    }


    /// <summary>
    /// NowTime+residual &gt; NowTime reduces to GetResidualsTime being positive, so this returns
    /// true once that estimate reaches zero or less.
    /// </summary>
    public static bool IsFinishExplor()
    {
        TimeSystem time = PlayerData.Me.GetTimeSystem();
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        CSV.lostland_map_def map_Def = CSV.lostland_map_def.Get(ThisLostLandInfo.MapID);


        double NowTime = time.RealTime + (Time.time - time.IntoGameTime);
        double BeginTime = ThisLostLandInfo.StartTime;

        double ThisEndTime = NowTime + GetResidualsTime();
        if (ThisEndTime > NowTime)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Estimates the seconds the remaining resources last. Take the rounds they can still pay,
    /// minus the current one, truncated, times the round length, then add what is left of this
    /// round. Example: stock 30, cost 8 and a 49-second round with 39 seconds left give (int)2.75 =
    /// 2, so 98+39 = 137.
    /// </summary>
    public static double GetResidualsTime()
    {
        TimeSystem time = PlayerData.Me.GetTimeSystem();
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        CSV.lostland_map_def map_Def = CSV.lostland_map_def.Get(ThisLostLandInfo.MapID);


        double NowTime = time.RealTime + (Time.time - time.IntoGameTime);
        double BeginTime = ThisLostLandInfo.StartTime;

        float RoundResourceConsumption = GetRoundResourceConsumption(ThisLostLandInfo, map_Def);

        double Residual = ((int)((ThisLostLandInfo.ResourceValue / RoundResourceConsumption) - 1)) * GetExploreRoundTime();
        double Residuals = Residual + GetThisRoundTime();


        return Residuals;
    }

    /// <summary>
    /// Lists the path from the current cell to the target for display: each walked cell's centre
    /// followed by its route points, in the same order ResetMovePosition counts them, then the
    /// target cell's centre.
    /// </summary>
    public static List<Vector2> GetWayPoint()
    {
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        CSV.lostland_map_def map_Def = CSV.lostland_map_def.Get(ThisLostLandInfo.MapID);
        List<Vector2> TempList = new List<Vector2>();

        if (ThisLostLandInfo.NowBoxId > ThisLostLandInfo.NextBoxID)
        {
            for (int i = ThisLostLandInfo.NowBoxId; i <= map_Def.grids_stop_id; i++)
            {
                CSV.lostland_grid_def lostland_Grid_Def = CSV.lostland_grid_def.Get(i);
                TempList.Add(new Vector2(lostland_Grid_Def.map_x, lostland_Grid_Def.map_y));
                for (int j = 0; j < lostland_Grid_Def.route_xs.Length; j++)
                {
                    TempList.Add(new Vector2(lostland_Grid_Def.route_xs[j], lostland_Grid_Def.route_ys[j]));
                }
            }

            for (int i = map_Def.grids_start_id; i < ThisLostLandInfo.NextBoxID; i++)
            {
                CSV.lostland_grid_def lostland_Grid_Def = CSV.lostland_grid_def.Get(i);
                TempList.Add(new Vector2(lostland_Grid_Def.map_x, lostland_Grid_Def.map_y));
                for (int j = 0; j < lostland_Grid_Def.route_xs.Length; j++)
                {
                    TempList.Add(new Vector2(lostland_Grid_Def.route_xs[j], lostland_Grid_Def.route_ys[j]));
                }
            }
            CSV.lostland_grid_def lostland_Grid_Def1 = CSV.lostland_grid_def.Get(ThisLostLandInfo.NextBoxID);
            TempList.Add(new Vector2(lostland_Grid_Def1.map_x, lostland_Grid_Def1.map_y));
        }
        else
        {
            for (int i = ThisLostLandInfo.NowBoxId; i < ThisLostLandInfo.NextBoxID; i++)
            {
                CSV.lostland_grid_def lostland_Grid_Def = CSV.lostland_grid_def.Get(i);
                TempList.Add(new Vector2(lostland_Grid_Def.map_x, lostland_Grid_Def.map_y));
                for (int j = 0; j < lostland_Grid_Def.route_xs.Length; j++)
                {
                    TempList.Add(new Vector2(lostland_Grid_Def.route_xs[j], lostland_Grid_Def.route_ys[j]));
                }
            }
            CSV.lostland_grid_def lostland_Grid_Def1 = CSV.lostland_grid_def.Get(ThisLostLandInfo.NextBoxID);
            TempList.Add(new Vector2(lostland_Grid_Def1.map_x, lostland_Grid_Def1.map_y));
        }

        return TempList;
    }


    /// <summary>
    /// Replays up to RoundNum rounds in a row and stops early once the trip is finished. Only
    /// resources are checked here: a round runs only when it can be paid, and the trip ends when
    /// the next one cannot. Every EndTime written in the loop is the single time read on entry.
    /// </summary>
    public static void UpdateRound(int RoundNum)
    {
        TimeSystem time = PlayerData.Me.GetTimeSystem();
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        CSV.lostland_map_def map_Def = CSV.lostland_map_def.Get(ThisLostLandInfo.MapID);
        double DoubleTime = time.RealTime + (Time.time - time.IntoGameTime);

        for (int i = 0; i < RoundNum; i++)
        {
            if (!ThisLostLandInfo.IsFinishExplore)
            {
                if (ResourceIsEnough(ThisLostLandInfo, map_Def))
                {
                    // Zero means no round was set up since the last arrival, so a target has to be
                    // picked before settling.
                    if (ThisLostLandInfo.NextBoxID == 0)
                    {
                        GetNextBoxID();
                    }

                    // 结算经验
                    GetExp();
                    // 事件
                    ExploreEventTrigger(true);

                    if (ResourceIsEnough(ThisLostLandInfo, map_Def))
                    {
                        InitNextActive();
                    }
                    else
                    {
                        ThisLostLandInfo.IsFinishExplore = true;
                        ThisLostLandInfo.EndTime = DoubleTime;
                        if (LostLandExplorePanel.Me != null)
                        {
                            LoadPanel.AddPanel("ShowHintInfoPanel");
                            ShowHintInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(1167), DescFormat.GetWorldStockDesc(1168), true);
                        }
                        break;
                    }
                }
                else
                {
                    ThisLostLandInfo.IsFinishExplore = true;
                    ThisLostLandInfo.EndTime = DoubleTime;
                    if (LostLandExplorePanel.Me != null)
                    {
                        LoadPanel.AddPanel("ShowHintInfoPanel");
                        ShowHintInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(1167), DescFormat.GetWorldStockDesc(1168), true);
                    }
                    break;
                }
            }
            else
            {
                break;
            }
        }
    }



    /// <summary>
    /// Settles RoundNum rounds without charging or checking resources. Every round except the last
    /// sets up a successor, and the last does so only when the trip is not finished.
    /// </summary>
    public static void UpdateRoundNoExpends(int RoundNum)
    {
        TimeSystem time = PlayerData.Me.GetTimeSystem();
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        CSV.lostland_map_def map_Def = CSV.lostland_map_def.Get(ThisLostLandInfo.MapID);
        double DoubleTime = time.RealTime + (Time.time - time.IntoGameTime);

        for (int i = 0; i < RoundNum; i++)
        {
            if (ThisLostLandInfo.NextBoxID == 0)
            {
                GetNextBoxID();
            }
            // 结算经验
            GetExp();
            // 事件
            ExploreEventTrigger(false);
            if (i < (RoundNum - 1) || !ThisLostLandInfo.IsFinishExplore)
            {
                InitNextActive();
            }
        }
    }


    /// <summary>
    /// Catches up on whole rounds that passed unobserved since LastUpdateProgressTime and replays
    /// them through UpdateRound. Once the trip time has run out, only rounds up to its end are
    /// counted and the trip is then forced to finish.
    /// </summary>
    public static void ConclusionExploreReward()
    {
        TimeSystem time = PlayerData.Me.GetTimeSystem();
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        CSV.lostland_map_def map_Def = CSV.lostland_map_def.Get(ThisLostLandInfo.MapID);

        if (!ThisLostLandInfo.IsFinishExplore)
        {
            bool FinishExplore = false;
            double TempLastUpdateProgressTime = 0;
            double RealTimeTimer = time.RealTime + (Time.time - time.IntoGameTime);

            int TempInt = 0;


            if (GetExploreRemainingTime() <= 0)
            {
                // Only time up to the trip's end counts, and speed-up brings that end forward.
                // Example: StartTime 0, max 3600, speed-up 600 and last update 2900 leave 100
                // seconds, which is 2 rounds of 49 seconds.
                TempLastUpdateProgressTime = (ThisLostLandInfo.StartTime + GetExploreMaxTime() - ThisLostLandInfo.PropSpeedUpTime) - ThisLostLandInfo.LastUpdateProgressTime;
                FinishExplore = true;
                if (LostLandExplorePanel.Me != null)
                {
                    LoadPanel.AddPanel("ShowHintInfoPanel");
                    ShowHintInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(1167), DescFormat.GetWorldStockDesc(1168), true);
                }

                TempInt = (int)(TempLastUpdateProgressTime / GetExploreRoundTime());

            }
            else
            {
                // The speed-up terms cancel, leaving the seconds since the last progress update.
                TempLastUpdateProgressTime = (RealTimeTimer + ThisLostLandInfo.PropSpeedUpTime) - (ThisLostLandInfo.PropSpeedUpTime) - ThisLostLandInfo.LastUpdateProgressTime;

                TempInt = (int)(TempLastUpdateProgressTime / GetExploreRoundTime());
                if (TempInt > 0)
                {
                    // A timestamp below 1 is treated as never set, and it is rebuilt from
                    // StartTime. In any case, each replayed round reaches InitNextActive, which
                    // resets it to the current time.
                    if (ThisLostLandInfo.LastUpdateProgressTime < 1)
                    {
                        ThisLostLandInfo.LastUpdateProgressTime = ThisLostLandInfo.StartTime + (GetExploreRoundTime() * TempInt);
                    }
                    else
                    {
                        ThisLostLandInfo.LastUpdateProgressTime += (GetExploreRoundTime() * TempInt);
                    }
                }

            }

            // Less than one whole round elapsed means nothing is replayed, even when the time has
            // run out.
            if (TempInt > 0)
            {
                UpdateRound(TempInt);
                if (FinishExplore)
                {
                    ThisLostLandInfo.IsFinishExplore = true;
                    ThisLostLandInfo.EndTime = RealTimeTimer;
                }
            }



        }
    }

    /// <summary>
    /// A per-trip level override, keyed by the cell ID as text, wins over the cell's table level.
    /// </summary>
    public static int GetBoxLv(int BoxID)
    {
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        if (ThisLostLandInfo.BoxLvDic.ContainsKey(string.Empty + BoxID))
        {
            return ThisLostLandInfo.BoxLvDic[string.Empty + BoxID];
        }
        else
        {
            return CSV.lostland_grid_def.Get(BoxID).level;
        }
    }

    /// <summary>
    /// Rolls 0 to 9999 and walks step_chances as consecutive bands, subtracting each weight from
    /// the roll. Example: chances [6000,3000,1000] with nums [3,5,7] and a roll of 7000 land in the
    /// second band, giving a step of Range(3,5), so 3 or 4. The first band yields 1 up to
    /// step_nums[0]-1. A roll past every band keeps the step at 1.
    /// </summary>
    public static void GetNextBoxID()
    {
        int Step = 1;
        int TempInt = UnityEngine.Random.Range(0, 10000);
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        CSV.lostland_map_def map_Def = CSV.lostland_map_def.Get(ThisLostLandInfo.MapID);
        for (int i = 0; i < map_Def.step_chances.Length; i++)
        {
            if (TempInt < map_Def.step_chances[i])
            {
                if (i == 0)
                {
                    Step = UnityEngine.Random.Range(1, map_Def.step_nums[i]);
                }
                else
                {
                    Step = UnityEngine.Random.Range(map_Def.step_nums[i - 1], map_Def.step_nums[i]);
                }
                break;
            }
            TempInt -= map_Def.step_chances[i];
        }


        ThisLostLandInfo.NextBoxID = ThisLostLandInfo.NowBoxId;

        int tempInt = 0;
        // Only cells that are not locked, or are listed in UnLockBox, count toward the step.
        // Locked cells are passed over, and the walk wraps at grids_stop_id.
        while (tempInt < Step)
        {
            ThisLostLandInfo.NextBoxID += 1;
            if (ThisLostLandInfo.NextBoxID > map_Def.grids_stop_id)
            {
                ThisLostLandInfo.NextBoxID = map_Def.grids_start_id;
            }
            int GetBoxid = ThisLostLandInfo.NextBoxID;
            if (CSV.lostland_grid_def.Get(GetBoxid).is_locked == 0 || ThisLostLandInfo.UnLockBox.Contains(GetBoxid))
            {
                tempInt++;
            }
        }
    }

    /// <summary>
    /// Each drop string is split on '|' and each field on '='. The values of the first three fields
    /// are read in order as type, ID and count, and each is granted. A null result is returned
    /// unchanged, with nothing granted.
    /// </summary>
    public static List<string> LostLandDrop(int DropID)
    {
        List<string> DropMessage = DropModule.AnalysisDrop(DropID);
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        if (DropMessage != null)
        {
            for (int i = 0; i < DropMessage.Count; i++)
            {
                string[] tempArray = DropMessage[i].Split('|');
                int pTypeTmp = int.Parse(tempArray[0].Split('=')[1]);
                int pIdTmp = int.Parse(tempArray[1].Split('=')[1]);
                int pNumTmp = int.Parse(tempArray[2].Split('=')[1]);
                LostLandPropDrop(pTypeTmp, pIdTmp, pNumTmp);
            }

        }
        return DropMessage;
    }

    /// <summary>
    /// Grants the prop and merges it into the trip's DropList by type and ID, adding to the count
    /// of an existing entry or appending a new one. It then floats a "name * count" hint, which
    /// needs GameHintPanel.Me to exist.
    /// </summary>
    public static void LostLandPropDrop(int pType, int pID, int pNum)
    {
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        DropModule.AddDropProp(pType, pID, pNum);
        Boolean hasPropInDrop = false;
        for (int i = 0; i < ThisLostLandInfo.DropList.Count; i++)
        {
            if (ThisLostLandInfo.DropList[i].Type == pType && ThisLostLandInfo.DropList[i].ID == pID)
            {
                hasPropInDrop = true;
                ThisLostLandInfo.DropList[i].Num += pNum;
                break;
            }
        }

        if (!hasPropInDrop)
        {
            ThisLostLandInfo.DropList.Add(PropModule.CreatProp(pType, pID, pNum));
        }

        GameHintPanel.Me.InitSuspension(PropModule.GetPropName(pType, pID) + " * " + pNum);
    }

    /// <summary>
    /// Converts props into resource units. Food uses increase_food divided by
    /// satiation_material_rate: 50 over 10 times 2 items gives 10. Other props must match a type
    /// and ID pair in the map's parallel carried-material arrays and use that entry's rate.
    /// Anything unmatched is worth 0.
    /// </summary>
    public static float GetResourceVaule(int PropType, int PropID, int Num)
    {
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        CSV.lostland_map_def lostland_Map_Def = CSV.lostland_map_def.Get(ThisLostLandInfo.MapID);

        if (PropType == (int)PropModule.PropType.Food)
        {
            CSV.food_def food_Def = CSV.food_def.Get(PropID);
            return ((food_Def.increase_food * 1f) / (lostland_Map_Def.satiation_material_rate)) * Num;
        }

        for (int i = 0; i < lostland_Map_Def.materials_carried_type.Length; i++)
        {
            if (PropType == lostland_Map_Def.materials_carried_type[i] && PropID == lostland_Map_Def.materials_carried_ids[i])
            {
                return (lostland_Map_Def.materials_rate[i]) * Num;
            }
        }
        return 0;
    }

    public static void UpdateShop()
    {
        TimeSystem time = PlayerData.Me.GetTimeSystem();
        double DoubleTimer = time.RealTime + (Time.time - time.IntoGameTime);
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();

        // The shop refreshes when it has never been stamped ("0"), when more than 86400 seconds
        // have passed since the stamp, or when the list is empty. An empty roll therefore triggers
        // another refresh on the next call.
        if (ThisLostLandInfo.losLandShop.UpdateTime == "0" || (DoubleTimer - double.Parse(ThisLostLandInfo.losLandShop.UpdateTime)) > 86400 || ThisLostLandInfo.losLandShop.ShopList.Count == 0)
        {
            ThisLostLandInfo.losLandShop.UpdateTime = string.Empty + DoubleTimer;

            ThisLostLandInfo.losLandShop.ShopList.Clear();
            ThisLostLandInfo.losLandShop.buyShopTimesDic.Clear();

            foreach (var item in CSV.lostland_mall.ms_table)
            {
                int TempInt = UnityEngine.Random.Range(0, 10000);
                // Each mall entry gets its own roll and is listed when the roll falls in its
                // half-open range, from disp_rand_min up to but not including disp_rand_max.
                if (TempInt >= item.Value.disp_rand_min && TempInt < item.Value.disp_rand_max)
                {
                    ThisLostLandInfo.losLandShop.ShopList.Add(item.Value.id);
                }
            }
        }
    }

    /// <summary>
    /// Credits the searching points of each goal of the trip's map (lostland_searching) whose term
    /// now holds, once for good: the map's "Explored" share in LostLandPanel.
    /// </summary>
    public static void UpdateSearchingPoint()
    {
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        string MapKey = string.Empty + ThisLostLandInfo.MapID;
        foreach (CSV.lostland_searching searching in CSV.lostland_searching.ms_table.Values)
        {
            if (searching.map == ThisLostLandInfo.MapID && !ThisLostLandInfo.FinishTaskList.Contains(searching.id)
                && RewardEventCondition.GetConditionState(searching.term_ids, searching.term_paras1, searching.term_paras2, searching.term_paras3, 0))
            {
                ThisLostLandInfo.FinishTaskList.Add(searching.id);
                // A map key with no entry yet reads as 0, so the first credit starts the total at
                // zero. Adding the ID to FinishTaskList first keeps a goal from being credited
                // twice.
                ThisLostLandInfo.TaskIntegral.TryGetValue(MapKey, out int Integral);
                ThisLostLandInfo.TaskIntegral[MapKey] = Integral + searching.searching_point;
            }
        }
    }

    public static void DeleteEvent(int EventIndex)
    {
        LostLandInfo ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();

        // The index must be within EventList, and later events shift down by one. The open
        // exploration panel is refreshed afterwards.
        ThisLostLandInfo.EventList.RemoveAt(EventIndex);

        if (LostLandExplorePanel.Me != null)
        {
            LostLandExplorePanel.Me.InitFunction();
        }

    }

}
