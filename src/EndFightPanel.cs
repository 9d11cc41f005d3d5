/*
 * Runs a confirmation dialog that pauses the game while it is open. Start sets the time scale to 0
 * and wires both buttons, and each button restores the time scale to 1 before closing. Init picks
 * the message from the event type. Confirming also notifies an open FightEventPanel and closes the
 * event panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndFightPanel : MonoBehaviour
{
    private static EndFightPanel ms_me;

    Text TitleText;
    Text DescText;
    Button TrueBtn;
    Button CancelBtn;

    public static EndFightPanel Me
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
        CancelBtn = transform.Find("Cancel").GetComponent<Button>();
    }

    // Use this for initialization
    void Start()
    {
        Time.timeScale = 0;

        TrueBtn.onClick.AddListener(OnClickTrueBtn);
        CancelBtn.onClick.AddListener(OnClickCancelBtn);
    }

    /// <summary>
    /// An EventID of 0, or an id with no row, falls back to type 1. Types outside 1 to 5 leave the
    /// description text unchanged.
    /// </summary>
    public void Init(int EventID)
    {
        int EventType = 1;
        if (EventID != 0)
        {
            CSV.instance_event_def EventInfo = CSV.instance_event_def.Get(EventID);
            if (EventInfo != null)
            {
                EventType = EventInfo.event_type;
            }
        }

        if (EventType == 1)
        {
            DescText.text = DescFormat.GetWorldStockDesc(173);
        }
        else if (EventType == 2)
        {
            DescText.text = DescFormat.GetWorldStockDesc(174);
        }
        else if (EventType == 3)
        {
            DescText.text = DescFormat.GetWorldStockDesc(175);
        }
        else if (EventType == 4)
        {
            DescText.text = DescFormat.GetWorldStockDesc(176);
        }
        else if (EventType == 5)
        {
            DescText.text = DescFormat.GetWorldStockDesc(177);
        }

        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        CancelBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    void OnClickTrueBtn()
    {
        // Restores time first. The fight panel is notified while it still exists, and only then
        // are the event panels and this dialog closed.
        Time.timeScale = 1;
        if (FightEventPanel.Me != null)
        {
            FightEventPanel.Me.RunawayEventMonitor();
        }
        LoadPanel.ClosePanel("FightEventPanel");
        LoadPanel.ClosePanel("OtherEventPanel");
        LoadPanel.ClosePanel(this.name);
    }

    void OnClickCancelBtn()
    {
        Time.timeScale = 1;
        LoadPanel.ClosePanel(this.name);
    }
}
