using System;
using System.IO;
using System.IO.Compression;
using UnityEngine;

/// <summary>
/// Zips a save folder and unzips it again. The archive holds the folder under the name that
/// GameFilePath.GetMoveFloderPath looks for in UnZip, which MoveFolder then copies back. These
/// run off the main thread, so they touch no scene object; each returns false on failure.
/// </summary>
public class FileCompression
{
	/// <summary>
	/// Zips FolderPath into ZipPath, leaving out the Zip and UnZip work folders and the archive
	/// itself. IsOnlyContent puts the folder's content at the archive's top instead of the folder.
	/// </summary>
	public bool Zip(string FolderPath, string ZipPath, bool IsOnlyContent)
	{
		try
		{
			string Root = Path.GetFullPath(FolderPath).TrimEnd('/', '\\');
			string RootName = IsOnlyContent ? string.Empty : Path.GetFileName(GameFilePath.GetMoveFloderPath()) + "/";
			string ZipFull = Path.GetFullPath(ZipPath);
			string ZipFolder = Path.Combine(Root, "Zip") + Path.DirectorySeparatorChar;
			string UnZipFolder = Path.Combine(Root, "UnZip") + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(Path.GetDirectoryName(ZipFull));
			string TempPath = ZipFull + ".tmp";
			File.Delete(TempPath);
			using (ZipArchive Archive = ZipFile.Open(TempPath, ZipArchiveMode.Create))
			{
				foreach (string FilePath in Directory.GetFiles(Root, "*", SearchOption.AllDirectories))
				{
					if (FilePath.StartsWith(ZipFolder) || FilePath.StartsWith(UnZipFolder) || FilePath == ZipFull || FilePath == TempPath)
					{
						continue;
					}
					string EntryName = RootName + Path.GetRelativePath(Root, FilePath).Replace('\\', '/');
					Archive.CreateEntryFromFile(FilePath, EntryName);
				}
			}
			// The archive is written aside and then put in place, so a failed zip leaves no half file.
			File.Move(TempPath, ZipFull, true);
			return true;
		}
		catch (Exception e)
		{
			Debug.Log("压缩失败：" + e.Message);
			return false;
		}
	}

	/// <summary>
	/// Unzips ZipPath into FolderPath, replacing files of the same name; DeleteZip removes the
	/// archive afterwards.
	/// </summary>
	public bool UnZip(string ZipPath, string FolderPath, bool DeleteZip)
	{
		try
		{
			Directory.CreateDirectory(FolderPath);
			ZipFile.ExtractToDirectory(ZipPath, FolderPath, true);
			if (DeleteZip)
			{
				File.Delete(ZipPath);
			}
			return true;
		}
		catch (Exception e)
		{
			Debug.Log("解压失败：" + e.Message);
			return false;
		}
	}

	/// <summary>
	/// Copies every file under FromPath over ToPath, keeping the sub-folders, then removes FromPath.
	/// </summary>
	public bool MoveFolder(string FromPath, string ToPath)
	{
		try
		{
			if (!Directory.Exists(FromPath))
			{
				return false;
			}
			foreach (string FilePath in Directory.GetFiles(FromPath, "*", SearchOption.AllDirectories))
			{
				string Target = Path.Combine(ToPath, Path.GetRelativePath(FromPath, FilePath));
				Directory.CreateDirectory(Path.GetDirectoryName(Target));
				File.Copy(FilePath, Target, true);
			}
			Directory.Delete(FromPath, true);
			return true;
		}
		catch (Exception e)
		{
			Debug.Log("移动文件失败：" + e.Message);
			return false;
		}
	}
}
