using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Runs the game as a player does: the server stand-in on its own port and data folder, then the
	/// player from the project root with commands on standard input. Saves stay between runs.
	/// </summary>
	public sealed class PlayerRun : IDisposable
	{
		/// <summary>The channel's sign-in as a player types it: the privacy terms, an adult's real name and ID number, the start screen's terms.</summary>
		public static readonly string[] SignIn =
		{
			"wait 3", "click AndroidLoginPanel/PrivacyUI/True", "wait 2",
			"type AuthPanel/NameInputField Zhang San", "type AuthPanel/IdNoInputField 110101199001011237", "click AuthPanel/Button",
			"click StartUIPanel/AgreementUI/True",
		};

		/// <summary>From the start screen, a first game in an empty slot: the first hero and its opening story, to the home screen.</summary>
		public static readonly string[] NewGame =
		{
			"click StartUIPanel/StartUI/Start", "click ReadSavePanel/Into", "click SelectPeoplePanel/True",
			"wait 5", "click StoryPanel/Next", "wait 5", "click StoryPanel/Next", "wait 12", "click StoryPanel/Next",
			"wait 5", "click StoryPanel/Next", "wait 5", "click StoryPanel/Next", "wait 3",
		};

		readonly string dir = Path.Combine(Path.GetTempPath(), "run-" + Guid.NewGuid().ToString("N"));
		string serverPid;
		readonly int port;

		public PlayerRun()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			serverPid = StartServer();
		}

		/// <summary>Starts the server stand-in as the README does, its data folder given from the project root.</summary>
		string StartServer()
		{
			return Start("bash", "stubs/GameServer/start.sh " + port + " " + Path.GetRelativePath(GameScene.Root, ServerData), null).Trim();
		}

		/// <summary>The server stand-in's base address, for a test that plays in-process.</summary>
		public string Server
		{
			get { return "http://127.0.0.1:" + port; }
		}

		/// <summary>The server stand-in's data folder (its accounts and mail outbox).</summary>
		public string ServerData
		{
			get { return Path.Combine(dir, "server"); }
		}

		/// <summary>The player's save folder (GAME_SAVE_DIR).</summary>
		public string Saves
		{
			get { return Path.Combine(dir, "saves"); }
		}

		/// <summary>Stops the server stand-in, lets change edit its data folder, and starts it again on the same port.</summary>
		public void ChangeServer(Action<string> change)
		{
			using (Process server = Process.GetProcessById(int.Parse(serverPid)))
			{
				server.Kill();
				server.WaitForExit();
			}
			change(ServerData);
			serverPid = StartServer();
		}

		/// <summary>One start of the player: the lines typed, then the end of input; returns all it printed. A script exception (a "!" line) fails the test.</summary>
		public string Play(params string[] lines)
		{
			string output = Start("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll"), string.Join("\n", lines) + "\n");
			Assert.DoesNotMatch("(?m)^! ", output);
			return output;
		}

		/// <summary>The screens printed: the first at start, then one after each command.</summary>
		public static string[] Screens(string output)
		{
			return output.Split("\n\n");
		}

		string Start(string file, string args, string input)
		{
			ProcessStartInfo info = new ProcessStartInfo(file, args);
			info.WorkingDirectory = GameScene.Root;
			info.RedirectStandardInput = true;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			info.Environment["GAME_SERVER_BASE"] = "http://127.0.0.1:" + port;
			info.Environment["GAME_SAVE_DIR"] = Saves;
			using (Process p = Process.Start(info))
			{
				p.ErrorDataReceived += (s, e) => { };
				p.BeginErrorReadLine();
				if (input != null)
				{
					p.StandardInput.Write(input);
				}
				p.StandardInput.Close();
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return output;
			}
		}

		public void Dispose()
		{
			Process.Start("kill", serverPid).WaitForExit();
			Directory.Delete(dir, true);
		}
	}
}
