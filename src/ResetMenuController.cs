using UnityEngine;

public class ResetMenuController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void resetGame(){
		removeKey(GamePublic.sceneObjectFile+"?tag=totalGem"+GamePublic.selectProfile);
		removeKey(GamePublic.sceneObjectFile+"?tag=totalMoney"+GamePublic.selectProfile);
		// Suffixes must match the saved keys: city 1-4 or day + 10 * city, 10-49, then selectProfile.
		for(int i = 1;i<=GamePublic.NUMBER_CITY;i++){
			removeKey(GamePublic.sceneObjectFile+"?tag=lastActiveCity-"+i+string.Empty+GamePublic.selectProfile);
		}
		for(int i =10;i<50;i++){
			removeKey(GamePublic.sceneObjectFile+"?tag=totalStar"+i+string.Empty+GamePublic.selectProfile);
			removeKey(GamePublic.sceneObjectFile+"?tag=lastDayUnlock"+i+string.Empty+GamePublic.selectProfile);
		}

		// Progress is cleared, so play resumes at character choice.
		Application.LoadLevel ("ChooseCharacter");
	}
	/// <summary>
	/// Only deletes keys that exist.
	/// </summary>
	public void removeKey(string key){
		if (ES2.Exists (key) == true) {
			ES2.Delete (key);
		}
	}
	public void closeDialog(){
		Destroy (gameObject);
	}
}
