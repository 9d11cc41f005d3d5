/*
 * Holds player save state in classes made of public fields, and each class writes itself into a
 * LitJson JsonData tree through its Save method. Each Save stores scalar fields under keys that
 * repeat the field names. It turns int lists into JSON arrays and string-keyed dictionaries into
 * JSON objects. For a nested record it creates a fresh node typed as Object, lets the child's Save
 * fill it, and then attaches it under the parent key, so ExplorationSchedule passes work down to
 * its puzzle records and to each TurtlesInfo.
 */
using System.Drawing;
using LitJson;
using System;
using System.Collections.Generic;

/// <summary>
/// 探索进度
/// </summary>
public class ExplorationSchedule
{
    //是否领取评价奖励
    public bool IsGetEvaluateReward;
    //是否领取分享奖励
    public bool IsGetShareReward;
    //上次领取分享奖励时间
    public string GetShareTime = "0";

    //任务提示1积分
    public int TaskTips1Integral;
    //任务提示2积分
    public int TaskTips2Integral;
    //任务提示3积分
    public int TaskTips3Integral;
    //任务提示4积分
    public int TaskTips4Integral;

    ///<summary>
    ///0= 不显示任务栏
    ///<para>1= 显示第1条任务</para>
    ///<para>2= 显示第2条任务</para>
    ///<para>3= 显示第3条任务</para>
    ///<para>4= 显示第4条任务</para>
    /// </summary>
    public int ClickTaskTips = 1;
    //当前引导
    public int GuideID = 1;
    //通过的事件ID
    public List<int> PassEventID = new List<int>();
    //通过场景ID
    public List<int> PassSceneID = new List<int>();
    //进入场景ID
    public List<int> IntoSceneID = new List<int>();
    //击杀boss
    public List<int> KillBossID = new List<int>();

    //出现蝴蝶点位
    public List<Point> ButterflyShowPoint = new List<Point>();
    //进度
    public string ButterflyShowPara = "0";
    //初始Para
    public int InitialPara = 0;
    //最大蝴蝶数量
    public string MaxButterflyShowPara = "0";
    //蝴蝶是否显示
    public bool IsShowButterfly = false;

    //是否放入指挥台
    public bool IsPutInTracker = false;
    //放入指挥台所需时间
    public string PutInTrackerTime = string.Empty;
    //是否查看指挥台结果
    public bool IsViewTrackerResult = false;

    //是否洛锁完成
    public bool IsFinishLocking_1 = false;
    /// <summary>
    /// Paired with IsFinishLocking_1; Save writes each of the two flags under its own boolean key.
    /// </summary>
    public bool IsFinishLocking_2 = false;

    //萨伊是否显示
    public bool LizardManIsShow = false;

    //怀表时-剩余寻找时间
    public int PocketWatch_Hour = 0;
    //怀表分-剩余寻找时间
    public int PocketWatch_Minutes = 0;
    //怀表秒-剩余寻找时间
    public int PocketWatch_Seconds = 0;

    //数字台1-是否激活
    public bool IsActivateDigitalDesk_1 = false;
    //数字台2-是否激活
    public bool IsActivateDigitalDesk_2 = false;
    //数字台3-是否激活
    public bool IsActivateDigitalDesk_3 = false;

    //数字台1-数值
    public int DigitalDesk_1_num = 0;
    //数字台2-数值
    public int DigitalDesk_2_num = 0;
    //数字台3-数值
    public int DigitalDesk_3_num = 0;

    //存入灵晶冷却结束时间
    public int Sunshine_Hour = 0;
    //收集灵晶冷却结束时间
    public int CollectSunshine_Hour = -1;

    //是否到处闲逛
    public bool IsDisperse = false;
    //到处闲逛持续时间
    public int DisperseContinueTime = 0;
    //到处闲逛起始时间
    public string DisperseStartTime = "0";

    //大桥等级
    public int BridgeLv = 0;
    //最大大桥等级
    public int MaxBridgeLv = 3;
    //深海之眼数据
    public List<TurtlesInfo> TurtlesList = new List<TurtlesInfo>() { new TurtlesInfo(), new TurtlesInfo(), new TurtlesInfo(), new TurtlesInfo() };

    /// <summary>
    ///水晶沉贝 剩余数量
    /// </summary>
    public int SummonMaterial_1_num = 0;
    /// <summary>
    /// 机械沙漏 剩余数量
    /// </summary>
    public int SummonMaterial_2_num = 0;
    /// <summary>
    /// 羽化宝典 剩余数量
    /// </summary>
    public int SummonMaterial_3_num = 0;
    /// <summary>
    /// 魔导放大镜 剩余数量
    /// </summary>
    public int SummonMaterial_4_num = 0;
    /// <summary>
    /// 时间懒钟 剩余数量
    /// </summary>
    public int SummonMaterial_5_num = 0;
    /// <summary>
    /// 是否召唤变异蜥蜴人
    /// </summary>
    public bool IsSummoningMutantLizardMan;

