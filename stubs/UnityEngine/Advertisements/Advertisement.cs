// Stand-in for Unity Ads: a rewarded video whose readiness and result are settings, and a banner that only records whether it is shown.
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
		// Settings for tests: whether a video is ready, and the result a shown video reports.
		public static bool isReadyForTests = true;
		public static ShowResult showResultForTests = ShowResult.Finished;

		public static bool IsReady(string placementId) { return isReadyForTests; }

		// Nothing is played: the callback gets the set result at once.
		public static void Show(string placementId, ShowOptions options) {
			if (options != null && options.resultCallback != null) options.resultCallback(showResultForTests);
		}

		public static class Banner
		{
			public static bool isLoaded { get; private set; }
			public static bool isShown { get; private set; }

			public static void Load() { isLoaded = true; }
			public static void Show() { isShown = true; }
			public static void Hide() { isShown = false; }
		}
	}
}
