// Stand-in for the Unity engine's Social and its SocialPlatforms interfaces (engine stand-in; not the real engine).
using System;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
	}

	// Named by the game as a parameter type only.
	public interface IAchievement
	{
	}
}

namespace UnityEngine
{
	// Sign-in stand-in: nobody is ever signed in.
	public static class Social
	{
		sealed class LocalUser : ILocalUser
		{
			public bool authenticated { get { return false; } }
		}

		static readonly ILocalUser user = new LocalUser();

		public static ILocalUser localUser { get { return user; } }

		// Logs the request and answers false: with nobody signed in nothing is reported.
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log(string.Format(CultureInfo.InvariantCulture, "Social.ReportProgress({0}, {1})", achievementID, progress));
			if (callback != null) {
				callback(false);
			}
		}
	}
}
