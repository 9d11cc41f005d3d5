/*
 * Shows a failure notice built from four localised lines; on confirm it closes itself and sets the
 * hero's Hp to the value of Hero.GetHeroAttrib(1).
 */
using UnityEngine;
using UnityEngine.UI;

public class MutantsFailPanel : MonoBehaviour
{
    private Text DescText;
    private Button RetBtn;
    private Button TrueBtn;

    void Start()
    {
        DescText = transform.Find("Desc").GetComponent<Text>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
        TrueBtn.onClick.AddListener(OnClose);

        // Init runs only after the lookups above, since it writes to DescText and the confirm
        // button's label.
        Init();
    }

    private void Init()
    {
        string str =
            DescFormat.GetWorldStockDesc(931) + "\n" + DescFormat.GetWorldStockDesc(932) 
            + "\n" + DescFormat.GetWorldStockDesc(933) + "\n" + DescFormat.GetWorldStockDesc(934);
        // Ordinary spaces become non-breaking ones so UI Text does not wrap lines at those spaces.
        if (str.Contains(" "))
        {
            str = str.Replace(" ", "\u00A0");
        }
        DescText.text = str;

        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(935);
    }
    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
        PlayerData.Me.GetHero().Hp = Hero.GetHeroAttrib(1);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
