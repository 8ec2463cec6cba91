// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout): nothing is drawn; a button answers true
// when the host or a test pressed the button with that text (GUI.Press) before the frame's OnGUI.
using System.Collections.Generic;

namespace UnityEngine {
	public static class GUI {
		static readonly HashSet<string> pressed = new HashSet<string>();

		/// <summary>For the host and tests: the button with this text is clicked at the next OnGUI.</summary>
		public static void Press(string text) { pressed.Add(text); }
		internal static bool TakePress(string text) => pressed.Remove(text);

		public static bool Button(Rect position, string text) => TakePress(text);
		public static void Box(Rect position, string text) { }
	}

	public sealed class GUILayoutOption { }

	public static class GUILayout {
		public static bool Button(string text, params GUILayoutOption[] options) => GUI.TakePress(text);
		public static GUILayoutOption Height(float height) => new GUILayoutOption();
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
	}
}