    /// <summary>
    /// 锁定道具1
    /// </summary>
    public bool Prop_1_IsLock = false;
    /// <summary>
    /// 锁定道具2
    /// </summary>
    public bool Prop_2_IsLock = false;
    /// <summary>
    /// 锁定道具3
    /// </summary>
    public bool Prop_3_IsLock = false;

    /// <summary>
    /// 灵魂石平台是否显示
    /// </summary>
    public bool StonePlatformIsShow = false;
    /// <summary>
    /// 是否查看灵魂石数量
    /// </summary>
    public bool IsSearchStone = false;
    /// <summary>
    /// 是否点击1000Boss
    /// </summary>
    public bool IsClickBoss_1000 = false;
    /// <summary>
    /// 是否点击1011Boss
    /// </summary>
    public bool IsClickBoss_1011 = false;

    /// <summary>
    /// 是否点击数据控制台
    /// </summary>
    public bool IsClickDataConsole = false;
    /// <summary>
    /// 是否点击祭坛
    /// </summary>
    public bool IsClickAltars = false;
    /// <summary>
    /// 是否点击灵魂石平台
    /// </summary>
    public bool IsClickStone = false;
    /// <summary>
    /// 是否点击桥下大门
    /// </summary>
    public bool IsClickBridge = false;


    /// <summary>
    /// 拼图数据
    /// </summary>
    public JigsawInfo jigsawInfo = new JigsawInfo();
    /// <summary>
    /// 是否完成拼图
    /// </summary>
    public bool IsFinishJigsaw = false;

    /// <summary>
    /// 密码锁数据
    /// </summary>
    public bool IsOpenLockDoor = false;

    /// <summary>
    /// 密码锁信息
    /// </summary>
    public CodeDoorInfo codeDoorInfo = new CodeDoorInfo();
    /// <summary>
    /// 是否打开密码锁
    /// </summary>
    public bool IsOpenCodeDoor = false;
    /// <summary>
    /// 是否打开净化器
    /// </summary>
    public bool IsOpenPurifier = false;

    /// <summary>
    /// 数独信息
    /// </summary>
    public SudokuInfo sudokuInfo = new SudokuInfo();
    /// <summary>
    /// 是否打开数独
    /// </summary>
    public bool IsOpenSudoku = false;



    /// <summary>
    /// 是否已开启色谱分析仪
    /// </summary>
    public bool IsStartSpectrum = false;
    /// <summary>
    /// 色谱分析仪
    /// </summary>
    public SpectrumInfo spectrumInfo = new SpectrumInfo();
    /// <summary>
    /// 是否色谱分析仪游戏完成
    /// </summary>
    public bool IsFinishSpectrum = false;
    /// <summary>
    /// 是否色谱分析仪游戏完成,动画已播放
    /// </summary>
    public bool IsFinishSpectrumAnimation = false;

    /// <summary>
    /// 是否开启能量探测仪
    /// </summary>
    public bool IsStartEnergyDetectoin = false;
    /// <summary>
    /// 能量探测仪信息
    /// </summary>
    public EnergyDetectoinInfo energyDetectoinInfo = new EnergyDetectoinInfo();
    /// <summary>
    /// 是否完成能量探测仪的调整
    /// </summary>
    public bool IsFinishEnergyDetectoin = false;

    /// <summary>
    /// 硬件强度1解锁
    /// </summary>
    public bool IsUnLockStrength_1 = false;
    /// <summary>
    /// 硬件强度2解锁
    /// </summary>
    public bool IsUnLockStrength_2 = false;
    /// <summary>
    /// 硬件强度3解锁
    /// </summary>
    public bool IsUnLockStrength_3 = false;

    /// <summary>
    /// 是否被变异体击败
    /// </summary>
    public bool IsDefeatedByMutants = false;

    /// <summary>
    /// 是否到达浮空岛
    /// </summary>
    public bool IsArriveIsland_1 = false;
    /// <summary>
    /// 是否到达浮空岛2
    /// </summary>
    public bool IsArriveIsland_2 = false;

    /// <summary>
    /// 激活悬浮岛1
    /// </summary>
    public bool IsActivateStoneDesk_1 = false;
    /// <summary>
    /// 激活悬浮岛2
    /// </summary>
    public bool IsActivateStoneDesk_2 = false;
    /// <summary>
    /// 激活悬浮岛3
    /// </summary>
    public bool IsActivateStoneDesk_3 = false;

    /// <summary>
    /// 是否已经与老人对话
    /// </summary>
    public bool IsHaveTalkWithOldMan = false;

    /// <summary>
    /// 击杀资源boss总数
    /// </summary>
    public int KillResourceMonsterNum;
    /// <summary>
    /// 地图寻宝次数
    /// </summary>
    public int PassResourceMapTimes;

