// Unity stand-in: a plain replacement for the Unity engine that hosts the game's scripts; it is not Unity.
// The objects, components and messages that the scripts call, with plain behaviour.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Imitates Unity's objects, components, transforms and coroutine calls for the scripts,
	/// passing creation, cloning, activation, messages and coroutines to Engine; transforms here
	/// turn only about z.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		public string name;

		internal Object copy() { return (Object)MemberwiseClone(); }

		static GameObject owner(Object obj) { return obj as GameObject ?? ((Component)obj).gameObject; }

		/// <summary>
		/// A Component passed here throws an invalid cast in this stub, unlike Unity, which
		/// destroys just that component.
		/// </summary>
		public static void Destroy(Object obj) { Engine.doomed.Add((GameObject)obj); }

		public static void DontDestroyOnLoad(Object target) { owner(target).kept = true; }

		public static Object Instantiate(Object original) { return Instantiate(original, owner(original).transform.position, Quaternion.identity); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			GameObject clone = Engine.clone(owner(original), null, map);
			clone.transform.position = position;
			foreach(Component c in map.Values.OfType<Component>()) Engine.relink(c, map);
			Engine.activate(clone.subtree().ToList(), true, true);
			return map[original];
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal bool isActive = true, kept, dead;
		internal List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool active {
			get { return isActive; }
			set { Engine.activate(new List<GameObject> { this }, value, false); }
		}

		public void SetActiveRecursively (bool state) { Engine.activate(subtree().ToList(), state, false); }

		internal IEnumerable<GameObject> subtree () {
			return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.subtree()));
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			if(!Engine.building && isActive && Engine.objects.Contains(this)) Engine.call(c, "OnEnable", null);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault(o => o.isActive && o.name == name); }

		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.objects.Where(o => o.isActive && o.tag == tag).ToArray(); }

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			Engine.send(components, methodName, value, options);
		}

		public void BroadcastMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			Engine.send(subtree().Where(o => o.isActive).SelectMany(o => o.components).ToList(), methodName, value, options);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;

		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }

		public bool CompareTag (string tag) { return gameObject.tag == tag; }

		public void BroadcastMessage (string methodName) { gameObject.BroadcastMessage(methodName); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (IEnumerator routine) { Engine.start(this, routine, null); }

		public void StartCoroutine (string methodName) { Engine.start(this, (IEnumerator)Engine.method(GetType(), methodName).Invoke(this, null), methodName); }

		public void StopCoroutine (string methodName) { Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName); }

		public void StopAllCoroutines () { Engine.routines.RemoveAll(r => r.owner == this); }
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		internal float angle;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		float worldAngle { get { return angle + (parentTransform == null ? 0 : parentTransform.worldAngle); } }
		internal Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.scale(parentTransform.lossyScale, localScale); } }

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				float a = worldAngle;
				if(parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if(value != null) value.children.Add(this);
				position = p;
				angle = a - (value == null ? 0 : value.worldAngle);
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.rotate(Vector3.scale(parentTransform.lossyScale, localPosition), parentTransform.worldAngle); }
			set { localPosition = parentTransform == null ? value : Vector3.unscale(Vector3.rotate(value - parentTransform.position, -parentTransform.worldAngle), parentTransform.lossyScale); }
		}

		/// <summary>
		/// x and y are always 0 in this stub, unlike Unity, which reports all three angles.
		/// </summary>
		public Vector3 eulerAngles { get { return new Vector3(0, 0, worldAngle); } }
		public Vector3 up { get { return Vector3.rotate(Vector3.up, worldAngle); } }
		public Vector3 right { get { return Vector3.rotate(Vector3.right, worldAngle); } }

		/// <summary>
		/// Only z is used in this stub, unlike Unity, which rotates about all three axes.
		/// </summary>
		public void Rotate (float x, float y, float z) { angle += z; }

		public Transform FindChild (string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }
	}
}
