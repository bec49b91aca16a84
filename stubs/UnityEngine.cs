// A plain stand-in for the Unity engine, not Unity: no rendering and no physics. It holds only what
// the game, the host in example/ and the tests call. The host registers the scenes and runs the frames
// through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/*--------MATHS--------*/
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public override string ToString() => "(" + x + ", " + y + ")";
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0f, 0f, 0f), back = new Vector3(0f, 0f, -1f);
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => t >= 1f ? b : a + (b - a) * Math.Max(t, 0f);
		/// <summary>
		/// Prints only x and y, unlike Unity's Vector3, which also prints z.
		/// </summary>
		public override string ToString() => "(" + x + ", " + y + ")";
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion();
	}

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
		public static float Round(float f) => (float) Math.Round(f);
	}

	/*--------OBJECTS--------*/
	public class Object {
		public string name;
		internal bool destroyed;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) => (a is null || a.destroyed) ? (b is null || b.destroyed) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		// The game destroys whole GameObjects only: each goes with its children and components.
		public static void Destroy(Object o) {
			GameObject go = (GameObject) o;
			// The object reads as destroyed, and equal to null, at once. Unity delays destruction
			// until after the current Update loop.
			go.transform.SetParent(null);
			foreach(GameObject g in go.Tree()) {
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
			}
		}

		// Copies a whole GameObject with its children and components; its behaviours wake at once.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// The copy keeps the original's name and the rotation argument is ignored. Unity
			// appends (Clone) to the name and applies the rotation.
			GameObject copy = ((GameObject) original).Copy(null);
			copy.transform.position = position;
			foreach(GameObject g in copy.Tree()) {
				Engine.Wake(g);
			}
			return copy;
		}

		public static void DontDestroyOnLoad(Object o) => ((GameObject) o).kept = true;

		public static T[] FindObjectsOfType<T>() where T : Component => Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy)
			.SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object {
		/// <summary>
		/// Any string can be set as the tag here, while Unity throws for a tag not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => active = value;

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		// Calls the named method on each behaviour of this object that has it.
		public void SendMessage(string method, object value) {
			// A message that no behaviour takes passes silently, where Unity's SendMessage by
			// default logs an error for a missing receiver.
			foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) {
				b.Call(method, value);
			}
		}

		internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

		internal GameObject Copy(Transform parent) {
			GameObject copy = new GameObject(name) { tag = tag, active = active };
			copy.transform.SetParent(parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.eulerAngles = transform.eulerAngles;
			foreach(Component c in components.Where(c => !(c is Transform))) {
				Component clone = c.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach(Transform child in transform.children) {
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal virtual Component Clone() => (Component) MemberwiseClone();
	}

	// Positions add up along the parents; rotation and scale are not passed on to children.
	public class Transform : Component, IEnumerable {
		public Vector3 localPosition, eulerAngles;
		public Transform parent { get; private set; }
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public void Rotate(Vector3 angles) {
			Vector3 e = eulerAngles + angles;
			eulerAngles = new Vector3((e.x % 360f + 360f) % 360f, (e.y % 360f + 360f) % 360f, (e.z % 360f + 360f) % 360f);
		}

		public void SetParent(Transform p) {
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}

		public Transform GetChild(int index) => children[index];
		public int childCount => children.Count;
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		List<Timer> timers = new List<Timer>();

		class Timer {
			internal string method;
			internal IEnumerator routine;
			internal float left;
		}

		public void Invoke(string method, float time) => timers.Add(new Timer { method = method, left = time });
		public void CancelInvoke(string method) => timers.RemoveAll(t => t.method == method);

		// Runs to its first yield at once, then on through WaitForSeconds or null, a frame at a time.
		public void StartCoroutine(IEnumerator routine) {
			if(routine.MoveNext()) {
				timers.Add(new Timer { routine = routine, left = (routine.Current as WaitForSeconds)?.seconds ?? 0f });
			}
		}

		internal void Call(string method, object value = null) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}

		// Scaled time drives the timers, so a time scale of 0 holds them.
		internal void Tick(float delta) {
			foreach(Timer t in timers.ToArray()) {
				t.left -= delta;
				if(t.left <= 0.0001f && timers.Remove(t)) {
					if(t.routine != null) {
						StartCoroutine(t.routine);
					}
					else {
						Call(t.method);
					}
				}
			}
		}

		internal override Component Clone() {
			MonoBehaviour copy = (MonoBehaviour) base.Clone();
			copy.awoken = copy.started = false;
			copy.timers = new List<Timer>();
			return copy;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/*--------ENGINE--------*/
	public static class Time {
		public static float deltaTime, timeScale = 1f;
	}

	// The part of the player that runs scenes and frames; the host registers the scenes and calls Frame.
	public static class Engine {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static string pending;

		internal static void Wake(GameObject g) {
			foreach(MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) {
				if(!b.awoken && !b.destroyed && g.activeInHierarchy) {
					b.awoken = true;
					b.Call("Awake");
				}
			}
		}

		// A frame: Awake and Start where due, Update, then the timers; a level asked for loads at its end.
		public static void Frame(float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			GameObject[] now = objects.ToArray();
			foreach(string step in new[] { "Start", "Update" }) {
				foreach(MonoBehaviour b in now.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray()) {
					if(b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) {
						continue;
					}
					Wake(b.gameObject);
					Begin(b);
					if(step == "Update") {
						b.Call("Update");
					}
				}
			}
			foreach(MonoBehaviour b in now.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray()) {
				if(!b.destroyed) {
					b.Tick(Time.deltaTime);
				}
			}
			Input.Clear();
			objects.RemoveAll(g => g.destroyed);
			if(pending != null) {
				Load();
			}
		}

		// Everything that DontDestroyOnLoad does not keep goes; the new scene is built, woken and started.
		static void Load() {
			string scene = pending;
			pending = null;
			objects.Where(g => g.transform.parent == null && !g.kept).ToList().ForEach(Object.Destroy);
			objects.RemoveAll(g => g.destroyed);
			int first = objects.Count;
			Application.loadedLevelName = scene;
			scenes[scene]();
			List<GameObject> built = objects.Skip(first).ToList();
			built.ForEach(Wake);
			foreach(MonoBehaviour b in built.SelectMany(g => g.components.OfType<MonoBehaviour>())) {
				if(b.awoken && !b.destroyed && b.enabled) {
					Begin(b);
				}
			}
		}

		static void Begin(MonoBehaviour b) {
			if(!b.started) {
				b.started = true;
				b.Call("Start");
			}
		}

		// Drops every object, kept ones too, so that a new run starts clean.
		public static void Reset() {
			objects.ToList().ForEach(Object.Destroy);
			objects.Clear();
			pending = null;
			Time.timeScale = 1f;
		}
	}

	public static class Application {
		public static string loadedLevelName;
		public static readonly List<string> opened = new List<string>();
		public static bool quit;
		public static void LoadLevel(string name) => Engine.pending = name;
		/// <summary>
		/// Only records the URL for the host to print, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => opened.Add(url);
		/// <summary>
		/// Only sets a flag, and frames keep running, where Unity's Quit closes the player.
		/// </summary>
		public static void Quit() => quit = true;
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Held in memory only, so nothing outlives the process, unlike Unity's PlayerPrefs, which
		/// are saved to disk.
		/// </summary>
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public enum KeyCode { Escape }

	// Set by the host for one frame.
	public static class Input {
		public static bool mouseDown, mouseUp, escape;
		public static Vector3 mousePosition;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
		public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escape;
		internal static void Clear() => mouseDown = mouseUp = escape = false;
	}

	// The host's points are world points.
	public class Camera {
		public static readonly Camera main = new Camera();
		/// <summary>
		/// Returns the point unchanged, where Unity maps screen pixels through the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 point) => point;
	}

	/*--------PHYSICS AND ASSETS--------*/
	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public class PolygonCollider2D : Component {
		public Vector2[] points;
	}

	public class Collision2D {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class PhysicsMaterial2D : Object {
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public static readonly List<string> played = new List<string>();
		public AudioClip clip;
		public bool loop, mute, isPlaying;
		public void Play() => isPlaying = true;
		/// <summary>
		/// Records the clip's name for the host to print and plays nothing.
		/// </summary>
		public void PlayOneShot(AudioClip shot) => played.Add(shot.name);
	}
}
