// A plain stand-in for Unity: what the scripts call, and a frame loop for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// Equality is exact per component here, unlike Unity, whose == on Vector3 treats nearly equal
/// vectors as equal.
/// </summary>
public record struct Vector3 (float x, float y, float z) {
	public static Vector3 up => new(0, 1, 0);
	public static Vector3 down => new(0, -1, 0);
	public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
	public static Vector3 operator + (Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator - (Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator * (Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
	public static Vector3 operator / (Vector3 a, float f) => a * (1 / f);
	public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
	public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

// Euler angles, 0 to 360; it looks and turns about y only, as the scripts need.
public struct Quaternion {
	public Vector3 eulerAngles;
	static float Wrap (float a) => (a % 360 + 360) % 360;
	public static Quaternion Euler (Vector3 e) => new() { eulerAngles = new(Wrap(e.x), Wrap(e.y), Wrap(e.z)) };
	public static Quaternion LookRotation (Vector3 d) => Euler(new Vector3(0, MathF.Atan2(d.x, d.z) * 180 / MathF.PI, 0));
	public static Vector3 operator * (Quaternion q, Vector3 v) {
		float y = q.eulerAngles.y * MathF.PI / 180;
		return new(v.x * MathF.Cos(y) + v.z * MathF.Sin(y), v.y, v.z * MathF.Cos(y) - v.x * MathF.Sin(y));
	}
}

public record struct Color (float r, float g, float b) {
	public static Color black => new(0, 0, 0);
	public static Color red => new(1, 0, 0);
	public static Color Lerp (Color a, Color b, float t) {
		t = Mathf.Clamp01(t);
		return new(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t);
	}
	public override string ToString () => new Vector3(r, g, b).ToString();
}

public static class Mathf {
	public static float Clamp01 (float v) => Math.Clamp(v, 0, 1);
}

public static class Random {
	public static int Range (int min, int max) => System.Random.Shared.Next(min, max);
	public static float Range (float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
}

public static class Time {
	/// <summary>
	/// Every frame lasts exactly 0.02 s here, unlike Unity, where deltaTime is the measured length
	/// of the last frame.
	/// </summary>
	public const float deltaTime = 0.02f;
}

public static class Debug {
	public static void Log (object message) => Console.WriteLine(message);
}

public static class Cursor {
	public static bool visible = true;
}

public static class RenderSettings {
	public static Material skybox;
	public static Color fogColor = new(0.5f, 0.5f, 0.5f);
}

public enum KeyCode { Space, Escape, Mouse0 }

public static class Input {
	public static HashSet<KeyCode> down = new();
	public static Dictionary<string, float> axes = new();
	public static bool GetKeyDown (KeyCode key) => down.Contains(key);
	public static bool GetMouseButtonDown (int button) => down.Contains(KeyCode.Mouse0 + button);
	/// <summary>
	/// An axis that was never set reads 0 here, unlike Unity, which throws for an axis missing from
	/// its input settings.
	/// </summary>
	public static float GetAxis (string axis) => axes.GetValueOrDefault(axis);
}

public static class Application {
	public static Dictionary<string, Action> scenes;
	public static List<GameObject> objects = new();
	public static string loadedLevelName;
	public static bool quit;
	static string next;
	public static void LoadLevel (string name) => next = name;
	public static void Quit () => quit = true;
	internal static List<T> All<T> () => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

	public static void Frame () {
		// Any active trigger reports each other active collider it newly overlaps. No Rigidbody is
		// needed, no exit or stay message is sent, and only the trigger's own scripts hear it.
		// Unity needs a Rigidbody on one side and also tells the other object.
		foreach (var t in All<Collider>().Where(c => c.isTrigger))
			foreach (var c in All<Collider>().Where(c => c != t))
				if (!t.Holds(c.transform.position, c.size)) t.inside.Remove(c);
				else if (t.inside.Add(c)) t.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call("OnTriggerEnter", c));
		foreach (var b in All<MonoBehaviour>().Where(b => !b.started)) {
			b.started = true;
			b.Call("Start");
		}
		All<MonoBehaviour>().ForEach(b => b.Call("Update"));
		All<MonoBehaviour>().ForEach(b => b.Step());
		All<MonoBehaviour>().ForEach(b => b.Call("LateUpdate"));
		if (next != null) {
			objects.RemoveAll(o => !o.kept);
			loadedLevelName = next;
			next = null;
			scenes[loadedLevelName]();
		}
	}
}

public class GameObject {
	public string name;
	public Transform transform;
	public bool activeSelf = true;
	public List<Component> components = new();
	internal bool kept;
	public GameObject (string name) {
		this.name = name;
		transform = new Transform { gameObject = this };
		Application.objects.Add(this);
	}
	public override string ToString () => name;
	public void SetActive (bool value) => activeSelf = value;
	public T AddComponent<T> () where T : Component, new() {
		var c = new T { gameObject = this };
		components.Add(c);
		return c;
	}
}

public class Component {
	public static void DontDestroyOnLoad (GameObject o) => o.kept = true;
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public string name => gameObject.name;
	public T GetComponent<T> () => gameObject.components.OfType<T>().FirstOrDefault();
	public override string ToString () => name;
}

public class Transform : Component {
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 localScale = new(1, 1, 1);
}

// Messages are found by name, as Unity finds them.
public class MonoBehaviour : Component {
	internal bool started;
	List<(IEnumerator routine, float wait)> routines = new();
	/// <summary>
	/// Only non-public instance methods are found here, so a public Start or Update is never
	/// called. Unity calls such messages whatever their access.
	/// </summary>
	internal object Call (string message, params object[] args) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, args);
	public void StartCoroutine (string method) => Resume((IEnumerator)Call(method), 0);
	void Resume (IEnumerator routine, float wait) {
		if (wait > 0) routines.Add((routine, wait));
		else if (routine.MoveNext()) routines.Add((routine, (routine.Current as WaitForSeconds)?.seconds ?? 0));
	}
	internal void Step () {
		var now = routines;
		routines = new();
		foreach (var (routine, wait) in now) Resume(routine, wait - Time.deltaTime);
	}
}

public record WaitForSeconds (float seconds);

public class StateMachineBehaviour { }

public class Collider : Component {
	public Vector3 size = new(1, 1, 1);
	public bool isTrigger;
	internal HashSet<Collider> inside = new();
	internal bool Holds (Vector3 p, Vector3 grow) {
		Vector3 d = p - transform.position, half = (size + grow) / 2;
		return MathF.Abs(d.x) < half.x && MathF.Abs(d.y) < half.y && MathF.Abs(d.z) < half.z;
	}
}

public struct RaycastHit {
	public Vector3 point;
}

public static class Physics {
	public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
		float best = float.MaxValue;
		foreach (var c in Application.All<Collider>().Where(c => !c.isTrigger && !c.Holds(origin, default))) {
			Vector3 lo = c.transform.position - c.size / 2 - origin, hi = lo + c.size, d = direction;
			float near = 0, far = maxDistance;
			foreach (var (a, b) in new[] { (lo.x / d.x, hi.x / d.x), (lo.y / d.y, hi.y / d.y), (lo.z / d.z, hi.z / d.z) }) {
				near = MathF.Max(near, MathF.Min(a, b));
				far = MathF.Min(far, MathF.Max(a, b));
			}
			if (near <= far) best = MathF.Min(best, near);
		}
		hit = new RaycastHit { point = origin + direction * best };
		return best < float.MaxValue;
	}
}

// A state lasts length seconds, then the state is empty.
public class Animator : MonoBehaviour {
	public float length = 1, time;
	public string state = "";
	public void Play (string name, int layer, float normalizedTime) => (state, time) = (name, normalizedTime);
	public void SetTrigger (string name) => Play(name, 0, 0);
	public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer) => new(state == "" ? 0 : length);
	void Update () {
		if (state != "" && (time += Time.deltaTime / length) >= 1) state = "";
	}
}

public record struct AnimatorStateInfo (float length);

public class TextMesh : Component { }

public class Light : Component {
	public float intensity = 1;
}

public class ParticleSystem : Component {
	public bool enableEmission = true;
}

public class Renderer : Component {
	public Material sharedMaterial;
}

public class Material {
	public string name;
	Dictionary<string, float> floats = new();
	public Material (string name) => this.name = name;
	public Material (Material source) => (name, floats) = (source.name, new(source.floats));
	public float GetFloat (string property) => floats.GetValueOrDefault(property);
	public void SetFloat (string property, float value) => floats[property] = value;
	public override string ToString () => name + string.Concat(floats.Select(f => $" {f.Key}={f.Value:0.##}"));
}
