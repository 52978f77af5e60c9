// Stand-in for the Unity engine: sprites, textures, materials, audio clips, Resources and
// PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public sealed class Texture2D : Object {
		public readonly int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public sealed class Sprite : Object {
		Rect rect;
		float pixelsPerUnit;
		Vector2 normalizedPivot;

		/// <summary>The pivot is given from 0 to 1 across the rectangle.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) {
			return new Sprite { name = texture.name, rect = rect, normalizedPivot = pivot, pixelsPerUnit = pixelsPerUnit };
		}

		/// <summary>The sprite's rectangle in its own units, around its pivot.</summary>
		public Bounds bounds {
			get {
				Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0);
				return new Bounds(new Vector3((0.5f - normalizedPivot.x) * size.x, (0.5f - normalizedPivot.y) * size.y, 0), size);
			}
		}
	}

	public sealed class Material : Object {
		public Material(string name) { this.name = name; }
	}

	public sealed class AudioClip : Object {
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public static class Resources {
		/// <summary>
		/// Every PNG under Resources/path beside the program becomes a sprite named after its file,
		/// 100 pixels a unit, pivot in the centre, its size read from the PNG header.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object {
			List<T> found = new List<T>();
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (!Directory.Exists(folder)) return found.ToArray();
			string[] files = Directory.GetFiles(folder, "*.png", SearchOption.AllDirectories);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files) {
				byte[] header = new byte[24];
				using (FileStream stream = File.OpenRead(file)) stream.ReadExactly(header, 0, 24);
				Texture2D texture = new Texture2D(BigEndian(header, 16), BigEndian(header, 20)) { name = Path.GetFileNameWithoutExtension(file) };
				found.Add((T)(Object)Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100));
			}
			return found.ToArray();
		}

		static int BigEndian(byte[] bytes, int at) {
			return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
		}
	}

	/// <summary>
	/// Kept in a file (PLAYERPREFS_FILE, else playerprefs.txt in the working folder), one
	/// "key, kind, value" line a key, written on every change so progress outlasts the run.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values;

		static string FilePath {
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; }
		}

		static Dictionary<string, object> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath)) {
					foreach (string line in File.ReadAllLines(FilePath)) {
						string[] parts = line.Split('\t');
						if (parts.Length != 3) continue;
						values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
							: parts[1] == "float" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		static void Set(string key, object value) { Values[key] = value; Save(); }

		public static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in Values) {
				string kind = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
				lines.Add(pair.Key + "\t" + kind + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(FilePath, lines);
		}
	}
}
