/*
 * Holds game save records for the hero, pet, monsters, races, buildings, quests and several puzzle
 * states as plain public fields. Each class has a Save method that writes its fields into a
 * LitJson JsonData object, using keys spelled exactly like the fields. HeroInfo.Save is the root
 * of a tree of these calls. For each nested record or list it creates a fresh JsonData, sets its
 * type to Object or Array, and fills it through the child's Save or by adding elements. It then
 * stores the result under one key. Save only writes and returns nothing, so the caller owns the
 * JsonData and decides when to serialize it.
 */
using System;
using System.Collections.Generic;
using LitJson;

//存储 英雄 位置信息
public class HeroMoveState
{
    #region 玩家数据 相关 变量
    /// <summary>
    /// Save writes this through an (int) cast, so the saved key holds a number rather than a member
    /// name.
    /// </summary>
    public PlayerState state;

    public int MapID = 1000; //地图ID
    /// <summary>
    /// Times in these records are strings defaulting to "0". Save copies them unchanged, so
    /// whatever format callers store is exactly what gets written.
    /// </summary>
    public string IntoMapTime = "0"; //进入地图的时间

    /// <summary>
    /// Coordinates here are strings, unlike the int x/y pairs used by Pet, MonsterInfo,
    /// RaceModelInfo and DefenseBuild.
    /// </summary>
    public string Position_x; //位置X
    public string Position_y; //位置Y

    #region 

    public bool IsMoving;
    public bool IsDetectionMoveEvent_1;
    public bool IsDetectionMoveEvent_2;
    public bool IsDetectionMoveEvent_3;

    public int DestinationID;
    public int StartPlaceID;
    public int EventID;

    public bool IsArrive;
    #endregion

    #endregion

    #region 玩家数据 相关 函数
    /// <summary>
    /// Writes all thirteen fields of this record into the JsonData passed in, in place.
    /// HeroInfo.Save hands it a fresh object that it then stores under MoveState.
    /// </summary>
    public void Save(JsonData json)  // 写
    {
        // The cast turns state into one of the value kinds JsonData converts implicitly: int,
        // long, double, bool or string.
        json["state"] = (int)state;

        json["MapID"] = MapID;
        json["IntoMapTime"] = IntoMapTime;

        json["Position_x"] = Position_x;
        json["Position_y"] = Position_y;
        #region
        json["IsMoving"] = IsMoving;
        json["IsDetectionMoveEvent_1"] = IsDetectionMoveEvent_1;
        json["IsDetectionMoveEvent_2"] = IsDetectionMoveEvent_2;
        json["IsDetectionMoveEvent_3"] = IsDetectionMoveEvent_3;
        json["DestinationID"] = DestinationID;
        json["StartPlaceID"] = StartPlaceID;
        json["EventID"] = EventID;
        json["IsArrive"] = IsArrive;
        #endregion

    }
    #endregion

}

/// <summary>
/// One timed effect. HeroInfo keeps these in BuffDic keyed by string and writes each one as its own
/// nested object under the same key.
/// </summary>
public class BuffInfo
{
    #region BuffInfo相关 变量
    public int ID;
    public string StartTime = "0";
    public string ContinueTime = "0";
    public string LastEffectTime = "0";
    #endregion

    #region BuffInfo相关 函数
    public void Save(JsonData json)  // 写
    {
        json["ID"] = ID;
        json["StartTime"] = StartTime;
        json["ContinueTime"] = ContinueTime;
    }
    #endregion

}

/// <summary>
/// Sleep and elfball state for the hero. HeroInfo.Save nests this under the heroState key.
/// </summary>
public class HeroState
{
    #region 玩家状态 相关 变量

    public bool IsSleep;
    public string SleepStartTime = "0";
    public string SleepEndTime = "0";
    public int SleepCDTime;
    public int SleepContinueTime;
    public int bedID;

