/*
 * Static combat helpers for a monster raid on the home base: target picking, grid pathing, attack
 * dispatch and view lookup. Targeting methods return indices into the PlayerData.Me functional
 * building, pet and defensive building lists. MonsterAtt and GetTargetTrans read those indices
 * back with a shared type code: 7 or below means a functional building, 12 a pet, and anything
 * else a defensive building. Paths come from an AStarRoutePlanner built fresh on each call over
 * MapLatticeData's obstacles and are handed to a callback rather than returned. Damage is worked
 * out in FightRule; these methods only choose the list entry.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using UnityEngine;

public class AIModule : MonoBehaviour {

	/// <summary>
	/// 怪物 寻找攻击对象.
	/// </summary>
	public static string MonsterFindAttTarget (MonsterInfo mInfo) {
		//搜索首选目标的攻击目标优先级
		int TargetType = -1;//目标类型
		int TargetIndex = -1;//目标下表
		// Without an attack table row for the monster's TabID the loop is skipped, and the result
		// reports type -1 and index -1.
		CSV.animal_attack_days_content AAP = CSV.animal_attack_days_content.Get(mInfo.TabID);
		if (AAP != null) {
			int[] atkPriorityList = AAP.monster_attack_seq;
			// Priorities are tried in order, and the first type that yields an intact, finished
			// building wins. If none does, the result keeps the last type tried with index -1;
			// e.g. seq [3, 0] with nothing found reports type 7, index -1.
			for (int i=0;i<atkPriorityList.Length;i++){
				TargetType = atkPriorityList[i];
				if(atkPriorityList[i]>0){//有优先攻击目标
					TargetIndex = FindFunctionBuildTarget(mInfo,atkPriorityList[i]);
				}else{
					// A priority of zero or below falls back to type 7.
					TargetType = 7;//也可以随机选一种全部建筑的类型
					TargetIndex = FindFunctionBuildTarget(mInfo, 7);
				}
				if( TargetIndex >= 0){
					break;//找到合适目标
				}
			}
		}
		// The index always points into GetFuncionBuildList, whichever type was chosen.
		return string.Format("攻击目标类型={0}|攻击目标下标={1}", TargetType, TargetIndex);
	}
	
	/// <summary>
	/// 获取  功能性建筑的攻击目标无敌性建筑最近一个
	/// </summary>
	/// <returns>The function build target.</returns>
	/// <param name="minfo">Minfo.</param>
	/// <param name="TargetType">Target type.</param>
	private static int FindFunctionBuildTarget (MonsterInfo minfo, int TargetType) {
		
		List<FunctionBuild>  functionBuildlist= PlayerData.Me.GetFuncionBuildList();
		// A large sentinel. Because the comparison below is a strict <, equal distances keep the
		// earlier list index.
		float ShortestDistance = 100000000;
		int TargetIndex = -1;
		for (int i =0; i < functionBuildlist.Count; i++) {
			
			CSV.device_def functionBuild = CSV.device_def.Get(functionBuildlist[i].ID);
			if(functionBuild != null){
				// Only intact (Durable > 0), finished buildings whose definition has the requested
				// device type qualify.
				if (functionBuildlist[i].Durable > 0 && functionBuildlist[i].IsBuild && functionBuild.device_type == TargetType) {
					// Distance is measured to the definition's animal attack position from the
					// table, not to where this building instance sits.
					float TargetDistance =  GetSceneInfo.GetDistance(
						new Vector2(minfo.x,minfo.y),
						new Vector2(functionBuild.animal_attack_position_x, functionBuild.animal_attack_position_y));
					
					if (TargetDistance < ShortestDistance) {
						ShortestDistance = TargetDistance;
						TargetIndex = i;
					}
				}
			}else{
				// A list entry whose ID has no definition is logged and skipped.
				Log.Error("建筑ID不存在");
			}
		}
		return TargetIndex;
	}
	/// <summary>
	/// 防御塔发现怪物搜索最近目标.
	/// </summary>
	public static int BuildFindMonster (DefenseBuild DBuid, List<MonsterInfo> MonsterList ) {
		CSV.building_def TempBuildDef = CSV.building_def.Get(DBuid.ID);
		float ShortestDistance = 100000000;
		int TargetIndex = -1;
		for (int i=0; i< MonsterList.Count; i++) {
			if (MonsterList[i].Hp > 0) {
				float TargetDistance = GetSceneInfo.GetDistance (
					new Vector2 (MonsterList[i].x, MonsterList[i].y), new Vector2 (DBuid.x, DBuid.y));
				// A monster counts only within the building's home_attack_vision, inclusive; e.g.
				// vision 5 accepts a monster exactly 5 away. The result is -1 when no living
				// monster is in range.
				if (TargetDistance <= TempBuildDef.home_attack_vision && TargetDistance < ShortestDistance) {
					ShortestDistance = TargetDistance;
					TargetIndex = i;
				}
			}
		}
		return TargetIndex;
	}
	
	/// <summary>
	/// 宠物发现怪物搜索最近目标.
	/// </summary>
	public static int PetFindMonster (Pet petInfo, List<MonsterInfo> MonsterList) {
		// Unlike BuildFindMonster there is no vision limit: the nearest monster with Hp above zero
		// is chosen wherever it is. The result is -1 if every monster is dead or the list is
		// empty.
		float ShortestDistance = 100000000;
		int TargetIndex = -1;
		for (int i=0; i<MonsterList.Count; i++) {
			if (MonsterList[i].Hp > 0) {
				float TargetDistance = GetSceneInfo.GetDistance (
					new Vector2 (MonsterList[i].x, MonsterList[i].y), new Vector2 (petInfo.x, petInfo.y));
				if (TargetDistance < ShortestDistance) {
					ShortestDistance = TargetDistance;
					TargetIndex = i;
				}
			}
		}
		return TargetIndex;
	}
	
	/// <summary>
	/// 怪物寻找最近建筑的路径.(根据该路径规划移动路径)
	/// </summary>
	public static void GetWay (Point StartPoint, Point Destination, FindWayResluteDelegate FindWayCallBack,bool IsHaveMonster = false) {
		List<Point> Walllist = MapLatticeData.GetObstaclesAtHome ();
		
		// Start and destination cells are taken out of the obstacle list, so the planner can leave
		// the start cell and enter the destination cell even when either one is occupied.
		Walllist.Remove (Destination);
		Walllist.Remove (new Point (StartPoint.X, StartPoint.Y));
		// The grid is sized by the lengths of the Y and X check arrays, passed in that order.
		AStarRoutePlanner Mg = new AStarRoutePlanner (MapLatticeData.GetMapCheckY ().Length, MapLatticeData.GetMapCheckX ().Length, new SimpleCostGetter ());
		Mg.Initialize (Walllist);
		IList<Point> listTemp = Mg.Plan (StartPoint, Destination);

		// 修复回家卡bug。改在路径算法代码处，避免逻辑代码处过多修改
		bool bHaveSolution = false;
		if (listTemp != null)
		{
			bHaveSolution = true;
		}
		else
		{	// 没找到解，生成一个空格子路径表，确保会移动
			// If no route exists, a second planner with no obstacles plans a straight grid route,
			// so the callback still receives a path. The false flag tells the callback that this
			// route ignores walls.
			AStarRoutePlanner Mg2 = new AStarRoutePlanner (MapLatticeData.GetMapCheckY ().Length, MapLatticeData.GetMapCheckX ().Length, new SimpleCostGetter ());
			Mg2.Initialize (new List<Point> ());
			listTemp = Mg2.Plan (StartPoint, Destination);
		}

		if (FindWayCallBack != null) {
			FindWayCallBack(listTemp, bHaveSolution);
		}
	}

	/// <summary>
	/// 怪物寻找最近建筑的路径.(根据该路径规划移动路径)
	/// </summary>
	public static void GetNewWay(Point StartPoint, Point Destination, FindWayResluteDelegate FindWayCallBack, bool IsHaveMonster = false)
	{
		List<Point> Walllist = MapLatticeData.GetObstaclesAtHome();
		// Cells occupied by monsters become extra obstacles only when this flag is set.
		if (IsHaveMonster)
		{
			Walllist.AddRange (MapLatticeData.GetMonsterObstacles ());
		}
		Walllist.Remove(Destination);
		Walllist.Remove(new Point(StartPoint.X, StartPoint.Y));
		AStarRoutePlanner Mg = new AStarRoutePlanner(MapLatticeData.GetMapCheckY().Length, MapLatticeData.GetMapCheckX().Length, new SimpleCostGetter());
		Mg.Initialize(Walllist);
		IList<Point> listTemp = Mg.Plan(StartPoint, Destination);


		if (FindWayCallBack != null)
		{
			// The flag passed here is always true, so a null list is the only sign that no route
			// was found.
			FindWayCallBack(listTemp, true);
		}
	}

	/// <summary>
	/// 建筑防御怪物.
	/// </summary>
	public static string MonsterAtt (int DefendUnitType, int DefendIndex, MonsterInfo Minfo) {
		string AttResult = null;
		// DefendIndex must be a valid index into whichever list matches the type code.
		if (DefendUnitType <= 7) {
			List<FunctionBuild> FBList = PlayerData.Me.GetFuncionBuildList ();
			AttResult = FightRule.MonsterVsFunctionBuildAtt (Minfo, FBList [DefendIndex]);
		}  else if (DefendUnitType == 12) {
			List<Pet> PetList = PlayerData.Me.GetHomePet ();
			AttResult = FightRule.MonsterVsHomePetAtt (Minfo, PetList [DefendIndex]);
		}else {			
			List<DefenseBuild> DBList = PlayerData.Me.GetDefenseBuildList ();
			AttResult = FightRule.MonsterVsDefendBuildAtt (Minfo, DBList [DefendIndex]);
		}
		return AttResult;
	}
	
	/// <summary>
	/// 防御性功能建筑攻击  怪物.
	/// </summary>
	public static string DefendBuildAtt(DefenseBuild dBuild, MonsterInfo minfo) {
		// Thin wrappers: the combat math and its result text come from FightRule.
		return FightRule.DefendBuildVsMonsterAtt (minfo, dBuild);
	}
	
	/// <summary>
	/// 功能性建筑攻击  怪物.
	/// </summary>
	public static string FunctionBuildAtt(FunctionBuild FBuild, MonsterInfo minfo) {
		return FightRule.FunctionBuildVsMonsterAtt (FBuild, minfo);
	}
	
	/// <summary>
	/// 宠物攻击  怪物.
	/// </summary>
	public static string PetAtt(Pet pet, MonsterInfo minfo) {
		return FightRule.HomePetVsMonsterAtt (minfo, pet);
	}

	/// <summary>
	/// 获取建筑清单上的目标已经制造的对象.
	/// </summary>
	/// <returns><see cref="UnityEngine.Object"/></returns>
	public static Transform GetTargetTrans(int TargetType, int TargetIndex)
	{
		Transform HomePanel = LoadPanel.GetPanelTrans("HomePanel");

		if (TargetType <= 7)
		{	// 功能性建筑
			// Views are children of Image/InvasionList named by list index plus a kind suffix;
			// e.g. index 3 of a functional building is "3_FunctionBuild". The method returns null
			// if no such child exists.
			Transform TempFunctionBuild = HomePanel.Find("Image/InvasionList/" + TargetIndex + "_FunctionBuild");
			if (TempFunctionBuild != null) {
				return TempFunctionBuild;
			}
		}
		else if (TargetType == 12)
		{	// 宠物
			Transform TempPet = HomePanel.Find("Image/InvasionList/" + TargetIndex + "_Pet");
			if (TempPet != null) {
				return TempPet;
			}
		}
		else
		{	// 防御性建筑
			Transform TempDefendBuild = HomePanel.Find("Image/InvasionList/" + TargetIndex + "_DefendBuild");
			if (TempDefendBuild != null) {
				return TempDefendBuild;
			}
		}
		return null;
	}

	/// <summary>
	/// 获取建筑清单上的目标已经制造的对象.
	/// </summary>
	/// <returns><see cref="UnityEngine.Object"/></returns>
	public static Transform GetMonsterTrans(int TargetIndex)
	{
		Transform HomePanel = LoadPanel.GetPanelTrans("HomePanel");

		// Monster views use the bare index as their name, with no suffix.
		Transform TempMonster = HomePanel.Find ("Image/InvasionList/" + TargetIndex);
		if (TempMonster != null) {
			return TempMonster;
		}

		return null;
	}

}
