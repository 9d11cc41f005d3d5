/*
 * Converts between map positions and a grid of 40-by-40 cells centred on the origin, and collects
 * the blocked cells of the home map. SetMapCheckX and SetMapCheckY must run first, because they
 * fill the static arrays of cell centres that PostionToBox and BoxToPosition index. The obstacle
 * methods gather System.Drawing.Point cells from the home instance row, from devices 1000 to 1006,
 * from living defence buildings and from invasion monsters. Each building or device covers a
 * rectangle of cells from its origin. Two static lists act as caches and are returned directly, so
 * callers share them and can change them.
 */
using UnityEngine;
using System.Collections.Generic;
using CSV;
using System.Drawing;

public class MapLatticeData : MonoBehaviour
{
    //单个格子大小
    private static int LatticeUnit_X = 40;
    private static int LatticeUnit_Y = 40;

    //初始化坐标X和Y
    private static float[] XArray;
    /// <summary>
    /// XArray and YArray hold ascending cell centres, and an array index is the grid coordinate.
    /// Both stay null until the matching Set method runs.
    /// </summary>
    private static float[] YArray;

    public static int GetLatticeUnit_X()
    {
        return LatticeUnit_X;
    }

    public static int GetLatticeUnit_Y()
    {
        return LatticeUnit_Y;
    }

    public static void SetMapCheckX(int width)
    {
        // Example: width 200 gives xBegin -100+20 = -80 and centres -80, -40, 0, 40, 80; the next,
        // 120, exceeds 100, so there are five columns. The first centre is always added, so a
        // width under 40 still yields one column.
        int xBegin = -width / 2 + LatticeUnit_X / 2;
        List<float> listX = new List<float>();
        listX.Add(xBegin);
        for (int i = 1; ; i++)
        {
            if (xBegin + LatticeUnit_X * i <= width / 2)
            {
                listX.Add(xBegin + LatticeUnit_X * i);
            }
            else
            {
                break;
            }
        }

        XArray = listX.ToArray();
    }

    public static void SetMapCheckY(int height)
    {
        // This works like SetMapCheckX: yBegin is a float, but the right side is integer
        // arithmetic, so -height/2 truncates toward zero before conversion (height 201 gives
        // -100).
        float yBegin = -height / 2 + LatticeUnit_Y / 2;
        List<float> listY = new List<float>();
        listY.Add(yBegin);
        for (int i = 1; ; i++)
        {
            if (yBegin + LatticeUnit_Y * i <= height / 2)
            {
                listY.Add(yBegin + LatticeUnit_Y * i);
            }
            else
            {
                break;
            }
        }

        YArray = listY.ToArray();
    }

    /// <summary>
    /// 通过坐标获取格子
    /// </summary>
    /// <param name="postion">Position.</param>
    public static Vector2 PostionToBox(Vector2 postion)
    {
        float x = 0;
        float y = 0;

        // Takes the first centre within 20 units, which is half a cell by integer division. A
        // border point matches the lower index: with centres -80 and -40, x = -60 gives 0. A
        // coordinate outside every cell leaves 0, the same result as the first cell.
        for (int i = 0; i < XArray.Length; i++)
        {
			if (Mathf.Abs (XArray [i] - postion.x) <= LatticeUnit_X / 2) {
                x = i;
                break;
            }
        }
        for (int i = 0; i < YArray.Length; i++)
        {
			if (Mathf.Abs (YArray [i] - postion.y) <= LatticeUnit_Y / 2) {
                y = i;
                break;
            }
        }
        return new Vector2(x, y);
    }

    /// <summary>
    /// Cache behind GetHomeObstacles; it is filled when empty and reused while it has entries.
    /// </summary>
    private static List<Point> HomeFixedObstacles = new List<Point>();

    #region 家园格子阻挡信息

    /// <summary>
    /// 清楚主城阻挡缓存
    /// </summary>
    public static void ClearHomeObstacles()
    {
        HomeFixedObstacles.Clear();
    }

    /// <summary>
    /// 删除主城阻挡
    /// </summary>
    /// <param name="BuildID"></param>
    /// <param name="Box"></param>
    public static void DeleteHomeObstacles(int BuildID,Point Box)
    {
        // Removes the footprint of operation_scope_x by operation_scope_y cells starting at Box,
        // and ignores cells not present. Point is a struct with value equality, so Contains and
        // Remove match by coordinates.
        building_def buildDef = building_def.Get(BuildID);
        for (int i = 0; i < buildDef.operation_scope_x; i++)
        {
            for (int j = 0; j < buildDef.operation_scope_y; j++)
            {
                Point point = new Point(Box.X + i, Box.Y + j);
                if (HomeFixedObstacles.Contains(point))
                {
                    HomeFixedObstacles.Remove(point);
                }
            }
        }
    }

