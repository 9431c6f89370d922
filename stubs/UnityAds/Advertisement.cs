// Plain stand-in for the Unity Ads plug-in, written for this project: an ad is always ready, and showing one
// logs and reports ShowResult.Finished to the caller's resultCallback.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool IsReady(string zone) {
			return true;
		}

		public static void Show(string zone, ShowOptions options) {
			Debug.Log("Unity ad shown: " + zone);
			options.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
