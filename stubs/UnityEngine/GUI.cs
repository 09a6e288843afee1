// Stand-in for Unity 4's immediate-mode GUI (GUI, GUIStyle, GUIContent, GUISkin, GUIUtility,
// TextEditor, Font, Texture), written from what src/ calls. Not Unity's code. Nothing is drawn:
// each draw of the Repaint pass is recorded with its screen rect, so the host can print the screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Texture : Object
	{
		public int width = 64;
		public int height = 64;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Font : Object
	{
		public int fontSize = 16;
	}

	public class GUIContent
	{
		public string text = string.Empty;
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;
		public bool wordWrap;

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			font = other.font;
			fontSize = other.fontSize;
			normal.textColor = other.normal.textColor;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
		}

		public static GUIStyle none { get { return new GUIStyle(); } }

		// A missing font measures with a default size, as Unity falls back to its own font.
		public Vector2 CalcSize(GUIContent content)
		{
			// Estimates size as 0.6 of the font size per character of the longest line and 1.2 per
			// line: 10 characters at 16 give 96 by 19.2. Unity measures the font's glyphs.
			int size = fontSize > 0 ? fontSize : font != null ? font.fontSize : 16;
			var lines = (content.text ?? string.Empty).Split('\n');
			return new Vector2(lines.Max(l => l.Length) * size * 0.6f, lines.Length * size * 1.2f);
		}
	}

	public class GUISettings
	{
		public float cursorFlashSpeed;
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUISettings settings = new GUISettings();
		public GUIStyle label = new GUIStyle();
		public GUIStyle button = new GUIStyle();
		public GUIStyle box = new GUIStyle();
		public GUIStyle textArea = new GUIStyle();
	}

	public class TextEditor
	{
		public string content = string.Empty;
		public int pos;
		/// <summary>
		/// The cursor always goes to the end of the text and the position is ignored; Unity puts it
		/// at the given point.
		/// </summary>
		public void MoveCursorToPosition(Vector2 position) { pos = content.Length; }
	}

	public static class GUIUtility
	{
		static readonly Dictionary<string, object> states = new Dictionary<string, object>();
		public static int keyboardControl;

		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			var pivot = new Vector3(pivotPoint.x, pivotPoint.y, 0);
			GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.Euler(0, 0, angle), Vector3.one)
				* Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
		}

		public static object GetStateObject(Type t, int controlID)
		{
			string key = t.FullName + controlID;
			if (!states.TryGetValue(key, out var state))
				states[key] = state = Activator.CreateInstance(t);
			return state;
		}
	}

	public static class GUI
	{
		// One recorded draw of the Repaint pass.
		public class Draw
		{
			public string kind;
			public Rect rect;
			public string text;
			public override string ToString()
			{
				if (kind == "fade")
					return "fade " + text;
				string r = Mathf.RoundToInt(rect.x) + " " + Mathf.RoundToInt(rect.y) + " " + Mathf.RoundToInt(rect.width) + " " + Mathf.RoundToInt(rect.height);
				return kind + " " + r + (text == null ? string.Empty : " " + text.Replace("\n", "\\n"));
			}
		}

		public static List<Draw> screen = new List<Draw>();
		static List<Draw> drawing = new List<Draw>();
		struct Group
		{
			public Rect clip;
			public Vector2 offset;
		}
		static readonly Stack<Group> groups = new Stack<Group>();
		static string nextControlName;
		static string focusedControl;
		public static Color color = Color.white;
		public static Color contentColor = Color.white;
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin = new GUISkin();
		public static bool enabled = true;

		static Event current { get { return Event.current; } }
		static bool repainting { get { return current != null && current.type == EventType.Repaint; } }

		// Runs OnGUI once for each input event of the frame, then once to draw (recorded).
		internal static void RunEvents()
		{
			foreach (var e in Input.events.ToList())
				RunPass(e);
			drawing = new List<Draw>();
			RunPass(new Event { type = EventType.Repaint, mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) });
			screen = drawing;
		}

		static void RunPass(Event e)
		{
			Event.current = e;
			foreach (var b in Host.Live())
			{
				if (!b.started || b.destroyed || !b.gameObject.activeInHierarchy)
					continue;
				matrix = Matrix4x4.identity;
				groups.Clear();
				color = contentColor = Color.white;
				Host.Call(b, "OnGUI");
			}
			Event.current = null;
		}

		static Vector2 Offset() { return groups.Count == 0 ? Vector2.zero : groups.Peek().offset; }

		static Rect ToScreen(Rect r)
		{
			var o = Offset();
			var a = matrix.MultiplyPoint(new Vector3(r.x + o.x, r.y + o.y, 0));
			var b = matrix.MultiplyPoint(new Vector3(r.xMax + o.x, r.yMax + o.y, 0));
			var c = matrix.MultiplyPoint(new Vector3(r.x + o.x, r.yMax + o.y, 0));
			var d = matrix.MultiplyPoint(new Vector3(r.xMax + o.x, r.y + o.y, 0));
			float x0 = Mathf.Min(Mathf.Min(a.x, b.x), Mathf.Min(c.x, d.x)), x1 = Mathf.Max(Mathf.Max(a.x, b.x), Mathf.Max(c.x, d.x));
			float y0 = Mathf.Min(Mathf.Min(a.y, b.y), Mathf.Min(c.y, d.y)), y1 = Mathf.Max(Mathf.Max(a.y, b.y), Mathf.Max(c.y, d.y));
			return new Rect(x0, y0, x1 - x0, y1 - y0);
		}

		// Nothing is recorded that lies wholly outside the groups and scroll views that hold it.
		static bool Clipped(Rect r)
		{
			var o = Offset();
			var a = new Rect(r.x + o.x, r.y + o.y, r.width, r.height);
			foreach (var g in groups)
				if (a.x >= g.clip.xMax || a.xMax <= g.clip.x || a.y >= g.clip.yMax || a.yMax <= g.clip.y)
					return true;
			return false;
		}

		static void Record(string kind, Rect rect, string text)
		{
			if (!repainting || color.a <= 0.01f || Clipped(rect))
				return;
			drawing.Add(new Draw { kind = kind, rect = ToScreen(rect), text = text });
		}

		// Lets a stand-in outside the GUI (iTween's camera fade) add a line to the recorded screen.
		public static void RecordFade(float alpha)
		{
			if (repainting)
				drawing.Add(new Draw { kind = "fade", text = alpha.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) });
		}

		// The mouse in the current group's coordinates, through the inverse of the GUI matrix.
		static bool MouseIn(Rect r)
		{
			var p = matrix.inverse.MultiplyPoint(new Vector3(current.mousePosition.x, current.mousePosition.y, 0));
			var o = Offset();
			return r.Contains(new Vector2(p.x - o.x, p.y - o.y));
		}

		public static void Label(Rect position, string text) { Record("label", position, text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text); }
		public static void Label(Rect position, GUIContent content) { Record("label", position, content.text); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Record("label", position, content.text); }
		public static void Label(Rect position, Texture image) { DrawTexture(position, image); }

		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image, scaleMode, true); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
		{
			if (image)
				Record("texture", position, image.name);
		}

		public static void Box(Rect position, string text) { Record("box", position, string.IsNullOrEmpty(text) ? null : text); }

		public static bool Button(Rect position, string text) { return Button(position, text, skin.button); }
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("button", position, text);
			// Fires on any MouseUp over the rect; Unity's button also needs the press to have
			// started on it.
			if (current != null && current.type == EventType.MouseUp && enabled && MouseIn(position))
			{
				current.Use();
				return true;
			}
			return false;
		}
		public static bool Button(Rect position, Texture image) { return Button(position, image ? image.name : string.Empty); }

		public static void SetNextControlName(string name) { nextControlName = name; }
		public static void FocusControl(string name) { focusedControl = name; }

		public static string TextArea(Rect position, string text, int maxLength) { return TextArea(position, text, maxLength, skin.textArea); }
		public static string TextArea(Rect position, string text, int maxLength, GUIStyle style)
		{
			// Only the control named by FocusControl takes keys, one character or Backspace per
			// KeyDown up to maxLength; style is ignored. Unity's text area also handles the mouse,
			// arrow keys and selection.
			bool focused = nextControlName != null && nextControlName == focusedControl;
			nextControlName = null;
			if (focused && current != null && current.type == EventType.KeyDown && !current.control)
			{
				if (current.keyCode == KeyCode.Backspace && text.Length > 0)
					text = text.Substring(0, text.Length - 1);
				else if (current.character != 0 && text.Length < maxLength)
					text += current.character;
				current.Use();
			}
			Record("textarea", position, text);
			return text;
		}

		public static void BeginGroup(Rect position) { BeginClip(position, new Vector2(position.x, position.y)); }

		static void BeginClip(Rect position, Vector2 offset)
		{
			var o = Offset();
			groups.Push(new Group { clip = new Rect(position.x + o.x, position.y + o.y, position.width, position.height), offset = offset + o });
		}
		public static void EndGroup() { groups.Pop(); }

		/// <summary>
		/// Returns scrollPosition unchanged; Unity draws scrollbars and returns the position they,
		/// or the mouse wheel, set.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			BeginClip(position, new Vector2(position.x - scrollPosition.x, position.y - scrollPosition.y));
			return scrollPosition;
		}

		public static void EndScrollView() { groups.Pop(); }
	}
}
