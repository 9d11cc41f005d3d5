/*
 * Shows a lost-land task event from the player's EventList: the items it asks for, with held and
 * required counts, and the items its drop can give. Init must be called first with the event's
 * index; it computes IsCanGetReward through GetTaskDesc. Confirming spends the required items,
 * runs the event's drop, closes the panel and removes the event at the stored index.
 */
using UnityEngine;
using UnityEngine.UI;

public class LostLandTaskPanel : MonoBehaviour
{
    private Text TitleText;
    private Text DescText;
    private Text TaskDescText;
    private Transform RewardTrans;
    private CSV.lostland_grid_def lostland_Grid_Def;
    private CSV.lostland_event_def lostland_Event_Def;
    private LostLandInfo ThisLostLandInfo;
    private Button RetBtn;
    private Button TrueBtn;
    private bool IsCanGetReward;
    private static LostLandTaskPanel ms_me;

    //任务序列
    private int EventIndex;
    private EventInfo eventInfo;

    public static LostLandTaskPanel Me
    {
        get { return ms_me; }
    }

    void Awake()
    {
        ms_me = this;
        TitleText = transform.Find("Title").GetComponent<Text>();
        TaskDescText = transform.Find("TaskDesc").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        RewardTrans = transform.Find("Reward");
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
    }
    void Start()
    {
        RetBtn.onClick.AddListener(OnClose);
        TrueBtn.onClick.AddListener(OnClickTrueBtn);
    }

    string GetTaskDesc()
    {
        // The flag starts true and any unmet requirement clears it, so an event with no
        // requirements can always be completed.
        IsCanGetReward = true;
        string desc = string.Empty;
        // event_paras1, event_paras2 and event_paras3 are read as item type, item ID and required
        // count at the same index.
        for (int i = 0; i < lostland_Event_Def.event_paras1.Length; i++)
        {
            string propName = PropModule.GetPropName((int)lostland_Event_Def.event_paras1[i], (int)lostland_Event_Def.event_paras2[i]);
            int propNum =  BackpackModule.GetPropNum((int)lostland_Event_Def.event_paras1[i], (int)lostland_Event_Def.event_paras2[i]);
            int canGetNum = (int)lostland_Event_Def.event_paras3[i];
            // Holding 3 of 5 gives a "3/5" line with red marker text and blocks completion.
            if(propNum < canGetNum)
            {
                IsCanGetReward = false;
                desc += (propName + DescFormat.GetWorldStockDesc(45) + propNum + "/" + canGetNum + "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(545) + "</color>" + "\n");
            }
            else
            {
                desc += (propName + DescFormat.GetWorldStockDesc(45) + propNum + "/" + canGetNum + DescFormat.GetWorldStockDesc(544) + "\n");
            }
        }
        return desc;
    }
    public void Init(int index)
    {
        ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
        EventIndex = index;
        eventInfo = ThisLostLandInfo.EventList[index];

        lostland_Event_Def = CSV.lostland_event_def.Get(eventInfo.ID);
        TitleText.text = DescFormat.GetWorldStockDesc(1156);
        DescText.text = DescFormat.GetWorldStockDesc(1157);
        TaskDescText.text = GetTaskDesc();
        InitReward();
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1160);
    }

    private void InitReward()
    {
        RewardTrans.Find("RewardTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1141);
        Transform Content = RewardTrans.Find("Scroll View/Viewport/Content");
        Transform Item = RewardTrans.Find("Item");
        int DropID = lostland_Event_Def.drop_id;
        CSV.drop_def drop_Def = CSV.drop_def.Get(DropID);
        for (int i = 0; i < drop_Def.item_type.Length; i++)
        {
            int type = drop_Def.item_type[i];
            int id = drop_Def.item_id[i];
            // Each drop item is shown with a count of 1, whatever the drop can actually yield.
            int num = 1;
            Transform ChildObj = Instantiate(Item);
            ChildObj.SetParent(Content);
            ChildObj.gameObject.SetActive(true);
            ChildObj.localScale = Vector3.one;
            ChildObj.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(type, id);
            // The name encodes type, ID and count as "type_id_num", which OnClickItem splits back
            // into values for the info panel.
            ChildObj.name = type + "_" + id + "_" + num;
        }
    }

    public void OnClickItem(GameObject btn)
    {
        string[] s = btn.name.Split('_');
        int type = int.Parse(s[0]);
        int id = int.Parse(s[1]);
        int num = int.Parse(s[2]);
        // AddPanel comes first so that PropInfoPanel.Me refers to the opened panel when Init is
        // called on it.
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(type, id, num, false, null, null, false);
    }

    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    private void OnClickTrueBtn()
    {
        // Uses the flag computed when Init ran; the counts are not read again here.
        if(IsCanGetReward)
        {
            for (int i = 0; i < lostland_Event_Def.event_paras1.Length; i++)
            {
                BackpackModule.DeleteProp((int)lostland_Event_Def.event_paras1[i], (int)lostland_Event_Def.event_paras2[i], (int)lostland_Event_Def.event_paras3[i]);
            }

            int DropID = lostland_Event_Def.drop_id;
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1172));
            LostLandModule.LostLandDrop(DropID);
            LoadPanel.ClosePanel(gameObject);

            // The event is removed by index after the panel close is requested, so EventIndex must
            // still point at this event.
            LostLandModule.DeleteEvent(EventIndex);
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
        }
    }
	
	void Update () {
	
	}
}
