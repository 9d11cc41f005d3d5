using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// What the game clock brings to the home: invasions fought in the yard, the full moon, seasons,
	/// weather and the hero's temperature, and the pause that stops the clock.
	/// </summary>
	public class InvasionWeatherTests
	{
		const int Material = 1, Plank = 16001;

		// A new game past the opening guide and the home guide, whose first invasion is over (the
		// home guide fights it): the second is scheduled as the first one's end schedules it, and
		// task groups 1 and 2 are done, so its countdown runs.
		static GameScene AfterFirstInvasion()
		{
			GameScene scene = GameScene.NewGamePastGuide();
			PlayerData.Me.GetexplorationSchedule().GuideID = 114;
			PlayerData.Me.GethomeInvasion().InvasionTimes = 1;
			HomeInvasionModule.InitInvasion();
			PlayerData.Me.GetTaskbarDic()["101"] = new TaskbarNature { FinishState = 3 };
			PlayerData.Me.GetTaskbarDic()["201"] = new TaskbarNature { FinishState = 3 };
			return scene;
		}

		// The next invasion comes in two game minutes.
		static void Soon()
		{
			PlayerData.Me.GethomeInvasion().NextHappenTime = "" + (PlayerData.Me.GetWorldInfo().TheWorldTimeLong + 120);
		}

		// Runs the clock until the invasion's result shows, at most the given seconds.
		static string UntilResult(Player.Commands c, float seconds)
		{
			for (float t = 0; t < seconds && !LoadPanel.PanelIsActive("HomeInvasionHintPanel"); t += 1f)
			{
				Host.Run(1f);
			}
			return c.Run("screen");
		}

		[Fact]
		public void AnInvasionIsFoughtInTheYardWonByTheTrapThenLostToTheBear()
		{
			Player.Commands c = new Player.Commands();
			using (AfterFirstInvasion())
			{
				HomeInvasionInfo invasion = PlayerData.Me.GethomeInvasion();
				BackpackModule.PutInBackpack(PropModule.CreatProp(Material, Plank, 10));
				PlayerData.Me.GetDefenseBuildList().Add(new DefenseBuild { ID = 2200, Type = 302, Hp = 100, MaxHp = 100, IsPlace = true, x = 31, y = 9 });
				Assert.Contains("Text: \"Next invasion in 2 days 23:5", c.Run("screen"));
				c.Run("click HomeFunctionPanel/Image/Function/Defend");
				c.Run("click IntoHomeInvasionHintPanel/True");

				Soon();
				string fight = c.Run("wait 3");
				Assert.Contains("\nWarningPanel\n", fight);
				Assert.Contains("Text: \"Invasion ends in ", fight);
				Assert.Contains("      0_DefendBuild\n", fight);
				Assert.True(invasion.InvasionIsHappen);
				Assert.Contains("Title: \"Home defended\"", UntilResult(c, 60));
				Assert.True(BuildGenerate.GetFunctionBuildByType(7).Durable > 0);
				c.Run("click HomeInvasionHintPanel/True");

				// The third invasion: a bear leads a bigger pack, and the crystal falls.
				Assert.Equal((3, 34001, false), (invasion.InvasionTimes, invasion.ContentTabID, invasion.InvasionIsHappen));
				Soon();
				string lost = UntilResult(c, 90);
				Assert.Contains("Title: \"Home lost\"", lost);
				Assert.Contains("Desc: \"The invaders took:", lost);
				Assert.True(BackpackModule.GetPropNum(Material, Plank) < 10 || lost.Contains("Nothing was lost."));
				Assert.False(invasion.InvasionIsHappen);
				Assert.Equal(4, invasion.InvasionTimes);
				Assert.Equal(100, BuildGenerate.GetFunctionBuildByType(7).Durable);
				c.Run("click HomeInvasionHintPanel/True");
				Assert.Contains("Text: \"Beasts will come soon\"", c.Run("screen"));
			}
		}
	}
}
