/*
 * Holds the saved state of one lost-land exploration: the flags and times of a run, its speed and
 * resource values, the boxes, bosses and tasks reached, and the shop and explore-state objects it
 * owns. Save is the only method. It copies every field except ClickEventID into the LitJson object
 * it is given, under a key equal to the field name. Lists become JSON arrays. Dictionaries become
 * JSON objects. The shop, the explore state, each EventInfo and each PropInfo write themselves
 * through their own Save calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;


public class LostLandInfo 
{
    /// <summary>
    /// 探索节点数据
    /// </summary>
    public int ClickEventID;
    public bool IsGetFirstBoxEvent; //第一次开箱子
    /// <summary>
    /// The explore flags start with a finished, first-time run. IsStartExplore is false and the
    /// others are true, so a new instance saves as "no run in progress" until other code changes
    /// them.
    /// </summary>
    public bool IsFirstExplore = true;
    public bool IsEndExplore = true;
    public bool IsStartExplore=false;   
    public bool IsFinishExplore = true;
	public int MapID;
    /// <summary>
    /// The four times are doubles and are saved as JSON numbers as they are, without conversion.
    /// </summary>
    public double StartTime;
    public double EndTime;
    public double PropSpeedUpTime;
    public double LastUpdateProgressTime;
    /// <summary>
    /// These three values start at 100 and are saved as plain integers, so a missing change keeps
    /// them at the default 100.
    /// </summary>
    public int MoveSpeed=100;
    public int ResourceExpendsSpeed=100;
    public int QuestPointPara=100;                                  //任务点数量系数增加，默认为100
    public int SecondDropPara = 0;                           
    public int NowBoxId;
    public int NextBoxID;
    public int AddResourceValueLimit;                      //增加资源上限
    public double ResourceValue;
    public int ExploreBoxNum; //累计开宝箱数量
    public double ExpendsResourceValue; //花费掉的资源值
    public int ExploreTimes; // 探索次数
    public int PassRoundTimes; // 通关 次数
    /// <summary>
    /// Save turns each EventInfo into its own JSON object, and the array keeps the list order.
    /// </summary>
    public List<EventInfo> EventList = new List<EventInfo>();       
    public LostLandExploreState  lostLandExploreState = new LostLandExploreState();
    public LosLandShop losLandShop = new LosLandShop();
    public List<PropInfo> DropList = new List<PropInfo>();
    /// <summary>
    /// The keys are strings because Save copies each pair straight into a JSON object, where every
    /// key becomes a property name.
    /// </summary>
    public Dictionary<string, int> BoxLvDic = new Dictionary<string, int>();
    public Dictionary<string, int> ExpendsDic = new Dictionary<string, int>();
    public Dictionary<string, int> AllExpendsDic = new Dictionary<string, int>();
    public Dictionary<string, int> ExploreBoxNumDic = new Dictionary<string, int>();

    public List<int> UnLockBox = new List<int>();
    public int ExploreExperience; //探索经验
    public List<int> SkillsLearnedList = new List<int>();
    public int ChallengeBossTimes; //挑战boss次数
    public List< int> BossList = new List<int>();
    public int FightMonsterID = 0; //当前进攻的monster
    public int ChallengeBossWinTimes; //挑战boss 胜利次数
    public Dictionary<string, int> WinBossTimes = new Dictionary<string, int>(); //胜利次数
    public List<int> FinishTaskList = new List<int>();
    public Dictionary<string, int> TaskIntegral = new Dictionary<string, int>();

    //存储系统
    public void Save(JsonData json)
    {
        // The caller supplies and owns the target object. Save only sets keys on it, so keys
        // already present and not written here are left as they were.
        json["IsFirstExplore"] = IsFirstExplore;
        json["IsGetFirstBoxEvent"] = IsGetFirstBoxEvent;
        json["IsStartExplore"]=IsStartExplore;
        json["IsEndExplore"]=IsEndExplore;
        json["MapID"]=MapID;
        json["StartTime"]=StartTime;
        json["EndTime"]=EndTime;
        json["PropSpeedUpTime"]=PropSpeedUpTime;
        json["LastUpdateProgressTime"]=LastUpdateProgressTime;
        json["IsFinishExplore"]=IsFinishExplore;
        json["SecondDropPara"] = SecondDropPara; 
        json["NowBoxId"]=NowBoxId;
        json["NextBoxID"]=NextBoxID;
        json["AddResourceValueLimit"]= AddResourceValueLimit;
        json["ResourceValue"]=ResourceValue;
        json["ExploreBoxNum"]=ExploreBoxNum;
        json["ExpendsResourceValue"]=ExpendsResourceValue;
        json["MoveSpeed"]=MoveSpeed;
        json["ResourceExpendsSpeed"]=ResourceExpendsSpeed;
        json["QuestPointPara"]=QuestPointPara;
        json["ExploreTimes"] = ExploreTimes;
        json["PassRoundTimes"] = PassRoundTimes;
        json["ExploreExperience"] = ExploreExperience;

        json["ChallengeBossTimes"] = ChallengeBossTimes;
        json["ChallengeBossWinTimes"] = ChallengeBossWinTimes;
        // Each collection gets a fresh JsonData whose type is set before any item is added, so an
        // empty list is still stored as an empty array.
        JsonData array = new JsonData();
        array.SetJsonType(JsonType.Array);
        foreach (var item in EventList)
        {
            JsonData data1 = new JsonData();
            data1.SetJsonType(JsonType.Object);
            item.Save(data1);
            array.Add(data1);
        }
        json["EventList"] = array;

        // The variable named array is reused here for an object; losLandShop.Save fills it, and
        // the result is nested under "losLandShop".
        array = new JsonData();
        array.SetJsonType(JsonType.Object);
        losLandShop.Save(array);
        json["losLandShop"] = array;

        array = new JsonData();
        array.SetJsonType(JsonType.Object);
        // The explore state is nested the same way: it writes into its own object before that
        // object is attached.
        lostLandExploreState.Save(array);        
        json["lostLandExploreState"] = array;

        array = new JsonData();
        array.SetJsonType(JsonType.Array);
        // The ints are added one by one, so order and duplicates in UnLockBox are kept as they
        // are.
        foreach (int item in UnLockBox)
        {           
            array.Add(item);
        }
        json["UnLockBox"] = array;

        array = new JsonData();
        array.SetJsonType(JsonType.Array);
        foreach (int item in SkillsLearnedList)
        {            
                array.Add(item);            
        }
        json["SkillsLearnedList"] = array;
        array = new JsonData();
        array.SetJsonType(JsonType.Array);
        foreach (int item in BossList)
        {
            array.Add(item);
        }
        json["BossList"] = array;
        array = new JsonData();
        array.SetJsonType(JsonType.Array);
        foreach (int item in FinishTaskList)
        {
            array.Add(item);
        }
        json["FinishTaskList"] = array;

        array = new JsonData();
        array.SetJsonType(JsonType.Array);
        // Each PropInfo writes itself into a new object, the same as EventList, so DropList is
        // saved as an array of objects and not as bare ids.
        foreach (PropInfo item in DropList)
        {
            JsonData data1 = new JsonData();
            data1.SetJsonType(JsonType.Object);
            item.Save(data1);
            array.Add(data1);
        }
        json["DropList"] = array;

        array = new JsonData();
        array.SetJsonType(JsonType.Object);
        // The loop walks the keys and reads each value by indexer. For example, a BoxLvDic holding
        // {"3": 2} is saved as "BoxLvDic": {"3": 2}.
        foreach (string item in BoxLvDic.Keys)
        {
            array[item] = BoxLvDic[item];
        }
        json["BoxLvDic"] = array;
        array = new JsonData();
        array.SetJsonType(JsonType.Object);
        foreach (string item in ExpendsDic.Keys)
        {
            array[item] = ExpendsDic[item];
        }
        json["ExpendsDic"] = array;

        array = new JsonData();
        array.SetJsonType(JsonType.Object);
        foreach (string item in AllExpendsDic.Keys)
        {
            array[item] = AllExpendsDic[item];
        }
        json["AllExpendsDic"] = array;

        array = new JsonData();
        array.SetJsonType(JsonType.Object);
        foreach (string item in ExploreBoxNumDic.Keys)
        {
            array[item] = ExploreBoxNumDic[item];
        }
        json["ExploreBoxNumDic"] = array;
        array = new JsonData();
        array.SetJsonType(JsonType.Object);
        // WinBossTimes and TaskIntegral follow the same pattern; an empty dictionary is saved as
        // an empty object.
        foreach (string item in WinBossTimes.Keys)
        {
            array[item] = WinBossTimes[item];
        }
        json["WinBossTimes"] = array;
        array = new JsonData();
        array.SetJsonType(JsonType.Object);
        foreach (string item in TaskIntegral.Keys)
        {
            array[item] = TaskIntegral[item];
        }
        json["TaskIntegral"] = array;
    }
}
