/*
 * Shows a riddle's name, a hint line and its picture sized to the sprite, and both buttons only
 * close the panel by name. Me exposes the last awakened instance so callers can run Init after
 * opening it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SolvingPuzzlesInfoPanel : MonoBehaviour
{
    static SolvingPuzzlesInfoPanel ms_me;

    Text TitleText;
    Text DescText;
    Text HintText;
    Image DebrisIcon;

    Button TrueBtn;
    Button RetBtn;

    public static SolvingPuzzlesInfoPanel Me
    {
        get { return ms_me; }
    }

    void Awake()
    {
        ms_me = this;

        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        HintText = transform.Find("Hint").GetComponent<Text>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        DebrisIcon = transform.Find("Icon").GetComponent<Image>();
    }

    void Start()
    {
        // The confirm and return buttons share the same close handler.
        TrueBtn.onClick.AddListener(OnClickClose);
        RetBtn.onClick.AddListener(OnClickClose);
    }

    //初始化
    public void Init(int propID)
    {
        // propID serves both as the riddle_def key and as the picture id; SetNativeSize resizes
        // the icon to the loaded sprite.
        CSV.riddle_def info = CSV.riddle_def.Get(propID);
        TitleText.text = DescFormat.GetDesc(info.riddle_name);
        HintText.text = DescFormat.GetWorldStockDesc(252);
        DebrisIcon.sprite = LoadSprite.GetRiddlePic(propID);
        DebrisIcon.SetNativeSize();
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    //点击关闭
    void OnClickClose()
    {
        LoadPanel.ClosePanel(this.name);
    }

    void Update()
    { 

    }
}
