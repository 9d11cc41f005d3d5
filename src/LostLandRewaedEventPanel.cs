/*
 * Reward-event panel. Init(index) binds the event at that index in the player's EventList and
 * shows its name. It then lists the drop items returned by DropModule.AnalysisDrop and checks each
 * of the event's term conditions. Unmet conditions are shown in red and block the claim. The
 * confirm button then either grants the drop and deletes the event, or only closes the panel.
 * Awake registers the instance as Me, so a caller must load the panel before calling Init.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class LostLandRewaedEventPanel : MonoBehaviour {
    private Text TitleText;
    private Text DescText;
    private Text RewardTitleText;
    private int EventID;
    private CSV.lostland_event_def lostland_Event_Def;
    private Button TrueBtn;
    private Button RetBtn;
    private int EventIndex;
    private EventInfo eventInfo;
    private LostLandInfo ThisLostLandInfo;

    private static LostLandRewaedEventPanel ms_me;
    public static LostLandRewaedEventPanel Me
    {
        get { return ms_me; }
    }
    /// <summary>
    /// Set by InitCondition and read by OnClickGetReward, so it reflects the conditions as they
    /// stood when Init ran.
    /// </summary>
    private bool IsCanGetReward = false;

    void Awake()
    {
        ms_me = this;
        RewardTitleText = transform.Find("Reward/RewardTitle").GetComponent<Text>();
        TitleText = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
    }
    // Use this for initialization
	void Start () {

        TrueBtn.onClick.AddListener(OnClickGetReward);
        RetBtn.onClick.AddListener(OnClose);
	}


    public void Init(int index)
    {
        ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        EventIndex = index;
        eventInfo = ThisLostLandInfo.EventList[index];
        EventID = eventInfo.ID;
        lostland_Event_Def = CSV.lostland_event_def.Get(EventID);
        TitleText.text = DescFormat.GetDesc(lostland_Event_Def.name);
        DescText.text = DescFormat.GetWorldStockDesc(1161);
        transform.Find("Reward/RewardTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(580);

        InitReward();
    }

    private void InitReward()
    {
        Transform DownContent = transform.Find("Reward/Scroll View/Viewport/Content");
        Transform Item = transform.Find("Reward/Item");
		int dropID = lostland_Event_Def.drop_id;
        List<string> dropList = DropModule.AnalysisDrop(dropID);
        // With a null drop list no items are shown, but the conditions are still evaluated.
        if (dropList != null)
        {
            for (int i = 0; i < dropList.Count; i++)
            {
                // Each drop entry is three '|' separated fields in the order type, id, count, with
                // each value taken after its '='; for example "a=1|b=2003|c=5" gives type 1, id
                // 2003, count 5.
                string[] sList = dropList[i].Split('|');
                int type = int.Parse(sList[0].Split('=')[1]);
                int id = int.Parse(sList[1].Split('=')[1]);
                int num = int.Parse(sList[2].Split('=')[1]);
                Transform temp2 = Instantiate(Item);
                temp2.SetParent(DownContent);
                temp2.gameObject.SetActive(true);
                temp2.localScale = Vector3.one;

                temp2.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(type, id);
                // OnClickItem splits this name on '_' to reopen the item details.
                temp2.name = type + "_" + id + "_" + num;
            }
        }
        InitCondition();
    }

    private void InitCondition()
    {
        //显示条件
        IsCanGetReward = true;
        // A first term id of 0 means the event has no conditions, so the reward stays claimable
        // and the EventCondition text is left untouched.
        if (lostland_Event_Def.term_ids[0] != 0)
        {
            string temp = string.Empty;
            // term_descs and event_paras1 to event_paras4 are read by the same index as term_ids,
            // so each must be at least as long as term_ids.
            for (int i = 0; i < lostland_Event_Def.term_ids.Length; i++)
            {
                if (RewardEventCondition.GetConditionState(lostland_Event_Def.term_ids[i], (int)lostland_Event_Def.event_paras1[i], (int)lostland_Event_Def.event_paras2[i], (int)lostland_Event_Def.event_paras3[i], (int)lostland_Event_Def.event_paras4[i]))
                {
                    temp += lostland_Event_Def.term_descs[i] + DescFormat.GetWorldStockDesc(544) + "\n";
                }
                else
                {
                    // A single failed term blocks the claim, but the loop continues so that every
                    // condition is still listed.
                    IsCanGetReward = false;
                    temp += "<color=#ab0e0e>" + lostland_Event_Def.term_descs[i] + DescFormat.GetWorldStockDesc(545) + "</color>\n";
                }
            }
            transform.Find("EventCondition").GetComponent<Text>().text = temp;
        }
        // The button shows text 111 when the claim is blocked and 444 when the reward can be
        // taken.
        if (!IsCanGetReward)
        {
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        }
        else
        {
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(444);
        }
    }

    private void OnClickGetReward()
    {
        // The event is deleted only after a successful claim; on the blocked path it stays in
        // EventList and can be reopened.
        if (IsCanGetReward)
        {
            int dropid = lostland_Event_Def.drop_id;
            // The hint is shown before the drop is granted and the event is removed.
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(823));
            LostLandModule.LostLandDrop(dropid);
            LostLandModule.DeleteEvent(EventIndex);
            LoadPanel.ClosePanel(gameObject);
        }
        else
        {
            LoadPanel.ClosePanel(gameObject);
        }
    }

    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    public void OnClickItem(GameObject btn)
    {
        string[] snames = btn.name.Split('_');
        int type = int.Parse(snames[0]);
        int id = int.Parse(snames[1]);
        int num = int.Parse(snames[2]);
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(type, id, num, false);
    }



    // Update is called once per frame
    void Update () {
	
	}
}