    public bool IsUseElfball;
    public int ElfballID;
    public int ElfballType;

    #endregion

    #region 玩家状态 相关 函数

    public void Save(JsonData json)  // 写
    {
        json["IsSleep"] = IsSleep;
        json["SleepStartTime"] = SleepStartTime;
        json["SleepEndTime"] = SleepEndTime;
        json["SleepCDTime"] = SleepCDTime;
        json["SleepContinueTime"] = SleepContinueTime;
        json["bedID"] = bedID;
    }
    #endregion

}

/// <summary>
/// A day and an hour value kept as two ints and written under keys of the same names.
/// </summary>
public class TimeUpadteInfo
{
    #region 时间更新 相关 变量

    public int LastUpdateDay;
    public int LastUpdateHour;

    #endregion

    #region 时间更新 相关 函数
    public void Save(JsonData json)  // 写
    {
        json["LastUpdateDay"] = LastUpdateDay;
        json["LastUpdateHour"] = LastUpdateHour;
    }
    #endregion

}

/// <summary>
/// The hero's pet. HeroInfo.Save nests it under the pet key. Its skills are written the same way
/// MonsterInfo writes them: an int array plus a nested skillState object.
/// </summary>
public class Pet
{
    #region 宠物 相关 变量

    public int StrengthenLv;
    public int AdvancedLv;
    public int ID;

    /// <summary>
    /// Created with the record, because Save calls skillState.Save directly. If this field is set
    /// to null, Save throws before it finishes writing the pet.
    /// </summary>
    public SkillEffectState skillState = new SkillEffectState();
    public List<int> SkillList = new List<int>();

    public int FoodValue; //食用次数
    public int Hp;   //宠物HP
    public int MaxHp;   //宠物MaxHp
    public int x;
    public int y;
    #endregion

    #region 
    public void Save(JsonData json)  // 写
    {
        json["StrengthenLv"] = StrengthenLv;
        json["AdvancedLv"] = AdvancedLv;
        json["ID"] = ID;

        json["FoodValue"] = FoodValue;
        json["Hp"] = Hp;
        json["MaxHp"] = MaxHp;
        json["x"] = x;
        json["y"] = y;

        {
            // Typing the node as Array before adding makes an empty SkillList still come out as []
            // instead of an untyped node.
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Array);
            // Ids are added in list order, so the saved array keeps the same order as SkillList.
            foreach (int i in SkillList)
            {
                tempjson.Add(i);
            }
            json["SkillList"] = tempjson;
        }
        {
            // The child writes into its own object, which is then stored under skillState. The
            // child's keys stay nested one level down and never mix with this record's keys.
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Object);
            skillState.Save(tempjson);
            json["skillState"] = tempjson;
        }
    }

    #endregion
}

/// <summary>
/// Four ints written flat. RaceInfo saves one of these for each entry in its RaceModelList.
/// </summary>
public class RaceModelInfo
{
    #region 种族模型 相关 变量


    public int MaxNum;
    public int Num;

    public int x;
    public int y;

    #endregion


    #region 种族模型 相关 函数

    public void Save(JsonData json)  // 写
    {
        json["MaxNum"] = MaxNum;
        json["Num"] = Num;
        json["x"] = x;
        json["y"] = y;
    }

    #endregion
}

/// <summary>
/// A race record with an ID, a count, a death time string and a list of model entries.
/// </summary>
public class RaceInfo
{
    #region 种族 相关 变量

    public int ID;
    public string DeadTime = "0";

    public int Num;

    public List<RaceModelInfo> RaceModelList = new List<RaceModelInfo>();
    #endregion

    #region  种族 相关 函数

