/*
 * Holds account, real-name and pending-order fields as plain strings and numbers. Save copies them
 * one to one into a JsonData node, with no checks on their values.
 */
using LitJson;

/// <summary>
/// 本机上次登录的账号信息、实名信息和未完成订单
/// Saved inside GameSystem. LoginTime marks the start of this run's play time and is not written.
/// </summary>
public class UserInformation
{
    public int bindingType;
    public string OldLoginID = string.Empty;    //上一次登录账号
    public string OldPassWorld = string.Empty;
    public string OldEmail = string.Empty;
    public string OldFileID = string.Empty;
    public string LastRaceTime = string.Empty;  //下载记录文件的时间
    public string LastLoginTime = string.Empty;
    public string LoginTime = "0";              //本次登录时间(秒)
    public int age;                             //账号年龄
    public bool IsAuth;                         //已实名认证
    public string name = string.Empty;          //认证姓名
    public string OrderString = string.Empty;   //未完成订单
    public string OrderShopID = string.Empty;
    /// <summary>
    /// A plain counter; nothing in this class lowers it or keeps it from going below zero.
    /// </summary>
    public int FindOrderTimes;                  //订单剩余查询次数

    //存储系统
    public void Save(JsonData json)
    {
        // Each key is the field name with its casing, so bindingType, age and name are lowercase
        // in the save.
        json["bindingType"] = bindingType;
        json["OldLoginID"] = OldLoginID;
        json["OldPassWorld"] = OldPassWorld;
        json["OldEmail"] = OldEmail;
        json["OldFileID"] = OldFileID;
        json["LastRaceTime"] = LastRaceTime;
        json["LastLoginTime"] = LastLoginTime;
        json["age"] = age;
        json["IsAuth"] = IsAuth;
        json["name"] = name;
        json["OrderString"] = OrderString;
        json["OrderShopID"] = OrderShopID;
        json["FindOrderTimes"] = FindOrderTimes;
    }
}
