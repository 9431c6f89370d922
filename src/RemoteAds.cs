/*
 * On Start, loads any saved remove-ads flag into GamePublic.isRemoveAds and hides the object named
 * removeAds when the flag is true.
 */
using UnityEngine;

public class RemoteAds : MonoBehaviour {
	public bool isRemoveads = false;
	// Use this for initialization
	void Start () {
		Debug.Log("test---------------------------------");
		if(ES2.Exists(GamePublic.sceneObjectFile+"?tag=isRemoveAds") == true){
			GamePublic.isRemoveAds = ES2.Load<bool>(GamePublic.sceneObjectFile+"?tag=isRemoveAds");
			Debug.Log("removeAds========================"+GamePublic.isRemoveAds);
			if(GamePublic.isRemoveAds == true){
				// GameObject.Find only returns active objects.
				GameObject removeAds =  GameObject.Find("removeAds");
				if(removeAds){
					removeAds.SetActive(false);
				}
			}
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