    public void Save(JsonData json)  // 写
    {
        json["ID"] = ID;
        json["Num"] = Num;
        json["DeadTime"] = DeadTime;
        {
            // Builds the model array. Each entry gets a new Object node filled by its own Save and
            // is appended in list order. For example, two models give
            // [{MaxNum,Num,x,y},{MaxNum,Num,x,y}], and an empty list gives [].
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Array);

            for (int i = 0; i < RaceModelList.Count; i++)
            {
                JsonData tempjson1 = new JsonData();
                tempjson1.SetJsonType(JsonType.Object);

                RaceModelList[i].Save(tempjson1);
                tempjson.Add(tempjson1);
            }

            json["RaceModelList"] = tempjson;
        }
    }

    #endregion

}


/// <summary>
/// Battle record for one monster. Its Save follows Pet's layout for SkillList and skillState, and
/// also writes TabID, ModleIndex and IsIncarnate.
/// </summary>
public class MonsterInfo
{
    #region 怪物信息 相关 变量

    public int ID;          // 怪物战斗信息表的ID
    public int FoodValue; //食用次数
    public int Hp;          // 怪物当前的hp
    public int MaxHp;       // 怪物最大可能的hp
    public bool IsIncarnate;//是否为分身
    public int ModleIndex;

    public int x;            //在战场中所在的x、y
    public int y;

    public int TabID;

    /// <summary>
    /// Each monster creates its own SkillEffectState, so effect flags written for one monster
    /// belong to that monster alone.
    /// </summary>
    public SkillEffectState skillState = new SkillEffectState();
    public List<int> SkillList = new List<int>();
    public bool IsBoss = false;         //保存猎人是否为boss
    public bool IsTurtles = false;      //保存怪物是否为龟壳怪物
    public int TurtlesIndex = 0;         //保存龟壳怪物的颜色状态
    #endregion

    #region  怪物信息 相关 函数

    public void Save(JsonData json)  // 写
    {
        json["ID"] = ID;
        json["FoodValue"] = FoodValue;
        json["Hp"] = Hp;
        json["MaxHp"] = MaxHp;
        json["ModleIndex"] = ModleIndex;

        json["x"] = x;
        json["y"] = y;

        json["TabID"] = TabID;
        json["IsIncarnate"] = IsIncarnate;
        {
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Array);
            foreach (int i in SkillList)
            {
                tempjson.Add(i);
            }
            json["SkillList"] = tempjson;
        }
        {
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Object);
            skillState.Save(tempjson);
            json["skillState"] = tempjson;
        }
    }

    #endregion

}

//英雄状态，存储在医院
public class LifeAttribState
{
    #region 人物属性限制 相关 变量 

    //0:正常，1：低于10 HP不回复，2：低于0 HP不回复，且复活时，HP和还原，但行动要被扣除
    public int HightTempState = 0;  //高温状态
    /// <summary>
    /// These are plain int codes that Save writes unchanged. VigorState and FoodState start at 1
    /// and 6 rather than 0, and DeadReason uses the same two defaults.
    /// </summary>
    public int DownTempState = 0;   //低温状态
    public int VigorState = 1;//出门失败两次，将惩罚体力
    public int FoodState = 6;//吃饭失败两次，将惩罚体力
    public int Inner_injuryState = 0;//每秒掉血10HP，玩家打坐时不会受到伤害，持续5分钟
    public int Outer_injuryState = 0;//每秒掉血10HP，将会死亡获取此状态，持续5分钟
    #endregion

    #region 人物属性限制 相关函数 

    /// <summary>
    /// Writes all six state codes. HeroInfo.Save nests them under lifeAttribState.
    /// </summary>
    public void Save(JsonData json)  // 写
    {
        json["VigorState"] = VigorState;
        json["FoodState"] = FoodState;
        json["HightTempState"] = HightTempState;
        json["DownTempState"] = DownTempState;
        json["Inner_injuryState"] = Inner_injuryState;
        json["Outer_injuryState"] = Outer_injuryState;
    }
    #endregion
}


//英雄死亡状态
public class DeadReason
{
    #region 英雄死亡状态 

