/*
 * Shows the player's progress in the attribute-reward ads. Below 100 completed ads it shows
 * overview content "1": the items for the next ad and five progress bars for the milestones at
 * every 20 ads. At 100 or more it hands out the chapter reward and shows summary content "2".
 * Clicking ViewAd sets the shared ad Type to 属性获取 and opens AdvertisementHintPanel, which calls
 * Init on Me after granting the reward so this panel refreshes. Start must run before Init,
 * because the transforms are looked up there.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class AttribAdsPanel : MonoBehaviour
{
    private Transform TopTrans = null;
    private Transform TipsTrans = null;
    private Transform ContentType_1 = null;
    private Transform ContentType_2 = null;
    private Button RetBtn = null;
    private AdvertisementInfo ThisAdvertisementInfo = null;
    /// <summary>
    /// Assigned in Awake. AdvertisementHintPanel checks it for null before refreshing this panel.
    /// </summary>
    private static AttribAdsPanel ms_me = null;
    /// <summary>
    /// 1-based index of the highlighted lower tab (children "1" to "5" of Tips); SetTagsImage reads
    /// it.
    /// </summary>
    private int ClickTips = 1;
    /// <summary>
    /// 1-based index of the highlighted top tab (children "1" to "6" of Top/Tips); SetTopTagsImage
    /// reads it.
    /// </summary>
    private int ClickTipsType = 1;

    public static AttribAdsPanel Me
    {
        get
        {
            return ms_me;
        }
    }

    void Awake()
    {
        ms_me = this;
    }

    void Start()
    {
        ThisAdvertisementInfo = PlayerData.Me.GetAdvertisementInfo();

        TopTrans = transform.Find("Content/Top");
        TipsTrans = transform.Find("Content/Tips");
        ContentType_1 = transform.Find("Content/1");
        ContentType_2 = transform.Find("Content/2");

        ContentType_1.Find("ViewAd").GetComponent<Button>().onClick.AddListener(OnClickViewAd);
        RetBtn = transform.Find("Content/Top/Ret").GetComponent<Button>();
        RetBtn.onClick.AddListener(OnClose);

        Init();
    }

    /// <summary>
    /// Public so the ad panel can redraw this one after a reward. The view is chosen purely by
    /// whether AttribAdTimes has reached 100.
    /// </summary>
    public void Init()
    {
        TipsTrans.Find("1/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1099);
        TopTrans.Find("Tips/1/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1098);

        if (ThisAdvertisementInfo.AttribAdTimes < 100) //概览页
        {
            InitContentType_1();
        }
        else //达到100次显示最终奖励
        {
            // The chapter reward is handed out on each Init that reaches this branch, before the
            // summary is drawn.
            AdvertisementModule.HandOutChapter2AttribReward();
            InitContentType_2();
        }
    }

    /// <summary>
    /// Gives the selected tab the "TagBG_2" background and all the others "TagBG_1".
    /// </summary>
    private void SetTagsImage()
    {
        for (int i = 1; i <= 5; i++)
        {
            if (i == ClickTips)
            {
                TipsTrans.Find(i + string.Empty).GetComponent<Image>().sprite = LoadSprite.GetCommen("TagBG_2");
            }
            else
            {
                TipsTrans.Find(i + string.Empty).GetComponent<Image>().sprite = LoadSprite.GetCommen("TagBG_1");
            }
        }
    }

    /// <summary>
    /// Uses the same highlighting rule as SetTagsImage, with "Btn_2" and "Btn_1" across six top
    /// tabs.
    /// </summary>
    private void SetTopTagsImage()
    {
        for (int i = 1; i <= 6; i++)
        {
            if (i == ClickTipsType)
            {
                TopTrans.Find("Tips/" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_2");
            }
            else
            {
                TopTrans.Find("Tips/" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_1");
            }
        }
    }

    private void InitContentType_1()
    {
        // Row 1 of the definition table supplies every static text on this view.
        advertisement_attribute_up_def Def = advertisement_attribute_up_def.Get(1);

        ContentType_1.gameObject.SetActive(true);
        ContentType_2.gameObject.SetActive(false);

        ContentType_1.Find("Desc_1").GetComponent<Text>().text = DescFormat.GetDesc(Def.tips_top);
        ContentType_1.Find("Desc_2").GetComponent<Text>().text = DescFormat.GetDesc(Def.tips_middle[0]);
        ContentType_1.Find("Desc_3").GetComponent<Text>().text = DescFormat.GetDesc(Def.tips_middle[1]);
        ContentType_1.Find("Hint").GetComponent<Text>().text = DescFormat.GetDesc(Def.tips_bottom);
        // The progress label receives a string such as "37/100" as its only format argument.
        ContentType_1.Find("Progress/Num").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(1102), ThisAdvertisementInfo.AttribAdTimes + "/100");
        ContentType_1.Find("ViewAd/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1084);

        //当前按钮奖励信息
        Transform DropTrans = ContentType_1.Find("Reward");
        // The next ad's row is AttribAdTimes + 1, the same row AdvertisementHintPanel grants when
        // that ad completes.
        advertisement_attribute_up_drop Drop = advertisement_attribute_up_drop.Get(ThisAdvertisementInfo.AttribAdTimes + 1);

        // Icons are centred 200 units apart: 1 item sits at 0, 2 items at -100 and 100, 3 items at
        // -200, 0 and 200.
        float StartPos = -100.0f * (Drop.drop_item_type.Length - 1);
        for (int i = 0; i < Drop.drop_item_type.Length; i++)
        {
            Transform BTrans = DropTrans.Find((i + 1) + string.Empty);
            BTrans.gameObject.SetActive(true);
            BTrans.localPosition = new Vector3(StartPos + 100.0f * 2 * i, BTrans.localPosition.y);
            BTrans.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(Drop.drop_item_type[i], Drop.drop_item_id[i]);
        }
        // Hides the slots the row leaves unused. Only three slots exist, so a row with more than
        // three items would make Find return null.
        for (int i = Drop.drop_item_type.Length; i < 3; i++)
        {
            Transform BTrans = DropTrans.Find((i + 1) + string.Empty);
            BTrans.gameObject.SetActive(false);
        }

        //进度条
        for (int i = 1; i <= 5; i++)
        {
            // The milestone rows are 20, 40, 60, 80 and 100, and each one's attribute id picks
            // that bar's icon.
            advertisement_attribute_up_drop Reward = advertisement_attribute_up_drop.Get(20 * i);
            int id = Reward.attribute_reward_1[0];

            string HintDesc = string.Empty;
            if (ThisAdvertisementInfo.AttribAdTimes >= 20 * i)
            {
                HintDesc = DescFormat.GetWorldStockDesc(1100);
            }
            else
            {
                HintDesc = DescFormat.GetWorldStockDesc(1101);
            }

            ContentType_1.Find("Progress/" + i + "/Hint").GetComponent<Text>().text = HintDesc;
            ContentType_1.Find("Progress/" + i).GetComponent<Image>().sprite = LoadSprite.GetCommen("AttribIcon_" + id);

            if (ThisAdvertisementInfo.AttribAdTimes < 20 * i)
            {
                // For example, with AttribAdTimes = 37 bar 2 fills (37-20)/20 = 0.85 and bar 3
                // gives -0.15, which is clamped to 0. Bar 1 takes the full branch because 37 ≥ 20.
                float Percent = (ThisAdvertisementInfo.AttribAdTimes - 20 * (i - 1)) * 1.0f / 20.0f;
                if (Percent < 0)
                {
                    Percent = 0;
                }
                ContentType_1.Find("Progress/Slide_" + i + "/Image").GetComponent<Image>().fillAmount = Percent;
            }
            else
            {
                ContentType_1.Find("Progress/Slide_" + i + "/Image").GetComponent<Image>().fillAmount = 1;
            }
        }
    }

    /// <summary>
    /// Switches to the summary view and builds three reward rows from the "Item" template.
    /// </summary>
    private void InitContentType_2()
    {
        ContentType_1.gameObject.SetActive(false);
        ContentType_2.gameObject.SetActive(true);
        ContentType_2.Find("Title/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1104);
        ContentType_2.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1106);
        ContentType_2.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1107);

        //克隆第二块奖励UI
        Transform ContentTrans = ContentType_2.Find("Scroll View/Viewport/Content");
        Transform AchievementCloneTemplate = ContentType_2.Find("Item");

        // The template is enabled while cloning so the clones start active, then hidden again so
        // that only the clones show.
        AchievementCloneTemplate.gameObject.SetActive(true);
        for (int i = 1; i <= 3; i++)
        {
            InitCloneItem(AchievementCloneTemplate, ContentTrans, i);
        }
        AchievementCloneTemplate.gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds summary row i. Row 1 totals attribute_reward_1 across every drop row for attributes
    /// 1, 4 and 9. Rows 2 and 3 total the row-1 definition's attribute_reward_2 arrays, but row 3
    /// displays no totals. Rows 1 and 2 are marked finished when NowOpenChapterID ≥ i.
    /// </summary>
    private void InitCloneItem(Transform CloneTemplate, Transform ContentTrans, int i)
    {
        int chapterID = PlayerData.Me.GetHero().NowOpenChapterID;

        // Instantiating a Transform returns the clone's Transform. Scale is reset to one after
        // reparenting so the clone is not resized under the content.
        Transform CloneTrans = Instantiate(CloneTemplate) as Transform;
        CloneTrans.SetParent(ContentTrans);
        CloneTrans.localScale = Vector3.one;

        int hp = 0;
        int food = 0;
        int mp = 0;

        if (i == 1)
        {
            foreach (var item in advertisement_attribute_up_drop.ms_table)
            {
                if (item.Value.attribute_reward_1[0] == 1)
                {
                    hp += item.Value.attribute_reward_1[1];
                }
                else if (item.Value.attribute_reward_1[0] == 4)
                {
                    food += item.Value.attribute_reward_1[1];
                }

                if (item.Value.attribute_reward_1[0] == 9)
                {
                    mp += item.Value.attribute_reward_1[1];
                }
            }
        }
        else
        {
            advertisement_attribute_up_def Def = advertisement_attribute_up_def.Get(1);
            for (int k = 0; k < Def.attribute_reward_2_type.Length; k++)
            {
                if (Def.attribute_reward_2_type[k] == 1)
                {
                    hp += Def.attribute_reward_2_quantity[k];
                }
                else if (Def.attribute_reward_2_type[k] == 4)
                {
                    food += Def.attribute_reward_2_quantity[k];
                }

                if (Def.attribute_reward_2_type[k] == 9)
                {
                    mp += Def.attribute_reward_2_quantity[k];
                }
            }
        }

        CloneTrans.Find("Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(1109), i);
        if (i < 3)
        {
            CloneTrans.Find("1").GetComponent<Image>().sprite = LoadSprite.GetCommen("AttribIcon_1");
            CloneTrans.Find("1/Text").GetComponent<Text>().text = string.Empty + hp + DescFormat.GetDesc(role_attribute_def.Get(1).attribute_name);
            CloneTrans.Find("2").GetComponent<Image>().sprite = LoadSprite.GetCommen("AttribIcon_4");
            CloneTrans.Find("2/Text").GetComponent<Text>().text = string.Empty + food + DescFormat.GetDesc(role_attribute_def.Get(4).attribute_name);
            CloneTrans.Find("3").GetComponent<Image>().sprite = LoadSprite.GetCommen("AttribIcon_9");
            CloneTrans.Find("3/Text").GetComponent<Text>().text = string.Empty + mp + DescFormat.GetDesc(role_attribute_def.Get(9).attribute_name);

            if (chapterID >= i)
            {
                CloneTrans.Find("Finish").gameObject.SetActive(true);
                CloneTrans.Find("NoFinish").GetComponent<Text>().text = string.Empty;
            }
            else
            {
                CloneTrans.Find("Finish").gameObject.SetActive(false);
                CloneTrans.Find("NoFinish").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(545);
            }

            CloneTrans.Find("Null").GetComponent<Text>().text = string.Empty;
        }
        else
        {
            CloneTrans.Find("1").gameObject.SetActive(false);
            CloneTrans.Find("2").gameObject.SetActive(false);
            CloneTrans.Find("3").gameObject.SetActive(false);
            CloneTrans.Find("Finish").gameObject.SetActive(false);
            CloneTrans.Find("NoFinish").GetComponent<Text>().text = string.Empty;
            CloneTrans.Find("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1105);
        }
    }

    public void OnClickRewardIcon(GameObject btn)
    {
        // Maps the button name "1", "2" or "3" to an item index within the next ad's drop row, the
        // same row the overview icons were drawn from.
        int i = int.Parse(btn.name) - 1;

        advertisement_attribute_up_drop Drop = advertisement_attribute_up_drop.Get(ThisAdvertisementInfo.AttribAdTimes + 1);

        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(Drop.drop_item_type[i], Drop.drop_item_id[i], Drop.drop_item_quantity[i], false, null, null, false);
    }

    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    private void OnClickViewAd()
    {
        // The Type must be set before the hint panel opens, because that panel reads the shared
        // info in Start and its reward branch depends on this value.
        ThisAdvertisementInfo.Type = AdvertisementType.属性获取;

        LoadPanel.AddPanel("AdvertisementHintPanel");
    }

    void Update()
    {

    }
}
