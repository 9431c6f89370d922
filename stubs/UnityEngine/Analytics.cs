// Plain stand-in for Unity Analytics (UnityEngine.Cloud.Analytics), written for this project: starting the SDK
// and custom events only log.
using System.Collections.Generic;

namespace UnityEngine.Cloud.Analytics {

	public static class UnityAnalytics {
		public static void StartSDK(string appId) {
			Debug.Log("UnityAnalytics.StartSDK: " + appId);
		}

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			Debug.Log("UnityAnalytics.CustomEvent: " + customEventName + " (" + string.Join(", ", eventData) + ")");
		}
	}
}
