// Plain stand-in for the EasyTouch input plug-in, written for this project: the touch, tap and button events as
// public static delegate fields a host or test raises, the Gesture they carry, and the joystick ManualControl drives.
using System;
using UnityEngine;

public class EasyTouch : MonoBehaviour {
	public static Action<Gesture> On_TouchStart;
	public static Action<Gesture> On_SimpleTap;
}

public class EasyButton : MonoBehaviour {
	public static Action<string> On_ButtonUp;
}

public class Gesture {
	public GameObject pickObject;
	public Vector2 position;
	public Vector2 deltaPosition;

	// The scripts pass guiRect false: the rect is in screen space, as position is.
	public bool IsInRect(Rect rect, bool guiRect) {
		return rect.Contains(position);
	}
}

public class EasyJoystick : MonoBehaviour {
	public bool visible = true;
	public Vector2 joystickAxis;

	public void On_Manual(Vector2 movement) {
		joystickAxis = movement;
	}
}
