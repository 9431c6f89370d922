using UnityEngine;

public class iniheyzap : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Loads the first interstitial so that later show calls find an ad ready.
		Singleton.Instance().RequestInterstitial();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
