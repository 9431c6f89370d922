using UnityEngine;

/// <summary>
/// This script manage the monster
/// </summary>
public class Monster : MonoBehaviour {
	public GameObject enemy;

	// Register gesture event
	void OnEnable(){
		// Subscribe
		EasyTouch.On_TouchStart += On_TouchStart;
	}
	
	// Gesture start
	void On_TouchStart(Gesture gesture){
		// Any picked object is destroyed, not only this monster, and one replacement follows.
		if(gesture.pickObject!=null){
			// Destroy the monster
			 Destroy(gesture.pickObject);
			CreateMonster();
			
		}
	}
	
	// Create the monster
	void CreateMonster(){
		if(enemy!=null){
			// Random x along the top screen edge, twice the near clip distance ahead.
			Instantiate (enemy, Camera.main.ScreenToWorldPoint(new Vector3(Random.Range(0,Screen.width), Screen.height, Camera.main.nearClipPlane*2)),Quaternion.identity);
		}
	}
}
