/*
 * Save writes the four integers of this record into the given JsonData node, each under its own
 * field name.
 */
using LitJson;

/// <summary>
/// 一件商品的购买记录
/// </summary>
public class ShoppingInformation
{
    public int ShopType;    //商店类型
    public int ShopID;      //商品ID
    public int Num;         //购买次数
    public int BuyDay;      //购买的日子

    public void Save(JsonData json)
    {
        json["ShopType"] = ShopType;
        json["ShopID"] = ShopID;
        json["Num"] = Num;
        json["BuyDay"] = BuyDay;
    }
}
