// Stand-in for Unity's UnityEngine.Input and Screen: the host or a test sets the mouse, keys, axes and
// touches for the next frame (EngineHost runs it); OnMouseDown and OnMouseUp go to the object whose
// collider is under the mouse.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum KeyCode {
		None = 0, Space = 32, Escape = 27, Pause = 19,
		Alpha1 = 49, Alpha2 = 50, Alpha3 = 51,
		A = 97, D = 100, F = 102, M = 109, S = 115,
		Menu = 319
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input {
		static Vector3 nextMouse, mouse;
		static bool nextButton, button, wasButton;
		static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>(), previousKeys = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> nextAxes = new Dictionary<string, float>(), axes = new Dictionary<string, float>();
		static Touch[] nextTouches = new Touch[0], currentTouches = new Touch[0];
		static GameObject mouseDownTarget;

		/// <summary>For the host and tests: the mouse as it will be in the next frame.</summary>
		public static void SetMouse(Vector3 screenPosition, bool leftButtonHeld) { nextMouse = screenPosition; nextButton = leftButtonHeld; }
		/// <summary>For the host and tests: a key held (or released) from the next frame on.</summary>
		public static void SetKey(KeyCode key, bool held) { if (held) nextKeys.Add(key); else nextKeys.Remove(key); }
		/// <summary>For the host and tests: an axis value (e.g. "Horizontal") from the next frame on.</summary>
		public static void SetAxis(string axis, float value) { nextAxes[axis] = value; }
		/// <summary>For the host and tests: the touches of the next frame.</summary>
		public static void SetTouches(params Touch[] touches) { nextTouches = touches; }

		internal static void BeginFrame() {
			mouse = nextMouse;
			wasButton = button;
			button = nextButton;
			previousKeys.Clear(); previousKeys.UnionWith(keys);
			keys.Clear(); keys.UnionWith(nextKeys);
			axes.Clear(); foreach (var a in nextAxes) axes[a.Key] = a.Value;
			currentTouches = nextTouches;
		}

		internal static void Reset() {
			nextMouse = mouse = Vector3.zero;
			nextButton = button = wasButton = false;
			nextKeys.Clear(); keys.Clear(); previousKeys.Clear(); nextAxes.Clear(); axes.Clear();
			nextTouches = currentTouches = new Touch[0];
			mouseDownTarget = null;
		}

		public static Vector3 mousePosition => mouse;
		public static bool GetMouseButton(int b) => b == 0 && button;
		public static bool GetMouseButtonDown(int b) => b == 0 && button && !wasButton;
		public static bool GetMouseButtonUp(int b) => b == 0 && !button && wasButton;
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !previousKeys.Contains(key);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
		public static int touchCount => currentTouches.Length;
		public static Touch[] touches => (Touch[])currentTouches.Clone();

		/// <summary>OnMouseDown to the object under the mouse as the button goes down, OnMouseUp to it as it goes up.</summary>
		internal static void SendMouseMessages() {
			if (GetMouseButtonDown(0)) {
				mouseDownTarget = null;
				Camera cam = Camera.main;
				if (cam == null) return;
				Vector3 p = cam.ScreenToWorldPoint(mouse);
				Collider2D hit = Physics2D.Colliders()
					.Where(c => c.gameObject.layer != 2 && c.bounds.Contains(new Vector3(p.x, p.y, c.bounds.center.z)))
					.OrderBy(c => c.transform.position.z).FirstOrDefault();
				if (hit != null) {
					mouseDownTarget = hit.gameObject;
					EngineHost.SendMessageTo(hit.gameObject, "OnMouseDown", null);
				}
			} else if (GetMouseButtonUp(0) && mouseDownTarget != null) {
				if (mouseDownTarget) EngineHost.SendMessageTo(mouseDownTarget, "OnMouseUp", null);
				mouseDownTarget = null;
			}
		}
	}

	public static class Screen {
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}
}
