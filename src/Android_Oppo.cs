/*
 * Connects the game to the Android activity for payment, exit, login ID and order lookup, and
 * settles payment results with the game server. UnityToAndroidBuy saves an order ID and shop key,
 * then asks the activity to pay. The result string comes back through OppoBuyCallBack, which posts
 * it to GameHttpService.oppoPay and grants the goods when the reply succeeds. Retries run from
 * Update through private flags: a code 10807 reply schedules a resend one second later, and a 403
 * reply starts a token refresh whose success resends the same stored message.
 */
using UnityEngine;
using Assets.Scripts.NetServices;
using System.Collections.Generic;
using SimpleJson;
using System;

public class Android_Oppo : MonoBehaviour
{
	static Android_Oppo ms_me;

	public static Android_Oppo Me
	{
		get { return ms_me; }
	}

	void Awake()
	{
		ms_me = this;
    }

    public void UnityToAndroidBuy(string Price, string ShopName, string ShopDesc, string buykey)
    {
        // Gets the current Android activity from Unity's player class; every Java call in this
        // class is a method on that activity.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo == null)
        {
            Debug.LogError("获得不到JAVA对象");
            return;
        }

        string OrderID = TalkingDataMoudle.CreateOrderID();

        // Pipe-separated fields: for example, buykey "Survivor_6_3_Game" with price "6" gives
        // "Survivor_6_3_Game|name|desc|6|" followed by the order ID.
        string message = buykey + "|" + ShopName + "|" + ShopDesc + "|" + Price + "|" + OrderID;

        GameSystem GSystem = PlayerData.Me.GetGSystem();

        // The order ID and shop key are stored and saved before the pay call, so FindOrder can
        // later send the same pair.
        GSystem.OPPOOrderID = OrderID;
        GSystem.OPPOShopID = buykey;
        PlayerData.Me.SaveFile();

        try
        {
            jo.Call("doPay", message);
        }
        catch (Exception e)
        {

        }
    }


