// Stand-in for Prime31's Play Games services (sign-in, leaderboards, achievements; the realtime
// room is GPGMultiplayer.cs). A sign-in and game service is not rebuilt: the local player is the
// one the settings GPG_PLAYER_ID and GPG_PLAYER_NAME name, signed in only while GPG_PLAYER_ID is
// set. Scores are kept in PlayGamesScores.txt ("<leaderboard> <player>=<best score>" a line) and
// unlocked achievements in PlayGamesAchievements.txt ("<achievement>=<player>" a line), both in
// Application.persistentDataPath. Written from the game's calls; not the plug-in's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31 {

	public enum GPGLeaderboardTimeScope { AllTime }

	public class GPGPlayerInfo {
		public string playerId;
		public string name;
	}

	/// <summary>One leaderboard entry: rank 1 is the highest score.</summary>
	public class GPGScore {
		public string playerId;
		public int rank;
		public long value;
	}

	public static class GPGManager {
		public static event Action<List<GPGScore>> loadScoresSucceededEvent;

		static GPGManager() { Engine.resetHooks += () => loadScoresSucceededEvent = null; }

		internal static void ScoresLoaded(List<GPGScore> scores) {
			if (loadScoresSucceededEvent != null) loadScoresSucceededEvent(scores);
		}
	}

	public static class PlayGameServices {
		const string scoresFile = "PlayGamesScores.txt";
		const string achievementsFile = "PlayGamesAchievements.txt";

		static string PlayerId { get { return Environment.GetEnvironmentVariable("GPG_PLAYER_ID"); } }

		public static bool isSignedIn() { return !string.IsNullOrEmpty(PlayerId); }

		public static GPGPlayerInfo getLocalPlayerInfo() {
			return new GPGPlayerInfo { playerId = PlayerId, name = Environment.GetEnvironmentVariable("GPG_PLAYER_NAME") };
		}

		public static void submitScore(string leaderboardId, long score) { submitScore(leaderboardId, score, null); }

		/// <summary>Keeps the player's best score on the leaderboard.</summary>
		public static void submitScore(string leaderboardId, long score, string metadata) {
			Debug.output("Play Games: submit score " + score + " to " + leaderboardId);
			string key = leaderboardId + " " + PlayerId, old; long best;
			if (PlayerPrefs.Read(scoresFile).TryGetValue(key, out old) && long.TryParse(old, out best) && best >= score) return;
			PlayerPrefs.Write(scoresFile, key, score.ToString());
		}

		/// <summary>Answers on the next frame through GPGManager.loadScoresSucceededEvent, best first.</summary>
		public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow) {
			Debug.output("Play Games: load scores of " + leaderboardId);
			List<GPGScore> scores = new List<GPGScore>();
			foreach (KeyValuePair<string, string> kv in PlayerPrefs.Read(scoresFile)) {
				int space = kv.Key.IndexOf(' ');
				long value;
				if (space < 0 || kv.Key.Substring(0, space) != leaderboardId || !long.TryParse(kv.Value, out value)) continue;
				scores.Add(new GPGScore { playerId = kv.Key.Substring(space + 1), value = value });
			}
			scores.Sort((a, b) => b.value.CompareTo(a.value));
			// Equal scores share a rank.
			for (int i = 0; i < scores.Count; i++) scores[i].rank = i > 0 && scores[i].value == scores[i - 1].value ? scores[i - 1].rank : i + 1;
			Engine.Later(1, () => GPGManager.ScoresLoaded(scores));
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification) {
			Debug.output("Play Games: unlock achievement " + achievementId);
			PlayerPrefs.Write(achievementsFile, achievementId, PlayerId);
		}
	}
}
