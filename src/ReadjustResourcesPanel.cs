/*
 * Lets the player commit food and three kinds of carried material to the current lost land's
 * resource pool before exploring, with the pool capped at a limit. Awake caches the UI parts, the
 * current lost-land record and its map definition. Start wires the buttons, fetches the limit and
 * calls Init, which sets the labels and draws the bars. Food counts arrive through AddFoodDic, and
 * material counts through AddOtherMaterial or the slider-change handlers; each change recomputes
 * totals through GetAllResourceValue and redraws through ShowValueNum. OnClickGo turns the chosen
 * amounts into pool value and removes them from the backpack.
 */
using UnityEngine;

using UnityEngine.UI;
using System.Collections.Generic;

public class ReadjustResourcesPanel : MonoBehaviour {
	private Text TitleText;
	private Button RetBtn;

	private Button FoodBtn;
	private Button TimberBtn;		//木材购买资源
	private Button StoneBtn;
	private Button IronBtn;

	private Button AutomaticityBtn;
	private Button GoBtn;

	private Image FoodValue;
	private Image ResourcesValue;

	private Slider TimberValue;
	private Slider StoneValue;
	private Slider IronValue;

	/// <summary>
	/// Current lost-land record from PlayerData. OnClickGo writes its ResourceValue and
	/// IsFirstExplore, and GetAllResourceValue adds its stored ResourceValue into every total.
	/// </summary>
	private LostLandInfo ThislostLandInfo;
	/// <summary>
	/// Cap for every bar and for the pooled total, fetched in Start. All slider and fill values are
	/// fractions of it.
	/// </summary>
	private int ResourceValueLimit = 0;

	/// <summary>
	/// Maps a food prop ID to its chosen count. Each unit is worth increase_food times the map's
	/// satiation_material_rate, truncated per ID.
	/// </summary>
	private Dictionary<int,int> FoodDic = new Dictionary<int, int> ();
	/// <summary>
	/// Chosen counts for the three carried materials. Indexes 0, 1 and 2 line up with the Timber,
	/// Stone and Iron controls and with the map's materials_carried_type, materials_carried_ids and
	/// materials_rate arrays.
	/// </summary>
	private List<int> MaterialNumList = new List<int>() { 0,0,0};
	private int FoodResValue = 0;

	private CSV.lostland_map_def lostland_Map_Def;

	static ReadjustResourcesPanel ms_me;
	public static ReadjustResourcesPanel Me
	{
		get{return ms_me;}
	}

	// Use this for initialization
	void Awake () {
		// Me returns the most recently awakened panel, for other panels and the slider handlers to
		// call back into.
		ms_me = this;

		// Read here and not in Start, because the map definition below is looked up by this
		// record's MapID.
		ThislostLandInfo = PlayerData.Me.GetThisLostLandInfo ();

		TitleText = transform.Find ("Title").GetComponent<Text> ();

		RetBtn = transform.Find ("Ret").GetComponent<Button> ();

		FoodBtn = transform.Find ("Center/Food").GetComponent<Button> ();
		TimberBtn = transform.Find ("Center/Timber").GetComponent<Button> ();
		StoneBtn = transform.Find ("Center/Stone").GetComponent<Button> ();
		IronBtn = transform.Find ("Center/Iron").GetComponent<Button> ();

		AutomaticityBtn = transform.Find ("Automaticity").GetComponent<Button> ();
		GoBtn = transform.Find ("Go").GetComponent<Button> ();

		ResourcesValue = transform.Find("Center/ResourcesValue/Image").GetComponent<Image>();
		FoodValue = transform.Find("Center/FoodValue/Image").GetComponent<Image>();

		TimberValue = transform.Find("Center/TimberValue").GetComponent<Slider>();
		StoneValue = transform.Find("Center/StoneValue").GetComponent<Slider>();
		IronValue = transform.Find("Center/IronValue").GetComponent<Slider>();

		lostland_Map_Def = CSV.lostland_map_def.Get (ThislostLandInfo.MapID);
	}


