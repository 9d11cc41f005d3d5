using System.Collections.Generic;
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
		const int Material = 1, Plank = 16001, Special = 3, Cage = 18003, Escape = 4, Flare = 33010;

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
			PlayerData.Me.GetTaskbarDic()["4"] = new TaskbarNature { FinishState = 3 };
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
		public void AnInvasionIsFoughtInTheYardTheWolvesWearTheHouseAndTheBearTakesTheCrystal()
		{
			Player.Commands c = new Player.Commands();
			using (AfterFirstInvasion())
			{
				HomeInvasionInfo invasion = PlayerData.Me.GethomeInvasion();
				BackpackModule.PutInBackpack(PropModule.CreatProp(Material, Plank, 10));
				// What the opening guide leaves in the bag: a special item and an escape item, which
				// no raid takes.
				DropModule.AddDropProp(Special, Cage, 1);
				DropModule.AddDropProp(Escape, Flare, 1);
				PlayerData.Me.GetDefenseBuildList().Add(new DefenseBuild { ID = 2200, Type = 302, Hp = 100, MaxHp = 100, IsPlace = true, x = 20, y = 19 });
				PlayerData.Me.GetHomePet().Add(new Pet { ID = 16050, Hp = 80, MaxHp = 80, x = 22, y = 19 });
				Assert.Contains("Text: \"Next invasion in 2 days 23:5", c.Run("screen"));
				Assert.Contains("Desc: \"Invaders will reach your home in 71h5", c.Run("click MainPanel/UpRight/HomeInvasion"));
				Assert.Contains("HomePanel\n", c.Run("click HomeInvasionHintPanel/True"));

				Soon();
				string fight = c.Run("wait 3");
				Assert.Contains("\nWarningPanel\n", fight);
				Assert.Contains("Text: \"Invasion ends in ", fight);
				Assert.Contains("      0_DefendBuild\n", fight);
				Assert.Contains("      0_Pet\n", fight);
				Assert.True(invasion.InvasionIsHappen);
				// The wolves go for the house, past the trap and the pet, and hit the bed until the
				// raid's two hours run out.
				string worn = UntilResult(c, 130);
				Assert.Contains("Title: \"Home lost\"", worn);
				Assert.Contains("Desc: \"The invaders took:", worn);
				Assert.DoesNotContain("\n! ", worn);
				Assert.InRange(BuildGenerate.GetFunctionBuildByType(1).Durable, 1, 99);
				Assert.Equal((1, 1), (BackpackModule.GetPropNum(Special, Cage), BackpackModule.GetPropNum(Escape, Flare)));
				c.Run("click HomeInvasionHintPanel/True");

				// The third invasion: a bear leads a bigger pack, and the crystal falls.
				Assert.Equal((3, 34001, false), (invasion.InvasionTimes, invasion.ContentTabID, invasion.InvasionIsHappen));
				Soon();
				string lost = UntilResult(c, 90);
				Assert.Contains("Title: \"Home lost\"", lost);
				Assert.Contains("Desc: \"The invaders took:", lost);
				Assert.DoesNotContain("\n! ", lost);
				Assert.True(BackpackModule.GetPropNum(Material, Plank) < 10 || lost.Contains("Nothing was lost."));
				Assert.False(invasion.InvasionIsHappen);
				Assert.Equal(4, invasion.InvasionTimes);
				Assert.Equal(100, BuildGenerate.GetFunctionBuildByType(7).Durable);
				c.Run("click HomeInvasionHintPanel/True");
				Assert.Contains("Text: \"Beasts will come soon\"", c.Run("screen"));
			}
		}

		[Fact]
		public void AnInvasionAwayFromTheYardWarnsAndIsLostUnlessTheHeroGoesToDefendIt()
		{
			Player.Commands c = new Player.Commands();
			using (AfterFirstInvasion())
			{
				HomeInvasionInfo invasion = PlayerData.Me.GethomeInvasion();
				Soon();
				string warned = c.Run("wait 3");
				Assert.Contains("\nWarningPanel\n", warned);
				Assert.Contains("Hint: \"Danger ends in 1h5", warned);
				Assert.Equal((true, false), (invasion.IsWarn, invasion.InvasionIsHappen));

				// Called home from the world map (SceneInfoPanel opens it once the time has come): No
				// stays in the house.
				LoadPanel.AddPanel("JumpHomeInvasionHintPanel");
				Assert.Contains("Desc: \"Beasts are attacking your home. Go to the yard to defend it?\"", c.Run("screen"));
				c.Run("click JumpHomeInvasionHintPanel/False");
				Assert.Equal(1000, PlayerData.Me.GetHero().MoveState.MapID);

				// The warning's two hours run out: the crystal falls with no fight.
				Assert.Contains("Title: \"Home lost\"", UntilResult(c, 130));
				Assert.Equal((3, 0), (invasion.InvasionTimes, BuildGenerate.GetFunctionBuildByType(7).Durable));
				c.Run("click HomeInvasionHintPanel/True");

				// The next one: called home, Yes goes to the yard, where the fight starts.
				Soon();
				c.Run("wait 3");
				LoadPanel.AddPanel("JumpHomeInvasionHintPanel");
				c.Run("screen");
				string yard = c.Run("click JumpHomeInvasionHintPanel/True");
				Assert.Contains("HomePanel\n", yard);
				c.Run("wait 1");
				Assert.True(invasion.InvasionIsHappen);
				Assert.Equal(100, BuildGenerate.GetFunctionBuildByType(7).Durable);
				Assert.Contains("Text: \"Invasion ends in ", c.Run("screen"));
			}
		}

		[Fact]
		public void InvasionsAreScheduledByTheirCountAndDayAndALostOneTakesWhatCanBeLost()
		{
			Player.Commands c = new Player.Commands();
			using (GameScene.NewGamePastGuide())
			{
				HomeInvasionInfo invasion = PlayerData.Me.GethomeInvasion();
				List<MonsterInfo> monsters = PlayerData.Me.GetHomeInvasionMonster();
				// A new game's first invasion: after 48 hours, no warning, wave 100's wolves at the gate.
				Assert.Equal((1, "172800", -1, 1), (invasion.InvasionTimes, invasion.NextHappenTime, invasion.WarnTime, invasion.ContentTabID));
				Assert.InRange(monsters.Count, 2, 3);
				Assert.All(monsters, m => Assert.Equal((1, 34, 7), (m.ID, m.x, m.y)));

				// The second after 72 hours, warned 2 hours ahead; its countdown waits for task group 1.
				HomeInvasionModule.InitInvasion();
				long now = PlayerData.Me.GetWorldInfo().TheWorldTimeLong;
				Assert.Equal((2, now + 72 * 3600, 2, 2), (invasion.InvasionTimes, long.Parse(invasion.NextHappenTime), invasion.WarnTime, invasion.ContentTabID));
				Assert.Contains("Text: \"Beasts will come soon\"", c.Run("wait 1"));
				Assert.True(long.Parse(invasion.NextHappenTime) > now + 72 * 3600);
				HomeInvasionModule.InitInvasion();
				Assert.Equal((3, 34001), (invasion.InvasionTimes, invasion.ContentTabID));
				Assert.Equal(34001, monsters[monsters.Count - 1].ID);

				// From the fifth on: 48 to 96 hours apart, the wave drawn by the day it comes on (days 2
				// to 5 the wolves that go for the house, 5 to 11 the bear's pack).
				invasion.InvasionTimes = 4;
				HomeInvasionModule.InitInvasion();
				long hours = (long.Parse(invasion.NextHappenTime) - PlayerData.Me.GetWorldInfo().TheWorldTimeLong) / 3600;
				Assert.InRange(hours, 48, 96);
				Assert.Equal(2, invasion.ContentTabID);

				// A lost invasion takes from stacks that may be lost, at most its limit of them.
				BackpackModule.PutInBackpack(PropModule.CreatProp(102, 16040, 1));
				Assert.Equal("Nothing was lost.", HomeInvasionModule.PropLoss(0f));
				for (int i = 0; i < 4; i++)
				{
					BackpackModule.PutInBackpack(PropModule.CreatProp(Material, 16001 + i, 100));
				}
				string taken = HomeInvasionModule.PropLoss(0f);
				Assert.InRange(taken.Split("   ").Length, 1, 2);
				Assert.Equal(1, BackpackModule.GetPropNum(102, 16040));
				Assert.Equal("Nothing was lost.", HomeInvasionModule.PropLoss(1f));

				PlayerData.Me.GetWorldInfo().TheWorldTimeLong = 4 * 86400;
				HomeInvasionModule.InitInvasion();
				Assert.Equal(34001, invasion.ContentTabID);
			}
		}

		[Fact]
		public void TheFullMoonRisesOnItsHourAndItsPanelTellsOfIt()
		{
			Player.Commands c = new Player.Commands();
			using (GameScene.NewGamePastGuide())
			{
				FullMoon moon = PlayerData.Me.GetFullMoon();
				// A new game's first full moon: the evening of day 7 or 14, for six hours.
				Assert.Contains(moon.NextTimeDay, new[] { 7, 14 });
				Assert.Equal((20, 6, false), (moon.NextTimeHour, moon.Continue, moon.state));

				moon.NextTimeDay = 0;
				moon.NextTimeHour = 1;
				string risen = c.Run("wait 70");
				Assert.True(moon.state);
				Assert.Contains("FullMoon [button]\n      Image\n        Text: \"Full moon 05:", risen);
				string panel = c.Run("click MainPanel/UpRight/FullMoon");
				Assert.Contains("Title: \"Wolves howl in the night\"", panel);
				Assert.Contains("Desc: \"The full moon rises; werewolves hunt tonight.\"", panel);
				Assert.DoesNotContain("FullMoonDescPanel", c.Run("click FullMoonDescPanel/Button"));

				// Six hours on it sets, and the next one is a week or two away.
				moon.StartTime = "" + (PlayerData.Me.GetWorldInfo().TheWorldTimeLong - 6 * 3600);
				Assert.DoesNotContain("FullMoon [button]", c.Run("wait 1"));
				Assert.False(moon.state);
				Assert.Contains(moon.NextTimeDay, new[] { 7, 14 });
			}
		}

		[Fact]
		public void TheSeasonTurnsTheWeatherFollowsAndTheHeroFreezesInTheSnow()
		{
			Player.Commands c = new Player.Commands();
			using (GameScene.NewGamePastGuide())
			{
				WorldBaseInfo world = PlayerData.Me.GetWorldInfo();
				Assert.Equal(51, world.SeasonID);
				Assert.Contains(world.WeatherID, CSV.season.Get(51).weather_happen);
				Assert.Contains("Season [button]\n      Text: \"Spring\"", c.Run("screen"));

				// Autumn's last hour, with its weather ending and snow next.
				world.SeasonID = 53;
				world.SeasonContinueTime = 0;
				world.WeatherContinueTime = 0;
				world.NextWeatherID = 59;
				string winter = c.Run("wait 62");
				Assert.Equal((54, 59), (world.SeasonID, world.WeatherID));
				Assert.Contains(world.NextWeatherID, CSV.season.Get(54).weather_happen);
				Assert.Contains("Season [button]\n      Text: \"Winter\"", winter);
				Assert.Contains("Marquee\n    Text: \"Winter has come.\"", winter);
				Assert.Contains("WeatherEffectPanel\n  Image\n", winter);

				// Winter indoors at night in the snow, 5 to 9 degrees: freezing.
				Assert.InRange(float.Parse(world.Temperature_Home), 5f, 9f);
				Assert.Equal(17, PlayerData.Me.GetHero().lifeAttribState.DownTempState);
				Assert.True(PlayerData.Me.GetHero().BuffDic.ContainsKey("17"));
				string temp = c.Run("click MainPanel/UpRight/Temp");
				Assert.Contains("℃ (Freezing)", temp);
				Assert.Contains("Text: \"" + world.Temperature_Home + "℃\"", temp);
			}
		}

		[Fact]
		public void RainFallsOnTheYardAndThunderRollsInIt()
		{
			Player.Commands c = new Player.Commands();
			using (GameScene.NewGamePastGuide())
			{
				PlayerData.Me.GetWorldInfo().WeatherID = 56;
				// Into the yard: its spring sounds are set up for the rain, the thunder among them.
				c.Run("click HomeFunctionPanel/Image/Function/Defend");
				Assert.Contains("WeatherEffectPanel\n  Image\n", c.Run("click IntoHomeInvasionHintPanel/True"));
				string screen = string.Empty;
				for (int i = 0; i < 25 && !screen.Contains("\nThunderPanel\n"); i++)
				{
					screen = c.Run("wait 0.5");
				}
				Assert.Contains("\nThunderPanel\n", screen);
				Assert.DoesNotContain("ThunderPanel", c.Run("wait 2"));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheHerosTemperatureStateFollowsTheHeatAndTheCold()
		{
			using (GameScene.NewGamePastGuide())
			{
				WorldBaseInfo world = PlayerData.Me.GetWorldInfo();
				HeroInfo hero = PlayerData.Me.GetHero();
				// At home the indoor temperature counts: above 30 is heat, below 15 cold, by how far.
				foreach ((string home, int hot, int cold) in new[] { ("31", 11, 0), ("36", 12, 0), ("20", 0, 0), ("14", 0, 16), ("9", 0, 17) })
				{
					world.Temperature_Home = home;
					world.Temperature_Out = "50";
					Hero.GetTemState();
					Assert.Equal((hot, cold), (hero.lifeAttribState.HightTempState, hero.lifeAttribState.DownTempState));
					Assert.Equal(hot != 0 || cold != 0, hero.BuffDic.Count > 0);
				}
				// Each hour a cold buff takes its toll.
				world.Temperature_Home = "9";
				Hero.GetTemState();
				double food = hero.Food, vigor = hero.Vigor;
				hero.BuffDic["17"].LastEffectTime = "" + (world.TheWorldTimeLong - 3601);
				BuffModule.BuffSetUp();
				Assert.Equal((food - 2, vigor - 1), (hero.Food, hero.Vigor));
			}
		}

		[Fact]
		public void BelowNoFoodOrVigourTheHeroStarvesAndIsExhaustedByTheHour()
		{
			using (GameScene.NewGamePastGuide())
			{
				WorldBaseInfo world = PlayerData.Me.GetWorldInfo();
				HeroInfo hero = PlayerData.Me.GetHero();
				hero.BuffDic.Clear();
				// Food and vigour fall below 0 with no floor; under a fifth of the limit is the last band.
				Hero.ChangeHeroFood(-hero.Food - 12);
				Hero.ChangeHeroVigor(-hero.Vigor - 30);
				Assert.Equal((10, 5), (hero.lifeAttribState.FoodState, hero.lifeAttribState.VigorState));
				Assert.Equal((true, true, 2), (hero.BuffDic.ContainsKey("10"), hero.BuffDic.ContainsKey("5"), hero.BuffDic.Count));
				double hp = hero.Hp, vigor = hero.Vigor;
				foreach (BuffInfo buff in hero.BuffDic.Values)
				{
					buff.LastEffectTime = "" + (world.TheWorldTimeLong - 3601);
				}
				BuffModule.BuffSetUp();
				// Starving: health -2, vigour -1; exhausted: health -2.
				Assert.Equal((hp - 4, vigor - 1), (hero.Hp, hero.Vigor));
			}
		}

		[Fact]
		public void PauseStopsTheClockUntilPlay()
		{
			Player.Commands c = new Player.Commands();
			using (GameScene.NewGamePastGuide())
			{
				WorldBaseInfo world = PlayerData.Me.GetWorldInfo();
				Assert.Contains("PausePanel\n", c.Run("click MainPanel/UpRight/Stop"));
				long paused = world.TheWorldTimeLong;
				c.Run("wait 30");
				Assert.Equal(paused, world.TheWorldTimeLong);
				Assert.DoesNotContain("MainAttribInfoPanel", c.Run("click MainPanel/UpRight/Season"));
				Assert.DoesNotContain("PausePanel", c.Run("click PausePanel/Play"));
				c.Run("wait 10");
				Assert.True(world.TheWorldTimeLong >= paused + 600);
				Assert.Empty(Host.Errors);
			}
		}
	}
}
