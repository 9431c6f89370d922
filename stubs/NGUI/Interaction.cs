// Plain stand-in for the NGUI UI library's buttons, touch camera and event delegates, written for this
// project: a click is SendMessage("OnClick") on the button's object.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public new bool isEnabled = true;
	public Sprite normalSprite2D;

	void OnClick()
	{
		if (!enabled || !isEnabled) return;
		UIButton previous = current;
		current = this;
		EventDelegate.Execute(onClick);
		current = previous;
	}
}

public class UICamera : MonoBehaviour
{
	public static Vector2 lastTouchPosition;

	static Camera mCurrentCamera;
	// The camera that handled the last touch; the scene's camera when the host set none.
	public static Camera currentCamera
	{
		get { return mCurrentCamera != null ? mCurrentCamera : Camera.main; }
		set { mCurrentCamera = value; }
	}
}

// Serializable, so a copied object's click handlers call the copies' methods.
[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[System.Serializable]
	public class Parameter
	{
		public object value;
	}

	Callback mCallback;
	MonoBehaviour mTarget;
	string mMethodName;
	public Parameter[] parameters = new Parameter[0];

	EventDelegate()
	{
	}

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	// Calls target's method by name; parameters start at the method's default values.
	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
		ParameterInfo[] infos = Method().GetParameters();
		parameters = new Parameter[infos.Length];
		for (int i = 0; i < infos.Length; i++)
			parameters[i] = new Parameter { value = infos[i].HasDefaultValue ? infos[i].DefaultValue : null };
	}

	MethodInfo Method()
	{
		return mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
	}

	bool Same(EventDelegate other)
	{
		if (mCallback != null) return Equals(mCallback, other.mCallback);
		return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
	}

	public void Execute()
	{
		if (mCallback != null) {
			mCallback();
			return;
		}
		object[] args = new object[parameters.Length];
		for (int i = 0; i < parameters.Length; i++) args[i] = parameters[i].value;
		Method().Invoke(mTarget, args);
	}

	// Runs the delegates in order; one may change the list while it runs.
	public static void Execute(List<EventDelegate> list)
	{
		for (int i = 0; i < list.Count; i++) list[i].Execute();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		return Add(list, new EventDelegate(callback));
	}

	// A delegate already in the list is not added twice.
	public static EventDelegate Add(List<EventDelegate> list, EventDelegate ed)
	{
		foreach (EventDelegate e in list) if (e.Same(ed)) return e;
		list.Add(ed);
		return ed;
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		return Add(list, callback);
	}
}
