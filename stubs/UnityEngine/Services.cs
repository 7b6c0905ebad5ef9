// Stand-in for the engine's services (UnityEngine): Time, Screen, Debug, Application, Resources, SystemInfo,
// Input (fed by the start program) and PlayerPrefs (kept in a file).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		/// <summary>
		/// Plain settable fields that start at 960 by 640, where Unity's Screen reports the real
		/// screen size.
		/// </summary>
		public static int width = 960;
		public static int height = 640;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) { EngineLoop.RequestLoad(index); }
		/// <summary>
		/// Only prints the URL, where Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static void Register(string path, Object asset) { assets[path] = asset; }
		public static Object Load(string path) { Object asset; return assets.TryGetValue(path, out asset) ? asset : null; }
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class SystemInfo
	{
		/// <summary>
		/// Fixed at Handheld unless assigned, where Unity reports the type of the running device.
		/// </summary>
		public static DeviceType deviceType = DeviceType.Handheld;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly bool[] buttonsUp = new bool[3];
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static int touchCount { get { return touches.Length; } }
		public static bool GetMouseButtonUp(int button) { return buttonsUp[button]; }
		public static void ReleaseMouseButton(int button) { buttonsUp[button] = true; }

		internal static void EndFrame()
		{
			touches = new Touch[0];
			Array.Clear(buttonsUp, 0, buttonsUp.Length);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> _values;
		static string _path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".sniper-playerprefs");

		public static string path { get { return _path; } set { _path = value; _values = null; } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (_values != null) return _values;
				_values = new Dictionary<string, int>();
				if (File.Exists(_path))
					foreach (string line in File.ReadAllLines(_path))
					{
						int split = line.LastIndexOf('=');
						if (split > 0) _values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
					}
				return _values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { int v; return Values.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in Values) lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(_path, lines);
		}
	}
}
