// Stand-in for the game's own HTTP server: the account server (`/account/...`, UserService), the
// game server (`/apphttp/...`, GameHttpService) and the file host of the cloud saves (`/saves/...`).
// It does the plain work: accounts and sign-in tokens, the channel token of the one local channel
// account, real-name checks by the birth date inside the ID number, pay that always answers unpaid,
// diamonds spent from the balance it holds, scores ranked by week, world-boss tries, cloud saves.
// Start: dotnet GameServer.dll --urls http://127.0.0.1:PORT --data DIR
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
WebApplication app = builder.Build();
Store store = Store.Load(app.Configuration["data"] ?? "data");
JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };

// The channel sign-in tokens that the channel SDKs would confirm: the channel stand-in's one local account.
Dictionary<string, (string openId, string token)> channels = new Dictionary<string, (string, string)> { ["XM"] = ("mi_local_1", "mi-local-token-1"), ["WX"] = ("mi_local_1", "mi-local-token-1") };
const int BossType = 101, DailyTries = 3, ListLength = 50, ScorePerCurrency = 100;
// The rank lists (rank_list_def.rank_list_id) whose reports are a standing total or a best.
int[] bestLists = { 5, 6, 7 };
// The reward bands of the game's reward tables: rank 1, 2-5, 6-10, 11-20, 21-40, 41-70, 71-100,
// then the top 5%, 15%, 30%, 50%, 70% and the rest; a band's level is its place, from 1, and the
// world boss pays the medals of its band.
int[] bandRanks = { 1, 5, 10, 20, 40, 70, 100 };
double[] bandShares = { 0.05, 0.15, 0.30, 0.50, 0.70 };
int[] tierCurrency = { 1000, 800, 600, 500, 400, 300, 250, 200, 150, 120, 100, 80, 60 };
// The world bosses (Boss_of_World ids) that take turns, one a week.
int[] bossIds = { 1, 2 };

DateTime Beijing() => DateTime.UtcNow.AddHours(8);
int Today() => (int)(Beijing().Date - DateTime.UnixEpoch).TotalDays;
// A match (rank period) is a week from Monday 04:00, Beijing time.
int Week() => (int)Math.Floor((Beijing() - new DateTime(1970, 1, 5, 4, 0, 0)).TotalDays / 7);
string Ms() => "" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
int Level(int rank, int count)
{
	int band = Array.FindIndex(bandRanks, r => rank <= r);
	int share = Array.FindIndex(bandShares, x => rank <= count * x);
	return band >= 0 ? band + 1 : share >= 0 ? bandRanks.Length + 1 + share : bandRanks.Length + bandShares.Length + 1;
}

List<Account> Board(int type, int match) => store.accounts.Where(x => x.scores.ContainsKey(type + ":" + match))
	.OrderByDescending(x => x.scores[type + ":" + match]).ThenBy(x => x.userID).ToList();
int RankOf(Account a, int type, int match) => Board(type, match).IndexOf(a) + 1;

void BossDay(Account a)
{
	if (a.bossDay != Today())
	{
		a.bossDay = Today();
		a.bossTimes = DailyTries;
		a.bossBought = 0;
	}
}

object unpaid = new { code = 10801, msg = "unpaid" };

object MatchInfo(Account a, int type, int match)
{
	string key = type + ":" + match;
	int rank = RankOf(a, type, match);
	List<Account> board = Board(type, match);
	var rewards = a.scores.Keys.Where(k => k.StartsWith(type + ":") && int.Parse(k.Split(':')[1]) < Week() && !a.rewarded.Contains(k))
		.Select(k => int.Parse(k.Split(':')[1])).OrderBy(m => m).Select(m => new { matchID = m, rank = RankOf(a, type, m), score = a.scores[type + ":" + m], currNum = tierCurrency[Level(RankOf(a, type, m), Board(type, m).Count) - 1] }).ToList();
	return new
	{
		code = 10000,
		matchInfo = new
		{
			matchID = match, rank, rankDesc = rank > 0 ? "" + rank : "", nickName = a.nickName, score = a.scores.TryGetValue(key, out int s) ? s : 0,
			ranklist = board.Take(ListLength).Select((x, i) => new { rank = i + 1, nickName = x.nickName, score = x.scores[key] }).ToList(),
			rewards, maxlength = ListLength, currency = a.currency
		}
	};
}

