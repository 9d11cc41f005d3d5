/*
 * Save writes the three month-card fields into the given JsonData node under their own names, and
 * keeps BuyVIPTime as a string.
 */
using LitJson;

/// <summary>
/// 月卡信息
/// </summary>
public class VipInfo
{
    public bool IsBuyVIP;               //是否已购买月卡
    public string BuyVIPTime = "0";     //购买时的世界时间
    public int GetVIPGiftDay;           //上次领取每日奖励的日子

    public void Save(JsonData json)
    {
        json["IsBuyVIP"] = IsBuyVIP;
        json["BuyVIPTime"] = BuyVIPTime;
        json["GetVIPGiftDay"] = GetVIPGiftDay;
    }
}
