// Stand-in for Unity's immediate-mode GUI: nothing is drawn, each OnGUI pass collects its texts as Engine.screen,
// and a button returns true in the pass after the host queued a click on its text.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public Font font;
		public int fontSize;
	}

	public class GUISkin
	{
		public GUIStyle box = new GUIStyle ();
		public GUIStyle button = new GUIStyle ();
	}

	public class GUILayoutOption
	{
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin ();
		public static Color color = Color.white;
		// The host's click for the next pass, by the button's text.
		public static string click;
		static string clicking;
		static List<string> drawn = new List<string> ();

		internal static void BeginPass ()
		{
			clicking = click;
			click = null;
			color = Color.white;
			drawn = new List<string> ();
		}

		internal static void EndPass ()
		{
			if (clicking != null) Engine.Log ("No button " + clicking + " to click");
			Engine.screen = drawn;
		}

		internal static bool Button (string text)
		{
			drawn.Add ("[" + text + "]");
			if (text != clicking) return false;
			clicking = null;
			return true;
		}

		internal static void Show (string text) { drawn.Add (text); }

		public static bool Button (Rect position, string text) { return Button (text); }
		public static void Label (Rect position, string text, GUIStyle style) { Show (text); }
		public static void DrawTexture (Rect position, Texture image) { Show ("fade " + color.a.ToString ("0.0")); }
	}

	public static class GUILayout
	{
		public static void BeginArea (Rect screenRect) { }
		public static void EndArea () { }
		public static void Box (string text) { GUI.Show ("== " + text + " =="); }
		public static void Label (string text) { GUI.Show (text); }
		public static bool Button (string text, params GUILayoutOption[] options) { return GUI.Button (text); }
		public static GUILayoutOption Height (float height) { return new GUILayoutOption (); }
	}
}
