/*
 * Every public method builds a request, either a typed message object or a JsonObject from
 * LoginMsg, fills in the account fields and hands it to HttpPost together with an endpoint path.
 * HttpPost serializes the request with LitJson, posts it to the fixed base address joined with the
 * path, and parses the reply with SimpleJson. Most calls read their account fields from the
 * LoginCallBack held in PlayerData, so they expect a login to have been stored first. Instance
 * finds or creates the single component, and Awake destroys any later copy.
 */
using UnityEngine;
using System.Collections;
using SimpleJson;
using System.Text;
using UnityEngine.Networking;
using System.Collections.Generic;
using System;

namespace Assets.Scripts.NetServices
{
    /// <summary>
    /// Singleton wrapper for the game server's HTTP endpoints: channel sign-in, real-name check,
    /// pay, diamonds, rank lists, world boss, cloud save and server time. Each call posts JSON and
    /// reports once through the callback with the reply object; when no reply object comes back,
    /// "code" holds the error text. Calls that return IEnumerator are run by the caller's
    /// StartCoroutine, the others start their own.
    /// </summary>
    public class GameHttpService : MonoBehaviour
    {
        /// <summary>
        /// Each endpoint path starts with a slash and is appended directly to this base.
        /// </summary>
        private static string GAME_SERVER_BASE_URL = "https://game.example/apphttp";

