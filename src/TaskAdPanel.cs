/*
 * Shows the ad offer for a task guide. Init stores the task ID and sets the texts, and the ad
 * button writes the guide ad type and that ID into AdvertisementInfo before opening
 * AdvertisementHintPanel and closing itself.
 */
using CSV;
using UnityEngine;
using UnityEngine.UI;

public class TaskAdPanel : MonoBehaviour
{
    private static TaskAdPanel ms_me;
    public static TaskAdPanel Me
    {
        get
        {
            return ms_me;
        }
    }

    private Text TitleText;
    private Text TextDesc;
    private Text HintText;
    private Button ViewAdBtn;
    private Button RetBtn;

    private AdvertisementInfo ThisAdvertisementInfo;

    /// <summary>
    /// Stays 1 when the ad button is used without a prior Init call.
    /// </summary>
    private int ClickTaskID = 1;

    private void Awake()
    {
        // Components are cached in Awake so Init can be called right after the panel is added;
        // AdvertisementInfo and the listeners are set later, in Start.
        ms_me = this;

        TitleText = transform.Find("Title").GetComponent<Text>();
        TextDesc = transform.Find("TextDesc").GetComponent<Text>();
        HintText = transform.Find("Hint").GetComponent<Text>();
        ViewAdBtn = transform.Find("ViewAd").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
    }

    void Start()
    {
        ThisAdvertisementInfo = PlayerData.Me.GetAdvertisementInfo();

        ViewAdBtn.onClick.AddListener(OnClickViewAd);
        RetBtn.onClick.AddListener(OnClose);
    }

    // 初始化数据
    public void Init(int TaskID)
    {
        ClickTaskID = TaskID;
        TitleText.text = DescFormat.GetWorldStockDesc(1084);  // 标题名
        TextDesc.text = DescFormat.GetWorldStockDesc(1083);  // 描述信息
        HintText.text = DescFormat.GetWorldStockDesc(1076);  // 提示
        ViewAdBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1084);  // 按钮播放
    }

    // 点击关闭界面
    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    // 点击查看广告
    private void OnClickViewAd()
    {
        ThisAdvertisementInfo.Type = AdvertisementType.任务攻略;
        ThisAdvertisementInfo.TaskID = ClickTaskID;
        LoadPanel.AddPanel("AdvertisementHintPanel");
        LoadPanel.ClosePanel(gameObject);
    }

    // Update is called once per frame
    void Update ()
    {

    }
}
