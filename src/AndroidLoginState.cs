/*
 * Receives login results and login notices as single strings and writes them into the shared
 * GameSystem from PlayerData.Me.GetGSystem. On a successful login it then tells the login panel,
 * if one is open, to continue; a failure only notifies that panel. Me is filled in Awake, so it is
 * null until this component has woken.
 */
using System;
using UnityEngine;

/// <summary>
/// Android登陆传递状态
/// </summary>
public class AndroidLoginState : MonoBehaviour {

    /// <summary>
    /// Holds the most recently awoken instance; a second instance overwrites it.
    /// </summary>
    static AndroidLoginState ms_me;
    public AndroidLoginState() {

    }
    public static AndroidLoginState Me
    { get { return ms_me; } }

    void Awake() {
        ms_me = this;
    }

    // Use this for initialization
    void Start() {

    }

    /// <summary>
    /// 设置是否登录
    /// </summary>
    public void SetIsLlogin(string message)
    {
        if (message != null)
        {
            // Expects 'a|b|c' with an optional fourth part; e.g. 'x|y|z' gives LoginID x,
            // AndroidOpenID y and AndroidToken z. With fewer than three parts, msg[1] or msg[2]
            // throws after IsLogin and the login IDs are already set.
            string[] msg = message.Split('|');

            GameSystem GSystem = PlayerData.Me.GetGSystem();
            GSystem.IsLogin = true;
            GSystem.LoginID = msg[0];
            GSystem.OPPOLoginID = msg[0];
            GSystem.LoginCallBack.LoginID = msg[0];

            GSystem.AndroidOpenID = msg[1];
            GSystem.AndroidToken = msg[2];

            if (msg.Length > 3 && GSystem.userInformation.OldLoginID == msg[3])
            {//第三个参数表示账号来源为Android的某某渠道
                GSystem.userInformation.OldLoginID = string.Empty;//不用迁移账号
            }

            if (AndroidLoginPanel.Me != null)
            {
                AndroidLoginPanel.Me.Login();
            }
        }
    }

    public void SetObsessHint(string message)
    {
        LoadPanel.AddPanel(PanelName.ObsessHintPanel);
    }

    public void AndroidLoginFail(string message)
    {
        if (AndroidLoginPanel.Me != null)
        {
            AndroidLoginPanel.Me.LoginFail();
        }
    }
    // Update is called once per frame
    void Update() {

    }
}
