// Stand-in for the Google Play Games plug-in (no sign-in service here): sign-in succeeds while the
// phone's network is on; scores and achievement progress are kept per id while signed in.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesLocalUser : ILocalUser {
		internal bool authenticated;

		/// <summary>
		/// This stub runs the callback at once, inside this call; the plug-in signs in
		/// asynchronously and calls back later.
		/// </summary>
		public void Authenticate(Action<bool> callback) {
			authenticated = Application.internetReachability != NetworkReachability.NotReachable;
			Debug.Log("Play Games: sign-in " + (authenticated ? "succeeded" : "failed"));
			callback(authenticated);
		}

		public void GetStats(Action<CommonStatusCodes, PlayerStats> callback) {
			callback(authenticated ? CommonStatusCodes.Success : CommonStatusCodes.SignInRequired, new PlayerStats());
		}
	}

	public class PlayGamesPlatform : ISocialPlatform {
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; private set; }
		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
		readonly Dictionary<string, double> kept = new Dictionary<string, double>();

		public ILocalUser localUser => user;

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) {
			Instance ??= new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate() {
			Social.Active = Instance ??= new PlayGamesPlatform();
			Debug.Log("Play Games: active");
			return Instance;
		}

		public void ReportScore(long score, string board, Action<bool> callback) { Report("score", board, score, callback); }
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { Report("progress", achievementID, progress, callback); }

		void Report(string what, string id, double value, Action<bool> callback) {
			if (user.authenticated) kept[id] = value;
			Debug.Log("Play Games: " + what + " " + id + " " + value + (user.authenticated ? "" : " refused"));
			callback(user.authenticated);
		}

		public void ShowLeaderboardUI(string board) {
			// This stub only logs, where the plug-in opens the leaderboard screen; a board with no
			// kept score throws KeyNotFoundException here.
			Debug.Log("Play Games: leaderboard " + board + " shows " + kept[board]);
		}
	}
}

namespace GooglePlayGames.BasicApi {
	public class PlayGamesClientConfiguration {
		public class Builder {
			public Builder RequireGooglePlus() => this;
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
		}
	}

	public enum CommonStatusCodes { Success, SignInRequired }

	public class PlayerStats {
		public bool HasDaysSinceLastPlayed() => false;
	}
}

namespace GooglePlayGames.Native.PInvoke {
	public class PlatformConfiguration { }
}
