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
		const string Bench = "click DrugHousePanel/Center/";
		const string Bag = "click PlayerInfoPanel/Content/BG/1/Right/3/Scroll View/Viewport/Content/PropList(Clone)/";

		[Fact]
		public void TheStoryPlaysOnByClicksFromAGamePastTheGuide()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = new Player.Commands();
				ChapterOneEnd(c);
				RaftAndChapterTwo(c);
				WardenPurifierAndBeast(c);
				SpectrumAndProphet(c);
				CryptAndEnergyDetection(c);
				FarIsleToTheEscape(c);
			}
		}

		// From the home screen: the camp cleared, the Old lighthouse cleared through its two events
		// (code scraps, then the key card), the code door read, refused once and opened, and the gate
		// warden met behind it. Ends on the world map.
		static void ChapterOneEnd(Player.Commands c)
		{
			foreach (string line in new[] { "click HomeFunctionPanel/FunctionBtn/Export", "click ExitPanel/True", "click WorldMapPanel/Fog/1",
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
			foreach (string line in new[] { "click SceneMapPanel/FunctionBtn/Export", "click ExitPanel/True",
				"click WorldMapPanel/MapElement/CodeDoor", "click CodeDoorPanel/1/True", "wait 35" })
			{
				c.Run(line);
			}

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
	}
}
