using UnityEngine;
using System.Collections.Generic;
using System;

using LitJson;

/// <summary>
/// 所有跟广告相关信息
/// </summary>
public class AdvertisementInfo
{
    /// <summary>
    /// 只是为了打开广告记录
    /// </summary>
    public AdvertisementType Type = AdvertisementType.无;

    /// <summary>
    /// 是否可以播放广告
    /// </summary>
    public bool IsCanPlayAds=false;

    /// <summary>
    /// 任务ID
    /// </summary>
    public int TaskID;
    /// <summary>
    /// 建造ID
    /// </summary>
    public int BuildID;
    /// <summary>
    /// 属性奖励ID
    /// </summary>
    public int AttribID;

    /// <summary>
    /// 奖励类型
    /// </summary>
    public int RewardType;

    /// <summary>
    /// 奖励类型ID
    /// </summary>
    public int RewardID;
    /// <summary>
    /// 奖励数量
    /// </summary>
    public int RewardNum;
    /// <summary>
    /// 是否是猫头鹰信件奖励
    /// </summary>
    public bool IsShowOwl;
    /// <summary>
    /// 猫头鹰路上背包数据
    /// </summary>
    public List<int> OwlBagList=new List<int>();
    /// <summary>
    /// owl飞行开始时间
    /// </summary>
    public string OwlStartTime="0";
    /// <summary>
    /// 属性广告次数
    /// </summary>
    public int AttribAdTimes;
    /// <summary>
    /// 治疗药水数量
    /// </summary>
    public int GetHpDrugNum=0;
    /// <summary>
    /// 精神药水数量
    /// </summary>
    public int GetSpiritDrugNum=0;
    /// <summary>
    /// 药品药水数量
    /// </summary>
    public int GetFoodDrugNum=0;
    /// <summary>
    /// 上次计算药水当前时间
    /// </summary>
    public int UpdateDrugNumDay=0;
    /// <summary>
    /// 是否观看过广告得到的任务
    /// </summary>
    public List<int> ViewAdTaskID = new List<int>();
 
    /// <summary>
    /// 完成章节次数广告
    /// </summary>
    public int FinishChapterAD = 0;
    //存储系统
    public void Save(JsonData json)
    {
        // Save writes only the owl, drug, counter and list fields. Type, IsCanPlayAds, TaskID,
        // BuildID, AttribID and the Reward fields are not written, so after reload they hold their
        // defaults (Type is 无, IsCanPlayAds is false).
        json["IsShowOwl"] = IsShowOwl;
        // OwlStartTime is kept and saved as a string. Its default is "0", not an empty string.
        json["OwlStartTime"] = OwlStartTime;
        json["AttribAdTimes"] = AttribAdTimes;
        json["GetHpDrugNum"] = GetHpDrugNum;
        json["GetSpiritDrugNum"] = GetSpiritDrugNum;
        json["GetFoodDrugNum"] = GetFoodDrugNum;
        // UpdateDrugNumDay is saved together with the three drug counts it goes with. If it were
        // dropped, the counts would be reloaded without the day they were last worked out for.
        json["UpdateDrugNumDay"] = UpdateDrugNumDay;
        json["FinishChapterAD"] = FinishChapterAD;
        // Setting the Array type first means an empty OwlBagList or ViewAdTaskID still saves as
        // [].
        JsonData array = new JsonData();
        array.SetJsonType(JsonType.Array);
        foreach (var item in OwlBagList)
        {           
            array.Add(item);
        }
        json["OwlBagList"] = array;
        array = new JsonData();
        array.SetJsonType(JsonType.Array);
        foreach (var item in ViewAdTaskID)
        {
            array.Add(item);
        }
        json["ViewAdTaskID"] = array;
    }
}
