// Stand-in for the ad service (UnityEngine.Advertisements): a placement is ready once the service
// is initialised, and showing one prints it and answers Finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string gameId) => initialized = true;
		public static bool IsReady(string placementId) => initialized;

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Console.WriteLine("Ad shown: " + placementId);
			showOptions.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
