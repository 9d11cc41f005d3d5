/*
 * Shows the start-of-game panel in two modes chosen by Init's type, both built from place_activity
 * row 1. Type 0 invites the player to launch from the Vivo game center, and its confirm button
 * jumps there until the reward is claimed today. Any other type grants the row's drops once per
 * day when confirmed and records the day in GameSystem. For type 0, Update watches whether the
 * game-center flag turns true after Init, then swaps this panel for a hint panel. InitReward fills
 * and spreads the reward slots from the row's parallel drop arrays.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏启动面板，显示游戏启动的时候奖励面板或者联运邀请面板
/// </summary>
public class StartGameRewardPanel : MonoBehaviour
{
    #region 成员变量
    Text TitleText;
    Text DescText;
    Text Desc2Text;
    Button TrueBtn;
    Button RetBtn;

    GameSystem GSystem;

    CSV.place_activity place_Activity;

    /// <summary>
    /// Mode from Init: 0 is the game-center invite, any other value is the reward claim.
    /// </summary>
    int InitoType;

    /// <summary>
    /// Stays 0 unless the game-center flag was already true at Init. While it is 0 in type 0,
    /// Update keeps polling that flag.
    /// </summary>
    int IntoState;
    #endregion

    #region 系统函数
    private void Awake()
    {
        ms_me = this;
        GSystem = PlayerData.Me.GetGSystem();
        place_Activity = CSV.place_activity.Get(1);

        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        Desc2Text = transform.Find("Desc2").GetComponent<Text>();

        TrueBtn = transform.Find("True").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
    }

    // Use this for initialization
    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickTrue);
        RetBtn.onClick.AddListener(OnClickFalse);

        // While a guide panel exists, this panel takes the sibling index of the Canvas guide
        // panel, which changes its draw order relative to the guide.
        if (GuidePanel.Me != null)
        {
            transform.SetSiblingIndex(GameObject.Find("Canvas/GuidePanel").transform.GetSiblingIndex());
        }
    }
    #endregion

    #region 公有函数
    public void Init(int type)
    {
        InitoType = type;
        // type indexes the title array directly, so it must be in that array's range.
        TitleText.text = DescFormat.GetDesc(place_Activity.title[type]);
        if (type == 0)
        {
            if (GSystem.IsStartFromGameCenter)
            {
                IntoState = 1;
            }
            DescText.text = DescFormat.GetDesc(place_Activity.desc2) + "\n<color=#ab0e0e>" + DescFormat.GetDesc(place_Activity.desc3) + "</color>";
            Desc2Text.text = DescFormat.GetDesc(place_Activity.desc1);
            // A claim made today shows a claimed hint and a different button text. Otherwise the
            // hint is cleared.
            if (PlayerData.Me.GetGSystem().GetStartRewardTime == TimeFormat.GetNowDay())
            {
                transform.Find("Reward/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1379);
                TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1378);
            }
            else
            {
                transform.Find("Reward/Hint").GetComponent<Text>().text = string.Empty;
                TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
            }
        }
        else
        {
            DescText.text = DescFormat.GetDesc(place_Activity.desc4) + "\n" + DescFormat.GetDesc(place_Activity.desc2);
            Desc2Text.text = string.Empty;
            transform.Find("Reward/Hint").GetComponent<Text>().text = string.Empty;
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(444);
        }
        InitReward();
    }

    /// <summary>
    /// 根据奖励数量添加奖励
    /// </summary>
    private void InitReward()
    {
        Transform RewardTrans = transform.Find("Reward");
        // Slots are 110 apart and centred on 0. With three drops startX is -110, giving -110, 0
        // and 110.
        int startX = -55 * (place_Activity.drop_type.Length - 1);

        // Reward children are named 0, 1, 2 and so on, so each drop index needs a matching child.
        for(int i = 0; i<place_Activity.drop_type.Length; i++)
        {
            int itemType = place_Activity.drop_type[i];
            int itemId = place_Activity.drop_id[i]; 
            int AddNum = place_Activity.drop_quantity[i];
            Sprite itemSprite = LoadSprite.GetMaterialSprite(itemType, itemId);
            RewardTrans.Find(i + "/Image").GetComponent<Image>().sprite = itemSprite;
            RewardTrans.Find(i + "/Image/Text").GetComponent<Text>().text = string.Empty + AddNum;
            RewardTrans.Find(i + "/Text").GetComponent<Text>().text = string.Empty + PropModule.GetPropName(itemType, itemId);

            //设置位置
            RewardTrans.Find(string.Empty + i).localPosition = new Vector3(startX + 110 * i, RewardTrans.Find(string.Empty + i).localPosition.y);
        }
    }
    #endregion

    #region 私有函数
    /// <summary>
    /// 确定按钮
    /// </summary>
    private void OnClickTrue()
    {
        if (InitoType == 0)
        {
            // Jumps out only when the game was not launched from the game center and nothing was
            // claimed today. If either condition fails, the panel just closes.
            if (!GSystem.IsStartFromGameCenter && GSystem.GetStartRewardTime != TimeFormat.GetNowDay())
            {
                Android_Vivo.Me.JumpToVivoGameCenter();
            }
            else
            {
                LoadPanel.ClosePanel(name);
            }
        }
        else
        {
            // The day check limits the grant to once per day. Confirming again on the same day
            // only closes the panel.
            if (PlayerData.Me.GetGSystem().GetStartRewardTime != TimeFormat.GetNowDay())
            {
                for (int i = 0; i < place_Activity.drop_type.Length; i++)
                {
                    int itemType = place_Activity.drop_type[i];
                    int itemId = place_Activity.drop_id[i];
                    int AddNum = place_Activity.drop_quantity[i];

                    //提示获得
                    if (itemType != 203)
                        GameHintPanel.Me.InitSuspension(PropModule.GetPropName(itemType, itemId) + "*" + AddNum);

                    // Every drop is added, including type 203, which alone skips the floating hint
                    // above.
                    DropModule.AddDropProp(itemType, itemId, AddNum);
                }
                // Recorded after the loop, so the whole set counts as today's claim.
                PlayerData.Me.GetGSystem().GetStartRewardTime = TimeFormat.GetNowDay();
            }
            LoadPanel.ClosePanel(name);
        }
    }

    /// <summary>
    /// 返回
    /// </summary>
    private void OnClickFalse()
    {
        LoadPanel.ClosePanel(name);
    }

    public void OnClickRewardItem(GameObject btn)
    {
        // The clicked slot's name is its drop index, as laid out by InitReward.
        int i = int.Parse(btn.name);
        int itemType = place_Activity.drop_type[i];
        int itemId = place_Activity.drop_id[i];
        int AddNum = place_Activity.drop_quantity[i];
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(itemType, itemId, AddNum, false, null, null, false);
    }
    #endregion

    #region 单例模式
    public static StartGameRewardPanel Me
    {
        get { return ms_me; }
    }
    private static StartGameRewardPanel ms_me;
    #endregion
    void Update()
    {
        if (InitoType == 0)
        {
            // IntoState 0 means the flag was false at Init, and once it turns true the hint
            // replaces this panel. Type 0 is also the field's default, so this check runs before
            // Init too.
            if (IntoState == 0)
            {
                if (GSystem.IsStartFromGameCenter) 
                {
                    LoadPanel.AddPanel("ShowHintInfoPanel");
                    ShowHintInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(689), DescFormat.GetWorldStockDesc(1380), true);
                    LoadPanel.ClosePanel(name);
                }
            }
        }
    }
}
