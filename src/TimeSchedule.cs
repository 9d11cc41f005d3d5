/*
 * Runs the in-game clock from Update. Once TimeStartRun has been called and no time-out is set,
 * CountTime turns elapsed Time.time into world seconds, advances the active work job, and starts
 * the daily or hourly coroutine when the day or hour field changes. A per-frame batch coroutine,
 * guarded by a flag, refreshes buffs, invasions, monsters, shops and resources one step per frame.
 * St and Et hold the scaled time baseline that Update and CountTime share. Server time and token
 * refresh run as a loop of flags: callbacks set a flag, and the next Update acts on it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.NetServices;
using SimpleJson;
using UnityEngine;

/// <summary>
/// 游戏的时间进度器
/// </summary>
public class TimeSchedule : MonoBehaviour
{
	static TimeSchedule ms_me;

    public static TimeSchedule Me
	{
		get { return ms_me; }
	}
	bool IsTimeOut = false;
	[SerializeField]
	float TimeSpeedPara = 1f;

	/// <summary>
	/// Extra factor on the world-time step, set from the UI. A value of zero freezes the clock, and
	/// because St holds still meanwhile, the whole frozen span is credited in one step once the
	/// value is nonzero again.
	/// </summary>
	float UITimeSpeedPara = 1f;

	GameSystem GSystem;

	/// <summary>
	/// True while WaitEveryTimeUpdate is in flight, so the call made every frame starts at most one
	/// batch at a time.
	/// </summary>
	bool IsWaitEveryTimeUpdate = false;
	private string PayCallback = string.Empty;
	int TimePassVaule = 0;
	/// <summary>
	/// Et and St are Time.time multiplied by TimeSpeed; St is the baseline the next world-time step
	/// is measured from, and stays 0 until it is first set.
	/// </summary>
	private float Et = 0;
	private float St = 0;
	private ProgressInfo ThisProgress;

	bool TimeIsRun = false;
    float StayTimeST = 0f;


	bool IsGetServiceTime = false;
	bool IsResetToken = false;

    public void SetUITimeSpeedPara(float para)
    {
	    UITimeSpeedPara = para;
    }
	void Awake () 
	{
		ms_me = this;
	}


	void Start () 
	{
		GSystem =  PlayerData.Me.GetGSystem();
	}

	public void SetIsTimeOut(bool info)
	{
		IsTimeOut = info;
	}

	public bool GetIsTimeOut()
	{
		return IsTimeOut;
	}

	//每小时更新一次
	public  void UpdateForHour()
	{
		StartCoroutine(WaitHourUpdate());
	}
	
	IEnumerator WaitHourUpdate()
    {

        // Each zero-second wait yields at least one frame, so the hourly steps run in this order
        // across several frames.
        yield return new WaitForSeconds(0f);
		//环境的更新
		Hero.EnvironmentEffectForUpdate();
	    yield return new WaitForSeconds(0f);
	    Hero.UpdateMapEffect();
		
        yield return new WaitForSeconds(0f);
        //更新季节 天气
        WeatherMoudle.UpdateSeason();
        WeatherMoudle.UpdateWeather();
        WeatherMoudle.GetTempIn();
        WeatherMoudle.GetTempOut();
        
        yield return new WaitForSeconds(0f);
        MainPanel.Me.InitBuffHint();
        yield return new WaitForSeconds(0f);
        ShopModule.UpdateDayShop();
        yield return new WaitForSeconds(0f);
        ShopModule.UpdateWeekShop();

	}
	public void UpateForEveryTime()
	{
		if(!IsWaitEveryTimeUpdate)
		{
			IsWaitEveryTimeUpdate =true;
            // Runs once for each batch that starts, not on every frame.
            AdvertisementModule.UpdateOwl();
           StartCoroutine( WaitEveryTimeUpdate());;
		}
	}

	IEnumerator WaitEveryTimeUpdate()
    {
        yield return new WaitForSeconds(0);
        BuffModule.BuffSetUp();
        yield return new WaitForSeconds(0);
        HomeInvasionModule.UpdateHomeInvasion();
        yield return new WaitForSeconds(0);
        WeatherMoudle.FullMoonHappen();
        yield return new WaitForSeconds(0);
        SetTimeInterval();
        yield return new WaitForSeconds(0);
        HomeInvasionInfo info = PlayerData.Me.GethomeInvasion();
        WorldBaseInfo world = PlayerData.Me.GetWorldInfo();
        CSV.animal_attack_def adef = CSV.animal_attack_def.Get(1);
        // Below guide step 36, the next invasion moves to the current world time plus
        // first_happen_time hours, stored as a string of seconds.
        if (PlayerData.Me.GetexplorationSchedule().GuideID < 36)
        {
            info.NextHappenTime = "" + (world.TheWorldTimeLong + adef.first_happen_time* 3600);
        }
        yield return new WaitForSeconds(0);
        Monster.MonsterReLive();
        yield return new WaitForSeconds(0);
        ShopModule.UpdateLimitShop();
        yield return new WaitForSeconds(0);
        UpdateInvasiontime();
        // Cleared before the resource and output updates, which all run in this same frame, so the
        // next Update can start a new batch.
        IsWaitEveryTimeUpdate = false;
        //资源供应地产出更新
        ResourceMapMoudle.UpdateRescourceMonster();
        ResourceMapMoudle.UpdateResourceMap_1();
        ResourceMapMoudle.UpdateResourceMap_2();
        Dictionary<int, List<string>> DropInfoDic = OutPutBuildModule.UpdateOutput();
        if (BuildLvUpPanel.Me != null)
        {
	        BuildLvUpPanel.Me.AddDropHintText(DropInfoDic);
        }
        
	}

    public void UpdateFestivalShop()
    {
        // Called from every Update, but does real work at most once per day, as tracked by
        // FestivalUpdateDay, and never while the festival gift panel is open.
        if (FeastsGiftPanel.Me == null)
        {
            FileShopInfo shopinfo = PlayerData.Me.GetThisFileShopInfo();
            int NowDay = TimeFormat.GetNowDay();
            if (shopinfo.FestivalUpdateDay!=NowDay)
            {
                CSV.holiday_package_mall_def hdef = CSV.holiday_package_mall_def.Get(GSystem.LoginCallBack.FestivalID);
                int FestivalFirstDay = 0;
                // The base day depends on holiday_start_time[1] being 1 or 2, plus
                // holiday_start_time[2]; any other value leaves it at 0. Festival days below count
                // from 1 at this base.
                if (hdef.holiday_start_time[1]==1)
                {
                   FestivalFirstDay =  18627 + hdef.holiday_start_time[2];
                }
                else if (hdef.holiday_start_time[1]==2)
                {
                    FestivalFirstDay = 18658 + hdef.holiday_start_time[2];
                }
                shopinfo.FestivalUpdateDay = NowDay;
                for (int i = 0; i < hdef.package_sell_start_time.Length; i++)
                {
                    int FestivalStartDay = hdef.package_sell_start_time[i];
                    // The window is inclusive: a start of 3 with a duration of 2 ends on festival
                    // day 4.
                    int FestivalEndDay = hdef.package_sell_start_time[i]+hdef.package_sell_continue[i]-1;
                    for (int j = shopinfo.shopInfoList.Count - 1; j >= 0; j--)
                    {
                        if (shopinfo.shopInfoList[j].ShopType==10&&shopinfo.shopInfoList[j].ShopID==hdef.package_id[i])
                        {
                            // && binds tighter than ||, so an entry is removed if it was bought
                            // before its window, or bought in or after the window while today is
                            // past its end. Bought on day 3 with a window of 3 to 4, it is kept on
                            // day 4 and removed on day 5.
                            if (shopinfo.shopInfoList[j].BuyDay-FestivalFirstDay+1>= FestivalStartDay&&NowDay- FestivalFirstDay + 1 > FestivalEndDay||shopinfo.shopInfoList[j].BuyDay-FestivalFirstDay+1< FestivalStartDay)
                            {
                                shopinfo.shopInfoList.RemoveAt(j);
                            }
                            // For each package, only the last matching entry in the list is
                            // checked.
                            break;
                        }
                    }
                }
            }
        }
       
    }
	public  void UpdateFunction()
    {
        StartCoroutine(WaitOpenFunction());
    
	}

	public IEnumerator WaitOpenFunction()
	{

		yield return  new WaitForSeconds(0.5f);
		List<int> OpenFunctionList = new List<int>();
		List<int> PassSceneList = PlayerData.Me.GetexplorationSchedule().PassSceneID;
		List<int> HaveOpenFunctionList = PlayerData.Me.GetexplorationSchedule().OpenFunctionList;
		// Functions already in OpenFunctionList are skipped, but that list is not changed here; a
		// scene ID listed twice adds its functions twice.
		for (int i = 0; i < PassSceneList.Count; i++)
		{
			foreach (var kv in CSV.function_open_def.ms_table)
			{
				if (kv.Value.function_open_type == (int)FunctionOpenType.OpenByMapEventID &&
				    kv.Value.function_open_para1 == PassSceneList[i] && !HaveOpenFunctionList.Contains(kv.Value.id))
				{
					OpenFunctionList.Add(kv.Value.id);
				}
			}
		}

		if (OpenFunctionList.Count > 0)
		{
            LoadPanel.AddPanel("FunctionpenHintPanel");
			FunctionpenHintPanel.Me.Init(OpenFunctionList);
            
		}
        
	}


	public void UpdateInvasiontime()
	{
		HomeInvasionInfo info = PlayerData.Me.GethomeInvasion();
		WorldBaseInfo world = PlayerData.Me.GetWorldInfo();
		// The next invasion moves to now plus CDTime hours only between invasions, for invasion
		// counts 2 to 4, and while the tip for the previous invasion is unfinished.
		if ( !info.InvasionIsHappen && info.InvasionTimes > 1 && info.InvasionTimes < 5
		     && !TaskbarModule.TaskTipsIsFinish(info.InvasionTimes - 1)){
				info.NextHappenTime =  "" + (world.TheWorldTimeLong + info.CDTime* 3600);
			
		}
	}


    //每天更新一次
	public  void UpdateForDay()
	{
		StartCoroutine(WaitDayUpdate());
	}

	IEnumerator WaitDayUpdate()
	{
		// The daily steps run one per frame, and SaveFile runs a frame before the upload attempt.
		yield return new WaitForSeconds(0);
        //更新MainPanel显示的时间
        if (LoadPanel.PanelIsActive("MainPanel"))
        {
	        MainPanel.Me.InitTime();
        }

        yield return new WaitForSeconds(0);
		Monster.MonsterGrow();
		yield return new WaitForSeconds(0);
		PetData.ReduceFoodForDay();//宠物每天的固定食物消耗
		
		yield return new WaitForSeconds(0);
		PlayerTipsModule.UpdateTurtlesInfo();	
		
		yield return new WaitForSeconds(0);
		MainApp.Me.SaveFile();
        
        yield return new WaitForSeconds(0);
		//尝试压缩上传
 		ServicesDataMethod.Me.ZipFileToUp();

        
	  
	}

    //获得游戏内的小时

	public int GetHour()
	{
		WorldBaseInfo ms_WorldInfo = PlayerData.Me.GetWorldInfo();
		// Splits the formatted world time on '|' and takes the second field; for "3|14|25" the
		// hour is 14.
		string[]strr = TimeFormat.GetTimeFormat_1(ms_WorldInfo.TheWorldTimeLong, "日时分", "|").Split('|');
		int hour = int.Parse(strr[1]);
		return hour;
	}





    /// <summary>
    /// 设置时间段
    /// </summary>
    public void SetTimeInterval()
    {
	    WorldBaseInfo Data = PlayerData.Me.GetWorldInfo();
	    string[]strr = TimeFormat.GetTimeFormat_1(Data.TheWorldTimeLong, "日时分", "|").Split('|');
	    int Hour = int.Parse(strr[1]);
	    CSV.season season = CSV.season.Get(Data.SeasonID);
	    // Both bounds are exclusive: with a begin of 6 and an end of 18, hours 7 to 17 are day,
	    // and hours 6 and 18 are night.
	    if (Hour>season.day_time_begin&& Hour<season.day_time_end)
	    {
		    Data.TimeInterval = (int) TimeInterval.Diurnal;
	    }
	    else
	    {
		    Data.TimeInterval = (int) TimeInterval.Night;
	    }
	    // The pocket watch holds what is left of the night's search for the butterflies (from the
	    // scratch card's 100% until the lizard man comes); the night ends as the hour after
	    // day_time_begin starts.
	    ExplorationSchedule Schedule = PlayerData.Me.GetexplorationSchedule();
	    long Left = 0;
	    if (Data.TimeInterval == (int) TimeInterval.Night && Schedule.IsShowButterfly && !Schedule.LizardManIsShow)
	    {
		    // Seconds until hour day_time_begin+1, measured from the world seconds mod 86400 and
		    // wrapped to the next day when not positive. With a begin of 6 at 22:00: 25200 - 79200
		    // = -54000, plus 86400 gives 32400, shown as 9 h 0 m 0 s. Outside this case all three
		    // fields are 0.
		    Left = ((long) season.day_time_begin + 1) * 3600 - Data.TheWorldTimeLong % 86400;
		    Left = Left > 0 ? Left : Left + 86400;
	    }
	    Schedule.PocketWatch_Hour = (int) (Left / 3600);
	    Schedule.PocketWatch_Minutes = (int) (Left % 3600 / 60);
	    Schedule.PocketWatch_Seconds = (int) (Left % 60);
    }

    /// <summary>
    /// 计算更新游戏时间
    /// </summary>
    public void CountTime()
	{
		WorldBaseInfo Data = PlayerData.Me.GetWorldInfo();
		HeroInfo Hero = PlayerData.Me.GetHero();
		TimeUpadteInfo timeinfo = PlayerData.Me.GetTimeUpadteInfo();
		//确定每分钟，每小时的跳转状况
		long NowTime = Data.TheWorldTimeLong;
		if (Hero.heroState.IsSleep)
		{
			TimePassVaule = (int)FoodStats.Sleep;
		}else
		{
			TimePassVaule = (int)FoodStats.None;
		}
		
		// Et is truncated to a whole number, and St moves only when Wt > 0, so short frames build
		// up instead of being lost. With TimeSpeed 60 and all factors 1, St 600 and Time.time
		// 10.01 give Et 600 and Wt 0; the step is taken once Et reaches 601.
		Et = (long)(Time.time*Data.TimeSpeed);
		long Wt = (long)((Et - St)*TimePassVaule*TimeSpeedPara*UITimeSpeedPara);
		if (Wt>0)
		{

			Data.TheWorldTimeLong = NowTime + Wt;
			
			UpdateProcess(Wt);
			string[] strr = TimeFormat.GetTimeFormat_2(NowTime + Wt, "日时分", "|").Split('|');
		   
			int Day = int.Parse(strr[0]);
               
			// Any change in the day or hour field counts, so a jump over several hours fires a
			// single hourly update. SurvivalDays only ever rises, and the leaderboard receives it
			// only on a new maximum.
			if (Day !=timeinfo.LastUpdateDay)
			{
				timeinfo.LastUpdateDay = Day;
				if (PlayerData.Me.GetGAchievement().SurvivalDays<Day)
				{
					PlayerData.Me.GetGAchievement().SurvivalDays = Day;
					LeaderboardMoudle.SubmitDaysScore(PlayerData.Me.GetGAchievement().SurvivalDays);
				}
				UpdateForDay();
				
				ServicesDataMethod.Me.reportScore(CSV.rank_list_def.Get(1).rank_list_id, TaskType.StoryTaskFinishOne);
			}
			if (int.Parse(strr[1]) != timeinfo.LastUpdateHour)
			{
				timeinfo.LastUpdateHour = int.Parse(strr[1]);
				UpdateForHour();
			}

			St = Et;

		}
		
	}

	//更新工作进度
	void UpdateProcess(long passTime)
	{
		if (ThisProgress == null)
		{
			ThisProgress = PlayerData.Me.GetprogressInfo();
		}

		if (ThisProgress!=null&&ThisProgress.ID>0)
		{
			//计算流逝时间的速度
			float Sufficiency = 1f;

			// A sped-up job advances by quicken_time_button times the elapsed world time,
			// truncated to whole units.
			if (ThisProgress.IsSeedUp)
			{
				CSV.work_quicken_def wqd = CSV.work_quicken_def.Get(1);
				Sufficiency = wqd.quicken_time_button;
			}
			CSV.work_desk_def desc = CSV.work_desk_def.Get(ThisProgress.ID);

				long nowPassTime = long.Parse(ThisProgress.passTime) + (long)(passTime * Sufficiency);
				ThisProgress.passTime = "" + nowPassTime;
				
				// At most one unit completes per call, and the overshoot carries over: a need of
				// 100, a stored 90 and a step of 30 give 120, one item, and 20 left. A larger
				// overshoot finishes further units on later calls.
				if (nowPassTime >= desc.need_time)
				{
					ThisProgress.ResidualsNum -= 1;
					ThisProgress.FinishNum += 1;
					
					DropModule.AddDropProp(desc.process_item_type,desc.process_item_id,desc.process_item_quantity);
					GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc((int) GuideDescID.GetProp) +
					                                PropModule.GetPropName(desc.process_item_type, desc.process_item_id) +
					                                "*" + desc.process_item_quantity);
					ThisProgress.passTime = "" + (nowPassTime  - desc.need_time);
					
					ServicesDataMethod.Me.reportScore(CSV.rank_list_def.Get(3).rank_list_id, TaskType.StoryTaskFinishOne);

                }

				// Once no units remain, the job returns to idle with ID 0 and its counters
				// cleared.
				if (ThisProgress.ResidualsNum <= 0)
				{
					ThisProgress.ID = 0;
					ThisProgress.passTime = "" + (int) WorkState.Space;
					ThisProgress.ResidualsNum = 0;
					ThisProgress.FinishNum = 0;
				}
			
		}

	}
	//更新游戏时间状态
	public void TimeStartRun()
	{
		TimeIsRun = true;
	}

	public bool GetTimeIsRun()
	{
		return TimeIsRun;
	}

	void DeadState()
	{
		HeroInfo ThisHero = PlayerData.Me.GetHero();
		if (ThisHero.Hp <= 0&&!LoadPanel.PanelIsActive("FightEventPanel")&&!LoadPanel.PanelIsActive("OtherEventPanel"))
		{
			LoadPanel.AddPanel("DeadPanel");
		}
		
	}

    //计算总共消耗的时间
    void SetMapStayTime()
    {
        // Adds one for each gap of more than a second and restarts from the current frame, so the
        // ticks fall a little over a second apart.
        if (Time.time-StayTimeST>1)
        {
            PlayerData.Me.SetStayTime(PlayerData.Me.GetStayTime()+1);
            StayTimeST = Time.time;
        }
       

    }

    //刷新视屏广告
    void  UpdateLoadAd()
	{
		// A load is attempted at most every 120 seconds, or at once while LastLoadAdTime is 0, and
		// only on Android with no local ad present and none loading. The timestamp updates even
		// when nothing was loaded.
		if (GSystem.ThisAdViewInfo.LastLoadAdTime == 0
		    || Time.time - GSystem.ThisAdViewInfo.LastLoadAdTime > 120f)
		{
			if (!GSystem.ThisAdViewInfo.IshavelocalAd &&!GSystem.ThisAdViewInfo.IsLoadingAD)
			{
				if (Application.platform == RuntimePlatform.Android)
				{
					Android_AD.Me.LoadAd();
				}
			}

			GSystem.ThisAdViewInfo.LastLoadAdTime = Time.time;
		}
	}

	public void SetIsGetServiceTime(){
		IsGetServiceTime = true;
	}
	private void ResetToken()
	{
		// Works on a freshly fetched GSystem. On code 200 it stores the new token and openid and
		// sets IsGetServiceTime, so the next Update asks for server time again.
		IsResetToken = false;
		GameSystem GSystem = PlayerData.Me.GetGSystem();
		
		StartCoroutine(UserService.Instance.UserResetToken(GSystem.LoginCallBack.LoginID,GSystem.LoginCallBack.PassWorld,GSystem.userInformation.bindingType,data =>
		{
			if(data["code"].ToString() == "200")
			{
				GSystem.LoginCallBack.access_token = (string)data["access_token"];
				JsonObject userInfo = (JsonObject)data["userInfo"];
				GSystem.LoginCallBack.openID = (string)userInfo["openid"] ;
				IsGetServiceTime = true;
			}
		}));
	}
	private void GetServiceTime(){
		// The flags are cleared before the request so that Update doesn't send it again every
		// frame. On code 10000, curTime is divided by 1000, offset, and paired with the current
		// Time.time; on 403 the next Update resets the token; any other code is only logged.
		IsGetServiceTime = false;
		IsResetToken = false;
		GameSystem GSystem = PlayerData.Me.GetGSystem();
		GameHttpService.Instance.getCurTime(data =>
		{

			if((string)data["code"].ToString() =="10000")
			{
				PlayerData.Me.GetTimeSystem().RealTime =  double.Parse((string)data["curTime"].ToString())/1000+28800;
				PlayerData.Me.GetTimeSystem().IntoGameTime = Time.time;
			}
			else if(data["code"].ToString() == "403")
			{
				IsResetToken =true;
			}else
			{
				UnityEngine.Debug.Log("获取服务器时间失败：" +(string)data["code"].ToString());
			}
			
		});
			
				
	}

	/// <summary>
	/// 启动Start后，异步读取部分ui，提高主界面的迅速进入游戏几率
	/// </summary>
	public void  LoadBigPanel()
	{
		StartCoroutine(waitLoadBigPanel());
	}

	IEnumerator waitLoadBigPanel()
	{
		List<string> spname = new List<string>();
		spname.Add("SkillSetPanel");
		spname.Add("ShopPanel");
		spname.Add("PlayerInfoPanel");
		for (int i = 0; i < spname.Count; i++)
		{
			yield return new WaitForSeconds(0.1f);
			LoadPanel.SetPanelDic(spname[i]);
			if (i==spname.Count-1)
			{
				Debug.Log("UI讀取結束");
			}
		}
		
	}
	void Update()
	{
		// A token reset takes priority over fetching server time, and the fetch also waits until
		// an access token has been set.
		if (IsResetToken)
		{
			ResetToken();
		}else if (IsGetServiceTime && GSystem.LoginCallBack.access_token != "")
		{
			GetServiceTime();
		
			
		}
		if (!IsTimeOut)
		{
			if (TimeIsRun)
			{
				// An St of 0 marks an unset baseline; seeding it here stops the first CountTime
				// from crediting all the time since launch.
				if (St == 0)
				{
					WorldBaseInfo Data = PlayerData.Me.GetWorldInfo();
				    St = Time.time * Data.TimeSpeed;
				}
				CountTime();
				
				UpateForEveryTime();
				
				DeadState();
				
				SetMapStayTime();
				
				if (Application.platform == RuntimePlatform.Android)
				{
					//播放视屏广告
					if (PlayerData.Me.GetPlatform() == "TAPTAP" || PlayerData.Me.GetPlatform() == "3839"||PlayerData.Me.GetPlatform() == "FNGAME")
					{
						Example.Me.ExpressRewardAdPreloading();
						
					}else
					{
						UpdateLoadAd();
					}
				}else if (Application.platform == RuntimePlatform.IPhonePlayer)
				{
					Example.Me.ExpressRewardAdPreloading();
				}

				UpdateFestivalShop();

			}

		}
		else
		{
			// While timed out, the baseline follows Time.time every frame, so that period is never
			// credited to world time; an active SleepPanel ends the time-out.
			if (LoadPanel.PanelIsActive("SleepPanel"))
			{
				IsTimeOut = false;
			}

			WorldBaseInfo Data = PlayerData.Me.GetWorldInfo();
			St = Time.time * Data.TimeSpeed;

		}
	}

}