    /// <summary>
    /// HeroInfo.Save nests this record under DeadInfo, with all five fields written flat.
    /// </summary>
    public int MonsterID;        //死亡怪物id
    public bool IsBoss;             //死亡是否Boss
    public int DeleteHp;            //死亡减血量

    public int VigorState = 1;     //死亡原因
    public int FoodState = 6;       //死亡原因

    
    #endregion

    #region 英雄死亡状态相关函数 

    public void Save(JsonData json)  // 写
    {
        json["DeleteHp"] = DeleteHp;
        json["VigorState"] = VigorState;
        json["FoodState"] = FoodState;
        json["MonsterID"] = MonsterID;
        json["IsBoss"] = IsBoss;
    }
    #endregion
}

/// <summary>
/// Skill effect flags and round counters. The hero, the pet and each monster each create their own
/// instance at construction and write it under a skillState key.
/// </summary>
public class SkillEffectState
{
    public bool IsInvisibility;     //1.1级6.15不能用了
    public int InvisibilityRound;   //1轮中连续触发 30秒 下一回合也行

    public bool IsLook;

    public bool IsChaseAtt;

    public bool IsImprison;
    public int ImprisonRound;   //连续触发30秒 下一回合也行


    public bool IsQuickKill;    //持续一次，攻击完就变普通攻击

    public bool IsFirstAtt;     //使用一次，直接秒BOSS
    public int FirstAttRound;   //持续2回合

    public List<int> NeedAnimationSkillList = new List<int>();

    /// <summary>
    /// Writes the three bool flags IsInvisibility, IsImprison and IsQuickKill into the object that
    /// the owner's Save created.
    /// </summary>
    public void Save(JsonData json)  // 写
    {
        json["IsInvisibility"] = IsInvisibility;
        json["IsImprison"] = IsImprison;
        json["IsQuickKill"] = IsQuickKill;
    }
}



/// <summary>
/// Root save record for the hero. It holds scalar stats, lists, dictionaries and the nested records
/// defined above, and its Save turns the whole hero into one JSON object tree.
/// </summary>
public class HeroInfo
{
    #region 英雄数据

    public int StrengthenLv;
    public int AdvancedLv;
    public bool IsBuyLimitShop;
    public int EventValue;
    public int NowOpenChapterID = 1;

    public string Name = string.Empty; //角色名称
    public int ID;              //Scripts(英雄战斗属性表).txt 对应的 ID
    public HeroState heroState = new HeroState();
    public DeadReason DeadInfo = new DeadReason();
    public LifeAttribState lifeAttribState = new LifeAttribState();
    public HeroMoveState MoveState = new HeroMoveState();

    /// <summary>
    /// AttribList and AttribParaList are written as string arrays in list order.
    /// AchievementAddAttrib becomes a JSON object whose keys are the dictionary keys.
    /// </summary>
    public List<string> AttribList = new List<string>();       //英雄属性列表
    public Dictionary<string, string> AchievementAddAttrib = new Dictionary<string, string>(); //成就对应的属性加成
    public List<string> AttribParaList = new List<string>();   //英雄属性入参数列表

    /// <summary>
    /// Hp, Vigor, Food and the two injury values are doubles, so Save writes them as JSON numbers
    /// and keeps their fractions. The Old*Limit fields are ints.
    /// </summary>
    public double Hp;          //英雄HP
    public double Vigor;       //体力
    public double Food;        //食物

    public int OldHpLimit;
    public int OldVigorLimit;
    public int OldFoodLimit;

    public double inner_injury;//内伤
    public double outer_injury;//外伤
    public int Gold;            //金币
    public int TalentPoint;     //天赋点
    public int AttributePoint;  //属性点

    /// <summary>
    /// Keyed by string. Save writes this as a JSON object with one nested BuffInfo object per key.
    /// </summary>
    public Dictionary<string, BuffInfo> BuffDic = new Dictionary<string, BuffInfo>();    //各种状态

