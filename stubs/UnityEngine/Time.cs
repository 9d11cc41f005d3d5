// Stand-in for the Unity engine's Time: a simulated clock; each frame lasts 1/Application.targetFrameRate s.
namespace UnityEngine
{
	public static class Time
	{
		private static float s_TimeScale = 1f;

		private static double s_Time;

		public static float time
		{
			get { return (float)s_Time; }
		}

		public static float deltaTime { get; private set; }

		internal static int frameCount { get; private set; }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		internal static void Advance()
		{
			// An unset targetFrameRate, such as Unity's default of -1, gives a fixed 1/30 s frame.
			int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
			deltaTime = s_TimeScale / rate;
			s_Time += s_TimeScale / (double)rate;
			frameCount++;
		}

		internal static void Reset()
		{
			s_Time = 0.0;
			deltaTime = 0f;
			frameCount = 0;
			s_TimeScale = 1f;
		}
	}
}
