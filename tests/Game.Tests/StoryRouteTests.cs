using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
	/// <summary>
	/// The story played on by clicks only, from a game past the opening guide: each stretch goes on
	/// from where the one before it ends, with no story flag set and no item given.
	/// </summary>
	public class StoryRouteTests
	{
		const string Map = "click SceneMapPanel/Image/MonsterList/";
		const string Door = "click CodeDoorPanel/2/";
		const string Board = "JigsawPanel/Scroll View/Viewport/Content/";
		const int Material = 1, Food = 100, Clue = 106, Swarm = 10001, Supplies = 50000, Berries = 21001;
		const string Bench = "click DrugHousePanel/Center/";
		const string Bag = "click PlayerInfoPanel/Content/BG/1/Right/3/Scroll View/Viewport/Content/PropList(Clone)/";

		[Fact]
		public void TheStoryPlaysOnByClicksFromAGamePastTheGuide()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = GameScene.OnTheWorldMap();
				ChapterOneEnd(c);
				RaftAndChapterTwo(c);
				TornMapAndLift(c);
				BehindTheLift(c);
				CodeDoor(c);
				Butterflies(c);
				Bridge(c);
				WardenPurifierAndBeast(c);
				TimeWorkshop(c);
				SpectrumAndProphet(c);
				CryptAndEnergyDetection(c);
				FarIsleToTheEscape(c);
				Assert.Empty(Host.Errors);
			}
		}

		// The clicks of a walk that the button starts, then a second's frames until the place is reached
		// (where the arrival opens no panel of its own, the walk's button says Enter); the screen there.
		static string Walk(Player.Commands c, string button, System.Func<string, bool> arrived)
		{
			string screen = c.Run("click " + button);
			for (int i = 0; i < 60 && !arrived(screen); i++)
			{
				screen = c.Run("wait 1");
			}
			Assert.True(arrived(screen), screen);
			return screen;
		}

		// From the world map: the camp cleared, the Old lighthouse cleared through its two events
		// (code scraps, then the key card). Ends on the world map.
		static void ChapterOneEnd(Player.Commands c)
		{
			foreach (string line in new[] { "click WorldMapPanel/Fog/1",
				"click ChapterSceneListPanel/SceneList/Viewport/Content/1001/Button", "click SceneInfoPanel/Button", "wait 14",
				"click SceneInfoPanel/Button", Map + "9_50000/0/Image", "click OtherEventPanel/Ret", "click SceneMapPanel/FunctionBtn/Export",
				"click ExitPanel/True", "wait 1", "click FunctionpenHintPanel/True", "wait 1", "click FunctionpenHintPanel/True", "wait 1",
				"click FunctionpenHintPanel/True", "click WorldMapPanel/Fog/1", "click ChapterSceneListPanel/SceneList/Viewport/Content/1002/Button" })
			{
				c.Run(line);
			}
			// The walk there, stopped by what the way holds at this hour (a fall by day, a wolf by night).
			string screen = c.Run("click SceneInfoPanel/Button");
			for (int i = 0; i < 20 && !screen.Contains("Text: \"Enter\""); i++)
			{
				screen = c.Run(screen.Contains("\nMoveEventPanel_Fall\n") ? "click MoveEventPanel_Fall/True"
					: screen.Contains("\nMoveEventPanel_Fight\n") ? "click MoveEventPanel_Fight/Cancel" : "wait 2");
			}
			// The lamp room is reached by the stairs: it shows once the tower is climbed.
			Assert.DoesNotContain("100202_50008", c.Run("click SceneInfoPanel/Button"));
			Assert.Contains("Title: \"Climb the tower\"", c.Run(Map + "100201_50006/0/Image"));
			c.Run("click OtherEventPanel/Ret");
			Assert.Contains("Title: \"Light the lamp\"", c.Run(Map + "100202_50008/0/Image"));
			c.Run("click OtherEventPanel/Ret");
			Assert.Contains(1002, PlayerData.Me.GetexplorationSchedule().PassSceneID);
			c.Run("click SceneMapPanel/FunctionBtn/Export");
			c.Run("click ExitPanel/True");
		}

		// From the world map, the Old lighthouse cleared: the surveyor's hut, the
		// third scene of chapter 1, searched; its torn map put together (a wrong piece refused once, no
		// glue refused once) and glued with the glue pot's glue; the lift's door opened. Ends on the
		// world map by the lift.
		static void TornMapAndLift(Player.Commands c)
		{
			c.Run("click WorldMapPanel/Fog/1");
			Assert.Contains("Title: \"Surveyor's hut\"", c.Run("click ChapterSceneListPanel/SceneList/Viewport/Content/1010/Button"));
			Walk(c, "SceneInfoPanel/Button", s => s.Contains("Text: \"Enter\""));
			Assert.DoesNotContain("JigsawEntrance", c.Run("click SceneInfoPanel/Button"));
			Assert.Contains("Title: \"Search the hut\"", c.Run(Map + "101001_50010/0/Image"));
			Assert.Contains(1010, PlayerData.Me.GetexplorationSchedule().PassSceneID);
			Assert.Contains("JigsawEntrance\n      Image [button]\n        Name: \"Torn map\"", c.Run("click OtherEventPanel/Ret"));

			// Which pieces are the map's, as their pictures show it; a wrong one on the first slot is refused.
			c.Run("click SceneMapPanel/Image/JigsawEntrance/Image");
			c.Run("click IntoJigsawPanel/Button");
			JigsawInfo jigsaw = PlayerData.Me.GetexplorationSchedule().jigsawInfo;
			int[] right = Chapter2SystemModule.GetDebrisArray(jigsaw.MapID);
			c.Run("drag " + Board + jigsaw.DebrisList.FindIndex(id => System.Array.IndexOf(right, id) < 0) + " to JigsawPanel/Map/0");
			Refused(c.Run("click JigsawPanel/Gluing"), "The pieces do not fit together yet.");
			for (int slot = 0; slot < 9; slot++)
			{
				c.Run("drag " + Board + jigsaw.DebrisList.IndexOf(right[slot]) + " to JigsawPanel/Map/" + slot);
			}
			Refused(c.Run("click JigsawPanel/Gluing"), "You need glue to join the pieces.");
			c.Run("click JigsawPanel/Ret");
			Assert.Contains("Title: \"Take the glue pot\"", c.Run(Map + "101002_50012/0/Image"));
			c.Run("click OtherEventPanel/Ret");
			c.Run("click SceneMapPanel/Image/JigsawEntrance/Image");
			Assert.Contains("Hint: \"Glue:1/1\"", c.Run("click IntoJigsawPanel/Button"));
			Assert.Contains("Desc: \"The map is whole again: it shows the way to the lift.\"", c.Run("click JigsawPanel/Gluing"));
			Assert.DoesNotContain("JigsawEntrance", c.Run("click ShowImageHintPanel/True"));

			// The lift, on the map now, walked to: its door opens at the end of the walk.
			c.Run("click SceneMapPanel/FunctionBtn/Export");
			Assert.Contains("StrengthenBuild\n    2 [button]", c.Run("click ExitPanel/True"));
			Assert.Contains("Title: \"Unknown lift\"", c.Run("click WorldMapPanel/StrengthenBuild/2"));
			Walk(c, "IntoLockStrengthPanel/True", s => s.Contains("\nOpenDoorPanel\n"));
			Assert.Contains("Desc: \"The gate is open.\"", c.Run("click OpenDoorPanel/True"));
			Assert.Contains("StrengthenBuild\n    1 [button]\n    2 [button]\n    4 [button]\n    5 [button]", c.Run("click OpenDoorPanel/True"));
			Assert.Empty(Host.Errors);
		}

		// From the world map by the open lift: the time workshop still locked (its way leads to the code
		// door), the lift's training, the fortress gate's resource maps, and the workshop gate's resource
		// monsters hunted for whetstones, training manuals and a skill book. Ends on the world map.
		static void BehindTheLift(Player.Commands c)
		{
			Assert.Contains("Title: \"Time workshop\"", Panel(c.Run("click WorldMapPanel/StrengthenBuild/1"), "IntoLockStrengthPanel"));
			c.Run("click IntoLockStrengthPanel/Ret");
			Assert.Contains("Text: \"Equipment training\"", Panel(c.Run("click WorldMapPanel/StrengthenBuild/2"), "IntoStrengthenPanel"));
			c.Run("click IntoStrengthenPanel/False");
			Assert.Contains("Name: \"Berry grove\"", Panel(c.Run("click WorldMapPanel/StrengthenBuild/4"), "ResourceMapPanel"));
			c.Run("click ResourceMapPanel/Ret");

			c.Run("click WorldMapPanel/StrengthenBuild/5");
			Walk(c, "ResourceMonsterPanel/1/Fight", s => s.Contains("Text: \"Challenge\""));
			foreach (string monster in new[] { "1", "2" })
			{
				c.Run("click ResourceMonsterPanel/" + monster + "/Fight");
				Walk(c, "SkillSetPanel/Fight", s => s.Contains("\nShowRewardPanel\n"));
				c.Run("click ShowRewardPanel/Button");
			}
			Assert.Equal((3, 2, 1), (BackpackModule.GetPropNum(1, 19003), BackpackModule.GetPropNum(1, 19001), BackpackModule.GetPropNum(1, 19005)));
			Assert.Contains("\nWorldMapPanel\n", "\n" + c.Run("click ResourceMonsterPanel/Ret"));
			Assert.Empty(Host.Errors);
		}

		// From the world map: the code door walked to, read, refused once and opened, and the gate
		// warden met behind it. Ends on the world map.
		static void CodeDoor(Player.Commands c)
		{
			c.Run("click WorldMapPanel/MapElement/CodeDoor");
			Walk(c, "CodeDoorPanel/1/True", s => PlayerData.Me.GetHero().MoveState.StartPlaceID == -20 && s.Contains("\nCodeDoorPanel\n"));

			// The lit box of each column is its digit; the code as entered is refused, two scraps give
			// the first two digits, and the rest are turned to what the boxes show.
			string door = Panel(c.Run("click CodeDoorPanel/1/True"), "CodeDoorPanel");
			int[] code = door.Split('\n').Where(l => l.EndsWith(" [sprite CodeBox_2]")).Select(l => int.Parse(l.Trim().Split(' ')[0])).ToArray();
			Assert.Equal(8, code.Length);
			if (code.SequenceEqual(Entered(door)))
			{
				c.Run(Door + "Code/7/Add");
			}
			Refused(c.Run(Door + "UnLockBtn"), "Wrong code. The lock does not move.");
			c.Run(Door + "GetCodeBtn");
			c.Run("click CodeDoorPanel/GetCodeUI/True");
			c.Run(Door + "GetCodeBtn");
			int[] entered = Entered(Panel(c.Run("click CodeDoorPanel/GetCodeUI/True"), "CodeDoorPanel"));
			Assert.Equal(code.Take(2), entered.Take(2));
			for (int i = 2; i < 8; i++)
			{
				for (int n = (code[i] - entered[i] + 10) % 10; n > 0; n--)
				{
					c.Run(Door + "Code/" + i + "/Add");
				}
			}
			Assert.Contains("Desc: \"The lock clicks and the door swings open.\"", c.Run(Door + "UnLockBtn"));
			c.Run("click CodeDoorPanel/3/True");
			Assert.Contains("Title: \"Gate warden\"", Panel(c.Run("click WorldMapPanel/Boss/1012"), "Chapter2BossInfoPanel"));
			Assert.Contains("\nWorldMapPanel\n", "\n" + c.Run("click Chapter2BossInfoPanel/Ret"));
			Assert.Empty(Host.Errors);
		}

		// From the world map: chapter 2 refused; at home the planks, herbs, raft and tarred planks at the workbench,
		// a stone axe at the smithy, and a night's sleep; the sailor's bag in the camp (the signal flare); then
		// chapter 2 opens on the world map with its scene, the Wreck cove.
		static void RaftAndChapterTwo(Player.Commands c)
		{
			Assert.Contains("Num: \"<color=#ab0e0e>0/1</color>\"", Panel(c.Run("click WorldMapPanel/Fog/2"), "ChapterOpenPanel"));
			Refused(c.Run("click ChapterOpenPanel/Open"), "Not enough materials");
			Play(c, "click ChapterOpenPanel/Cancel", "click WorldMapPanel/Home", "click SceneInfoPanel/Button");
			Until(c, "Text: \"Enter\"");
			Play(c, "click SceneInfoPanel/Button", "click HomeFunctionPanel/Image/BuildList/2_1002/Image", Bench + "Left/Scroll View/Viewport/Content/10067");
			Refused(c.Run(Bench + "Right/Button"), "Not enough materials");
			foreach (string recipe in new[] { "16010", "16010", "16010", "16010", "16010", "16010", "16011", "16011", "10067", "33011" })
			{
				Play(c, Bench + "Left/Scroll View/Viewport/Content/" + recipe, Bench + "Right/Button");
			}
			Assert.Equal((1, 1), (BackpackModule.GetPropNum(1, 10067), BackpackModule.GetPropNum(4, 33011)));
			Play(c, "click DrugHousePanel/Ret", "click HomeFunctionPanel/Image/BuildList/4_1004/Image",
				"click SmithyPanel/Center/Left/Scroll View/Viewport/Content/16018", "click SmithyPanel/Center/Right/Button", "click SmithyPanel/Ret",
				"click MainPanel/RightDown/Bag");
			Assert.Contains("\"Equipped.\"", Play(c, Bag + InBag(102, 16041) + "/Image", "click PropInfoPanel/Use"));
			Play(c, "click PlayerInfoPanel/Content/Ret", "click HomeFunctionPanel/Image/BuildList/0_1000/Image", "click SleepPanel/Content/1/12",
				"wait 75", "click SleepPanel/Ret", "click HomeFunctionPanel/FunctionBtn/Export", "click ExitPanel/True", "click WorldMapPanel/Fog/1",
				"click ChapterSceneListPanel/SceneList/Viewport/Content/1001/Button", "click SceneInfoPanel/Button");
			Until(c, "Text: \"Enter\"");
			string story = Play(c, "click SceneInfoPanel/Button", Map.Replace("MonsterList", "WidgetList") + "33001/Image", "click MapWidgetPanel_1/Button",
				"wait 2", "click EscapeInfoPanel/Go", "click MapWidgetPanel_1/Button", "click SceneMapPanel/FunctionBtn/Export", "click ExitPanel/True",
				"click WorldMapPanel/Fog/2", "click ChapterOpenPanel/Open", "click ChapterOpenPanel/ConfirmedPanel/True");
			Assert.Contains("Title: \"Chapter 1: The shore: the end\"", Panel(story, "ChapterScenarioPanel"));
			Play(c, "click ChapterScenarioPanel/Button", "click ChapterScenarioPanel/Button");
			Assert.Equal(2, PlayerData.Me.GetHero().NowOpenChapterID);
		}

		// The gate warden fought and lost to, the purifier refused, the Wreck cove searched (the filter core, sail
		// cloth, rudder, lamp oil), the purifier started, and the mutant beast beaten (the spectrum lens and shards;
		// the tape plays).
		static void WardenPurifierAndBeast(Player.Commands c)
		{
			Assert.Contains("The warden throws you back", Boss(c, 1012, "MutantsFailPanel"));
			Play(c, "click MutantsFailPanel/True", "click WorldMapPanel/MapElement/Purifier", "click PurifierPanel/1/True");
			Until(c, "\nPurifierPanel\n");
			Refused(c.Run("click PurifierPanel/2/True"), "Not enough materials");
			Play(c, "click PurifierPanel/2/Ret", "click WorldMapPanel/Fog/2", "click ChapterSceneListPanel/SceneList/Viewport/Content/2001/Button",
				"click SceneInfoPanel/Button");
			Until(c, "Text: \"Enter\"");
			Assert.Contains("Title: \"Search the wreck\"", Play(c, "click SceneInfoPanel/Button", Map + "200101_52001/0/Image"));
			Play(c, "click OtherEventPanel/Ret", "click EscapeInfoPanel/Go", "click SceneMapPanel/FunctionBtn/Export", "click ExitPanel/True",
				"click WorldMapPanel/MapElement/Purifier", "click PurifierPanel/1/True");
			Until(c, "\nPurifierPanel\n");
			Assert.Contains("Desc: \"The purifier hums; the fog thins.\"", c.Run("click PurifierPanel/2/True"));
			c.Run("click PurifierPanel/1/True");
			Assert.Contains("Something glints in the mud", Boss(c, 1013, "MutantsWinPanel"));
			Assert.Contains("The tape crackles", Panel(c.Run("click MutantsWinPanel/True"), "MagneticTapePanel").Replace('\u00A0', ' '));
			Play(c, "click MagneticTapePanel/True", "click FightEventPanel/Ret");
			Assert.Equal(1, BackpackModule.GetPropNum(1, 10068));
		}

		// The time workshop, open once the mutant is beaten (the code door unlocked it): the hero raised a level
		// for each of the giant crab's training manuals and the base a level for each plank, each until refused.
		static void TimeWorkshop(Player.Commands c)
		{
			foreach (string option in new[] { "1", "2" })
			{
				Assert.Contains("Text: \"Base level\"", Panel(c.Run("click WorldMapPanel/StrengthenBuild/1"), "IntoStrengthenPanel"));
				Play(c, "click IntoStrengthenPanel/Group/" + option, "click IntoStrengthenPanel/Into", option == "2" ? "click BuildLvUpPanel/BaseBuild" : "screen");
				string nurture = option == "1" ? "PlayerNurturesPanel" : "HomeNurturesPanel";
				Refused(c.Run("click " + nurture + "/Right/Uplifted"), "Level raised.");
				string screen = c.Run("click " + nurture + "/Right/Uplifted");
				for (int i = 0; i < 20 && !screen.Contains("Text: \"Not enough materials\""); i++)
				{
					screen = c.Run("click " + nurture + "/Right/Uplifted");
				}
				Refused(screen, "Not enough materials");
				Play(c, "click " + nurture + "/Ret", option == "2" ? "click BuildLvUpPanel/Ret" : "screen");
			}
			Assert.Equal(2, PlayerData.Me.GetHero().StrengthenLv);
			Assert.True(StrengthenMoudle.GetStrengthenAttrib(3, 1).StrengthenLv >= 1);
			Assert.Contains("\nWorldMapPanel\n", "\n" + c.Run("screen"));
		}

		// Across to the misty isle by raft; its card decoded with the lens, the three stones lit with the decoded
		// numbers of shards (the first refused with one too few), and the prophet beaten where the beams meet.
		static void SpectrumAndProphet(Player.Commands c)
		{
			Play(c, "click WorldMapPanel/Island1", "click Chapter2IslandPanel/1/True");
			Assert.Contains("You stand on the isle.", Until(c, "\nChapter2IslandPanel\n"));
			c.Run("click Chapter2IslandPanel/1/True");
			int[] shards = { 0, 2, 3, 1 };
			for (int n = 0; n <= 3; n++)
			{
				Play(c, "click WorldMapPanel/MapElement/Spectrum/" + n, "click SpectrumStoneInfoPanel/True");
				Until(c, "Text: \"Look\"");
				c.Run("click SpectrumStoneInfoPanel/True");
				if (n == 0)
				{
					Assert.Contains("MapDecode", Panel(c.Run("click SpectrumPanel/DecodeBtn"), "SpectrumPanel"));
					c.Run("click SpectrumPanel/Ret");
					continue;
				}
				for (int k = 1; k <= shards[n]; k++)
				{
					c.Run("click SpectrumStonePanel/Material/Add");
					if (n == 1 && k == 1)
					{
						Refused(c.Run("click SpectrumStonePanel/True"), "The stone stays dark: that is not the right number.");
					}
				}
				Play(c, "click SpectrumStonePanel/True", "click SpectrumStoneInfoPanel/True");
			}
			Play(c, "click SpectrumFinishPanel/True", "wait 1");
			Assert.Contains("The way to the storm lord is open.", Boss(c, 1014, "KillBossHintInfoPanel"));
			Play(c, "click KillBossHintInfoPanel/Button", "click EscapeInfoPanel/Go");
		}

		// The crypt (open once the prophet is beaten): its two floors fought, the second's first clear giving the
		// energy detector and finishing task 608; the detector's readings at the outpost (refused until sixteen
		// are in) and on both isles. The idle farming's clock starts at the crypt's first look.
		static void CryptAndEnergyDetection(Player.Commands c)
		{
			// In-process the game has not signed in: the server's time, as the sign-in fetches it (idle farming counts it).
			PlayerData.Me.GetTimeSystem().RealTime = 1767225600 + 28800;
			PlayerData.Me.GetTimeSystem().IntoGameTime = Time.time;
			Assert.Contains("Null: \"Nothing yet\"", Play(c, "click WorldMapPanel/StrengthenBuild/3", "click MonsterCryptPanel/HangUp"));
			c.Run("click HangUpPanel/True");
			for (int floor = 1; floor <= 2; floor++)
			{
				Play(c, "click MonsterCryptPanel/Fight", "click SkillSetPanel/Fight");
				Until(c, "\nShowRewardPanel\n");
				c.Run("click ShowRewardPanel/Button");
			}
			string crypt = c.Run("screen");
			Assert.Contains("Text: \"You have reached the deepest floor of the crypt.\"", Panel(crypt, "MonsterCryptPanel"));
			Assert.Contains("Title: \"Energy detector\"", Panel(crypt, "SolvingPuzzlesInfoPanel"));
			Assert.Contains("Desc: \"Clear level 2 of the monster crypt\"", Panel(crypt, "OpenEnergyDetectionPanel"));
			Play(c, "click SolvingPuzzlesInfoPanel/Button", "click OpenEnergyDetectionPanel/True", "click MonsterCryptPanel/MaxHint/True",
				"click MainPanel/RightDown/Bag", Bag + InBag(106, 9) + "/Image");
			Refused(c.Run("click EnergyDetectionPanel/True"), "Detection not finished: wait for more readings.");
			Refused(Play(c, "wait 60", "click EnergyDetectionPanel/True"), "Energy data recorded.");
			Play(c, "click EnergyDetectionPanel/Ret", "click PlayerInfoPanel/Content/Ret");
			for (int n = 1; n <= 2; n++)
			{
				Play(c, "click WorldMapPanel/Island" + n, "click Chapter2IslandPanel/1/True");
				Until(c, "\nIslandArriveHintPanel\n");
				Play(c, "click IslandArriveHintPanel/Button", "wait 60", "click EnergyDetectionPanel/True", n == 1 ? "click EnergyDetectionPanel/Ret" : "screen");
			}
			Assert.Contains("All three readings are in.", Panel(c.Run("screen"), "EnergyDetectionPanel"));
			Play(c, "click EnergyDetectionPanel/FinishUI/True", "click EnergyDetectionPanel/FinishUI/True");
		}

		// The far isle: its first platform refused with no keystone, the keystones that the crypt's second floor
		// yielded idle taken, the three platforms lit; the hermit beaten (the sea chart), the number box refused and
		// opened, the storm lord beaten (the compass); the nine escape items placed and the escape taken.
		static void FarIsleToTheEscape(Player.Commands c)
		{
			Play(c, "click WorldMapPanel/Island3", "click Chapter2IslandPanel/1/True");
			Until(c, "\nChapter2IslandPanel\n");
			for (int n = 1; n <= 3; n++)
			{
				Play(c, "click Chapter2IslandPanel/2/True", "click WorldMapPanel/MapElement/Stone/" + n, "click EnergyStonePanel/True");
				Until(c, "Text: \"Activate\"");
				if (n == 1)
				{
					Refused(c.Run("click EnergyStonePanel/True"), "Not enough keystones");
					Assert.Contains("Name: \"Keystone\"", Play(c, "click EnergyStonePanel/Ret", "click WorldMapPanel/StrengthenBuild/3", "click MonsterCryptPanel/HangUp"));
					Play(c, "click HangUpPanel/True", "click MonsterCryptPanel/Ret", "click WorldMapPanel/MapElement/Stone/1");
				}
				Assert.Contains("Text: \"Lit\"", Panel(c.Run("click EnergyStonePanel/True"), "EnergyStonePanel"));
				c.Run("click EnergyStonePanel/True");
			}
			Play(c, "click WorldMapPanel/Boss/1015", "click Chapter2OldManPanel/True", "click Chapter2OldManPanel/True");
			Until(c, "\nSkillSetPanel\n");
			c.Run("click SkillSetPanel/Fight");
			Assert.Contains("He hands you his old sea chart", Panel(Until(c, "\nShowImageHintPanel\n"), "ShowImageHintPanel"));
			Play(c, "click ShowImageHintPanel/True", "click EscapeInfoPanel/Go", "click WorldMapPanel/MapElement/Sudoku", "click SudokuPanel/1/True");
			Until(c, "Text: \"Open the box\"");
			string box = Panel(c.Run("click SudokuPanel/1/True"), "SudokuPanel");
			Refused(c.Run("click SudokuPanel/2/True"), "The sums do not match. The box stays shut.");
			int[] cycle = { 0, 1, 2, 3, 6, 9, 18, 27 };
			int[] grid = PuzzleTests.Solve(Enumerable.Range(1, 6).Select(i => int.Parse(Line(box, i + ": \"").Split('"')[1])).ToArray(), cycle);
			for (int cell = 0; cell < 9; cell++)
			{
				for (int n = System.Array.IndexOf(cycle, grid[cell]); n > 0; n--)
				{
					c.Run("click SudokuPanel/2/Sudoku/" + (cell + 1));
				}
			}
			Assert.Contains("The number box clicks open.", c.Run("click SudokuPanel/2/True"));
			c.Run("click SudokuPanel/3/True");
			Assert.Contains("time to sail away", Boss(c, 1016, "BigMutantsWinPanel"));
			Play(c, "click BigMutantsWinPanel/True", "click EscapeInfoPanel/Go", "click MainPanel/RightDown/Plot", "click MainPanel/RightDown/List1/Target");
			for (int goal = 60000; goal <= 60008; goal++)
			{
				Assert.Contains("Text: \"Put in place.\"", Play(c, "click MainTargetPanel/Target/" + goal, "click MainTargetPanel/TargetInfoUI/PutIn"));
				c.Run("click EscapeInfoPanel/Back");
			}
			Assert.Equal(9, PlayerData.Me.GetEscapeProps().Count);
			Assert.Contains("FinishUI", Panel(c.Run("click MainTargetPanel/Button"), "MainTargetPanel"));
			Assert.Empty(Host.Errors);
		}

		// The lines in turn; the last screen.
		static string Play(Player.Commands c, params string[] lines)
		{
			string screen = string.Empty;
			foreach (string line in lines)
			{
				screen = c.Run(line);
			}
			return screen;
		}

		// A boss of chapter 2 fought from its card on the world map; its ending panel, read with plain spaces.
		static string Boss(Player.Commands c, int id, string ending)
		{
			Play(c, "click WorldMapPanel/Boss/" + id, "click Chapter2BossInfoPanel/Fight", "click SkillSetPanel/Fight");
			return Panel(Until(c, "\n" + ending + "\n"), ending).Replace('\u00A0', ' ');
		}

		// Frames run until the screen shows what is awaited (a walk's arrival, a fight's end).
		static string Until(Player.Commands c, string awaited)
		{
			string screen = c.Run("wait 1");
			for (int i = 0; i < 120 && !screen.Contains(awaited); i++)
			{
				screen = c.Run("wait 1");
			}
			Assert.Contains(awaited, screen);
			return screen;
		}

		// The place of an item in the bag's list, as its clone is named.
		static int InBag(int type, int id)
		{
			return PlayerData.Me.GetbackpackInfo().PropList.FindIndex(p => p.Type == type && p.ID == id);
		}

		// The digits of the code as entered, as the door shows them (a bought one in red).
		static int[] Entered(string door)
		{
			return Regex.Matches(door, "Text: \"(?:<color=#ab0e0e>)?(\\d)(?:</color>)?\"").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
		}

		/// <summary>
		/// The butterfly search: the clues and bio samples found in the Wrecked camp, the scratch card
		/// whole, the tracker fed, the red points locked and the giant lizard beaten. Expects the world
		/// map at any hour, with none of this stretch done (the camp's naturalist's case, red rock,
		/// broken radio and offering box unopened, its butterfly swarm whole); it needs nothing from
		/// chapter 1's end. Ends on the world map.
		/// </summary>
		static void Butterflies(Player.Commands c)
		{
			IntoTheCamp(c);
			Assert.Contains("106_4_1 [button]", OpenFind(c, 24006));
			c.Run("click SolvingPuzzlesInfoPanel/Button");
			Until(c, () => PlayerData.Me.GetWorldInfo().TimeInterval == (int)TimeInterval.Night);

			// Two butterflies caught: the card shows part of the search; the watch; the collector refused by night.
			Gather(c, Swarm, 2);
			string card = Panel(InTheBag(c, Clue, 1), "ScratchingMusicPanel");
			Assert.Contains("PropNum: \"Bio sample: 2\"", card);
			Assert.DoesNotContain("Found: 100.00%", card);
			c.Run("click ScratchingMusicPanel/Button");
			c.Run("click PlayerInfoPanel/Content/Ret");
			Assert.Contains("Title: \"Pocket watch\"", Panel(InTheBag(c, Clue, 3), "PocketWatchPanel"));
			c.Run("click PocketWatchPanel/Button");
			c.Run("click PlayerInfoPanel/Content/Ret");
			InTheBag(c, Clue, 4);
			Refused(c.Run("click UltravioletCollectorPanel/CollectBtn"), "Sunlight can only be gathered between 8:00 and 16:00.");
			c.Run("click UltravioletCollectorPanel/Ret");
			c.Run("click PlayerInfoPanel/Content/Ret");

			// The third: the search is whole, and the butterflies show on the world map by night.
			Gather(c, Swarm, 1);
			Assert.Contains("Progress: \"Found: 100.00%\"", Panel(InTheBag(c, Clue, 1), "ScratchingMusicPanel"));
			c.Run("click ScratchingMusicPanel/Button");
			c.Run("click PlayerInfoPanel/Content/Ret");
			Forage(c);
			OutOfTheScene(c);

			// The tracker fed with a sample; an hour later its result.
			c.Run("click WorldMapPanel/MapElement/PlayTips_1/Butterflies");
			Assert.Contains("Text: \"Put in a sample\"", Panel(WalkThere(c, "TrackerPanel/Button", -1), "TrackerPanel"));
			Assert.Contains("Time: \"Tracking (0d", Panel(c.Run("click TrackerPanel/Button"), "TrackerPanel"));
			Wait(c, 61);
			c.Run("click WorldMapPanel/MapElement/PlayTips_1/Butterflies");
			Assert.Contains("Two red points light up by the pattern.", Panel(c.Run("click TrackerPanel/Button"), "TrackerPanel"));
			c.Run("click TrackerPanel/Ret");

			// The red points light up by night once the swarm has settled again; the lock refused without a stone.
			Assert.DoesNotContain("RetPoint_1", Panel(c.Run("screen"), "WorldMapPanel"));
			Until(c, () => c.Run("screen").Contains("RetPoint_1 [button]"));
			c.Run("click WorldMapPanel/MapElement/PlayTips_1/RetPoint_1");
			Assert.Contains("Num: \"<color=#ab0e0e>Red anchor stone: 0/1</color>\"", Panel(WalkThere(c, "EnergyLockPanel/Button", -2), "EnergyLockPanel"));
			Refused(c.Run("click EnergyLockPanel/Button"), "Not enough materials");
			c.Run("click EnergyLockPanel/Ret");
			IntoTheCamp(c);
			Assert.Contains("1_24005_2 [button]", OpenFind(c, 24005));
			Forage(c);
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
		/// console woken, the sunlight of its hour gathered, the bridge mended stage by stage while
		/// the fog is off, then the shell beasts and the altar beyond it. Ends on the world map.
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

			// The broken radio's parts and the supplies' planks; then each desk woken shows a digit of the sun's hour.
			IntoTheCamp(c);
			Assert.Contains("1_24003_1 [button]", OpenFind(c, 24001));
			Gather(c, Supplies, 6);
			Forage(c);
			OutOfTheScene(c);
			c.Run("click WorldMapPanel/MapElement/PlayTips_2/DataConsole");
			WalkThere(c, "DigitalConsolePanel/True", -4);
			c.Run("click DigitalConsolePanel/Desk/1");
			c.Run("click DigitalConsolePanel/Desk/2");
			Assert.DoesNotContain(" 0/1", Panel(c.Run("click DigitalConsolePanel/Desk/3"), "DigitalConsolePanel"));
			int hour = PlayerData.Me.GetexplorationSchedule().Sunshine_Hour;
			Assert.InRange(hour, 8, 15);
			Assert.Contains("UltravioletRayHint: \"Sunshine in ", c.Run("click DigitalConsolePanel/Ret"));

			// Home to sleep until the hour, then its sunlight gathered: the fog lifts off the bridge.
			SleepAtHome(c, hour);
			Sunlight(c, hour);
			c.Run("click HomeFunctionPanel/FunctionBtn/Export");
			map = Panel(c.Run("click ExitPanel/True"), "WorldMapPanel");
			Assert.DoesNotContain("IsLandFog", map);
			Assert.Contains("Bridge [button]", map);

			// The first stage mended with planks brings the fog back; lifted again, the second asks for a rope.
			c.Run("click WorldMapPanel/MapElement/PlayTips_2/Bridge");
			Assert.Contains("Text: \"Repair\"", Panel(WalkThere(c, "BridgePanel/Button", -5), "BridgePanel"));
			c.Run("click BridgePanel/Button");
			Assert.Contains("This stage is repaired.", Panel(c.Run("wait 6"), "BridgePanel"));
			Assert.Contains("IsLandFog", Panel(c.Run("click BridgePanel/Button"), "WorldMapPanel"));
			FogLifted(c, hour);
			Assert.Contains("Name: \"Binding rope\"\n      Num: \"You have: <color=#ab0e0e>0/1</color>\"", Panel(c.Run("screen"), "BridgePanel"));
			Refused(c.Run("click BridgePanel/Button"), "Not enough materials for this stage.");
			c.Run("click BridgePanel/Ret");

			// Two ropes from the walking trader; a night at home, and at the sun's hour the last two stages.
			IntoTheCamp(c);
			c.Run("click SceneMapPanel/Image/WidgetList/21002/Image");
			c.Run("click MapWidgetPanel_2/2/Button");
			c.Run("click WalkerBusinessmanPanel/Left/Viewport/Content/21003/Image");
			c.Run("click WalkerBusinessmanPanel/Num/Add");
			Refused(c.Run("click WalkerBusinessmanPanel/Button"), "You got Binding rope*2");
			c.Run("click WalkerBusinessmanPanel/Ret");
			Gather(c, Supplies, 6);
			Forage(c);
			OutOfTheScene(c);
			for (int stage = 2; stage <= 3; stage++)
			{
				FogLifted(c, hour);
				c.Run("click BridgePanel/Button");
				Assert.Contains("Lv: \"Repaired stages: " + stage + "/3\"", Panel(c.Run("wait 6"), "BridgePanel"));
				c.Run("click BridgePanel/Button");
			}

			// Whole: the fog gone for good, the shell beasts and the altar beyond it; the altar refused without its relics.
			map = Panel(c.Run("screen"), "WorldMapPanel");
			Assert.DoesNotContain("IsLandFog", map);
			Assert.Contains("Turtles\n        1 [button]", map);
			c.Run("click WorldMapPanel/MapElement/PlayTips_2/Altars");
			Assert.Contains("Text: \"Summon\"", Panel(WalkThere(c, "AltarsPanel/True", -10), "AltarsPanel"));
			Refused(c.Run("click AltarsPanel/True"), "Not enough materials");
			c.Run("click AltarsPanel/Ret");
			IntoTheCamp(c);
			Assert.Contains("1_10059_2 [button]", OpenFind(c, 24020));
			Forage(c);
			OutOfTheScene(c);

			// A beast that lies guards nothing; the truthful keepers of relics still lacking drop them. Night by night until the altar has all.
			bool foughtALiar = false;
			for (int day = 0, today = Day(); day < 4 && (!foughtALiar || Lacking(c).Length > 0); day++, today = Day())
			{
				if (day > 0)
				{
					SleepAtHome(c, 2);
					Until(c, () => Day() != today);
					c.Run("click HomeFunctionPanel/FunctionBtn/Export");
					c.Run("click ExitPanel/True");
				}
				string[] lacking = Lacking(c);
				map = Panel(c.Run("screen"), "WorldMapPanel");
				for (int i = 1; i <= 4; i++)
				{
					if (!map.Contains("\n        " + i + " [button]"))
					{
						continue;
					}
					string beast = Panel(c.Run("click WorldMapPanel/MapElement/PlayTips_2/Turtles/" + i), "TurtlesPanel");
					c.Run("click TurtlesPanel/Ret");
					if (!foughtALiar && beast.Contains(" liar\""))
					{
						int[] had = Relics();
						FightTheBeast(c, i);
						Assert.Equal(had, Relics());
						foughtALiar = true;
					}
					else if (beast.Contains(" beast\"") && lacking.Any(r => beast.Contains("DropDesc: \"Drops: " + r + "\"")))
					{
						FightTheBeast(c, i);
						lacking = Lacking(c);
					}
				}
			}
			Assert.True(foughtALiar);
			Assert.Empty(Lacking(c));

			// The five relics offered: the lizard king comes back with his three, and the altar is gone.
			c.Run("click WorldMapPanel/MapElement/PlayTips_2/Altars");
			WalkThere(c, "AltarsPanel/True", -10);
			Assert.Contains("Text: \"OK\"", Panel(c.Run("click AltarsPanel/True"), "AltarsPanel"));
			c.Run("click AltarsPanel/True");
			map = Panel(c.Run("screen"), "WorldMapPanel");
			Assert.Contains("1011 [button]", map);
			Assert.DoesNotContain("Altars", map);
		}

		// From the world map into the Wrecked camp: the walk there, then Enter.
		static void IntoTheCamp(Player.Commands c)
		{
			c.Run("click WorldMapPanel/Fog/1");
			c.Run("click ChapterSceneListPanel/SceneList/Viewport/Content/1001/Button");
			WalkThere(c, "SceneInfoPanel/Button", 1001);
			Panel(c.Run("click SceneInfoPanel/Button"), "SceneMapPanel");
		}

		// Out of a scene to the world map.
		static void OutOfTheScene(Player.Commands c)
		{
			c.Run("click SceneMapPanel/FunctionBtn/Export");
			c.Run("click ExitPanel/True");
			Panel(Wait(c, 1), "WorldMapPanel");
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

		// Gathered n times from a race of the scene, from whichever of its teams still has some.
		static void Gather(Player.Commands c, int race, int n)
		{
			int @event = CSV.instance_event_def.ms_table.Values.First(e => e.event_target == race).id;
			for (int i = 0; i < n; i++)
			{
				int team = PlayerData.Me.GetRaceDic()["" + race].RaceModelList.FindIndex(t => t.Num > 0);
				if (team >= 0)
				{
					Panel(c.Run("click SceneMapPanel/Image/MonsterList/" + @event + "_" + race + "/" + team + "/Image"), "OtherEventPanel");
					c.Run("click OtherEventPanel/Ret");
				}
			}
		}

		// The camp's berries picked, and eaten while the hero is hungry.
		static void Forage(Player.Commands c)
		{
			Gather(c, Berries, 6);
			while (PlayerData.Me.GetHero().Food <= 90 && BackpackModule.GetPropNum(Food, 1) > 0)
			{
				InTheBag(c, Food, 1);
				if (c.Run("click PropInfoPanel/Use").Contains("\nPropInfoPanel\n"))
				{
					c.Run("click PropInfoPanel/Ret");
				}
				c.Run("click PlayerInfoPanel/Content/Ret");
			}
		}

		// An item of the bag clicked (the bag opened first).
		static string InTheBag(Player.Commands c, int type, int id)
		{
			c.Run("click MainPanel/RightDown/Bag");
			int at = PlayerData.Me.GetbackpackInfo().PropList.FindIndex(p => p.Type == type && p.ID == id);
			Assert.True(at >= 0);
			return c.Run("click PlayerInfoPanel/Content/BG/1/Right/3/Scroll View/Viewport/Content/PropList(Clone)/" + at + "/Image");
		}

		// The sunlight of the hour gathered with the collector from the bag.
		static void Sunlight(Player.Commands c, int hour)
		{
			InTheBag(c, Clue, 4);
			Assert.Contains(" of " + hour + ":00", Panel(c.Run("click UltravioletCollectorPanel/CollectBtn"), "UltravioletCollectorPanel"));
			c.Run("click UltravioletCollectorPanel/SecondaryUI/True");
			Refused(c.Run("wait 6"), "Sunlight gathered.");
			c.Run("click UltravioletCollectorPanel/Ret");
			c.Run("click PlayerInfoPanel/Content/Ret");
		}

		// The fog lifted for the next stage: the sun's hour's light gathered (after a sleep at home till
		// the next one, this one past), then the bridge's panel opened there.
		static void FogLifted(Player.Commands c, int hour)
		{
			if (Hour() != hour)
			{
				SleepAtHome(c, hour);
			}
			Sunlight(c, hour);
			if (PlayerData.Me.GetHero().MoveState.StartPlaceID == 1000)
			{
				c.Run("click HomeFunctionPanel/FunctionBtn/Export");
				c.Run("click ExitPanel/True");
			}
			c.Run("click WorldMapPanel/MapElement/PlayTips_2/Bridge");
			if (PlayerData.Me.GetHero().MoveState.StartPlaceID != -5)
			{
				WalkThere(c, "BridgePanel/Button", -5);
			}
		}

		// The relics the altar still lacks, by the names its panel shows in red.
		static string[] Lacking(Player.Commands c)
		{
			string[] altar = Panel(c.Run("click WorldMapPanel/MapElement/PlayTips_2/Altars"), "AltarsPanel").Split('\n');
			c.Run("click AltarsPanel/Ret");
			return Enumerable.Range(0, altar.Length - 1).Where(i => altar[i + 1].Contains("<color=#ab0e0e>"))
				.Select(i => altar[i].Split('"')[1]).ToArray();
		}

		static int[] Relics()
		{
			return Enumerable.Range(10055, 5).Select(id => BackpackModule.GetPropNum(Material, id)).ToArray();
		}

		// The walk to a shell beast and the fight with it, won.
		static void FightTheBeast(Player.Commands c, int i)
		{
			c.Run("click WorldMapPanel/MapElement/PlayTips_2/Turtles/" + i);
			Assert.Contains("Text: \"Challenge\"", Panel(WalkThere(c, "TurtlesPanel/Button", -5 - i), "TurtlesPanel"));
			c.Run("click TurtlesPanel/Button");
			c.Run("click SkillSetPanel/Fight");
			Assert.Contains("You win!", FightToTheEnd(c));
			c.Run("click FightEventPanel/Ret");
		}

		// From the world map home, where the hero sleeps (once the bed's rest after the last sleep is
		// over) the longest sleep that ends before the hour, then waits for it.
		static void SleepAtHome(Player.Commands c, int hour)
		{
			c.Run("click WorldMapPanel/Home");
			WalkThere(c, "SceneInfoPanel/Button", 1000);
			// While beasts raid the yard, indoors.
			string home = c.Run("click SceneInfoPanel/Button");
			if (home.Contains("\nJumpHomeInvasionHintPanel\n"))
			{
				home = c.Run("click JumpHomeInvasionHintPanel/False");
			}
			string bed = "click HomeFunctionPanel/Image/BuildList/" + Panel(home, "HomeFunctionPanel").Split('\n').Select(l => l.Trim()).First(l => l.StartsWith("0_")) + "/Image";
			HeroInfo hero = PlayerData.Me.GetHero();
			Until(c, () => hero.heroState.SleepCDTime * 3600 <= PlayerData.Me.GetWorldInfo().TheWorldTimeLong - long.Parse(hero.heroState.SleepEndTime));
			int sleep = new[] { 12, 8, 4, 2 }.FirstOrDefault(h => h < (hour - Hour() + 24) % 24);
			if (sleep > 0)
			{
				Assert.Contains("\n    1\n", Panel(c.Run(bed), "SleepPanel"));
				c.Run("click SleepPanel/Content/1/" + sleep);
				Until(c, () => !hero.heroState.IsSleep);
				c.Run("click SleepPanel/Content/3/Button");
				c.Run("click SleepPanel/Ret");
			}
			Until(c, () => Hour() == hour);
		}

		// The button that walks the hero to a place; the screen once there.
		static string WalkThere(Player.Commands c, string button, int place)
		{
			c.Run("click " + button);
			HeroInfo hero = PlayerData.Me.GetHero();
			for (int i = 0; i < 90 && hero.MoveState.StartPlaceID != place; i++)
			{
				Wait(c, 1);
			}
			Assert.Equal(place, hero.MoveState.StartPlaceID);
			return c.Run("screen");
		}

		// Time passed, as a player waits, until the game shows what is waited for (two days at most).
		static void Until(Player.Commands c, System.Func<bool> shown)
		{
			for (int i = 0; i < 300 && !shown(); i++)
			{
				Wait(c, 10);
			}
			Assert.True(shown());
		}

		// A wait; the offers and notices that pop up meanwhile are closed as a player closes them.
		static string Wait(Player.Commands c, int seconds)
		{
			string screen = c.Run("wait " + seconds);
			foreach (string notice in new[] { "ShopPanel/Content/Ret", "HomeInvasionHintPanel/True", "FunctionpenHintPanel/True", "TaskChallengePanel/True" })
			{
				if (screen.Contains("\n" + notice.Split('/')[0] + "\n"))
				{
					screen = c.Run("click " + notice);
				}
			}
			return screen;
		}

		static int Hour()
		{
			return (int)(PlayerData.Me.GetWorldInfo().TheWorldTimeLong % 86400 / 3600);
		}

		static int Day()
		{
			return (int)(PlayerData.Me.GetWorldInfo().TheWorldTimeLong / 86400);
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
