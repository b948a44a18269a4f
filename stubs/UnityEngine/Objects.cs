// Stand-in for the Unity engine's objects and components: only the members src/ calls, with the
// plain behaviour ../shared/DESIGN.md lists (Unity 3 activation, box colliders and renderers).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;
		public virtual string name { get => objectName; set => objectName = value; }
		public Object() { }
		public Object(string name) { objectName = name; }
		/// <summary>A destroyed object tests false, like null.</summary>
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		/// <summary>
		/// Only a GameObject can be copied here, and a component throws InvalidCastException. Unity
		/// copies the component's whole object.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Host.Instantiate((GameObject)original, position, rotation);
		public static void Destroy(Object obj) => Host.Destroy(obj, 0);
		public static void Destroy(Object obj, float t) => Host.Destroy(obj, t);
		internal Object Copy() => (Object)MemberwiseClone();
		public override string ToString() => name;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool awoken;
		public bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : base(name) { transform = AddComponent<Transform>(); Host.objects.Add(this); }
		internal GameObject(string name, bool bare) : base(name) { }

		public GameObject gameObject => this;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
		public GUIText guiText => GetComponent<GUIText>();
		public Animation animation => GetComponent<Animation>();

		/// <summary>Sets the flag on this object and every descendant.</summary>
		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (var child in transform.children) child.gameObject.SetActiveRecursively(state);
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (awoken && active && c is MonoBehaviour b) Host.Wake(b);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		/// <summary>Finds an active object of the scene by name.</summary>
		public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.active && !o.destroyed && o.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public GUITexture guiTexture => gameObject.guiTexture;
		public GUIText guiText => gameObject.guiText;
		public Animation animation => gameObject.animation;
		public AudioSource audio => GetComponent<AudioSource>();
		public HingeJoint hingeJoint => GetComponent<HingeJoint>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public void Invoke(string methodName, float time) => Host.Schedule(this, methodName, time, -1);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.Schedule(this, methodName, time, repeatRate);
		public void CancelInvoke() => Host.invokes.RemoveAll(i => i.target == this);
		public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => i.target == this && i.method == methodName);
	}

	/// <summary>Position only: a child's world position is its parent's plus its local one.</summary>
	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		/// <summary>Setting the parent keeps the world position, as the engine does.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				var world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Only direct children with that exact name are found here. Unity's Transform.Find also
		/// takes a path such as "a/b".
		/// </summary>
		public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
		public Vector2 mainTextureOffset;
		public Material(string name = "") : base(name) { }
		/// <summary>
		/// The property name is ignored and the main offset is always set. Unity sets the named
		/// property.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) => mainTextureOffset = offset;
	}

	public class Shader : Object
	{
		Shader(string name) : base(name) { }
		/// <summary>
		/// Any name gives a new shader here. Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) => new Shader(name);
	}

	public class Texture : Object
	{
		public int width, height;
		public Texture(string name = "") : base(name) { }
	}

	public class Font : Object { public Font(string name = "") : base(name) { } }

	public class AudioClip : Object { public AudioClip(string name = "") : base(name) { } }

	/// <summary>A box of its own, centred on the object plus center, for bounds.</summary>
	public class Renderer : Component
	{
		public Vector3 size = Vector3.one, center;
		public Material[] materials = { new Material() };
		/// <summary>
		/// Returns the stored material itself, without the copy Unity's renderer.material makes for
		/// the renderer on first access.
		/// </summary>
		public Material material { get => materials[0]; set => materials[0] = value; }
		public Bounds bounds => new Bounds(transform.position + center, size);
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		internal virtual Vector3 extent => Vector3.one;
		public Bounds bounds => new Bounds(transform.position + center, extent);
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 extent => size;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		/// <summary>
		/// Contacts test this as a cube of side 2 × radius, where Unity uses the sphere.
		/// </summary>
		internal override Vector3 extent => Vector3.one * 2 * radius;
	}

	public class Collision
	{
		public Collider collider;
		public Collision(Collider collider) { this.collider = collider; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public float mass = 1;
		/// <summary>Adds force/mass over one 0.02 s physics step.</summary>
		public void AddForce(Vector3 force) => velocity += force / mass * 0.02f;
	}

	public class HingeJoint : Component { public Rigidbody connectedBody; }

	public class ParticleEmitter : Component
	{
		public Vector3 localVelocity;
	}

	/// <summary>Keeps the name of the last clip asked for.</summary>
	public class Animation : Behaviour
	{
		public string clip = "idle";
		public void Play(string animation) => clip = animation;
		public void CrossFade(string animation) => clip = animation;
		public void CrossFadeQueued(string animation, float fadeLength, QueueMode queue) => clip = animation;
	}

	/// <summary>Prints one line for each sound or music start that can be heard.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool mute, loop, isPlaying;
		public AudioClip clip;
		bool audible => !mute && volume > 0;
		public void Play()
		{
			isPlaying = true;
			if (audible && clip) Host.Print("music: " + clip.name);
		}
		public void PlayOneShot(AudioClip sound)
		{
			if (audible && sound) Host.Print("sound: " + sound.name);
		}
		public void Stop() => isPlaying = false;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main => Host.objects.Where(o => o.active && !o.destroyed && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);
		/// <summary>Orthographic: a screen point maps to a world point in front of the camera, looking along +z.</summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			float scale = Screen.height / (2 * orthographicSize);
			var offset = new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, 0) / scale;
			return new Ray(transform.position + offset, Vector3.forward);
		}
	}

	/// <summary>A texture drawn at pixelInset, in screen pixels from the bottom left.</summary>
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = Color.white;
		public Rect pixelInset;
		/// <summary>
		/// Tests pixelInset alone. Unity first adds the object's transform position, scaled to the
		/// screen, to the inset.
		/// </summary>
		public bool HitTest(Vector3 p) => pixelInset.Contains(new Vector2(p.x, p.y));
	}

	/// <summary>A text whose transform x and y place it on the screen (0 to 1 each way).</summary>
	public class GUIText : Behaviour
	{
		public string text = "";
		public Font font;
		public Material material = new Material();
		/// <summary>Its box: 10 pixels a character and 20 a line, starting at its place.</summary>
		public bool HitTest(Vector3 p)
		{
			var lines = text.Split('\n');
			var box = new Rect(transform.position.x * Screen.width, transform.position.y * Screen.height - 20 * lines.Length,
				10 * lines.Max(l => l.Length), 20 * lines.Length);
			return box.Contains(new Vector2(p.x, p.y));
		}
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyle
	{
		public Font font;
		/// <summary>20 pixels a line, wrapping at 10 pixels a character.</summary>
		public float CalcHeight(GUIContent content, float width)
		{
			int perLine = System.Math.Max(1, (int)(width / 10));
			return 20 * content.text.Split('\n').Sum(l => System.Math.Max(1, (l.Length + perLine - 1) / perLine));
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle(), window = new GUIStyle(), button = new GUIStyle();
	}
}
