/*
 * A confirm dialog whose three buttons all jump the map and then close the panel. True calls
 * MapJump(101), while False and Ret both call MapJump(1000), so dismissing the dialog still
 * triggers a jump. Awake caches the child widgets and sets Me. Start wires the buttons and fills
 * every text, so the panel needs no Init call.
 */
using UnityEngine;
using UnityEngine.UI;

public class JumpHomeInvasionHintPanel : MonoBehaviour
{

    private static JumpHomeInvasionHintPanel ms_me;
    public static JumpHomeInvasionHintPanel Me
    {
        get { return ms_me; }
    }

    Text TitleText;
    Text DescText;
    Button TrueBtn;
    Button RetBtn;
    Button FalseBtn;

    void Awake()
    {
        ms_me = this;
        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
        FalseBtn = transform.Find("False").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
    }
    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickTrue);
        FalseBtn.onClick.AddListener(OnClickFalse);
        RetBtn.onClick.AddListener(OnClickFalse);

        TitleText.text = DescFormat.GetWorldStockDesc(689);
        DescText.text = DescFormat.GetWorldStockDesc(1369);
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        FalseBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }
    void OnClickTrue()
    {
        MapJumpModule.MapJump(101);
        LoadPanel.ClosePanel(name);
    }
    void OnClickFalse()
    {
        MapJumpModule.MapJump(1000);
        LoadPanel.ClosePanel(name);
    }
}
