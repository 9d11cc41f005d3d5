/*
 * Keeps a player's per-save shop state in step with config tables and the game clock, and answers
 * display queries about shop goods. InitShopInfo picks a first limited-time offer when none is
 * stored. UpdateLimitShop then moves that offer between open and closed phases by comparing world
 * time with the stored open or close stamps, and rerolls the offer and cooldown each time the shop
 * reopens. UpdateDayShop and UpdateWeekShop zero purchase counts of diamond-shop goods on day
 * boundaries. GetShopInfo turns a shop type, item ID and request code into a display string. Each
 * update reads and writes the FileShopInfo from PlayerData.Me.GetThisFileShopInfo.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopModule : MonoBehaviour
{
	/// <summary>
	/// Sets up the offer only while LimitShopID is 0, so a stored offer survives later calls. The
	/// shop starts closed with close time "0", so UpdateLimitShop can parse it and measure the
	/// first cooldown from world time 0.
	/// </summary>
	public static void InitShopInfo ()
	{
		GameProperty gameProperty = PlayerData.Me.GetGProperty ();
		FileShopInfo shopInfo = PlayerData.Me.GetThisFileShopInfo();
		//先生成商城信息
		if (shopInfo.LimitShopID == 0) {
			CSV.system_limit_time_def systemLimitTime = CSV.system_limit_time_def.Get (1);

			shopInfo.LimitShopIsOpen = false;
			shopInfo.LimitShopCloseTime = "0";
			shopInfo.LimitShopCDTime = Random.Range(systemLimitTime.close_time_min,systemLimitTime.close_time_max);
			
			// Candidates are rows with is_use 1. Rows with goods_type 1 also need
			// PurchaseDropModule.IsFirstBuyShop to be true for shop type 7, the same type that
			// GetShopInfo reads from system_limit_time_content.
			List<int> IDList = new List<int>();
			foreach (KeyValuePair <int, CSV.system_limit_time_content> data in CSV.system_limit_time_content.ms_table)
			{
				if(data.Value.is_use == 1)
				{
					if(data.Value.goods_type == 1)
					{
						if(PurchaseDropModule.IsFirstBuyShop(7,data.Value.id) == true)
						{
							IDList.Add(data.Value.id);
						}
					}
					else
					{
						IDList.Add(data.Value.id);
					}
				}
			}
			// Unity's integer Random.Range excludes its upper bound, so the index stays in
			// 0..Count-1; with three candidates it is 0, 1 or 2.
			shopInfo.LimitShopID = IDList[Random.Range(0,IDList.Count)];
		}
	}

	/// <summary>
	/// Advances the limited-time shop one step per call: while it is open it checks for expiry, and
	/// while it is closed it checks whether the cooldown is over. Stamps are stored as strings and
	/// read back with long.Parse, so they must hold whole numbers.
	/// </summary>
	public static void UpdateLimitShop()
	{
		GameProperty gameProperty = PlayerData.Me.GetGProperty ();
		WorldBaseInfo worldInfo = PlayerData.Me.GetWorldInfo ();
		FileShopInfo shopInfo = PlayerData.Me.GetThisFileShopInfo();

		//判断限时商城的开关
		CSV.system_limit_time_def systemLimitTime = CSV.system_limit_time_def.Get (1);
		
		if (shopInfo.LimitShopIsOpen)
		{
			// Config hours are multiplied by 3600 before being compared with the elapsed
			// TheWorldTimeLong. With open_last_time 2 and an open stamp of 1000, the shop expires
			// once world time reaches 8200.
			if(systemLimitTime.open_last_time * 3600 - (worldInfo.TheWorldTimeLong - long.Parse( shopInfo.LimitShopOpenTime )) <= 0)
			{
				// While the hero's IsBuyLimitShop flag is true, the shop stays open past its
				// expiry, and the test repeats on each later call.
				if(PlayerData.Me.GetHero().IsBuyLimitShop == false)
				{
					shopInfo.LimitShopIsOpen = false;
					shopInfo.LimitShopCloseTime = "" + worldInfo.TheWorldTimeLong;
				}
			}
		}
		else
		{
			// Same test against the cooldown rolled at init or at the last reopen: with
			// LimitShopCDTime 3 and a close stamp of 500, the shop reopens at world time 11300.
			if(shopInfo.LimitShopCDTime * 3600 - (worldInfo.TheWorldTimeLong - long.Parse( shopInfo.LimitShopCloseTime )) <= 0)
			{
				shopInfo.LimitShopIsOpen = true;
				shopInfo.LimitShopOpenTime = "" + worldInfo.TheWorldTimeLong;
				shopInfo.LimitShopCloseTime = "" + worldInfo.TheWorldTimeLong;
				// A new cooldown and a new offer are drawn each time the shop opens, using the
				// same candidate filter as InitShopInfo.
				shopInfo.LimitShopCDTime = Random.Range(systemLimitTime.close_time_min,systemLimitTime.close_time_max);

				List<int> IDList = new List<int>();
				foreach (KeyValuePair <int, CSV.system_limit_time_content> data in CSV.system_limit_time_content.ms_table)
				{
					if(data.Value.is_use == 1)
					{
						if(data.Value.goods_type == 1)
						{
							if(PurchaseDropModule.IsFirstBuyShop(7,data.Value.id) == true)
							{
								IDList.Add(data.Value.id);
							}
						}
						else
						{
							IDList.Add(data.Value.id);
						}
					}
				}
				shopInfo.LimitShopID = IDList[Random.Range(0,IDList.Count)];
				
				// The shop panel is only added and initialised with Init(1,4) when neither the
				// guide panel nor the shop panel is already active.
				if(LoadPanel.PanelIsActive("GuidePanel") == false && LoadPanel.PanelIsActive("ShopPanel") == false)
				{
					LoadPanel.AddPanel("ShopPanel");
					ShopPanel.Me.Init(1,4);
				}
			}
		}
	}

	/// <summary>
	/// Looks up the row for ShopID in the config table chosen by ShopType (1 to 10) and returns the
	/// field chosen by RequestID. Requests 1 and 2 pass text keys through DescFormat.GetDesc,
	/// request 3 is the price, and the other codes vary per table. Any unhandled pair falls through
	/// to an empty string; for example, ShopType 3 with RequestID 2 returns "".
	/// </summary>
	public static string GetShopInfo(int ShopType , int ShopID ,int RequestID)
	{
		if(ShopType == 1)
		{
			CSV.system_first_pay_def SmallPay = CSV.system_first_pay_def.Get(ShopID);
			if(RequestID == 1)
			{
				return DescFormat.GetDesc(SmallPay.recharge_name);
			}
			else if(RequestID == 2)
			{
				return DescFormat.GetDesc(SmallPay.recharge_desc);
			}
			else if(RequestID == 3)
			{
				return "" + SmallPay.recharge_num;
			}
			else if(RequestID == 8)
			{
				return "0";
			}
		}
		else if(ShopType == 2)
		{
			CSV.system_mall_function_def SpecialItems = CSV.system_mall_function_def.Get(ShopID);
			if(RequestID == 1)
			{
				return DescFormat.GetDesc(SpecialItems.name);
			}
			else if(RequestID == 2)
			{
				return DescFormat.GetDesc(SpecialItems.desc);
			}
			else if(RequestID == 3)
			{
				return "" + SpecialItems.price;
			}
			else if(RequestID == 6)
			{
				return "" + SpecialItems.buy_time;
			}
			else if(RequestID == 7)
			{
				return "" + SpecialItems.mall_type;
			}
			else if(RequestID == 8)
			{
				return "0";
			}
		}
		else if(ShopType == 3)
		{
			// ShopID is ignored for this type; the row read is always 1300.
			CSV.system_vip_function_def MonthCard = CSV.system_vip_function_def.Get(1300);
			if(RequestID == 1)
			{
				return DescFormat.GetDesc(MonthCard.name);
			}
			else if(RequestID == 3)
			{
				return "" + MonthCard.price;
			}
			else if(RequestID == 8)
			{
				return "0";
			}
		}
		else if(ShopType == 4)
		{
			CSV.system_mall_diamond_def DiamondItem = CSV.system_mall_diamond_def.Get(ShopID);
			if(RequestID == 1)
			{
				return DescFormat.GetDesc(DiamondItem.name);
			}
			else if(RequestID == 2)
			{
				return DescFormat.GetDesc(DiamondItem.desc);
			}
			else if(RequestID == 3)
			{
				return "" + DiamondItem.price;
			}
			else if(RequestID == 4)
			{
				return "" + DiamondItem.original_price;
			}
			else if(RequestID == 5)
			{
				return "" + DescFormat.GetDesc(DiamondItem.original_tips);
			}
			else if(RequestID == 6)
			{
				return "" + DiamondItem.limit_times;
			}
			else if(RequestID == 8)
			{
				// Unlike the other types, request 8 returns this row's price_type instead of "0".
				return "" + DiamondItem.price_type;
			}
		}
		else if(ShopType == 5)
		{
			CSV.system_mall_appear_def SpecialAppearance = CSV.system_mall_appear_def.Get(ShopID);
			if(RequestID == 1)
			{
				return DescFormat.GetDesc(SpecialAppearance.name);
			}
			else if(RequestID == 2)
			{
				return DescFormat.GetDesc(SpecialAppearance.desc);
			}
			else if(RequestID == 3)
			{
				return "" + SpecialAppearance.price;
			}
			else if(RequestID == 6)
			{
				return "" + SpecialAppearance.buy_time;
			}
			else if(RequestID == 8)
			{
				return "0";
			}
		}
		else if(ShopType == 6)
		{
			CSV.system_recharge_diamond_def RechargeItem = CSV.system_recharge_diamond_def.Get(ShopID);
			if(RequestID == 1)
			{
				return DescFormat.GetDesc(RechargeItem.name);
			}
			else if(RequestID == 2)
			{
				return DescFormat.GetDesc(RechargeItem.desc);
			}
			else if(RequestID == 3)
			{
				return "" + RechargeItem.price;
			}
			else if(RequestID == 8)
			{
				return "0";
			}
		}
		else if(ShopType == 7)
		{
			CSV.system_limit_time_content LimitShopItem = CSV.system_limit_time_content.Get(ShopID);
			if(RequestID == 1)
			{
				return DescFormat.GetDesc(LimitShopItem.goods_name);
			}
			else if(RequestID == 2)
			{
				return DescFormat.GetDesc(LimitShopItem.goods_desc);
			}
			else if(RequestID == 3)
			{
				return "" + LimitShopItem.price;
			}
			else if(RequestID == 7)
			{
				return "" + LimitShopItem.goods_type;
			}
			else if(RequestID == 8)
			{
				return "0";
			}
		}

		else if(ShopType == 8)
		{
			CSV.gift_pack GiftPackage = CSV.gift_pack.Get(ShopID);
			if(RequestID == 1)
			{
				return DescFormat.GetDesc(GiftPackage.pack_name);
			}
			else if(RequestID == 2)
			{
				return DescFormat.GetDesc(GiftPackage.desc);
			}
			else if(RequestID == 3)
			{
				return "" + GiftPackage.price;
			}
			else if(RequestID == 4)
			{
				return "" + GiftPackage.price_before;
			}
			else if(RequestID == 6)
			{
				return "" + GiftPackage.buy_limit_time;
			}
			else if(RequestID == 8)
			{
				return "0";
			}
		}

		else if(ShopType == 9)
		{
			CSV.system_mall_package_def PackageItems = CSV.system_mall_package_def.Get(ShopID);
			if(RequestID == 1)
			{
				return DescFormat.GetDesc(PackageItems.name);
			}
			else if(RequestID == 2)
			{
				return DescFormat.GetDesc(PackageItems.desc);
			}
			else if(RequestID == 3)
			{
				return "" + PackageItems.price;
			}
			else if(RequestID == 4)
			{
				return "" + PackageItems.original_price;
			}
			else if(RequestID == 6)
			{
				return "" + PackageItems.limit_buy_times;
			}
			else if(RequestID == 8)
			{
				return "0";
			}
		}
		else if(ShopType == 10)
		{
			CSV.holiday_package_def HolidayPackage = CSV.holiday_package_def.Get(ShopID);
			if(RequestID == 1)
			{
				return DescFormat.GetDesc(HolidayPackage.name);
			}
			else if(RequestID == 2)
			{
				return DescFormat.GetDesc(HolidayPackage.desc);
			}
			else if(RequestID == 3)
			{
				return "" + HolidayPackage.price;
			}
			else if(RequestID == 4)
			{
				// No table field is read for requests 4 and 6 here; fixed strings are returned
				// instead.
				return "";
			}
			else if(RequestID == 6)
			{
				return "1";
			}
			else if(RequestID == 8)
			{
				return "0";
			}
		}
		return "";
	}

	/// <summary>
	/// Converts the current time to a whole-day count since 1970-01-01 and resets daily goods once
	/// that count passes the stored one.
	/// </summary>
	public static void UpdateDayShop()
	{
		FileShopInfo shopInfo  = PlayerData.Me.GetThisFileShopInfo();

		System.DateTime nowTime = TimeFormat.GetBeijingTime();
		System.DateTime starTime = new System.DateTime(1970, 1, 1);
		System.TimeSpan diff = new System.TimeSpan(nowTime.Ticks - starTime.Ticks);

		double refreshTime = shopInfo.DayShopUpdateTime;
		// The int cast truncates: 129600 seconds, which is 1.5 days, gives day 1.
		double newTime = (int)(diff.TotalSeconds / 86400);

		if(newTime > refreshTime)
		{
			shopInfo.DayShopUpdateTime = (int)newTime;
			// For each diamond-shop row with goods_type 2, the first shopInfoList entry that has
			// ShopType 4 and the same ShopID gets its Num zeroed. The break leaves any later
			// duplicate entries untouched.
			foreach (KeyValuePair <int, CSV.system_mall_diamond_def> data in CSV.system_mall_diamond_def.ms_table)
			{
				if(data.Value.goods_type == 2)
				{
					for(int i = 0; i <shopInfo.shopInfoList.Count;i++)
					{
						if(shopInfo.shopInfoList[i].ShopType == 4)
						{
							if(shopInfo.shopInfoList[i].ShopID == data.Value.id)
							{
								shopInfo.shopInfoList[i].Num = 0;
								break;
							}
							
						}
					}
				}
			}

			// An open shop panel is refreshed so that it shows the reset counts.
			if(LoadPanel.PanelIsActive("ShopPanel") == true)
			{
				ShopPanel.Me.ResetShopInfo();
			}

		}
	}

	public static void HandOutShop(int type , int id)
	{

	}

	/// <summary>
	/// Uses the same day count as UpdateDayShop but its own stored stamp, and resets rows with
	/// goods_type 3.
	/// </summary>
	public static void UpdateWeekShop()
	{
		FileShopInfo shopInfo  = PlayerData.Me.GetThisFileShopInfo();
		
		System.DateTime nowTime = TimeFormat.GetBeijingTime();
		System.DateTime starTime = new System.DateTime(1970, 1, 1);
		System.TimeSpan diff = new System.TimeSpan(nowTime.Ticks - starTime.Ticks);
		
		double refreshTime = shopInfo.WeekShopUpdateTime;
		double newTime = (int)(diff.TotalSeconds / 86400);
		
		// The gap must exceed 7, so a stamp of day 100 is first reset on day 108, not day 107.
		if(newTime - refreshTime > 7)
		{
			shopInfo.WeekShopUpdateTime = (int)newTime;
			foreach (KeyValuePair <int, CSV.system_mall_diamond_def> data in CSV.system_mall_diamond_def.ms_table)
			{
				if(data.Value.goods_type == 3)
				{
					for(int i = 0; i <shopInfo.shopInfoList.Count;i++)
					{
						if(shopInfo.shopInfoList[i].ShopType == 4)
						{
							if(shopInfo.shopInfoList[i].ShopID == data.Value.id)
							{
								shopInfo.shopInfoList[i].Num = 0;
								break;
							}
							
						}
					}
				}
			}
			
			if(LoadPanel.PanelIsActive("ShopPanel") == true)
			{
				ShopPanel.Me.ResetShopInfo();
			}
			
		}
	}
}
