/*
 * Shows a scrollable spectrum image kept in step with two sliders, plus a help overlay and a
 * decode action. Decoding requires at least one of a specific backpack prop. It reveals the
 * MapDecode overlay and swaps the image for the picture of the current spectrum entry, found
 * through its TabID. Once the overlay is visible, later presses only show a hint.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpectrumPanel : MonoBehaviour
{
    Transform HelpHintUITrnas;
    Transform SpectrumImageTrans;
    Transform DecodeTrans;

    Button RetBtn;
    Button DecodeBtn;
    Button HelpBtn;

    ExplorationSchedule ThisExplorationSchedule;

    Slider TopToBottomSlider;
    Slider LeftToRightSlider;
    ScrollRect MapscrollRect;

    void Start()
    {
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();

        // Spectrum info is initialised before any handler reads spectrumInfo.TabID.
        Chapter2SystemModule.InitSpectrumInfo();

        HelpHintUITrnas = transform.Find("HelpHintUI");
        MapscrollRect = transform.Find("Scroll View").GetComponent<ScrollRect>();
        SpectrumImageTrans = transform.Find("Scroll View/Viewport/Content/Image");
        DecodeTrans = transform.Find("MapDecode");
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        DecodeBtn = transform.Find("DecodeBtn").GetComponent<Button>();
        HelpBtn = transform.Find("HelpBtn").GetComponent<Button>();
        TopToBottomSlider = transform.Find("TopToBottom").GetComponent<Slider>();
        LeftToRightSlider = transform.Find("LeftToRight").GetComponent<Slider>();

        HelpHintUITrnas.gameObject.SetActive(false);
        DecodeTrans.gameObject.SetActive(false);
        SpectrumImageTrans.GetComponent<Image>().sprite = LoadSprite.GetMoire(101);
        SpectrumImageTrans.GetComponent<Image>().SetNativeSize();
        DecodeTrans.GetComponent<Image>().SetNativeSize();
        DecodeBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(899);
        HelpBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(402);
        transform.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1052);
        RetBtn.onClick.AddListener(OnClose);
        DecodeBtn.onClick.AddListener(OnClickDecodeBtn);
        HelpBtn.onClick.AddListener(OnClickHelpBtn);

        InitMapPosition();
    }

    void InitMapPosition()
    {
        // Both sliders and the view start centred at 0.5.
        TopToBottomSlider.value = 0.5f;
        LeftToRightSlider.value = 0.5f;
        MapscrollRect.verticalNormalizedPosition = 0.5f;
        MapscrollRect.horizontalNormalizedPosition = 0.5f;
    }

    void InitHelpUI()
    {
        HelpHintUITrnas.gameObject.SetActive(true);
        HelpHintUITrnas.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(402);
        HelpHintUITrnas.Find("Desc").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(891) + "\n" + DescFormat.GetWorldStockDesc(892) + "\n" + DescFormat.GetWorldStockDesc(893);
        HelpHintUITrnas.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    public void OnCloseHelpUI()
    {
        HelpHintUITrnas.gameObject.SetActive(false);
    }

    //点击译码
    void OnClickDecodeBtn()
    {
        // Both a missing prop and an already shown overlay produce a hint instead of decoding.
        if (BackpackModule.GetPropNum(1,10068) > 0)
        {
            if (!DecodeTrans.gameObject.activeSelf)
            {
                DecodeTrans.gameObject.SetActive(true);
                SpectrumImageTrans.GetComponent<Image>().sprite = LoadSprite.GetMoire(CSV.moire_def.Get(ThisExplorationSchedule.spectrumInfo.TabID).picture_res_id);
                SpectrumImageTrans.GetComponent<Image>().SetNativeSize();
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1054));
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(981));
        }
    }

    //点击帮助
    void OnClickHelpBtn()
    {
        InitHelpUI();
    }

    //移动滑条
    public void TopToBottonSliderChange()
    {
        // The vertical slider is inverted because a ScrollRect's vertical position is 1 at the
        // top; a slider at 0.2 places the view at 0.8, near the top.
        MapscrollRect.verticalNormalizedPosition = 1f - TopToBottomSlider.value;
    }

    //移动滑条
    public void LeftToRightSliderChange()
    {
        MapscrollRect.horizontalNormalizedPosition = LeftToRightSlider.value;
    }

    //移动地图
    public void ScrollRectChange()
    {
        // Mirrors the view back into the sliders with the same inversion, so both stay consistent
        // when the map is dragged.
        TopToBottomSlider.value = 1 - MapscrollRect.verticalNormalizedPosition;
        LeftToRightSlider.value = MapscrollRect.horizontalNormalizedPosition;
    }

    //点击管理事件返回
    void OnClose()
    {
        LoadPanel.ClosePanel(this.gameObject);
    }

    void Update()
    {

    }
}
