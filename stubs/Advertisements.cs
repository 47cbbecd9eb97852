// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ads are served here. An ad is
// always ready; showing one prints that it was shown and reports it finished.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement {

		public static bool IsReady () {
			return true;
		}

		public static bool IsReady (string zoneId) {
			return true;
		}

		public static void Show () {
			Show (null, null);
		}

		public static void Show (string zoneId, ShowOptions options) {
			Debug.Log ("Advertisement: an ad was shown" + (zoneId == null ? "" : " (" + zoneId + ")"));
			if (options != null && options.resultCallback != null) {
				options.resultCallback (ShowResult.Finished);
			}
		}
	}
}
