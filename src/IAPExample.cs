/*
 * Bridges the game to a native in-app purchase and iCloud layer through "__Internal" imports, and
 * forwards each purchase receipt to the game server. A buy starts in BuyCommodity. ProvideContent
 * then receives a '|'-separated result string and posts the receipt in a coroutine. The coroutine
 * callback only records an outcome in PayState or IsResetToken. Update reads those fields each
 * frame, drives the pay-hint panel, and for a 403 reply refreshes the token and then calls
 * ProvideContent again with the saved string. The single instance is exposed through Me, which
 * Awake sets.
 */
using System;
using UnityEngine;
using System.Security;
using System.Collections.Generic;
using UnityEngine.UI;
using Assets.Scripts.NetServices;
using SimpleJson;

public class IAPExample : MonoBehaviour
{	
	#region 支付
	/// <summary>
	/// Cleared by BuyCommodity before each product request; ShowProductList appends one entry per
	/// call.
	/// </summary>
	public List<string> productInfo = new List<string>();
    private string ItemID;
	private string IsTure;
	private static IAPExample me;

	#region 状态改变
	/// <summary>
	/// 0 means nothing is pending, 1 means the server rejected the purchase (PayHint holds the
	/// code), and 2 means success; Update handles the value and resets it to 0.
	/// </summary>
	private int PayState = 0;
	private string PayHint =string.Empty;
	private string PayCallback =string.Empty;
	/// <summary>
	/// Set only after a token refresh succeeds, so that the next Update resubmits PayCallback.
	/// </summary>
	private bool IsPostVivoPay = false;

	private bool IsResetToken =false;

	#endregion


	[System.Runtime.InteropServices.DllImport ("__Internal")]
	private static extern void InitIAPManager();

	[System.Runtime.InteropServices.DllImport ("__Internal")]
	private static extern bool IsProductAvailable();

	[System.Runtime.InteropServices.DllImport ("__Internal")]
	private static extern void RequstProductInfo(string s);

	[System.Runtime.InteropServices.DllImport ("__Internal")]
	private static extern void BuyProduct(string s);

	[System.Runtime.InteropServices.DllImport ("__Internal")]
	private static extern void RestoreBtn();
	[System.Runtime.InteropServices.DllImport ("__Internal")]
	private static extern void UploadFileToiCloud();
	[System.Runtime.InteropServices.DllImport ("__Internal")]
	private static extern void DownFileForiCloud();
	[System.Runtime.InteropServices.DllImport ("__Internal")]
	private static extern void WXLogin();
	[System.Runtime.InteropServices.DllImport ("__Internal")]
	private static extern bool GetIsHaveWX();

	private void ShowProductList(string s)
	{
		productInfo.Add(s);
	}

	/// <summary>
	/// Clears the flag first so Update does not start a second refresh. On code "200" it stores the
	/// new access_token and openid and raises IsPostVivoPay. Any other reply leaves the purchase
	/// unsent.
	/// </summary>
	private void ResetToken(){
		IsResetToken =false;
		GameSystem GSystem = PlayerData.Me.GetGSystem();
		StartCoroutine (Assets.Scripts.NetServices.UserService.Instance.UserResetToken (GSystem.LoginCallBack.LoginID, GSystem.LoginCallBack.PassWorld, GSystem.userInformation.bindingType, (data) => {
			if (data["code"].ToString() == "200") {
				GSystem.LoginCallBack.access_token = (string)data["access_token"];
				JsonObject userInfo = (JsonObject)data["userInfo"];
				GSystem.LoginCallBack.openID = (string)userInfo ["openid"];
				IsPostVivoPay = true;
			}
		}));
	}

