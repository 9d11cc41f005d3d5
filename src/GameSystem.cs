/*
 * Holds settings, consent flags, reward days, a pending order and the last account, and writes
 * part of them into a LitJson object. Save writes the fields from language onward and then nests
 * userInformation in a new object. The fields above language, including GameVersion, IsLogin,
 * OrderForm and IsHaveShowRaffleHint, are never written, so a newly built instance holds their
 * initializers.
 */
using LitJson;

/// <summary>
/// 游戏系统设置、账号与订单信息
/// Saved in FileSave.txt, shared by all save slots. LoginCallBack, ThisAdViewInfo and the channel
/// sign-in fields are filled anew on every run and are not written.
/// </summary>
public class GameSystem
{
    public LoginCallBack LoginCallBack = new LoginCallBack();       //本次登录服务器返回的信息
    public UserInformation userInformation = new UserInformation(); //上一次登录的账号信息
    public AdViewInfo ThisAdViewInfo = new AdViewInfo();            //广告加载状态

    /// <summary>
    /// Not saved, so every new instance starts at "1.0.0".
    /// </summary>
    public string GameVersion = "1.0.0";        //版本号
    public bool IsLogin;                        //是否已登录
    public string LoginID = string.Empty;       //渠道登录ID
    public string OPPOLoginID = string.Empty;
    public string AndroidOpenID = string.Empty;
    public string AndroidToken = string.Empty;
    public bool IsStartFromGameCenter;          //是否从游戏中心启动
    public bool IsHasNotic;                     //是否是刘海屏
    public bool IsHaveWXAPP;                    //是否安装了微信
    public bool IsHaveShowRaffleHint;           //本次运行是否已弹出抽奖提示
    /// <summary>
    /// Not saved; only the order fields further down are written by Save.
    /// </summary>
    public string OrderForm = string.Empty;     //当前订单号

    public int language;                        //语言
    public bool IsSetLanguage;
    public bool IsOpenMusic = true;
    public bool IsOpenSound = true;
    /// <summary>
    /// Volumes are kept as strings, "1" by default, and saved as strings.
    /// </summary>
    public string MusicVolume = "1";
    public string SoundVolume = "1";
    public bool IsFirstGame;
    public bool IsHaveEvaluate;                 //是否已评价
    public bool IsCanPassStory;                 //剧情可跳过
    public bool IsCanPassGuild;                 //引导可跳过
    public bool IsLookAgree;                    //已看用户协议
    public bool IsLookAdAgree;                  //已看广告协议
    public bool IsLookPrivacy;                  //已看隐私政策
    /// <summary>
    /// Defaults to true and is saved, so turning the hint off lasts beyond one run.
    /// </summary>
    public bool IsNeedShowRaffleHint = true;    //抽奖前是否提示
    public bool IsAuth;                         //渠道实名认证
    /// <summary>
    /// Seconds kept as a string, "0" before any report.
    /// </summary>
    public string BugUpTime = "0";              //上次提交bug的时间(秒)
    public string BugDesc = string.Empty;
    public string TalkingDataUserID = string.Empty;
    /// <summary>
    /// Saved together with its claim day, GetDiamondDay, so the piggy bank balance survives a
    /// restart.
    /// </summary>
    public int SaveDiamondNum;                  //储蓄罐钻石
    public int GetDiamondDay;                   //储蓄罐领取日
    public int GetStartRewardTime;              //领取启动奖励的日子
    public string OPPOOrderID = string.Empty;   //未完成订单
    public string OPPOShopID = string.Empty;

    //存储系统
    public void Save(JsonData json)
    {
        // Each key is spelled like its field, and keys already present in json are replaced.
        json["language"] = language;
        json["IsSetLanguage"] = IsSetLanguage;
        json["IsOpenMusic"] = IsOpenMusic;
        json["IsOpenSound"] = IsOpenSound;
        json["MusicVolume"] = MusicVolume;
        json["SoundVolume"] = SoundVolume;
        json["IsFirstGame"] = IsFirstGame;
        json["IsHaveEvaluate"] = IsHaveEvaluate;
        json["IsCanPassStory"] = IsCanPassStory;
        json["IsCanPassGuild"] = IsCanPassGuild;
        json["IsLookAgree"] = IsLookAgree;
        json["IsLookAdAgree"] = IsLookAdAgree;
        json["IsLookPrivacy"] = IsLookPrivacy;
        json["IsNeedShowRaffleHint"] = IsNeedShowRaffleHint;
        json["IsAuth"] = IsAuth;
        json["BugUpTime"] = BugUpTime;
        json["BugDesc"] = BugDesc;
        json["TalkingDataUserID"] = TalkingDataUserID;
        json["SaveDiamondNum"] = SaveDiamondNum;
        json["GetDiamondDay"] = GetDiamondDay;
        json["GetStartRewardTime"] = GetStartRewardTime;
        json["OPPOOrderID"] = OPPOOrderID;
        json["OPPOShopID"] = OPPOShopID;
        // userInformation goes into its own new object, so its keys do not mix with the system
        // keys.
        JsonData user = new JsonData();
        user.SetJsonType(JsonType.Object);
        userInformation.Save(user);
        json["userInformation"] = user;
    }
}
