/*
 * Holds all of a player's game state in one shared instance and moves it to and from JSON text
 * files. Callers reach the instance through Me, and the Get methods hand back the live lists,
 * dictionaries and sub-objects, so whatever callers change is what the next save writes. State is
 * split across files: SaveResult.txt and FileSave.txt at the top level, plus HeroFile.txt,
 * GameInfo.txt, MonsterRace.txt and MapWidget.txt in a folder named by the save slot id. Each Save
 * method builds a LitJson object, lets each sub-object fill its own node, and passes it to
 * WriteData. Each Load method reads through ReadData and replaces only the fields whose key is
 * present. Save(id) and Load(id) run the per-slot steps in a fixed order, and Save also rewrites
 * FileSave.txt.
 */
using System.Collections.Generic;
using System;

//玩家数据
public class PlayerData
{
    /// <summary>
    /// Backing field for Me. It stays null until the first read of Me creates the instance.
    /// </summary>
    private static PlayerData ms_me = null;//静态

    /// <summary>
    /// 游戏停止的时间
    /// </summary>
    private int StayTime;

    /// <summary>
    /// No save method in this class writes this flag, and every new instance starts with it set to
    /// true.
    /// </summary>
    private bool   isOpenServiceSystem = true;//判断是否开启云服务的标志位

    /// <summary>
    /// None of the save methods here write this dictionary, so its contents last only as long as
    /// this instance.
    /// </summary>
    private Dictionary<int, LoadRankInfo> LoadRankDic = new Dictionary<int, LoadRankInfo>();//装备强化排行

    private BossOfWorld ThisBossOfWorld = new BossOfWorld();//世界首领

    private ArtifactBag artifactBag = new ArtifactBag();//圣物包
    private LostLandInfo ThisLostLandInfo = new LostLandInfo();//失落之地

    /// <summary>
    /// No save method in this class persists this object either.
    /// </summary>
    private TimeSystem ThisTimeSystem = new TimeSystem();//大的时间类

    private AdvertisementInfo ThisAdvertisementInfo = new AdvertisementInfo();//广告会带来的加成信息
    private ProgressInfo progressInfo = new ProgressInfo();
    /// <summary>
    /// GameInfo.txt stores this list as a JSON array, and each element writes itself through its
    /// own Save.
    /// </summary>
    private List<ResourceMonsterInfo> ResourceMonsterInfoList = new List<ResourceMonsterInfo>();
    private ResourceMapInfo resourceMapInfo = new ResourceMapInfo();
    private MonsterCryptInfo monsterCryptInfo = new MonsterCryptInfo();
    /// <summary>
    /// Holds top-level game flags and login state. It is saved in FileSave.txt, not in a slot
    /// folder, so all slots share it. ReLoadFile carries its login members over when LoadFile
    /// replaces it.
    /// </summary>
    private GameSystem GSystem = new GameSystem();
    private GameProperty GProperty = new GameProperty();
    private GameAchievement GAchievement = new GameAchievement();//成就系统
    private GameStrengthenInfo GStregthen = new GameStrengthenInfo();

    /// <summary>
    /// Per-slot data, saved to HeroFile.txt together with hero, artifactBag and PetHouse.
    /// </summary>
    private Backpack backpackInfo = new Backpack();//玩家道具背包
    private WorldBaseInfo WorldInfo = new WorldBaseInfo();//世界信息、开局信息、商店信息

    private ExplorationSchedule explorationSchedule = new ExplorationSchedule();//冒险日程表         

    private FullMoon fullMoon = new FullMoon();//满月信息

    private HeroInfo hero = new HeroInfo();//英雄信息
    private TimeUpadteInfo timeUpdateInfo = new TimeUpadteInfo();//时间更新信息

    //======================================
    //路径文件
    private List<string> FileList = new List<string>() { "0", "0", "0", "0", "0", "0" };//六个存档位置的路径信息
    private List<FunctionBuild> FunctonBuildList = new List<FunctionBuild>();//功能建筑集合
    private List<DefenseBuild> DefenseBuildList = new List<DefenseBuild>();//防御建筑集合
    //======================================

    private List<Pet> PetHouse = new List<Pet>();//妖精大全
    /// <summary>
    /// HomePet goes to GameInfo.txt, while PetHouse above goes to HeroFile.txt.
    /// </summary>
    private List<Pet> HomePet = new List<Pet>();//家里的小妖精

    private List<MonsterInfo> HomeInvasionMonster = new List<MonsterInfo>();//打败的怪物列表

    /// <summary>
    /// String-keyed dictionary that lives alone in a per-slot MonsterRace.txt.
    /// </summary>
    private Dictionary<string, RaceInfo> RaceDic = new Dictionary<string, RaceInfo>();//怪物分类信息集合 

    private List<int> EscapeProps = new List<int>();//逃脱道具
    private List<int> VolumeIDList = new List<int>();//集魂瓶id
    private Dictionary<string, TaskbarNature> TaskbarDic = new Dictionary<string, TaskbarNature>();//任务栏信息

    /// <summary>
    /// This is a public field, so callers can also reassign it directly, and LoadMapWidget replaces
    /// it as a whole. When saved, both the outer and the inner key become JSON object keys.
    /// </summary>
    public Dictionary<string, Dictionary<string, MapWidgetNature>> MapWidgetDic = new Dictionary<string, Dictionary<string, MapWidgetNature>>();//地图指揮器信息

    private HomeInvasionInfo homeInvasion = new HomeInvasionInfo();//家园入侵
    private List<int> TalentSkillList = new List<int>();//已学会的天赋技能
    private List<int> InitialPurchaseDrop = new List<int>();//首购限定、累购限定已经掉落的道具ID
    /// <summary>
    /// The values are plain ints, so SaveGameInfo writes them straight into the JSON object with no
    /// per-entry Save call.
    /// </summary>
    private Dictionary<string, int> PropMakeTimesDic = new Dictionary<string, int>();//道具消息类(已经在某个时间节点内制作的次数)

    private SkinInfo THisSkinInfo = new SkinInfo();//皮肤信息                                     

    private FileShopInfo ThisFileShopInfo = new FileShopInfo();//购买已购买的信息


    /// <summary>
    /// Defaults to 0. It is written to FileSave.txt, and GetNullFile resets it to 0.
    /// </summary>
    private int ReadSaveID = 0;//正在读取的存档对应的id

