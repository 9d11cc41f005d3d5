/*
 * Logs a player into the game server through a Pomelo client in two hops, and defines plain
 * message classes whose public fields LitJson turns into request bodies. queryEntry connects to
 * the gate on GATE_PORT and asks it for an entry point. The port from that reply goes to entry,
 * which drops the gate connection, builds a fresh client, installs state and push handlers, and
 * sends the token to the connector. When the connector reply has no loginData, createPlayer makes
 * a role on that same client. Each server reply that ends the flow, failure or success, is handed
 * to the caller's callback.
 */
using UnityEngine;
using Pomelo.DotNetClient;
using SimpleJson;
using LitJson;
using System;




namespace  Assets.Scripts.NetServices
{
    /// <summary>
    /// A scene singleton that owns the one live Pomelo connection in pclient. The gate step and the
    /// connector step replace it in turn, so a later request or CloseClient acts on whichever
    /// connection entry last created.
    /// </summary>
    class GameServerService : MonoBehaviour
    {

        //网关
        static string GAME_SERVER_HOST = "game.example";

        /// <summary>
        /// Used only for the first hop; the connector port is not configured here but comes from
        /// the gate's reply.
        /// </summary>
        static int GATE_PORT = 3014;
        /// <summary>
        /// Static, so the port from the last gate reply is kept at class level rather than on one
        /// instance.
        /// </summary>
        static int ListenerPort;
        /// <summary>
        /// Starts as the gate client. entry swaps in a new client, and createPlayer and CloseClient
        /// always use whichever object is current at the time they run.
        /// </summary>
        PomeloClient pclient = new PomeloClient();


        public GameServerService()
        {

        }

