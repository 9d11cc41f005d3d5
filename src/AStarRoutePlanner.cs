using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// A* path finding on a grid of lineCount rows (Point.Y) and columnCount columns (Point.X) with
/// blocked cells. A step goes to one of the eight neighbours; a diagonal step needs both cells
/// beside it open, so no path slips between two blocked corners. Plain data only, so it may run
/// on a worker thread.
/// </summary>
public class AStarRoutePlanner
{
	private int LineCount;
	private int ColumnCount;
	private SimpleCostGetter CostGetter;
	private bool[,] Blocked;

	public AStarRoutePlanner(int lineCount, int columnCount, SimpleCostGetter costGetter)
	{
		LineCount = lineCount;
		ColumnCount = columnCount;
		CostGetter = costGetter;
		Blocked = new bool[lineCount, columnCount];
	}

	/// <summary>
	/// Marks the blocked cells; cells outside the grid are ignored.
	/// </summary>
	public void Initialize(IList<Point> obstacles)
	{
		Blocked = new bool[LineCount, ColumnCount];
		foreach (Point p in obstacles)
		{
			if (IsInside(p))
			{
				Blocked[p.Y, p.X] = true;
			}
		}
	}

	/// <summary>
	/// The cheapest way from start to destination, both cells included, or null when the
	/// destination is blocked, outside the grid or cut off.
	/// </summary>
	public IList<Point> Plan(Point start, Point destination)
	{
		if (!IsInside(start) || !IsOpen(destination))
		{
			return null;
		}
		int[,] Cost = new int[LineCount, ColumnCount];
		bool[,] Closed = new bool[LineCount, ColumnCount];
		Point[,] Parent = new Point[LineCount, ColumnCount];
		for (int y = 0; y < LineCount; y++)
		{
			for (int x = 0; x < ColumnCount; x++)
			{
				Cost[y, x] = int.MaxValue;
			}
		}
		PriorityQueue<Point, int> Open = new PriorityQueue<Point, int>();
		Cost[start.Y, start.X] = 0;
		Open.Enqueue(start, Estimate(start, destination));
		while (Open.Count > 0)
		{
			Point Now = Open.Dequeue();
			if (Closed[Now.Y, Now.X])
			{
				continue;
			}
			if (Now == destination)
			{
				List<Point> Route = new List<Point>();
				for (Point p = Now; p != start; p = Parent[p.Y, p.X])
				{
					Route.Add(p);
				}
				Route.Add(start);
				Route.Reverse();
				return Route;
			}
			Closed[Now.Y, Now.X] = true;
			for (int dy = -1; dy <= 1; dy++)
			{
				for (int dx = -1; dx <= 1; dx++)
				{
					Point Next = new Point(Now.X + dx, Now.Y + dy);
					if ((dx == 0 && dy == 0) || !IsOpen(Next) || Closed[Next.Y, Next.X])
					{
						continue;
					}
					if (dx != 0 && dy != 0 && (!IsOpen(new Point(Now.X + dx, Now.Y)) || !IsOpen(new Point(Now.X, Now.Y + dy))))
					{
						continue;
					}
					int NewCost = Cost[Now.Y, Now.X] + CostGetter.GetCost(Now, Next);
					if (NewCost < Cost[Next.Y, Next.X])
					{
						Cost[Next.Y, Next.X] = NewCost;
						Parent[Next.Y, Next.X] = Now;
						Open.Enqueue(Next, NewCost + Estimate(Next, destination));
					}
				}
			}
		}
		return null;
	}

	//到终点的估计消耗（八方向距离）
	private int Estimate(Point From, Point To)
	{
		int dx = Math.Abs(From.X - To.X);
		int dy = Math.Abs(From.Y - To.Y);
		return 10 * Math.Max(dx, dy) + 4 * Math.Min(dx, dy);
	}

	private bool IsInside(Point p)
	{
		return p.X >= 0 && p.Y >= 0 && p.X < ColumnCount && p.Y < LineCount;
	}

	private bool IsOpen(Point p)
	{
		return IsInside(p) && !Blocked[p.Y, p.X];
	}
}
