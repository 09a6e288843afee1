// Stand-in for the Unity 4 input API (Input, KeyCode, Touch, Event for OnGUI), written from what
// src/ calls. Not Unity's code: the host sets the devices' state through the Host* methods.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public float deltaTime;
		public TouchPhase phase;
	}

	public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Used = 12 }

	public class Event
	{
		public static Event current;
		public EventType type;
		public KeyCode keyCode;
		public char character;
		public bool control;
		public int button;
		public Vector2 mousePosition;
		public Vector2 delta;

		public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
		public bool isMouse { get { return type >= EventType.MouseDown && type <= EventType.MouseDrag; } }
		public void Use() { type = EventType.Used; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		static readonly bool[] buttons = new bool[3];
		static readonly bool[] buttonsDown = new bool[3];
		static readonly bool[] buttonsUp = new bool[3];
		static Vector2 mouseDelta;
		internal static readonly List<Event> events = new List<Event>();
		public static Vector3 mousePosition;
		public static Vector3 acceleration = new Vector3(0, 0, -1);
		public static Touch[] touches = new Touch[0];
		public static bool multiTouchEnabled;
		public static Vector2 mouseScrollDelta;

		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool anyKeyDown { get { return down.Count > 0 || buttonsDown.Any(b => b); } }
		public static bool GetMouseButton(int button) { return buttons[button]; }

		/// <summary>
		/// Unity reads these axes from its input settings, where Horizontal and Vertical also take
		/// the WASD keys and ease toward their target value over time; this stub gives the raw -1,
		/// 0 or 1 from the arrow keys only, and an axis name not listed here gives 0 where Unity
		/// throws an ArgumentException.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			switch (axisName)
			{
				case "Horizontal": return (held.Contains(KeyCode.RightArrow) ? 1 : 0) - (held.Contains(KeyCode.LeftArrow) ? 1 : 0);
				case "Vertical": return (held.Contains(KeyCode.UpArrow) ? 1 : 0) - (held.Contains(KeyCode.DownArrow) ? 1 : 0);
				case "Mouse X": return mouseDelta.x * 0.1f;
				case "Mouse Y": return mouseDelta.y * 0.1f;
				case "Mouse ScrollWheel": return mouseScrollDelta.y * 0.1f;
			}
			return 0;
		}


		static Vector2 GuiPoint() { return new Vector2(mousePosition.x, Screen.height - mousePosition.y); }

		public static void HostKey(KeyCode key, bool pressed, bool control)
		{
			if (pressed)
			{
				held.Add(key);
				down.Add(key);
			}
			else
			{
				held.Remove(key);
				up.Add(key);
			}
			events.Add(new Event { type = pressed ? EventType.KeyDown : EventType.KeyUp, keyCode = key, control = control, mousePosition = GuiPoint() });
		}

		public static void HostCharacter(char c)
		{
			events.Add(new Event { type = EventType.KeyDown, character = c, mousePosition = GuiPoint() });
		}

		// Moves the mouse to a point with Unity's screen origin (bottom left).
		public static void HostMouseMove(Vector2 position)
		{
			mouseDelta += new Vector2(position.x - mousePosition.x, position.y - mousePosition.y);
			mousePosition = new Vector3(position.x, position.y, 0);
			events.Add(new Event { type = buttons[0] ? EventType.MouseDrag : EventType.MouseMove, mousePosition = GuiPoint() });
		}

		public static void HostMouseButton(int button, bool pressed)
		{
			buttons[button] = pressed;
			if (pressed)
				buttonsDown[button] = true;
			else
				buttonsUp[button] = true;
			events.Add(new Event { type = pressed ? EventType.MouseDown : EventType.MouseUp, button = button, mousePosition = GuiPoint() });
		}

		public static void HostScroll(Vector2 delta)
		{
			mouseScrollDelta += delta;
			events.Add(new Event { type = EventType.ScrollWheel, delta = delta, mousePosition = GuiPoint() });
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			for (int i = 0; i < 3; i++)
				buttonsDown[i] = buttonsUp[i] = false;
			mouseDelta = Vector2.zero;
			mouseScrollDelta = Vector2.zero;
			events.Clear();
			for (int i = 0; i < touches.Length; i++)
			{
				if (touches[i].phase == TouchPhase.Began || touches[i].phase == TouchPhase.Moved)
					touches[i].phase = TouchPhase.Stationary;
			}
			touches = touches.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled).ToArray();
		}

		// A finger down at a point (Unity's screen origin), or moved there if it is down already. The
		// first finger moves mousePosition too, as Unity simulates the mouse with touches.
		public static void HostTouch(int fingerId, Vector2 position)
		{
			if (fingerId == 0)
				mousePosition = new Vector3(position.x, position.y, 0);
			var list = touches.ToList();
			int i = list.FindIndex(t => t.fingerId == fingerId);
			if (i < 0)
				list.Add(new Touch { fingerId = fingerId, position = position, phase = TouchPhase.Began, deltaTime = Time.unscaledDeltaTime });
			else
				list[i] = new Touch { fingerId = fingerId, position = position, phase = TouchPhase.Moved, deltaTime = Time.unscaledDeltaTime };
			touches = list.ToArray();
		}

		public static void HostUntouch(int fingerId)
		{
			for (int i = 0; i < touches.Length; i++)
				if (touches[i].fingerId == fingerId)
					touches[i].phase = TouchPhase.Ended;
		}

		internal static void Reset()
		{
			held.Clear();
			EndFrame();
			touches = new Touch[0];
			for (int i = 0; i < 3; i++)
				buttons[i] = false;
			acceleration = new Vector3(0, 0, -1);
		}
	}
}
