/*
 * Plays a whole new game as scripted player commands, then checks the save slot that quitting
 * leaves behind. NewGame puts the start-screen, survivor, story and guide steps after the sign-in
 * script. Each test runs NewGame plus "quit" in one PlayerRun, then goes back to the start screen
 * to open or delete slot 1. PlayerRun.Screens splits a run's output into screens, and the indexes
 * here read screen 0 as the one before any command and screen i as the one after command i.
 */
using System.Linq;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
	/// <summary>New game, quit, continue and delete a save slot, as a player runs them.</summary>
	public class SlotTests
	{
		static readonly string[] NewGame = PlayerRun.SignIn.Concat(new[]
		{
			"click StartUIPanel/StartUI/Start", "click ReadSavePanel/Into",
			"click SelectPeoplePanel/UnitList/Viewport/Content/2/Icon", "click SelectPeoplePanel/ConfirmedUI/True", "wait 2",
			"click SelectPeoplePanel/True",
			"click SelectPeoplePanel/UnitList/Viewport/Content/1/Icon", "click SelectPeoplePanel/True",
			"wait 5", "click StoryPanel/Next", "wait 5", "click StoryPanel/Next", "wait 12", "click StoryPanel/Next",
			"wait 5", "click StoryPanel/Next", "wait 5", "click StoryPanel/Next", "wait 3",
			"click MainPanel/Guide_1", "wait 2", "click MainPanel/UpLeft/Hp", "wait 1", "click MainAttribInfoPanel/Ret",
			"wait 5",
		}).ToArray();

		/// <summary>
		/// Cuts the screen at the first line that reads exactly ReadSavePanel, so Line finds the
		/// first Text under that panel and not an earlier one; a screen without the panel makes
		/// IndexOf return -1, and Substring then throws.
		/// </summary>
		static string FirstSlot(string screen)
		{
			return Line(screen.Substring(screen.IndexOf("\nReadSavePanel\n")), "Text: \"");
		}

		[Fact]
		public void ANewGameIsSavedOnQuitAndContinuesFromItsSlotWithTheSameState()
		{
			using (PlayerRun run = new PlayerRun())
			{
				string first = run.Play(NewGame.Concat(new[] { "quit" }).ToArray());
				Assert.Contains("This survivor is locked", first);
				Assert.Contains("Title: \"Health\"\n    Info\n      Image\n        Icon\n      Text: \"100/100\"", first);
				string[] played = PlayerRun.Screens(first);
				// The last screen follows "quit", so the one before it is the main screen as the
				// player left it.
				string atQuit = played[played.Length - 2];
				Assert.Contains("\nMainPanel\n", atQuit);
				Assert.StartsWith("Time: \"00:1", Line(atQuit, "Time:"));

				// Commands are wait, Start, slot 1 and Into, then wait: screen 2 comes after the
				// slot click and still lists the save, and screen 5 comes after the final wait on
				// the main screen.
				string[] again = PlayerRun.Screens(run.Play("wait 3", "click StartUIPanel/StartUI/Start", "click ReadSavePanel/SaveFile/1", "click ReadSavePanel/Into", "wait 1"));
				Assert.StartsWith("Text: \"Survivor-0,", FirstSlot(again[2]));
				Assert.Contains("\nMainPanel\n", again[5]);
				foreach (string shown in new[] { "Day:", "Season [button]" })
				{
					// Day and season must come back exactly as they were at quit.
					Assert.Equal(Line(atQuit, shown), Line(again[5], shown));
				}
				// The clock shows each ten minutes as they come, and the exact time on entering.
				Assert.StartsWith("Time: \"00:1", Line(again[5], "Time:"));
			}
		}

		[Fact]
		public void DeletingASlotEmptiesIt()
		{
			using (PlayerRun run = new PlayerRun())
			{
				run.Play(NewGame.Concat(new[] { "quit" }).ToArray());
				// Screen 3 follows the slot click and still shows the save, screen 4 follows
				// Delete and asks for confirmation, and screen 5 follows the confirmation and
				// shows the slot empty.
				string[] screens = PlayerRun.Screens(run.Play("wait 3", "click StartUIPanel/StartUI/Start", "click ReadSavePanel/SaveFile/1",
					"click ReadSavePanel/Delete", "click SecondaryConfirmationPanel/True"));
				Assert.StartsWith("Text: \"Survivor-0,", FirstSlot(screens[3]));
				Assert.Contains("cannot be undone", screens[4]);
				Assert.Equal("Text: \"Empty\"", FirstSlot(screens[5]));
			}
		}
	}
}
