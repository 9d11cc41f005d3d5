using System.Collections.Generic;

/// <summary>
/// 登录服务器返回的信息
/// Filled on every sign-in and kept in memory only (PlayerData.ReLoadFile carries it over a reload).
/// LastRecTime and FileID stay null while the account has no cloud save.
/// </summary>
public class LoginCallBack
{
    public string LoginID = string.Empty;       //用户名或者手机号
    public string PassWorld = string.Empty;     //密码
    public int bindingType;                     //登录方式
    public string access_token = string.Empty;  //玩家token
    public string openID = string.Empty;
    public string openIDWX = string.Empty;
    public string accessTokenWX = string.Empty;
    public string userID = string.Empty;
    public string email = string.Empty;
    public int diamonds;                        //服务器上的钻石
    public bool needReport;                     //是否需要上传记录
    public int reportType;                      //1本地上传，2账号下载
    public bool isNeedAuth;                     //是否需要实名认证
    public bool IsNowGame;                      //换了账号，需新建存档
    public bool IsNeedDownFile;                 //是否需要下载记录文件
    public string LastLoginTime = string.Empty;
    public string LastRecTime = null;           //最后记录时间
    public string FileID = null;                //记录文件ID
    public string todayOnlineTime = "0";        //今天在线累计时长(毫秒)
    public int FestivalID;                      //节日礼包ID
    public Dictionary<string, int> ShopList = null; //付费商品
}
