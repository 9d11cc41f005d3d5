/*
 * Shows a notice panel with fixed texts. Awake records the instance as Me, fetches exploration and
 * hero data and has Chapter2SystemModule initialise spectrum info. Start wires both buttons to
 * close the panel and fills the title, description and button label.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpectrumFinishPanel : MonoBehaviour
{
    Text TitleText;
    Text DescText;

    Button RetBtn;
    Button TrueBtn;

    ExplorationSchedule ThisExplorationSchedule;
    HeroInfo hero;

    static SpectrumFinishPanel me = null;
    public static SpectrumFinishPanel Me
    {
        get { return me; }
    }

    void Awake()
    {
        me = this;
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        hero = PlayerData.Me.GetHero();

        //初始化莫尔集神秘事件信息
        Chapter2SystemModule.InitSpectrumInfo();

        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
    }

    void Start()
    {
        RetBtn.onClick.AddListener(OnClose);
        TrueBtn.onClick.AddListener(OnClose);

        Init();
    }

    void Init()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(887);
        DescText.text = DescFormat.GetWorldStockDesc(897);
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    void OnClose()
    {
        // The panel is closed by its GameObject, not by its name.
        LoadPanel.ClosePanel(this.gameObject);
    }

}
