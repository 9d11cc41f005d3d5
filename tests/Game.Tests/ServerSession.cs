using System;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The game booted in-process against its own server stand-in (GAME_SERVER_BASE points the
	/// game's requests at it), driven by the player's commands.
	/// </summary>
	public class ServerSession : IDisposable
	{
		public readonly PlayerRun Server = new PlayerRun();
		public readonly GameScene Scene;
		public readonly Player.Commands Commands = new Player.Commands();

		public ServerSession()
		{
			Environment.SetEnvironmentVariable("GAME_SERVER_BASE", Server.Server);
			Scene = GameScene.Boot();
		}

		/// <summary>The lines in turn, each answered without a problem or a script exception; the last screen.</summary>
		public string Run(params string[] lines)
		{
			string screen = string.Empty;
			foreach (string line in lines)
			{
				screen = Commands.Run(line);
				Assert.False(screen.StartsWith("? ") || screen.Contains("\n! "), line + "\n" + screen);
			}
			return screen;
		}

		/// <summary>The channel signs its one local account in, which passes the real-name check.</summary>
		public string SignIn()
		{
			return Run(PlayerRun.SignIn);
		}

		public void Dispose()
		{
			Scene.Dispose();
			Environment.SetEnvironmentVariable("GAME_SERVER_BASE", null);
			Server.Dispose();
		}
	}
}
