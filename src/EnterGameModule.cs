using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The step into play: from a new hero after the story (CreateGame), or from a loaded save slot or
/// a revive (ContinueGame). It opens the main panel and the hero's map, picks up an unfinished
/// guide and starts the game clock.
/// </summary>
public class EnterGameModule : MonoBehaviour
{
	//起始引导的最后一步(GuidePanel的MaxStartGuide)与家园引导的范围
	const int MaxStartGuide = 54;
	const int MinHomeGuide = 100;
	const int MaxHomeGuide = 113;

	// The panel preloading and the play-time watch are started once per run.
	static bool IsRunStarted = false;

	/// <summary>
	/// 新游戏：初始化四季、天气、气温、基地建筑、神坛材料、第一次家园入侵和限时商店后进入
	/// </summary>
	public static void CreateGame()
	{
		WeatherMoudle.InitSeason();
		WeatherMoudle.UpdateWeather();
		WeatherMoudle.GetTempIn();
		WeatherMoudle.GetTempOut();
		BuildGenerate.InitFunctionBuild();
		PlayerTipsModule.InitSummonMaterialNum();
		HomeInvasionModule.InitInvasion();
		ShopModule.InitShopInfo();
		// Every task is under way (state 1) from the start, so that its completion opens the
		// panels that TaskbarModule ties to it (the rating, energy detection).
		foreach (int TaskID in CSV.achievement_role_function.ms_table.Keys)
		{
			PlayerData.Me.GetTaskbarDic()[string.Empty + TaskID] = new TaskbarNature { TaskbarID = TaskID };
		}
		EnterGame();
	}

	/// <summary>
	/// 继续游戏：读档或复活后进入
	/// </summary>
	public static void ContinueGame()
	{
		Monster.ResetMonsterPosition();
		EnterGame();
	}

	/// <summary>
	/// Grants a bought drop to the game in play and notes it there, so that every drop in
	/// InitialDropIDList reaches each save once.
	/// </summary>
	public static void PurchaseDrop(int DropID)
	{
		List<string> DropInfoList = DropModule.AnalysisDrop(DropID);
		if (DropInfoList != null)
		{
			DropModule.AddDropProp(DropInfoList);
		}
		PlayerData.Me.GetInitialPurchaseDrop().Add(DropID);
	}

	static void EnterGame()
	{
		// Bought drops that this save has not had yet, counted one for one.
		List<int> Dropped = new List<int>(PlayerData.Me.GetInitialPurchaseDrop());
		List<int> Bought = new List<int>(PlayerData.Me.GetGProperty().functionAccess.InitialDropIDList);
		for (int i = 0; i < Bought.Count; i++)
		{
			if (!Dropped.Remove(Bought[i]))
			{
				PurchaseDrop(Bought[i]);
			}
		}

		LoadPanel.AddPanel("MainPanel");
		MapJumpModule.MapJump(PlayerData.Me.GetHero().MoveState.MapID);

		int GuideID = PlayerData.Me.GetexplorationSchedule().GuideID;
		if (GuideID <= MaxStartGuide)
		{
			LoadPanel.AddPanel("GuidePanel");
			GuidePanel.Me.InitStartGuideID();
		}
		else if (GuideID >= MinHomeGuide && GuideID <= MaxHomeGuide)
		{
			LoadPanel.AddPanel("GuidePanel");
			GuidePanel.Me.InitHomeGuideID();
		}

		TimeSchedule.Me.TimeStartRun();
		if (!IsRunStarted)
		{
			IsRunStarted = true;
			TimeSchedule.Me.LoadBigPanel();
			TimeSchedule.Me.StartCoroutine(WatchPlayTime());
		}
	}

	//防沉迷：每秒检查一次今天的游戏时长
	static IEnumerator WatchPlayTime()
	{
		while (true)
		{
			ServicesModule.UpdatePlayTime();
			yield return new WaitForSeconds(1f);
		}
	}
}
