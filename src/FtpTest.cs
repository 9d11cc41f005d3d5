/*
 * Moves the player save archive (PlayerFile.zip) to and from an FTP server, under
 * /Survivor2/<pathName>/<menuName>/ on a host read from FTP_SERVER, with a fixed default when that
 * variable is unset. UpText checks whether the target folder exists in the listing of its parent,
 * creates it if not, and uploads the local zip. LoadText downloads the zip only when that folder
 * is found. The static helpers report failures through Unity's log and return false, or just
 * return, and never throw.
 */
using UnityEngine;

using System;
using System.Text;
using System.Net;
using System.IO;

using System.IO.Compression;

public class FtpTest
{
 	private static FtpTest ms_me;
 	
 	/// <summary>
 	/// Created lazily on first access. Only UpText and LoadText need an instance.
 	/// </summary>
 	public static FtpTest Me
 	{
 		get 
 		{
 			if (ms_me == null) 
 			{
 				ms_me = new FtpTest ();
 			}
 			return ms_me;
 		}
 	}
	/// <summary>
	/// A missing local file returns false before any connection is made. An exception also returns
	/// false: the catch's return value is already fixed when finally sets upcompl, so true comes
	/// back only when the copy loop finishes.
	/// </summary>
	public  static bool UpLoadFile(string localFile, string ftpPath, string ftpUser, string ftpPassword)
	{
		bool upcompl = false;
		if (ftpUser == null)
		{
			ftpUser = string.Empty;
		}
		if (ftpPassword == null)
		{
			ftpPassword = string.Empty;
		}
		if(!File.Exists(localFile))
		{
			Log.Error("文件：“"+localFile+"” 不存在！");
			return false;
		}
		//创建FTP请求
		FtpWebRequest request = null;
		FileStream fs = null;
		Stream writer  = null;
		try
		{
			request = (FtpWebRequest)WebRequest.Create(new Uri(ftpPath));
			request.Credentials = new NetworkCredential(ftpUser,ftpPassword);
			//传输模式
			request.UseBinary = true;
			request.KeepAlive = false;
			request.Method = WebRequestMethods.Ftp.UploadFile;
			// The size is declared up front, and the file is then streamed in 2048-byte chunks
			// until Read returns 0.
			request.ContentLength =(new FileInfo (localFile).Length);
			int bufferLength = 2048;
			byte[] buffer = new byte[bufferLength];
		
			fs = (new FileInfo (localFile)).OpenRead();
			writer = request.GetRequestStream();
			int i = fs.Read(buffer,0,bufferLength);
			while(i!=0)
			{
				writer.Write(buffer,0,i);
				i = fs.Read(buffer,0,bufferLength);
			}
		}
		catch (Exception ex)
		{ 
			Debug.LogError(ex.Message);
			return false;
		}
		finally
		{
			if((writer!=null))
			{
				writer.Close();
			}
			if((fs!=null))
			{
				fs.Close();
			}
			upcompl = true;
		}
		return upcompl;
	}
	/// <summary>
	/// The new folder is ftpPath + dirName, so ftpPath must end with '/'. Errors, including an
	/// existing folder, are only logged.
	/// </summary>
	public static void MakeDir(string ftpPath, string dirName)
	{
		try
		{
			FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(new System.Uri(ftpPath + dirName));
			ftpWebRequest.Credentials = new NetworkCredential("FTP_USER", "FTP_PASSWORD");
			
			ftpWebRequest.Method = WebRequestMethods.Ftp.MakeDirectory;
			
			FtpWebResponse ftpWebResponse = (FtpWebResponse)ftpWebRequest.GetResponse();
			ftpWebResponse.Close();
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
	}

	//是否有ftp文件夹
	public static bool CheckDirectoryExist(string ftpPath , string dirName)
	{
		bool isExist = false;

		try
		{
			//实例化FTP对象
			FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(new System.Uri(ftpPath));
			ftpWebRequest.Credentials = new NetworkCredential("FTP_USER", "FTP_PASSWORD");//传入账号密码
			
			ftpWebRequest.Method = WebRequestMethods.Ftp.ListDirectoryDetails;//要求返回与目录内容相关的详细信息的列表
			
			//获取响应信息
			FtpWebResponse ftpWebResponse = (FtpWebResponse)ftpWebRequest.GetResponse();
			
			//把数据流读成字符
			StreamReader streamReader = new StreamReader(ftpWebResponse.GetResponseStream(), System.Text.Encoding.Default);

			// The listing lines are joined with '|' and then split again, which leaves one empty
			// last element that can match nothing useful.
			StringBuilder directories = new StringBuilder();
			//逐行读取字符
			string line = streamReader.ReadLine();
			while (line != null)
			{
				directories.Append(line);

				directories.Append("|");

				line = streamReader.ReadLine();
			}
			
			//分割成数组
			string[] directoryList = directories.ToString().Split('|');
			for (int i =0 ; i < directoryList.Length ; i++)
			{
				//获取文件夹名
				if(directoryList[i].Contains("<DIR>"))
            	{
					//截取文件夹路径 
					int index = directoryList[i].IndexOf("<DIR>");
					
		            // Handles listings that mark folders with "<DIR>": the name is the text after
		            // the 5-character token, trimmed. For example, "...   <DIR>   abc" gives
		            // "abc".
		            string temp = directoryList[i].Substring(index+5).Trim();
					if(temp == dirName)
					{
						//返回ftp文件夹状态
						isExist = true;
						break;
					}
				}
				//判断ftp文件路径是否存在本地文件名
				if(directoryList[i].Trim() == dirName || directoryList[i].Trim().EndsWith(" " + dirName))
				{
					//返回ftp文件路径状态
					isExist = true;
					break;
				}
			}
			
			streamReader.Close();
			streamReader.Dispose();
			ftpWebResponse.Close();
		}
		catch (Exception ex1)
		{
			Debug.LogError(ex1.Message);
		}
		
		// Stays false when the listing fails, so UpText then attempts MakeDir anyway.
		return isExist;
	}

	//创建文件夹并上传
	public bool UpText(string ftpPathName , string ftpMunuName)
	{
		string ftppath = "Ftp://" + (Environment.GetEnvironmentVariable("FTP_SERVER") ?? "203.0.113.10") + "/Survivor2/"+ftpPathName + "/";
		//判断ftp文件夹是否存在指定文件名称
		if (!CheckDirectoryExist(ftppath, ftpMunuName))
		{
			//创建文件夹
			MakeDir(ftppath, ftpMunuName);
		}

		//在对应的ftp文件夹里，以当前文件夹名称创建文件上传。
		return UpLoadFile(GameFilePath.GetZipPath(), ftppath + ftpMunuName + "/PlayerFile.zip", "FTP_USER", "FTP_PASSWORD");
	}
	
	
	
	
	public static bool Download(string ftpfilepath,string filePath,string ftpUser, string ftpPassword)
	{
		try
		{
			// Any existing local file is deleted before the connection is tried, so a failed
			// download leaves no file at filePath.
			if(File.Exists(filePath))
			{
				File.Delete(filePath);
			}
			
			
			FtpWebRequest fstp = (FtpWebRequest)WebRequest.Create(new Uri(ftpfilepath));
			fstp.UseBinary = true;
			fstp.Credentials = new NetworkCredential(ftpUser, ftpPassword);
			
			FtpWebResponse response = (FtpWebResponse)fstp.GetResponse();
			Stream ftpStream = response.GetResponseStream();
			
			int bufferSize = 2048;
			int readCount;
			byte[] buffer = new byte[bufferSize];
			
			readCount = ftpStream.Read(buffer, 0, bufferSize);
			FileStream outputStream = new FileStream(filePath, FileMode.Create);
			while (readCount > 0)
			{
				outputStream.Write(buffer, 0, readCount);
				readCount = ftpStream.Read(buffer, 0, bufferSize);

			}
			
			ftpStream.Close();
			outputStream.Close();
			response.Close();			
			
			return true;
			
		}
		catch (Exception ex)
		{
			Debug.Log(ex.Message);
			return false;
		}
	}

	/// <summary>
	/// Reads into the same local zip path that UpText uploads from.
	/// </summary>
	public bool LoadText(string ftpPathName , string ftpMunuName)
	{
		string ftppath = "Ftp://" + (Environment.GetEnvironmentVariable("FTP_SERVER") ?? "203.0.113.10") + "/Survivor2/"+ftpPathName + "/";
		
		if (CheckDirectoryExist(ftppath, ftpMunuName))
		{

			
			return Download(ftppath + ftpMunuName + "/PlayerFile.zip",GameFilePath.GetZipPath() ,"FTP_USER", "FTP_PASSWORD");
		}
		return false;
	}
	
}
