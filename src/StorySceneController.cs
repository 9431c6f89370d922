using UnityEngine;

public class StorySceneController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Always starts GamePlay at level 0 of city 1.
	/// </summary>
	public void nextScene(){
		int currentLevel = 0;
		GamePublic.current_level = currentLevel;
		GamePublic.current_city = 1;
		Debug.Log("=======[DBG]=======\n Load Level:"+currentLevel);
		Application.LoadLevel("GamePlay");
	}
}
