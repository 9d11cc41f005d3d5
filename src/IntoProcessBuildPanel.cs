/*
 * Fixed popup for the processing workbench. Start binds the buttons and fills the title from
 * work_desk_radio_def entry 1, plus the description and button label from world-stock texts.
 * Confirming opens ProcessingPanel and closes this popup, while Ret only closes it.
 */
using CSV;
using UnityEngine;
using UnityEngine.UI;

public class IntoProcessBuildPanel : MonoBehaviour
{
    /// <summary>
    /// 标题文本
    /// </summary>
    Text TitleText;

    /// <summary>
    /// 描述文本
    /// </summary>
    Text DescText;

    /// <summary>
    /// 图标
    /// </summary>
    Image IconImage;

    /// <summary>
    /// 返回按钮
    /// </summary>
    Button RetBtn;

    /// <summary>
    /// 确定按钮
    /// </summary>
    Button TrueBtn;

    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        IconImage = transform.Find("Icon").GetComponent<Image>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
    }

    /// <summary>
    /// 按钮绑定监听
    /// </summary>
    void Start()
    {
        RetBtn.onClick.AddListener(OnClose);
        TrueBtn.onClick.AddListener(OnClickTrue);
        // Init writes to the widgets found in Awake, so it runs here rather than before Awake.
        Init();
    }

    void Init()
    {
        TitleText.text = DescFormat.GetDesc(work_desk_radio_def.Get(1).res_name);
        DescText.text = DescFormat.GetWorldStockDesc(1000);
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(166);

    }

    void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    void OnClickTrue()
    {
        LoadPanel.AddPanel("ProcessingPanel");
        // The processing panel is requested first, then this popup closes itself by GameObject.
        LoadPanel.ClosePanel(gameObject);
    }
}
