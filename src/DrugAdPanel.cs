/*
 * Shows the rewarded-ad offer for one attribute potion. Init picks the potion by ID, loads its
 * reward and allowed view count from the advertisement_drug_reward table, subtracts the count
 * AdvertisementInfo has already recorded and fills the labels. Pressing the ad button while views
 * remain writes the ad type and potion ID into AdvertisementInfo, opens AdvertisementHintPanel and
 * closes this panel.
 */
using CSV;
using UnityEngine;
using UnityEngine.UI;

public class DrugAdPanel : MonoBehaviour
{
    private static DrugAdPanel ms_me;
    public static DrugAdPanel Me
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

    private Transform RewardTrans;

    private AdvertisementInfo ThisAdvertisementInfo;

    private int ClickAttribID = 1;  // 点击进来的属性药剂ID   1->1类生命药剂  2->1类精神药剂  3->2类充饥药剂

    private int RewardType;  // 物品奖励 类型
    private int RewardID;  // 物品奖励 ID
    private int RewardNum;  // 物品奖励 数量
    private int ViewTimes;  // 看视频次数

    private void Awake()
    {
        // Awake caches the child components and sets Me, so a caller can run Init right after
        // adding the panel, before Start attaches the button listeners.
        ms_me = this;

        TitleText = transform.Find("Title").GetComponent<Text>();
        TextDesc= transform.Find("TextDesc").GetComponent<Text>();
        HintText = transform.Find("Hint").GetComponent<Text>();
        ViewAdBtn = transform.Find("ViewAd").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();

        RewardTrans = transform.Find("RewardInfo");

        AdvertisementModule.UpdateGetDrugNum();  // 更新领取道具次数（隔天重置）
    }

    void Start()
    {
        ViewAdBtn.onClick.AddListener(OnClickViewAd);
        RetBtn.onClick.AddListener(OnClose);
    }

    // 初始化奖品信息
    private void InitRewardInfo()
    {
        // The same table row keyed by ClickAttribID supplies the reward here and the view limit in
        // InitViewTimes.
        advertisement_drug_reward tempData = advertisement_drug_reward.Get(ClickAttribID);
        RewardType = tempData.drop_item_type;
        RewardID = tempData.drop_item_id;
        RewardNum = tempData.drop_item_quantity;
    }

    // 初始化看视频剩余次数
    private void InitViewTimes()
    {
        // Remaining views are the table's time minus the count already claimed for this potion;
        // for example, time 3 with 1 claimed gives 2. An ID other than 1, 2 or 3 subtracts
        // nothing.
        int tempNum = 0;
        if (ClickAttribID == 1)
        {
            tempNum = ThisAdvertisementInfo.GetHpDrugNum;
        }
        else if (ClickAttribID == 2)
        {
            tempNum = ThisAdvertisementInfo.GetSpiritDrugNum;
        }
        else if (ClickAttribID == 3)
        {
            tempNum = ThisAdvertisementInfo.GetFoodDrugNum;
        }

        advertisement_drug_reward tempData = advertisement_drug_reward.Get(ClickAttribID);
        ViewTimes = tempData.time - tempNum;
    }

    // 初始化界面数据
    public void Init(int AttribID)
    {
        ThisAdvertisementInfo = PlayerData.Me.GetAdvertisementInfo();

        ClickAttribID = AttribID;
        TitleText.text = DescFormat.GetWorldStockDesc(1084);  // 标题
        TextDesc.text = DescFormat.GetWorldStockDesc(1088);  // 描述
        HintText.text = DescFormat.GetWorldStockDesc(1076);  // 内容
        ViewAdBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1084);  // 按钮播放
        InitRewardInfo();
        InitViewTimes();
        RewardTrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(RewardType, RewardID);  // 图片
        RewardTrans.Find("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(100) + DescFormat.GetWorldStockDesc(45) + RewardNum;  // 数量
        RewardTrans.Find("Times").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(1089), ViewTimes);  // 剩余次数信息
    }

    // 讯息或物品详情界面
    public void OnClickRewardIcon()
    {
        // Opens the item detail panel using the reward type, ID and quantity loaded by Init.
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(RewardType, RewardID, RewardNum, false);
    }

    // 关闭本界面
    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    // 点击查看广告
    private void OnClickViewAd()
    {
        // 剩余次数为0，不能调用看视频接口
        if (ViewTimes <= 0)
        {
            // A count of zero or below stops here with the limit hint and leaves the panel open.
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1110));  // 次数超限提示
            return;
        }

        // 正常调用看视频接口
        ThisAdvertisementInfo.Type = AdvertisementType.属性药剂;
        ThisAdvertisementInfo.AttribID = ClickAttribID;
        LoadPanel.AddPanel("AdvertisementHintPanel");
        LoadPanel.ClosePanel(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
