// Plain stand-in for the Etcetera Android plug-in, written for this project: showAlert logs and keeps the last
// alert in static fields; EtceteraAndroidManager's events are public static delegate fields a host or test raises.
using System;
using UnityEngine;

public static class EtceteraAndroid {
	public static string lastAlertTitle;
	public static string lastAlertMessage;
	public static string lastAlertPositiveButton;
	public static string lastAlertNegativeButton;

	public static void showAlert(string title, string message, string positiveButton, string negativeButton) {
		Debug.Log("Alert: " + title + ": " + message + " [" + positiveButton + "] [" + negativeButton + "]");
		lastAlertTitle = title;
		lastAlertMessage = message;
		lastAlertPositiveButton = positiveButton;
		lastAlertNegativeButton = negativeButton;
	}
}

public static class EtceteraAndroidManager {
	public static Action<string> alertButtonClickedEvent;
	public static Action alertCancelledEvent;
	public static Action<string> promptFinishedWithTextEvent;
	public static Action promptCancelledEvent;
}
