/*
 * Shows a confirmation step before renaming, with a title and hint taken from the description
 * table. The confirm button opens ResetNamePanel and closes this panel, while the return button
 * only closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetNameHintPanel : MonoBehaviour
{
    Text TitleText;
    Text HintText;
    Button RetBtn;
    Button TrueBtn;

    /// <summary>
    /// Awake caches the child components so they are ready before Start sets their texts and
    /// listeners.
    /// </summary>
    void Awake()
    {
        TitleText = transform.Find("Title").GetComponent<Text>();
        HintText = transform.Find("Hint").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
    }

	void Start ()
    {
        TrueBtn.onClick.AddListener(OnClickTrueBtn);
        RetBtn.onClick.AddListener(OnClose);
        TitleText.text = DescFormat.GetWorldStockDesc(689);
        HintText.text = DescFormat.GetWorldStockDesc(1334) + "\n" + DescFormat.GetWorldStockDesc(1335);
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1330);
    }
	

    void OnClickTrueBtn()
    {
        LoadPanel.AddPanel("ResetNamePanel");
        LoadPanel.ClosePanel(gameObject);
    }

	
    void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

	void Update () 
    {
	
	}
}