        private static GameServerService _instance;
        /// <summary>
        /// Returns the cached instance, else the first GameServerService found in the scene, else a
        /// new GameObject carrying a freshly added one; the result is cached in _instance.
        /// </summary>
        public static GameServerService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = GameObject.FindObjectOfType<GameServerService>();
                    if (_instance == null)
                    {
                        GameObject go = new GameObject("GameServerService");
                        _instance = go.AddComponent<GameServerService>();
                    }

                }
                return _instance;
            }
        }
        /// <summary>
        /// The first instance to wake claims _instance; any later copy destroys its own GameObject,
        /// so only one connection owner stays registered.
        /// </summary>
        void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }
            else
            {
                UnityEngine.Object.Destroy(gameObject);
            }
        }

        /// <summary>
        /// Login entry point; it forwards unchanged to queryEntry, which runs the whole
        /// gate-then-connector chain.
        /// </summary>
        public void authEntry(long uid, string token, Action<JsonObject> callback = null)
        {


            queryEntry(uid, token, callback);

        }

        /// <summary>
        /// Nothing is sent until three callbacks fire in order: initClient, the handshake in
        /// connect, then the gate reply. Only after all three does entry start.
        /// </summary>
        public void queryEntry(long uid, string token, Action<JsonObject> callback = null)
        {



            pclient.initClient(GAME_SERVER_HOST, GATE_PORT, () =>
            {

                Debug.Log("pomelo init client ok");

                pclient.connect((JsonObject data) =>
                {
                    Debug.Log("pomelo handshake ok");

                    JsonObject msg = new JsonObject();
                    // The gate is asked with the uid alone; the token is not sent to the gate and
                    // is only carried forward to entry.
                    msg["uid"] = uid;

                    pclient.request("gate.gateHandler.queryEntry", msg, (JsonObject dataEntry) =>
                    {

                        // 200 is the only success code; any other value ends the flow at this
                        // point.
                        int code = Convert.ToInt32(dataEntry["code"]);

                        if (code != 200)
                        {
                            // The gate connection is closed before the callback runs, so the
                            // caller receives the failed reply with no socket left open.
                            pclient.disconnect();
                            Debug.Log("pomelo获取接入点server失败");
                            if (callback != null)
                            {
                                callback.Invoke(dataEntry);
                            }
                            return;
                        }
                        //返回服务器分配的 玩家host和端口
                        string host = (string)dataEntry["host"];
                        // Convert.ToInt32 accepts the port whether the JSON parser produced a
                        // long, a double or a numeric string.
                        int port = Convert.ToInt32(dataEntry["port"]);
                        // Records the assigned port at class level before entry reconnects with
                        // it.
                        ListenerPort = port;
                        //游戏接入
                        GameServerService.Instance.entry(host, port, token, callback);

                    });


                });
            });



        }


        /// <summary>
        /// Second hop, and it must run after the gate reply: it disconnects the current client
        /// first and then replaces it, so the gate session is closed and all later traffic goes
        /// over the new client to GAME_SERVER_HOST on the given port.
        /// </summary>
        public void entry(string host, int port, string token, Action<JsonObject> callback = null)
        {

            // Closes the gate connection; the old client object is then dropped, so handlers
            // attached to it no longer matter.
            pclient.disconnect();
            Debug.Log("entry");
            pclient = new PomeloClient();
            Console.WriteLine("intervalintervalinterval");
            Debug.Log("intervalintervalinterval");
            // Subscribed before initClient, so state changes raised by the new client from its
            // start are seen.
            pclient.NetWorkStateChangedEvent += (NetWorkState state) =>
            {

                Debug.Log("NetWorkStateChangedEvent:" + state.ToString());

                // A DISCONNECTED state logs the player out through MainApp only when
                // LoginCallBack.isNeedAuth is set; any other state, or no auth need, is only
                // logged.
                if (state == NetWorkState.DISCONNECTED && PlayerData.Me.GetGSystem().LoginCallBack.isNeedAuth)
                {
                    MainApp.Me.SetIsLogOut(1);
                }
            };

            // The push handlers below are registered inside the init callback and before connect,
            // so they are in place before the handshake and the entry request.
            pclient.initClient(GAME_SERVER_HOST, port, () =>
            {
                Debug.Log("pomelo init client ok");


                //错误处理 踢出和掉线
                pclient.on("close", (JsonObject listenerdata) =>
                {
                    Debug.Log(listenerdata.ToString());


                    // A close code of 1006 takes the dropped-connection branch and any other code
                    // is treated as a kick; both branches only log and take no further action.
                    int code = Convert.ToInt32(listenerdata["code"]);

                    if (code == 1006)
                    {
                        Debug.Log("掉线处理");
                    }
                    else
                    {
                        Debug.Log("踢出处理");
                    }




                });
                //收到在线时长1小时的处理
                pclient.on("OnlineTimeout", (JsonObject listenerdata) =>
                {
                    Debug.Log(listenerdata.ToString());
                    // Only logs the payload and hands off to MainApp.SetIsTimeOut; the connection
                    // itself is left untouched here.
                    MainApp.Me.SetIsTimeOut();
                });

                //被防沉迷策略限制的处理
                pclient.on("NotLoginTime", (JsonObject listenerdata) =>
                {

                    Debug.Log(listenerdata.ToString());
                    // The restriction push is passed to MainApp.SetIsNoLoginTime after logging;
                    // the client stays connected.
                    MainApp.Me.SetIsNoLoginTime();
                    //此时为封禁时间
                });

                pclient.connect((JsonObject data) =>
                {
                    Debug.Log("pomelo handshake ok");

                    JsonObject msg = new JsonObject();

                    // The token carried from authEntry authenticates this connector login.
                    // channel, os and agent are fixed strings, the same ones createPlayer sends.
                    msg["token"] = token;
                    msg["channel"] = "common";
                    msg["os"] = "unknown";
                    msg["agent"] = "unity";
                    // Only exceptions raised while issuing the request are caught and logged, and
                    // then no callback runs; the reply lambda runs later, when the response
                    // arrives.
                    try
                    {


                        //client-》connector
                        pclient.request("connector.entryHandler.entry", msg, (JsonObject dataEntry) =>
                        {
                            Debug.Log(dataEntry.ToString());

                            int code = Convert.ToInt32(dataEntry["code"]);

                            // A non-200 code goes to the callback without a disconnect, so the
                            // connector session stays open after a failed login.
                            if (code != 200)
                            {
                                Debug.Log("pomelo登录connector失败");
                                if (callback != null)
                                {
                                    callback.Invoke(dataEntry);
                                }

                                return;
                            }
                            else
                            {
                                // A reply with loginData means the role already exists; that same
                                // reply object is passed to the callback as it is.
                                if (dataEntry.ContainsKey("loginData"))//如果包含，则直接返回信息
                                {
                                    if (callback != null)
                                    {
                                        callback.Invoke(dataEntry);
                                    }

                                }
                                else//第一次登录，角色不存在，自动创建，然后正式进入
                                {
                                    // createPlayer receives the callback, so the caller hears back
                                    // once the role request is answered rather than now. It sends
                                    // over the client that has just logged in.
                                    createPlayer(callback);
                                }


                            }

                        });


                    }
                    catch (Exception e)
                    {
                        Debug.Log(e.ToString());
                    }


                });




            });








        }


        /// <summary>
        /// Sends the request on the current pclient, so entry's connector login must have finished
        /// first.
        /// </summary>
        public void createPlayer(Action<JsonObject> callback = null)
        {

            JsonObject msg = new JsonObject();

            // roleId 0 and an empty name are always sent as fixed values.
            msg["roleId"] = 0;//角色ID
            msg["name"] = string.Empty;//角色名
            msg["channel"] = "common";
            msg["os"] = "unknown";
            msg["agent"] = "unity";

            pclient.request("connector.roleHandler.createPlayer", msg, (JsonObject dataEntry) =>
            {
                Debug.Log(dataEntry.ToString());

                int code = Convert.ToInt32(dataEntry["code"]);

                // Code 500 and every other code reach the callback with the same reply; 500 only
                // adds a log line, so the caller must check code itself.
                if (code == 500)
                {
                    Debug.Log("pomelo创建用户失败");
                    if (callback != null)
                    {
                        callback.Invoke(dataEntry);
                    }

                    return;
                }
                if (callback != null)
                {
                    callback.Invoke(dataEntry);
                }
            });
        }



        /// <summary>
        /// Disconnects whichever client is current: the gate client before entry has run, the
        /// connector client after.
        /// </summary>
        public void CloseClient()
        {
            pclient.disconnect();
        }



    }



