// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): a plain in-memory scene with only
// the members that the game's scripts call, plus what a host needs to drive it: Application.Frame
// runs one frame, Application.sceneBuilder builds a scene on LoadLevel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class HideInInspector : Attribute {}
	public enum RuntimePlatform { LinuxPlayer, WindowsEditor, Android }
	public enum AudioRolloffMode { Logarithmic, Linear }
	public enum TouchScreenKeyboardType { ASCIICapable, NumberPad }

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator -(Vector3 a) => a * -1;
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static float Distance(Vector3 a, Vector3 b) { var d = a - b; return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion {
		System.Numerics.Quaternion q;
		public static Quaternion identity => new Quaternion { q = System.Numerics.Quaternion.Identity };
		// Unity's order: z, then x, then y, in degrees.
		public static Quaternion Euler(float x, float y, float z) {
			const float rad = MathF.PI / 180;
			return new Quaternion { q = System.Numerics.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad) };
		}
		public static Quaternion Inverse(Quaternion rotation) => new Quaternion { q = System.Numerics.Quaternion.Inverse(rotation.q) };
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };
		public static Vector3 operator *(Quaternion a, Vector3 v) {
			var w = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z), a.q);
			return new Vector3(w.X, w.Y, w.Z);
		}
	}

	public struct Color { public static Color green => new Color(); }

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction * (1 / Vector3.Distance(direction, Vector3.zero)); }
	}

	public struct RaycastHit { public Collider collider; }

	public class Object {
		public virtual string name { get; set; }

		// Copies a GameObject with its components to that place; the copy's scripts start anew.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Only the object's own components are copied, not its children, whereas Unity copies
			// the whole hierarchy; the copied Transform also keeps the original's parent.
			var from = (GameObject)original;
			var copy = new GameObject(from.name + "(Clone)");
			copy.components.Clear();
			foreach (var c in from.components) {
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				if (k is MonoBehaviour m) m.hasStarted = false;
				copy.components.Add(k);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetActive(from.activeSelf);
			return copy;
		}
	}

	public sealed class GameObject : Object {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) { this.name = name; AddComponent<Transform>(); scene.Add(this); }
		public Transform transform => (Transform)components[0];
		public Animation animation => GetComponent<Animation>();
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) { active = value; }
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();
		public static GameObject Find(string name) => scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		/// <summary>
		/// A script without the method is skipped silently; Unity by default logs an error when a
		/// message finds no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (var m in GetComponents<MonoBehaviour>()) m.Call(methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Transform parent;
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 forward => rotation * Vector3.forward;
		public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour {
		class Routine { public MonoBehaviour owner; public IEnumerator body; public float wait; }
		static readonly List<Routine> routines = new List<Routine>();
		internal bool hasStarted;

		internal object Call(string method, object value = null) {
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}

		// Invoke keeps going on an inactive object; a coroutine stops with it, as in Unity.
		public void Invoke(string methodName, float time) { Run(new Routine { body = Later(methodName, time) }); }
		IEnumerator Later(string method, float time) { yield return new WaitForSeconds(time); Call(method); }
		public void StartCoroutine(IEnumerator routine) { Run(new Routine { owner = this, body = routine }); }
		public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Call(methodName)); }

		static void Run(Routine r) {
			if (!routines.Contains(r)) routines.Add(r);
			if (!r.body.MoveNext()) routines.Remove(r);
			else r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0;
		}

		internal static void Frame() {
			var live = GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
			foreach (var b in live.Where(b => b.enabled && !b.hasStarted)) { b.hasStarted = true; b.Call("Start"); }
			foreach (var b in live.Where(b => b.enabled && b.hasStarted && b.gameObject.activeInHierarchy)) b.Call("Update");
			foreach (var r in routines.ToList()) {
				if (r.owner != null && !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (routines.Contains(r) && (r.wait -= Time.deltaTime) <= 1e-4f) Run(r);
			}
		}

		internal static void Drop() { routines.Clear(); }
	}

	public static class Time {
		public static float timeScale = 1, deltaTime, time;
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int loadedLevel;
		// The host's builder of scene n.
		public static Action<int> sceneBuilder;

		/// <summary>
		/// The old scene is torn down and the new one built during this call; in Unity the load
		/// completes on a later frame.
		/// </summary>
		public static void LoadLevel(int index) {
			foreach (var g in GameObject.scene) g.SetActive(false);
			GameObject.scene.Clear();
			MonoBehaviour.Drop();
			loadedLevel = index;
			sceneBuilder(index);
		}

		// One frame of that many seconds: Start for each new script, Update, then due invokes and coroutines.
		public static void Frame(float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			MonoBehaviour.Frame();
		}

		/// <summary>
		/// Prints instead of closing the application, as Unity does in a built player.
		/// </summary>
		public static void Quit() { Console.WriteLine("Application.Quit"); }
		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL " + url); }
	}

	public static class PlayerPrefs {
		// Kept in memory for the run.
		public static readonly SortedDictionary<string, object> all = new SortedDictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) => all.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) { all[key] = value; }
		public static void SetString(string key, string value) { all[key] = value; }
		/// <summary>
		/// Does nothing here; Unity writes the preferences to disk.
		/// </summary>
		public static void Save() {}
	}

	public class Sprite : Object {}
	public class AudioClip : Object {}

	public static class Resources {
		// The file of that name, any extension, under Resources/ beside the program.
		public static T Load<T>(string path) where T : Object, new() {
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			var found = Directory.Exists(dir) && Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Length > 0;
			return found ? new T { name = Path.GetFileName(path) } : null;
		}
		/// <summary>
		/// Looks only at the GameObjects in the scene list, so a component type finds nothing;
		/// Unity also returns components and loaded assets.
		/// </summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object => GameObject.scene.OfType<T>().ToArray();
	}

	public class AudioSource : Behaviour {
		public AudioRolloffMode rolloffMode;
		// The loudspeaker.
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip?.name); }
	}

	public class AnimationState {
		public int layer;
		public float length = 1;
	}

	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		float playedAt = float.MinValue;
		public AnimationState this[string clip] => states.TryGetValue(clip, out var s) ? s : states[clip] = new AnimationState();
		/// <summary>
		/// True for one second after any Play, whatever the clip or its length; in Unity it follows
		/// the clip actually playing.
		/// </summary>
		public bool isPlaying => Time.time - playedAt < 1;
		public void Play(string clip) { playedAt = Time.time; }
		public void CrossFade(string clip, float fadeLength) { Play(clip); }
		public void Blend(string clip, float targetWeight, float fadeLength) { Play(clip); }
	}

	public class Camera : Behaviour {
		/// <summary>
		/// Found by object name; Unity takes the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => GameObject.Find("Main Camera")?.GetComponent<Camera>();
	}

	// Each collider is an upright body 2 high and 0.5 in radius standing on its object's position.
	public class Collider : Behaviour {}

	public class CharacterController : Collider {
		// The ground is the plane y = 0: a move from above stops on it.
		public void Move(Vector3 motion) {
			var p = transform.position + motion;
			// Only the ground stops a move here; Unity's CharacterController also collides with
			// other colliders.
			if (transform.position.y >= 0 && p.y < 0) p.y = 0;
			transform.position = p;
		}
	}

	public static class Physics {
		// The nearest active, enabled collider that the ray enters ahead of its origin, within maxDistance; one that holds the origin is skipped.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.MaxValue) {
			hit = new RaycastHit();
			float best = maxDistance;
			foreach (var c in GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled)) {
				Vector3 o = ray.origin - c.transform.position, d = ray.direction;
				float enter = float.MinValue, exit = float.MaxValue;
				float a = d.x * d.x + d.z * d.z, b = o.x * d.x + o.z * d.z, k = o.x * o.x + o.z * o.z - 0.25f;
				if (a == 0) { if (k > 0) continue; }
				else {
					float disc = b * b - a * k;
					if (disc < 0) continue;
					enter = (-b - MathF.Sqrt(disc)) / a;
					exit = (-b + MathF.Sqrt(disc)) / a;
				}
				if (d.y == 0) { if (o.y < 0 || o.y > 2) continue; }
				else {
					float t0 = -o.y / d.y, t1 = (2 - o.y) / d.y;
					enter = MathF.Max(enter, MathF.Min(t0, t1));
					exit = MathF.Min(exit, MathF.Max(t0, t1));
				}
				if (enter > 0 && enter <= exit && enter < best) { best = enter; hit.collider = c; }
			}
			return hit.collider != null;
		}
	}

	public class TouchScreenKeyboard {
		public string text;
		// The device's keyboard: its text is the next line typed on standard input.
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) => new TouchScreenKeyboard { text = Console.ReadLine() ?? text };
	}

	public static class Input {
		// No keys here.
		public static float GetAxis(string axisName) => 0;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) {}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour { public string text = ""; }
	public class Image : Behaviour { public Sprite sprite; }
	public class Button : Behaviour {}
}
