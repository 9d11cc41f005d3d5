/*
 * Boots the game as a scene singleton: Awake publishes the instance through Me, and Start starts
 * analytics, attaches one channel SDK component chosen by NowPlatform, loads the CSV tables and
 * the player's save, and reconciles the save's channel with NowPlatform before opening the first
 * panel. Saving has two gates: nothing is written until IsStart has been called, and IsSaveEnd
 * stops a save from starting while another is running. Each save slot alternates between two file
 * numbers, n and n+10, so a save writes to the file the slot is not using and then switches the
 * slot to it.
 */
using UnityEngine;
using CSV;
using System.Collections.Generic;
using System;
using System.IO;

public class MainApp : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Me returns null to any caller that runs before this component's Awake.
    /// </summary>
    private static MainApp ms_me;

    bool IsNeedSaveFile= false;

    bool IsCanStart = false;
    private float EndTime;

    private bool IsTimeOut = false;

    private bool IsNoLoginTime = false;

    private bool IsLogOut = false;

    private int LogOutType = 0;

    private string NowPlatform= "MI";

    private string TalkingDataPlatform = "MI";

    private PlatformType platformType = PlatformType.XIAOMI;

    public static MainApp Me
    {
        get
        {
            return ms_me;
        }
    }
    
    private void Awake()
    {
        ms_me = this;
        Application.targetFrameRate = 30;
    }

    public int GetPlatformType()
    {
        return (int)platformType;
    }

    private void Start()
    {
        TalkingDataMoudle.GameStartMonitor(TalkingDataPlatform);
        AddSDKComponent();
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // The purchase setup has its own try block, so a failure here is only logged and the
            // loading below still runs.
            try
            {
                IAPExample.Me.Init();
            }
            catch (Exception e)
            {
                Log.Error("MainApp_IAPExample初始化异常：" + e);
            }
           
        }

        try
        {
            if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                GameCenterManager.GetInstance().Start();
            }
            
            // Tables load before the save-result record, and the save file itself is read only
            // when FileSave.txt exists.
            CSVManager.Me.LoadAll("tab");
            PlayerData.Me.loadFileSaveResult();
            if (File.Exists(GameFilePath.GetfilePath("FileSave.txt")))
            {
                PlayerData.Me.LoadFile();
            }

            // On iPhone the stored channel is always overwritten. Elsewhere an empty one is filled
            // in, and a stored channel from the three listed is kept when the build's channel is
            // also one of them. Any other mismatch replaces the channel and calls GetNullFile.
            // Example: stored "TAPTAP" with build "3839" keeps the save as it is.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                PlayerData.Me.SetPlatform(NowPlatform);
            }
            else
            {
                if (PlayerData.Me.GetPlatform() == string.Empty)
                {
                    PlayerData.Me.SetPlatform(NowPlatform);
                }
                else
                {
                    List<string> list = new List<string>() {"TAPTAP","3839","FNGAME"};
                    if (list.Contains(NowPlatform) && list.Contains(PlayerData.Me.GetPlatform()))
                    {
                        //防止陆服更新存档渠道后出现问题，增加若陆服当前包与存档渠道不一致
                        Debug.Log("官方包："+ NowPlatform+"_" + PlayerData.Me.GetPlatform());
                    }
                    else
                    {
                        if (NowPlatform != PlayerData.Me.GetPlatform())
                        {
                            PlayerData.Me.SetPlatform(NowPlatform);
                            PlayerData.Me.GetNullFile();
                        }
                    }



                }
            }            
            IsNeedSaveFile = true;
            
            

        }
        catch (Exception e)
        {
            // On any exception the message is logged and quit is requested; IsNeedSaveFile then
            // stays false.
            Log.Error("游戏启动异常："+e.Message);
            Application.Quit();
        }



        // These run after the try/catch whether or not loading succeeded.
        SetFont.Me.SetNowFont();
        AudioPanel.Me.SetGSystem();

        LoadPanel.AddPanel("StatementPanel");
    }

    void AddSDKComponent()
    {
        // Matching is exact; a channel string not listed attaches no component.
        switch (NowPlatform)
        {
            case "OPPO":
                this.gameObject.AddComponent<Android_Oppo>();
                break;

            case "VIVO":
                this.gameObject.AddComponent<Android_Vivo>();
                break;
            case "MI":
                this.gameObject.AddComponent<Android_MI>();
                break;
            case "YYB":
                this.gameObject.AddComponent<Android_YYB>();
                break;
            case "360":
                this.gameObject.AddComponent<Android_360>();
                break;
            case "BAIDU":
                this.gameObject.AddComponent<Android_Baidu>();
                break;
            case "UCSA":
                this.gameObject.AddComponent<Android_UCSA>();
                break;
            case "HUAWEI":
                this.gameObject.AddComponent<Android_Huawei>();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Until this is called SaveFile writes nothing, so quitting or pausing before the game starts
    /// saves nothing.
    /// </summary>
    public void IsStart()
    {
        IsCanStart = true;
    }
    public void SetLiftTime()
    {
    }


    public float endTime
    {
        get { return EndTime; }
        set { EndTime = value; }
    }

    private bool IsSaveEnd = true;

    public bool isSaveEnd
    {
        get { return IsSaveEnd; }
        set { IsSaveEnd = value; }
    }
    public void ClearFile()
    {
        // The five base slot numbers and their +10 partners from SaveFile's alternation; each
        // existing folder is deleted with its contents, and missing ones are skipped.
        List<string> listFile = new List<string>() { "0", "1", "2","3","4", "10", "11", "12","13","14" };
        for (int i = 0; i < listFile.Count; i++)
        {
            string path = GameFilePath.GetFileParPath() + "/" + listFile[i];
            if (Directory.Exists(path))
            {
                //如果存在文件夹则删除文件夹及里面的文件
                Directory.Delete(path, true);
            }
        }
    }

    public void SaveFile()
    {
        // A call that arrives while a save is running returns at once, and the finally block
        // clears the guard even when the save throws.
        if (IsSaveEnd)
        {
            IsSaveEnd = false;
            try
            {
                if (IsCanStart)
                {
                    int saveID = PlayerData.Me.GetReadSaveID();
                    List<string> list = PlayerData.Me.GetFileList();
                    // Saves only when the current slot exists in the file list and its entry is
                    // neither null nor "0".
                    if (list.Count > saveID && list[saveID] != null && list[saveID] != "0")
                    {
                        // The save-result record is written with PlayerData's flag false before
                        // the file write and with it true after, so the stored record still shows
                        // false if the write throws.
                        PlayerData.Me.IsSaveEnd = false;
                        PlayerData.Me.SaveFileSaveResult();
                        // Flips the slot's file number: an entry "3" gives 13 and "13" gives 3, so
                        // the previous file stays intact while the new one is written.
                        int fileNum = int.Parse(PlayerData.Me.UseFileList.Split('|')[PlayerData.Me.GetReadSaveID()]);
                        if (fileNum >= 10)
                        {
                            fileNum -= 10;
                        }
                        else
                        {
                            fileNum += 10;
                        }
                        // The slot label is "Survivor-", the world time divided by 86400, a comma,
                        // and the current local date and time.
                        list[saveID] = "Survivor-" + PlayerData.Me.GetWorldInfo().TheWorldTimeLong/86400 + "," + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") ;
                        PlayerData.Me.Save(fileNum);
                        string[] strList = PlayerData.Me.UseFileList.Split('|');
                        // UseFileList is switched to the new number only after Save has returned.
                        strList[saveID] = "" + fileNum;
                        PlayerData.Me.UseFileList = string.Join("|", strList);
                        PlayerData.Me.IsSaveEnd = true;
                        PlayerData.Me.SaveFileSaveResult();
                    }
                    


                }

            }
            finally
            {
                IsSaveEnd = true;
            }
        }
    }

    private void OnDestroy()
    {
        Debug.Log("onDestroy");
        TalkingDataGA.OnEnd();
    }

    private void OnApplicationQuit()
    {
        // Quitting and pausing both go through the same guards as any other SaveFile call.
        SaveFile();
    }

    private void OnApplicationPause()
    {
        SaveFile();
    }

    public void SetIsTimeOut()
    {
        IsTimeOut = true;
    }
    public void SetIsNoLoginTime()
    {
        IsNoLoginTime = true;
    }

    public void SetIsLogOut(int type)
    {
        IsLogOut = true;
        LogOutType = type;
    }

    /// <summary>
    /// The back key of an Android device asks to quit the game.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            LoadPanel.AddPanel("QuitPanel");
        }
    }
}
