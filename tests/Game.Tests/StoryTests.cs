/*
 * Tests the story features inside a new game that is already past the guide, sending commands
 * through Player.Commands and cutting single panels out of each screen with Panel. Tests that pick
 * things up start from SceneTests.InTheCamp and click elements of the scene map. Several then call
 * SaveAndContinue, so the later checks read the reloaded state. Some tests set up state directly
 * through DropModule or LoadPanel instead of by clicking. Each test ends by requiring that Host
 * collected no errors.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
	/// <summary>
	/// The story and its collections: the Story button's list, the fragments found in the Wrecked camp
	/// and read in the notes, the main targets, and the letter, tape and notes read from the bag.
	/// </summary>
	public class StoryTests
	{
		/// <summary>
		/// Map plus a path clicks an element of the scene map; Bag plus an index clicks that entry
		/// of the bag's item list.
		/// </summary>
		const string Map = "click SceneMapPanel/Image/";
		const string Bag = "click PlayerInfoPanel/Content/BG/1/Right/3/Scroll View/Viewport/Content/PropList(Clone)/";

		// The picture a fragment shows in the notes: its own once found, its "_1" picture until then.
		static string Picture(string record, int fragment)
		{
			// The notes panel must be active, since GameObject.Find skips inactive objects; a
			// record or fragment that isn't there gives null, and the chain throws.
			return GameObject.Find("Canvas/DebrisPanel").transform.Find("Scroll View/Viewport/Content/" + record + "/" + fragment).GetComponent<Image>().sprite.name;
		}

		[Fact]
		public void TheStoryButtonListsTheNotesAndGoalsAndClosesAgain()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = new Player.Commands();
				// The first click opens the list and the second closes it; after a third click
				// opens it again, it closes by itself within an 11-second wait.
				string list = Panel(c.Run("click MainPanel/RightDown/Plot"), "MainPanel");
				Assert.Contains("List1\n      Notice [button]\n        Text: \"Notes\"\n      Target [button]\n        Text: \"Goals\"", list);
				Assert.DoesNotContain("List1", c.Run("click MainPanel/RightDown/Plot"));
				c.Run("click MainPanel/RightDown/Plot");
				Assert.DoesNotContain("List1", c.Run("wait 11"));
				c.Run("click MainPanel/RightDown/Plot");
				// Opening Goals from the list leads to MainTargetPanel, and leaving that panel
				// finds the list closed.
				Assert.Contains("\nMainTargetPanel\n", c.Run("click MainPanel/RightDown/List1/Target"));
				Assert.DoesNotContain("List1", c.Run("click MainTargetPanel/Ret"));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TwoFragmentsFoundInTheCampCompleteTheCaptainsLogAndStayReadAfterAQuit()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = SceneTests.InTheCamp();
				// Clicking a fragment on the map opens its info page; once the second page is
				// closed, 33001 is gone from the map's list.
				Assert.Contains("Title: \"Captain's log, page 1\"", Panel(c.Run(Map + "DebrisList/21001"), "DebrisInfoPanel [button]"));
				c.Run("click DebrisInfoPanel");
				Assert.Contains("Two men went up to the lighthouse at dusk", Panel(c.Run(Map + "DebrisList/33001"), "DebrisInfoPanel [button]"));
				Assert.DoesNotContain("DebrisList\n      33001", c.Run("click DebrisInfoPanel"));

				// After the reload the notes must still show both fragments as found.
				SaveAndContinue();
				c.Run("click MainPanel/RightDown/Plot");
				string notes = Panel(c.Run("click MainPanel/RightDown/List1/Notice"), "DebrisPanel");
				Assert.Contains("Title: \"Notes\"\n  SecondTitle\n    Text: \"Captain's log\"", notes);
				// The captain's log is whole; the keeper's diary lies in the lighthouse, not found yet.
				Assert.Equal(("21001", "33001", "33002_1", "33003_1"), (Picture("1", 21001), Picture("1", 33001), Picture("2", 33002), Picture("2", 33003)));
				// A fragment not found yet gives a hint instead of its page, while a found one
				// opens its page again.
				Assert.Contains("Text: \"Not found yet.\"", Panel(c.Run("click DebrisPanel/Scroll View/Viewport/Content/2/33002"), "GameHintPanel"));
				Assert.Contains("Title: \"Captain's log, page 1\"", Panel(c.Run("click DebrisPanel/Scroll View/Viewport/Content/1/21001"), "DebrisInfoPanel [button]"));
				c.Run("click DebrisInfoPanel");
				Assert.DoesNotContain("DebrisPanel", c.Run("click DebrisPanel/Ret"));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheFlareFromTheSailorsBagReachesTheFirstGoalWhileTheCompassIsMissing()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = SceneTests.InTheCamp();
				c.Run(Map + "WidgetList/33001/Image");
				c.Run("click MapWidgetPanel_1/Button");
				// The flare page appears two seconds after the widget button is clicked; goal
				// 60000 below needs this flare, counted 1/1.
				Assert.Contains("Title: \"Signal flare\"", Panel(c.Run("wait 2"), "EscapeInfoPanel"));
				c.Run("click EscapeInfoPanel/Go");
				c.Run("click MapWidgetPanel_1/Button");

				c.Run("click MainPanel/RightDown/Plot");
				c.Run("click MainPanel/RightDown/List1/Target");
				// Goal 60001 lacks its item, at 0 of 1, so PutIn is refused with a hint.
				string compass = Panel(c.Run("click MainTargetPanel/Target/60001"), "MainTargetPanel");
				Assert.Contains("Title: \"Something to steer by\"\n    Icon\n      Name: \"Something to steer by\"\n      Num: \"Quantity: 0/1\"", compass);
				Assert.Contains("Text: \"Not enough materials\"", Panel(c.Run("click MainTargetPanel/TargetInfoUI/PutIn"), "GameHintPanel"));
				c.Run("click MainTargetPanel/TargetInfoUI/Button");
				Assert.Contains("Name: \"Signal flare\"\n      Num: \"Quantity: 1/1\"", c.Run("click MainTargetPanel/Target/60000"));
				Assert.Contains("Text: \"Put in place.\"", Panel(c.Run("click MainTargetPanel/TargetInfoUI/PutIn"), "GameHintPanel"));
				// Placing the goal uses the item up, so the count read here drops to zero.
				Assert.Equal(0, BackpackModule.GetPropNum(4, 33010));
				// With other goals still unplaced, the main button refuses the escape and no
				// finish page appears.
				Assert.Contains("Text: \"Not every escape item is in place yet.\"", Panel(c.Run("click MainTargetPanel/Button"), "GameHintPanel"));
				Assert.DoesNotContain("FinishUI", c.Run("screen"));
				c.Run("click MainTargetPanel/Ret");

				SaveAndContinue();
				// The placed goal survives the reload as the only entry in GetEscapeProps, and its
				// page then shows the placed text.
				Assert.Equal(new[] { 60000 }, PlayerData.Me.GetEscapeProps());
				c.Run("click MainPanel/RightDown/Plot");
				c.Run("click MainPanel/RightDown/List1/Target");
				Assert.Contains("The flare stands ready on the gallery of the lighthouse.", Panel(c.Run("click MainTargetPanel/Target/60000"), "EscapeInfoPanel"));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheEscapeWaitsForAllNineGoalsAndItsPageClosesOnceUncovered()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = new Player.Commands();
				// Nine items go straight into the bag through DropModule, so every goal can be
				// placed without exploring.
				foreach (int item in new[] { 33010, 13001, 33011, 33012, 33013, 33014, 33015, 33016, 33017 })
				{
					DropModule.AddDropProp(4, item, 1);
				}
				c.Run("click EscapeInfoPanel/Go");
				c.Run("click MainPanel/RightDown/Plot");
				c.Run("click MainPanel/RightDown/List1/Target");
				// Places goals 60000 to 60007, eight of nine, and leaves 60008 so that the refusal
				// can be checked first.
				for (int goal = 60000; goal < 60008; goal++)
				{
					c.Run("click MainTargetPanel/Target/" + goal);
					c.Run("click MainTargetPanel/TargetInfoUI/PutIn");
				}
				// The lines follow the furthest goal placed.
				Assert.Contains("Line_1\n    Line_2\n    Line_3", Panel(c.Run("screen"), "MainTargetPanel"));
				Assert.Contains("Text: \"Not every escape item is in place yet.\"", Panel(c.Run("click MainTargetPanel/Button"), "GameHintPanel"));

				// Placing the last goal, the sea chart, completes the set; the main button then
				// shows the finish page with the closing text.
				Assert.Contains("Name: \"Sea chart\"", c.Run("click MainTargetPanel/Target/60008"));
				c.Run("click MainTargetPanel/TargetInfoUI/PutIn");
				string finish = Panel(c.Run("click MainTargetPanel/Button"), "MainTargetPanel");
				Assert.Contains("Desc: \"The flare burns red over the bay.\\nA ship turns towards the island.\\nAt last you leave the island behind.\"", finish);
				// The page stays until its cover has faded, about a second.
				Assert.Contains("FinishUI", c.Run("click MainTargetPanel/FinishUI/Button"));
				// After two seconds the same click closes the page.
				c.Run("wait 2");
				Assert.DoesNotContain("FinishUI", c.Run("click MainTargetPanel/FinishUI/Button"));
				Assert.Equal(9, PlayerData.Me.GetEscapeProps().Count);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheLetterTheTapeAndTheNotesAreReadFromTheBagAfterAQuitAndTheTapeAfterTheMutantsFall()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = SceneTests.InTheCamp();
				c.Run(Map + "WidgetList/33001/Image");
				c.Run("click MapWidgetPanel_1/Button");
				c.Run("wait 2");
				// The expected texts use no-break spaces and a written-out \n, as the screen dump
				// shows them, so they must match character for character.
				string notes = "Pages\u00A0torn\u00A0from\u00A0a\u00A0diary:\\nthe\u00A0wolves\u00A0come\u00A0down";
				Assert.Contains(notes, Panel(c.Run(Map + "Manuscripts"), "ManuscriptsPanel"));
				c.Run("click ManuscriptsPanel/True");

				// After the reload all three come from the bag: entry 0 is the letter, 1 the tape
				// and 3 the notes.
				SaveAndContinue();
				c.Run("click MainPanel/RightDown/Bag");
				string letter = Panel(c.Run(Bag + "0/Image"), "LettersPanel");
				Assert.Contains("Desc: \"To\u00A0whoever\u00A0finds\u00A0this:\\nthe\u00A0keeper\u00A0is\u00A0gone", letter);
				Assert.Contains("End: \"- M.\"", letter);
				c.Run("click LettersPanel/Ret");
				string tape = "The\u00A0tape\u00A0crackles,\u00A0then\u00A0a\u00A0voice:\\nThis\u00A0is\u00A0the\u00A0survey\u00A0ship";
				Assert.Contains(tape, Panel(c.Run(Bag + "1/Image"), "MagneticTapePanel"));
				c.Run("click MagneticTapePanel/True");
				Assert.Contains(notes, Panel(c.Run(Bag + "3/Image"), "ManuscriptsPanel"));
				Assert.DoesNotContain("ManuscriptsPanel", c.Run("click ManuscriptsPanel/True"));
				c.Run("click PlayerInfoPanel/Content/Ret");

				// Once the mutant beast falls, its win panel hands on to the tape.
				LoadPanel.AddPanel("MagneticTapePanel");
				// The tape panel opened this way must show the same text and close on True.
				Assert.Contains(tape, Panel(c.Run("screen"), "MagneticTapePanel"));
				Assert.DoesNotContain("MagneticTapePanel", c.Run("click MagneticTapePanel/True"));
				Assert.Empty(Host.Errors);
			}
		}
	}
}
