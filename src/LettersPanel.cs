/*
 * Shows a letter. Start caches the texts, wires Ret to close the panel and calls Init, which joins
 * four text entries with newlines into Desc and sets End from entry 980.
 */
using UnityEngine;


using UnityEngine.UI;
using System;


public class LettersPanel : MonoBehaviour
{
    Text DescText;
    Text EndText;
    Button RetBtn;

     void Start ()
     {
        DescText = transform.Find("Desc").GetComponent<Text>();
        EndText = transform.Find("End").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();

        RetBtn.onClick.AddListener(OnClose);

        Init();
    }

    void Init()
    {
        string Content= DescFormat.GetWorldStockDesc(926) + "\n" + DescFormat.GetWorldStockDesc(927) + "\n" + DescFormat.GetWorldStockDesc(928) + "\n"+ DescFormat.GetWorldStockDesc(929);
        if (Content.Contains(" "))
        {
            // Non-breaking spaces stop Text's word wrap from breaking lines at these spaces.
            Content = Content.Replace(" ", "\u00A0"); //不合并空格(单空格)
        }
        DescText.text = Content;
        EndText.text = DescFormat.GetWorldStockDesc(980);
    }
    void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }
	void Update ()
    {
    }
}
