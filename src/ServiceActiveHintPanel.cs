/*
 * A one-button message panel. Other code adds it, then calls Init through the static Me to set the
 * message and the button label, and the button closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;
using CSV;

public class ServiceActiveHintPanel : MonoBehaviour
{
    static ServiceActiveHintPanel ms_me;
    public static ServiceActiveHintPanel Me
    {
        get
        {
            return ms_me;
        }
    }

    Text DescText;
    Button TrueBtn;
    /// <summary>
    /// Awake sets Me and caches DescText, so Init works even before Start has run.
    /// </summary>
    void Awake()
    {
        ms_me = this;
        DescText = transform.Find("Desc").GetComponent<Text>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
    }

    void Start()
    {
        //UI
        TrueBtn.onClick.AddListener(onClose);
    }

    public void Init(string desc)
    {
        DescText.text = desc;
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    void onClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    void Update()
    {

    }
}
