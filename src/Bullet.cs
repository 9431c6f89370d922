using UnityEngine;

// Controls the automatic movement and destruction of bullets in the example game

public class Bullet : MonoBehaviour {
	
	// Internal timer
	private float startTime;

	// Inits the timer
	void Start() {
		// Real time ignores Time.timeScale, so the 2-second lifetime keeps running while the game
		// is paused.
		startTime=Time.realtimeSinceStartup;
	}

	// Moves the bullet for 2 seconds, and then destroys it
	void Update () {
		// Move for 2 seconds
		if (Time.realtimeSinceStartup-startTime<2) {
			// Moves it forward (in its own referential frame)
			transform.Translate(new Vector3(0,0,1)*0.8f*Time.deltaTime);
		} else {
			Destroy(gameObject);
		}
			
	}
}