    /// <summary>
    /// 获取家园阻挡列表，只计算家园固定阻挡
    /// </summary>
    /// <returns></returns>
    public static List<Point> GetHomeObstacles()
    {

        // During an invasion the cache is emptied on every call, so it is rebuilt each time and
        // holds only the instance barriers, because device cells are added only outside an
        // invasion.
        if(PlayerData.Me.GethomeInvasion().InvasionIsHappen)
        {
            HomeFixedObstacles.Clear();
        }


        if (HomeFixedObstacles.Count == 0)
        {
            //读取Instance阻挡点

            instance_def instance = CSV.instance_def.Get(101);
            if (instance != null)
            {
                // home_barrier_x and home_barrier_y are paired by index, and the loop length comes
                // from the x array.
                for (int i = 0; i < instance.home_barrier_x.Length; i++)
                {
                    Point point = new Point(instance.home_barrier_x[i], instance.home_barrier_y[i]);
                    if (!HomeFixedObstacles.Contains(point))
                    {
                        HomeFixedObstacles.Add(point);
                    }
                }
            }

            //读取设备阻挡点
            if (!PlayerData.Me.GethomeInvasion().InvasionIsHappen)
            {
                List<int> EquipmentID = new List<int>() { 1000, 1001, 1002, 1003, 1004, 1005, 1006 };
                //计算设备阻挡
                for (int i = 0; i < EquipmentID.Count; i++)
                {
                    device_def device = device_def.Get(EquipmentID[i]);
                    // Example: a device at (10, 4) covering 2 by 3 adds (10,4), (10,5), (10,6),
                    // (11,4), (11,5), (11,6), and cells already present are skipped.
                    for (int j = 0; j < device.device_position_cover_x; j++)
                    {
                        for (int k = 0; k < device.device_position_cover_y; k++)
                        {
                            Point point = new Point(device.device_position_x + j, device.device_position_y + k);
                            if (!HomeFixedObstacles.Contains(point))
                            {
                                HomeFixedObstacles.Add(point);
                            }
                        }
                    }
                }
            }
        }
        // Returns the cache itself, so a caller's edits change what later calls return.
        return HomeFixedObstacles;
    }
    #endregion
    #region 防守池格子阻挡信息
    /// <summary>
    /// 获取地图防守建筑物的格子信息
    /// </summary>
    /// <returns></returns>
    public static List<Point> GetDefendObstacles()
    {
        // Built fresh on each call; buildings with Hp of 0 or less are skipped, and overlapping
        // footprints add each cell once.
        List<Point> Obstacles = new List<Point>();
        List<DefenseBuild> DefenseBuilds = PlayerData.Me.GetDefenseBuildList();
        for (int i = 0; i < DefenseBuilds.Count; i++)
        {
            if (DefenseBuilds[i].Hp > 0)
            {
                building_def buildDef = building_def.Get(DefenseBuilds[i].ID);
                for (int j = 0; j < buildDef.operation_scope_x; j++)
                {
                    for (int k = 0; k < buildDef.operation_scope_y; k++)
                    {
                        Point point = new Point(DefenseBuilds[i].x + j, DefenseBuilds[i].y + k);
                        if (!Obstacles.Contains(point))
                        {
                            Obstacles.Add(point);
                        }


                    }
                }
            }
        }
        return Obstacles;
    }
    #endregion

    #region 获取主城阻挡格子

    public static List<Point> GetObstaclesAtHome()
    {
        // Combines instance barriers, device cells when no invasion is happening, and living
        // defence buildings into a new list, and touches neither cache.
        List<Point> obstaclePoints = new List<Point>();
        //主城添加固定阻挡
        instance_def instance = CSV.instance_def.Get(101);
        if (instance != null)
        {
            for (int i = 0; i < instance.home_barrier_x.Length; i++)
            {
                Point point = new Point(instance.home_barrier_x[i], instance.home_barrier_y[i]);
                if (!obstaclePoints.Contains(point))
                {
                    obstaclePoints.Add(point);
                }
            }
        }
        //主城添加固定阻挡
        if (!PlayerData.Me.GethomeInvasion().InvasionIsHappen)
        {
            List<int> EquipmentID = new List<int>() { 1000, 1001, 1002, 1003, 1004, 1005,1006 };
            //计算设备阻挡
            for (int i = 0; i < EquipmentID.Count; i++)
            {
                device_def device = device_def.Get(EquipmentID[i]);
                for (int j = 0; j < device.device_position_cover_x; j++)
                {
                    for (int k = 0; k < device.device_position_cover_y; k++)
                    {
                        Point point = new Point(device.device_position_x + j, device.device_position_y + k);
                        if (!obstaclePoints.Contains(point))
                        {
                            obstaclePoints.Add(point);
                        }
                    }
                }
            }
        }

        //添加防守建筑阻挡
        List<DefenseBuild> DefenseBuilds = PlayerData.Me.GetDefenseBuildList();
        for (int i = 0; i < DefenseBuilds.Count; i++)
        {
            if(DefenseBuilds[i].Hp>0 )
            {
                building_def buildDef = building_def.Get(DefenseBuilds[i].ID);
                // Unlike GetDefendObstacles, buildings whose building_type is 4 add no cells here.
                if (buildDef.building_type != 4)
                {
                    for (int j = 0; j < buildDef.operation_scope_x; j++)
                    {
                        for (int k = 0; k < buildDef.operation_scope_y; k++)
                        {
                            Point point = new Point(DefenseBuilds[i].x + j, DefenseBuilds[i].y + k);
                            if (!obstaclePoints.Contains(point))
                            {
                                obstaclePoints.Add(point);
                            }
                        }
                    }
                }
            }
        }
        return obstaclePoints;
    }

