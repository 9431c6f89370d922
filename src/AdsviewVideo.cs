using UnityEngine;

public class AdsviewVideo : MonoBehaviour {
	/// <summary>
	/// Static, set by whoever opens this popup. Read only on Yes, so the last write wins.
	/// </summary>
	public static bool isCoin;
	// Use this for initialization
	void Start () {
		// Pauses whatever the current state, unless help is shown.
		if (PlayGameController.isHelp == false ) {
			GamePublic.currentState = GamePublic.GameState.GamePause;
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
	public void NoConfimPopup(){
		if (GamePublic.currentState == GamePublic.GameState.GamePause) {
			GamePublic.currentState = GamePublic.GameState.GameRunning;
		}
		AudioClip clip = Resources.Load ("Sound/click", typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound (clip);
		Destroy (gameObject);
	}
	public void YesConfimPopup(){
		// Resumes before the ad plays; the popup is destroyed either way.
		if (GamePublic.currentState == GamePublic.GameState.GamePause) {
			GamePublic.currentState = GamePublic.GameState.GameRunning;
		}
		AudioClip clip = Resources.Load ("Sound/click", typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound (clip);

		Debug.Log("show CB video");
		if (isCoin) {
			UnityAdsHelper.zoneID = GamePublic.unityAds_100Coins;
			UnityAdsHelper.ShowAd(GamePublic.unityAds_100Coins, true);
		} else {
			UnityAdsHelper.zoneID = GamePublic.unityAds_1Gem;
			UnityAdsHelper.ShowAd(GamePublic.unityAds_1Gem, true);
		}
		Destroy (gameObject);
	}
}
