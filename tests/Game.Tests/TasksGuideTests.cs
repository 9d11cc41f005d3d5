using System.Reflection;
using UnityEngine;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
	/// <summary>
	/// Tasks and their rewards, the start screen's achievements, the features that open as scenes are
	/// cleared, and the opening guide played from a new game to its end.
	/// </summary>
	public class TasksGuideTests
	{
		const string Task = "AchievementPanel/Scroll View/Viewport/Content/";

		// Saves the slot, forgets the game and continues it as the slot list does.
		static void QuitAndContinue()
		{
			PlayerData.Me.Save(1);
			PlayerData.Me.SaveFile();
			typeof(PlayerData).GetField("ms_me", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			PlayerData.Me.LoadFile();
			PlayerData.Me.Load(1);
			EnterGameModule.ContinueGame();
			Host.Run(1f);
		}

		static void Play(Player.Commands c, params string[] lines)
		{
			foreach (string line in lines)
			{
				c.Run(line);
			}
		}

		// A recipe made n times at the home building whose list button is given.
		static void Make(Player.Commands c, string building, string panel, int recipe, int n)
		{
			c.Run("click HomeFunctionPanel/Image/BuildList/" + building + "/Image");
			c.Run("click " + panel + "/Center/Left/Scroll View/Viewport/Content/" + recipe);
			for (int i = 0; i < n; i++)
			{
				c.Run("click " + panel + "/Center/Right/Button");
			}
			c.Run("click " + panel + "/Ret");
		}

		[Fact]
		public void EachStagesTasksAreDoneByPlayScoredAndTheirRewardsTakenOnceAndKept()
		{
			using (GameScene.NewGamePastGuide())
			{
				// The gear that the start screen's welcome (start-game row 18001) hands to each game.
				Give(102, 18001, 1);
				Give(102, 18002, 1);
				Player.Commands c = new Player.Commands();
				int gold = PlayerData.Me.GetHero().Gold;
				string list = c.Run("click MainPanel/RightDown/Achievement");
				Assert.Contains("Title: \"First steps\"\n  Progress: \"0/2\"", list);
				// A task under way offers its walkthrough and no reward.
				Assert.StartsWith("? nothing active", c.Run("click " + Task + "4/Get"));
				Assert.Contains("Enter a scene from the world map", c.Run("click " + Task + "101/Tips"));
				c.Run("click TaskMethodPanel/True");
				// The next stage stays shut while this one is under way.
				Assert.Contains("Title: \"First steps\"", c.Run("click AchievementPanel/Next"));
				c.Run("click AchievementPanel/Ret");

				// Planks and herbs from the workbench: the bed's upgrade (task 4) asks for a rating.
				Make(c, "2_1002", "DrugHousePanel", 16010, 13);
				Make(c, "2_1002", "DrugHousePanel", 16011, 6);
				c.Run("click HomeFunctionPanel/Image/BuildList/0_1000/Image");
				Assert.Contains("Desc: \"Do you like this game?", Panel(c.Run("click SleepPanel/Top/Button"), "EvaluatePanel"));
				Play(c, "click EvaluatePanel/False", "click SleepPanel/Ret");

				// Out to the camp, whose supplies are searched to the end: the stage is cleared and scored.
				Play(c, "click HomeFunctionPanel/FunctionBtn/Export", "click ExitPanel/True", "click WorldMapPanel/Fog/1",
					"click ChapterSceneListPanel/SceneList/Viewport/Content/1001/Button", "click SceneInfoPanel/Button", "wait 14",
					"click SceneInfoPanel/Button", "click SceneMapPanel/Image/MonsterList/9_50000/0/Image");
				string scored = c.Run("click OtherEventPanel/Fight");
				Assert.Contains("TaskChallengePanel\n  Title: \"Stage cleared\"\n  1: \"Stage: First steps\"\n  2: \"Result: in time\"", scored);
				int score = PlayerData.Me.GetexplorationSchedule().TaskTips1Integral;
				Assert.True(score > 0);
				Assert.Equal(score, PlayerData.Me.GetGAchievement().TaskTips1Integral);
				Assert.Contains("Chapter1\n    Name: \"First steps\"\n    Num: \"" + score + "\"", c.Run("click TaskChallengePanel/InfoBtn"));
				Play(c, "click MyIntegralPanel/True", "click TaskChallengePanel/True", "click OtherEventPanel/Ret");

				Assert.Contains("Achievement [button]\n      Text: \"Achievements\"\n      Image\n", c.Run("screen"));
				Play(c, "click MainPanel/RightDown/Achievement", "click " + Task + "101/Get");
				Assert.Contains("Finish", c.Run("click " + Task + "4/Get"));
				Assert.Equal(gold + 100, PlayerData.Me.GetHero().Gold);
				// Stage two's task is not done: no reward to take, and its walkthrough wants an ad.
				string two = c.Run("click AchievementPanel/Next");
				Assert.Contains("201\n          Desc: \"Make a bandage\"\n          Reward: \"Gold*30\"\n          Tips [button]", two);
				Assert.Contains("\nTaskAdPanel\n", c.Run("click " + Task + "201/Tips"));
				Play(c, "click TaskAdPanel/Ret", "click AchievementPanel/Ret");

				// Home, where the drug house makes a bandage of two herbs; the world map has no workshop yet.
				c.Run("click SceneMapPanel/FunctionBtn/Export");
				Assert.DoesNotContain("ProcessBuild", Panel(c.Run("click ExitPanel/True"), "WorldMapPanel"));
				Play(c, "click WorldMapPanel/Home", "click SceneInfoPanel/Button", "wait 14", "click SceneInfoPanel/Button",
					"click HomeFunctionPanel/Image/BuildList/1_1001/Image");
				Assert.Contains("1: \"Stage: Stage two\"", c.Run("click DrugHousePanel/Center/Right/Button"));
				Play(c, "click TaskChallengePanel/True", "click DrugHousePanel/Ret", "click MainPanel/RightDown/Achievement");
				c.Run("click " + Task + "201/Get");
				Assert.Equal(gold + 130, PlayerData.Me.GetHero().Gold);
				Assert.Contains("Finish", c.Run("click " + Task + "201/Get"));
				Assert.Equal(gold + 130, PlayerData.Me.GetHero().Gold);

				// Stage three: a stone axe from the smithy, then the workbench's upgrade (task 314).
				string three = c.Run("click AchievementPanel/Next");
				Assert.Contains("Title: \"Stage three\"\n  Progress: \"0/2\"", three);
				Assert.Contains("314\n          Desc: \"Upgrade the workbench\"\n          Reward: \"Gold*40\"\n          Tips [button]", three);
				Assert.StartsWith("? nothing active", c.Run("click " + Task + "301/Get"));
				c.Run("click AchievementPanel/Ret");
				Make(c, "4_1004", "SmithyPanel", 16018, 1);
				Assert.Equal(2, PlayerData.Me.GetTaskbarDic()["301"].FinishState);
				c.Run("click HomeFunctionPanel/Image/BuildList/2_1002/Image");
				Assert.Contains("1: \"Stage: Stage three\"", c.Run("click DrugHousePanel/Top/Button"));
				Play(c, "click TaskChallengePanel/True", "click DrugHousePanel/Ret");

				// Stage four in the workshop, which the world map now shows: every pair of planks burnt to
				// charcoal (one more is refused), then gear melted with it and a spear forged.
				Assert.Contains("  ProcessBuild [button]", Panel(OnTheWorldMap().Run("screen"), "WorldMapPanel"));
				Play(c, "click WorldMapPanel/ProcessBuild", "click IntoProcessBuildPanel/True", "click ProcessingPanel/0/Left/Scroll View/Viewport/Content/23001",
					"click ProcessingPanel/ProcessInfoUI/SetNum/Max", "click ProcessingPanel/ProcessInfoUI/Button",
					"click ProcessingPanel/0/Left/Scroll View/Viewport/Content/23001");
				Refused(c.Run("click ProcessingPanel/ProcessInfoUI/Button"), "Not enough materials");
				Play(c, "click ProcessingPanel/ProcessInfoUI/Ret", "wait 31",
					"click ProcessingPanel/Tips/1", "click ProcessingPanel/1/MeltingFurnace", "click MeltingFurnacePanel/Button/AddFuel",
					"click MeltingFurnacePanel/Button/AddEquip", "click MeltingFurnacePanel/AddEquipUI/Scroll View/Viewport/Content/0",
					"click MeltingFurnacePanel/AddEquipUI/Scroll View/Viewport/Content/1", "click MeltingFurnacePanel/AddEquipUI/Button",
					"click MeltingFurnacePanel/Button/GoTo", "click AnvilPanel/Left/Viewport/Content/18001/Image");
				Assert.Contains("1: \"Stage: Stage four\"", c.Run("click AnvilPanel/Button/Make"));
				Play(c, "click TaskChallengePanel/True", "click AnvilPanel/Ret", "click ProcessingPanel/Ret", "click MainPanel/RightDown/Achievement");
				Play(c, "click " + Task + "301/Get", "click " + Task + "314/Get", "click AchievementPanel/Next", "click " + Task + "401/Get");
				Assert.Contains("402\n          Desc: \"Forge a spear at the anvil\"\n          Reward: \"Gold*50\"\n          Finish",
					c.Run("click " + Task + "402/Get"));
				Assert.Equal(gold + 310, PlayerData.Me.GetHero().Gold);

				QuitAndContinue();
				foreach (string task in new[] { "101", "4", "201", "301", "314", "401", "402" })
				{
					Assert.Equal(3, PlayerData.Me.GetTaskbarDic()[task].FinishState);
				}
				ExplorationSchedule es = PlayerData.Me.GetexplorationSchedule();
				Assert.Equal(score, es.TaskTips1Integral);
				Assert.True(es.TaskTips2Integral > 0 && es.TaskTips3Integral > 0 && es.TaskTips4Integral > 0);
				Assert.Empty(Host.Errors);
			}
		}

		// The clicks of one guide step, each after the hand has reached its target.
		static string Steps(Player.Commands c, params string[] lines)
		{
			string screen = null;
			foreach (string line in lines)
			{
				c.Run("wait 1");
				screen = c.Run(line);
			}
			return screen;
		}

		[Fact]
		public void TheStartScreensAchievementsShowProgressAndHandOutOnlyWhatIsReached()
		{
			const string List = "GameAchievementPanel/AchievementList/Viewport/Content/";
			using (GameScene.Boot())
			{
				Player.Commands c = new Player.Commands();
				// The server's time as its answer sets it (the start screen counts the days played by it).
				PlayerData.Me.GetTimeSystem().RealTime = 20000 * 86400.0;
				PlayerData.Me.GetTimeSystem().IntoGameTime = Time.time;
				LoadPanel.AddPanel("StartUIPanel");
				Host.Run(0.5f);
				string shown = c.Run("click StartUIPanel/StartUI/Achievement");
				Assert.Contains("1 [button]\n          Icon\n          Name: \"Survivor: \"\n          Progress: \"0/1\"", shown);
				Assert.Contains("Name: \"Regular: \"\n          Progress: \"1/7\"", shown);
				// Played on one day: the welcome is reached and handed out, the week's reward is not.
				string kind = c.Run("click " + List + "4");
				Assert.Contains("18001\n            Icon\n            Name: \"Welcome: \"\n            Progress: \"1/1\"", kind);
				Assert.Contains("FinishTags\n          12\n", kind);
				Assert.DoesNotContain("Gold*100\"\n            Slider\n              Image\n            FinishTags", kind);
				Assert.Equal(5, BackpackModule.GetPropNum(100, 1));
				Assert.Equal(0, PlayerData.Me.GetHero().Gold);
				c.Run("click GameAchievementPanel/AchievementTypeList/Ret");
				c.Run("click GameAchievementPanel/Button");
				LoadPanel.ClosePanel("StartUIPanel");

				// A game lived past its first day; the days are kept in the file the start screen reads.
				PlayerData.Me.GetWorldInfo().TheWorldTimeLong = 24 * 3600 - 30;
				Hero.CreateHero(1, "Survivor");
				EnterGameModule.CreateGame();
				Host.Run(2f);
				QuitAndContinue();
				Assert.Equal((1, 1), (PlayerData.Me.GetGAchievement().SurvivalDays, PlayerData.Me.GetGAchievement().Cumulative));
				LoadPanel.AddPanel("GameAchievementPanel");
				Assert.Contains("Name: \"Old hand: \"\n          Progress: \"1/3\"", c.Run("wait 1"));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void ClearingTheCampOpensTheArtifactsTheWorldBossAndTheLostLandWhoseIconsStay()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = new Player.Commands();
				Assert.DoesNotContain("LostLand [button]", c.Run("screen"));
				foreach (string line in new[] { "click HomeFunctionPanel/FunctionBtn/Export", "click ExitPanel/True", "click WorldMapPanel/Fog/1",
					"click ChapterSceneListPanel/SceneList/Viewport/Content/1001/Button", "click SceneInfoPanel/Button", "wait 14",
					"click SceneInfoPanel/Button", "click SceneMapPanel/Image/MonsterList/9_50000/0/Image", "click OtherEventPanel/Fight",
					"click OtherEventPanel/Ret", "click SceneMapPanel/FunctionBtn/Export" })
				{
					c.Run(line);
				}
				c.Run("click ExitPanel/True");
				Assert.Contains("Desc: \"Artifacts are open", c.Run("wait 1"));
				c.Run("click FunctionpenHintPanel/True");
				Assert.Contains("FunctionIconMovePanel\n  Icon\n", c.Run("screen"));
				Assert.Contains("    Artifact [button]", c.Run("wait 1"));
				c.Run("click FunctionpenHintPanel/True");
				string next = c.Run("wait 1");
				Assert.Contains("    BossOfWorld [button]", next);
				Assert.Contains("Title: \"Newly open\"\n  Icon\n  Desc: \"The lost land is open", next);
				c.Run("click FunctionpenHintPanel/Ret");
				Assert.Contains("    LostLand [button]\n      Text: \"Lost land\"", c.Run("wait 1"));
				Assert.Equal(new[] { 2, 3, 1 }, PlayerData.Me.GetexplorationSchedule().OpenFunctionList);

				QuitAndContinue();
				string kept = c.Run("screen");
				Assert.Contains("    LostLand [button]", kept);
				Assert.Contains("    Artifact [button]", kept);
				Assert.DoesNotContain("FunctionpenHintPanel", c.Run("wait 1"));
				Assert.Empty(Host.Errors);
			}
		}

		// The opening guide's targets, from the story's end to its last step, each clicked once the
		// guide's hand has reached it; the feature-unlock hint that clearing the camp brings is taken
		// on the world map. Walks take their time on the way.
		static readonly string[] GuideClicks =
		{
			"HomeGuideHintPanel/True", "MainPanel/UpLeft/Guide_2", "MainPanel/UpRight/Guide_3", "MainPanel/RightDown/Guide_4",
			"HomeFunctionPanel/FunctionBtn/Export", "ExitPanel/True", "WorldMapPanel/Fog/1",
			"ChapterSceneListPanel/SceneList/Viewport/Content/1001/Button", "SceneInfoPanel/Button", "wait 14", "SceneInfoPanel/Button",
			"SceneMapPanel/Image/MonsterList/9_50000/2/Image", "OtherEventPanel/Fight", "OtherEventPanel/Ret",
			"MainPanel/RightDown/Bag", "PlayerInfoPanel/Content/BG/1/Right/3/Scroll View/Viewport/Content/PropList(Clone)/12/Image",
			"PropInfoPanel/Use", "PlayerInfoPanel/Content/Ret", "SceneMapPanel/Image/MonsterList/14_20002/2/Image", "wait 6",
			"OtherEventPanel/Guide_15", "OtherEventPanel/Ret", "SceneMapPanel/FunctionBtn/Export", "ExitPanel/True",
			"FunctionpenHintPanel/True", "wait 1", "FunctionpenHintPanel/True", "wait 1", "FunctionpenHintPanel/True",
			"WorldMapPanel/Home", "SceneInfoPanel/Button", "wait 14", "SceneInfoPanel/Button",
			"HomeFunctionPanel/Image/BuildList/0_1000/Image", "SleepPanel/Top/Button", "EvaluatePanel/False", "TaskChallengePanel/True",
			"SleepPanel/Ret",
			"HomeFunctionPanel/Image/BuildList/2_1002/Image", "DrugHousePanel/Top/Matrial/ClickScope", "DrugHousePanel/Ret",
			"MainPanel/RightDown/Achievement", "AchievementPanel/Scroll View/Viewport/Content/101/Get", "AchievementPanel/Ret",
			"HomeFunctionPanel/FunctionBtn/Export", "ExitPanel/True", "WorldMapPanel/Fog/1",
			"ChapterSceneListPanel/SceneList/Viewport/Content/1001/Button", "SceneInfoPanel/Button", "wait 14", "SceneInfoPanel/Button",
			"SceneMapPanel/FunctionBtn/SceneInfo", "SceneInfoPanel/Guild_42", "SceneInfoPanel/Guild_43", "SceneInfoPanel/Button",
			"SceneMapPanel/Image/MonsterList/13_50004/0/Image", "OtherEventPanel/Ret",
			"SceneMapPanel/Image/MonsterList/11_50002/0/Image", "OtherEventPanel/Ret",
			"SceneMapPanel/FunctionBtn/SceneInfo", "SceneInfoPanel/Button", "SceneMapPanel/FunctionBtn/Export", "ExitPanel/True",
			"WorldMapPanel/Fog/1", "ChapterSceneListPanel/SceneList/Viewport/Content/1002/Button",
		};

		static string[] Guided()
		{
			System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>(PlayerRun.SignIn);
			lines.AddRange(PlayerRun.NewGame);
			foreach (string click in GuideClicks)
			{
				lines.Add(click.StartsWith("wait") ? click : "wait 1");
				if (!click.StartsWith("wait"))
				{
					lines.Add("click " + click);
				}
			}
			lines.Add("quit");
			return lines.ToArray();
		}

		[Fact]
		public void TheOpeningGuidePlaysFromANewGameToItsEndAndALaterGameMayPassIt()
		{
			using (PlayerRun run = new PlayerRun())
			{
				string[] lines = Guided();
				string[] screens = PlayerRun.Screens(run.Play(lines));
				int bag = System.Array.IndexOf(lines, "click MainPanel/RightDown/Bag") + 1;
				Assert.Contains("Text: \"Tap the hatchet you found.\"", screens[bag + 1]);
				int open = System.Array.IndexOf(lines, "click FunctionpenHintPanel/True") + 1;
				Assert.Contains("Desc: \"Artifacts are open", screens[open - 1]);
				Assert.Contains("Desc: \"The lost land is open", screens[System.Array.LastIndexOf(lines, "click FunctionpenHintPanel/True")]);
				// The bed's upgrade finishes task 4, which asks for a rating, and with it the first stage.
				int bed = System.Array.IndexOf(lines, "click SleepPanel/Top/Button") + 1;
				Assert.Contains("\nEvaluatePanel\n", screens[bed]);
				Assert.Contains("1: \"Stage: First steps\"", screens[bed]);
				int claim = System.Array.IndexOf(lines, "click AchievementPanel/Scroll View/Viewport/Content/101/Get") + 1;
				Assert.Contains("Title: \"First steps\"\n  Progress: \"2/2\"", screens[claim]);
				Assert.Contains("101\n          Desc: \"Clear an event in a scene\"\n          Reward: \"Gold*50\"\n          Finish", screens[claim]);
				string end = screens[lines.Length - 1];
				Assert.DoesNotContain("\nGuidePanel\n", end);
				Assert.Contains("Title: \"Old lighthouse\"", end);

				// Continued: the guide stays over, the opened features keep their buttons and the task
				// its claimed reward.
				string[] again = PlayerRun.Screens(run.Play("wait 3", "click StartUIPanel/StartUI/Start", "click ReadSavePanel/SaveFile/1",
					"click ReadSavePanel/Into", "wait 2", "click MainPanel/RightDown/Achievement"));
				Assert.DoesNotContain("\nGuidePanel\n", again[5]);
				Assert.Contains("    LostLand [button]\n      Text: \"Lost land\"", again[5]);
				Assert.Contains("    Artifact [button]", again[5]);
				Assert.Contains("101\n          Desc: \"Clear an event in a scene\"\n          Reward: \"Gold*50\"\n          Finish", again[6]);

				// A second game's guide offers to be passed, as one finished guide allows.
				System.Collections.Generic.List<string> second = new System.Collections.Generic.List<string>
				{
					"wait 3", "click StartUIPanel/StartUI/Start", "click ReadSavePanel/SaveFile/2", "click ReadSavePanel/Into",
				};
				second.AddRange(System.Linq.Enumerable.Skip(PlayerRun.NewGame, 2));
				second.Add("click GuidePanel/Pass");
				string[] passed = PlayerRun.Screens(run.Play(second.ToArray()));
				Assert.Contains("GuidePanel\n  Hand\n    Image\n  Pass [button]\n    Text: \"Skip\"", passed[second.Count - 1]);
				Assert.DoesNotContain("\nGuidePanel\n", passed[second.Count]);
			}
		}

		[Fact]
		public void TheFirstRaidOnTheYardRunsTheHomeGuideThroughTheTrapsPlacingToItsEnd()
		{
			using (GameScene.NewGamePastGuide())
			{
				Player.Commands c = new Player.Commands();
				// Placed before the raid: a trap and a pet away from it, and a watchtower within reach
				// of the crystal.
				PlayerData.Me.GetDefenseBuildList().Add(new DefenseBuild { ID = 2200, Type = 302, Hp = 100, MaxHp = 100, IsPlace = true, x = 7, y = 22 });
				PlayerData.Me.GetDefenseBuildList().Add(new DefenseBuild { ID = 16030, Type = 300, Hp = 200, MaxHp = 200, IsPlace = true, x = 33, y = 13 });
				PlayerData.Me.GetHomePet().Add(new Pet { ID = 16050, Hp = 80, MaxHp = 80, x = 23, y = 19 });
				c.Run("click HomeFunctionPanel/Image/Function/Defend");
				c.Run("click IntoHomeInvasionHintPanel/True");
				PlayerData.Me.GethomeInvasion().NextHappenTime = "" + PlayerData.Me.GetWorldInfo().TheWorldTimeLong;
				Assert.Contains("Beasts have found your home!", c.Run("wait 2"));
				Assert.Equal(100, PlayerData.Me.GetexplorationSchedule().GuideID);
				Assert.Contains("Pass [button]", c.Run("screen"));

				Steps(c, "click HomeGuideHintPanel/True", "click MainPanel/UpRight/HomeInvasion", "click HomeInvasionHintPanel/Look",
					"click DisplayImagePanel/Ret", "click HomeInvasionHintPanel/True", "drag HomePanel/Image/GuideScope to MainPanel/Guide_103",
					"click HomeBuildPlacePanel/1/Image", "click HomeBuildPlacePanel/1/BuildList/Tips/3",
					"click HomeBuildPlacePanel/1/BuildList/Scroll View/Viewport/Content/2200/Image", "click HomePanel/Image/Guide_107");
				Assert.Equal(110, PlayerData.Me.GetexplorationSchedule().GuideID);
				string placed = Steps(c, "click HomeBuildPlacePanel/1/True");
				Assert.Contains("Here they come!", placed);
				Assert.DoesNotContain("\n! ", placed);
				// The guide's trap stands where its box points, by the crystal.
				DefenseBuild trap = PlayerData.Me.GetDefenseBuildList()[2];
				Assert.Equal((3, 2200, 30, 9), (PlayerData.Me.GetDefenseBuildList().Count, trap.ID, trap.x, trap.y));
				Steps(c, "click HomePanel/Image/InvasionList/0/Image");

				// The wolves meet the guide's trap, the watchtower and the crystal; the guide points at
				// the raid's outcome.
				for (int i = 0; i < 120 && !LoadPanel.PanelIsActive("HomeInvasionHintPanel"); i++)
				{
					Host.Run(1f);
				}
				string outcome = c.Run("screen");
				Assert.Contains("Title: \"Home defended\"", outcome);
				Assert.DoesNotContain("\n! ", outcome);
				Steps(c, "click HomeInvasionHintPanel/True", "click MainPanel/UpRight/HomeInvasion");
				Assert.Equal(114, PlayerData.Me.GetexplorationSchedule().GuideID);
				Assert.DoesNotContain("\nGuidePanel\n", c.Run("wait 1"));
				Assert.Empty(Host.Errors);
			}
		}
	}
}
