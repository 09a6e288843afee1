// Stand-in for the Unity 4 engine services that src/ calls: Time, Screen, Application, Debug,
// PlayerPrefs (a text file the host names), Resources (Resources/<path>.txt as TextAssets).
// Written from its callers; not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }
	public enum SystemLanguage { English, Spanish }
	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android }

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float unscaledDeltaTime = 1f / 60f;
		public static float realtimeSinceStartup;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 1f / 60f;
		public static float maximumDeltaTime = 1f / 3f;
		internal static float fixedTime;
		internal static bool inFixed;

		internal static void Advance()
		{
			realtimeSinceStartup += unscaledDeltaTime;
			deltaTime = unscaledDeltaTime * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = deltaTime = realtimeSinceStartup = fixedTime = 0;
			timeScale = 1f;
		}
	}

	public static class Screen
	{
		public static int width = 1440;
		public static int height = 900;
		public static bool fullScreen;
		public static bool showCursor = true;
		public static int sleepTimeout;
		public static Resolution[] resolutions { get { return new[] { new Resolution { width = width, height = height } }; } }
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		internal static readonly List<LogCallback> logCallbacks = new List<LogCallback>();
		public static int targetFrameRate;
		public static string dataPath = Path.Combine(Directory.GetCurrentDirectory(), "Program_Data");
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static Func<string> screenText = () => string.Join("\n", GUI.screen);

		public static int levelCount { get { return Host.sceneCount; } }
		public static int loadedLevel { get { return Host.loadedLevel; } }
		public static string loadedLevelName { get { return Host.SceneName(Host.loadedLevel); } }
		public static void LoadLevel(int index) { Host.RequestLoad(index); }
		public static void LoadLevel(string name) { Host.RequestLoad(name); }

		public static void Quit()
		{
			Host.quit = true;
			// Only sets the host's quit flag and prints "quit"; Unity's Quit ends the player.
			Console.WriteLine("quit");
		}

		public static void RegisterLogCallback(LogCallback handler)
		{
			logCallbacks.Clear();
			if (handler != null)
				logCallbacks.Add(handler);
		}

		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllText(filename, screenText());
		}
	}

	public static class Debug
	{
		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			// Prints to standard output with a prefix by type, and passes the callbacks an empty
			// stack trace where Unity passes one.
			Console.WriteLine((type == LogType.Error || type == LogType.Exception ? "error: " : type == LogType.Warning ? "warning: " : "log: ") + text);
			foreach (var callback in Application.logCallbacks.ToList())
				callback(text, string.Empty, type);
		}

		public static void Log(object message) { Write(message, LogType.Log); }
		public static void LogError(object message) { Write(message, LogType.Error); }
		public static void LogException(Exception exception) { Write(exception, LogType.Exception); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string file = "playerprefs.txt";

		// The host names the file; its values are read from it.
		public static void Open(string path)
		{
			file = path;
			values = null;
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(file))
						foreach (var line in File.ReadAllLines(file))
						{
							int i = line.IndexOf('=');
							if (i > 0)
								values[line.Substring(0, i)] = line.Substring(i + 1);
						}
				}
				return values;
			}
		}

		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out var v) && int.TryParse(v, out var n) ? n : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }

		public static void Save()
		{
			File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path)
		{
			string file = Path.Combine(folder, path + ".txt");
			if (!File.Exists(file))
				return null;
			// Only .txt files under the Resources folder are found, and each comes back as a
			// TextAsset; Unity loads assets of any type.
			return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}

		public static Object Load(string path, Type type)
		{
			var asset = Load(path);
			return type.IsInstanceOfType(asset) ? asset : null;
		}
	}
}
