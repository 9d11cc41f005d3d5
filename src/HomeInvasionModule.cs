/*
 * Schedules, spawns and resolves animal invasions of the home base through static helpers over the
 * shared HomeInvasionInfo and monster list. InitInvasion sets the next happen time, the warning
 * window and the content row, then CreateInvasionMonster rebuilds the monster list from that row.
 * UpdateHomeInvasion is polled to move between the waiting, warning, active and finished states,
 * and every outcome calls InitInvasion again, so each invasion schedules the next one. PropLoss
 * removes backpack items according to the current content row and skips protected items through
 * PropIsCanLoss. Times are world seconds; CDTime, WarnTime and ContinueTime are multiplied by
 * 3600.
 */
using UnityEngine;
using System.Collections.Generic;
using CSV;
public class HomeInvasionModule : MonoBehaviour
{
	public static void InitInvasion ()
	{
		HomeInvasionInfo ThisHomeInvasion = PlayerData.Me.GethomeInvasion ();
		WorldBaseInfo ThisWorldInfo = PlayerData.Me.GetWorldInfo ();
		GameProperty GPro = PlayerData.Me.GetGProperty ();
		animal_attack_def animal_attack_Def = animal_attack_def.Get (1);
		// The first four invasions use fixed config rows, chosen by InvasionTimes before it is
		// incremented. The first stores an absolute time of first_happen_time hours instead of
		// adding to the current world time. Its WarnTime of -1 selects the branches without a
		// warning window.
		if (ThisHomeInvasion.InvasionTimes == 0) {
			ThisHomeInvasion.CDTime = animal_attack_Def.first_happen_time;
			//计算下次出现时间世界时间
			ThisHomeInvasion.NextHappenTime = "" + animal_attack_Def.first_happen_time * 3600;
			ThisHomeInvasion.WarnTime = -1;
			ThisHomeInvasion.ContentTabID = animal_attack_days.Get (100).monster_seq[0];
		} else if (ThisHomeInvasion.InvasionTimes == 1) {
			ThisHomeInvasion.CDTime = animal_attack_Def.second_happen_time;
			//计算下次出现时间世界时间
			ThisHomeInvasion.NextHappenTime = "" + (ThisWorldInfo.TheWorldTimeLong + ThisHomeInvasion.CDTime * 3600);
			ThisHomeInvasion.WarnTime = animal_attack_Def.animal_warn_time;
			ThisHomeInvasion.ContentTabID = animal_attack_days.Get (101).monster_seq[0];
		} else if (ThisHomeInvasion.InvasionTimes == 2) {
			ThisHomeInvasion.CDTime = animal_attack_Def.third_happen_time;
			//计算下次出现时间世界时间
			ThisHomeInvasion.NextHappenTime = "" + (ThisWorldInfo.TheWorldTimeLong + ThisHomeInvasion.CDTime * 3600);
			ThisHomeInvasion.WarnTime = animal_attack_Def.animal_warn_time;
			ThisHomeInvasion.ContentTabID = animal_attack_days.Get (102).monster_seq [0];
		} else if (ThisHomeInvasion.InvasionTimes == 3) {
			ThisHomeInvasion.CDTime = animal_attack_Def.forth_happen_time;
			//计算下次出现时间世界时间
			ThisHomeInvasion.NextHappenTime = "" + (ThisWorldInfo.TheWorldTimeLong + ThisHomeInvasion.CDTime * 3600);
			ThisHomeInvasion.WarnTime = animal_attack_Def.animal_warn_time;
			ThisHomeInvasion.ContentTabID = animal_attack_days.Get (103).monster_seq [0];
		} else {

		    //动物袭击时间
		    if(GPro.functionAccess.AnimalInvasionTime == "0")
		    {
				// Integer Random.Range excludes the upper bound, so + 1 makes the configured max
				// reachable; a range of 4 to 8 picks one of 4..8.
				ThisHomeInvasion.CDTime = UnityEngine.Random.Range(animal_attack_Def.animal_attack_time_min, animal_attack_Def.animal_attack_time_max + 1);
		    }
		    else
            {
                // An override other than "0" is read as "min_max" in hours; a string without '_'
                // throws.
                string[] _tmpStr = GPro.functionAccess.AnimalInvasionTime.Split('_');
                ThisHomeInvasion.CDTime = UnityEngine.Random.Range(int.Parse(_tmpStr[0]), int.Parse(_tmpStr[1]) + 1);
            }
            ThisHomeInvasion.NextHappenTime = "" + (ThisWorldInfo.TheWorldTimeLong + ThisHomeInvasion.CDTime * 3600);
			ThisHomeInvasion.WarnTime = animal_attack_Def.animal_warn_time;
			// WarnTime was just set here, so GetInvasionID takes its weighted path when the
			// configured warn time is positive.
			ThisHomeInvasion.ContentTabID = GetInvasionID ();
		}
		// The counter advances after the content row is chosen, so GetInvasionID sees the count
		// from before the increment.
		ThisHomeInvasion.InvasionTimes++;
		ThisHomeInvasion.InvasionIsHappen = false;
		ThisHomeInvasion.IsWarn = false;
		//生成怪物并保存
		CreateInvasionMonster (ThisHomeInvasion.ContentTabID);
	}
	//根据时间概率出敌人
	private static int GetInvasionID ()
	{
		HomeInvasionInfo ThisHomeInvasion = PlayerData.Me.GethomeInvasion ();
        GameProperty GPro = PlayerData.Me.GetGProperty();
        int result = 0;
		if (ThisHomeInvasion.WarnTime > 0) {
			//暂时使用的是攻击第几天开始动车
			long ThisSec = long.Parse (PlayerData.Me.GethomeInvasion().NextHappenTime) / (24 * 3600);
            // Each matching row rolls again and overwrites result, so the last matching row in
            // table order decides. If no row matches or no weight is hit, 0 is returned.
            foreach (var item in animal_attack_days.ms_table)
            {
                if (ThisSec >= item.Value.days_min)
                {
                    if (ThisSec < item.Value.days_max || item.Value.days_max == -1)
                    {
                        // Weighted pick over 0..9999: each weight is subtracted until the roll
                        // falls below one. With weights 3000 and 7000 and a roll of 4500, 4500 >=
                        // 3000, so it becomes 1500, which is below 7000, and the second entry
                        // wins.
                        int RandValue = UnityEngine.Random.Range(0, 10000);
                        // The alternate weight table is used only with the purchased option, after
                        // more than five invasions, and on even counts.
                        if (GPro.functionAccess.IsBuyStrengthenAnimalInvasion && ThisHomeInvasion.InvasionTimes > 5 && ThisHomeInvasion.InvasionTimes % 2 == 0)
                        {
                            for (int i = 0; i < item.Value.monster_function45_seq.Length; i++)
                            {
                                if (RandValue < item.Value.monster_function45_rand[i])
                                {
                                    result = item.Value.monster_function45_seq[i];
                                    break;
                                }
                                RandValue -= item.Value.monster_function45_rand[i];
                            }
                        }
                        else
                        {
                            for (int i = 0; i < item.Value.monster_seq.Length; i++)
                            {
                                if (RandValue < item.Value.monster_rand[i])
                                {
                                    result = item.Value.monster_seq[i];
                                    break;
                                }
                                RandValue -= item.Value.monster_rand[i];
                            }
                        }
                    }
                }
            }
        }
		else {
			//如果预警时间等于-1则默认出怪第一波怪物
			result = animal_attack_days.Get (100).monster_seq [0];
		}
		return result;
	}
	//当入侵生成时生成生成侵袭怪物
	private static void CreateInvasionMonster (int InvasionID)
	{
		animal_attack_days_content Def_Invasion = animal_attack_days_content.Get (InvasionID);
		// An unknown content ID leaves the existing monster list untouched.
		if (Def_Invasion != null) {
			HomeInvasionInfo ThisHomeInvasion = PlayerData.Me.GethomeInvasion ();
			//怪物数量
			int _MonsterNum = UnityEngine.Random.Range (Def_Invasion.monster_num_min, Def_Invasion.monster_num_max + 1);
			ThisHomeInvasion.MonsterNum = _MonsterNum;
			ThisHomeInvasion.ContinueTime = Def_Invasion.monster_attack_defeat_time;
			List<MonsterInfo> MList = PlayerData.Me.GetHomeInvasionMonster ();
			MList.Clear ();
			for (int i = 0; i < _MonsterNum; i++) {
				//生成怪物
				MonsterInfo temp = Monster.CreateMonster (Def_Invasion.monster_id, 0, false);
				//位置
                animal_attack_def ThisHomeInvasionDef = animal_attack_def.Get(1);
				// One random index selects both x and y, so the two position arrays are paired by
				// index.
				int _PosInfoIndex = UnityEngine.Random.Range (0, ThisHomeInvasionDef.animal_attack_position_x.Length);
				//判断预警时间是否大于0，出生在边缘
				if (ThisHomeInvasion.WarnTime > 0) {
					temp.x = ThisHomeInvasionDef.animal_attack_position_x [_PosInfoIndex];
					temp.y = ThisHomeInvasionDef.animal_attack_position_y [_PosInfoIndex];
				} else {
					temp.x = 34;
					temp.y = 7;
				}
				temp.TabID = InvasionID;
				MList.Add (temp);
			}
			//刷新boss
			if (Def_Invasion.boss_id != 0) {
				MonsterInfo temp = Monster.CreateMonster (Def_Invasion.boss_id, 0, false);
                animal_attack_def ThisHomeInvasionDef = animal_attack_def.Get(1);
                int _PosInfoIndex = UnityEngine.Random.Range (0, ThisHomeInvasionDef.animal_attack_position_x.Length);
				temp.x = ThisHomeInvasionDef.animal_attack_position_x [_PosInfoIndex];
				temp.y = ThisHomeInvasionDef.animal_attack_position_y [_PosInfoIndex];
				temp.TabID = InvasionID;
				MList.Add (temp);
			}
		}
	}
	//判断道具是否可以丢失,返回丢失道具可行性
	private static bool PropIsCanLoss (int propType, int PropID)
	{
		bool isCanLoss = true;

		item_type_def ThisItemTypeDef = item_type_def.Get (propType);
		//只要判断id是否为-1，是-1显示不可丢失，如果是0则能丢失
		if (ThisItemTypeDef.is_intrude [0] == -1) {
			isCanLoss = false;
		}
		else if (ThisItemTypeDef.is_intrude[0] == 0)
        {
			//不加任何操作默认能掉落
			isCanLoss = true;
		}else {
			//正式判断其是否不能掉落
			for (int i = 0; i < ThisItemTypeDef.is_intrude.Length; i++) {
				//当前道具是否在不可丢失列表中
				if (ThisItemTypeDef.is_intrude [i] == PropID) {
					isCanLoss = false;
					break;
				}
			}
		}
		return isCanLoss;
	}
	//动物侵袭丢失道具
	public static string PropLoss (float para)
	{
		HomeInvasionInfo ThisHomeInvasion = PlayerData.Me.GethomeInvasion ();
        animal_attack_days_content def_invasion = animal_attack_days_content.Get(ThisHomeInvasion.ContentTabID);
		List<PropInfo> _PropList = PlayerData.Me.GetbackpackInfo ().PropList;
		int _LossLimitNum = 0;
		string _LossPropStr = "";
		for (int i = 0; i < _PropList.Count; i++) {
			//判断是否可以丢失此道具
			if (PropIsCanLoss(_PropList[i].Type, _PropList[i].ID) && UnityEngine.Random.Range(1, 10000) < def_invasion.animal_attack_lost_rand)
            {
                //计算丢失数量，取数量范围是丢失个数目*（1 - 安全屋等级对应的降低比例）*丢失几率(最小为丢失个数目*（1 - 安全屋等级对应的降低比例）*丢失几率*0.5，最大为丢失个数目*（1 - 安全屋等级对应的降低比例）*丢失几率)
                //安全屋等级对应的降低比例
                int _LossNum = (int)UnityEngine.Random.Range((float)(_PropList[i].Num * (1 - para) * def_invasion.animal_attack_lost_para * 0.5f), (float)(_PropList[i].Num * (1 - para) * def_invasion.animal_attack_lost_para));
				if (_LossNum > 0) {
					_LossLimitNum++;
					_PropList [i].Num -= _LossNum;
					if (_LossPropStr != "") {
						_LossPropStr += "   ";//查找道具名对应数量
					}
					_LossPropStr += PropModule.GetPropName (_PropList [i].Type, _PropList [i].ID) + "*" + _LossNum;
					if (_PropList [i].Num <= 0) {
						// Removing an emptied stack shifts the list, so i steps back to visit the
						// item that moved into its place.
						_PropList.RemoveAt (i);
						i--;
					}
				}
				//超出限制直接跳出循环
				if (_LossLimitNum >= def_invasion.animal_attack_lost_limit) {
					break;
				}
			}
		}
		//判断丢失个数和描述信息
		if (_LossPropStr == "") {
			// When nothing was lost, the result is desc 251 rather than an empty string.
			_LossPropStr = DescFormat.GetWorldStockDesc (251);
		}
		return _LossPropStr;
	}
	public static void UpdateHomeInvasion ()
	{
		HomeInvasionInfo homeInvasion = PlayerData.Me.GethomeInvasion ();
		WorldBaseInfo ThisWorldInfo = PlayerData.Me.GetWorldInfo ();
		//是否预警
		if (!homeInvasion.InvasionIsHappen) {
			if (HomePanel.Me != null) {
				//修正下次动物出现时间
				if (homeInvasion.InvasionTimes > 1 && homeInvasion.InvasionTimes < 5 && TaskbarModule.TaskTipsIsFinish (homeInvasion.InvasionTimes - 1) == false) {
					homeInvasion.NextHappenTime = "" + (ThisWorldInfo.TheWorldTimeLong + homeInvasion.CDTime * 3600);
				}

				if (ThisWorldInfo.TheWorldTimeLong > long.Parse (homeInvasion.NextHappenTime)) {
					if (LoadPanel.PanelIsActive ("SleepPanel")) {
						LoadPanel.ClosePanel ("SleepPanel");
						PlayerData.Me.GetHero ().heroState.IsSleep = false;
					}
                    // With a warning window, the type 7 building is restored to full durability
                    // (attribute 1) before the invasion opens, and HappenTime starts the
                    // ContinueTime clock.
                    if (homeInvasion.WarnTime > 0)
                    {
                        FunctionBuild ThisFunctionBuild = BuildGenerate.GetFunctionBuildByType(7);
                        ThisFunctionBuild.Durable = (int)BuildGenerate.GetBuildAttrib(ThisFunctionBuild, 1);

                        BuildGenerate.RetSetBuidAttrib(ThisFunctionBuild);

                        HomePanel.Me.OpenInvasion();
                        homeInvasion.HappenTime = "" + ThisWorldInfo.TheWorldTimeLong;
                        homeInvasion.InvasionIsHappen = true;
                        if (!homeInvasion.IsWarn)
                        {
                            LoadPanel.AddPanel("WarningPanel");
                            homeInvasion.IsWarn = true;
                        }

                    }
                    else if (PlayerData.Me.GetexplorationSchedule().GuideID < 100 && !LoadPanel.PanelIsActive("GuidePanel"))       //新手引导
                    {
                        LoadPanel.ClearPanel();
                        if (HomeBuildPlacePanel.Me != null)
                        {
                            HomeBuildPlacePanel.Me.CloseBtn();
                        }
                        PlayerData.Me.GetexplorationSchedule().GuideID = 100;
                        LoadPanel.AddPanel("GuidePanel");
                        GuidePanel.Me.InitHomeGuideID();
                        DropModule.AddDropProp(302, 2200, 1);
                    }
                }
            }
			else {
                //如果预警时间小于等于0，直接发生袭击
			    //修改袭击时间
				if (ThisWorldInfo.TheWorldTimeLong > long.Parse (homeInvasion.NextHappenTime) && homeInvasion.IsWarn == false) {
					LoadPanel.AddPanel ("WarningPanel");
					homeInvasion.IsWarn = true;
				}
                if (homeInvasion.WarnTime > 0)
                {
                    // If the home panel stays closed past NextHappenTime plus WarnTime hours, the
                    // invasion counts as lost: the type 7 building drops to zero durability and
                    // the next invasion is scheduled.
                    if (ThisWorldInfo.TheWorldTimeLong > long.Parse(homeInvasion.NextHappenTime) + homeInvasion.WarnTime * 3600)
                    {
                        //入侵失败
                        FunctionBuild ThisFunctionBuild = BuildGenerate.GetFunctionBuildByType(7);
                        if (ThisFunctionBuild != null)
                        {
                            ThisFunctionBuild.Durable = 0;
                        }
                        LoadPanel.AddPanel("HomeInvasionHintPanel");
                        HomeInvasionHintPanel.Me.InitFail();
                        InitInvasion();
                    }
                }
			}
		}
        else
        {
            // An active invasion fails after ContinueTime hours or when the type 7 building
            // reaches zero durability. It is won when no monster has Hp above zero, so an empty
            // list counts as a win.
            if (ThisWorldInfo.TheWorldTimeLong > long.Parse(homeInvasion.HappenTime) + homeInvasion.ContinueTime * 3600)
            {
                //入侵失败
                LoadPanel.AddPanel("HomeInvasionHintPanel");
                HomeInvasionHintPanel.Me.InitFail();
                if (HomePanel.Me != null) HomePanel.Me.CloseInvasion();
                InitInvasion();
            }
            else
            {
                FunctionBuild ThisFunctionBuild = BuildGenerate.GetFunctionBuildByType(7);
                if (ThisFunctionBuild.Durable <= 0)
                {
                    //入侵失败
                    LoadPanel.AddPanel("HomeInvasionHintPanel");
                    HomeInvasionHintPanel.Me.InitFail();
                    if (HomePanel.Me != null) HomePanel.Me.CloseInvasion();
                    InitInvasion();
                }
                else
                {
                    bool isWin = true;
                    List<MonsterInfo> ThisMonsterList = PlayerData.Me.GetHomeInvasionMonster();
                    for (int i = 0; i < ThisMonsterList.Count; i++)
                    {
                        if (ThisMonsterList[i].Hp > 0)
                        {
                            isWin = false;
                            break;
                        }
                    }
                    if(isWin)
                    {
                        //入侵胜利
                        LoadPanel.AddPanel("HomeInvasionHintPanel");
                        HomeInvasionHintPanel.Me.InitWin();
                        if (HomePanel.Me != null) HomePanel.Me.CloseInvasion();
                        InitInvasion();
                    }
                }
            }

        }

	}
}
