// Plain stand-in for the TouchKit gesture plug-in, written for this project: a pan recognizer whose two events are
// public delegate fields, and TouchKit's static list of recognizers. The host drags by setting
// UICamera.lastTouchPosition and raising a recognizer's events.
using System;
using System.Collections.Generic;

public class TKPanRecognizer {
	public Action<TKPanRecognizer> gestureRecognizedEvent;
	public Action<TKPanRecognizer> gestureCompleteEvent;
}

public static class TouchKit {
	public static List<TKPanRecognizer> gestureRecognizers = new List<TKPanRecognizer>();

	public static void addGestureRecognizer(TKPanRecognizer recognizer) {
		gestureRecognizers.Add(recognizer);
	}

	public static void removeAllGestureRecognizers() {
		gestureRecognizers.Clear();
	}
}
