// Stand-in for the Unity engine (not Unity's code): time, screen, input, logging, scene loading, saved
// preferences and the asset types. The renderer and the audio device are not rebuilt: GUI draws nothing
// and AudioSource only logs the clip it would play. EngineHost sets what the real engine would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	public static class Debug
	{
		public static bool isDebugBuild { get; internal set; }
		public static void Log(object message) => Console.WriteLine(message);
	}

	public enum RuntimePlatform { LinuxPlayer, tvOS }

	public static class Application
	{
		public static bool isEditor { get; internal set; }
		public static RuntimePlatform platform { get; internal set; }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(int index) => EngineHost.pendingLoad = index;
		public static void LoadLevel(string name) => EngineHost.pendingLoad = EngineHost.SceneIndex(name);
	}

	public enum KeyCode { Return, Escape, LeftArrow, RightArrow, JoystickButton0, JoystickButton15 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly List<Touch> touches = new List<Touch>();
		internal static bool mouseUp;

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
	}

	/// <summary>Kept as key=value lines in the file the host names, written on every change.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string path;

		internal static void Open(string file)
		{
			path = file;
			values.Clear();
			if (!File.Exists(file)) return;
			foreach (var line in File.ReadAllLines(file))
			{
				int eq = line.LastIndexOf('=');
				if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v)) values[line.Substring(0, eq)] = v;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			if (path != null) File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class Texture : Object { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip, float volumeScale) => Debug.Log("Sound: " + clip.name);
	}
}