    /// <summary>
    /// Exists in memory only; no file here stores it.
    /// </summary>
    private bool isPaying = false;//判断是否正在付费

    /// <summary>
    /// Persisted in FileSave.txt under "Platform". It stays empty until SetPlatform or LoadFile
    /// sets it.
    /// </summary>
    private string Platform = string.Empty;//平台信息  分ios，安卓，pc，终极版

    /// <summary>
    /// Stored together with useFileList in SaveResult.txt, apart from the slot files.
    /// </summary>
    private bool isSaveEnd;

    /// <summary>
    /// Holds the ids 0 to 5 joined by '|' as one string. loadFileSaveResult overwrites it with the
    /// stored text unchanged, and nothing here parses it.
    /// </summary>
    private string useFileList = "0|1|2|3|4|5";

    /// <summary>
    /// Exists in memory only; no file here stores it.
    /// </summary>
    private bool IsStartGame = false;

    /// <summary>
    /// Creates the shared instance on the first read and returns that same object on every later
    /// read.
    /// </summary>
    public static PlayerData Me//静态得到一个PlayerData实例
    {
        get 
        {
            if (ms_me == null)
            {
                
                ms_me = new PlayerData();
            }
            return ms_me; 
        }
    }//静态得到一个PlayerData实例

    /// <summary>
    /// Returns whatever LoadFile or SetPlatform last stored; it is empty on a fresh instance.
    /// </summary>
    public string GetPlatform()//获得平台
    {
        return Platform;
    }

    public void SetPlatform(string info)//设置平台
    {
        Platform = info;
    }

    /// <summary>
    /// Changes only the in-memory flag; no save method here writes it.
    /// </summary>
    public void SetIsPaying(bool info)//设置是否已付钱
    {
        isPaying = info;
    }

    public bool GetIsPaying()//获得正在进行的付款
    {
        return isPaying;
    }
    /// <summary>
    /// Round-trips through SaveResult.txt, and the setter does no checking of the format.
    /// </summary>
    public string UseFileList
    {
        get
        { return useFileList; }
        set
        {useFileList = value;}
    }

    public bool IsSaveEnd//判断存档是否全部结束
    {
        get 
        { return isSaveEnd; }
        set { isSaveEnd = value; }
    }
    public bool IsOpenServiceSystem//判断是否打开云服务系统
    {
        get 
        { return isOpenServiceSystem; }
        set 
        { isOpenServiceSystem = value; }
    }
    /// <summary>
    /// This flag lives in memory only and is never written to a file by this class.
    /// </summary>
    public bool GetIsStartGame()//得到是否是开始的信息
    {
        return IsStartGame;
    }

    public void SetIsStartGame(bool Info)//设置是否是开始的信息
    {
        IsStartGame = Info;
    }

    /// <summary>
    /// Like the other Get methods, returns the live object, not a copy, so edits by callers are
    /// what SaveHeroFile writes. A reference taken before LoadHeroFile can keep pointing at an
    /// object that loading replaced, whenever the file holds that key.
    /// </summary>
    public ArtifactBag GetArtifactBag()//获得圣物背包
    {
        return artifactBag;
    }

    public List<int> GetInitialPurchaseDrop()//获得首购限定、累购限定已经掉落的道具ID
    {
        return InitialPurchaseDrop;
    }

    public Dictionary<string, int> GetPropMakeTimesDic()//获得道具消息类(已经在某个时间节点内制作的次数)
    {
        return PropMakeTimesDic;
    }

    public List<FunctionBuild> GetFuncionBuildList()//获得功能建筑
    {
        return FunctonBuildList;
    }

    public List<DefenseBuild> GetDefenseBuildList()//获得防御建筑
    {
        return DefenseBuildList;
    }
    public TimeSystem GetTimeSystem()//获得时间类
    {
        return ThisTimeSystem;

    }

    public AdvertisementInfo GetAdvertisementInfo()//获得广告会带来的加成信息
    {
        return ThisAdvertisementInfo;
    }

    public LostLandInfo GetThisLostLandInfo()//获得失落之地
    {
        return ThisLostLandInfo;
    }

    public HomeInvasionInfo GethomeInvasion()//获得家园入侵信息
    {
        return this.homeInvasion;
    }

    public Backpack GetbackpackInfo()//获得玩家道具背包
    { 
        return this.backpackInfo; 
    }

    /// <summary>
    /// WorldInfo also carries TheWorldTimeLong, which LoadGameInfo derives from WorldTime and
    /// SaveGameInfo copies back into WorldTime.
    /// </summary>
    public WorldBaseInfo GetWorldInfo()//得到世界信息
    { 
        return this.WorldInfo;
    }

    public SkinInfo GetTHisSkinInfo()//获得皮肤信息
    {
        return THisSkinInfo;
    }

    public FileShopInfo GetThisFileShopInfo()//获得今天已购买的信息
    {
        return ThisFileShopInfo;
    }

    public HeroInfo GetHero()//获得玩家信息
    {
        return this.hero;
    }

    public TimeUpadteInfo GetTimeUpadteInfo()//得到时间更新信息
    { 
        return timeUpdateInfo; 
    }

    /// <summary>
    /// Six "0" entries by default, one per slot position. LoadFile assigns a new list built from
    /// the stored array, so the count follows the file and a reference held across a load goes
    /// stale.
    /// </summary>
    public List<string> GetFileList()//获得路径文件
    { return FileList; }

    public int GetReadSaveID()//获得正在读取的存档对应的id
    {
        return ReadSaveID;
    }

    public void SetReadSaveID(int info)//设置正在读取的存档对应的id
    {
        ReadSaveID = info;
    }

    public int GetStayTime()//得到游戏停止时间(秒)
    {
        return StayTime;
    }

    public void SetStayTime(int info)//设置游戏停止时间(秒)
    {
        StayTime = info;
    }
    public Dictionary<string, RaceInfo> GetRaceDic()//获得物种分类信息
    { return RaceDic; }

    public Dictionary<string, Dictionary<string, MapWidgetNature>> GetMapWidgetDic()//获得地图指挥器信息
    {
        return MapWidgetDic;
    }

    /// <summary>
    /// LoadFile and ReLoadFile swap in a new GSystem object, so a reference taken before a reload
    /// still points at the old one.
    /// </summary>
    public GameSystem GetGSystem()//获得GameSystem
    {
        return GSystem;
    }

