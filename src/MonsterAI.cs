/*
 * Drives one invading monster on the home map through a thinking, moving and fighting cycle.
 * Update polls each frame and, depending on UnitState and MoveState, asks AIModule for a target,
 * queues path searches, or advances one route cell per MoveSpeed interval. Each step runs on a
 * thread-pool worker (Moving), which never acts on its result directly. Instead it stores a result
 * code through MoveFinishCallBack, and the next Update applies it in ExecuteMoveResult. Damage is
 * applied to the shared PlayerData lists of function buildings, defense buildings and pets, while
 * this monster's own HP bar and damage hints are drawn on its child transforms.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CSVFile;
using System.Drawing;
using System.Threading;
using UnityEngine.UI;

public class MonsterAI : MonoBehaviour
{
	private ActionState UnitState;

	/// <summary>
	/// TargetType encodes the target list. Values up to 7 index FuncBuildList, 12 indexes HomePet,
	/// and any other value above 7 (building_type + 7) indexes DefendBuildList. TargetIndex -1
	/// means no target, and TargetIsDead treats that as not dead.
	/// </summary>
	private int TargetType, TargetIndex = -1;

	private Point Destination;

	/// <summary>
	/// Grid cells occupied by other living invading monsters, rebuilt by GetMonsterobstaclePoints.
	/// While walking, this monster also removes its old cell and adds its new one.
	/// </summary>
	private List<Point> obstaclePoints = new List<Point>();

	private MonsterInfo MInfo;

	private float MoveSpeed = 1, AttSpeed = 1;
	private IList<Point> route;
	/// <summary>
	/// Position of the next cell to step onto in route. Reset to 0 whenever a path callback
	/// supplies a new route.
	/// </summary>
	private int routeIndex = 0;

	/// <summary>
	/// Set only by FindWayCallBack, and only for function-building targets. For other targets the
	/// previous value carries over, which decides whether Moving walks toward Destination or hunts
	/// defense buildings on the way.
	/// </summary>
	private bool IsCanGoToDestination;

	/// <summary>
	/// Time stamps of the last step and last attack, compared with MoveSpeed and AttSpeed in
	/// seconds.
	/// </summary>
	private float MoveST, AttST;

	//所有建筑物的位置
	private List<DefenseBuild> DefendBuildList;
	/// <summary>
	/// Footprint cells of living defense buildings, filled by GetDefendBuildobstaclePoints.
	/// </summary>
	private List<Point> DefendobstaclePoints = new List<Point>();

	//小伙伴的位置
	private List<Pet> HomePet;

	private List<FunctionBuild> FuncBuildList;
	private List<MonsterInfo> MonsterList;

	public delegate void MovingResluteDelegate(int ResluteID);

	/// <summary>
	/// Assigned (not added to) in Start, so MoveFinishCallBack is its only handler. Moving raises
	/// it with code 0 after an ordinary step.
	/// </summary>
	public event MovingResluteDelegate MovingResluteEvent;

	private Transform DamageHintTrans, DamageListTrans;

	private ExplorationSchedule ThisExplorationSchedule; 

	/// <summary>
	/// ThinkingStartTime drives two timeouts in Update: 10 seconds stuck in thinking triggers a new
	/// path search, and 3 seconds with a dead target triggers FindTarget.
	/// </summary>
	private float LastFindWayTime, ThinkingStartTime;
	/// <summary>
	/// Passed through to AIModule's path searches. It is false only until the first FindWayCallBack
	/// sets it.
	/// </summary>
	private bool IsNeedMonster = false;


	/// <summary>
	/// Caches references to the shared PlayerData lists. Start indexes MonsterList, and Unity runs
	/// Awake before Start, so this order is required.
	/// </summary>
	void Awake()
	{
		DefendBuildList = PlayerData.Me.GetDefenseBuildList();
		HomePet = PlayerData.Me.GetHomePet();
		FuncBuildList = PlayerData.Me.GetFuncionBuildList();
		MonsterList = PlayerData.Me.GetHomeInvasionMonster();
		ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
	}

	void Start()
	{
		// Plain assignment replaces any handlers already attached to the event.
		MovingResluteEvent = MoveFinishCallBack;

		DamageHintTrans = transform.Find("Damage");
		DamageListTrans = transform.Find("DamageList");
		// The GameObject's name must be this monster's index in the invasion list, or int.Parse
		// throws.
		MInfo = MonsterList[int.Parse(transform.name)];
        // IsIncarnate makes the HP initialisation happen once per MonsterInfo. Any damage already
        // taken survives if the object is created again for the same entry.
        if (!MInfo.IsIncarnate)
        {
            MInfo.Hp = MInfo.MaxHp = (int)Monster.GetMonsterAttrib(MInfo, Monster.AttribID.Hp);
            MInfo.IsIncarnate = true;
        }
        // Seconds between attacks. With hypothetical table values 0.5, 2 and 1 and an AttSpeed
        // attribute of 4, this gives 0.5 + 2 / 4^1 = 1 second. A larger attribute shortens the
        // interval.
        AttSpeed = CSV.game_para.Get(4).para + CSV.game_para.Get(5).para / Mathf.Pow(Monster.GetMonsterAttrib(MInfo, Monster.AttribID.AttSpeed), CSV.game_para.Get(6).para);
        // Seconds per grid step. With a MoveSpeed attribute of 20 and a table value of 0.5, this
        // gives 40 / 20 * 0.5 = 1 second. A faster attribute means a shorter wait.
        MoveSpeed = 40 / Monster.GetMonsterAttrib(MInfo, Monster.AttribID.MoveSpeed) * CSV.game_para.Get(8).para;

		// FindTarget is started by name after half a second rather than called directly.
		Invoke("FindTarget", 0.5f);

		// Places the HP bar 20 units above the top edge of the monster image. UpdateHp repeats
		// this every frame.
		transform.Find("Hp").localPosition = new Vector3(0, transform.Find("Image").GetComponent<RectTransform>().sizeDelta.y / 2 + 20);
	}

	private void FindTarget()
	{
		// The reply is split on '|' and each part on '='. The number after '=' in the first part
		// becomes TargetType, and in the second part TargetIndex. For example, "a=9|b=2" gives
		// type 9 and index 2.
		string Target = AIModule.MonsterFindAttTarget(MInfo);
		TargetType = int.Parse(Target.Split(new char[2] { '|', '|' })[0].Split('=')[1]);
		TargetIndex = int.Parse(Target.Split(new char[2] { '|', '|' })[1].Split('=')[1]);

		// The monster enters thinking even when no valid target comes back. It then waits until a
		// path callback or the 10-second retry in Update moves it on.
		UnitState = ActionState.thinking;
		ThinkingStartTime = Time.time;

		if (TargetType > 0 && TargetIndex >= 0)
		{
            Destination = SetDestination();

            LastFindWayTime = Time.time;
            FindWayThread();
        }
    }

    /// <summary>
    /// Collects distinct cells of every other monster with HP above 0, skipping this monster's own
    /// entry.
    /// </summary>
    private void GetMonsterobstaclePoints()
    {
        obstaclePoints.Clear();
        List<MonsterInfo> MonList = PlayerData.Me.GetHomeInvasionMonster();
        for (int i = 0; i < MonList.Count; i++)
        { 
            if (MonList[i].Hp > 0 && (MonList[i] != MInfo))
            {
                Point TmpPoint = new Point(MonList[i].x, MonList[i].y);
                if (!obstaclePoints.Contains(TmpPoint))
                {
                    obstaclePoints.Add(TmpPoint);
                }
            }
        }
    }

    /// <summary>
    /// Expands each living defense building into its operation_scope_x by operation_scope_y block
    /// of cells from its origin. For example, a 2 by 2 building at (5,5) adds (5,5), (6,5), (5,6)
    /// and (6,6), and duplicates are added once.
    /// </summary>
    private void GetDefendBuildobstaclePoints()
    {
        DefendobstaclePoints.Clear();
        List<DefenseBuild> BuildList = PlayerData.Me.GetDefenseBuildList();
        for (int i = 0; i < BuildList.Count; i++)
        { 
            if(BuildList[i].Hp > 0)
            {
                CSV.building_def DefenseBuildDef = CSV.building_def.Get(BuildList[i].ID);
                for (int x = 0; x < DefenseBuildDef.operation_scope_x; x++)
                {
                    for (int y = 0; y < DefenseBuildDef.operation_scope_y; y++)
                    {
                        Point TmpPoint = new Point(BuildList[i].x + x, BuildList[i].y + y);
                        if (!DefendobstaclePoints.Contains(TmpPoint))
                        {
                            DefendobstaclePoints.Add(TmpPoint);
                        }
                    }
                }
            }
        }
    }

	/// <summary>
	/// Converts the current target into the grid cell to walk to. Function buildings use the fixed
	/// attack position from device_def, which stays (0,0) when no definition exists. Pets use their
	/// current cell.
	/// </summary>
	private Point SetDestination()
	{
		Point TargetPoint = new Point();
		if (TargetType <= 7)
		{
			//功能建筑 包括煤矿
			FunctionBuild FuncBuild = FuncBuildList[TargetIndex];
			CSV.device_def FuncBuildDef = CSV.device_def.Get(FuncBuild.ID);
			if (FuncBuildDef != null)
			{
				TargetPoint = new Point(FuncBuildDef.animal_attack_position_x, FuncBuildDef.animal_attack_position_y);
			}
		}
		else
		{
			if (TargetType == 12)
			{
				Pet pet = HomePet[TargetIndex];
				TargetPoint = new Point(pet.x, pet.y);
			}
			else
			{
				//防御建筑
				DefenseBuild DefendBuild = DefendBuildList[TargetIndex];
				CSV.building_def DefendBuildDef = CSV.building_def.Get(DefendBuild.ID);
				Vector2 Size = MapLatticeData.BoxToPosition(new Vector2(DefendBuild.x, DefendBuild.y));
				// Rounds half the building's width up, so the destination sits in the middle
				// column of the footprint's first row. A width of 3 gives 2, hence x + 1. A width
				// of 4 also gives 2, hence x + 1.
				float Target = DefendBuildDef.operation_scope_x * 1f / 2;
				if (Target > (int)Target)
					Target = (int)Target + 1;
				else
					Target = (int)Target;
				TargetPoint = new Point((int)(DefendBuild.x - 1 + Target), DefendBuild.y);
			}
		}
		return TargetPoint;
	}

	/// <summary>
	/// A target counts as dead at 0 or below: Durable for function buildings, Hp for pets and
	/// defense buildings. With no target (index below 0) the result is false.
	/// </summary>
	private bool TargetIsDead()
	{
		if (TargetIndex >= 0)
		{
			if (TargetType <= 7)
			{
				FunctionBuild FuncBuild = FuncBuildList[TargetIndex];
				if (FuncBuild.Durable <= 0)
				{
					return true;
				}
			}
			else
			{
				if (TargetType == 12)
				{
					Pet pet = HomePet[TargetIndex];
					if (pet.Hp <= 0)
					{
						return true;
					}
				}
				else
				{
					DefenseBuild DefendBuild = DefendBuildList[TargetIndex];
					if (DefendBuild.Hp <= 0)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Subtracts Damage from the given target. If that destroys it, the route is cleared and a new
	/// target is requested at once.
	/// </summary>
	private void TargetDamage(int AttTargetType, int AttTargetIndex, int Damage)
	{
		bool IsDestroyed;
		if (AttTargetType <= 7)
		{
			FunctionBuild FuncBuild = FuncBuildList[AttTargetIndex];
			if (AttTargetType == 7)
			{
				// Type 7 loses durability point for point.
				FuncBuild.Durable -= Damage;
			}
			else
			{
				//非煤矿的功能建筑每累计100点伤害扣1点耐久
				FuncBuild.Damage += Damage;
				// Other function buildings lose whole durability points only. For example, with 30
				// stored and 250 new damage, 280 becomes 2 durability lost and 80 kept for next
				// time.
				FuncBuild.Durable -= FuncBuild.Damage / 100;
				FuncBuild.Damage = FuncBuild.Damage % 100;
			}
			IsDestroyed = FuncBuild.Durable <= 0;
		}
		else if (AttTargetType == 12)
		{
			Pet pet = HomePet[AttTargetIndex];
			pet.Hp -= Damage;
			IsDestroyed = pet.Hp <= 0;
		}
		else
		{
			DefenseBuild DefendBuild = DefendBuildList[AttTargetIndex];
			DefendBuild.Hp -= Damage;
			IsDestroyed = DefendBuild.Hp <= 0;
		}

		if (IsDestroyed)
		{
			// Must follow the UnitState change made by AttDamge. FindTarget then puts the monster
			// into thinking, so a killing blow ends the Fight state.
			UnitState = ActionState.none;
			route.Clear();
			FindTarget();
		}
	}

	/// <summary>
	/// Runs on a thread-pool worker, searching from the monster's current cell to Destination.
	/// </summary>
	private void FindWay(object o)
	{
		AIModule.GetWay(new Point(MInfo.x, MInfo.y), Destination, FindWayCallBack, IsNeedMonster);
	}

	/// <summary>
	/// Installs the new route from the start and ends the thinking state so Update resumes moving.
	/// IsThroung says whether the destination itself can be reached.
	/// </summary>
	private void FindWayCallBack(IList<Point> FindRoute, bool IsThroung)
	{
		routeIndex = 0;
		route = FindRoute;

		if (TargetType <= 7)
		{
			//目标点是否能到达
			IsCanGoToDestination = IsThroung;
		}

		UnitState = ActionState.none;
        IsNeedMonster = true;
	}

	private void FindWayThread()
	{
		ThreadPool.QueueUserWorkItem(new WaitCallback(FindWay));
	}

    private void FindNewWay(object o)
    {
        AIModule.GetNewWay(new Point(MInfo.x, MInfo.y), Destination, FindNewWayCallBack, IsNeedMonster);
    }

    /// <summary>
    /// A null route keeps the old route and index, but still ends thinking.
    /// </summary>
    private void FindNewWayCallBack(IList<Point> FindRoute, bool IsThroung)
    {
        if(FindRoute != null)
        { 
            routeIndex = 0;
            route = FindRoute;
        }

         UnitState = ActionState.none;
    }

    private void FindNewWayThread()
    {
        // Restarts the 10-second thinking timeout that Update checks.
        ThinkingStartTime = Time.time;
        ThreadPool.QueueUserWorkItem(new WaitCallback(FindNewWay));
    }

	//判断TransForm的遮挡关系
	private void SetTranSiblingIndex()
	{
		if (routeIndex < route.Count)
		{
			int SiblingIndex = transform.GetSiblingIndex();
			// The next cell has a larger grid y. The loop scans toward index 0 and keeps the
			// smallest index whose sibling sits lower on screen than this monster.
			if (MInfo.y < route[routeIndex].Y)
			{
				//往上走
				Transform parentTrans = transform.parent;
				for (int i = transform.GetSiblingIndex(); i >= 0; i--)
				{
					if (transform.localPosition.y > parentTrans.GetChild(i).localPosition.y)
					{
						SiblingIndex = i;
					}
				}
			}
			else
			{
				//往下走
				Transform parentTrans = transform.parent;
				// Otherwise the loop scans toward the end and keeps the largest index whose
				// sibling sits higher on screen, placing this monster after it.
				for (int i = transform.GetSiblingIndex(); i < parentTrans.childCount; i++)
				{
					if (transform.localPosition.y < parentTrans.GetChild(i).localPosition.y)
					{
						SiblingIndex = i;
					}
				}
			}
			transform.SetSiblingIndex(SiblingIndex);
		}
	}

	/// <summary>
	/// Called from the worker thread. It only records the code; MoveState 2 tells Update to apply
	/// it on the main thread.
	/// </summary>
	private void MoveFinishCallBack(int CallBackID)
	{
		MoveState = 2;
		MoveResultID = CallBackID;
	}

	/// <summary>
	/// Applies a step result on the main thread and returns MoveState to 0 so Move can queue the
	/// next step. Code 0 (an ordinary step) only refreshes draw order.
	/// </summary>
	private void ExecuteMoveResult(int CallBackID)
	{
		MoveST = Time.time;
		MoveState = 0;

		SetTranSiblingIndex();
		// Code 1: the route was used up. The monster searches again from its current cell unless
		// it is fighting.
		if (CallBackID == 1)
		{
			if (UnitState != ActionState.Fight)
			{
				UnitState = ActionState.thinking;
				ThinkingStartTime = Time.time;
				FindWayThread();
			}
		}
		else if (CallBackID == 2)
		{
			AttDamge(TargetType, TargetIndex);
		}
		else if (CallBackID == 3)
		{
			//目标到达
			if (CSV.monster_def.Get(MInfo.ID).home_attack_type == 2)
			{
				AttDamge(TargetType, TargetIndex);
			}
			else
			{
				FindAttTarget();
			}
		}
		else if (CallBackID == 4)
		{
            if (TargetType > 7 || !IsCanGoToDestination)
            {
                FindDefendBuild();
            }
            else
            {
                UnitState = ActionState.thinking;
                ThinkingStartTime = Time.time;
                if (IsCanGoToDestination)
                {
                    FindNewWayThread();
                }
                else
                {
                    FindWayThread();
                }
            }
			
		}
        else if (CallBackID == 5)
        {
            GetMonsterobstaclePoints();
            FindDefendBuild();
            if (routeIndex < route.Count)
            {
                obstaclePoints.Remove(new Point(MInfo.x, MInfo.y));
                MInfo.x = route[routeIndex].X;
                MInfo.y = route[routeIndex].Y;
                obstaclePoints.Add(new Point(MInfo.x, MInfo.y));
                routeIndex++;
            }
        }
	}

	private void MoveThread()
	{
		ThreadPool.QueueUserWorkItem(new WaitCallback(Moving));
	}

	private int MoveState = 0;
	private int MoveResultID = 0;
	/// <summary>
	/// Runs on a worker thread and performs at most one step. Every path ends by reporting a result
	/// code through MoveFinishCallBack or the event.
	/// </summary>
	private void Moving(object o)
	{
		// Skips a route cell the monster already stands on, which is normally the path's start. If
		// that was the last cell, it reports code 1.
		if (route[routeIndex] == new Point(MInfo.x, MInfo.y))
		{
			routeIndex++;
			if (routeIndex >= route.Count)
			{
				MoveFinishCallBack(1);
				return;
			}
		}

		// When the destination cannot be reached, the walk doubles as a hunt: the first living
		// defense building whose footprint contains the next cell becomes the target.
		if (!IsCanGoToDestination)
		{
			List<DefenseBuild> DefendBuildList = PlayerData.Me.GetDefenseBuildList();
			for (int i = 0; i < DefendBuildList.Count; i++)
			{
				if (DefendBuildList[i].Hp > 0)
				{
					CSV.building_def BuildDef = CSV.building_def.Get(DefendBuildList[i].ID);
					for (int x = 0; x < BuildDef.operation_scope_x; x++)
					{
                        for (int y = 0; y < BuildDef.operation_scope_y; y++)
                        {
                            Point TmpPoint = new Point(DefendBuildList[i].x + x, DefendBuildList[i].y + y);
                            if (TmpPoint == route[routeIndex])
                            { 
                                TargetIndex = i;
                                TargetType = BuildDef.building_type + 7;
                                MoveFinishCallBack(2);
                                return;
                            }
                        }
					}
				}
			}
		}

        GetMonsterobstaclePoints();

        // The next cell is walkable if no other monster stands there, or if it is the destination
        // itself.
        if ((!obstaclePoints.Contains(route[routeIndex])) || (route[routeIndex] == Destination))
		{
			if (IsCanGoToDestination)
			{
				Point desPoint = SetDestination();
				float Distance = GetSceneInfo.GetDistance(new Vector2(MInfo.x, MInfo.y), new Vector2(desPoint.X, desPoint.Y));
				// Strictly inside AttScope means stop and attack (code 3). Otherwise the monster
				// moves one cell, keeping obstaclePoints in step.
				if (Distance < Monster.GetMonsterAttrib(MInfo, Monster.AttribID.AttScope))
				{
					MoveFinishCallBack(3);
					return;
				}
				else
				{
					obstaclePoints.Remove(new Point(MInfo.x, MInfo.y));
					MInfo.x = route[routeIndex].X;
					MInfo.y = route[routeIndex].Y;
					obstaclePoints.Add(new Point(MInfo.x, MInfo.y));
					routeIndex++;
				}
			}
			else
			{
				// With an unreachable destination, only a live defense or pet target can be
				// approached. Anything else gives code 5.
				if (TargetType > 7 && !TargetIsDead())
				{
					Point desPoint = SetDestination();
					float Distance = GetSceneInfo.GetDistance(new Vector2(MInfo.x, MInfo.y), new Vector2(desPoint.X, desPoint.Y));
					if (Distance < Monster.GetMonsterAttrib(MInfo, Monster.AttribID.AttScope))
					{
						MoveFinishCallBack(3);
						return;
					}
				}
				else
				{
					MoveFinishCallBack(5);
					return;
				}
				
				obstaclePoints.Remove(new Point(MInfo.x, MInfo.y));
				MInfo.x = route[routeIndex].X;
				MInfo.y = route[routeIndex].Y;
				obstaclePoints.Add(new Point(MInfo.x, MInfo.y));
				routeIndex++;
			}
		}
		else
		{
			// A blocked cell while fighting is ignored, so the step falls through to code 0.
			if (UnitState != ActionState.Fight)
			{
				MoveFinishCallBack(4);
				return;
			}
		}
		if (MovingResluteEvent != null)
		{
			MovingResluteEvent(0);
		}
	}

	/// <summary>
	/// Paces the walk. A step is queued only after MoveSpeed seconds, outside Fight, and when no
	/// worker is in flight (MoveState 1 marks one running).
	/// </summary>
	private void Move()
	{
		if (Time.time - MoveST > MoveSpeed)
		{
			if (UnitState != ActionState.Fight)
			{
				if (route != null)
				{
					if (routeIndex < route.Count)
					{
						if (MoveState == 0)
						{
							MoveST = Time.time;
							MoveState = 1;
							MoveThread();
						}
					}
					else
					{
						// A finished route asks for a new target, and MoveST is reset so this
						// waits another interval.
						FindTarget();
						MoveST = Time.time;
					}
				}
			}
		}
	}

	/// <summary>
	/// Attack types 2 and 3 choose targets here. Any other type attacks nothing from this method.
	/// </summary>
	private void FindAttTarget()
	{
		//--搜寻的攻击目标类型 1-普通 2-随机 3-所有
        CSV.monster_def MonsterDef = CSV.monster_def.Get(MInfo.ID);
		if (MonsterDef.home_attack_type == 2)
		{
            FindAttTarget_1();
		}
        else if (MonsterDef.home_attack_type == 3)
        {
            FindAttTarget_2();
        }
	}

	//到达防御建筑
	private void FindDefendBuild()
	{
        CSV.monster_def MonsterDef = CSV.monster_def.Get(MInfo.ID);

        int AttTargetType = 0, AttTargetIndex = -1;
        float TmpAtt = 100000000;

        for (int i = 0; i < DefendBuildList.Count; i++)
        {
            if (DefendBuildList[i].Hp > 0 && !obstaclePoints.Contains(new Point(DefendBuildList[i].x, DefendBuildList[i].y)))
            {
                float Distance = GetSceneInfo.GetDistance(new Vector2(MInfo.x, MInfo.y), new Vector2(DefendBuildList[i].x, DefendBuildList[i].y));
                if (Distance < MonsterDef.home_attack_scope)
                { 
                    CSV.building_def DefenseBuildDef = CSV.building_def.Get(DefendBuildList[i].ID);
                    if (DefenseBuildDef != null && Distance < TmpAtt)
                    {
                        TmpAtt = Distance;
                        AttTargetType = DefenseBuildDef.building_type + 7;
                        AttTargetIndex = i;
                    }
                }
            }
        }
        if (AttTargetType > 0 && AttTargetIndex >= 0)
        {
            TargetType = AttTargetType;
            TargetIndex = AttTargetIndex;

            UnitState = ActionState.thinking;
            ThinkingStartTime = Time.time;
  
            if (TargetType > 0 && TargetIndex >= 0)
            {
            Destination = SetDestination();
            LastFindWayTime = Time.time;

            Point desPoint = SetDestination();
             float Distance = GetSceneInfo.GetDistance(new Vector2(MInfo.x, MInfo.y), new Vector2(desPoint.X, desPoint.Y));
             // Here the range check uses the AttScope attribute inclusively, unlike the strict
             // checks in Moving.
             if (Distance <= Monster.GetMonsterAttrib(MInfo, Monster.AttribID.AttScope))
             {
                if (CSV.monster_def.Get(MInfo.ID).home_attack_type == 2)
				{
					AttDamge(TargetType, TargetIndex);
				}
				else
				{
					FindAttTarget();
				}
             }
             else
             {
              FindWayThread();
             }
            }
        }
	}

	/// <summary>
	/// Attacks the single nearest target within AttScope across defense buildings, built type-7
	/// function buildings and living pets. Because the comparison is strict, a tie keeps the
	/// earlier list, so defense buildings win over function buildings and those over pets.
	/// </summary>
	private void FindAttTarget_1()
	{
        //--搜寻的攻击目标类型 1-普通 2-随机 3-所有
        int AttTargetType = 0, AttTargetIndex = -1;

		// Starting distance that any real distance beats.
		float TmpAtt = 100000000;
        for (int i = 0; i < DefendBuildList.Count; i++)
        {
            if (DefendBuildList[i].Hp > 0)
            {
                float Distance = GetSceneInfo.GetDistance(new Vector2(MInfo.x, MInfo.y), new Vector2(DefendBuildList[i].x, DefendBuildList[i].y));
                if (Distance < Monster.GetMonsterAttrib(MInfo, Monster.AttribID.AttScope))
                {
                    CSV.building_def DefenseBuildDef = CSV.building_def.Get(DefendBuildList[i].ID);
                    if (DefenseBuildDef != null)
                    {
                        if (Distance < TmpAtt)
                        {
                            TmpAtt = Distance;
                            AttTargetType = DefenseBuildDef.building_type + 7;
                            AttTargetIndex = i;
                        }
                    }
                }
            }
        }

        for (int i = 0; i < FuncBuildList.Count; i++)
		{
			if (FuncBuildList[i].Type == 7 && FuncBuildList[i].Durable > 0 && FuncBuildList[i].IsBuild)
			{
				CSV.device_def FuncBuildDef = CSV.device_def.Get(FuncBuildList[i].ID);
				float Distance = GetSceneInfo.GetDistance(new Vector2(MInfo.x, MInfo.y),
								 new Vector2(FuncBuildDef.animal_attack_position_x, FuncBuildDef.animal_attack_position_y));
				if (Distance < Monster.GetMonsterAttrib(MInfo, Monster.AttribID.AttScope))
				{
					if (FuncBuildDef != null)
					{
						if (Distance < TmpAtt)
						{
							TmpAtt = Distance;
							// Function buildings are targeted by their device_type, which Update
							// and TargetDamage must read as 7 or below.
							AttTargetType = FuncBuildDef.device_type;
							AttTargetIndex = i;
						}
					}
				}
			}
		}

		for (int i = 0; i < HomePet.Count; i++)
		{
			if (HomePet[i].Hp > 0)
			{
				float Distance = GetSceneInfo.GetDistance(new Vector2(MInfo.x, MInfo.y),
								 new Vector2(HomePet[i].x, HomePet[i].y));
				if (Distance < Monster.GetMonsterAttrib(MInfo, Monster.AttribID.AttScope))
				{
					if (Distance < TmpAtt)
					{
						TmpAtt = Distance;
						AttTargetType = 12;
						AttTargetIndex = i;
					}
				}
			}
		}

		if (AttTargetIndex >= 0)
		{
			AttDamge(AttTargetType, AttTargetIndex);
		}
	}

	/// <summary>
	/// Strikes every target within AttScope once in the same call. Each strike gets its own roll
	/// from AIModule.MonsterAtt and its own damage text.
	/// </summary>
	private void FindAttTarget_2()
	{
		//--搜寻的攻击目标类型 1-普通 2-随机 3-所有
		List<int> AttTargetType = new List<int>();
		List<int> AttTargetIndex = new List<int>();

        for (int i = 0; i < DefendBuildList.Count; i++)
        {
            if (DefendBuildList[i].Hp > 0)
            {
                float Distance = GetSceneInfo.GetDistance(new Vector2(MInfo.x, MInfo.y), new Vector2(DefendBuildList[i].x, DefendBuildList[i].y));
                if (Distance < Monster.GetMonsterAttrib(MInfo, Monster.AttribID.AttScope))
                {
                    CSV.building_def DefenseBuildDef = CSV.building_def.Get(DefendBuildList[i].ID);
                    if (DefenseBuildDef != null)
                    {
                        AttTargetType.Add(DefenseBuildDef.building_type + 7);
                        AttTargetIndex.Add(i);
                    }
                }
            }
        }
        for (int i = 0; i < FuncBuildList.Count; i++)
		{
			if (FuncBuildList[i].Type == 7 && FuncBuildList[i].Durable > 0 && FuncBuildList[i].IsBuild)
			{
				CSV.device_def FuncBuildDef = CSV.device_def.Get(FuncBuildList[i].ID);
				float Distance = GetSceneInfo.GetDistance(new Vector2(MInfo.x, MInfo.y),
								 new Vector2(FuncBuildDef.animal_attack_position_x, FuncBuildDef.animal_attack_position_y));
				if (Distance < Monster.GetMonsterAttrib(MInfo, Monster.AttribID.AttScope))
				{
					if (FuncBuildDef != null)
					{
						AttTargetType.Add(FuncBuildDef.device_type);
						AttTargetIndex.Add(i);
					}
				}
			}
		}

		for (int i = 0; i < HomePet.Count; i++)
		{
			if (HomePet[i].Hp > 0)
			{
				float Distance = GetSceneInfo.GetDistance(new Vector2(MInfo.x, MInfo.y),
								 new Vector2(HomePet[i].x, HomePet[i].y));
				if (Distance < Monster.GetMonsterAttrib(MInfo, Monster.AttribID.AttScope))
				{
					AttTargetType.Add(12);
					AttTargetIndex.Add(i);
				}
			}
		}

		if (AttTargetIndex.Count > 0)
		{
			for (int i = 0; i < AttTargetType.Count; i++)
			{
				if (AttTargetIndex[i] >= 0)
				{
					AttDamge(AttTargetType[i], AttTargetIndex[i]);
				}
			}
		}
	}

	/// <summary>
	/// Puts the monster into Fight, plays the attack animation, applies rolled damage and shows the
	/// hint on the target. AttST is reset so Att waits AttSpeed before the next strike.
	/// </summary>
	private void AttDamge(int AttTargetType, int AttTargetIndex)
	{
       
         UnitState = ActionState.Fight;
		//预生成怪物攻击

		transform.Find("Image").GetComponent<InvasionActionAnimation>().SetActionState(FightState.Att, 1, null);
        
		string BuildAttrib = AIModule.MonsterAtt(AttTargetType, AttTargetIndex, MInfo);
		// The reply has three '='-separated values split on '|': a crit flag, a negative flag and
		// the base damage.
		bool IsCirt = bool.Parse(BuildAttrib.Split(new char[] { '|', '|' })[0].Split('=')[1]);
		bool IsNegative = bool.Parse(BuildAttrib.Split(new char[] { '|', '|' })[1].Split('=')[1]);
        // Base damage is scaled by the AttBonus attribute and truncated. For example, 50 × 1.2
        // gives 60.
        int Damage = (int)(int.Parse(BuildAttrib.Split(new char[] { '|', '|' })[2].Split('=')[1]) * Monster.GetMonsterAttrib(MInfo, Monster.AttribID.AttBonus));
		TargetDamage(AttTargetType, AttTargetIndex, Damage);
        
		string DamageTmp = string.Empty;
		if (IsCirt)
		{
			if (IsNegative)
			{
                DamageTmp = Damage + DescFormat.GetWorldStockDesc(547);
			}
			else
			{
				DamageTmp = "" + Damage;
			}
		}
		else
		{
			DamageTmp = string.Format(DescFormat.GetWorldStockDesc(1), Damage);
		}

		// The hint goes to whichever AI component matches the target list, and nothing is shown if
		// AIModule returns no transform.
		Transform DefendBuildTrans = AIModule.GetTargetTrans(AttTargetType, AttTargetIndex);
        if (DefendBuildTrans != null)
        { 
		    if (AttTargetType <= 7)
		    {
                DefendBuildTrans.GetComponent<FunctionBuildAI>().DamageText(DamageTmp);
            }
            else if (AttTargetType == 12)
            {
                DefendBuildTrans.GetComponent<PetAI>().DamageText(DamageTmp);
		    }
		    else
		    {
                DefendBuildTrans.GetComponent<DefendBuildAI>().DamageText(DamageTmp);
		    }
        }

		AttST = Time.time;
	}

	/// <summary>
	/// Called each frame while fighting. A dead target triggers FindTarget at once; otherwise the
	/// monster acts at most once per AttSpeed seconds.
	/// </summary>
	private void Att()
	{
		if (!TargetIsDead())
		{
			if (Time.time - AttST > AttSpeed)
			{
				// With a reachable destination, a target that has moved out of range (for example
				// a walking pet) sends the monster back to pathfinding. With an unreachable
				// destination, it simply strikes whatever FindAttTarget finds nearby.
				if (IsCanGoToDestination)
				{
					Point desPoint = SetDestination();
					float Distance = GetSceneInfo.GetDistance(new Vector2(MInfo.x, MInfo.y), new Vector2(desPoint.X, desPoint.Y));
					if (Distance <= Monster.GetMonsterAttrib(MInfo, Monster.AttribID.AttScope))
					{
						if (CSV.monster_def.Get(MInfo.ID).home_attack_type == 2)
						{
							AttDamge(TargetType, TargetIndex);
						}
						else
						{
							FindAttTarget();
						}
					}
					else
					{
						UnitState = ActionState.thinking;
						ThinkingStartTime = Time.time;
						FindWayThread();
					}
				}
				else
				{
					FindAttTarget();
				}
				AttST = Time.time;
			}
		}
		else
		{
			FindTarget();
		}
	}

	/// <summary>
	/// Called by other units to show damage dealt to this monster.
	/// </summary>
	public void DamageText(string DamageHint)
	{
		Vector3 Tmp = new Vector3(-1, -1);
		if(DamageListTrans.childCount > 0)
		{ 
			Tmp = DamageListTrans.GetChild(DamageListTrans.childCount - 1).localPosition;
		}
		// The count includes every child, such as Image, Hp, Damage and DamageList. Once 15
		// children exist, no new hint is created.
		if(transform.childCount < 15)
		{ 
			Transform DamageTmp = Instantiate(DamageHintTrans);
			DamageTmp.gameObject.SetActive(true);
			DamageTmp.SetParent(transform);
			DamageTmp.localScale = new Vector3(1, 1);
			DamageTmp.localPosition = transform.Find("Image").localPosition;
			DamageTmp.GetComponent<Text>().text = DamageHint;
			DamageTmp.name = "DamageHint";
			DamageHintNum++;
		}
		else
		{
			// Reuses the first child named DamageHint, moving it to the image and to the last
			// sibling so it draws on top.
			transform.Find("DamageHint").localPosition = transform.Find("Image").localPosition;
			transform.Find("DamageHint").GetComponent<Text>().text = DamageHint;
			transform.Find("DamageHint").SetAsLastSibling();
		}
	}

	private int DamageHintNum = 0;
	private bool IsDead = false;

	/// <summary>
	/// Keeps the HP bar above the image and fills it by the HP ratio. For example, 30 of 120 gives
	/// 0.25.
	/// </summary>
	private void UpdateHp()
	{
		transform.Find("Hp").localPosition = new Vector3(0, transform.Find("Image").GetComponent<RectTransform>().sizeDelta.y / 2 + 20);
		transform.Find("Hp/Image").GetComponent<Image>().fillAmount = (MInfo.Hp * 1f / MInfo.MaxHp);
		if (MInfo.Hp <= 0)
		{
			// IsDead ensures Destroy is requested once, even though Update keeps calling this
			// until the object is actually removed.
			if (!IsDead)
				Destroy(gameObject);
			IsDead = true;
		}
	}

	/// <summary>
	/// Everything pauses while the time-out flag is set, the guide step is 111, or the round module
	/// is open. The HP bar still updates in the last case.
	/// </summary>
	void Update()
	{
        if (!TimeSchedule.Me.GetIsTimeOut())
        {
            if (ThisExplorationSchedule.GuideID != 111)
            {
                if (!HomePanel.Me.GetIsOpenRoundModule())
                {
                    if (MInfo.Hp > 0)
                    {
                        // MoveState 1 (worker running) does nothing here. State 2 applies the
                        // worker's result before any new decision is made.
                        if (MoveState == 0)
                        {
                            if (UnitState != ActionState.thinking)
                            {
                                if (UnitState != ActionState.Fight)
                                {
                                    if (!TargetIsDead())
                                    {
                                        Move();
                                    }
                                    else
                                    {
                                        if (Time.time - ThinkingStartTime > 3f)
                                        {
                                            FindTarget();
                                        }
                                    }
                                }
                                else
                                {
                                    Att();
                                }
                            }
                            else
                            {
                                // A path search that has not answered within 10 seconds is
                                // repeated. The variant depends on whether the destination was
                                // last found reachable.
                                if (Time.time - ThinkingStartTime > 10f)
                                {
                                    ThinkingStartTime = Time.time;
                                    if (IsCanGoToDestination)
                                    {
                                        FindNewWayThread();
                                    }
                                    else 
                                    { 
                                        FindWayThread();
                                    }
                                }
                            }
                            // The grid cell is converted to a local position only while no step is
                            // pending, so the sprite snaps from cell to cell.
                            transform.localPosition = MapLatticeData.BoxToPosition(new Vector2(MInfo.x, MInfo.y));
                        }
                        else if (MoveState == 2)
                        {
                            ExecuteMoveResult(MoveResultID);
                        }
                    }
                }
                UpdateHp();
            }
        }
    }
}
