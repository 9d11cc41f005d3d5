// Stand-in for the Unity engine's Application: the game runs as on an Android device.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum SystemLanguage
	{
		English = 10,
		ChineseSimplified = 40,
		ChineseTraditional = 41
	}

	public static class Application
	{
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		/// <summary>The "APK": the Assets folder under the working directory.</summary>
		public static string dataPath
		{
			get { return Path.Combine(Directory.GetCurrentDirectory(), "Assets"); }
		}

		public static string streamingAssetsPath
		{
			get { return "jar:file://" + dataPath + "!/assets"; }
		}

		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(Host.PersistentDataPath);
				return Host.PersistentDataPath;
			}
		}

		/// <summary>
		/// Starts at 30 here; Unity starts it at -1, the platform's default rate.
		/// </summary>
		public static int targetFrameRate { get; set; } = 30;

		public static NetworkReachability internetReachability
		{
			get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static SystemLanguage systemLanguage
		{
			get { return Host.Language; }
		}

		/// <summary>
		/// Only logs the address, while Unity's Application.OpenURL opens it on the device.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}

		// The run ends at the end of this frame, after OnApplicationQuit.
		public static void Quit()
		{
			World.QuitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1024;

		public static int height { get; internal set; } = 768;
	}

	public static class SystemInfo
	{
		public static string deviceModel
		{
			get { return "Stand-in Android device"; }
		}
	}
}
