/*
 * A message box. Awake caches the widgets and sets Me, so Init can fill the title and description
 * and choose whether Ret shows even before Start wires the buttons. Both Button and Ret simply
 * close the panel by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class KillBossHintInfoPanel : MonoBehaviour
{
    private static KillBossHintInfoPanel ms_me;
    public static KillBossHintInfoPanel Me
    {
        get { return ms_me; }
    }

    Text TitleText;
    Text DescText;
    Button TrueBtn;
    Button RetBtn;

    void Awake()
    {
        ms_me = this;

        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
    }
    void Start()
    {
        TrueBtn.onClick.AddListener(OnClickTrue);
        RetBtn.onClick.AddListener(OnClickFalse);
    }
    public void Init(string title, string desc, bool IsHaveRet = true)
    {
        // A null title clears the text and hides the Line separator, while an empty string keeps
        // the separator visible.
        if (title == null)
        {
            TitleText.text = string.Empty;
            transform.Find("Line").gameObject.SetActive(false);
        }
        else
        {
            TitleText.text = title;
        }
        

        DescText.text = desc;
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);

        if(IsHaveRet)
        {
            RetBtn.gameObject.SetActive(true);
        }
        else
        {
            RetBtn.gameObject.SetActive(false);
        }
    }
    void OnClickTrue()
    {
        LoadPanel.ClosePanel(name);
    }
    void OnClickFalse()
    {
        LoadPanel.ClosePanel(name);
    }

    /// <summary>
    /// Opens EvaluatePanel only when AchievementPanel is open, its tips ID is 1 and task tips 1
    /// reports reward progress; otherwise it does nothing.
    /// </summary>
    void ShowEvaluatePanel()
    {
        if (LoadPanel.PanelIsActive("AchievementPanel") && AchievementPanel.Me.GetTipsID() == 1
            && TaskbarModule.TaskTipsGetRewardProgress(1) )
        {
            LoadPanel.AddPanel("EvaluatePanel");
        }
    }
}
