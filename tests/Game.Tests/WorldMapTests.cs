using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
	/// <summary>
	/// The world map from the home screen's exit: walking it, its chapters and their scene lists, the
	/// objects placed on it, and the walk kept over a quit and a continue.
	/// </summary>
	public class WorldMapTests
	{
		// A new game whose guide has run to its end (GuidePanel past its last start step), out on
		// the world map through the home screen's exit.
		static Player.Commands OnTheWorldMap()
		{
			PlayerData.Me.GetexplorationSchedule().GuideID = 55;
			LoadPanel.ClosePanel("GuidePanel");
			LoadPanel.ClosePanel("HomeGuideHintPanel");
			Player.Commands c = new Player.Commands();
			c.Run("click HomeFunctionPanel/FunctionBtn/Export");
			Assert.Contains("\nWorldMapPanel\n", "\n" + c.Run("click ExitPanel/True"));
			return c;
		}

		// A first game from the start screen, its opening story, and the guide's first steps: the
		// bars, the home's exit to the world map, the first chapter's first scene, and the walk there.
		static readonly string[] GuidedToTheCamp =
		{
			"wait 3", "click AndroidLoginPanel/PrivacyUI/True", "wait 2",
			"type AuthPanel/NameInputField Zhang San", "type AuthPanel/IdNoInputField 110101199001011237", "click AuthPanel/Button",
			"click StartUIPanel/AgreementUI/True", "click StartUIPanel/StartUI/Start", "click ReadSavePanel/Into", "click SelectPeoplePanel/True",
			"wait 5", "click StoryPanel/Next", "wait 5", "click StoryPanel/Next", "wait 12", "click StoryPanel/Next",
			"wait 5", "click StoryPanel/Next", "wait 5", "click StoryPanel/Next", "wait 10",
			"click HomeGuideHintPanel/True", "wait 1", "click MainPanel/UpLeft/Guide_2", "wait 1", "click MainPanel/UpRight/Guide_3", "wait 1",
			"click MainPanel/RightDown/Guide_4", "wait 1", "click HomeFunctionPanel/FunctionBtn/Export", "wait 1", "click ExitPanel/True", "wait 1",
			"click WorldMapPanel/Fog/1", "wait 1", "click ChapterSceneListPanel/SceneList/Viewport/Content/1001/Button", "wait 1",
			"click SceneInfoPanel/Button", "wait 5", "quit",
		};

		// "Time: \"HH:MM\" [button]" in minutes.
		static int Minutes(string time)
		{
			string[] hm = time.Substring(7, 5).Split(':');
			return int.Parse(hm[0]) * 60 + int.Parse(hm[1]);
		}

		[Fact]
		public void TheGuideLeadsANewGameOutToTheWorldMapAndTheWalkGoesOnAfterAQuit()
		{
			using (PlayerRun run = new PlayerRun())
			{
				string[] first = PlayerRun.Screens(run.Play(GuidedToTheCamp));
				int exit = System.Array.IndexOf(GuidedToTheCamp, "click ExitPanel/True") + 1;
				Assert.Contains("\nWorldMapPanel\n", "\n" + first[exit]);
				Assert.Contains("Name: \"Wrecked camp\"", Panel(first[exit + 2], "ChapterSceneListPanel"));
				Assert.Contains("\nScreenPanel\n", first[first.Length - 2]);
				string time = Line(first[first.Length - 2], "Time:");
				Assert.NotEqual("Time: \"00:00\" [button]", time);

				// Continued: still on the way, with the time it had (the continue's own frames run the
				// clock a minute a second); the rest of the walk (not the
				// whole 12.5 seconds) brings the hero to the camp, and entering it leaves the map.
				string[] again = PlayerRun.Screens(run.Play("wait 3", "click StartUIPanel/StartUI/Start", "click ReadSavePanel/SaveFile/1",
					"click ReadSavePanel/Into", "wait 6", "click SceneInfoPanel/Button"));
				Assert.Contains("\nScreenPanel\n", again[4]);
				Assert.InRange(Minutes(Line(again[4], "Time:")) - Minutes(time), 0, 10);
				Assert.DoesNotContain("SceneInfoPanel", again[4]);
				Assert.Contains("Button [button]\n    Text: \"Enter\"", Panel(again[5], "SceneInfoPanel"));
				Assert.DoesNotContain("WorldMapPanel", again[6]);
			}
		}

		static Vector3 Marker()
		{
			return WorldMapPanel.Me.transform.Find("Player").localPosition;
		}

		[Fact]
		public void TheHeroWalksToAPlaceAndHomeAgainPayingFoodAndVigourForTheWay()
		{
			using (GameScene.NewGame())
			{
				Player.Commands c = OnTheWorldMap();
				HeroInfo hero = PlayerData.Me.GetHero();
				WorldBaseInfo world = PlayerData.Me.GetWorldInfo();
				Assert.Equal(100, hero.MoveState.MapID);
				double food = hero.Food, vigor = hero.Vigor;
				long start = world.TheWorldTimeLong;

				c.Run("click WorldMapPanel/Fog/1");
				string info = Panel(c.Run("click ChapterSceneListPanel/SceneList/Viewport/Content/1001/Button"), "SceneInfoPanel");
				Assert.Contains("Title: \"Wrecked camp\"", info);
				Assert.Contains("Distation\n    Desc: \"5.0km\"", info);
				Assert.Contains("Button [button]\n    Text: \"Go\"", info);
				Assert.Contains("\nScreenPanel\n", c.Run("click SceneInfoPanel/Button"));
				c.Run("wait 5");
				// Half way there (250 map units at 20 a second), the way not paid yet.
				Assert.True(hero.MoveState.IsMoving);
				Assert.InRange(Marker().x, -200f + 1, -1f);
				Assert.Equal(food, hero.Food);

				info = Panel(c.Run("wait 9"), "SceneInfoPanel");
				Assert.Contains("Button [button]\n    Text: \"Enter\"", info);
				Assert.Equal(1001, hero.MoveState.StartPlaceID);
				Assert.Equal(new Vector3(-200, 150), Marker());
				// reduce * distance * distance_para / 1000 = 5 * 250 * 2 / 1000, cut to 2.
				Assert.Equal(food - 2, hero.Food);
				Assert.Equal(vigor - 2, hero.Vigor);
				Assert.InRange(world.TheWorldTimeLong - start, 13 * 60, 18 * 60);

				c.Run("click SceneInfoPanel/Ret");
				info = Panel(c.Run("click WorldMapPanel/Home"), "SceneInfoPanel");
				Assert.Contains("Title: \"Home\"", info);
				Assert.DoesNotContain("PassCondition", info);
				c.Run("click SceneInfoPanel/Button");
				Assert.Contains("Text: \"Enter\"", Panel(c.Run("wait 14"), "SceneInfoPanel"));
				Assert.Equal(new Vector3(0, 0), Marker());
				string home = c.Run("click SceneInfoPanel/Button");
				Assert.Contains("\nHomeFunctionPanel\n", "\n" + home);
				Assert.DoesNotContain("WorldMapPanel", home);
				Assert.Equal(1000, hero.MoveState.MapID);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void ChaptersOpenOnlyWithTheirConditionsMetAndListTheirScenesInTurn()
		{
			using (GameScene.NewGame())
			{
				Player.Commands c = OnTheWorldMap();
				HeroInfo hero = PlayerData.Me.GetHero();
				ExplorationSchedule es = PlayerData.Me.GetexplorationSchedule();

				Assert.Contains("Title: \"Chapter 3: The storm gate\"", Panel(c.Run("click WorldMapPanel/Fog/3"), "ChapterDescPanel"));
				c.Run("click ChapterDescPanel/Button");
				string open = Panel(c.Run("click WorldMapPanel/Fog/2"), "ChapterOpenPanel");
				Assert.Contains("<color=#ab0e0e>Clear the Old lighthouse (not done)</color>", open);
				Assert.Contains("Name: \"Raft\"\n      Num: \"<color=#ab0e0e>0/1</color>\"", open);
				string refused = c.Run("click ChapterOpenPanel/Open");
				foreach (string words in new[] { "Not enough materials", "The conditions are not met yet.", "It is not time yet." })
				{
					Assert.Contains("Text: \"" + words + "\"", Panel(refused, "GameHintPanel"));
				}
				Assert.DoesNotContain("ConfirmedPanel", refused);
				c.Run("click ChapterOpenPanel/Cancel");

				// A raft in the bag, the lighthouse cleared, half a day gone.
				DropModule.AddDropProp(1, 10067, 1);
				es.PassSceneID.Add(1002);
				PlayerData.Me.GetWorldInfo().TheWorldTimeLong += 43200;
				c.Run("click WorldMapPanel/Fog/2");
				Assert.Contains("Desc: \"Open this chapter now?\"", Panel(c.Run("click ChapterOpenPanel/Open"), "ChapterOpenPanel"));
				Assert.Contains("Title: \"Chapter 1: The shore: the end\"", Panel(c.Run("click ChapterOpenPanel/ConfirmedPanel/True"), "ChapterScenarioPanel"));
				Assert.Contains("Title: \"Chapter 2: The island: the beginning\"", Panel(c.Run("click ChapterScenarioPanel/Button"), "ChapterScenarioPanel"));
				Assert.Equal(1, hero.NowOpenChapterID);
				c.Run("click ChapterScenarioPanel/Button");
				Assert.Equal(2, hero.NowOpenChapterID);
				Assert.True(WorldMapPanel.Me.transform.Find("Fog/2").GetComponent<Image>().color.a < 0.1f);
				Assert.Contains("Title: \"Chapter 2: The island\"", Panel(c.Run("click WorldMapPanel/Fog/2"), "ChapterSceneListPanel"));
				c.Run("click ChapterSceneListPanel/Ret");

				// Chapter 1: the camp, the lighthouse held back until the camp is cleared, and the surveyor's
				// hut until the lighthouse is.
				es.PassSceneID.Remove(1002);
				string list = Panel(c.Run("click WorldMapPanel/Fog/1"), "ChapterSceneListPanel");
				Assert.Contains("Name: \"Wrecked camp\"", list);
				Assert.Contains("Desc: \"Clear Wrecked camp to open the next place.\"", list);
				Assert.DoesNotContain("Old lighthouse", list);
				Transform content = ChapterSceneListPanel.Me.transform.Find("SceneList/Viewport/Content");
				Host.Click(content.GetChild(1).gameObject);
				Assert.Contains("Text: \"This place is not open yet.\"", c.Run("screen"));
				Assert.Contains("<color=#ab0e0e>1、Search the camp (not done)</color>",
					Panel(c.Run("click ChapterSceneListPanel/SceneList/Viewport/Content/1001/PassCondition"), "PassConditionHintPanel"));
				c.Run("click PassConditionHintPanel/Button");
				c.Run("click ChapterSceneListPanel/Ret");
				es.PassSceneID.Add(1001);
				list = Panel(c.Run("click WorldMapPanel/Fog/1"), "ChapterSceneListPanel");
				Assert.Contains("Name: \"Old lighthouse\"", list);
				Assert.Contains("Desc: \"Clear Old lighthouse to open the next place.\"", list);
				Assert.DoesNotContain("Surveyor's hut", list);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void EachMapObjectShowsWhenItsStoryAllowsAndOpensItsPanel()
		{
			using (GameScene.NewGame())
			{
				Player.Commands c = OnTheWorldMap();
				ExplorationSchedule es = PlayerData.Me.GetexplorationSchedule();
				HeroInfo hero = PlayerData.Me.GetHero();
				string map = Panel(c.Run("screen"), "WorldMapPanel");
				Assert.Contains("Island1 [button]", map);
				Assert.DoesNotContain("1000 [button]", map);
				Assert.DoesNotContain("Boss", map);

				// The lizard, once summoned: its card, its attributes, the walk there and the fight.
				es.IsShowButterfly = es.LizardManIsShow = true;
				c.Run("screen");
				string boss = Panel(c.Run("click WorldMapPanel/MapElement/PlayTips_1/1000"), "BossInfoPanel");
				Assert.Contains("Title: \"Giant lizard\"", boss);
				Assert.Contains("Button [button]\n    Text: \"Go\"", boss);
				Assert.Contains("1: \"Health: 80\"", Panel(c.Run("click BossInfoPanel/LookAttrib"), "MonsterInfoPanel"));
				c.Run("click MonsterInfoPanel/True");
				c.Run("click BossInfoPanel/Button");
				Assert.Contains("Text: \"Challenge\"", Panel(c.Run("wait 17"), "BossInfoPanel"));
				Assert.Equal(-1000, hero.MoveState.StartPlaceID);
				Assert.Contains("Name: \"Giant lizard\"", Panel(c.Run("click BossInfoPanel/Button"), "SkillSetPanel"));
				c.Run("click SkillSetPanel/Ret");
				c.Run("click BossInfoPanel/Ret");

				// Chapter 2's warden behind the opened code door, and the hermit by the lit stones.
				es.IsOpenCodeDoor = true;
				c.Run("screen");
				string warden = Panel(c.Run("click WorldMapPanel/Boss/1012"), "Chapter2BossInfoPanel");
				Assert.Contains("Hint: \"The warden lets no one through the code door.\"", warden);
				Assert.DoesNotContain("AttribBtn", warden);
				Assert.Contains("Name: \"Gate warden\"", Panel(c.Run("click Chapter2BossInfoPanel/Fight"), "SkillSetPanel"));
				c.Run("click SkillSetPanel/Ret");
				c.Run("click Chapter2BossInfoPanel/Ret");
				es.IsActivateStoneDesk_1 = es.IsActivateStoneDesk_2 = es.IsActivateStoneDesk_3 = true;
				c.Run("screen");
				Assert.Contains("So someone has found me at last.", Panel(c.Run("click WorldMapPanel/Boss/1015"), "Chapter2OldManPanel"));
				Assert.Contains("Desc: \"An old man who has lived alone on the far isle for years.\"", Panel(c.Run("click Chapter2OldManPanel/True"), "Chapter2OldManPanel"));
				Assert.True(es.IsHaveTalkWithOldMan);
				c.Run("click Chapter2OldManPanel/Ret");

				// The misty isle: fogged in, then crossed by raft, then its arrival hint.
				Assert.Contains("Thick fog hides the isle.", Panel(c.Run("click WorldMapPanel/Island1"), "Chapter2IslandPanel"));
				c.Run("click Chapter2IslandPanel/1/Ret");
				es.KillBossID.Add(1013);
				c.Run("click WorldMapPanel/Island1");
				Assert.Contains("Text: \"You need a raft to cross the water.\"", Panel(c.Run("click Chapter2IslandPanel/1/True"), "GameHintPanel"));
				DropModule.AddDropProp(1, 10067, 1);
				c.Run("click Chapter2IslandPanel/1/True");
				Assert.Contains("You stand on the isle.", Panel(c.Run("wait 35"), "Chapter2IslandPanel"));
				Assert.True(es.IsArriveIsland_1);
				c.Run("click Chapter2IslandPanel/1/True");
				PlayerData.Me.GetMonsterCrypt().Lv = 30;
				Assert.Contains("A detector could tell you more.", Panel(c.Run("click WorldMapPanel/Island1"), "IslandArriveHintPanel"));
				c.Run("click IslandArriveHintPanel/Button");

				// The time workshop's lift, locked: the walk to it opens its door.
				es.IsFinishJigsaw = true;
				c.Run("screen");
				Assert.Contains("Title: \"Unknown lift\"", Panel(c.Run("click WorldMapPanel/StrengthenBuild/2"), "IntoLockStrengthPanel"));
				c.Run("click IntoLockStrengthPanel/True");
				Assert.Contains("\nOpenDoorPanel\n", c.Run("wait 22"));
				Assert.Equal(-21, hero.MoveState.StartPlaceID);
				c.Run("click OpenDoorPanel/Ret");

				// The sun altar: three hidden elements bound with rope, then the altar's drop.
				es.KillBossID.Add(1011);
				es.Prop_1_IsLock = true;
				c.Run("screen");
				Assert.Contains("State: \"State: bound\"", Panel(c.Run("click WorldMapPanel/MapElement/PlayTips_3/HiddenElement/1"), "HiddenElementPanel"));
				c.Run("click HiddenElementPanel/Button");
				// An element not yet bound shows only in the sun's beam by day; its click is the map's own handler.
				Transform hidden = WorldMapPanel.Me.transform.Find("MapElement/PlayTips_3/HiddenElement");
				WorldMapPanel.Me.OnClickHiddenElement(hidden.Find("2").gameObject);
				c.Run("screen");
				Assert.Contains("Text: \"Not enough materials\"", Panel(c.Run("click HiddenElementPanel/Button"), "GameHintPanel"));
				Assert.False(es.Prop_2_IsLock);
				c.Run("click HiddenElementPanel/Ret");
				DropModule.AddDropProp(1, 20001, 2);
				foreach (string n in new[] { "2", "3" })
				{
					WorldMapPanel.Me.OnClickHiddenElement(hidden.Find(n).gameObject);
					c.Run("screen");
					Assert.Contains("State: \"State: bound\"", Panel(c.Run("click HiddenElementPanel/Button"), "HiddenElementPanel"));
					c.Run("click HiddenElementPanel/Button");
				}
				Assert.Equal(0, BackpackModule.GetPropNum(1, 20001));
				c.Run("wait 2");
				Assert.Contains("Title: \"Sun altar\"", Panel(c.Run("click WorldMapPanel/MapElement/PlayTips_3/Stone"), "StoneDropPanel"));
				Assert.Equal(1, BackpackModule.GetPropNum(1, 20002));
				Assert.True(es.IsSearchStone);
				Assert.DoesNotContain("PlayTips_3", c.Run("click StoneDropPanel/Button"));
			}
		}
	}
}
