/*
 * Shows account details and links to email binding and code entry. Start fills the labels from the
 * description table. It then puts the account id, a masked real name or a not-verified text, and
 * the bound email or a placeholder into the input fields. Update keeps the email field in step
 * with userInformation.OldEmail every frame and shows a hint for the IsSuc states.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;
using CSV;

public class UserInfoPanel : MonoBehaviour
{
    Button EmailBtn;
    Button CodeBtn;
    Button RetBtn;
    InputField NameInputField;
    InputField PwdInputField;
    InputField PwdRepeatInputField;
    GameSystem GSystem;

    /// <summary>
    /// State 2 shows a hint and closes the panel. State 1 shows a hint once and returns to 0.
    /// </summary>
    int IsSuc;

    void Start()
    {
        GSystem = PlayerData.Me.GetGSystem();
        EmailBtn = transform.Find("EmailBtn").GetComponent<Button>();
        CodeBtn = transform.Find("CodeBtn").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        NameInputField = transform.Find("NameInputField").GetComponent<InputField>();
        PwdInputField = transform.Find("PwdInputField").GetComponent<InputField>();
        PwdRepeatInputField = transform.Find("PwdRepeatInputField").GetComponent<InputField>();

        transform.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(526);
        transform.Find("T1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1205);
        transform.Find("T2").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1250);
        transform.Find("T3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1238);

        EmailBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1251);
        CodeBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1206);

        //UI
        EmailBtn.onClick.AddListener(OnClickEmailBtn);
        CodeBtn.onClick.AddListener(OnClickCodeBtn);
        RetBtn.onClick.AddListener(OnClose);

        // bindingType 3 shows openIDWX as the account id; any other type shows LoginID.
        if (GSystem.userInformation.bindingType == 3)
        {
            NameInputField.text = string.Empty + GSystem.LoginCallBack.openIDWX;
        }
        else
        {
            NameInputField.text = string.Empty + GSystem.LoginCallBack.LoginID;
        }
        
        if (GSystem.userInformation.IsAuth)
        {
            // Keeps the first character and replaces each other character with *, so a
            // three-character name becomes its first character followed by **.
            PwdInputField.text = string.Empty + GSystem.userInformation.name.Substring(0, 1);
            for (int i = 0; i < GSystem.userInformation.name.Length - 1; i++)
            {
                PwdInputField.text += "*";
            }
        }
        else
        {
            PwdInputField.text = DescFormat.GetWorldStockDesc(1260);
        }

        if (GSystem.userInformation.OldEmail == string.Empty)
        {
            PwdRepeatInputField.text = DescFormat.GetWorldStockDesc(1261);
        }
        else
        {
            PwdRepeatInputField.text = string.Empty + GSystem.userInformation.OldEmail;
        }
    }

    void Update()
    {
        if (IsSuc == 2)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(742));
            LoadPanel.ClosePanel(name);
        }
        else if (IsSuc == 1)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(744));
            IsSuc = 0;
        }

        //实时显示是否绑定邮箱了
        if (GSystem.userInformation.OldEmail == string.Empty)
        {
            PwdRepeatInputField.text = DescFormat.GetWorldStockDesc(1261);
        }
        else
        {
            PwdRepeatInputField.text = string.Empty + GSystem.userInformation.OldEmail;
        }
    }

    void OnClickEmailBtn()
    {
        // The binding panel opens only when no email is stored; otherwise a hint is shown.
        if (GSystem.userInformation.OldEmail == string.Empty)
        {
            LoadPanel.AddPanel("BindingsEmailPanel");
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1293));
        }
    }

    void OnClickCodeBtn()
    {
        // Opens CodePanel on top, and this panel stays open.
        LoadPanel.AddPanel("CodePanel");
    }

    void OnClose()
    {
        LoadPanel.ClosePanel(name);
    }
}
