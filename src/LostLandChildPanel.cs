using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lost land camp: its skills (lostland_skill_def), learned, ready to learn once the parent
/// skill is learned, or locked. Skills marked can_unlocked wait for the first boss win. A tap
/// opens the skill to learn it.
/// </summary>
public class LostLandChildPanel : MonoBehaviour
{
	static LostLandChildPanel ms_me;
	public static LostLandChildPanel Me
	{
		get { return ms_me; }
	}

	LostLandInfo ThisLostLandInfo;
	Transform ItemTrans;
	Transform ContentTrans;
	Button RetBtn;
	int UnLockState = 0;

	void Awake()
	{
		ms_me = this;
		ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
		ItemTrans = transform.Find("Item");
		ContentTrans = transform.Find("Scroll View/Viewport/Content");
		RetBtn = transform.Find("Ret").GetComponent<Button>();
		ItemTrans.gameObject.SetActive(false);
	}

	void Start()
	{
		RetBtn.onClick.AddListener(OnClose);
		foreach (var item in CSV.lostland_skill_def.ms_table)
		{
			CloneItem(item.Value);
		}
	}

	void CloneItem(CSV.lostland_skill_def def)
	{
		Transform item = Instantiate(ItemTrans);
		item.gameObject.SetActive(true);
		item.SetParent(ContentTrans);
		item.localScale = Vector3.one;
		item.name = "" + def.id;
		item.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetLostLandSkill("" + def.res_id);
		item.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(def.name);
		int id = def.id;
		item.GetComponent<Button>().onClick.AddListener(delegate { OnClickSkill(id); });
		SetItemState(item, def);
	}

	void SetItemState(Transform item, CSV.lostland_skill_def def)
	{
		bool IsLearned = ThisLostLandInfo.SkillsLearnedList.Contains(def.id);
		bool IsLock = !IsLearned && ((def.parent_id != 0 && !ThisLostLandInfo.SkillsLearnedList.Contains(def.parent_id)) || !IsUnLock(def));
		item.Find("Learned").gameObject.SetActive(IsLearned);
		item.Find("Lock").gameObject.SetActive(IsLock);
	}

	bool IsUnLock(CSV.lostland_skill_def def)
	{
		return def.can_unlocked == 0 || UnLockState == 1 || ThisLostLandInfo.ChallengeBossWinTimes > 0;
	}

	/// <summary>
	/// A skill was learned: it and the skills under it change state.
	/// </summary>
	public void ResetSkillState(int SkillID)
	{
		for (int i = 0; i < ContentTrans.childCount; i++)
		{
			Transform item = ContentTrans.GetChild(i);
			CSV.lostland_skill_def def = CSV.lostland_skill_def.Get(int.Parse(item.name));
			if (def.id == SkillID || def.parent_id == SkillID)
			{
				SetItemState(item, def);
			}
		}
	}

	/// <summary>
	/// State 1: the first boss is beaten, so the skills that wait for it open.
	/// </summary>
	public void SetUnLockState(int state)
	{
		UnLockState = state;
		for (int i = 0; i < ContentTrans.childCount; i++)
		{
			Transform item = ContentTrans.GetChild(i);
			SetItemState(item, CSV.lostland_skill_def.Get(int.Parse(item.name)));
		}
	}

	void OnClickSkill(int SkillID)
	{
		if (!ListenMouseClick.Me.GetButtonIsCanClick())
		{
			return;
		}
		CSV.lostland_skill_def def = CSV.lostland_skill_def.Get(SkillID);
		if (!IsUnLock(def))
		{
			GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(2014));
			return;
		}
		LoadPanel.AddPanel("LostLandSkillPanel");
		LostLandSkillPanel.Me.Init(SkillID);
	}

	/// <summary>
	/// Guide steps 207 to 210 point at the first four skills, 211 at the close button.
	/// </summary>
	public Vector3 GetGuidePosition(int GuideID)
	{
		if (GuideID >= 207 && GuideID <= 210 && ContentTrans.childCount > GuideID - 207)
		{
			return ContentTrans.GetChild(GuideID - 207).position;
		}
		else if (GuideID == 211)
		{
			return RetBtn.transform.position;
		}
		return new Vector3(-20000, -1000);
	}

	void OnClose()
	{
		if (ListenMouseClick.Me.GetButtonIsCanClick())
		{
			LoadPanel.ClosePanel(gameObject);
		}
	}
}
