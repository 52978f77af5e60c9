// Stand-in for the Unity engine: the player loop that the host drives, levels, coroutines, time,
// input, the application and the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// What the host program uses: it registers level builders and layer names, loads a level, then
	/// runs frames. Each frame: Start, FixedUpdate, physics step, Update, coroutines, LateUpdate,
	/// pending destroys, then time moves on by 0.02 s and a requested level loads.
	/// </summary>
	public static class Engine {
		public static readonly List<Action> levels = new List<Action>();
		public static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
		public static bool quitRequested;
		internal static int frameCount;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static int loadedLevel, requestedLevel = -1;
		static bool loading;
		static readonly Dictionary<(Type, string), (MethodInfo method, bool takesArgument)> messages = new Dictionary<(Type, string), (MethodInfo, bool)>();

		/// <summary>Destroys everything, runs the builder, then wakes what it made in creation order.</summary>
		public static void LoadLevel(int index) {
			foreach (GameObject gameObject in objects) gameObject.DestroyNow();
			Purge();
			coroutines.Clear();
			Physics2D.contacts.Clear();
			loadedLevel = index;
			loading = true;
			try { levels[index](); } finally { loading = false; }
			Wake();
		}

		public static void Frame() {
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (behaviour.awake && !behaviour.started && Live(behaviour)) {
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			// FixedUpdate and the physics step run exactly once a frame in this stub, unlike
			// Unity, which runs them on their own fixed clock zero or more times a frame.
			SendAll("FixedUpdate");
			Physics2D.Step(Time.deltaTime);
			SendAll("Update");
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				if (!coroutine.Alive() || (coroutine.Due() && !coroutine.Step())) coroutines.Remove(coroutine);
			}
			SendAll("LateUpdate");
			foreach (Object obj in pendingDestroy.ToArray()) {
				if (obj is GameObject gameObject) gameObject.DestroyNow();
				else if (obj is Component component && component.gameObject.components.Remove(component)) component.destroyed = true;
			}
			pendingDestroy.Clear();
			Purge();
			Input.EndFrame();
			frameCount++;
			if (requestedLevel >= 0) {
				int level = requestedLevel;
				requestedLevel = -1;
				LoadLevel(level);
			}
		}

		/// <summary>Runs frames until the given time has passed or the game quits.</summary>
		public static void Run(float seconds) {
			int frames = Mathf.RoundToInt(seconds / Time.deltaTime);
			for (int i = 0; i < frames && !quitRequested; i++) Frame();
		}

		/// <summary>Awake for every behaviour not yet woken whose object is active.</summary>
		internal static void Wake() {
			if (loading) return;
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (!behaviour.awake && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy) {
					behaviour.awake = true;
					Send(behaviour, "Awake");
				}
			}
		}

		static void Purge() {
			objects.RemoveAll(o => o.destroyed);
			components.RemoveAll(c => c.destroyed);
		}

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (Component component in components) {
				if (component is MonoBehaviour behaviour) found.Add(behaviour);
			}
			return found;
		}

		internal static bool Live(Behaviour behaviour) {
			return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		internal static void SendAll(string message) {
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (behaviour.started && Live(behaviour)) Send(behaviour, message);
			}
		}

		/// <summary>Calls the message on every live, woken script of the object.</summary>
		internal static void SendTo(GameObject gameObject, string message, object argument) {
			foreach (Component component in gameObject.components.ToArray()) {
				if (component is MonoBehaviour behaviour && behaviour.awake && Live(behaviour)) Send(behaviour, message, argument);
			}
		}

		static void Send(MonoBehaviour behaviour, string message, object argument = null) {
			Type type = behaviour.GetType();
			if (!messages.TryGetValue((type, message), out (MethodInfo method, bool takesArgument) found)) {
				MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				found = messages[(type, message)] = (method, method != null && method.GetParameters().Length > 0);
			}
			if (found.method == null) return;
			try {
				found.method.Invoke(behaviour, found.takesArgument ? new[] { argument } : null);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	public sealed class Coroutine {
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		int resumeFrame;
		float resumeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal bool Alive() { return !owner.destroyed && owner.gameObject.activeInHierarchy; }
		internal bool Due() { return Engine.frameCount >= resumeFrame && Time.time >= resumeTime - 0.0001f; }

		/// <summary>Runs to the next yield; false once the routine has ended.</summary>
		internal bool Step() {
			if (!routine.MoveNext()) return false;
			resumeFrame = Engine.frameCount + 1;
			resumeTime = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
			return true;
		}
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		/// <summary>
		/// Every frame lasts 0.02 s in this stub, unlike Unity, where deltaTime is the measured
		/// length of the last frame; Run(1) is therefore 50 frames.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return Engine.frameCount * deltaTime; } }
	}

	public static class Application {
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static void LoadLevel(int index) { Engine.requestedLevel = index; }
		/// <summary>
		/// This stub prints the link instead of opening it, unlike Unity, which hands it to the
		/// device's browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
		public static void Quit() {
			Engine.SendAll("OnApplicationQuit");
			Engine.quitRequested = true;
		}
	}

	public static class Screen {
		/// <summary>
		/// The screen is a fixed 1080 by 1920 until SetResolution, unlike Unity, which reports the
		/// real display.
		/// </summary>
		public static int width { get; private set; } = 1080;
		public static int height { get; private set; } = 1920;
		public static bool autorotateToLandscapeLeft, autorotateToLandscapeRight, autorotateToPortrait, autorotateToPortraitUpsideDown;
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	/// <summary>
	/// Only three keys exist in this stub, while Unity's KeyCode has far more, so Program's press
	/// command rejects any other key name.
	/// </summary>
	public enum KeyCode { A, Space, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
	}

	/// <summary>The host sets keys and the one finger between frames.</summary>
	public static class Input {
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static TouchPhase? finger;

		public static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
		public static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }
		public static void TouchDown() { finger = TouchPhase.Began; }
		public static void TouchUp() { if (finger != null) finger = TouchPhase.Ended; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static int touchCount { get { return finger == null ? 0 : 1; } }
		/// <summary>
		/// This stub ignores the index, and with no finger down finger.Value throws, unlike Unity,
		/// which checks the index against touchCount.
		/// </summary>
		public static Touch GetTouch(int index) { return new Touch { phase = finger.Value }; }

		internal static void EndFrame() {
			down.Clear();
			up.Clear();
			if (finger == TouchPhase.Began) finger = TouchPhase.Stationary;
			else if (finger == TouchPhase.Ended) finger = null;
		}
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
		public static int NameToLayer(string layerName) { return Engine.layers.TryGetValue(layerName, out int layer) ? layer : -1; }
	}
}
