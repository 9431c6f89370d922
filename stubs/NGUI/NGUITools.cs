// Plain stand-in for the NGUI UI library's helpers (NGUITools, NGUIMath), written for this project.
using UnityEngine;

public static class NGUITools
{
	public static void PlaySound(AudioClip clip)
	{
		Debug.Log("NGUITools.PlaySound: " + (clip != null ? clip.name : "none"));
	}

	// A GameObject leaves its parent at once, so a grid repositioned in the same frame no longer
	// counts it; it is destroyed at the end of the frame.
	public static void Destroy(Object obj)
	{
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	// Camera.main is the scene's active camera, whatever its layer.
	public static Camera FindCameraForLayer(int layer)
	{
		return Camera.main;
	}
}

public static class NGUIMath
{
	// World bounds of the active widgets under t, each centred on its position with its width and
	// height scaled like the object.
	public static Bounds CalculateAbsoluteWidgetBounds(Transform t)
	{
		UIWidget[] widgets = t.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(t.position, Vector3.zero);
		Vector3 min = Vector3.zero, max = Vector3.zero;
		for (int i = 0; i < widgets.Length; i++) {
			Vector3 scale = widgets[i].transform.lossyScale;
			Vector3 half = new Vector3(widgets[i].width * scale.x, widgets[i].height * scale.y, 0f) * 0.5f;
			Vector3 p = widgets[i].transform.position;
			Vector3 lo = p - half, hi = p + half;
			if (i == 0) { min = lo; max = hi; continue; }
			min = Vector3.Min(min, lo);
			max = Vector3.Max(max, hi);
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}
}
