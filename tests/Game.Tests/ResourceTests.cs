/*
 * Plays chapter 2's resource places on the world map, starting from a new game past the guide.
 * OnTheWorldMap sets the story's progress directly in PlayerData and then leaves home for
 * WorldMapPanel. The tests move the hero with WalkTo, win fights with WinFight and read counts
 * through Bag. Each test ends with SaveAndContinue and checks that the bag counts and each place's
 * state survive the reload. Materials given through DropModule before OnTheWorldMap are already in
 * the bag when the clicking starts.
 */
using UnityEngine;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
	/// <summary>
	/// Chapter 2's resource places on the world map (the story's flags set as the story sets them):
	/// the resource maps, the resource monsters, the monster crypt and its idle farming, and the
	/// workshop's processing, melting furnace and anvil; each yield kept in the bag over a continue.
	/// </summary>
	public class ResourceTests
	{
		/// <summary>
		/// Type and item IDs. Rope and Coat share 18002 but sit under different types, Material and
		/// Equip, so a check needs both parts.
		/// </summary>
		const int Material = 1, Food = 100, Equip = 102, Plank = 16001, Herb = 16003, Berries = 1, DriedFish = 2;
		const int Charcoal = 10002, Rope = 18002, Spring = 23001, Spear = 18001, Coat = 18002;

		// Out on the world map once the story has opened the lift's door, glued the torn map, beaten
		// the prophet (1014) and finished task 314; the server's time is known.
		static Player.Commands OnTheWorldMap()
		{
			ExplorationSchedule es = PlayerData.Me.GetexplorationSchedule();
			es.IsUnLockStrength_1 = es.IsFinishJigsaw = true;
			es.KillBossID.Add(1014);
			PlayerData.Me.GetTaskbarDic()["314"] = new TaskbarNature { FinishState = 2 };
			// A fixed RealTime keeps day-based counts from depending on the machine's clock.
			PlayerData.Me.GetTimeSystem().RealTime = 1767225600 + 28800;
			Player.Commands c = new Player.Commands();
			c.Run("click HomeFunctionPanel/FunctionBtn/Export");
			// The leading newline lets the match work even when WorldMapPanel is the first line of
			// the screen.
			Assert.Contains("\nWorldMapPanel\n", "\n" + c.Run("click ExitPanel/True"));
			return c;
		}

		static int Bag(int type, int id)
		{
			return BackpackModule.GetPropNum(type, id);
		}

		// A click that walks the hero to a place; the screen once there.
		static string WalkTo(Player.Commands c, string button, int place)
		{
			c.Run("click " + button);
			// Waits in 1 s steps, at most 60, until the hero's StartPlaceID is the target. The
			// assert after the loop fails the test if he never arrives.
			for (int i = 0; i < 60 && PlayerData.Me.GetHero().MoveState.StartPlaceID != place; i++)
			{
				c.Run("wait 1");
			}
			Assert.Equal(place, PlayerData.Me.GetHero().MoveState.StartPlaceID);
			return c.Run("screen");
		}

		// The fight started from the set-up, run until its reward shows, and taken: the fight closes.
		static string WinFight(Player.Commands c)
		{
			c.Run("click SkillSetPanel/Fight");
			string screen = c.Run("wait 1");
			// Up to 60 more seconds are given for ShowRewardPanel to appear before the win is
			// checked.
			for (int i = 0; i < 60 && !screen.Contains("\nShowRewardPanel\n"); i++)
			{
				screen = c.Run("wait 1");
			}
			Assert.Contains("You win!", Panel(screen, "FightEventPanel"));
			screen = c.Run("click ShowRewardPanel/Button");
			// Taking the reward must close the fight, which leaves the place's own panel on screen
			// for the caller.
			Assert.DoesNotContain("\nFightEventPanel\n", "\n" + screen);
			return screen;
		}

		[Fact]
		public void TheResourceMapsAreEnteredGatheredAndClearedOnceADayTheLockedOneOnlyOnceBought()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = OnTheWorldMap();
				string gate = Panel(c.Run("click WorldMapPanel/StrengthenBuild/4"), "ResourceMapPanel");
				Assert.Contains("Name: \"Berry grove\"", gate);
				// Drop buttons are named type_item_count: 1_16001_3 is three planks and 1_16003_2
				// is two herbs, matching the bag counts below.
				Assert.Contains("1_16001_3 [button]\n            1_16003_2 [button]", gate);
				Assert.Contains("Lock [button]\n      Text: \"Locked\"", gate);
				Assert.Contains("Text: \"Enter\"", Panel(WalkTo(c, "ResourceMapPanel/Left/Button", -12), "ResourceMapPanel"));
				// The tide pools are still locked, so entering them is refused.
				Refused(c.Run("click ResourceMapPanel/Right/Button"), "This map is locked.");

				// The grove's one gathering clears it: the first-clear drops and the day's berries.
				c.Run("click ResourceMapPanel/Left/Button");
				c.Run("click SceneMapPanel/Image/MonsterList/23001_23001/0/Image");
				string reward = Panel(c.Run("screen"), "ShowRewardPanel");
				Assert.Contains("Name: \"Plank\"", reward);
				Assert.Contains("Name: \"Berries\"", reward);
				Assert.Contains("\nWorldMapPanel\n", "\n" + c.Run("click ShowRewardPanel/Button"));
				c.Run("click OtherEventPanel/Ret");
				// The first clear gives 3 planks, 2 herbs and 5 berries.
				Assert.Equal((3, 2, 5), (Bag(Material, Plank), Bag(Material, Herb), Bag(Food, Berries)));

				// Bought, the tide pools open; the grove is done for the day.
				PlayerData.Me.GetGProperty().functionAccess.IsUnLockRescoureMap = true;
				c.Run("click WorldMapPanel/StrengthenBuild/4");
				// The grove's one daily try is used up, so its panel shows 0/1 and entering it is
				// refused.
				Assert.Contains("Times: \"Tries: 0/1\"", Panel(WalkTo(c, "ResourceMapPanel/Right/Button", -12), "ResourceMapPanel"));
				Refused(c.Run("click ResourceMapPanel/Left/Button"), "No tries left today.");
				c.Run("click ResourceMapPanel/Right/Button");
				c.Run("click SceneMapPanel/Image/MonsterList/23002_23002/0/Image");
				c.Run("click ShowRewardPanel/Button");
				c.Run("click OtherEventPanel/Ret");
				// The tide pools add 5 planks to the 3 already held, making 8, and give 4 dried
				// fish.
				Assert.Equal((8, 4), (Bag(Material, Plank), Bag(Food, DriedFish)));

				SaveAndContinue();
				Assert.Equal((8, 2, 5, 4), (Bag(Material, Plank), Bag(Material, Herb), Bag(Food, Berries), Bag(Food, DriedFish)));
				ResourceMapInfo maps = PlayerData.Me.GetresourceMapInfo();
				// Both maps are saved with no tries left and marked as passed.
				Assert.Equal((0, true, 0, true), (maps.Map_1_Num, maps.IsPassMap_1, maps.Map_2_Num, maps.IsPassMap_2));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void AClearedMapOpensAgainAfterItsRenewTimeAndGivesOnlyItsDailyDrops()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = OnTheWorldMap();
				c.Run("click WorldMapPanel/StrengthenBuild/4");
				WalkTo(c, "ResourceMapPanel/Left/Button", -12);
				c.Run("click ResourceMapPanel/Left/Button");
				c.Run("click SceneMapPanel/Image/MonsterList/23001_23001/0/Image");
				c.Run("click ShowRewardPanel/Button");
				c.Run("click OtherEventPanel/Ret");

				// A day later the hour's update renews the grove (24 hours) and its gathering.
				PlayerData.Me.GetWorldInfo().TheWorldTimeLong += 25 * 3600;
				c.Run("wait 1");
				Assert.Equal(1, PlayerData.Me.GetresourceMapInfo().Map_1_Num);
				Assert.DoesNotContain(3001, PlayerData.Me.GetexplorationSchedule().PassSceneID);
				Assert.Contains("Times: \"Tries: 1/1\"", Panel(c.Run("click WorldMapPanel/StrengthenBuild/4"), "ResourceMapPanel"));
				WalkTo(c, "ResourceMapPanel/Left/Button", -12);
				c.Run("click ResourceMapPanel/Left/Button");
				c.Run("click SceneMapPanel/Image/MonsterList/23001_23001/0/Image");
				string reward = Panel(c.Run("screen"), "ShowRewardPanel");
				Assert.Contains("Name: \"Berries\"", reward);
				// Only the daily berries come again: berries go from 5 to 10 while planks stay at
				// 3, since the first-clear drops are not repeated.
				Assert.DoesNotContain("Plank", reward);
				Assert.Equal((3, 10), (Bag(Material, Plank), Bag(Food, Berries)));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void AResourceMonsterIsHuntedOnceADayForItsFirstDropsAndALockedOneShowsItsUnlock()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = OnTheWorldMap();
				Assert.Contains("Name: \"Wild boar\"", Panel(c.Run("click WorldMapPanel/StrengthenBuild/5"), "ResourceMonsterPanel"));
				Assert.Contains("Text: \"Challenge\"", Panel(WalkTo(c, "ResourceMonsterPanel/1/Fight", -11), "ResourceMonsterPanel"));
				Assert.Contains("Name: \"Bear hunt\"", Panel(c.Run("click ResourceMonsterPanel/3/Fight"), "ResourceMonsterPanel"));
				// The locked bear hunt shows its unlock requirement in TraitRaiseUI; dismissing it
				// opens no fight set-up.
				Assert.DoesNotContain("SkillSetPanel", c.Run("click ResourceMonsterPanel/TraitRaiseUI/True"));

				Assert.Contains("Name: \"Wild boar\"", Panel(c.Run("click ResourceMonsterPanel/1/Fight"), "SkillSetPanel"));
				string hunts = Panel(WinFight(c), "ResourceMonsterPanel");
				// One win uses the boar's single daily fight, so a second challenge is refused.
				Assert.Contains("Times: \"Tries: 0/1\"", hunts);
				Refused(c.Run("click ResourceMonsterPanel/1/Fight"), "No fights left today.");
				c.Run("click ResourceMonsterPanel/2/Fight");
				WinFight(c);
				// The totals come from the first drops of the two hunts.
				Assert.Equal((2, 3, 3), (Bag(Food, DriedFish), Bag(Material, Herb), Bag(Material, Plank)));

				SaveAndContinue();
				Assert.Equal((2, 3, 3), (Bag(Food, DriedFish), Bag(Material, Herb), Bag(Material, Plank)));
				// The first two monsters are saved with no fights left and marked as passed.
				Assert.All(PlayerData.Me.GetResourceMonsterInfoList().GetRange(0, 2), m => Assert.Equal((0, true), (m.FightNum, m.IsPass)));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheCryptIsFoughtFloorByFloorForItsDropsUntilItsDeepestFloor()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = OnTheWorldMap();
				string crypt = Panel(c.Run("click WorldMapPanel/StrengthenBuild/3"), "MonsterCryptPanel");
				Assert.Contains("Num: \"Crypt crawler\"", crypt);
				// The escaped \n matches the literal backslash-n that the hint text holds on
				// screen.
				Assert.Contains("Strike first: it is slow.\\nBring a full belly.", c.Run("click MonsterCryptPanel/Info/LookWay"));
				c.Run("click CryptMonsterInfoPanel/True");

				c.Run("click MonsterCryptPanel/Fight");
				crypt = Panel(WinFight(c), "MonsterCryptPanel");
				// Winning floor 1 moves the crypt to floor 2 with its new monster.
				Assert.Contains("NowLv\n      Text: \"Current floor\"\n      Num: \"2\"", crypt);
				Assert.Contains("Num: \"Crypt warden\"", crypt);
				c.Run("click MonsterCryptPanel/Fight");
				crypt = Panel(WinFight(c), "MonsterCryptPanel");
				// After floor 2 the deepest floor is reached: the Fight button is gone and the
				// saved level stays 2.
				Assert.Contains("MaxHint\n    Text: \"You have reached the deepest floor of the crypt.\"", crypt);
				Assert.DoesNotContain("Fight [button]", crypt);
				Assert.Equal((4, 2), (Bag(Material, Plank), Bag(Material, Herb)));

				SaveAndContinue();
				Assert.Equal((4, 2), (Bag(Material, Plank), Bag(Material, Herb)));
				Assert.Equal(2, PlayerData.Me.GetMonsterCrypt().Lv);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void IdleFarmingInTheCryptYieldsEachMinuteAndIsCollectedIntoTheBag()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = OnTheWorldMap();
				c.Run("click WorldMapPanel/StrengthenBuild/3");
				string idle = Panel(c.Run("click MonsterCryptPanel/HangUp"), "HangUpPanel");
				// A fresh idle run shows zero time and no yield.
				Assert.Contains("HangUpTime: \"Time idle: 0h0m\"", idle);
				Assert.Contains("Null: \"Nothing yet\"", idle);
				c.Run("click HangUpPanel/True");

				// Two minutes: a plank a minute, and a berry found each minute.
				c.Run("wait 125");
				idle = Panel(c.Run("click MonsterCryptPanel/HangUp"), "HangUpPanel");
				Assert.Contains("HangUpTime: \"Time idle: 0h2m\"", idle);
				Assert.Contains("Name: \"Plank\"\n      Num: \"Quantity: 2\"\n      OutPutSpeed: \"1 a minute\"", idle);
				Assert.Contains("Num: \"2\"", idle);
				// Closing with True collects the yield into the bag, so reopening shows nothing
				// again.
				c.Run("click HangUpPanel/True");
				Assert.Equal((2, 2), (Bag(Material, Plank), Bag(Food, Berries)));
				Assert.Contains("Null: \"Nothing yet\"", Panel(c.Run("click MonsterCryptPanel/HangUp"), "HangUpPanel"));
				c.Run("click HangUpPanel/True");

				SaveAndContinue();
				Assert.Equal((2, 2), (Bag(Material, Plank), Bag(Food, Berries)));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheWorkshopProcessesOverGameTimeIsSpedUpByASpringAndRefusesWithoutMaterials()
		{
			using (GameScene.NewGamePastGuide())
			{
				// Materials are given before leaving home, so the workshop sees them on arrival.
				DropModule.AddDropProp(Material, Plank, 5);
				DropModule.AddDropProp(Material, Herb, 2);
				DropModule.AddDropProp(Material, Spring, 1);
				Player.Commands c = OnTheWorldMap();
				c.Run("click WorldMapPanel/ProcessBuild");
				c.Run("click IntoProcessBuildPanel/True");
				// Fast is refused while nothing is being processed.
				Refused(c.Run("click ProcessingPanel/0/Right/Down/Fast"), "Nothing is being processed.");

				// Two charcoal, half an hour each: one made, the other finished by the spring.
				Assert.Contains("Num: \"5/2\"", c.Run("click ProcessingPanel/0/Left/Scroll View/Viewport/Content/23001"));
				c.Run("click ProcessingPanel/ProcessInfoUI/SetNum/Add");
				Assert.Contains("Num: \"Total/made: 2/0\"", c.Run("click ProcessingPanel/ProcessInfoUI/Button"));
				// Thirty-one waits pass the first half-hour item.
				Assert.Contains("Num: \"Total/made: 2/1\"", c.Run("wait 31"));
				Assert.Equal((1, 1), (Bag(Material, Plank), Bag(Material, Charcoal)));
				c.Run("click ProcessingPanel/0/Right/Down/Fast");
				Assert.Contains("Num: \"1/1\"", c.Run("click ProcessingPanel/SpeedUpUI/Tips/2"));
				// The spring finishes the remaining item at once, and the counts reset to 0/0.
				Assert.Contains("Num: \"Total/made: 0/0\"", c.Run("click ProcessingPanel/SpeedUpUI/True"));
				Assert.Equal((2, 0), (Bag(Material, Charcoal), Bag(Material, Spring)));

				// A rope for two herbs and a plank in an hour, which no spring is left to speed up; then
				// none left for a second.
				c.Run("click ProcessingPanel/0/Left/Scroll View/Viewport/Content/23002");
				c.Run("click ProcessingPanel/ProcessInfoUI/Button");
				c.Run("click ProcessingPanel/0/Right/Down/Fast");
				c.Run("click ProcessingPanel/SpeedUpUI/Tips/2");
				// The rope job cannot be sped up because the only spring is spent, so no rope
				// appears until its hour passes.
				Refused(c.Run("click ProcessingPanel/SpeedUpUI/True"), "Not enough materials");
				Assert.Equal(0, Bag(Material, Rope));
				c.Run("click ProcessingPanel/SpeedUpUI/False");
				c.Run("wait 61");
				Assert.Equal(1, Bag(Material, Rope));
				c.Run("click ProcessingPanel/0/Left/Scroll View/Viewport/Content/23002");
				// Both herbs went into the first rope, so a second rope is refused.
				Refused(c.Run("click ProcessingPanel/ProcessInfoUI/Button"), "Not enough materials");

				SaveAndContinue();
				Assert.Equal((2, 1, 0, 0), (Bag(Material, Charcoal), Bag(Material, Rope), Bag(Material, Plank), Bag(Material, Herb)));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void GearIsMeltedWithFuelIntoEnergyThatTheAnvilForgesIntoNewGear()
		{
			using (GameScene.NewGamePastGuide())
			{
				DropModule.AddDropProp(Material, Charcoal, 2);
				DropModule.AddDropProp(Equip, Spear, 1);
				DropModule.AddDropProp(Equip, Coat, 1);
				Player.Commands c = OnTheWorldMap();
				c.Run("click WorldMapPanel/ProcessBuild");
				c.Run("click IntoProcessBuildPanel/True");
				c.Run("click ProcessingPanel/Tips/1");
				c.Run("click ProcessingPanel/1/MeltingFurnace");

				// Both pieces chosen: melting them needs fuel the furnace does not have yet.
				c.Run("click MeltingFurnacePanel/Button/AddEquip");
				c.Run("click MeltingFurnacePanel/AddEquipUI/Scroll View/Viewport/Content/1");
				string melt = Panel(c.Run("click MeltingFurnacePanel/AddEquipUI/Scroll View/Viewport/Content/2"), "MeltingFurnacePanel");
				// The preview for both pieces shows fuel would drop to -20%, so confirming is
				// refused until fuel is added.
				Assert.Contains("Hint: \"Fuel: 0%  ==>  -20%\\nEnergy: 0%  ==>  10%\\nFuel: 0  ==>  1\"", melt);
				Refused(c.Run("click MeltingFurnacePanel/AddEquipUI/Button"), "Not enough fuel.");
				c.Run("click MeltingFurnacePanel/AddEquipUI/Ret");
				c.Run("click MeltingFurnacePanel/Button/AddFuel");
				// Two charcoal bring the fuel to 100%.
				Assert.Contains("FuelNum: \"Fuel: 100%\"", c.Run("click MeltingFurnacePanel/Button/AddFuel"));
				c.Run("click MeltingFurnacePanel/Button/AddEquip");
				c.Run("click MeltingFurnacePanel/AddEquipUI/Scroll View/Viewport/Content/0");
				c.Run("click MeltingFurnacePanel/AddEquipUI/Scroll View/Viewport/Content/1");
				melt = Panel(c.Run("click MeltingFurnacePanel/AddEquipUI/Button"), "MeltingFurnacePanel");
				Assert.Contains("SliderTitle_1: \"Energy: 10%\"", melt);
				Assert.Contains("Hint: \"Can forge: 1\"", melt);
				// Melting used up the fuel items and both pieces of gear.
				Assert.Equal((0, 0, 0), (Bag(Material, Charcoal), Bag(Equip, Spear), Bag(Equip, Coat)));

				// The anvil forges the chosen coat once, then has nothing to forge.
				c.Run("click MeltingFurnacePanel/Button/GoTo");
				c.Run("click AnvilPanel/Left/Viewport/Content/18002/Image");
				// Forging the coat uses the one forge available, so the next make is refused.
				Assert.Contains("Hint: \"Can forge: 0\"", c.Run("click AnvilPanel/Button/Make"));
				Refused(c.Run("click AnvilPanel/Button/Make"), "Nothing to forge: melt equipment first.");

				SaveAndContinue();
				Assert.Equal((0, 1), (Bag(Equip, Spear), Bag(Equip, Coat)));
				MeltingCastingInfo furnace = PlayerData.Me.GetprogressInfo().MeltingCasting;
				// Saved values are in tenths of a percent: energy 100 is the 10% shown, and fuel
				// 800 is 100% less the melt's 20%.
				Assert.Equal((100, 800, 0), (furnace.EnergyNum, furnace.Fuel, furnace.CanMakeEquipNum));
				Assert.Empty(Host.Errors);
			}
		}
	}
}
