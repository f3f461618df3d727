// Stand-in for the Unity engine: only what the scripts in src/ call, plus Engine, which the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	// The scene, the frame loop, the host's input and screen.
	public static class Engine {
		public static List<GameObject> objects = new();
		public static List<string> levels;
		public static Action<string> build;
		public static string scene, next, click, typed;
		public static KeyCode key;
		public static bool keyDown, quit;
		public static List<string> screen = new();
		public static int frame;
		internal static Dictionary<GameObject, int> doomed = new();
		static List<(MonoBehaviour owner, IEnumerator routine, int due)> routines = new();

		public static void Load(string name) {
			scene = name;
			next = null;
			screen.Clear();
			objects.RemoveAll(o => !o.keep);
			build(name);
		}

		public static void Frame() {
			frame++;
			var scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var s in scripts.Where(s => !s.started)) {
				s.started = true;
				s.Send("Start");
			}
			scripts.ForEach(s => s.Send("FixedUpdate"));
			Physics();
			scripts.ForEach(s => s.Send("Update"));
			routines.RemoveAll(r => !objects.Contains(r.owner.gameObject));
			foreach (var r in routines.Where(r => r.due <= frame).ToList()) {
				routines.Remove(r);
				Step(r.owner, r.routine);
			}
			screen.Clear();
			scripts.ForEach(s => s.Send("OnGUI"));
			objects.RemoveAll(o => doomed.TryGetValue(o, out var due) && due <= frame);
			if (next != null) Load(next);
		}

		// Runs a coroutine to its next yield, then waits its WaitForSeconds or a frame.
		internal static void Step(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) routines.Add((owner, routine, frame + Math.Max(1, Frames((routine.Current as WaitForSeconds)?.seconds ?? 0))));
		}

		/// <summary>
		/// Time.deltaTime is a constant 0.02 here, while Unity's varies with each frame, so one
		/// second is always 50 frames.
		/// </summary>
		public static int Frames(float seconds) => (int)Math.Round(seconds / Time.deltaTime);

		// Gravity moves each body; a solid box holds up what is above its centre; new overlaps send messages.
		static void Physics() {
			var colliders = objects.SelectMany(o => o.components).OfType<Collider>().ToList();
			foreach (var b in objects.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null).ToList()) {
				b.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
				b.transform.position += b.velocity * Time.deltaTime;
				var own = b.gameObject.GetComponent<Collider>();
				var touching = new List<Collider>();
				foreach (var c in colliders.Where(c => c != own)) {
					var d = b.transform.position - c.transform.position;
					var h = (own.size + c.size) * 0.5f;
					if (Math.Abs(d.x) >= h.x || Math.Abs(d.y) >= h.y || Math.Abs(d.z) >= h.z) continue;
					touching.Add(c);
					if (!c.isTrigger && d.y > 0) {
						b.transform.position += new Vector3(0, h.y - d.y, 0);
						b.velocity = b.velocity with { y = 0 };
					}
				}
				var entered = touching.Except(b.touching).ToList();
				b.touching = touching;
				foreach (var c in entered)
					foreach (var s in b.gameObject.components.OfType<MonoBehaviour>().ToList())
						s.Send(c.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter", c.isTrigger ? (object)c : new Collision { transform = c.transform });
			}
		}
	}

	public class Object {
		public string name;

		/// <summary>
		/// Only whole GameObjects can be destroyed in this stub; a component passed in is ignored,
		/// while Unity would remove it.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) {
			if (obj is GameObject g) Engine.doomed[g] = Engine.frame + Engine.Frames(t);
		}

		/// <summary>
		/// The rotation is ignored here, while Unity applies it to the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var o = (GameObject)original;
			var g = new GameObject(o.name);
			g.components = o.components.Select(c => (Component)c.MemberwiseClone()).ToList();
			g.components.ForEach(c => c.gameObject = g);
			g.transform.position = position;
			return g;
		}

		/// <summary>
		/// Only a GameObject is accepted here; a component throws a cast error, while Unity keeps
		/// its GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool keep;
		internal List<Component> components = new();

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform => GetComponent<Transform>();

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// A tag that is not defined gives null in this stub, while Unity throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o.tag == tag);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
		public Animation animation => gameObject.GetComponent<Animation>();
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);

		// Messages go by name, to private methods too.
		internal void Send(string message, params object[] args) {
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		}
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		internal List<Collider> touching = new();

		public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
	}

	// A box centred on its object.
	public class Collider : Component {
		public Vector3 size = new(1, 1, 1);
		public bool isTrigger;
	}

	public class Collision {
		public Transform transform;
	}

	// Counts its plays; no clips here.
	public class Animation : Component {
		public int plays;

		public void Play() => plays++;
	}

	public record WaitForSeconds(float seconds);

	public record struct Vector3(float x, float y, float z) {
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			var d = target - current;
			return d.magnitude <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / d.magnitude);
		}

		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion {
		public static Quaternion Euler(float x, float y, float z) => new();
	}

	public enum KeyCode { None, C, Alpha1, Escape, LeftArrow, RightArrow, UpArrow, DownArrow }

	public static class Input {
		public static bool GetKey(KeyCode key) => key == Engine.key;
		public static bool GetKeyDown(KeyCode key) => key == Engine.key && Engine.keyDown;

		public static float GetAxisRaw(string axis) {
			if (axis == "Horizontal") return GetKey(KeyCode.RightArrow) ? 1 : GetKey(KeyCode.LeftArrow) ? -1 : 0;
			return GetKey(KeyCode.UpArrow) ? 1 : GetKey(KeyCode.DownArrow) ? -1 : 0;
		}
	}

	public static class Time {
		public const float deltaTime = 0.02f;
	}

	public static class Application {
		public static void LoadLevel(string name) => Engine.next = name;
		public static void LoadLevel(int index) => Engine.next = Engine.levels[index];
		public static void Quit() => Engine.quit = true;
	}

	public static class Screen {
		public static int width = 800, height = 600;
	}

	public record struct Rect(float x, float y, float width, float height);

	public record struct Color(float r, float g, float b, float a) {
		public static Color green = new(0, 1, 0, 1);
	}

	public enum TextAnchor { MiddleCenter }

	public enum FontStyle { Bold }

	public class GUIStyle {
		public int fontSize;
		public TextAnchor alignment;
		public FontStyle fontStyle;
	}

	public class GUISkin {
		public GUIStyle box = new(), button = new();
	}

	public class Texture2D : Object {
	}

	// Draws as text, into the frame's screen.
	public static class GUI {
		public static GUISkin skin = new();
		public static Color color;

		public static void Box(Rect position, string text, GUIStyle style = null) => Engine.screen.Add(text);
		public static void Box(Rect position, Texture2D image) => Engine.screen.Add(image.name);

		public static bool Button(Rect position, string text, GUIStyle style = null) {
			Engine.screen.Add("[" + text + "]");
			return Engine.click == text;
		}

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) {
			text = Engine.typed ?? text;
			Engine.screen.Add(text + "_");
			return text;
		}
	}

	public static class GUILayout {
		/// <summary>
		/// The area does nothing here, while Unity confines layout inside it.
		/// </summary>
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void Box(string text, GUIStyle style) => GUI.Box(default, text);
		public static bool Button(string text, GUIStyle style) => GUI.Button(default, text);
	}
}
