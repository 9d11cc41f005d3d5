using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
	/// <summary>
	/// Saves leaving the device and coming back: the cloud save at sign-in (AssetSynchronizationPanel,
	/// DataSynchronizationPanel) against the server stand-in, and the GM and bug panels' FTP transfer
	/// to the FTP server that .ci/run starts (FTP_SERVER, serving the folder FTP_ROOT). The first game
	/// is played by the player; the devices that sign in after it run in-process on its save folder.
	/// </summary>
	public class CloudSaveJobTests
	{
		static string Ftp(params string[] path)
		{
			string root = Environment.GetEnvironmentVariable("FTP_ROOT") ?? throw new InvalidOperationException("FTP_ROOT: .ci/run starts the FTP server");
			return Path.Combine(new[] { root, "Survivor2" }.Concat(path).ToArray());
		}

		static string Clock(string screen)
		{
			return Line(screen, "Day:") + " " + Line(screen, "Time:");
		}

		// A first game as the README plays it, its clock run for ten minutes, then quit: its day and time.
		static string PlayAGame(PlayerRun run)
		{
			string[] screens = PlayerRun.Screens(run.Play(PlayerRun.SignIn.Concat(PlayerRun.NewGame).Concat(new[]
			{
				"click MainPanel/Guide_1", "wait 2", "click MainPanel/UpLeft/Hp", "wait 1", "click MainAttribInfoPanel/Ret",
				"wait 10", "quit",
			}).ToArray()));
			string played = Clock(screens[screens.Length - 2]);
			Assert.NotEqual("Day: \"Day 0\" Time: \"00:00\" [button]", played);
			return played;
		}

		// Another start of the game, in-process, on a copy of a save folder (or a new device's empty one).
		static GameScene Device(string saves, PlayerRun server)
		{
			Environment.SetEnvironmentVariable("GAME_SERVER_BASE", server.Server);
			GameScene scene = new GameScene();
			foreach (string file in saves == null ? new string[0] : Directory.GetFiles(saves, "*", SearchOption.AllDirectories))
			{
				string to = Path.Combine(scene.SaveDir, Path.GetRelativePath(saves, file));
				Directory.CreateDirectory(Path.GetDirectoryName(to));
				File.Copy(file, to);
			}
			Player.Scene.Build();
			Host.Run(0.5f);
			return scene;
		}

		static string Run(Player.Commands c, params string[] lines)
		{
			string screen = string.Empty;
			foreach (string line in lines)
			{
				screen = c.Run(line);
				Assert.False(screen.StartsWith("? ") || screen.Contains("\n! "), line + "\n" + screen);
			}
			return screen;
		}

		// Zips and FTP transfers run on a worker thread in real time: frames run until the screen shows their end.
		static string Until(Player.Commands c, Func<string, bool> done)
		{
			Stopwatch wait = Stopwatch.StartNew();
			string screen = Run(c, "wait 0.2");
			while (!done(screen) && wait.ElapsedMilliseconds < 30000)
			{
				screen = Run(c, "wait 0.2");
			}
			return screen;
		}

		// The zip that StartUIPanel sends up at a sign-in with no cloud save has reached the server.
		static void UntilUploaded(Player.Commands c, PlayerRun server)
		{
			string records = Path.Combine(server.ServerData, "saves");
			Until(c, s => Directory.Exists(records) && Directory.GetFiles(records, "*.rec", SearchOption.AllDirectories).Length > 0);
		}

		// The continued game's clock: the played day, and its time at most one ten-minute step on (the
		// frames of the continue run the world clock a minute a second).
		static void SameDayAndTime(string played, string continued)
		{
			Assert.Equal(played.Substring(0, played.IndexOf(" Time:")), continued.Substring(0, continued.IndexOf(" Time:")));
			Assert.InRange(Minutes(continued) - Minutes(played), 0, 10);
		}

		static int Minutes(string clock)
		{
			string[] hm = clock.Substring(clock.IndexOf("Time: \"") + 7, 5).Split(':');
			return int.Parse(hm[0]) * 60 + int.Parse(hm[1]);
		}

		static string Continue(Player.Commands c)
		{
			string slots = Run(c, "click StartUIPanel/StartUI/Start", "click ReadSavePanel/SaveFile/1");
			Assert.StartsWith("Text: \"Survivor-0,", Line(slots.Substring(slots.IndexOf("\nReadSavePanel\n")), "Text: \""));
			string screen = Run(c, "click ReadSavePanel/Into", "wait 1");
			Assert.Contains("\nMainPanel\n", screen);
			return Clock(screen);
		}

		[Fact]
		public void AGameUploadedAtSignInComesDownOnAFreshDeviceAndPlaysOnFromTheSameDay()
		{
			using (PlayerRun first = new PlayerRun())
			using (PlayerRun server = new PlayerRun())
			{
				string played = PlayAGame(first);
				try
				{
					// This server holds no save of the account yet: the game on the device goes up at sign-in.
					using (Device(first.Saves, server))
					{
						Player.Commands c = new Player.Commands();
						Assert.Contains("Desc: \"Sync complete\"", Run(c, "wait 3"));
						Run(c, "click AssetSynchronizationPanel/FinishUI/True", PlayerRun.SignIn[3], PlayerRun.SignIn[4], PlayerRun.SignIn[5]);
						UntilUploaded(c, server);
					}
					using (Device(null, server))
					{
						Player.Commands c = new Player.Commands();
						string hint = Run(c, PlayerRun.SignIn[0], PlayerRun.SignIn[1], PlayerRun.SignIn[2]);
						Assert.Contains("Desc: \"This account has a newer save on the server. Download it to this device?\"", hint);
						// The file host misses the save once: the failure is shown, and a retry brings it down.
						string rec = Directory.GetFiles(Path.Combine(server.ServerData, "saves"), "*.rec", SearchOption.AllDirectories).Single();
						File.Move(rec, rec + ".away");
						string failed = Panel(Run(c, "click DataSynchronizationPanel/HintUI/True", "wait 1"), "DataSynchronizationPanel");
						Assert.Contains("FinishUI\n    Desc: \"Download failed. Please try again later.\"", failed);
						File.Move(rec + ".away", rec);
						string start = Run(c, "click DataSynchronizationPanel/FinishUI/True", "wait 1");
						Assert.Contains("\nStartUIPanel\n", start);
						// The iCloud copy is offered on iOS only.
						Assert.DoesNotContain("iCloud", start);
						SameDayAndTime(played, Continue(c));
					}
				}
				finally
				{
					Environment.SetEnvironmentVariable("GAME_SERVER_BASE", null);
				}
			}
		}

		[Fact]
		public void AGmUploadLandsOnTheFtpServerAndAGmDownloadBecomesASlotThatContinues()
		{
			string up = Ftp("GM_Up", AndroidJavaObject.LocalUid);
			string down = Ftp("GM_Down", AndroidJavaObject.LocalUid);
			using (PlayerRun run = new PlayerRun())
			{
				string played = PlayAGame(run);
				try
				{
					using (Device(run.Saves, run))
					{
						Player.Commands c = new Player.Commands();
						Run(c, "wait 3", "click StartUIPanel/StartUI/FunctionBtn/GM", "click GMPanel/1/True");
						Assert.Contains("Upload the saves on this device?", Run(c, "click GMPanel/2/Up"));
						Run(c, "click GMPanel/ConfirmUI/True");
						Assert.Contains("Desc: \"Upload complete\"", Until(c, s => s.Contains("ResultUI")));
						Assert.True(File.Exists(Path.Combine(up, "PlayerFile.zip")));

						// The slot is deleted; the GM puts the save back in GM_Down and the download returns it.
						Run(c, "click GMPanel/ResultUI/Button", "click GMPanel/2/Ret", "click StartUIPanel/StartUI/Start", "click ReadSavePanel/SaveFile/1",
							"click ReadSavePanel/Delete", "click SecondaryConfirmationPanel/True", "click ReadSavePanel/Ret");
						Directory.CreateDirectory(down);
						File.Copy(Path.Combine(up, "PlayerFile.zip"), Path.Combine(down, "PlayerFile.zip"));
						Run(c, "click StartUIPanel/StartUI/FunctionBtn/GM", "click GMPanel/1/True", "click GMPanel/2/Down", "click GMPanel/ConfirmUI/True");
						Assert.Contains("Desc: \"Download complete\"", Until(c, s => s.Contains("ResultUI")));
						Run(c, "click GMPanel/ResultUI/Button", "click GMPanel/2/Ret");
						SameDayAndTime(played, Continue(c));
					}
				}
				finally
				{
					Environment.SetEnvironmentVariable("GAME_SERVER_BASE", null);
					Directory.Delete(up, true);
					Directory.Delete(down, true);
				}
			}
		}

		[Fact]
		public void ABugReportTakesAnEmailAndLandsOnTheFtpServerWithTheSave()
		{
			using (PlayerRun server = new PlayerRun())
			{
				try
				{
					using (Device(null, server))
					{
						Player.Commands c = new Player.Commands();
						Run(c, PlayerRun.SignIn);
						UntilUploaded(c, server);
						Run(c, "click StartUIPanel/StartUI/FunctionBtn/Bug", "click BugPanel/Button", "type BugPanel/EMailUI/Path/InputField zhang.example.com",
							"type BugPanel/EMailUI/Desc/InputField The bed is gone");
						Assert.Contains("Please enter a valid e-mail address.", Run(c, "click BugPanel/EMailUI/True"));
						Run(c, "type BugPanel/EMailUI/Path/InputField zhang@example.com", "click BugPanel/EMailUI/True");
						Assert.Contains("Desc: \"Upload complete\"", Until(c, s => s.Contains("ResultUI")));
						Assert.Equal("The bed is gone", PlayerData.Me.GetGSystem().BugDesc);
						using (ZipArchive zip = ZipFile.OpenRead(Ftp("Bug", "zhang@example.com", "PlayerFile.zip")))
						{
							Assert.Contains(zip.Entries, e => e.FullName.EndsWith("/FileSave.txt"));
						}
					}
				}
				finally
				{
					Environment.SetEnvironmentVariable("GAME_SERVER_BASE", null);
					Directory.Delete(Ftp("Bug", "zhang@example.com"), true);
				}
			}
		}

		[Fact]
		public void WithTheFtpServerDownTheTransfersAnswerThatTheyFailed()
		{
			string ftp = Environment.GetEnvironmentVariable("FTP_SERVER");
			using (PlayerRun server = new PlayerRun())
			{
				try
				{
					using (Device(null, server))
					{
						Player.Commands c = new Player.Commands();
						Run(c, PlayerRun.SignIn);
						UntilUploaded(c, server);
						Environment.SetEnvironmentVariable("FTP_SERVER", "127.0.0.1:1");
						Run(c, "click StartUIPanel/StartUI/FunctionBtn/GM", "click GMPanel/1/True", "click GMPanel/2/Up", "click GMPanel/ConfirmUI/True");
						Assert.Contains("Desc: \"Upload failed. Please try again later.\"", Until(c, s => s.Contains("ResultUI")));
						Run(c, "click GMPanel/ResultUI/Button", "click GMPanel/2/Down", "click GMPanel/ConfirmUI/True");
						Assert.Contains("Desc: \"Download failed. Please try again later.\"", Until(c, s => s.Contains("ResultUI")));
						Run(c, "click GMPanel/ResultUI/Button", "click GMPanel/2/Ret", "click StartUIPanel/StartUI/FunctionBtn/Bug", "click BugPanel/Button",
							"type BugPanel/EMailUI/Path/InputField zhang@example.com", "click BugPanel/EMailUI/True");
						Assert.Contains("Desc: \"Upload failed. Please try again later.\"", Until(c, s => s.Contains("ResultUI")));
					}
				}
				finally
				{
					Environment.SetEnvironmentVariable("FTP_SERVER", ftp);
					Environment.SetEnvironmentVariable("GAME_SERVER_BASE", null);
				}
			}
		}
	}
}
