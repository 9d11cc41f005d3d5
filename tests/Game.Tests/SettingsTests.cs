/*
 * Tests of the settings, announcements, rating prompt, sharing, memory warning, leaving home and
 * quitting. They drive either an in-process scene (GameScene with Player.Commands) or a full
 * player run (PlayerRun), whose Screens output holds one screen at the start and one after each
 * command. Shown cuts one panel out of a screen, so asserts cannot match text from other panels.
 * Runs of PlayerRun share one save folder, so a second Play starts from what the first one left
 * behind.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Settings, announcements, rating, share, the memory warning, leaving a map and quitting.
	/// </summary>
	public class SettingsTests
	{
		/// <summary>
		/// A new game whose opening guide is over (a save past guide step 54), on the home screen.
		/// </summary>
		static GameScene PastStartGuide()
		{
			// Only renames the shared setup so the tests read as starting from the home screen.
			return GameScene.NewGamePastGuide();
		}

		// The panel's line and the lines under it.
		static string Shown(string screen, string panel)
		{
			// Matches the panel's line exactly and then takes every following line that starts
			// with a space. For "A\nP\n  x\n  y\nB", Shown(screen, "P") returns "P\n  x\n  y". A
			// panel on the last lines runs to the end of the screen.
			string[] lines = screen.Split('\n');
			int at = System.Array.IndexOf(lines, panel);
			// Fails with the whole screen in the message, so a missing panel shows what was on the
			// screen instead.
			Assert.True(at >= 0, panel + " is not shown:\n" + screen);
			int end = at + 1;
			while (end < lines.Length && lines[end].StartsWith(" "))
			{
				end++;
			}
			return string.Join("\n", lines, at, end - at);
		}

		[Fact]
		public void AVolumeSetInSettingsIsKeptAfterQuitAndANewStart()
		{
			using (PlayerRun run = new PlayerRun())
			{
				// The sign-in commands come first, then the volume and sound settings, then quit.
				// The settings should be stored when the run quits.
				string[] first = PlayerRun.Screens(run.Play(PlayerRun.SignIn.Concat(new[]
				{
					"click StartUIPanel/StartUI/FunctionBtn/System", "type SystemPanel/MusicVolume 0.3", "click SystemPanel/Sound",
					"click SystemPanel/Ret", "quit",
				}).ToArray()));
				// first[first.Length - 4] is the screen after the volume was typed: Length - 1 is
				// after quit, Length - 2 after Ret and Length - 3 after Sound.
				string settings = Shown(first[first.Length - 4], "SystemPanel");
				Assert.Contains("MusicVolume [slider 0.3]", settings);
				Assert.Contains("SoundVolume [slider 1]", settings);

				// A second Play reads the saves the first one left. again[0] is the start screen,
				// again[1] is after the wait and again[2] is after opening the settings.
				string[] again = PlayerRun.Screens(run.Play("wait 3", "click StartUIPanel/StartUI/FunctionBtn/System"));
				settings = Shown(again[2], "SystemPanel");
				Assert.Contains("MusicVolume [slider 0.3]", settings);
				Assert.Contains("Sound [button]\n    Text: \"Sound\"\n  MusicVolume", settings);
			}
		}

		[Fact]
		public void TheSettingsOfTheHomeScreenSetTheVolumesThatTheSoundsPlayAt()
		{
			using (PastStartGuide())
			{
				Player.Commands c = new Player.Commands();
				// The settings opened from the home screen start at full music volume.
				Assert.Contains("MusicVolume [slider 1]", Shown(c.Run("click MainPanel/RightDown/Set"), "SystemPanel"));
				c.Run("type SystemPanel/SoundVolume 0.25");
				AudioPanel audio = GameObject.Find("Canvas/AudioPanel").GetComponent<AudioPanel>();
				// The sound-effect source follows SoundVolume, while the background music source
				// keeps its own volume of 1.
				Assert.Equal(0.25f, audio.transform.Find("ClickBtn").GetComponent<AudioSource>().volume);
				Assert.Equal(1f, audio.transform.Find("BG").GetComponent<AudioSource>().volume);
				Assert.DoesNotContain("\nSystemPanel\n", c.Run("click SystemPanel/Ret"));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheAnnouncementsShowEveryNoticeRow()
		{
			using (GameScene.Boot())
			{
				// As the start screen's Announcement button opens it.
				LoadPanel.AddPanel("AnnouncementPanel");
				Player.Commands c = new Player.Commands();
				string shown = Shown(c.Run("screen"), "AnnouncementPanel");
				Assert.Contains("Title: \"Announcements\"", shown);
				Assert.Contains("Text: \"Welcome, survivor!", shown);
				Assert.Contains("\\n\\nWeekly share:", shown);
				Assert.DoesNotContain("\nAnnouncementPanel\n", c.Run("click AnnouncementPanel/Ret"));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void FinishingTask4AsksForARatingOnce()
		{
			using (GameScene.NewGame())
			{
				// Task 4 (upgrade the bed) is under way from the new game; the upgrade reports the bed's
				// second level.
				TaskbarModule.UpdateTaskbarState_Type1(1100);
				Player.Commands c = new Player.Commands();
				string shown = Shown(c.Run("screen"), "EvaluatePanel");
				Assert.Contains("Desc: \"Do you like this game?", shown);
				Assert.DoesNotContain("\nEvaluatePanel\n", c.Run("click EvaluatePanel/True"));
				// Agreeing sets IsHaveEvaluate and task 4's FinishState to 2.
				Assert.True(PlayerData.Me.GetGSystem().IsHaveEvaluate);
				Assert.Equal(2, PlayerData.Me.GetTaskbarDic()["4"].FinishState);

				// Finishing the upgrade report again does not show the prompt a second time.
				TaskbarModule.UpdateTaskbarState_Type1(1100);
				Assert.DoesNotContain("\nEvaluatePanel\n", c.Run("screen"));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void AFoundPetIsSharedAndTheWeeksRewardIsGivenOnce()
		{
			using (PastStartGuide())
			{
				// The server's time, as TimeSchedule sets it from its answer.
				PlayerData.Me.GetTimeSystem().RealTime = 1767225600 + 28800;
				// IntoGameTime gets the current Time.time together with RealTime, so both are set
				// at the same moment.
				PlayerData.Me.GetTimeSystem().IntoGameTime = Time.time;
				Player.Commands c = new Player.Commands();
				int gold = PlayerData.Me.GetHero().Gold;
				// A pet found, as a fight's drop hands it on.
				DropModule.AddDropProp((int)Drop.Pet, 35001, 1);
				Assert.Contains("Title: \"New pet\"", Shown(c.Run("screen"), "SharePetPanel"));
				string shown = Shown(c.Run("click SharePetPanel/Button"), "SharePanel");
				Assert.Contains("Hint: \"This week's reward: waiting for you\"", shown);
				c.Run("click SharePanel/Button");
				// The share result appears after half a second; the first share of the week adds
				// 400 gold.
				shown = Shown(c.Run("wait 0.5"), "ShareRewardPanel");
				Assert.Contains("Thanks for sharing! You got Gold*400.", shown);
				Assert.Equal(gold + 400, PlayerData.Me.GetHero().Gold);
				c.Run("click ShareRewardPanel/Button");

				// A second share in the same week is refused, and the gold stays at gold + 400.
				c.Run("click SharePanel/Button");
				shown = Shown(c.Run("wait 0.5"), "ShareRewardPanel");
				Assert.Contains("You have already claimed this week's share reward.", shown);
				Assert.Equal(gold + 400, PlayerData.Me.GetHero().Gold);
				c.Run("click ShareRewardPanel/Ret");
				Assert.DoesNotContain("\nSharePanel\n", c.Run("click SharePanel/Ret"));

				// The share is offered for the first pet only.
				DropModule.AddDropProp((int)Drop.Pet, 35001, 1);
				Assert.DoesNotContain("\nSharePetPanel\n", c.Run("screen"));
				Assert.Equal(2, PlayerData.Me.GetPetHouse().Count);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void AMemoryWarningSavesTheGameAndTellsThePlayer()
		{
			using (GameScene.NewGame())
			{
				// The slot's name, as the end of the opening story gives it.
				PlayerData.Me.GetFileList()[0] = "Survivor-0,";
				Host.Run(5f);
				// No save exists after five seconds of play, so the file found after the warning
				// must come from it.
				Assert.False(File.Exists(GameFilePath.GetfilePath("10/HeroFile.txt")));
				// The device's low-memory message, as the player sends it.
				Player.Commands c = new Player.Commands();
				// The low-memory command makes the game show MemoryWarningPanel and write the save
				// at the same time.
				Assert.Contains("Desc: \"The device is low on memory.", Shown(c.Run("lowmemory"), "MemoryWarningPanel"));
				Assert.True(File.Exists(GameFilePath.GetfilePath("10/HeroFile.txt")));
				Assert.DoesNotContain("\nMemoryWarningPanel\n", c.Run("click MemoryWarningPanel/True"));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void LeavingTheHomeAsksFirstThenGoesToTheWorldMap()
		{
			using (PastStartGuide())
			{
				Player.Commands c = new Player.Commands();
				Assert.Contains("Desc: \"Leave here for the world map?\"", Shown(c.Run("click HomeFunctionPanel/FunctionBtn/Export"), "ExitPanel"));
				// Declining closes the question and keeps the hero on the home map.
				string screen = c.Run("click ExitPanel/False");
				Assert.DoesNotContain("\nExitPanel\n", screen);
				Assert.Contains("\nHomeFunctionPanel\n", "\n" + screen);
				Assert.Equal((int)CSV.maps.HomeBuildMap, PlayerData.Me.GetHero().MoveState.MapID);

				c.Run("click HomeFunctionPanel/FunctionBtn/Export");
				// Confirming moves the hero's MapID to the world map.
				Assert.DoesNotContain("ExitPanel\n", c.Run("click ExitPanel/True"));
				Assert.Equal((int)CSV.maps.WorldMap, PlayerData.Me.GetHero().MoveState.MapID);
			}
		}

		[Fact]
		public void TheBackKeyAsksToQuitAndOKSavesAndEndsTheRun()
		{
			using (PlayerRun run = new PlayerRun())
			{
				// Signs in, starts a new game, presses Escape twice, declines the first quit
				// question and confirms the second.
				string[] commands = PlayerRun.SignIn.Concat(PlayerRun.NewGame).Concat(new[]
				{
					"key Escape", "click QuitPanel/False", "key Escape", "click QuitPanel/True", "screen",
				}).ToArray();
				string[] screens = PlayerRun.Screens(run.Play(commands));
				// A screen at the start and one after each command up to OK: the run ends there.
				Assert.Equal(commands.Length, screens.Length - 1);
				// ok is the screen after OK. Counting back from it: after the second Escape (ok -
				// 1), after False (ok - 2), after the first Escape (ok - 3) and after the new game
				// (ok - 4).
				int ok = screens.Length - 2;
				Assert.Contains("\nMainPanel\n", screens[ok - 4]);
				Assert.Contains("Text: \"Quit the game?\"", Shown(screens[ok - 3], "QuitPanel"));
				Assert.DoesNotContain("QuitPanel", screens[ok - 2]);
				Assert.Contains("\nQuitPanel\n", screens[ok - 1]);

				// The next run reaches the load list, and the slot saved by OK shows the hero's
				// name.
				string[] again = PlayerRun.Screens(run.Play("wait 3", "click StartUIPanel/StartUI/Start"));
				Assert.Contains("Text: \"Survivor-0,", Shown(again[2], "ReadSavePanel"));
			}
		}
	}
}
