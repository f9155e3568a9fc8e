// Stand-in for the rest of Unity's runtime (UnityEngine): time, input, application and level
// loads, screen, prefs, sound, rendering blanks, cameras, the log and coroutine yields.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>30 frames a second; deltaTime and time follow timeScale, realtimeSinceStartup does not.</summary>
	public static class Time
	{
		public static float timeScale = 1;
		public static float time;
		public static float realtimeSinceStartup;
		public static float deltaTime { get { return timeScale / 30f; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
	}

	public enum KeyCode { Escape, X, LeftArrow, RightArrow }

	public static class Input
	{
		/// <summary>The device tilt, set by the host.</summary>
		public static Vector3 acceleration;

		public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseDown; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>At the end of the frame every object not kept is destroyed and the scene is built.</summary>
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }

		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.LoadAdditive(name); }

		public static void OpenURL(string url) { Engine.Print("url " + url); }

		public static void Quit()
		{
			Engine.Print("quit");
			Engine.quit = true;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	/// <summary>Kept in memory for the process.</summary>
	public static class PlayerPrefs
	{
		static SortedDictionary<string, object> prefs = new SortedDictionary<string, object>(System.StringComparer.Ordinal);

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }

		/// <summary>Every saved key and value, one a line, for the host.</summary>
		public static IEnumerable<string> Lines()
		{
			foreach (KeyValuePair<string, object> pref in prefs)
				yield return pref.Key + " " + System.Convert.ToString(pref.Value, CultureInfo.InvariantCulture);
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		[System.NonSerialized] public bool isPlaying;

		/// <summary>Prints "play CLIP" when the source is enabled and audible.</summary>
		public void Play()
		{
			if (!enabled || volume <= 0 || clip == null || !gameObject.activeInHierarchy) return;
			isPlaying = true;
			Engine.Print("play " + clip.name);
		}

		public void Stop() { isPlaying = false; }
	}

	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;

		public Material() { name = "Material"; }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
		}
	}

	/// <summary>Each renderer has its own material.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					Camera cam = go.scene != null && go.tag == "MainCamera" && go.activeInHierarchy ? go.GetComponent<Camera>() : null;
					if (cam && cam.enabled) return cam;
				}
				return null;
			}
		}

		/// <summary>A plain orthographic projection onto the screen, z being the depth.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3((d.x / (2 * orthographicSize * aspect) + 0.5f) * Screen.width, (d.y / (2 * orthographicSize) + 0.5f) * Screen.height, d.z);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public class AsyncOperation
	{
		public bool isDone;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine
	{
		internal bool done;
	}
}

// Unity's UI namespace: imported by a script that uses none of its types, so it holds only a
// placeholder that makes the namespace exist.
namespace UnityEngine.UI
{
	static class Placeholder { }
}