    /// <summary>
    /// 岛屿是否已经消失
    /// </summary>
    public bool IslandIsDisappear;

    /// <summary>
    /// 是否完成浮空岛嫁接
    /// </summary>
    public bool IsFinishLostLandGuide;

    /// <summary>
    /// 旧的引导id
    /// </summary>
    public int OldGuideID;

    /// <summary>
    /// 功能是否开启列表，防止功能关闭又开启导致需要重新解锁
    /// </summary>
    public List<int> OpenFunctionList = new List<int>();

    /// <summary>
    /// Writes the exploration progress into json, assigning each key by field name and replacing
    /// any value already stored under that key. The string-key indexer needs json to be an object
    /// or still untyped. Collections become arrays, and nested records become object nodes filled
    /// by their own Save.
    /// </summary>
    public void Save(JsonData json)
    {
        // Scalars are assigned directly, and LitJson's implicit conversions wrap each bool, int
        // and string in a JsonData node.
        json["IslandIsDisappear"] = this.IslandIsDisappear;
        json["ClickTaskTips"] = this.ClickTaskTips;
        json["IsGetEvaluateReward"] = this.IsGetEvaluateReward;
        json["IsGetShareReward"] = this.IsGetShareReward;
        json["GetShareTime"] = this.GetShareTime;
        json["TaskTips1Integral"] = this.TaskTips1Integral;
        json["TaskTips2Integral"] = this.TaskTips2Integral;
        json["TaskTips3Integral"] = this.TaskTips3Integral;
        json["TaskTips4Integral"] = this.TaskTips4Integral;
        json["GuideID"] = this.GuideID;
        json["IsFinishLostLandGuide"] = this.IsFinishLostLandGuide;
        // Both the current GuideID and OldGuideID are kept, so both values travel together in the
        // saved object.
        json["OldGuideID"] = this.OldGuideID;

        // Typing the fresh node as Array before filling it means an empty PassEventID list is
        // still written as an empty JSON array, not as an untyped node.
        JsonData mPassEventIDJson = new JsonData();
        mPassEventIDJson.SetJsonType(JsonType.Array);
        // Items are appended in list order, and no deduplication is done, so [3, 3, 7] is written
        // as [3, 3, 7].
        foreach (int item in this.PassEventID)
        {
            mPassEventIDJson.Add(item);
        }
        json["PassEventID"] = mPassEventIDJson;


        // Uses the same array pattern for passed scene IDs, with a separate node for this key.
        JsonData mPassSceneIDJson = new JsonData();
        mPassSceneIDJson.SetJsonType(JsonType.Array);
        foreach (int item in this.PassSceneID)
        {
            mPassSceneIDJson.Add(item);
        }
        json["PassSceneID"] = mPassSceneIDJson;

        // Uses the same array pattern for entered scene IDs.
        JsonData mIntoSceneIDJson = new JsonData();
        mIntoSceneIDJson.SetJsonType(JsonType.Array);
        foreach (int item in this.IntoSceneID)
        {
            mIntoSceneIDJson.Add(item);
        }
        json["IntoSceneID"] = mIntoSceneIDJson;

        // Uses the same array pattern for killed boss IDs.
        JsonData mKillBossIDJson = new JsonData();
        mKillBossIDJson.SetJsonType(JsonType.Array);
        foreach (int item in this.KillBossID)
        {
            mKillBossIDJson.Add(item);
        }
        json["KillBossID"] = mKillBossIDJson;

        // System.Drawing.Point is a struct with integer X and Y, and JSON has no point type. Each
        // point is therefore written as an object, so a point (4, 9) becomes {"X":4,"Y":9} inside
        // the array.
        JsonData mButterflyShowPointJson = new JsonData();
        mButterflyShowPointJson.SetJsonType(JsonType.Array);
        foreach (Point item in this.ButterflyShowPoint)
        {
            // A new object is created for each point. If one node were reused across iterations,
            // every array entry would refer to the same object and show the last coordinates.
            JsonData mPointJson = new JsonData();
            mPointJson.SetJsonType(JsonType.Object);
            mPointJson["X"] = item.X;
            mPointJson["Y"] = item.Y;
            mButterflyShowPointJson.Add(mPointJson);
        }
        json["ButterflyShowPoint"] = mButterflyShowPointJson;

        //拼图
        JsonData mjigsawInfoJson = new JsonData();
        // The child record fills the node it is given, and only then is the node attached under
        // "jigsawInfo". If jigsawInfo were null, this call would throw NullReferenceException.
        mjigsawInfoJson.SetJsonType(JsonType.Object);
        jigsawInfo.Save(mjigsawInfoJson);
        json["jigsawInfo"] = mjigsawInfoJson;


        //密码锁
        JsonData mcodeDoorInfoJson = new JsonData();
        // Uses the same delegate-then-attach pattern for the code door record.
        mcodeDoorInfoJson.SetJsonType(JsonType.Object);
        codeDoorInfo.Save(mcodeDoorInfoJson);
        json["codeDoorInfo"] = mcodeDoorInfoJson;

        JsonData msudokuInfoJson = new JsonData();
        // Uses the same pattern for the sudoku record.
        msudokuInfoJson.SetJsonType(JsonType.Object);
        sudokuInfo.Save(msudokuInfoJson);
        json["sudokuInfo"] = msudokuInfoJson;


        JsonData mspectrumInfoJson = new JsonData();
        // Uses the same pattern for the spectrum analyser record.
        mspectrumInfoJson.SetJsonType(JsonType.Object);
        spectrumInfo.Save(mspectrumInfoJson);
        json["spectrumInfo"] = mspectrumInfoJson;

        JsonData menergyDetectoinInfoJson = new JsonData();
        // Uses the same pattern for the energy detector record.
        menergyDetectoinInfoJson.SetJsonType(JsonType.Object);
        energyDetectoinInfo.Save(menergyDetectoinInfoJson);
        json["energyDetectoinInfo"] = menergyDetectoinInfoJson;

        // ButterflyShowPara and MaxButterflyShowPara are strings and stay JSON strings, so "0" is
        // written as text. InitialPara is an int and is written as a number.
        json["ButterflyShowPara"] = this.ButterflyShowPara;
        json["MaxButterflyShowPara"] = this.MaxButterflyShowPara;
        json["InitialPara"] = this.InitialPara;
        json["IsShowButterfly"] = this.IsShowButterfly;
        json["IsPutInTracker"] = this.IsPutInTracker;
        // PutInTrackerTime defaults to an empty string, unlike the "0" default of the other time
        // strings, so an untouched record writes "" here.
        json["PutInTrackerTime"] = this.PutInTrackerTime;
        json["IsViewTrackerResult"] = this.IsViewTrackerResult;
        json["IsFinishLocking_1"] = this.IsFinishLocking_1;
        json["IsFinishLocking_2"] = this.IsFinishLocking_2;
        json["LizardManIsShow"] = this.LizardManIsShow;
        // The hours, minutes and seconds are written as three separate ints with no normalisation,
        // so 0 h 90 min stays 0 and 90 in the JSON.
        json["PocketWatch_Hour"] = this.PocketWatch_Hour;
        json["PocketWatch_Minutes"] = this.PocketWatch_Minutes;
        json["PocketWatch_Seconds"] = this.PocketWatch_Seconds;
        json["IsActivateDigitalDesk_1"] = this.IsActivateDigitalDesk_1;
        json["IsActivateDigitalDesk_2"] = this.IsActivateDigitalDesk_2;
        json["IsActivateDigitalDesk_3"] = this.IsActivateDigitalDesk_3;
        json["DigitalDesk_1_num"] = this.DigitalDesk_1_num;
        json["DigitalDesk_2_num"] = this.DigitalDesk_2_num;
        json["DigitalDesk_3_num"] = this.DigitalDesk_3_num;
        json["Sunshine_Hour"] = this.Sunshine_Hour;
        // CollectSunshine_Hour starts at -1 while Sunshine_Hour starts at 0, and both are written
        // unchanged, so a negative value reaches the JSON as is.
        json["CollectSunshine_Hour"] = this.CollectSunshine_Hour;
        json["IsDisperse"] = this.IsDisperse;
        json["DisperseContinueTime"] = this.DisperseContinueTime;
        json["DisperseStartTime"] = this.DisperseStartTime;
        // Only BridgeLv is written here; Save has no key for MaxBridgeLv.
        json["BridgeLv"] = this.BridgeLv;

        // Each of the five summon material counts gets its own numeric key rather than an array.
        json["SummonMaterial_1_num"] = this.SummonMaterial_1_num;
        json["SummonMaterial_2_num"] = this.SummonMaterial_2_num;
        json["SummonMaterial_3_num"] = this.SummonMaterial_3_num;
        json["SummonMaterial_4_num"] = this.SummonMaterial_4_num;
        json["SummonMaterial_5_num"] = this.SummonMaterial_5_num;

        // TurtlesList starts with four TurtlesInfo entries. Each entry is saved into its own
        // object and appended in list order, so array index i matches TurtlesList[i]. A null entry
        // would throw at item.Save.
        JsonData mTurtlesListJson = new JsonData();
        mTurtlesListJson.SetJsonType(JsonType.Array);
        foreach (TurtlesInfo item in this.TurtlesList)
        {
            JsonData mIntoSceneIDJson1 = new JsonData();
            mIntoSceneIDJson1.SetJsonType(JsonType.Object);
            item.Save(mIntoSceneIDJson1);
            mTurtlesListJson.Add(mIntoSceneIDJson1);
        }
        json["TurtlesList"] = mTurtlesListJson;

        // Summon and item-lock flags are written as plain booleans.
        json["IsSummoningMutantLizardMan"] = this.IsSummoningMutantLizardMan;
        json["Prop_1_IsLock"] = this.Prop_1_IsLock;
        json["Prop_2_IsLock"] = this.Prop_2_IsLock;
        json["Prop_3_IsLock"] = this.Prop_3_IsLock;

        // Click and visibility flags for the scene objects are written as booleans.
        json["StonePlatformIsShow"] = this.StonePlatformIsShow;
        json["IsSearchStone"] = this.IsSearchStone;
        json["IsClickBoss_1000"] = this.IsClickBoss_1000;
        json["IsClickBoss_1011"] = this.IsClickBoss_1011;
        json["IsClickDataConsole"] = this.IsClickDataConsole;
        json["IsClickAltars"] = this.IsClickAltars;
        json["IsClickStone"] = this.IsClickStone;
        json["IsClickBridge"] = this.IsClickBridge;

        // Puzzle completion and opening flags are written here, separately from the puzzle state
        // objects saved above.
        json["IsFinishJigsaw"] = this.IsFinishJigsaw;
        json["IsOpenLockDoor"] = this.IsOpenLockDoor;
        json["IsOpenCodeDoor"] = this.IsOpenCodeDoor;
        json["IsOpenPurifier"] = this.IsOpenPurifier;
        json["IsOpenSudoku"] = this.IsOpenSudoku;
        json["IsFinishSpectrum"] = this.IsFinishSpectrum;
        json["IsFinishSpectrumAnimation"] = this.IsFinishSpectrumAnimation;
        json["IsStartEnergyDetectoin"] = this.IsStartEnergyDetectoin;
        json["IsFinishEnergyDetectoin"] = this.IsFinishEnergyDetectoin;
        json["IsUnLockStrength_1"] = this.IsUnLockStrength_1;
        json["IsUnLockStrength_2"] = this.IsUnLockStrength_2;
        json["IsUnLockStrength_3"] = this.IsUnLockStrength_3;
        // IsStartSpectrum sits apart from the other spectrum keys. Key position in the object does
        // not affect lookup by name.
        json["IsStartSpectrum"] = this.IsStartSpectrum;
        json["IsDefeatedByMutants"] = this.IsDefeatedByMutants;
        json["IsArriveIsland_1"] = this.IsArriveIsland_1;
        json["IsArriveIsland_2"] = this.IsArriveIsland_2;
        json["IsActivateStoneDesk_1"] = this.IsActivateStoneDesk_1;
        json["IsActivateStoneDesk_2"] = this.IsActivateStoneDesk_2;
        json["IsActivateStoneDesk_3"] = this.IsActivateStoneDesk_3;
        json["IsHaveTalkWithOldMan"] = this.IsHaveTalkWithOldMan;
        // These running totals are written as ints.
        json["KillResourceMonsterNum"] = this.KillResourceMonsterNum;
        json["PassResourceMapTimes"] = this.PassResourceMapTimes;
        // Unlocked function IDs are written as an array in list order, duplicates included, using
        // the same pattern as the other int lists.
        JsonData mOpenFunctionListJson = new JsonData();
        mOpenFunctionListJson.SetJsonType(JsonType.Array);
        foreach (int item in this.OpenFunctionList)
        {
            mOpenFunctionListJson.Add(item);
        }
        json["OpenFunctionList"] = mOpenFunctionListJson;
    }
}

