// Stand-in for the Unity engine, which cannot run here: only what src/, example/ and tests/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed, kept;
		internal virtual bool dead => destroyed;

		public static implicit operator bool(Object o) => o != null && !o.dead;

		/// <summary>
		/// Only a GameObject can be copied here, with its components cloned shallowly and no
		/// children. Unity's Instantiate takes any Object and copies the whole hierarchy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name) { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var component in source.components)
			{
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			Host.Print("Instantiate " + copy.name + " at " + position);
			foreach (var behaviour in copy.components.OfType<MonoBehaviour>())
				behaviour.Wake();
			return copy;
		}

		public static void Destroy(Object obj, float t = 0) => Host.destroys.Add((obj, Time.time + t));
		public static void DontDestroyOnLoad(Object target) => target.kept = true;
		public static Object FindObjectOfType(Type type) => Host.Live<Component>().FirstOrDefault(type.IsInstanceOfType);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		internal List<Component> components = new();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.scene.Add(this);
		}

		public GameObject gameObject => this;
		/// <summary>
		/// Only the object's own flag counts here, whereas in Unity an inactive parent also
		/// disables its children.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		/// <summary>
		/// Awake waits for the next Host.Frame here, whereas Unity calls it at once on an active
		/// object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal override bool dead => gameObject.destroyed;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Rigidbody rigidbody => (Rigidbody)GetComponent(typeof(Rigidbody));
		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		/// <summary>
		/// Only public methods are found, and a component without one is skipped silently. Unity
		/// also calls non-public methods and by default reports when nothing receives the message.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (var component in gameObject.components)
				component.GetType().GetMethod(methodName)?.Invoke(component, new[] { value });
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awake, started;

		/// <summary>
		/// Only public methods are found here, whereas Unity also calls non-public Awake, Start,
		/// Update and OnGUI.
		/// </summary>
		internal void Call(string method) => GetType().GetMethod(method, Type.EmptyTypes)?.Invoke(this, null);

		internal void Wake()
		{
			awake = true;
			Call("Awake");
		}

		/// <summary>
		/// Anything yielded other than WaitForSeconds is due at once, so a routine started in
		/// Update resumes in that same frame, where Unity waits for the next frame.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Host.coroutines.Add((this, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// This is a world position that does not follow the parent, unlike Unity's.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		public Quaternion localRotation { get => rotation; set => rotation = value; }
		public Transform root => parent ? parent.root : this;
		public Vector3 localEulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }

		public Vector3 forward
		{
			get
			{
				Quaternion q = rotation;
				return new Vector3(2 * (q.x * q.z + q.w * q.y), 2 * (q.y * q.z - q.w * q.x), 1 - 2 * (q.x * q.x + q.y * q.y));
			}
			set => rotation = Quaternion.Euler(-(float)Math.Asin(value.y) * Mathf.Rad2Deg, (float)Math.Atan2(value.x, value.z) * Mathf.Rad2Deg, 0);
		}
	}

	public class Rigidbody : Component { public Vector3 velocity; public bool freezeRotation; }

	public class Collider : Component { public float radius; }

	public struct RaycastHit { public Collider collider; public Vector3 point; }

	public static class Physics
	{
		/// <summary>
		/// Every collider is treated as a sphere around its object's position, and direction is
		/// used as given, whereas Unity normalizes it.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			foreach (var collider in Host.Live<Collider>())
			{
				Vector3 toCentre = collider.transform.position - origin;
				float along = Vector3.Dot(toCentre, direction);
				float enter = along - (float)Math.Sqrt(collider.radius * collider.radius - Vector3.Dot(toCentre, toCentre) + along * along);
				if (enter >= 0 && enter <= maxDistance)
				{
					maxDistance = enter;
					hit.collider = collider;
					hit.point = origin + direction * enter;
				}
			}
			return hit.collider != null;
		}
	}

	public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	public class AudioClip : Object { }

	/// <summary>
	/// The body is empty and plays no sound, unlike Unity.
	/// </summary>
	public class AudioSource { public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { } }

	public class GUISkin : Object { public GUIStyle label = new(); }

	public class GUIStyle { public int fontSize; public TextAnchor alignment; }

	public enum TextAnchor { UpperLeft, MiddleCenter }

	public class Texture2D : Object { public static Texture2D whiteTexture = new(); }

	public static class GUI
	{
		public static GUISkin skin = new();
		public static Color color;

		public static void Label(Rect position, string text) => Host.Draw("Label " + skin.label.alignment, position, text);
		public static void Box(Rect position, string text) => Host.Draw("Box", position, text);
		public static void DrawTexture(Rect position, Texture2D image) => Host.Draw("Texture", position, FormattableString.Invariant($"alpha {color.a:0.##}"));

		public static bool Button(Rect position, string text)
		{
			Host.Draw("Button", position, text);
			return Host.click is Vector2 point && point.x >= position.x && point.x < position.x + position.width && point.y >= position.y && point.y < position.y + position.height;
		}
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Host.Print("LoadLevel " + name);
			// No scene is read here: objects not kept by DontDestroyOnLoad are only flagged
			// destroyed, at once.
			foreach (var gameObject in Host.scene.Where(g => !g.kept))
				gameObject.destroyed = true;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are held in memory only, so they last for the process and are never saved to disk
		/// as Unity's are.
		/// </summary>
		static Dictionary<string, int> ints = new();
		public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public static class Time { public static float deltaTime, time, timeScale = 1; }

	public static class Screen { public static int width = 1920, height = 1080; public static bool lockCursor; }

	public enum KeyCode { Escape, F }

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch { public Vector2 position; public TouchPhase phase; }

	public static class Input
	{
		public static bool GetKey(KeyCode key) => Host.held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => Host.pressed.Contains(key);
		public static int touchCount => Host.touches.Count;
		public static Touch GetTouch(int index) => Host.touches[index];
	}

	// The host's part: the frame loop, a frame's input (cleared after it), and what it prints and draws.
	public static class Host
	{
		internal static List<GameObject> scene = new();
		internal static List<(MonoBehaviour owner, IEnumerator routine, float due)> coroutines = new();
		internal static List<(Object target, float due)> destroys = new();
		public static HashSet<KeyCode> held = new(), pressed = new();
		public static List<Touch> touches = new();
		public static Vector2? click;
		public static List<string> drawn = new();
		public static Action<string> Print = Console.WriteLine;

		public static void NewScene()
		{
			scene.Clear();
			destroys.Clear();
			Time.time = 0;
			Time.timeScale = 1;
		}

		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			drawn.Clear();
			var fresh = Live<MonoBehaviour>().Where(b => !b.started).ToList();
			foreach (var behaviour in fresh.Where(b => !b.awake))
				behaviour.Wake();
			foreach (var behaviour in fresh)
			{
				behaviour.started = true;
				behaviour.Call("Start");
			}
			Call("Update");
			foreach (var coroutine in coroutines.Where(c => !c.owner || Time.time >= c.due - 1e-4f).ToList())
			{
				coroutines.Remove(coroutine);
				if (coroutine.owner)
					coroutine.owner.StartCoroutine(coroutine.routine);
			}
			Call("OnGUI");
			foreach (var destroy in destroys.Where(d => Time.time >= d.due - 1e-4f).ToList())
			{
				destroys.Remove(destroy);
				if (destroy.target)
				{
					Print("Destroy " + destroy.target.name);
					destroy.target.destroyed = true;
				}
			}
			held.Clear();
			pressed.Clear();
			touches.Clear();
			click = null;
		}

		static void Call(string method)
		{
			foreach (var behaviour in Live<MonoBehaviour>().Where(b => b.started).ToList())
				if (behaviour)
					behaviour.Call(method);
		}

		internal static IEnumerable<T> Live<T>() => scene.Where(g => g.activeSelf && !g.destroyed).SelectMany(g => g.components).OfType<T>();

		internal static void Draw(string kind, Rect position, string text) => drawn.Add(kind + " " + position + " " + text);
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => new(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new(0, 0, 0);
		public static Vector3 up => new(0, 1, 0);
		public static Vector3 left => new(-1, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Normalize(Vector3 value) => value * (1 / (float)Math.Sqrt(Dot(value, value)));
		public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new(0, 0, 0, 1);

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float half = angle * Mathf.Deg2Rad / 2, s = (float)Math.Sin(half);
			return new(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		// Unity's order: Z, then X, then Y.
		public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, new(1, 0, 0)) * AngleAxis(z, new(0, 0, 1));

		public static Quaternion operator *(Quaternion a, Quaternion b) => new(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public Vector3 eulerAngles => new(
			Degrees(Math.Asin(Mathf.Clamp(2 * (w * x - y * z), -1, 1))),
			Degrees(Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
			Degrees(Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));

		static float Degrees(double radians) => (float)((Math.Round(radians * Mathf.Rad2Deg, 4) + 360) % 360);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() => $"({x},{y},{width},{height})";
	}

	public struct Color { public float r, g, b, a; public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; } }

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	}
}
