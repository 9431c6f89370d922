/*
 * Downloads rating data once, saves the response text with ES2 on success, then activates the menu
 * controller and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RattingDownloadObject : MonoBehaviour {

	public GameObject menuController;
    // Use this for initialization
    void Start () {
        StartCoroutine(startRatting());
	}

	public void Awake(){
		// Kept across scene loads so the download can finish if the scene changes.
		DontDestroyOnLoad(this.gameObject);
	}

	// Update is called once per frame
	void Update () {
	}
	
	IEnumerator startRatting()
    {
        WWW www = new WWW(GamePublic.urlratting);
        yield return www;
        if(string.IsNullOrEmpty( www.error)) {
            ES2.Save(www.text, GamePublic.sceneObjectFile + "?tag=Ratting");
            Debug.Log(" == save ratting == ");
            Debug.Log(www.text);
        }
        // The menu is activated whether or not the download failed.
        menuController.SetActive(true);
		Destroy(this.gameObject);
    }
}
