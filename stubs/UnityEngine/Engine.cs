// Stand-in for the Unity engine (not the engine itself): values, time, input, assets, prefs and the application,
// only as far as the game's scripts use them. OpenURL and Quit print what would leave the game for the system.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return new Vector3 (Mathf.Lerp (a.x, b.x, t), Mathf.Lerp (a.y, b.y, t), Mathf.Lerp (a.z, b.z, t)); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color Lerp (Color x, Color y, float t) { return new Color (Mathf.Lerp (x.r, y.r, t), Mathf.Lerp (x.g, y.g, t), Mathf.Lerp (x.b, y.b, t), Mathf.Lerp (x.a, y.a, t)); }
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp (t, 0, 1); }
	}

	// Time advances by a fixed step each frame.
	public static class Time {
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed at a hundredth of a second in this stub, unlike Unity, where it is the length of
		/// the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.01f; } }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input {
		internal static bool down, held, up;
		internal static KeyCode key;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && down; }
		public static bool GetMouseButton (int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && up; }
		public static bool GetKeyDown (KeyCode k) { return key == k; }
	}

	// A 9:16 portrait screen.
	public static class Screen {
		public static bool fullScreen = true;
		/// <summary>
		/// Fixed at 540 by 960 here, while Unity reports the real screen size.
		/// </summary>
		public static int width { get { return 540; } }
		public static int height { get { return 960; } }
	}

	public enum ApplicationInstallMode { Unknown }
	public enum NetworkReachability { NotReachable }
	public enum RuntimePlatform { LinuxPlayer = 13 }

	public static class Application {
		public static bool isPlaying { get; internal set; }
		/// <summary>
		/// Install mode, reachability, platform and version are fixed values here. Unity reports
		/// them from the device and the build.
		/// </summary>
		public static ApplicationInstallMode installMode { get { return ApplicationInstallMode.Unknown; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string version { get { return "1.0"; } }

		public static void OpenURL (string url) { Console.WriteLine ("OpenURL " + url); }

		// The application ends: OnApplicationQuit, then every object goes and the prefs are read anew at the next launch.
		public static void Quit () {
			Console.WriteLine ("Quit");
			Host.Quit ();
			isPlaying = false;
		}
	}

	public class WWW {
		public static string EscapeURL (string s) { return System.Net.WebUtility.UrlEncode (s); }
	}

	// Kept in a small file beside the program, written by Save ().
	public static class PlayerPrefs {
		static readonly string file = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs {
			get {
				return prefs ??= File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1]))
					: new Dictionary<string, int> ();
			}
		}

		public static void SetInt (string key, int value) { Prefs[key] = value; }
		public static int GetInt (string key) { return Prefs.TryGetValue (key, out int value) ? value : 0; }
		public static bool HasKey (string key) { return Prefs.ContainsKey (key); }
		public static void Save () { File.WriteAllLines (file, Prefs.Select (p => p.Key + "=" + p.Value)); }
		public static void DeleteAll () { prefs = new Dictionary<string, int> (); }
		internal static void Forget () { prefs = null; }
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public class Sprite : Object { }
	public class Material : Object { }

	// Reads the Resources folder beside the program: a text asset by its name without extension, sprites in name order.
	public static class Resources {
		static readonly string root = Path.Combine (AppContext.BaseDirectory, "Resources");

		public static T Load<T> (string path) where T : Object {
			string file = Directory.GetFiles (Path.GetDirectoryName (Path.Combine (root, path)), Path.GetFileName (path) + ".*").FirstOrDefault ();
			return file == null ? null : new TextAsset { name = Path.GetFileName (path), text = File.ReadAllText (file) } as T;
		}

		public static T[] LoadAll<T> (string path) where T : Object {
			return Directory.GetFiles (Path.Combine (root, path)).OrderBy (f => f, StringComparer.Ordinal)
				.Select (f => new Sprite { name = Path.GetFileNameWithoutExtension (f) } as T).ToArray ();
		}
	}

	// Orthographic: orthographicSize is half the screen's height in world units.
	public class Camera : Behaviour {
		public float orthographicSize = 5;
		/// <summary>
		/// Any active camera serves here. Unity's main camera is the first enabled one tagged
		/// MainCamera.
		/// </summary>
		public static Camera main { get { return Object.FindObjectOfType<Camera> (); } }

		public Vector3 ScreenToWorldPoint (Vector3 p) {
			float halfWidth = orthographicSize * Screen.width / Screen.height;
			return transform.position + new Vector3 ((p.x / Screen.width * 2 - 1) * halfWidth, (p.y / Screen.height * 2 - 1) * orthographicSize, p.z);
		}
	}

	public class LineRenderer : Component {
		Vector3[] positions = new Vector3[2];
		public Material material;
		public float startWidth, endWidth;

		public void SetWidth (float start, float end) { startWidth = start; endWidth = end; }
		public void SetPosition (int index, Vector3 position) { positions[index] = position; }
		public void SetPositions (Vector3[] newPositions) { positions = newPositions; }
		public Vector3 GetPosition (int index) { return positions[index]; }
	}

	public class SpriteRenderer : Behaviour { }
	public class Collider2D : Behaviour { }

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public class WaitUntil {
		internal readonly Func<bool> predicate;
		public WaitUntil (Func<bool> predicate) { this.predicate = predicate; }
	}

	public class RangeAttribute : Attribute {
		public RangeAttribute (float min, float max) { }
	}

	public class HideInInspector : Attribute { }
}
