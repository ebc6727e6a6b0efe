// Plain stand-in for the Unity engine, the host of the game's scripts, which cannot run here.
// It holds only the members the project calls. Scenes are built by the host program (Host.Level),
// game time advances in fixed frames (Host.Run), and Awake, Start, Update, coroutines, Invoke and
// SendMessage follow Unity's order; SendMessage asks for a receiver only when RequireReceiver is
// given. AudioSource prints what it plays, in place of a speaker.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	/// <summary>
	/// There is no == overload here, so a destroyed object still compares unequal to null. In
	/// Unity, a destroyed object compares equal to null.
	/// </summary>
	public class Object
	{
		public string name;
		[NonSerialized] internal bool destroyed;

		public static Object Instantiate(Object original)
		{
			// A Component argument throws here, while Unity clones the component's GameObject and
			// returns the copy's component.
			return Host.Copy((GameObject)original);
		}

		/// <summary>
		/// Destruction happens at once and no OnDestroy is called. Unity delays destruction to the
		/// end of the current update loop and sends OnDestroy.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Host.Destroy(obj);
		}

		/// <summary>
		/// A Component argument throws here, while Unity accepts a component and keeps its
		/// GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			((GameObject)obj).transform.root.gameObject.kept = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Host.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool kept;
		bool active = true;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			if (inScene) Host.roots.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only the flag changes; no OnEnable or OnDisable is sent, unlike in Unity.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		/// <summary>
		/// Only a bare name is matched here, while Unity also accepts a path with slashes.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Host.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			// Awake runs here even on an inactive object, while Unity waits until the object is
			// activated.
			Host.Awake(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.DontRequireReceiver)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = Host.FindMethod(c.GetType(), methodName);
				if (m == null) continue;
				received = true;
				Host.Call(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		[NonSerialized] public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return gameObject.collider; } }
		public Animation animation { get { return gameObject.animation; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine { }

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Host.Routine r = new Host.Routine { owner = this };
			r.stack.Push(routine);
			Host.routines.Add(r);
			r.Step();
			return new Coroutine();
		}

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, at = Time.time + time });
		}
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		Vector3 position;
		Vector3 scale = Vector3.one;

		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public int childCount { get { return children.Count; } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Transform parent
		{
			get { return parentTransform; }
			// The local position and scale are kept here, while Unity's parent setter changes them
			// to keep the world position.
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				else Host.roots.Remove(gameObject);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				else Host.roots.Add(gameObject);
			}
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
	}

	/// <summary>Animation clips are blank placeholders: a clip ends in the frame it starts.</summary>
	public class Animation : Behaviour
	{
		string clip;
		int frame = -1;

		public bool Play(string animation)
		{
			clip = animation;
			frame = Time.frameCount;
			return true;
		}

		public bool IsPlaying(string name) { return clip == name && frame == Time.frameCount; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		/// <summary>
		/// Once set, this never turns false, not even for a clip that does not loop. Unity's turns
		/// false when the clip ends.
		/// </summary>
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("play " + clip.name);
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			Console.WriteLine("play " + oneShot.name);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(GameObject)) return Host.LoadPrefab(path) as T;
			// A clip is made for any name here, while Unity returns null when no such clip exists.
			if (typeof(T) == typeof(AudioClip)) return new AudioClip { name = path } as T;
			// Only .json and .txt files are found here, while Unity also loads .bytes, .xml, .csv
			// and other text files as TextAsset.
			foreach (string ext in new[] { ".json", ".txt" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file)) return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
			}
			return null;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) { Host.pendingLevel = name; }
	}

	public class WaitForEndOfFrame { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>
		/// The maximum is never returned here, while Unity's float Range includes it.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for this run, while Unity writes them to disk.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) ? (int)v : 0; }
	}

	public static class Debug
	{
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	/// <summary>
	/// The host's side of the stand-in: what Unity's player does around the scripts. It builds the
	/// levels and prefabs that the host program registers, and runs the frame loop on game time.
	/// </summary>
	public static class Host
	{
		public const float Step = 0.01f;
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static string pendingLevel;
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly List<Component> pendingAwake = new List<Component>();
		static int building;

		public static void Level(string name, Action build) { levels[name] = build; }

		public static void Prefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; prefabs.Remove(path); }

		/// <summary>Every object of the loaded level and those kept across loads, parents first.</summary>
		public static List<GameObject> SceneObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject root in roots.ToArray()) Collect(root.transform, all);
			return all;
		}

		static void Collect(Transform t, List<GameObject> all)
		{
			all.Add(t.gameObject);
			foreach (Transform child in t) Collect(child, all);
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Step); i > 0; i--) Frame();
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.deltaTime = Step;
			Time.time = Time.frameCount * Step;
			List<MonoBehaviour> live = SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.started && b.enabled && !b.destroyed))
			{
				b.started = true;
				MethodInfo start = FindMethod(b.GetType(), "Start");
				IEnumerator routine = start == null ? null : Call(b, start, null) as IEnumerator;
				if (routine != null) b.StartCoroutine(routine);
			}
			foreach (MonoBehaviour b in live.Where(b => b.started && b.enabled && !b.destroyed))
			{
				MethodInfo update = FindMethod(b.GetType(), "Update");
				if (update != null) Call(b, update, null);
			}
			foreach (Routine r in routines.ToArray())
				if (!r.endOfFrame && Time.frameCount > r.frame && Time.time + Step / 2 >= r.wakeAt) r.Step();
			foreach (Invocation inv in invokes.ToArray())
			{
				if (Time.time + Step / 2 < inv.at) continue;
				invokes.Remove(inv);
				if (!inv.owner.destroyed) Call(inv.owner, FindMethod(inv.owner.GetType(), inv.method), null);
			}
			foreach (Routine r in routines.ToArray())
				if (r.endOfFrame) r.Step();
			if (pendingLevel != null) LoadPending();
		}

		static void LoadPending()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject root in roots.ToArray())
				if (!root.kept) Destroy(root);
			Application.loadedLevelName = name;
			Console.WriteLine("LoadLevel " + name);
			Action build;
			if (levels.TryGetValue(name, out build)) Build(() => { build(); return null; });
		}

		static GameObject Build(Func<GameObject> build)
		{
			building++;
			GameObject result = build();
			building--;
			if (building == 0)
			{
				List<Component> awake = pendingAwake.ToList();
				pendingAwake.Clear();
				foreach (Component c in awake)
					if (roots.Contains(c.transform.root.gameObject)) Awake(c);
			}
			return result;
		}

		internal static GameObject LoadPrefab(string path)
		{
			GameObject prefab;
			if (!prefabs.TryGetValue(path, out prefab) && prefabBuilders.ContainsKey(path))
				prefabs[path] = prefab = Build(() =>
				{
					GameObject asset = prefabBuilders[path]();
					roots.Remove(asset);
					return asset;
				});
			return prefab;
		}

		internal static void Awake(Component c)
		{
			if (building > 0) { pendingAwake.Add(c); return; }
			MethodInfo awake = FindMethod(c.GetType(), "Awake");
			if (awake != null) Call(c, awake, null);
		}

		internal static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			go.transform.parent = null;
			roots.Remove(go);
			List<GameObject> all = new List<GameObject>();
			Collect(go.transform, all);
			foreach (GameObject g in all)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
		}

		/// <summary>Instantiate: copies the hierarchy, then the saved fields, then calls Awake.</summary>
		internal static GameObject Copy(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyHierarchy(original, map);
			roots.Add(copy);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			foreach (Object o in map.Values.ToList())
				if (o is Component && !(o is Transform)) Awake((Component)o);
			return copy;
		}

		static GameObject CopyHierarchy(GameObject original, Dictionary<Object, Object> map)
		{
			// The copy keeps the original's name, while Unity appends (Clone) to it.
			GameObject copy = new GameObject(original.name, false);
			copy.SetActive(original.activeSelf);
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components.Skip(1))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in original.transform)
			{
				CopyHierarchy(child.gameObject, map).transform.parent = copy.transform;
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Only value types, strings and Object references are copied, and only from
					// public fields of project types. Unity also copies lists, arrays,
					// serializable classes and private fields marked SerializeField.
					if (f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || t.Assembly == typeof(Object).Assembly)) continue;
					object value = f.GetValue(from);
					Object reference = value as Object;
					Object mapped;
					if (reference != null) f.SetValue(to, map.TryGetValue(reference, out mapped) ? mapped : reference);
					else if (f.FieldType.IsValueType || f.FieldType == typeof(string)) f.SetValue(to, value);
				}
			}
		}

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>The method of that name with at most one parameter, private ones and base classes included.</summary>
		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[key] = found;
		}

		internal static object Call(object target, MethodInfo method, object[] args)
		{
			try { return method.Invoke(target, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		internal class Routine
		{
			internal MonoBehaviour owner;
			internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
			internal float wakeAt;
			internal int frame;
			internal bool endOfFrame;

			/// <summary>Runs to the next yield; a stopped owner (destroyed or inactive) ends it.</summary>
			internal void Step()
			{
				endOfFrame = false;
				while (!owner.destroyed && owner.gameObject.activeInHierarchy && stack.Count > 0)
				{
					IEnumerator e = stack.Peek();
					if (!e.MoveNext()) { stack.Pop(); continue; }
					frame = Time.frameCount;
					WaitForSeconds wait = e.Current as WaitForSeconds;
					wakeAt = wait == null ? 0 : Time.time + wait.seconds;
					endOfFrame = e.Current is WaitForEndOfFrame;
					if (e.Current is IEnumerator) { stack.Push((IEnumerator)e.Current); continue; }
					return;
				}
				routines.Remove(this);
			}
		}

		internal class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float at;
		}
	}
}
