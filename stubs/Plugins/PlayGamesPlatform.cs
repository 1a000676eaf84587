// Stand-in for the Google Play Games sign-in service (GooglePlayGames.PlayGamesPlatform).
// A small local replacement, not the original plugin: the user signs in locally and scores stay in memory.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	/// <summary>
	/// A local social platform: one local player, leaderboards kept in memory.
	/// </summary>
	public class PlayGamesPlatform : ISocialPlatform {

		static PlayGamesPlatform instance;
		LocalUser user = new LocalUser();
		/// <summary>
		/// The best score reported to each board.
		/// </summary>
		Dictionary<string, long> scores = new Dictionary<string, long>();

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
					instance = new PlayGamesPlatform();
				return instance;
			}
		}

		public ILocalUser localUser
		{
			get { return user; }
		}

		/// <summary>
		/// Makes this platform Social's active platform.
		/// </summary>
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}//	END Activate.

		/// <summary>
		/// Keeps the score on the board when signed in (a board keeps the best). Answers whether it was kept.
		/// </summary>
		public void ReportScore(long score, string board, System.Action<bool> callback)
		{
			if (user.authenticated && (!scores.ContainsKey(board) || score > scores[board]))
				scores[board] = score;
			callback(user.authenticated);
		}//	END ReportScore.

		/// <summary>
		/// Prints the board.
		/// </summary>
		public void ShowLeaderboardUI(string board)
		{
			if (scores.ContainsKey(board))
				Debug.Log("Leaderboard " + board + ": " + user.userName + " " + scores[board]);
			else
				Debug.Log("Leaderboard " + board + ": no scores");
		}//	END ShowLeaderboardUI.

		/// <summary>
		/// A local token when signed in, else empty.
		/// </summary>
		public string GetToken()
		{
			return user.authenticated ? "local-token" : "";
		}//	END GetToken.

		/// <summary>
		/// The local player; signing in always succeeds.
		/// </summary>
		class LocalUser : ILocalUser {

			public bool authenticated { get; private set; }

			public string userName
			{
				get { return authenticated ? "Local Player" : ""; }
			}

			public void Authenticate(System.Action<bool> callback)
			{
				authenticated = true;
				callback(true);
			}

		}//	END LocalUser.

	}//	END PlayGamesPlatform.
}
