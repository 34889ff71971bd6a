// Stand-in for the Unity engine, which can't be had here: the members that src/ and example/ call, and the
// engine's own part (frame loop, scene loads, input, time, coroutines), which the host drives through Engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine {
	public const float step = 0.02f;
	public static (string name, System.Action build)[] Scenes;
	public static Dictionary<string, float> Axes = new();
	internal static List<GameObject> roots = new();
	internal static string[] down = { }, up = { };
	internal static string pending;
	static List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new();
	static double time;

	public static IEnumerable<GameObject> All() => roots.SelectMany(Tree);
	internal static IEnumerable<GameObject> Tree(GameObject g) => g.transform.kids.SelectMany(k => Tree(k.gameObject)).Prepend(g);

	/* an object out of the running scene, as an asset is */
	public static GameObject Prefab(string name) {
		var g = new GameObject(name);
		roots.Remove(g);
		return g;
	}

	public static void Start(string scene) {
		roots.Clear(); routines.Clear(); Axes.Clear();
		Load(scene);
	}

	public static void Wait(float seconds) {
		for (int i = 0; i < System.Math.Round(seconds / step); i++) Frame();
	}

	public static void Frame(params string[] pressed) {
		up = down; down = pressed;
		foreach (var g in All().ToList())
			foreach (var b in g.comps.OfType<MonoBehaviour>().ToList())
				if (g.activeInHierarchy && b.enabled) {
					if (!b.started) { b.started = true; b.Send("Start"); }
					b.Send("Update");
				}
		foreach (var r in routines.Where(r => r.at <= time + step / 2).ToList()) {
			routines.Remove(r);
			if (r.owner.gameObject.activeInHierarchy) Run(r.owner, r.routine);
		}
		if (pending != null) Load(pending);
		time += step;
	}

	internal static void Run(MonoBehaviour owner, IEnumerator routine) {
		if (routine.MoveNext()) routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? step)));
	}

	static void Load(string scene) {
		pending = null;
		roots.RemoveAll(g => !g.kept);
		int level = System.Array.FindIndex(Scenes, s => s.name == scene);
		Application.loadedLevelName = scene;
		Scenes[level].build();
		foreach (var g in All().ToList()) g.SendMessage("OnLevelWasLoaded", level);
	}
}

public class Object {
	public string name { get; set; }

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		var prefab = (GameObject)original;
		// This stub copies only the object's own components, shallowly, with no Awake and no
		// children. Unity clones the whole hierarchy and calls Awake on the copies.
		var g = new GameObject(prefab.name + "(Clone)") { tag = prefab.tag };
		g.transform.position = position;
		foreach (var c in prefab.comps) {
			var copy = (Component)c.MemberwiseClone();
			copy.gameObject = g;
			g.comps.Add(copy);
		}
		return g;
	}

	public static void Destroy(Object o) {
		var g = (GameObject)o;
		// The object leaves the scene at once here, whereas Unity destroys it after the current
		// update loop.
		g.transform.parent = null;
		Engine.roots.Remove(g);
	}

	public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;
}

public class GameObject : Object {
	internal List<Component> comps = new();
	internal bool kept;
	public Transform transform { get; }
	public string tag { get; set; } = "Untagged";
	public bool activeSelf { get; private set; } = true;
	public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? Engine.roots.Contains(this));

	public GameObject(string name) {
		this.name = name;
		transform = new Transform { gameObject = this };
		Engine.roots.Add(this);
	}

	public void SetActive(bool value) => activeSelf = value;
	public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
	/// <summary>
	/// This stub searches inactive children too, unlike Unity's default, which skips them.
	/// </summary>
	public T GetComponentInChildren<T>() => Engine.Tree(this).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

	public Component AddComponent(System.Type type) {
		var c = (Component)System.Activator.CreateInstance(type);
		c.gameObject = this;
		comps.Add(c);
		// Awake is sent here even when the object is inactive, whereas Unity waits until the
		// object becomes active.
		c.Send("Awake");
		return c;
	}

	public void SendMessage(string method, object value = null) {
		foreach (var c in comps.ToList()) c.Send(method, value);
	}

	public static GameObject Find(string name) => Engine.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
}

public class Component : Object {
	internal bool started;
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public string tag { get => gameObject.tag; set => gameObject.tag = value; }
	public Camera camera => GetComponent<Camera>();
	public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
	public T GetComponent<T>() => gameObject.GetComponent<T>();

	internal object Send(string method, object value = null) {
		var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		return m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length > 0 ? new[] { value } : null, null);
	}
}

public class Transform : Component {
	internal List<Transform> kids = new();
	Transform above;
	public Vector3 position { get; set; }

	public Transform parent {
		get => above;
		set {
			if (above == null) Engine.roots.Remove(gameObject); else above.kids.Remove(this);
			above = value;
			if (above == null) Engine.roots.Add(gameObject); else above.kids.Add(this);
		}
	}
}

public class Behaviour : Component {
	public bool enabled { get; set; } = true;
}

public class MonoBehaviour : Behaviour {
	public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
	public void StartCoroutine(string method) => StartCoroutine((IEnumerator)Send(method));
}

public record WaitForSeconds(float seconds);

public class Rigidbody2D : Component {
	public Vector2 velocity { get; set; }
	public float mass { get; set; } = 1;

	public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) {
		float k = (mode == ForceMode2D.Impulse ? 1 : Engine.step) / mass;
		velocity = new Vector2(velocity.x + force.x * k, velocity.y + force.y * k);
	}
}

public enum ForceMode2D { Force, Impulse }
public enum DepthTextureMode { None, Depth, DepthNormals }
public class Collider2D : Component { }
public class AudioClip : Object { }

public class Camera : Behaviour {
	public DepthTextureMode depthTextureMode { get; set; }
	public static Camera main => Engine.All().FirstOrDefault(g => g.tag == "MainCamera")?.GetComponent<Camera>();
}

public class RequireComponent : System.Attribute {
	/// <summary>
	/// The attribute adds nothing here, unlike Unity, which adds the required component.
	/// </summary>
	public RequireComponent(System.Type type) { }
}

public class AudioSource : Behaviour {
	/// <summary>
	/// Writes the clip name and position to the console instead of playing sound; the tests read
	/// this output.
	/// </summary>
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => System.Console.WriteLine(clip.name + " at " + position);
}

public record struct Vector2(float x, float y) {
	public static Vector2 zero => default;
}

public record struct Vector3(float x, float y, float z);

public struct Quaternion {
	public static Quaternion identity => default;
}

public static class Random {
	static System.Random random = new();
	public static int Range(int min, int max) => random.Next(min, max);
}

public static class Input {
	public static bool GetButtonDown(string button) => Engine.down.Contains(button);
	public static bool GetButtonUp(string button) => Engine.up.Contains(button);
	public static float GetAxis(string axis) => Engine.Axes.GetValueOrDefault(axis);
}

public static class Application {
	public static string loadedLevelName { get; internal set; }
	public static void LoadLevel(string name) => Engine.pending = name;
}
