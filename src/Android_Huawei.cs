/*
 * Handles login, purchase, order recovery, age verification and screen-notch queries for an
 * Android channel. Requests go to the Android activity, and results come back as delimited
 * strings. A purchase result is sent to the game server for verification; on success the goods are
 * delivered, the save is written and, when the purchase counts toward total recharge, the amount
 * is added and reported. A '403' reply sets a flag that Update turns into a token refresh. A
 * successful refresh then sets another flag that makes Update send the stored purchase result
 * again.
 */
using Assets.Scripts.NetServices;
using SimpleJson;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 华为更新器
/// </summary>
public class Android_Huawei : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; null until this component wakes.
    /// </summary>
    static Android_Huawei ms_me;
    public Android_Huawei() {

    }
    public static Android_Huawei Me
    { get { return ms_me; } }
    void Awake() {
        ms_me = this;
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
            jo.Call("signIn");

        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// 安卓发起购买
    /// </summary>
    public void UnityToAndroidBuy(string buykey,int ShopType)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo == null)
        {
            Debug.LogError("获得不到JAVA对象");
            return;
        }
        // E.g. buykey 'k1' with ShopType 6 becomes 'k1|6'.
        string msg = buykey + "|" + ShopType;
        try
        {
            jo.Call("Pay", msg);
        }
        catch (Exception)
        {
        }

    }

    /// <summary>
    /// Set by a '403' purchase reply; while it is true, Update calls ResetToken on the next frame.
    /// </summary>
    bool IsResetToken;
    void ResetToken()
    {
        // Cleared first so Update starts only one refresh coroutine per '403' reply.
        IsResetToken = false;
        GameSystem GSystem = PlayerData.Me.GetGSystem();
        // Refreshes the token for the stored LoginID and bindingType. On code '200' the new access
        // token and openid are stored and IsPostVivoPay is set, so the next Update sends the saved
        // purchase result again. Any other code leaves both flags false, and no retry happens.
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
    /// <summary>
    /// True after a successful token refresh; Update then re-sends PayCallback through
    /// HuaweiBuyCallBack, which clears it.
    /// </summary>
    bool IsPostVivoPay;
    /// <summary>
    /// The last non-empty purchase result, kept so it can be sent again after a token refresh.
    /// </summary>
    string PayCallback = string.Empty;
    public void HuaweiBuyCallBack(string message)
    {
        // An empty result is ignored and leaves the retry flags and PayCallback unchanged.
        if (message != string.Empty)
        {
            IsPostVivoPay = false;
            IsResetToken = false;
            PayCallback = message;
            // Expects 'access_token|productID|payload'; fewer than three parts throws at msg[1] or
            // msg[2].
            string[] msg = message.Split('|');
            string access_token = msg[0];
            string productID = msg[1];
            string payload = msg[2];
            GameSystem GSystem = PlayerData.Me.GetGSystem();

            // A new order string resets FindOrderTimes to 5, while re-sending the same string
            // keeps the current count. Both are cleared once the server accepts the payment.
            if (GSystem.userInformation.OrderString != message)
            {
                GSystem.userInformation.FindOrderTimes = 5;
            }
            GSystem.userInformation.OrderString = message;

            // productID is underscore-separated, with the shop type at index 1 and the shop id at
            // index 2; e.g. 'Survivor_6_2_Game' gives type 6, id 2.
            int shoptype = int.Parse(productID.Split('_')[1]);
            int shopid = int.Parse(productID.Split('_')[2]);
            int firstcount = 0;//额外赠送的材料
            // Only type 6 on its first purchase sends an extra amount, the recharge_base_num of
            // that diamond row; every other case sends 0.
            if (shoptype == 6 && PurchaseDropModule.IsFirstBuyShop(shoptype, shopid))
            {
                firstcount = CSV.system_recharge_diamond_def.Get(shopid).recharge_base_num;
            }
            GameHttpService.Instance.huaweiPay(access_token, productID, payload, firstcount, (data) =>
            {
                // '10000' means the server accepted the payment and '403' triggers a token
                // refresh. Any other code leaves the order string stored and does nothing further.
                if (data["code"].ToString() == "10000")
                {
                    GSystem.userInformation.OrderString = string.Empty;
                    GSystem.userInformation.FindOrderTimes = 0;

                    string[] msg2 = productID.Split('_');
                    if (msg2[0].Contains("Survivor") && msg2[3].Contains("Game"))
                    {//验证购买点是否来自存活的的游戏本体
                        int shoptype2 = int.Parse(msg2[1]);
                        int shopid2 = int.Parse(msg2[2]);
                        GameProperty GProperty = PlayerData.Me.GetGProperty();
                        // Decides whether the price is added to InvestMoney. Types 1, 2, 5 and
                        // type-7 rows with goods_type 1 count only on their first purchase, type 3
                        // counts only while IsBuyVIP is false, and every other type always counts.
                        // These checks run before PurchaseDrop, so they read the state as it was
                        // before this order.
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

                        // After delivery, the pending order and shop IDs are cleared and the save
                        // file is written.
                        PurchaseDropModule.PurchaseDrop(shoptype2, shopid2);
                        GSystem.OPPOOrderID = string.Empty;
                        GSystem.OPPOShopID = string.Empty;
                        PlayerData.Me.SaveFile();

                        if (IsRecordInvestMoney)
                        {
                            // Adds the price from column 3 of the shop info; e.g. a price of '30'
                            // raises InvestMoney by 30. The report below reads InvestMoney after
                            // this addition, so its total includes this order.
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
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// 防沉迷判定结果
    /// </summary>
    /// <param name="info"></param>
    public void SetGameAuthInfo(string info)
    {
        GameSystem GSystem = PlayerData.Me.GetGSystem();

        string[] msg = info.Split('|');
        // Only the exact text 'false' marks the player unauthenticated; any other first part sets
        // IsAuth true. In the false case, a missing or non-numeric age throws after IsAuth is
        // already set.
        if (msg[0] == "false")
        {
            GSystem.IsAuth = false;

            long age = long.Parse(msg[1]);
            // E.g. an age of 91 opens the panel, while 90 does not.
            if(age > 90)///年满90岁才限制
            {
                LoadPanel.AddPanel(PanelName.ObsessHintPanel);
            }
        }
        else
        {
            GSystem.IsAuth = true;

        }
    }

    public void ReissueShop()//掉单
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
            jo.Call("ReissueShop");

        }
        catch (Exception)
        {
        }

    }

    public void ResumeBuying() {//购买历史
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo == null)
        {
            Debug.LogError("获得不到JAVA对象");
            return;
        }
        try
        {
            jo.Call("ResumeBuying");

        }
        catch (Exception)
        {
        }
    }

    public void FindReissueShop() {

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo == null)
        {
            Debug.LogError("获得不到JAVA对象");
            return;
        }
        try
        {
            jo.Call("FindReissueShop");

        }
        catch (Exception)
        {
        }
    }

    public void FindReissueShopCallBack(string info)
    {
        LoadPanel.AddPanel(PanelName.ShowHintInfoPanel);
        // The info argument is not read; the panel is added first and then filled with the title
        // and text.
        ShowHintInfoPanel.Me.Init("掉单提示", "您有购买的物品未到账，请进入存档前往赞助界面永久页签，点击恢复购买领取物品",true);
    }

    public void GetIshasNotch()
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
            jo.Call("GetIshasNotch");

        }
        catch (Exception)
        {
        }
    }

    public void SetIsHasNotch(string message)
    {
        // Only 'true' changes the flag; any other value leaves IsHasNotic as it was, so it is
        // never set back to false here.
        if (message == "true")
        {
            PlayerData.Me.GetGSystem().IsHasNotic = true;
        }
    }

    /// <summary>
    /// Uses the AndroidOpenID and AndroidToken that AndroidLoginState.SetIsLlogin stored at login;
    /// callback may be null and is passed through as given.
    /// </summary>
    public void LoginVerify(Action<JsonObject> callback = null)
    {
        GameSystem GSystem = PlayerData.Me.GetGSystem();
        GameHttpService.Instance.accessTokenHW(GSystem.AndroidOpenID, GSystem.AndroidToken, callback);
    }

    void Update()
    {
        // The refresh takes priority: while IsResetToken is set, a pending re-send waits for a
        // later frame.
        if(IsResetToken)
        {
            ResetToken();
        }
        else if(IsPostVivoPay)
        {
            HuaweiBuyCallBack(PayCallback);
        }
    }
}
