/*
 * Shows one lost-land skill, lists the items needed to learn it with the current counts, and
 * learns it on confirm. Init must run before the confirm button is used, because it loads the
 * skill row and the player's LostLandInfo and computes IsCanUnLockSkill, which OnClickTrueBtn
 * relies on. Learning spends the items, applies the skill through LostLandSkillModule, records it
 * and tells LostLandChildPanel to refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class LostLandSkillPanel : MonoBehaviour {

    /// <summary>
    /// Set in Awake to the latest instance so other code can reach the open panel through Me.
    /// </summary>
    private static LostLandSkillPanel ms_me;

    private int SkillID;
    private CSV.lostland_skill_def lostland_Skill_Def;
    private Text TitleText;
    private Text DescTitle;
    private Text DescText;
    private Text EventConditionText;
    private Text NextDescText;
    private Button TrueBtn;
    private Button Retbtn;
    //散页信息
    private LostLandInfo ThisLostLandInfo;
    /// <summary>
    /// True only when every required item count was met at the time Init ran; the counts are not
    /// read again on confirm.
    /// </summary>
    private bool IsCanUnLockSkill;

    public static LostLandSkillPanel Me
    {
        get { return ms_me; }
    }

    void Awake()
    {
        ms_me = this;
        TitleText = transform.Find("Title").GetComponent<Text>();
        DescTitle = transform.Find("DescTitle").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        EventConditionText = transform.Find("EventCondition").GetComponent<Text>();
        NextDescText = transform.Find("NextDesc").GetComponent<Text>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
        Retbtn = transform.Find("Ret").GetComponent<Button>();

    }

    void Start () {
        TrueBtn.onClick.AddListener(OnClickTrueBtn);
        Retbtn.onClick.AddListener(OnClose);
    }
	
    public void Init(int ID)
    {
        //是否能解锁
        IsCanUnLockSkill = true;
        SkillID = ID;
        lostland_Skill_Def = CSV.lostland_skill_def.Get(ID);
        TitleText.text = DescFormat.GetDesc(lostland_Skill_Def.name);
        DescTitle.text = DescFormat.GetWorldStockDesc(1134);
        DescText.text = DescFormat.GetDesc(lostland_Skill_Def.desc);
        ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();

        string Needtext = string.Empty;
        for (int i = 0; i < lostland_Skill_Def.unlock_tools_types.Length; i++)
        {
            int tpes = lostland_Skill_Def.unlock_tools_types[i];
            int ids = lostland_Skill_Def.unlock_tools_ids[i];
            int nums = lostland_Skill_Def.unlock_tools_nums[i];
            string pname = PropModule.GetPropName(tpes, ids);
            int numPrp = BackpackModule.GetPropNum(tpes, ids);
            // Items the player is short of are shown in red; holding 2 of 5 gives a red "2/5"
            // entry and clears the unlock flag.
            if (nums > numPrp)
            {
                IsCanUnLockSkill = false;
                Needtext += "<color=#ab0e0e>" + pname + DescFormat.GetWorldStockDesc(45) + numPrp + "/" + nums + "</color>";
            }
            else
            {
                Needtext += pname + DescFormat.GetWorldStockDesc(45) + numPrp + "/" + nums;
            }
            // Entries are separated by line breaks, with none after the last one.
            if (i != lostland_Skill_Def.unlock_tools_types.Length - 1)
            {
                Needtext += "\n";
            }

        }
        EventConditionText.text = DescFormat.GetWorldStockDesc(1135);
        NextDescText.text = Needtext;

        // The confirm label differs for a skill that is already learned, where the button only
        // closes the panel.
        if (!ThisLostLandInfo.SkillsLearnedList.Contains(SkillID))
        {
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1137);
        }
        else
        {
            TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        }

    }
    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    private void OnClickTrueBtn()
    {
        if (!ThisLostLandInfo.SkillsLearnedList.Contains(SkillID))
        {
            // A parent_id of 0 means the skill has no prerequisite; otherwise the parent skill
            // must already be learned.
            if (lostland_Skill_Def.parent_id == 0 || ThisLostLandInfo.SkillsLearnedList.Contains(lostland_Skill_Def.parent_id))
            {
                if (IsCanUnLockSkill)
                {
                    for (int i = 0; i < lostland_Skill_Def.unlock_tools_types.Length; i++)
                    {
                        int tpes = lostland_Skill_Def.unlock_tools_types[i];
                        int ids = lostland_Skill_Def.unlock_tools_ids[i];
                        int nums = lostland_Skill_Def.unlock_tools_nums[i];
                        BackpackModule.DeleteProp(tpes, ids, nums);
                    }

                    // Skill_Effect runs before the ID is added to SkillsLearnedList, which lets
                    // its one-time drop entry fire on this first learn.
                    LostLandSkillModule.Skill_Effect(SkillID);
                    ThisLostLandInfo.SkillsLearnedList.Add(SkillID);
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1277) + DescFormat.GetDesc(lostland_Skill_Def.name));

                    // The child panel is refreshed only if it is currently open.
                    if (LostLandChildPanel.Me != null)
                    {
                        LostLandChildPanel.Me.ResetSkillState(SkillID);
                    }
                    LoadPanel.ClosePanel(gameObject);
                }
                else
                {
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
                }
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1170));
            }
        }
        else
        {
            LoadPanel.ClosePanel(gameObject);
        }
    }

    void Update () {
	
	}
}
