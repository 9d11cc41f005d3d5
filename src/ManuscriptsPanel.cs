/*
 * Holds a single static instance set in Awake, shows a text passed to Init, and closes its own
 * GameObject when the confirm button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManuscriptsPanel : MonoBehaviour {
    private static ManuscriptsPanel me;
    public static ManuscriptsPanel Me
    {
        get { return me; }
    }
    private Text DescText;
    private Button TrueBtn;
    private Button RetBtn;

    private void Awake()
    {
        me = this;
        DescText = transform.Find("Desc").GetComponent<Text>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
    }

	// Use this for initialization
	void Start () {
        TrueBtn.onClick.AddListener(OnClose);
	}
	
	public void Init(string desc)
    {
        // Spaces become non-breaking spaces so that Unity's Text does not wrap lines at them. Null
        // or space-free text is assigned unchanged.
        if (desc != null && desc.Contains(" "))
            desc = desc.Replace(" ", "\u00A0");
        DescText.text = desc;
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    void OnClose()
    {
        LoadPanel.ClosePanel(this.gameObject);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
