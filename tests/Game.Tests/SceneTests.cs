/*
 * Plays the Wrecked camp scene through Player.Commands, which sends clicks and waits and returns
 * the screen text after each one. Each test starts with GameScene.NewGamePastGuide. Most tests
 * then walk into the camp with InTheCamp and use Panel, imported from GameScene, to cut one panel
 * out of the screen text. The tests read state through PlayerData, BackpackModule and the hero's
 * fields. Several call SaveAndContinue partway through and repeat their checks, to show the change
 * lasts past a save and reload. Every test ends by asserting that Host.Errors is empty.
 */
using UnityEngine;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
	/// <summary>
	/// A scene entered from the world map, the Wrecked camp (1001): its events, its map widgets and
	/// the walking trader, the races on its map, its story fragment and puzzle find, and the events
	/// met on the way to the Old lighthouse (1002).
	/// </summary>
	public class SceneTests
	{
		/// <summary>
		/// The first number of each pair is the item type and the second is the item ID, passed in
		/// that order to GetPropNum, e.g. GetPropNum(Material, Plank) is GetPropNum(1, 16001).
		/// Berries and DriedFish are IDs under the Food type.
		/// </summary>
		const int Material = 1, Plank = 16001, Herb = 16003, Food = 100, Berries = 1, DriedFish = 2, Drug = 101, Bandage = 16020;
		/// <summary>
		/// Prefix for a click on the scene map, joined to a list and entry path such as
		/// "MonsterList/9_50000/0/Image".
		/// </summary>
		const string Map = "click SceneMapPanel/Image/";

		// Out through the home's exit, the walk to the camp, and in.
		internal static Player.Commands InTheCamp()
		{
			// Each Run call acts on whatever panels the previous call left open, so the order of
			// the clicks below is the order of the path through the UI.
			Player.Commands c = new Player.Commands();
			c.Run("click HomeFunctionPanel/FunctionBtn/Export");
			c.Run("click ExitPanel/True");
			c.Run("click WorldMapPanel/Fog/1");
			c.Run("click ChapterSceneListPanel/SceneList/Viewport/Content/1001/Button");
			c.Run("click SceneInfoPanel/Button");
			// The walk from home to the camp takes time; the next click only reaches the scene map
			// once the walk has finished.
			c.Run("wait 14");
			// A "\n" is put in front so that a panel on the very first line of the screen text
			// still matches as a whole line.
			Assert.Contains("\nSceneMapPanel\n", "\n" + c.Run("click SceneInfoPanel/Button"));
			return c;
		}

		[Fact]
		public void TheCampsGatheringsFillTheBagTheTreeWantsAnAxeAndTheClearedCampIsLeft()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = InTheCamp();
				string map = Panel(c.Run("screen"), "SceneMapPanel");
				// The indented lines show the entry and its child under it; "2/2" means both
				// gatherings are still there before any search.
				Assert.Contains("9_50000\n        Image [button]\n        0\n          Image [button]\n          Name: \"Scattered supplies\"\n          Num: \"2/2\"", map);

				string search = Panel(c.Run(Map + "MonsterList/9_50000/0/Image"), "OtherEventPanel");
				Assert.Contains("Title: \"Search the supplies\"", search);
				Assert.Contains("You pull open a crate and sort through it.\\n<color=#ab0e0e>You take what you can carry.</color>", search);
				Assert.Contains("3: \"Left: 1/2\"", search);
				// One search gives 2 planks and 1 herb, and the count on the event drops to 1/2.
				Assert.Equal((2, 1), (BackpackModule.GetPropNum(Material, Plank), BackpackModule.GetPropNum(Material, Herb)));
				// Again until the team is empty, then the code's own refusal.
				c.Run("click OtherEventPanel/Fight");
				// The first Fight click uses the second search, so this third click finds nothing
				// and gets the refusal text. Planks go from 2 to 4 at 2 per search.
				Assert.Contains("Text: \"There is nothing left here.\"", c.Run("click OtherEventPanel/Fight"));
				Assert.Equal(4, BackpackModule.GetPropNum(Material, Plank));
				c.Run("click OtherEventPanel/Ret");
				Assert.Contains("Num: \"0/2\"", Panel(c.Run("screen"), "SceneMapPanel"));

				Assert.Contains("Title: \"Pick berries\"", c.Run(Map + "MonsterList/21001_21001/1/Image"));
				Assert.Equal(2, BackpackModule.GetPropNum(Food, Berries));
				// The rest of the bush gathered at once.
				Assert.Contains("Num: \"Left: 1\"", Panel(c.Run("click OtherEventPanel/AutomaticBattle"), "AutomaticBattlePanel"));
				// Confirming does the last pick, so berries go from 2 to 4 and the bush shows 0/2.
				Assert.Contains("3: \"Left: 0/2\"", Panel(c.Run("click AutomaticBattlePanel/True"), "OtherEventPanel"));
				Assert.Equal(4, BackpackModule.GetPropNum(Food, Berries));
				c.Run("click OtherEventPanel/Ret");
				// Without an axe equipped, clicking the tree only shows a hint, and the next
				// assert checks that no event panel opened.
				Assert.Contains("Text: \"You need an axe in hand to chop.\"", Panel(c.Run(Map + "MonsterList/14_20002/0/Image"), "GameHintPanel"));
				Assert.DoesNotContain("OtherEventPanel", c.Run("screen"));

				// Its marked event (the search, as the opening guide plays it) done: the camp is cleared,
				// and the exit leads back to the world map.
				Assert.Contains(1001, PlayerData.Me.GetexplorationSchedule().PassSceneID);
				Assert.Contains("1: \"1、Search the camp (done)\"", Panel(c.Run("click SceneMapPanel/FunctionBtn/SceneInfo"), "SceneInfoPanel"));
				c.Run("click SceneInfoPanel/Button");
				c.Run("click SceneMapPanel/FunctionBtn/Export");
				// Confirming the exit from the scene map replaces it with the world map, and the
				// next line checks the old map is gone.
				string world = c.Run("click ExitPanel/True");
				Assert.Contains("\nWorldMapPanel\n", "\n" + world);
				Assert.DoesNotContain("SceneMapPanel", world);
				Assert.Contains("Name: \"Old lighthouse\"", c.Run("click WorldMapPanel/Fog/1"));
				c.Run("click ChapterSceneListPanel/Ret");

				// SaveAndContinue writes the save and loads it again, so the counts and the passed
				// scene below come from the save files.
				SaveAndContinue();
				Assert.Equal((4, 4), (BackpackModule.GetPropNum(Material, Plank), BackpackModule.GetPropNum(Food, Berries)));
				Assert.Contains(1001, PlayerData.Me.GetexplorationSchedule().PassSceneID);
				Assert.Contains("Name: \"Old lighthouse\"", c.Run("click WorldMapPanel/Fog/1"));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void OnTheWayToTheLighthouseAFallWoundsByDayAndAWolfByNightHandsOnToTheFight()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = new Player.Commands();
				c.Run("click HomeFunctionPanel/FunctionBtn/Export");
				c.Run("click ExitPanel/True");
				// Marking 1001 as passed directly lets the lighthouse be chosen without playing
				// the camp first.
				PlayerData.Me.GetexplorationSchedule().PassSceneID.Add(1001);
				WorldBaseInfo world = PlayerData.Me.GetWorldInfo();
				HeroInfo hero = PlayerData.Me.GetHero();
				// Moves the world clock forward twelve hours; SetTimeInterval then has
				// TimeSchedule read the new time, which puts this walk in the daytime.
				world.TheWorldTimeLong += 12 * 3600;
				TimeSchedule.Me.SetTimeInterval();
				// Wounds before the walk; the later checks compare against this value plus 3.
				double wounds = hero.outer_injury;

				c.Run("click WorldMapPanel/Fog/1");
				c.Run("click ChapterSceneListPanel/SceneList/Viewport/Content/1002/Button");
				c.Run("click SceneInfoPanel/Button");
				string fall = Panel(c.Run("wait 6"), "MoveEventPanel_Fall");
				Assert.Contains("Title: \"A fall\"", fall);
				Assert.Contains("Loss: \"You lose:\\nWounds-3\"", fall);
				// The fall adds exactly 3 to outer_injury, matching the "Wounds-3" shown on the
				// panel.
				Assert.Equal(wounds + 3, hero.outer_injury);
				Assert.False(hero.MoveState.IsMoving);

				// Night falls: the rest of the way the wolf waits. Turned down, it comes again.
				world.TheWorldTimeLong += 12 * 3600;
				TimeSchedule.Me.SetTimeInterval();
				// Confirming the fall panel starts the walk again.
				c.Run("click MoveEventPanel_Fall/True");
				Assert.True(hero.MoveState.IsMoving);
				string wolf = Panel(c.Run("wait 6"), "MoveEventPanel_Fight");
				Assert.Contains("Desc: \"A hungry wolf blocks the path in the dark.\"", wolf);
				// Cancel turns down the fight but does not stop the walk, and six more seconds
				// bring the wolf back.
				c.Run("click MoveEventPanel_Fight/Cancel");
				Assert.True(hero.MoveState.IsMoving);
				c.Run("wait 6");
				// Accepting opens SkillSetPanel with the wolf listed. The wounds stay at the value
				// after the fall, because only the fight setup is reached.
				Assert.Contains("Name: \"Wolf\"", Panel(c.Run("click MoveEventPanel_Fight/True"), "SkillSetPanel"));
				Assert.Equal(wounds + 3, hero.outer_injury);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheChestTheTraderTheWarningAndTheTentAreUsedAndKeptAfterAQuit()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = InTheCamp();
				HeroInfo hero = PlayerData.Me.GetHero();

				// The sea chest: opened, a wait while the lid gives, its goods and the chart.
				Assert.Contains("Button [button]\n    Text: \"Open\"", Panel(c.Run(Map + "WidgetList/21001/Image"), "MapWidgetPanel_1"));
				c.Run("click MapWidgetPanel_1/Button");
				// Opening needs two seconds before the loot appears. The chart (type 106, ID
				// 21001) also opens SolvingPuzzlesInfoPanel.
				string chest = c.Run("wait 2");
				Assert.Contains("106_21001_1 [button]\n              Name: \"Torn chart\"", Panel(chest, "MapWidgetPanel_1"));
				Assert.Contains("Title: \"Torn chart\"", Panel(chest, "SolvingPuzzlesInfoPanel"));
				// The chest gives 2 planks, the chart and 40 gold.
				Assert.Equal((2, 1, 40), (BackpackModule.GetPropNum(Material, Plank), BackpackModule.GetPropNum(106, 21001), hero.Gold));
				c.Run("click SolvingPuzzlesInfoPanel/Button");
				c.Run("click MapWidgetPanel_1/Button");
				// Clicking the widget again after it was emptied opens no panel, which the next
				// line checks.
				c.Run(Map + "WidgetList/21001/Image");
				Assert.DoesNotContain("MapWidgetPanel_1", c.Run("screen"));

				// The walking trader sells the hatchet once for gold and gives a bandage for planks.
				Assert.Contains("Tools and medicine", c.Run(Map + "WidgetList/21002/Image"));
				// Option 2 is the hatchet offer; "40/30" is the gold held against its price.
				string trader = Panel(c.Run("click MapWidgetPanel_2/2/Button"), "WalkerBusinessmanPanel");
				Assert.Contains("Name: \"Gold\"\n      Num: \"40/30\"", trader);
				Assert.Contains("Text: \"You got Hatchet*1\"", c.Run("click WalkerBusinessmanPanel/Button"));
				// 40 - 30 = 10 gold left, and one hatchet (type 102, ID 21001) is in the bag.
				Assert.Equal((10, 1), (hero.Gold, BackpackModule.GetPropNum(102, 21001)));
				// The hatchet can be bought only once, so the count left to buy falls to 0.
				Assert.Contains("Text: \"Left to buy: 0\"", c.Run("screen"));
				// Selects the bandage row. The first purchase spends both planks from the chest,
				// so the second is refused.
				c.Run("click WalkerBusinessmanPanel/Left/Viewport/Content/21002/Image");
				c.Run("click WalkerBusinessmanPanel/Button");
				Assert.Contains("Text: \"Not enough materials\"", Panel(c.Run("click WalkerBusinessmanPanel/Button"), "GameHintPanel"));
				Assert.Equal((0, 1), (BackpackModule.GetPropNum(Material, Plank), BackpackModule.GetPropNum(Drug, Bandage)));
				c.Run("click WalkerBusinessmanPanel/Ret");

				Assert.Contains("keep away from the lighthouse at night", c.Run(Map + "WidgetList/21003/Image"));
				c.Run("click MapWidgetPanel_6/Button");

				// The tent needs a plank to lever it up.
				Assert.Contains("Consume: \"<color=#ab0e0e>Needs: Plank (0/1)</color>\"", c.Run(Map + "WidgetList/21004/Image"));
				Assert.Contains("Text: \"Not enough materials\"", Panel(c.Run("click MapWidgetPanel_7/Button"), "GameHintPanel"));
				c.Run("click MapWidgetPanel_7/Ret");
				// Adds one plank straight through DropModule instead of earning it, so the tent
				// can be opened.
				DropModule.AddDropProp(Material, Plank, 1);
				c.Run(Map + "WidgetList/21004/Image");
				c.Run("click MapWidgetPanel_7/Button");
				// After three seconds the tent gives dried fish, and its plank is used up.
				Assert.Contains("Name: \"Dried fish\"", Panel(c.Run("wait 3"), "ShowRewardPanel"));
				Assert.Equal((0, 1), (BackpackModule.GetPropNum(Material, Plank), BackpackModule.GetPropNum(Food, DriedFish)));
				c.Run("click ShowRewardPanel/Button");

				SaveAndContinue();
				hero = PlayerData.Me.GetHero();
				// After the reload: 10 gold, the hatchet, the chart and the bandage are still
				// held.
				Assert.Equal((10, 1, 1, 1), (hero.Gold, BackpackModule.GetPropNum(102, 21001), BackpackModule.GetPropNum(106, 21001), BackpackModule.GetPropNum(Drug, Bandage)));
				// The chest and the tent were used before the save, so clicking them now opens no
				// widget panel.
				c.Run(Map + "WidgetList/21001/Image");
				c.Run(Map + "WidgetList/21004/Image");
				Assert.DoesNotContain("MapWidgetPanel", c.Run("screen"));
				c.Run(Map + "WidgetList/21002/Image");
				// The trader keeps the hatchet's once-only count at 0 across the reload.
				Assert.Contains("Text: \"Left to buy: 0\"", Panel(c.Run("click MapWidgetPanel_2/2/Button"), "WalkerBusinessmanPanel"));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void ARacesCardShowsItsNumbersAndTreesFellWithAHatchetWearIt()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = InTheCamp();
				HeroInfo hero = PlayerData.Me.GetHero();
				// Clicking the race entry itself, not one of its numbered members, opens the race
				// card.
				string card = Panel(c.Run(Map + "MonsterList/14_20002/Image"), "RaceInfoPanel");
				Assert.Contains("Title: \"Dead tree\"", card);
				Assert.Contains("1: \"Count: 3/3\"", card);
				Assert.Contains("3: \"Drops: Planks\"", card);
				c.Run("click RaceInfoPanel/Button");

				// A hatchet in hand, as the bag puts it on: three swings fell the tree, each one wears it.
				PropModule.UseProp(PropModule.CreatProp(102, 21001, 1));
				string chop = Panel(c.Run(Map + "MonsterList/14_20002/2/Image"), "OtherEventPanel");
				Assert.Contains("Title: \"Chop the dead tree\"", chop);
				Assert.Contains("FightState\n    Text: \"Chopping...\"", chop);
				// Stopping is offered, and turned down the chopping goes on.
				Assert.Contains("Stop chopping? The tree stays as it is.", Panel(c.Run("click OtherEventPanel/Finish"), "EndFightPanel"));
				c.Run("click EndFightPanel/Cancel");
				// Six seconds finish the tree: the log shows the swings and the felling, and the
				// hatchet's durability shown and stored is 2.
				chop = Panel(c.Run("wait 6"), "OtherEventPanel");
				Assert.Contains("Chips fly from the dry wood.", chop);
				Assert.Contains("The tree comes down and you cut it into planks.", chop);
				Assert.Contains("1: \"Hatchet (2)\"", chop);
				Assert.Equal(2, hero.EquipArray[4].Durable);
				// A felled tree gives 3 planks, and event 14 is recorded in PassEventID.
				Assert.Equal(3, BackpackModule.GetPropNum(Material, Plank));
				c.Run("click OtherEventPanel/Ret");
				Assert.Contains("2\n          Image [button]\n          Name: \"Dead tree\"\n          Num: \"0/1\"", Panel(c.Run("screen"), "SceneMapPanel"));
				Assert.Contains(14, PlayerData.Me.GetexplorationSchedule().PassEventID);
				// With one of the three trees gone, the race count drops from 3/3 to 2/3.
				Assert.Contains("1: \"Count: 2/3\"", c.Run(Map + "MonsterList/14_20002/Image"));
				c.Run("click RaceInfoPanel/Button");

				// The last two felled as well: bringing the trees back costs diamonds that a new game lacks.
				Monster.KillMonster(20002, 0);
				Monster.KillMonster(20002, 1);
				c.Run(Map + "MonsterList/14_20002/Image");
				Assert.Contains("Desc: \"Bring them back for 10 diamonds?\"", Panel(c.Run("click RaceInfoPanel/ReLiveBtn"), "RaceInfoPanel"));
				// A new game has no diamonds, so confirming the revival sends the player to
				// GoToShopPanel and the race stays at 0.
				Assert.Contains("\nGoToShopPanel\n", "\n" + c.Run("click RaceInfoPanel/ReLiveHintUI/True"));
				Assert.Equal(0, Monster.GetRaceNum(20002));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void AFragmentLyingInTheCampIsReadAndStaysFoundAfterAQuit()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = InTheCamp();
				// The fragment panel's own line reads "DebrisInfoPanel [button]", and Panel
				// matches whole lines, so the suffix is part of the name.
				string log = Panel(c.Run(Map + "DebrisList/21001"), "DebrisInfoPanel [button]");
				Assert.Contains("Title: \"Captain's log, page 1\"", log);
				Assert.Contains("Day three. The storm took the mast", log);
				// Reading the fragment adds its ID to the volume list; after the panel closes, the
				// fragment is no longer listed on the map.
				Assert.Contains(21001, PlayerData.Me.GetVolumeIDList());
				Assert.DoesNotContain("DebrisList\n      21001", c.Run("click DebrisInfoPanel"));

				SaveAndContinue();
				Assert.Contains(21001, PlayerData.Me.GetVolumeIDList());
				// After the reload the map is still shown, which the check for the supplies entry
				// confirms, and the fragment does not come back.
				string map = Panel(c.Run("screen"), "SceneMapPanel");
				Assert.Contains("Scattered supplies", map);
				Assert.DoesNotContain("DebrisList\n      21001", map);
				Assert.Empty(Host.Errors);
			}
		}
	}
}
