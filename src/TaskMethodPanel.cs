/*
 * Shows a help dialog for one task: Init fills the title and the tips text from the
 * achievement_role_function row for TaskID, and the confirm button closes the dialog.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class TaskMethodPanel : MonoBehaviour {

    private static TaskMethodPanel ms_me;
    private Text TitleText;
    private Text DescText;
    private Button TrueBtn;

    public static TaskMethodPanel Me
    {
        get
        {
            return ms_me;
        }
    }

    void Awake()
    {
        ms_me = this;

        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
    }

    void Start()
    {
        TrueBtn.onClick.AddListener(OnClose);
    }

    public void Init(int TaskID)
    {
        TitleText.text = DescFormat.GetWorldStockDesc(1082);
        DescText.text = DescFormat.GetDesc(CSV.achievement_role_function.Get(TaskID).tips);

        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    private void OnClose()
    {
        // Closes by passing the GameObject itself, where the other panels pass their name.
        LoadPanel.ClosePanel(gameObject);
    }

    void Update()
    {

    }
}
