using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Game.Tests
{
	// Monsters' way home during an invasion (MonsterAI calls AIModule.GetWay and GetNewWay) on a home
	// of 7 columns by 3 rows, set as HomePanel sets it, with its fixed barriers in instance_def 101.
	public class RouteTests
	{
		static readonly Point Start = new Point(0, 0);
		static readonly Point Destination = new Point(6, 0);

		static List<Point> Cells(string cells)
		{
			return cells.Split(' ').Select(c => new Point(int.Parse(c.Split(',')[0]), int.Parse(c.Split(',')[1]))).ToList();
		}

		static void Plan(List<Point> walls, FindWayResluteDelegate way, FindWayResluteDelegate newWay)
		{
			CSV.instance_def home = new CSV.instance_def();
			BindingFlags own = BindingFlags.NonPublic | BindingFlags.Instance;
			typeof(CSVRecord).GetField("id_", own).SetValue(home, 101);
			typeof(CSV.instance_def).GetField("home_barrier_x_", own).SetValue(home, walls.Select(p => p.X).ToArray());
			typeof(CSV.instance_def).GetField("home_barrier_y_", own).SetValue(home, walls.Select(p => p.Y).ToArray());
			CSV.instance_def old;
			bool had = CSV.instance_def.ms_table.TryGetValue(101, out old);
			CSV.instance_def.ms_table[101] = home;
			using (new GameScene())
			{
				try
				{
					PlayerData.Me.GethomeInvasion().InvasionIsHappen = true;
					MapLatticeData.SetMapCheckX(280);
					MapLatticeData.SetMapCheckY(120);
					AIModule.GetWay(Start, Destination, way);
					AIModule.GetNewWay(Start, Destination, newWay);
				}
				finally
				{
					CSV.instance_def.ms_table.Remove(101);
					if (had)
					{
						CSV.instance_def.ms_table[101] = old;
					}
				}
			}
		}

		[Theory]
		[InlineData("3,0 3,1", true)]           // round the end of a wall
		[InlineData("3,0 3,1 6,0", true)]       // the target building's own cell is entered
		[InlineData("3,0 3,1 3,2", false)]      // a closed wall
		[InlineData("1,0 0,1", false)]          // no slipping diagonally between two corners
		public void MonsterFindsWayOnlyWhereOneIsOpen(string barrier, bool open)
		{
			List<Point> walls = Cells(barrier);
			IList<Point> route = null, newRoute = null;
			bool solved = !open;
			Plan(walls, (r, through) => { route = r; solved = through; }, (r, through) => newRoute = r);

			Assert.Equal(open, solved);
			Assert.Equal(open, newRoute != null);
			// Without a way, GetWay still gives a route over the empty map so the monster moves.
			Assert.NotNull(route);
			Assert.Equal(Start, route[0]);
			Assert.Equal(Destination, route[route.Count - 1]);
			if (!open)
			{
				return;
			}
			Assert.Equal(route, newRoute);
			walls.Remove(Destination);
			for (int i = 1; i < route.Count; i++)
			{
				Point a = route[i - 1], b = route[i];
				Assert.True(Math.Max(Math.Abs(a.X - b.X), Math.Abs(a.Y - b.Y)) == 1, "a step of one cell");
				Assert.DoesNotContain(b, walls);
				Assert.True(a.X == b.X || a.Y == b.Y || (!walls.Contains(new Point(b.X, a.Y)) && !walls.Contains(new Point(a.X, b.Y))), "no corner cut");
			}
		}
	}
}
