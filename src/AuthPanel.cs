/*
 * Collects a name and an 18-character ID number, sends them to the server for real-name
 * authentication and, on success, stores the result and moves the player on to the start UI. The
 * server callback only writes IsSuc and the user fields. Update reads IsSuc each frame to show
 * hints and switch panels, so the UI changes happen in the main loop rather than in the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.NetServices;
using SimpleJson;

public class AuthPanel : MonoBehaviour
{
    Button Btn;
    Button RetBtn;
    InputField NameInputField;
    InputField IdNoInputField;
    Text DescText;
    GameSystem GSystem;
    void Start()
    {
        GSystem = PlayerData.Me.GetGSystem();
        Btn = transform.Find("Button").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        NameInputField = transform.Find("NameInputField").GetComponent<InputField>();
        IdNoInputField = transform.Find("IdNoInputField").GetComponent<InputField>();
        DescText = transform.Find("Desc").GetComponent<Text>();

        Btn.onClick.AddListener(OnAuth);
        RetBtn.onClick.AddListener(OnClose);

        DescText.text = DescFormat.GetWorldStockDesc(1235);

        transform.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1219);
        transform.Find("T1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1205);
        transform.Find("T2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1241);
        Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);

        if (GSystem.LoginCallBack.IsNowGame)
        {
            PlayerData.Me.GetNullFile();
        }

    }
    /// <summary>
    /// 0 means idle, 1 means a rejected request and 2 means success; the callback sets it and
    /// Update acts on it.
    /// </summary>
    int IsSuc = 0;
    void Update()
    {
        // On success this shows the confirmation and refreshes the start UI if it exists. It then
        // closes the login-related panels and this panel, which it finds by its GameObject name.
        if (IsSuc == 2)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1224));
            if (StartUIPanel.Me != null)
            {
                StartUIPanel.Me.ShowStartUI();
            }
            LoadPanel.ClosePanel("ServicesEntrancePanel");
            LoadPanel.ClosePanel("LoginListPanel");
            LoadPanel.AddPanel("StartUIPanel");
            LoadPanel.ClosePanel("LoginPanel");
            LoadPanel.ClosePanel("OtherLoginWayPanel");
            LoadPanel.ClosePanel( name);
        }
        else if (IsSuc == 1)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1225));
            // Setting it back to 0 makes the rejection hint appear once for each failed request.
            IsSuc = 0;
        }
    }



    void OnAuth()
    {
        // Any non-empty name is accepted, but the ID must be exactly 18 characters, so a
        // 15-character entry is rejected before any request is made.
        if (NameInputField.text.Length == 0||IdNoInputField.text.Length!= 18)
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
                        GameHttpService.Instance.AuthUser(NameInputField.text, IdNoInputField.text, GSystem.LoginCallBack.openID, GSystem.LoginCallBack.access_token, delegate (JsonObject data) {
                            // The code field is converted to int without a key check; 10000 marks
                            // success, and only in that case is age read from the reply.
                            int code = System.Convert.ToInt32(data["code"]);
                            if (code == 10000)
                            {
                                
                                GSystem.IsAuth = true;
                                GSystem.userInformation.IsAuth = true;
                                GSystem.userInformation.name = NameInputField.text;
                                GSystem.userInformation.age = System.Convert.ToInt32(data["age"]);
                                IsSuc = 2;

                            }
                            else
                            {

                                IsSuc = 1;
                            }

                        }));
    }

    void OnClose()
    {

        LoadPanel.ClosePanel(name);
    }

}
