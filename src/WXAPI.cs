/*
 * Links WeChat login and payment to the native side: through IAPExample on iPhone, and elsewhere
 * by calling named methods on the current Android activity. Login and token results arrive as
 * pipe-separated strings and are stored in GameSystem.LoginCallBack. A purchase runs GetPayOrder
 * and then PayQuery. Their HTTP callbacks only set PayState, PayHint, IsResetToken and
 * IsPostVivoPay, and Update reads these each frame to refresh the token, retry, or end the
 * payment. A non-empty OrderShopID marks the one open order.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using SimpleJson;
using Assets.Scripts.NetServices;


public class WXAPI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Me is null until this component has awoken, and a later instance replaces
    /// an earlier one.
    /// </summary>
    private static WXAPI ms_me;       //自身的静态实例。非常重要。
    private GameSystem GSystem;
    #region 微信登录
    public static WXAPI Me
    {
        get
        {
            return ms_me;
        }
    }

    void Awake()
    {
        ms_me = this;
    }

    // Use this for initialization
    void Start()
    {
    }
    public void IsHaveWXAPP()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GSystem = PlayerData.Me.GetGSystem();
            GSystem.IsHaveWXAPP = IAPExample.Me.GetIsHaveWxApp();
        }
    }
    /// <summary>
    /// Calls a no-argument method on the current Unity Android activity. Any exception from the
    /// Java call is caught and dropped, so the caller never learns of a failure. The one- and
    /// two-string overloads work the same way.
    /// </summary>
    private void Communication(string methodName)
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
            jo.Call(methodName);
        }
        catch (Exception)
        {
        }
    }
    private void Communication(string methodName, string msg)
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
            jo.Call(methodName, new object[] { msg });
        }
        catch (Exception)
        {
        }
    }
    private void Communication(string methodName, string msg1, string msg2)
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
            jo.Call(methodName, new object[] { msg1, msg2 });
        }
        catch (Exception)
        {
        }
    }

    #region 微信登录
    public void WXLogin()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IAPExample.Me.Wx_Login();
        }
        else
        {
            Communication("Login");
        }
    }
    public void LoginFail(string Msg)
    {
        LoadPanel.AddPanel("ShowHintInfoPanel");
        ShowHintInfoPanel.Me.Init("提示", Msg, true);
        LoadPanel.ClosePanel("OtherLoginWayPanel");
    }
    /// <summary>
    /// Expects "openid|token": for "abc|xyz", both openIDWX and LoginID become "abc" and
    /// accessTokenWX becomes "xyz". A message without '|' throws when Message[1] is read.
    /// </summary>
    public void ServicesLogin(string message)
    {
        Debug.Log(message);
        GSystem = PlayerData.Me.GetGSystem();
        string[] Message = message.Split('|');
        GSystem.LoginCallBack.openIDWX = Message[0];
        GSystem.LoginCallBack.LoginID = Message[0];
        GSystem.LoginCallBack.accessTokenWX = Message[1];
        if(OtherLoginWayPanel.Me!=null)
        {
            OtherLoginWayPanel.Me.SetWxIsLogin(true);
        }
    }
    #endregion

    private void ResetWXToken()
    {
        Communication("ResetWXToken");
    }
    /// <summary>
    /// Uses the same "openid|token" layout as ServicesLogin but leaves LoginID unchanged, then
    /// exchanges the new WeChat token with the game server through ResetToken.
    /// </summary>
    private void ResetWXTokenCallBack(string message)
    {
        string[] Message = message.Split('|');
        GSystem = PlayerData.Me.GetGSystem();
        GSystem.LoginCallBack.openIDWX = Message[0];
        GSystem.LoginCallBack.accessTokenWX = Message[1];
        ResetToken();
    }

    /// <summary>
    /// The flag is cleared first because Update calls this method every frame while it is set. On
    /// reply code 200 the new access token and openid are stored, and IsPostVivoPay tells Update to
    /// retry. Code 40014 asks the native side for a fresh WeChat token. Any other code becomes
    /// PayHint, which Update shows as a payment failure.
    /// </summary>
    private void ResetToken()
    {
        IsResetToken = false;
        GameSystem GSystem = PlayerData.Me.GetGSystem();
        StartCoroutine(Assets.Scripts.NetServices.UserService.Instance.UserResetToken(GSystem.LoginCallBack.LoginID,GSystem.LoginCallBack.PassWorld,GSystem.userInformation.bindingType,(data)=> {
            if (((object)data["code"]).ToString() == "200")
            {
                GSystem.LoginCallBack.access_token = (string)(object)data["access_token"];
                JsonObject UserInfo2 = (JsonObject)(object)data["userInfo"];
                GSystem.LoginCallBack.openID = (string)(object)UserInfo2["openid"];
                IsPostVivoPay = true;
            }
            else if (((object)data["code"]).ToString()== "40014")
            {
                ResetWXToken();
            }
            else
            {
                PayHint = ((object)data["code"]).ToString();
            }
        }));
    }
    #endregion



    #region 微信支付
    private int PayState = 0;        //0是未发送订单，1是发送订单成功准备支付，2是支付成功。
    private string OrderShopID = string.Empty;      //订单的商品ID
    private string PayCallback = string.Empty;      //支付回调
    /// <summary>
    /// A non-empty value is failure text. Update shows it through SetIsFailPaying and then resets
    /// the order state.
    /// </summary>
    private string PayHint = string.Empty;         
    private string OrderShopName=string.Empty;
    /// <summary>
    /// Set after a successful token refresh. While it is set, Update resends the order in PayState
    /// 0 or re-runs the query in PayState 1.
    /// </summary>
    private bool IsPostVivoPay = false;
    private bool IsResetToken = false;

    //购买订单
    public void GetPayOrder(string ShopID ,string ShopName)
    {
        // Marks the player as paying before OpenPayStateHint runs, because that method only opens
        // the hint panel while the mark is set.
        PlayerData.Me.SetIsPaying(true);
        OpenPayStateHint(string.Empty);
        // While OrderShopID is non-empty, further requests are ignored. Success, failure or
        // SetIsEndPaying clears it, and Update's resend clears it itself.
        if (OrderShopID == string.Empty)
        {
            OrderShopName = ShopName;
            OrderShopID = ShopID;
            PayCallback = ShopID;
            PayState = 0;
            IsPostVivoPay = false;
            IsResetToken = false;
            GameSystem GSystem = PlayerData.Me.GetGSystem();
            // On code 10000, the trade number and shop ID are saved to the player file before the
            // Android Pay call, so ResetPayQuery can rebuild the query from the saved values. Code
            // 403 queues a token refresh.
            GameHttpService.Instance.wxPay(ShopID, ShopName, (data) =>
            {
                if (((object)data["code"]).ToString() == "10000")
                {
                    string out_trade_no = ((object)((JsonObject)(object)data["body"])["out_trade_no"]).ToString();
                    string orderInfo = ((object)((JsonObject)(object)data["body"])["orderInfo"]).ToString();
                    GSystem.userInformation.OrderString = out_trade_no;
                    GSystem.userInformation.OrderShopID = OrderShopID;
                    PlayerData.Me.SaveFile();
                    Communication("Pay",orderInfo, out_trade_no);
                    PayState = 1;
                }
                else if (((object)data["code"]).ToString() == "403")
                {
                    IsResetToken= true;
                }
                else
                {
                    PayHint= ((object)data["code"]).ToString();
                }
            });
        }
    }
    public void ResetPayQuery()
    {
        GSystem = PlayerData.Me.GetGSystem();
        OrderShopID = GSystem.userInformation.OrderShopID;
        PayQuery(GSystem.userInformation.OrderString);
    }
    public void PayQuery(string msg)
    {
        GSystem= PlayerData.Me.GetGSystem();
        // A different trade number resets FindOrderTimes to 5. A successful query sets it back to
        // 0.
        if (GSystem.userInformation.OrderString != msg)
        {
            GSystem.userInformation.FindOrderTimes = 5;
        }
        GSystem.userInformation.OrderString = msg;
        GSystem.userInformation.OrderShopID = OrderShopID;
        PayCallback = msg;
        string productID = (string)OrderShopID;
        int givenum = 0;
        // The product ID is split on '_': for "Survivor_6_3_Game", tag is 6 and shopId is 3. An ID
        // with fewer than three parts makes these lines throw.
        int tag = int.Parse(productID.Split('_')[1]);
        int shopId = int.Parse(productID.Split('_')[2]);
        if (tag == 6 && PurchaseDropModule.IsFirstBuyShop(tag, shopId))
        {
            givenum = CSV.system_recharge_diamond_def.Get(shopId).recharge_base_num;//钻石赠送数量
        }
        GameHttpService.Instance.wxPayQuery(productID, msg, 0, (data) =>
       {
           if (((object)data["code"]).ToString() == "10000")
           {
               GSystem.userInformation.OrderString = string.Empty;
               GSystem.userInformation.FindOrderTimes = 0;
               string[] part = productID.Split('_');
               // Rewards are granted only when the first part contains "Survivor" and the fourth
               // contains "Game". For any other ID, PayState and OrderShopID stay as they were.
               if (part[0].Contains("Survivor") && part[3].Contains("Game"))
               {
                   int tag2 = int.Parse(part[1]);
                   int shopId2 = int.Parse(part[2]);
                   GameProperty GProperty = PlayerData.Me.GetGProperty();
                   // Decides whether the price counts toward InvestMoney. Tags 1, 2 and 5 count
                   // only on a first purchase. Tag 7 counts only on a first purchase when its
                   // system_limit_time_content row has goods_type 1, and always otherwise. Tag 3
                   // counts only while VIP is not yet bought. Other tags always count. These
                   // checks run before PurchaseDrop.
                   bool IsInvestMony = true;
                   if (tag2 == 1 || tag2 == 2 || tag2 == 5)
                   {
                       if (!PurchaseDropModule.IsFirstBuyShop(tag2, shopId2))
                       {
                           IsInvestMony = false;
                       }
                   }
                   else if (tag2 == 7)
                   {
                       if (CSV.system_limit_time_content.Get(shopId2).goods_type == 1)
                       {
                           if (!PurchaseDropModule.IsFirstBuyShop(tag2, shopId2))
                           {
                               IsInvestMony = false;
                           }
                       }
                   }
                   else if (tag2 == 3)
                   {
                       if (GProperty.Vip.IsBuyVIP)
                       {
                           IsInvestMony = false;
                       }
                   }

                   PurchaseDropModule.PurchaseDrop(tag2, shopId2);
                   GSystem.OPPOOrderID = string.Empty;
                   GSystem.OPPOShopID = string.Empty;
                   PlayerData.Me.SaveFile();
                   if (IsInvestMony)
                   {
                       // Adds the integer GetShopInfo returns for (tag2, shopId2, 3) to
                       // InvestMoney, then reports the payment to TalkingData along with the
                       // version, diamonds and total InvestMoney.
                       int InvestMoney = int.Parse(ShopModule.GetShopInfo(tag2, shopId2, 3));
                       PlayerData.Me.GetGProperty().InvestMoney += InvestMoney;
                       TalkingDataMoudle.GamePaySuccessMonitor(PlayerData.Me.GetGSystem().OrderForm);
                       #region TalkingData
                       Dictionary<string, object> playerData = new Dictionary<string, object>();
                       playerData.Add("版本号", PlayerData.Me.GetGSystem().GameVersion);
                       playerData.Add("钻石", PlayerData.Me.GetGProperty().Diamond);
                       playerData.Add("充值金额", PlayerData.Me.GetGProperty().InvestMoney);

                       TalkingDataGA.OnEvent("支付_成功_" + PlayerData.Me.GetPlatform(), playerData);
                       #endregion
                   }
                   // PayState 2 makes Update end the paying state and close the hint panel.
                   PayState = 2;
                   OrderShopID = string.Empty;
                   
               }
           }
           else if (((object)data["code"]).ToString()== "403")
           {
               IsResetToken = true;
           }
           else
           {
               PayHint = ((object)data["code"]).ToString();
           }
       });
    }

	public void ClosePayStateHint(string infor)
    {
        if (LoadPanel.PanelIsActive("PayStateHintPanel"))
        {
            LoadPanel.ClosePanel("PayStateHintPanel");
        }
    }
    public void OpenPayStateHint(string infor)
    {
        if (PlayerData.Me.GetIsPaying())
        {
            if (!LoadPanel.PanelIsActive("PayStateHintPanel"))
            {
                LoadPanel.AddPanel("PayStateHintPanel");
            }
        }
    }
    /// <summary>
    /// Ends the paying state and shows infor in the hint panel, opening the panel first if needed.
    /// From Update, infor is the stored PayHint.
    /// </summary>
    public void SetIsFailPaying(string infor)
    {
        PlayerData.Me.SetIsPaying(false);
        if (!LoadPanel.PanelIsActive("PayStateHintPanel"))
        {
            LoadPanel.AddPanel("PayStateHintPanel");
        }
        PayStateHintPanel.Me.SetIsPayFail(infor);
        OrderShopID = string.Empty;
    }
    public void SetIsEndPaying(string infor)
    {
        PlayerData.Me.SetIsPaying(false);
        ClosePayStateHint(string.Empty);
        OrderShopID = string.Empty;
        
    }
    #endregion
    /// <summary>
    /// A token refresh takes priority, so retries run only when IsResetToken is clear. Then
    /// PayState 2 ends the payment. Otherwise a non-empty PayHint fails it and resets the order
    /// fields so a new order can start.
    /// </summary>
    void Update()
    {
        if (IsResetToken == true)
        {
            ResetToken();
        }
        else if (IsPostVivoPay == true)
        {
            if (PayState == 0)
            {
                OrderShopID = string.Empty;
                // OrderShopID is cleared first, or GetPayOrder would ignore the resend.
                GetPayOrder(PayCallback, OrderShopName);
            }
            else if (PayState == 1)
            {
                PayQuery(PayCallback);
            }
        }

        if (PayState == 2)
        {
            SetIsEndPaying(string.Empty);
        }
        else if (PayHint != string.Empty)
        {
            SetIsFailPaying(PayHint);
            PayHint = string.Empty;
            PayState = 0;
            OrderShopID = string.Empty;
            PayCallback = string.Empty;
        }
    }
}
