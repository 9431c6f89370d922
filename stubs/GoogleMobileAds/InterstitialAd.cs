// Plain stand-in for the Google Mobile Ads plug-in, written for this project: an interstitial that LoadAd marks
// loaded and Show logs and unloads; AdRequest.Builder().Build().
using UnityEngine;

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd {
		public string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {
			loaded = true;
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			Debug.Log("Interstitial ad shown: " + adUnitId);
			loaded = false;
		}
	}
}
