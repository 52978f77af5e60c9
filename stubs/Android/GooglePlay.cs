// Stand-ins for the Android native plugin's Google Play games classes: sign-in connects at once,
// the leaderboard keeps each id's best submitted score and prints them when shown.
using System;
using System.Collections.Generic;

public class GooglePlayConnection {
	public static readonly GooglePlayConnection instance = new GooglePlayConnection();
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

	public void connect() {
		state = GPConnectionState.STATE_CONNECTED;
	}

	public void disconnect() {
		state = GPConnectionState.STATE_DISCONNECTED;
	}
}

public class GooglePlayManager {
	public static readonly GooglePlayManager instance = new GooglePlayManager();
	public readonly Dictionary<string, int> bestScores = new Dictionary<string, int>();

	public void SubmitScoreById(string leaderboardId, int score) {
		if (!bestScores.TryGetValue(leaderboardId, out int best) || score > best) {
			bestScores[leaderboardId] = score;
		}
	}

	public void ShowLeaderBoardById(string leaderboardId) {
		bestScores.TryGetValue(leaderboardId, out int best);
		Console.WriteLine("[leaderboard] " + leaderboardId + ": " + best);
	}
}

public class GooglePlusAPI {
	public static readonly GooglePlusAPI instance = new GooglePlusAPI();
	public bool hasDefaultAccount = true;

	public void ClearDefaultAccount() {
		hasDefaultAccount = false;
	}
}