    public List<int> UnLockSkillCardList = new List<int>();     //解锁的技能卡牌列表
    public List<int> AssembleSkillCardList = new List<int>();   //已装配到技能表的技能列表

    public SkillEffectState skillState = new SkillEffectState();  //技能的状态 替代旧存档时需要新加的键值
    public List<int> SkillList = new List<int>();//生效中的技能VI类型列表

    /// <summary>
    /// Allocated with seven slots. Save walks every slot in index order, so the array's length
    /// decides how many equipment entries are written.
    /// </summary>
    public PropInfo[] EquipArray = new PropInfo[7];//装备位置中的装备物品
    public Pet pet = new Pet();//宠物
    #endregion


    #region   英雄数据相关 函数

    /// <summary>
    /// Writes scalars directly, turns each list into an array, and turns each dictionary or nested
    /// record into an object built by a fresh JsonData. Keys that already exist in the passed
    /// object are overwritten, and other keys are left as they are.
    /// </summary>
    public void Save(JsonData json)  // 写
    {
        json["StrengthenLv"] = StrengthenLv;
        json["AdvancedLv"] = AdvancedLv;
        json["EventValue"] = EventValue;
        json["NowOpenChapterID"] = NowOpenChapterID;

        json["ID"] = ID;

        json["Name"] = Name;

        json["Hp"] = Hp;
        json["Vigor"] = Vigor;
        json["Food"] = Food;

        json["OldHpLimit"] = OldHpLimit;
        json["OldVigorLimit"] = OldVigorLimit;
        json["OldFoodLimit"] = OldFoodLimit;

        json["inner_injury"] = inner_injury;
        json["outer_injury"] = outer_injury;

        json["Gold"] = Gold;
        json["TalentPoint"] = TalentPoint;
        {
            // Every list below follows the same pattern: type the node as Array first so an empty
            // list saves as [], add the elements in order, then assign the node under the field's
            // name.
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Array);
            foreach (string temp in AttribList)
            {
                tempjson.Add(temp);
            }
            json["AttribList"] = tempjson;
        }
        {
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Object);
            // Each dictionary entry is copied as a key/value pair. Because the source is a
            // Dictionary, every key appears only once in the resulting object.
            foreach (string temp in AchievementAddAttrib.Keys)
            {
                tempjson[temp] = AchievementAddAttrib[temp];
            }
            json["AchievementAddAttrib"] = tempjson;
        }
        {
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Array);
            foreach (string temp in AttribParaList)
            {
                tempjson.Add(temp);
            }
            json["AttribParaList"] = tempjson;
        }
        {
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Object);

            // Each buff is saved into its own object and stored under its BuffDic key. A buff at
            // key k ends up at BuffDic.k with fields ID, StartTime and ContinueTime.
            foreach (string keyStr in BuffDic.Keys)
            {
                JsonData tempjson1 = new JsonData();
                tempjson1.SetJsonType(JsonType.Object);

                BuffDic[keyStr].Save(tempjson1);

                tempjson[keyStr] = tempjson1;
            }

            json["BuffDic"] = tempjson;
        }

        {
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Array);
            foreach (int temp in UnLockSkillCardList)
            {
                tempjson.Add(temp);
            }
            json["UnLockSkillCardList"] = tempjson;
        }
        {
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Array);
            foreach (int temp in AssembleSkillCardList)
            {
                tempjson.Add(temp);
            }
            json["AssembleSkillCardList"] = tempjson;
        }

        {
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Array);
            foreach (int i in SkillList)
            {
                tempjson.Add(i);
            }
            json["SkillList"] = tempjson;
        }

        {
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Object);
            skillState.Save(tempjson);
            json["skillState"] = tempjson;
        }

        {
            // The four state records are each written into a new Object node and stored under
            // heroState, DeadInfo, lifeAttribState and MoveState respectively.
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Object);

            heroState.Save(tempjson);

            json["heroState"] = tempjson;
        }
        {
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Object);

            DeadInfo.Save(tempjson);

            json["DeadInfo"] = tempjson;
        }
        {
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Object);

            lifeAttribState.Save(tempjson);

            json["lifeAttribState"] = tempjson;
        }
        {
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Object);

            MoveState.Save(tempjson);

            json["MoveState"] = tempjson;
        }
        {

            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Array);

            // Each slot gets a new Object node filled by that slot's own Save and appended in slot
            // order. Every slot must therefore hold a PropInfo whose Save can run.
            foreach (PropInfo temp in EquipArray)
            {
                JsonData tempjson1 = new JsonData();
                tempjson1.SetJsonType(JsonType.Object);

                temp.Save(tempjson1);

                tempjson.Add(tempjson1);
            }

            json["EquipArray"] = tempjson;
        }

        {
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Object);

            pet.Save(tempjson);

            json["pet"] = tempjson;
        }
    }

    #endregion
}