/// <summary>
/// Credentials nested inside RegLoginMsg; a field left null is written by LitJson as a JSON null.
/// </summary>
public class BindingMsg
{
    public string uname;//用户名或者昵称
    public string email;
    public string password;

}

//首次登陆邮箱绑定-传过来的，注册/登录
public class RegLoginMsg
{

    /// <summary>
    /// bindingType stays 0 unless set. UserPwdLogin and UserResetToken assign it, while
    /// UserPwdRegister leaves it at 0.
    /// </summary>
    public int bindingType;//绑定类型
    public int platform;//平台类型 1 安卓，2苹果
    public int channel;//公会渠道 1 默认
    /// <summary>
    /// app and the WeChat fields have defaults, so they serialize as the fixed name and empty
    /// strings when no WeChat login supplied values.
    /// </summary>
    public string app = "Survivor";//游戏名称 survivor
    public string openIDWX = string.Empty;//微信openid
    public string accessTokenWX = string.Empty;//微信access_token

    /// <summary>
    /// Created together with the message, so callers can assign bindingMsg.uname and the other
    /// fields directly without a null check.
    /// </summary>
    public BindingMsg bindingMsg = new BindingMsg();

}

//每次登陆请求游戏服主服务器
public class RegChannelMsg
{
    public string openId;
    //必选-玩家openid字段
    public string access_token;
    //必选-Access Token字段
    public string channel;
    //可选-渠道名称 如wx,qq,phone等
    public int platform;
    //必选-平台类型，android和ios必填，pc可忽略
}

public class PayMsg
{

    /// <summary>
    /// UserPwdPay overwrites orderId with a tick count and sets every other field except channel,
    /// which keeps its "common" default.
    /// </summary>
    public string orderId;//订单ID
    public string type;//钻石类型
    public string money;//充值金额
    public string info;//订单详细信息
    public string channel = "common";//渠道 common-通用 lenovo-联想 hwwallet-华为钱包
    public string openId = string.Empty;
    public string access_token = string.Empty;
}



