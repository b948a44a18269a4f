// The host side of the engine stand-in: what the engine's player does around the scripts. The
// example and the tests use it to load a scene, step a frame and set input, screen size, language,
// platform and reachability.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due, repeat;
		}

		/// <summary>Scene builders by index, as Application.LoadLevel takes them.</summary>
		public static readonly List<Action> scenes = new List<Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<Invocation> invokes = new List<Invocation>();
		public static readonly List<Drawn> drawn = new List<Drawn>();
		public static readonly List<string> log = new List<string>();
		public static Action<string> output = Console.WriteLine;
		public static string prefsPath = "playerprefs.txt";
		public static float frameTime = 1 / 30f;
		public static int screenWidth = 800, screenHeight = 480;
		public static SystemLanguage language = SystemLanguage.English;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static NetworkReachability reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static Vector3 mousePosition, acceleration;
		public static bool mouseHeld, quit;
		public static readonly HashSet<string> keysHeld = new HashSet<string>(), keysDown = new HashSet<string>();
		public static int? pendingScene;
		public static int frames;
		internal static bool mouseHeldBefore;
		static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Print(string line)
		{
			log.Add(line);
			output?.Invoke(line);
		}

		/// <summary>A key by its KeyCode name, or "left", "right", "up", "down" for the arrows.</summary>
		public static KeyCode Key(string name) =>
			Enum.TryParse(name, true, out KeyCode k) ? k : Enum.Parse<KeyCode>(name + "Arrow", true);

		/// <summary>Takes a host-made object and its children out of the scene, as a prefab.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (var t in Tree(go)) objects.Remove(t);
			return go;
		}

		/// <summary>Builds scene n now and wakes it, with the statics left as they are.</summary>
		public static void Load(int index)
		{
			ClearScene();
			scenes[index]();
			foreach (var o in objects.ToList()) if (o.active) WakeObject(o);
		}

		/// <summary>Destroys the scene's objects and drops what was pending for them.</summary>
		static void ClearScene()
		{
			foreach (var o in objects) o.destroyed = true;
			objects.Clear();
			invokes.Clear();
			doomed.Clear();
			contacts.Clear();
			drawn.Clear();
			pendingScene = null;
		}

		/// <summary>Back to a new engine: no scene, time 0, no input, the default device.</summary>
		public static void Reset()
		{
			ClearScene();
			log.Clear();
			keysHeld.Clear(); keysDown.Clear();
			mouseHeld = mouseHeldBefore = quit = false;
			mousePosition = acceleration = Vector3.zero;
			frames = 0;
			Time.time = 0;
			Time.timeScale = 1;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Random.seed = 0;
		}

		/// <summary>One frame: Awake, Start and Update, due Invokes, physics, OnGUI, then Destroy and LoadLevel.</summary>
		public static void Frame()
		{
			frames++;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var o in objects.ToList()) if (o.active && !o.destroyed && !o.awoken) WakeObject(o);
			foreach (var b in Behaviours()) Begin(b);
			foreach (var b in Behaviours())
			{
				Begin(b);
				if (b.enabled && b.gameObject.active && !b.destroyed) Call(b, "Update");
			}
			RunInvokes();
			// Physics steps after Update here, and FixedUpdate and LateUpdate are never called.
			// Unity runs FixedUpdate and physics before Update and LateUpdate after it.
			Step();
			drawn.Clear();
			foreach (var b in Behaviours()) Call(b, "OnGUI");
			keysDown.Clear();
			mouseHeldBefore = mouseHeld;
			foreach (var d in doomed.Where(d => d.due <= Time.time).ToList())
			{
				doomed.Remove(d);
				Remove(d.obj);
			}
			if (pendingScene is int n) Load(n);
		}

		/// <summary>Start, once, before a behaviour's first Update.</summary>
		static void Begin(MonoBehaviour b)
		{
			if (b.started || !b.enabled || !b.gameObject.active || b.destroyed) return;
			b.started = true;
			Call(b, "Start");
		}

		static IEnumerable<MonoBehaviour> Behaviours() =>
			objects.ToList().Where(o => o.active && !o.destroyed).SelectMany(o => o.components.OfType<MonoBehaviour>().ToList())
				.Where(b => b.enabled && !b.destroyed);

		static IEnumerable<GameObject> Tree(GameObject go) => new[] { go }.Concat(go.transform.children.SelectMany(c => Tree(c.gameObject)));

		static void WakeObject(GameObject o)
		{
			o.awoken = true;
			foreach (var b in o.components.OfType<MonoBehaviour>().ToList()) Wake(b);
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Call(b, "Awake");
		}

		static void Call(MonoBehaviour b, string name, object arg = null)
		{
			var key = (b.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
			{
				m = null;
				for (var t = b.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			if (m == null) return;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		/// <summary>Sends a message to every enabled behaviour of an active object.</summary>
		static void Send(GameObject o, string name, object arg)
		{
			if (!o.active || o.destroyed) return;
			foreach (var b in o.components.OfType<MonoBehaviour>().ToList()) if (b.enabled && !b.destroyed) Call(b, name, arg);
		}

		internal static void Schedule(MonoBehaviour target, string method, float time, float repeat) =>
			invokes.Add(new Invocation { target = target, method = method, due = Time.time + time, repeat = repeat });

		static void RunInvokes()
		{
			foreach (var i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
			{
				if (!invokes.Contains(i)) continue;
				if (i.repeat > 0) i.due += i.repeat;
				else invokes.Remove(i);
				if (!i.target.destroyed) Call(i.target, i.method);
			}
		}

		internal static List<Collider> Colliders() =>
			objects.Where(o => o.active && !o.destroyed).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();

		static bool Related(Transform a, Transform b)
		{
			for (var t = a; t != null; t = t.parentTransform) if (t == b) return true;
			for (var t = b; t != null; t = t.parentTransform) if (t == a) return true;
			return false;
		}

		/// <summary>Moves each rigidbody by its velocity, then sends the trigger and collision messages.</summary>
		static void Step()
		{
			foreach (var body in objects.Where(o => o.active && !o.destroyed).Select(o => o.rigidbody).Where(r => r).ToList())
			{
				if (body.useGravity) body.velocity += Physics.gravity * Time.deltaTime;
				// Bodies pass through each other here, unlike Unity, whose physics pushes
				// non-trigger colliders apart.
				body.transform.position += body.velocity * Time.deltaTime;
			}
			var colliders = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				var a = colliders[i];
				// Only a collider on the rigidbody's own object counts as moving here. In Unity a
				// collider on a child of a rigidbody belongs to that body too.
				if (!a.rigidbody) continue;
				for (int j = 0; j < colliders.Count; j++)
				{
					var b = colliders[j];
					if (i == j || (b.rigidbody && j < i) || Related(a.transform, b.transform) || !a.bounds.Intersects(b.bounds)) continue;
					now.Add((a, b));
				}
			}
			var before = contacts;
			contacts = now;
			// Only enters, and stays of triggers, are sent here. Unity also sends OnTriggerExit,
			// OnCollisionStay and OnCollisionExit.
			foreach (var (a, b) in now.ToList())
			{
				if (!a || !b || !a.gameObject.active || !b.gameObject.active) continue;
				bool trigger = a.isTrigger || b.isTrigger;
				if (before.Contains((a, b)))
				{
					if (!trigger) continue;
					Send(a.gameObject, "OnTriggerStay", b);
					Send(b.gameObject, "OnTriggerStay", a);
				}
				else if (trigger)
				{
					Send(a.gameObject, "OnTriggerEnter", b);
					Send(b.gameObject, "OnTriggerEnter", a);
				}
				else
				{
					Send(a.gameObject, "OnCollisionEnter", new Collision(b));
					Send(b.gameObject, "OnCollisionEnter", new Collision(a));
				}
			}
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj) doomed.Add((obj, Time.time + t));
		}

		static void Remove(Object obj)
		{
			if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			var go = (GameObject)obj;
			go.transform.parent?.children.Remove(go.transform);
			foreach (var o in Tree(go).ToList())
			{
				o.destroyed = true;
				foreach (var comp in o.components) comp.destroyed = true;
				objects.Remove(o);
			}
			invokes.RemoveAll(i => i.target.destroyed);
		}

		/// <summary>Copies an object with its children and components; references inside the tree point into the copy.</summary>
		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var copies = new List<GameObject>();
			GameObject CopyTree(GameObject o, Transform parent)
			{
				var copy = new GameObject(o.name, true) { active = o.active, tag = o.tag, layer = o.layer };
				map[o] = copy;
				copies.Add(copy);
				foreach (var c in o.components)
				{
					// Copies every field, private and unserialized ones too. Unity's Instantiate
					// copies only serialized fields and leaves the rest at their initial values.
					var cc = (Component)c.Copy();
					cc.gameObject = copy;
					map[c] = cc;
					copy.components.Add(cc);
					if (cc is Transform t)
					{
						copy.transform = t;
						t.children = new List<Transform>();
						t.parentTransform = parent;
						parent?.children.Add(t);
					}
					if (cc is Renderer r) r.materials = r.materials.Select(m => (Material)m.Copy()).ToArray();
					if (cc is GUIText g) g.material = (Material)g.material.Copy();
					if (cc is MonoBehaviour mb) mb.awoken = mb.started = false;
				}
				foreach (var child in o.transform.children) CopyTree(child.gameObject, copy.transform);
				return copy;
			}
			var root = CopyTree(original, null);
			root.name = original.name + "(Clone)";
			foreach (var c in copies.SelectMany(g => g.components))
				for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object v && map.TryGetValue(v, out var mapped) && !(c is Transform)) f.SetValue(c, mapped);
			root.transform.localPosition = position;
			root.transform.rotation = rotation;
			objects.AddRange(copies);
			foreach (var o in copies) if (o.active) WakeObject(o);
			return root;
		}
	}
}
