/*
 * Shows a two-card character picker. toggleCharacter runs on Start and again as a button handler,
 * and marks one card as chosen by raising its background sprite and showing its message and select
 * marker. The remaining methods switch scenes.
 */
using UnityEngine;

public class ChooseCharacter : MonoBehaviour {

	public int characterSelect;
	public GameObject blurBackground;
	public GameObject character1;
	public GameObject character2;
	public GameObject select1;
	public GameObject select2;
	public GameObject message1;
	public GameObject message2;
	// Use this for initialization
	void Start () {
		toggleCharacter ();
	}

	public void toggleCharacter(){
		blurBackground.SetActive (true);
		// When no button is current, characterSelect keeps its existing value.
		if (UIButton.current) {
			// Any button not named Boy selects 1.
			if (UIButton.current.name == "Boy") {
				characterSelect = 2;
			}
			else {
				characterSelect = 1;
			}
		}
		Debug.Log ("====DEV====\n Character Select " + characterSelect);
		// Only the value 1 takes this branch; any other value, 0 included, marks the second card
		// as chosen.
		if (characterSelect == 1) {
			UISprite background2 = character2.transform.FindChild ("Background").GetComponent<UISprite> ();
			// Depth 3 over depth 1 draws the chosen card's background above the other one.
			background2.depth = 1;
			UISprite background1 = character1.transform.FindChild ("Background").GetComponent<UISprite> ();
			background1.depth = 3;
			message2.SetActive (false);
			select2.SetActive (false);
			message1.SetActive (true);
			select1.SetActive (true);
		}else{
			UISprite background2 = character2.transform.FindChild ("Background").GetComponent<UISprite> ();
			background2.depth = 3;
			UISprite background1 = character1.transform.FindChild ("Background").GetComponent<UISprite> ();
			background1.depth = 1;
			message2.SetActive (true);
			select2.SetActive (true);
			message1.SetActive (false);
			select1.SetActive (false);
		}
	}
	public void goToGamePlay(){
		Application.LoadLevel("WorldScene");
	}
    public void backToPrevScene()
    {
        Application.LoadLevel("Menu");
    }
    // Update is called once per frame
    void Update()
    {
	
    }
}
