using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Game state is static (PlayerData.Me, the tables, the panels' Me, the working directory): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// The project root as working directory, a fresh save folder and a fresh PlayerData; Boot also
	/// builds the main scene as the player does. Dispose puts the working directory and save folder back.
	/// </summary>
	public sealed class GameScene : IDisposable
	{
		public static readonly string Root = FindRoot();
		readonly string cwd = Directory.GetCurrentDirectory();
		readonly string saves = Host.PersistentDataPath;
		public readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));

		public GameScene()
		{
			Directory.SetCurrentDirectory(Root);
			Host.PersistentDataPath = SaveDir;
			typeof(PlayerData).GetField("ms_me", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		public static GameScene Boot(float seconds = 0.5f)
		{
			GameScene scene = new GameScene();
			Player.Scene.Build();
			Host.Run(seconds);
			return scene;
		}

		/// <summary>
		/// A booted scene with a new game on the home screen: hero 1 made and the game created as the
		/// end of the opening story makes them (StoryPanel: Hero.CreateHero, EnterGameModule.CreateGame).
		/// </summary>
		public static GameScene NewGame()
		{
			return NewGame(false);
		}

		/// <summary>
		/// The same, in a game whose opening guide is over (a save past guide step 54): the guide no
		/// longer takes the home screen's clicks.
		/// </summary>
		public static GameScene NewGamePastGuide()
		{
			return NewGame(true);
		}

		static GameScene NewGame(bool pastGuide)
		{
			GameScene scene = Boot();
			if (pastGuide)
			{
				PlayerData.Me.GetexplorationSchedule().GuideID = 55;
			}
			Hero.CreateHero(1, "Survivor");
			EnterGameModule.CreateGame();
			Host.Run(1f);
			return scene;
		}

		/// <summary>From the home screen out to the world map, through the home's exit.</summary>
		public static Player.Commands OnTheWorldMap()
		{
			Player.Commands c = new Player.Commands();
			c.Run("click HomeFunctionPanel/FunctionBtn/Export");
			Assert.Contains("\nWorldMapPanel\n", "\n" + c.Run("click ExitPanel/True"));
			return c;
		}

		/// <summary>What a quit saves, then a continue of that slot, as ReadSavePanel continues it.</summary>
		public static void SaveAndContinue()
		{
			PlayerData.Me.Save(1);
			typeof(PlayerData).GetField("ms_me", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			PlayerData.Me.LoadFile();
			PlayerData.Me.Load(1);
			EnterGameModule.ContinueGame();
			Host.Run(1f);
		}

		/// <summary>A panel's lines on a printed screen (the panel open, or the test fails).</summary>
		public static string Panel(string screen, string name)
		{
			int at = ("\n" + screen).IndexOf("\n" + name + "\n");
			Assert.True(at >= 0, name + " is not open:\n" + screen);
			string rest = screen.Substring(at + name.Length + 1);
			int end = rest.Split('\n').TakeWhile(l => l.Length == 0 || l.StartsWith(" ")).Sum(l => l.Length + 1);
			return rest.Substring(0, Math.Min(end, rest.Length));
		}

		/// <summary>The hint that the game's own check answers with.</summary>
		public static void Refused(string screen, string words)
		{
			Assert.Contains("Text: \"" + words + "\"", Panel(screen, "GameHintPanel"));
		}

		/// <summary>The first line of a screen that starts (after its indent) with start.</summary>
		public static string Line(string screen, string start)
		{
			return screen.Split('\n').First(l => l.TrimStart().StartsWith(start)).Trim();
		}

		/// <summary>Puts num of an item straight into the bag.</summary>
		public static void Give(int type, int id, int num)
		{
			BackpackModule.PutInBackpack(PropModule.CreatProp(type, id, num));
		}

		static string FindRoot()
		{
			DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
			while (!File.Exists(Path.Combine(dir.FullName, "src", "Game.csproj")))
			{
				dir = dir.Parent;
			}
			return dir.FullName;
		}

		public void Dispose()
		{
			Directory.SetCurrentDirectory(cwd);
			Host.PersistentDataPath = saves;
			if (Directory.Exists(SaveDir))
			{
				Directory.Delete(SaveDir, true);
			}
		}
	}
}
