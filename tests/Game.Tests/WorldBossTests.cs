using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using static Game.Tests.GameScene;

namespace Game.Tests
{
	/// <summary>
	/// The world boss, the rank lists and the challenge task against the server stand-in, played
	/// in-process after the channel's sign-in: a second account's scores are posted to the stand-in
	/// directly, and last week's scores are written into its data as a week gone by leaves them.
	/// </summary>
	public class WorldBossTests
	{
		const int Material = 1, Plank = 16001, Medal = 505, MedalId = 16002;
		const string Boss = "click BossOfWorldPanel/";
		const string Goods = "click BossOfWorldExchangePanel/Scroll View/Viewport/Content/";

		sealed class Session : ServerSession
		{
			// The channel's sign-in, then a new game on a device whose tutorial was played before, so
			// the guide is passed; the clock reads a Wednesday noon, while the world boss is open.
			public void Home()
			{
				SignIn();
				Start();
			}

			public void Start()
			{
				PlayerData.Me.GetGSystem().IsCanPassGuild = true;
				Run(PlayerRun.NewGame);
				Run("click GuidePanel/Pass", "click HomeGuideHintPanel/True");
				SetClock(new DateTime(2026, 1, 7, 12, 0, 0));
			}

			// Last week's scores of the signed-in account (the second one on the stand-in), as the
			// week gone by has left them; the week is read from the other account's current score.
			public void LastWeek(int type, int score)
			{
				Server.ChangeServer(data =>
				{
					string file = Path.Combine(data, "accounts.json");
					JsonNode store = JsonNode.Parse(File.ReadAllText(file));
					int week = int.Parse(((JsonObject)store["accounts"][0]["scores"]).First().Key.Split(':')[1]);
					store["accounts"][1]["scores"][type + ":" + (week - 1)] = score;
					File.WriteAllText(file, store.ToJsonString());
				});
			}
		}

		// The Beijing clock that the game's daily rules read, as if the server's time were this.
		static void SetClock(DateTime beijing)
		{
			PlayerData.Me.GetTimeSystem().RealTime = (beijing - new DateTime(1970, 1, 1)).TotalSeconds;
			PlayerData.Me.GetTimeSystem().IntoGameTime = Time.time;
		}

		static JsonNode Post(string server, string path, JsonObject body)
		{
			using (HttpClient http = new HttpClient())
			{
				HttpResponseMessage answer = http.PostAsync(server + path, new StringContent(body.ToJsonString(), Encoding.UTF8, "application/json")).Result;
				return JsonNode.Parse(answer.Content.ReadAsStringAsync().Result);
			}
		}

		// A second player: an account registered, signed in and named, whose scores (type, score)
		// are posted to the stand-in.
		static void SecondPlayer(string server, string name, params int[] scores)
		{
			JsonObject account = new JsonObject { ["uname"] = name, ["password"] = "secret1" };
			Post(server, "/account/ykLogin/Register", new JsonObject { ["bindingMsg"] = account.DeepClone() });
			JsonNode login = Post(server, "/account/ykLogin/Login", new JsonObject { ["bindingType"] = 0, ["bindingMsg"] = account.DeepClone() });
			Func<string, JsonNode, JsonObject> call = (key, value) => new JsonObject
			{
				["openId"] = (string)login["userInfo"]["openid"], ["access_token"] = (string)login["access_token"], [key] = value,
			};
			Assert.Equal(10000, (int)Post(server, "/apphttp/user/updateNickName", call("newNickName", name))["code"]);
			for (int i = 0; i < scores.Length; i += 2)
			{
				JsonObject report = call("matchId", scores[i]);
				report["score"] = scores[i + 1];
				Assert.Equal(10000, (int)Post(server, "/apphttp/match/reportScore", report)["code"]);
			}
		}

		static string Hint(string screen)
		{
			return Panel(screen, "GameHintPanel");
		}

		// The world boss opens once the camp is cleared, as the home screen finds when it opens.
		static void OpenTheWorldBoss(Session s)
		{
			PlayerData.Me.GetexplorationSchedule().PassSceneID.Add(1001);
			TimeSchedule.Me.UpdateFunction();
			s.Run("wait 1", "click FunctionpenHintPanel/True", "wait 1", "click FunctionpenHintPanel/True", "wait 2");
		}

