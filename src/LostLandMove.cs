/*
 * Moves the explorer marker on the lost-land map from the explore state held in PlayerData. While
 * exploration is unfinished and no startup is running, it recomputes the position at most every
 * 0.1 s. It first passes the elapsed round seconds to LostLandModule.ResetMovePosition, then moves
 * from the current route point toward the next one, writing the result into the shared state and
 * onto the transform. After exploration finishes it snaps to the next box, or to the current box
 * when there is none. Start must fill ThisLostLandInfo before Update reads it.
 */
using UnityEngine;

/// <summary>
/// 失落之地地图人物移动组件
/// </summary>
public class LostLandMove : MonoBehaviour {
    private LostLandInfo ThisLostLandInfo;
    /// <summary>
    /// Estimated current time: the time system's RealTime plus the seconds since IntoGameTime.
    /// </summary>
    private double NowTime = 0;

    /// <summary>
    /// Time.time of the last throttled recompute; starting at 0, the first recompute happens once
    /// Time.time passes 0.1.
    /// </summary>
    private float MoveST;

    // Use this for initialization
    void Start () {
        ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
    }

    /// <summary>
    /// 获取目的地坐标
    /// </summary>
    /// <returns></returns>
    private Vector2 GetDestinationPosition()
    {
        CSV.lostland_grid_def startboxsdef = CSV.lostland_grid_def.Get(ThisLostLandInfo.lostLandExploreState.StartMoveBoxID);
        // The target is the route point after the current one; past the end of the route arrays,
        // the target is the next box's map position instead.
        int routeindex = ThisLostLandInfo.lostLandExploreState.NowPositionIndex + 1;
        // For example, with three route points and NowPositionIndex 2, index 3 is out of range, so
        // StartNextBoxID's map_x/map_y are returned.
        if (ThisLostLandInfo.lostLandExploreState.NowPositionIndex + 1 >= startboxsdef.route_xs.Length)
        {
            startboxsdef = CSV.lostland_grid_def.Get(ThisLostLandInfo.lostLandExploreState.StartNextBoxID);
            return new Vector2(startboxsdef.map_x, startboxsdef.map_y);
        }
        return new Vector2(startboxsdef.route_xs[routeindex], startboxsdef.route_ys[routeindex]);
    }

    /// <summary>
    /// 获取起始出发点位置
    /// </summary>
    private Vector2 GetMoveStartPosition()
    {
        CSV.lostland_grid_def startboxsdef = CSV.lostland_grid_def.Get(ThisLostLandInfo.lostLandExploreState.StartMoveBoxID);

        int routeindex = ThisLostLandInfo.lostLandExploreState.NowPositionIndex;
        // A negative index means no route point has been reached yet, so the start box's own map
        // position is the origin.
        if (routeindex < 0)
        {
            return new Vector2(startboxsdef.map_x, startboxsdef.map_y);
        }
        return new Vector2(startboxsdef.route_xs[routeindex], startboxsdef.route_ys[routeindex]);
    }

    private void Arrive()
    {
    }

    // Update is called once per frame
    void Update () {
        if (TimeSchedule.Me.GetIsTimeOut()) return;
        if (!ThisLostLandInfo.IsFinishExplore)//如果还没有完成此次探索 则修改移动状
        {
            if (!ServicesDataMethod.Me.IsStartUp)
            {
                if (Time.time - MoveST > 0.1f)//防止运行次数太多
                {
                    MoveST = Time.time;
	                TimeSystem ts = PlayerData.Me.GetTimeSystem();
	                NowTime = ts.RealTime + (Time.time - ts.IntoGameTime);
	                LostLandModule.ResetMovePosition((int)(NowTime - ThisLostLandInfo.lostLandExploreState.ThisRoundStartTime));


	                Vector2 destinationso = GetDestinationPosition();
	                Vector2 StarPosition = GetMoveStartPosition();
	                Vector2 NowPosition = new Vector2((float)ThisLostLandInfo.lostLandExploreState.NowPositionX, (float)ThisLostLandInfo.lostLandExploreState.NowPositionY);

	                float speed = (float)ThisLostLandInfo.lostLandExploreState.MoveSpeed;

	                // The direction points from destination to start, so subtracting it below
	                // moves toward the destination.
	                Vector2 dir = (StarPosition - destinationso).normalized;
	                float distance = GetSceneInfo.GetDistance(StarPosition, destinationso);
	                // The offset grows with the seconds since ArrivePointTime; if GetDistance is
	                // the segment length, speed is the fraction of the segment covered per second
	                // (0.5 covers it in 2 s).
	                Vector2 newPosition = StarPosition - dir * distance * speed * (float)(NowTime - ThisLostLandInfo.lostLandExploreState.ArrivePointTime);

	                float destinationDistance = GetSceneInfo.GetDistance(NowPosition, destinationso);
	                float moveDistance = GetSceneInfo.GetDistance(newPosition, destinationso);

	                // Within 0.1 units the marker snaps exactly onto the destination.
	                if (moveDistance > 0.1f)
	                {
	                    ThisLostLandInfo.lostLandExploreState.NowPositionX = newPosition.x;
	                    ThisLostLandInfo.lostLandExploreState.NowPositionY = newPosition.y;
	                }
	                else
	                {
	                    ThisLostLandInfo.lostLandExploreState.NowPositionX = destinationso.x;
	                    ThisLostLandInfo.lostLandExploreState.NowPositionY = destinationso.y;
	                }
	                transform.localPosition = new Vector2((float)ThisLostLandInfo.lostLandExploreState.NowPositionX, (float)ThisLostLandInfo.lostLandExploreState.NowPositionY);
                }
            }
        }
        else
        {
            if (ThisLostLandInfo.NextBoxID != 0)
            {
                CSV.lostland_grid_def nextboxdef = CSV.lostland_grid_def.Get(ThisLostLandInfo.NextBoxID);
                transform.localPosition = new Vector2(nextboxdef.map_x, nextboxdef.map_y);
            }
            else
            {
                CSV.lostland_grid_def nowboxdef = CSV.lostland_grid_def.Get(ThisLostLandInfo.NowBoxId);
                transform.localPosition = new Vector2(nowboxdef.map_x, nowboxdef.map_y);
            }
        }
	    // Runs every frame in both branches; only the time-out return above skips it.
	    LostLandModule.UpdateExploreProgress();
    }
}
