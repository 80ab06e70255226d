// Stand-in for the Unity engine: only the types and members that the scripts, the example and the tests call.
// It keeps a world of GameObjects and runs one frame a call of Application.f_Frame(), made by the host (the example).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI {
}

namespace UnityEngine {
	public class HideInInspector : Attribute {
	}

	public class Object {
		public string name;

		/// <summary>
		/// Removes the object and all its descendants from the world at once; Unity waits until the
		/// end of the frame.
		/// </summary>
		public static void Destroy(GameObject h) {
			GameObject.ml_World.RemoveAll(g => g.transform.f_Under(h.transform));
		}

		/// <summary>
		/// Copies only the object's own components, not its children, which Unity clones as well.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var h = new GameObject(original.name + "(Clone)") { tag = original.tag };
			h.ml_Components = original.ml_Components.Select(c => c.f_Copy(h)).ToList();
			h.transform = h.GetComponent<Transform>();
			h.transform.parent = null;
			h.transform.localPosition = position;
			h.transform.rotation = rotation;
			foreach (var m in h.ml_Components.OfType<MonoBehaviour>()) {
				m.f_Awake();
			}
			return h;
		}
	}

	public class GameObject : Object {
		public static List<GameObject> ml_World = new List<GameObject>();
		public List<Component> ml_Components = new List<Component>();
		public string tag;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			ml_World.Add(this);
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			ml_Components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			return ml_Components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			return GameObject.ml_World.Where(h => h.activeInHierarchy && h.transform.f_Under(transform)).SelectMany(h => h.ml_Components).OfType<T>().FirstOrDefault();
		}

		public bool CompareTag(string tag) {
			return gameObject.tag == tag;
		}

		internal Component f_Copy(GameObject h) {
			var c = (Component)MemberwiseClone();
			c.gameObject = h;
			if (c is MonoBehaviour m) {
				m.f_Reset();
			}
			return c;
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position {
			// Adds the parent's position only; Unity also applies the parent's rotation and scale.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		internal bool f_Under(Transform t) {
			for (var x = this; x != null; x = x.parent) {
				if (x == t) {
					return true;
				}
			}
			return false;
		}
	}

	public class MonoBehaviour : Component {
		class Routine {
			public string m_Name;
			public IEnumerator m_Steps;
			public int m_Frame;
			public float m_Time;
		}

		List<Routine> ml_Routines = new List<Routine>();
		bool m_Awake;
		internal bool m_Started;

		internal bool f_Live() {
			return gameObject.activeInHierarchy && GameObject.ml_World.Contains(gameObject);
		}

		internal object f_Call(string name) {
			return GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}

		internal void f_Reset() {
			ml_Routines = new List<Routine>();
			m_Awake = m_Started = false;
		}

		internal void f_Awake() {
			if (!m_Awake) {
				m_Awake = true;
				f_Call("Awake");
			}
		}

		public void StartCoroutine(string name) {
			f_Start(name, (IEnumerator)f_Call(name));
		}

		public void StartCoroutine(IEnumerator routine) {
			f_Start(null, routine);
		}

		public void StopCoroutine(string name) {
			ml_Routines.RemoveAll(r => r.m_Name == name);
		}

		public void Invoke(string name, float delay) {
			StartCoroutine(f_Later(name, delay));
		}

		IEnumerator f_Later(string name, float delay) {
			yield return new WaitForSeconds(delay);
			f_Call(name);
		}

		void f_Start(string name, IEnumerator steps) {
			var r = new Routine { m_Name = name, m_Steps = steps };
			if (f_Step(r)) {
				ml_Routines.Add(r);
			}
		}

		bool f_Step(Routine r) {
			if (!r.m_Steps.MoveNext()) {
				return false;
			}
			r.m_Frame = Time.frameCount + 1;
			// Anything but WaitForSeconds, WaitForEndOfFrame included, resumes on the next frame;
			// Unity resumes WaitForEndOfFrame later in the same frame.
			r.m_Time = r.m_Steps.Current is WaitForSeconds w ? Time.time + w.m_Seconds : 0;
			return true;
		}

		internal void f_Resume() {
			if (!f_Live()) {
				ml_Routines.Clear();
				return;
			}
			foreach (var r in ml_Routines.ToArray()) {
				if (ml_Routines.Contains(r) && r.m_Frame <= Time.frameCount && r.m_Time <= Time.time && !f_Step(r)) {
					ml_Routines.Remove(r);
				}
			}
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 one => new Vector3(1, 1, 1);

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static float Distance(Vector3 a, Vector3 b) {
			var d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0, 1);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static float Distance(Vector2 a, Vector2 b) {
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
			t = Math.Clamp(t, 0, 1);
			var q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			var n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Material {
		Dictionary<string, Color> ml_Colors = new Dictionary<string, Color>();

		public Color GetColor(string name) {
			return ml_Colors.GetValueOrDefault(name);
		}

		public void SetColor(string name, Color color) {
			ml_Colors[name] = color;
		}
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Camera : Component {
		public static Camera main => GameObject.ml_World.Select(h => h.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		public Ray ScreenPointToRay(Vector3 point) {
			// Takes the screen point as world x and y; Unity projects it through the camera.
			return new Ray { origin = new Vector3(point.x, point.y, transform.position.z) };
		}

		public Vector3 ScreenToWorldPoint(Vector3 point) {
			// Returns the point with z 0, ignoring its z; Unity uses z as the distance from the
			// camera.
			return new Vector3(point.x, point.y, 0);
		}
	}

	// It looks along +z.
	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	// A box of m_Size a side, times the object's localScale, centred on its position.
	public class Collider : Component {
		public float m_Size;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			var nearest = maxDistance;
			foreach (var h in GameObject.ml_World.Where(h => h.activeInHierarchy)) {
				var c = h.GetComponent<Collider>();
				var p = h.transform.position;
				var s = h.transform.localScale;
				var d = p.z - ray.origin.z;
				if (c != null && d >= 0 && d <= nearest && Math.Abs(ray.origin.x - p.x) <= c.m_Size * s.x / 2 && Math.Abs(ray.origin.y - p.y) <= c.m_Size * s.y / 2) {
					nearest = d;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static bool m_Held;
		static bool m_Was, m_Down, m_Up;

		internal static void f_Frame() {
			m_Down = m_Held && !m_Was;
			m_Up = !m_Held && m_Was;
			m_Was = m_Held;
		}

		/// <summary>
		/// The button number is ignored: every button reads as the one pointer.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => m_Down;
		public static bool GetMouseButtonUp(int button) => m_Up;
		public static bool GetMouseButton(int button) => m_Held;
	}

	public static class Random {
		static System.Random m_Random = new System.Random();

		public static int Range(int min, int max) => m_Random.Next(min, max);
		public static float Range(float min, float max) => min + (float)m_Random.NextDouble() * (max - min);
	}

	public static class Time {
		/// <summary>
		/// Fixed at 0.02; in Unity it varies from frame to frame.
		/// </summary>
		public const float deltaTime = 0.02f;
		public static float time;
		public static int frameCount;
	}

	public class WaitForSeconds {
		public float m_Seconds;

		public WaitForSeconds(float seconds) {
			m_Seconds = seconds;
		}
	}

	public class WaitForEndOfFrame {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying;

		public void Play() {
			Console.WriteLine(gameObject.name + ": " + clip.name);
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class Animator : Component {
		/// <summary>
		/// Does nothing, so no animation state ever plays.
		/// </summary>
		public void Play(string state) {
		}
	}

	public static class Application {
		public static bool m_Quit;

		public static void OpenURL(string url) {
			Console.WriteLine("open " + url);
		}

		/// <summary>
		/// Prints and sets m_Quit for the host loop; in Unity the player closes.
		/// </summary>
		public static void Quit() {
			Console.WriteLine("quit");
			m_Quit = true;
		}

		// One frame: Awake once, Start once, then Update, for the behaviours active in the hierarchy; then the coroutines that are due.
		public static void f_Frame() {
			Time.time += Time.deltaTime;
			Time.frameCount++;
			Input.f_Frame();
			var live = GameObject.ml_World.ToArray().SelectMany(h => h.ml_Components.OfType<MonoBehaviour>()).Where(m => m.f_Live()).ToList();
			foreach (var m in live) {
				m.f_Awake();
			}
			foreach (var m in live) {
				if (m.f_Live() && !m.m_Started) {
					m.m_Started = true;
					m.f_Call("Start");
				}
			}
			foreach (var m in live) {
				if (m.f_Live() && m.m_Started) {
					m.f_Call("Update");
				}
			}
			foreach (var m in GameObject.ml_World.ToArray().SelectMany(h => h.ml_Components.OfType<MonoBehaviour>())) {
				m.f_Resume();
			}
		}
	}
}
