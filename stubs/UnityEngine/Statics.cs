// Stand-in for the Unity engine's static services (UnityEngine): time, input, physics queries, saved
// preferences, the application and the log. No video, drawing or network: those return at once.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>deltaTime is the frame's time times timeScale; WaitForSeconds counts the same scaled time.</summary>
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		internal static double exactTime;
		internal static double realTime;
		public static float realtimeSinceStartup { get { return (float)realTime; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	/// <summary>The touch screen of this frame, set by the host before each frame.</summary>
	public static class Input
	{
		static Touch[] touches = new Touch[0];
		static bool mouseHeld, mouseDown;
		static string keyDown;
		public static Vector3 mousePosition { get; private set; }

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown(string name) { return keyDown == name; }

		/// <summary>Host side: one finger (or none) and the key pressed in the next frame.</summary>
		public static void SetFrame(Touch? finger, string key)
		{
			touches = finger.HasValue ? new Touch[] { finger.Value } : new Touch[0];
			mouseHeld = finger.HasValue && finger.Value.phase != TouchPhase.Ended;
			mouseDown = finger.HasValue && finger.Value.phase == TouchPhase.Began;
			if(finger.HasValue) mousePosition = finger.Value.position;
			keyDown = key;
		}
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 540;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>A setting of this machine: reachable unless the host says otherwise.</summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName { get; internal set; }

		/// <summary>The scene loads at the end of the frame, so the caller's next lines still run.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		public static void Quit()
		{
			PlayerPrefs.Save();
			Engine.quit = true;
		}
	}

	/// <summary>Ints kept in memory, written to one file on Save and read back when the host opens it.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string path;

		public static void Open(string file)
		{
			path = file;
			values.Clear();
			if(!File.Exists(file)) return;
			foreach(string line in File.ReadAllLines(file))
			{
				int eq = line.LastIndexOf('=');
				if(eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
			}
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			if(path == null) return;
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, int> kv in values) lines.Add(kv.Key + "=" + kv.Value);
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllLines(path, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) {}
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) {}
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public static class Handheld
	{
		/// <summary>There is no video device: the movie "plays" and returns at once.</summary>
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Debug.Log("Movie: " + path);
		}
	}

	/// <summary>Queries against the active, enabled colliders of the scene, each taken as a sphere of its radius.</summary>
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Cast(ray.origin, 0, ray.direction, out hitInfo, float.PositiveInfinity, ~(1 << 2));
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Cast(origin, radius, direction.normalized, out hitInfo, distance, layerMask);
		}

		/// <summary>A collider the cast starts inside is not hit, as in Unity.</summary>
		static bool Cast(Vector3 origin, float radius, Vector3 dir, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			foreach(Collider c in Engine.ActiveColliders())
			{
				if((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float r = c.radius + radius;
				Vector3 oc = c.transform.position - origin;
				if(oc.magnitude <= r) continue;
				float along = Vector3.Dot(oc, dir);
				float d2 = Vector3.Dot(oc, oc) - along * along;
				if(along <= 0 || d2 > r * r) continue;
				float t = along - (float)Math.Sqrt(r * r - d2);
				if(t > best) continue;
				best = t;
				hitInfo = new RaycastHit { collider = c };
			}
			return hitInfo.collider != null;
		}
	}
}
