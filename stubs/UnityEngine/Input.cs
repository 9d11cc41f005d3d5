// Stand-in for the Unity engine's Input: keys and the pointer, fed by the host (see Host).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
		Mouse0 = 323,
		Mouse1 = 324
	}

	public static class Input
	{
		private static readonly List<KeyCode> s_Queued = new List<KeyCode>();
		private static readonly List<KeyCode> s_Down = new List<KeyCode>();
		private static readonly List<KeyCode> s_Up = new List<KeyCode>();
		private static readonly List<KeyCode> s_Held = new List<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }

		public static Vector3 acceleration
		{
			get { return Vector3.zero; }
		}

		public static int touchCount
		{
			get { return 0; }
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return s_Up.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return s_Down.Contains(KeyCode.Mouse0 + button);
		}

		// A queued press goes down in the next frame and up in the frame after it.
		internal static void Press(KeyCode key)
		{
			s_Queued.Add(key);
		}

		internal static void NextFrame()
		{
			s_Down.Clear();
			s_Up.Clear();
			s_Up.AddRange(s_Held);
			s_Held.Clear();
			s_Down.AddRange(s_Queued);
			s_Held.AddRange(s_Queued);
			s_Queued.Clear();
		}

		internal static void Reset()
		{
			s_Queued.Clear();
			s_Down.Clear();
			s_Up.Clear();
			s_Held.Clear();
			mousePosition = Vector3.zero;
		}
	}
}
