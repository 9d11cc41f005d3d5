/*
 * Registers a new account from a name and a password typed twice. Start caches the fields and
 * buttons, fills labels from the description table and wires the clicks. OnRegister checks the
 * input and the network, then starts the UserService registration coroutine, whose callback only
 * records the outcome in IsSuc and FailMsg. Update polls those fields each frame: on success it
 * shows a hint and closes the panel, and on failure it shows a hint and goes back to idle.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;
using CSV;

using Assets.Scripts.NetServices;
using SimpleJson;
using System;

public class RegisterPanel : MonoBehaviour
{
    Button Btn;
    Button RetBtn;
    InputField NameInputField;
    InputField PwdInputField;
    InputField PwdRepeatInputField;
    GameSystem GSystem;

    /// <summary>
    /// 0 means idle, 1 means a failed request waiting to be shown, and 2 means success. The
    /// registration callback sets it and Update reads it.
    /// </summary>
    int IsSuc;
    string FailMsg = string.Empty;

    void Start ()
    {
	    GSystem = PlayerData.Me.GetGSystem ();
	    Btn = transform.Find ("Button").GetComponent<Button> ();
	    RetBtn = transform.Find ("Ret").GetComponent<Button> ();
	    NameInputField = transform.Find ("NameInputField").GetComponent<InputField> ();
	    PwdInputField = transform.Find ("PwdInputField").GetComponent<InputField> ();
	    PwdRepeatInputField = transform.Find ("PwdRepeatInputField").GetComponent<InputField> ();
	
        transform.Find ("Title").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1204);
        transform.Find ("T1").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1205);
        transform.Find ("T2").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1206);
        transform.Find ("T3").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1215);
        Btn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1204);
        
        //UI
        Btn.onClick.AddListener (OnRegister);
        RetBtn.onClick.AddListener (OnClose);
    }

    void Update ()
    {
        if (IsSuc == 2)
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1221));
            LoadPanel.ClosePanel(name);
        }
        else if (IsSuc == 1)
        {
            // FailMsg holds the server code as text, and the lookup key is 1065 plus that code, so
            // code 3 gives key 1068. If that lookup returns an empty text, the raw code stays as
            // the message.
            string temp = DescFormat.GetWorldStockDesc(1065 + int.Parse(FailMsg));
            if (temp != string.Empty)
            {
                FailMsg = temp;
            }

            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1223) + DescFormat.GetWorldStockDesc(45) + FailMsg);
            // Resetting to idle makes the failure hint show once. The success branch keeps state 2
            // and closes the panel instead.
            IsSuc = 0;
        }
    }
    
    void OnRegister()
    {
		// Rejects any empty field, or a repeat that differs from the password, before any network
		// call is made.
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
            Debug.Log("ready to register user for " + NameInputField.text);
            StartCoroutine(Assets.Scripts.NetServices.UserService.Instance.UserPwdRegister(NameInputField.text, PwdInputField.text,
            (JsonObject data) =>
            {
                int code = Convert.ToInt32(data["code"]);
                if(code != 200)
                {
                    Debug.Log("注册失败");
                    IsSuc = 1;
                    FailMsg = string.Empty+code;
                }
                else
                {
                    Debug.Log("注册成功");
                    IsSuc = 2;
                }
            }));
        }
    }

	void OnClose()
	{
        LoadPanel.ClosePanel(name);
	}
}
