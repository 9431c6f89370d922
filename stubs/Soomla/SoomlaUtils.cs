// Plain stand-in for Soomla's log helper, written for this project.
using UnityEngine;

namespace Soomla {

	public static class SoomlaUtils {
		public static void LogError(string tag, string message) {
			Debug.LogError(tag + ": " + message);
		}
	}
}
