/*
 * Popup shown on arriving at an island that decides in Init whether there is anything to show.
 * Place -23 maps to land type 1 and -24 to land type 2, and any other place closes the popup at
 * once. With prop 106/9 in the backpack, it closes if that land already has energy data and
 * otherwise offers to open the energy detector. Without the prop, a notice is shown only when the
 * monster crypt level is at least 30. Confirming opens EnergyDetectionPanel only in the detector
 * case and always closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class IslandArriveHintPanel : MonoBehaviour
{
    /// <summary>
    /// 描述文本
    /// </summary>
    Text DescText;

    /// <summary>
    /// 确定按钮
    /// </summary>
    Button TrueBtn;

    /// <summary>
    /// 记录是打开能量探测还是铺设桥梁相关的弹窗
    /// </summary>
    bool IsOpenEnergyDetection = false;

    /// <summary>
    /// 探索进度ui
    /// </summary>
    ExplorationSchedule ThisExplorationSchedule;

    /// <summary>
    /// 英雄
    /// </summary>
    HeroInfo hero;

    /// <summary>
    /// 游戏开始执行函数
    /// </summary>
    void Start () {
        // Widget lookup, listener binding and Init all happen in Start, so what the popup shows is
        // decided before its first Update.
        DescText = transform.Find("Desc").GetComponent<Text>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
        hero = PlayerData.Me.GetHero();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        TrueBtn.onClick.AddListener(OnClickTrueBtn);
        Init();
    }

    /// <summary>
    /// 位于岛屿时：持有探测器道具且该岛屿尚无能量数据，则弹出能量探测器的说明，点击确定打开探测器；
    /// 没有道具且密室等级不低于30，则弹出提示，确定按钮直接关闭弹窗；否则直接关闭弹窗
    /// </summary>
    void Init()
    {
        // Stays 0 for every place except -23 and -24, and 0 makes the popup close below.
        int LandType = 0;
        if(hero.MoveState.StartPlaceID == -23)
        {
            LandType = 1;
        }
        else if(hero.MoveState.StartPlaceID == -24)
        {
            LandType = 2;
        }
        if (LandType > 0)
        {
            if(BackpackModule.GetPropNum(106, 9) > 0)
            {
                // EnergyDataList is indexed by LandType 1 or 2 directly; a non-empty list for that
                // land closes the popup instead of prompting.
                if(ThisExplorationSchedule.energyDetectoinInfo.EnergyDataList[LandType].Count > 0)
                {
                    LoadPanel.ClosePanel(gameObject);
                }
                else
                {
                    // Remembered so the confirm button knows to open the detector rather than only
                    // close.
                    IsOpenEnergyDetection = true;
                    DescText.text = DescFormat.GetWorldStockDesc(1046);
                    TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1047);
                }
            }
            else
            {
                MonsterCryptInfo info = PlayerData.Me.GetMonsterCrypt();
                // At crypt level 30 or above, a text-only notice appears whose button just closes;
                // below 30 the popup closes without showing anything.
                if(info.Lv >= 30)
                {
                    DescText.text = DescFormat.GetWorldStockDesc(1045);
                    TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
                }
                else
                {
                    LoadPanel.ClosePanel(gameObject);
                }
            }
        }
        else
        {
            LoadPanel.ClosePanel(gameObject);
        }
    }

    /// <summary>
    /// 确定按钮监听函数 
    /// </summary>
    void OnClickTrueBtn()
    {
        if (IsOpenEnergyDetection)
        {
            LoadPanel.AddPanel("EnergyDetectionPanel");
        }
        LoadPanel.ClosePanel(gameObject);
    }

    /// <summary>
    /// 为页面继承父类预留接口
    /// </summary>
    void Update()
    {

    }
}