public class SaveFileMsg
{
    public string record;
    public int platform;
    public string id = "1";
    public string openId = string.Empty;
    //必选-玩家openid字段
    public string access_token = string.Empty;
    //必选-Access Token字段   
}

public class GetFileListMsg
{
    public string openId = string.Empty;
    //必选-玩家openid字段
    public string access_token = string.Empty;
    //必选-Access Token字段   
    public string channel = "common";
}

public class DownFileMsg
{
    public string openId = string.Empty;
    //必选-玩家openid字段
    public string access_token = string.Empty;
    //必选-Access Token字段     
    public string id = "1";
}

//请求对局列表
public class MatchListMsg
{
    public string userID = string.Empty;//对局玩家模型
    public int type;//id1 session 2 km
    public string openId = string.Empty;//openid
    public string access_token = string.Empty;//accesstoken
}

public class updateNickNameMsg
{
    public string userID = string.Empty;//对局玩家模型
    public string openId = string.Empty;//openid
    public string access_token = string.Empty;//accesstoken
    public string newNickName = string.Empty;//新昵称
}


//请求荣耀排行
public class MatchRankMsg
{
    public string openId = string.Empty;//openid
    public string access_token = string.Empty;//accesstoken
    public string matchId = "0";//配置表ID
    public string start = "0";//配置表ID start
    public string count = "0";//配置表ID count
}

//请求某玩家信息
public class MatchPlayerRankMsg
{
    public string openId = string.Empty;//openid
    public string access_token = string.Empty;//accesstoken
    public string matchId = "0";//配置表ID
    public string playerId = "0";
}

//请求挑战
public class MatchChallengeMsg
{
    public string openId = string.Empty;//openid
    public string access_token = string.Empty;//accesstoken
    public string matchId = "0";//配置表ID
}
//请求对局胜利
public class MatchWinMsg
{
    public string openId = string.Empty;//openid
    public string access_token = string.Empty;//accesstoken
    public string matchId = "0";//配置表ID 
    public string score = "0";
}
//请求对局c挑战胜利
public class MatchFightWinMsg
{
    public string openId = string.Empty;//openid
    public string access_token = string.Empty;//accesstoken
    public string matchId = "0";//配置表ID 
    public string pkPlayerId = "0";
    public string info = "0";
}


public class RegBingingMailMsg
{

    public int platform;//平台类型 1 安卓，2苹果
    public int channel;//公会渠道 1 默认
    /// <summary>
    /// BindingMail never assigns bindingType, so this default of 6 is what the server receives, and
    /// channel goes out as 0.
    /// </summary>
    public int bindingType = 6;//绑定类型 email
    public string app = "Survivor";//游戏名称 survivor

    public BingingMailMsg bindingMsg = new BingingMailMsg();
    public string openId = string.Empty;

}




/// <summary>
/// FindPwdByEmail sets only bindingMsg.email and platform; bindingType 6, app and a channel of 0
/// are sent as defaults.
/// </summary>
public class RegFindPwdByEmailMsg
{
    public int platform;//平台类型 1 安卓，2苹果
    public int channel;//公会渠道 1 默认
    public int bindingType = 6;//绑定类型 email
    public string app = "Survivor";//游戏名称 survivor                 

    public FindPwdByEmailMsg bindingMsg = new FindPwdByEmailMsg();

}

//找回密码邮箱
public class FindPwdByEmailMsg
{
    public string email = string.Empty;//必选-邮箱字段    
}





public class GoodsReportMsg
{
    public int diamonds;
    public string userID = string.Empty;
    public string access_token = string.Empty;
    public string openId = string.Empty;
    public string funcs_json = string.Empty;
}

//消耗物品
public class consumeGoodsMsg
{
    public int num;
    public string userID = string.Empty;
    public string access_token = string.Empty;
    public string openId = string.Empty;
    public string productID = string.Empty;
    public string desc = string.Empty;
}