/// <summary>
/// A facility building record. Save writes ID, IsBuild, Durable, Type and the attribute string
/// list.
/// </summary>
public class FunctionBuild
{
    // Facility kinds (device_def.device_type); 7 is the crystal that shoots.
    public enum fields
    {
        Trap = 7,
    }

    #region 设施建筑 变量

    public int ID;           //Scripts(设施建筑表).txt 中的ID索引

    public bool IsBuild;     //是否已经建成

    public int Durable;      //总耐久度

    public int Type;          //设施功能的类型

    public List<string> AttribList = new List<string>();//属性列表

    public int Damage;        //建筑损毁度:若损毁度大于总耐久度，则失去此建筑的功能值，

    #endregion 设施建筑 变量

    #region 设施建筑 函数

    public void Save(JsonData json)  // 写
    {
        json["ID"] = ID;
        json["IsBuild"] = IsBuild;
        json["Durable"] = Durable;
        json["Type"] = Type;
        {
            // As with the other lists, typing the node as Array first makes an empty AttribList
            // save as [].
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Array);
            foreach (string temp in AttribList)
            {
                tempjson.Add(temp);
            }
            json["AttribList"] = tempjson;
        }
    }

    #endregion 设施建筑 函数
}

/// <summary>
/// A defence structure record. Save writes all seven fields flat under their own names.
/// </summary>
public class DefenseBuild
{
    #region  防御建筑 变量

    public int ID;   //EmplaceTarget.txt中的ID索引

    public int Type;  //防御建筑的种类

    public int Hp;    //当前的生命值

    public int MaxHp;   //目标的最大生命值

    public bool IsPlace;//判断是否已经被放置

    public int x; //防御工事的位置
    public int y;

    #endregion  防御建筑 变量

    #region 防御建筑 函数

    public void Save(JsonData json)  // 写
    {
        json["ID"] = ID;

        json["Type"] = Type;

        json["Hp"] = Hp;

        json["MaxHp"] = MaxHp;

        json["IsPlace"] = IsPlace;

        json["x"] = x;
        json["y"] = y;
    }

    #endregion  防御建筑 函数
}

/// <summary>
/// Full-moon state. The next occurrence is kept as separate day and hour ints, the same way
/// TimeUpadteInfo stores its time.
/// </summary>
public class FullMoon
{
    #region 满月 变量

    public bool state;

    public string StartTime = string.Empty; //开始记录的时间

    public int Continue;//满月持续的时间

    public int NextTimeDay;
    public int NextTimeHour;

    #endregion 满月 变量

    #region 满月 相关 函数

    /// <summary>
    /// Writes all five fields. Two statements per line make no difference; each is a plain key
    /// assignment.
    /// </summary>
    public void Save(JsonData json)  // 写
    {
        json["state"] = state; json["StartTime"] = StartTime; json["Continue"] = Continue;
        json["NextTimeDay"] = NextTimeDay; json["NextTimeHour"] = NextTimeHour;
    }
    #endregion 满月 相关 函数

}

