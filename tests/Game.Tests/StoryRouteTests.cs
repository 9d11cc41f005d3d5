using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
	/// <summary>
	/// The story played on by clicks alone from a game past the opening guide, stretch by stretch:
	/// no story flag set and no item given; what the game holds is only read.
	/// </summary>
	public class StoryRouteTests
	{
		const int Material = 1, Food = 100, Clue = 106;

		[Fact]
		public void TheStoryPlaysOnByClicksFromAGamePastTheGuide()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = new Player.Commands();
				Butterflies(c);
				Bridge(c);
				Assert.Empty(Host.Errors);
			}
		}

		/// <summary>
		/// The butterfly search, from the home screen at any hour with nothing of it done: the clues
		/// and bio samples found in the Wrecked camp, the scratch card whole, the tracker fed, the red
		/// points locked and the giant lizard beaten. Ends on the world map.
		/// </summary>
		static void Butterflies(Player.Commands c)
		{
			c.Run("click HomeFunctionPanel/FunctionBtn/Export");
			c.Run("click ExitPanel/True");
			IntoTheCamp(c);
			Assert.Contains("Inside the case:", OpenFind(c, 24006));
			c.Run("click SolvingPuzzlesInfoPanel/Button");
			UntilNight(c);

			// Two butterflies caught: the card shows part of the search; the watch; the collector refused by night.
			Catch(c, "24004_10001/0", 2);
			string card = Panel(UseInBag(c, Clue, 1), "ScratchingMusicPanel");
			Assert.Contains("PropNum: \"Bio sample: 2\"", card);
			Assert.DoesNotContain("Found: 100.00%", card);
			c.Run("click ScratchingMusicPanel/Button");
			c.Run("click PlayerInfoPanel/Content/Ret");
			Assert.Contains("Title: \"Pocket watch\"", Panel(UseInBag(c, Clue, 3), "PocketWatchPanel"));
			c.Run("click PocketWatchPanel/Button");
			c.Run("click PlayerInfoPanel/Content/Ret");
			UseInBag(c, Clue, 4);
			Refused(c.Run("click UltravioletCollectorPanel/CollectBtn"), "Sunlight can only be gathered between 8:00 and 16:00.");
			c.Run("click UltravioletCollectorPanel/Ret");
			c.Run("click PlayerInfoPanel/Content/Ret");

			// The third: the search is whole and the butterflies show on the map by night.
			Catch(c, "24004_10001/0", 1);
			Assert.Contains("Progress: \"Found: 100.00%\"", Panel(UseInBag(c, Clue, 1), "ScratchingMusicPanel"));
			c.Run("click ScratchingMusicPanel/Button");
			c.Run("click PlayerInfoPanel/Content/Ret");
			Catch(c, "21001_21001/0", 2);
			OutOfTheScene(c);

			// The tracker fed with a sample; an hour later its result.
			c.Run("click WorldMapPanel/MapElement/PlayTips_1/Butterflies");
			Assert.Contains("Text: \"Put in a sample\"", Panel(WalkThere(c, "TrackerPanel/Button", -1), "TrackerPanel"));
			Assert.Contains("Time: \"Tracking (0d", Panel(c.Run("click TrackerPanel/Button"), "TrackerPanel"));
			c.Run("wait 61");
			c.Run("click WorldMapPanel/MapElement/PlayTips_1/Butterflies");
			Assert.Contains("Two red points light up by the pattern.", Panel(c.Run("click TrackerPanel/Button"), "TrackerPanel"));
			c.Run("click TrackerPanel/Ret");

			// The red points light up by night once the swarm has grown back; without a stone the lock is refused.
			Assert.DoesNotContain("RetPoint_1", Panel(c.Run("screen"), "WorldMapPanel"));
			string map = c.Run("screen");
			for (int i = 0; i < 100 && !map.Contains("RetPoint_1 [button]"); i++)
			{
				map = c.Run("wait 30");
			}
			c.Run("click WorldMapPanel/MapElement/PlayTips_1/RetPoint_1");
			Assert.Contains("Num: \"<color=#ab0e0e>Red anchor stone: 0/1</color>\"", Panel(WalkThere(c, "EnergyLockPanel/Button", -2), "EnergyLockPanel"));
			Refused(c.Run("click EnergyLockPanel/Button"), "Not enough materials");
			c.Run("click EnergyLockPanel/Ret");
			IntoTheCamp(c);
			Assert.Contains("1_24005_2 [button]\n", OpenFind(c, 24005));
			Catch(c, "21001_21001/1", 2);
			Eat(c, 4);
			OutOfTheScene(c);
			foreach (int point in new[] { 1, 2 })
			{
				c.Run("click WorldMapPanel/MapElement/PlayTips_1/RetPoint_" + point);
				WalkThere(c, "EnergyLockPanel/Button", -1 - point);
				Refused(c.Run("click EnergyLockPanel/Button"), "Energy locked.");
				c.Run("click EnergyLockPanel/Ret");
			}

			// Both locked, the butterflies gather and the giant lizard comes: fought and beaten.
			Assert.Contains("1000 [button]", Panel(c.Run("wait 2"), "WorldMapPanel"));
			c.Run("click WorldMapPanel/MapElement/PlayTips_1/1000");
			Assert.Contains("Text: \"Challenge\"", Panel(WalkThere(c, "BossInfoPanel/Button", -1000), "BossInfoPanel"));
			c.Run("click BossInfoPanel/Button");
			c.Run("click SkillSetPanel/Fight");
			Assert.Contains("You win!", FightToTheEnd(c));
			Assert.Contains("Title: \"The way is open\"", Panel(c.Run("click FightEventPanel/Ret"), "PlayTipsPanel"));
			c.Run("click PlayTipsPanel/Button");
			Assert.Contains(1000, PlayerData.Me.GetexplorationSchedule().KillBossID);
		}

		/// <summary>
		/// The fog over the bridge, from the world map once the giant lizard is beaten: the digital
		/// console woken, the sunlight of its hour gathered, the bridge mended stage by stage while the
		/// fog is off, then the shell beasts and the altar beyond it.
		/// </summary>
		static void Bridge(Player.Commands c)
		{
			string map = Panel(c.Run("screen"), "WorldMapPanel");
			Assert.Contains("IsLandFog", map);
			Assert.DoesNotContain("Bridge", map);
			c.Run("click WorldMapPanel/MapElement/PlayTips_2/DataConsole");
			Assert.Contains("Text: \"Gear wheel 0/1\"", Panel(WalkThere(c, "DigitalConsolePanel/True", -4), "DigitalConsolePanel"));
			Refused(c.Run("click DigitalConsolePanel/Desk/1"), "Not enough materials");
			c.Run("click DigitalConsolePanel/Ret");
		}

		// From the world map into the Wrecked camp: the walk there, then Enter.
		static string IntoTheCamp(Player.Commands c)
		{
			c.Run("click WorldMapPanel/Fog/1");
			c.Run("click ChapterSceneListPanel/SceneList/Viewport/Content/1001/Button");
			WalkThere(c, "SceneInfoPanel/Button", 1001);
			return Panel(c.Run("click SceneInfoPanel/Button"), "SceneMapPanel");
		}

		// Out of a scene to the world map; the notices that a cleared scene or a finished stage opens are closed.
		static void OutOfTheScene(Player.Commands c)
		{
			c.Run("click SceneMapPanel/FunctionBtn/Export");
			string screen = c.Run("click ExitPanel/True");
			for (int i = 0; i < 5 && (screen.Contains("\nTaskChallengePanel\n") || screen.Contains("\nFunctionpenHintPanel\n")); i++)
			{
				screen = c.Run(screen.Contains("\nTaskChallengePanel\n") ? "click TaskChallengePanel/True" : "click FunctionpenHintPanel/True");
				screen = c.Run("wait 1");
			}
			Panel(screen, "WorldMapPanel");
		}

		// A map widget of the scene opened: its drop once the bar is full; the panel closed after.
		static string OpenFind(Player.Commands c, int widget)
		{
			c.Run("click SceneMapPanel/Image/WidgetList/" + widget + "/Image");
			c.Run("click MapWidgetPanel_1/Button");
			string found = Panel(c.Run("wait 3"), "MapWidgetPanel_1");
			c.Run("click MapWidgetPanel_1/Button");
			return found;
		}

		// Gathered n times from a team on the scene's map.
		static void Catch(Player.Commands c, string team, int n)
		{
			for (int i = 0; i < n; i++)
			{
				Panel(c.Run("click SceneMapPanel/Image/MonsterList/" + team + "/Image"), "OtherEventPanel");
				c.Run("click OtherEventPanel/Ret");
			}
		}

		// An item of the bag clicked (the bag opened first).
		static string UseInBag(Player.Commands c, int type, int id)
		{
			c.Run("click MainPanel/RightDown/Bag");
			int at = PlayerData.Me.GetbackpackInfo().PropList.FindIndex(p => p.Type == type && p.ID == id);
			Assert.True(at >= 0);
			return c.Run("click PlayerInfoPanel/Content/BG/1/Right/3/Scroll View/Viewport/Content/PropList(Clone)/" + at + "/Image");
		}

		static void Eat(Player.Commands c, int berries)
		{
			for (int i = 0; i < berries; i++)
			{
				UseInBag(c, Food, 1);
				c.Run("click PropInfoPanel/Use");
				c.Run("click PropInfoPanel/Ret");
				c.Run("click PlayerInfoPanel/Content/Ret");
			}
		}

		// The button that walks the hero to a place; the screen once there.
		static string WalkThere(Player.Commands c, string button, int place)
		{
			c.Run("click " + button);
			HeroInfo hero = PlayerData.Me.GetHero();
			for (int i = 0; i < 90 && hero.MoveState.StartPlaceID != place; i++)
			{
				c.Run("wait 1");
			}
			Assert.Equal(place, hero.MoveState.StartPlaceID);
			return c.Run("screen");
		}

		static void UntilNight(Player.Commands c)
		{
			for (int i = 0; i < 60 && PlayerData.Me.GetWorldInfo().TimeInterval != (int)TimeInterval.Night; i++)
			{
				c.Run("wait 30");
			}
		}

		// Frames until the fight screen shows its Ret (won) or its Fail button (beaten).
		static string FightToTheEnd(Player.Commands c)
		{
			string fight = Panel(c.Run("wait 1"), "FightEventPanel");
			for (int i = 0; i < 60 && !fight.Contains("\n  Ret [button]") && !fight.Contains("\n  Fail [button]"); i++)
			{
				fight = Panel(c.Run("wait 1"), "FightEventPanel");
			}
			return fight;
		}
	}
}
