// Stand-in for Facebook sign-in: no Facebook service here, so a log-in succeeds at once.
using System;

public static class FacebookSignIn {
	public static bool IsLoggedIn { get; private set; }

	public static void LogIn(Action<bool> onResult) {
		IsLoggedIn = true;
		onResult(IsLoggedIn);
	}
}