/// <summary>
/// 皮肤
/// </summary>
public class SkinInfo
{
    /// <summary>
    /// Each cosmetic selection is a single int ID, and 0 is the default for all five.
    /// </summary>
    public int HeroSkinID = 0;
    public int HeroHeadFrameID = 0;
    public int HomeSkinID = 0;
    public int BedSkin = 0;
    public int CrystalSkin = 0;
    /// <summary>
    /// Writes the five IDs as flat numeric keys, with no nested nodes.
    /// </summary>
    public void Save(JsonData json)
    {
        json["HeroSkinID"] = this.HeroSkinID;
        json["HeroHeadFrameID"] = this.HeroHeadFrameID;
        json["HomeSkinID"] = this.HomeSkinID;
        json["BedSkin"] = this.BedSkin;
        json["CrystalSkin"] = this.CrystalSkin;
    }
}
/// <summary>
/// Holds shop, gift and owned-cosmetic state, which Save writes as flat scalars plus arrays of
/// items or IDs.
/// </summary>
public class FileShopInfo
{
    public bool LimitShopIsOpen = true; //限制购买状态是否开启
    public string LimitShopOpenTime = "0"; //限制购买状态开始时间
    public string LimitShopCloseTime = "0"; //限制购买状态结束时间
    public int FestivalUpdateDay = 0; //节日商店刷新次数
    public int LimitShopCDTime = 0; //限制购买活动CD
    /// <summary>
    /// LimitShopID has no initializer, so it keeps the int default of 0 until set.
    /// </summary>
    public int LimitShopID; //限时购买ID
    public List<ShoppingInformation> shopInfoList=new List<ShoppingInformation>(); //商品信息列表
    public List<ShoppingInformation> OtherWayshopInfoList = new List<ShoppingInformation>(); //商品信息列表
    public List<int> SkinList = new List<int>(); //英雄皮肤列表
    public List<int> HeadframeList = new List<int>();   //英雄头像框
    public List<int> HomeSkinList = new List<int>();   //家园皮肤
    public List<int> HomeDecorateList = new List<int>();   //家园玩偶

