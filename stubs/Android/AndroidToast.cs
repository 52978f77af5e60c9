// Stand-in for the Android native plugin's toast: prints the message as one line.
using System;

public class AndroidToast {
	public static void ShowToastNotification(string text) {
		Console.WriteLine("[toast] " + text);
	}
}
