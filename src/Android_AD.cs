/*
 * Drives a rewarded video ad through the Android activity and tracks its progress in
 * GSystem.ThisAdViewInfo. LoadAd asks the Java side to load and marks loading. LoadAdEnd records
 * whether an ad is cached and plays it at once if the player is already waiting. ShowAd marks
 * viewing and starts playback, and ShowViewEnd clears the viewing state and grants the reward.
 * AdClose only handles a close that arrives while viewing is still marked. Status values arrive as
 * strings in which '0' means success.
 */
using Assets.Scripts.NetServices;
using SimpleJson;
using System;
using UnityEngine;

/// <summary>
/// 安卓广告
/// </summary>
public class Android_AD : MonoBehaviour
{
    static Android_AD ms_me;
    public Android_AD()
    {

    }
    public static Android_AD Me
    { get { return ms_me; } }
    void Awake()
    {
        ms_me = this;
    }

    public void LoadAd()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo == null)
        {
            Debug.LogError("获得不到JAVA对象");
            return;
        }
        try
        {
            // The flags are set only after the call returns, so a thrown call leaves IsLoadingAD
            // and LastLoadAdTime unchanged.
            jo.Call("LoadAd");

            GameSystem GSystem = PlayerData.Me.GetGSystem();
            GSystem.ThisAdViewInfo.IsLoadingAD = true;
            GSystem.ThisAdViewInfo.LastLoadAdTime = Time.time; 
        }
        catch (Exception)
        {
        }

    }

    public void AdClose(string message)
    {
        GameSystem GSystem = PlayerData.Me.GetGSystem();
        // Acts only while IsViewAd is still true; once ShowViewEnd has cleared it, a later close
        // does nothing.
        if (GSystem.ThisAdViewInfo.IsViewAd)
        {
            GSystem.ThisAdViewInfo.IsViewAd = false;
            GSystem.ThisAdViewInfo.IshavelocalAd = false;
            GSystem.ThisAdViewInfo.LastLoadAdTime = 0;

            if (AdvertisementHintPanel.Me != null)
            {
                AdvertisementHintPanel.Me.AdClose();
            }
        }
    }

    public void LoadAdEnd(string State)
    {
        GameSystem GSystem = PlayerData.Me.GetGSystem();
        GSystem.ThisAdViewInfo.IsLoadingAD = false;
        // The time is stamped on both outcomes, overwriting the stamp LoadAd set, so it holds when
        // the last load finished.
        GSystem.ThisAdViewInfo.LastLoadAdTime = Time.time;
        if (State == "0")
        {
            //已经缓存了广告
            GSystem.ThisAdViewInfo.IshavelocalAd = true;
            if (GSystem.ThisAdViewInfo.IsViewAd)
            {//玩家在等待状态玩家
                ShowAd();
            }
        }
        else
        {
            //没有缓存广告
            GSystem.ThisAdViewInfo.IshavelocalAd = false;
            Debug.Log("荒岛求生：" + State);
        }
    }

    public void ShowViewEnd(string State)
    {
        GameSystem GSystem = PlayerData.Me.GetGSystem();
        // The cached ad counts as used whatever the result, so IshavelocalAd only becomes true
        // again after another successful LoadAdEnd.
        GSystem.ThisAdViewInfo.IsViewAd = false;
        GSystem.ThisAdViewInfo.IshavelocalAd = false;
        GSystem.ThisAdViewInfo.LastLoadAdTime = 0;
        if (State == "0")
        {
            //广告看完了可以发奖励
            AdvertisementModule.HandOutReward();
        }
    }

    /// <summary>
    /// 看广告
    /// </summary>
    public void ShowAd()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo == null)
        {
            Debug.LogError("获得不到JAVA对象");
            return;
        }
        try
        {
            GameSystem GSystem = PlayerData.Me.GetGSystem();
            // Set before the Java call, so it stays true even when the call throws. LoadAdEnd
            // reads this flag to start playback as soon as an ad finishes loading.
            GSystem.ThisAdViewInfo.IsViewAd = true;
            jo.Call("playVideoAd");

        }
        catch (Exception)
        {
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