    public int GetGiftNum; //奇遇领取次数
    public int GetVIPGiftDay; //vip每日领取次数
    public string GetGiftTime = "0"; //奇遇领取时间
    /// <summary>
    /// The two refresh times are doubles and are written as JSON doubles, unlike the string-typed
    /// time fields above.
    /// </summary>
    public double DayShopUpdateTime;
    public double WeekShopUpdateTime;

    public List<int> GetGiftIDList = new List<int>(); //领取的礼包列表
    /// <summary>
    /// Writes the scalars first and then one array per list, building a separate node for each key.
    /// </summary>
    public void Save(JsonData json)
    {
        json["FestivalUpdateDay"] = this.FestivalUpdateDay;
        json["LimitShopIsOpen"] = this.LimitShopIsOpen;
        json["LimitShopOpenTime"] = this.LimitShopOpenTime;
        json["LimitShopCloseTime"] = this.LimitShopCloseTime;
        json["LimitShopCDTime"] = this.LimitShopCDTime;
        json["LimitShopID"] = this.LimitShopID;
        json["GetGiftNum"] = this.GetGiftNum;
        json["GetVIPGiftDay"] = this.GetVIPGiftDay;
        json["GetGiftTime"] = this.GetGiftTime;
        json["DayShopUpdateTime"] = this.DayShopUpdateTime;
        json["WeekShopUpdateTime"] = this.WeekShopUpdateTime;

        JsonData mshopInfoListJson = new JsonData();
        mshopInfoListJson.SetJsonType(JsonType.Array);
        // Each ShoppingInformation writes into its own fresh object node, and array order follows
        // shopInfoList.
        foreach (ShoppingInformation item in this.shopInfoList)
        {
            JsonData mshop = new JsonData();
            mshop.SetJsonType(JsonType.Object);
            item.Save(mshop);
            mshopInfoListJson.Add(mshop);
        }
        json["shopInfoList"] = mshopInfoListJson;

        JsonData mOtherWayshopInfoListJson = new JsonData();
        mOtherWayshopInfoListJson.SetJsonType(JsonType.Array);
        // OtherWayshopInfoList is saved with the same per-item object pattern under its own key,
        // so the two lists stay apart.
        foreach (ShoppingInformation item in this.OtherWayshopInfoList)
        {
            JsonData mshop = new JsonData();
            mshop.SetJsonType(JsonType.Object);
            item.Save(mshop);
            mOtherWayshopInfoListJson.Add(mshop);
        }
        json["OtherWayshopInfoList"] = mOtherWayshopInfoListJson;

        // Owned hero skin IDs are written as an int array; an empty list gives an empty array
        // because the type is set first.
        JsonData mSkinListJson = new JsonData();
        mSkinListJson.SetJsonType(JsonType.Array);
        foreach (int item in this.SkinList)
        {
            mSkinListJson.Add(item);
        }
        json["SkinList"] = mSkinListJson;

        // Head frame IDs use the same int array pattern.
        JsonData mHeadframeJson = new JsonData();
        mHeadframeJson.SetJsonType(JsonType.Array);
        foreach (int item in this.HeadframeList)
        {
            mHeadframeJson.Add(item);
        }
        json["HeadframeList"] = mHeadframeJson;

        // Home skin IDs use the same int array pattern.
        JsonData mHomeSkinJson = new JsonData();
        mHomeSkinJson.SetJsonType(JsonType.Array);
        foreach (int item in this.HomeSkinList)
        {
            mHomeSkinJson.Add(item);
        }
        json["HomeSkinList"] = mHomeSkinJson;

        // Home decoration IDs use the same int array pattern.
        JsonData mHomeDecorateJson = new JsonData();
        mHomeDecorateJson.SetJsonType(JsonType.Array);
        foreach (int item in this.HomeDecorateList)
        {
            mHomeDecorateJson.Add(item);
        }
        json["HomeDecorateList"] = mHomeDecorateJson;

        // Claimed gift IDs are written in list order under the key GetGiftIDList.
        JsonData mGiftIDListJson = new JsonData();
        mGiftIDListJson.SetJsonType(JsonType.Array);
        foreach (int item in this.GetGiftIDList)
        {
            mGiftIDListJson.Add(item);
        }
        json["GetGiftIDList"] = mGiftIDListJson;

    }
}

