/*
 * Sends account and payment requests as JSON over HTTP POST with UnityWebRequest and hands each
 * parsed reply to a callback. Each request method builds a message object, serializes its public
 * fields with LitJson, posts to the account or payment base URL, waits for the reply, and turns
 * the body into a JsonObject. Most do this through ParseReply, so an unparsable body still yields
 * a code. The IEnumerator methods only run when started with StartCoroutine on a live
 * MonoBehaviour; newPwd starts HttpCline itself. A successful UserPwdLogin continues into
 * GameHttpService.RegisterForChannel, which is handed the callback.
 */
using UnityEngine;
using System.Collections;
using SimpleJson;
using LitJson;
using System.Text;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;

namespace Assets.Scripts.NetServices
{
    /// <summary>
    /// Uses the same find-or-create singleton as GameServerService. The component must stay on an
    /// active GameObject, or Unity stops its running coroutines.
    /// </summary>
    public class UserService : MonoBehaviour
    {
        /// <summary>
        /// Base for every account endpoint. The paths appended below each begin with a slash, so
        /// HttpCline's PortName must begin with one too.
        /// </summary>
        private static string USER_SERVER_BASE_URL = "https://game.example/account";
        /// <summary>
        /// Only UserPwdPay posts to this base.
        /// </summary>
        private static string PAY_SERVER_BASE_URL = "https://game.example/apphttp";

        public UserService()
        {

        }

