// Stand-in for the Unity engine: immediate-mode GUI. Each OnGUI pass is recorded for the host, which
// presses buttons by label and types into text fields by style name (the typed text is taken once, as a keystroke).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyle
	{
		public string name = "";
		public TextAnchor alignment;
	}

	public class GUISkin
	{
		public GUIStyle textField = new GUIStyle { name = "textfield" };
	}

	public static class GUI
	{
		public sealed class Entry
		{
			public string kind, text, field;
			public override string ToString() { return kind + (field == null ? "" : " " + field) + ": " + text; }
		}

		static List<Entry> frame = new List<Entry>();
		static readonly List<string> presses = new List<string>();
		static readonly Dictionary<string, string> typed = new Dictionary<string, string>();

		public static GUISkin skin { get; private set; } = new GUISkin();

		public static bool Button(Rect position, string text)
		{
			frame.Add(new Entry { kind = "Button", text = text });
			return presses.Remove(text);
		}
		public static void Label(Rect position, string text) { frame.Add(new Entry { kind = "Label", text = text }); }
		public static string TextField(Rect position, string text) { return TextField(position, text, -1); }
		public static string TextField(Rect position, string text, int maxLength)
		{
			string field = skin.textField.name, t;
			if (typed.TryGetValue(field, out t)) typed.Remove(field); else t = text;
			if (maxLength >= 0 && t != null && t.Length > maxLength) t = t.Substring(0, maxLength);
			frame.Add(new Entry { kind = "TextField", text = t, field = field });
			return t;
		}

		// Host side: the entries of the latest OnGUI pass, a new pass, a button press, typed text.
		public static IReadOnlyList<Entry> LastFrame { get { return frame; } }
		public static void BeginFrame() { frame = new List<Entry>(); }
		public static void Press(string label) { presses.Add(label); }
		public static void Type(string field, string text) { typed[field] = text; }
		internal static void Reset() { frame = new List<Entry>(); presses.Clear(); typed.Clear(); skin = new GUISkin(); }
	}
}
