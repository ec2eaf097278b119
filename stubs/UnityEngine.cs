// Stand-in for the Unity engine (UnityEngine), not the engine itself: a small console engine that
// runs the game's scripts. Objects and components, the frame loop, scenes, time, PlayerPrefs,
// touches, an immediate-mode GUI that records what it draws, transforms, sphere triggers, and a
// Host class that example/ and tests/ use to build scenes, run frames and print the screen as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static void Destroy(Object o) { if (o != null) Host.doomed.Add(o); }

		public static void DontDestroyOnLoad(Object o) {
			var c = o as Component;
			((GameObject)(c != null ? c.gameObject : o)).kept = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			var copy = Host.Copy((GameObject)original, map);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Only public fields are copied, by reference except references into the copied
			// hierarchy, which are remapped; Unity copies serialized fields instead, private
			// [SerializeField] ones included and [NonSerialized] ones left out, and deep-copies
			// serializable lists and plain classes.
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					foreach (var f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
						var v = f.GetValue(pair.Key);
						Object mapped;
						if (v is Object && map.TryGetValue((Object)v, out mapped)) v = mapped;
						f.SetValue(pair.Value, v);
					}
			Host.Wake(copy);
			return copy;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true, kept;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal string path { get { return transform.parent == null ? name : transform.parent.gameObject.path + "/" + name; } }

		public void SetActive(bool value) {
			if (value == active) return;
			if (value) { active = true; Host.Wake(this); }
			else { Host.Sleep(this); active = false; }
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			// As in Unity, a script whose field initializers throw is still added, its later fields unset.
			var c = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			Screen.constructing = true;
			try { type.GetConstructor(Type.EmptyTypes).Invoke(c, null); }
			catch (TargetInvocationException e) { Console.WriteLine("Exception in " + type.Name + "'s constructor: " + e.InnerException); }
			finally { Screen.constructing = false; }
			c.gameObject = this;
			components.Add(c);
			Host.Wake(this);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		public T GetComponentInChildren<T>() {
			if (!activeInHierarchy) return default(T);
			var own = GetComponent<T>();
			return own != null ? own : transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		/// <summary>
		/// A message no component answers is ignored here; Unity's default RequireReceiver option
		/// logs an error for it.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (var c in components.ToList()) Host.Call(c, methodName, value);
		}

		/// <summary>An active object by name, or by the end of its path ("Window/Button").</summary>
		public static GameObject Find(string name) {
			return Named(name).FirstOrDefault();
		}

		internal static IEnumerable<GameObject> Named(string name) {
			return Host.objects.Where(o => o.activeInHierarchy && ("/" + o.path).EndsWith("/" + name));
		}

		public static GameObject FindWithTag(string tag) {
			// A tag that is not defined gives null here, unlike Unity, which throws.
			return Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
		}
	}

	public class Component : Object {
		internal bool awoken, on, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Host.StopCoroutines(this); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component {
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting the parent keeps the world position and rotation, as in Unity.</summary>
		public Transform parent {
			get { return _parent; }
			set { var p = position; var r = rotation; SetParent(value); position = p; rotation = r; }
		}

		internal void SetParent(Transform p) {
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
		}

		internal Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

		public Vector3 position {
			get { return parent == null ? localPosition : parent.rotation * Vector3.Scale(parent.lossyScale, localPosition) + parent.position; }
			set {
				if (parent == null) { localPosition = value; return; }
				Vector3 v = Quaternion.Inverse(parent.rotation) * (value - parent.position), s = parent.lossyScale;
				localPosition = new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
			}
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float sqrMagnitude { get { return x * x + y * y; } }
		public Vector2 normalized { get { float m = (float)Math.Sqrt(sqrMagnitude); return m > 1e-5f ? new Vector2(x / m, y / m) : new Vector2(0, 0); } }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	/// <summary>Unity's conventions: left-handed, degrees, Euler angles applied Z, then X, then Y.</summary>
	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			axis = axis.normalized;
			double h = angle * Math.PI / 360, s = Math.Sin(h);
			return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(h));
		}

		public static Quaternion Euler(float x, float y, float z) {
			return AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
		}
		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		public Vector3 eulerAngles {
			get {
				double r12 = 2 * (y * z - w * x), r02 = 2 * (x * z + w * y), r22 = 1 - 2 * (x * x + y * y);
				double r10 = 2 * (x * y + w * z), r11 = 1 - 2 * (x * x + z * z);
				return new Vector3(Degrees(Math.Asin(Math.Max(-1, Math.Min(1, -r12)))), Degrees(Math.Atan2(r02, r22)), Degrees(Math.Atan2(r10, r11)));
			}
		}

		static float Degrees(double radians) {
			var d = (float)(radians * 180 / Math.PI) % 360;
			return d < 0 ? d + 360 : d;
		}

		public static Quaternion LookRotation(Vector3 forward) {
			double flat = Math.Sqrt(forward.x * forward.x + forward.z * forward.z);
			return Euler((float)(Math.Atan2(-forward.y, flat) * 180 / Math.PI), (float)(Math.Atan2(forward.x, forward.z) * 180 / Math.PI), 0);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01(t);
			double d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = d < 0 ? -1 : 1, wa = 1 - t, wb = t * sign;
			d = Math.Abs(d);
			if (d < 0.9995) {
				double th = Math.Acos(d), s = Math.Sin(th);
				wa = Math.Sin((1 - t) * th) / s;
				wb = Math.Sin(t * th) / s * sign;
			}
			var q = new Quaternion((float)(a.x * wa + b.x * wb), (float)(a.y * wa + b.y * wb), (float)(a.z * wa + b.z * wb), (float)(a.w * wa + b.w * wb));
			var m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			var r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public override string ToString() { return string.Format("RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1, timeSinceLevelLoad;
		internal static float unscaledDeltaTime;
	}

	/// <summary>As in Unity, a script's constructor and field initializers may not read the screen size.</summary>
	public static class Screen {
		internal static bool constructing;
		static int w, h;
		public static int width { get { return Read(w); } internal set { w = value; } }
		public static int height { get { return Read(h); } internal set { h = value; } }
		static int Read(int size) {
			if (constructing) throw new InvalidOperationException("Screen size is read in a script's constructor or field initializer; read it in Awake or Start");
			return size;
		}
		public static float dpi { get; internal set; }
	}

	/// <summary>Kept in a text file of key=value lines, written by Save.</summary>
	public static class PlayerPrefs {
		internal static string file;
		internal static Dictionary<string, int> keys = new Dictionary<string, int>();

		internal static void Open(string path) {
			file = path;
			keys.Clear();
			if (File.Exists(path))
				foreach (var line in File.ReadAllLines(path).Where(l => l.Contains('='))) {
					var kv = line.Split('=');
					keys[kv[0]] = int.Parse(kv[1]);
				}
		}

		public static bool HasKey(string key) { return keys.ContainsKey(key); }
		public static int GetInt(string key) { int v; return keys.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { keys[key] = value; }
		public static void Save() { if (file != null) File.WriteAllLines(file, keys.Select(kv => kv.Key + "=" + kv.Value)); }
	}

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
		public int fingerId;
	}

	public static class Input {
		/// <summary>
		/// At most one touch, with fingerId 0 and phase Began; Unity reports every finger on the
		/// screen and its later phases.
		/// </summary>
		public static Touch[] touches { get { return Host.touch == null ? new Touch[0] : new[] { Host.touch.Value }; } }
	}

	public class GUIStyleState { public Color textColor; }

	public class GUIStyle {
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}

	public enum TextAnchor { MiddleLeft, MiddleCenter, MiddleRight }

	/// <summary>What one GUI call drew, in screen pixels from the top-left.</summary>
	public class Drawn {
		public string kind, text;
		public Rect rect;
		public Color color, textColor;
	}

	public static class GUI {
		public static Color color = Color.white;
		public delegate void WindowFunction(int id);
		static Vector2 origin;

		/// <summary>
		/// The window function runs at once with its controls offset by the window's corner, and no
		/// frame or title is drawn; Unity calls window functions later, after the OnGUI that
		/// declared them.
		/// </summary>
		public static Rect Window(int id, Rect rect, WindowFunction func, string text) {
			var outer = origin;
			origin = new Vector2(rect.x, rect.y);
			try { func(id); } finally { origin = outer; }
			return rect;
		}

		/// <summary>True in the frame whose touch falls inside it.</summary>
		public static bool Button(Rect position, string text, GUIStyle style) {
			// True in the frame a touch begins inside the rectangle, for every overlapping button
			// alike; Unity's button answers when the press is released over it.
			var r = Draw("button", position, text, style).rect;
			return Input.touches.Any(t => r.Contains(new Vector2(t.position.x, Screen.height - t.position.y)));
		}

		public static void Label(Rect position, string text, GUIStyle style) { Draw("label", position, text, style); }
		public static void DrawTexture(Rect position, Texture image) { Draw("texture", position, image == null ? null : image.name, null); }

		static Drawn Draw(string kind, Rect r, string text, GUIStyle style) {
			var d = new Drawn { kind = kind, text = text, rect = new Rect(r.x + origin.x, r.y + origin.y, r.width, r.height), color = color,
				textColor = style == null ? color : style.normal.textColor };
			Host.drawn.Add(d);
			return d;
		}
	}

	public class Font : Object { }
	public class AudioClip : Object { }
	public class Texture : Object { public int width, height; }
	public class Camera : Component { }
	/// <summary>As in Unity, a destroyed TextMesh throws when its text is used.</summary>
	public class TextMesh : Component {
		string shown = string.Empty;
		public string text {
			get { return Used(shown); }
			set { shown = Used(value); }
		}
		string Used(string s) {
			if (destroyed) throw new InvalidOperationException("TextMesh of " + gameObject.name + " is used after it was destroyed");
			return s;
		}
	}
	public class GUITexture : Component { public Texture texture; public Rect pixelInset; }

	public class AudioSource : Component {
		public float volume = 1;
		/// <summary>
		/// Nothing is heard here: PlayOneShot prints the clip and Stop does nothing.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { Debug.Log(name + " plays " + (clip == null ? "nothing" : clip.name) + " at volume " + volumeScale); }
		public void Stop() { }
	}

	public enum WrapMode { Default, Once, Loop, ClampForever }

	public class AnimationState {
		public int layer;
		public WrapMode wrapMode;
		public float speed = 1, normalizedTime, weight;
	}

	public class Animation : Component {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] {
			get {
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		/// <summary>
		/// Play only sets the weight to 1, and Blend sets it at once, ignoring fadeLength; Unity's
		/// Play also stops other animations in the layer, and Blend fades over the given time.
		/// </summary>
		public void Play(string name) { this[name].weight = 1; }
		public void Blend(string name, float targetWeight, float fadeLength) { this[name].weight = targetWeight; }
	}

	/// <summary>A sphere around its object's position.</summary>
	public class Collider : Component { public float radius = 0.5f; }

	public class CharacterController : Component {
		public Vector3 velocity;
		public void SimpleMove(Vector3 speed) {
			// No gravity or collisions here: the flattened move is applied directly, where Unity's
			// SimpleMove also drops y but adds gravity and stops at colliders.
			speed.y = 0;
			transform.position += speed * Time.deltaTime;
			velocity = speed;
		}
	}

	public struct RaycastHit { public Transform transform; }

	public static class Physics {
		/// <summary>The colliders that a sphere swept from origin along direction touches.</summary>
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance) {
			var v = direction.normalized * maxDistance;
			return Host.Colliders().Where(c => {
				var p = c.transform.position - origin;
				// A collider the sphere already overlaps at origin counts here, with t clamped to
				// 0; Unity's SphereCastAll leaves out colliders the sphere overlaps where it
				// starts.
				var t = Mathf.Clamp01((p.x * v.x + p.y * v.y + p.z * v.z) / v.sqrMagnitude);
				return Vector3.Distance(origin + v * t, c.transform.position) <= radius + c.radius;
			}).Select(c => new RaycastHit { transform = c.transform }).ToArray();
		}
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application {
		/// <summary>
		/// Always Android here; Unity reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static void LoadLevel(string name) { Host.next = name; }
		/// <summary>
		/// Only prints the URL; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class AndroidJNI {
		public static int AttachCurrentThread() { return 0; }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	/// <summary>
	/// The host's part: a world of objects, the frame loop and the scenes. Each frame runs Start for
	/// components not yet started, then FixedUpdate, Update, coroutines, OnGUI, trigger checks, the
	/// destroys asked for, and a pending LoadLevel.
	/// </summary>
	public static class Host {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Drawn> drawn = new List<Drawn>();
		internal static Touch? touch;
		internal static string next;
		static Touch? pendingTouch;
		static bool building;
		static int frame;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float until;
			public int frame;
		}

		/// <summary>The scene loaded last.</summary>
		public static string Level { get; private set; }

		/// <summary>Every object of the world, active or not.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects; } }

		/// <summary>What the last OnGUI pass drew.</summary>
		public static IList<Drawn> Drawn { get { return drawn; } }

		/// <summary>Ends the world there is (OnDisable and OnDestroy for each object) and starts an empty one.</summary>
		public static void NewWorld(int width, int height, float dpi, string playerPrefsFile) {
			foreach (var o in objects.ToList()) Kill(o);
			routines.Clear(); doomed.Clear(); drawn.Clear(); touching.Clear(); scenes.Clear();
			touch = pendingTouch = null;
			next = Level = null;
			Time.time = Time.deltaTime = Time.timeSinceLevelLoad = 0;
			Time.timeScale = 1;
			GUI.color = Color.white;
			Screen.width = width; Screen.height = height; Screen.dpi = dpi;
			PlayerPrefs.Open(playerPrefsFile);
			tk2dSystem.CurrentPlatform = null;
			Chartboost.CBBinding.Reset();
			TapjoyPlugin.Reset();
			GoogleIABManager.Reset();
			SocialHelper.Reset();
		}

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Loads a scene at once: for the first one, before any frame.</summary>
		public static void Load(string name) {
			next = null;
			foreach (var o in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Kill(o);
			Level = name;
			Time.timeSinceLevelLoad = 0;
			building = true;
			try { scenes[name](); } finally { building = false; }
			foreach (var o in objects.Where(o => o.transform.parent == null).ToList()) Wake(o);
		}

		/// <summary>Gives a touch (pixels from the bottom-left) for the next frame.</summary>
		public static void Touch(float x, float y) { pendingTouch = new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) }; }

		/// <summary>Runs the frames of the given seconds, a thirtieth of a second each.</summary>
		public static void Run(float seconds) { for (int i = (int)Math.Round(seconds * 30); i > 0; i--) Frame(1f / 30); }

		public static void Frame(float seconds) {
			frame++;
			touch = pendingTouch;
			pendingTouch = null;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (var c in Live().Where(c => !c.started)) if (c.on) { c.started = true; Call(c, "Start"); }
			Phase("FixedUpdate");
			Phase("Update");
			foreach (var r in routines.ToList()) if (routines.Contains(r) && r.frame < frame && Time.time >= r.until) Step(r);
			drawn.Clear();
			// OnGUI runs once a frame here; Unity calls it several times a frame, once for each
			// GUI event such as layout, repaint and input.
			Phase("OnGUI");
			Triggers();
			touch = null;
			var dead = doomed.ToList();
			doomed.Clear();
			foreach (var o in dead) Kill(o);
			if (next != null) Load(next);
		}

		public static void Quit() {
			foreach (var c in Live()) Call(c, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// <summary>The screen as text: the texts, sprites and buttons of active objects not scaled to nothing, and what OnGUI drew.</summary>
		public static string ScreenText() {
			var s = new StringBuilder(string.Format("scene {0}, time {1:F1} s, timeScale {2}\n", Level, Time.time, Time.timeScale));
			foreach (var o in objects.Where(o => o.activeInHierarchy && o.transform.lossyScale.x != 0))
				foreach (var c in o.components) {
					string text = c is TextMesh ? "\"" + ((TextMesh)c).text + "\""
						: c is tk2dTextMesh ? "\"" + ((tk2dTextMesh)c).text + "\" " + ((tk2dTextMesh)c).color
						: c is tk2dSprite ? "sprite " + ((tk2dSprite)c).spriteName + " " + ((tk2dSprite)c).color
						: c is tk2dUIItem ? "button" : null;
					if (text != null) s.AppendFormat("{0} {1}: {2}\n", o.path, o.transform.position, text);
				}
			foreach (var d in drawn.Where(d => d.kind != "texture"))
				s.AppendFormat("GUI {0} \"{1}\" {2}, touch {3:F0} {4:F0}\n", d.kind, d.text, d.textColor,
					d.rect.x + d.rect.width / 2, Screen.height - d.rect.y - d.rect.height / 2);
			return s.ToString();
		}

		/// <summary>Where each active object of this name (or path end) stands, and its rotation.</summary>
		public static string Look(string name) {
			var seen = GameObject.Named(name).Select(o => string.Format("{0} {1}, rotation {2}\n", o.path, o.transform.position, o.transform.eulerAngles));
			return seen.Any() ? string.Concat(seen) : "no active " + name + "\n";
		}

		internal static List<Component> Live() {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(c => c.on && c is MonoBehaviour).ToList();
		}

		internal static List<Collider> Colliders() {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
		}

		static void Phase(string method) {
			foreach (var c in Live()) if (c.on && c.started) Call(c, method);
		}

		/// <summary>Awake, then OnEnable, for each component of an active object and its children.</summary>
		internal static void Wake(GameObject o) {
			if (building || !o.activeInHierarchy) return;
			foreach (var c in o.components.ToList()) {
				if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
				if (!c.on && o.activeInHierarchy) { c.on = true; Call(c, "OnEnable"); }
			}
			foreach (var t in o.transform.children.ToList()) Wake(t.gameObject);
		}

		internal static void Sleep(GameObject o) {
			if (!o.activeInHierarchy) return;
			foreach (var c in o.components.Where(c => c.on).ToList()) {
				c.on = false;
				StopCoroutines(c);
				Call(c, "OnDisable");
			}
			foreach (var t in o.transform.children.ToList()) Sleep(t.gameObject);
		}

		static void Kill(Object o) {
			if (o.destroyed) return;
			var go = o as GameObject;
			if (go == null) {
				var c = (Component)o;
				if (c.on) { c.on = false; StopCoroutines(c); Call(c, "OnDisable"); }
				if (c.awoken) Call(c, "OnDestroy");
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			Sleep(go);
			foreach (var t in go.transform.children.ToList()) Kill(t.gameObject);
			foreach (var c in go.components.Where(c => c.awoken)) Call(c, "OnDestroy");
			foreach (var c in go.components) c.destroyed = true;
			go.destroyed = true;
			go.transform.SetParent(null);
			objects.Remove(go);
		}

		internal static GameObject Copy(GameObject original, Dictionary<Object, Object> map) {
			var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			var outer = building;
			building = true;
			foreach (var c in original.components.Where(c => !(c is Transform))) map[c] = copy.AddComponent(c.GetType());
			building = outer;
			foreach (var t in original.transform.children) Copy(t.gameObject, map).transform.SetParent(copy.transform);
			return copy;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps) {
			var r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Step(r);
		}

		internal static void StopCoroutines(Component owner) { routines.RemoveAll(r => r.owner == owner); }

		static void Step(Routine r) {
			r.frame = frame;
			bool more = false;
			try { more = r.steps.MoveNext(); }
			catch (Exception e) { Console.WriteLine("Exception in a coroutine of " + r.owner.GetType().Name + ": " + e); }
			if (!more) { routines.Remove(r); return; }
			var wait = r.steps.Current as WaitForSeconds;
			r.until = wait == null ? 0 : Time.time + wait.seconds;
		}

		static void Triggers() {
			var all = Colliders();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					// Any two colliders on different objects closer than their radii' sum get
					// OnTriggerEnter once until they part; Unity needs a trigger collider and a
					// Rigidbody, and also sends OnTriggerStay and OnTriggerExit.
					if (a.gameObject == b.gameObject || Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
					var pair = Tuple.Create(a, b);
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
				}
			touching = now;
		}

		/// <summary>Calls a script's method by name, private or public; an exception is printed, as Unity logs it.</summary>
		internal static void Call(Component c, string name, params object[] args) {
			var key = Tuple.Create(c.GetType(), name, args.Length);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (var t = c.GetType(); m == null && t != typeof(Component); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			if (m == null) return;
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { Console.WriteLine("Exception in " + c.GetType().Name + "." + name + ": " + e.InnerException); }
		}
	}
}
