/*
 * Shows a logout notice and quits the application when its button is pressed. Awake stores the
 * instance as Me and finds the text and button, so Init can be called right after the panel is
 * created.
 */
using Assets.Scripts.NetServices;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

public class LogOutHintPanel : MonoBehaviour {
    private static LogOutHintPanel ms_me;
    public static LogOutHintPanel Me { get { return ms_me; } }

    private Text DescText;
    private Button TrueBtn;

    void Awake()
    {
        ms_me = this;
        DescText = transform.Find("Desc").GetComponent<Text>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
    }
    void Start()
    {
        TrueBtn.onClick.AddListener(OnClose);
    }

    /// <summary>
    /// Both branches set the same description entry, so the type value does not change the text;
    /// Init also sets the button label.
    /// </summary>
    public void Init(int type)
    {
        if (type == 1)
        {
            DescText.text = DescFormat.GetWorldStockDesc(1236);
        }
        else
        {
            DescText.text = DescFormat.GetWorldStockDesc(1236);
        }
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }
    void OnClose()
    {
        Application.Quit();
        LoadPanel.ClosePanel(name);
    }

    void Update() {
       

    }
}
