// Unity stand-in: the engine's built-in components and plain physics; not Unity's code. No rendering,
// no audio output and no physics engine: a sound, an animation or a particle burst is a line on the console.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Material : Object {
		public Color color;
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool mute;
		float level = 1;
		bool playing;
		float startTime;

		public float volume {
			get { return level; }
			set { level = Math.Clamp(value, 0f, 1f); }
		}

		public bool isPlaying { get { return playing && (loop || Time.time < startTime + clip.length); } }

		public void Play () {
			playing = true;
			startTime = Time.time;
			PlayOneShot(clip);
		}

		public void PlayOneShot (AudioClip clip) {
			if(!mute) Console.WriteLine("sound: " + clip.name);
		}

		public void Pause () { playing = false; }

		public void Stop () { playing = false; }
	}

	public class Animation : Behaviour {
		public void Play (string animation) { Console.WriteLine("animation: " + animation); }
	}

	public class ParticleSystem : Component {
		public float duration = 1;
		public bool playOnAwake;
		float aliveUntil = -1;

		void Start () {
			if(playOnAwake) Emit(1);
		}

		public void Emit (int count) {
			aliveUntil = Time.time + duration;
			Console.WriteLine("particles: " + gameObject.name + " at " + transform.position);
		}

		public bool IsAlive () { return Time.time < aliveUntil; }
	}

	// An orthographic camera looking along z.
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main { get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

		public static Camera mainCamera { get { return main; } }

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect, c.y + (position.y / Screen.height * 2 - 1) * orthographicSize, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 c = transform.position;
			return new Vector3(((position.x - c.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width, ((position.y - c.y) / orthographicSize + 1) / 2 * Screen.height, position.z - c.z);
		}

		public Ray ScreenPointToRay (Vector3 position) { return new Ray(ScreenToWorldPoint(position), Vector3.forward); }
	}

	// A box of the object's size around its position.
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		internal bool live { get { return enabled && Engine.running(this); } }

		internal float min (int axis) { return transform.position[axis] - Math.Abs(transform.lossyScale[axis]) / 2; }

		internal float max (int axis) { return transform.position[axis] + Math.Abs(transform.lossyScale[axis]) / 2; }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		internal Collider[] inside = new Collider[0];

		public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force) {
			// Mass is ignored: Force adds the force times deltaTime and Impulse adds the force
			// itself, whereas Unity divides both by the body's mass.
			if(!isKinematic) velocity += mode == ForceMode.Impulse ? force : force * Time.deltaTime;
		}

		public void AddRelativeTorque (float x, float y, float z) {
			// angularVelocity is stored here, but step never turns the body with it, while Unity
			// rotates the body.
			if(!isKinematic) angularVelocity += new Vector3(x, y, z) * Time.deltaTime;
		}
	}

	public static class Physics {
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit();
			foreach(Collider c in colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0)) {
				float near = 0, far = distance;
				for(int i = 0; i < 3 && near <= far; i++) {
					if(ray.direction[i] == 0) {
						if(ray.origin[i] < c.min(i) || ray.origin[i] > c.max(i)) far = -1;
						continue;
					}
					float a = (c.min(i) - ray.origin[i]) / ray.direction[i], b = (c.max(i) - ray.origin[i]) / ray.direction[i];
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if(near <= far) {
					distance = near;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}

		static List<Collider> colliders () { return Engine.objects.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.live).ToList(); }

		static bool overlap (Collider a, Collider b) {
			for(int i = 0; i < 3; i++) if(a.max(i) < b.min(i) || b.max(i) < a.min(i)) return false;
			return true;
		}

		// Moves the bodies by their velocity, then tells each body the triggers it entered or left.
		internal static void step () {
			List<Rigidbody> bodies = Engine.objects.Where(o => o.isActive).SelectMany(o => o.components.OfType<Rigidbody>()).ToList();
			// Bodies move only by their velocity, with no gravity and no collision response,
			// unlike Unity, whose rigidbodies fall by default.
			foreach(Rigidbody body in bodies) if(!body.isKinematic) body.transform.position += body.velocity * Time.deltaTime;
			List<Collider> triggers = colliders().Where(c => c.isTrigger).ToList();
			foreach(Rigidbody body in bodies) {
				Collider own = body.collider;
				if(own == null || !own.live) continue;
				Collider[] now = triggers.Where(t => t.gameObject != body.gameObject && overlap(own, t)).ToArray();
				Collider[] before = body.inside;
				body.inside = now;
				foreach(Collider t in now.Except(before)) body.gameObject.SendMessage("OnTriggerEnter", t, SendMessageOptions.DontRequireReceiver);
				foreach(Collider t in before.Except(now).Where(t => !t.gameObject.dead)) body.gameObject.SendMessage("OnTriggerExit", t, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
