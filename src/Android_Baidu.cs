/*
 * Connects purchase, login and exit requests to the Android activity and turns purchase results
 * back into shop deliveries. Outgoing calls share one pattern: fetch UnityPlayer.currentActivity,
 * log and return if it is null, and swallow any exception from the Java call. The purchase request
 * is sent as a pipe-separated string. The result comes back underscore-separated and is delivered
 * only when its first part contains 'Survivor' and its fourth contains 'Game'.
 */
using Assets.Scripts.NetServices;
using SimpleJson;
using System;
using UnityEngine;

/// <summary>
/// 安卓百度SDK
/// </summary>
public class Android_Baidu : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; Me returns null before that.
    /// </summary>
    static Android_Baidu ms_me;
    public Android_Baidu()
    {

    }
    public static Android_Baidu Me
    { get { return ms_me; } }
    void Awake()
    {
        ms_me = this;
    }

    /// <summary>
    /// 安卓百度SDK发起购买
    /// </summary>
    public void UnityToAndroidBuy(string Price,string ShopName,string ShopDesc,string buykey)
    {
        // Only the Java call below is guarded by try; creating the AndroidJavaClass here runs
        // outside it.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo == null)
        {
            Debug.LogError("获得不到JAVA对象");
            return;
        }
        // Field order is buykey, ShopName, ShopDesc, Price, not the parameter order.
        string msg = buykey + "|" + ShopName + "|" + ShopDesc + "|" + Price;
        try
        {
            jo.Call("doSdkPay", msg);
        }
        catch (Exception)
        {
        }
    }
    public void BaiduCallBack(string message)
    {
        // E.g. 'Survivor_2_5_Game' calls HandOutShop(2, 5). Fewer than four parts throws at
        // msg[3], and a non-numeric type or id throws in int.Parse.
        string[] msg = message.Split('_');
        if (msg[0].Contains("Survivor") && msg[3].Contains("Game"))
        {//验证购买点是否来自存活的的游戏本体
            int shoptype = int.Parse(msg[1]);
            int shopid = int.Parse(msg[2]);

            ShopModule.HandOutShop(shoptype, shopid);
        }
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void ExitGame()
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
            jo.Call("ExitGame");

        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// 登录游戏
    /// </summary>
    public void LogInGame()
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
            jo.Call("login");

        }
        catch (Exception)
        {
        }
    }


    public void GetRealNameInfo(string info)
    {

    }

}
