// A plain stand-in for the Unity engine (4.x API): only what the scripts call, done for real, in 2D.
// Engine is the host's side: the scene, its levels and its frames.
using System.Collections;
using System.Reflection;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator * (Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector2 (Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3 (Vector2 v) => new Vector3(v.x, v.y, 0f);
		public static float Distance (Vector2 a, Vector2 b) => (a - b).magnitude;
		public static Vector2 ClampMagnitude (Vector2 vector, float maxLength) => vector.magnitude > maxLength ? vector * (maxLength / vector.magnitude) : vector;
		public static Vector2 MoveTowards (Vector2 current, Vector2 target, float maxDistanceDelta) => current + ClampMagnitude(target - current, maxDistanceDelta);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => a * -1f;
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		/// <summary>
		/// A zero vector becomes NaN here, while Unity sets a vector too short to normalize to
		/// zero.
		/// </summary>
		public void Normalize () => this = this * (1f / (float)Math.Sqrt(x * x + y * y + z * z));
		public override string ToString () => $"{x:0.00},{y:0.00}";
	}

	public struct Quaternion {
		public float z;
		/// <summary>
		/// Only the z angle is kept and x and y are dropped, while Unity builds a full rotation
		/// from all three.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) => new Quaternion { z = z };
	}

	public static class Mathf {
		public const float Rad2Deg = 57.29578f;
		public static float Atan2 (float y, float x) => (float)Math.Atan2(y, x);
	}

	public static class Time {
		/// <summary>
		/// Every frame lasts a fixed 0.02 s here, while in Unity deltaTime is the measured length
		/// of the last frame.
		/// </summary>
		public const float deltaTime = 0.02f;
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine(message);
	}

	public static class Gizmos {
		public static void DrawWireSphere (Vector3 center, float radius) => Console.WriteLine($"gizmo: wire sphere at {center} radius {radius}");
		public static void DrawLine (Vector3 from, Vector3 to) => Console.WriteLine($"gizmo: line {from} to {to}");
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseDown;
		public static Dictionary<string, float> axes = new();
		public static HashSet<string> held = new(), released = new();
		public static float GetAxis (string axisName) => axes.GetValueOrDefault(axisName);
		public static bool GetButton (string buttonName) => held.Contains(buttonName);
		public static bool GetButtonUp (string buttonName) => released.Contains(buttonName);
		/// <summary>
		/// Any button other than 0 is never down here, while Unity reports each mouse button.
		/// </summary>
		public static bool GetMouseButtonDown (int button) => button == 0 && mouseDown;
	}

	public class Camera {
		public static Camera main = new Camera();

		// Orthographic, at z -10, 10 units high on a 1600 x 900 screen.
		public Vector3 ScreenToWorldPoint (Vector3 position) => new Vector3((position.x - 800f) / 90f, (position.y - 450f) / 90f, position.z - 10f);
	}

	public static class Application {
		public static void LoadLevel (string name) => Engine.nextLevel = name;
	}

	public class Object {
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var prefab = original as GameObject ?? ((Component)original).gameObject;
			var copy = new GameObject(prefab.name + "(Clone)") { tag = prefab.tag };
			foreach (var component in prefab.components.Skip(1)) {
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.objects.Add(copy);
			return original == prefab ? copy : copy.transform;
		}

		/// <summary>
		/// Passing a component throws here, because it is cast to GameObject, while Unity destroys
		/// just that component.
		/// </summary>
		public static void Destroy (Object obj) => ((GameObject)obj).destroyed = true;
	}

	public class GameObject : Object {
		public string name, tag = "Untagged";
		public bool activeSelf = true;
		internal bool destroyed;
		public List<Component> components = new();
		public GameObject (string name) { this.name = name; AddComponent<Transform>(); }
		public Transform transform => (Transform)components[0];
		public Renderer renderer => GetComponent<Renderer>();
		public T GetComponent<T> () where T : Component => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T> () where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public void SetActive (bool value) => activeSelf = value;
		public void SendMessage (string methodName, params object[] args) {
			components.OfType<MonoBehaviour>().ToList().ForEach(behaviour => behaviour.Send(methodName, args));
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Rigidbody2D rigidbody2D => gameObject.GetComponent<Rigidbody2D>();
		public Collider collider => gameObject.GetComponent<Collider>();
		public Renderer renderer => gameObject.renderer;
	}

	// A child keeps its offset from its parent and moves with it.
	public class Transform : Component {
		public Quaternion rotation;
		Vector2 local;
		Transform parentTransform;
		Vector2 origin => parentTransform?.position ?? new Vector3();
		public Vector3 position {
			get { return origin + local; }
			set { local = (Vector2)value - origin; }
		}
		public Transform parent {
			get { return parentTransform; }
			set {
				var place = position;
				parentTransform = value;
				position = place;
			}
		}
		public Vector3 up => new Vector2(-(float)Math.Sin(rotation.z / Mathf.Rad2Deg), (float)Math.Cos(rotation.z / Mathf.Rad2Deg));
	}

	public class Collider : Component {
		public bool enabled = true;
		public float radius = 0.5f; // a circle on the z = 0 plane
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float drag, angularDrag;
		Vector2 force;
		float torque, angularVelocity;
		public void AddForce (Vector2 force) => this.force += force;
		public void AddTorque (float torque) => this.torque += torque;

		// Mass and inertia 1.
		internal void Step (float dt) {
			velocity = (velocity + force * dt) * (1f / (1f + dt * drag));
			angularVelocity = (angularVelocity + torque * dt) / (1f + dt * angularDrag);
			transform.position = (Vector2)transform.position + velocity * dt;
			transform.rotation.z += angularVelocity * dt * Mathf.Rad2Deg;
			force = new Vector2();
			torque = 0f;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		// Runs to the next yield; Engine resumes it once the yielded wait has passed.
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext()) {
				Engine.routines.Add((this, routine, Engine.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
			}
		}

		// Calls the message's private method, on this class or a base class.
		internal void Send (string methodName, object[] args) {
			for (var type = GetType(); type != null; type = type.BaseType) {
				// Only non-public methods are found here, while Unity also calls public Start,
				// Update and message methods.
				var method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic);
				if (method != null) {
					method.Invoke(this, args);
					return;
				}
			}
		}
	}

	public static class Engine {
		public static List<GameObject> objects = new();
		public static Dictionary<string, Action> levels = new();
		public static string level, nextLevel;
		public static float time;
		internal static List<(MonoBehaviour owner, IEnumerator routine, float until)> routines = new();
		static List<(Collider, Collider)> touching = new();

		public static void Load (string name) {
			nextLevel = null;
			objects.Clear();
			routines.Clear();
			level = name;
			levels[name]();
		}

		static List<T> Active<T> () => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

		public static void Frame () {
			var behaviours = Active<MonoBehaviour>();
			foreach (var behaviour in behaviours.Where(b => !b.started)) {
				behaviour.started = true;
				behaviour.Send("Start", null);
			}
			behaviours.ForEach(behaviour => behaviour.Send("Update", null));
			foreach (var r in routines.Where(r => time >= r.until - 0.001f).ToList()) {
				routines.Remove(r);
				r.owner.StartCoroutine(r.routine);
			}
			Active<Rigidbody2D>().ForEach(body => body.Step(Time.deltaTime));
			// Every two enabled colliders that have just come to overlap each get OnTriggerEnter.
			var colliders = Active<Collider>().Where(c => c.enabled).ToList();
			var overlapping = colliders.SelectMany((a, i) => colliders.Skip(i + 1).Select(b => (a, b)))
				.Where(p => Vector2.Distance(p.a.transform.position, p.b.transform.position) < p.a.radius + p.b.radius).ToList();
			foreach (var (a, b) in overlapping.Except(touching)) {
				// Any two enabled colliders trigger here, with no rigidbody or trigger flag
				// needed, and each gets a Collider. Unity needs a rigidbody on one of them and a
				// trigger collider.
				a.gameObject.SendMessage("OnTriggerEnter", b);
				b.gameObject.SendMessage("OnTriggerEnter", a);
			}
			touching = overlapping;
			time += Time.deltaTime;
			objects.RemoveAll(o => o.destroyed);
			routines.RemoveAll(r => r.owner.gameObject.destroyed);
			if (nextLevel != null) {
				Load(nextLevel);
			}
		}
	}
}
