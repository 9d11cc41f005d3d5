/*
 * Shows one of three stone desks and lets the player either travel to it or activate it by
 * spending one backpack item of type 1, ID 10069. Init takes a desk ID from 1 to 3 and reads land
 * row ID+4 for the name and icon. It sets the texts from the desk's activation flag and from
 * whether the hero stands on place -25 - ID. OnClickTrueBtn uses the same position test to start
 * movement, to close with analytics events once the desk is active, or to consume the item, set
 * the flag and re-run Init.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 石台Panel
/// </summary>
public class EnergyStonePanel : MonoBehaviour
{
    private Text TitleText;                     //石头标题
    private Text DescText;                      //描述文件
    private Image IconImage;                    //图片
    private Button RetBtn;                      //返回按钮
    private Button TrueBtn;                     //确认按钮

    private int StoneID;        //石台ID 1,2,3
    private ExplorationSchedule ThisExplorationSchedule;
    private HeroInfo hero;
    /// <summary>
    /// Set in Awake, so Me returns the last instance that woke.
    /// </summary>
    private static EnergyStonePanel me;

    public static EnergyStonePanel Me
    {
        get
        {
            return me;
        }
    }
    void Awake()
    {
        me = this;
        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        IconImage = transform.Find("Icon").GetComponent<Image>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("True").GetComponent<Button>();

        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        hero = PlayerData.Me.GetHero();
    }
	void Start () {
        TrueBtn.onClick.AddListener(OnClickTrueBtn);
        RetBtn.onClick.AddListener(OnClose);
	}
    /// <summary>
    /// 根据石头的ID进行初始化 1,2,3
    /// </summary>
    public void Init(int id)
    {
        StoneID = id ;
        // Desk 1 reads land row 5 and desk 3 reads row 7.
        CSV.land landCsv = CSV.land.Get(id + 4);
        TitleText.text = DescFormat.GetDesc(landCsv.res_name);
        IconImage.sprite = LoadSprite.GetMapElement(string.Empty + landCsv.res_id);
        if (StoneIsAction())
        {
            DescText.text = DescFormat.GetWorldStockDesc(968); //将定石嵌入石台底部卡槽
        }
        else
        {
            DescText.text = DescFormat.GetWorldStockDesc(967); //激活后，可使用该石台进行星际移动
        }
        // Desk n sits at place ID -25 - n, e.g. desk 2 at -27.
        if (hero.MoveState.StartPlaceID == -25 - StoneID)
        {
            if (StoneIsAction())
            {
                TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1033); //升级石台I
            }
            else
            {
                TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(280); //激活石台
            }
        }
        else
        {
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167); ; //前往
        }
    }
    /// <summary>
    /// 判断石台是否已经激活
    /// </summary>
    bool StoneIsAction()
    {
        if (StoneID == 1)
        {
            return ThisExplorationSchedule.IsActivateStoneDesk_1;
        }
        else if (StoneID == 2)
        {
            return ThisExplorationSchedule.IsActivateStoneDesk_2;
        }
        else if (StoneID == 3)
        {
            return ThisExplorationSchedule.IsActivateStoneDesk_3;
        }
        // IDs outside 1 to 3 count as not activated.
        return false;
    }
    /// <summary>
    /// 激活石台
    /// </summary>
    void ActionStone()
    {
        // IDs outside 1 to 3 change no flag.
        if (StoneID == 1)
        {
            ThisExplorationSchedule.IsActivateStoneDesk_1 = true;
        }
        else if (StoneID == 2)
        {
            ThisExplorationSchedule.IsActivateStoneDesk_2 = true;
        }
        else if (StoneID == 3)
        {
            ThisExplorationSchedule.IsActivateStoneDesk_3 = true;
        }
    }
    /// <summary>
    /// 确认激活
    /// </summary>
    void OnClickTrueBtn()
    {
        if (hero.MoveState.StartPlaceID != -25-StoneID)
        {
            Hero.SetMoveDestination(-25 - StoneID);
            LoadPanel.ClosePanel(gameObject);
        }
        else if (StoneIsAction())
        {
            LoadPanel.ClosePanel(gameObject);
            TalkingDataMoudle.GameEventMonitor("石台激活_完成");
            TalkingDataMoudle.GameEventMonitor("神秘老者_开启");
        }
        else 
        {
            // The flag is set before the item is removed; Init then refreshes the texts to the
            // activated state.
            if (BackpackModule.GetPropNum(1, 10069) > 0)
            {
                ActionStone();
                BackpackModule.DeleteProp(1, 10069, 1);
                Init(StoneID);
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(977)); //定石数量不足
            }
        }
    }
    /// <summary>
    /// 关闭
    /// </summary>
    void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    void Update()
    {

    }

}
