// Plain stand-in for the DialogManager plug-in (native dialogs), written for this project: ShowSubmitDialog logs
// and keeps the message.
using System;
using UnityEngine;

public class DialogManager {
	public static DialogManager Instance = new DialogManager();
	public string lastMessage;

	public void ShowSubmitDialog(string message, Action<bool> callback) {
		Debug.Log("Dialog: " + message);
		lastMessage = message;
	}
}
