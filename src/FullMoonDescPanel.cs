/*
 * Shows a single-button notice. Awake caches the title, description and button and publishes the
 * instance through Me. Start wires the button, then fills the texts from row 1 of the werewolf
 * table and from string-table entries; pressing the button closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class FullMoonDescPanel : MonoBehaviour
{
    // 单例;
    private static FullMoonDescPanel ms_me;
    /// <summary>
    /// Holds the instance from the latest Awake; null before any has run.
    /// </summary>
    public static FullMoonDescPanel Me
    {
        get
        {
            return ms_me;
        }
    }
    private Text TitleText;
    private Text DescText;
    private Button Btn;
    /// <summary>
    /// 初始化;
    /// </summary>
    private void Awake()
    {
        ms_me = this;
        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        Btn = transform.Find("Button").GetComponent<Button>();
    }
    private void Start()
    {
        Btn.onClick.AddListener(OnClickBtn);
        Init();
    }

    private void Init()
    {
        CSV.werewolf info = CSV.werewolf.Get(1);// 狼人疾步归来;
        TitleText.text = DescFormat.GetWorldStockDesc(190);// 周围传来一阵狼嚎声;
        DescText.text = DescFormat.GetDesc(info.desc);
        Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    private void OnClickBtn()
    {
        LoadPanel.ClosePanel(this.name);
    }

    private void Update()
    {
    }
}
