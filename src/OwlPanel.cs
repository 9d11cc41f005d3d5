/*
 * Presents three owl reward slots named 1 to 3. Each slot is filled from the
 * advertisement_owl_drop row whose ID sits at the matching position of
 * AdvertisementInfo.OwlBagList. ClickIndex marks the chosen slot with the highlighted sprite, and
 * watching the ad copies that slot's item type, ID and quantity into AdvertisementInfo before
 * opening AdvertisementHintPanel. Driving the owl away asks for confirmation, then clears
 * IsShowOwl and stamps OwlStartTime with the current seconds.
 */
using CSV;
using UnityEngine;
using UnityEngine.UI;

public class OwlPanel : MonoBehaviour
{
    private Text TitleText;
    private Text TextDesc;
    private Button ViewAdBtn;
    private Button DriveBtn;
    private Button RetBtn;

    private Transform RewardTrans;  // 奖励物品

    private Transform DriveUITrans;  // 未知生物穿透地面界面Tran

    private AdvertisementInfo ThisAdvertisementInfo;

    /// <summary>
    /// A 1-based slot number matching the slot object names; OwlBagList is read at ClickIndex - 1.
    /// </summary>
    private int ClickIndex = 1;

    void Start()
    {
        ThisAdvertisementInfo = PlayerData.Me.GetAdvertisementInfo();

        TitleText = transform.Find("Title").GetComponent<Text>();
        TextDesc = transform.Find("TextDesc").GetComponent<Text>();
        ViewAdBtn = transform.Find("ViewAd").GetComponent<Button>();
        DriveBtn = transform.Find("Drive").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();

        RewardTrans = transform.Find("Reward");

        DriveUITrans = transform.Find("DriveUI");

        ViewAdBtn.onClick.AddListener(OnClickViewAd);
        DriveBtn.onClick.AddListener(OnClickDriveBtn);
        RetBtn.onClick.AddListener(OnClose);

        DriveUITrans.Find("True").GetComponent<Button>().onClick.AddListener(OnClickDriveUIBtn);
        DriveUITrans.Find("False").GetComponent<Button>().onClick.AddListener(OnClickDriveUIFalseBtn);

        DriveUITrans.gameObject.SetActive(false);

        // Init runs from Start because it needs the cached components and the AdvertisementInfo
        // fetched above.
        Init();
    }

    // 初始化界面
    private void Init()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(1092);  // 标题
        TextDesc.text = DescFormat.GetWorldStockDesc(1093);  // 描述
        ViewAdBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1084);  // 按钮播放
        DriveBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1094);  // 按钮驱逐

        // Slot i reads OwlBagList[i - 1], so the list needs at least three entries. The selected
        // slot gets OwlAdClick_2 and the others get OwlAdClick_1.
        for (int i = 1; i <= 3; i++)
        {
            Transform rtrans = RewardTrans.Find(i + "");
            if (i == ClickIndex)
            {
                rtrans.GetComponent<Image>().sprite = LoadSprite.GetCommen("OwlAdClick_2");
            }
            else
            {
                rtrans.GetComponent<Image>().sprite = LoadSprite.GetCommen("OwlAdClick_1");
            }

            advertisement_owl_drop tempData = advertisement_owl_drop.Get(ThisAdvertisementInfo.OwlBagList[i - 1]);
            rtrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(tempData.drop_item_type, tempData.drop_item_id);  // 图片
            rtrans.Find("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(100) + DescFormat.GetWorldStockDesc(45) + tempData.drop_item_quantity;  // 数量
        }
    }

    // 初始化背景
    private void InitRewardItemBG()
    {
        // Redraws only the highlight backgrounds, leaving the icons and counts as Init set them.
        for (int i = 1; i <= 3; i++)
        {
            Transform rtrans = RewardTrans.Find(i + "");
            if (i == ClickIndex)
            {
                rtrans.GetComponent<Image>().sprite = LoadSprite.GetCommen("OwlAdClick_2");
            }
            else
            {
                rtrans.GetComponent<Image>().sprite = LoadSprite.GetCommen("OwlAdClick_1");
            }
        }
    }

    // 初始化物品驱赶的界面
    private void InitDriveUI()
    {
        DriveUITrans.gameObject.SetActive(true);

        DriveUITrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(689);  // 标题“提示”
        DriveUITrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1095);  // 确定放弃此次物品的奖励吗？放弃后将在24小时后才能再次出现。
        DriveUITrans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);  // 确认
        DriveUITrans.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);  // 取消
    }

    // 点击奖品格子
    public void OnClickRewardItem(GameObject btn)
    {
        // The button's object name is parsed as the slot number, so it has to be 1, 2 or 3;
        // int.Parse throws on non-numeric text.
        ClickIndex = int.Parse(btn.name);
        InitRewardItemBG();
    }

    // 道具信息页面
    public void OnClickRewardIcon(GameObject btn)
    {
        int index = int.Parse(btn.name);
        advertisement_owl_drop tempData = advertisement_owl_drop.Get(ThisAdvertisementInfo.OwlBagList[index - 1]);
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(tempData.drop_item_type, tempData.drop_item_id, tempData.drop_item_quantity, false);
    }

    // 点击关闭界面
    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    // 点击广告按钮
    private void OnClickViewAd()
    {
        // The reward sent with the ad is the currently highlighted slot, which is slot 1 if the
        // player never picked one.
        advertisement_owl_drop tempData = advertisement_owl_drop.Get(ThisAdvertisementInfo.OwlBagList[ClickIndex - 1]);
        ThisAdvertisementInfo.Type = AdvertisementType.猫头鹰;
        ThisAdvertisementInfo.RewardType = tempData.drop_item_type;
        ThisAdvertisementInfo.RewardID = tempData.drop_item_id;
        ThisAdvertisementInfo.RewardNum = tempData.drop_item_quantity;

        LoadPanel.AddPanel("AdvertisementHintPanel");
        LoadPanel.ClosePanel(gameObject);
    }

    // 点击驱赶按钮
    private void OnClickDriveBtn()
    {
        InitDriveUI();
    }

    // 物品驱逐界面确定按钮
    private void OnClickDriveUIBtn()
    {
        ThisAdvertisementInfo.IsShowOwl = false;
        // Stored as a decimal string of the total seconds from TimeFormat.
        ThisAdvertisementInfo.OwlStartTime = "" + TimeFormat.GetBeijingTimeTotalSeconds();
        LoadPanel.ClosePanel(gameObject);
    }

    // 物品驱逐界面取消按钮
    private void OnClickDriveUIFalseBtn()
    {
        // Cancelling only hides the confirmation; the slots and the selection stay as they were.
        DriveUITrans.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
