/*
 * Lazily creates one shared holder for an AdMob interstitial. RequestInterstitial must run before
 * show or showAdmob, which only act once the ad has loaded.
 */
using UnityEngine;
using GoogleMobileAds.Api;
class Singleton {
	//===============ADMOB
	private static Singleton _instance;
	
	public InterstitialAd interstitial;
	protected Singleton() {}
	
	public static Singleton Instance()
	{
		if (_instance == null)
		{
			_instance = new Singleton();
		}
		return _instance;
	}

	public void RequestInterstitial() {
		string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
		interstitial = new InterstitialAd(adUnitId);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}
	
	public void showAdmob()
	{
		if(interstitial.IsLoaded()) {
			interstitial.Show();
			// Loads the next ad right after showing, so a later call has one ready.
			RequestInterstitial();
		}
	}
	public void show()
	{
		if(interstitial.IsLoaded()) {
			Instance().showAdmob();
		}
	}
}