/// <summary>
/// One quest entry. All five fields are written flat, and FinishState starts at 1 rather than 0.
/// </summary>
public class TaskbarNature
{
    #region 任务条属性 相关 变量
    public int TaskbarID;   //对应Scripts(任务表).txt 中多种任务类型的ID
    public int QuestID;  //任务ID
    public int QuestType;   //任务的类型

    public int FinishNum;   //已经完成的某个任务数
    public int FinishState = 1;   //每个任务的完成度的判断标志:1:前未完成，2：正在完成中，3：完成了
    #endregion

    #region 任务条属性 相关 函数
    public void Save(JsonData json)  // 写
    {
        json["TaskbarID"] = TaskbarID;
        json["QuestID"] = QuestID;
        json["QuestType"] = QuestType;
        json["FinishNum"] = FinishNum;
        json["FinishState"] = FinishState;
    }

    #endregion
}

/// <summary>
/// A turtle-shell monster record. All four fields are written under their own names.
/// </summary>
public class TurtlesInfo
{
    public int Turtles_ID;  //怪物种类
    public int Turtles_ColorIndex;    //颜色状态
    public int Turtles_TalkIndex;     //对话状态（红色怪物特有）
    public bool Turtles_IsDead;       //记录本次与龟壳怪交流要触发的对话状态

    public void Save(JsonData json)
    {
        json["Turtles_ID"] = Turtles_ID;
        json["Turtles_ColorIndex"] = Turtles_ColorIndex;
        json["Turtles_TalkIndex"] = Turtles_TalkIndex;
        json["Turtles_IsDead"] = Turtles_IsDead;

    }




}

/// <summary>
/// Jigsaw progress for one map. The schedule and the debris list are saved as two int arrays.
/// </summary>
public class JigsawInfo
{
    public int MapID;           //已经进入的地图ID
    public List<int> JigsawSchedule;    //每块拼图的完成度列表
    public List<int> DebrisList;        //拥有的碎片列表

    /// <summary>
    /// A fresh instance saves as MapID 0, JigsawSchedule [0,0,0,0,0,0,0,0,0] and DebrisList [].
    /// Save writes whatever length each list has at that moment.
    /// </summary>
    public JigsawInfo()
    {
        JigsawSchedule = new List<int> { 0, 0, 0, 0, 0, 0, 0, 0, 0 };
        DebrisList = new List<int>();
    }

    public void Save(JsonData json)  // 写
    {
        json["MapID"] = MapID;
        {
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Array);
            foreach (int temp in JigsawSchedule)
            {
                tempjson.Add(temp);
            }
            json["JigsawSchedule"] = tempjson;
        }
        {
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Array);
            foreach (int temp in DebrisList)
            {
                tempjson.Add(temp);
            }
            json["DebrisList"] = tempjson;
        }
    }

}

/// <summary>
/// Code door state: a fixed code list, an input list and a counter. Both lists are saved as int
/// arrays.
/// </summary>
public class CodeDoorInfo
{
    public List<int> FixCode;           //密码组
    public List<int> InputCode;
    public int GetCodeTimes;

    /// <summary>
    /// FixCode starts empty and InputCode starts with eight zeros. A fresh instance therefore saves
    /// FixCode [], InputCode [0,0,0,0,0,0,0,0] and GetCodeTimes 0.
    /// </summary>
    public CodeDoorInfo()
    {
        FixCode = new List<int> { };
        InputCode = new List<int> { 0, 0, 0, 0, 0, 0, 0, 0 };

    }

