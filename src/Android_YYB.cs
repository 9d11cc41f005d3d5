/*
 * Connects the game to the Android activity for login, payment, hint dialogs and file-path lookup,
 * and drives the start screens from the replies. Requests go out as calls on the activity. Replies
 * come back through string methods such as SetIsLogIN, SetAutoLoginValue, GetFileWay and Messgae,
 * which switch UI panels or store a value for getters like AutoLogin and GetAndroidFileWay. A paid
 * product is granted in Messgae through ShopModule.HandOutShop.
 */
using UnityEngine;
using System;
using Assets.Scripts.Res_Common;

public class Android_YYB : MonoBehaviour
{
    int i;
    int j;
    string key;
    string MessageFromAndroid;
    private int ViewType;
    /// <summary>
    /// Set to true when a pay request is sent, and cleared in Messgae.
    /// </summary>
    bool IsPay = false;
    static Android_YYB ms_me;

    public static Android_YYB Me
    {
        get { return ms_me; }
    }
    /// <summary>
    /// The auto-login code from SetAutoLoginValue. AutoLogin is true only when this is "0", so it
    /// stays false before any value arrives.
    /// </summary>
    string retCode = string.Empty;
    string FilePath = string.Empty;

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
        string message = string.Empty;
        // Alternating key|value pairs with a trailing '|', for example
        // "amount|6|productName|name|productDesc|desc|extReserved|key|".
        message += "amount" + "|" + Price + "|";
        message += "productName" + "|" + ShopName + "|";
        message += "productDesc" + "|" + ShopDesc + "|";
        message += "extReserved" + "|" + buykey + "|";
        IsPay = true;
        try
        {
            jo.Call("Pay", message);
        }
        catch (Exception e)
        {

        }
    }
    public void UnityToAndroidConnect()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo == null)
        {
            Debug.LogError("获得不到JAVA对象");
            return;
        }
        jo.Call("login");

    }
    public void Messgae(string message)
    {
        // Expects a product ID like "Survivor_6_3_Game", with at least four '_' parts and integers
        // at positions 1 and 2. Other IDs grant nothing but still clear IsPay.
        string[] temp = message.Split('_');
        if (temp[0].Contains("Survivor") && temp[3].Contains("Game"))
        {
            int ShopType = int.Parse(temp[1]);
            int ShopId = int.Parse(temp[2]);
            ShopModule.HandOutShop(ShopType, ShopId);

        }
        IsPay = false;
    }
    public void UnityToAndroidGetAndroidID()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo == null)
        {
            // Returns without writing the error log that the other requests write.
            return;
        }
        jo.Call("GetAndroidID");

    }

    public void LogInQQ()
    {
        // Outside Android the Java call is skipped and the start UI opens directly.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            if (jo == null)
            {
                Debug.LogError("获得不到JAVA对象");
                return;
            }

            jo.Call("LogINQQ");
        }
        else
        {
            StartUIPanel.Me.ShowStartUI();
          
        }
    }

    public void ShowHintDialog()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo == null)
        {
            Debug.LogError("获得不到JAVA对象");
            return;
        }
        jo.Call("ShowHintDialog");
    }

    public void LogINWX()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo == null)
        {
            return;
        }
        jo.Call("LogINWX");
       
    }

    public void DeleteLogIN()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo == null)
        {
            return;
        }
        jo.Call("DeleteLogIN");
    }

    public void AfterLogIN(string message)
    {
        StartUIPanel.Me.ShowStartUI();
    }

    public void RCallShow(string msg)
    {

    }

    public void SetAutoLoginValue(string retCode)
    {
        this.retCode = retCode;
    }

    public bool AutoLogin()
    {
        if (retCode == "0")
        {
            return true;
        }
        return false;
    }


    public void GetIsLogIN()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo == null)
        {
            return;
        }
        jo.Call("GetIsLogIN");
        
    }

    public void SetIsLogIN(string message)
    {
        // Only the exact text "true" opens the start UI; anything else, including "True", shows
        // the login UI.
        if (message == "true")
        {
            StartUIPanel.Me.ShowStartUI();
        }
        else
        {
            StartUIPanel.Me.ShowLoginUI();
        }   
    }

    public void ToCallGetFileWay()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        try
        {
            jo.Call("GetFileWay");
        }
        catch (Exception e)
        {
        }
    }


    public void GetFileWay(string path)
    {
        // Stored for GetAndroidFileWay, which returns an empty string until this has run.
        FilePath = path;
    }

    public string GetAndroidFileWay()
    {
        return FilePath;
    }


}