/// <summary>
/// Tracks one progress entry with an ID, start and pass times, counts, and a nested
/// MeltingCastingInfo.
/// </summary>
public class ProgressInfo
{
    public int ID;
    /// <summary>
    /// StartTime and passTime are strings that default to "0" and are written as strings.
    /// </summary>
    public string StartTime = "0";
    public string passTime = "0";
    public int FinishNum;
    public int ResidualsNum;
    public bool IsSeedUp;
    public MeltingCastingInfo MeltingCasting = new MeltingCastingInfo();
    /// <summary>
    /// Writes the ID, counts and times, then the nested MeltingCasting object. Save writes no key
    /// for IsSeedUp.
    /// </summary>
    public void Save(JsonData json)
    {
        json["ID"] = this.ID;
        json["FinishNum"] = this.FinishNum;
        json["ResidualsNum"] = this.ResidualsNum;
        json["StartTime"] = this.StartTime;
        json["passTime"] = this.passTime;
        // The nested record fills a fresh object node, which is then attached. If MeltingCasting
        // were null, the call would throw.
        JsonData MeltingCastingInfoJson = new JsonData();
        MeltingCastingInfoJson.SetJsonType(JsonType.Object);
        MeltingCasting.Save(MeltingCastingInfoJson);
        json["MeltingCasting"] = MeltingCastingInfoJson;
    }
}

