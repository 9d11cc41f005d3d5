/*
 * Lets the player place cost items into a closed spectrum stone and open it. Init reads the
 * stone's cost from the moire_def row at StoneIndex - 1, so it needs an index of 1 or more, and it
 * caps placement at the backpack count. The add and delete buttons move putInNum between 0 and
 * that cap. Activation succeeds only at the exact required count: it removes the items, flags the
 * stone open and, once all flags are true, grants a drop. It then hands back to
 * SpectrumStoneInfoPanel with the same index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 光谱放置方位石面板
/// </summary>
public class SpectrumStonePanel : MonoBehaviour
{
    #region 成员变量
    Text TitleText;
    Text DescText;
    Transform MaterialTrans;

    Button RetBtn;
    Button AddBtn;
    Button DeleteBtn;

    Button ActivateBtn;

    /// <summary>
    /// Count the player has placed so far. It changes only through the add and delete buttons and
    /// is shown on the material icon.
    /// </summary>
    int putInNum;
    /// <summary>
    /// Backpack count of the cost item when Init ran, used as the upper bound for putInNum.
    /// </summary>
    int MaxNum;

    int StoneIndex;

    ExplorationSchedule ThisExplorationSchedule;
    #endregion

    #region 系统函数
    private void Awake()
    {
        me = this;

        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        Chapter2SystemModule.InitSpectrumInfo();

        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        MaterialTrans = transform.Find("Material");

        RetBtn = transform.Find("Ret").GetComponent<Button>();
        ActivateBtn = transform.Find("True").GetComponent<Button>();
        AddBtn = MaterialTrans.Find("Add").GetComponent<Button>();
        DeleteBtn = MaterialTrans.Find("Delete").GetComponent<Button>();
    }

    // Use this for initialization
    void Start()
    {
        RetBtn.onClick.AddListener(OnClose);
        AddBtn.onClick.AddListener(OnClickAdd);
        DeleteBtn.onClick.AddListener(OnClickDelete);
        ActivateBtn.onClick.AddListener(OnClickActivateBtn);
    }
    #endregion

    #region 公有函数
    public void Init(int Index)
    {
        StoneIndex = Index;
        CSV.moire_def _MoireDef = CSV.moire_def.Get(ThisExplorationSchedule.spectrumInfo.TabID);
        int itemType = _MoireDef.cost_item_type[StoneIndex - 1];
        int itemId = _MoireDef.cost_item_id[StoneIndex - 1];
        int NeedNum = _MoireDef.cost_item_quantity[StoneIndex - 1];

        // Caps placement at what the player owns. If this is below the required quantity,
        // activation can never match.
        MaxNum = BackpackModule.GetPropNum(itemType, itemId);

        TitleText.text = DescFormat.GetWorldStockDesc(888);
        DescText.text = DescFormat.GetWorldStockDesc(894) + "\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(895) + "</color>";

        transform.Find("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(288) + MaxNum;

        //放置石材界面
        MaterialTrans.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(itemType, itemId);
        // Init does not set putInNum, so this shows whatever the field holds, which is 0 on a
        // fresh component.
        MaterialTrans.Find("Image/Num").GetComponent<Text>().text = string.Empty + putInNum;

        ActivateBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(883);

    }

    
    #endregion

    #region 私有函数
    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    /// <summary>
    /// 激活方位石
    /// </summary>
    private void OnClickActivateBtn()
    {
        CSV.moire_def _MoireDef = CSV.moire_def.Get(ThisExplorationSchedule.spectrumInfo.TabID);

        // Needs the exact required quantity; placing more or fewer shows a hint and changes
        // nothing. The placed items are taken from the backpack.
        if (putInNum == _MoireDef.cost_item_quantity[StoneIndex - 1])
        {
            // Removes the placed count, which in this branch equals the required quantity.
            BackpackModule.DeleteProp(_MoireDef.cost_item_type[StoneIndex - 1], _MoireDef.cost_item_id[StoneIndex - 1], putInNum);
            ThisExplorationSchedule.spectrumInfo.StoneOpneList[StoneIndex - 1] = true;
            // When this stone was the last closed one, drop 90008 is resolved into item strings
            // and added.
            if (ThisExplorationSchedule.spectrumInfo.StoneOpneList.Contains(false) == false)
            {
                List<string> AfterDrop = DropModule.AnalysisDrop(90008);
                DropModule.AddDropProp(AfterDrop);
            }
            // The info panel is opened again for the same index and now reads this stone's flag as
            // open.
            LoadPanel.AddPanel("SpectrumStoneInfoPanel");
            SpectrumStoneInfoPanel.Me.Init(StoneIndex);

            LoadPanel.ClosePanel(gameObject);
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(902));
        }
    }


    private void OnClickAdd()
    {
        // Example: owning 3, four presses stop at 3.
        if (putInNum < MaxNum)
        {
            putInNum++;
            MaterialTrans.Find("Image/Num").GetComponent<Text>().text = string.Empty + putInNum;
        }
    }

    private void OnClickDelete()
    {
        // Keeps the count from going below 0.
        if (putInNum > 0)
        {
            putInNum--;
            MaterialTrans.Find("Image/Num").GetComponent<Text>().text = string.Empty + putInNum;
        }
    }

    /// <summary>
    /// 点击材料图片，弹出物品面板
    /// </summary>
    public void OnClickMaterial()
    {
        CSV.moire_def _MoireDef = CSV.moire_def.Get(ThisExplorationSchedule.spectrumInfo.TabID);
        LoadPanel.AddPanel("PropInfoPanel");
        // Shows the cost item, using the placed count as its quantity.
        PropInfoPanel.Me.Init(_MoireDef.cost_item_type[StoneIndex - 1], _MoireDef.cost_item_id[StoneIndex - 1], putInNum,
            false, null, null, false);
    }
    #endregion

    #region 单例模式
    public static SpectrumStonePanel Me
    {
        get { return me; }
    }
    static SpectrumStonePanel me;
    #endregion

    void Update()
    {
        
    }
}
