/*
 * Confirmation panel for an event that skips rounds. Awake registers the instance as Me and finds
 * its widgets, so a caller can reach the panel through Me once it is loaded. Init(index) must then
 * be called to bind the event at that index and show the possible range of rounds. Confirming
 * rolls how many rounds pass, records them, closes the panel and deletes the event.
 */
using UnityEngine;
using UnityEngine.UI;

public class LostLandPassPanel : MonoBehaviour {
    Text TitleText;
    Text DescText;
    Button RetBtn;
    Button TrueBtn;
    CSV.lostland_event_def lostland_Event_Def;

    // Use this for initialization
    static LostLandPassPanel ms_me;

    public static LostLandPassPanel Me
    {
        get { return ms_me; }
    }

    void Awake() {
        ms_me = this;
        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
    }
	void Start () {
        RetBtn.onClick.AddListener(OnClose);
        TrueBtn.onClick.AddListener(OnClickTrueBtn);
	}

    private LostLandInfo ThisLostLandInfo;
    private int EventIndex;
    private EventInfo eventInfo;

    public void Init(int index)
    {
        ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        EventIndex = index;
        eventInfo = ThisLostLandInfo.EventList[index];
        lostland_Event_Def = CSV.lostland_event_def.Get(eventInfo.ID);
        TitleText.text = DescFormat.GetWorldStockDesc(1158);
        // The range text puts the last entry of event_paras2 before the first one.
        DescText.text = string.Format(DescFormat.GetWorldStockDesc(1159), lostland_Event_Def.event_paras2[lostland_Event_Def.event_paras2.Length - 1] + "~" + lostland_Event_Def.event_paras2[0]);
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    }

    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    private void OnClickTrueBtn()
    {
        int passRounds = 0;
        // Each event_paras1 entry is a chance out of 10000, rolled separately in order, and the
        // first success picks the matching event_paras2 entry; for example {3000, 5000} gives 30%,
        // then 50% of the remaining 70%, and if no roll succeeds no rounds pass.
        for (int i = 0; i < lostland_Event_Def.event_paras1.Length; i++)
        {
            if (Random.Range(0, 10000) < lostland_Event_Def.event_paras1[i])
            {
                passRounds = (int)lostland_Event_Def.event_paras2[i];
                break;
            }
        }
        LostLandModule.UpdateRoundNoExpends(passRounds);
        ThisLostLandInfo.PassRoundTimes += passRounds;
        LoadPanel.ClosePanel(gameObject);
        // EventIndex was captured in Init; the event is deleted after the panel closes.
        LostLandModule.DeleteEvent(EventIndex);
    }

    // Update is called once per frame
    void Update () {

	}
}
