using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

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

		sealed class Session : IDisposable
		{
			public readonly PlayerRun Server = new PlayerRun();
			public readonly GameScene Scene;
			public readonly Player.Commands Commands = new Player.Commands();

			public Session()
			{
				Environment.SetEnvironmentVariable("GAME_SERVER_BASE", Server.Server);
				Scene = GameScene.Boot();
			}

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

			// The channel's sign-in, then a new game on a device whose tutorial was played before, so
			// the guide is passed; the clock reads a Wednesday noon, while the world boss is open.
			public void Home()
			{
				Run("wait 3", "click AndroidLoginPanel/PrivacyUI/True", "wait 2",
					"type AuthPanel/NameInputField Zhang San", "type AuthPanel/IdNoInputField 110101199001011237", "click AuthPanel/Button",
					"click StartUIPanel/AgreementUI/True");
				PlayerData.Me.GetGSystem().IsCanPassGuild = true;
				Run("click StartUIPanel/StartUI/Start", "click ReadSavePanel/Into",
					"click SelectPeoplePanel/True", "wait 5", "click StoryPanel/Next", "wait 5", "click StoryPanel/Next", "wait 12",
					"click StoryPanel/Next", "wait 5", "click StoryPanel/Next", "wait 5", "click StoryPanel/Next", "wait 3",
					"click GuidePanel/Pass", "click HomeGuideHintPanel/True");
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

			public void Dispose()
			{
				Scene.Dispose();
				Environment.SetEnvironmentVariable("GAME_SERVER_BASE", null);
				Server.Dispose();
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

		static string Panel(string screen, string name)
		{
			return WorldMapTests.Panel(screen, name);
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
				Assert.Contains("Rank: \"My rank: 1\"\n    Grades: \"Damage: 500\"", Panel(reward, "RankRewardPanel"));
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
				Assert.Contains("Rank: \"Rank: 2\"\n      Integral: \"Damage: " + damage + "\"", Panel(s.Run("screen"), "BossOfWorldPanel"));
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
				Assert.Empty(Host.Errors);
			}
		}
	}
}
