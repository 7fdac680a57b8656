// Stand-in for the Unity engine (UnityEngine): it is not on these machines and is not rebuilt.
// Only the members that src/, the example and the tests call, with a plain object list, scene
// loading and frame loop (Host) in place of the engine's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The engine's part that the example plays: objects, scenes, frames and the log.</summary>
	public static class Host
	{
		public const float FrameTime = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<string> log = new List<string>();
		public static event Action<string> Logged;
		public static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		public static List<string> scenes = new List<string>();
		public static Action<string> sceneBuilder;
		public static bool quit;
		internal static string pendingScene;
		internal static float realTime;
		internal static HashSet<KeyCode> releasedKeys = new HashSet<KeyCode>(), queuedKeys = new HashSet<KeyCode>();
		static readonly List<Routine> routines = new List<Routine>();

		class Routine { public MonoBehaviour owner; public IEnumerator body; public string method; public float due; }

		public static void Log(string line)
		{
			log.Add(line);
			Logged?.Invoke(line);
		}

		/// <summary>The key counts as released in the next frame.</summary>
		public static void ReleaseKey(KeyCode key) { queuedKeys.Add(key); }

		/// <summary>Loads the named scene now: every object not kept goes, then the scene is built and woken.</summary>
		public static void LoadScene(string name)
		{
			foreach (var go in objects.ToArray())
				if (go.transform.parent == null && !go.keep) Object.Destroy(go);
			Application.loadedLevelName = name;
			int first = objects.Count;
			sceneBuilder(name);
			var created = objects.GetRange(first, objects.Count - first);
			Log("scene loaded: " + name);
			// Awake runs here for each script on every new object, inactive ones too, unlike
			// Unity, which waits until an object is first active.
			foreach (var go in created) Awake(go);
		}

		/// <summary>Carries out a load asked for during the call or frame that just ended.</summary>
		public static void Settle()
		{
			while (pendingScene != null) {
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		internal static void Awake(GameObject go)
		{
			foreach (var mb in go.GetComponents<MonoBehaviour>())
				if (!go.destroyed) Call(mb, "Awake");
		}

		public static void Frame()
		{
			releasedKeys = queuedKeys;
			queuedKeys = new HashSet<KeyCode>();
			for (var fresh = Scripts(false); fresh.Count > 0; fresh = Scripts(false))
				foreach (var mb in fresh) {
					mb.started = true;
					Call(mb, "Start");
				}
			realTime += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			// FixedUpdate runs once per frame while timeScale is above zero, unlike Unity, which
			// runs it zero or more times a frame on its own fixed step.
			if (Time.timeScale > 0) Each("FixedUpdate");
			Time.time += Time.deltaTime;
			Each("Update");
			// A coroutine goes on while its object is inactive, unlike Unity, which stops it when
			// the object is deactivated.
			foreach (var r in routines.ToArray())
				if (r.due <= Time.time && !r.owner.gameObject.destroyed) Step(r);
			Each("LateUpdate");
			releasedKeys.Clear();
			Settle();
		}

		static List<MonoBehaviour> Scripts(bool started)
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (var mb in go.GetComponents<MonoBehaviour>())
						if (mb.enabled && mb.started == started) list.Add(mb);
			return list;
		}

		static void Each(string method)
		{
			foreach (var mb in Scripts(true))
				if (!mb.gameObject.destroyed) Call(mb, method);
		}

		/// <summary>Calls a script's method by name, whatever its access; an exception is logged and play goes on.</summary>
		public static void Call(MonoBehaviour mb, string method, params object[] args)
		{
			var m = Method(mb, method);
			if (m != null) Call(mb, m, args);
		}

		public static void Call(MonoBehaviour mb, MethodInfo method, object[] args)
		{
			try {
				method.Invoke(mb, args);
			} catch (TargetInvocationException e) {
				LogException(mb, method.Name, e.InnerException);
			}
		}

		/// <summary>The script's method of that name, whatever its access, or null.</summary>
		public static MethodInfo Method(MonoBehaviour mb, string method)
		{
			return mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		static void LogException(MonoBehaviour mb, string method, Exception e)
		{
			Log("exception in " + mb.GetType().Name + "." + method + ": " + e.GetType().Name + ": " + e.Message);
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		internal static void StartInvoke(MonoBehaviour owner, string method, float delay)
		{
			routines.Add(new Routine { owner = owner, method = method, due = Time.time + delay });
		}

		static void Step(Routine r)
		{
			if (r.body == null) {
				routines.Remove(r);
				Call(r.owner, r.method);
				return;
			}
			try {
				if (!r.body.MoveNext()) routines.Remove(r);
				else r.due = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0f);
			} catch (Exception e) {
				routines.Remove(r);
				LogException(r.owner, "coroutine", e);
			}
		}
	}

	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			// Only the object itself is copied, not its children, and each component is a shallow
			// copy; Unity clones the whole hierarchy. An original that is a Component throws here,
			// where Unity clones it.
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, active = source.active };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (var c in source.components) copy.components.Add(c.CopyTo(copy));
			Host.Awake(copy);
			return copy;
		}

		/// <summary>
		/// Removal is immediate and calls no OnDestroy, unlike Unity, which destroys after the
		/// current Update loop and calls OnDestroy.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is Component c) {
				c.gameObject.components.Remove(c);
				return;
			}
			var go = (GameObject)obj;
			foreach (var child in go.transform.children.ToArray()) Destroy(child.gameObject);
			go.destroyed = true;
			go.transform.parent = null;
			Host.objects.Remove(go);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// The hierarchy's root is kept, where Unity keeps only a root object and just warns
			// for a child; a Component target throws here, though Unity accepts one.
			var t = ((GameObject)target).transform;
			while (t.parent != null) t = t.parent;
			t.gameObject.keep = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal bool active = true, destroyed, keep;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes; no OnEnable, OnDisable or first Awake runs, as it would in Unity.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		/// <summary>
		/// The Transform is not in components, so GetComponent(typeof(Transform)) gives null and
		/// GetComponents omits it, unlike Unity.
		/// </summary>
		public Component GetComponent(Type type)
		{
			foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			var list = new List<T>();
			foreach (var c in components) if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>
		/// Active objects only. A name with '/' matches the end of the object's hierarchy path; as in
		/// Unity, only its first part must be active, so a path reaches an inactive child.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (var go in Host.objects) if (go.Matches(name, true)) return go;
			return null;
		}

		public bool Matches(string name, bool activeOnly)
		{
			string[] parts = name.Split('/');
			Transform t = transform;
			for (int i = parts.Length - 1; i >= 0; i--) {
				if (t == null || t.gameObject.name != parts[i]) return false;
				if (i > 0) t = t.parent;
			}
			return !activeOnly || t.gameObject.activeInHierarchy;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			// A tag that is not defined gives an empty array here, unlike Unity, which throws.
			foreach (var go in Host.objects) if (go.tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}

		public string path { get { return transform.parent == null ? name : transform.parent.gameObject.path + "/" + name; } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		internal Component CopyTo(GameObject owner)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// A plain field: moving a parent leaves its children where they are, unlike Unity's
		/// world-space position.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		/// <summary>A direct child by name, active or not.</summary>
		public Transform Find(string name) { return children.Find(c => c.gameObject.name == name); }

		public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }

		/// <summary>Moves in the object's own space, as Unity does by default.</summary>
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Host.StartRoutine(this, routine);
			return new Coroutine();
		}

		public void Invoke(string methodName, float time) { Host.StartInvoke(this, methodName, time); }
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class Camera : Behaviour
	{
		public static Camera main {
			get {
				var tagged = GameObject.FindGameObjectsWithTag("MainCamera");
				return tagged.Length == 0 ? null : tagged[0].GetComponent<Camera>();
			}
		}
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { return parameters.TryGetValue(name, out var v) ? (int)v : 0; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && (bool)v; }
		public void SetTrigger(string name) { parameters[name] = "trigger"; }
	}

	public class CanvasRenderer : Component
	{
		Color color;
		public void SetColor(Color color) { this.color = color; }
		public Color GetColor() { return color; }
	}

	public class ParticleSystem : Component
	{
		public int particleCount;
		public void Emit(int count) { particleCount += count; }
	}

	public class Collider2D : Behaviour { }

	public class Collision2D
	{
		public Collision2D(GameObject gameObject) { this.gameObject = gameObject; }
		public GameObject gameObject { get; }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>Plays nothing; it logs what starts and stops, and counts a clip as playing for its length.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool playing;
		float startedAt;

		public bool isPlaying { get { return playing && (loop || Host.realTime - startedAt < clip.length); } }

		public void Play()
		{
			playing = true;
			startedAt = Host.realTime;
			Host.Log(name + " plays " + clip.name + (loop ? " (loop)" : ""));
		}

		public void Stop()
		{
			if (isPlaying) Host.Log(name + " stops " + clip.name);
			playing = false;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>A prefab that the example registers, or a text file from the Resources folder beside the build.</summary>
		public static Object Load(string path)
		{
			if (Host.prefabs.TryGetValue(path, out var prefab)) return prefab;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key) { return Host.releasedKeys.Contains(key); }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out var v) ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out var v) ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public struct Resolution
	{
		public int width;
	}

	public static class Screen
	{
		/// <summary>
		/// Always a width of 1920, unlike Unity, which reports the display's own resolution.
		/// </summary>
		public static Resolution currentResolution { get { return new Resolution { width = 1920 }; } }
		public static int sleepTimeout;
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public class WWW
	{
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName { get; internal set; }
		public static int levelCount { get { return Host.scenes.Count; } }
		public static bool CanStreamedLevelBeLoaded(string levelName) { return Host.scenes.Contains(levelName); }

		/// <summary>Loads when the current call or frame ends; a scene not in the list loads nothing.</summary>
		public static void LoadLevel(string name)
		{
			if (Host.scenes.Contains(name)) Host.pendingScene = name;
			else Host.Log("error: scene '" + name + "' is not in the build's scene list");
		}

		public static void Quit()
		{
			Host.quit = true;
			Host.Log("application quit");
		}

		public static void OpenURL(string url) { Host.Log("open url: " + url); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
	}
}