    void ResetToken()
    {
        // The flag is cleared first so Update starts only one refresh per 403 reply. On success,
        // IsPostVivoPay makes Update resend PayCallback with the new token.
        IsResetToken = false;
        GameSystem GSystem = PlayerData.Me.GetGSystem();
        StartCoroutine(UserService.Instance.UserResetToken(GSystem.LoginCallBack.LoginID, null, GSystem.userInformation.bindingType, (data) => {
            if (data["code"].ToString() == "200")
            {
                GSystem.LoginCallBack.access_token = (string)data["access_token"];
                JsonObject userInfo = (JsonObject)data["userInfo"];
                GSystem.LoginCallBack.openID = (string)userInfo["openid"];
                IsPostVivoPay = true;
            }
        }));
    }
    /// <summary>
    /// 支付回调
    /// </summary>
    public void OppoBuyCallBack(string message)
    {
        // Cancels any pending one-second retry, because this call already resends.
        IsWaitCallBack = false;
        if (message != string.Empty)
        {
            IsPostVivoPay = false;
            IsResetToken = false;
            // Kept so that Update can replay the same message after a token refresh or a wait.
            PayCallback = message;
            // The message needs at least three fields, and the third must be an integer price. The
            // product ID needs '_'-separated parts with integers at positions 1 and 2, or parsing
            // throws.
            string[] temp = message.Split('|');
            int ExtraNumDiamond = 0;
            string productID = temp[0];
            string productName = temp[1];
            int productPrice = int.Parse(temp[2]);
            GameSystem GSystem = PlayerData.Me.GetGSystem();
            // A message that differs from the stored one is a new order, so its lookup count
            // restarts at 5. A replay of the same message keeps the current count.
            if (GSystem.userInformation.OrderString != message)
            {
                GSystem.userInformation.FindOrderTimes = 5;
            }

            GSystem.userInformation.OrderString = message;

            int ShopType = int.Parse(productID.Split('_')[1]);
            int ShopID = int.Parse(productID.Split('_')[2]);

            // Extra diamonds are given only for shop type 6 on its first purchase, and the amount
            // comes from the recharge table's base number.
            if (ShopType == 6 && PurchaseDropModule.IsFirstBuyShop(ShopType, ShopID))
            {
                ExtraNumDiamond = CSV.system_recharge_diamond_def.Get(ShopID).recharge_base_num;
            }

            GameHttpService.Instance.oppoPay(productID, ExtraNumDiamond, productName, productPrice, (data) =>
            {
                if (data["code"].ToString() == "10000")
                {
                    GSystem.userInformation.OrderString = string.Empty;
                    GSystem.userInformation.FindOrderTimes = 0;
                    WaitTimes = 0;
                    string[] strs = productID.Split('_');
                    // Goods are granted only when part 0 contains Survivor and part 3 contains
                    // Game, so the ID needs at least four parts here.
                    if (strs[0].Contains("Survivor") && strs[3].Contains("Game"))
                    {
                        int ShopType1 = int.Parse(strs[1]);
                        int ShopId = int.Parse(strs[2]);
                        GameProperty gPro = PlayerData.Me.GetGProperty();
                        bool IsPlayAnimation = true;
                        // These checks run before PurchaseDrop, so they see the first-buy and VIP
                        // state from before this grant. A repeat buy of types 1, 2 or 5, or of
                        // type 7 with goods type 1, or type 3 once VIP is bought, skips the price
                        // total and the analytics event.
                        if (ShopType1 == 1 || ShopType1 == 2 || ShopType1 == 5 || (ShopType1 == 7 && CSV.system_limit_time_content.Get(ShopId).goods_type == 1))
                        {
                            if (!PurchaseDropModule.IsFirstBuyShop(ShopType1, ShopId))
                            {
                                IsPlayAnimation = false;
                            }
                        }
                        else if (ShopType1 == 3)
                        {
                            if (gPro.Vip.IsBuyVIP)
                                IsPlayAnimation = false;

                        }

                        PurchaseDropModule.PurchaseDrop(ShopType1, ShopId);

                        GSystem.OPPOOrderID = string.Empty;
                        GSystem.OPPOShopID = string.Empty;
                        PlayerData.Me.SaveFile();
                        if (IsPlayAnimation)
                        {

                            // InvestMoney grows by the listed shop price; for example, a total of
                            // 30 becomes 36 for a price of "6".
                            int Price = int.Parse(ShopModule.GetShopInfo(ShopType1, ShopId, EShopItem.ShopPrice));
                            PlayerData.Me.GetGProperty().InvestMoney += Price;
                            TalkingDataMoudle.GamePaySuccessMonitor(PlayerData.Me.GetGSystem().OrderForm);

                            Dictionary<string, object> Datas = new Dictionary<string, object>();
                            Datas.Add("版本号", PlayerData.Me.GetGSystem().GameVersion);
                            Datas.Add("钻石", PlayerData.Me.GetGProperty().Diamond);
                            Datas.Add("充值金额", PlayerData.Me.GetGProperty().InvestMoney);
                            TalkingDataGA.OnEvent("支付_成功_" + PlayerData.Me.GetPlatform(), Datas);

                        }
                    }
                }
                else if (data["code"].ToString() == "10807")
                {
                    // Allows up to five timed resends as WaitTimes goes from 1 to 5. The sixth
                    // 10807 reply resets the counters and stops retrying.
                    if (WaitTimes < 5)
                    {
                        IsWaitCallBack = true;
                        WaitTimes++;
                        WaitST = Time.time;
                    }
                    else
                    {
                        WaitTimes = 0;
                        WaitST = 0;
                    }
                }
                else if(data["code"].ToString() == "403")
                {
                    IsResetToken = true;
                }
            });
        }
    }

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
        catch (Exception e)
        {
        }
    }
    public void GetLoginID()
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
            jo.Call("GetLoginID", PlayerData.Me.GetGSystem().OPPOLoginID);
        }
        catch (Exception e)
        {
        }
    }

    public void SetOrderID(string message)
    {
    }

    public void FindOrder()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo == null)
        {
            Debug.LogError("获得不到JAVA对象");
            return;
        }
        GameSystem GSystem = PlayerData.Me.GetGSystem();
        try
        {
            // Sends the pair saved by UnityToAndroidBuy as "orderID|shopKey".
            jo.Call("FindOrder", GSystem.OPPOOrderID + "|" + GSystem.OPPOShopID);
        }
        catch (Exception e)
        {
        }
    }

    public void GetRealNameInfo(string info)
    {
    }

    public void LoginVerify(Action<JsonObject> callback = null)
    {
        GameSystem GSystem = PlayerData.Me.GetGSystem();
        GameHttpService.Instance.accessTokenOPPO(GSystem.AndroidOpenID, GSystem.AndroidToken, callback);
    }

    private void Update()
    {
        // A pending token refresh takes precedence over a resend in the same frame. The wait check
        // below runs on its own.
        if (IsResetToken)
        {
            ResetToken();
        }
        else if (IsPostVivoPay)
        {
            OppoBuyCallBack(PayCallback);
        }
        // Resends once more than one second has passed since the 10807 reply; for example, a reply
        // at 10.0 s fires on the first frame after 11.0 s.
        if (IsWaitCallBack && (Time.time - WaitST) > 1)
        {
            IsWaitCallBack = false;
            OppoBuyCallBack(PayCallback);
            WaitST = 0;
        }
    }

    /// <summary>
    /// Retry state shared by OppoBuyCallBack, ResetToken and Update: the last non-empty message,
    /// the resend, refresh and wait flags, the wait start time and the wait count.
    /// </summary>
    string PayCallback = string.Empty;
    bool IsPostVivoPay = false;
    bool IsResetToken = false;
    bool IsWaitCallBack = false;
    float WaitST = 0f;
    int WaitTimes = 0;
}