	// Use this for initialization
	void Start () {
		RetBtn.onClick.AddListener (OnClose);
		// Type -1 opens the food sub-panel; 0 to 2 are indexes into MaterialNumList.
		FoodBtn.onClick.AddListener (()=>{OnClickBtn(-1);});
		TimberBtn.onClick.AddListener (()=>{OnClickBtn(0);});
		StoneBtn.onClick.AddListener (()=>{OnClickBtn(1);});
		IronBtn.onClick.AddListener (()=>{OnClickBtn(2);});

		AutomaticityBtn.onClick.AddListener (OnClickAutomaticityBtn);
		GoBtn.onClick.AddListener (OnClickGo);
		// Must be set before Init, because ShowValueNum divides by it.
		ResourceValueLimit = LostLandModule.GetResourceValueLimit ();

		Init ();
	}

	void Init()
	{
		TitleText.text = DescFormat.GetWorldStockDesc (1114);
		transform.Find("Center/Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc (1202);

		FoodBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1116);
		TimberBtn.transform.Find ("Text").GetComponent<Text> ().text = PropModule.GetPropName(lostland_Map_Def.materials_carried_type[0],lostland_Map_Def.materials_carried_ids[0]);
		StoneBtn.transform.Find ("Text").GetComponent<Text> ().text = PropModule.GetPropName(lostland_Map_Def.materials_carried_type[1],lostland_Map_Def.materials_carried_ids[1]);
		IronBtn.transform.Find ("Text").GetComponent<Text> ().text = PropModule.GetPropName(lostland_Map_Def.materials_carried_type[2],lostland_Map_Def.materials_carried_ids[2]);

		AutomaticityBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1117);
		GoBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (1118);

