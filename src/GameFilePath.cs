/*
 * Resolves the save-file locations for each platform. Android uses persistentDataPath. iOS uses a
 * Documents folder found by trimming persistentDataPath. Other platforms use the streaming assets
 * path, cached in a static field on first use or on Awake. The Zip, UnZip and move-folder helpers
 * build on these roots and create their folders when missing. Callers use them to place the
 * downloaded archive and the folder it unpacks to.
 */
using UnityEngine;
using System.IO;
using System;



public class GameFilePath : MonoBehaviour
{
	private static string streamingAssetsPath = string.Empty;

	public void Awake()
	{
		GetstreamingAssetsPath();
	}
	
	public static string GetstreamingAssetsPath()
	{
		// The empty string marks the value as not cached yet, so the Unity property is read only
		// once.
		if (streamingAssetsPath == string.Empty)
		{
			streamingAssetsPath = Application.streamingAssetsPath;
		}
		return streamingAssetsPath;
	}
	public static string GetFileParPath()		//获取存储路径前段
	{

		string FileParPath;

		if (Application.platform == RuntimePlatform.Android)
		{
			FileParPath = Application.persistentDataPath;
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// On iOS the last five characters are dropped, then everything from the last '/'
			// onward, and "Documents" is appended. For example, "/a/b/cdefgh" becomes "/a/b/c",
			// then "/a/b", then "/a/b/Documents".
			FileParPath = Application.persistentDataPath.Substring(0, Application.persistentDataPath.Length - 5);
			FileParPath = FileParPath.Substring(0, FileParPath.LastIndexOf('/'));
			FileParPath = Path.Combine(FileParPath, "Documents");
		}
		else
		{
			FileParPath = GetstreamingAssetsPath ();
		}
		return FileParPath;
	}
	
	public static string GetfilePath(string fileName)		//获取存储路径
	{
		string Parpath ;
		
		if (Application.platform == RuntimePlatform.Android)
		{
			Parpath = Application.persistentDataPath;
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Parpath = Application.persistentDataPath.Substring(0, Application.persistentDataPath.Length - 5);
			Parpath = Parpath.Substring(0, Parpath.LastIndexOf('/'));
			Parpath = Path.Combine(Parpath, "Documents");
		}
		else
		{
			Parpath = GetstreamingAssetsPath ();
		}
		
		// Only the first segment of a nested name is created. For example, "Zip/PlayerFile.zip"
		// creates <root>/Zip and returns <root>/Zip/PlayerFile.zip, while "a/b/c" creates only
		// <root>/a.
		if(fileName != null && fileName != string.Empty)
        {
            string[] Fileappath = fileName.Split('/');

            if (Fileappath.Length > 1 && !Directory.Exists(Parpath + "/" + Fileappath[0]))
            {
                Directory.CreateDirectory(Parpath + "/" + Fileappath[0]);
            }
            Parpath = Parpath + "/" + fileName;
		}

		return Parpath;
	}

	/// <summary>
	/// This is the same file that GetZipFloderPath's folder holds, because both resolve "Zip" under
	/// the same root.
	/// </summary>
	public static string GetZipPath()		//获取存储Zip路径
	{
		return GetfilePath("Zip/PlayerFile.zip");
	}
	
	public static string GetUnZipPath()		//获取解压路径
	{
		string Parpath = GetFileParPath() + "/UnZip";
		if(!Directory.Exists(Parpath))
		{
			Directory.CreateDirectory(Parpath);
		}
		return Parpath;
	}
	
	public static string GetZipFloderPath()   //获取Zip存储的文件夹
	{
		string Parpath = GetFileParPath() + "/Zip";
		if(!Directory.Exists(Parpath))
		{
			Directory.CreateDirectory(Parpath);
		}
		return Parpath;
	}
	public static string GetMoveFloderPath()   //获取解压后需要移动的文件夹
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return GetUnZipPath() + "/Documents";
		}
		// On other platforms, the unpacked data sits in a folder named after the last segment of
		// the streaming assets path, inside UnZip.
		string[] Fileappath = GetstreamingAssetsPath().Split('/');		
		return GetUnZipPath() + "/" + Fileappath[Fileappath.Length-1];
	}
}
