/*
 * Runs a quit-confirmation panel. Start finds the text and two buttons among its children, fills
 * their labels from DescFormat entries and wires the clicks. Confirming quits the application and,
 * for the platform string checked in OnClickQuit, also asks Android_Oppo to exit. Declining closes
 * the panel by its object name.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitPanel : MonoBehaviour {
    Text Desc;
    Button TrueBtn;
    Button FalseBtn;

    private void Start()
    {
        Desc = transform.Find("Text").GetComponent<Text>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
        FalseBtn = transform.Find("False").GetComponent<Button>();

        Desc.text = DescFormat.GetWorldStockDesc(732);
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(734);
        FalseBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(733);
        TrueBtn.onClick.AddListener(OnClickQuit);
        FalseBtn.onClick.AddListener(OnClickFalse);
    }

    private void OnClickQuit()
    {
        Application.Quit();
        if (PlayerData.Me.GetPlatform() == "OPPO")
        {
            Android_Oppo.Me.ExitGame();
        }
    }

    private void OnClickFalse()
    {
        LoadPanel.ClosePanel(this.name);
    }


	// Update is called once per frame
	void Update () {
	
	}
}