    public List<Pet> GetPetHouse()//获得妖精大全
    {
        return PetHouse;
    }

    public List<Pet> GetHomePet()//获得家里的小妖精
    {
        return HomePet;
    }

    public List<MonsterInfo> GetHomeInvasionMonster()//获得打败的怪物列在家园入侵用
    {
        return HomeInvasionMonster;
    }

    public GameAchievement GetGAchievement()//获得GAchievement
    {
        return GAchievement;
    }

    /// <summary>
    /// LoadFile and GetNullFile replace this object, so hold the returned reference only briefly.
    /// </summary>
    public GameProperty GetGProperty()//获得游戏属性类
    {
        return GProperty;
    }

    public List<int> GetVolumeIDList()//获得集魂瓶id）
    {
        return VolumeIDList;
    }

    public List<int> GetEscapeProps()//获得逃脱道具
    {
        return EscapeProps;
    }

    /// <summary>
    /// LoadFile and GetNullFile both replace the world boss object, so a cached reference can go
    /// stale.
    /// </summary>
    public BossOfWorld GetBossOfWorld()//获取世界首领
    {
        return ThisBossOfWorld;
    }

    public FullMoon GetFullMoon()//获得FullMoon
    {
        return fullMoon;
    }

    public Dictionary<string, TaskbarNature> GetTaskbarDic()//获得多个任务的任务栏信息字典
    { 
        return TaskbarDic; 
    }

    public List<int> GetTalentSkillList()//获得已学会的天赋技能
    {
        return TalentSkillList;
    }

    public ExplorationSchedule GetexplorationSchedule()//获得探险日程表
    {
        return explorationSchedule;
    }

    public GameStrengthenInfo GetGStrengthen()//获得强化类
    {
        return GStregthen;
    }


    public MonsterCryptInfo GetMonsterCrypt()//获得妖精巢信息
    {
        return monsterCryptInfo;
    }

    public ResourceMapInfo GetresourceMapInfo()//获得地图信息
    {
        return resourceMapInfo;
    }

    public ProgressInfo GetprogressInfo()//获得进度信息
    {
        return progressInfo;
    }

    public List<ResourceMonsterInfo> GetResourceMonsterInfoList()//获得地区怪物信息
    {
        return ResourceMonsterInfoList;
    }

    public Dictionary<int, LoadRankInfo> GetLoadRankDic()//强化等级排行用
    {
        return LoadRankDic;
    }

	//============================================
	//============================================
	//存储