    #endregion
    #region 地图怪兽格子阻挡
    /// <summary>
    /// 获取大本的怪兽阻挡列表,返回List<Point>
    /// </summary>
    /// <returns></returns>
    public static List<Point> GetMonsterObstacles()
    {
        List<Point> Obstacles = new List<Point>();
        // Only live monsters block, one cell each at their x and y, and only during an invasion;
        // otherwise the list comes back empty.
        if (PlayerData.Me.GethomeInvasion().InvasionIsHappen)
        {
            List<MonsterInfo> MonsterInfos = PlayerData.Me.GetHomeInvasionMonster();
            for (int i = 0; i < MonsterInfos.Count; i++)
            {
                if (MonsterInfos[i].Hp > 0)
                {
                    Point point = new Point(MonsterInfos[i].x, MonsterInfos[i].y);
                    if (!Obstacles.Contains(point))
                    {
                        Obstacles.Add(point);
                    }
                }
            }
        }
        return Obstacles;
    }
    #endregion
    #region 获取防守网格障碍物点
    /// <summary>
    /// Shared list: GetDefendBuildobstaclePoints clears and refills it on each call and returns it,
    /// so an earlier returned reference sees the new contents. DeleteDefendBuildobstaclePoints
    /// edits it in place.
    /// </summary>
    private static List<Point> DefendobstaclePoints = new List<Point>();
    /// <summary>
    /// 获取buildobstaclePoints数据
    /// </summary>
    /// <returns></returns>
    public static List<Point> GetDefendBuildobstaclePoints()
    {
        DefendobstaclePoints.Clear();
        List<DefenseBuild> DefenseBuilds = PlayerData.Me.GetDefenseBuildList();
        for (int i = 0; i < DefenseBuilds.Count;i++ )
        {
            if(DefenseBuilds[i].Hp>0)
            {
                building_def building = building_def.Get(DefenseBuilds[i].ID);
                for (int j = 0; j < building.operation_scope_x;j++ )
                {
                    for (int k = 0; k < building.operation_scope_y;k++ )
                    {
                        Point point = new Point(DefenseBuilds[i].x + j, DefenseBuilds[i].y + k);
                        if (!DefendobstaclePoints.Contains(point))
                        {
                            DefendobstaclePoints.Add(point);
                        }
                    }
                }
            }
        }
        return DefendobstaclePoints;
    }
    /// <summary>
    /// 删除buildobstaclePoints里的数据
    /// </summary>
    /// <param name="build"></param>
    public static void DeleteDefendBuildobstaclePoints(DefenseBuild build)
    {
        // Removes the building's whole footprint whatever its Hp. The next
        // GetDefendBuildobstaclePoints call rebuilds the list and restores the cells of any
        // building still alive.
        building_def building = building_def.Get(build.ID);
        for (int j = 0; j < building.operation_scope_x; j++)
        {
            for (int k = 0; k < building.operation_scope_y; k++)
            {
                Point point = new Point(build.x + j, build.y + k);
                if (DefendobstaclePoints.Contains(point))
                {
                    DefendobstaclePoints.Remove(point);
                }
            }
        }
    }


    #endregion

    /// <summary>
    /// 格子坐标转换世界坐标
    /// </summary>
    /// <param name="box">Box.</param>
    public static Vector2 BoxToPosition(Vector2 box)
    {
        // The casts truncate box coordinates, and indices outside the arrays throw. With the five
        // columns from width 200, a box x of 2 maps back to 0.
        return new Vector2(XArray[(int)box.x], YArray[(int)box.y]);
    }

    //获取X和Y的数据
    public static float[] GetMapCheckX()
    {
        // Returns the live array, so a caller's changes affect every later lookup.
        return XArray;
    }

    public static float[] GetMapCheckY()
    {
        return YArray;
    }
}
