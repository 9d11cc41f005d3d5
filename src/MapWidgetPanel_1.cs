/*
 * Runs a three-stage interaction for one map widget, driven by a part_respond_event_def row. Stage
 * 1 shows the description and any item cost. Stage 2 fills a progress bar over open_time seconds.
 * Stage 3 either grants drops or changes hero attributes, and can mark the widget as used. Init
 * selects the row and shows stage 1. The main button moves stage 1 to stage 2 once the cost is
 * paid, and otherwise closes the panel. Update drives the bar and moves to stage 3 when it is
 * full. Which child container is active is the only record of the current stage.
 */
using UnityEngine;
using Data;
using Logic;
using UnityEngine.UI;
using System.Collections.Generic;

public class MapWidgetPanel_1 : MonoBehaviour {

    private static MapWidgetPanel_1 ms_me;
    public static MapWidgetPanel_1 Me
    {
        get { return ms_me; }
    }

    private Text TitleText;
    private Text ConsumeText;
    private Button Btn;
    private Button RetBtn;

    private Transform State_1_Trans;
    private Transform State_2_Trans;
    private Transform State_3_Trans;
    private Transform RewardItem;
    private Transform RewardContentTrans;


    private Image IconImage;

	/// <summary>
	/// Row ID passed to Init and re-read by every stage method. Init must therefore run, after
	/// Awake, before the button or Update can act meaningfully.
	/// </summary>
	private int WidgetID;

    private void Awake()
    {
        ms_me = this;

        TitleText = transform.Find("Title").GetComponent<Text>();
        ConsumeText = transform.Find("Consume").GetComponent<Text>();
        Btn = transform.Find("Button").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        IconImage = transform.Find("Icon").GetComponent<Image>();
        State_1_Trans = transform.Find("1");
        State_2_Trans = transform.Find("2");
        State_3_Trans = transform.Find("3");
        RewardItem = transform.Find("3/1/RewardItem");
        RewardContentTrans = transform.Find("3/1/Scroll View/Viewport/Content");
    }

    // Use this for initialization
    void Start()
    {
        Btn.onClick.AddListener(OnClickBtn);
        RetBtn.onClick.AddListener(OnClickRet);
    }

    public void Init(int ID)
    {
        WidgetID = ID;
        CSV.part_respond_event_def item = CSV.part_respond_event_def.Get(ID);
        IconImage.sprite = LoadSprite.GetPartRespond("" + item.resource_id);
        TitleText.text = DescFormat.GetDesc(item.name);
        Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(item.button_begin);
        InitState_1();
    }

    private void InitState_1()
    {
        IconImage.gameObject.SetActive(true);
        State_1_Trans.gameObject.SetActive(true);
        State_2_Trans.gameObject.SetActive(false);
        State_3_Trans.gameObject.SetActive(false);

        CSV.part_respond_event_def item = CSV.part_respond_event_def.Get(WidgetID);
        State_1_Trans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(item.desc_begin);
        // An open_auxiliary_id of -1 marks a widget that only closes: the end label is shown, and
        // OnClickBtn closes the panel without advancing.
        if (item.open_auxiliary_id == -1)
        {
            Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(item.button_end);
        }
        else
        {
            Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(item.button_begin);
        }
        // Only a positive item ID shows a cost. For example, holding 1 of 3 needed gives a red
        // line containing "1/3". Holding 3 or more gives the same text without colour.
        if (item.open_auxiliary_id > 0)
        {
            int num = BackpackModule.GetPropNum(item.open_auxiliary_type, item.open_auxiliary_id);
            int need = item.open_auxiliary_num;
            if (need > num)
            {
                ConsumeText.text = "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(218)
                    + PropModule.GetPropName(item.open_auxiliary_type, item.open_auxiliary_id)+DescFormat.GetWorldStockDesc(49)+ num + "/" + need+DescFormat.GetWorldStockDesc(50)+"</color>";
            }
            else
            {
                ConsumeText.text = DescFormat.GetWorldStockDesc(218)
                    + PropModule.GetPropName(item.open_auxiliary_type, item.open_auxiliary_id) + DescFormat.GetWorldStockDesc(49) + num + "/" + need +DescFormat.GetWorldStockDesc(50);
            }
        }
        else
        {
            ConsumeText.text = string.Empty;
        }
    }

    private void InitState_2()
    {
        IconImage.gameObject.SetActive(true);

        State_1_Trans.gameObject.SetActive(false);
        State_2_Trans.gameObject.SetActive(true);
        State_3_Trans.gameObject.SetActive(false);
        CSV.part_respond_event_def item = CSV.part_respond_event_def.Get(WidgetID);
        // With open_time of zero or less, the progress stage is skipped and the results are shown
        // at once.
        if (item.open_time > 0)
        {
            Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(item.button_process);
            State_2_Trans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(item.desc_process);
            State_2_Trans.Find("Slider/Image").GetComponent<Image>().fillAmount = 0;

            ConsumeText.text = string.Empty;
        }
        else
        {
            InitState_3();
        }
    }

    private void UpdateSlider()
    {
        if (State_2_Trans.gameObject.activeSelf)
        {
            CSV.part_respond_event_def item = CSV.part_respond_event_def.Get(WidgetID);
            Image img = State_2_Trans.Find("Slider/Image").GetComponent<Image>();
            if (img.fillAmount < 1)
            {
                // Each frame adds deltaTime divided by open_time. For example, open_time 5 adds
                // 0.2 per second, so the bar fills in about five seconds.
                img.fillAmount += Time.deltaTime / (float)item.open_time;
            }
            else
            {
                // InitState_3 hides State_2_Trans, so this branch runs only once per fill.
                InitState_3();
            }
        }
    }

