// A plain stand-in for Unity, the host of src/: the members src/ and example/ call, and a frame loop. It keeps
// no orientation (rotations move positions); colliders are spheres, triggered each step while they overlap.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3(float x, float y, float z) {
		public float x = x, y = y, z = z;
		public static Vector3 right => new(1, 0, 0);
		public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
	}
	public struct Quaternion { }
	public enum Space { Self }
	public static class Time { public static float timeScale = 1, deltaTime = 0.02f; }
	public static class Input {
		public static Dictionary<string, float> held = new();
		public static bool GetKey(string name) => held.ContainsKey(name);
		public static float GetAxis(string name) => held.GetValueOrDefault(name);
	}
	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Log(message);
	}
	public static class Application { public static void Quit() => Environment.Exit(0); }
	public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }
	public class WaitForSeconds(float seconds) { public float seconds = seconds; }

	public class Object {
		public static void Destroy(GameObject obj) => Engine.doomed.Add(obj);
		public static void DontDestroyOnLoad(GameObject obj) => Engine.kept.Add(obj);
		/// <summary>
		/// This copies only the original's own components, shallowly, and none of its children,
		/// unlike Unity, which clones the whole hierarchy.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject(original.name);
			copy.transform.position = position;
			foreach (var c in original.components) copy.Add((Component)c.MemberwiseClone());
			return copy;
		}
	}

	public class GameObject : Object {
		public string name, tag;
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new();
		public GameObject(string name) { this.name = name; transform = new() { gameObject = this }; Engine.objects.Add(this); }
		/// <summary>
		/// Children of an inactive object keep running in this stub, unlike Unity, where
		/// deactivating a parent deactivates its whole hierarchy.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
		/// <summary>
		/// Inactive objects are returned too, unlike Unity, which finds only active ones.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();
		internal Component Add(Component c) {
			c.gameObject = this;
			components.Add(c);
			(c as MonoBehaviour)?.Call("Awake");
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => transform.children.Select(c => c.GetComponentInChildren<T>()).Prepend(GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	public class Transform : Component {
		Vector3 at;
		public Quaternion rotation;
		public Transform parent;
		internal List<Transform> children = new();
		public Vector3 position { get => at; set { var step = value - at; Move(t => t.at += step); } }
		public void SetParent(Transform p) { parent?.children.Remove(this); parent = p; p?.children.Add(this); }
		public void Translate(Vector3 translation, Space relativeTo) => position += translation;
		public void RotateAround(Vector3 point, Vector3 k, float angle) {
			float cos = MathF.Cos(angle * MathF.PI / 180), sin = MathF.Sin(angle * MathF.PI / 180);
			Move(t => {
				var v = t.at - point;
				var cross = new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x);
				t.at = point + v * cos + cross * sin + k * ((k.x * v.x + k.y * v.y + k.z * v.z) * (1 - cos));
			});
		}
		void Move(Action<Transform> move) { move(this); children.ForEach(c => c.Move(move)); }
	}

	public class Behaviour : Component { public bool enabled = true; }
	public class Canvas : Behaviour { }
	public class Collider : Component { public float radius = 0.5f; }

	public class MonoBehaviour : Behaviour {
		internal bool started;
		Dictionary<IEnumerator, float> waits;
		public void StartCoroutine(string methodName) => Resume((IEnumerator)Call(methodName));
		/// <summary>
		/// Only non-public methods are found, so a public Start or Update is never called in this
		/// stub, unlike Unity.
		/// </summary>
		internal object Call(string method, params object[] args) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, args);
		void Resume(IEnumerator routine) {
			if (routine.MoveNext()) (waits ??= new())[routine] = (routine.Current as WaitForSeconds)?.seconds ?? 0;
			else waits?.Remove(routine);
		}
		internal void Tick() {
			foreach (var r in waits?.Keys.ToList() ?? new()) if ((waits[r] -= Time.deltaTime * Time.timeScale) <= 0) Resume(r);
		}
	}

	public static class Engine {
		public static List<GameObject> objects = new();
		internal static List<GameObject> doomed = new(), kept = new();
		public static void Frame() {
			Each(b => { if (!b.started) { b.started = true; b.Call("Start"); } });
			if (Time.timeScale > 0) {
				Each(b => b.Call("FixedUpdate"));
				var all = objects.SelectMany(o => o.components).OfType<Collider>().ToList();
				foreach (var a in all) foreach (var b in all) {
					var d = a.transform.position - b.transform.position;
					if (a != b && d.x * d.x + d.y * d.y + d.z * d.z < MathF.Pow(a.radius + b.radius, 2))
						Each(m => m.Call("OnTriggerEnter", b), a.gameObject);
				}
			}
			Each(b => { b.Call("Update"); b.Tick(); });
			doomed.ForEach(o => { objects.Remove(o); kept.Remove(o); o.transform.SetParent(null); });
			doomed.Clear();
		}
		static void Each(Action<MonoBehaviour> message, GameObject only = null) {
			foreach (var o in objects.ToList()) if (o.activeSelf && (only ?? o) == o)
				foreach (var b in o.components.OfType<MonoBehaviour>().ToList()) if (b.enabled) message(b);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text; }
}

namespace UnityEngine.SceneManagement {
	public record struct Scene(string name);
	public static class SceneManager {
		public static Dictionary<string, Action> scenes = new();
		static string active;
		public static Scene GetActiveScene() => new(active);
		/// <summary>
		/// The scene is swapped at once, unlike Unity, which finishes the load in the next frame.
		/// </summary>
		public static void LoadScene(string name) {
			Engine.objects.RemoveAll(o => !Engine.kept.Contains(o));
			active = name;
			scenes[name]();
		}
	}
}
