/*
 * Entry screen for account services with two buttons that open LoginListPanel or RegisterPanel on
 * top of it, while this panel stays open. Start caches the buttons, sets their labels from the
 * description table and wires the clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;
using CSV;

using Assets.Scripts.NetServices;
using SimpleJson;

public class ServicesEntrancePanel : MonoBehaviour
{
    Button LoginBtn;
    Button RegisterBtn;

    void Start()
    {
        LoginBtn = transform.Find("Login").GetComponent<Button>();
        RegisterBtn = transform.Find("Register").GetComponent<Button>();

        LoginBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1203);
        RegisterBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1204); 

        //UI
        LoginBtn.onClick.AddListener(OnClickLogin);
        RegisterBtn.onClick.AddListener(OnClickRegister);
    }

    void OnClickLogin()
    {
        LoadPanel.AddPanel("LoginListPanel");
    }

    void OnClickRegister()
    {
        LoadPanel.AddPanel("RegisterPanel");
    }

    void Update()
    {

    }
}
