// Stand-in for the engine's game services API (UnityEngine.Social, UnityEngine.SocialPlatforms), written for this project's scripts; keeps scores and achievements in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string userName { get; }
	}

	public interface IScore
	{
		string leaderboardID { get; set; }
		long value { get; set; }
		DateTime date { get; }
	}

	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
		DateTime lastReportedDate { get; }
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		IScore[] scores { get; }
		void LoadScores(Action<bool> callback);
	}

	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }
		public string userName { get { return authenticated ? "Player" : ""; } }
		/// <summary>
		/// Signs in at once and always reports success with the name "Player", where Unity hands
		/// sign-in to the active platform, which answers later and may fail.
		/// </summary>
		public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
	}

	public class Score : IScore
	{
		public string leaderboardID { get; set; }
		public long value { get; set; }
		public DateTime date { get; set; }
		public override string ToString() { return leaderboardID + ": " + value; }
	}

	public class Achievement : IAchievement
	{
		public string id { get; set; }
		public double percentCompleted { get; set; }
		public bool completed { get { return percentCompleted >= 100; } }
		public DateTime lastReportedDate { get; set; }
	}

	public class Leaderboard : ILeaderboard
	{
		public string id { get; set; }
		public IScore[] scores { get; private set; }
		public Leaderboard() { scores = new IScore[0]; }
		public void LoadScores(Action<bool> callback) { Social.LoadScores(id, s => scores = s); callback(true); }
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		static readonly LocalUser user = new LocalUser();
		static readonly List<Score> scores = new List<Score>();
		static readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();

		public static ILocalUser localUser { get { return user; } }

		public static void ReportScore(long score, string leaderboardID, Action<bool> callback)
		{
			scores.Add(new Score { leaderboardID = leaderboardID, value = score, date = DateTime.Now });
			callback(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Achievement a;
			if (!achievements.TryGetValue(achievementID, out a)) achievements[achievementID] = a = new Achievement { id = achievementID };
			a.percentCompleted = Math.Max(a.percentCompleted, progress);
			a.lastReportedDate = DateTime.Now;
			callback(true);
		}

		public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
		{
			List<Score> list = scores.FindAll(s => s.leaderboardID == leaderboardID);
			list.Sort((a, b) => b.value.CompareTo(a.value));
			callback(list.ToArray());
		}

		public static void LoadAchievements(Action<IAchievement[]> callback) { callback(new List<Achievement>(achievements.Values).ToArray()); }
		public static ILeaderboard CreateLeaderboard() { return new Leaderboard(); }
		public static IAchievement CreateAchievement() { return new Achievement(); }
	}
}
