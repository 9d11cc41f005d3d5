/*
 * A Unity dialog that shows a given title and description and closes its own GameObject through
 * LoadPanel when its single button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LostLandHelpPanel : MonoBehaviour
{
    private Text TitleText, DescText;
    private Button TrueBtn;
    private static LostLandHelpPanel ms_me;
    public static LostLandHelpPanel Me
    {
        get { return ms_me; }
    }

    void Awake()
    {
        // Each Awake overwrites the static instance, so Me points at the most recently woken
        // panel. Init only works after Awake has cached the three child components.
        ms_me = this;
        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        TrueBtn = transform.Find("True").GetComponent<Button>();

    }
    // Use this for initialization
    void Start()
    {
        TrueBtn.onClick.AddListener(OnClose);
    }

    public void Init(string title, string desc)
    {
        TitleText.text = title;
        DescText.text = desc;
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
