/*
 * Share prompt. Init fills the texts and adds one of two hints depending on whether the current
 * week index is past the week stored in GetShareTime on the exploration schedule. SharePetPanel
 * and ShareRewardPanel compare against the same value. The confirm button opens an external page
 * and, half a second later, opens the reward panel while this panel stays open.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;

public class SharePanel : MonoBehaviour
{
    private static SharePanel ms_me;
    private Text TitleText;
    private Text DescText;
    private Text HintText;
    private Button TrueBtn;
    private Button RetBtn;
    private bool IsClickTrue;
    public static SharePanel Me
    {
        get { return ms_me; }
    }
    private void Awake()
    {
        ms_me = this;
        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        HintText = transform.Find("Hint").GetComponent<Text>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
    }
	// Use this for initialization
	void Start ()
    {
        TrueBtn.onClick.AddListener(OnClickTrue);
        RetBtn.onClick.AddListener(OnClickFalse);
        Init();
    }
    private void Init()
    {
        TitleText.text = DescFormat.GetWorldStockDesc(699);
        
        DescText.text = DescFormat.GetWorldStockDesc(700);
        // Text from the table marks line breaks as "<br>", which the UI Text does not treat as
        // one, so it is replaced with a newline.
        if(DescText.text.Contains("<br>"))
        {
            DescText.text = DescText.text.Replace("<br>", "\n");
        }
        
        HintText.text = DescFormat.GetWorldStockDesc(701);

        DateTime dtTime = TimeFormat.GetBeijingTime();
        DateTime dt1970 = new DateTime(1970, 1, 1);
        TimeSpan toNow = new TimeSpan(dtTime.Ticks - dt1970.Ticks);
        // Whole weeks (604800 seconds) since 1970-01-01 on the Beijing-time clock. Example:
        // 20,000,000 seconds gives 33. The stored value must parse as an int.
        int templateSecond = (int)(toNow.TotalSeconds / 604800);
        if (templateSecond > int.Parse(PlayerData.Me.GetexplorationSchedule().GetShareTime))
        {
            HintText.text += DescFormat.GetWorldStockDesc(703);
        }
        else
        {
            HintText.text += DescFormat.GetWorldStockDesc(702);
        }
       
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
    }
    private void OnClickTrue()
    {
        Application.OpenURL("https://apps.apple.com/cn/app/idAPP_STORE_ID");
        // The flag stops repeated clicks within the half second from queuing more than one reward
        // panel.
        if (!IsClickTrue)
        {
            IsClickTrue = true;
            StartCoroutine(WaitShowReward());
        }
    }
    private IEnumerator WaitShowReward()
    {
        // WaitForSeconds uses scaled time, so a time scale of zero would delay the reward panel
        // indefinitely.
        yield return new WaitForSeconds(0.5f);
        LoadPanel.AddPanel("ShareRewardPanel");
        IsClickTrue = false;
    }
    private void OnClickFalse()
    {
        LoadPanel.ClosePanel(name);
    }
}
