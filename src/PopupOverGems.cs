/*
 * Pauses a running game while the popup is open, unless help is shown. Closing it resumes the game
 * and replaces the popup with the PopupVideo prefab under the Panel object, set up to offer a gem
 * rather than coins. showGems opens the gem panel instead.
 */
using UnityEngine;

public class PopupOverGems : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (PlayGameController.isHelp == false && GamePublic.currentState == GamePublic.GameState.GameRunning) {
			GamePublic.currentState = GamePublic.GameState.GamePause;
		}
	}
	// Update is called once per frame
	void Update () {

	}

	public void ClosedPopup(){
		AudioClip clip = Resources.Load ("Sound/click", typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound (clip);

		// This resumes any pause present at close, including one this popup did not set.
		if (PlayGameController.isHelp == false && GamePublic.currentState == GamePublic.GameState.GamePause) {
			GamePublic.currentState = GamePublic.GameState.GameRunning;
		}
		Destroy (gameObject);
		// Destroy is deferred to the end of the frame, so the rest of this method still runs.
		GameObject popupVideo = Instantiate (Resources.Load ("Prefab/PopupVideo"), Vector3.one, Quaternion.identity)as GameObject;
		GameObject panel = GameObject.Find("Panel");
		popupVideo.transform.parent = panel.transform;
		popupVideo.transform.localScale = Vector3.one;
		popupVideo.transform.localPosition = Vector3.zero;
		// Child index 4 must be the prompt label; isCoin false makes the video use the gem ad
		// zone.
		popupVideo.transform.GetChild (4).gameObject.GetComponent<UILabel> ().text = " WOULD YOU LIKE TO GET A FREE GEM FOR WATCHING A VIDEO?";
		AdsviewVideo.isCoin = false;
	}
	public void showGems(){
		AudioClip clip = Resources.Load ("Sound/click", typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound (clip);
		GamePublic.openGemPanel ();
		Destroy (gameObject);
	}

}
