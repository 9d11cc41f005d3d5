/*
 * Shows the info panel for one spectrum stone and routes its confirm button by where the hero
 * stands and which stones are open. Index 0 leads to SpectrumPanel. An index n above 0 is stone n,
 * whose open flag is StoneOpneList[n - 1] and whose place ID is -15 - n. Awake must run before
 * Init, because Init reads the schedule, hero and widgets that Awake caches. Callers add the
 * panel, then call Me.Init.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 光谱方位石设置面板
/// </summary>
public class SpectrumStoneInfoPanel : MonoBehaviour
{
    #region 成员变量
    Text TitleText;
    Text DescText;
    Image IconImage;

    Button RetBtn;
    Button TrueBtn;

    int StoneIndex;
    ExplorationSchedule ThisExplorationSchedule;
    HeroInfo hero;
    #endregion

    #region 系统函数
    private void Awake()
    {
        // Other panels reach this instance through Me right after adding it, so it is set before
        // anything else.
        me = this;

        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        hero = PlayerData.Me.GetHero();
        Chapter2SystemModule.InitSpectrumInfo();

        IconImage = transform.Find("Icon").GetComponent<Image>();
        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();

        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
    }

    // Use this for initialization
    void Start()
    {
        RetBtn.onClick.AddListener(OnClose);
        TrueBtn.onClick.AddListener(OnClickTrueBtn);
    }
    #endregion

    #region 公有函数
    public void Init(int Index)
    {
        StoneIndex = Index;
        // The moire_def row for the current spectrum holds the icon and name arrays, indexed
        // directly by StoneIndex, while the open list is offset by one.
        CSV.moire_def _MoireDef = CSV.moire_def.Get(ThisExplorationSchedule.spectrumInfo.TabID);

        if (StoneIndex > 0)
        {
            TitleText.text = DescFormat.GetWorldStockDesc(888);
            if (!ThisExplorationSchedule.spectrumInfo.StoneOpneList[StoneIndex - 1])
                DescText.text = DescFormat.GetWorldStockDesc(890);
            else
                DescText.text = DescFormat.GetWorldStockDesc(896);
        }
        else
        {
            TitleText.text = DescFormat.GetWorldStockDesc(887);
            DescText.text = DescFormat.GetWorldStockDesc(889);
        }
        IconImage.sprite = LoadSprite.GetMapElement(string.Empty + _MoireDef.riddle_res_id[StoneIndex]);
        // Replaces the title chosen above with the row's name for this index.
        TitleText.text = DescFormat.GetDesc(_MoireDef.riddle_res_name[StoneIndex]);

        //改变跳转按钮的文字
        if (hero.MoveState.StartPlaceID != -15 - StoneIndex)
        {
            // Hero is elsewhere, so the button offers travel. Place IDs count down from -15, so
            // stone 2 is -17.
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
        }
        else
        {
            // At the spot, index 0 or a closed stone gets text 898 and an opened stone gets 111,
            // matching the branches of OnClickTrueBtn.
            if (StoneIndex == 0 || (StoneIndex > 0 && ThisExplorationSchedule.spectrumInfo.StoneOpneList[StoneIndex - 1] == false))
            {
                TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(898);
            }
            else
            {
                TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
            }
        }
    }
    #endregion

    #region 私有函数
    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    private void OnClickTrueBtn()
    {
        // Not yet at this index's place: close and send the hero to -15 - StoneIndex.
        if (hero.MoveState.StartPlaceID != -15 - StoneIndex)
        {
            LoadPanel.ClosePanel(name);
            Hero.SetMoveDestination(-15 - StoneIndex);
        }
        else if (StoneIndex > 0)
        {
            // Closed stone: hand its index to the placement panel, which reads its cost at index -
            // 1 and so needs 1 or more.
            if (ThisExplorationSchedule.spectrumInfo.StoneOpneList[StoneIndex - 1] == false)
            {
                LoadPanel.AddPanel("SpectrumStonePanel");
                SpectrumStonePanel.Me.Init(StoneIndex);
            }
            else
            {
                // An opened stone with every flag true opens the finish panel and logs two
                // analytics events. If some stone is still closed, the button only closes this
                // panel.
                if (!ThisExplorationSchedule.spectrumInfo.StoneOpneList.Contains(false))
                {
                    LoadPanel.AddPanel("SpectrumFinishPanel");

                    //TAPT埋点监测_光谱破译
                    TalkingDataMoudle.GameEventMonitor("光谱解密完成");

                    //TAPT埋点监测_击败巨型蜥蜴人_开启
                    TalkingDataMoudle.GameEventMonitor("击败巨型蜥蜴人_开启");
                }
            }
        }
        else
        {
            LoadPanel.AddPanel("SpectrumPanel");
        }

        // Reached on every path, so the panel closes after any confirm click.
        LoadPanel.ClosePanel(gameObject);
    }
    #endregion

    #region 单例模式
    public static SpectrumStoneInfoPanel Me
    {
        get { return me; }
    }
    static SpectrumStoneInfoPanel me;
    #endregion
} 
