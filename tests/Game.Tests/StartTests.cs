/*
 * Runs the launch flow as scripted commands: the statement, privacy consent, the real-name form,
 * the agreement and the start screen. SignInAs always sends the same first three commands (wait,
 * accept privacy, wait) and then the test's own. Screen 3 therefore shows the auth form, and
 * screen 4 follows the first command the test supplies.
 */
using Xunit;

namespace Game.Tests
{
	/// <summary>The start as a player runs it: statement, privacy and channel sign-in, real-name check, start screen.</summary>
	public class StartTests
	{
		static string[] SignInAs(PlayerRun run, params string[] authAndAfter)
		{
			string[] lines = new string[3 + authAndAfter.Length];
			lines[0] = "wait 3";
			lines[1] = "click AndroidLoginPanel/PrivacyUI/True";
			lines[2] = "wait 2";
			// The test's commands follow the three fixed ones, so a call with n commands sends 3 +
			// n.
			authAndAfter.CopyTo(lines, 3);
			return PlayerRun.Screens(run.Play(lines));
		}

		[Fact]
		public void AnAdultSignsInThroughTheChannelPassesTheRealNameCheckAndStartsAFirstGame()
		{
			using (PlayerRun run = new PlayerRun())
			{
				string[] screens = SignInAs(run,
					"click AuthPanel/Button",
					"type AuthPanel/NameInputField Zhang San",
					"type AuthPanel/IdNoInputField 110101199001011238",
					"click AuthPanel/Button",
					"type AuthPanel/IdNoInputField 110101199001011237",
					"click AuthPanel/Button",
					"click StartUIPanel/AgreementUI/True",
					"click StartUIPanel/StartUI/Start",
					"click ReadSavePanel/Into");
				// Screen 4 follows the button clicked with the form empty. Screen 7 follows the
				// first ID number, which is refused, and the form stays. Screen 9 follows the
				// second number, which differs only in its last character, and it passes through
				// to the start screen. Screens 11 and 12 follow Start and Into.
				Assert.Contains("StatementPanel", screens[0]);
				Assert.Contains("\nAndroidLoginPanel\n", screens[1]);
				Assert.Contains("\nAuthPanel\n", screens[3]);
				Assert.Contains("请检查输入", screens[4]);
				Assert.Contains("Real-name check failed", screens[7]);
				Assert.Contains("\nAuthPanel\n", screens[7]);
				Assert.Contains("Real-name check passed", screens[9]);
				Assert.Contains("\nStartUIPanel\n", screens[9]);
				Assert.DoesNotContain("AuthPanel", screens[9]);
				Assert.Contains("\nReadSavePanel\n", screens[11]);
				Assert.Contains("\nSelectPeoplePanel\n", screens[12]);
			}
		}

		[Fact]
		public void AMinorsIdNumberStopsAtTheAntiAddictionCheck()
		{
			using (PlayerRun run = new PlayerRun())
			{
				string[] screens = SignInAs(run,
					"type AuthPanel/NameInputField Li Ming",
					"type AuthPanel/IdNoInputField 11010520150601456X",
					"click AuthPanel/Button",
					"click StartUIPanel/AgreementUI/True",
					"click StartUIPanel/StartUI/Start");
				// Screen 6 follows the submit and screen 8 follows the Start click; the panel is
				// still up, and no screen of the run ever shows the save list.
				Assert.Contains("\nAntiAddictionPanel\n", screens[6]);
				Assert.Contains("minors cannot play", screens[6]);
				Assert.Contains("\nAntiAddictionPanel\n", screens[8]);
				Assert.DoesNotContain("ReadSavePanel", string.Join("\n", screens));
			}
		}
	}
}
