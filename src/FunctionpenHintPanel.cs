/*
 * Shows a notice for a newly opened game function and then hands off to FunctionIconMovePanel.
 * Awake caches the widgets and publishes the instance through Me, Start wires both buttons, and
 * the opener then calls Init with the list of opened function ids. Either button closes this
 * panel, records the first id in the exploration schedule's OpenFunctionList and opens the move
 * panel with the same list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 功能图标开启；
/// </summary>
public class FunctionpenHintPanel : MonoBehaviour
{
    // 单例;
    private static FunctionpenHintPanel ms_me;
    public static FunctionpenHintPanel Me
    {
        get
        {
            return ms_me;
        }
    }

    private Text TitleText;
    private Text DescText;
    private Button TrueBtn;
    private Button RetBtn;

    private List<int> OpenFunctionID;
    /// <summary>
    /// 初始化;
    /// </summary>
    private void Awake()
    {
        ms_me = this;
        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
    }

    private void Start()
    {
        TrueBtn.onClick.AddListener(OnClickTrue);
        RetBtn.onClick.AddListener(OnClickFalse);

    }

    /// <summary>
    /// Only the first id sets the description and icon; an empty list throws at index 0, and the
    /// list object itself is kept and later passed on.
    /// </summary>
    public void Init(List<int> id)
    {
        OpenFunctionID = id;
        CSV.function_open_def OpenDef = CSV.function_open_def.Get(OpenFunctionID[0]);
        TitleText.text = DescFormat.GetWorldStockDesc(1050);// 功能开启提示;
        DescText.text = DescFormat.GetDesc(OpenDef.desc);
        transform.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetFunctionIcon(OpenFunctionID[0]);
        transform.Find("Icon").GetComponent<Image>().SetNativeSize();
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);// 确定;
    }

    private void OnClickTrue()
    {
        LoadPanel.ClosePanel(name);
        PlayerData.Me.GetexplorationSchedule().OpenFunctionList.Add(OpenFunctionID[0]);
        LoadPanel.AddPanel("FunctionIconMovePanel");
        FunctionIconMovePanel.Me.Init(OpenFunctionID);
    }

    /// <summary>
    /// Same steps as OnClickTrue, so dismissing still marks the function opened and opens the move
    /// panel.
    /// </summary>
    private void OnClickFalse()
    {
        LoadPanel.ClosePanel(name);
        PlayerData.Me.GetexplorationSchedule().OpenFunctionList.Add(OpenFunctionID[0]);
        LoadPanel.AddPanel("FunctionIconMovePanel");
        FunctionIconMovePanel.Me.Init(OpenFunctionID);
    }
}