		ShowValueNum ();
	}

	/// <summary>
	/// Redraws every bar and label from FoodDic, MaterialNumList and the stored pool. Example: with
	/// a limit of 1000, 40 timber at rate 5 gives a slider value of 0.2 and the label 200/1000.
	/// </summary>
	void ShowValueNum()
	{
		GetFoodResValue ();

		FoodValue.fillAmount = FoodResValue * 1.0f / ResourceValueLimit;

		TimberValue.value = MaterialNumList[0] * lostland_Map_Def.materials_rate[0]* 1.0f / ResourceValueLimit;
		StoneValue.value = MaterialNumList[1]* lostland_Map_Def.materials_rate[1]  * 1.0f / ResourceValueLimit;
		IronValue.value = MaterialNumList[2]* lostland_Map_Def.materials_rate[2]  * 1.0f / ResourceValueLimit;

		// The total includes the lost land's stored ResourceValue and is clamped only for display;
		// the food fill above is not clamped.
		int resvalue = GetAllResourceValue ();
		if (resvalue > ResourceValueLimit)
			resvalue = ResourceValueLimit;

		ResourcesValue.fillAmount = resvalue * 1.0f / ResourceValueLimit;

		ResourcesValue.transform.parent.Find ("Text").GetComponent<Text> ().text = string.Empty + resvalue + "/" + ResourceValueLimit;
		FoodValue.transform.parent.Find ("Text").GetComponent<Text> ().text = string.Empty + FoodResValue + "/" + ResourceValueLimit;
		TimberValue.transform.Find ("Text").GetComponent<Text> ().text = string.Empty + (int)(MaterialNumList[0]* lostland_Map_Def.materials_rate[0] )+ "/" + ResourceValueLimit;
		StoneValue.transform.Find ("Text").GetComponent<Text> ().text = string.Empty + (int)(MaterialNumList[1]* lostland_Map_Def.materials_rate[1])+ "/" + ResourceValueLimit;
		IronValue.transform.Find ("Text").GetComponent<Text> ().text = string.Empty + (int)(MaterialNumList[2]* lostland_Map_Def.materials_rate[2])+ "/" + ResourceValueLimit;
	}

	/// <summary>
	/// Rebuilds FoodResValue from zero on each call. Example: increase_food 30,
	/// satiation_material_rate 0.5 and 3 units add 45; fractions are dropped per food ID.
	/// </summary>
	void GetFoodResValue()
	{
		FoodResValue = 0;
		foreach (var ID in FoodDic.Keys)
		{
			CSV.food_def fdef = CSV.food_def.Get (ID);
			FoodResValue += (int)(fdef.increase_food*lostland_Map_Def.satiation_material_rate * FoodDic [ID]);
		}
	}

	/// <summary>
	/// Materials are read back from the slider positions (fraction times limit), not from
	/// MaterialNumList, so the sliders must already show the counts. The sum of sliders, food and
	/// the stored pool is truncated once at the end and is not clamped.
	/// </summary>
	public int GetAllResourceValue()
	{
		GetFoodResValue ();

		int resvalue = (int)(TimberValue.value * ResourceValueLimit + StoneValue.value * ResourceValueLimit 
			+ IronValue.value * ResourceValueLimit  + FoodResValue+ThislostLandInfo.ResourceValue);

		return resvalue;
	}

	/// <summary>
	/// Adds Num to the count already held for FoodID, creating the entry on first use, then
	/// redraws.
	/// </summary>
	public void AddFoodDic(int FoodID,int Num)
	{
		if (FoodDic.ContainsKey (FoodID))
			FoodDic [FoodID] += Num;
		else
			FoodDic[FoodID] =Num;
		ShowValueNum ();
	}

	/// <summary>
	/// Replaces the count at index type instead of adding to it. Type must be 0 to 2 for the List
	/// indexer, and the slider follows through ShowValueNum.
	/// </summary>
	public void AddOtherMaterial(int type,int Num)
	{
		MaterialNumList [type] = Num;
		ShowValueNum ();
	}

	/// <summary>
	/// Runs when the timber slider moves. The position becomes a whole item count, and any excess
	/// over the limit is taken off the slider, floored at 0. The count is then capped by backpack
	/// stock, and the slider is rewritten from the count so it snaps to whole items. Example: limit
	/// 1000, rate 5, slider 0.5 and 700 from everything else gives 1200; the 0.2 excess leaves the
	/// slider at 0.3, which is 60 timber.
	/// </summary>
	public void TimberNumChange()
	{
		MaterialNumList [0] = (int)(TimberValue.value * ResourceValueLimit / lostland_Map_Def.materials_rate[0] );
		int recSum = GetAllResourceValue ();
		if (recSum > ResourceValueLimit) 
		{
			TimberValue.value -= (recSum - ResourceValueLimit) * 1.0f / ResourceValueLimit ;
			if (TimberValue.value < 0)
				TimberValue.value = 0;
			MaterialNumList [0] = (int)(TimberValue.value * ResourceValueLimit / lostland_Map_Def.materials_rate[0] );
		}
		// The backpack cap comes after the limit clamp, so the lower of the two bounds wins.
		int num = BackpackModule.GetPropNum (lostland_Map_Def.materials_carried_type[0], lostland_Map_Def.materials_carried_ids[0]);if (MaterialNumList [0] > num)
			MaterialNumList [0] = num;
		TimberValue.value = MaterialNumList [0]*lostland_Map_Def.materials_rate[0]  / ResourceValueLimit;
		ShowValueNum ();
	}

	/// <summary>
	/// Same steps as TimberNumChange, applied to index 1 and the stone slider.
	/// </summary>
	public void StoneNumChange()
	{
		int index = 1;
		MaterialNumList [index] = (int)(StoneValue.value * ResourceValueLimit / lostland_Map_Def.materials_rate[index]);
		int recSum = GetAllResourceValue ();
		if (recSum > ResourceValueLimit) 
		{
			StoneValue.value -= (recSum - ResourceValueLimit) * 1.0f / ResourceValueLimit ;
			if (StoneValue.value < 0)
				StoneValue.value = 0;
			MaterialNumList [index] = (int)(StoneValue.value * ResourceValueLimit / lostland_Map_Def.materials_rate[index]);
		}
		int num = BackpackModule.GetPropNum (lostland_Map_Def.materials_carried_type[index], lostland_Map_Def.materials_carried_ids[index]);if (MaterialNumList [index] > num)
			MaterialNumList [index] = num;
		StoneValue.value = MaterialNumList [index]*lostland_Map_Def.materials_rate[index]  / ResourceValueLimit;
		ShowValueNum ();
	}

	/// <summary>
	/// The over-limit step works differently here. The excess value is divided by the iron rate,
	/// truncated and subtracted from the count, and the slider moves only at the end, from the
	/// capped count.
	/// </summary>
	public void IronNumChange()
	{
		int index = 2;
		MaterialNumList [index] = (int)(IronValue.value * ResourceValueLimit / lostland_Map_Def.materials_rate[index]);
		int recSum = GetAllResourceValue ();
		if (recSum > ResourceValueLimit) 
		{
			int valueCha = recSum - ResourceValueLimit;
			MaterialNumList [2] -= (int)(valueCha / lostland_Map_Def.materials_rate [2]);
			if (MaterialNumList [2] < 0)
				MaterialNumList [2] = 0;
		}
		int num = BackpackModule.GetPropNum (lostland_Map_Def.materials_carried_type[index], lostland_Map_Def.materials_carried_ids[index]);if (MaterialNumList [index] > num)
			MaterialNumList [index] = num;

		IronValue.value = MaterialNumList [index]*lostland_Map_Def.materials_rate[index] / ResourceValueLimit;
		ShowValueNum ();
	}

	/// <summary>
	/// There are three outcomes. The first exploration opens with a full pool and uses up no items.
	/// A total below the minimum shows a hint and changes nothing. Otherwise the chosen food and
	/// materials are removed from the backpack and their value is added to the stored pool.
	/// </summary>
	void OnClickGo()
	{
		if (ThislostLandInfo.IsFirstExplore) 
		{
			// On the first run the pool is set straight to the limit and IsFirstExplore is
			// cleared, so later presses take the other branches.
			ThislostLandInfo.ResourceValue = ResourceValueLimit;

			LostLandModule.InitLostLandInfo (ThislostLandInfo.MapID);
			
			LoadPanel.AddPanel ("LostLandExplorePanel");
			LoadPanel.ClosePanel (this.gameObject);
			LoadPanel.ClosePanel ("LostLandPanel");
			ThislostLandInfo.IsFirstExplore = false; 
			TalkingDataMoudle.GameEventMonitor ("开启迷失之地");
			TalkingDataMoudle.GameEventMonitor ("探索迷失之地");
		}
		else if (GetAllResourceValue () < lostland_Map_Def.energy_cost_per_round * lostland_Map_Def.min_round_num)
		{
			// Reached when the total, including the stored pool, is below energy_cost_per_round
			// times min_round_num; for example, 50 per round and 10 rounds need 500.
			GameHintPanel.Me.InitSuspension (DescFormat.GetWorldStockDesc (1201));
		}
		else
		{
			// Food value is computed per ID as in GetFoodResValue. Those units are deleted with
			// prop type 100, the same type the auto-fill scans for food.
			foreach (var ID in FoodDic.Keys)
			{
				CSV.food_def fdef = CSV.food_def.Get (ID);
				ThislostLandInfo.ResourceValue += (int)(fdef.increase_food*lostland_Map_Def.satiation_material_rate * FoodDic [ID]);
				BackpackModule.DeleteProp (100, ID, FoodDic [ID]);
			}
			// Material value is added per type from the counts, not the sliders, before the pool
			// is clamped below.
			ThislostLandInfo.ResourceValue += (int)(MaterialNumList[0]* lostland_Map_Def.materials_rate[0]);
			ThislostLandInfo.ResourceValue += (int)(MaterialNumList[1]* lostland_Map_Def.materials_rate[1]);
			ThislostLandInfo.ResourceValue += (int)(MaterialNumList[2]* lostland_Map_Def.materials_rate[2]);
			BackpackModule.DeleteProp (lostland_Map_Def.materials_carried_type[0],lostland_Map_Def.materials_carried_ids[0], MaterialNumList[0]);
			BackpackModule.DeleteProp (lostland_Map_Def.materials_carried_type[1],lostland_Map_Def.materials_carried_ids[1], MaterialNumList[1]);
			BackpackModule.DeleteProp (lostland_Map_Def.materials_carried_type[2],lostland_Map_Def.materials_carried_ids[2], MaterialNumList[2]);

			LostLandModule.InitLostLandInfo (ThislostLandInfo.MapID);

			// The clamp runs after all additions and deletions, so the pool never ends above the
			// limit.
			if (ThislostLandInfo.ResourceValue > ResourceValueLimit)
				ThislostLandInfo.ResourceValue = ResourceValueLimit;

			LoadPanel.AddPanel ("LostLandExplorePanel");
			LoadPanel.ClosePanel (this.gameObject);
			LoadPanel.ClosePanel ("LostLandPanel");

			TalkingDataMoudle.GameEventMonitor ("探索迷失之地");
		}
	}

	/// <summary>
	/// Fills the selection automatically, but only while the total is below the limit. FoodDic is
	/// rebuilt from the backpack one unit at a time and stops as soon as the total passes the
	/// limit, so the last unit may overshoot. Then each material in order takes its whole stock, or
	/// just enough to fill the remaining room, and stops there. New counts reach the sliders, and
	/// so GetAllResourceValue, only when Init redraws.
	/// </summary>
	void OnClickAutomaticityBtn()
	{
		if (GetAllResourceValue () < ResourceValueLimit) 
		{
			Backpack backpackinfo = PlayerData.Me.GetbackpackInfo ();
			FoodDic.Clear ();
			//优先把食物消耗完
			foreach (var prop in backpackinfo.PropList) {
				if (prop.Type == 100) 
				{
					for (int i = 0; i < prop.Num; i++) {
						if (FoodDic.ContainsKey (prop.ID))
							FoodDic [prop.ID]++;
						else
							FoodDic [prop.ID] = 1;
						if (GetAllResourceValue () > ResourceValueLimit) {
							Init ();
							return;
						}
					}
				}
			}

			for (int i = 0; i < 3; i++) 
			{
				int bagNum = BackpackModule.GetPropNum (lostland_Map_Def.materials_carried_type [i], lostland_Map_Def.materials_carried_ids [i]);
				int addValue = (int)(bagNum * lostland_Map_Def.materials_rate[i]);
				if (addValue > ResourceValueLimit - GetAllResourceValue ()) {
					// Rounds up, so the items taken can exceed the room by less than one item's
					// value; for example, room 23 at rate 5 gives ceil(4.6) = 5 items.
					float num = Mathf.CeilToInt( (ResourceValueLimit - GetAllResourceValue ()) * 1.0f / lostland_Map_Def.materials_rate[i]);
					MaterialNumList[i] =(int) num;
					Init ();
					return;
				}
				MaterialNumList [i] = bagNum;

			}

			Init ();
		}
	}

	/// <summary>
	/// Closes the panel without touching the backpack or the lost-land record.
	/// </summary>
	void OnClose()
	{
		LoadPanel.ClosePanel(this.gameObject);
	}

	/// <summary>
	/// Opens a sub-panel only while the total is below the limit. It passes the current total, plus
	/// the current count when a material is chosen. At or above the limit it shows a hint instead.
	/// </summary>
	void OnClickBtn(int Type)
	{
		if (GetAllResourceValue () < ResourceValueLimit) 
		{
			if (Type == -1) {
				LoadPanel.AddPanel ("FoodTransmutesPanel");
				FoodTransmutesPanel.Me.Init (GetAllResourceValue());
			} 
			else 
			{
				LoadPanel.AddPanel ("MaterialsTransmutesPanel");
				MaterialsTransmutesPanel.Me.Init (Type,GetAllResourceValue(),MaterialNumList[Type]);
			}
		}
		else
		{
			GameHintPanel.Me.InitSuspension ( DescFormat.GetWorldStockDesc (1153));
		}

	}


	// Update is called once per frame
	void Update () {
	
	}
}
