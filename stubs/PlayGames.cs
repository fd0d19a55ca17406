// Stand-in for the sign-in and achievements service (GooglePlayGames, GooglePlayGames.BasicApi).
// Silent sign-in fails until the user has signed in once since InitializeInstance; a sign-in the
// user asks for succeeds. Achievement reports are printed and answer true only while signed in.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance { get; private set; }
		public static bool DebugLogEnabled;
		bool signedIn;

		public ILocalUser localUser => this;
		public bool authenticated => signedIn;

		public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) => Instance = new PlayGamesPlatform();
		public static void Activate() => Social.Active = Instance;

		public void Authenticate(Action<bool> callback, bool silent = false)
		{
			if (!silent) signedIn = true;
			Console.WriteLine("Play Games sign-in " + (signedIn ? "succeeded" : "failed"));
			callback(signedIn);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Console.WriteLine($"Play Games achievement {achievementID} progress {progress}" + (signedIn ? "" : " refused: signed out"));
			callback(signedIn);
		}
	}
}
