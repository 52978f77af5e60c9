// Drives the level that the example builds, as a player would: loads it, presses keys and
// buttons, and reads where things stand. The tests share the engine, so none run in parallel.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play {
	/// <summary>What the game printed since the last Load.</summary>
	public static StringWriter Log;

	/// <summary>
	/// Fresh saved data (then what saved sets), level 0 loaded and awake, what awake changes, then
	/// one frame run.
	/// </summary>
	public static void Load(int seed = 1, Action saved = null, Action awake = null) {
		Console.SetOut(Log = new StringWriter());
		PlayerPrefs.DeleteAll();
		if (saved != null) saved();
		UnityEngine.Random.seed = seed;
		GooglePlayConnection.instance.disconnect();
		Engine.quitRequested = false;
		Level.Register();
		Engine.LoadLevel(0);
		if (awake != null) awake();
		Engine.Frame();
	}

	/// <summary>StartGame, then long enough for the hero to reach the first End.</summary>
	public static void StartGame() {
		UICalls.instance.StartGame();
		Engine.Run(3);
	}

	public static GameObject Front { get { return PlatFormGenerate.instance.WorkingPlatForms.ToArray()[0]; } }
	public static GameObject Next { get { return PlatFormGenerate.instance.singleRamp; } }
	public static float StickBase { get { return Front.collider2D.bounds.max.x; } }

	/// <summary>Holds Space until the stick is the given length.</summary>
	public static void Grow(float length) {
		Input.Press(KeyCode.Space);
		do Engine.Frame(); while (StickSystem.instance.gameObj.transform.localScale.y < length);
	}

	/// <summary>A stick of the given length: grows it, lets go and waits.</summary>
	public static void Drop(float length, float wait = 4) {
		Grow(length);
		Input.Release(KeyCode.Space);
		Engine.Run(wait);
	}

	/// <summary>A stick that ends in the middle of the next platform.</summary>
	public static void DropOnNext(float wait = 4) {
		Drop(Next.collider2D.bounds.center.x - StickBase, wait);
	}
}