		[Fact]
		public void AFightsDamageIsRankedAmongAnotherPlayersTriesAreBoughtAndRewardsNamesAndExchangesTaken()
		{
			using (Session s = new Session())
			{
				SecondPlayer(s.Server.Server, "Li Si", 101, 900);
				s.Home();
				s.LastWeek(101, 500);
				DropModule.AddDropProp(Material, Plank, 4 - BackpackModule.GetPropNum(Material, Plank));
				OpenTheWorldBoss(s);

				// Last week's first place: its medals are taken as the boss's screen opens.
				string reward = s.Run("click MainPanel/RightDown/BossOfWorld", "wait 1");
				Assert.Contains("Rank: \"My rank: 1\"\n    Grades: \"Score: 500\"", Panel(reward, "RankRewardPanel"));
				Assert.Contains("0 [button]\n      Text: \"1000\"", Panel(reward, "RankRewardPanel"));
				Assert.Equal(1000, BackpackModule.GetPropNum(Medal, MedalId));
				string boss = Panel(s.Run("click RankRewardPanel/Button"), "BossOfWorldPanel");
				Assert.Contains("BossName: \"" + DescFormat.GetDesc(CSV.Boss_of_World.Get(PlayerData.Me.GetBossOfWorld().BossID).boss_name) + "\"", boss);
				Assert.Contains("ResidualsTimes: \"Tries left: 3/3\"", boss);

				// A fight, skipped to its end: its damage is reported and ranked below the other player's.
				Assert.Contains("NextTimes: \"2\"", s.Run(Boss + "Right/Fight"));
				s.Run(Boss + "FightHintUI/True", "wait 3");
				int damage = PlayerData.Me.GetBossOfWorld().GetFightGrades;
				Assert.True(damage > 0);
				string fought = s.Run("click BossOfWorldFightPanel/Button", "wait 1");
				Assert.Contains("Desc: \"Damage dealt: " + damage + "\"", Panel(fought, "BossOfWorldRewardPanel"));
				s.Run("click BossOfWorldRewardPanel/Button");
				Assert.Contains("Rank: \"Rank: 2\"\n      Integral: \"Score: " + damage + "\"", Panel(s.Run("screen"), "BossOfWorldPanel"));
				string chart = Panel(s.Run(Boss + "Left/Rank"), "BossofWorldChartsPanel");
				Assert.Contains("1\n          TopImage\n          TopDesc: \"\"\n          Name: \"Li Si\"\n          Grades: \"900\"\n        2\n          TopImage\n          TopDesc: \"\"\n          Name: \"\"\n          Grades: \"" + damage + "\"", chart);

				// The name on the chart: a taken one is refused, a free one is shown.
				s.Run("click BossofWorldChartsPanel/ResetName", "type ResetNamePanel/NameInputField Li Si");
				string taken = s.Run("click ResetNamePanel/Button", "wait 1");
				Assert.Contains("Desc: \"That name is taken.\"", Panel(taken, "ShowHintInfoPanel"));
				s.Run("click ShowHintInfoPanel/Button", "click BossofWorldChartsPanel/ResetName", "type ResetNamePanel/NameInputField Zhang");
				chart = s.Run("click ResetNamePanel/Button", "wait 1");
				Assert.Contains("Your name has been changed.", Hint(chart));
				Assert.Contains("Name: \"Zhang\"\n          Grades: \"" + damage + "\"", Panel(chart, "BossofWorldChartsPanel"));
				Assert.Contains("Name: \"Zhang\"\n          Grades: \"500\"", Panel(s.Run("click BossofWorldChartsPanel/LastRank"), "BossofWorldChartsPanel"));

				// Two more fights use the day's tries; then a fight is refused, a try is bought with
				// planks, and the next one, which also costs diamonds, is refused for want of them.
				s.Run("click BossofWorldChartsPanel/Ret");
				for (int i = 0; i < 2; i++)
				{
					s.Run(Boss + "Right/Fight", Boss + "FightHintUI/True", "click BossOfWorldFightPanel/Button", "wait 1", "click BossOfWorldRewardPanel/Button");
				}
				Assert.Contains("No tries left today.", Hint(s.Run(Boss + "Right/Fight")));
				Assert.Contains("0 [button]\n      Text: \"4/2\"", Panel(s.Run(Boss + "Right/BuyTimes"), "RecoveryTimesPanel"));
				Assert.Contains("One try recovered.", Hint(s.Run("click RecoveryTimesPanel/Button", "wait 1")));
				Assert.Contains("ResidualsTimes: \"Tries left: 1/3\"", Panel(s.Run("screen"), "BossOfWorldPanel"));
				string dear = Panel(s.Run(Boss + "Right/BuyTimes"), "RecoveryTimesPanel");
				Assert.Contains("0 [button]\n      Text: \"<color=#ab0e0e>2/3</color>\"\n    1 [button]\n      Text: \"<color=#ab0e0e>0/20</color>\"", dear);
				Assert.Contains("Not enough materials", Hint(s.Run("click RecoveryTimesPanel/Button")));
				Assert.Equal(1, PlayerData.Me.GetBossOfWorld().HaveFightTimes);
				s.Run("click RecoveryTimesPanel/Ret");

				// The medals from the reward and the fights buy goods, up to a good's limit.
				int medals = BackpackModule.GetPropNum(Medal, MedalId), berries = BackpackModule.GetPropNum(100, 1);
				Assert.Equal(1000 + 3 * (damage / 100), medals);
				Assert.Contains("Num: \"800\"", Panel(s.Run(Boss + "Left/RewardExplain"), "RewardExplainPanel"));
				s.Run("click RewardExplainPanel/Button", Boss + "Right/Exchange", Goods + "29001/Buy");
				string sold = s.Run(Goods + "29001/Buy");
				Assert.Contains("Limit: \"0 left\"\n          Buy [button]\n            Text: \"Sold out.\"", sold);
				Assert.Contains("Sold out.", Hint(s.Run(Goods + "29001/Buy")));
				Assert.Contains("You got Gold pouch*200", Hint(s.Run(Goods + "29002/Buy")));
				Assert.Equal(medals - 30 - 30 - 50, BackpackModule.GetPropNum(Medal, MedalId));
				Assert.Equal(berries + 10, BackpackModule.GetPropNum(100, 1));

				// Medals spent to the last one are reported whole: the server's count, which the next
				// rank list puts back in the bag, is 0 too.
				BackpackModule.DeleteProp(Medal, MedalId, BackpackModule.GetPropNum(Medal, MedalId) - 50);
				s.Run(Goods + "29002/Buy", "wait 1");
				Assert.Equal(0, BackpackModule.GetPropNum(Medal, MedalId));
				JsonNode store = JsonNode.Parse(File.ReadAllText(Path.Combine(s.Server.ServerData, "accounts.json")));
				Assert.Equal(0, (int)store["accounts"][1]["currency"]);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheRankListsShowTwoListsWithAnotherPlayerAndLastWeeksRewardIsTaken()
		{
			using (Session s = new Session())
			{
				SecondPlayer(s.Server.Server, "Li Si", 1, 3, 2, 2);
				// The start screen keeps its rank list button hidden, on this platform as on all.
				Assert.DoesNotContain("RankList", Panel(s.SignIn(), "StartUIPanel"));
				s.Start();
				s.LastWeek(2, 4);

				// A day gone by is reported to the survivors' list.
				PlayerData.Me.GetWorldInfo().TheWorldTimeLong += 86400;
				TimeSchedule.Me.SetTimeInterval();
				string days = Panel(s.Run("wait 1", "click MainPanel/RightDown/RankList", "wait 1"), "RankListPanel");
				Assert.Contains("Title: \"Survivors\"", days);
				Assert.Contains("MyRank: \"My rank: 2\"\n    MyGrades: \"Days survived: 1\"", days);
				Assert.Contains("Name: \"Li Si\"\n            Grades: \"3\"\n          2\n            TopImage\n            TopDesc: \"\"\n            Name: \"\"\n            Grades: \"1\"", days);

				// The beasts' list: last week's first place is rewarded as it opens, once.
				int gold = PlayerData.Me.GetHero().Gold;
				string beasts = s.Run("click RankListPanel/Content/Tag/2", "wait 1");
				Assert.Contains("Name: \"Li Si\"\n            Grades: \"2\"", Panel(beasts, "RankListPanel"));
				string reward = Panel(beasts, "RankRewardPanel");
				Assert.Contains("Rank: \"My rank: 1\"\n    Grades: \"Score: 4\"", reward);
				Assert.Contains("0 [button]\n      Text: \"300\"\n    1 [button]\n      Text: \"3\"", reward);
				Assert.Equal(gold + 300, PlayerData.Me.GetHero().Gold);
				s.Run("click RankRewardPanel/Button", "click RankListPanel/Content/Tag/1", "click RankListPanel/Content/Tag/2");
				Assert.DoesNotContain("RankRewardPanel", s.Run("wait 1"));
				Assert.Equal(gold + 300, PlayerData.Me.GetHero().Gold);

				// Its two reward steps, and last week's list.
				string steps = Panel(s.Run("click RankListPanel/Content/RewardInfo"), "RankRewardShowPanel");
				Assert.Contains("0\n          1: \"1\"\n          Reward\n            201_0_300 [button]", steps);
				Assert.Contains("1\n          1: \"2 ~ 5\"\n          Reward\n            201_0_100 [button]", steps);
				string last = Panel(s.Run("click RankRewardShowPanel/Ret", "click RankListPanel/Content/LastWeekRank"), "RankListPanel");
				Assert.Contains("WeekHint: \"Last week\"", last);
				Assert.Contains("Name: \"\"\n            Grades: \"4\"", last);
				Assert.Contains("Tag\n      1 [button]\n        Text: \"Scores\"", s.Run("click RankListPanel/Content/Tips/2"));
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheFirstStageDoneInTimeShowsItsChallengePointsWhichAreRankedWhereGameCenterIsNot()
		{
			using (Session s = new Session())
			{
				// The stage scores' list keeps a player's best report (each one is his running total).
				SecondPlayer(s.Server.Server, "Li Si", 5, 900, 5, 600);
				s.Home();
				// The first stage's tasks: the bed upgraded (with planks and herbs as the workbench makes
				// them; the rating declined), then an event cleared in a scene, the camp's supplies searched.
				Give(Material, Plank, 5);
				Give(Material, 16003, 2);
				s.Run("click HomeFunctionPanel/Image/BuildList/0_1000/Image", "click SleepPanel/Top/Button", "click EvaluatePanel/False",
					"click SleepPanel/Ret", "click HomeFunctionPanel/FunctionBtn/Export", "click ExitPanel/True", "click WorldMapPanel/Fog/1",
					"click ChapterSceneListPanel/SceneList/Viewport/Content/1001/Button", "click SceneInfoPanel/Button", "wait 14", "click SceneInfoPanel/Button");
				Assert.DoesNotContain("TaskChallengePanel", s.Run("screen"));
				long passed = PlayerData.Me.GetWorldInfo().TheWorldTimeLong;
				string done = Panel(s.Run("click SceneMapPanel/Image/MonsterList/9_50000/0/Image"), "TaskChallengePanel");
				// Within the 48 hours before the first raid: 100 points and 0.01 a second to spare.
				int points = (int)(100 + 0.01f * (48 * 3600 - passed));
				Assert.Contains("1: \"Stage: First steps\"\n  2: \"Result: in time\"\n  3: \"Score: " + points + " (new best)\"\n  4: \"Best: 0\"", done);

				string mine = Panel(s.Run("click TaskChallengePanel/InfoBtn"), "MyIntegralPanel");
				Assert.Contains("AllNum: \"Total: " + points + "\"", mine);
				Assert.Contains("Chapter1\n    Name: \"First steps\"\n    Num: \"" + points + "\"\n  Chapter2\n    Name: \"Stage two\"\n    Num: \"???\"", mine);
				// Game Center is never signed in here: the board stays empty with no rank of one's own.
				string center = Panel(s.Run("click MyIntegralPanel/LookLeaderboad", "wait 1"), "LeaderboardPanel");
				Assert.Contains("3: \"Challenge score\"\n  MyRank\n    Title: \"My rank\"\n    NoMyRank: \"Not ranked\"\n  Help", center);
				string help = Panel(s.Run("click LeaderboardPanel/Help"), "LeaderboardPanel");
				Assert.Contains("HelpUI\n    Title: \"Help\"\n    Desc: \"Your best in each list is ranked against other players on Game Center. The tabs switch between the lists.\"", help);
				s.Run("click LeaderboardPanel/HelpUI/Ret");
				s.Run("click LeaderboardPanel/Ret", "click MyIntegralPanel/True", "click TaskChallengePanel/True", "click OtherEventPanel/Ret");

				string scores = Panel(s.Run("click MainPanel/RightDown/RankList", "wait 1", "click RankListPanel/Content/Tips/2", "wait 1"), "RankListPanel");
				Assert.Contains("MyRank: \"My rank: 1\"\n    MyGrades: \"Stage scores: " + points + "\"", scores);
				Assert.Contains("Name: \"\"\n            Grades: \"" + points + "\"\n          2\n            TopImage\n            TopDesc: \"\"\n            Name: \"Li Si\"\n            Grades: \"900\"", scores);
				Assert.Empty(Host.Errors);
			}
		}

		[Fact]
		public void TheBossRestsFromSundayNightToMondayMorningAndItsHealthFallsDayByDay()
		{
			using (GameScene.NewGamePastGuide())
			{
				// 2026-01-04 is a Sunday.
				Func<int, int, int, bool> open = (day, hour, minute) =>
				{
					SetClock(new DateTime(2026, 1, day, hour, minute, 0));
					return BossOfWorldModule.BossOfWorldIsOpen();
				};
				Assert.True(open(4, 21, 59));
				Assert.False(open(4, 22, 0));
				Assert.False(open(5, 3, 59));
				Assert.True(open(5, 4, 0));

				// Monday's health lies between Monday's and Tuesday's entries, Sunday's below Sunday's.
				BossOfWorld boss = PlayerData.Me.GetBossOfWorld();
				for (int i = 0; i < 20; i++)
				{
					SetClock(new DateTime(2026, 1, 5, 12, 0, 0));
					BossOfWorldModule.UpdateBossHp();
					Assert.InRange(boss.BossHp, 86, 99);
					SetClock(new DateTime(2026, 1, 11, 12, 0, 0));
					BossOfWorldModule.UpdateBossHp();
					Assert.InRange(boss.BossHp, 0, 15);
				}
			}
		}
	}
}
