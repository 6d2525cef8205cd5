// A stand-in for the Unity engine: the input device, written from the game's calls. The host sets
// touches, axes, buttons, keys and the mouse for each frame (Host.SetTouches, SetAxis, ...). Touches fall
// on the screen only, and the first one drives the mouse, as on a phone. Which key and mouse button make
// a named button is the host's input setting (Host.SetButtonInput).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, LeftShift = 304, LeftControl = 306 }

	public struct Touch
	{
		public Touch(int fingerId, Vector2 position, TouchPhase phase) { this.fingerId = fingerId; this.position = position; this.phase = phase; }
		public int fingerId { get; private set; }
		public Vector2 position { get; private set; }
		public TouchPhase phase { get; private set; }
	}

	public static class Input
	{
		internal static Touch[] current = new Touch[0];
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<string> buttons = new HashSet<string>(), lastButtons = new HashSet<string>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		internal static bool mouse, lastMouse;
		internal static Vector3 mouseAt;
		// The input settings: a named button's key and mouse button (-1 for none).
		internal static readonly Dictionary<string, KeyValuePair<KeyCode, int>> settings = new Dictionary<string, KeyValuePair<KeyCode, int>>();

		public static Touch[] touches { get { return current.ToArray(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }

		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static bool GetButton(string buttonName) { return Pressed(buttonName, buttons, keys, mouse); }
		public static bool GetButtonDown(string buttonName) { return GetButton(buttonName) && !Pressed(buttonName, lastButtons, lastKeys, lastMouse); }
		public static bool GetButtonUp(string buttonName) { return !GetButton(buttonName) && Pressed(buttonName, lastButtons, lastKeys, lastMouse); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouse && !lastMouse; }
		internal static Vector3 mousePosition { get { return mouseAt; } }

		// A button is down when the host holds it, or its key or mouse button is down.
		static bool Pressed(string name, HashSet<string> down, HashSet<KeyCode> keysDown, bool mouseDown)
		{
			KeyValuePair<KeyCode, int> s;
			return down.Contains(name) || (settings.TryGetValue(name, out s) && (keysDown.Contains(s.Key) || (s.Value == 0 && mouseDown)));
		}
	}
}
