// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialised; a shown ad finishes at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string gameId, bool testMode)
		{
			initialized = true;
			Debug.Log("Ads: initialised for " + gameId + (testMode ? " (test mode)" : ""));
		}

		/// <summary>
		/// Ignores placementId: any placement counts as ready once Initialize has run.
		/// </summary>
		public static bool IsReady(string placementId) { return initialized; }

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("Ads: showing " + placementId);
			showOptions?.resultCallback?.Invoke(initialized ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
