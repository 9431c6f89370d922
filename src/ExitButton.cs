using UnityEngine;

// load startup

public class ExitButton : MonoBehaviour {

	// Event registration
	void OnEnable(){
		// Button up
		EasyButton.On_ButtonUp += On_ButtonUp;
	}
	
	// Unsubscribe for event
	void OnDisable(){
	
		// Button up
		EasyButton.On_ButtonUp -= On_ButtonUp;
	}
	
	// On destroy
	void OnDestroy(){
		// Button up
		EasyButton.On_ButtonUp -= On_ButtonUp;
	
	}
	
	//============================== Buttons events
	
	// Button Up
	void On_ButtonUp (string buttonName){
		// Any EasyButton release loads the start menu, since buttonName is never checked.
		Application.LoadLevel("StartMenu");
	}
	
}
