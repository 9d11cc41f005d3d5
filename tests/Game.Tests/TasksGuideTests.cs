using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Tasks and their rewards, the start screen's achievements, the features that open as scenes are
	/// cleared, and the opening guide played from a new game to its end.
	/// </summary>
	public class TasksGuideTests
	{
		const string Task = "AchievementPanel/Scroll View/Viewport/Content/";

		// Saves the slot, forgets the game and continues it as the slot list does.
		static void QuitAndContinue()
		{
			PlayerData.Me.Save(1);
			PlayerData.Me.SaveFile();
			typeof(PlayerData).GetField("ms_me", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			PlayerData.Me.LoadFile();
			PlayerData.Me.Load(1);
			EnterGameModule.ContinueGame();
			Host.Run(1f);
		}

		[Fact]
		public void AMadeBandageFinishesItsTaskWhoseRewardIsTakenOnceAndKept()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = new Player.Commands();
				string list = c.Run("click MainPanel/RightDown/Achievement");
				Assert.Contains("Title: \"First steps\"", list);
				Assert.Contains("Progress: \"0/2\"", list);
				Assert.Contains("Enter a scene from the world map", c.Run("click " + Task + "32001/Tips"));
				c.Run("click TaskMethodPanel/True");
				Assert.Contains("TaskAdPanel", c.Run("click " + Task + "27002/Tips"));
				c.Run("click TaskAdPanel/Ret");
				c.Run("click AchievementPanel/Ret");

				for (int i = 0; i < 2; i++)
				{
					c.Run("click HomeFunctionPanel/Image/BuildList/2_1002/Image");
					c.Run("click DrugHousePanel/Center/Left/Scroll View/Viewport/Content/16011");
					c.Run("click DrugHousePanel/Center/Right/Button");
					c.Run("click DrugHousePanel/Ret");
				}
				c.Run("click HomeFunctionPanel/Image/BuildList/1_1001/Image");
				c.Run("click DrugHousePanel/Center/Right/Button");
				Assert.Contains("Achievements\"\n      Image\n", c.Run("click DrugHousePanel/Ret"));

				int gold = PlayerData.Me.GetHero().Gold;
				Assert.Contains("Progress: \"1/2\"", c.Run("click MainPanel/RightDown/Achievement"));
				c.Run("click " + Task + "27002/Get");
				Assert.Equal(gold + 20, PlayerData.Me.GetHero().Gold);
				Assert.Equal(3, PlayerData.Me.GetTaskbarDic()["27002"].FinishState);
				Assert.Contains("Finish", c.Run("click " + Task + "27002/Get"));
				Assert.Equal(gold + 20, PlayerData.Me.GetHero().Gold);

				QuitAndContinue();
				Assert.Equal(3, PlayerData.Me.GetTaskbarDic()["27002"].FinishState);
				Assert.Empty(Host.Errors);
			}
		}
			// The clicks of one guide step, each after the hand has reached its target.
		static string Steps(Player.Commands c, params string[] lines)
		{
			string screen = null;
			foreach (string line in lines)
			{
				c.Run("wait 1");
				screen = c.Run(line);
			}
			return screen;
		}

		[Fact]
		public void TheFirstRaidOnTheYardRunsTheHomeGuideThroughTheTrapsPlacingToItsEnd()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = new Player.Commands();
				c.Run("click HomeFunctionPanel/Image/Function/Defend");
				c.Run("click IntoHomeInvasionHintPanel/True");
				PlayerData.Me.GethomeInvasion().NextHappenTime = "" + PlayerData.Me.GetWorldInfo().TheWorldTimeLong;
				Assert.Contains("Beasts have found your home!", c.Run("wait 2"));
				Assert.Equal(100, PlayerData.Me.GetexplorationSchedule().GuideID);
				Assert.Contains("Pass [button]", c.Run("screen"));

				Steps(c, "click HomeGuideHintPanel/True", "click MainPanel/UpRight/HomeInvasion", "click HomeInvasionHintPanel/Look",
					"click DisplayImagePanel/Ret", "click HomeInvasionHintPanel/True", "drag HomePanel/Image/GuideScope to MainPanel/Guide_103",
					"click HomeBuildPlacePanel/1/Image", "click HomeBuildPlacePanel/1/BuildList/Tips/3",
					"click HomeBuildPlacePanel/1/BuildList/Scroll View/Viewport/Content/2200/Image", "click HomePanel/Image/Guide_107");
				Assert.Equal(110, PlayerData.Me.GetexplorationSchedule().GuideID);
				Assert.Contains("Here they come!", Steps(c, "click HomeBuildPlacePanel/1/True"));
				Assert.Equal(2200, Assert.Single(PlayerData.Me.GetDefenseBuildList()).ID);
				Steps(c, "click HomePanel/Image/InvasionList/0/Image");

				// The trap and the crystal take the raid's time; here the beasts fall at once.
				foreach (MonsterInfo monster in PlayerData.Me.GetHomeInvasionMonster())
				{
					monster.Hp = 0;
				}
				Assert.Contains("Home defended", c.Run("wait 1"));
				Steps(c, "click HomeInvasionHintPanel/True", "click MainPanel/UpRight/HomeInvasion");
				Assert.Equal(114, PlayerData.Me.GetexplorationSchedule().GuideID);
				Assert.DoesNotContain("\nGuidePanel\n", c.Run("wait 1"));
				Assert.Empty(Host.Errors);
			}
		}
	}
}
