/*
 * Downloads a save record over HTTP and swaps it in as the local save while keeping the current
 * login and account state. A base64 .rec file in the Zip folder is decoded into PlayerFile.zip,
 * unpacked into UnZip and moved to the save root. Then PlayerData reloads and is saved again.
 * HttpTest is a scene singleton: Instance finds or creates it, and Awake destroys later copies.
 */
using UnityEngine;
using System;
using System.IO;
using System.Net;
using CSV;
using System.Collections.Generic;
public class HttpTest : MonoBehaviour
{

	public static HttpTest Instance
	{
		get { 
			
			if (_instance == null)
			{
				// An instance already in the scene is reused before a new GameObject is made, so
				// Awake's duplicate check keeps only one.
				_instance = FindObjectOfType(typeof(HttpTest)) as HttpTest;

				if (_instance == null)
				{
					GameObject obj = new GameObject ("HttpTest");

					_instance = obj.AddComponent<HttpTest> ();
				}
			}
			return _instance; 
		}
	}
	
	static HttpTest _instance = null;
	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
		else
		{
			Destroy (gameObject);
		}
	}
	
	void Start()
	{

	}

	//http下载
	public bool HttpDownload(string url, string path)
	{
		try
		{
			// When GAME_SERVER_BASE is set, the request goes to that host with the path and query
			// of url. When it is not set, url is used as given.
			HttpWebRequest request = WebRequest.Create(new Uri(new Uri(Environment.GetEnvironmentVariable("GAME_SERVER_BASE") ?? url), new Uri(url).PathAndQuery)) as HttpWebRequest;
			HttpWebResponse response = request.GetResponse() as HttpWebResponse;

			//文件流
			System.IO.Stream stream = response.GetResponseStream();
			
			System.IO.Stream fstream = new System.IO.FileStream(path, System.IO.FileMode.Create);
			byte[] buf = new byte[1024];
			int n = stream.Read(buf, 0, buf.Length);

			

			while (n > 0)
			{
				//写入文件
				fstream.Write(buf, 0, n);
				n = stream.Read(buf, 0, buf.Length);

			}
			//关闭流
			fstream.Close();
			stream.Close();
			
			// Unpacking reads PlayerFile.rec from the Zip folder, not the path just written, so
			// path must point there for this download to be used. An exception in analysisRec is
			// caught here and returns false.
			analysisRec();
			return true;
		}
		catch (Exception ex)
		{
			Debug.Log(ex.ToString());
			return false;
		}
	}

	public bool analysisRec()
	{
		//解析rec文件
		System.IO.StreamReader sr = new System.IO.StreamReader (GameFilePath.GetZipFloderPath()+"/PlayerFile.rec");
		string base64 = sr.ReadToEnd ();
		// The whole .rec text must be valid base64, or FromBase64String throws before the zip is
		// written.
		byte[] byteArray = Convert.FromBase64String (base64);
		System.IO.Stream fstream = new System.IO.FileStream(GameFilePath.GetZipFloderPath()+"/PlayerFile.zip", System.IO.FileMode.Create);
		fstream.Write(byteArray, 0, byteArray.Length);
		fstream.Close();
		
		
		//解压文件
		FileCompression comp = new FileCompression ();
		// The archive goes into UnZip and is then moved to the save root, which is where
		// ReLoadFile reads from.
		comp.UnZip (GameFilePath.GetZipPath(), GameFilePath.GetUnZipPath (), false);
		comp.MoveFolder(GameFilePath.GetMoveFloderPath(), GameFilePath.GetFileParPath());
		
		
		//替换
		GameSystem g = PlayerData.Me.GetGSystem ();
		
		
		//备份数据
		string FileID = g.LoginCallBack.FileID;
		string PassWorld = g.LoginCallBack.PassWorld;
		string openID = g.LoginCallBack.openID;
		string access_token = g.LoginCallBack.access_token;
		string todayOnlineTime = g.LoginCallBack.todayOnlineTime;                      
		int reportType = g.LoginCallBack.reportType;             			
		bool isNeedAuth = g.LoginCallBack.isNeedAuth;                                  
		bool needReport = g.LoginCallBack.needReport;                              
		                               		                      
		string email = g.LoginCallBack.email;                               			
		string userID = g.LoginCallBack.userID ;          				           
		string LastLoginTime = g.LoginCallBack.LastLoginTime;                         	                                                                      
		string LastRecTime = g.LoginCallBack.LastRecTime;                                                     		
		int diamonds = g.LoginCallBack.diamonds;         						
		string loginCallbackFile = g.LoginCallBack.FileID;        			
		bool IsNeedDownFile = g.LoginCallBack.IsNeedDownFile;                    			                
		Dictionary<string,int> ShopList = g.LoginCallBack.ShopList;
		
		
		
		string UserBattLoginTime = string.Empty + g.userInformation.LoginTime;
		string UserBattOldLoginID = g.userInformation.OldLoginID;
		string UserBattPassWorld = g.userInformation.OldPassWorld;
		string UserBattLastLoginTime = g.userInformation.LastLoginTime;
		string UserBattOldFileID = g.userInformation.OldFileID;
		string UserBattLastRaceTime = g.userInformation.LastRaceTime;
		bool UserBattIsAuth = g.userInformation.IsAuth;
		int UserBattAge = g.userInformation.age;
		string UserBattName = g.userInformation.name;
		int _bindingType = g.userInformation.bindingType;

		string LoginID = g.LoginCallBack.LoginID;
		
		PlayerData.Me.ReLoadFile ();	
		PlayerData.Me.loadFileSaveResult();
		// g is fetched again so that the restore writes into the reloaded object, not the old one.
		g = PlayerData.Me.GetGSystem ();
		
		//恢复数据
		g.userInformation.OldEmail = email;    		
		// Where a field is assigned twice, the later line wins. userInformation.LastLoginTime ends
		// as the callback's LastLoginTime, and OldFileID ends as the earlier
		// userInformation.OldFileID, not FileID.
		g.userInformation.OldFileID = g.LoginCallBack.FileID =  FileID; 
		g.userInformation.LastLoginTime = UserBattLastLoginTime;
		g.userInformation.OldLoginID = UserBattOldLoginID;
		g.userInformation.OldPassWorld = UserBattPassWorld;
		g.userInformation.LoginTime = UserBattLoginTime;
		g.userInformation.LoginTime = UserBattLoginTime;
		g.userInformation.OldLoginID = UserBattOldLoginID;
		g.userInformation.OldPassWorld = UserBattPassWorld;
		g.userInformation.LastLoginTime = LastLoginTime;
		g.userInformation.OldFileID = UserBattOldFileID;
		g.userInformation.LastRaceTime = UserBattLastRaceTime;
		g.userInformation.IsAuth = UserBattIsAuth;
		g.userInformation.age = UserBattAge;
		g.userInformation.name = UserBattName;
		g.userInformation.bindingType = _bindingType;
		g.LoginCallBack.ShopList = ShopList;
		g.LoginCallBack.LoginID = LoginID;
		g.LoginCallBack.PassWorld = PassWorld;
		g.LoginCallBack.openID = openID;
		g.LoginCallBack.access_token = access_token;
		g.LoginCallBack.todayOnlineTime = todayOnlineTime;
		g.LoginCallBack.reportType = reportType;
		g.LoginCallBack.isNeedAuth = isNeedAuth;
		g.LoginCallBack.needReport = needReport;
		g.LoginCallBack.email = email;
		g.LoginCallBack.userID = userID ;
		g.LoginCallBack.LastLoginTime = LastLoginTime;
		g.LoginCallBack.LastRecTime = LastRecTime;
		g.LoginCallBack.diamonds = diamonds;
		g.LoginCallBack.FileID = loginCallbackFile;
		g.LoginCallBack.IsNeedDownFile = IsNeedDownFile;
		
		
		
		
		
		//新存档数据替换到本地
		PlayerData.Me.SaveFile();
		string FileFloderPath = GameFilePath.GetUnZipPath();
		if (Directory.Exists(FileFloderPath))
		{
			Directory.Delete(FileFloderPath, true);
		}
		
		return true;
	}
	
	
	
	void Update()
	{
	}
}
