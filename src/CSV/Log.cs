namespace CSV
{
	/// <summary>
	/// The table records' log: a format string and its arguments, written through the engine's Debug.
	/// </summary>
	public class Log
	{
		public static void Error(string format, params object[] args)
		{
			UnityEngine.Debug.LogError(string.Format(format, args));
		}
	}
} // namespace CSV
