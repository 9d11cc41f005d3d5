/*
 * Tests that each world-map puzzle can be reached, refused and solved, and that it stays solved
 * after a save. Each test opens a new game past the guide inside a using block and takes the
 * commands for the world map. It sets ExplorationSchedule flags directly so the puzzle's map
 * object appears, and hands out items with DropModule under the Material type. It then drives the
 * panels with click, drag and wait commands and checks both the printed panel text and the
 * schedule's fields. WalkTo and SaveAndContinue are the shared steps, and every test ends by
 * requiring Host.Errors to be empty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
	/// <summary>
	/// The puzzles on the world map: each reached from its map object (the story's flags set as the
	/// story before it sets them), walked to, refused with a wrong answer, solved with the right one,
	/// and still solved after a save and a continue.
	/// </summary>
	public class PuzzleTests
	{
		/// <summary>
		/// The prop type passed with every item id given to DropModule or counted by BackpackModule
		/// in these tests.
		/// </summary>
		const int Material = 1;

		// A click on the map object (unless its panel is open), then its button that walks the hero there; the panel that
		// opens on arrival.
		static string WalkTo(Player.Commands c, string mapObject, string goButton, int place)
		{
			// A null map object skips the map click; the tracker test does this after a map
			// handler such as OnClickRetPoint_1 has already opened the panel.
			if (mapObject != null)
			{
				c.Run("click WorldMapPanel/" + mapObject);
			}
			c.Run("click " + goButton);
			HeroInfo hero = PlayerData.Me.GetHero();
			// Checked right after the go button so that a button that never starts the walk fails
			// here, instead of through sixty idle waits.
			Assert.True(hero.MoveState.IsMoving);
			// The loop waits one tick at a time and stops as soon as the hero's StartPlaceID
			// equals the target. A walk longer than sixty waits fails the next assertion.
			for (int i = 0; i < 60 && hero.MoveState.StartPlaceID != place; i++)
			{
				c.Run("wait 1");
			}
			Assert.Equal(place, hero.MoveState.StartPlaceID);
			// The screen printed on arrival, so that callers can cut out the panel that arrival
			// opened.
			return c.Run("screen");
		}

		// The game saved, PlayerData dropped, the slot read back and continued; the world map again.
		static string SaveAndContinue(Player.Commands c)
		{
			// Qualified because an unqualified call would bind to this class's one-parameter
			// helper and not to the using-static import.
			GameScene.SaveAndContinue();
			// Only the world map part is returned, so each test's map checks ignore the other
			// panels.
			return Panel(c.Run("screen"), "WorldMapPanel");
		}

		[Fact]
		public void TheNumberBoxOpensWhenEveryRowAndColumnAddsUp()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = OnTheWorldMap();
				// The live schedule object: flags set on it take effect when the next screen is
				// drawn.
				ExplorationSchedule es = PlayerData.Me.GetexplorationSchedule();
				// The three stone desks lit and the hermit beaten: the box shows.
				es.IsActivateStoneDesk_1 = es.IsActivateStoneDesk_2 = es.IsActivateStoneDesk_3 = true;
				es.KillBossID.Add(1015);
				// The map is redrawn so that the box's element exists before it is clicked.
				c.Run("screen");
				// Clicked from afar, the panel offers "Go"; once the hero has arrived, the same
				// button reads "Open the box".
				Assert.Contains("Text: \"Go\"", Panel(c.Run("click WorldMapPanel/MapElement/Sudoku"), "SudokuPanel"));
				string box = Panel(WalkTo(c, "MapElement/Sudoku", "SudokuPanel/1/True", -19), "SudokuPanel");
				Assert.Contains("Text: \"Open the box\"", box);
				box = Panel(c.Run("click SudokuPanel/1/True"), "SudokuPanel");

				// The sums at the rows' and columns' ends, as shown.
				int[] hints = Enumerable.Range(1, 6).Select(i => int.Parse(box.Split('\n').First(l => l.Trim().StartsWith(i + ": \"")).Trim().Split('"')[1])).ToArray();
				// The hints above are read from the panel lines "1:" to "6:" in order, rows first
				// and then columns, as Solve expects them. Checking the untouched grid must be
				// refused and leave IsOpenSudoku false.
				Refused(c.Run("click SudokuPanel/2/True"), "The sums do not match. The box stays shut.");
				Assert.False(es.IsOpenSudoku);

				// Each click on a cell is expected to step it one entry along this array from 0. A
				// cell is therefore clicked IndexOf(value) times; for example 6 is at index 4, so
				// it takes four clicks.
				int[] cycle = { 0, 1, 2, 3, 6, 9, 18, 27 };
				// Any grid whose sums match is accepted, so the first one that Solve finds is
				// enough.
				int[] grid = Solve(hints, cycle);
				for (int cell = 0; cell < 9; cell++)
				{
					for (int n = System.Array.IndexOf(cycle, grid[cell]); n > 0; n--)
					{
						c.Run("click SudokuPanel/2/Sudoku/" + (cell + 1));
					}
				}
				// Comparing the stored numbers with the chosen grid confirms the click stepping
				// before the answer is submitted.
				Assert.Equal(grid, es.sudokuInfo.SudokuNumList);
				Assert.Contains("Desc: \"The number box clicks open.", Panel(c.Run("click SudokuPanel/2/True"), "SudokuPanel"));
				Assert.True(es.IsOpenSudoku);
				// Closes the result screen of the panel's third part.
				c.Run("click SudokuPanel/3/True");

				// Solved: the box gone from the map, the storm lord there, after a save too.
				foreach (string map in new[] { Panel(c.Run("screen"), "WorldMapPanel"), SaveAndContinue(c) })
				{
					// The same checks run on the live map and on the map after a save and a
					// continue.
					Assert.DoesNotContain("Sudoku", map);
					Assert.Contains("1016 [button]", map);
				}
				// The schedule is read again from PlayerData.Me, since the continue reloads the
				// player data that es came from.
				Assert.True(PlayerData.Me.GetexplorationSchedule().IsOpenSudoku);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheTornMapIsDraggedTogetherAndGluedAndOpensTheLiftsDoor()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = OnTheWorldMap();
				ExplorationSchedule es = PlayerData.Me.GetexplorationSchedule();
				// The scene's find opens the hint as SceneMapPanel.OnClickJigsawEntrance does.
				LoadPanel.AddPanel("IntoJigsawPanel");
				// The panel is added directly and then shown on the next screen.
				Assert.Contains("Title: \"Torn map\"", Panel(c.Run("screen"), "IntoJigsawPanel"));
				string board = Panel(c.Run("click IntoJigsawPanel/Button"), "JigsawPanel");
				// The glue count starts at 0 of 1, shown in red.
				Assert.Contains("Hint: \"<color=#ab0e0e>Glue:0/1</color>\"", board);
				JigsawInfo jigsaw = es.jigsawInfo;
				Assert.Equal(17, jigsaw.DebrisList.Count);
				// The piece id that belongs in each of the nine slots; it is used to place the
				// pieces and to compare against JigsawSchedule.
				int[] right = Chapter2SystemModule.GetDebrisArray(jigsaw.MapID);
				// Gluing an empty board is refused.
				Refused(c.Run("click JigsawPanel/Gluing"), "The pieces do not fit together yet.");

				// A wrong piece on the first slot, then dragged off the board again.
				int wrong = jigsaw.DebrisList.FindIndex(id => !right.Contains(id));
				// Content child n is addressed by its index in DebrisList, so the wrong piece is
				// the first listed id that is not in the right set.
				c.Run("drag JigsawPanel/Scroll View/Viewport/Content/" + wrong + " to JigsawPanel/Map/0");
				Assert.Equal(jigsaw.DebrisList[wrong], jigsaw.JigsawSchedule[0]);
				Assert.Contains("Hint: \"Placed\"", c.Run("screen"));
				Refused(c.Run("click JigsawPanel/Gluing"), "The pieces do not fit together yet.");
				// Dragging a placed piece onto the hint area takes it off the board, and 0 then
				// marks the slot empty.
				c.Run("drag JigsawPanel/Map/0 to JigsawPanel/Hint");
				Assert.Equal(0, jigsaw.JigsawSchedule[0]);

				for (int slot = 0; slot < 9; slot++)
				{
					// IndexOf turns each right piece id into the Content child index that is
					// dragged onto its slot.
					c.Run("drag JigsawPanel/Scroll View/Viewport/Content/" + jigsaw.DebrisList.IndexOf(right[slot]) + " to JigsawPanel/Map/" + slot);
				}
				Assert.Equal(right, jigsaw.JigsawSchedule);
				// A correct board still needs one glue item (24010) before it can be joined.
				Refused(c.Run("click JigsawPanel/Gluing"), "You need glue to join the pieces.");
				DropModule.AddDropProp(Material, 24010, 1);
				Assert.Contains("Desc: \"The map is whole again: it shows the way to the lift.\"", Panel(c.Run("click JigsawPanel/Gluing"), "ShowImageHintPanel"));
				Assert.True(es.IsFinishJigsaw);
				// The glue is used up by the join.
				Assert.Equal(0, BackpackModule.GetPropNum(Material, 24010));
				c.Run("click ShowImageHintPanel/True");

				// The lift on the map: its door opened at the end of the walk there.
				string door = Panel(WalkTo(c, "StrengthenBuild/2", "IntoLockStrengthPanel/True", -21), "OpenDoorPanel");
				// The lift's door panel is the one that opens on arrival at place -21.
				Assert.Contains("Desc: \"Push the gate open and enter the mysterious fortress.\"", door);
				Assert.Contains("Desc: \"The gate is open.\"", Panel(c.Run("click OpenDoorPanel/True"), "OpenDoorPanel"));
				Assert.True(es.IsOpenLockDoor);
				c.Run("click OpenDoorPanel/True");
				foreach (string map in new[] { Panel(c.Run("screen"), "WorldMapPanel"), SaveAndContinue(c) })
				{
					// An exact substring: StrengthenBuild must list children 1, 2, 4 and 5 next to
					// each other in this order.
					Assert.Contains("StrengthenBuild\n    1 [button]\n    2 [button]\n    4 [button]\n    5 [button]", map);
				}
				es = PlayerData.Me.GetexplorationSchedule();
				// Opening the door also sets IsUnLockStrength_1.
				Assert.True(es.IsFinishJigsaw && es.IsOpenLockDoor && es.IsUnLockStrength_1);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheCodeDoorOpensWithItsEightDigitsAndTheKeyCard()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = OnTheWorldMap();
				ExplorationSchedule es = PlayerData.Me.GetexplorationSchedule();
				Assert.Contains("Desc: \"A steel door with an eight-digit lock.\"", Panel(c.Run("click WorldMapPanel/MapElement/CodeDoor"), "CodeDoorPanel"));
				// Only the walk is needed here; clicking 1/True again once there opens the code
				// entry.
				WalkTo(c, "MapElement/CodeDoor", "CodeDoorPanel/1/True", -20);
				string door = Panel(c.Run("click CodeDoorPanel/1/True"), "CodeDoorPanel");
				Assert.Contains("Title: \"Enter the code\"", door);
				Assert.Contains("Hint: \"Key: Key card(0/1)\"", door);
				// FixCode holds the door's answer; InputCode holds the digits currently entered.
				List<int> code = es.codeDoorInfo.FixCode;
				Assert.Equal(8, code.Count);
				// If the entered digits happen to equal the answer already, digit 7 is changed so
				// that the check below is really a wrong code.
				if (code.SequenceEqual(es.codeDoorInfo.InputCode))
				{
					c.Run("click CodeDoorPanel/2/Code/7/Add");
				}
				Refused(c.Run("click CodeDoorPanel/2/UnLockBtn"), "Wrong code. The lock does not move.");

				// The first digit bought with a code scrap, then locked against change.
				Assert.Contains("Num: \"<color=#ab0e0e>0/1</color>\"", Panel(c.Run("click CodeDoorPanel/2/GetCodeBtn"), "CodeDoorPanel"));
				// Without a code scrap (24007) the purchase is refused, and Ret closes its dialog.
				Refused(c.Run("click CodeDoorPanel/GetCodeUI/True"), "Not enough materials");
				c.Run("click CodeDoorPanel/GetCodeUI/Ret");
				DropModule.AddDropProp(Material, 24007, 1);
				c.Run("click CodeDoorPanel/2/GetCodeBtn");
				// The bought digit is shown in red and equals the answer's first digit.
				Assert.Contains("Text: \"<color=#ab0e0e>" + code[0] + "</color>\"", Panel(c.Run("click CodeDoorPanel/GetCodeUI/True"), "CodeDoorPanel"));
				Assert.Equal(0, BackpackModule.GetPropNum(Material, 24007));
				// The revealed digit can no longer be changed, so the loop below starts at digit
				// 1.
				Refused(c.Run("click CodeDoorPanel/2/Code/0/Add"), "This digit is already known.");

				// The rest typed in digit by digit (the door's hint shows them as pictures).
				for (int i = 1; i < 8; i++)
				{
					// The direction is chosen once per digit: Add when the target is at least the
					// current value, otherwise Delete. The inner loop clicks until the digit
					// matches and makes no click when it already does.
					string button = code[i] >= es.codeDoorInfo.InputCode[i] ? "Add" : "Delete";
					while (es.codeDoorInfo.InputCode[i] != code[i])
					{
						c.Run("click CodeDoorPanel/2/Code/" + i + "/" + button);
					}
				}
				// The last digit's text shows the answer's last digit.
				Assert.Contains("Text: \"" + code[7] + "\"", Panel(c.Run("screen"), "CodeDoorPanel"));
				// Even with the right code, the door also needs the key card (24008).
				Refused(c.Run("click CodeDoorPanel/2/UnLockBtn"), "Not enough materials");
				DropModule.AddDropProp(Material, 24008, 1);
				Assert.Contains("Desc: \"The lock clicks and the door swings open.\"", Panel(c.Run("click CodeDoorPanel/2/UnLockBtn"), "CodeDoorPanel"));
				// Opening the door also sets IsUnLockStrength_2.
				Assert.True(es.IsOpenCodeDoor && es.IsUnLockStrength_2);
				Assert.Equal(0, BackpackModule.GetPropNum(Material, 24008));
				// Closes the result screen of the panel's third part.
				c.Run("click CodeDoorPanel/3/True");

				// The warden stands behind the open door, after a save too.
				foreach (string map in new[] { Panel(c.Run("screen"), "WorldMapPanel"), SaveAndContinue(c) })
				{
					// Element 1012 appears on the map once the door is open.
					Assert.Contains("1012 [button]", map);
				}
				Assert.True(PlayerData.Me.GetexplorationSchedule().IsOpenCodeDoor);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheTrackerTakesASampleAndTheRedPointsAreLockedWithRedStones()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = OnTheWorldMap();
				ExplorationSchedule es = PlayerData.Me.GetexplorationSchedule();
				// Setting IsShowButterfly makes the butterflies' element appear, and the next
				// screen draws it.
				es.IsShowButterfly = true;
				c.Run("screen");
				string tracker = Panel(WalkTo(c, "MapElement/PlayTips_1/Butterflies", "TrackerPanel/Button", -1), "TrackerPanel");
				Assert.Contains("Text: \"Put in a sample\"", tracker);
				// Without a bio sample (24004) the tracker cannot start.
				Refused(c.Run("click TrackerPanel/Button"), "You have no sample to put in.");
				DropModule.AddDropProp(Material, 24004, 1);
				// The timer reads 59 minutes just after the start, and the sample is used up.
				Assert.Contains("Time: \"Tracking (0d0h59m)\"", Panel(c.Run("click TrackerPanel/Button"), "TrackerPanel"));
				Assert.Equal(0, BackpackModule.GetPropNum(Material, 24004));
				// Before its hour is up the tracker only closes.
				Assert.DoesNotContain("TrackerPanel", c.Run("click TrackerPanel/Button"));
				// Moves world time on by 3600, one hour, so the tracking is done; the hero is
				// already there, so the map click reopens the panel without a walk.
				PlayerData.Me.GetWorldInfo().TheWorldTimeLong += 3600;
				tracker = Panel(c.Run("click WorldMapPanel/MapElement/PlayTips_1/Butterflies"), "TrackerPanel");
				Assert.Contains("Hint: \"Tracking is done.\"", tracker);
				Assert.Contains("Text: \"View the result\"", tracker);
				// Viewing the result is what sets IsViewTrackerResult.
				Assert.Contains("Desc: \"The tracker shows where the butterflies gather.\"", Panel(c.Run("click TrackerPanel/Button"), "TrackerPanel"));
				Assert.True(es.IsViewTrackerResult);
				c.Run("click TrackerPanel/Ret");

				// The red points show once the lizards have gathered; their clicks are the map's own handlers.
				WorldMapPanel.Me.OnClickRetPoint_1();
				c.Run("screen");
				// The null map object is used because the handler above has already opened
				// EnergyLockPanel.
				string energyLock = Panel(WalkTo(c, null, "EnergyLockPanel/Button", -2), "EnergyLockPanel");
				// Each red point asks for one red anchor stone.
				Assert.Contains("Num: \"<color=#ab0e0e>Red anchor stone: 0/1</color>\"", energyLock);
				Assert.Contains("Text: \"Lock\"", energyLock);
				Refused(c.Run("click EnergyLockPanel/Button"), "Not enough materials");
				Assert.False(es.IsFinishLocking_1);
				// Two stones are given, one for each point; the handler reopens the panel because
				// the hero is already at place -2.
				DropModule.AddDropProp(Material, 24005, 2);
				WorldMapPanel.Me.OnClickRetPoint_1();
				c.Run("screen");
				string locked = c.Run("click EnergyLockPanel/Button");
				// Refused checks the printed notice here too, though this notice marks success.
				Refused(locked, "Energy locked.");
				Assert.Contains("LockHint: \"This point is locked.\"", Panel(locked, "EnergyLockPanel"));
				c.Run("click EnergyLockPanel/Ret");
				// The second red point, at place -3, is reached the same way and locked with the
				// other stone.
				WorldMapPanel.Me.OnClickRetPoint_2();
				c.Run("screen");
				WalkTo(c, null, "EnergyLockPanel/Button", -3);
				c.Run("click EnergyLockPanel/Button");
				c.Run("click EnergyLockPanel/Ret");
				Assert.True(es.IsFinishLocking_1 && es.IsFinishLocking_2);
				// Both stones were used, one per point.
				Assert.Equal(0, BackpackModule.GetPropNum(Material, 24005));

				// Both points locked: the butterflies gather and the giant lizard comes, after a save too.
				c.Run("wait 2");
				// After both locks and a short wait, LizardManIsShow is set.
				Assert.True(es.LizardManIsShow);
				foreach (string map in new[] { Panel(c.Run("screen"), "WorldMapPanel"), SaveAndContinue(c) })
				{
					// Element 1000 appears on the map.
					Assert.Contains("1000 [button]", map);
				}
				es = PlayerData.Me.GetexplorationSchedule();
				Assert.True(es.IsViewTrackerResult && es.IsFinishLocking_1 && es.IsFinishLocking_2);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheBridgeIsRepairedStageByStageWithEachStagesMaterials()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = OnTheWorldMap();
				ExplorationSchedule es = PlayerData.Me.GetexplorationSchedule();
				// The giant lizard beaten, and the fog over the gorge driven off for two hours.
				es.KillBossID.Add(1000);
				// The fog is sent away so that the bridge can be reached; the altar is not on the
				// map yet.
				Disperse(es);
				Assert.DoesNotContain("Altars", Panel(c.Run("screen"), "WorldMapPanel"));
				string bridge = Panel(WalkTo(c, "MapElement/PlayTips_2/Bridge", "BridgePanel/Button", -5), "BridgePanel");
				// The bridge starts at stage 0 of 3, and stage 1 asks for two planks.
				Assert.Contains("Lv: \"Repaired stages: 0/3\"", bridge);
				Assert.Contains("Name: \"Plank\"\n      Num: \"You have: <color=#ab0e0e>0/2</color>\"", bridge);
				// With no materials, the stage is refused.
				Refused(c.Run("click BridgePanel/Button"), "Not enough materials for this stage.");
				c.Run("click BridgePanel/Ret");

				// The materials for each stage: planks (16001) first, then item 20001. Stage 3,
				// for example, needs 3 planks and 1 of item 20001.
				int[][] stages = { new[] { 2, 0 }, new[] { 2, 1 }, new[] { 3, 1 } };
				for (int stage = 0; stage < 3; stage++)
				{
					// Each stage is worked on while the fog is away; a spare plank stays in the bag.
					Disperse(es);
					// One plank more than the stage needs: stage 3 gives 4 and uses 3, so exactly
					// 1 is left at the count check below.
					DropModule.AddDropProp(Material, 16001, stages[stage][0] + 1);
					// For stage 1 this adds 0 of item 20001.
					DropModule.AddDropProp(Material, 20001, stages[stage][1]);
					c.Run("screen");
					c.Run("click WorldMapPanel/MapElement/PlayTips_2/Bridge");
					// A repair runs for a while; "wait 6" lets it finish before the stage count is
					// read.
					Assert.Contains("Text: \"Repairing...\"", Panel(c.Run("click BridgePanel/Button"), "BridgePanel"));
					bridge = Panel(c.Run("wait 6"), "BridgePanel");
					Assert.Contains("Lv: \"Repaired stages: " + (stage + 1) + "/3\"", bridge);
					Assert.Contains(stage < 2 ? "This stage is repaired." : "The bridge is whole again.", bridge);
					Assert.Equal(1, BackpackModule.GetPropNum(Material, 16001));
					Assert.Equal(0, BackpackModule.GetPropNum(Material, 20001));
					// The spare plank is removed so that the next stage's count check starts from
					// nothing.
					BackpackModule.DeleteProp(Material, 16001, 1);
					c.Run("click BridgePanel/Button");
				}

				// Whole: the fog gone for good, the shell beasts and the altar beyond it, after a save too.
				foreach (string map in new[] { Panel(c.Run("screen"), "WorldMapPanel"), SaveAndContinue(c) })
				{
					// When the bridge is whole, the IsLandFog element is gone and the Bridge and
					// Altars elements are shown.
					Assert.DoesNotContain("IsLandFog", map);
					Assert.Contains("Bridge [button]", map);
					Assert.Contains("Altars [button]", map);
				}
				// BridgeLv ends at 3, the number of stages.
				Assert.Equal(3, PlayerData.Me.GetexplorationSchedule().BridgeLv);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheTruthfulShellBeastGuardsTheMissingRelicAndTheAltarSummonsWithAllFive()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = OnTheWorldMap();
				ExplorationSchedule es = PlayerData.Me.GetexplorationSchedule();
				// The lizard beaten and the bridge whole: the beasts and the altar beyond the gorge.
				es.KillBossID.Add(1000);
				// BridgeLv 3 marks the bridge whole without repairing it.
				es.BridgeLv = 3;
				// The five relic counts the altar asks for, which add up to 10.
				int[] need = { es.SummonMaterial_1_num, es.SummonMaterial_2_num, es.SummonMaterial_3_num, es.SummonMaterial_4_num, es.SummonMaterial_5_num };
				Assert.Equal(10, need.Sum());
				c.Run("screen");
				string altar = Panel(WalkTo(c, "MapElement/PlayTips_2/Altars", "AltarsPanel/True", -10), "AltarsPanel");
				// Each relic is listed in red with the number needed.
				Assert.Contains("Name: \"Crystal shell\"\n      Num: \"<color=#ab0e0e>0/" + need[0] + "</color>\"", altar);
				Assert.Contains("Text: \"Summon\"", altar);
				Refused(c.Run("click AltarsPanel/True"), "Not enough materials");
				c.Run("click AltarsPanel/Ret");

				// All relics but one in the bag; the day's turn makes a beast the keeper of the missing one.
				int missing = Random.Range(0, 5);
				// Each relic is given in full except the missing one, which gets a count of 0.
				for (int k = 0; k < 5; k++)
				{
					DropModule.AddDropProp(Material, 10055 + k, k == missing ? 0 : need[k]);
				}
				List<TurtlesInfo> beasts = es.TurtlesList;
				// UpdateTurtlesInfo is rolled again while every beast has the keeper's id, so that
				// a non-keeper exists for the wrong-beast check.
				do
				{
					PlayerTipsModule.UpdateTurtlesInfo();
				}
				while (beasts.All(b => b.Turtles_ID == 1001 + missing));
				// The +1 turns a list index into the map element's 1-based name; index 0 becomes
				// Turtles/1.
				int right = beasts.FindIndex(b => b.Turtles_ID == 1001 + missing) + 1;
				int wrong = beasts.FindIndex(b => b.Turtles_ID != 1001 + missing) + 1;
				c.Run("screen");

				// A wrong beast: beaten, it leaves no missing relic.
				string beast = Panel(c.Run("click WorldMapPanel/MapElement/PlayTips_2/Turtles/" + wrong), "TurtlesPanel");
				Assert.Contains("Info: \"Shells and what they guard:\"", beast);
				c.Run("click TurtlesPanel/Ret");
				// The wrong beast's drop table is applied and must not yield the missing relic.
				DropModule.DropForDropID(CSV.monster_riddle_def.Get(beasts[wrong - 1].Turtles_ID).drop_id);
				Assert.Equal(0, BackpackModule.GetPropNum(Material, 10055 + missing));

				// The keeper: what it hums and what it guards, the walk to it and the challenge.
				string[] colours = { "Red", "Yellow", "Green", "Blue", "Purple" };
				string[] relics = { "Crystal shell", "Clockwork hourglass", "Feather codex", "Magic lens", "Idle clock" };
				// The place id follows the beast: Turtles/2 walks to -7.
				beast = Panel(WalkTo(c, "MapElement/PlayTips_2/Turtles/" + right, "TurtlesPanel/Button", -5 - right), "TurtlesPanel");
				Assert.Contains("Title: \"" + colours[missing] + " shell beast\"", beast);
				// The hum's colour comes from the beast's Turtles_TalkIndex, not from the beast it
				// names.
				Assert.Contains("Talk: \"It hums in " + colours[beasts[right - 1].Turtles_TalkIndex] + " tones.\"", beast);
				Assert.Contains("DropDesc: \"Drops: " + relics[missing] + "\"", beast);
				Assert.Contains("Text: \"Challenge\"", beast);
				Assert.Contains("Name: \"" + colours[missing] + " shell beast\"", Panel(c.Run("click TurtlesPanel/Button"), "SkillSetPanel"));
				c.Run("click SkillSetPanel/Ret");
				// Beaten (the fight's own job), it drops the relic.
				DropModule.DropForDropID(CSV.monster_riddle_def.Get(1001 + missing).drop_id);
				// Adds need[missing] − 1 single relics on top of what the keeper's drop gave.
				for (int n = 1; n < need[missing]; n++)
				{
					DropModule.AddDropProp(Material, 10055 + missing, 1);
				}

				Assert.Contains("Name: \"Idle clock\"\n      Num: \"", Panel(WalkTo(c, "MapElement/PlayTips_2/Altars", "AltarsPanel/True", -10), "AltarsPanel"));
				// Counts before the summon; each count must then fall by exactly its need.
				int[] had = Enumerable.Range(0, 5).Select(k => BackpackModule.GetPropNum(Material, 10055 + k)).ToArray();
				Assert.Contains("Text: \"OK\"", Panel(c.Run("click AltarsPanel/True"), "AltarsPanel"));
				Assert.True(es.IsSummoningMutantLizardMan);
				Assert.True(Enumerable.Range(0, 5).All(k => BackpackModule.GetPropNum(Material, 10055 + k) == had[k] - need[k]));
				c.Run("click AltarsPanel/True");
				foreach (string map in new[] { Panel(c.Run("screen"), "WorldMapPanel"), SaveAndContinue(c) })
				{
					// Element 1011 appears on the map and the altar is gone.
					Assert.Contains("1011 [button]", map);
					Assert.DoesNotContain("Altars", map);
				}
				Assert.True(PlayerData.Me.GetexplorationSchedule().IsSummoningMutantLizardMan);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void ThePurifierStartsWithItsPartsAndTheConsoleDesksWakeWithTheirs()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = OnTheWorldMap();
				ExplorationSchedule es = PlayerData.Me.GetexplorationSchedule();
				// Beaten by the mutants: the purifier on the slope shows.
				es.IsDefeatedByMutants = true;
				c.Run("screen");
				// The purifier needs one filter core (24009) and two planks. It is refused with
				// neither and still refused with the core alone.
				string purifier = Panel(WalkTo(c, "MapElement/Purifier", "PurifierPanel/1/True", -14), "PurifierPanel");
				Assert.Contains("Name: \"Filter core\"\n        Num: \"<color=#ab0e0e>0/1</color>\"", purifier);
				Assert.Contains("Name: \"Plank\"\n        Num: \"<color=#ab0e0e>0/2</color>\"", purifier);
				Refused(c.Run("click PurifierPanel/2/True"), "Not enough materials");
				c.Run("click PurifierPanel/2/Ret");
				DropModule.AddDropProp(Material, 24009, 1);
				c.Run("click WorldMapPanel/MapElement/Purifier");
				Refused(c.Run("click PurifierPanel/2/True"), "Not enough materials");
				c.Run("click PurifierPanel/2/Ret");
				// The planks complete the materials, and the next try starts the purifier.
				DropModule.AddDropProp(Material, 16001, 2);
				c.Run("click WorldMapPanel/MapElement/Purifier");
				Assert.Contains("Desc: \"The purifier hums; the fog thins.\"", Panel(c.Run("click PurifierPanel/2/True"), "PurifierPanel"));
				Assert.True(es.IsOpenPurifier);
				// Both materials are used up.
				Assert.Equal(0, BackpackModule.GetPropNum(Material, 24009) + BackpackModule.GetPropNum(Material, 16001));
				c.Run("click PurifierPanel/1/True");

				// The lizard beaten: the digital console by the gorge, each desk woken by its part.
				es.KillBossID.Add(1000);
				// Adding 1000 to KillBossID and redrawing the screen makes the data console appear
				// by the gorge.
				c.Run("screen");
				string console = Panel(WalkTo(c, "MapElement/PlayTips_2/DataConsole", "DigitalConsolePanel/True", -4), "DigitalConsolePanel");
				Assert.Contains("Text: \"Gear wheel 0/1\"", console);
				// The first desk is refused until its part is given; 24001 to 24003 are one part
				// for each desk.
				Refused(c.Run("click DigitalConsolePanel/Desk/1"), "Not enough materials");
				DropModule.AddDropProp(Material, 24001, 1);
				DropModule.AddDropProp(Material, 24002, 1);
				DropModule.AddDropProp(Material, 24003, 1);
				c.Run("click DigitalConsolePanel/Desk/1");
				c.Run("click DigitalConsolePanel/Desk/2");
				// Sunshine_Hour is still 0 after two desks and is set only when the third desk
				// wakes.
				Assert.Equal(0, es.Sunshine_Hour);
				console = Panel(c.Run("click DigitalConsolePanel/Desk/3"), "DigitalConsolePanel");
				// The digits each desk shows after waking.
				int[] digits = { es.DigitalDesk_1_num, es.DigitalDesk_2_num, es.DigitalDesk_3_num };
				for (int i = 0; i < 3; i++)
				{
					Assert.Contains((i + 1) + " [button]\n      Icon\n      Text: \"" + digits[i] + "\"", console);
				}
				// The hour is 8 plus the digits' sum mod 8, so it lies between 8 and 15; for
				// example digits 3, 4 and 6 sum to 13, and 13 mod 8 is 5, giving 13.
				Assert.Equal(8 + digits.Sum() % 8, es.Sunshine_Hour);
				c.Run("click DigitalConsolePanel/True");

				foreach (string map in new[] { Panel(c.Run("screen"), "WorldMapPanel"), SaveAndContinue(c) })
				{
					Assert.DoesNotContain("Purifier", map);
					Assert.Contains("1013 [button]", map);
				}
				es = PlayerData.Me.GetexplorationSchedule();
				Assert.True(es.IsOpenPurifier && es.IsActivateDigitalDesk_3);
				Assert.Equal(8 + digits.Sum() % 8, es.Sunshine_Hour);
				Assert.Empty(Host.Errors);
			}
		}

		/// <summary>
		/// Sends the fog away for two units starting now, by setting the three fields the game
		/// reads together.
		/// </summary>
		static void Disperse(ExplorationSchedule es)
		{
			es.IsDisperse = true;
			es.DisperseContinueTime = 2;
			// DisperseStartTime is a string, so the current world time is stored as its decimal
			// text.
			es.DisperseStartTime = "" + PlayerData.Me.GetWorldInfo().TheWorldTimeLong;
		}

		// A grid of the cycle's values whose rows add up to hints 0..2 and columns to 3..5.
		internal static int[] Solve(int[] hints, int[] values)
		{
			// For each row sum, every ordered triple of values with that sum; with 8 values that
			// is up to 512 triples per row.
			List<int[]>[] rows = new List<int[]>[3];
			for (int r = 0; r < 3; r++)
			{
				rows[r] = (from a in values from b in values from d in values where a + b + d == hints[r] select new[] { a, b, d }).ToList();
			}
			// Rows 1 and 2 are tried in pairs, and the column sums then force row 3: r3[j] =
			// hints[3+j] − r1[j] − r2[j].
			foreach (int[] r1 in rows[0])
			{
				foreach (int[] r2 in rows[1])
				{
					int[] r3 = Enumerable.Range(0, 3).Select(j => hints[3 + j] - r1[j] - r2[j]).ToArray();
					// Row 3 is accepted only if each value is in the set and its sum matches
					// hints[2]. For all hints equal to 1, this yields 0,0,1 / 0,1,0 / 1,0,0.
					if (r3.All(v => values.Contains(v)) && r3.Sum() == hints[2])
					{
						// The grid is returned row by row, so cell index = row × 3 + column, which
						// matches the panel's Sudoku/1 to 9.
						return r1.Concat(r2).Concat(r3).ToArray();
					}
				}
			}
			// The test fails with the hints listed when no grid fits them.
			throw new Xunit.Sdk.XunitException("no grid adds up to " + string.Join(",", hints));
		}
	}
}
