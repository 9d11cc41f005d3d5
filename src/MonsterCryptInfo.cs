/*
 * Holds crypt progress and idle earnings, writing them into a LitJson object: Lv as a number,
 * LastGetRewardTime as a string, and both reward lists through PropInfo.SaveList.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 变异地穴：已通过的层数和挂机收益
/// </summary>
public class MonsterCryptInfo
{
    public int Lv;                                          //已通过的层数
    public string LastGetRewardTime = "0";                  //上次领取挂机奖励的北京时间(秒)，"0" 未开始
    public List<PropInfo> FixPropList = new List<PropInfo>();   //挂机固定收益
    public List<PropInfo> OtherPropList = new List<PropInfo>(); //挂机随机收益

    public void Save(JsonData json)
    {
        json["Lv"] = Lv;
        json["LastGetRewardTime"] = LastGetRewardTime;
        json["FixPropList"] = PropInfo.SaveList(FixPropList);
        json["OtherPropList"] = PropInfo.SaveList(OtherPropList);
    }
}
