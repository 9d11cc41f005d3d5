/*
 * Binds an email address to the account. The address is checked locally and sent through
 * UserService.BindingMail, and the reply is reported through IsSuc, which Update reads each frame
 * to open a success panel or show a failure hint. When the server rejects the request, its message
 * becomes the hint text, or its code when no message is given.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.NetServices;
using SimpleJson;
using System.Text.RegularExpressions;

public class BindingsEmailPanel : MonoBehaviour
{
    Button Btn;
    Button RetBtn;
    InputField EmailInputField;
    GameSystem GSystem;
    string HintDesc = string.Empty;
    void Start()
    {
        GSystem = PlayerData.Me.GetGSystem();
        Btn = transform.Find("Button").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        EmailInputField = transform.Find("EmailInputField").GetComponent<InputField>();

        Btn.onClick.AddListener(OnLogin);
        RetBtn.onClick.AddListener(OnClose);

        transform.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1251);
        transform.Find("T2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1238);
        Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);

    }



    /// <summary>
    /// 0 means idle, 1 means failure and 2 means success; the callback sets it and Update consumes
    /// it.
    /// </summary>
    int IsSuc = 0;
    void Update()
    {
        if (IsSuc == 2)
        {
            LoadPanel.AddPanel("ServiceActiveHintPanel");
            ServiceActiveHintPanel.Me.Init(DescFormat.GetWorldStockDesc(1256));
            LoadPanel.ClosePanel(name);
        }
        else if (IsSuc == 1)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1258));
            LoadPanel.AddPanel("ShowHintInfoPanel");
            // This shows HintDesc from the last failed reply, and IsSuc then returns to 0 so the
            // hints appear only once.
            ShowHintInfoPanel.Me.Init("绑定邮箱提示", HintDesc, true);
            IsSuc = 0;
        }

    }
    private bool CheckEMailValidly(string eMail)
    {
        if (eMail == string.Empty)
        {
            return false;
        }
        string pattern = @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";

        if (Regex.IsMatch(eMail, pattern) == false)
        {
            return false;
        }
        return true;
    }
    void OnLogin()
    {
        if (EmailInputField.text.Length == 0 || !CheckEMailValidly(EmailInputField.text))
        {
            GameHintPanel.Me.InitSuspension("请检查输入");
            return;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(498));
            return;
        }

        StartCoroutine(
            UserService.Instance.BindingMail(EmailInputField.text, delegate (JsonObject data) {
                Debug.Log("BindingMail"+ data.ToString());
                if (data.ContainsKey("code"))
                {
                    // Success here is code "1", compared as text. A reply with no code leaves
                    // IsSuc unchanged, so no hint is shown.
                    if (data["code"].ToString() == "1")
                    {
                        IsSuc = 2;
                        GSystem.userInformation.OldEmail = EmailInputField.text;
                    }
                    else
                    {

                        if (data.ContainsKey("message"))
                        {
                            HintDesc = data["message"].ToString();
                        }
                        else
                        {
                            HintDesc = data["code"].ToString();
                        }

                        IsSuc = 1;
                    }
                }

            }));

    }

    void OnClose()
    {

        LoadPanel.ClosePanel(name);
    }
}
