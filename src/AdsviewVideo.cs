using UnityEngine;

public class AdsviewVideo : MonoBehaviour {
	/// <summary>
	/// Static, set by whoever opens this popup. Read only on Yes, so the last write wins.
	/// </summary>
	public static bool isCoin;
	bool isPaused;
	// Use this for initialization
	void Start () {
		// Pauses only a running game, unless help is shown; No and Yes resume only what it paused.
		if (PlayGameController.isHelp == false && GamePublic.currentState == GamePublic.GameState.GameRunning) {
			GamePublic.currentState = GamePublic.GameState.GamePause;
			isPaused = true;
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
	public void NoConfimPopup(){
		if (isPaused) {
			GamePublic.currentState = GamePublic.GameState.GameRunning;
		}
		AudioClip clip = Resources.Load ("Sound/click", typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound (clip);
		Destroy (gameObject);
	}
	public void YesConfimPopup(){
		// Resumes before the ad plays; the popup is destroyed either way.
		if (isPaused) {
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
