// Stand-in for the TalkingData game analytics SDK (TalkingDataGA, TDGAAccount, TDGAMission,
// TDGAVirtualCurrency, TDGAItem). Nothing is sent anywhere: each call is logged to standard error.
using System;
using System.Collections.Generic;

public enum AccountType
{
	ANONYMOUS
}

public static class TalkingDataGA
{
	internal static void Log(string call)
	{
		Console.Error.WriteLine("TalkingData: " + call);
	}

	public static void OnStart(string appId, string channelId)
	{
		Log("OnStart " + appId + " " + channelId);
	}

	public static void OnEnd()
	{
		Log("OnEnd");
	}

	// The device the stand-in runs on is this machine.
	public static string GetDeviceId()
	{
		return Environment.MachineName;
	}

	public static void OnEvent(string eventId, Dictionary<string, object> eventData)
	{
		List<string> parts = new List<string>();
		if (eventData != null)
		{
			foreach (KeyValuePair<string, object> kv in eventData)
			{
				parts.Add(kv.Key + "=" + kv.Value);
			}
		}
		Log("OnEvent " + eventId + " {" + string.Join(", ", parts) + "}");
	}
}

public class TDGAAccount
{
	private string m_AccountId;

	public static TDGAAccount SetAccount(string accountId)
	{
		TalkingDataGA.Log("SetAccount " + accountId);
		return new TDGAAccount { m_AccountId = accountId };
	}

	public void SetAccountType(AccountType type)
	{
		TalkingDataGA.Log("SetAccountType " + m_AccountId + " " + type);
	}
}

public static class TDGAMission
{
	public static void OnBegin(string missionId)
	{
		TalkingDataGA.Log("Mission.OnBegin " + missionId);
	}

	public static void OnCompleted(string missionId)
	{
		TalkingDataGA.Log("Mission.OnCompleted " + missionId);
	}

	public static void OnFailed(string missionId, string cause)
	{
		TalkingDataGA.Log("Mission.OnFailed " + missionId + " " + cause);
	}
}

public static class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
	{
		TalkingDataGA.Log("VirtualCurrency.OnChargeRequest " + orderId + " " + iapId + " " + currencyAmount + " " + currencyType + " " + virtualCurrencyAmount + " " + paymentType);
	}

	public static void OnChargeSuccess(string orderId)
	{
		TalkingDataGA.Log("VirtualCurrency.OnChargeSuccess " + orderId);
	}
}

public static class TDGAItem
{
	public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
	{
		TalkingDataGA.Log("Item.OnPurchase " + item + " " + itemNumber + " " + priceInVirtualCurrency);
	}
}
