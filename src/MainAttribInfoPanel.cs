/*
 * Shows details for one of seven attributes, picked by the number passed to Init: 1 to 3 (hp,
 * vigor, food) use the Type_2 layout with current/max value, status buffs, quick-use items and an
 * ad button, while 4 to 7 (season, weather, temperature, time) use the Type_1 layout. Init stores
 * the number in m_AttribType, which Update, ResetInfo, the ad button and the item-use callback
 * reuse to redraw or act on the same attribute. Items are held as "type_id" strings that also name
 * the cloned icons, so a click can be parsed back into type and ID before PropInfoPanel opens.
 * Update redraws the season, weather and clock views every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MainAttribInfoPanel : MonoBehaviour {

/// <summary>
/// 1：生命
/// 2：体力
/// 3：食物
/// 4：季节
/// 5：天气
/// 6：温度
/// 7：时间
/// </summary>
	static MainAttribInfoPanel ms_me;
	/// <summary>
	/// Assigned in Awake, so it points at the most recently woken panel and is null before any has
	/// woken.
	/// </summary>
	public static MainAttribInfoPanel Me {
		get { return ms_me; }
	}
	/// <summary>
	/// Entries are "type_id" strings, such as "100_5" for food 5 or "101_5" for drug 5.
	/// </summary>
	List <string> PropList = new List<string>();	//可使用的物品
	/// <summary>
	/// Same format as PropList; these are listed after the items in stock.
	/// </summary>
	List <string> NullPropList = new List<string>();	//可使用的物品-数量为空的
	/// <summary>
	/// Name of the last clicked icon, which UsePropCallback parses again when the item is used.
	/// </summary>
	string ClickPropName = string.Empty;
	/// <summary>
	/// The attribute number from the latest Init call; values outside 1 to 7 draw nothing and are
	/// not refreshed by Update.
	/// </summary>
	int m_AttribType;
	Transform Type_1;
	Transform Type_2;
	ScrollRect ScrollViewTrans;
	/// <summary>
	/// Holds the buff rows of the Type_2 layout, not the item icons, which live under Prop.
	/// </summary>
	Transform ContentTrans;

	HeroInfo hero;
	Backpack MyBackpack;
	WorldBaseInfo WorldInfor;
	void Awake () {

		ms_me = this;
		Type_1 = transform.Find("Type_1");
		Type_2 = transform.Find("Type_2");
		ScrollViewTrans = Type_2.Find("Scroll View").GetComponent<ScrollRect>();
		ContentTrans = Type_2.Find("Scroll View/Viewport/Content");

		hero = PlayerData.Me.GetHero();
		MyBackpack = PlayerData.Me.GetbackpackInfo();
		WorldInfor = PlayerData.Me.GetWorldInfo();
	}


	/// <summary>
	/// Rebuilds both lists from scratch on every call, so the icons always match the current
	/// backpack counts.
	/// </summary>
	void InitPropList(int type){

		PropList.Clear();
		NullPropList.Clear();

		foreach(var item in CSV.food_def.ms_table){

			// quick_use_type is indexed from zero, so attribute type 1 reads element 0; only a
			// value of exactly 1 marks the item as usable for this attribute.
			if(item.Value.quick_use_type[type-1] == 1){

				int num = BackpackModule.GetPropNum(100,item.Value.id);
				if(num > 0){
					// 100 is the type passed for food entries and 101 for drug entries, both for
					// the count lookup and the stored key.
					PropList.Add(100 + "_" + item.Value.id);
				}else{
					NullPropList.Add(100 + "_" + item.Value.id);
				}
			}
		}

		foreach(var item in CSV.drug_def.ms_table){

			if(item.Value.quick_use_type[type-1] == 1){
				
				int num = BackpackModule.GetPropNum(101,item.Value.id);
				if(num > 0){
					PropList.Add(101 + "_" + item.Value.id);
				}else{
					NullPropList.Add(101 + "_" + item.Value.id);
				}
			}
		}
	}



	/// <summary>
	/// 生成物品图标
	/// </summary>
	void CreatePropIcon(){

		// Clears the old icons first, so repeated redraws do not pile up clones.
		DeleteNoUsePanel.DeleteChild(Type_2.Find("Prop/Scroll View/Viewport/Content"));

		for(int i=0;i < PropList.Count;i++){

			int propType = int.Parse(PropList[i].Split('_')[0]);
			int propID = int.Parse(PropList[i].Split('_')[1]);

			ClonePropItem(propType,propID);
		}

		// Zero-count items are cloned after the stocked ones, so they appear at the end of the
		// list with a count of 0.
		for(int j=0;j < NullPropList.Count;j++){
			
			int propType = int.Parse(NullPropList[j].Split('_')[0]);
			int propID = int.Parse(NullPropList[j].Split('_')[1]);
			
			ClonePropItem(propType,propID);
		}

	}

	void ClonePropItem(int propType,int propID){

		Transform prefab = Instantiate(Type_2.Find("Prop/PropItem"));
		prefab.SetParent(Type_2.Find("Prop/Scroll View/Viewport/Content"));
		prefab.gameObject.SetActive(true);
		prefab.localScale = Vector3.one;
		// The name is the same "type_id" key, which OnClickPropIcon splits on '_' to recover the
		// type and ID.
		prefab.name = string.Empty + propType + "_" + propID;

		prefab.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(propType,propID);
		prefab.Find("Image/Num").GetComponent<Text>().text = string.Empty + BackpackModule.GetPropNum(propType,propID);
	}



	public void Init (int AttribType) {

		m_AttribType = AttribType;

		// Each branch switches to its layout and fills it; no branch runs for any other number.
		if(AttribType == 1){

			InitHpInfo();

		}else if(AttribType == 2){

			InitVigorInfo();

		}else if(AttribType == 3){

			InitFoodInfo();

		}else if(AttribType == 4){

			InitSeasonInfo();

		}else if(AttribType == 5){

			InitWeatherInfo();

		}else if(AttribType == 6){

			InitTempInfo();

		}else if(AttribType == 7){

			InitTimeInfo();
		}

	}


	public void InitHpInfo(){


		// Hides the Type_1 layout so only one of the two layouts shows at a time.
		Type_1.gameObject.SetActive(false);
		Type_2.gameObject.SetActive(true);
		Type_2.Find("Info/Image/Icon").GetComponent<Image>().sprite = LoadSprite.GetMainPanel("Hp_Full");
		Type_2.Find("Info/Image/Icon").GetComponent<Image>().SetNativeSize();
		Type_2.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(27);
		// Both current and maximum are cast to int, which truncates them, so 57.9 of 100 shows as
		// "57/100".
		Type_2.Find("Info/Text").GetComponent<Text>().text = (int)hero.Hp + "/" + (int)Hero.GetHeroAttrib(1);
		// The general tip set here is blanked later by InitType2BuffInfo if any buff row is shown,
		// so this line must run before that call.
		Type_2.Find("Desc/Desc").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(1).main_tips);

		Type_2.Find("ViewAd/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1084);
		Type_2.Find("ViewAd/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1085);

		// Attribute 1 selects quick_use_type[0].
		InitPropList(1);
		Type_2.Find("Prop").gameObject.SetActive(true);
		CreatePropIcon();


		// Both injury states are passed; a zero entry is skipped by InitType2BuffInfo.
		List<int> BuffIdList = new List<int>();
		BuffIdList.Add(hero.lifeAttribState.Inner_injuryState);
		BuffIdList.Add(hero.lifeAttribState.Outer_injuryState);
		InitType2BuffInfo(BuffIdList);

	}




	public void InitVigorInfo(){
		
		Type_1.gameObject.SetActive(false);
		Type_2.gameObject.SetActive(true);
		Type_2.Find("Info/Image/Icon").GetComponent<Image>().sprite = LoadSprite.GetMainPanel("Vigor_Full");
		Type_2.Find("Info/Image/Icon").GetComponent<Image>().SetNativeSize();
		Type_2.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(28);
		// The buff name is wrapped between description entries 49 and 50, the same wrapper used
		// for all status suffixes in this panel.
		Type_2.Find("Info/Text").GetComponent<Text>().text = (int)hero.Vigor + "/" + (int)Hero.GetHeroAttrib(2) +
															DescFormat.GetWorldStockDesc(49) + 
															DescFormat.GetDesc(CSV.role_attribute_buff.Get(hero.lifeAttribState.VigorState).attri_buff_name) +
															DescFormat.GetWorldStockDesc(50);

		Type_2.Find("Desc/Desc").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(2).main_tips);
		Type_2.Find("ViewAd/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1084);
		Type_2.Find("ViewAd/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1086);

		List<int> BuffIdList = new List<int>();
		BuffIdList.Add(hero.lifeAttribState.VigorState);
		InitType2BuffInfo(BuffIdList);

		InitPropList(2);
		Type_2.Find("Prop").gameObject.SetActive(true);
		CreatePropIcon();

	}


	public void InitFoodInfo(){
		
		Type_1.gameObject.SetActive(false);
		Type_2.gameObject.SetActive(true);
		Type_2.Find("Info/Image/Icon").GetComponent<Image>().sprite = LoadSprite.GetMainPanel("Food_Full");		
		Type_2.Find("Info/Image/Icon").GetComponent<Image>().SetNativeSize();
		Type_2.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(29);
		Type_2.Find("Info/Text").GetComponent<Text>().text = (int)hero.Food + "/" + (int)Hero.GetHeroAttrib(3) +
															DescFormat.GetWorldStockDesc(49) + 
															DescFormat.GetDesc(CSV.role_attribute_buff.Get(hero.lifeAttribState.FoodState).attri_buff_name) +
															DescFormat.GetWorldStockDesc(50);

		Type_2.Find("Desc/Desc").GetComponent<Text>().text = DescFormat.GetDesc(CSV.role_attribute_def.Get(3).main_tips);

		Type_2.Find("ViewAd/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1084);
		Type_2.Find("ViewAd/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1087);

		List<int> BuffIdList = new List<int>();
		BuffIdList.Add(hero.lifeAttribState.FoodState);
		InitType2BuffInfo(BuffIdList);

		InitPropList(3);
		Type_2.Find("Prop").gameObject.SetActive(true);
		CreatePropIcon();

	}



	public void InitWeatherInfo(){


		// Type_1 views hide Type_2 and show Desc_1; only the time view shows Desc_2 instead.
		Type_2.gameObject.SetActive(false);
		Type_1.gameObject.SetActive(true);
		Text desc = Type_1.Find("Desc_1/Text").GetComponent<Text>();
		Type_1.Find("Desc_1").gameObject.SetActive(true);
		Type_1.Find("Desc_2").gameObject.SetActive(false);
		Type_1.Find("Info/Image/Icon").GetComponent<Image>().sprite = LoadSprite.GetMainPanel("Weather_" + WorldInfor.WeatherID);
		Type_1.Find("Info/Image/Icon").GetComponent<Image>().SetNativeSize();
		Type_1.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(40);
		// Reassigning the text here, before the append below, keeps Update's per-frame redraw from
		// growing the string.
		Type_1.Find("Info/Text").GetComponent<Text>().text = DescFormat.GetDesc(CSV.weather.Get(WorldInfor.WeatherID).weather_name);
		desc.text = DescFormat.GetDesc(CSV.weather.Get(WorldInfor.WeatherID).weather_desc);

		// Duration is in hours and elapsed time in seconds: a 2-hour weather started 1800 seconds
		// ago leaves 7200 - 1800 = 5400 seconds.
		long time = WorldInfor.WeatherContinueTime * 3600 - (WorldInfor.TheWorldTimeLong - long.Parse(WorldInfor.WeatherStartTime));
		if(time < 0){
			time = 0;
		}
		Type_1.Find("Info/Text").GetComponent<Text>().text += DescFormat.GetWorldStockDesc(49) + DescFormat.GetWorldStockDesc(662) + TimeFormat.GetTimeFormat_2(time,"时分") + DescFormat.GetWorldStockDesc(50);

		// With no next weather set, the current weather and duration are written into the shared
		// world info as the next ones, so the lookup below has a valid ID.
		if(WorldInfor.NextWeatherID == 0){
			WorldInfor.NextWeatherID = WorldInfor.WeatherID;
			WorldInfor.NextWeatherContinueTime = WorldInfor.WeatherContinueTime;
		}
		Type_1.Find("Info/NextInfo").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(661) + DescFormat.GetDesc(CSV.weather.Get(WorldInfor.NextWeatherID).weather_name);
	}


	public void InitSeasonInfo(){


		Type_2.gameObject.SetActive(false);
		Type_1.gameObject.SetActive(true);		
		Text desc = Type_1.Find("Desc_1/Text").GetComponent<Text>();
		Type_1.Find("Desc_1").gameObject.SetActive(true);
		Type_1.Find("Desc_2").gameObject.SetActive(false);
		Type_1.Find("Info/Image/Icon").GetComponent<Image>().sprite = LoadSprite.GetMainPanel("SeasonIcon_" + WorldInfor.SeasonID);
		Type_1.Find("Info/Image/Icon").GetComponent<Image>().SetNativeSize();
		Type_1.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(39);
		Type_1.Find("Info/Text").GetComponent<Text>().text = DescFormat.GetDesc(CSV.season.Get(WorldInfor.SeasonID).season_name);
		desc.text = DescFormat.GetDesc(CSV.season.Get(WorldInfor.SeasonID).season_desc);


		//季节持续时间（天）- （当前时间-季节开始时间）
		long time = WorldInfor.SeasonContinueTime * 3600 * 24 - (WorldInfor.TheWorldTimeLong - long.Parse(WorldInfor.SeasonStartTime));
		// With a 3-day season started 100000 seconds ago, 259200 - 100000 leaves 159200 seconds; a
		// negative result, once the season has overrun, is shown as zero.
		if(time < 0){
			time = 0;
		}

		// Season IDs cycle from 51 to 54, so after 54 the next season shown is 51.
		int newSeasonID = WorldInfor.SeasonID + 1;
		if(newSeasonID > 54){
			newSeasonID = 51;
		}
		Type_1.Find("Info/NextInfo").GetComponent<Text>().text = 
			string.Format(DescFormat.GetWorldStockDesc(660),DescFormat.GetDesc(CSV.season.Get(newSeasonID).season_name)) + 
			TimeFormat.GetTimeFormat_2(time,"日时分");
	}

	public void InitTempInfo(){


		Type_2.gameObject.SetActive(false);
		Type_1.gameObject.SetActive(true);
		Text desc = Type_1.Find("Desc_1/Text").GetComponent<Text>();
		Type_1.Find("Desc_1").gameObject.SetActive(true);
		Type_1.Find("Desc_2").gameObject.SetActive(false);
		Type_1.Find("Info/Image/Icon").GetComponent<Image>().sprite = LoadSprite.GetMainPanel("TempIcon");		
		Type_1.Find("Info/Image/Icon").GetComponent<Image>().SetNativeSize();
		Type_1.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(38);
		string temp;
		// Maps 1000 and 101 use the indoor temperature; every other map uses the outdoor one.
		if(hero.MoveState.MapID == 1000 || hero.MoveState.MapID == 101){
			temp = WorldInfor.Temperature_Home;
		}else{
			temp = WorldInfor.Temperature_Out;
		}


		desc.text = DescFormat.GetWorldStockDesc(37);
		Type_1.Find("Info/Text").GetComponent<Text>().text = temp + "℃";


		// The high-temperature buff is checked first, so at most one temperature buff is shown
		// even if both are set.
		if(hero.lifeAttribState.HightTempState != 0){

			Type_1.Find("Info/Text").GetComponent<Text>().text += DescFormat.GetWorldStockDesc(49) +
																  DescFormat.GetDesc(CSV.role_attribute_buff.Get(hero.lifeAttribState.HightTempState).attri_buff_name) +
																  DescFormat.GetWorldStockDesc(50);
			InitType1BuffInfo(hero.lifeAttribState.HightTempState);

		}else if(hero.lifeAttribState.DownTempState != 0){

			Type_1.Find("Info/Text").GetComponent<Text>().text += DescFormat.GetWorldStockDesc(49) +
																  DescFormat.GetDesc(CSV.role_attribute_buff.Get(hero.lifeAttribState.DownTempState).attri_buff_name) +
																  DescFormat.GetWorldStockDesc(50);
			InitType1BuffInfo(hero.lifeAttribState.DownTempState);

		}

	}


	/// <summary>
	/// Turns fractional hours into "HH:MM": 6.5 gives "06:30", and 18.999 gives "18:59" because
	/// minutes are truncated, not rounded.
	/// </summary>
	string FloatToTime(float num){


		int hour = (int)num;
		int min = (int)((num - hour) * 60);
		string str = string.Empty;
		if(hour >= 10){
			str += string.Empty + hour;
		}else{
			str += "0" + hour;
		}

		str += ":";

		if(min >= 10){
			str += string.Empty + min;
		}else{
			str += "0" + min;
		}

		return str;
	}

	public void InitTimeInfo(){


		Type_2.gameObject.SetActive(false);
		Type_1.gameObject.SetActive(true);
		Type_1.Find("Desc_1").gameObject.SetActive(false);
		Type_1.Find("Desc_2").gameObject.SetActive(true);

		// Integer division by 86400 gives the day number, so 200000 seconds is day 2.
		string day = string.Format(DescFormat.GetWorldStockDesc(30),WorldInfor.TheWorldTimeLong/86400) + "      " +
					TimeFormat.GetTimeFormat_1(WorldInfor.TheWorldTimeLong,"时分");


		CSV.season seasonInfo = CSV.season.Get(WorldInfor.SeasonID);

		// The first period runs from the season's day start to its day end.
		string settle1Time = FloatToTime(seasonInfo.day_time_begin) + DescFormat.GetWorldStockDesc(54) + FloatToTime(seasonInfo.day_time_end);
		string settle1Name = DescFormat.GetDesc(CSV.day.Get(61).day_name);
		string settle1Desc = DescFormat.GetDesc(CSV.day.Get(61).day_desc);

		// The second period is the reverse span, from day end round to the next day start.
		string settle2Time = FloatToTime(seasonInfo.day_time_end) + DescFormat.GetWorldStockDesc(54) + FloatToTime(seasonInfo.day_time_begin); 
		string settle2Name = DescFormat.GetDesc(CSV.day.Get(62).day_name);
		string settle2Desc = DescFormat.GetDesc(CSV.day.Get(62).day_desc);



		Type_1.Find("Info/Image/Icon").GetComponent<Image>().sprite = LoadSprite.GetMainPanel("TimeIcon");
		Type_1.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(41);
		Type_1.Find("Info/Text").GetComponent<Text>().text = day;
		Type_1.Find("Desc_2/1/Text").GetComponent<Text>().text = settle1Name + DescFormat.GetWorldStockDesc(45) + settle1Time + "\n" + settle1Desc;
		Type_1.Find("Desc_2/2/Text").GetComponent<Text>().text = settle2Name + DescFormat.GetWorldStockDesc(45) + settle2Time + "\n" + settle2Desc;
		Type_1.Find("Desc_2/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(55);
	}


	/// <summary>
	/// Draws a row for each non-zero buff that exists in the table and has is_disp equal to 1.
	/// </summary>
	void InitType2BuffInfo(List<int> BuffID){


		bool isDispDesc = false;
		// Empties the buff list first; with no displayable buff the list stays empty and the
		// general tip stays visible.
		DeleteNoUsePanel.DeleteChild(ContentTrans);
		for(int i=0;i<BuffID.Count;i++){

			if(BuffID[i] != 0){

				CSV.role_attribute_buff info = CSV.role_attribute_buff.Get(BuffID[i]);
				if(info != null){

					Transform infoPrefab = Type_2.Find("BuffInfo");
					if(info.is_disp == 1)	//是的时候生成状态显示并描述
					{
						Transform img = Instantiate(infoPrefab);
						img.gameObject.SetActive(true);
						img.SetParent(ContentTrans);
						img.localScale = Vector3.one;
						
						img.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetLifeBuffIcon(info.id);
						img.Find("Image/Name").GetComponent<Text>().text = DescFormat.GetDesc(info.attri_buff_name) + "    " +	
							DescFormat.GetWorldStockDesc(49) + DescFormat.GetDesc(info.clear_tips) + DescFormat.GetWorldStockDesc(50);
						img.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(info.effect_desc);
						isDispDesc = true;
					}
				}
			}
		}

		// When at least one buff row is drawn, its description replaces the general tip text.
		if(isDispDesc){
			Type_2.Find("Desc/Desc").GetComponent<Text>().text = string.Empty;
		}

	}


	/// <summary>
	/// Unlike the Type_2 version, this fills the single BuffInfo object in place instead of cloning
	/// it.
	/// </summary>
	void InitType1BuffInfo(int BuffID){


		CSV.role_attribute_buff info = CSV.role_attribute_buff.Get(BuffID);
		Transform infoPrefab = Type_1.Find("BuffInfo");
		if(info.is_disp == 1)	//是的时候生成状态显示并描述
		{
			infoPrefab.gameObject.SetActive(true);
			infoPrefab.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetLifeBuffIcon(info.id);
			infoPrefab.Find("Image/Name").GetComponent<Text>().text = DescFormat.GetDesc(info.attri_buff_name) + "    " +	
														   DescFormat.GetWorldStockDesc(49) + DescFormat.GetDesc(info.clear_tips) + DescFormat.GetWorldStockDesc(50);
			infoPrefab.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(info.effect_desc);
			// Clears the Type_1 description so the buff text stands in its place.
			Type_1.Find("Desc_1/Text").GetComponent<Text>().text = string.Empty;
		}
	}






	/// <summary>
	/// 返回
	/// </summary>
	public void OnClickRet(){
		// Closes by this object's name, while MagneticTapePanel closes by game object.
		LoadPanel.ClosePanel(name);
	}





	/// <summary>
	/// 点击物品——进入物品详情页面
	/// </summary>
	public void OnClickPropIcon(GameObject btn){
		
		// The button's name must be the "type_id" key set by ClonePropItem, or the parsing below
		// throws.
		ClickPropName = btn.name;
		int propType = int.Parse(ClickPropName.Split('_')[0]);
		int propID = int.Parse(ClickPropName.Split('_')[1]);

		LoadPanel.AddPanel("PropInfoPanel");
		// Passes the current count and this panel's callback, which PropInfoPanel uses to report
		// the chosen action.
		PropInfoPanel.Me.InitAttribProp(propType,propID,BackpackModule.GetPropNum(propType,propID),UsePropCallback);
	}


	/// <summary>
	/// Only an info value of 1 is acted on; it uses one unit of the clicked item.
	/// </summary>
	void UsePropCallback(int info)
	{
		if(info == 1){
			//"使用":
			//①判断物品数量是否大于0

			int propType = int.Parse(ClickPropName.Split('_')[0]);
			int propID = int.Parse(ClickPropName.Split('_')[1]);

			PropInfo propInfo = BackpackModule.GetProp(propType,propID);

			if(propInfo != null && propInfo.Num > 0){

				PropModule.UseProp(propInfo);	//使用并删除物品

				if(propInfo.Num == 1){	//使用的时候最后一个物品，列表中则会出现为空的物品，所以要删除掉
					
					PropList.Remove(ClickPropName);
					LoadPanel.ClosePanel("PropInfoPanel");
				}else{

					// The count shown is one less because the backpack deduction only happens
					// further down.
					if(LoadPanel.PanelIsActive("PropInfoPanel")){
						//刷新物品信息

						PropInfoPanel.Me.InitAttribProp(propInfo.Type,propInfo.ID,BackpackModule.GetPropNum(propType,propID) - 1,UsePropCallback);
					}
				}

				// Removes one unit from the backpack after the item's effect has been applied.
				BackpackModule.DeleteProp(propType,propID,1);

				// Redraws the current attribute, which rebuilds the item lists and value text with
				// the new counts.
				Init(m_AttribType);

			}else{

				// Shown when the item is missing or its count is zero.
				GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(564));
			}
		}
	}



	/// <summary>
	/// 刷新数据
	/// </summary>
	public void ResetInfo(){
		// Recomputes each hero state before the redraw, so the buff rows reflect the new values.
		Hero.GetFoodState();
		Hero.GetVigorState();
		Hero.GetInterInjureState();
		Hero.GetOutInjureState();
		
		// Refreshes the main panel's buff hint too, keeping it in step with this panel.
		MainPanel.Me.InitBuffHint();
		Init(m_AttribType);
	}


	public void OnClickViewAd(){

		AdvertisementInfo info = PlayerData.Me.GetAdvertisementInfo();
		// The shared advertisement info is tagged with the type and attribute before DrugAdPanel
		// opens, so the ad can be linked to this attribute.
		info.Type = AdvertisementType.属性药剂;
		info.AttribID = m_AttribType;
		LoadPanel.AddPanel("DrugAdPanel");
		DrugAdPanel.Me.Init(m_AttribType);

	}



	void Update () {

		// Only season, weather and time are redrawn each frame; the hp, vigor, food and
		// temperature views refresh through Init or ResetInfo.
		if(m_AttribType == 4){
			InitSeasonInfo();
		}else if(m_AttribType == 5){
			InitWeatherInfo();
		}else if(m_AttribType == 7){
			// Only the clock line is updated here instead of the whole time view, which is built
			// once by InitTimeInfo.
			string day = string.Format(DescFormat.GetWorldStockDesc(30),WorldInfor.TheWorldTimeLong/86400) + "    " +
				TimeFormat.GetTimeFormat_1(WorldInfor.TheWorldTimeLong,"时分");
			Type_1.Find("Info/Text").GetComponent<Text>().text = day;

		}

	}
}
