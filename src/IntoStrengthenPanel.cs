/*
 * Two-choice popup for a chapter-2 strengthen building. Init takes a building ID, sets the title
 * from system_chapter2_def and gives the two toggles building-specific texts and images. The
 * toggles record the picked option in ClickIndex, and OnClickIntoBtn combines it with buildID to
 * open one of four panels before closing this one. The Hint button shows an explanation sub-panel,
 * which OnCloseHintUI hides again.
 */
using CSV;
using UnityEngine;
using UnityEngine.UI;

public class IntoStrengthenPanel : MonoBehaviour
{
    /// <summary>
    /// 单例凭证
    /// </summary>
    static IntoStrengthenPanel me;
    public static IntoStrengthenPanel Me
    {
        get { return me; }
    }

    /// <summary>
    /// 跳转对应的功能的凭证（1是第一个选项，2是第二个选项）
    /// </summary>
    private int ClickIndex = 1;

    /// <summary>
    /// 建筑类型
    /// </summary>
    int buildID;

    /// <summary>
    /// 标题
    /// </summary>
    Text TitleText;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    Button RetBtn;

    /// <summary>
    /// 取消按钮
    /// </summary>
    Button FalseBtn;

    /// <summary>
    /// 前往按钮
    /// </summary>
    Button IntoBtn;

    /// <summary>
    /// 说明按钮
    /// </summary>
    Button HintBtn;

    /// <summary>
    /// 选择按钮
    /// </summary>
    Toggle Toggle_1;

    /// <summary>
    /// 选择按钮
    /// </summary>
    Toggle Toggle_2;

    /// <summary>
    /// 说明UI
    /// </summary>
    Transform HintUITrans;

    /// <summary>
    /// 控件初始化
    /// </summary>
    private void Awake()
    {
        me = this;
        TitleText = transform.Find("Title").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        FalseBtn = transform.Find("False").GetComponent<Button>();
        IntoBtn = transform.Find("Into").GetComponent<Button>();
        HintBtn = transform.Find("Hint").GetComponent<Button>();
        Toggle_1 = transform.Find("Group/1").GetComponent<Toggle>();
        Toggle_2 = transform.Find("Group/2").GetComponent<Toggle>();
        HintUITrans = transform.Find("HintUI");
    }

    /// <summary>
    /// 访问按钮绑定监听函数
    /// </summary>
    void Start()
    {
        Toggle_1.onValueChanged.AddListener(Toggle_1_change);
        Toggle_2.onValueChanged.AddListener(Toggle_2_change);
        RetBtn.onClick.AddListener(OnClose);
        FalseBtn.onClick.AddListener(OnClose);
        IntoBtn.onClick.AddListener(OnClickIntoBtn);
        HintBtn.onClick.AddListener(OnClickHintBtn);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="BuildID"></param>
    public void Init(int BuildID)
    {
        buildID = BuildID;
        // The building ID is used both as the table key for the title and as the switch for the
        // option set below.
        system_chapter2_def def = system_chapter2_def.Get(buildID);
        TitleText.text = DescFormat.GetDesc(def.name);
        // Only ID 1 gets texts 743/814 and images 1 and 2. Every other ID falls through to texts
        // 815/816 and images 3 and 4.
        if (buildID == 1)
        {
            Toggle_1.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(743);
            Toggle_2.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(814);
            Toggle_1.transform.Find("Background").GetComponent<Image>().sprite = LoadSprite.GetStrengthBuildImage(1);
            Toggle_2.transform.Find("Background").GetComponent<Image>().sprite = LoadSprite.GetStrengthBuildImage(2);
        }
        else
        {
            Toggle_1.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(815);
            Toggle_2.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(816);
            Toggle_1.transform.Find("Background").GetComponent<Image>().sprite = LoadSprite.GetStrengthBuildImage(3);
            Toggle_2.transform.Find("Background").GetComponent<Image>().sprite = LoadSprite.GetStrengthBuildImage(4);
        }
        FalseBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
        IntoBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(166);
        // The explanation sub-panel is hidden each time the popup is initialised, even if it was
        // left open.
        HintUITrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// 关闭按钮监听
    /// </summary>
    void OnClose()
    {
        LoadPanel.ClosePanel(name);
    }

    /// <summary>
    /// 询问按钮1监听函数
    /// </summary>
    /// <param name="info"></param>
    void Toggle_1_change(bool info)
    {
        // Only the toggle turning on changes ClickIndex and the off event is ignored, so the index
        // follows whichever toggle was switched on last.
        if (info)
        {
            ClickIndex = 1;
        }
    }

    /// <summary>
    /// 询问按钮2监听函数
    /// </summary>
    /// <param name="info"></param>
    void Toggle_2_change(bool info)
    {
        if (info)
        {
            ClickIndex = 2;
        }
    }

    /// <summary>
    /// 前往按钮监听函数
    /// </summary>
    void OnClickIntoBtn()
    {
        // Mapping: option 1 with building 1 opens PlayerNurturesPanel, option 1 otherwise
        // EquipNurturesPanel, option 2 with building 1 BuildLvUpPanel, and option 2 otherwise
        // PetNurturesPanel.
        if (ClickIndex == 1)
        {
            if (buildID == 1)
            {
                LoadPanel.AddPanel("PlayerNurturesPanel");
            }
            else
            {
                LoadPanel.AddPanel("EquipNurturesPanel");
            }
        }
        else
        {
            if (buildID == 1)
            {
                LoadPanel.AddPanel("BuildLvUpPanel");
            }
            else
            {
                LoadPanel.AddPanel("PetNurturesPanel");
            }
        }

        // Closes by name after whichever panel was chosen has been requested.
        LoadPanel.ClosePanel(name);
    }

    /// <summary>
    /// 说明按钮监听函数
    /// </summary>
    void OnClickHintBtn()
    {
        InitHintUI();
    }

    /// <summary>
    /// 说明UI
    /// </summary>
    void InitHintUI()
    {
        // Activated before its texts are filled, and the texts are set again on every click of the
        // Hint button.
        HintUITrans.gameObject.SetActive(true);
        HintUITrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(821);
        // The four explanation texts are joined with newlines into one block.
        HintUITrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(817) + "\n" +
                                                                DescFormat.GetWorldStockDesc(818) + "\n" +
                                                                DescFormat.GetWorldStockDesc(819) + "\n" +
                                                                DescFormat.GetWorldStockDesc(820);
        HintUITrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    /// <summary>
    /// 说明UI的关闭按钮的监听
    /// </summary>
    public void OnCloseHintUI()
    {
        // Not bound in Start; being public, it can be wired to the sub-panel's button from
        // elsewhere.
        HintUITrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// 为页面继承父类预留接口
    /// </summary>
    void Update()
    {

    }
}
