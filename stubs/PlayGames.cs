// Stand-in for the Google Play Games plugin (GooglePlayGames, GooglePlayGames.BasicApi): a sign-in
// service, not rebuilt. There is no account: sign-in answers signed in, reports are kept and logged.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static bool DebugLogEnabled;
		public readonly List<string> achievements = new List<string>(), scores = new List<string>();

		/// <summary>Makes the platform Social.Active, keeping the one already active.</summary>
		public static void Activate()
		{
			if (!(Social.Active is PlayGamesPlatform))
				Social.Active = new PlayGamesPlatform();
		}

		public ILocalUser localUser { get; } = new PlayGamesLocalUser();

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			achievements.Add(achievementID + " " + progress);
			Debug.Log("play games: achievement " + achievementID + " " + progress);
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			scores.Add(board + " " + score);
			Debug.Log("play games: score " + score + " on " + board);
			callback(true);
		}

		public void ShowAchievementsUI() { Debug.Log("play games: achievements [" + string.Join(", ", achievements) + "]"); }
		public void ShowLeaderboardUI() { Debug.Log("play games: leaderboards [" + string.Join(", ", scores) + "]"); }
	}
}

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Debug.Log("play games: signed in");
			callback(true);
		}
	}
}