// The account calls of UserService: a JSON body, no token but the openId where one is needed.
Dictionary<string, Func<JsonNode, object>> user = new Dictionary<string, Func<JsonNode, object>>
{
	["/account/ykLogin/Register"] = j =>
	{
		string name = S(j["bindingMsg"], "uname"), pwd = S(j["bindingMsg"], "password");
		if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(pwd))
		{
			return new { code = 400, msg = "user name and password are needed" };
		}
		if (store.accounts.Any(x => x.bindingType != 8 && x.uname == name))
		{
			return new { code = 10002, msg = "user name taken" };
		}
		Account a = store.Create(name, pwd, 0);
		return new { code = 200, msg = "ok", userID = a.userID };
	},
	["/account/ykLogin/Login"] = j =>
	{
		JsonNode b = j["bindingMsg"];
		string name = S(b, "uname"), email = S(b, "email"), pwd = S(b, "password");
		int type = I(j, "bindingType");
		Account a;
		if (type == 8)
		{
			// A channel account, named by the channel's user id; its channel token is checked by the channel's token call.
			if (string.IsNullOrEmpty(name))
			{
				return new { code = 400, msg = "no channel user" };
			}
			a = store.accounts.FirstOrDefault(x => x.bindingType == 8 && x.uname == name) ?? store.Create(name, null, 8);
		}
		else if (type == 0 || type == 6)
		{
			a = store.accounts.FirstOrDefault(x => x.password != null && x.password == pwd && (type == 0 ? x.uname == name : x.email != "" && x.email == email));
			if (a == null)
			{
				return new { code = 401, msg = "wrong user name, e-mail or password" };
			}
		}
		else if (type == 3)
		{
			// A WeChat account, named by its WeChat openid; the WeChat token must be the one the WeChat SDK gave (40014: WeChat's invalid token).
			if (!channels.TryGetValue("WX", out var wx) || S(j, "openIDWX") != wx.openId || S(j, "accessTokenWX") != wx.token)
			{
				return new { code = 40014, msg = "WeChat token refused" };
			}
			a = store.accounts.FirstOrDefault(x => x.bindingType == 3 && x.uname == wx.openId) ?? store.Create(wx.openId, null, 3);
		}
		else
		{
			return new { code = 40014, msg = "this sign-in is not served here" };
		}
		a.token = Guid.NewGuid().ToString("N");
		a.lastLoginTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		return new { code = 200, msg = "ok", access_token = a.token, userInfo = new { openid = a.openId, uname = a.uname, userID = a.userID } };
	},
	["/account/ykBinding/Binding"] = j =>
	{
		Account a = store.ByOpenId(S(j, "openId"));
		string email = S(j["bindingMsg"], "email") ?? "";
		if (a == null)
		{
			return new { code = 403, message = "not signed in" };
		}
		if (!System.Text.RegularExpressions.Regex.IsMatch(email, "^[^@\\s]+@[^@\\s]+\\.[^@\\s]+$"))
		{
			return new { code = 10103, message = "not an e-mail address" };
		}
		if (store.accounts.Any(x => x != a && x.email == email))
		{
			return new { code = 10104, message = "e-mail bound to another account" };
		}
		a.email = email;
		return new { code = 1, message = "ok" };
	},
	["/account/ykFindBack/FindPwd"] = j =>
	{
		// The new password goes out by mail: the mail is written to the data folder's outbox. A
		// channel account bound to the e-mail gets its first password this way.
		string email = S(j["bindingMsg"], "email") ?? "";
		Account a = store.accounts.FirstOrDefault(x => x.email != "" && x.email == email);
		if (a == null)
		{
			return new { code = 10101, desc = "no account with this e-mail" };
		}
		a.password = Guid.NewGuid().ToString("N").Substring(0, 8);
		Directory.CreateDirectory(Path.Combine(store.Dir, "outbox"));
		File.WriteAllText(Path.Combine(store.Dir, "outbox", email + ".txt"), "To: " + email + "\nUser: " + a.uname + "\nNew password: " + a.password + "\n");
		return new { code = 10000, desc = "ok" };
	},
	["/account/ykSetPwd/newPwd"] = j =>
	{
		Account a = store.ByOpenId(S(j, "openId"));
		if (a == null || a.password == null || a.password != S(j, "oldPWD") || string.IsNullOrEmpty(S(j, "newPWD")))
		{
			return new { code = 10102, message = "wrong password" };
		}
		a.password = S(j, "newPWD");
		return new { code = 10000, message = "ok" };
	},
};

