/*
 * Shows a success notice whose second line is tinted with a rich-text color tag; on confirm it
 * closes itself and opens MagneticTapePanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MutantsWinPanel : MonoBehaviour
{
    private Text DescText;
    private Button RetBtn;
    private Button TrueBtn;

    void Start()
    {
        DescText = transform.Find("Desc").GetComponent<Text>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
        TrueBtn.onClick.AddListener(OnClose);

        Init();
    }

    private void Init()
    {
        string str = DescFormat.GetWorldStockDesc(946) + "\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(947) + "</color>";
        // Spaces become non-breaking so Text does not wrap inside a line; the color tags contain
        // no spaces, so the markup is left intact.
        if (str.Contains(" "))
        {
            str = str.Replace(" ", "\u00A0");
        }
        DescText.text = str;

        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }
    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
        LoadPanel.AddPanel("MagneticTapePanel");
    }
    // Update is called once per frame
    void Update()
    {

    }
}
