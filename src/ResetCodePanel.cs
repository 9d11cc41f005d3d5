/*
 * Sets a new password for an account name, with the password entered twice. OnClickTrueBtn checks
 * the input and the network, then calls UserService.newPwd with a callback that stores the result
 * in IsSuc and any server message in HintDesc. Update reads those fields each frame. Success opens
 * ServiceActiveHintPanel and closes this panel, and failure shows a hint plus a ShowHintInfoPanel
 * with the server message.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;
using CSV;

using Assets.Scripts.NetServices;
using SimpleJson;

public class ResetCodePanel : MonoBehaviour
{
    Button TrueBtn;
    Button RetBtn;
    InputField NameInputField;
    InputField PwdInputField;
    InputField PwdRepeatInputField;
    GameSystem GSystem;

    /// <summary>
    /// 0 means idle, 1 means a failure to be shown, and 2 means success. The newPwd callback writes
    /// it and Update consumes it.
    /// </summary>
    int IsSuc;
    string HintDesc = string.Empty;

    void Start()
    {
        GSystem = PlayerData.Me.GetGSystem();
        TrueBtn = transform.Find("TrueBtn").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        NameInputField = transform.Find("NameInputField").GetComponent<InputField>();
        PwdInputField = transform.Find("PwdInputField").GetComponent<InputField>();
        PwdRepeatInputField = transform.Find("PwdRepeatInputField").GetComponent<InputField>();
        
        transform.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1252);
        transform.Find("T1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1262);
        transform.Find("T2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1263);
        transform.Find("T3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1215);
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        
        //UI
        TrueBtn.onClick.AddListener(OnClickTrueBtn);
        RetBtn.onClick.AddListener(OnClose);
    }

    void Update()
    {
        if (IsSuc == 2)
        {
            LoadPanel.AddPanel("ServiceActiveHintPanel");
            // Init goes through the static Me, which ServiceActiveHintPanel sets in Awake, so the
            // panel is added before Init is called.
            ServiceActiveHintPanel.Me.Init(DescFormat.GetWorldStockDesc(1255));
            LoadPanel.ClosePanel(name);
        }
        else if (IsSuc == 1)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1257));
            LoadPanel.AddPanel("ShowHintInfoPanel");
            // HintDesc changes only when a reply carries a message, so a reply without one shows
            // the previous text or the empty initial value.
            ShowHintInfoPanel.Me.Init("绑定邮箱提示", HintDesc, true);
            IsSuc = 0;
        }
    }

    void OnClickTrueBtn()
    {
        if (NameInputField.text.Length == 0
            || PwdInputField.text.Length == 0
            || PwdRepeatInputField.text.Length == 0
            || PwdInputField.text != PwdRepeatInputField.text
            )
        {
            GameHintPanel.Me.InitSuspension("请检查输入");
            return;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(498));
        }
        else
        {
            Debug.Log("ready to login user for " + NameInputField.text);
            
            UserService.Instance.newPwd(NameInputField.text, PwdInputField.text,
            (JsonObject data) =>
            {
                Debug.Log("FindPwdByEmail" + data.ToString());
                if (data.ContainsKey("code"))
                {
                    // Only the code text 10000 counts as success. A reply with no code key leaves
                    // IsSuc unchanged, so nothing is shown for it.
                    if (data["code"].ToString() == "10000")
                    {
                        IsSuc = 2;
                    }
                    else
                    {
                        if (data.ContainsKey("message"))
                        {
                            HintDesc = data["message"].ToString();
                        }

                        IsSuc = 1;
                    }
                }
            }
            );
        }
    }
    
    void OnClose()
    {
        LoadPanel.ClosePanel(name);
    }
}
