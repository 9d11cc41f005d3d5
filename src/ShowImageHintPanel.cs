/*
 * A singleton panel that shows an icon and a description with one confirm button that closes it.
 * Awake caches the children, Start wires the button, and Init fills in the content.
 */
using DB;
using UnityEngine;
using UnityEngine.UI;

public class ShowImageHintPanel : MonoBehaviour
{
    static ShowImageHintPanel me;
    public static ShowImageHintPanel Me
    {
        get { return me; }
    }

    Text DescText;
    Image Icon;
    Button RetBtn, TrueBtn;

    void Awake()
    {
        me = this;

        DescText = transform.Find("Desc").GetComponent<Text>();
        Icon = transform.Find("Icon").GetComponent<Image>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
    }

    void Start()
    {
        TrueBtn.onClick.AddListener(OnClose);
    }

    public void Init(Sprite IconImage, string Desc)
    {
        DescText.text = Desc;
        Icon.sprite = IconImage;
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    void OnClose()
    {
        // Passes the GameObject itself to LoadPanel, not its name.
        LoadPanel.ClosePanel(gameObject);
    }
    void Update()
    {
    }
}
