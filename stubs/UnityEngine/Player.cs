// The host's driver for the Unity stand-in, written for this project: it plays the engine's part
// (frames, lifecycle calls, coroutines, destroys, scene loading, prefab copies). Tests and the
// example call Frame, Run, Reset and register scene builders and resources here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly List<string> guiClicks = new List<string>();

		// Adds an asset under a Resources path; a GameObject becomes a prefab template that is not in the scene.
		public static void AddResource(string path, Object asset)
		{
			if (asset is GameObject go) {
				List<GameObject> tree = new List<GameObject>();
				go.transform.Collect(tree);
				foreach (GameObject g in tree) if (g.activeInHierarchy) g.ActivationChanged(false);
				foreach (GameObject g in tree) { g.isAsset = true; objects.Remove(g); }
			}
			resources[path] = asset;
		}
		// Clicks a GUI.Button by its caption on the next OnGUI.
		public static void ClickGUI(string caption) { guiClicks.Add(caption); }

		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			destroyQueue.Clear();
			resources.Clear();
			scenes.Clear();
			guiClicks.Clear();
			Time.Reset();
			Input.axes.Clear();
			Application.loadedLevelName = "";
			Application.lastURL = null;
			Application.platform = RuntimePlatform.Android;
		}

		public static void Run(float seconds, float step = 0.05f)
		{
			for (float t = 0; t < seconds - 0.0001f; t += step) Frame(step);
		}

		public static void Frame(float seconds = 0.02f)
		{
			Time.Advance(seconds);
			foreach (GameObject g in objects.ToArray()) {
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray()) {
					if (c.destroyed || !c.isEnabled || !g.activeInHierarchy) continue;
					if (!c.started) {
						c.started = true;
						Call(c, "Start");
					}
					Call(c, "Update");
				}
			}
			foreach (Coroutine r in routines.ToArray()) {
				if (!routines.Contains(r)) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				if (Time.time + 0.00001f >= r.waitUntil) Step(r);
			}
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (!c.destroyed && c.isEnabled) Call(c, "OnGUI");
			guiClicks.Clear();
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
				if (d.Value <= Time.time + 0.00001f) {
					destroyQueue.Remove(d);
					DestroyNow(d.Key);
				}
		}

		// Runs a coroutine until its next yield.
		internal static void Step(Coroutine r)
		{
			while (r.stack.Count > 0) {
				IEnumerator top = r.stack.Peek();
				if (!top.MoveNext()) { r.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
				// The download is awaited within this step and the coroutine goes on at once,
				// unlike Unity, which resumes it in a later frame.
				if (y is WWW www) { www.Wait(); continue; }
				r.waitUntil = y is WaitForSeconds w ? Time.time + w.seconds : 0;
				return;
			}
			routines.Remove(r);
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go) {
				List<GameObject> tree = new List<GameObject>();
				go.transform.Collect(tree);
				bool[] active = tree.ConvertAll(g => g.activeInHierarchy).ToArray();
				for (int i = 0; i < tree.Count; i++) {
					foreach (Component c in tree[i].components.ToArray()) {
						if (active[i]) c.Sleep();
						if (c.awoken) Call(c, "OnDestroy");
						c.destroyed = true;
					}
					tree[i].destroyed = true;
					objects.Remove(tree[i]);
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			} else if (obj is Component c) {
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				if (c.gameObject.activeInHierarchy) c.Sleep();
				if (c.awoken) Call(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			} else {
				obj.destroyed = true;
			}
		}

		// Application.LoadLevel: the scene goes but what DontDestroyOnLoad kept, the host's builder runs,
		// then every component hears OnLevelWasLoaded.
		internal static void LoadLevel(string name)
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parent == null && !g.keep) DestroyNow(g);
			destroyQueue.RemoveAll(d => d.Key.destroyed);
			Application.loadedLevelName = name;
			Action builder;
			if (scenes.TryGetValue(name, out builder)) builder();
			// The index passed is the scene's place among the registered builders, or -1 if it has
			// none, unlike Unity, which passes the build index.
			int index = new List<string>(scenes.Keys).IndexOf(name);
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray()) {
						if (c.destroyed || !c.isEnabled) continue;
						MethodInfo m = FindMethod(c.GetType(), "OnLevelWasLoaded", index);
						if (m == null) continue;
						object result = m.Invoke(c, new object[] { index });
						if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
					}
		}

		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name, object arg)
		{
			string key = type.FullName + ":" + name + ":" + (arg == null ? "" : "1");
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name) continue;
					int n = m.GetParameters().Length;
					if (n == 0 || (n == 1 && arg != null)) { found = m; if (n == (arg == null ? 0 : 1)) break; }
				}
			methodCache[key] = found;
			return found;
		}

		// Calls a lifecycle method by reflection, as the engine does; an IEnumerator result runs as a coroutine.
		internal static void Call(Component c, string method)
		{
			MethodInfo m = FindMethod(c.GetType(), method, null);
			if (m == null || m.GetParameters().Length != 0) return;
			object result;
			try {
				result = m.Invoke(c, null);
			} catch (TargetInvocationException e) {
				// A script exception leaves Frame and skips the rest of the frame, unlike Unity,
				// which logs it and goes on calling the other scripts.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
		}

		// As Unity's serializer leaves them: public strings "", public arrays and lists empty.
		internal static void SetSerializedDefaults(Component c)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.GetValue(c) != null) continue;
					if (f.FieldType == typeof(string)) f.SetValue(c, "");
					else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
		}

		// Object.Instantiate: a deep copy of a GameObject with its children and components, references
		// inside the copied tree pointing at the copies.
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return original.Copy();
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> tree = new List<GameObject>();
			source.transform.Collect(tree);
			foreach (GameObject g in tree) {
				GameObject c = new GameObject(g == source ? g.name + "(Clone)" : g.name, true);
				c.tag = g.tag;
				c.layer = g.layer;
				c.SetActiveQuiet(g.activeSelf);
				map[g] = c;
				foreach (Component comp in g.components) {
					Component cc = (Component)Activator.CreateInstance(comp.GetType(), true);
					cc.gameObject = c;
					c.components.Add(cc);
					map[comp] = cc;
				}
			}
			foreach (GameObject g in tree)
				for (int i = 0; i < g.components.Count; i++) CopyFields(g.components[i], (Component)map[g.components[i]], map);
			GameObject root = (GameObject)map[source];
			foreach (GameObject g in tree) {
				Transform t = ((GameObject)map[g]).transform;
				// The copy keeps the original's parent, unlike Unity, where Instantiate with no
				// parent argument puts the copy at the scene root.
				if (g == source) { if (source.transform.parent != null && !source.isAsset) t.parent = source.transform.parent; }
				else {
					Transform p = ((GameObject)map[g.transform.parent.gameObject]).transform;
					p.children.Add(t);
					t.parentTransform = p;
				}
			}
			foreach (GameObject g in tree) {
				GameObject c = (GameObject)map[g];
				if (c.activeInHierarchy) c.ActivationChanged(true);
			}
			return (Object)map[original];
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.DeclaringType == typeof(Transform) && f.Name == "children") continue;
					if (f.DeclaringType == typeof(Transform) && f.Name == "parentTransform") continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType || v is Delegate) return v;
			object mapped;
			if (map.TryGetValue(v, out mapped)) return mapped;
			if (v is Object) return v;
			if (v is Array a) {
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			Type type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object o in (IList)v) list.Add(CopyValue(o, map));
				return list;
			}
#pragma warning disable SYSLIB0050
			if (type.IsSerializable && type.Assembly != typeof(object).Assembly) {
#pragma warning restore SYSLIB0050
				object copy = Activator.CreateInstance(type, true);
				map[v] = copy;
				CopyFields(v, copy, map);
				return copy;
			}
			return v;
		}
	}
}