// The game calls of GameHttpService: each needs the account's openId and current token.
Dictionary<string, Func<JsonNode, Account, object>> game = new Dictionary<string, Func<JsonNode, Account, object>>
{
	["/apphttp/user/registerForChannel"] = (j, a) =>
	{
		Record last = a.records.LastOrDefault();
		return new
		{
			code = 200,
			loginData = new
			{
				accessToken = a.token, diamonds = a.diamonds, needReport = !a.reported && last == null, uname = a.uname, lastRecTime = last?.lastRecTime,
				email = a.email, isAuth = true, lastLoginTime = "" + a.lastLoginTime, openID = a.openId, reportType = last == null ? 1 : 2,
				todayOnlineTime = "0", userID = a.userID, funcs_json = JsonSerializer.Serialize(a.funcs), age = a.age, recordID = last?.id ?? "-1", realName = a.realName
			}
		};
	},
	["/apphttp/user/authUser"] = (j, a) =>
	{
		if (a.age > 0)
		{
			return new { code = 10302, msg = "already checked" };
		}
		string name = S(j, "realName"), id = S(j, "idNo");
		int age = AgeOf(id, Beijing().Date);
		if (string.IsNullOrWhiteSpace(name) || age < 0)
		{
			return new { code = 10301, msg = "malformed name or ID number" };
		}
		a.age = age;
		a.realName = name;
		a.idNo = id;
		return new { code = 10000, age };
	},
	["/apphttp/record/saveFile"] = (j, a) =>
	{
		string record = S(j, "record");
		if (string.IsNullOrEmpty(record))
		{
			return new { code = 400, msg = "no record" };
		}
		Record r = a.records.FirstOrDefault(x => x.id == S(j, "id"));
		if (r == null)
		{
			r = new Record { id = "" + store.nextRecord++ };
			a.records.Add(r);
		}
		r.lastRecTime = Ms();
		Directory.CreateDirectory(Path.Combine(store.Dir, "saves", a.userID));
		File.WriteAllText(Path.Combine(store.Dir, "saves", a.userID, r.id + ".rec"), record);
		a.records.Remove(r);
		a.records.Add(r);
		return new { code = 200, id = r.id, lastRecTime = r.lastRecTime };
	},
	["/apphttp/record/getFileList"] = (j, a) => new { code = 200, records = Enumerable.Reverse(a.records).Select(r => new { id = r.id, lastRecTime = r.lastRecTime, path = "saves/" + a.userID + "/" + r.id + ".rec" }).ToList() },
	["/apphttp/record/downFile"] = (j, a) =>
	{
		Record r = a.records.FirstOrDefault(x => x.id == S(j, "id"));
		return r == null ? new { code = 404, msg = "no such record" } : new { code = 200, record = new { id = r.id, lastRecTime = r.lastRecTime, path = "saves/" + a.userID + "/" + r.id + ".rec" } };
	},
	["/apphttp/goods/oldGoodsReport"] = (j, a) =>
	{
		// The assets of a game played before sign-in are taken once, while the account holds no save.
		if (a.reported || a.records.Count > 0)
		{
			return new { code = 10401, msg = "already reported" };
		}
		a.reported = true;
		a.diamonds = Math.Max(0, I(j, "diamonds"));
		a.funcs = JsonSerializer.Deserialize<Dictionary<string, int>>(string.IsNullOrEmpty(S(j, "funcs_json")) ? "{}" : S(j, "funcs_json"));
		return new { code = 10000, diamonds = a.diamonds };
	},
	["/apphttp/goods/consumeGoods"] = (j, a) =>
	{
		int num = I(j, "num");
		if (num < 0 || a.diamonds < num)
		{
			return new { code = 10501, msg = "not enough diamonds", diamonds = a.diamonds };
		}
		a.diamonds -= num;
		if (S(j, "desc") == "存入钻石")
		{
			a.saved += num;
		}
		return new { code = 10000, msg = "ok", diamonds = a.diamonds };
	},
	["/apphttp/goods/vipDiamonds"] = (j, a) =>
	{
		if (!a.funcs.Keys.Any(k => k.StartsWith("Survivor_3_")))
		{
			return new { code = 10601, msg = "no month card" };
		}
		if (a.vipDay == Today())
		{
			return new { code = 10602, msg = "taken today" };
		}
		a.vipDay = Today();
		a.diamonds += Math.Max(0, I(j, "num"));
		return new { code = 10000, msg = "ok" };
	},
	["/apphttp/goods/withdraw"] = (j, a) =>
	{
		int num = I(j, "num");
		if (a.saved <= 0)
		{
			return new { code = 10601, msg = "nothing saved" };
		}
		if (a.withdrawDay == Today())
		{
			return new { code = 10602, msg = "taken today" };
		}
		if (num < 0 || num > a.saved)
		{
			return new { code = 20000, msg = "more than saved" };
		}
		a.withdrawDay = Today();
		a.diamonds += num;
		return new { code = 10000, msg = "ok" };
	},
	["/apphttp/pay/xmPay"] = (j, a) => unpaid,
	["/apphttp/pay/vivoPay"] = (j, a) => unpaid,
	["/apphttp/pay/oppoPay"] = (j, a) => unpaid,
	["/apphttp/pay/huaweiPay"] = (j, a) => unpaid,
	["/apphttp/pay/iosPay"] = (j, a) => unpaid,
	["/apphttp/pay/wxPayQuery"] = (j, a) => unpaid,
	["/apphttp/pay/payDump"] = (j, a) => unpaid,
	["/apphttp/pay/wxPay"] = (j, a) =>
	{
		string no = a.userID + "-" + Ms();
		a.orders[no] = S(j, "productID");
		return new { code = 10000, body = new { out_trade_no = no, orderInfo = JsonSerializer.Serialize(new { out_trade_no = no, productID = S(j, "productID") }) } };
	},
	["/apphttp/user/getCurTime"] = (j, a) => new { code = 10000, curTime = Ms() },
	["/apphttp/match/getCurRank"] = (j, a) => MatchInfo(a, I(j, "matchId"), Week()),
	["/apphttp/match/getLastRank"] = (j, a) => MatchInfo(a, I(j, "matchId"), Week() - 1),
	["/apphttp/match/getBossID"] = (j, a) =>
	{
		BossDay(a);
		return new { code = 10000, matchID = Week(), bossID = bossIds[Week() % bossIds.Length], times = a.bossTimes, mBoughtTimes = a.bossBought };
	},
	["/apphttp/match/buyTimes"] = (j, a) =>
	{
		int num = I(j, "num");
		BossDay(a);
		if (num < 0 || a.diamonds < num)
		{
			return new { code = 10501, msg = "not enough diamonds" };
		}
		a.diamonds -= num;
		a.bossTimes++;
		a.bossBought++;
		return new { code = 10000, times = a.bossTimes, mBoughtTimes = a.bossBought };
	},
	["/apphttp/match/reportScore"] = (j, a) =>
	{
		int type = I(j, "matchId"), score = Math.Max(0, I(j, "score")), reward = 0;
		string key = type + ":" + Week();
		if (type == BossType)
		{
			BossDay(a);
			if (a.bossTimes <= 0)
			{
				return new { code = 10702, msg = "no tries left" };
			}
			a.bossTimes--;
			reward = score / ScorePerCurrency;
			a.currency += reward;
		}
		// As each list's caller reports: one more day, kill, thing made or hour in the lost land, or
		// a boss fight's damage, adds up over the week; a standing total or a best (stage scores,
		// artifact stars, the crypt's deepest floor) stands at its highest.
		a.scores.TryGetValue(key, out int old);
		a.scores[key] = bestLists.Contains(type) ? Math.Max(old, score) : old + score;
		int rank = RankOf(a, type, Week());
		return new { code = 10000, rank, rankDesc = "" + rank, rewardCurr = reward };
	},
	["/apphttp/match/getReward"] = (j, a) =>
	{
		int type = I(j, "matchId"), match = I(j, "matchID");
		string key = type + ":" + match;
		if (match >= Week() || !a.scores.ContainsKey(key) || a.rewarded.Contains(key))
		{
			return new { code = 10703, msg = "no reward" };
		}
		a.rewarded.Add(key);
		int level = Level(RankOf(a, type, match), Board(type, match).Count);
		if (type == BossType)
		{
			a.currency += tierCurrency[level - 1];
		}
		return new { code = 10000, level, num = tierCurrency[level - 1] };
	},
	["/apphttp/match/consume"] = (j, a) =>
	{
		int num = I(j, "num");
		if (num < 0 || a.currency < num)
		{
			return new { code = 10704, msg = "not enough currency" };
		}
		a.currency -= num;
		return new { code = 10000, currency = a.currency };
	},
	["/apphttp/user/updateNickName"] = (j, a) =>
	{
		string name = (S(j, "newNickName") ?? "").Trim();
		if (name.Length == 0 || name.Length > 12)
		{
			return new { code = 11040, msg = "a name is 1 to 12 characters" };
		}
		if (name == a.nickName)
		{
			return new { code = 11049, msg = "same name" };
		}
		if (store.accounts.Any(x => x.nickName == name))
		{
			return new { code = 11048, msg = "name taken" };
		}
		a.nickName = name;
		return new { code = 10000, msg = "ok" };
	},
};
foreach (string channel in new[] { "XM", "VIVO", "OPPO", "HW" })
{
	game["/apphttp/user/accessToken" + channel] = (j, a) =>
		channels.TryGetValue(channel, out var c) && S(j, "openID" + channel) == c.openId && S(j, "access_token" + channel) == c.token
			? new { code = 10000, msg = "ok" } : new { code = 10201, msg = "channel token refused" };
}

