using System;
using UnityEngine;

/// <summary>
/// Game side of the express reward-ad SDK used by the TapTap builds (and on iOS). The SDK is asked
/// through the Java activity and answers by messages to LoadAdEnd, ShowViewEnd and AdClose, as the
/// Android ad does; on a platform without that SDK no ad is ever cached.
/// </summary>
public class Example : MonoBehaviour
{
	static Example ms_me;

	public static Example Me
	{
		get { return ms_me; }
	}

	void Awake()
	{
		ms_me = this;
	}

	//调用SDK
	bool CallSDK(string Method)
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			Debug.Log("激励视频SDK不可用：" + Method);
			return false;
		}
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (jo == null)
		{
			Debug.LogError("获得不到JAVA对象");
			return false;
		}
		try
		{
			jo.Call(Method);
			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}

	/// <summary>
	/// Called every frame while time runs: asks for a new ad at most every 120 seconds while none
	/// is cached or loading.
	/// </summary>
	public void ExpressRewardAdPreloading()
	{
		AdViewInfo AdInfo = PlayerData.Me.GetGSystem().ThisAdViewInfo;
		if (AdInfo.IshavelocalAd || AdInfo.IsLoadingAD)
		{
			return;
		}
		if (AdInfo.LastLoadAdTime == 0 || Time.time - AdInfo.LastLoadAdTime > 120f)
		{
			AdInfo.LastLoadAdTime = Time.time;
			AdInfo.IsLoadingAD = CallSDK("LoadExpressRewardAd");
		}
	}

	/// <summary>
	/// Shows the cached ad, or waits for the one being loaded.
	/// </summary>
	public void ShowExpressRewardAd()
	{
		AdViewInfo AdInfo = PlayerData.Me.GetGSystem().ThisAdViewInfo;
		AdInfo.IsViewAd = true;
		if (AdInfo.IshavelocalAd)
		{
			CallSDK("ShowExpressRewardAd");
		}
		else if (!AdInfo.IsLoadingAD)
		{
			AdInfo.LastLoadAdTime = Time.time;
			AdInfo.IsLoadingAD = CallSDK("LoadExpressRewardAd");
		}
	}

	public void LoadAdEnd(string State)
	{
		AdViewInfo AdInfo = PlayerData.Me.GetGSystem().ThisAdViewInfo;
		AdInfo.IsLoadingAD = false;
		AdInfo.LastLoadAdTime = Time.time;
		AdInfo.IshavelocalAd = State == "0";
		if (AdInfo.IshavelocalAd && AdInfo.IsViewAd)
		{
			CallSDK("ShowExpressRewardAd");
		}
	}

	public void ShowViewEnd(string State)
	{
		AdViewInfo AdInfo = PlayerData.Me.GetGSystem().ThisAdViewInfo;
		AdInfo.IsViewAd = false;
		AdInfo.IshavelocalAd = false;
		AdInfo.LastLoadAdTime = 0;
		if (State == "0")
		{
			//广告看完了可以发奖励
			AdvertisementModule.HandOutReward();
		}
	}

	public void AdClose(string message)
	{
		AdViewInfo AdInfo = PlayerData.Me.GetGSystem().ThisAdViewInfo;
		if (AdInfo.IsViewAd)
		{
			AdInfo.IsViewAd = false;
			AdInfo.IshavelocalAd = false;
			AdInfo.LastLoadAdTime = 0;
			if (AdvertisementHintPanel.Me != null)
			{
				AdvertisementHintPanel.Me.AdClose();
			}
		}
	}
}
