/*
 * Offers two password routes, finding the password by email or resetting it, by opening
 * FindPwdByEmailPanel or ResetCodePanel. Start sets the title and button labels and wires the
 * buttons, and the return button closes this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CodePanel : MonoBehaviour
{
    
    Button FindCodeBtn;
    Button ResetCodeBtn;
    Button RetBtn;
    void Start()
    {
        FindCodeBtn = transform.Find("FindCodeBtn").GetComponent<Button>();
        ResetCodeBtn = transform.Find("ResetCodeBtn").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();

        transform.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1206);
        FindCodeBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1237);
        ResetCodeBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1252);
        

        // Each button opens its own panel without closing this one; only Ret closes it.
        FindCodeBtn.onClick.AddListener(OnClickFindCodeBtn);
        ResetCodeBtn.onClick.AddListener(OnClickResetCodeBtn);
        RetBtn.onClick.AddListener(OnClose);

    }

    /// <summary>
    /// 找回密码
    /// </summary>
    void OnClickFindCodeBtn()
    {
        LoadPanel.AddPanel("FindPwdByEmailPanel");
    }

    /// <summary>
    /// 重设密码
    /// </summary>
    void OnClickResetCodeBtn()
    {
        LoadPanel.AddPanel("ResetCodePanel");
    }
        
    void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    void Update()
    {

    }

}