	/// <summary>
    /// 加载存档读取保存结果集
	/// </summary>
	public void loadFileSaveResult()
	{
        // Reads only when the file exists; with no file, both fields keep their current values.
        string Savepath = GameFilePath.GetfilePath("SaveResult.txt");
        if (System.IO.File.Exists(Savepath))
        {
            LitJson.JsonData jsonData = ReadData(Savepath, false);
            // The IDictionary cast gives access to Contains, so each key is checked before it is
            // read, and a file holding only one key updates only that field. The isSaveEnd text
            // must be something bool.Parse accepts, such as true or false.
            if (((System.Collections.IDictionary)jsonData).Contains("isSaveEnd")) { this.isSaveEnd = bool.Parse(jsonData["isSaveEnd"].ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("useFileList")) { this.useFileList = jsonData["useFileList"].ToString(); }
        }
	}

    /// <summary>
    /// 存储存档读取保存结果集
    /// </summary>
    public void SaveFileSaveResult()
    {
        // Writes the two result fields as one JSON object, which loadFileSaveResult reads back.
        LitJson.JsonData jSONObject = new LitJson.JsonData();
        jSONObject.SetJsonType(LitJson.JsonType.Object);

        jSONObject["isSaveEnd"] = this.isSaveEnd;
        jSONObject["useFileList"] = this.useFileList;

        string Savepath = GameFilePath.GetfilePath("SaveResult.txt");
        // WriteData takes its encrypted branch, so the file holds AES output, not plain JSON.
        WriteData(jSONObject, Savepath, false);
    }

    /// <summary>
    /// //当文件不存在的时候 新建默认文件
    /// </summary>
    public void GetNullFile()
    {
        // Resets the global file state: slot 0 becomes the selected slot and every FileList entry
        // goes back to "0".
        ReadSaveID = 0;

        // The loop keeps the list's current length rather than rebuilding six entries.
        for (int i = 0; i < FileList.Count; i++)
        {
            FileList[i] = "0";
        }

        // Only these four flags are cleared; all other GSystem members, including the login
        // fields, keep their values.
        this.GSystem.IsHaveEvaluate = false;
        this.GSystem.IsFirstGame = false;
        this.GSystem.IsCanPassStory = false;
        this.GSystem.IsCanPassGuild = false;
        // Fresh objects replace the achievement, property and world boss data, the other three
        // parts that FileSave.txt holds.
        this.GAchievement = new GameAchievement();
        this.GProperty = new GameProperty();
        this.ThisBossOfWorld = new BossOfWorld();

        // The reset state must be written to FileSave.txt first, so that the reload below reads
        // back exactly these defaults.
        SaveFile();

        // Reloading through ReLoadFile, not LoadFile, keeps the session's login fields on the new
        // GSystem.
        ReLoadFile();

    }

    /// <summary>
    /// 重新读取文件
    /// </summary>
    public void ReLoadFile()
    {
        // Captures these login-related GSystem members before loading, because LoadFile swaps
        // GSystem for a freshly deserialized object. Without this step the values would be lost or
        // replaced by whatever the file holds.
        LoginCallBack callBack = this.GSystem.LoginCallBack;
        UserInformation userInformation = this.GSystem.userInformation;
        bool BeStart = this.GSystem.IsStartFromGameCenter;
        string LoginID = this.GSystem.LoginID;
        bool IsLogin = this.GSystem.IsLogin;

        LoadFile();
        // Reads GSystem back through Me; on the shared instance this is the object LoadFile just
        // assigned.
        this.GSystem = Me.GetGSystem();
        // Copies the captured values onto the new object, so a reload keeps the current session's
        // login state whatever the file says.
        this.GSystem.LoginCallBack = callBack;
        this.GSystem.userInformation = userInformation;
        this.GSystem.IsStartFromGameCenter = BeStart;
        this.GSystem.LoginID = LoginID;
        this.GSystem.IsLogin = IsLogin;
    }

    /// <summary>
    /// 读取文件
    /// </summary>
    public void LoadFile()
	{
        // Top-level file shared by all slots; when it is missing, every field is left untouched.
        string Savepath = GameFilePath.GetfilePath("FileSave.txt");
        if (System.IO.File.Exists(Savepath))
        {
            LitJson.JsonData jsonData = ReadData(Savepath, false);
            // Each key that is present replaces its whole field. Lists and objects are rebuilt
            // with JsonMapper.ToObject from that node's JSON text, so their shape must match what
            // SaveFile and each type's Save wrote.
            if (((System.Collections.IDictionary)jsonData).Contains("FileList")) { this.FileList = LitJson.JsonMapper.ToObject<List<string>>(jsonData["FileList"].ToJson().ToString()); }
            // ReadSaveID is parsed from text, so a value that is not an integer makes int.Parse
            // throw.
            if (((System.Collections.IDictionary)jsonData).Contains("ReadSaveID")) { this.ReadSaveID = int.Parse(jsonData["ReadSaveID"].ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("Platform")) { this.Platform = jsonData["Platform"].ToString(); }
            if (((System.Collections.IDictionary)jsonData).Contains("GSystem")) { this.GSystem = LitJson.JsonMapper.ToObject<GameSystem>(jsonData["GSystem"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("GAchievement")) { this.GAchievement = LitJson.JsonMapper.ToObject<GameAchievement>(jsonData["GAchievement"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("GProperty")) { this.GProperty = LitJson.JsonMapper.ToObject<GameProperty>(jsonData["GProperty"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("ThisBossOfWorld")) { this.ThisBossOfWorld = LitJson.JsonMapper.ToObject<BossOfWorld>(jsonData["ThisBossOfWorld"].ToJson().ToString()); }
        }
    }

    /// <summary>
    /// 存档
    /// </summary>
    public void SaveFile()
    {
        // Builds the FileSave.txt object: ReadSaveID, Platform, FileList as an array, and one
        // nested object each for GSystem, GAchievement, GProperty and ThisBossOfWorld. These are
        // the keys LoadFile looks for.
        LitJson.JsonData jSONObject = new LitJson.JsonData();
        jSONObject.SetJsonType(LitJson.JsonType.Object);
        jSONObject["ReadSaveID"]= this.ReadSaveID;
        jSONObject["Platform"] = this.Platform;
        
        LitJson.JsonData Files = new LitJson.JsonData();
        Files.SetJsonType(LitJson.JsonType.Array);
        for (int i = 0; i < FileList.Count; i++)
        {
            Files.Add(FileList[i]);
        }
        jSONObject["FileList"] = Files;


        // Each sub-object fills an empty JSON object through its own Save method, and that object
        // is then attached under the field's name.
        LitJson.JsonData GSystemJson = new LitJson.JsonData();
        GSystemJson.SetJsonType(LitJson.JsonType.Object);
        this.GSystem.Save(GSystemJson); jSONObject["GSystem"] = GSystemJson;

        LitJson.JsonData GAchievementJson = new LitJson.JsonData();
        GAchievementJson.SetJsonType(LitJson.JsonType.Object);
        this.GAchievement.Save(GAchievementJson); jSONObject["GAchievement"] = GAchievementJson;

        LitJson.JsonData GPropertyJson = new LitJson.JsonData();
        GPropertyJson.SetJsonType(LitJson.JsonType.Object);
        this.GProperty.Save(GPropertyJson); jSONObject["GProperty"] = GPropertyJson;

        LitJson.JsonData ThisBossOfWorldJosn = new LitJson.JsonData();
        ThisBossOfWorldJosn.SetJsonType(LitJson.JsonType.Object);
        ThisBossOfWorld.Save(ThisBossOfWorldJosn); jSONObject["ThisBossOfWorld"] = ThisBossOfWorldJosn;
        
        // The write replaces the whole file, so any key not written here is gone from it
        // afterwards.
        string Savepath = GameFilePath.GetfilePath("FileSave.txt");
        WriteData(jSONObject, Savepath,false);
    }

    /// <summary>
    /// 加载英雄文件
    /// </summary>
    public void LoadHeroFile(int SaveFileID)
    {
        // Slot files sit in a folder named by the slot id; for example, slot 2 reads
        // GameFilePath.GetfilePath("2/HeroFile.txt").
        string Savepath = GameFilePath.GetfilePath(SaveFileID+ "/HeroFile.txt");
        // With no file, or with a key missing, the matching field keeps its current value, which
        // may still belong to a slot loaded earlier.
        if (System.IO.File.Exists(Savepath))
        {
            LitJson.JsonData jsonData = ReadData(Savepath, false);
            if (((System.Collections.IDictionary)jsonData).Contains("hero")) { this.hero = LitJson.JsonMapper.ToObject<HeroInfo>(jsonData["hero"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("backpackInfo")) { this.backpackInfo = LitJson.JsonMapper.ToObject<Backpack>(jsonData["backpackInfo"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("artifactBag")) { this.artifactBag = LitJson.JsonMapper.ToObject<ArtifactBag>(jsonData["artifactBag"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("PetHouse")) { PetHouse = LitJson.JsonMapper.ToObject<List<Pet>>(jsonData["PetHouse"].ToJson().ToString()); }
        }
    }

    /// <summary>
    /// 保存英雄文件
    /// </summary>
    public void SaveHeroFile(int SaveFileID)
    {
        LitJson.JsonData jSONObject = new LitJson.JsonData();
        jSONObject.SetJsonType(LitJson.JsonType.Object);

        // hero, backpackInfo and artifactBag each write into their own object node, and the key
        // names must equal the ones LoadHeroFile checks.
        LitJson.JsonData HeroJson = new LitJson.JsonData();
        HeroJson.SetJsonType(LitJson.JsonType.Object);
        hero.Save(HeroJson);
        jSONObject["hero"] = HeroJson;
        LitJson.JsonData PackageJson = new LitJson.JsonData();
        PackageJson.SetJsonType(LitJson.JsonType.Object);
        backpackInfo.Save(PackageJson);
        jSONObject["backpackInfo"] = PackageJson;
        LitJson.JsonData ArtifactBagJson = new LitJson.JsonData();
        ArtifactBagJson.SetJsonType(LitJson.JsonType.Object);
        artifactBag.Save(ArtifactBagJson);
        jSONObject["artifactBag"] = ArtifactBagJson;
        // PetHouse becomes a JSON array with one object per pet, in list order. An empty list is
        // saved as an empty array and loads back as an empty list.
        LitJson.JsonData PetHouseJson = new LitJson.JsonData();
        PetHouseJson.SetJsonType(LitJson.JsonType.Array);
        for (int i = 0; i < PetHouse.Count; i++)
        {
            LitJson.JsonData PetHouseItemJson = new LitJson.JsonData();
            PetHouseItemJson.SetJsonType(LitJson.JsonType.Object);
            PetHouse[i].Save(PetHouseItemJson);
            PetHouseJson.Add(PetHouseItemJson);
        }
        jSONObject["PetHouse"] = PetHouseJson;

        string Savepath = GameFilePath.GetfilePath(SaveFileID + "/HeroFile.txt");
        WriteData(jSONObject, Savepath, false);
    }

    /// <summary>
    /// 加载游戏信息文件
    /// </summary>
    public void LoadGameInfo(int SaveFileID)
    {
        // Handles world, building, pet, task and timing data, one key per field. Missing keys
        // leave their fields as they were.
        string Savepath = GameFilePath.GetfilePath(SaveFileID + "/GameInfo.txt");
        if (System.IO.File.Exists(Savepath))
        {
            LitJson.JsonData jsonData = ReadData(Savepath, false);
            if (((System.Collections.IDictionary)jsonData).Contains("WorldInfo")) {
                WorldInfo = LitJson.JsonMapper.ToObject<WorldBaseInfo>(jsonData["WorldInfo"].ToJson().ToString());
                // TheWorldTimeLong is not read from the JSON but parsed from the WorldTime string,
                // so WorldTime must hold a whole number; for example, "3600" gives 3600.
                WorldInfo.TheWorldTimeLong = long.Parse(WorldInfo.WorldTime);//初始化时间线
            }
            if (((System.Collections.IDictionary)jsonData).Contains("ThisAdvertisementInfo")) { ThisAdvertisementInfo = LitJson.JsonMapper.ToObject<AdvertisementInfo>(jsonData["ThisAdvertisementInfo"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("ThisLostLandInfo")) { ThisLostLandInfo = LitJson.JsonMapper.ToObject<LostLandInfo>(jsonData["ThisLostLandInfo"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("GStregthen")) { GStregthen = LitJson.JsonMapper.ToObject<GameStrengthenInfo>(jsonData["GStregthen"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("monsterCryptInfo")) { monsterCryptInfo = LitJson.JsonMapper.ToObject<MonsterCryptInfo>(jsonData["monsterCryptInfo"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("ResourceMonsterInfoList")) { ResourceMonsterInfoList = LitJson.JsonMapper.ToObject<List<ResourceMonsterInfo>>(jsonData["ResourceMonsterInfoList"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("resourceMapInfo")) { resourceMapInfo = LitJson.JsonMapper.ToObject<ResourceMapInfo>(jsonData["resourceMapInfo"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("progressInfo")) { progressInfo = LitJson.JsonMapper.ToObject<ProgressInfo>(jsonData["progressInfo"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("THisSkinInfo")) { THisSkinInfo = LitJson.JsonMapper.ToObject<SkinInfo>(jsonData["THisSkinInfo"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("ThisFileShopInfo")) { ThisFileShopInfo = LitJson.JsonMapper.ToObject<FileShopInfo>(jsonData["ThisFileShopInfo"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("homeInvasion")) { homeInvasion = LitJson.JsonMapper.ToObject<HomeInvasionInfo>(jsonData["homeInvasion"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("timeUpdateInfo")) { timeUpdateInfo = LitJson.JsonMapper.ToObject<TimeUpadteInfo>(jsonData["timeUpdateInfo"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("FunctonBuildList")) { FunctonBuildList = LitJson.JsonMapper.ToObject<List<FunctionBuild>>(jsonData["FunctonBuildList"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("DefenseBuildList")) { DefenseBuildList = LitJson.JsonMapper.ToObject<List<DefenseBuild>>(jsonData["DefenseBuildList"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("HomePet")) { HomePet = LitJson.JsonMapper.ToObject<List<Pet>>(jsonData["HomePet"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("HomeInvasionMonster")) { HomeInvasionMonster = LitJson.JsonMapper.ToObject<List<MonsterInfo>>(jsonData["HomeInvasionMonster"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("VolumeIDList")) { VolumeIDList = LitJson.JsonMapper.ToObject<List<int>>(jsonData["VolumeIDList"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("InitialPurchaseDrop")) { InitialPurchaseDrop = LitJson.JsonMapper.ToObject<List<int>>(jsonData["InitialPurchaseDrop"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("EscapeProps")) { EscapeProps = LitJson.JsonMapper.ToObject<List<int>>(jsonData["EscapeProps"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("fullMoon")) { fullMoon = LitJson.JsonMapper.ToObject<FullMoon>(jsonData["fullMoon"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("TaskbarDic")) { TaskbarDic = LitJson.JsonMapper.ToObject<Dictionary<string, TaskbarNature>>(jsonData["TaskbarDic"].ToJson().ToString()); }
            if (((System.Collections.IDictionary)jsonData).Contains("TalentSkillList")) { TalentSkillList = LitJson.JsonMapper.ToObject<List<int>>(jsonData["TalentSkillList"].ToJson().ToString()); }
            // StayTime is stored as a number and read back by parsing its text form.
            if (((System.Collections.IDictionary)jsonData).Contains("StayTime")) { StayTime = int.Parse(jsonData["StayTime"].ToString()); }//停留时间
            if (((System.Collections.IDictionary)jsonData).Contains("explorationSchedule")) { explorationSchedule = LitJson.JsonMapper.ToObject<ExplorationSchedule>(jsonData["explorationSchedule"].ToJson().ToString()); }//探险日程表
            if (((System.Collections.IDictionary)jsonData).Contains("PropMakeTimesDic")) { PropMakeTimesDic = LitJson.JsonMapper.ToObject<Dictionary<string, int>>(jsonData["PropMakeTimesDic"].ToJson().ToString()); }
        }
    }

    /// <summary>
    /// 保存游戏信息文件
    /// </summary>
    public void SaveGameInfo(int SaveFileID)
    {
        // Keeps the stored string in step with the running long clock. If WorldTime is "1000" and
        // TheWorldTimeLong has reached 1250, WorldTime becomes "1250" before saving; if the long
        // value is smaller, the string stays as it is. In both cases WorldTime must parse as a
        // long.
        if (WorldInfo.TheWorldTimeLong >= long.Parse(WorldInfo.WorldTime))
        {
            WorldInfo.WorldTime = WorldInfo.TheWorldTimeLong+""; 
        }
        // Builds GameInfo.txt with the same keys LoadGameInfo reads. A key renamed here but not in
        // the loader means that field quietly keeps its old value on the next load.
        LitJson.JsonData jSONObject = new LitJson.JsonData();
        jSONObject.SetJsonType(LitJson.JsonType.Object);
        jSONObject["StayTime"] = this.StayTime;

        LitJson.JsonData jsonWorld = new LitJson.JsonData();
        jsonWorld.SetJsonType(LitJson.JsonType.Object);
        WorldInfo.Save(jsonWorld);
        jSONObject["WorldInfo"] = jsonWorld;
        LitJson.JsonData jsonImform = new LitJson.JsonData();
        jsonImform.SetJsonType(LitJson.JsonType.Object);
        ThisAdvertisementInfo.Save(jsonImform);
        jSONObject["ThisAdvertisementInfo"] = jsonImform;
        LitJson.JsonData ThisLostLandInfojson = new LitJson.JsonData();
        ThisLostLandInfojson.SetJsonType(LitJson.JsonType.Object);
        ThisLostLandInfo.Save(ThisLostLandInfojson);
        jSONObject["ThisLostLandInfo"] = ThisLostLandInfojson;
        LitJson.JsonData GStregthenJson = new LitJson.JsonData();
        GStregthenJson.SetJsonType(LitJson.JsonType.Object);
        GStregthen.Save(GStregthenJson);
        jSONObject["GStregthen"] = GStregthenJson;
        LitJson.JsonData monsterCryptInfoJson = new LitJson.JsonData();
        monsterCryptInfoJson.SetJsonType(LitJson.JsonType.Object);
        monsterCryptInfo.Save(monsterCryptInfoJson);
        jSONObject["monsterCryptInfo"] = monsterCryptInfoJson;
        LitJson.JsonData resourceMapInfoJson = new LitJson.JsonData();
        resourceMapInfoJson.SetJsonType(LitJson.JsonType.Object);
        resourceMapInfo.Save(resourceMapInfoJson);
        jSONObject["resourceMapInfo"] = resourceMapInfoJson;
        LitJson.JsonData progressInfoJson = new LitJson.JsonData();
        progressInfoJson.SetJsonType(LitJson.JsonType.Object);
        progressInfo.Save(progressInfoJson);
        jSONObject["progressInfo"] = progressInfoJson;
        LitJson.JsonData THisSkinInfoJson = new LitJson.JsonData();
        THisSkinInfoJson.SetJsonType(LitJson.JsonType.Object);
        THisSkinInfo.Save(THisSkinInfoJson);
        jSONObject["THisSkinInfo"] = THisSkinInfoJson;
        LitJson.JsonData ThisFileShopInfoJson = new LitJson.JsonData();
        ThisFileShopInfoJson.SetJsonType(LitJson.JsonType.Object);
        ThisFileShopInfo.Save(ThisFileShopInfoJson);
        jSONObject["ThisFileShopInfo"] = ThisFileShopInfoJson;
        LitJson.JsonData homeInvasionInfojson = new LitJson.JsonData();
        homeInvasionInfojson.SetJsonType(LitJson.JsonType.Object);
        homeInvasion.Save(homeInvasionInfojson);
        jSONObject["homeInvasion"] = homeInvasionInfojson;
        LitJson.JsonData TimeupdateInfoJson = new LitJson.JsonData();
        TimeupdateInfoJson.SetJsonType(LitJson.JsonType.Object);
        timeUpdateInfo.Save(TimeupdateInfoJson);
        jSONObject["timeUpdateInfo"] = TimeupdateInfoJson;
        // List fields become JSON arrays of objects, with each element written in list order by
        // its own Save.
        LitJson.JsonData ResourceMonsterInfoListJsonJson = new LitJson.JsonData();
        ResourceMonsterInfoListJsonJson.SetJsonType(LitJson.JsonType.Array);
        foreach (ResourceMonsterInfo info in ResourceMonsterInfoList)
        {
            LitJson.JsonData ResourceMonsterInfoJson = new LitJson.JsonData();
            ResourceMonsterInfoJson.SetJsonType(LitJson.JsonType.Object);
            info.Save(ResourceMonsterInfoJson);
            ResourceMonsterInfoListJsonJson.Add(ResourceMonsterInfoJson);
        }
        jSONObject["ResourceMonsterInfoList"] = ResourceMonsterInfoListJsonJson;
        LitJson.JsonData FunctonBuildListJson = new LitJson.JsonData();
        FunctonBuildListJson.SetJsonType(LitJson.JsonType.Array);
        foreach (FunctionBuild build in FunctonBuildList)
        {
            LitJson.JsonData FunctionMonsterInfoJson = new LitJson.JsonData();
            FunctionMonsterInfoJson.SetJsonType(LitJson.JsonType.Object);
            build.Save(FunctionMonsterInfoJson);
            FunctonBuildListJson.Add(FunctionMonsterInfoJson);
        }
        jSONObject["FunctonBuildList"] = FunctonBuildListJson;
        LitJson.JsonData DefenseBuildListJson = new LitJson.JsonData();
        DefenseBuildListJson.SetJsonType(LitJson.JsonType.Array);
        foreach (DefenseBuild build in DefenseBuildList)
        {
            LitJson.JsonData FunctionMonsterInfoJson = new LitJson.JsonData();
            FunctionMonsterInfoJson.SetJsonType(LitJson.JsonType.Object);
            build.Save(FunctionMonsterInfoJson);
            DefenseBuildListJson.Add(FunctionMonsterInfoJson);
        }
        jSONObject["DefenseBuildList"] = DefenseBuildListJson;
        LitJson.JsonData HomePetJson = new LitJson.JsonData();
        HomePetJson.SetJsonType(LitJson.JsonType.Array);
        for (int i = 0; i < HomePet.Count; i++)
        {
            LitJson.JsonData HomePetItemJson = new LitJson.JsonData();
            HomePetItemJson.SetJsonType(LitJson.JsonType.Object);
            HomePet[i].Save(HomePetItemJson);
            HomePetJson.Add(HomePetItemJson);
        }
        jSONObject["HomePet"] = HomePetJson;
        LitJson.JsonData HomeInvasionMonsterJson = new LitJson.JsonData();
        HomeInvasionMonsterJson.SetJsonType(LitJson.JsonType.Array);
        for (int i = 0; i < HomeInvasionMonster.Count; i++)
        {
            LitJson.JsonData HomeInvasionMonsterItemJson = new LitJson.JsonData();
            HomeInvasionMonsterItemJson.SetJsonType(LitJson.JsonType.Object);
            HomeInvasionMonster[i].Save(HomeInvasionMonsterItemJson);
            HomeInvasionMonsterJson.Add(HomeInvasionMonsterItemJson);
        }
        jSONObject["HomeInvasionMonster"] = HomeInvasionMonsterJson;
        // Integer lists are copied element by element as plain numbers.
        LitJson.JsonData VolumeIDListJosn = new LitJson.JsonData();
        VolumeIDListJosn.SetJsonType(LitJson.JsonType.Array);
        for (int i = 0; i < VolumeIDList.Count; i++)
        {
            VolumeIDListJosn.Add(VolumeIDList[i]);
        }
        jSONObject["VolumeIDList"] = VolumeIDListJosn;
        LitJson.JsonData InitialPurchaseDropJson = new LitJson.JsonData();
        InitialPurchaseDropJson.SetJsonType(LitJson.JsonType.Array);
        for (int i = 0; i < InitialPurchaseDrop.Count; i++)
        {
            InitialPurchaseDropJson.Add(InitialPurchaseDrop[i]);
        }
        jSONObject["InitialPurchaseDrop"] = InitialPurchaseDropJson;
        LitJson.JsonData EscapePropsJson = new LitJson.JsonData();
        EscapePropsJson.SetJsonType(LitJson.JsonType.Array);
        for (int i = 0; i < EscapeProps.Count; i++)
        {
            EscapePropsJson.Add(EscapeProps[i]);
        }
        jSONObject["EscapeProps"] = EscapePropsJson;
        LitJson.JsonData FullMoondJson = new LitJson.JsonData();
        FullMoondJson.SetJsonType(LitJson.JsonType.Object);
        fullMoon.Save(FullMoondJson);
        jSONObject["fullMoon"] = FullMoondJson;
        // Dictionaries become JSON objects keyed by the dictionary key, and each value's Save
        // fills the nested object.
        LitJson.JsonData TaskbarDicJson = new LitJson.JsonData();
        TaskbarDicJson.SetJsonType(LitJson.JsonType.Object);
        foreach (string keystr in TaskbarDic.Keys)
        {
            LitJson.JsonData TaskbarJson = new LitJson.JsonData();
            TaskbarJson.SetJsonType(LitJson.JsonType.Object);
            TaskbarDic[keystr].Save(TaskbarJson);
            TaskbarDicJson[keystr] = TaskbarJson;
        }
        jSONObject["TaskbarDic"] = TaskbarDicJson;
        LitJson.JsonData SkillDataDicJson = new LitJson.JsonData();
        SkillDataDicJson.SetJsonType(LitJson.JsonType.Array);
        for (int i = 0; i < TalentSkillList.Count; i++)
        {
            SkillDataDicJson.Add(TalentSkillList[i]);
        }
        jSONObject["TalentSkillList"] = SkillDataDicJson;

        LitJson.JsonData explorationScheduleJson = new LitJson.JsonData();
        explorationScheduleJson.SetJsonType(LitJson.JsonType.Object);
        explorationSchedule.Save(explorationScheduleJson);                           //已完成探险列表信息
        jSONObject["explorationSchedule"] = explorationScheduleJson;//完成的探险列表
        
        LitJson.JsonData PropMakeTimesDicJson = new LitJson.JsonData();
        PropMakeTimesDicJson.SetJsonType(LitJson.JsonType.Object);
        foreach (string keystr in PropMakeTimesDic.Keys)
        {
            // Counts are stored as plain numbers under their string keys, the shape
            // ToObject<Dictionary<string, int>> reads back.
            PropMakeTimesDicJson[keystr] = PropMakeTimesDic[keystr];
        }
        jSONObject["PropMakeTimesDic"] = PropMakeTimesDicJson;

        // Uses the same slot folder path as LoadGameInfo.
        string Savepath = GameFilePath.GetfilePath(SaveFileID + "/GameInfo.txt");
        WriteData(jSONObject, Savepath, false);
    }

    /// <summary>
    /// 加载物种分类信息文件
    /// </summary>
    public void LoadMonsterRace(int SaveFileID)
    {
        // Per-slot file that holds only RaceDic. A missing file or key leaves the current
        // dictionary in place.
        string Savepath = GameFilePath.GetfilePath(SaveFileID + "/MonsterRace.txt");
        if (System.IO.File.Exists(Savepath))
        {
            LitJson.JsonData jsonData = ReadData(Savepath, false);
            if (((System.Collections.IDictionary)jsonData).Contains("RaceDic")) { RaceDic = LitJson.JsonMapper.ToObject<Dictionary<string, RaceInfo>>(jsonData["RaceDic"].ToJson().ToString()); }
        }
    }

    /// <summary>
    /// 保存物种分类信息文件
    /// </summary>
    public void SaveMonsterRace(int SaveFileID)
    {
        LitJson.JsonData jSONObject = new LitJson.JsonData();
        jSONObject.SetJsonType(LitJson.JsonType.Object);
        LitJson.JsonData RaceDicJson = new LitJson.JsonData();
        RaceDicJson.SetJsonType(LitJson.JsonType.Object);
        // Each race entry writes itself into an object stored under its own key.
        foreach (string keystr in RaceDic.Keys)
        {
            LitJson.JsonData RaceDicKeystrJson = new LitJson.JsonData();
            RaceDicKeystrJson.SetJsonType(LitJson.JsonType.Object);
            RaceDic[keystr].Save(RaceDicKeystrJson);
            RaceDicJson[keystr] = RaceDicKeystrJson;
        }
        jSONObject["RaceDic"] = RaceDicJson;

        string Savepath = GameFilePath.GetfilePath(SaveFileID + "/MonsterRace.txt");
        WriteData(jSONObject, Savepath, false);
    }

    /// <summary>
    /// 加载地图指挥器信息文件
    /// </summary>
    public void LoadMapWidget(int SaveFileID)
    {
        string Savepath = GameFilePath.GetfilePath(SaveFileID + "/MapWidget.txt");
        if (System.IO.File.Exists(Savepath))
        {
            LitJson.JsonData jsonData = ReadData(Savepath, false);
            // One ToObject call rebuilds both dictionary levels from the nested JSON objects that
            // SaveMapWidget writes.
            if (((System.Collections.IDictionary)jsonData).Contains("MapWidgetDic")) { MapWidgetDic = LitJson.JsonMapper.ToObject<Dictionary<string, Dictionary<string, MapWidgetNature>>>(jsonData["MapWidgetDic"].ToJson().ToString()); }
        }
    }

    /// <summary>
    /// 保存地图指挥器信息文件
    /// </summary>
    public void SaveMapWidget(int SaveFileID)
    {
        LitJson.JsonData jSONObject = new LitJson.JsonData();
        jSONObject.SetJsonType(LitJson.JsonType.Object);
        LitJson.JsonData MapWidgetDicJson = new LitJson.JsonData();
        MapWidgetDicJson.SetJsonType(LitJson.JsonType.Object);
        // Walks both dictionary levels, so the outer key names a JSON object whose inner keys hold
        // each entry's saved fields. For example, MapWidgetDic["a"]["b"] ends up at
        // MapWidgetDic.a.b in the file.
        foreach (string keystr in MapWidgetDic.Keys)
        {
            LitJson.JsonData MapWidgetDicJson2 = new LitJson.JsonData();
            MapWidgetDicJson2.SetJsonType(LitJson.JsonType.Object);
            foreach (string keystr2 in MapWidgetDic[keystr].Keys)
            {
                LitJson.JsonData MapWidgetDicJson3 = new LitJson.JsonData();
                MapWidgetDicJson3.SetJsonType(LitJson.JsonType.Object);
                MapWidgetDic[keystr][keystr2].Save(MapWidgetDicJson3);
                MapWidgetDicJson2[keystr2] = MapWidgetDicJson3;
            }
            MapWidgetDicJson[keystr] = MapWidgetDicJson2;
        }
        jSONObject["MapWidgetDic"] = MapWidgetDicJson;

        string Savepath = GameFilePath.GetfilePath(SaveFileID + "/MapWidget.txt");
        WriteData(jSONObject, Savepath, false);
    }

	//============================================
	//============================================

    /// <summary>
    /// 全部存档
    /// </summary>
    public void Save(int SaveFileID)
    {
        // Writes FileSave.txt first, then the four slot files in order. Each step overwrites only
        // its own file, so an exception part-way leaves the earlier files already written.
        SaveFile();

        SaveHeroFile(SaveFileID);

        SaveGameInfo(SaveFileID);

        SaveMonsterRace(SaveFileID);

        SaveMapWidget(SaveFileID);
    }

    /// <summary>
    /// 全部读取
    /// </summary>
    public void Load(int SaveFileID)
    {
        // Loads only the four slot files; FileSave.txt is read separately through LoadFile or
        // ReLoadFile. Each step assigns different fields, so fields from a skipped or missing file
        // keep their previous values.
        LoadHeroFile(SaveFileID);

        LoadGameInfo(SaveFileID);

        LoadMonsterRace(SaveFileID);

        LoadMapWidget(SaveFileID);
    }

    /// <summary>
    /// 写数据
    /// </summary>
    /// <param name="json">写数据</param>
    /// <param name="Savepath">写文件位置</param>
    /// <param name="IsNeedEncryption">是否需要加密</param>
    private void WriteData(LitJson.JsonData json, string Savepath,bool IsNeedEncryption)
    {
        // Both platform branches set the flag to true, so the value callers pass is replaced and
        // the encrypted branch below is the one that runs.
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
        {
            IsNeedEncryption = true;
        }
        else
        {
            IsNeedEncryption = true;
        }

        if (!IsNeedEncryption)
        {
            // The plain branch streams JSON straight into the file through a LitJson JsonWriter.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(Savepath);
            //写文件  
            LitJson.JsonMapper.ToJson(json, new LitJson.JsonWriter(sw));
            sw.Close();
        }
        else
        {
            // The encrypted branch serializes to a string, encrypts it with
            // FileEncryption.AesEncrypt and writes the result over any earlier file content.
            string JsonStr= LitJson.JsonMapper.ToJson(json);
            if (JsonStr != null)
            {
                System.IO.StreamWriter sw = new System.IO.StreamWriter(Savepath);
                sw.Write(FileEncryption.AesEncrypt(JsonStr));
                sw.Close();
            }
        }
    }

    /// <summary>
    /// 读数据
    /// </summary>
    /// <param name="Savepath">读文件位置</param>
    /// <param name="IsNeedDecrypt">是否需要解密</param>
    private LitJson.JsonData ReadData(string Savepath, bool IsNeedDecrypt)
    {
        //读文件  
        System.IO.StreamReader sr = System.IO.File.OpenText(Savepath);

        // The whole file is read as text before the method chooses how to parse it.
        LitJson.JsonData jsonData = new LitJson.JsonData();
        string strJson = sr.ReadToEnd();
        // The format is judged from the first character. Text starting with a newline is parsed as
        // plain JSON, and anything else goes through FileEncryption.AesDecrypt first; this check
        // overwrites the argument passed in.
        if (strJson.Substring(0, 1) == "\n")
        {
            IsNeedDecrypt = false;
        }
        else
        {
            IsNeedDecrypt = true;
        }

        if (IsNeedDecrypt)
        {
            jsonData = LitJson.JsonMapper.ToObject(FileEncryption.AesDecrypt(strJson));
        }
        else
        {
            jsonData = LitJson.JsonMapper.ToObject(strJson);
        }
        sr.Close();
        return jsonData;
    }

	//============================================
	//============================================
	//数据类型转换

    /// <summary>
    /// 字典转json字符串
    /// </summary>
    /// <param name="dic">字典</param>
    public string DicToJson(Dictionary<string, int> dic)
    {
        // Builds a JSON object with one key per string-to-int entry, the same shape SaveGameInfo
        // uses for PropMakeTimesDic. For example, a dictionary holding a→2 gives {"a":2}.
        LitJson.JsonData json = new LitJson.JsonData();
        json.SetJsonType(LitJson.JsonType.Object);

        foreach (string key in dic.Keys)
        {
            json[key] = dic[key];
        }

        return LitJson.JsonMapper.ToJson(json);
    }
}
