/*
 * Intro popup for the jigsaw feature. Start binds the buttons and calls Init, which fills the
 * icon, title and description from map_chips entry 1 and sets the confirm label. Confirming opens
 * JigsawPanel and closes this popup, while Ret only closes it.
 */
using CSV;
using UnityEngine;
using UnityEngine.UI;

public class IntoJigsawPanel : MonoBehaviour
{
    /// <summary>
    /// 单例凭证
    /// </summary>
    static IntoJigsawPanel ms_me;
    public static IntoJigsawPanel Me
    {
        get { return ms_me; }
    }


    /// <summary>
    /// 标题文本
    /// </summary>
    Text TitleText;

    /// <summary>
    /// 描述文本
    /// </summary>
    Text DescText;

    /// <summary>
    /// 确定按钮
    /// </summary>
    Button Btn;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    Button RetBtn;

    /// <summary>
    /// 图标
    /// </summary>
    Image IconImage;

    /// <summary>
    /// 建筑ID
    /// </summary>
    int WidgetID;

    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        ms_me = this;
        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        Btn = transform.Find("Button").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        IconImage = transform.Find("Icon").GetComponent<Image>();
    }

    /// <summary>
    /// 帮按钮绑定监听函数
    /// </summary>
    void Start()
    {
        Btn.onClick.AddListener(OnClickTrueBtn);
        RetBtn.onClick.AddListener(OnColse);
        // Runs from Start, after Awake has found the widgets Init writes to. Init is also public
        // and always reloads the same entry 1.
        Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // The row ID is fixed at 1, so every call shows the same title, text and icon.
        map_chips map = map_chips.Get(1);
        IconImage.sprite = LoadSprite.GetPartRespond("" + map.res_id);
        TitleText.text = DescFormat.GetDesc(map.title);
        DescText.text = DescFormat.GetDesc(map.desc);
        Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    void OnClickTrueBtn()
    {
        LoadPanel.AddPanel("JigsawPanel");
        // Closes itself by GameObject, after JigsawPanel has been requested.
        LoadPanel.ClosePanel(gameObject);
    }

    void OnColse()
    {
        LoadPanel.ClosePanel(gameObject);
    }
}
