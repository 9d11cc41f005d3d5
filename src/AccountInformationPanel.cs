/*
 * Sets up an account panel when it starts: it finds its child text and button elements by path and
 * wires the return button to close the panel. It then fills the title, the name and an ID string.
 * The ID comes from the login callback when that is non-empty, otherwise from the social
 * platform's local user if authenticated, otherwise from a fallback description.
 */
using UnityEngine;
using UnityEngine.UI;

public class AccountInformationPanel : MonoBehaviour {
	Text TitleText;
	Text NameText;
	Text IDText;
	Button RetBtn;
	GameSystem GSystem;
	// Use this for initialization
	void Start () {
		GSystem = PlayerData.Me.GetGSystem ();

		RetBtn = transform.Find ("Ret").GetComponent<Button> ();
		TitleText = transform.Find ("Title").GetComponent<Text> ();
		NameText = transform.Find ("Name").GetComponent<Text> ();
		IDText = transform.Find ("IDBG/ID").GetComponent<Text> ();

		RetBtn.onClick.AddListener (OnClose);

		Init ();
	}

	void Init () {
		TitleText.text = DescFormat.GetWorldStockDesc (526);
		NameText.text = DescFormat.GetWorldStockDesc(527);
		if (GSystem.LoginCallBack.LoginID != string.Empty) {
			//如果ID小于50，直接显示ID
			if (GSystem.LoginCallBack.LoginID.Length < 50) {
				IDText.text = GSystem.LoginCallBack.LoginID;
			} else {
				//大于等于50，取末尾20位
				IDText.text = GSystem.LoginCallBack.LoginID.Substring (GSystem.LoginCallBack.LoginID.Length - 20, 20);
			}
		} else {
			if (Social.localUser.authenticated) {
				IDText.text = "" + Social.localUser.id;
			} else {
				IDText.text = DescFormat.GetWorldStockDesc (528);
			}

		}

	}

	void OnClose () {
		// Closes by this GameObject's name, which matches the Canvas child path because
		// LoadPanel.AddPanel names each instance after its panel.
		LoadPanel.ClosePanel (this.name);
	}

	// Update is called once per frame
	void Update () {

	}
}