/// <summary>
/// Describes one artifact with its ID, level, type, advance level and count, all plain ints.
/// </summary>
public class ArtifactInfo
{
    public int ID;
    public int Lv;
    public int type; 
    public int AdvanceLv;
    public int Num;

    /// <summary>
    /// Writes all five ints as flat keys named after the fields.
    /// </summary>
    public void Save(JsonData json)
    {
        json["ID"] = this.ID;
        json["Lv"] = this.Lv;
        json["type"] = this.type;
        json["AdvanceLv"] = this.AdvanceLv;
        json["Num"] = this.Num;
    }
}

/// <summary>
/// Stores artifacts and artifact shards in two dictionaries keyed by string, so the keys can be
/// used directly as JSON object property names.
/// </summary>
public class ArtifactBag
{

    /// <summary>
    /// Maps a string key to a shard count; Save writes each entry as one numeric property.
    /// </summary>
    public Dictionary<string, int> ArtifactShardsDic = new Dictionary<string, int>();
    /// <summary>
    /// Maps a string key to an ArtifactInfo; Save writes each entry as a nested object under the
    /// same key.
    /// </summary>
    public Dictionary<string, ArtifactInfo> ArtifactDic = new Dictionary<string, ArtifactInfo>();



    /// <summary>
    /// Writes both dictionaries as JSON objects. Each dictionary key becomes a property name, so
    /// {"5": 12} in ArtifactShardsDic is saved as "ArtifactShardsDic": {"5": 12}.
    /// </summary>
    public void Save(JsonData json)
    {
        JsonData ArtifactShardsDicJson = new JsonData();
        ArtifactShardsDicJson.SetJsonType(JsonType.Object);
        // Looping over Keys and indexing back into the dictionary reads each value once per key.
        // The dictionary must not change during the loop, or enumeration throws
        // InvalidOperationException.
        foreach (string key in this.ArtifactShardsDic.Keys)
        {
            ArtifactShardsDicJson[key] = this.ArtifactShardsDic[key];
        }
        json["ArtifactShardsDic"] = ArtifactShardsDicJson;
        JsonData ArtifactDicJson = new JsonData();
        ArtifactDicJson.SetJsonType(JsonType.Object);
        // Each artifact is saved into its own object node before it is attached under its key. A
        // null value in ArtifactDic would throw at Save.
        foreach (string key in this.ArtifactDic.Keys)
        {
            JsonData mArtifactInfoJson = new JsonData();
            mArtifactInfoJson.SetJsonType(JsonType.Object);
            this.ArtifactDic[key].Save(mArtifactInfoJson);

            ArtifactDicJson[key] = mArtifactInfoJson;
        }
        json["ArtifactDic"] = ArtifactDicJson;

    }

}
/// <summary>
/// 事件信息相关 事件ID, 类型，次数，说明
/// </summary>
public class EventInfo
{
    public int ID;
    public int Type;
    public int UseTimes;
    public int DiamondsTimes;

    /// <summary>
    /// RewardDesc defaults to an empty string, so an unset description is written as "" rather than
    /// null.
    /// </summary>
    public string RewardDesc = string.Empty;


