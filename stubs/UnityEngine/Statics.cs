// Stand-in for the Unity engine's static services: input, time, screen, application, physics,
// PlayerPrefs, Resources and the immediate-mode GUI. The host (Host.cs) sets what a device would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition => Host.mousePosition;
		public static Vector3 acceleration => Host.acceleration;
		/// <summary>
		/// Only button 0 ever reads as held here, unlike Unity, which also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && Host.mouseHeld;
		public static bool GetMouseButtonDown(int button) => button == 0 && Host.mouseHeld && !Host.mouseHeldBefore;
		public static bool GetMouseButtonUp(int button) => button == 0 && !Host.mouseHeld && Host.mouseHeldBefore;
		public static bool GetKey(KeyCode key) => Host.keysHeld.Contains(key.ToString()) || Host.keysDown.Contains(key.ToString());
		public static bool GetKey(string name) => GetKey(Host.Key(name));
		public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key.ToString());
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width => Host.screenWidth;
		public static int height => Host.screenHeight;
	}

	public static class Application
	{
		public static RuntimePlatform platform => Host.platform;
		public static SystemLanguage systemLanguage => Host.language;
		public static NetworkReachability internetReachability => Host.reachability;
		/// <summary>Replaces the scene with the host's scene n at the end of the frame.</summary>
		public static void LoadLevel(int index) => Host.pendingScene = index;
		/// <summary>
		/// Only logs the address here, unlike Unity, which hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) => Host.Print("open url: " + url);
		public static void Quit()
		{
			Host.Print("quit");
			Host.quit = true;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>Hits the nearest active collider on a layer in the mask whose box holds the ray's x and y.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = default;
			foreach (var c in Host.Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				var b = c.bounds;
				// The ray's direction is ignored here: any box under the origin's x and y is a
				// candidate, at the z distance from the origin to its near face. Unity instead
				// casts along the direction.
				float d = b.min.z - ray.origin.z;
				if (ray.origin.x < b.min.x || ray.origin.x > b.max.x || ray.origin.y < b.min.y || ray.origin.y > b.max.y || d > distance) continue;
				if (hit.collider == null || d < hit.distance)
					hit = new RaycastHit { collider = c, distance = d, point = new Vector3(ray.origin.x, ray.origin.y, b.min.z) };
			}
			return hit.collider != null;
		}
	}

	/// <summary>Kept in the plain file the host names, one "key=type:value" a line.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> Values()
		{
			if (values == null || loadedFrom != Host.prefsPath)
			{
				loadedFrom = Host.prefsPath;
				values = File.Exists(loadedFrom)
					? File.ReadAllLines(loadedFrom).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
					: new Dictionary<string, string>();
			}
			return values;
		}

		static void Set(string key, string value)
		{
			Values()[key] = value;
			Save();
		}

		public static void Save() => File.WriteAllLines(Host.prefsPath, Values().Select(p => p.Key + "=" + p.Value));
		public static bool HasKey(string key) => Values().ContainsKey(key);
		public static void DeleteKey(string key)
		{
			if (Values().Remove(key)) Save();
		}
		public static void SetInt(string key, int value) => Set(key, "int:" + value);
		public static void SetString(string key, string value) => Set(key, "string:" + value);
		public static int GetInt(string key, int defaultValue = 0) =>
			Values().TryGetValue(key, out var v) && v.StartsWith("int:") ? int.Parse(v.Substring(4)) : defaultValue;
		public static string GetString(string key, string defaultValue = "") =>
			Values().TryGetValue(key, out var v) && v.StartsWith("string:") ? v.Substring(7) : defaultValue;
	}

	/// <summary>
	/// Load never gives null here, unlike Unity, which returns null when no asset lies at the path.
	/// </summary>
	public static class Resources
	{
		/// <summary>The art is not here: a blank texture named by its path.</summary>
		public static Object Load(string path) => new Texture(path);
	}

	/// <summary>What one GUI call drew, in GUI space (y from the top), and in which window.</summary>
	public class Drawn
	{
		public string kind, text;
		public Rect rect;
		public int window;
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		public static GUISkin skin = new GUISkin();
		internal static Vector2 offset;
		internal static int window = -1;

		static Drawn Draw(string kind, Rect r, string text)
		{
			var d = new Drawn { kind = kind, text = text, window = window, rect = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height) };
			Host.drawn.Add(d);
			return d;
		}

		public static void Label(Rect position, string text) => Draw("label", position, text);
		public static void Label(Rect position, string text, GUIStyle style) => Draw("label", position, text);

		/// <summary>Pressed when the mouse went down this frame inside its rect.</summary>
		public static bool Button(Rect position, string text) => Pressed(Draw("button", position, text).rect);
		public static bool Button(Rect position, string text, GUIStyle style) => Button(position, text);
		public static bool Button(Rect position, Texture image, GUIStyle style) => Button(position, image ? image.name : "");

		static bool Pressed(Rect r) =>
			Input.GetMouseButtonDown(0) && r.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));

		/// <summary>
		/// The value never moves here, unlike Unity, which drags it with the mouse.
		/// </summary>
		public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue)
		{
			Draw("scrollbar", position, value.ToString("0"));
			return value;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			window = Host.drawn.Count;
			Draw("window", clientRect, text);
			offset = new Vector2(clientRect.x, clientRect.y);
			try { func(id); }
			finally
			{
				offset = default;
				window = -1;
			}
			return clientRect;
		}
	}

	public static class GUILayout
	{
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text) => GUI.Window(id, screenRect, func, text);
		public static void Label(string text) => GUI.Label(new Rect(0, 0, 0, 0), text);
	}
}
