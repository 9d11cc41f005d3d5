using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
	/// <summary>
	/// Chapter 2's direction stones and their spectrum, the energy detector and the far isle's stone
	/// platforms, and the riddle items that the bag opens: each reached where the game opens it (the
	/// story's flags set as the story before it sets them), refused once as its code refuses, played
	/// to its end, and kept after a save and a continue.
	/// </summary>
	public class StonesRiddlesTests
	{
		const int Material = 1;
		const int Clue = 106;

		// The button that walks the hero to a place; the screen once there.
		static string WalkTo(Player.Commands c, string goButton, int place)
		{
			c.Run("click " + goButton);
			HeroInfo hero = PlayerData.Me.GetHero();
			Assert.True(hero.MoveState.IsMoving);
			for (int i = 0; i < 60 && hero.MoveState.StartPlaceID != place; i++)
			{
				c.Run("wait 1");
			}
			Assert.Equal(place, hero.MoveState.StartPlaceID);
			return c.Run("screen");
		}

		// A found clue (its notice shown and closed), or an item of the bag's list clicked.
		static void Find(Player.Commands c, int type, int id, int num)
		{
			DropModule.AddDropProp(type, id, num);
			c.Run("screen");
			if (type == Clue)
			{
				c.Run("click SolvingPuzzlesInfoPanel/Button");
			}
		}

		static string ClickInBag(Player.Commands c, int type, int id)
		{
			int at = PlayerData.Me.GetbackpackInfo().PropList.FindIndex(p => p.Type == type && p.ID == id);
			return c.Run("click PlayerInfoPanel/Content/BG/1/Right/3/Scroll View/Viewport/Content/PropList(Clone)/" + at + "/Image");
		}

		// The game saved, PlayerData dropped, the slot read back and continued.
		static string SaveAndContinue(Player.Commands c)
		{
			GameScene.SaveAndContinue();
			return c.Run("screen");
		}

		[Fact]
		public void TheDirectionStonesLightWithTheNumbersOfTheDecodedSpectrum()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = OnTheWorldMap();
				ExplorationSchedule es = PlayerData.Me.GetexplorationSchedule();
				// The warden of the misty isle beaten and the isle reached: its four stones show.
				es.KillBossID.Add(1013);
				es.IsArriveIsland_1 = true;
				Assert.Contains("Spectrum\n      0 [button]", Panel(c.Run("screen"), "WorldMapPanel"));

				// The central stone: the card, which only a spectrum lens decodes.
				Assert.Contains("Text: \"Go\"", Panel(c.Run("click WorldMapPanel/MapElement/Spectrum/0"), "SpectrumStoneInfoPanel"));
				string stone = Panel(WalkTo(c, "SpectrumStoneInfoPanel/True", -15), "SpectrumStoneInfoPanel");
				Assert.Contains("Title: \"Spectrum card\"", stone);
				Assert.Contains("Text: \"Look\"", stone);
				c.Run("click SpectrumStoneInfoPanel/True");
				string card = c.Run("click SpectrumPanel/DecodeBtn");
				Refused(card, "You need a spectrum lens to decode the card.");
				Assert.DoesNotContain("MapDecode", Panel(card, "SpectrumPanel"));
				Find(c, Material, 10068, 1);
				Assert.Contains("MapDecode", Panel(c.Run("click SpectrumPanel/DecodeBtn"), "SpectrumPanel"));
				c.Run("click SpectrumPanel/Ret");

				// Each outer stone takes the decoded number of its shards, no more and no fewer, from the bag.
				CSV.moire_def spectrum = CSV.moire_def.Get(es.spectrumInfo.TabID);
				int gold = PlayerData.Me.GetHero().Gold;
				for (int n = 1; n <= 3; n++)
				{
					int need = spectrum.cost_item_quantity[n - 1];
					Find(c, spectrum.cost_item_type[n - 1], spectrum.cost_item_id[n - 1], need + 1);
					c.Run("click WorldMapPanel/MapElement/Spectrum/" + n);
					WalkTo(c, "SpectrumStoneInfoPanel/True", -15 - n);
					Assert.Contains("Num: \"Owned: " + (need + 1) + "\"", Panel(c.Run("click SpectrumStoneInfoPanel/True"), "SpectrumStonePanel"));
					for (int k = 0; k <= need; k++)
					{
						c.Run("click SpectrumStonePanel/Material/Add");
					}
					if (n == 1)
					{
						Refused(c.Run("click SpectrumStonePanel/True"), "The stone stays dark: that is not the right number.");
						Assert.False(es.spectrumInfo.StoneOpneList[0]);
					}
					c.Run("click SpectrumStonePanel/Material/Delete");
					Assert.Contains("Desc: \"The stone glows; its beam points at the centre.\"", Panel(c.Run("click SpectrumStonePanel/True"), "SpectrumStoneInfoPanel"));
					Assert.True(es.spectrumInfo.StoneOpneList[n - 1]);
					Assert.Equal(1, BackpackModule.GetPropNum(spectrum.cost_item_type[n - 1], spectrum.cost_item_id[n - 1]));
					string after = c.Run("click SpectrumStoneInfoPanel/True");
					Assert.Equal(n == 3, after.Contains("\nSpectrumFinishPanel\n"));
				}
				Assert.Contains("Desc: \"The three beams meet at the centre.", Panel(c.Run("screen"), "SpectrumFinishPanel"));
				c.Run("click SpectrumFinishPanel/True");
				Assert.Equal(gold + 300, PlayerData.Me.GetHero().Gold);

				// The beams drawn, then the stones gone and the lizard lord there, after a save too.
				c.Run("wait 1");
				foreach (string map in new[] { Panel(c.Run("screen"), "WorldMapPanel"), Panel(SaveAndContinue(c), "WorldMapPanel") })
				{
					Assert.DoesNotContain("Spectrum", map);
					Assert.Contains("1014 [button]", map);
				}
				Assert.Equal(new List<bool> { true, true, true }, PlayerData.Me.GetexplorationSchedule().spectrumInfo.StoneOpneList);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheDetectorMeasuresTheOutpostAndBothIslesAndKeystonesLightTheFarIslesPlatforms()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = OnTheWorldMap();
				ExplorationSchedule es = PlayerData.Me.GetexplorationSchedule();
				// The crypt's task 608, under way since the new game, done as its fight reports it:
				// energy detection opens.
				PlayerData.Me.GetMonsterCrypt().Lv = 2;
				TaskbarModule.UpdateTaskbarState_Type116();
				Assert.Contains("Desc: \"Clear level 2 of the monster crypt\"", Panel(c.Run("screen"), "OpenEnergyDetectionPanel"));
				c.Run("click OpenEnergyDetectionPanel/True");
				// The spectrum's lord beaten, the crypt's depth reached: the quiet isle shows.
				es.KillBossID.AddRange(new[] { 1013, 1014 });
				es.IsArriveIsland_1 = es.IsStartEnergyDetectoin = true;
				es.spectrumInfo.StoneOpneList = new List<bool> { true, true, true };
				Find(c, Material, 10067, 1);
				Find(c, Clue, 9, 1);

				// The outpost's reading, from the bag: refused until sixteen readings are in.
				c.Run("click MainPanel/RightDown/Bag");
				Assert.Contains("islandName: \"Outpost\"", Panel(ClickInBag(c, Clue, 9), "EnergyDetectionPanel"));
				Refused(c.Run("click EnergyDetectionPanel/True"), "Detection not finished: wait for more readings.");
				c.Run("click EnergyDetectionPanel/Right");
				Refused(c.Run("click EnergyDetectionPanel/True"), "Go to that place to measure its energy.");
				c.Run("click EnergyDetectionPanel/Left");
				c.Run("wait 50");
				Refused(c.Run("click EnergyDetectionPanel/True"), "Energy data recorded.");
				Assert.Equal(16, es.energyDetectoinInfo.EnergyDataList[0].Count);
				c.Run("click EnergyDetectionPanel/Ret");
				c.Run("click PlayerInfoPanel/Content/Ret");

				// Each isle, crossed by raft: its arrival hint offers the detector.
				string[] isles = { "Misty isle", "Quiet isle" };
				for (int n = 1; n <= 2; n++)
				{
					c.Run("click WorldMapPanel/Island" + n);
					Assert.Contains("Desc: \"Your detector picks up energy here.", Panel(WalkTo(c, "Chapter2IslandPanel/1/True", -22 - n), "IslandArriveHintPanel"));
					Assert.Contains("islandName: \"" + isles[n - 1] + "\"", Panel(c.Run("click IslandArriveHintPanel/Button"), "EnergyDetectionPanel"));
					c.Run("wait 50");
					c.Run("click EnergyDetectionPanel/True");
					Assert.Equal(16, es.energyDetectoinInfo.EnergyDataList[n].Count);
					if (n == 1)
					{
						c.Run("click EnergyDetectionPanel/Ret");
					}
				}
				Assert.Contains("Desc: \"All three readings are in.", Panel(c.Run("screen"), "EnergyDetectionPanel"));
				Assert.True(es.IsFinishEnergyDetectoin);
				c.Run("click EnergyDetectionPanel/FinishUI/True");
				c.Run("click EnergyDetectionPanel/FinishUI/True");

				// The far isle, reached: its three platforms, each lit with a keystone.
				c.Run("click WorldMapPanel/Island3");
				Assert.Contains("Hint: \"<color=#ab0e0e>", Panel(WalkTo(c, "Chapter2IslandPanel/1/True", -25), "Chapter2IslandPanel"));
				c.Run("click Chapter2IslandPanel/2/True");
				for (int n = 1; n <= 3; n++)
				{
					c.Run("click WorldMapPanel/MapElement/Stone/" + n);
					Assert.Contains("Text: \"Activate\"", Panel(WalkTo(c, "EnergyStonePanel/True", -25 - n), "EnergyStonePanel"));
					if (n == 1)
					{
						Refused(c.Run("click EnergyStonePanel/True"), "Not enough keystones");
						Assert.False(es.IsActivateStoneDesk_1);
					}
					Find(c, Material, 10069, 1);
					Assert.Contains("Text: \"Lit\"", Panel(c.Run("click EnergyStonePanel/True"), "EnergyStonePanel"));
					Assert.Equal(0, BackpackModule.GetPropNum(Material, 10069));
					c.Run("click EnergyStonePanel/True");
				}

				// All lit: the platforms gone from the map and the hermit there, after a save too.
				foreach (string map in new[] { Panel(c.Run("screen"), "WorldMapPanel"), Panel(SaveAndContinue(c), "WorldMapPanel") })
				{
					Assert.DoesNotContain("Stone", map);
					Assert.Contains("1015 [button]", map);
				}
				es = PlayerData.Me.GetexplorationSchedule();
				Assert.True(es.IsFinishEnergyDetectoin && es.IsActivateStoneDesk_1 && es.IsActivateStoneDesk_2 && es.IsActivateStoneDesk_3);
				Assert.All(es.energyDetectoinInfo.EnergyDataList, data => Assert.Equal(16, data.Count));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheBagsRiddleItemsShowTheirCluesTheCardWeighsTheSamplesAndTheConsolesHourOfSunlightLiftsTheFog()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = new Player.Commands();
				ExplorationSchedule es = PlayerData.Me.GetexplorationSchedule();
				// Each clue announced as it is found.
				DropModule.AddDropProp(Clue, 1, 1);
				string found = Panel(c.Run("screen"), "SolvingPuzzlesInfoPanel");
				Assert.Contains("Title: \"Scratch card\"", found);
				Assert.Contains("Hint: \"A clue. It is kept in your bag.\"", found);
				c.Run("click SolvingPuzzlesInfoPanel/Button");
				Find(c, Clue, 3, 1);
				Find(c, Clue, 4, 1);
				Find(c, Material, 24004, 1);
				c.Run("click MainPanel/RightDown/Bag");
				Assert.Contains("Text: \"Clues\"", Panel(c.Run("screen"), "PlayerInfoPanel"));

				// The scratch card weighs the bio samples against the number the search needs, drawn
				// once between riddle 1's 2 and 3; with enough the butterflies show. The watch.
				string card = Panel(ClickInBag(c, Clue, 1), "ScratchingMusicPanel");
				float need = float.Parse(es.MaxButterflyShowPara);
				Assert.InRange(need, 2f, 3f);
				Assert.Contains("PropNum: \"Bio sample: 1\"", card);
				Assert.Contains("Progress: \"Found: " + (100f / need).ToString("F2") + "%\"", card);
				Assert.False(es.IsShowButterfly);
				c.Run("click ScratchingMusicPanel/Button");
				Find(c, Material, 24004, 2);
				Assert.Contains("Progress: \"Found: 100.00%\"", Panel(ClickInBag(c, Clue, 1), "ScratchingMusicPanel"));
				Assert.True(es.IsShowButterfly);
				Assert.Equal(need, float.Parse(es.MaxButterflyShowPara));
				// The watch holds what is left of the night's search (spring's night ends at 7:00); by day, nothing.
				WorldBaseInfo world = PlayerData.Me.GetWorldInfo();
				world.TheWorldTimeLong = 5 * 3600 + 1800;
				TimeSchedule.Me.SetTimeInterval();
				c.Run("click ScratchingMusicPanel/Button");
				string watch = Panel(ClickInBag(c, Clue, 3), "PocketWatchPanel");
				Assert.Contains("Text: \"01:", watch);
				Assert.Contains("Text: \"AM\"", watch);
				world.TheWorldTimeLong = 10 * 3600;
				TimeSchedule.Me.SetTimeInterval();
				c.Run("click PocketWatchPanel/Ret");
				Assert.Contains("Text: \"00:00:00\"", Panel(ClickInBag(c, Clue, 3), "PocketWatchPanel"));
				c.Run("click PocketWatchPanel/Ret");

				// The collector: refused at night, then an hour of day gathered.
				world.TheWorldTimeLong = 3 * 3600;
				Assert.Contains("3: \"Sunlight of 3:00 (not gathered)\"", Panel(ClickInBag(c, Clue, 4), "UltravioletCollectorPanel"));
				Refused(c.Run("click UltravioletCollectorPanel/CollectBtn"), "Sunlight can only be gathered between 8:00 and 16:00.");
				world.TheWorldTimeLong = 10 * 3600;
				Assert.Contains("Desc: \"Gather the sunlight of 10:00?\"", Panel(c.Run("click UltravioletCollectorPanel/CollectBtn"), "UltravioletCollectorPanel"));
				c.Run("click UltravioletCollectorPanel/SecondaryUI/True");
				Assert.Equal(-1, es.CollectSunshine_Hour);
				Refused(c.Run("wait 6"), "Sunlight gathered.");
				Assert.Equal(10, es.CollectSunshine_Hour);
				// Only the sunlight of the hour the digital console shows lifts the fog, for riddle 4's three hours.
				Assert.False(es.IsDisperse);
				es.Sunshine_Hour = 12;
				world.TheWorldTimeLong = 12 * 3600;
				c.Run("click UltravioletCollectorPanel/CollectBtn");
				c.Run("click UltravioletCollectorPanel/SecondaryUI/True");
				c.Run("wait 6");
				Assert.True(es.IsDisperse);
				Assert.Equal(3, es.DisperseContinueTime);
				Assert.InRange(long.Parse(es.DisperseStartTime), 12 * 3600, world.TheWorldTimeLong);
				c.Run("click UltravioletCollectorPanel/Ret");
				c.Run("click PlayerInfoPanel/Content/Ret");

				// Kept: the hour in the collector and the search, after a save and a continue.
				SaveAndContinue(c);
				es = PlayerData.Me.GetexplorationSchedule();
				Assert.Equal(12, es.CollectSunshine_Hour);
				Assert.True(es.IsShowButterfly && es.IsDisperse);
				world = PlayerData.Me.GetWorldInfo();
				world.TheWorldTimeLong = 13 * 3600;
				c.Run("click MainPanel/RightDown/Bag");
				Assert.Contains("3: \"Sunlight of 12:00 (gathered)\"", Panel(ClickInBag(c, Clue, 4), "UltravioletCollectorPanel"));
				Assert.Contains("Desc: \"The collector holds the sunlight of 12:00. Gather that of 13:00 instead?\"",
					Panel(c.Run("click UltravioletCollectorPanel/CollectBtn"), "UltravioletCollectorPanel"));
				Assert.Empty(Host.Errors);
			}
		}
	}
}
