// The start: a console host in the Unity player's place. It builds level 0, then runs the engine
// loop on commands read one a line from standard input, printing a status line after each.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program {
	const string Usage = "commands: wait S | press KEY | release KEY | touch | untouch | click NAME [N] | quit";

	public static void Main() {
		Level.Register();
		Engine.LoadLevel(0);
		Engine.Frame();
		Console.WriteLine(Status());
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			if (!Command(words)) Console.WriteLine(Usage);
			Console.WriteLine(Status());
		}
		// The app closing: the game hears OnApplicationQuit as on a device.
		if (!Engine.quitRequested) Application.Quit();
	}

	/// <summary>Carries out one command; false when it is not one.</summary>
	public static bool Command(string[] words) {
		KeyCode key;
		switch (words[0]) {
			case "wait":
				if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) return false;
				Engine.Run(seconds);
				return true;
			case "press":
				if (words.Length != 2 || !Enum.TryParse(words[1], out key)) return false;
				Input.Press(key);
				return true;
			case "release":
				if (words.Length != 2 || !Enum.TryParse(words[1], out key)) return false;
				Input.Release(key);
				return true;
			case "touch":
				Input.TouchDown();
				return true;
			case "untouch":
				Input.TouchUp();
				return true;
			case "click":
				return words.Length >= 2 && Click(words[1], words.Length > 2 ? words[2] : null);
		}
		return false;
	}

	/// <summary>What a UI button does: calls that public method of UICalls.</summary>
	static bool Click(string name, string argument) {
		MethodInfo method = typeof(UICalls).GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		if (method == null) return false;
		int number = 0;
		ParameterInfo[] parameters = method.GetParameters();
		bool takesNumber = parameters.Length == 1 && parameters[0].ParameterType == typeof(int);
		if (parameters.Length != (takesNumber ? 1 : 0) || (takesNumber && !int.TryParse(argument, out number))) return false;
		method.Invoke(UICalls.instance, takesNumber ? new object[] { number } : null);
		return true;
	}

	public static string Status() {
		UICalls ui = UICalls.instance;
		Vector3 hero = Player.instance.transform.position;
		GameObject stick = StickSystem.instance.gameObj;
		string open = string.Join(",", Array.FindAll(new[] {
			Level.IsOpen(ui.BeginUIWindow) ? "Begin" : null,
			ui.scoreText.transform.parent.gameObject.activeInHierarchy ? "HUD" : null,
			Level.IsOpen(ui.characterWindow) ? "Character" : null,
			Level.IsOpen(ui.chocklateOptionBuyWindow) ? "Buy" : null,
			Level.IsOpen(ui.EndUIWindow) ? "End" : null,
		}, name => name != null));
		string status = string.Format(CultureInfo.InvariantCulture, "t={0:F2} state={1} hero={2:F2},{3:F2} stick={4} score={5} chocolate={6} bg={7} open={8}",
			Time.time, Player.instance.gameState, hero.x, hero.y, stick == null ? "-" : stick.transform.localScale.y.ToString("F2", CultureInfo.InvariantCulture),
			ui.scoreText.text, ui.chocklateText.text, PlatFormGenerate.instance.backMode, open);
		if (Level.IsOpen(ui.EndUIWindow)) status += "\n" + ui.endScoreText.text + "\n" + ui.HighScoreText.text;
		return status;
	}
}
