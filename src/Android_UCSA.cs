/*
 * Forwards purchase and quit requests to the Android activity. UnityToAndroidBuy joins the buy
 * key, name, description and price with '|' and calls the activity's Pay method. QuitGame calls
 * the activity's QuitGame method. Me returns the instance set in Awake and is null before any
 * instance has woken.
 */
using UnityEngine;
using System;

public class Android_UCSA : MonoBehaviour {
    int i;
    int j;
    string key;
    string MessageFromAndroid;
    static Android_UCSA ms_me;
    public static Android_UCSA Me
    {
        get { return ms_me; }
    }
    private int ViewType;
    void Awake()
    {
        ms_me = this;
    }

    public void UnityToAndroidBuy(string Price, string ShopName, string ShopDesc, string buykey)
    {        
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo == null)
        {
            Debug.LogError("获得不到JAVA对象");
            return;
        }
        // Four fields with no order ID, for example "key|name|desc|6".
        string message =  buykey + "|" + ShopName + "|" + ShopDesc + "|" + Price;

        try
        {
            jo.Call("Pay", message);
        }
        catch (Exception e)
        {

        }
    }

    /// <summary>
    /// 支付回调
    /// </summary>
    public void UCSABuyCallBack(string message)
    {
    }    
    
    public void QuitGame()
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
            jo.Call("QuitGame");
        }
        catch (Exception e)
        {
        }
    }

    public void GetRealNameInfo(string info)
    {
    }
}
