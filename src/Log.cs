using UnityEngine;

/// <summary>
/// The game's log, written through the engine's Debug.
/// </summary>
public class Log
{
	public static void Info(string message)
	{
		Debug.Log(message);
	}

	public static void Error(string message)
	{
		Debug.LogError(message);
	}
}
