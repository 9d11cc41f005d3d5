/*
 * Popup for a chapter-2 building that either sends the hero there or, if the hero already stands
 * at it, opens a door panel. Init maps the building tag to a place ID as -tag-19, so tag 1 gives
 * -20 and tag 2 gives -21. If the hero's StartPlaceID already matches, Init opens CodeDoorPanel
 * for -20 or OpenDoorPanel for -21 and closes itself straight away. Otherwise the confirm label
 * changes, and OnClickTrue sets the hero's move destination to that place. Either way the popup
 * closes.
 */
using CSV;
using UnityEngine;
using UnityEngine.UI;

public class IntoLockStrengthPanel : MonoBehaviour
{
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
    /// 建筑ID
    /// </summary>
    int BuideTags;

    /// <summary>
    /// 英雄
    /// </summary>
    HeroInfo hero;

    /// <summary>
    /// 单例凭证
    /// </summary>
    static IntoLockStrengthPanel me;
    public static IntoLockStrengthPanel Me
    {
        get { return me; }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        me = this;
        hero = PlayerData.Me.GetHero();
        DescText = transform.Find("Desc").GetComponent<Text>();
        IconImage = transform.Find("Icon").GetComponent<Image>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
    }

    /// <summary>
    /// 按钮绑定监听函数
    /// </summary>
    void Start()
    {
        RetBtn.onClick.AddListener(OnClose);
        TrueBtn.onClick.AddListener(OnClickTrue);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="buideTags"></param>
    public void Init(int buideTags)
    {
        BuideTags = buideTags;
        DescText.text = DescFormat.GetWorldStockDesc(974);
        // The sprite name is built from the tag, and SetNativeSize below resizes the image to
        // whatever sprite was loaded.
        IconImage.sprite = LoadSprite.GetMapElement("Chapter2_" + BuideTags);
        transform.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc(system_chapter2_def.Get(buideTags).name);
        IconImage.SetNativeSize();

        // When the hero already stands at the building, the prompt is skipped. Only -20 and -21
        // open a panel; any other match closes without opening one.
        if (hero.MoveState.StartPlaceID == -BuideTags - 19)
        {
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);

            if (hero.MoveState.StartPlaceID == -21)
            {
                LoadPanel.AddPanel("OpenDoorPanel");
            }
            else if(hero.MoveState.StartPlaceID == -20)
            {
                LoadPanel.AddPanel("CodeDoorPanel");
            }
            LoadPanel.ClosePanel(gameObject);
        }
        else
        {
            // The label switches to text 167 when the hero still has to travel there.
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
        }
    }

    /// <summary>
    /// 返回按钮监听
    /// </summary>
    void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    /// <summary>
    /// 确定按钮监听
    /// </summary>
    void OnClickTrue()
    {
        // Checked again at click time against the hero's current StartPlaceID, not a value saved
        // in Init.
        if (hero.MoveState.StartPlaceID == -BuideTags - 19)
        {
            if (hero.MoveState.StartPlaceID == -21)
            {
                LoadPanel.AddPanel("OpenDoorPanel");
            }
            else if (hero.MoveState.StartPlaceID == -20)
            {
                LoadPanel.AddPanel("CodeDoorPanel");
            }
        }
        else
        {
            // Called on the type Hero rather than on the cached hero field; for example, tag 2
            // sets the destination to place -21.
            Hero.SetMoveDestination(-BuideTags - 19);
        }
        // Reached on both branches, so every confirm click closes the popup.
        LoadPanel.ClosePanel(gameObject);
    }

    /// <summary>
    /// 为页面继承父类预留接口
    /// </summary>
    void Update()
    {

    }
}
