// Stand-in for the game engine's scripting API (UnityEngine): the object model, messages, coroutines,
// input, camera rays, box colliders with triggers and scene loads, only as far as src/ calls them.
// Host is the engine's own side: the example and the tests run frames and feed input through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// There is no == overload here, so a destroyed object does not equal null, unlike Unity, where
	/// it does.
	/// </summary>
	public class Object
	{
		public string name;
		static int lastInstanceID;
		readonly int instanceID = ++lastInstanceID;

		public int GetInstanceID() => instanceID;

		/// <summary>
		/// Takes only a GameObject here, and a component fails the cast; Unity instead keeps a
		/// component's object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class HideInInspector : Attribute { }

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, destroyed;
		bool active = true;

		public GameObject(string name_)
		{
			name = name_;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				Host.SendToTree(this, value ? "OnEnable" : "OnDisable");
		}

		/// <summary>
		/// Awake and OnEnable wait for the next Host.Frame here, unlike Unity, which calls them
		/// inside AddComponent on an active object. Because of this, fields set right after
		/// AddComponent are already visible in Awake.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

		public T GetComponentInParent<T>() where T : Component
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<T>() != null)
					return t.gameObject.GetComponent<T>();
			return null;
		}

		public bool CompareTag(string tag_) => tag == tag_;
		public static GameObject Find(string name_) => Host.objects.FirstOrDefault(o => o.name == name_ && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool awake, started;

		public bool enabled
		{
			get => on;
			set
			{
				if (on != value && awake && gameObject.activeInHierarchy)
					Host.Send(this, value ? "OnEnable" : "OnDisable");
				on = value;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Host.Resume(new Host.Routine { owner = this, body = routine });
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds_) { seconds = seconds_; }
	}

	public class Transform : Component
	{
		Transform parentT;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get => parentT;
			// Keeps the local position, so the world position shifts with the new parent, unlike
			// Unity, which keeps the world position.
			set { parentT?.children.Remove(this); parentT = value; value?.children.Add(this); }
		}

		internal Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles => localRotation.eulerAngles;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/60 s here, whereas Unity measures each frame.
		/// </summary>
		public static float deltaTime => 1f / 60f;
		internal static float time;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

	public static class Application
	{
		public static int targetFrameRate;
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// Only prints here and the run goes on, unlike Unity's player, which quits.
		/// </summary>
		public static void Quit() => Console.WriteLine("Application quits");
		public static void OpenURL(string url) => Console.WriteLine("Opens " + url);
	}

	public static class Screen
	{
		public static int width = 1080, height = 1920;
	}

	/// <summary>
	/// Kept in memory only and lost when the process ends, unlike Unity, which writes the values to
	/// disk.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> saved = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) => saved.TryGetValue(key, out object v) ? (int)v : defaultValue;
		public static void SetInt(string key, int value) => saved[key] = value;
		public static string GetString(string key, string defaultValue = "") => saved.TryGetValue(key, out object v) ? (string)v : defaultValue;
		public static void SetString(string key, string value) => saved[key] = value;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static bool held, down, up;
		internal static readonly HashSet<string> keys = new HashSet<string>();
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// The button number is ignored here: every button reads the one simulated button.
		/// </summary>
		public static bool GetMouseButton(int button) => held;
		public static bool GetMouseButtonDown(int button) => down;
		public static bool GetMouseButtonUp(int button) => up;
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key.ToString().ToLower());
		public static bool GetKeyDown(string name) => keys.Contains(name);
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin_, Vector3 direction_) { origin = origin_; direction = direction_; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	/// <summary>An orthographic camera: one screen height is twice orthographicSize in the world.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main => Host.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>();
		float UnitsPerPixel => 2 * orthographicSize / Screen.height;

		public Ray ScreenPointToRay(Vector3 point)
		{
			Vector3 offset = new Vector3((point.x - Screen.width / 2f) * UnitsPerPixel, (point.y - Screen.height / 2f) * UnitsPerPixel, 0);
			return new Ray(transform.position + transform.rotation * offset, transform.rotation * Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (point - transform.position);
			return new Vector3(local.x / UnitsPerPixel + Screen.width / 2f, local.y / UnitsPerPixel + Screen.height / 2f, local.z);
		}
	}

	/// <summary>A box of size around the object's position, axis-aligned.</summary>
	public class Collider : Component
	{
		public bool isTrigger;
		/// <summary>
		/// The box ignores the object's rotation, unlike Unity's BoxCollider, which turns with its
		/// transform.
		/// </summary>
		public Vector3 size = Vector3.one;

		internal bool Overlaps(Collider other)
		{
			Vector3 d = transform.position - other.transform.position, s = (size + other.size) * 0.5f;
			return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
		}

		// Distance along the ray to the box, or null when it misses.
		internal float? Hit(Ray ray)
		{
			float near = 0, far = float.MaxValue;
			Vector3 min = transform.position - size * 0.5f, max = transform.position + size * 0.5f;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = ray.origin[axis], d = ray.direction[axis];
				if (Math.Abs(d) < 1e-6f)
				{
					if (o < min[axis] || o > max[axis]) return null;
					continue;
				}
				float t1 = (min[axis] - o) / d, t2 = (max[axis] - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : null;
		}
	}

	public static class Physics
	{
		/// <summary>
		/// A ray that starts inside a box hits it at distance 0 here, unlike Unity, which does not
		/// report a collider containing the ray's origin.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			Collider nearest = Host.Live<Collider>().Where(c => c.Hit(ray) != null).OrderBy(c => c.Hit(ray)).FirstOrDefault();
			hit = new RaycastHit { transform = nearest?.transform };
			return nearest != null;
		}
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// Only prints the trigger name; there is no state machine.
		/// </summary>
		public void SetTrigger(string name_) => Console.WriteLine(gameObject.name + " animator: " + name_);
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; Console.WriteLine(gameObject.name + " particles play"); }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystemRenderer : Component { }

	public class Material
	{
		public Color color = new Color(1, 1, 1);
	}

	public class MeshRenderer : Behaviour
	{
		public Material material = new Material();
	}

	public class AudioClip : Object { }

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Component
	{
		public float pitch = 1, volume = 1;

		/// <summary>
		/// Prints instead of playing, and prints nothing while the listener volume is 0.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
			if (AudioListener.volume > 0)
				Console.WriteLine($"Sound {clip.name} (pitch {pitch}, volume {volume})");
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>
		/// Reads a file with any extension from beside the program. A missing folder throws
		/// DirectoryNotFoundException, unlike Unity, which returns null for a missing asset.
		/// </summary>
		public static T Load<T>(string path) where T : TextAsset, new()
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault();
			return file == null ? null : new T { name = path, text = File.ReadAllText(file) };
		}
	}

	/// <summary>The host's side of the engine: scene building, frames, input and a reset.</summary>
	public static class Host
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wakeTime;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static int frame;
		internal static int sceneToLoad = -1;
		internal static SceneManagement.Scene activeScene;

		/// <summary>Builds the scene of that build index as objects and answers its name.</summary>
		public static Func<int, string> BuildScene;
		public static IReadOnlyList<GameObject> All => objects;

		/// <summary>Drops every object and routine and sets time back; saves are kept only when asked, as for a new session.</summary>
		public static void Reset(bool keepPlayerPrefs = false)
		{
			Drop(objects.ToList());
			routines.Clear();
			touching.Clear();
			if (!keepPlayerPrefs) PlayerPrefs.saved.Clear();
			Input.keys.Clear();
			Input.held = Input.down = Input.up = false;
			AudioListener.volume = 1;
			frame = 0;
			Time.time = 0;
			sceneToLoad = -1;
			activeScene = default;
		}

		public static void Mouse(float x, float y, bool held)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.down |= held && !Input.held;
			Input.up |= !held && Input.held;
			Input.held = held;
		}

		public static void Key(string name) => Input.keys.Add(name);

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += Time.deltaTime)
				Frame();
		}

		public static void Frame()
		{
			frame++;
			Time.time = frame * Time.deltaTime;
			List<Behaviour> fresh = Live<Behaviour>().Where(b => !b.awake).ToList();
			foreach (Behaviour b in fresh)
			{
				b.awake = true;
				Send(b, "Awake");
				if (b.enabled) Send(b, "OnEnable");
			}
			foreach (Behaviour b in Live<Behaviour>().Where(b => b.awake && b.enabled && !b.started).ToList())
			{
				b.started = true;
				Send(b, "Start");
			}
			Triggers();
			ForEachStarted("Update");
			foreach (Routine r in routines.ToList())
			{
				routines.Remove(r);
				if (r.owner.gameObject.activeInHierarchy)
				{
					if (r.frame < frame && Time.time >= r.wakeTime) Resume(r);
					else routines.Add(r);
				}
			}
			ForEachStarted("LateUpdate");
			Input.down = Input.up = false;
			Input.keys.Clear();
			if (sceneToLoad >= 0) LoadScene();
		}

		static void ForEachStarted(string message)
		{
			foreach (Behaviour b in Live<Behaviour>().Where(b => b.started && b.enabled).ToList())
				Send(b, message);
		}

		internal static IEnumerable<T> Live<T>() where T : Component => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

		internal static void Resume(Routine r)
		{
			if (!r.body.MoveNext()) return;
			r.frame = frame;
			r.wakeTime = Time.time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
			routines.Add(r);
		}

		internal static void Send(Behaviour b, string message, params object[] args)
		{
			if (!(b is MonoBehaviour)) return;
			if (!messages.TryGetValue((b.GetType(), message), out MethodInfo m))
				messages[(b.GetType(), message)] = m = b.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			try
			{
				m?.Invoke(b, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				// As the engine does, a script's exception is logged and the frame goes on.
				Console.WriteLine($"Exception in {b.GetType().Name}.{message}: {e.InnerException}");
			}
		}

		// OnEnable or OnDisable to the woken behaviours of an object and of its active children.
		internal static void SendToTree(GameObject o, string message)
		{
			foreach (Behaviour b in o.components.OfType<Behaviour>().Where(b => b.awake && b.enabled).ToList())
				Send(b, message);
			for (int i = 0; i < o.transform.childCount; i++)
				if (o.transform.GetChild(i).gameObject.activeSelf)
					SendToTree(o.transform.GetChild(i).gameObject, message);
		}

		/// <summary>
		/// Only OnTriggerEnter is sent, and only for trigger against non-trigger pairs, with no
		/// Rigidbody needed; Unity also sends OnTriggerStay and OnTriggerExit and needs a Rigidbody
		/// on one side.
		/// </summary>
		static void Triggers()
		{
			List<Collider> colliders = Live<Collider>().ToList();
			foreach (Collider trigger in colliders.Where(c => c.isTrigger))
				foreach (Collider other in colliders.Where(c => !c.isTrigger))
				{
					if (!trigger.Overlaps(other))
						touching.Remove((trigger, other));
					else if (touching.Add((trigger, other)))
					{
						foreach (Behaviour b in trigger.gameObject.components.OfType<Behaviour>().Where(b => b.started && b.enabled))
							Send(b, "OnTriggerEnter", other);
						foreach (Behaviour b in other.gameObject.components.OfType<Behaviour>().Where(b => b.started && b.enabled))
							Send(b, "OnTriggerEnter", trigger);
					}
				}
		}

		static bool Kept(GameObject o) => o.kept || (o.transform.parent != null && Kept(o.transform.parent.gameObject));

		// Destroys the objects: OnDisable to their live behaviours, then they are gone.
		static void Drop(List<GameObject> dropped)
		{
			foreach (GameObject o in dropped.Where(o => o.activeInHierarchy))
				foreach (Behaviour b in o.components.OfType<Behaviour>().Where(b => b.awake && b.enabled))
					Send(b, "OnDisable");
			foreach (GameObject o in dropped)
			{
				o.destroyed = true;
				objects.Remove(o);
			}
		}

		static void LoadScene()
		{
			int index = sceneToLoad;
			sceneToLoad = -1;
			Drop(objects.Where(o => !Kept(o)).ToList());
			activeScene = new SceneManagement.Scene { buildIndex = index };
			activeScene.name = BuildScene(index);
			Console.WriteLine($"Scene {index} ({activeScene.name}) loaded");
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
		public string name;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => Host.activeScene;
		public static void LoadScene(int sceneBuildIndex) => Host.sceneToLoad = sceneBuildIndex;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
		public Color color = Color.black;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Sprite : Object { }
}
