// Stand-in for Unity's Time, Debug, Application, PlayerPrefs, SystemInfo, Screen, Input and Caching.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		// The fixed length of one simulated frame in seconds.
		public const float Step = 1f / 30f;

		static double s_time, s_realtime;

		public static float time { get { return (float)s_time; } }
		public static float deltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get { return (float)s_realtime; } }
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			deltaTime = Step * timeScale;
			s_time += (double)Step * timeScale;
			s_realtime += Step;
		}

		// The real time since startup goes on: the process has not started again.
		internal static void Reset()
		{
			s_time = 0;
			deltaTime = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message) { Write(message, LogType.Log); }
		public static void Log(object message, Object context) { Write(message, LogType.Log); }
		public static void LogWarning(object message) { Write(message, LogType.Warning); }
		public static void LogWarning(object message, Object context) { Write(message, LogType.Warning); }
		public static void LogError(object message) { Write(message, LogType.Error); }
		public static void LogError(object message, Object context) { Write(message, LogType.Error); }

		public static void LogException(Exception exception)
		{
			Console.WriteLine("[Exception] " + exception);
			Application.Raise(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
		}

		public static void LogException(Exception exception, Object context) { LogException(exception); }

		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine("[" + type + "] " + text);
			Application.Raise(text, "", type);
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		internal static string s_loadedLevelName = "";
		static LogCallback s_registered;

		public static void RegisterLogCallback(LogCallback handler) { s_registered = handler; }

		internal static void Raise(string condition, string stackTrace, LogType type)
		{
			if (s_registered != null) s_registered(condition, stackTrace, type);
		}

		/// <summary>
		/// These are fixed values, whereas Unity reports the platform, editor state and version of
		/// the running build.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static string version { get { return "1.0.0"; } }
		public static string loadedLevelName { get { return s_loadedLevelName; } }

		public static void LoadLevel(string name) { EngineHost.LoadLevel(name); }

		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		public static void Quit() { Debug.Log("Application.Quit"); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the life of the process, and Save does nothing, whereas
		/// Unity keeps PlayerPrefs on disk across runs.
		/// </summary>
		static Dictionary<string, object> s_values = new Dictionary<string, object>();

		public static void SetInt(string key, int value) { s_values[key] = value; }
		public static void SetFloat(string key, float value) { s_values[key] = value; }
		public static void SetString(string key, string value) { s_values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return s_values.ContainsKey(key); }
		public static void DeleteKey(string key) { s_values.Remove(key); }
		public static void DeleteAll() { s_values.Clear(); }
		public static void Save() { }

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return s_values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}

		public static string deviceModel { get { return "Stand-in device"; } }

		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed, whereas Unity reports the current resolution of the screen or window.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Menu = 319, Mouse0 = 323, Mouse1 = 324 }

	// No input device: nothing is pressed or touched.
	public static class Input
	{
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static int touchCount { get { return 0; } }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static bool GetKey(KeyCode key) { return false; }
		// A key the host pressed reads as down during the next frame.
		internal static KeyCode? s_pressed;
		public static bool GetKeyDown(KeyCode key) { return s_pressed == key; }
		public static bool GetKeyUp(KeyCode key) { return false; }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
		public static long maximumAvailableDiskSpace { get; set; } = 4L << 30;
	}
}
