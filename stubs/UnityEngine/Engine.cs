// Stand-in for the Unity engine (UnityEngine): values, time, input, screen, application, saves,
// maths and the log, with the members that the game calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.#}, {1:0.#}, {2:0.#})", x, y, z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>One finger and the back key, as the start feeds them; a touch that began or moved stays still on later frames.</summary>
	public static class Input
	{
		internal static bool escapeDown;
		internal static Touch? finger;
		public static Vector3 acceleration;

		public static bool GetKeyDown(KeyCode key)
		{
			return escapeDown;
		}

		public static int touchCount { get { return finger.HasValue ? 1 : 0; } }

		public static Touch[] touches { get { return finger.HasValue ? new Touch[] { finger.Value } : new Touch[0]; } }

		internal static void EndFrame()
		{
			escapeDown = false;
			if (finger.HasValue)
				finger = finger.Value.phase == TouchPhase.Ended ? (Touch?)null : new Touch { phase = TouchPhase.Stationary, position = finger.Value.position };
		}
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
		/// <summary>0: this machine does not know its screen's density.</summary>
		public static float dpi = 0;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			PlayerLoop.pendingLevel = name;
		}

		public static void Quit()
		{
			PlayerLoop.Print("Application.Quit");
			PlayerLoop.quit = true;
		}

		public static void OpenURL(string url)
		{
			PlayerLoop.Print("Application.OpenURL " + url);
		}
	}

	/// <summary>Strings by key, kept in a file of "key TAB value" lines: read at start, written by Save().</summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();
		private static string file;

		public static void Load(string path)
		{
			file = path;
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
					if (line.Contains("\t"))
						prefs[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in prefs)
				lines.Add(p.Key + "\t" + p.Value);
			File.WriteAllLines(file, lines);
		}

		public static bool HasKey(string key)
		{
			return prefs.ContainsKey(key);
		}

		public static string GetString(string key)
		{
			return HasKey(key) ? prefs[key] : "";
		}

		public static void SetString(string key, string value)
		{
			prefs[key] = value;
		}

		public static void DeleteAll()
		{
			prefs.Clear();
		}
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp(t, 0f, 1f);
		}

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		/// <summary>The int form leaves out max.</summary>
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			PlayerLoop.Print("Debug.Log " + message);
		}
	}
}
