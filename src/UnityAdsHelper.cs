using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The game's helper over Unity Ads. Callers set zoneID to the reward (GamePublic.unityAds_100Coins
/// or unityAds_1Gem) before ShowAd; it is paid when the ad reports Finished.
/// </summary>
public static class UnityAdsHelper {
	public static string zoneID;

	public static bool isReady(string zone) {
		return Advertisement.IsReady(zone);
	}

	public static void ShowAd(string zone, bool pauseGameDuringAd) {
		Advertisement.Show(zone, new ShowOptions { pause = pauseGameDuringAd, resultCallback = handleShowResult });
	}

	static void handleShowResult(ShowResult result) {
		Debug.Log("Unity Ads result: " + result + " zone: " + zoneID);
		if (result != ShowResult.Finished) {
			return;
		}
		if (zoneID == GamePublic.unityAds_100Coins) {
			GamePublic.addCoins(100);
		} else if (zoneID == GamePublic.unityAds_1Gem) {
			GamePublic.addGems(1);
		}
	}
}
