using UnityEngine;

public class RestartItemManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void restartGamePlay(){
		Debug.Log("reset game play");
		// Level 5 restarts in the Washing scene, not GamePlay.
		if (GamePublic.current_level != 5) {
			Application.LoadLevel ("GamePlay");
		} else {
			Application.LoadLevel("Washing");
		}
	}
}
