/*
 * Drives the world's season, weather, temperatures and full-moon werewolf schedule, all stored on
 * PlayerData.Me's world and full-moon objects. Start times are kept as strings of TheWorldTimeLong
 * and parsed back, and durations are compared as hours*3600 or days*86400. InitSeason must
 * therefore set SeasonStartTime before UpdateSeason runs. Weather picks use a weighted roll out of
 * 10000 over the season's table, switching to a special weight column while the player is defeated
 * by mutants and the purifier is not open. Each change re-runs Hero.InitLiftAttrrib and updates
 * sound and any open panels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WeatherMoudle : MonoBehaviour {
	
	/// <summary>
	/// 初始化四季.
	/// </summary>
	public static void InitSeason(){
		WorldBaseInfo worldInfo = PlayerData.Me.GetWorldInfo();

		// Takes the first row flagged start_season = 1 in dictionary enumeration order; if no row
		// is flagged, nothing is set.
		foreach (KeyValuePair<int, CSV.season> item in CSV.season.ms_table) {
			if (item.Value.start_season == 1) {
				worldInfo.SeasonID = item.Value.id;
				worldInfo.SeasonContinueTime = Random.Range(item.Value.include_day_low,item.Value.include_day_up);
				worldInfo.SeasonStartTime = "" + worldInfo.TheWorldTimeLong;
				break;
			}
		}
	}
	
	
	/// <summary>
	/// 四季 更改逻辑
	/// </summary>
	public static void UpdateSeason(){
		WorldBaseInfo worldInfo = PlayerData.Me.GetWorldInfo();
		
		// Elapsed world time is compared with the season's length in days times 86400.
		if (worldInfo.TheWorldTimeLong - long.Parse(worldInfo.SeasonStartTime) > worldInfo.SeasonContinueTime*3600*24) {
			//下一个季节
			if(worldInfo.SeasonID<54){
				worldInfo.SeasonID ++;
			}
			else{
				worldInfo.SeasonID = 51;
			}
			
			CSV.season beginseason = CSV.season.Get(worldInfo.SeasonID);
			worldInfo.SeasonContinueTime = Random.Range(beginseason.include_day_low,beginseason.include_day_up);
			worldInfo.SeasonStartTime = "" + worldInfo.TheWorldTimeLong;
			GameHintPanel.Me.InitMarquee(DescFormat.GetDesc(beginseason.season_change_desc));
			
			Hero.InitLiftAttrrib();
			AudioPanel.Me.InitWeatherSound();
			//生态调整
			if (HomeFunctionPanel.Me != null) {
				HomeFunctionPanel.Me.SetHomeMap();
			}
		}
	}
	
	/// <summary>
	/// 白天到晚上更新天气
	/// </summary>
	public static void UpdateWeather(){
		WorldBaseInfo worldInfo = PlayerData.Me.GetWorldInfo();
		ExplorationSchedule es = PlayerData.Me.GetexplorationSchedule ();

		//第一次生成天气
		if (worldInfo.WeatherID == 0) {
			
			CSV.season beginseason = CSV.season.Get(worldInfo.SeasonID);
			
			// Weighted pick: the roll, 0 to 9999, is reduced by each weight in turn until it falls
			// under one. E.g. weights 3000, 5000, 2000 and roll 4000 give 4000-3000 = 1000, which
			// is under 5000, so entry 1 is picked. If the weights run out first, nothing is picked
			// and the ID stays as it was.
			int randProbility = Random.Range(0,10000);
			for(int i=0;i<beginseason.weather_happen.Length;i++){
				int probability = beginseason.prop_happen[i];
				if (es.IsDefeatedByMutants && !es.IsOpenPurifier){
					probability = beginseason.prop_happen_special[i];
				}
				if(randProbility < probability){
					worldInfo.WeatherID = beginseason.weather_happen[i];					
					
					CSV.weather beginWeather = CSV.weather.Get(worldInfo.WeatherID);
					worldInfo.WeatherContinueTime = Random.Range(beginWeather.low_last_time,beginWeather.up_last_time);
					worldInfo.WeatherStartTime = "" + worldInfo.TheWorldTimeLong;
					//设置天气音效
					AudioPanel.Me.SetWeatherAudio(worldInfo.WeatherID);
					//生成下一个天气
					break;
				}else{
					randProbility -= probability;
				}
			}
			
			randProbility = Random.Range(0,10000);
			for(int i=0;i<beginseason.weather_happen.Length;i++){
				int probability = beginseason.prop_happen[i];
				if (es.IsDefeatedByMutants && !es.IsOpenPurifier){
					probability = beginseason.prop_happen_special[i];
				}
				if(randProbility < probability) {
					worldInfo.NextWeatherID = beginseason.weather_happen[i];					
								
					CSV.weather currentWeather = CSV.weather.Get(worldInfo.WeatherID);
					worldInfo.NextWeatherContinueTime = Random.Range(currentWeather.low_last_time,currentWeather.up_last_time);
					break;
				}else{
					randProbility -= probability;
				}
			}
			
			Hero.InitLiftAttrrib();
		}
		//天气到点更替
		else if(worldInfo.WeatherContinueTime==0 ||
			worldInfo.TheWorldTimeLong - long.Parse(worldInfo.WeatherStartTime) > worldInfo.WeatherContinueTime*3600){

			// Reached when the current weather's duration in hours has elapsed or is zero. A
			// missing next weather repeats the current one with its old duration.
			if(worldInfo.NextWeatherID == 0){//万一发生下一个天气为空的时候
				worldInfo.NextWeatherID = worldInfo.WeatherID;
				worldInfo.NextWeatherContinueTime = worldInfo.WeatherContinueTime;
			}

			// The queued next weather becomes current, and a new next weather is rolled below.
			worldInfo.WeatherID = worldInfo.NextWeatherID;
			//感染以后的天气只能是白天晴好不刮风的天气
			if (es.IsDefeatedByMutants && !es.IsOpenPurifier){
				// While infected, the new weather lasts a fixed 6 hours whatever duration was
				// rolled.
				worldInfo.WeatherContinueTime = 6;
			}else{
				worldInfo.WeatherContinueTime = worldInfo.NextWeatherContinueTime;
			}
			worldInfo.WeatherStartTime = "" + worldInfo.TheWorldTimeLong;
			//设置天气音效
			AudioPanel.Me.SetWeatherAudio(worldInfo.WeatherID);
			
			CSV.season beginseason = CSV.season.Get(worldInfo.SeasonID);
			
			int randProbility = Random.Range(0,10000);
			for(int i=0;i<beginseason.weather_happen.Length;i++){
				int probability = beginseason.prop_happen[i];
				if (es.IsDefeatedByMutants && !es.IsOpenPurifier){
					probability = beginseason.prop_happen_special[i];
				}
				if(randProbility < probability) {
					worldInfo.NextWeatherID = beginseason.weather_happen[i];
								
					CSV.weather beginWeather = CSV.weather.Get(worldInfo.WeatherID);
					worldInfo.NextWeatherContinueTime = Random.Range(beginWeather.low_last_time,beginWeather.up_last_time);
					break;
				}else{
					randProbility -= probability;
				}
			}
			
			Hero.InitLiftAttrrib();
			if (SceneMapPanel.Me != null) {
				SceneMapPanel.Me.SetWidgetIDList();
				SceneMapPanel.Me.InitWidgetList();
			}
		}
	}
	
	/// <summary>
	/// 根据四季和天气气温修正生成室内气温.
	/// </summary>
	public static void GetTempIn(){
		WorldBaseInfo worldInfo = PlayerData.Me.GetWorldInfo();
		
		CSV.season beginseason = CSV.season.Get(worldInfo.SeasonID);
		CSV.weather beginWeather = CSV.weather.Get(worldInfo.WeatherID);
		HeroInfo hero = PlayerData.Me.GetHero();

		// The result is a random season base, plus the weather's indoor amend, plus a time-of-day
		// amend, plus an instance offset. E.g. hour 14 falls in 12 to 17 and adds noon_temp_amend,
		// while hour 3 falls outside every range and adds night_temp_amend.
		float Temperature = Random.Range(beginseason.indoor_temp_low,beginseason.indoor_temp_up) + beginWeather.temp_amend_indoor;
		int hour = TimeSchedule.Me.GetHour();
		if (hour >= 6 && hour < 12)
		{
			Temperature += beginseason.morning_temp_amend;
		}
		else if (hour >= 12 && hour < 18)
		{
			Temperature += beginseason.noon_temp_amend;
		}
		else if (hour >= 18 && hour < 24)
		{
			Temperature += beginseason.afternoon_temp_amend;
		}
		else
		{
			Temperature += beginseason.night_temp_amend;
		}
		
		// Map 100 gets no instance offset; any other map with an instance row adds a random offset
		// drawn from that row's range.
		if (hero.MoveState.MapID != 100) {
			CSV.instance_def _inst = CSV.instance_def.Get(hero.MoveState.MapID);
			if (_inst != null) {
				Temperature += Random.Range(_inst.instance_temp_min, _inst.instance_temp_max);
			}
		}
		
		worldInfo.Temperature_Home = ""+Temperature;
		 //在副本或神谕祭坛计算角色体温状态,主界面不计算。
		if (hero.MoveState.MapID == 1000 || hero.MoveState.MapID == 101 ) {
			Hero.GetTemState();
		}
		
		if (MainAttribInfoPanel.Me != null) {
			MainAttribInfoPanel.Me.ResetInfo ();
		}		
	}
	
	/// <summary>
	/// 根据四季和天气气温修正生成室外气温.
	/// </summary>
	public static void GetTempOut(){
		WorldBaseInfo worldInfo = PlayerData.Me.GetWorldInfo();
		
		CSV.season beginseason = CSV.season.Get(worldInfo.SeasonID);
		CSV.weather beginWeather = CSV.weather.Get(worldInfo.WeatherID);
		HeroInfo hero = PlayerData.Me.GetHero();
		
		float Temperature = Random.Range(beginseason.outdoor_temp_low,beginseason.outdoor_temp_up) + beginWeather.temp_amend_outdoor;
		int hour = TimeSchedule.Me.GetHour();
		if (hour >= 6 && hour < 12)
		{
			Temperature += beginseason.morning_temp_amend;
		}
		else if (hour >= 12 && hour < 18)
		{
			Temperature += beginseason.noon_temp_amend;
		}
		else if (hour >= 18 && hour < 24)
		{
			Temperature += beginseason.afternoon_temp_amend;
		}
		else
		{
			Temperature += beginseason.night_temp_amend;
		}
		
		if (hero.MoveState.MapID != 100) {
			CSV.instance_def _inst = CSV.instance_def.Get(hero.MoveState.MapID);
			if (_inst != null) {
				Temperature += Random.Range(_inst.instance_temp_min, _inst.instance_temp_max);
			}
		}
		
		// Stored as text on the world info, as the indoor value is.
		worldInfo.Temperature_Out = ""+Temperature;
		//只在户外或废土 计算角色体温状态.	
		if (hero.MoveState.MapID != 1000 && hero.MoveState.MapID != 101 ) {
			Hero.GetTemState();
		}

		if (MainAttribInfoPanel.Me != null) {
			MainAttribInfoPanel.Me.ResetInfo ();
		}	
	}

	
	
	/// <summary>
	/// 狼人发生时间
	/// </summary>
	public static void FullMoonTime(){		
		CSV.werewolf wereState = CSV.werewolf.Get(1);
		FullMoon fullMoonInfo = PlayerData.Me.GetFullMoon();

		//第一次发生，或者奇数周必发生，偶数周随机发生
		if( fullMoonInfo.NextTimeDay == 0 || fullMoonInfo.NextTimeDay/7%2==0){
			if(Random.Range(0,10000) < wereState.happen_rand){
				fullMoonInfo.NextTimeDay += 7;
			}else{
				fullMoonInfo.NextTimeDay += 14;
			}
		}else{
			fullMoonInfo.NextTimeDay += 7;
		}

		// The event starts at begin_time on that day and lasts last_time hours.
		fullMoonInfo.NextTimeHour = wereState.begin_time;
		fullMoonInfo.Continue = wereState.last_time;
	}
	/// <summary>
	/// 狼人发生
	/// </summary>
	public static void FullMoonHappen(){
		FullMoon fullMoonInfo = PlayerData.Me.GetFullMoon();
		WorldBaseInfo worldInfo = PlayerData.Me.GetWorldInfo();
		// World time is formatted with '|' separators, and its first two fields are read as day
		// and hour.
		string []DayAndHour = TimeFormat.GetTimeFormat_2(worldInfo.TheWorldTimeLong, "日时分", "|").Split(new char[]{'|'});
		int day = int.Parse(DayAndHour[0]);
		int hour = int.Parse(DayAndHour[1]);
		
		//发生
		if(fullMoonInfo.state == false){
			// The event starts only on an exact day-and-hour match. If the scheduled day has
			// already passed without a match, a new date is scheduled instead.
			if( fullMoonInfo.NextTimeDay == day && fullMoonInfo.NextTimeHour == hour ){
				fullMoonInfo.state = true;
				fullMoonInfo.StartTime = ""+worldInfo.TheWorldTimeLong;
			}else if(fullMoonInfo.NextTimeDay < day ){
				FullMoonTime();
			}
		}else{
			// The event ends once Continue hours of world time have passed since StartTime, and
			// the next one is then scheduled.
			if(worldInfo.TheWorldTimeLong - long.Parse(fullMoonInfo.StartTime) > fullMoonInfo.Continue*3600 ){
				fullMoonInfo.state = false;
				FullMoonTime();
			}
		}
	}
}