        private static UserService _instance;
        public static UserService Instance
        {
            // Returns the cached instance, else the first one in the scene, else a new GameObject
            // carrying one, and caches the result.
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<UserService>();
                    if (_instance == null)
                    {
                        GameObject go = new GameObject("UserService");
                        _instance = go.AddComponent<UserService>();
                    }

                }
                return _instance;
            }
        }
        /// <summary>
        /// The first instance to wake keeps _instance; any later copy destroys its GameObject.
        /// </summary>
        void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }
            else
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// HTTP注册
        /// </summary>
        public IEnumerator UserPwdRegister(string name, string pwd, System.Action<JsonObject> callback = null)
        {
            // Registration fills in only name, password and platform. Email is left null and
            // bindingType stays 0.
            Debug.Log("UserPwdRegister");


            var regMsg = new RegLoginMsg();
            regMsg.platform = MainApp.Me.GetPlatformType();

            regMsg.bindingMsg.uname = name;
            regMsg.bindingMsg.password = pwd;

            string jsonMsg = LitJson.JsonMapper.ToJson(regMsg);

            byte[] body = Encoding.UTF8.GetBytes(jsonMsg);

            // The body is raw UTF-8 JSON with an explicit content type. The DownloadHandlerBuffer
            // is what lets downloadHandler.text hold the reply below.
            UnityWebRequest unityWeb = new UnityWebRequest(USER_SERVER_BASE_URL + "/ykLogin/Register", UnityWebRequest.kHttpVerbPOST);
            unityWeb.uploadHandler = new UploadHandlerRaw(body);
            unityWeb.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
            unityWeb.downloadHandler = new DownloadHandlerBuffer();
            // Waits for the request to finish. Once the yield returns, isDone is true even for
            // network errors, so their empty body reaches the parse below.
            yield return unityWeb.Send();



            if (unityWeb.isDone)
            {

                string msg = unityWeb.downloadHandler.text;
                Debug.Log(msg);

                // ParseReply never returns null, so the callback always gets an object holding
                // either the server's fields or the fallback code and msg.
                JsonObject res = ParseReply(unityWeb, msg);

                if (callback != null)
                {

                    callback.Invoke(res);
                }

            }
            else
            {
                Debug.Log("Http 请求失败"); //返回为空之后的处理。
                JsonObject res = new JsonObject();
                // In this branch "code" carries unityWeb.error as text rather than as a status
                // number.
                res["code"] = unityWeb.error;

                if (callback != null)
                {
                    callback.Invoke(res);


                }
            }


        }



        /// <summary>
        /// The reply's body as a JSON object. For a non-JSON error page or an empty body, as a
        /// network error leaves, "code" holds the HTTP status instead and "msg" the error.
        /// </summary>
        static JsonObject ParseReply(UnityWebRequest unityWeb, string msg)
        {
            JsonObject res = null;
            try
            {
                // Casting with "as" yields null for a JSON array or scalar body, which then takes
                // the same fallback as a parse exception.
                res = SimpleJson.SimpleJson.DeserializeObject(msg) as JsonObject;
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
            if (res == null)
            {
                res = new JsonObject();
                // For example, a non-JSON page served with status 502 becomes code 502 and msg set
                // to unityWeb.error.
                res["code"] = unityWeb.responseCode;
                res["msg"] = unityWeb.error;
            }
            return res;
        }



        /// <summary>
        /// 登录-统一调用这个方法
        /// </summary>
        /// <param name="name">用户名</param>
        /// <param name="pwd">密码</param>
        /// <param name="bindindType">绑定类型</param>
        /// <param name="callback">回调</param>
        public IEnumerator UserPwdLogin(string name, string email, string pwd, int bindindType, System.Action<JsonObject> callback = null)
        {
            // The caller's bindingType is stored in userInformation before the request is sent, so
            // it stays set even if the login fails.
            Debug.Log("UserPwdLogin");

            RegLoginMsg regMsg = new RegLoginMsg();
            regMsg.platform = MainApp.Me.GetPlatformType();
            regMsg.bindingMsg.uname = name;
            regMsg.bindingMsg.password = pwd;
            regMsg.bindingMsg.email = email;
            regMsg.bindingType = bindindType;
            regMsg.accessTokenWX = PlayerData.Me.GetGSystem().LoginCallBack.accessTokenWX;
            // The WeChat openid and token from LoginCallBack are sent whatever the bindingType is.
            regMsg.openIDWX = PlayerData.Me.GetGSystem().LoginCallBack.openIDWX;

            PlayerData.Me.GetGSystem().userInformation.bindingType = bindindType;

            string jsonMsg = LitJson.JsonMapper.ToJson(regMsg);

            byte[] body = Encoding.UTF8.GetBytes(jsonMsg);

            UnityWebRequest unityWeb = new UnityWebRequest(USER_SERVER_BASE_URL + "/ykLogin/Login", UnityWebRequest.kHttpVerbPOST);
            unityWeb.uploadHandler = new UploadHandlerRaw(body);
            unityWeb.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
            unityWeb.downloadHandler = new DownloadHandlerBuffer();
            yield return unityWeb.Send();
            if (unityWeb.isDone)
            {

                string msgLogin = unityWeb.downloadHandler.text;

                JsonObject rs = ParseReply(unityWeb, msgLogin);
                // With the fallback in ParseReply, a non-JSON page with status 500 gives code 500
                // and lands in the failure branch.
                int code = Convert.ToInt32(rs["code"]);

                if (code != 200)
                {
                    if (callback != null)
                    {
                        callback.Invoke(rs);
                    }
                    Debug.Log("登录失败，错误码：" + code + ", msg=" + rs["msg"]);

                    // The callback has already run; this waits one frame and then the coroutine
                    // ends.
                    yield return null;

                }
                else
                {

                    // A successful reply must carry access_token and a userInfo object with
                    // openid; these two values are what RegisterForChannel receives.
                    string token = (string)rs["access_token"];
                    JsonObject userInfo = (JsonObject)rs["userInfo"];
                    string openId = (string)userInfo["openid"];



                    // Waiting on the nested coroutine keeps this one alive until channel
                    // registration finishes. On success the callback is handed over and is not
                    // invoked here.
                    yield return StartCoroutine(GameHttpService.Instance.RegisterForChannel(openId, token, callback));
                }

            }
            else
            {
                Debug.Log("Http 请求失败"); //返回为空之后的处理。
                JsonObject res = new JsonObject();
                res["code"] = unityWeb.error;
                if (callback != null)
                {
                    callback.Invoke(res);


                }
            }


        }

        //二次刷新授权接口-注册新Token
        public IEnumerator UserResetToken(string name, string pwd, int bindindType, System.Action<JsonObject> callback = null)
        {
            // Posts to the same Login endpoint as UserPwdLogin but stops there. It gives the reply
            // to the callback with no channel registration and no change to userInformation.
            Debug.Log("UserResetToken");

            // An empty password becomes null, so LitJson writes password as null rather than an
            // empty string.
            if (pwd == null || pwd == string.Empty)
            {
                pwd = null;
            }
            RegLoginMsg regMsg = new RegLoginMsg();
            regMsg.platform = MainApp.Me.GetPlatformType();

            regMsg.bindingMsg.uname = name;
            regMsg.bindingMsg.password = pwd;
            // The email comes from LoginCallBack, not from a parameter.
            regMsg.bindingMsg.email = PlayerData.Me.GetGSystem().LoginCallBack.email;

            regMsg.bindingType = bindindType;
            regMsg.accessTokenWX = PlayerData.Me.GetGSystem().LoginCallBack.accessTokenWX;//第一次登陆的记录下来
            regMsg.openIDWX = PlayerData.Me.GetGSystem().LoginCallBack.openIDWX;


            string jsonMsg = LitJson.JsonMapper.ToJson(regMsg);

            byte[] body = Encoding.UTF8.GetBytes(jsonMsg);

            UnityWebRequest unityWeb = new UnityWebRequest(USER_SERVER_BASE_URL + "/ykLogin/Login", UnityWebRequest.kHttpVerbPOST);
            unityWeb.uploadHandler = new UploadHandlerRaw(body);
            unityWeb.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
            unityWeb.downloadHandler = new DownloadHandlerBuffer();
            yield return unityWeb.Send();



            if (unityWeb.isDone)
            {

                string result = unityWeb.downloadHandler.text;


                JsonObject rs = ParseReply(unityWeb, result);
                int code = Convert.ToInt32(rs["code"]);

                if (code != 200)
                {
                    if (callback != null)
                    {
                        callback.Invoke(rs);
                    }
                    Debug.Log("登录失败，错误码：" + code + ", msg=" + rs["msg"]);

                    // yield break ends the coroutine at once, unlike the one-frame wait in
                    // UserPwdLogin.
                    yield break;

                }

                string token = (string)rs["access_token"];
                JsonObject userInfo = (JsonObject)rs["userInfo"];
                string openId = (string)userInfo["openid"];


                // On success the whole reply, including the new access_token and userInfo, goes to
                // the callback; storing the token is up to the caller.
                if (callback != null)
                {
                    callback.Invoke(rs);
                }
            }
            else
            {
                Debug.Log("Http 请求失败"); //返回为空之后的处理。
                JsonObject res = new JsonObject();
                res["code"] = unityWeb.error;

                if (callback != null)
                {
                    callback.Invoke(res);


                }
            }

        }


        /// <summary>
        /// 发起支付
        /// </summary>
        public IEnumerator UserPwdPay(string openID, string access_token, string OrderID, string type, string Money, string info, System.Action<JsonObject> callback = null)
        {
            Debug.Log("UserPwdPay");

            PayMsg regMsg = new PayMsg();

            // orderId is the Ticks count of the value from TimeFormat.GetBeijingTime, written as a
            // decimal string, so ids grow with the clock.
            regMsg.orderId = string.Empty + TimeFormat.GetBeijingTime().Ticks;
            regMsg.type = type;
            regMsg.money = Money;
            regMsg.info = info;
            regMsg.openId = openID;

            regMsg.access_token = access_token;

            string jsonMsg = LitJson.JsonMapper.ToJson(regMsg);

            Debug.Log(jsonMsg);

            byte[] body = Encoding.UTF8.GetBytes(jsonMsg);

            UnityWebRequest unityWeb = new UnityWebRequest(PAY_SERVER_BASE_URL + "/pay/payDump", UnityWebRequest.kHttpVerbPOST);
            unityWeb.uploadHandler = new UploadHandlerRaw(body);
            unityWeb.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
            unityWeb.downloadHandler = new DownloadHandlerBuffer();
            yield return unityWeb.Send();



            if (unityWeb.isDone)
            {

                string msg = unityWeb.downloadHandler.text;
                Debug.Log(msg);


                // Here the body is cast straight to JsonObject without ParseReply, so an empty or
                // non-JSON body gets no HTTP-status fallback.
                JsonObject res = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(msg);

                if (callback != null)
                {

                    callback.Invoke(res);
                }

            }
            else
            {
                Debug.Log("Http 请求失败"); //返回为空之后的处理。
                JsonObject res = new JsonObject();
                res["code"] = unityWeb.error;

                if (callback != null)
                {
                    callback.Invoke(res);


                }
            }
        }

        /// <summary>
        /// 绑定邮箱
        /// </summary>
        /// <param name="email">邮箱号</param>
        /// <param name="callback">回调</param>
        /// <returns>IEnumerator</returns>
        public IEnumerator BindingMail(string email, System.Action<JsonObject> callback = null)
        {
            RegBingingMailMsg regMsg = new RegBingingMailMsg();//HTTP请求发送的数据信息
            // openId is read from LoginCallBack.openID, so a login must already have filled it in.
            regMsg.openId = PlayerData.Me.GetGSystem().LoginCallBack.openID;
            regMsg.bindingMsg.email = email;

            regMsg.platform = MainApp.Me.GetPlatformType();

            string jsonMsg = LitJson.JsonMapper.ToJson(regMsg);

            Debug.Log(jsonMsg);

            byte[] body = Encoding.UTF8.GetBytes(jsonMsg);

            UnityWebRequest unityWeb = new UnityWebRequest(USER_SERVER_BASE_URL + "/ykBinding/Binding", UnityWebRequest.kHttpVerbPOST);
            unityWeb.uploadHandler = new UploadHandlerRaw(body);
            unityWeb.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
            unityWeb.downloadHandler = new DownloadHandlerBuffer();
            yield return unityWeb.Send();

            if (unityWeb.isDone)
            {

                string msg = unityWeb.downloadHandler.text;
                Debug.Log(msg);

                JsonObject res = ParseReply(unityWeb, msg);

                if (callback != null)
                {

                    callback.Invoke(res);
                }

            }
            else
            {
                Debug.Log("Http 请求失败"); //返回为空之后的处理。
                JsonObject res = new JsonObject();
                res["code"] = unityWeb.error;

                if (callback != null)
                {
                    callback.Invoke(res);


                }
            }


        }

        /// <summary>
        /// 找回密码
        /// </summary>
        /// <param name="email">邮箱号</param>
        public IEnumerator FindPwdByEmail(string uname, string email, System.Action<JsonObject> callback = null)
        {
            ///POST请求的数据
            RegFindPwdByEmailMsg regMsg = new RegFindPwdByEmailMsg();
            // Only email and platform are set; every other field of the message keeps its default.
            regMsg.bindingMsg.email = email;
            regMsg.platform = MainApp.Me.GetPlatformType();

            string jsonMsg = LitJson.JsonMapper.ToJson(regMsg);

            Debug.Log(jsonMsg);

            byte[] body = Encoding.UTF8.GetBytes(jsonMsg);

            UnityWebRequest unityWeb = new UnityWebRequest(USER_SERVER_BASE_URL + "/ykFindBack/FindPwd", UnityWebRequest.kHttpVerbPOST);
            unityWeb.uploadHandler = new UploadHandlerRaw(body);
            unityWeb.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
            unityWeb.downloadHandler = new DownloadHandlerBuffer();
            yield return unityWeb.Send();



            if (unityWeb.isDone)
            {

                string msg = unityWeb.downloadHandler.text;
                Debug.Log(msg);

                JsonObject res = ParseReply(unityWeb, msg);

                if (callback != null)
                {

                    callback.Invoke(res);
                }

            }
            else
            {
                Debug.Log("Http 请求失败"); //返回为空之后的处理。
                JsonObject res = new JsonObject();
                res["code"] = unityWeb.error;

                if (callback != null)
                {
                    callback.Invoke(res);


                }
            }

        }

        /// <summary>
        /// 修改密码-直接用公用函数-进行修改
        /// </summary>
        public void newPwd(string oldPWD, string newPWD, System.Action<JsonObject> callback = null)
        {
            // Returns at once after starting HttpCline on this component; the callback fires when
            // the POST completes.
            Debug.Log("newPwd");



            newPwdMsg regMsg = new newPwdMsg();//HTTP请求发送的数据信息

            GameSystem gs = PlayerData.Me.GetGSystem();
            regMsg.openId = gs.LoginCallBack.openID;
            regMsg.oldPWD = oldPWD;
            regMsg.newPWD = newPWD;

            string jsonMsg = LitJson.JsonMapper.ToJson(regMsg);
            // The endpoint path is relative, because HttpCline prepends USER_SERVER_BASE_URL.
            StartCoroutine(HttpCline(jsonMsg, "/ykSetPwd/newPwd", callback));
        }

        /// <summary>
        /// Http 通用方法
        /// </summary>
        public IEnumerator HttpCline(string jsonMsg, string PortName, System.Action<JsonObject> callback = null)
        {

            // This shared POST helper appends PortName to USER_SERVER_BASE_URL unchanged, and it
            // expects jsonMsg to be serialized JSON already.
            Debug.Log(PortName);

            byte[] body = Encoding.UTF8.GetBytes(jsonMsg);

            UnityWebRequest unityWeb = new UnityWebRequest(USER_SERVER_BASE_URL + PortName, UnityWebRequest.kHttpVerbPOST);
            unityWeb.uploadHandler = new UploadHandlerRaw(body);
            unityWeb.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
            unityWeb.downloadHandler = new DownloadHandlerBuffer();
            yield return unityWeb.Send();



            if (unityWeb.isDone)
            {

                string msg = unityWeb.downloadHandler.text;
                Debug.Log(msg);


                // Like the other account calls, it relies on ParseReply, so the callback gets a
                // non-null object even for an error page.
                JsonObject res = ParseReply(unityWeb, msg);

                if (callback != null)
                {

                    callback.Invoke(res);
                }

            }
            else
            {
                Debug.Log("Http 请求失败"); //返回为空之后的处理。
                JsonObject res = new JsonObject();
                res["code"] = unityWeb.error;

                if (callback != null)
                {
                    callback.Invoke(res);


                }
            }
        }










    }
}
