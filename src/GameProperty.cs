/*
 * Holds the player's diamonds, total top-up, month card, permissions and owned items, and writes
 * them into a LitJson object. Save writes the two counters and nests Vip and functionAccess, each
 * in its own new object. It turns shopInfoList into an array of objects and every ID list into an
 * array through IntArray, which FunctionAccess also uses.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 游戏属性：钻石、充值和已购买的商品与权限
/// Saved in FileSave.txt, so purchases hold for every save slot.
/// </summary>
public class GameProperty
{
    public int Diamond;                                             //钻石
    public int InvestMoney;                                         //累计充值金额
    public VipInfo Vip = new VipInfo();                             //月卡
    public FunctionAccess functionAccess = new FunctionAccess();    //已购买的功能权限
    public List<ShoppingInformation> shopInfoList = new List<ShoppingInformation>(); //已购买的商品
    public List<int> BuyAccessList = new List<int>();               //已购买的功能商品
    public List<int> BuySkillList = new List<int>();                //已购买强化的技能
    public List<int> RoleList = new List<int>();                    //已解锁角色
    public List<int> TalentList = new List<int>();                  //已购买天赋
    public List<int> SkinList = new List<int>();                    //英雄皮肤
    public List<int> HeadframeList = new List<int>();               //英雄头像框
    public List<int> HomeSkinList = new List<int>();                //家园皮肤
    public List<int> HomeDecorateList = new List<int>();            //家园玩偶

    //存储系统
    public void Save(JsonData json)
    {
        // Keys match field names; the caller's json must accept string keys, and keys already
        // present are replaced.
        json["Diamond"] = Diamond;
        json["InvestMoney"] = InvestMoney;
        JsonData data = new JsonData();
        data.SetJsonType(JsonType.Object);
        Vip.Save(data);
        json["Vip"] = data;
        // A new object is needed here: reusing the one already stored under "Vip" would make
        // functionAccess write its keys into the month card entry.
        data = new JsonData();
        data.SetJsonType(JsonType.Object);
        functionAccess.Save(data);
        json["functionAccess"] = data;
        data = new JsonData();
        // Typed as an array first, so an empty shopInfoList still saves as [].
        data.SetJsonType(JsonType.Array);
        // Items keep list order, and each writes into its own new object.
        foreach (ShoppingInformation item in shopInfoList)
        {
            JsonData data1 = new JsonData();
            data1.SetJsonType(JsonType.Object);
            item.Save(data1);
            data.Add(data1);
        }
        json["shopInfoList"] = data;
        json["BuyAccessList"] = IntArray(BuyAccessList);
        json["BuySkillList"] = IntArray(BuySkillList);
        json["RoleList"] = IntArray(RoleList);
        json["TalentList"] = IntArray(TalentList);
        json["SkinList"] = IntArray(SkinList);
        json["HeadframeList"] = IntArray(HeadframeList);
        json["HomeSkinList"] = IntArray(HomeSkinList);
        json["HomeDecorateList"] = IntArray(HomeDecorateList);
    }

    /// <summary>
    /// An empty list still saves as [].
    /// </summary>
    internal static JsonData IntArray(List<int> list)
    {
        JsonData array = new JsonData();
        array.SetJsonType(JsonType.Array);
        // Items are added in list order, and duplicates are kept.
        foreach (int item in list)
        {
            array.Add(item);
        }
        return array;
    }
}