    public void Save(JsonData json)  // 写
    {
        {
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Array);
            foreach (int temp in FixCode)
            {
                tempjson.Add(temp);
            }
            json["FixCode"] = tempjson;
        }
        {
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Array);
            foreach (int temp in InputCode)
            {
                tempjson.Add(temp);
            }
            json["InputCode"] = tempjson;
        }
        json["GetCodeTimes"] = GetCodeTimes;

    }
}

/// <summary>
/// Keeps a task-table id and one open flag per stone.
/// </summary>
public class SpectrumInfo 
{
    public int TabID;           //task表中的id
    public List<bool> StoneOpneList;    //石头块

    /// <summary>
    /// Starts with three false flags. Save writes the list as a JSON array of booleans in index
    /// order, so a fresh instance gives [false,false,false].
    /// </summary>
    public SpectrumInfo()
    {
        StoneOpneList = new List<bool>(){false,false,false};
            
    }

    public void Save(JsonData json)  // 写
    {
        json["TabID"] = TabID;
        {
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Array);
            foreach (bool temp in StoneOpneList)
            {
                tempjson.Add(temp);
            }
            json["StoneOpneList"] = tempjson;
        }
    }
}

/// <summary>
/// Sudoku puzzle state kept as two int lists.
/// </summary>
public class SudokuInfo
{
    public List<int> HintNumList;           //提示信息数组
    public List<int> SudokuNumList;         //存储数组信息数组

    /// <summary>
    /// Seeds six hint zeros and nine grid zeros. Save does not check these lengths; it writes
    /// however many entries each list holds.
    /// </summary>
    public SudokuInfo()
    {
        HintNumList = new List<int> {0,0,0,0,0,0};
        SudokuNumList = new List<int> { 0,0,0,0,0,0,0,0,0 };
    }

    public void Save(JsonData json)
    {

        {
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Array);
            foreach (int temp in HintNumList)
            {
                tempjson.Add(temp);
            }
            json["HintNumList"] = tempjson;
        }
        {
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Array);
            foreach (int temp in SudokuNumList)
            {
                tempjson.Add(temp);
            }
            json["SudokuNumList"] = tempjson;
        }
    }
}

/// <summary>
/// Three groups of ints stored as a list of lists and saved as nested JSON arrays.
/// </summary>
public class EnergyDetectoinInfo
{
    
    public List<List<int>> EnergyDataList;
   

    /// <summary>
    /// Creates three separate empty inner lists, so callers can add to EnergyDataList[0], [1] and
    /// [2] without creating the inner lists first.
    /// </summary>
    public EnergyDetectoinInfo()
    {
        EnergyDataList = new List<List<int>>();

        List<int> Data1 = new List<int>();
        List<int> Data2 = new List<int>();
        List<int> Data3 = new List<int>();

        EnergyDataList.Add(Data1);
        EnergyDataList.Add(Data2);
        EnergyDataList.Add(Data3);
    }

    public void Save(JsonData json)
    {
        {
            // Writes an array of arrays, one inner array per inner list, keeping both orders. A
            // fresh instance saves [[],[],[]], and after adding 5 to the first list it saves
            // [[5],[],[]].
            JsonData tempjson = new JsonData();
            tempjson.SetJsonType(JsonType.Array);
            foreach (List<int> temp in EnergyDataList)
            {
                JsonData tempjson1 = new JsonData();
                tempjson1.SetJsonType(JsonType.Array);
                foreach (int temp1 in temp)
	            {
                    tempjson1.Add(temp1);
	            }
                tempjson.Add(tempjson1);
            }
            json["EnergyDataList"] = tempjson;
           
        }

    }
}

/// <summary>
/// Smelting state as three ints. Save writes each one flat under its own name.
/// </summary>
public class MeltingCastingInfo 
{
    public int EnergyNum;
    public int Fuel;

    public int CanMakeEquipNum;

    public void Save(JsonData json)
    {
        json["EnergyNum"] = EnergyNum;
        json["Fuel"] = Fuel;
        json["CanMakeEquipNum"] = CanMakeEquipNum;
    }
}
