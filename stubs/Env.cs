// Engine stand-in: the device and settings side. Input is held by the host (keys, mouse buttons,
// axes, pointer); screen, application, preferences, quality and cursor keep what is set.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, A, C, D, S, W, Alpha1, Alpha2, Alpha3, UpArrow, DownArrow, LeftArrow, RightArrow, LeftShift, RightShift, Tab, F8 }

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		// "w" and KeyCode.W are one key; "1" is Alpha1.
		static string Key(string name) => name.Length == 1 && char.IsDigit(name[0]) ? "Alpha" + name : name.ToUpperInvariant();
		static string Key(KeyCode key) => key.ToString().ToUpperInvariant();
		static string Button(int button) => "MOUSE" + button;

		public static Vector3 mousePosition { get; set; }

		public static bool GetKey(string name) => held.Contains(Key(name));
		public static bool GetKey(KeyCode key) => held.Contains(Key(key));
		public static bool GetKeyDown(KeyCode key) => down.Contains(Key(key));
		public static bool GetMouseButton(int button) => held.Contains(Button(button));
		public static bool GetMouseButtonDown(int button) => down.Contains(Button(button));
		/// <summary>
		/// An axis that was never set reads 0 here; Unity raises an error for an axis name that is
		/// not set up.
		/// </summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;

		/// <summary>Host calls: press or release a key or mouse button, set an axis.</summary>
		public static void SetKey(KeyCode key, bool pressed) => Set(Key(key), pressed);
		public static void SetKey(string name, bool pressed) => Set(Key(name), pressed);
		public static void SetMouseButton(int button, bool pressed) => Set(Button(button), pressed);
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		static void Set(string key, bool pressed)
		{
			if (pressed && held.Add(key)) down.Add(key);
			if (!pressed) held.Remove(key);
		}

		internal static void EndFrame() => down.Clear();

		internal static void Reset()
		{
			held.Clear();
			down.Clear();
			axes.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen { get; private set; }

		/// <summary>
		/// The size changes at once here, while Unity applies a resolution change only when the
		/// current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsPlayer = 2, WindowsEditor = 7, LinuxPlayer = 13 }

	public static class Application
	{
		internal static string levelToLoad;

		/// <summary>A player unless the host sets an editor.</summary>
		public static RuntimePlatform platform { get; set; }
		public static string loadedLevelName { get; private set; }
		public static int targetFrameRate { get; set; }

		// The scene is cleared at the end of the frame.
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			levelToLoad = name;
		}

		/// <summary>Host call: the level the engine has loaded.</summary>
		public static void SetLoadedLevel(string name) { loadedLevelName = name; }

		internal static void Reset()
		{
			platform = RuntimePlatform.LinuxPlayer;
			loadedLevelName = "";
			levelToLoad = null;
			targetFrameRate = -1;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory here, while Unity writes PlayerPrefs to disk.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0;
		public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() => values.Clear();
	}

	public static class QualitySettings
	{
		static int level;
		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() => level;
	}

	public enum CursorLockMode { None, Locked }

	public static class Cursor
	{
		public static CursorLockMode lockState { get; set; }
	}
}
