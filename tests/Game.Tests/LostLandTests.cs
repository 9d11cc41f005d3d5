using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
	/// <summary>
	/// The lost land (the ash flats, map 28001): setting out with supplies, the trip over its grid
	/// stretch by stretch, its events, camp, shop and boss, and the report that brings the trip home.
	/// </summary>
	public class LostLandTests
	{
		const int Material = 1, Food = 100, Gold = 201, Points = 500, Shard = 502;
		const int Sandglass = 28001, Marks = 28001, Plank = 16001, Herb = 16003, Rope = 18002, Berries = 1, Stardust = 19004, SunStone = 19001;
		const string Events = "click LostLandExplorePanel/FunctionBtn/Scroll View/Viewport/Content/";
		const string Camp = "click LostLandChildPanel/Scroll View/Viewport/Content/";

		static void Hint(string screen, string text)
		{
			Assert.Contains("Text: \"" + text + "\"", Panel(screen, "GameHintPanel"));
		}

		// The wrecked camp cleared and its new functions taken in; the lost land's own guide over.
		static Player.Commands LostLandOpen()
		{
			ExplorationSchedule schedule = PlayerData.Me.GetexplorationSchedule();
			schedule.IsFinishLostLandGuide = true;
			schedule.PassSceneID.Add(1001);
			schedule.OpenFunctionList.AddRange(new[] { 2, 1 });
			MainPanel.Me.OpenFuncton();
			return new Player.Commands();
		}

		// The first trip, which sets out with supplies at the limit.
		static Player.Commands OnTheTrip()
		{
			Player.Commands c = LostLandOpen();
			c.Run("click MainPanel/RightDown/LostLand");
			c.Run("click LostLandPanel/True");
			c.Run("click ReadjustResourcesPanel/Go");
			return c;
		}

		// Each stretch of the trip takes two minutes; then the found events' icons settle in their list.
		static string Stretches(Player.Commands c, int count)
		{
			for (int i = 0; i < count; i++)
			{
				c.Run("wait 120");
			}
			return Panel(c.Run("wait 5"), "LostLandExplorePanel");
		}

		[Fact]
		public void TheClearedCampOpensTheLostLandWhoseFirstTripSetsOutFullAndTheNextOnFoodAndMaterialsFromTheBag()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = new Player.Commands();
				PlayerData.Me.GetexplorationSchedule().IsFinishLostLandGuide = true;
				Assert.DoesNotContain("LostLand [button]", c.Run("screen"));
				PlayerData.Me.GetexplorationSchedule().PassSceneID.Add(1001);
				TimeSchedule.Me.UpdateFunction();
				c.Run("wait 1");
				// The artifacts and the world boss open with the camp too, each with its hint first.
				c.Run("click FunctionpenHintPanel/True");
				c.Run("wait 2");
				c.Run("click FunctionpenHintPanel/True");
				Assert.Contains("Desc: \"The lost land is open: pack supplies and explore it.\"", c.Run("wait 2"));
				c.Run("click FunctionpenHintPanel/True");
				Assert.Contains("LostLand [button]\n      Text: \"Lost land\"", c.Run("wait 2"));

				string map = Panel(c.Run("click MainPanel/RightDown/LostLand"), "LostLandPanel");
				Assert.Contains("Name: \"Ash flats     Explored: 0%\"", map);
				Assert.Contains("201_0_1 [button]\n          1_28001_1 [button]", map);
				Assert.Contains("Go home to bring your finds back.", Panel(c.Run("click LostLandPanel/HelpBtn"), "LostLandHelpPanel"));
				c.Run("click LostLandHelpPanel/True");
				Assert.Contains("Text: \"0/2000\"", Panel(c.Run("click LostLandPanel/True"), "ReadjustResourcesPanel"));

				// The first trip is packed up to the limit for nothing; the home button shows it under way.
				string trip = c.Run("click ReadjustResourcesPanel/Go");
				Assert.Contains("Text: \"Supplies: 2000/2000\"", Panel(trip, "LostLandExplorePanel"));
				Assert.Contains("LostLand [button]\n      Hint\n        1: \"Out\"", trip);
				Assert.DoesNotContain("LostLandPanel", trip);
				Assert.Contains("The trip is not over yet. End it now and go home?", c.Run("click LostLandExplorePanel/SettleBtn"));
				Assert.Contains("Text: \"Grids explored: 0\"", Panel(c.Run("click LostLandExplorePanel/EndHintUI/False"), "LostLandConclusionPanel"));
				c.Run("click LostLandConclusionPanel/True");

				// What a trip leaves goes on with the next, which takes the rest from the bag: too few are refused.
				PlayerData.Me.GetThisLostLandInfo().ResourceValue = 30;
				DropModule.AddDropProp(Food, Berries, 3);
				DropModule.AddDropProp(Material, Herb, 1);
				DropModule.AddDropProp(Material, Rope, 2);
				// From the yard the trip is asked first.
				c.Run("click HomeFunctionPanel/Image/Function/Defend");
				c.Run("click IntoHomeInvasionHintPanel/True");
				Assert.Contains("Desc: \"Go to the lost land?\"", Panel(c.Run("click MainPanel/RightDown/LostLand"), "GoToLostLandPanel"));
				c.Run("click GoToLostLandPanel/True");
				Assert.Contains("ResourcesValue\n      Image\n      Text: \"30/2000\"", c.Run("click LostLandPanel/True"));
				Hint(c.Run("click ReadjustResourcesPanel/Go"), "Not enough supplies for the trip.");
				c.Run("click ReadjustResourcesPanel/Center/Food");
				c.Run("click FoodTransmutesPanel/SetNum/Add");
				Assert.Contains("Num: \"Supplies: +200\"", Panel(c.Run("click FoodTransmutesPanel/SetNum/Add"), "FoodTransmutesPanel"));
				Assert.Contains("FoodValue\n      Image\n      Text: \"200/2000\"", c.Run("click FoodTransmutesPanel/True"));
				Assert.Contains("Num: \"Owned: 1\"", Panel(c.Run("click ReadjustResourcesPanel/Center/Stone"), "MaterialsTransmutesPanel"));
				c.Run("click MaterialsTransmutesPanel/SetNum/All");
				Assert.Contains("StoneValue [slider 0.01]\n      Text: \"20/2000\"", c.Run("click MaterialsTransmutesPanel/True"));
				// The rope's slider is dragged: as many ropes as the bar holds, no more than the bag has.
				string packed = Panel(c.Run("type ReadjustResourcesPanel/Center/IronValue 0.2"), "ReadjustResourcesPanel");
				Assert.Contains("IronValue [slider 0.05]\n      Text: \"100/2000\"", packed);
				Assert.Contains("ResourcesValue\n      Image\n      Text: \"350/2000\"", packed);
				Assert.Contains("Text: \"Supplies: 350/2000\"", Panel(c.Run("click ReadjustResourcesPanel/Go"), "LostLandExplorePanel"));
				Assert.Equal((1, 0, 0), (BackpackModule.GetPropNum(Food, Berries), BackpackModule.GetPropNum(Material, Herb), BackpackModule.GetPropNum(Material, Rope)));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void EachStretchPaysSuppliesForItsGridsFindsAndTheCampsSkillsAndASandglassHurryTheTripOn()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = OnTheTrip();
				HeroInfo hero = PlayerData.Me.GetHero();
				LostLandInfo trip = PlayerData.Me.GetThisLostLandInfo();
				Assert.Contains("Text: \"Supplies: 2000/2000\"", Stretches(c, 0));
				// The first stretch reaches the scrap field: marks for the grid and its gold.
				string field = Stretches(c, 1);
				Assert.Contains("Text: \"Supplies: 1950/2000\"", field);
				Assert.Contains("Gold\n        Num: \"2\"", field);
				Assert.Equal((100, 2), (hero.Gold, BackpackModule.GetPropNum(Points, Marks)));
				string finds = Panel(c.Run("click LostLandExplorePanel/FunctionBtn/Scroll View/Viewport/Content/Bag"), "LostLandBagPanel");
				Assert.Contains("500_28001_2 [button]\n          Text: \"2\"\n        201_0_100 [button]\n          Text: \"100\"", finds);
				c.Run("click LostLandBagPanel/Ret");
				string stash = Panel(c.Run("click LostLandExplorePanel/Scroll View/Viewport/Content/Image/10008"), "LostLandTrellisPanel");
				Assert.Contains("Title: \"Hidden stash\"", stash);
				Assert.Contains("EventCondition: \"To unlock: Learn Trail map at the camp\"", stash);
				c.Run("click LostLandTrellisPanel/True");

				// The camp: the trail map waits for the boss, the light pack for its marks.
				c.Run("click LostLandExplorePanel/CampBtn");
				Hint(c.Run(Camp + "28002"), "Unlocks after you defeat the lost land's boss");
				Assert.Contains("NextDesc: \"<color=#ab0e0e>Wasteland marks: 2/4</color>\"", c.Run(Camp + "28001"));
				Hint(c.Run("click LostLandSkillPanel/True"), "Not enough materials");
				c.Run("click LostLandSkillPanel/Ret");
				c.Run("click LostLandChildPanel/Ret");
				Stretches(c, 1);
				c.Run("click LostLandExplorePanel/CampBtn");
				c.Run(Camp + "28001");
				string learned = c.Run("click LostLandSkillPanel/True");
				Hint(learned, "Learned: Light pack");
				Assert.Contains("28001 [button]\n          Icon\n          Name: \"Light pack\"\n          Learned", learned);
				Assert.Contains("Text: \"Supplies: 1900/2200\"", Panel(learned, "LostLandExplorePanel"));
				c.Run("click LostLandChildPanel/Ret");

				// A sandglass's hour passes thirty stretches of this one at once, each paid for.
				DropModule.AddDropProp(Material, Sandglass, 1);
				c.Run("click LostLandExplorePanel/SpeedUp");
				string hurry = Panel(c.Run("click LostLandSpeedUpPanel/LocalPart"), "LostLandSpeedUpPanel");
				Assert.Contains("Num: \"Owned: 1\"\n      SpeedNum: \"Time saved: 01:00:00\"", hurry);
				Assert.Contains("Text: \"Supplies: 400/2200\"", Panel(c.Run("click LostLandSpeedUpPanel/PropUI/True"), "LostLandExplorePanel"));
				Assert.Equal((32, 0), (trip.ExploreBoxNum, BackpackModule.GetPropNum(Material, Sandglass)));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheCacheTheExplorerAndTheShortcutWaitForTheirTermsAndTheWheelSpinsFreeThenForDiamonds()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = OnTheTrip();
				LostLandInfo trip = PlayerData.Me.GetThisLostLandInfo();
				// The second stretch finds the sealed cache, which opens once four grids are explored.
				Stretches(c, 2);
				string cache = Panel(c.Run(Events + "0"), "LostLandRewaedEventPanel");
				Assert.Contains("EventCondition: \"<color=#ab0e0e>Explore 4 grids (not done)</color>\\n\"", cache);
				Assert.Contains("True [button]\n    Text: \"OK\"", cache);
				Assert.DoesNotContain("LostLandRewaedEventPanel", c.Run("click LostLandRewaedEventPanel/True"));
				// Then the explorer, the shortcut and the wheel: four events wait.
				Assert.Contains("Content\n          Bag [button]\n          3 [button]\n          2 [button]\n          1 [button]\n          0 [button]", Stretches(c, 3));
				Assert.Contains("TaskDesc: \"Plank: 0/3<color=#ab0e0e> (not done)</color>\\n\"", c.Run(Events + "1"));
				Hint(c.Run("click LostLandTaskPanel/True"), "Not enough materials");
				c.Run("click LostLandTaskPanel/Ret");
				// The shortcut passes a stretch for nothing: a grid more, the same supplies.
				Assert.Contains("Desc: \"Skip 1~1 stretches without using supplies.\"", c.Run(Events + "2"));
				Assert.Contains("Text: \"Supplies: 1750/2000\"", Panel(c.Run("click LostLandPassPanel/True"), "LostLandExplorePanel"));
				Assert.Equal((6, 1), (trip.ExploreBoxNum, trip.PassRoundTimes));
				Assert.Contains("Explore 4 grids (done)", c.Run(Events + "0"));
				Hint(c.Run("click LostLandRewaedEventPanel/True"), "Stardust * 2");
				Assert.Contains("Plank: 3/3 (done)", c.Run(Events + "0"));
				Hint(c.Run("click LostLandTaskPanel/True"), "Sandglass * 1");
				Assert.Equal((0, 1, 2), (BackpackModule.GetPropNum(Material, Plank), BackpackModule.GetPropNum(Material, Sandglass), BackpackModule.GetPropNum(Material, Stardust)));

				// The wheel: a free spin, then one for diamonds, which the empty purse turns to the shop.
				Assert.Contains("LuckyDrawTimes: \"Free spins: 1\"", c.Run(Events + "0"));
				c.Run("click LostLandTurntablePanel/True");
				string spun = Panel(c.Run("wait 6"), "LostLandTurntablePanel");
				Assert.Contains("LuckyDrawTimes: \"Paid spins left: 1\"", spun);
				Assert.Contains("RewardDesc: \"Spin 1: ", spun);
				Assert.Contains("Price: \"Price: 10\"\n  True [button]\n    Text: \"Spin for diamonds\"", spun);
				Assert.True(PlayerData.Me.GetHero().Gold == 150 || BackpackModule.GetPropNum(Material, Sandglass) == 2);
				Assert.Contains("Desc: \"Spin again for 10 diamonds?\"", c.Run("click LostLandTurntablePanel/True"));
				Assert.Contains("Desc: \"Not enough diamonds. Go to the shop?\"", c.Run("click LostLandTurntablePanel/ConfirmedUI/True"));
				c.Run("click LostLandTurntablePanel/GoToShopUI/False");
				// Closed with its spins spent, the wheel is gone; the shortcut led on to the boss's throne.
				c.Run("click LostLandTurntablePanel/Ret");
				Assert.Equal(new[] { 28007 }, trip.EventList.Select(e => e.ID));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheShopSellsSandglassesForGoldRefusesWithoutItsPriceAndLeavesPacksToTheChannel()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = OnTheTrip();
				HeroInfo hero = PlayerData.Me.GetHero();
				hero.Gold = 150;
				string packs = Panel(c.Run("click LostLandExplorePanel/GiftBtn"), "LostLandShopPanel");
				Assert.Contains("Hint: \"2 left\"", packs);
				Assert.Contains("Buy [button]\n      Text: \"¥6\"", packs);
				Assert.Contains("Text: \"6 yuan: buy Explorer's pack x1?\"", c.Run("click LostLandShopPanel/1/Buy"));
				// Real money goes to the channel, which never reports it paid.
				c.Run("click LostLandShopPanel/ConfirmedUI/True");
				Assert.Contains("Hint: \"2 left\"", Panel(c.Run("wait 2"), "LostLandShopPanel"));
				Assert.Equal(0, BackpackModule.GetPropNum(Material, Sandglass));

				string market = Panel(c.Run("click LostLandShopPanel/Tag/3"), "LostLandShopPanel");
				Assert.Contains("Title: \"Sandglass\"\n                  1: \"100\"", market);
				Assert.Contains("Title: \"Supply crate\"\n                  1: \"60\"", market);
				Assert.Contains("GoldNum: \"100 gold\"", market);
				Assert.Contains("Text: \"100 gold: buy Sandglass x1?\"", c.Run("click LostLandShopPanel/3/Right/Button"));
				string bought = Panel(c.Run("click LostLandShopPanel/ConfirmedUI/True"), "LostLandShopPanel");
				Assert.Contains("Title: \"Quantity: 2 left\"", bought);
				Assert.Contains("Gold\n          Num: \"50\"", bought);
				Assert.Equal((50, 1), (hero.Gold, BackpackModule.GetPropNum(Material, Sandglass)));
				Hint(c.Run("click LostLandShopPanel/3/Right/Button"), "Not enough gold.");
				c.Run("click LostLandShopPanel/3/Left/Scroll View/Viewport/Content/28002");
				Hint(c.Run("click LostLandShopPanel/3/Right/Button"), "Not enough diamonds.");
				Assert.DoesNotContain("ConfirmedUI", Panel(c.Run("screen"), "LostLandShopPanel"));
				Assert.Equal((50, 0), (hero.Gold, BackpackModule.GetPropNum(Food, 2)));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheScrapKingIsFoughtFromHisThroneAndHisFallOpensTheCampsTrailMapToTheHiddenStash()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = OnTheTrip();
				HeroInfo hero = PlayerData.Me.GetHero();
				LostLandInfo trip = PlayerData.Me.GetThisLostLandInfo();
				// The sixth stretch reaches the throne: the boss is the fifth event waiting.
				Stretches(c, 6);
				string boss = Panel(c.Run(Events + "4"), "LostLandBossPanel");
				Assert.Contains("Name: \"Scrap king\"", boss);
				Assert.Contains("201_0_200 [button]\n          500_28001_5 [button]", boss);
				Assert.Contains("Round 1", Panel(c.Run("click LostLandBossPanel/Fight"), "FightEventPanel"));
				string fight = Panel(c.Run("wait 1"), "FightEventPanel");
				for (int i = 0; i < 60 && !fight.Contains("\n  Ret [button]") && !fight.Contains("\n  Fail [button]"); i++)
				{
					fight = Panel(c.Run("wait 1"), "FightEventPanel");
				}
				Assert.Contains("You win!", fight);
				// Its drop (gold, marks and sun stone shards), its second drop (a sandglass, every time), and the event is done.
				Assert.Equal((300, 17, 1, 2), (hero.Gold, BackpackModule.GetPropNum(Points, Marks), BackpackModule.GetPropNum(Material, Sandglass), BackpackModule.GetPropNum(Shard, SunStone)));
				Assert.Equal((1, 1), (trip.ChallengeBossTimes, trip.ChallengeBossWinTimes));
				Assert.DoesNotContain(trip.EventList, e => e.Type == 3);
				c.Run("click FightEventPanel/Ret");

				// The trail map, after the light pack, opens the hidden stash: its grid shows its event, no more the lock.
				UnityEngine.UI.Image stash = LostLandExplorePanel.Me.transform.Find("Scroll View/Viewport/Content/Image/10008/Image").GetComponent<UnityEngine.UI.Image>();
				Assert.Equal("Lock", stash.sprite.name);
				c.Run("click LostLandExplorePanel/CampBtn");
				c.Run(Camp + "28002");
				Hint(c.Run("click LostLandSkillPanel/True"), "Learn the skill before it first.");
				c.Run("click LostLandSkillPanel/Ret");
				c.Run(Camp + "28001");
				c.Run("click LostLandSkillPanel/True");
				c.Run(Camp + "28002");
				Hint(c.Run("click LostLandSkillPanel/True"), "Learned: Trail map");
				Assert.Equal(new[] { 10008 }, trip.UnLockBox);
				Assert.Equal("EventType_1", stash.sprite.name);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheTripsReportSendsItsHoursToTheServersRankListAndWhatItFoundIsInTheSave()
		{
			using (PlayerRun run = new PlayerRun())
			{
				// A game past its guide whose camp is cleared, with two sandglasses, in slot 1 as the story saves it.
				using (GameScene.NewGamePastGuide())
				{
					LostLandOpen();
					DropModule.AddDropProp(Material, Sandglass, 2);
					PlayerData.Me.GetFileList()[0] = "Survivor-0,2024-01-01 00:00:00";
					MainApp.Me.SaveFile();
					foreach (string file in Directory.GetFiles(Host.PersistentDataPath, "*", SearchOption.AllDirectories))
					{
						string to = Path.Combine(run.Saves, Path.GetRelativePath(Host.PersistentDataPath, file));
						Directory.CreateDirectory(Path.GetDirectoryName(to));
						File.Copy(file, to);
					}
				}
				string[] screens = PlayerRun.Screens(run.Play(
					"wait 3", "click AndroidLoginPanel/PrivacyUI/True", "wait 2", "click AssetSynchronizationPanel/FinishUI/True",
					"type AuthPanel/NameInputField Zhang San", "type AuthPanel/IdNoInputField 110101199001011237", "click AuthPanel/Button",
					"click StartUIPanel/AgreementUI/True", "click StartUIPanel/StartUI/Start", "click ReadSavePanel/SaveFile/1", "click ReadSavePanel/Into", "wait 1",
					"click MainPanel/RightDown/LostLand", "click LostLandPanel/True", "click ReadjustResourcesPanel/Go",
					"click LostLandExplorePanel/SpeedUp", "click LostLandSpeedUpPanel/FullCourt", "click LostLandSpeedUpPanel/PropUI/SetNum/All",
					"click LostLandSpeedUpPanel/PropUI/True", "click ShowHintInfoPanel/Button", "click LostLandExplorePanel/SettleBtn",
					"click LostLandExplorePanel/EndHintUI/False", "wait 2", "click LostLandConclusionPanel/True", "quit"));
				// Two sandglasses pass the whole trip: forty stretches of two minutes, until the supplies run out.
				Assert.Contains("Title: \"Trip over\"", screens[screens.Length - 7]);
				string report = Panel(screens[screens.Length - 3], "LostLandConclusionPanel");
				Assert.Contains("Text: \"Grids explored: 40\"", report);
				Assert.Contains("Text: \"Time explored: 01:20:00\"", report);
				Assert.Contains("Text: \"Supplies used: 2000\"", report);
				Assert.Contains("201_0_600 [button]", report);
				Assert.DoesNotContain("LostLandConclusionPanel", screens[screens.Length - 2]);

				// The server's rank list of explorers (row 4) holds the trip's whole hour.
				JsonNode account = JsonNode.Parse(File.ReadAllText(Path.Combine(run.ServerData, "accounts.json")))["accounts"][0];
				Assert.Equal(new[] { 1 }, account["scores"].AsObject().Where(p => p.Key.StartsWith("4:")).Select(p => (int)p.Value));

				using (GameScene scene = new GameScene())
				{
					foreach (string file in Directory.GetFiles(run.Saves, "*", SearchOption.AllDirectories))
					{
						string to = Path.Combine(scene.SaveDir, Path.GetRelativePath(run.Saves, file));
						Directory.CreateDirectory(Path.GetDirectoryName(to));
						File.Copy(file, to);
					}
					PlayerData.Me.LoadFile();
					PlayerData.Me.loadFileSaveResult();
					PlayerData.Me.Load(int.Parse(PlayerData.Me.UseFileList.Split('|')[0]));
					LostLandInfo trip = PlayerData.Me.GetThisLostLandInfo();
					Assert.Equal((true, 1, 40), (trip.IsEndExplore, trip.ExploreTimes, trip.ExploreBoxNum));
					Assert.Equal((600, 80, 0), (PlayerData.Me.GetHero().Gold, BackpackModule.GetPropNum(Points, Marks), BackpackModule.GetPropNum(Material, Sandglass)));
					// The report credits the map's goal that the trip met (its grids explored), not the
					// one still open (the light pack unlearned), and a goal once only.
					Assert.Equal((50, "28001"), (trip.TaskIntegral["28001"], string.Join(",", trip.FinishTaskList)));
					LostLandModule.UpdateSearchingPoint();
					Assert.Equal(50, trip.TaskIntegral["28001"]);
				}
			}
		}
	}
}
