// Stand-in for the Unity player loop, with the one stand-in-only class that the host and the
// tests drive it through: scene builders by name, prefabs, frames, typed input and a reset.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal const string Kept = "DontDestroyOnLoad";
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public Coroutine handle;
			public int frame;
			public float due;
		}

		internal class Invoke
		{
			public MonoBehaviour owner;
			public string method;
			public float due, rate;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Routine> coroutines = new List<Routine>();
		internal static List<Invoke> invokes = new List<Invoke>();
		internal static long nextOrder;
		internal static bool building, cloning, makingPrefab;
		static string buildingScene, activeScene, pendingLoad;
		static List<KeyValuePair<string, AsyncOperation>> pendingAdditive = new List<KeyValuePair<string, AsyncOperation>>();
		static Dictionary<string, System.Action> builders = new Dictionary<string, System.Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static HashSet<long> contacts = new HashSet<long>();

		/// <summary>Where printed lines go; the console when not set.</summary>
		public static System.IO.TextWriter output;
		/// <summary>Set by Application.Quit; the host stops.</summary>
		public static bool quit;
		public static int frame;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool mouseDown;

		internal static string NewObjectScene { get { return makingPrefab ? null : building ? buildingScene : activeScene; } }

		public static void Print(string line) { (output ?? System.Console.Out).WriteLine(line); }

		public static void Register(string scene, System.Action build) { builders[scene] = build; }

		/// <summary>
		/// Makes the objects that build creates prefabs: outside every scene, with no messages and
		/// not found by tag, to be cloned with Instantiate.
		/// </summary>
		public static GameObject Prefab(System.Func<GameObject> build)
		{
			bool was = makingPrefab;
			makingPrefab = true;
			try { return build(); }
			finally { makingPrefab = was; }
		}

		/// <summary>KEY is held down during the next frame.</summary>
		public static void Key(KeyCode key) { keys.Add(key); }

		/// <summary>Mouse button 0 goes down during the next frame.</summary>
		public static void Tap() { mouseDown = true; }

		/// <summary>The object of that name in the loaded scenes, an active one first.</summary>
		public static GameObject Find(string name, bool activeOnly)
		{
			GameObject found = null;
			foreach (GameObject go in objects)
			{
				if (go.name != name || go.scene == null) continue;
				if (go.activeInHierarchy) return go;
				if (found == null && !activeOnly) found = go;
			}
			return found;
		}

		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			contacts.Clear();
			pendingAdditive.Clear();
			keys.Clear();
			pendingLoad = activeScene = null;
			mouseDown = quit = false;
			frame = 0;
			PlayerPrefs.DeleteAll();
			Time.timeScale = 1;
			Time.time = Time.realtimeSinceStartup = 0;
			Input.acceleration = Vector3.zero;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			UnityEngine.Advertisements.Advertisement.ready = true;
			GoogleGPGS.signedIn = true;
			UICamera.onSchemeChange = null;
			UICamera.currentScheme = UICamera.ControlScheme.Touch;
		}

		/// <summary>
		/// One frame: Start what is new, Update, due invokes and coroutines, physics, LateUpdate,
		/// then destroys and any pending level load, which destroys every object not kept, the
		/// last scene's prefabs too, and drops the additive loads still queued.
		/// </summary>
		public static void Frame()
		{
			frame++;
			Time.time += Time.deltaTime;
			// Real time moves a fixed thirtieth of a second each frame, whatever the wall clock
			// does, unlike Unity, which reads the real clock.
			Time.realtimeSinceStartup += 1f / 30;

			for (List<MonoBehaviour> fresh = Live(b => !b.started); fresh.Count > 0; fresh = Live(b => !b.started))
			{
				foreach (MonoBehaviour b in fresh)
				{
					if (b.started || !Runs(b)) continue;
					b.started = true;
					if (Call(b, "Start") is IEnumerator routine) StartCoroutine(b, routine);
				}
			}

			foreach (MonoBehaviour b in Live(b => b.started))
				if (Runs(b)) Call(b, "Update");

			foreach (Invoke i in invokes.ToArray())
			{
				if (!i.owner) { invokes.Remove(i); continue; }
				if (Time.time < i.due || !i.owner.gameObject.activeInHierarchy) continue;
				i.due += i.rate;
				Call(i.owner, i.method);
			}

			foreach (Routine r in coroutines.ToArray())
			{
				if (!coroutines.Contains(r)) continue;
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) { coroutines.Remove(r); continue; }
				if (Ready(r) && !Step(r)) coroutines.Remove(r);
			}

			// Physics is stepped once per frame, after Update, invokes and coroutines, whereas
			// Unity runs its fixed-rate physics steps before Update.
			Physics.Step(contacts);

			foreach (MonoBehaviour b in Live(b => b.started))
				if (Runs(b)) Call(b, "LateUpdate");

			foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
			destroyQueue.Clear();

			keys.Clear();
			mouseDown = false;

			if (pendingLoad != null)
			{
				string scene = pendingLoad;
				pendingLoad = null;
				pendingAdditive.Clear();
				foreach (GameObject go in objects.ToArray())
					if (go.scene != Kept && go.transform.parent == null) DestroyNow(go);
				Print("scene " + scene);
				activeScene = scene;
				Build(scene);
			}
			foreach (KeyValuePair<string, AsyncOperation> load in pendingAdditive.ToArray())
			{
				pendingAdditive.Remove(load);
				Build(load.Key);
				load.Value.isDone = true;
			}
		}

		internal static void LoadLevel(string scene) { pendingLoad = scene; }

		internal static AsyncOperation LoadAdditive(string scene)
		{
			AsyncOperation op = new AsyncOperation();
			pendingAdditive.Add(new KeyValuePair<string, AsyncOperation>(scene, op));
			return op;
		}

		/// <summary>
		/// Runs the scene's builder, then wakes every active object it made, once every field
		/// has been set.
		/// </summary>
		static void Build(string scene)
		{
			System.Action build;
			if (!builders.TryGetValue(scene, out build))
			{
				Print("no scene " + scene);
				return;
			}
			int first = objects.Count;
			building = true;
			buildingScene = scene;
			try { build(); }
			finally { building = false; }
			foreach (GameObject go in objects.GetRange(first, objects.Count - first))
				if (go.scene == scene && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray()) Wake(c);
		}

		static bool Runs(MonoBehaviour b) { return b && b.enabled && b.awoken && b.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Live(System.Predicate<MonoBehaviour> which)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
			{
				if (go.scene == null || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (c is MonoBehaviour b && Runs(b) && which(b)) list.Add(b);
			}
			return list;
		}

		/// <summary>Awake once, then OnEnable while enabled.</summary>
		internal static void Wake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.destroyed) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		/// <summary>Wakes an object that has just become active, with its active children.</summary>
		internal static void Activate(GameObject go)
		{
			if (building || cloning || go.scene == null || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Wake(c);
			foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
		}

		/// <summary>Sends OnDisable and stops coroutines in an object about to go inactive.</summary>
		internal static void Deactivate(GameObject go)
		{
			if (building || go.scene == null || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour b) || !b.awoken) continue;
				if (b.enabled) Call(b, "OnDisable");
				coroutines.RemoveAll(r => r.owner == b);
			}
			foreach (Transform child in go.transform.children.ToArray()) Deactivate(child.gameObject);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				Deactivate(go);
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				foreach (Component c in go.components) c.destroyed = true;
				objects.Remove(go);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable");
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		internal static void Collect<T>(Transform t, List<T> list) where T : class
		{
			foreach (Component c in t.gameObject.components)
				if (c is T item) list.Add(item);
			foreach (Transform child in t.children) Collect(child, list);
		}

		static MethodInfo Method(System.Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (System.Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Members | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
			methods[key] = found;
			return found;
		}

		/// <summary>
		/// Calls a message on one script if it has it; an exception is printed, as Unity logs
		/// it, and the game goes on.
		/// </summary>
		internal static object Call(MonoBehaviour b, string name)
		{
			MethodInfo m = Method(b.GetType(), name, 0);
			return m == null ? null : Run(b, m, null);
		}

		static object Run(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				System.Exception inner = e.InnerException;
				// Only the exception's type name and message are printed, with no stack trace as
				// Unity logs.
				Print("error " + b.GetType().Name + "." + m.Name + ": " + inner.GetType().Name + ": " + inner.Message);
				return null;
			}
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy)
			{
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour b) || b.destroyed) continue;
					MethodInfo m = hasValue ? Method(b.GetType(), name, 1) ?? Method(b.GetType(), name, 0) : Method(b.GetType(), name, 0);
					if (m == null) continue;
					received = true;
					Run(b, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Print("error SendMessage " + name + " has no receiver on " + go.name);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine { owner = owner, routine = routine, handle = new Coroutine() };
			if (Step(r)) coroutines.Add(r);
			return r.handle;
		}

		/// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
		static bool Step(Routine r)
		{
			bool more;
			try
			{
				more = r.routine.MoveNext();
			}
			catch (System.Exception e)
			{
				Print("error " + r.owner.GetType().Name + " coroutine: " + e.GetType().Name + ": " + e.Message);
				more = false;
			}
			if (!more)
			{
				r.handle.done = true;
				return false;
			}
			r.frame = frame;
			if (r.routine.Current is WaitForSeconds w) r.due = Time.time + w.seconds;
			return true;
		}

		static bool Ready(Routine r)
		{
			object wait = r.routine.Current;
			if (r.frame >= frame) return false;
			if (wait is WaitForSeconds) return Time.time >= r.due - 1e-4f;
			if (wait is Coroutine c) return c.done;
			if (wait is AsyncOperation op) return op.isDone;
			return true;
		}

		/// <summary>
		/// Instantiate: clones a GameObject with its children and components; references into the
		/// copied hierarchy point at the copies.
		/// </summary>
		internal static Object Clone(Object original, System.Action<Transform> place)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root;
			cloning = true;
			try
			{
				root = CloneTree(source, null, map, pairs);
			}
			finally { cloning = false; }
			foreach (KeyValuePair<Component, Component> pair in pairs)
			{
				CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
				if (pair.Value is Renderer r && r.material != null) r.material = new Material(r.material);
			}
			root.name = source.name + "(Clone)";
			if (place != null) place(root.transform);
			Activate(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.active = source.active;
			map[source] = go;
			foreach (Component c in source.components)
			{
				Component copy = c is Transform ? go.transform : (Component)System.Activator.CreateInstance(c.GetType(), true);
				if (!(c is Transform)) go.Attach(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			go.transform.parent = parent;
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map, pairs);
			return go;
		}

		/// <summary>
		/// Copies what Unity serializes: public and [SerializeField] fields, down to Component.
		/// </summary>
		static void CopyFields(object from, object to, System.Type type, Dictionary<Object, Object> map)
		{
			for (System.Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Members | BindingFlags.DeclaredOnly))
				{
					// Readonly fields are copied too, which Unity's serializer leaves out.
					if (f.IsNotSerialized || f.IsLiteral || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (value is System.Array array)
			{
				System.Array copy = (System.Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map), i);
				return copy;
			}
			// A serializable class field that is null stays null in the clone, whereas Unity's
			// serializer gives it a new default instance.
			if (value != null && !(value is string) && value.GetType().IsClass && value.GetType().IsSerializable)
			{
				object copy = System.Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, value.GetType(), map);
				return copy;
			}
			return value;
		}
	}
}
