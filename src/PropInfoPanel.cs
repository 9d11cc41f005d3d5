/*
 * Fills one detail panel for an item, an equipment piece, a home pet, a hero, a Def, Building,
 * Wall or Steel unit, or a monster. It sets a title, a top summary block, one of three main
 * content blocks (Main/1, Main/2 or Main/3) and two action buttons. Init, InitAttribProp and
 * InitHomePet first store the shared fields propType, propID, propNum and the mode flags, then
 * call InitTitle, InitTop, InitMain and SetBtn in that order, because those steps read the fields
 * rather than taking parameters. InitMonster instead runs its own monster-specific title, top and
 * main steps. The click handlers later read the same fields to decide whether to raise the
 * caller's sell or use callback or to close the panel through LoadPanel, and the sell dialog keeps
 * a running SellNum that its add, delete, change and all handlers update along with the gold
 * total.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Callback signature for the sell and use actions: the int is SellNum from OnClickTrueSell, 0 from
/// OnClickSell when the item is equipped, and 1 from OnClickUse.
/// </summary>
public delegate void PropDealDelegate(int num);
/// <summary>
/// 道具展示面板
/// </summary>
public class PropInfoPanel : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the instance that woke most recently, so Me returns null until a panel has
	/// woken.
	/// </summary>
	private static PropInfoPanel ms_me;
	/// <summary>
	/// Gets the me.(创建静态实例，面板类型，单例)
	/// </summary>
	/// <value>The me.</value>
	public static PropInfoPanel Me {
		get {
			return ms_me;
		}
	}
	/// <summary>
	/// Sells the call back.
	/// </summary>
	private event PropDealDelegate PropSellEvent;
	/// <summary>
	/// Uses the call back.
	/// </summary>
	private event PropDealDelegate PropUseEvent;
	/// <summary>
	/// The prop type.
	/// </summary>
	private int propType;
	/// <summary>
	/// The prop I.
	/// </summary>
	private int propID;
	/// <summary>
	/// The prop number.
	/// </summary>
	private int propNum;

	/// <summary>
	/// 是否在背包显示
	/// </summary>
	private bool IsInBag = false;
	/// <summary>
	/// 是否已经装备提示
	/// </summary>
	private bool PropEquipped = false;
	/// <summary>
	/// 是否显示宠物家园详情
	/// </summary>
	private bool IsShowHomePet = false;
	/// <summary>
	/// 是否显示属性详情
	/// </summary>
	private bool IsShowAttribProp = false;
	/// <summary>
	/// 出售UI可见转换
	/// </summary>
	private Transform SellUI;
	/// <summary>
	/// Monster shown by InitMonster, read by the monster title, top and attribute helpers, so
	/// InitMonster must store it before calling them.
	/// </summary>
	private MonsterInfo MInfo;
	/// <summary>
	/// Pet shown by InitHomePet; InitTop and InitMain_2 read its FoodValue and Hp only while
	/// IsShowHomePet is true.
	/// </summary>
	private Pet ThisPet;
	/// <summary>
	/// The sell number.
	/// </summary>
	private int SellNum = 1;
	/// <summary>
	/// 出售出入输入框
	/// </summary>
	private InputField SellInput;
	/// <summary>
	/// The is can click button.
	/// </summary>
	private bool IsCanClickBtn = true;
	/// <summary>
	/// Help popup child, hidden in Start and shown again by OnClickHelpBtn.
	/// </summary>
	private Transform HelpHintUITrans;

	/// <summary>
	/// Caches child transforms by hierarchy path. Find returns null for a missing child, so SellUI
	/// must exist or the SellInput lookup throws.
	/// </summary>
	void Awake ()
	{
		ms_me = this;
		this.HelpHintUITrans = this.transform.Find ("HelpHintUI");
		SellUI = transform.Find ("SellUI");
		SellInput = SellUI.Find ("Center/InputField").GetComponent<InputField> ();
	}
	/// <summary>
	/// Hides the help popup first, so it only appears after the help button is pressed.
	/// </summary>
	void Start ()
	{
		HelpHintUITrans.gameObject.SetActive (false);
		//新手引导
		if (StartGameRewardPanel.Me != null) {
			// When a StartGameRewardPanel exists, this panel takes that panel's sibling index. If
			// this panel currently sits after it, the reward panel shifts one place later and is
			// drawn above this one. The Canvas/StartGameRewardPanel path must resolve, or the
			// lookup throws.
			transform.SetSiblingIndex (GameObject.Find ("Canvas/StartGameRewardPanel").transform.GetSiblingIndex ());
		}
	}

	/// <summary>
	/// Inits the common panel.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="ID">I.</param>
	/// <param name="Num">Number.</param>
	public void Init (int type, int ID, int Num, bool openInBag = false, PropDealDelegate SellCallBack = null, PropDealDelegate UseCallBack = null, bool IsEquipped = false)
	{
		// Clears both special-view flags so a reused panel does not keep home-pet or attribute
		// mode from an earlier call. It stores the callbacks (a null leaves that event empty, and
		// the handlers check for null before raising it) and records the item.
		IsShowAttribProp = false;
		IsShowHomePet = false;
		PropSellEvent = SellCallBack;
		PropUseEvent = UseCallBack;
		PropEquipped = IsEquipped;
		IsInBag = openInBag;
		propType = type;
		propID = ID;
		propNum = Num;
		// The four render steps read the fields assigned above, so they must run after them;
		// SetBtn also depends on IsInBag and PropEquipped.
		InitTitle ();
		InitTop ();
		InitMain ();
		SetBtn ();
		// Hides any sell dialog left open from the previous item.
		SellUI.gameObject.SetActive (false);
	}

	/// <summary>
	/// 属性道具的初始化
	/// </summary>
	public void InitAttribProp (int type, int ID, int Num, PropDealDelegate UseCallBack)
	{
		// Attribute mode: IsInBag is false, so SetBtn hides Sell, and OnClickUse raises the use
		// callback with 1 instead of closing the panel.
		IsShowHomePet = false;
		IsShowAttribProp = true;
		PropUseEvent = UseCallBack;
		PropEquipped = false;
		IsInBag = false;
		propType = type;
		propID = ID;
		propNum = Num;
		InitTitle ();
		InitTop ();
		InitMain ();
		SetBtn ();
		SellUI.gameObject.SetActive (false);
	}

	/// <summary>
	/// 宠物家园数值初始化
	/// </summary>
	/// <param name="p">P.</param>
	public void InitHomePet (Pet p)
	{
		// Forces propType to the home-pet type and propNum to 1, so InitTop shows food progress
		// rather than a count and InitMain takes the InitMain_2 sheet. p must be non-null because
		// its ID is read at once. With IsInBag and IsShowAttribProp both false, the Use button
		// only closes the panel.
		ThisPet = p;
		IsShowAttribProp = false;
		IsShowHomePet = true;
		PropEquipped = false;
		IsInBag = false;
		propType = (int)ENUM_ITEM_TYPE.ENUM_ITEM_TYPE_HOME_PET;
		propID = p.ID;
		propNum = 1;
		InitTitle ();
		InitTop ();
		InitMain ();
		SetBtn ();
		SellUI.gameObject.SetActive (false);
	}

	/// <summary>
	/// Gets the guide position.
	/// </summary>
	/// <returns>The guide position.</returns>
	/// <param name="GuideID">Guide I.</param>
	public Vector3 GetGuidePosition (int GuideID)
	{
		// Returns the world position of the Use button; GuideID is not read. With no Use child it
		// returns the fixed point (-20000, -1000, 0), whose z is 0 from the two-argument
		// constructor.
		Transform tempTrans = null;
		tempTrans = transform.Find ("Use");
		if (tempTrans != null) {
			return tempTrans.position;
		} else {
			return new Vector3 (-20000, -1000);
		}
	}
		
	/// <summary>
	/// Inits the title.
	/// </summary>
	private void InitTitle ()
	{
		// HelpBtn is switched on here for home pets and is not switched off anywhere in this
		// class, so its visibility carries over to later Init calls on the same panel.
		transform.Find ("Title").GetComponent<Text> ().text = PropModule.GetPropName (propType, propID);
		if (propType == (int)ENUM_ITEM_TYPE.ENUM_ITEM_TYPE_HOME_PET) {
			transform.Find ("HelpBtn").gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Inits the top.
	/// </summary>
	private void InitTop ()
	{
		// Both icon slots get the same sprite and are then hidden, so that exactly one block is
		// re-enabled below: Top/1 for non-equipment, Top/2 for equipment.
		transform.Find ("Top/1").GetComponent<Image> ().sprite = LoadSprite.GetMaterialSprite (propType, propID);
		transform.Find ("Top/2").GetComponent<Image> ().sprite = LoadSprite.GetMaterialSprite (propType, propID);
		transform.Find ("Top/1").gameObject.SetActive (false);
		transform.Find ("Top/2").gameObject.SetActive (false);

		if (propType != (int)ENUM_ITEM_TYPE.ENUM_ITEM_TYPE_EQUIP) { 
			transform.Find ("Top/1").gameObject.SetActive (true);
			// Top/1/1 holds the type label. For home pets, a pet_def type of 1, 2 or 3 appends a
			// bracketed text; any other type appends empty brackets "()".
			transform.Find ("Top/1/1").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (99) + DescFormat.GetWorldStockDesc (45) + PropModule.GetPropTypeDesc (propType);
			//宠物家园需要显示所宠物属
			if (propType == (int)ENUM_ITEM_TYPE.ENUM_ITEM_TYPE_HOME_PET) {
				string desc = string.Empty;
				int type = CSV.pet_def.Get (propID).type;
				if (type == 1) {
					desc += DescFormat.GetWorldStockDesc (766);
				} else if (type == 2) {
					desc += DescFormat.GetWorldStockDesc (767);
				} else if (type == 3) {
					desc += DescFormat.GetWorldStockDesc (765);
				}
				transform.Find ("Top/1/1").GetComponent<Text> ().text += "(" + desc + ")";
			}
			//宠物家园显示宠物食物进度
			if (IsShowHomePet) {
				// Food progress as a percentage with two decimals. For example, FoodValue 30 and
				// food_load 120 give 30 * 1.0 / 120 * 100 = 25.00%. The 1.0f factor forces float
				// division instead of integer division, which would yield 0.
				int MaxFoodNum = CSV.pet_def.Get (ThisPet.ID).food_load;
				transform.Find ("Top/1/2").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (551) + (ThisPet.FoodValue * 1.0f / MaxFoodNum * 100.0f).ToString ("f2") + "%";
			} else {
				// Non-pet items show the count passed in as Num.
				transform.Find ("Top/1/2").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (100) + DescFormat.GetWorldStockDesc (45) + propNum;
			}
		} else {
			transform.Find ("Top/2").gameObject.SetActive (true);
			// The equipment path reads the equipment_def row for propID. The durability text
			// starts as 100% and is replaced when the item is equipped or when a PlayerInfoPanel
			// instance exists.
			CSV.equipment_def curEquipDef = CSV.equipment_def.Get (propID);
			transform.Find ("Top/2/1").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (101) + DescFormat.GetWorldStockDesc (45);
			//默认耐久度100%
			transform.Find ("Top/2/Text").GetComponent<Text> ().text = "100%";
			//如果已经装备,则显示已装备的耐久度
			if (PropEquipped) {
				// Equipped durability comes from the hero's EquipArray at index equip_type - 1,
				// treating equip_type as 1-based; for example, equip_type 3 reads EquipArray[2].
				transform.Find ("Top/2/Text").GetComponent<Text> ().text = "" + PlayerData.Me.GetHero ().EquipArray [curEquipDef.equip_type - 1].Durable;
			} else if (PlayerInfoPanel.Me != null) {
				//若是选择展示其他装备
				transform.Find ("Top/2/Text").GetComponent<Text> ().text = "" + PlayerInfoPanel.Me.GetClickProp ().Durable;
			}
			// Star icons 1 to 5 are shown up to equip_star. For example, equip_star 3 enables 1 to
			// 3 and hides 4 and 5; a value above 5 shows all five, and 0 or less hides them all.
			for (int i = 1; i <= 5; i++) {
				if (i > curEquipDef.equip_star) {
					transform.Find ("Top/2/1/" + i).gameObject.SetActive (false);
				} else {
					transform.Find ("Top/2/1/" + i).gameObject.SetActive (true);
				}
			}
			transform.Find ("Top/2/2").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (102) + DescFormat.GetWorldStockDesc (45) + curEquipDef.equip_quality;
			transform.Find ("Top/2/3").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (103) + DescFormat.GetWorldStockDesc (45) + PropModule.GetEquipTypeDesc (propID);
		}
	}

	/// <summary>
	/// Inits the main.
	/// </summary>
	private void InitMain ()
	{
		// HOME_PET, HERO, Def, Building, Wall and Steel use the attribute sheet InitMain_2; every
		// other type uses the text description InitMain_1.
		if (propType != (int)ENUM_ITEM_TYPE.ENUM_ITEM_TYPE_HOME_PET
		    && propType != (int)ENUM_ITEM_TYPE.ENUM_ITEM_TYPE_Def
		    && propType != (int)ENUM_ITEM_TYPE.ENUM_ITEM_TYPE_Building
		    && propType != (int)ENUM_ITEM_TYPE.ENUM_ITEM_TYPE_Wall
		    && propType != (int)ENUM_ITEM_TYPE.ENUM_ITEM_TYPE_Steel
		    && propType != (int)ENUM_ITEM_TYPE.ENUM_ITEM_TYPE_HERO) {
			InitMain_1 ();
		} else {
			InitMain_2 ();
		}
	}

	/// <summary>
	/// Inits the main_1.
	/// </summary>
	private void InitMain_1 ()
	{
		// Shows only Main/1, the scrolling text block.
		transform.Find ("Main/3").gameObject.SetActive (false);
		transform.Find ("Main/1").gameObject.SetActive (true);
		transform.Find ("Main/2").gameObject.SetActive (false);

		Text tempTextUI = transform.Find ("Main/1/Scroll View/Viewport/Content/Text").GetComponent<Text> ();
		//初始化装备
		if (propType != (int)ENUM_ITEM_TYPE.ENUM_ITEM_TYPE_EQUIP) { 
			// Non-equipment starts from the base description. Food, home drug and auxiliary types
			// then append one red line built from their matching CSV table.
			tempTextUI.text = PropModule.GetPropDesc (propType, propID);
			//食物
			if (propType == (int)ENUM_ITEM_TYPE.ENUM_ITEM_TYPE_FOOD) {
				tempTextUI.text += "\n\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc (113) + DescFormat.GetWorldStockDesc (45) + DescFormat.GetDesc (CSV.food_def.Get (propID).food_function_desc) + "</color>";
			} else if (propType == (int)ENUM_ITEM_TYPE.ENUM_ITEM_TYPE_HOME_DRUG) {
				//药品
				tempTextUI.text += "\n\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc (113) + DescFormat.GetWorldStockDesc (45) + DescFormat.GetDesc (CSV.drug_def.Get (propID).drug_function_desc) + "</color>";
			} else if (propType == (int)ENUM_ITEM_TYPE.ENUM_ITEM_TYPE_AUXILIARY) {
				//辅助
				int SpecialMonsterID = (int)CSV.item_auxiliary_def.Get (propID).type_para1;
				//判断小怪产出的特殊道具
				if (SpecialMonsterID != 0) {
					// A non-zero type_para1 is looked up as a monster_def ID, and that monster's
					// name is shown.
					tempTextUI.text += "\n\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc (97) + DescFormat.GetWorldStockDesc (45) + DescFormat.GetDesc (CSV.monster_def.Get (SpecialMonsterID).monster_name) + "</color>";
				} else {
					// A zero type_para1 uses a fixed stock text instead of a monster name.
					tempTextUI.text += "\n\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc (97) + DescFormat.GetWorldStockDesc (45) + DescFormat.GetWorldStockDesc (98) + "</color>";
				}
			}
		} else {
			// For equipment, every attribute ID from HOME_HP through HOME_ATTACK_PERSONAL
			// inclusive is checked. Each value above zero adds one line with the attribute name
			// and a red +value; zero or negative values are skipped. An item with none shows only
			// the dashed separator and the description.
			string AttribStr = string.Empty;
			//遍历装备属性，找出大于零的装备属性
			for (int i = (int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_HOME_HP; i <= (int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_HOME_ATTACK_PERSONAL; i++) {
				float num = PropModule.GetEquipAttrib (propID, i);
				if (num > 0) {
					AttribStr += DescFormat.GetDesc (CSV.role_attribute_def.Get (i).attribute_name) + "  <color=#ab0e0e>+" + num + "</color>\n";
				}
			}
			AttribStr += "----------------------------";
			tempTextUI.text = AttribStr + "\n";
			//在属性的基础上添加底部装备描素
			tempTextUI.text += PropModule.GetPropDesc (propType, propID);
		}		
	}

	/// <summary>
	/// Picks the stat source by type: pet base stats, hero base stats, otherwise defence-building
	/// stats. It is reached only from InitMain_2, and InitMain routes only home pets, heroes and
	/// the Def, Building, Wall and Steel types there, so the fallback branch serves those four.
	/// </summary>
	private float GetAttribNum (int AttribID)
	{
		float num = 0;
		if (propType == (int)ENUM_ITEM_TYPE.ENUM_ITEM_TYPE_HOME_PET) {
			num = PetData.GetBaseAttrib (propID, AttribID);
		} else if (propType == (int)ENUM_ITEM_TYPE.ENUM_ITEM_TYPE_HERO) {
			num = Hero.GetRoleBaseAttrib (propID, AttribID);
		} else {
			num = DefendBuildModule.GetDefendBuildAttrib (propID, AttribID);
		}
		return num;
	}

	/// <summary>
	/// Builds the attribute name, stock text 45 and the value. Hit, crit and dodge rates are
	/// divided by 100 and shown with one decimal and a percent sign, so a raw 1250 prints as 12.5%.
	/// Other attributes print the raw float unformatted.
	/// </summary>
	private string GetAttribNumDesc (int AttribID)
	{
		float num = 0;
		num = GetAttribNum (AttribID);	
		string temp = string.Empty;
		if (AttribID == (int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_HIT_RATE ||
		    AttribID == (int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_CRIT_RATE ||
		    AttribID == (int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_DODGE_RATE) {
			temp = (num / 100).ToString ("F1") + "%";
		} else {
			temp = "" + num;
		}
		return DescFormat.GetDesc (CSV.role_attribute_def.Get (AttribID).attribute_name) + DescFormat.GetWorldStockDesc (45) + temp;
	}

	/// <summary>
	/// Reads home_attack_type from pet_def, role_def or building_def, using the same type routing
	/// as GetAttribNum. Values 1 and 2 map to their own texts; any other value, including 0, falls
	/// to the third text.
	/// </summary>
	private string GetAttType ()
	{
		int num = 0;
		if (propType == (int)ENUM_ITEM_TYPE.ENUM_ITEM_TYPE_HOME_PET) {
			num = CSV.pet_def.Get (propID).home_attack_type;
		} else if (propType == (int)ENUM_ITEM_TYPE.ENUM_ITEM_TYPE_HERO) {
			num = CSV.role_def.Get (propID).home_attack_type;
		} else {
			num = CSV.building_def.Get (propID).home_attack_type;
		}
		if (num == 1) {
			return DescFormat.GetWorldStockDesc (86);
		} else if (num == 2) {
			return DescFormat.GetWorldStockDesc (87);
		} else {
			return DescFormat.GetWorldStockDesc (88);
		}
	}

	/// <summary>
	/// Inits the main_2.
	/// </summary>
	private void InitMain_2 ()
	{
		// Shows only Main/2 and fills three label groups by child path. Each path must exist in
		// the panel hierarchy, or Find returns null and the text assignment throws.
		transform.Find ("Main/1").gameObject.SetActive (false);
		transform.Find ("Main/2").gameObject.SetActive (true);
		transform.Find ("Main/3").gameObject.SetActive (false);

		Transform tempContent = transform.Find ("Main/2/Scroll View/Viewport/Content");	
		//自身属性
		tempContent.Find ("Normal/Title/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (66);
		// The self-attribute group reads base values through GetAttribNumDesc, one attribute per
		// numbered child from 1 to 11.
		tempContent.Find ("Normal/1").GetComponent<Text> ().text = GetAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_TOTAL_ATK);
		tempContent.Find ("Normal/2").GetComponent<Text> ().text = GetAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_TOTAL_MAGIC_ATK);
		tempContent.Find ("Normal/3").GetComponent<Text> ().text = GetAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_TOTAL_DEF);
		tempContent.Find ("Normal/4").GetComponent<Text> ().text = GetAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_TOTAL_MAGIC_DEF);
		tempContent.Find ("Normal/5").GetComponent<Text> ().text = GetAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_TOTAL_DESTROY);
		tempContent.Find ("Normal/6").GetComponent<Text> ().text = GetAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_TOTAL_MAGIC_DESTROY);
		tempContent.Find ("Normal/7").GetComponent<Text> ().text = GetAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_RANGE);
		tempContent.Find ("Normal/8").GetComponent<Text> ().text = GetAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_SPEED);
		tempContent.Find ("Normal/9").GetComponent<Text> ().text = GetAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_MOVE_SPEED);
		tempContent.Find ("Normal/10").GetComponent<Text> ().text = GetAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_MAX_SUCCESS_COUNT);
		tempContent.Find ("Normal/11").GetComponent<Text> ().text = GetAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_PROTECTED_TIME);
		//额外属性
		tempContent.Find ("Top/Title/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (67);
		tempContent.Find ("Top/1").GetComponent<Text> ().text = GetAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_TOTAL_HP);
		tempContent.Find ("Top/2").GetComponent<Text> ().text = GetAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_HP_RECOVER);
		// Rate rows append the matching value attribute divided by 100 between two stock texts.
		// This number is not rounded like the rate is, so a raw 350 prints as 3.5 and 1234 as
		// 12.34.
		tempContent.Find ("Top/3").GetComponent<Text> ().text = GetAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_HIT_RATE) + DescFormat.GetWorldStockDesc (49) + GetAttribNum ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_HIT_VALUE) / 100.0f + DescFormat.GetWorldStockDesc (83) + DescFormat.GetWorldStockDesc (50);
		tempContent.Find ("Top/4").GetComponent<Text> ().text = GetAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_GOUGE);
		tempContent.Find ("Top/5").GetComponent<Text> ().text = GetAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_CRIT_RATE) + DescFormat.GetWorldStockDesc (49) + GetAttribNum ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_CRIT_VALUE) / 100.0f + DescFormat.GetWorldStockDesc (83) + DescFormat.GetWorldStockDesc (50);
		tempContent.Find ("Top/6").GetComponent<Text> ().text = GetAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_TOTAL_SHIELD_HP);
		tempContent.Find ("Top/7").GetComponent<Text> ().text = GetAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_DODGE_RATE) + DescFormat.GetWorldStockDesc (49) + GetAttribNum ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_DODGE_VALUE) / 100.0f + DescFormat.GetWorldStockDesc (83) + DescFormat.GetWorldStockDesc (50);
		tempContent.Find ("Top/8").GetComponent<Text> ().text = GetAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_TOTAL_SHIELD_HP_PER);
		//家园属性	
		if (IsShowHomePet) {
			// A home pet's first home row shows current Hp over the base HOME_HP value; for
			// example, Hp 80 and base 200 give "80/200". Other types show only the base value.
			tempContent.Find ("Home/1").GetComponent<Text> ().text = DescFormat.GetDesc (CSV.role_attribute_def.Get ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_HOME_HP).attribute_name) + DescFormat.GetWorldStockDesc (45) + ThisPet.Hp + "/" + GetAttribNum ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_HOME_HP);
		} else {
			tempContent.Find ("Home/1").GetComponent<Text> ().text = GetAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_HOME_HP);
		}
		// The attack-type row uses the text chosen by GetAttType rather than a numeric attribute.
		tempContent.Find ("Home/2").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (76) + DescFormat.GetWorldStockDesc (45) + GetAttType ();						
		tempContent.Find ("Home/3").GetComponent<Text> ().text = GetAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_HOME_ATTACK_PERSONAL);
		tempContent.Find ("Home/4").GetComponent<Text> ().text = GetAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_HOME_EXERT_POWER);		
		//道具简介描素
		tempContent.Find ("Desc").GetComponent<Text> ().text = PropModule.GetPropDesc (propType, propID);
	}

	/// <summary>
	/// Sets the button.
	/// </summary>
	private void SetBtn ()
	{
		// Sell is shown only for bag items whose item_type_def row allows selling. When Sell is
		// hidden, Use is centred at x 0; otherwise Use moves to x 103 to sit beside it.
		// item_type_def must have a row for propType.
		Transform tempTrans0 = transform.Find ("Sell");
		Transform tempTrans1 = transform.Find ("Use");
		CSV.item_type_def tempItemTypeDef = CSV.item_type_def.Get (propType);
		//如果道具不可出售,删除出售按钮
		if (!IsInBag || tempItemTypeDef.is_sell == 0) {
			tempTrans0.gameObject.SetActive (false);
			tempTrans1.localPosition = new Vector3 (0, tempTrans1.localPosition.y);
		} else {
			tempTrans0.gameObject.SetActive (true);
			tempTrans1.localPosition = new Vector3 (103, tempTrans1.localPosition.y);
		}
		// An equipped item shows Sell even outside the bag, relabelled, because OnClickSell then
		// acts as unequip. Use keeps the x position set by the first check.
		if (PropEquipped == true) {
			tempTrans0.gameObject.SetActive (true);
			tempTrans0.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (107);
		} else {
			tempTrans0.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (104);
		}		
		//如果不可使用
		if (!IsInBag || tempItemTypeDef.is_use == 0 || PropEquipped == true) {
			// The not-usable case matches the condition OnClickUse checks. Attribute mode still
			// gets the same label as a usable ordinary item, because the click raises the
			// callback; the other modes get the label 106, and the button only closes the panel.
			if (IsShowAttribProp) {
				tempTrans1.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (105);
			} else {
				tempTrans1.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (106);
			}
		} else  {//如果可以使用
			// Usable equipment gets its own label, while other usable items share label 105.
			if (propType == (int)ENUM_ITEM_TYPE.ENUM_ITEM_TYPE_EQUIP) {//装备
				tempTrans1.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (375);
			} else {//道具
				tempTrans1.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (105);
			}
		}
	}

	/// <summary>
	/// 出售按钮
	/// </summary>
	public void OnClickSell ()
	{
		// Ignored unless both the global click gate and IsCanClickBtn allow it; IsCanClickBtn
		// starts true and nothing in this class changes it. An equipped item raises the sell
		// callback with 0 and closes the panel; otherwise the sell dialog opens.
		if (ListenMouseClick.Me.GetButtonIsCanClick () && IsCanClickBtn) {
			//如果已经装备,出售按钮相当于是脱装备按钮
			if (PropEquipped == true) {
				if (PropSellEvent != null) {
					PropSellEvent (0);
				}
				LoadPanel.ClosePanel (this.name);
			} else {//弹出卖出面板
				InitSellUI ();
			}			
		}
	}

	/// <summary>
	/// 初始化出售界面
	/// </summary>
	private void InitSellUI ()
	{
		// Resets the count to 1 each time the dialog opens, so the gold line starts at one unit's
		// sell value; for example, a value of 25 shows 25.
		SellNum = 1;
		SellInput.text = "" + SellNum;
		SellUI.gameObject.SetActive (true);
		SellUI.Find ("Title").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (108);
		SellUI.Find ("Center/GoldNum").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (109) + DescFormat.GetWorldStockDesc (45) + PropModule.GetPropSellValue (propType, propID) * SellNum;
		SellUI.Find ("Center/PropNum").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (110) + DescFormat.GetWorldStockDesc (45) + propNum;
		SellUI.Find ("True/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (111);
		SellUI.Find ("False/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (112);
	}

	public void SellAdd ()
	{
		// For a non-negative stock, Input_Add updates the field with propNum passed in, and its
		// result becomes SellNum. A negative stock falls to SellAll, which sets SellNum to 0.
		if (propNum >= 0) {
			SellNum = InputStringFormat.Input_Add (SellInput, propNum);
			SellUI.Find ("Center/GoldNum").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (109) + DescFormat.GetWorldStockDesc (45) + PropModule.GetPropSellValue (propType, propID) * SellNum;
		} else {
			SellAll ();
		}
	}

	public void SellDelete ()
	{
		if (propNum >= 0) {
			// Same pattern with Input_Delete and 1. The gold total is recomputed from the returned
			// count; for example, a value of 25 times a count of 3 shows 75.
			SellNum = InputStringFormat.Input_Delete (SellInput, 1);
			SellUI.Find ("Center/GoldNum").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (109) + DescFormat.GetWorldStockDesc (45) + PropModule.GetPropSellValue (propType, propID) * SellNum;
		} else {
			SellAll ();
		}
	}

	public void SellChange ()
	{
		if (propNum >= 0) {
			// Typed input goes through Input_Change with propNum and 1, and whatever it returns
			// becomes SellNum before the gold total is redrawn.
			SellNum = InputStringFormat.Input_Change (SellInput, propNum, 1);
			SellUI.Find ("Center/GoldNum").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (109) + DescFormat.GetWorldStockDesc (45) + PropModule.GetPropSellValue (propType, propID) * SellNum;
		} else {
			SellAll ();
		}
	}

	public void SellAll ()
	{
		// Sets the count to the whole stack. A negative propNum still appears in the input field,
		// but SellNum and the gold total are clamped to 0.
		SellNum = propNum;
		SellInput.text = "" + propNum;
		if (SellNum < 0) {
			SellNum = 0;
		}
		SellUI.Find ("Center/GoldNum").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (109) + DescFormat.GetWorldStockDesc (45) + PropModule.GetPropSellValue (propType, propID) * SellNum;
	}

	/// <summary>
	/// 真则确定出售
	/// </summary>
	public void OnClickTrueSell ()
	{
		// Passes the current SellNum to the caller's sell callback, then hides only the dialog,
		// leaving the panel open. No click gate is checked here.
		if (PropSellEvent != null) {
			PropSellEvent (SellNum);
		}
		SellUI.gameObject.SetActive (false);
	}

	/// <summary>
	/// 假则终止出售
	/// </summary>
	public void OnClickFalseSell ()
	{
		// Cancelling only hides the dialog; SellNum keeps its value until InitSellUI resets it to
		// 1.
		SellUI.gameObject.SetActive (false);
	}

	/// <summary>
	/// 使用按钮
	/// </summary>
	public void OnClickUse ()
	{
		// Also accepted while a StartGameRewardPanel exists, even if the global gate blocks
		// clicks. A propType of 0 or less closes the panel without reading item_type_def.
		if (ListenMouseClick.Me.GetButtonIsCanClick () || StartGameRewardPanel.Me != null) {
			if (IsCanClickBtn) {
				if (propType > 0) { 
					// When the item can't be used here, attribute mode still raises the use
					// callback with 1, and the other modes close the panel. Usable bag items raise
					// the callback with 1 and the panel is not closed in this method.
					CSV.item_type_def tempItemTypeDef = CSV.item_type_def.Get (propType);
					//如果道具不可使用或已装备,关闭展示面板
					if (!IsInBag || tempItemTypeDef.is_use == 0 || PropEquipped == true) {
						//如果是属性展示面板
						if (IsShowAttribProp) {
							if (PropUseEvent != null) {
								PropUseEvent (1);
							}
						} else {
							LoadPanel.ClosePanel (this.name);
						}
					} else {
						if (PropUseEvent != null) {
							PropUseEvent (1);
						}
					}
				} else {
					LoadPanel.ClosePanel (this.name);
				}
			}
		}
	}

	/// <summary>
	/// 返回按钮
	/// </summary>
	public void OnClickRet ()
	{
		//新手引导
		if (ListenMouseClick.Me.GetButtonIsCanClick () || StartGameRewardPanel.Me != null) {
			// Closes through LoadPanel by this GameObject's name, with the same reward-panel
			// bypass as OnClickUse.
			LoadPanel.ClosePanel (this.name);
		}
	}
		
	/// <summary>
	/// Inits the monster.
	/// </summary>
	/// <param name="m">M.</param>
	public void InitMonster (MonsterInfo m)
	{
		// Monster mode leaves propType, propID, propNum and IsShowHomePet as an earlier Init set
		// them. With IsInBag and IsShowAttribProp both false, OnClickUse closes the panel whatever
		// propType holds.
		IsInBag = false;
		IsShowAttribProp = false;
		MInfo = m;
		InitMonstrTitle ();
		InitMonsterTop ();
		InitMonsterInfoMain ();

		// The buttons are set here instead of through SetBtn: Sell is hidden, and Use is centred
		// and given label 106, as in SetBtn's close-only case.
		Transform tempTrans0 = transform.Find ("Sell");
		Transform tempTrans1 = transform.Find ("Use");
		tempTrans0.gameObject.SetActive (false);
		tempTrans1.localPosition = new Vector3 (0, tempTrans1.localPosition.y);
		tempTrans1.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (106);
	}

	/// <summary>
	/// Gets the monster attrib number.
	/// </summary>
	/// <returns>The monster attrib number.</returns>
	/// <param name="AttribID">Attrib I.</param>
	private float GetMonsterAttribNum (int AttribID)
	{
		// Delegates to Monster.GetMonsterAttrib with the stored MInfo, so InitMonster must set
		// MInfo before any caller runs.
		float num = 0;
		num = Monster.GetMonsterAttrib (MInfo, AttribID);
		return num;
	}

	/// <summary>
	/// Gets the monster attrib number desc.
	/// </summary>
	/// <returns>The monster attrib number desc.</returns>
	/// <param name="AttribID">Attrib I.</param>
	private string GetMonsterAttribNumDesc (int AttribID)
	{
		// Uses the same formatting as GetAttribNumDesc but with the monster's values; for example,
		// a crit rate of 500 shows as 5.0%.
		float num = 0;
		num = GetMonsterAttribNum (AttribID);	
		string temp = string.Empty;
		if (AttribID == (int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_HIT_RATE ||
		    AttribID == (int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_CRIT_RATE ||
		    AttribID == (int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_DODGE_RATE) {
			temp = (num / 100).ToString ("F1") + "%";
		} else {
			temp = "" + num;
		}
		return DescFormat.GetDesc (CSV.role_attribute_def.Get (AttribID).attribute_name) + DescFormat.GetWorldStockDesc (45) + temp;
	}

	/// <summary>
	/// Inits the title.
	/// </summary>
	private void InitMonstrTitle ()
	{
		// The title comes from monster_def by MInfo.ID, not from PropModule.
		transform.Find ("Title").GetComponent<Text> ().text = DescFormat.GetDesc (CSV.monster_def.Get (MInfo.ID).monster_name);
	}

	/// <summary>
	/// Inits the top.
	/// </summary>
	private void InitMonsterTop ()
	{
		// Only Top/1 is used for monsters. Its icon is the unit icon keyed by res_id as a string,
		// and the count line is fixed at "1".
		transform.Find ("Top/1").GetComponent<Image> ().sprite = LoadSprite.GetUnitIcon ("" + CSV.monster_def.Get (MInfo.ID).res_id);

		transform.Find ("Top/1").gameObject.SetActive (true);
		transform.Find ("Top/2").gameObject.SetActive (false);

		transform.Find ("Top/1/1").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (99) + DescFormat.GetWorldStockDesc (45) + DescFormat.GetWorldStockDesc (829);
		transform.Find ("Top/1/2").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (100) + DescFormat.GetWorldStockDesc (45) + "1";
	}

	/// <summary>
	/// Inits the main_2.
	/// </summary>
	private void InitMonsterInfoMain ()
	{
		// Uses its own Main/3 sheet. It differs from InitMain_2: Normal/11 is cleared, Home/2
		// shows the protected-time attribute instead of the attack type, and only Home/1 and
		// Home/2 are filled.
		transform.Find ("Main/1").gameObject.SetActive (false);
		transform.Find ("Main/2").gameObject.SetActive (false);
		transform.Find ("Main/3").gameObject.SetActive (true);

		Transform tempContent = transform.Find ("Main/3/Scroll View/Viewport/Content");	
		tempContent.Find ("Normal/Title/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (66);
		tempContent.Find ("Normal/1").GetComponent<Text> ().text = GetMonsterAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_TOTAL_ATK);
		tempContent.Find ("Normal/2").GetComponent<Text> ().text = GetMonsterAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_TOTAL_MAGIC_ATK);
		tempContent.Find ("Normal/3").GetComponent<Text> ().text = GetMonsterAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_TOTAL_DEF);
		tempContent.Find ("Normal/4").GetComponent<Text> ().text = GetMonsterAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_TOTAL_MAGIC_DEF);
		tempContent.Find ("Normal/5").GetComponent<Text> ().text = GetMonsterAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_TOTAL_DESTROY);
		tempContent.Find ("Normal/6").GetComponent<Text> ().text = GetMonsterAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_TOTAL_MAGIC_DESTROY);
		tempContent.Find ("Normal/7").GetComponent<Text> ().text = GetMonsterAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_RANGE);
		tempContent.Find ("Normal/8").GetComponent<Text> ().text = GetMonsterAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_SPEED);
		tempContent.Find ("Normal/9").GetComponent<Text> ().text = GetMonsterAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_MOVE_SPEED);
		tempContent.Find ("Normal/10").GetComponent<Text> ().text = GetMonsterAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_MAX_SUCCESS_COUNT);
		tempContent.Find ("Normal/11").GetComponent<Text> ().text = string.Empty;
		//额外属性
		tempContent.Find ("Top/Title/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (67);
		tempContent.Find ("Top/1").GetComponent<Text> ().text = GetMonsterAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_TOTAL_HP);
		tempContent.Find ("Top/2").GetComponent<Text> ().text = GetMonsterAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_HP_RECOVER);
		tempContent.Find ("Top/3").GetComponent<Text> ().text = GetMonsterAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_HIT_RATE) + DescFormat.GetWorldStockDesc (49) + GetMonsterAttribNum ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_HIT_VALUE) / 100.0f + DescFormat.GetWorldStockDesc (83) + DescFormat.GetWorldStockDesc (50);
		tempContent.Find ("Top/4").GetComponent<Text> ().text = GetMonsterAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_GOUGE);
		tempContent.Find ("Top/5").GetComponent<Text> ().text = GetMonsterAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_CRIT_RATE) + DescFormat.GetWorldStockDesc (49) + GetMonsterAttribNum ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_CRIT_VALUE) / 100.0f + DescFormat.GetWorldStockDesc (83) + DescFormat.GetWorldStockDesc (50);
		tempContent.Find ("Top/6").GetComponent<Text> ().text = GetMonsterAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_TOTAL_SHIELD_HP);
		tempContent.Find ("Top/7").GetComponent<Text> ().text = GetMonsterAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_DODGE_RATE) + DescFormat.GetWorldStockDesc (49) + GetMonsterAttribNum ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_ATTACK_DODGE_VALUE) / 100.0f + DescFormat.GetWorldStockDesc (83) + DescFormat.GetWorldStockDesc (50);
		tempContent.Find ("Top/8").GetComponent<Text> ().text = GetMonsterAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_TOTAL_SHIELD_HP_PER);
		//家园属性	
		tempContent.Find ("Home/1").GetComponent<Text> ().text = GetMonsterAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_HOME_HP);
		tempContent.Find ("Home/2").GetComponent<Text> ().text = GetMonsterAttribNumDesc ((int)ENUM_ROLE_ATTRIBUTE.ENUM_ROLE_ATTRIBUTE_PROTECTED_TIME);		
		//道具简介描素
		tempContent.Find ("Desc").GetComponent<Text> ().text = DescFormat.GetDesc (CSV.monster_def.Get (MInfo.ID).monster_explain);
	}

	/// <summary>
	/// Inits the hint UI.
	/// </summary>
	private void InitHintUI ()
	{
		// Shows the help popup and fills four stock texts joined by rich-text line breaks, with
		// size-14 blank lines between them.
		this.HelpHintUITrans.gameObject.SetActive (true);
		this.HelpHintUITrans.Find ("Title").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (865);
		this.HelpHintUITrans.Find ("Desc").GetComponent<Text> ().text =
			DescFormat.GetWorldStockDesc (861) + "\n<size=14>\n</size>" +
		DescFormat.GetWorldStockDesc (862) + "\n<size=14>\n</size>" +
		DescFormat.GetWorldStockDesc (863) + "\n<size=14>\n</size>" +
		DescFormat.GetWorldStockDesc (864) + "\n";
		this.HelpHintUITrans.Find ("True/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (111);
	}

	/// <summary>
	/// Raises the click help button event.
	/// </summary>
	public void OnClickHelpBtn ()
	{
		// Rebuilds the popup text each time it opens, so the text follows the current stock texts.
		InitHintUI ();
	}

	/// <summary>
	/// Raises the close hint UI event.
	/// </summary>
	public void OnCloseHintUI ()
	{
		// Hiding the popup leaves its texts in place until InitHintUI writes them again.
		this.HelpHintUITrans.gameObject.SetActive (false);
	}

	/// <summary>
	/// Empty per-frame hook; all refreshing happens in the Init methods and the click handlers.
	/// </summary>
	void Update ()
	{
		
	}
}
