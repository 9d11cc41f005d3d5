/*
 * Wraps UnityEngine.Social in one lazily created instance. Start signs the local user in,
 * ReportScore posts only while the user is signed in, and ShowScore chains LoadScores and then
 * LoadUsers to fill the arrays the getters return. The getters hand out these arrays themselves,
 * which are null until a load has finished and are replaced by each new load.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// iOS Game Center through UnityEngine.Social: sign-in, score reports, and the leaderboard rows
/// that LeaderboardPanel lists once SetIsLoad tells it they are loaded.
/// </summary>
public class GameCenterManager
{
	static GameCenterManager ms_instance;

	public static GameCenterManager GetInstance()
	{
		if (ms_instance == null)
		{
			ms_instance = new GameCenterManager();
		}
		return ms_instance;
	}

	/// <summary>
	/// Filled only inside ShowScore's callbacks; UserIDs, Scores and UserNames share the same
	/// indexes.
	/// </summary>
	string[] UserIDs;
	string[] UserNames;
	long[] Scores;
	IScore[] MyScores;
	string[] MyNames;

	public void Start()
	{
		Social.localUser.Authenticate((success) =>
		{
			Debug.Log("GameCenter登录：" + success);
		});
	}

	public void ReportScore(string LeaderboardID, long Score)
	{
		// A score sent while not signed in is dropped, not queued.
		if (Social.localUser.authenticated)
		{
			Social.ReportScore(Score, LeaderboardID, (success) =>
			{
				Debug.Log("GameCenter上传分数" + LeaderboardID + "：" + success);
			});
		}
	}

	/// <summary>
	/// Loads the board's scores, the local player's own entry and the players' names.
	/// </summary>
	public void ShowScore(string LeaderboardID)
	{
		Social.LoadScores(LeaderboardID, (scores) =>
		{
			// A null result is treated as an empty board.
			IScore[] list = scores ?? new IScore[0];
			UserIDs = new string[list.Length];
			Scores = new long[list.Length];
			// The single slot stays null when the local player has no row; if several rows match,
			// the last one wins.
			MyScores = new IScore[1];
			MyNames = new string[] { Social.localUser.userName };
			for (int i = 0; i < list.Length; i++)
			{
				UserIDs[i] = list[i].userID;
				Scores[i] = list[i].value;
				if (list[i].userID == Social.localUser.id)
				{
					MyScores[0] = list[i];
				}
			}
			Social.LoadUsers(UserIDs, (users) =>
			{
				UserNames = new string[UserIDs.Length];
				for (int i = 0; i < UserIDs.Length; i++)
				{
					// Each name starts as the ID, so a user that LoadUsers did not return still
					// shows by ID.
					UserNames[i] = UserIDs[i];
					for (int j = 0; users != null && j < users.Length; j++)
					{
						if (users[j].id == UserIDs[i])
						{
							UserNames[i] = users[j].userName;
						}
					}
				}
				if (LeaderboardPanel.Me != null)
				{
					LeaderboardPanel.Me.SetIsLoad();
				}
			});
		});
	}

	public string[] GetUserID()
	{
		return UserIDs;
	}

	public string[] GetUserName()
	{
		return UserNames;
	}

	public long[] GetUserScore()
	{
		return Scores;
	}

	public IScore[] GetUserScores()
	{
		return MyScores;
	}

	public string[] GetBestUserName()
	{
		return MyNames;
	}
}
