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
		private static int s_HeldFrames;

		public static Vector3 mousePosition { get; internal set; }

		public static Vector3 acceleration
		{
			get { return Vector3.zero; }
		}

		// The device's finger is down while the pointer is held.
		public static int touchCount
		{
			get { return s_Held.Contains(KeyCode.Mouse0) ? 1 : 0; }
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
			Hold(key, 1);
		}

		// A queued press that stays held for that many frames before it goes up.
		internal static void Hold(KeyCode key, int frames)
		{
			s_Queued.Add(key);
			s_HeldFrames = frames;
		}

		internal static void NextFrame()
		{
			s_Down.Clear();
			s_Up.Clear();
			if (s_Held.Count > 0 && s_HeldFrames > 1)
			{
				s_HeldFrames--;
			}
			else
			{
				s_Up.AddRange(s_Held);
				s_Held.Clear();
			}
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
			s_HeldFrames = 0;
			mousePosition = Vector3.zero;
		}
	}
}
