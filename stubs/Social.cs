// Stand-in for the engine's social platform API (UnityEngine.Social, UnityEngine.SocialPlatforms):
// the active platform's signed-in user and achievement reports. Until a platform is activated there
// is nobody signed in and every report answers false.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class Nobody : ILocalUser
		{
			public bool authenticated => false;
		}

		public static ISocialPlatform Active;
		public static ILocalUser localUser => Active?.localUser ?? new Nobody();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (Active == null) callback(false);
			else Active.ReportProgress(achievementID, progress, callback);
		}
	}
}
