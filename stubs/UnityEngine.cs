// A stand-in for the Unity engine, not Unity: only what the scripts, the example and the tests call.
// It keeps one scene and runs a frame each time the host calls Scene.Step; it draws nothing and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2 { public float x, y; public Vector2(float x, float y) { this.x = x; this.y = y; } }
	public struct Vector3 { public float x, y, z; public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; } }
	public struct Quaternion { public static Quaternion identity; }
	public struct Ray { public Vector3 origin; }
	public struct RaycastHit { public Vector3 point; }
	public struct RaycastHit2D { public Collider2D collider; }
	public static class Mathf { public const float Infinity = float.PositiveInfinity; }
	public static class Time { public static float time, deltaTime; }
	public class WaitForSeconds { public readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

	public static class Random {
		static System.Random random = new();
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public class Object {
		/// <summary>
		/// Unlike Unity, which clones every component and child, this copy keeps only the name with
		/// "(Clone)", the tag and the given position.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = position;
			return copy;
		}
		// Out of the scene at the end of the frame t seconds from now.
		public static void Destroy(GameObject obj, float t = 0) { Scene.destroys.Add((obj, Time.time + t)); }
	}

	public class GameObject : Object {
		public string name, tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly List<Component> components = new();
		public readonly Transform transform;
		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Scene.objects.Add(this); }
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public static GameObject Find(string name) => Scene.objects.Find(o => o.name == name && o.activeInHierarchy);
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public void SetActive(bool value) { activeSelf = value; }
		public void BroadcastMessage(string methodName, object value) { foreach (var s in components.OfType<MonoBehaviour>()) Scene.Send(s, methodName, value); }
		public Renderer renderer => GetComponent<Renderer>();
		public Collider2D collider2D => GetComponent<Collider2D>();
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
		public string tag => gameObject.tag;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Renderer renderer => gameObject.renderer;
		public Collider2D collider2D => gameObject.collider2D;
		public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;
	}

	public class Transform : Component { public Vector3 position; public Transform parent; }
	public class Behaviour : Component { public bool enabled = true; }
	public class Renderer : Behaviour { }
	public class TextMesh : Component { public string text; }
	// Box colliders around their object's position.
	public class Collider2D : Behaviour { public Vector2 size; }
	public class BoxCollider : Component { public Vector3 size; }

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		/// <summary>
		/// The force is added straight to velocity, unlike Unity, which scales it by mass and the
		/// physics step.
		/// </summary>
		public void AddForce(Vector2 force) { velocity.x += force.x; velocity.y += force.y; }
	}

	public class AudioSource : Component {
		public bool isPlaying;
		public void Play() { isPlaying = true; Console.WriteLine("sound: " + name); }
	}

	public class Camera : Component {
		public static readonly Camera main = new();
		// A screen point is the world point (x, y); the ray goes straight into the scene.
		public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = position };
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started;
		public void StartCoroutine(IEnumerator routine) { Scene.Resume(routine); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { StartCoroutine(Repeat(methodName, time, repeatRate)); }
		IEnumerator Repeat(string methodName, float time, float repeatRate) {
			yield return new WaitForSeconds(time);
			while (true) {
				Scene.Send(this, methodName);
				yield return new WaitForSeconds(repeatRate);
			}
		}
	}

	public static class Physics2D {
		/// <summary>
		/// The distance is ignored here; Unity stops the ray at it.
		/// </summary>
		public static RaycastHit2D GetRayIntersection(Ray ray, float distance) => new RaycastHit2D {
			collider = Scene.Components<Collider2D>().FirstOrDefault(c => c.enabled && Scene.Holds(c.transform.position, c.size.x, c.size.y, ray.origin))
		};
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit { point = ray.origin };
			return Scene.Components<BoxCollider>().Any(b => Scene.Holds(b.transform.position, b.size.x, b.size.y, ray.origin));
		}
	}

	public static class Input {
		public static Vector3 mousePosition;
		internal static bool down, held;
		public static void Press(Vector3 position) { mousePosition = position; down = held = true; }
		public static void Release() { held = false; }
		/// <summary>
		/// The button number is ignored, unlike Unity, which tells each mouse button apart.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => down;
		public static bool GetMouseButton(int button) => held;
	}

	public static class Application {
		public static string loadedLevelName;
		// Each level's name and the step that builds it.
		public static readonly Dictionary<string, Action> levels = new();
		internal static string next;
		public static void LoadLevel(string name) { next = name; }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Prefs live in a text file in the working folder, one key=value per line, not in Unity's
		/// per-platform store, so they outlast the process.
		/// </summary>
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> Read() =>
			File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();
		public static int GetInt(string key) => Read().TryGetValue(key, out var value) ? value : 0;
		public static void SetInt(string key, int value) {
			var prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
		public static void DeleteAll() { File.Delete(file); }
	}

	// The host's side: the scene and its frames.
	public static class Scene {
		public static readonly List<GameObject> objects = new();
		static readonly List<(IEnumerator routine, float due)> routines = new();
		internal static readonly List<(GameObject obj, float due)> destroys = new();
		static HashSet<(Collider2D, Collider2D)> touching = new();

		public static void Load(string level) {
			objects.Clear(); routines.Clear(); destroys.Clear(); touching.Clear();
			Application.next = null;
			Application.loadedLevelName = level;
			if (Application.levels.TryGetValue(level, out var build)) build();
		}

		public static void Step(float dt) {
			Time.deltaTime = dt;
			Time.time += dt;
			// All of a frame's Awakes run before any Start.
			foreach (var s in Components<MonoBehaviour>().Where(s => !s.awake && s.gameObject.activeInHierarchy)) { s.awake = true; Send(s, "Awake"); }
			foreach (var s in Components<MonoBehaviour>().Where(s => !s.started)) { s.started = true; Send(s, "Start"); }
			foreach (var s in Components<MonoBehaviour>()) Send(s, "Update");
			foreach (var r in routines.Where(r => Due(r.due)).ToList()) { routines.Remove(r); Resume(r.routine); }
			foreach (var d in destroys.Where(d => Due(d.due)).ToList()) { destroys.Remove(d); objects.Remove(d.obj); }
			// Bodies keep their velocity with no gravity or drag, unlike Unity's default gravity
			// scale of 1.
			foreach (var b in Components<Rigidbody2D>()) { b.transform.position.x += b.velocity.x * dt; b.transform.position.y += b.velocity.y * dt; }
			Trigger();
			Input.down = false;
			if (Application.next != null) Load(Application.next);
		}

		// Tells both objects of each pair of enabled 2D colliders that begins to overlap.
		static void Trigger() {
			var colliders = Components<Collider2D>();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					// A message before may have turned a collider off.
					if (!a.enabled || !b.enabled || !Holds(a.transform.position, a.size.x + b.size.x, a.size.y + b.size.y, b.transform.position)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					a.gameObject.BroadcastMessage("OnTriggerEnter2D", b);
					b.gameObject.BroadcastMessage("OnTriggerEnter2D", a);
				}
			touching = now;
		}

		static bool Due(float due) => due <= Time.time + 1e-4f;

		internal static bool Holds(Vector3 center, float width, float height, Vector3 point) =>
			Math.Abs(point.x - center.x) <= width / 2 && Math.Abs(point.y - center.y) <= height / 2;

		internal static List<T> Components<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

		internal static void Resume(IEnumerator routine) {
			if (routine.MoveNext()) routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		internal static void Send(MonoBehaviour script, string method, params object[] args) {
			script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(script, args);
		}
	}
}