        private static GameHttpService _instance;
        /// <summary>
        /// Lazy lookup: an existing component in the scene is reused, otherwise a new GameObject is
        /// made to hold one; AddComponent runs Awake at once, which stores that same component
        /// before the assignment.
        /// </summary>
        public static GameHttpService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<GameHttpService>();
                    if (_instance == null)
                    {
                        GameObject go = new GameObject("GameHttpService");
                        _instance = go.AddComponent<GameHttpService>();
                    }

                }
                return _instance;
            }
        }
        void Awake()
        {
            // A second component destroys its whole GameObject, so the first one registered stays
            // the instance.
            if (_instance == null)
            {
                _instance = this;
            }
            else
            {
                Destroy(gameObject);
            }
        }

        //本次登录的账号信息
        private static LoginCallBack Login
        {
            // Read afresh on every use, so requests always carry whatever LoginCallBack PlayerData
            // holds at call time.
            get { return PlayerData.Me.GetGSystem().LoginCallBack; }
        }

        //带账号信息的请求数据
        private static JsonObject LoginMsg()
        {
            // Builds the three account fields that every signed-in JsonObject request starts from;
            // callers add keys or overwrite them afterwards.
            JsonObject msg = new JsonObject();
            msg["userID"] = Login.userID;
            msg["openId"] = Login.openID;
            msg["access_token"] = Login.access_token;
            return msg;
        }

        #region 账号
        /// <summary>
        /// 渠道登录：用账号token换取游戏登录信息(loginData)
        /// </summary>
        public IEnumerator RegisterForChannel(string openId, string token, Action<JsonObject> callback = null)
        {
            // Does not read Login: the account comes from the arguments, the channel from
            // PlayerData and the platform from MainApp.
            RegChannelMsg regMsg = new RegChannelMsg();
            regMsg.openId = openId;
            regMsg.access_token = token;
            regMsg.channel = PlayerData.Me.GetPlatform();
            regMsg.platform = MainApp.Me.GetPlatformType();
            yield return StartCoroutine(HttpPost(regMsg, "/user/registerForChannel", callback));
        }

        /// <summary>
        /// 实名认证
        /// </summary>
        public IEnumerator AuthUser(string name, string idNo, string openID, string access_token, Action<JsonObject> callback = null)
        {
            // Starts from LoginMsg but replaces openId and access_token with the passed values, so
            // the passed account is the one sent rather than the stored one.
            JsonObject msg = LoginMsg();
            msg["openId"] = openID;
            msg["access_token"] = access_token;
            msg["realName"] = name;
            msg["idNo"] = idNo;
            yield return StartCoroutine(HttpPost(msg, "/user/authUser", callback));
        }

        public void updateNickName(string name, Action<JsonObject> callback = null)
        {
            // Methods returning void start their coroutine here and return at once, so their
            // result arrives only through callback.
            updateNickNameMsg msg = new updateNickNameMsg();
            msg.userID = Login.userID;
            msg.openId = Login.openID;
            msg.access_token = Login.access_token;
            msg.newNickName = name;
            StartCoroutine(HttpPost(msg, "/user/updateNickName", callback));
        }

        /// <summary>
        /// 服务器时间(毫秒)
        /// </summary>
        public void getCurTime(Action<JsonObject> callback = null)
        {
            getCurTimeMsg msg = new getCurTimeMsg();
            msg.userID = Login.userID;
            msg.openId = Login.openID;
            msg.access_token = Login.access_token;
            StartCoroutine(HttpPost(msg, "/user/getCurTime", callback));
        }
        #endregion

        #region 渠道登录校验
        public void accessTokenXM(string openID, string token, Action<JsonObject> callback = null)
        {
            // The four accessToken methods share one shape: the stored account fields plus the
            // channel's own open ID and token under suffixed keys, each sent to its own endpoint.
            accessTokenXMMsg msg = new accessTokenXMMsg();
            msg.userID = Login.userID;
            msg.openId = Login.openID;
            msg.access_token = Login.access_token;
            msg.openIDXM = openID;
            msg.access_tokenXM = token;
            StartCoroutine(HttpPost(msg, "/user/accessTokenXM", callback));
        }

        public void accessTokenVIV0(string openID, string token, Action<JsonObject> callback = null)
        {
            accessTokenVIVOMsg msg = new accessTokenVIVOMsg();
            msg.userID = Login.userID;
            msg.openId = Login.openID;
            msg.access_token = Login.access_token;
            msg.openIDVIVO = openID;
            msg.access_tokenVIVO = token;
            StartCoroutine(HttpPost(msg, "/user/accessTokenVIVO", callback));
        }

        public void accessTokenOPPO(string openID, string token, Action<JsonObject> callback = null)
        {
            accessTokenOPPOMsg msg = new accessTokenOPPOMsg();
            msg.userID = Login.userID;
            msg.openId = Login.openID;
            msg.access_token = Login.access_token;
            msg.openIDOPPO = openID;
            msg.access_tokenOPPO = token;
            StartCoroutine(HttpPost(msg, "/user/accessTokenOPPO", callback));
        }

        public void accessTokenHW(string openID, string token, Action<JsonObject> callback = null)
        {
            accessTokenHWMsg msg = new accessTokenHWMsg();
            msg.userID = Login.userID;
            msg.openId = Login.openID;
            msg.access_token = Login.access_token;
            msg.openIDHW = openID;
            msg.access_tokenHW = token;
            StartCoroutine(HttpPost(msg, "/user/accessTokenHW", callback));
        }
        #endregion

        #region 支付
        public void XMPay(string productID, int extraDiamonds, string orderID, int cost, Action<JsonObject> callback = null)
        {
            // orderAmount takes cost and transactionID takes the passed orderID, while the channel
            // open ID is read from GSystem.AndroidOpenID rather than from a parameter.
            xmPayMsg msg = new xmPayMsg();
            msg.extraDiamonds = extraDiamonds;
            msg.orderAmount = cost;
            msg.userID = Login.userID;
            msg.openId = Login.openID;
            msg.openIDXM = PlayerData.Me.GetGSystem().AndroidOpenID;
            msg.access_token = Login.access_token;
            msg.productID = productID;
            msg.transactionID = orderID;
            StartCoroutine(HttpPost(msg, "/pay/xmPay", callback));
        }

        public void vivoPay(string productID, int extraDiamonds, string productName, string orderNumbe, string userToken, string description, int amount, string openID, Action<JsonObject> callback = null)
        {
            // cpOrderNumbe is read from GSystem.OrderForm at call time and sent alongside the
            // orderNumbe passed in.
            vivoPayMsg msg = new vivoPayMsg();
            msg.extraDiamonds = extraDiamonds;
            msg.orderAmount = amount;
            msg.userID = Login.userID;
            msg.openId = Login.openID;
            msg.access_token = Login.access_token;
            msg.productID = productID;
            msg.cpOrderNumbe = PlayerData.Me.GetGSystem().OrderForm;
            msg.orderNumbe = orderNumbe;
            StartCoroutine(HttpPost(msg, "/pay/vivoPay", callback));
        }

        public void oppoPay(string productID, int extraDiamonds, string productName, int productPrice, Action<JsonObject> callback = null)
        {
            // orderAmount takes productPrice, and transactionID is read from GSystem.OPPOOrderID
            // at call time.
            oppoPayMsg msg = new oppoPayMsg();
            msg.extraDiamonds = extraDiamonds;
            msg.orderAmount = productPrice;
            msg.userID = Login.userID;
            msg.openId = Login.openID;
            msg.access_token = Login.access_token;
            msg.productID = productID;
            msg.transactionID = PlayerData.Me.GetGSystem().OPPOOrderID;
            StartCoroutine(HttpPost(msg, "/pay/oppoPay", callback));
        }

        public void huaweiPay(string purchaseToken, string productID, string payload, int extraDiamonds, Action<JsonObject> callback = null)
        {
            // The payload argument is sent as transactionID, next to the purchase token.
            huaweiPayMsg msg = new huaweiPayMsg();
            msg.extraDiamonds = extraDiamonds;
            msg.userID = Login.userID;
            msg.openId = Login.openID;
            msg.access_token = Login.access_token;
            msg.transactionID = payload;
            msg.productID = productID;
            msg.purchaseToken = purchaseToken;
            StartCoroutine(HttpPost(msg, "/pay/huaweiPay", callback));
        }

        public IEnumerator iosPay(string openID, string access_token, string receipt, string transactionID, string productID, string originalTransaction, int extraDiamonds, Action<JsonObject> callback = null)
        {
            // Unlike the other pay calls, openId and access_token come from the arguments and only
            // userID is read from Login; it returns IEnumerator, so the caller can wait for the
            // reply.
            iosPayMsg msg = new iosPayMsg();
            msg.extraDiamonds = extraDiamonds;
            msg.userID = Login.userID;
            msg.openId = openID;
            msg.access_token = access_token;
            msg.transactionID = transactionID;
            msg.productID = productID;
            msg.receipt = receipt;
            msg.originalTransaction = originalTransaction;
            yield return StartCoroutine(HttpPost(msg, "/pay/iosPay", callback));
        }

        /// <summary>
        /// 微信下单：返回body里的out_trade_no与orderInfo
        /// </summary>
        public void wxPay(string productID, string productName, Action<JsonObject> callback = null)
        {
            WXMsg msg = new WXMsg();
            msg.userID = Login.userID;
            msg.openId = Login.openID;
            msg.access_token = Login.access_token;
            msg.productID = productID;
            msg.productName = productName;
            StartCoroutine(HttpPost(msg, "/pay/wxPay", callback));
        }

        public void wxPayQuery(string productID, string out_trade_no, int extraDiamonds, Action<JsonObject> callback = null)
        {
            // Sends the out_trade_no from a wxPay reply back together with productID and
            // extraDiamonds.
            wxPayQueryMsg msg = new wxPayQueryMsg();
            msg.extraDiamonds = extraDiamonds;
            msg.userID = Login.userID;
            msg.openId = Login.openID;
            msg.access_token = Login.access_token;
            msg.productID = productID;
            msg.out_trade_no = out_trade_no;
            StartCoroutine(HttpPost(msg, "/pay/wxPayQuery", callback));
        }
        #endregion

        #region 钻石
        /// <summary>
        /// 消耗钻石购买物品
        /// </summary>
        public IEnumerator consumeGoods(string openID, string access_token, string productID, int num, string desc, Action<JsonObject> callback = null)
        {
            // openId and the token come from the arguments and userID from Login; num and desc go
            // out with the productID.
            consumeGoodsMsg msg = new consumeGoodsMsg();
            msg.num = num;
            msg.userID = Login.userID;
            msg.openId = openID;
            msg.access_token = access_token;
            msg.productID = productID;
            msg.desc = desc;
            yield return StartCoroutine(HttpPost(msg, "/goods/consumeGoods", callback));
        }

        /// <summary>
        /// 同步旧资产：本地钻石与已购商品
        /// </summary>
        public IEnumerator oldGoodsReport(string openID, string access_token, Dictionary<string, int> goods, Action<JsonObject> callback = null)
        {
            // The local diamond count is read from PlayerData at call time, and goods is
            // serialized into a JSON string held in funcs_json rather than sent as a nested
            // object.
            GoodsReportMsg msg = new GoodsReportMsg();
            msg.diamonds = PlayerData.Me.GetGProperty().Diamond;
            msg.userID = Login.userID;
            msg.openId = openID;
            msg.access_token = access_token;
            msg.funcs_json = LitJson.JsonMapper.ToJson(goods);
            yield return StartCoroutine(HttpPost(msg, "/goods/oldGoodsReport", callback));
        }

        /// <summary>
        /// 月卡每日钻石
        /// </summary>
        public void vipDiamonds(int num, Action<JsonObject> callback = null)
        {
            // vipDiamonds and withdraw send only the LoginMsg fields plus num; withdraw returns
            // IEnumerator, so callers can wait for it.
            JsonObject msg = LoginMsg();
            msg["num"] = num;
            StartCoroutine(HttpPost(msg, "/goods/vipDiamonds", callback));
        }

        /// <summary>
        /// 储蓄罐取出钻石
        /// </summary>
        public IEnumerator withdraw(int num, Action<JsonObject> callback = null)
        {
            JsonObject msg = LoginMsg();
            msg["num"] = num;
            yield return StartCoroutine(HttpPost(msg, "/goods/withdraw", callback));
        }
        #endregion

        #region 排行榜与世界首领
        /// <summary>
        /// The rank and boss calls all start from MatchMsg, so each carries the account fields plus
        /// matchId.
        /// </summary>
        public void getCurRank(int matchId, Action<JsonObject> callback = null)
        {
            StartCoroutine(HttpPost(MatchMsg(matchId), "/match/getCurRank", callback));
        }

        public void getLastRank(int matchId, Action<JsonObject> callback = null)
        {
            StartCoroutine(HttpPost(MatchMsg(matchId), "/match/getLastRank", callback));
        }

        public void getBossID(int matchId, Action<JsonObject> callback = null)
        {
            StartCoroutine(HttpPost(MatchMsg(matchId), "/match/getBossID", callback));
        }

        public void reportScore(int matchId, int score, Action<JsonObject> callback = null)
        {
            JsonObject msg = MatchMsg(matchId);
            msg["score"] = score;
            StartCoroutine(HttpPost(msg, "/match/reportScore", callback));
        }

        /// <summary>
        /// 领取某一期(matchID)的排行奖励
        /// </summary>
        public void getReward(int matchId, int matchID, Action<JsonObject> callback = null)
        {
            // matchId is set by MatchMsg and matchID is added as a separate key; JSON keys differ
            // by case, so both are sent.
            JsonObject msg = MatchMsg(matchId);
            msg["matchID"] = matchID;
            StartCoroutine(HttpPost(msg, "/match/getReward", callback));
        }

        /// <summary>
        /// 上报排行榜的钻石消耗
        /// </summary>
        public void consume(int matchId, int num, Action<JsonObject> callback = null)
        {
            JsonObject msg = MatchMsg(matchId);
            msg["num"] = num;
            StartCoroutine(HttpPost(msg, "/match/consume", callback));
        }

        /// <summary>
        /// 购买首领挑战次数，num为花费的钻石
        /// </summary>
        public void buyTimes(int matchId, int num, Action<JsonObject> callback = null)
        {
            JsonObject msg = MatchMsg(matchId);
            msg["num"] = num;
            StartCoroutine(HttpPost(msg, "/match/buyTimes", callback));
        }

        private static JsonObject MatchMsg(int matchId)
        {
            JsonObject msg = LoginMsg();
            msg["matchId"] = matchId;
            return msg;
        }
        #endregion

        #region 云存档
        /// <summary>
        /// 上传压缩好的存档(Zip/PlayerFile.zip)，以Base64文本发送
        /// </summary>
        public IEnumerator SaveFile(string openID, string access_token, string fileID, Action<JsonObject> callback = null)
        {
            SaveFileMsg msg = new SaveFileMsg();
            // The whole zip is read at once; if it is missing, ReadAllBytes throws before any
            // request is sent.
            msg.record = Convert.ToBase64String(System.IO.File.ReadAllBytes(GameFilePath.GetZipPath()));
            msg.platform = MainApp.Me.GetPlatformType();
            // An id is sent only when fileID is non-empty; otherwise id keeps its default value.
            if (!string.IsNullOrEmpty(fileID))
            {
                msg.id = fileID;
            }
            msg.openId = openID;
            msg.access_token = access_token;
            yield return StartCoroutine(HttpPost(msg, "/record/saveFile", callback));
        }

        public IEnumerator GetFileList(string openID, string access_token, Action<JsonObject> callback = null)
        {
            GetFileListMsg msg = new GetFileListMsg();
            msg.openId = openID;
            msg.access_token = access_token;
            yield return StartCoroutine(HttpPost(msg, "/record/getFileList", callback));
        }

        /// <summary>
        /// 下载信息：record.path为文件服务器上的存档路径
        /// </summary>
        public IEnumerator DownFile(string openID, string access_token, string fileID, Action<JsonObject> callback = null)
        {
            DownFileMsg msg = new DownFileMsg();
            msg.openId = openID;
            msg.access_token = access_token;
            msg.id = fileID;
            yield return StartCoroutine(HttpPost(msg, "/record/downFile", callback));
        }
        #endregion

        /// <summary>
        /// Http 通用方法
        /// </summary>
        private IEnumerator HttpPost(object Msg, string PortName, Action<JsonObject> callback)
        {
            string jsonMsg = LitJson.JsonMapper.ToJson(Msg);
            Debug.Log(PortName);

            byte[] body = Encoding.UTF8.GetBytes(jsonMsg);

            // The request is built by hand so the raw UTF-8 JSON body goes out unchanged with a
            // JSON content type.
            UnityWebRequest unityWeb = new UnityWebRequest(GAME_SERVER_BASE_URL + PortName, UnityWebRequest.kHttpVerbPOST);
            unityWeb.uploadHandler = new UploadHandlerRaw(body);
            unityWeb.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
            unityWeb.downloadHandler = new DownloadHandlerBuffer();
            // The coroutine waits here until the request finishes or fails.
            yield return unityWeb.Send();

            // A reply object is used whatever the HTTP status, since the server puts its own
            // code in it.
            JsonObject res = null;
            string msg = unityWeb.downloadHandler.text;
            // An empty body, or text that does not parse, leaves res null; a JSON array or scalar
            // also gives null through the as cast.
            if (!string.IsNullOrEmpty(msg))
            {
                try
                {
                    res = SimpleJson.SimpleJson.DeserializeObject(msg) as JsonObject;
                }
                catch (Exception)
                {
                    res = null;
                }
            }
            if (res == null)
            {
                Debug.Log("Http 请求失败：" + PortName + " " + unityWeb.error); //返回为空之后的处理。
                res = new JsonObject();
                // Worked example: a network failure puts its error text in code; if error is null
                // but the body is not an object, as with status 200 and plain text, code becomes
                // the string "200".
                res["code"] = unityWeb.error ?? (string.Empty + unityWeb.responseCode);
            }
            if (callback != null)
            {
                // The callback runs exactly once on every path, unless it is null.
                callback.Invoke(res);
            }
        }
    }
}
