/*
 * Handles user agreement, login, purchase and exit for an Android channel. Requests go to the
 * Android activity, and purchase results come back as 'productID|orderid' strings. A purchase
 * result is posted to the game server with its cost. Success delivers the goods, saves and may add
 * to the recharge total; a '10807' pending reply schedules a re-check after two seconds; and a
 * '403' reply triggers a token refresh followed by a re-send. Update drives both retries from
 * IsResetToken, IsPostVivoPay and IsWaitCallBack, and every retry replays the stored PayCallback.
 */
using Assets.Scripts.NetServices;
using SimpleJson;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 小米更新器
/// </summary>
public class Android_MI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; null before then.
    /// </summary>
    static Android_MI ms_me;
    public Android_MI()
    {

    }
    public static Android_MI Me
    { get { return ms_me; } }
    void Awake()
    {
        ms_me = this;
    }
    public void alertUserAgreement()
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
            jo.Call("alertUserAgreement");

        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// 安卓发起登录
    /// </summary>
    public void Login()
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
            jo.Call("Login");

        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// 安卓发起购买
    /// </summary>
    public void UnityToAndroidBuy(string buykey)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo == null)
        {
            Debug.LogError("获得不到JAVA对象");
            return;
        }
        string msg = buykey;
        try
        {
            jo.Call("MiPay", msg);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Set by a '403' reply; Update then calls ResetToken.
    /// </summary>
    bool IsResetToken;
    void ResetToken()
    {
        // Cleared before the coroutine starts, so only one refresh runs per '403'.
        IsResetToken = false;
        GameSystem GSystem = PlayerData.Me.GetGSystem();
        // On code '200' this stores the new access token and openid and sets IsPostVivoPay, so the
        // next Update replays PayCallback. Other codes end the retry.
        StartCoroutine(UserService.Instance.UserResetToken(GSystem.LoginCallBack.LoginID, null, GSystem.userInformation.bindingType, (data) =>
        {
            if (data["code"].ToString() == "200")
            {
                GSystem.LoginCallBack.access_token = (string)data["access_token"];
                JsonObject userInfo = (JsonObject)data["userInfo"];
                GSystem.LoginCallBack.openID = (string)userInfo["openid"];
                IsPostVivoPay = true;
            }

        }));//玩家登录
    }
    bool IsPostVivoPay;
    string PayCallback = string.Empty;
    /// <summary>
    /// True while a pending order waits for its next check; Update replays PayCallback once
    /// Time.time is more than 2 seconds past WaitST.
    /// </summary>
    bool IsWaitCallBack;//等待补偿机制
    float WaitST;
    /// <summary>
    /// Counts re-checks for pending replies; it is reset to 0 on success or when the limit is
    /// reached.
    /// </summary>
    int WaitTimes;
    public void MIBuyCallBack(string message)
    {
        // Cleared on every call, so a replay or a new result cancels any scheduled re-check until
        // the server answers again.
        IsWaitCallBack = false;
        if (message != string.Empty)
        {
            IsPostVivoPay = false;
            IsResetToken = false;
            PayCallback = message;
            // Expects 'productID|orderid'; a result without the second part throws at msg[1].
            string[] msg = message.Split('|');
            int firstcount = 0;//额外赠送的材料
            string productID = msg[0];
            string orderid = msg[1];
            GameSystem GSystem = PlayerData.Me.GetGSystem();

            int shoptype = int.Parse(productID.Split('_')[1]);
            int shopid = int.Parse(productID.Split('_')[2]);
            // Cost is the shop price from column 3 times 100; e.g. a price of '6' is sent as 600.
            // A non-numeric price throws.
            int cost = int.Parse(ShopModule.GetShopInfo(shoptype, shopid, 3))*100;
            // Only type 6 on its first purchase sends recharge_base_num as the extra amount;
            // otherwise 0 is sent.
            if (shoptype == 6 && PurchaseDropModule.IsFirstBuyShop(shoptype, shopid))
            {
                firstcount = CSV.system_recharge_diamond_def.Get(shopid).recharge_base_num;
            }
            GameHttpService.Instance.XMPay(productID, firstcount, orderid, cost, (data) =>
            {
                if (data["code"].ToString() == "10000")//充值成功
                {
                    // Success clears the pending-retry count, so the next order starts from zero.
                    WaitTimes = 0;
                    string[] msg2 = productID.Split('_');
                    if (msg2[0].Contains("Survivor") && msg2[3].Contains("Game"))
                    {//验证购买点是否来自存活的的游戏本体
                        int shoptype2 = int.Parse(msg2[1]);
                        int shopid2 = int.Parse(msg2[2]);
                        GameProperty GProperty = PlayerData.Me.GetGProperty();
                        // Types 1, 2, 5 and goods_type 1 rows of type 7 count toward InvestMoney
                        // only on their first purchase, type 3 only before IsBuyVIP, and other
                        // types always. All of this is read before PurchaseDrop runs.
                        bool IsRecordInvestMoney = true;
                        if (shoptype2 == 1)
                        {
                            if (!PurchaseDropModule.IsFirstBuyShop(shoptype2, shopid2))
                            {
                                IsRecordInvestMoney = false;
                            }
                        }
                        else if (shoptype2 == 2)
                        {
                            if (!PurchaseDropModule.IsFirstBuyShop(shoptype2, shopid2))
                            {
                                IsRecordInvestMoney = false;
                            }
                        }
                        else if (shoptype2 == 3)
                        {//月卡
                            if (GProperty.Vip.IsBuyVIP)
                            {//累计充值只有第一次购买月卡的时候才会计算在内
                                IsRecordInvestMoney = false;
                            }
                        }
                        else if (shoptype2 == 5)
                        {
                            if (!PurchaseDropModule.IsFirstBuyShop(shoptype2, shopid2))
                            {
                                IsRecordInvestMoney = false;
                            }
                        }
                        else if (shoptype2 == 7 && CSV.system_limit_time_content.Get(shopid2).goods_type == 1)
                        {//礼包的首次累计充值的判定
                            if (!PurchaseDropModule.IsFirstBuyShop(shoptype2, shopid2))
                            {
                                IsRecordInvestMoney = false;
                            }
                        }

                        PurchaseDropModule.PurchaseDrop(shoptype2, shopid2);
                        GSystem.OPPOOrderID = string.Empty;
                        GSystem.OPPOShopID = string.Empty;
                        PlayerData.Me.SaveFile();

                        if (IsRecordInvestMoney)
                        {
                            // The same column-3 price used for cost above, added here without the
                            // scaling by 100.
                            int shopprice = int.Parse(ShopModule.GetShopInfo(shoptype2, shopid2, 3));//购买价
                            PlayerData.Me.GetGProperty().InvestMoney += shopprice;

                            //统计渠道商下单
                            TalkingDataMoudle.GamePaySuccessMonitor(PlayerData.Me.GetGSystem().OrderForm);

                            //TD统计上报
                            Dictionary<string, object> RecordData = new Dictionary<string, object>();
                            RecordData.Add("版本号", PlayerData.Me.GetGSystem().GameVersion);
                            RecordData.Add("钻石", PlayerData.Me.GetGProperty().Diamond);
                            RecordData.Add("充值金额", PlayerData.Me.GetGProperty().InvestMoney);
                            TalkingDataGA.OnEvent("支付_成功_" + PlayerData.Me.GetPlatform(), RecordData);
                        }
                    }
                }
                else if (data["code"].ToString() == "10807")//充值等待确认
                {
                    // Allows five scheduled re-checks: replies arriving with WaitTimes 0 to 4
                    // schedule another attempt, so up to six requests go out for one order. The
                    // sixth pending reply resets the counter and stops.
                    if (WaitTimes < 5)
                    {
                        WaitST = Time.time;
                        IsWaitCallBack = true;
                        WaitTimes++;
                    }
                    else {
                        WaitTimes = 0;
                        WaitST = 0;
                    }
                }
                else if (data["code"].ToString() == "403")
                {
                    IsResetToken = true;
                }
            });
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
            jo.Call("QuitGame");

        }
        catch (Exception)
        {
        }
    }

    public void GetRealNameInfo(string info)
    {

    }

    public void LoginVerify(Action<JsonObject> callback = null)
    {
        GameSystem GSystem = PlayerData.Me.GetGSystem();
        GameHttpService.Instance.accessTokenXM(GSystem.AndroidOpenID, GSystem.AndroidToken, callback);
    }

    void Update()
    {
        // The token refresh is handled first; IsPostVivoPay replays only when no refresh is
        // pending.
        if(IsResetToken)
        {
            ResetToken();
        }
        else if(IsPostVivoPay)
        {
            MIBuyCallBack(PayCallback);
        }

        // Checked independently of the branch above, so a timed re-check can run in the same frame
        // as a post-refresh replay.
        if(IsWaitCallBack && Time.time-WaitST > 2)
        {
            IsWaitCallBack = false;
            MIBuyCallBack(PayCallback);
            WaitST = 0;
        }
    }
}