	/// <summary>
	/// Expects at least five fields: status, receipt, transaction ID, product ID and a unique ID.
	/// An empty string is ignored. Any status other than "0" records IsTure and sends nothing.
	/// </summary>
	public void ProvideContent(string s){
		if(s !=string.Empty){
			GameSystem GSystem = PlayerData.Me.GetGSystem();
			// A new order string resets FindOrderTimes to 5. A resubmission of the same string
			// leaves the count as it is.
			if(GSystem.userInformation.OrderString !=s){
				GSystem.userInformation.FindOrderTimes = 5;
			}
			GSystem.userInformation.OrderString = s;
			// Both retry flags are cleared here, so a resubmission from Update runs once per
			// refresh.
			IsPostVivoPay= false;
			IsResetToken = false;
			PayCallback = s;
			string[] tempstr = s.Split('|');
			IsTure = tempstr[0];
			string ReceiptData = tempstr[1];
			string TransactionID = tempstr[2];
			string ID = tempstr[3];
			string UniqueID = tempstr[4];
			if(IsTure =="0")
			{
				int Coin = 0;
				// The product ID is split on '_'. For a product ID such as "X_6_3_Game", Atype is
				// 6 and Id is 3.
				int Atype = int.Parse (ID.Split ('_')[1]);
				int Id = int.Parse (ID.Split ('_')[2]);
				// A bonus Coin amount is sent only for type 6 items bought for the first time.
				// Otherwise it stays 0.
				if(Atype == 6 && PurchaseDropModule.IsFirstBuyShop (Atype , Id)){
					Coin = CSV.system_recharge_diamond_def.Get (Id).recharge_base_num;
				}
				StartCoroutine(GameHttpService.Instance.iosPay(GSystem.LoginCallBack.openID,GSystem.LoginCallBack.access_token,ReceiptData,TransactionID,ID ,UniqueID ,Coin,(data) =>
				{
					if(data.ContainsKey("code"))
					{
						if(data["code"].ToString() == "10000")
						{
							// Clearing the order string and FindOrderTimes marks the order as
							// settled.
							GSystem.userInformation.OrderString = string.Empty;
							GSystem.userInformation.FindOrderTimes = 0;
							string[] IDs = ID.Split('_');if(IDs[0].Contains("Survivor")&&IDs[3].Contains("Game"))
							{
								int a = int.Parse (IDs[1]);
								int b = int.Parse (IDs[2]);
								GameProperty Game = PlayerData.Me.GetGProperty ();
								bool IsFirstBuy = true;
								// Types 1, 2, 5, and 7 with goods_type 1 count as first buys only
								// while the shop has no earlier purchase. Type 3 counts only if
								// VIP was not already bought. All other types count as first buys.
								// This check runs before PurchaseDrop is called.
								if(a==1||a==2||a==5||(a==7&&CSV.system_limit_time_content.Get(b).goods_type==1)){
									if (!PurchaseDropModule.IsFirstBuyShop (a, b)) {
										IsFirstBuy = false;
									}
								}else if(a==3 && Game.Vip.IsBuyVIP){
									IsFirstBuy = false;
								}
								PurchaseDropModule.PurchaseDrop (a, b);
                                GSystem.OPPOOrderID = string.Empty;
                                GSystem.OPPOShopID = string.Empty;
                                PlayerData.Me.SaveFile();
								if (IsFirstBuy) {
									// The amount comes from shop info field 3 and is added to
									// InvestMoney before the success event is logged.
									int Amount = int.Parse (ShopModule.GetShopInfo (a, b, 3));
									PlayerData.Me.GetGProperty().InvestMoney += Amount;
									TalkingDataMoudle.GamePaySuccessMonitor(PlayerData.Me.GetGSystem().OrderForm);
									Dictionary<string,object> dic = new Dictionary<string, object>();
									dic.Add("版本号",PlayerData.Me.GetGSystem().GameVersion);
									dic.Add("钻石",PlayerData.Me.GetGProperty().Diamond);
                                    dic.Add("充值金额", PlayerData.Me.GetGProperty().InvestMoney);
									TalkingDataGA.OnEvent("支付_成功_"+PlayerData.Me.GetPlatform(),dic);
								}
							}
							PayState = 2;
						}else if(data["code"].ToString() == "403"){
							// An expired token does not end the payment. Update calls ResetToken
							// and then resubmits.
							IsResetToken = true;
						}else{
							PayState = 1;
							PayHint = data["code"].ToString();
						}
					}else{
						PayState = 1;
						PayHint = data["code"].ToString();
					}
				}));
			}
		}
	}
	public string GetProvide(){
		return IsTure;
	}
	public void SetProvide(){
		IsTure = string.Empty;
	}

	private bool IsInitIAP;
	/// <summary>
	/// IsInitIAP ensures that InitIAPManager runs only once for this instance.
	/// </summary>
	public void Init()
	{
		if (!IsInitIAP) {
			InitIAPManager();
			IsInitIAP = true;
		}
	}

