// Unity stand-in: the engine's own part, not Unity's code. It keeps the scene's objects, runs their
// messages and coroutines frame by frame and loads the scenes; the host (the example) drives it from here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		/// <summary>
		/// Every frame lasts exactly this long, so Time.deltaTime never varies as it does in Unity.
		/// </summary>
		public const float frameTime = 0.02f;
		public static List<GameObject> objects = new List<GameObject>();
		public static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		public static List<string> gui = new List<string>();
		internal static List<GameObject> doomed = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static bool building;
		static int frames;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Routine {
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public float wake;
		}

		// Empties the engine for a new start; PlayerPrefs are kept in prefsFile.
		public static void reset (string prefsFile) {
			objects.Clear(); doomed.Clear(); routines.Clear(); gui.Clear();
			frames = 0; Time.time = 0; Time.deltaTime = frameTime;
			Application.next = null; Application.loadedLevelName = null;
			TouchScreenKeyboard.open = null; GUILayout.pressed = null;
			Random.source = new System.Random(0);
			PlayerPrefs.open(prefsFile);
		}

		public static void prefab (GameObject original) {
			foreach(GameObject o in original.subtree()) objects.Remove(o);
		}

		public static void type (string text) {
			if(TouchScreenKeyboard.open == null) return;
			TouchScreenKeyboard.open.text = text;
			TouchScreenKeyboard.open.done = true;
			TouchScreenKeyboard.open = null;
		}

		public static void press (string buttonText) { GUILayout.pressed = buttonText; }

		public static void wait (float seconds) {
			for(int i = (int)Math.Round(seconds / frameTime); i > 0; i--) frame();
		}

		public static void frame (params Touch[] touches) {
			Input.touches = touches;
			Time.deltaTime = frameTime;
			Time.time = ++frames * frameTime;
			List<Component> all = objects.Where(o => o.isActive).SelectMany(o => o.components).ToList();
			foreach(Component c in all) {
				if(!c.started && running(c)) {
					c.started = true;
					call(c, "Start", null);
				}
			}
			foreach(Component c in all) if(running(c)) call(c, "FixedUpdate", null);
			Physics.step();
			foreach(Component c in all) if(c.started && running(c)) call(c, "Update", null);
			foreach(Routine r in routines.ToList()) {
				if(!routines.Contains(r)) continue;
				if(!running(r.owner)) routines.Remove(r);
				else if(Time.time >= r.wake) step(r);
			}
			gui = GUILayout.shown = new List<string>();
			foreach(Component c in all) if(running(c)) call(c, "OnGUI", null);
			Input.touches = new Touch[0];
			foreach(GameObject g in doomed.ToList()) {
				if(g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
				foreach(GameObject o in g.subtree()) kill(o);
			}
			doomed.Clear();
			if(Application.next != null) load(Application.next);
		}

		internal static bool running (Component c) { return c.gameObject.isActive && !c.gameObject.dead; }

		static void kill (GameObject o) {
			o.dead = true;
			objects.Remove(o);
		}

		static GameObject root (GameObject o) { return o.transform.parentTransform == null ? o : root(o.transform.parentTransform.gameObject); }

		// Unity's LoadLevel: all but the kept objects go, the scene is built, then OnEnable and OnLevelWasLoaded(index).
		public static void load (string name) {
			int index = scenes.FindIndex(s => s.Key == name);
			foreach(GameObject o in objects.ToList()) if(!root(o).kept) kill(o);
			int count = objects.Count;
			building = true;
			scenes[index].Value();
			building = false;
			Application.next = null;
			Application.loadedLevelName = name;
			activate(objects.Skip(count).ToList(), true, true);
			foreach(GameObject o in objects.ToList()) if(o.isActive) send(o.components, "OnLevelWasLoaded", index, SendMessageOptions.DontRequireReceiver);
		}

		// Sets the objects' own active flags, then sends OnEnable to those that became active (or, fresh, to all active ones).
		internal static void activate (List<GameObject> list, bool state, bool fresh) {
			List<GameObject> woken = list.Where(o => state && o.isActive == fresh).ToList();
			if(!fresh) foreach(GameObject o in list) o.isActive = state;
			foreach(GameObject o in woken) if(!o.dead) send(o.components, "OnEnable", null, SendMessageOptions.DontRequireReceiver);
		}

		internal static MethodInfo method (Type type, string name) {
			MethodInfo m;
			if(!methods.TryGetValue((type, name), out m)) {
				for(Type t = type; m == null && t != null; t = t.BaseType) {
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				}
				methods[(type, name)] = m;
			}
			return m;
		}

		internal static bool call (Component c, string name, object value) {
			MethodInfo m = method(c.GetType(), name);
			if(m == null) return false;
			try {
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			} catch(TargetInvocationException e) {
				Console.WriteLine(e.InnerException);
			}
			return true;
		}

		internal static void send (List<Component> components, string name, object value, SendMessageOptions options) {
			bool received = false;
			foreach(Component c in components.ToList()) received |= call(c, name, value);
			if(!received && options == SendMessageOptions.RequireReceiver) Console.WriteLine("SendMessage " + name + " has no receiver!");
		}

		internal static void start (MonoBehaviour owner, IEnumerator body, string name) {
			Routine r = new Routine { owner = owner, body = body, name = name };
			routines.Add(r);
			step(r);
		}

		static void step (Routine r) {
			bool more = false;
			try {
				more = r.body.MoveNext();
			} catch(Exception e) {
				Console.WriteLine(e);
			}
			if(!more) {
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			// Any yield but WaitForSeconds, WaitForEndOfFrame included, resumes on the next frame
			// here; in Unity, WaitForEndOfFrame resumes at the end of the same frame.
			r.wake = Time.time + (wait == null ? frameTime / 2 : wait.seconds);
		}

		internal static GameObject clone (GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer, isActive = source.isActive };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parentTransform = parent;
			if(parent != null) parent.children.Add(go.transform);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.angle = source.transform.angle;
			foreach(Component c in source.components.Skip(1)) {
				Component k = (Component)c.copy();
				k.gameObject = go;
				go.components.Add(k);
				map[c] = k;
			}
			foreach(Transform child in source.transform.children) clone(child.gameObject, go.transform, map);
			return go;
		}

		// A clone's references into its original point into the clone.
		internal static void relink (Component c, Dictionary<Object, Object> map) {
			if(c is Transform) return;
			for(Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(c);
					Object mapped;
					if(value is Object o && map.TryGetValue(o, out mapped)) {
						f.SetValue(c, mapped);
					} else if(value is Object[] array) {
						Object[] copy = (Object[])array.Clone();
						for(int i = 0; i < copy.Length; i++) if(copy[i] != null && map.TryGetValue(copy[i], out mapped)) copy[i] = mapped;
						f.SetValue(c, copy);
					}
				}
			}
		}
	}
}
