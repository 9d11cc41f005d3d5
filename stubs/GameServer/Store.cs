// Stand-in for the game server's database: the accounts and what each holds (sign-in token, bound
// e-mail, real-name age, diamonds, paid goods, scores, world-boss tries, cloud saves), kept in one
// JSON file, accounts.json, in the data folder given at start; the save files lie under saves/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

public class Account
{
	public string userID, openId, uname, password, email = "", token = "", realName = "", idNo = "", nickName = "";
	public int bindingType, age, diamonds, saved, currency;
	public bool reported;
	public long lastLoginTime;
	public int vipDay, withdrawDay, bossDay, bossTimes, bossBought;
	public Dictionary<string, int> funcs = new Dictionary<string, int>();
	// "type:matchID" -> score, and the "type:matchID" rewards already taken
	public Dictionary<string, int> scores = new Dictionary<string, int>();
	public List<string> rewarded = new List<string>();
	// out_trade_no -> product of the orders placed
	public Dictionary<string, string> orders = new Dictionary<string, string>();
	public List<Record> records = new List<Record>();
}

public class Record
{
	public string id, lastRecTime;
}

public class Store
{
	private static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };

	public int nextUser = 100001;
	public int nextRecord = 1;
	public List<Account> accounts = new List<Account>();
	private string m_Dir;

	public static Store Load(string dir)
	{
		Directory.CreateDirectory(dir);
		string file = Path.Combine(dir, "accounts.json");
		Store store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file), s_Options) : new Store();
		// Kept whole: the file results of the save downloads read a relative path against the web host's root.
		store.m_Dir = Path.GetFullPath(dir);
		return store;
	}

	[System.Text.Json.Serialization.JsonIgnore]
	public string Dir
	{
		get { return m_Dir; }
	}

	public void Save()
	{
		string file = Path.Combine(m_Dir, "accounts.json");
		File.WriteAllText(file + ".tmp", JsonSerializer.Serialize(this, s_Options));
		File.Move(file + ".tmp", file, true);
	}

	public Account Create(string uname, string password, int bindingType)
	{
		Account a = new Account { userID = "" + nextUser++, uname = uname, password = password, bindingType = bindingType };
		a.openId = Guid.NewGuid().ToString("N");
		accounts.Add(a);
		return a;
	}

	public Account ByOpenId(string openId)
	{
		return accounts.FirstOrDefault(a => openId != null && a.openId == openId);
	}

	// The account whose current token this is; a token is replaced by every sign-in.
	public Account ByToken(string openId, string token)
	{
		Account a = ByOpenId(openId);
		return a != null && !string.IsNullOrEmpty(token) && a.token == token ? a : null;
	}
}
