/*
 * Shows the first login choice: one button opens LoginPanel and another opens OtherLoginWayPanel,
 * each by name through LoadPanel. Start fills the labels from the description table and hides the
 * second button when GameSystem reports no app.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginListPanel : MonoBehaviour {

    Button PWLoginBtn;
    Button WXLoginBtn;

    void Start () 
    {
        PWLoginBtn = transform.Find("PWLogin").GetComponent<Button>();
        WXLoginBtn = transform.Find("WXLogin").GetComponent<Button>();

        transform.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1347);
        PWLoginBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1346);
        WXLoginBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(730);

        PWLoginBtn.onClick.AddListener(OnClickPWLoginBtn);
        WXLoginBtn.onClick.AddListener(OnClickWXLoginBtn);

        transform.Find("Ret").GetComponent<Button>().onClick.AddListener(OnClose);

        GameSystem GSystem = PlayerData.Me.GetGSystem();
        // With the second button hidden, the password button keeps its x but moves to local y 0,
        // so it sits alone at the parent's origin height.
        if (GSystem.IsHaveWXAPP == false)
        {
            WXLoginBtn.gameObject.SetActive(false);
            PWLoginBtn.transform.localPosition = new Vector3(PWLoginBtn.transform.localPosition.x, 0);
        }
    }

    void OnClickPWLoginBtn()
    {
        LoadPanel.AddPanel("LoginPanel");
    }

    void OnClickWXLoginBtn()
    {
        LoadPanel.AddPanel("OtherLoginWayPanel");
    }

    void OnClose()
    {
        LoadPanel.ClosePanel(this.gameObject);
    }

    void Update () {
	
	}
}