object locker = new object();
IResult Answer(HttpRequest request, Func<JsonNode, object> handle)
{
	string text = new StreamReader(request.Body).ReadToEndAsync().Result;
	JsonNode body = text.Trim().Length == 0 ? new JsonObject() : JsonNode.Parse(text);
	lock (locker)
	{
		object result = handle(body);
		store.Save();
		return Results.Json(result, json);
	}
}

foreach (var u in user)
{
	app.MapPost(u.Key, (HttpRequest r) => Answer(r, u.Value));
}
foreach (var g in game)
{
	app.MapPost(g.Key, (HttpRequest r) => Answer(r, j => store.ByToken(S(j, "openId"), S(j, "access_token")) is Account a ? g.Value(j, a) : new { code = 403, msg = "token expired" }));
}
app.MapGet("/saves/{folder}/{file}", (string folder, string file) =>
{
	string path = Path.Combine(store.Dir, "saves", Path.GetFileName(folder), Path.GetFileName(file));
	return File.Exists(path) ? Results.File(path, "application/octet-stream") : Results.NotFound();
});
app.Run();

static string S(JsonNode j, string key)
{
	JsonNode n = j?[key];
	return n == null ? null : n.GetValueKind() == JsonValueKind.String ? n.GetValue<string>() : n.ToJsonString();
}

static int I(JsonNode j, string key)
{
	int.TryParse(S(j, key), out int v);
	return v;
}

// The age on the given date from the birth date inside an 18-digit ID number (six digits of region,
// eight of birth date, three of sequence, a check digit), or -1 when the number is malformed.
static int AgeOf(string id, DateTime today)
{
	int[] weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
	if (id == null || id.Length != 18 || !id.Take(17).All(char.IsAsciiDigit))
	{
		return -1;
	}
	int sum = 0;
	for (int i = 0; i < 17; i++)
	{
		sum += (id[i] - '0') * weights[i];
	}
	if (char.ToUpperInvariant(id[17]) != "10X98765432"[sum % 11]
		|| !DateTime.TryParseExact(id.Substring(6, 8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime birth)
		|| birth > today || birth.Year < 1900)
	{
		return -1;
	}
	int age = today.Year - birth.Year;
	return birth.AddYears(age) > today ? age - 1 : age;
}
