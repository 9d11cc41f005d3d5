/*
 * Popup that offers to go to the home-invasion map and lets the player toggle whether this hint is
 * shown. Awake caches the HomeInvasionInfo from PlayerData and the child widgets, and Start binds
 * listeners and fills the texts. The Choose button flips IsShowIntoInvasionHint on that object and
 * keeps the check image in step, showing the image while the flag is false. Going ahead jumps to
 * map 101 and closes the panel, while False and Ret both only close it.
 */
using CSV;
using UnityEngine;
using UnityEngine.UI;

public class IntoHomeInvasionHintPanel : MonoBehaviour
{
    /// <summary>
    /// 单例凭证
    /// </summary>
    static IntoHomeInvasionHintPanel ms_me;
    public static IntoHomeInvasionHintPanel Me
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
    /// 前往按钮
    /// </summary>
    Button TrueBtn;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    Button RetBtn;

    /// <summary>
    /// 取消按钮
    /// </summary>
    Button FalseBtn;

    /// <summary>
    /// 选择按钮
    /// </summary>
    Button ChooseBtn;

    /// <summary>
    /// 家园入侵
    /// </summary>
    HomeInvasionInfo homeInvasion;

    /// <summary>
    /// 控件初始化
    /// </summary>
    private void Awake()
    {
        ms_me = this;

        // The choose toggle writes its flag onto the object returned here, not onto a field of
        // this panel.
        homeInvasion = PlayerData.Me.GethomeInvasion();

        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
        FalseBtn = transform.Find("False").GetComponent<Button>();
        ChooseBtn = transform.Find("Choose").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
    }

    /// <summary>
    /// 按钮绑定监听函数
    /// </summary>
    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickTrue);
        FalseBtn.onClick.AddListener(OnClickFalse);
        RetBtn.onClick.AddListener(OnClickFalse);
        ChooseBtn.onClick.AddListener(onClickChoose);
        TitleText.text = DescFormat.GetWorldStockDesc(689);
        DescText.text = DescFormat.GetWorldStockDesc(1370) + "\n" + DescFormat.GetWorldStockDesc(1371);
        transform.Find("ChooseHint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1291);
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        FalseBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
        // The check image's state is the inverse of the flag, the same rule onClickChoose keeps on
        // every click.
        ChooseBtn.transform.Find("Image").gameObject.SetActive(!homeInvasion.IsShowIntoInvasionHint);
    }

    /// <summary>
    /// 选择按钮监听
    /// </summary>
    void onClickChoose()
    {
        // Each click inverts the flag and sets the image to the new flag's opposite; a flag of
        // true becomes false, and the image is then shown.
        if (homeInvasion.IsShowIntoInvasionHint)
        {
            homeInvasion.IsShowIntoInvasionHint = false;
            ChooseBtn.transform.Find("Image").gameObject.SetActive(true);
        }
        else
        {
            homeInvasion.IsShowIntoInvasionHint = true;
            ChooseBtn.transform.Find("Image").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 前往按钮事件
    /// </summary>
    void OnClickTrue()
    {
        MapJumpModule.MapJump(101);
        // Closes by GameObject name after the map jump has been requested.
        LoadPanel.ClosePanel(name);
    }

    /// <summary>
    /// 取消按钮监听
    /// </summary>
    void OnClickFalse()
    {
        LoadPanel.ClosePanel(name);
    }
}
