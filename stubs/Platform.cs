// Stand-in for the Unity engine's device side (UnityEngine): time, input fed by the host, the screen,
// scene loading, screenshots, PlayerPrefs, the log and the Social API that a platform plugs into.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float deltaTime { get { return timeScale / 60; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public enum KeyCode { None, Space, Return, Escape, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	/// <summary>What the host fed for this one frame.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly HashSet<int> buttons = new HashSet<int>();
		internal static float mouseX, mouseY;

		public static bool anyKeyDown { get { return keys.Count > 0 || buttons.Count > 0 || Host.touch != null; } }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return buttons.Contains(button); }
		public static float GetAxis(string axisName) { return axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>The host builds that scene after the current frame.</summary>
		public static void LoadLevel(int index) { Host.pendingLevel = index; }

		/// <summary>There is no renderer: writes a blank image of the screen's size times superSize.</summary>
		public static void CaptureScreenshot(string filename, int superSize) { Host.WriteBlankPng(filename, Screen.width * superSize, Screen.height * superSize); }
	}

	/// <summary>Kept in memory; Save writes them to a plain file in the working folder, read back at first use.</summary>
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, object> store;

		internal static Dictionary<string, object> Store
		{
			get
			{
				if (store == null)
				{
					store = new Dictionary<string, object>();
					if (System.IO.File.Exists(File))
						foreach (string[] part in System.IO.File.ReadAllLines(File).Select(line => line.Split('\t', 3)))
							store[part[0]] = part[1] == "int" ? int.Parse(part[2]) : part[2];
				}
				return store;
			}
		}

		internal static IEnumerable<string> Lines() { return Store.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value); }

		public static int GetInt(string key) { return Store.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static string GetString(string key) { return Store.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { Store[key] = value; }
		public static void SetString(string key, string value) { Store[key] = value; }
		public static bool HasKey(string key) { return Store.ContainsKey(key); }
		public static void DeleteAll() { Store.Clear(); }
		public static void Save() { System.IO.File.WriteAllLines(File, Lines()); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Log.WriteLine(message); }

		// Editor drawing: nothing to do here.
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public enum AndroidActivityIndicatorStyle { Large }

	/// <summary>There is no device: each call writes a log line.</summary>
	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { Debug.Log("activity indicator: " + style); }
		public static void StartActivityIndicator() { Debug.Log("activity indicator: started"); }
	}

	/// <summary>Forwards to the platform plugged in as Active.</summary>
	public static class Social
	{
		public static ISocialPlatform Active;
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}
}
