// Stand-in for the Unity engine (UnityEngine): Input, Touch, TouchPhase, KeyCode, fed by the Host each frame. Nothing is drawn; see README.
using System.Collections.Generic;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { Escape = 27 }

	public struct Touch {
		public Touch(Vector2 position, Vector2 deltaPosition, TouchPhase phase) {
			this.position = position; this.deltaPosition = deltaPosition; this.phase = phase;
		}
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input {
		// Current frame's state, and what the host queued for the next frame.
		static Vector3 mouse, nextMouse;
		static bool held, wasHeld, nextHeld;
		static Dictionary<string, float> axes = new Dictionary<string, float>(), nextAxes = new Dictionary<string, float>();
		static Touch[] touchList = new Touch[0], nextTouches = new Touch[0];
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();

		internal static void SetMouse(float x, float y) => nextMouse = new Vector3(x, y, 0);
		internal static void SetButton(bool h) => nextHeld = h;
		internal static void SetAxis(string n, float v) => nextAxes[n] = v;
		internal static void SetTouches(Touch[] t) => nextTouches = (Touch[])t.Clone();
		internal static void SetKey(KeyCode k, bool h) { if (h) nextKeys.Add(k); else nextKeys.Remove(k); }
		internal static void Frame() {
			mouse = nextMouse; wasHeld = held; held = nextHeld;
			axes = nextAxes; nextAxes = new Dictionary<string, float>();
			touchList = nextTouches; nextTouches = new Touch[0];
			keys = new HashSet<KeyCode>(nextKeys);
		}
		internal static void Reset() {
			mouse = nextMouse = Vector3.zero; held = wasHeld = nextHeld = false;
			axes.Clear(); nextAxes.Clear(); touchList = nextTouches = new Touch[0]; keys.Clear(); nextKeys.Clear();
		}

		public static Vector3 mousePosition => mouse;
		/// <summary>
		/// Only button 0 is tracked; Unity also reports buttons 1 and 2 (right and middle), which
		/// here always give false.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
		public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static int touchCount => touchList.Length;
		public static Touch[] touches => (Touch[])touchList.Clone();
	}
}
