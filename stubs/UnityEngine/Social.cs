// Stand-in for the Unity engine's Social API: no Game Center; the local user is not signed in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		private static readonly ILocalUser s_User = new LocalUser();

		public static ILocalUser localUser
		{
			get { return s_User; }
		}

		/// <summary>
		/// Sends nothing and answers false at once, where Unity hands the score to the active
		/// social platform and reports its outcome.
		/// </summary>
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			callback(false);
		}

		public static void LoadScores(string board, Action<IScore[]> callback)
		{
			callback(new IScore[0]);
		}

		public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
		{
			callback(new IUserProfile[0]);
		}

		private sealed class LocalUser : ILocalUser
		{
			public bool authenticated
			{
				get { return false; }
			}

			public string id
			{
				get { return "0"; }
			}

			public string userName
			{
				get { return string.Empty; }
			}

			public void Authenticate(Action<bool> callback)
			{
				Debug.Log("Social: no Game Center, sign-in fails");
				if (callback != null)
				{
					callback(false);
				}
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }

		string id { get; }

		string userName { get; }

		void Authenticate(Action<bool> callback);
	}

	public interface IUserProfile
	{
		string id { get; }

		string userName { get; }
	}

	public interface IScore
	{
		string userID { get; }

		int rank { get; }

		long value { get; }
	}
}
