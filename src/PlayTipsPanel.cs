/*
 * A dialog that shows a given title and description, labels its confirm button, and closes itself
 * when either button is clicked. Awake registers the static instance and caches the child
 * components. Start wires the buttons. Init must therefore run after Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class  PlayTipsPanel : MonoBehaviour {

    public PlayTipsPanel()
    {

    }

    /// <summary>
    /// Holds the instance whose Awake ran last, so a second copy of the panel replaces the first.
    /// </summary>
    static PlayTipsPanel ms_me;

    public static PlayTipsPanel Me
    {
        get { return ms_me; }
    }

    HeroInfo hero;

    Text titleText;

    Text DescText;

    Button TrueBtn;

    Button RetBtn;

    void Awake()
    {
        ms_me = this;

        hero = PlayerData.Me.GetHero();

        titleText = this.transform.Find("Title").GetComponent<Text>();

        DescText = this.transform.Find("Desc").GetComponent<Text>();

        RetBtn = this.transform.Find("Ret").GetComponent<Button>();

        TrueBtn = this.transform.Find("Button").GetComponent<Button>();

    }

    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickBtn);

        RetBtn.onClick.AddListener(OnClickRet);
    }

    public void Init(string titleName, string Desc)
    {
        titleText.text = titleName;

        DescText.text = Desc;

        // The confirm label comes from DescFormat with key 111, rewritten on every Init call.
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }


    void OnClickBtn()
    {
        // Both buttons do the same thing: they close the panel by this GameObject's name.
        LoadPanel.ClosePanel(this.name);
    }

    void OnClickRet()
    {
        LoadPanel.ClosePanel(this.name);
    }

    void Update()
    {

    }




}
