// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms) and the sign-in and
// achievements service behind it (outside service): Authenticate signs a local player in; reported scores and
// achievement progress are kept (signed in only); the services' own screens print what was reported.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ILocalUser localUser
		{
			get { return StandInSocial.user; }
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool ok = StandInSocial.user.authenticated;
			if (ok)
				StandInSocial.progress[achievementID] = progress;
			if (callback != null)
				callback(ok);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = StandInSocial.user.authenticated;
			if (ok)
				StandInSocial.scores[board] = score;
			if (callback != null)
				callback(ok);
		}

		public static void ShowAchievementsUI()
		{
			Debug.Write("Social: achievements" + string.Concat(StandInSocial.progress.Select(p => ", " + p.Key + " " + p.Value + "%")));
		}

		public static void ShowLeaderboardUI()
		{
			Debug.Write("Social: leaderboards" + string.Concat(StandInSocial.scores.Select(s => ", " + s.Key + " " + s.Value)));
		}
	}

	// The service's side: the local player and what was reported.
	internal class StandInSocial : ILocalUser
	{
		internal static StandInSocial user = new StandInSocial();
		internal static Dictionary<string, double> progress = new Dictionary<string, double>();
		internal static Dictionary<string, long> scores = new Dictionary<string, long>();

		internal bool signedIn;

		public bool authenticated
		{
			get { return signedIn; }
		}

		public void Authenticate(Action<bool> callback)
		{
			signedIn = true;
			if (callback != null)
				callback(true);
		}

		// Signed out, nothing reported (a new world).
		internal static void Reset()
		{
			user = new StandInSocial();
			progress.Clear();
			scores.Clear();
		}
	}
}