	public void restore()
	{
		RestoreBtn();
		PlayerData.Me.SetIsPaying (true);
		OpenPayStateHint (string.Empty);
	}
    public bool GetIsHaveWxApp()
    {
        return GetIsHaveWX();
    }
    public void Wx_Login()
    {
        WXLogin();
    }
	public static IAPExample Me{get{return me;}}
	private void Awake(){
		me = this;
	}
	/// <summary>
	/// Opens the hint panel whenever the paying flag is set. The token refresh takes priority over
	/// the resubmission, so each frame does only one of them.
	/// </summary>
	void Update(){
		if(PlayerData.Me.GetIsPaying() &&!LoadPanel.PanelIsActive("PayStateHintPanel")){
			LoadPanel.AddPanel("PayStateHintPanel");
		}
		if(PayState ==1){
			SetIsFailPaying (PayHint);
			PayState =0;
		}else if(PayState ==2){
			SetIsEndPaying (string.Empty);
			PayState = 0;
		}
		if (IsResetToken) {
			ResetToken ();
		} else if(IsPostVivoPay){
			ProvideContent (PayCallback);
		}
	}
	/// <summary>
	/// Throws if the store is not available, before the paying flag is set or the hint panel is
	/// shown.
	/// </summary>
	public void BuyCommodity(string ID){
		IsTure = string.Empty;
		ItemID = ID;
		if (!IsProductAvailable())
		{
			throw new Exception("IAP not enabled");
		}
		productInfo = new List<string>();
		RequstProductInfo(ID);
		BuyProduct(ID);
		PlayerData.Me.SetIsPaying (true);
		OpenPayStateHint (string.Empty);
	}
	public void ClosePayStateHint(string infor){
		if(LoadPanel.PanelIsActive("PayStateHintPanel")){
			LoadPanel.ClosePanel("PayStateHintPanel");
		}
	}
	public void OpenPayStateHint(string infor){
		if(PlayerData.Me.GetIsPaying() &&!LoadPanel.PanelIsActive("PayStateHintPanel")){
			LoadPanel.AddPanel("PayStateHintPanel");
		}
	}
	/// <summary>
	/// When StartUIPanel.Me is null, the failure message is shown in the hint panel. Otherwise the
	/// panel is only closed.
	/// </summary>
	public void SetIsFailPaying(string infor){
		PlayerData.Me.SetIsPaying (false);
		if(StartUIPanel.Me ==null){
			if(!LoadPanel.PanelIsActive("PayStateHintPanel")){
				LoadPanel.AddPanel("PayStateHintPanel");
			}
			PayStateHintPanel.Me.SetIsPayFail (infor);
		}else{
			ClosePayStateHint (string.Empty);
		}
	}
	public void SetIsEndPaying(string infor){
		PlayerData.Me.SetIsPaying (false);
		ClosePayStateHint (string.Empty);
	}
	private bool IsHaveWain = false;
	float lastunload = 0;
	/// <summary>
	/// MemoryWarningPanel is added at most once per instance.
	/// </summary>
	public void ReceiveMemoryWarning(string msg)
	{
		Log.Error("LowMemory! GameMain ReceiveMemoryWarning");
		if (!IsHaveWain) {
			IsHaveWain = true;
			LoadPanel.AddPanel ("MemoryWarningPanel");
		}

		// Unloads happen at most once every 10 seconds. With lastunload at 0, a call at t=8 skips
		// the unload, and a call at t=12 unloads and sets lastunload to 12.
		if (lastunload + 10 < Time.time) {
			Resources.UnloadUnusedAssets ();
			lastunload = Time.time;
		}

        // Saves only when MainApp reports isSaveEnd and more than 5 seconds have passed since
        // endTime. endTime is moved forward before saving.
        if (MainApp.Me.isSaveEnd && Time.time - MainApp.Me.endTime > 5)
        {
            MainApp.Me.endTime = Time.time;
            MainApp.Me.SaveFile();
        }
	}
	public void FileToiCloud(){
		UploadFileToiCloud();
	}
	public void UploadFileToiCloudCallBack(string info){
		// An info value of "0" means success. Any other value is reported as failure.
		if(info =="0"){
			iCloudUploadPanel.Me.GetUploadCallBack(true);
		}else{
			iCloudUploadPanel.Me.GetUploadCallBack(false);
		}
	}
	public void DownForiCloud(){
		DownFileForiCloud();
	}
	public void DownFileForiCloudCallBack(string info){
		if(info =="0"){
			iCloudUploadPanel.Me.DownFileCallBack(true);
		}else{
			iCloudUploadPanel.Me.DownFileCallBack(false);
		}
	}
	public void SaveFileToBackground(string infor){
		MainApp.Me.SaveFile ();
	}
	#endregion
}
