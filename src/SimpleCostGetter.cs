using System.Drawing;

/// <summary>
/// Step costs for AStarRoutePlanner on an even grid: 10 for a straight step, 14 for a diagonal.
/// </summary>
public class SimpleCostGetter
{
	public int GetCost(Point From, Point To)
	{
		if (From.X != To.X && From.Y != To.Y)
		{
			return 14;
		}
		return 10;
	}
}
