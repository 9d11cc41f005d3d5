/*
 * Wraps TalkingData analytics calls as static helpers: session start and end, anonymous account
 * setup, custom events with a snapshot of player state, and charge, purchase and mission reports.
 * GameStartMonitor starts the SDK and then registers the account. Most wrappers catch every
 * exception and log an error, so analytics failures do not interrupt play. GameEndMonitor swallows
 * its exceptions without logging, and the three mission methods have no handler, so their
 * exceptions reach the caller.
 */
using System;
using System.Collections.Generic;

public class TalkingDataMoudle : UnityEngine.MonoBehaviour
{

	public TalkingDataMoudle ()
	{
	}

	/// <summary>
	/// 创建订单ID.
	/// </summary>
	/// <returns></returns>
	public static string CreateOrderID ()
	{
		// Appends the current tick count to a random number from 100000 to 999998, because the int
		// Random.Range excludes its upper bound. The suffix always has six digits, so no separator
		// is needed.
		string OrderID = System.DateTime.Now.Ticks + "" + UnityEngine.Random.Range (100000, 999999);
		return OrderID;
	}

	/// <summary>
	/// 游戏开始打开监听.
	/// </summary>
	/// <param name="Platform">Platform.</param>
	public static void GameStartMonitor (string Platform)
	{
		try {
			TalkingDataGA.OnStart ("YOUR_TALKINGDATA_APP_ID", Platform);
			// Account setup runs after OnStart and inside the same try, so a failure in either one
			// is logged as an initialization failure.
			SetPlayerInfo ();
		} catch {
			UnityEngine.Debug.LogError ("TalkingData初始化失败");
		}
	}

	/// <summary>
	/// 游戏结束关闭监听.
	/// </summary>
	public static void GameEndMonitor ()
	{
		try {
			TalkingDataGA.OnEnd ();
		} catch {

		}
	}

	public static void SetPlayerInfo ()
	{
		string deviceId = TalkingDataGA.GetDeviceId ();
		// When there is no device id, a generated id stored on the GameSystem object is used
		// instead. It is created only while the stored value is the empty string, so later calls
		// reuse the same id.
		if (deviceId == null || deviceId == string.Empty) {
			GameSystem GSyetem = PlayerData.Me.GetGSystem ();
			if (GSyetem.TalkingDataUserID == string.Empty) {
				GSyetem.TalkingDataUserID = CreateOrderID ();
			}
			deviceId = GSyetem.TalkingDataUserID;
		}

		TDGAAccount account = TDGAAccount.SetAccount (deviceId);
		// The account is registered as anonymous under the chosen id.
		account.SetAccountType (AccountType.ANONYMOUS);
	}

	/// <summary>
	/// 添加游戏自定义事件监听.
	/// </summary>
	/// <param name="EventName">Event name.</param>
	public static void GameEventMonitor (string EventName)
	{
		try {
			WorldBaseInfo world = PlayerData.Me.GetWorldInfo ();
			HeroInfo hero = PlayerData.Me.GetHero ();
		
			// Property names are fixed keys. Dictionary.Add throws on a duplicate key, which the
			// catch would turn into a logged failure with no event sent.
			Dictionary<string,System.Object> pro = new Dictionary<string, object> ();
			pro.Add ("通关时间", TimeFormat.GetTimeFormat_2 (world.TheWorldTimeLong, "日时分"));
			pro.Add ("钻石", PlayerData.Me.GetGProperty ().Diamond);
			pro.Add ("充值金额", PlayerData.Me.GetGProperty ().InvestMoney);
			pro.Add ("金币", hero.Gold);
			pro.Add ("石块", BackpackModule.GetPropNum (1, 10000));
			pro.Add ("木材", BackpackModule.GetPropNum (1, 10002));
			pro.Add ("铁矿", BackpackModule.GetPropNum (1, 10009));

			// Hero attributes 1, 2 and 3 are reported under the labels used as keys.
			pro.Add ("生命上限", Hero.GetHeroAttrib (1));
			pro.Add ("精神上限", Hero.GetHeroAttrib (2));
			pro.Add ("饱食上限", Hero.GetHeroAttrib (3));

			pro.Add ("主角强化等级", hero.StrengthenLv);
			pro.Add ("版本号", PlayerData.Me.GetGSystem ().GameVersion);
			// The event name comes from the caller and the properties are the snapshot built
			// above.
			TalkingDataGA.OnEvent (EventName, pro);
		} catch {
			UnityEngine.Debug.LogError ("自定义事件上传失败");
		}

	}

	/// <summary>
	/// 添加游戏订单监听.
	/// </summary>
	public static void GameMakePayMonitor (string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
	{
		try {
			//下订单
			TDGAVirtualCurrency.OnChargeRequest (orderId, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
		} catch {
			UnityEngine.Debug.LogError ("订单监听上传失败");
		}

	}

	/// <summary>
	/// 游戏支付成功.
	/// </summary>
	/// <param name="orderId">Order id.</param>
	public static void GamePaySuccessMonitor (string orderId)
	{
		try {
			//支付成功
			TDGAVirtualCurrency.OnChargeSuccess (orderId);
		} catch {
			UnityEngine.Debug.LogError ("支付成功监听上传失败");
		}
	}

	/// <summary>
	/// 游戏消费点监听.
	/// </summary>
	public static void GamePurchaseMonitor (string ShopName, int Num, double price)
	{
		try {
			//消费点
			TDGAItem.OnPurchase (ShopName, Num, price);
		} catch {
			UnityEngine.Debug.LogError ("消费点监听上传失败");
		}
	}

	/// <summary>
	/// 游戏任务开始.
	/// </summary>
	/// <param name="name">Name.</param>
	public static void GameEventBegin (string name)
	{
		// No try/catch here, so exceptions from the mission calls reach the caller.
		TDGAMission.OnBegin (name);
	}

	/// <summary>
	/// 任务完成.
	/// </summary>
	/// <param name="name">Name.</param>
	public static void GameEventWin (string name)
	{
		TDGAMission.OnCompleted (name);
	}

	/// <summary>
	/// 任务失败.
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="resion">Resion.</param>
	public static void GameEventFail (string name, string resion)
	{
		TDGAMission.OnFailed (name, resion);
	}
}
