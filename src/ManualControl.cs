using UnityEngine;

// This class allows to control manually the RunningMan character

public class ManualControl : MonoBehaviour {
	// Reference to the joystick
	public EasyJoystick Joystick;

	void Update () {
	
		// On windows, simulates the Joystick with the standard keys
		if (Application.platform==RuntimePlatform.WindowsPlayer) {
			if (Joystick!=null) {
				Joystick.visible=false;
				Joystick.On_Manual(new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")));
			}
		}
	}
	
}
