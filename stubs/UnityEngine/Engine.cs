// Stand-in for the Unity player loop and its static services: frames at 1/60 s, scenes built by the
// host, Awake/Start/Update, coroutines, trigger contacts, deferred Destroy, Time, Debug, Input,
// Screen, Application, Resources, SceneManager and LayerMask.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// The host's side of the engine: it registers scenes and prefabs, loads a scene and runs frames.
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly HashSet<long> contacts = new HashSet<long>();
		static string pendingScene;
		internal static int building;

		public static Touch[] Touches = new Touch[0];
		public static int ErrorCount;
		public static string ActiveScene { get; private set; }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void RegisterResource(string path, GameObject prefab) { resources[path] = prefab; }

		internal static GameObject resource(string path)
		{
			GameObject prefab;
			return resources.TryGetValue(path, out prefab) ? prefab : null;
		}

		/// A prefab is a recipe kept outside the scene; Instantiate runs it on a new object.
		public static GameObject Prefab(string name, Action<GameObject> recipe)
		{
			GameObject prefab = new GameObject(name);
			objects.Remove(prefab);
			prefab.recipe = recipe;
			return prefab;
		}

		/// Destroys every object, forgets the queued work and sets the clock to zero.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) kill(go);
			objects.Clear();
			pendingAwake.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			contacts.Clear();
			pendingScene = null;
			building = 0;
			Touches = new Touch[0];
			ErrorCount = 0;
			Time.time = 0f;
			Time.frameCount = 0;
		}

		public static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject go in objects.ToArray()) if (!go.transform.root.gameObject.keepOnLoad) kill(go);
			ActiveScene = name;
			building++;
			try { build(); }
			finally { endBuilding(); }
			// A copy that destroys itself in Awake is gone before any Start.
			flushDestroyed();
		}

		static void flushDestroyed()
		{
			foreach (Object o in destroyQueue.ToArray()) kill(o);
			destroyQueue.Clear();
		}

		internal static void endBuilding()
		{
			if (--building > 0) return;
			MonoBehaviour[] waiting = pendingAwake.ToArray();
			pendingAwake.Clear();
			awakeAll(waiting);
		}

		internal static void awakeAll(MonoBehaviour[] list)
		{
			foreach (MonoBehaviour mb in list) if (!mb.destroyed && mb.gameObject.activeInHierarchy) awake(mb);
		}

		internal static void awake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			call(mb, "Awake", null);
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame()
		{
			// deltaTime is fixed at 1/60 s every frame, unlike Unity, where it is the measured
			// frame time.
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			Time.frameCount++;
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy) foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) live.Add((MonoBehaviour)c);
			foreach (MonoBehaviour mb in live)
			{
				if (mb.started || !mb.awoken || !mb.enabled || !mb.gameObject.activeInHierarchy || mb.destroyed) continue;
				mb.started = true;
				call(mb, "Start", null);
			}
			// Only Start, Update and coroutines run each frame here; FixedUpdate, LateUpdate and
			// OnDestroy are never called by this loop or by Destroy, unlike Unity.
			foreach (MonoBehaviour mb in live)
				if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) call(mb, "Update", null);
			foreach (Coroutine co in coroutines.ToArray())
				if (Time.frameCount >= co.resumeFrame && Time.time >= co.resumeAt - 0.0001f) step(co);
			checkContacts();
			flushDestroyed();
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		internal static void step(Coroutine co)
		{
			coroutines.Remove(co);
			if (!co.owner || !co.owner.gameObject.activeInHierarchy) return;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { logException(e); return; }
			if (!more) return;
			WaitForSeconds wait = co.routine.Current as WaitForSeconds;
			// Any yield other than WaitForSeconds resumes on the next frame, including
			// WaitForEndOfFrame, a nested coroutine or an IEnumerator; Unity would wait for the
			// end of this frame or for the inner routine.
			co.resumeAt = wait != null ? Time.time + wait.seconds : 0f;
			co.resumeFrame = Time.frameCount + 1;
			coroutines.Add(co);
		}

		internal static void queueLoad(string name) { pendingScene = name; }

		internal static void queueDestroy(Object o) { if (o && !destroyQueue.Contains(o)) destroyQueue.Add(o); }

		static void kill(Object o)
		{
			Component c = o as Component;
			if (c != null)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject go = o as GameObject;
			if (go == null || go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) kill(child.gameObject);
			go.destroyed = true;
			foreach (Component comp in go.components) comp.destroyed = true;
			if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
			objects.Remove(go);
			coroutines.RemoveAll(co => co.owner.gameObject == go);
		}

		/// Calls the named method (any access) on every behaviour of the object; true when one had it.
		internal static bool sendTo(GameObject go, string methodName, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				MethodInfo m = find(c.GetType(), methodName, value);
				if (m == null) continue;
				received = true;
				invoke(c, m, value);
			}
			return received;
		}

		static void call(MonoBehaviour mb, string methodName, object value)
		{
			MethodInfo m = find(mb.GetType(), methodName, value);
			if (m != null) invoke(mb, m, value);
		}

		static void invoke(Component c, MethodInfo m, object value)
		{
			try { m.Invoke(c, m.GetParameters().Length == 1 ? new[] { value } : null); }
			catch (TargetInvocationException e) { logException(e.InnerException); }
		}

		static void logException(Exception e)
		{
			ErrorCount++;
			Console.WriteLine("ERROR " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		static MethodInfo find(Type type, string methodName, object value)
		{
			string key = type.FullName + ":" + methodName + ":" + (value == null ? "" : value.GetType().FullName);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != methodName) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0 || (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))))
					{
						found = m;
						break;
					}
				}
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		/// Boxes (centred on their object) that start to overlap send OnTriggerEnter(Collider) to both objects.
		static void checkContacts()
		{
			List<BoxCollider> boxes = new List<BoxCollider>();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy) foreach (Component c in go.components) if (c is BoxCollider && ((BoxCollider)c).enabled) boxes.Add((BoxCollider)c);
			int n = boxes.Count;
			Vector3[] min = new Vector3[n], max = new Vector3[n];
			for (int i = 0; i < n; i++)
			{
				Vector3 s = boxes[i].transform.lossyScale, p = boxes[i].transform.position;
				// Boxes are axis-aligned and centred on the object's position, ignoring rotation,
				// unlike Unity's box colliders, which turn with their transform.
				Vector3 half = new Vector3(Math.Abs(boxes[i].size.x * s.x), Math.Abs(boxes[i].size.y * s.y), Math.Abs(boxes[i].size.z * s.z)) * 0.5f;
				min[i] = p - half;
				max[i] = p + half;
			}
			HashSet<long> now = new HashSet<long>();
			List<BoxCollider[]> entered = new List<BoxCollider[]>();
			for (int i = 0; i < n; i++)
			{
				for (int j = i + 1; j < n; j++)
				{
					if (boxes[i].gameObject == boxes[j].gameObject) continue;
					// Any two overlapping enabled boxes on different objects fire, with no
					// isTrigger or Rigidbody needed, unlike Unity; OnTriggerStay and OnTriggerExit
					// are never sent.
					if (min[i].x > max[j].x || min[j].x > max[i].x || min[i].y > max[j].y || min[j].y > max[i].y || min[i].z > max[j].z || min[j].z > max[i].z) continue;
					long key = Math.Min(boxes[i].id, boxes[j].id) * 4294967296L + Math.Max(boxes[i].id, boxes[j].id);
					now.Add(key);
					if (!contacts.Contains(key)) entered.Add(new[] { boxes[i], boxes[j] });
				}
			}
			contacts.Clear();
			contacts.UnionWith(now);
			foreach (BoxCollider[] pair in entered)
			{
				sendTo(pair[0].gameObject, "OnTriggerEnter", pair[1]);
				sendTo(pair[1].gameObject, "OnTriggerEnter", pair[0]);
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; } = Engine.FrameTime;
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Console.WriteLine("WARNING " + message); }

		public static void LogError(object message)
		{
			Engine.ErrorCount++;
			Console.WriteLine("ERROR " + message);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches { get { return Engine.Touches; } }
		public static int touchCount { get { return Engine.Touches.Length; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1080 by 1920, unlike Unity, which reports the real screen or window size.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android }

	public static class Application
	{
		public static int targetFrameRate = -1;
		/// <summary>
		/// Always Android, whatever the host runs on, unlike Unity.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// Only logs the URL; Unity opens it in the browser or a matching app.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application opens " + url); }
		public static void LoadLevel(string name) { Engine.queueLoad(name); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.resource(path); }
	}

	public static class LayerMask
	{
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Overlay" };

		public static int NameToLayer(string layerName) { return Array.IndexOf(layers, layerName); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.queueLoad(sceneName); }
	}
}
