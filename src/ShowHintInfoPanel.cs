/*
 * A singleton dialog that shows a title and a message, with a confirm button and an optional
 * return button. Awake stores the static instance and caches the child Text and Button components.
 * Start makes both buttons close the panel. Callers reach the panel through Me and fill it with
 * Init.
 */
using DB;
using UnityEngine;
using UnityEngine.UI;

public class ShowHintInfoPanel : MonoBehaviour
{
    static ShowHintInfoPanel ms_me;

    public static ShowHintInfoPanel Me
    {
        get { return ms_me; }
    }

    Text TitleText;
    Text DescText;
    Button TrueBtn;
    Button RetBtn;

    void Awake()
    {
        // The reference is set in Awake, so Me only returns this panel once it has woken; a later
        // instance overwrites it.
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
        // A null title blanks the title text and hides the child named Line. An empty string is
        // not null, so it still shows Line, and the else branch does not reactivate Line.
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

        if (IsHaveRet)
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
        // Closes through LoadPanel by this GameObject's name, exactly as the return button does.
        LoadPanel.ClosePanel(name);
    }

    void OnClickFalse()
    {
        LoadPanel.ClosePanel(name);
    }

    void ShowEvaluatePanel()
    {
        // The active check comes first, so AchievementPanel.Me is read only while that panel is
        // open. EvaluatePanel is added only when the tip ID equals RewardEvaluate and
        // TaskbarModule reports progress for that reward.
        if (LoadPanel.PanelIsActive("AchievementPanel") && AchievementPanel.Me.GetTipsID() == (int)TaskRewardGetEnum.RewardEvaluate)
        {
            if (TaskbarModule.TaskTipsGetRewardProgress((int)TaskRewardGetEnum.RewardEvaluate))
            {
                LoadPanel.AddPanel("EvaluatePanel");
            }
        }
    }
}
