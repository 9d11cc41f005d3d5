/*
 * Shows the tasks of one stage at a time and lets the player page between stages, claim finished
 * rewards and open a task's walkthrough. Awake caches the player's stage cursor (ClickTaskTips),
 * the task dictionary and the hidden template row. Start wires the buttons, clamps the cursor into
 * the range set by TaskbarModule.GetOpenTips and builds the list. Init rebuilds every row from
 * scratch for the current cursor, and each action that changes a task or the cursor calls it
 * again. While building, the first claimable Get button is kept so the guide can point at it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Task list of one stage (achievement_role_def): each task's state, its reward to claim once done,
/// and a hint that an advert unlocks. Only stages whose chapter is open can be shown.
/// </summary>
public class AchievementPanel : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so Me refers to the most recently woken panel.
	/// </summary>
	static AchievementPanel ms_me;
	public static AchievementPanel Me
	{
		get { return ms_me; }
	}

	ExplorationSchedule ThisExplorationSchedule;
	/// <summary>
	/// Keyed by task ID as a string; CloneItem treats a task with no entry as state 1.
	/// </summary>
	Dictionary<string, TaskbarNature> TaskList;
	Transform ItemTrans;
	Transform ContentTrans;
	Button RetBtn;
	/// <summary>
	/// Set by CloneItem to the first Get button whose reward is waiting; it stays null when nothing
	/// can be claimed, and GetGuidePosition checks for that.
	/// </summary>
	Transform GuideGetTrans;

	void Awake()
	{
		ms_me = this;
		ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
		TaskList = PlayerData.Me.GetTaskbarDic();
		ItemTrans = transform.Find("Item");
		ContentTrans = transform.Find("Scroll View/Viewport/Content");
		RetBtn = transform.Find("Ret").GetComponent<Button>();
		// The template row stays hidden, and CloneItem shows each copy it makes.
		ItemTrans.gameObject.SetActive(false);
	}

	void Start()
	{
		RetBtn.onClick.AddListener(OnClose);
		transform.Find("Last").GetComponent<Button>().onClick.AddListener(OnClickLast);
		transform.Find("Next").GetComponent<Button>().onClick.AddListener(OnClickNext);
		int OpenTips = TaskbarModule.GetOpenTips();
		// Worked example: with OpenTips 3, a cursor of 5 or of 0 becomes 3; with OpenTips 0 it
		// becomes 1, so the cursor is never below 1.
		if (ThisExplorationSchedule.ClickTaskTips > OpenTips || ThisExplorationSchedule.ClickTaskTips < 1)
		{
			ThisExplorationSchedule.ClickTaskTips = OpenTips > 0 ? OpenTips : 1;
		}
		Init();
	}

	/// <summary>
	/// The stage shown.
	/// </summary>
	public int GetTipsID()
	{
		return ThisExplorationSchedule.ClickTaskTips;
	}

	void Init()
	{
		int TipsID = GetTipsID();
		CSV.achievement_role_def def = CSV.achievement_role_def.Get(TipsID);
		// Rows are rebuilt from nothing on each call, and GuideGetTrans is reset so it can only
		// point at a row of this build.
		DeleteNoUsePanel.DeleteChild(ContentTrans);
		GuideGetTrans = null;
		// An unknown stage leaves the list empty and keeps the previous title and progress text.
		if (def == null)
		{
			return;
		}
		transform.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc(def.stage_name);
		transform.Find("Progress").GetComponent<Text>().text = TaskbarModule.TaskTipsFinshProgress(TipsID);
		for (int i = 0; i < def.include_function_id.Length; i++)
		{
			CloneItem(def.include_function_id[i]);
		}
	}

	void CloneItem(int TaskID)
	{
		CSV.achievement_role_function def = CSV.achievement_role_function.Get(TaskID);
		if (def == null)
		{
			return;
		}
		Transform item = Instantiate(ItemTrans);
		item.gameObject.SetActive(true);
		item.SetParent(ContentTrans);
		item.localScale = Vector3.one;
		item.name = "" + TaskID;
		int State = TaskList.ContainsKey("" + TaskID) ? TaskList["" + TaskID].FinishState : 1;
		item.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(def.achievement_desc);
		item.Find("Reward").GetComponent<Text>().text = DescFormat.GetDesc(def.reward_auxiliary_desc);
		Button GetBtn = item.Find("Get").GetComponent<Button>();
		Button TipsBtn = item.Find("Tips").GetComponent<Button>();
		// State 1 is under way, 2 is done with the reward waiting, 3 is claimed.
		GetBtn.gameObject.SetActive(State == 2);
		GetBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(2001);
		item.Find("Finish").gameObject.SetActive(State == 3);
		TipsBtn.gameObject.SetActive(State == 1);
		// TaskID is a parameter, so each delegate captures its own row's ID.
		GetBtn.onClick.AddListener(delegate { OnClickGet(TaskID); });
		TipsBtn.onClick.AddListener(delegate { OnClickTips(TaskID); });
		// Only the first row with a waiting reward becomes the guide target, in
		// include_function_id order.
		if (State == 2 && GuideGetTrans == null)
		{
			GuideGetTrans = GetBtn.transform;
		}
	}

	void OnClickGet(int TaskID)
	{
		// Clicks are dropped while ListenMouseClick reports that buttons can't be clicked;
		// OnClickTips and OnClose follow the same rule.
		if (!ListenMouseClick.Me.GetButtonIsCanClick())
		{
			return;
		}
		// Reached only from a Get button, which CloneItem shows only when the task has an entry in
		// state 2; the state check below stops the same task from being claimed twice.
		TaskbarNature task = TaskList["" + TaskID];
		if (task.FinishState != 2)
		{
			return;
		}
		// The task is marked claimed before the rewards are added, and reward_auxiliary_type, _id
		// and _num are read as parallel arrays indexed together.
		task.FinishState = 3;
		CSV.achievement_role_function def = CSV.achievement_role_function.Get(TaskID);
		for (int i = 0; i < def.reward_auxiliary_type.Length; i++)
		{
			DropModule.AddDropProp(def.reward_auxiliary_type[i], def.reward_auxiliary_id[i], def.reward_auxiliary_num[i]);
		}
		// Rebuilding shows the row as finished and refreshes the progress text; the main panel's
		// red hint is updated only if that panel is open.
		Init();
		if (LoadPanel.PanelIsActive("MainPanel"))
		{
			MainPanel.Me.SetRedHint();
		}
	}

	/// <summary>
	/// A task's walkthrough: the first time an advert pays for it, after that it opens directly.
	/// </summary>
	void OnClickTips(int TaskID)
	{
		if (!ListenMouseClick.Me.GetButtonIsCanClick())
		{
			return;
		}
		// The advert panel opens only when the task needs an advert and its ID is not yet in
		// ViewAdTaskID.
		if (CSV.achievement_role_function.Get(TaskID).need_advertisement == 1 && !PlayerData.Me.GetAdvertisementInfo().ViewAdTaskID.Contains(TaskID))
		{
			LoadPanel.AddPanel("TaskAdPanel");
			TaskAdPanel.Me.Init(TaskID);
		}
		else
		{
			LoadPanel.AddPanel("TaskMethodPanel");
			TaskMethodPanel.Me.Init(TaskID);
		}
	}

	void OnClickLast()
	{
		// Paging stops at stage 1 here, and at GetOpenTips in OnClickNext, which matches the clamp
		// in Start.
		if (ThisExplorationSchedule.ClickTaskTips > 1)
		{
			ThisExplorationSchedule.ClickTaskTips--;
			Init();
		}
	}

	void OnClickNext()
	{
		if (ThisExplorationSchedule.ClickTaskTips < TaskbarModule.GetOpenTips())
		{
			ThisExplorationSchedule.ClickTaskTips++;
			Init();
		}
	}

	/// <summary>
	/// Guide step 33 points at a reward to claim, 34 at the close button.
	/// </summary>
	public Vector3 GetGuidePosition(int GuideID)
	{
		if (GuideID == 33 && GuideGetTrans != null)
		{
			return GuideGetTrans.position;
		}
		else if (GuideID == 34)
		{
			return RetBtn.transform.position;
		}
		// Any other guide step, or step 33 with nothing to claim, gets this fixed fallback point.
		return new Vector3(-20000, -1000);
	}

	void OnClose()
	{
		if (ListenMouseClick.Me.GetButtonIsCanClick())
		{
			LoadPanel.ClosePanel(name);
		}
	}
}
