using System;
using System.IO;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// dotnet run --project player, from the project's root: builds the scene, runs its first frames,
	/// prints the screen, then reads one command a line from standard input until its end or quit.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (!Directory.Exists(Path.Combine("Assets", "Resources", "UIPanel")) || !Directory.Exists(Path.Combine("Assets", "StreamingAssets", "tab")))
			{
				Console.Error.WriteLine("Run from the project's root (Assets/Resources/UIPanel and the packed tables in Assets/StreamingAssets/tab).");
				return 1;
			}
			// FtpTest names a fixed address; unless FTP_SERVER says otherwise, it goes to this machine.
			if (Environment.GetEnvironmentVariable("FTP_SERVER") == null)
			{
				Environment.SetEnvironmentVariable("FTP_SERVER", "127.0.0.1:2121");
			}
			Scene.Build();
			Commands commands = new Commands();
			Console.WriteLine(commands.Run("screen"));
			string line;
			while (!commands.HasQuit && (line = Console.ReadLine()) != null)
			{
				string answer = commands.Run(line);
				if (answer.Length > 0)
				{
					Console.WriteLine(answer);
				}
			}
			return 0;
		}
	}
}