    private void InitState_3()
    {
        CSV.part_respond_event_def item = CSV.part_respond_event_def.Get(WidgetID);

        IconImage.gameObject.SetActive(false);
        ConsumeText.text = string.Empty;
        State_1_Trans.gameObject.SetActive(false);
        State_2_Trans.gameObject.SetActive(false);
        State_3_Trans.gameObject.SetActive(true);
        Btn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetDesc(item.button_end);
        if (item.type == 1)
        {
            State_3_Trans.Find("1").gameObject.SetActive(true);
            State_3_Trans.Find("2").gameObject.SetActive(false);
            State_3_Trans.Find("1/Desc").GetComponent<Text>().text = DescFormat.GetDesc(item.desc_end);

            // Each drop entry holds three '|'-separated fields, and the text after the first '='
            // in each is parsed as type, ID and count. For example, "a=1|b=200|c=3" gives
            // CloneItem(1, 200, 3). A field without '=' makes the indexing throw.
            List<string> dropList = DropModule.AnalysisDrop((int)item.type_para1);
            if (dropList != null)
            {
                for (int i = 0; i < dropList.Count; i++)
                {
                    string[] dropStr = dropList[i].Split('|');
                    int dropType = int.Parse(dropStr[0].Split('=')[1]);
                    int dropID = int.Parse(dropStr[1].Split('=')[1]);
                    int dropNum = int.Parse(dropStr[2].Split('=')[1]);
                    CloneItem(dropType, dropID, dropNum);
                }
                // The reward rows are built for display first, and then the whole list is granted
                // to the player in one call.
                DropModule.AddDropProp(dropList);
            }
        }
        else
        {
            State_3_Trans.Find("1").gameObject.SetActive(false);
            State_3_Trans.Find("2").gameObject.SetActive(true);
            State_3_Trans.Find("2/Desc").GetComponent<Text>().text = DescFormat.GetDesc(item.desc_end);

            // An entry of 0 in the first slot means there are no attribute changes. Otherwise
            // type_para4 and type_para5 are read in pairs by index.
            if (item.type_para4[0] != 0)
            {
                string str = string.Empty;
                for (int i = 0; i < item.type_para4.Length; i++)
                {
                    CSV.role_attribute_def info = CSV.role_attribute_def.Get(item.type_para4[i]);
                    // Attribute IDs with no definition row are skipped, both in the text and in
                    // the change applied to the hero.
                    if (info != null)
                    {
                        if (str != string.Empty)
                            str += "\n";
                        str += DescFormat.GetDesc(info.attribute_name) + "<color=#ab0e0e>+" + item.type_para5[i] + "</color>";
                        Hero.ChangeAttrib(item.type_para4[i], item.type_para5[i]);
                    }
                }
                State_3_Trans.Find("2/Drop").GetComponent<Text>().text = str;
            }    
        }

        // Unless renew_time is -1, the widget entry for the hero's current map is marked used with
        // the current world time. The entry is found by map ID and widget ID, both as strings.
        if (item.renew_time != -1)
        {
			MapWidgetNature nature = PlayerData.Me.GetMapWidgetDic () [string.Empty + PlayerData.Me.GetHero ().MoveState.MapID] [string.Empty + WidgetID];
			nature.IsUse = true;
			nature.UseTime = string.Empty + PlayerData.Me.GetWorldInfo ().TheWorldTimeLong;
        }
    }

    private void CloneItem(int pType, int pID, int pNum)
    {
        Transform trans = (Transform)Instantiate(RewardItem);
        trans.gameObject.SetActive(true);
        trans.SetParent(RewardContentTrans);
        trans.localScale = Vector3.one;
        // The name encodes type, ID and count, for example "1_200_3", so OnClickRewardItem can
        // parse them back without further state.
        trans.name = "" + pType + "_" + pID + "_" + pNum;
        trans.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(pType, pID);
        trans.Find("Name").GetComponent<Text>().text = PropModule.GetPropName(pType, pID);
        trans.Find("Num").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(100)+DescFormat.GetWorldStockDesc(45) + pNum;
    }


    public void OnClickRewardItem(GameObject btn)
    {
        string[] str = btn.name.Split('_');
        int type = int.Parse(str[0]);
        int id = int.Parse(str[1]);
        int num = int.Parse(str[2]);

        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(type, id, num, false, null, null, false);

    }

    public void OnClickBtn()
    {
        if (State_1_Trans.gameObject.activeSelf)
        {
            CSV.part_respond_event_def item = CSV.part_respond_event_def.Get(WidgetID);
            // An open_auxiliary_id of 0 means no cost and goes straight to stage 2, while -1 only
            // closes the panel.
            if (item.open_auxiliary_id != 0)
            {
                if (item.open_auxiliary_id == -1)
                {
                    LoadPanel.ClosePanel(this.name);
                }
                else
                {
                    int num = BackpackModule.GetPropNum(item.open_auxiliary_type, item.open_auxiliary_id);
                    int need = item.open_auxiliary_num;
                    if (need > num)
                    {
                        GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
                    }
                    else
                    {
                        // The items are deleted after the stage change. When open_time is zero or
                        // less, that change has already run stage 3.
                        InitState_2();
						BackpackModule.DeleteProp (item.open_auxiliary_type, item.open_auxiliary_id, need);
                    }
                }
            }
            else
            {
                InitState_2();
            }
        }
        else
        {
            // In stage 2 or stage 3 the same button just closes the panel.
            LoadPanel.ClosePanel(this.name);
        }
    }

    public void OnClickRet()
    {
        LoadPanel.ClosePanel(this.name);
    }



    // Update is called once per frame
    void Update()
    {

        // UpdateSlider does nothing unless stage 2 is active, so it is safe to call on every
        // frame.
        UpdateSlider();

    }
}