public class iosPayMsg
{
    public int extraDiamonds;
    public string userID = string.Empty;
    public string openId = string.Empty;
    public string access_token = string.Empty;
    public string transactionID = string.Empty;
    public string productID = string.Empty;
    public string receipt = string.Empty;
    public string originalTransaction = string.Empty;
}




/// <summary>
/// UserService.newPwd fills openId from LoginCallBack and copies both passwords unchanged, so
/// callers must already supply them in the form the field docs require.
/// </summary>
public class newPwdMsg
{
    /// <summary>
    /// 必选-玩家openid字段
    /// </summary>
    public string openId = string.Empty;
    /// <summary>
    /// 原密码 需经过sha256加密后传递
    /// </summary>
    public string oldPWD = string.Empty;
    /// <summary>
    /// 新密码需经过sha256加密后传递显示
    /// </summary>
    public string newPWD = string.Empty;
}

//绑定邮箱
public class BindingEmailMsg
{
    /// <summary>
    /// 必选-玩家openid字段
    /// </summary>
    public string openId = string.Empty;
    /// <summary>
    /// 原密码 需经过sha256加密后传递
    /// </summary>
    public string oldPWD = string.Empty;
    /// <summary>
    /// 新密码需经过sha256加密后传递显示
    /// </summary>
    public string newPWD = string.Empty;
}


public class accessTokenHWMsg
{
    public string userID = string.Empty;
    public string openId = string.Empty;
    public string access_token = string.Empty;
    public string openIDHW = string.Empty;
    public string access_tokenHW = string.Empty;
}

public class huaweiPayMsg
{
    public int extraDiamonds;
    public string userID = string.Empty;
    public string openId = string.Empty;
    public string access_token = string.Empty;
    public string transactionID = string.Empty;
    public string productID = string.Empty;
    public string purchaseToken = string.Empty;
}


public class accessTokenVIVOMsg
{
    public string userID = string.Empty;
    public string openId = string.Empty;
    public string access_token = string.Empty;
    public string openIDVIVO = string.Empty;
    public string access_tokenVIVO = string.Empty;
}
public class accessTokenOPPOMsg
{
    public string userID = string.Empty;
    public string openId = string.Empty;
    public string access_token = string.Empty;
    public string openIDOPPO = string.Empty;
    public string access_tokenOPPO = string.Empty;
}
public class accessTokenXMMsg
{
    public string userID = string.Empty;
    public string openId = string.Empty;
    public string access_token = string.Empty;
    public string openIDXM = string.Empty;
    public string access_tokenXM = string.Empty;
}


public class vivoPayMsg
{
    public int extraDiamonds;
    public int orderAmount;
    public string userID = string.Empty;
    public string openId = string.Empty;
    public string access_token = string.Empty;
    public string productID = string.Empty;

    public string cpOrderNumbe = string.Empty;
    public string orderNumbe = string.Empty;
    public string appId = string.Empty;
    public string cpId = string.Empty;
    public string signature = string.Empty;

}

public class oppoPayMsg
{
    public int extraDiamonds;
    public int orderAmount;
    public string userID = string.Empty;
    public string openId = string.Empty;
    public string access_token = string.Empty;
    public string productID = string.Empty;
    public string transactionID = string.Empty;
}

public class xmPayMsg
{
    public int extraDiamonds;
    public int orderAmount;
    public string userID = string.Empty;
    public string openId = string.Empty;
    public string openIDXM = string.Empty;
    public string access_token = string.Empty;
    public string productID = string.Empty;
    public string transactionID = string.Empty;

}

public class WXMsg
{
    public string userID = string.Empty;
    public string openId = string.Empty;
    public string access_token = string.Empty;
    public string productID = string.Empty;
    public string productName = string.Empty;
    public string appid = string.Empty;
}
public class wxPayQueryMsg
{
    public int extraDiamonds;
    public string userID = string.Empty;
    public string openId = string.Empty;
    public string access_token = string.Empty;
    public string productID = string.Empty;
    public string appid = string.Empty;
    public string out_trade_no = string.Empty;
}

public class getCurTimeMsg
{
    public string userID = string.Empty;
    public string openId = string.Empty;
    public string access_token = string.Empty;
}

}
