/*
 * Requests password recovery for an email address. The address is checked locally and sent with an
 * empty string as the first argument through UserService.FindPwdByEmail. The reply sets IsSuc,
 * which Update reads each frame to open a success panel or show a failure hint. The name field is
 * read only for the log line.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.NetServices;
using SimpleJson;
using System.Text.RegularExpressions;

public class FindPwdByEmailPanel : MonoBehaviour
{
    Button Btn;
    Button RetBtn;
    InputField NameInputField;
    InputField EmailInputField;
    GameSystem GSystem;
    string HintDesc = string.Empty;
    void Start()
    {
        GSystem = PlayerData.Me.GetGSystem();
        Btn = transform.Find("Button").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        NameInputField = transform.Find("NameInputField").GetComponent<InputField>();
        EmailInputField = transform.Find("EmailInputField").GetComponent<InputField>();

        Btn.onClick.AddListener(OnLogin);
        RetBtn.onClick.AddListener(OnClose);

        transform.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1237);
        transform.Find("T1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1205);
        transform.Find("T2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1238);
        Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1253);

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
            ServiceActiveHintPanel.Me.Init( DescFormat.GetWorldStockDesc(1254));
            LoadPanel.ClosePanel(name);
        }
        else if (IsSuc == 1)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1259));
            // The detail panel opens only when a failed reply carried a desc; without one, only
            // the short hint appears.
            if (HintDesc != string.Empty)
            {
                LoadPanel.AddPanel("ShowHintInfoPanel");
                ShowHintInfoPanel.Me.Init("找回密码提示", HintDesc, true);
            }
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

        Debug.Log("ready to login user for " + NameInputField.text);
        StartCoroutine(
            UserService.Instance.FindPwdByEmail(string.Empty ,EmailInputField.text, delegate (JsonObject data) {
                Debug.Log("FindPwdByEmail" + data.ToString());
                if (data.ContainsKey("code"))
                {
                    // Code "10000", compared as text, is success. A reply without a code leaves
                    // IsSuc at 0, so nothing is shown.
                    if (data["code"].ToString() == "10000")
                    {
                        IsSuc = 2;
                    }
                    else
                    {
                        // HintDesc is replaced only when the reply has a desc field.
                        if (data.ContainsKey("desc"))
                        {
                            HintDesc = data["desc"].ToString();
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