    /// <summary>
    /// Writes the four int fields and the description as flat keys.
    /// </summary>
    public void Save(JsonData json)
    {
        json["ID"] = this.ID;
        json["Type"] = this.Type;
        json["UseTimes"] = this.UseTimes;
        json["DiamondsTimes"] = this.DiamondsTimes;
        json["RewardDesc"] = this.RewardDesc;
    }
}

/// <summary>
/// Holds the saved state of one shop round: the refresh time string, the shop IDs recorded for the
/// round, and per-item purchase counts.
/// </summary>
public class LosLandShop
{
    /// <summary>
    /// UpdateTime is a string defaulting to "0" and is written as a string.
    /// </summary>
    public string UpdateTime = "0";
    /// <summary>
    /// 该轮记录的商店ID
    /// </summary>
    public List<int> ShopList = new List<int>();
    public Dictionary<string, int> buyShopTimesDic = new Dictionary<string, int>(); //限时购买物品和对应历史购买次数
    /// <summary>
    /// Writes UpdateTime, then the purchase-count dictionary as an object, then ShopList as an
    /// array.
    /// </summary>
    public void Save(JsonData json)
    {
        json["UpdateTime"] = this.UpdateTime;
        JsonData buyShopTimesDicJson = new JsonData();
        buyShopTimesDicJson.SetJsonType(JsonType.Object);
        // Each dictionary key becomes a property holding its purchase count. A string key is
        // required because JSON property names are strings.
        foreach (string key in this.buyShopTimesDic.Keys)
        {
            buyShopTimesDicJson[key] = this.buyShopTimesDic[key];
        }

        json["buyShopTimesDic"] = buyShopTimesDicJson;

        // Shop IDs are appended in list order; an empty list still gives an empty array.
        JsonData ShopListJson = new JsonData();
        ShopListJson.SetJsonType(JsonType.Array);
        foreach (int item in this.ShopList)
        {
            ShopListJson.Add(item);
        }
        json["ShopList"] = ShopListJson;
    }
}
/// <summary>
/// Holds movement state for exploring: whether a leg is in progress, its timing, the box IDs at the
/// start, the current and target position, the route index and the speed.
/// </summary>
public class LostLandExploreState
{
    /// <summary>
    /// 是否处于行走状态
    /// </summary>
    public bool IsMoving = false;

    /// <summary>
    /// 本段行程的开始时间
    /// </summary>
    public double ThisRoundStartTime = 0;

    /// <summary>
    /// 本段行程到达点的的时间,如果处于行程中则为下一个目标点
    /// </summary>
    public double ArrivePointTime = 0;

    /// <summary>
    /// 开始行走时其实宝箱id
    /// </summary>
    public int StartMoveBoxID = 0;

    /// <summary>
    /// 开始行走时的下一个宝箱id
    /// </summary>
    public int StartNextBoxID = 0;

    /// <summary>
    /// 当前位置（正在路行中他是根据时间计算出来的临时位置，所以为double防止数据丢失）
    /// </summary>
    public double NowPositionX = 0;

    /// <summary>
    /// The Y part of the current position is a double, like X, so a position partway along a leg
    /// keeps its fraction.
    /// </summary>
    public double NowPositionY = 0;

    /// <summary>
    /// 自动寻路的最终目标点,两个相同为没在寻路
    /// </summary>
    public int TargetPositionX = 0;

    /// <summary>
    /// The Y part of the pathfinding target is an int, like TargetPositionX.
    /// </summary>
    public int TargetPositionY = 0;

    /// <summary>
    /// 当前在路线上走到索引位置
    /// </summary>
    public int NowPositionIndex = 0;

    /// <summary>
    /// 移速
    /// </summary>
    public double MoveSpeed = 0;


    /// <summary>
    /// Writes every movement field as a flat key. Doubles stay doubles, so a position of 3.75 is
    /// kept as 3.75 in the JSON.
    /// </summary>
    public void Save(JsonData json)
    {
        json["IsMoving"] = this.IsMoving;
        // The leg start time and arrival time are doubles and are written with their fractional
        // part.
        json["ThisRoundStartTime"] = this.ThisRoundStartTime;
        json["ArrivePointTime"] = this.ArrivePointTime;
        json["StartMoveBoxID"] = this.StartMoveBoxID;
        json["StartNextBoxID"] = this.StartNextBoxID;
        // Current coordinates are written as doubles, while the target coordinates below are ints.
        json["NowPositionX"] = this.NowPositionX;
        json["NowPositionY"] = this.NowPositionY;
        json["TargetPositionX"] = this.TargetPositionX;
        json["TargetPositionY"] = this.TargetPositionY;
        // The route index is written as an int, alongside the speed written as a double.
        json["NowPositionIndex"] = this.NowPositionIndex;
        json["MoveSpeed"] = this.MoveSpeed;
    }
}
