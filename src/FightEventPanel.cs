/*
 * Runs a turn-based fight between the player's hero, the hero's pet and one monster inside a Unity
 * panel, and shows it as sprites, floating hint texts and a scrolling text log. A fight starts in
 * Init or StartFight. Each round then goes SetFightOrget, Wait_InitFightBuff (opening skills, then
 * StartRound builds FightOrder), then Fight, which hands the front unit to FightRule.FightProcess
 * and gets back a '|'-separated result in FightCallBack. That result is cached in fields and used
 * by a chain of animation callbacks and short coroutines (attack, counter, double hit, chase) that
 * apply HP changes and end in Wait_GoToStartPostion_CallBack, which calls FightWin, FightFail or
 * NextRound. Those steps share FightUnit, DefendUnit, the damage values and IsReLive, so each one
 * assumes FightCallBack has already run for the current action.
 */
using System;
using System.Collections.Generic;
using CSV;
using UnityEngine.UI;
using System.Collections;
using UnityEngine;

/// <summary>
/// Singleton panel: Awake stores the instance in ms_me, so Me returns the most recently awakened
/// panel. Every unit is named by a GameType value (HP for the hero, PET, MONSTER), and most helpers
/// branch on that value, treating any value that is not HP or PET as the monster.
/// </summary>
public class FightEventPanel : MonoBehaviour
{
	private static FightEventPanel ms_me;
	/// <summary>
	/// Units still to act this round. Fight reads index 0 and removes it, and NextRound starts a
	/// new round through SetFightOrget once the list is empty.
	/// </summary>
	private List<int> FightOrder = new List<int>();

	/// <summary>
	/// Monster being fought. StartFight replaces it with a new Monster.CreateMonster result for
	/// each repeat fight, so code that keeps an older reference sees stale HP.
	/// </summary>
	private MonsterInfo Minfo;
	private HeroInfo hero;
	private SkinInfo ThisSkinInfo;
	/// <summary>
	/// Its BuySkillList decides whether a skill's trigger fields or its _function fields apply, and
	/// whether quick kill plays a second animation. Its functionAccess.Dexterity gives the chance
	/// to skip equipment wear.
	/// </summary>
	private GameProperty GProperty;

	/// <summary>
	/// Scene references found by child path in Awake. Renaming or moving one of these children
	/// makes the lookup return null, and the GetComponent call on it then throws while the panel
	/// wakes.
	/// </summary>
	private ScrollRect FightDescScroll;
	private Transform HeroItemTrans;
	private Transform PetItemTrans;
	private Transform MonsterTrans;
	private Transform EquipInfo;
	private Transform RewardTrans;
	/// <summary>
	/// Hidden template image that CloneSkillAnimation copies for each skill effect animation; the
	/// copies are parented next to it.
	/// </summary>
	private Transform SkillAnimationItem;

	private Text FightDesc;
	private Text TitleText;

	//技能动画位置类型
	private const int ANIM_POS_TOP = 1;
	/// <summary>
	/// Position kinds for GetAnimationPosition. Any other value, including the 0 that
	/// GetPostionType returns for unlisted effects, leaves the unit's own local position unchanged.
	/// </summary>
	private const int ANIM_POS_BOTTOM = 2;
	private const int ANIM_POS_FRONT_UP = 3;
	private const int ANIM_POS_BACK_UP = 4;
	private const int ANIM_POS_BACK = 5;

	//动作描述类型
	private const int ACTION_DESC_GO_TO_FIGHT = 1;
	/// <summary>
	/// Kinds passed to EventActionDesc.GetActionDesc: the approach line, the hit line and the miss
	/// line of an action's log entry.
	/// </summary>
	private const int ACTION_DESC_ATT = 2;
	private const int ACTION_DESC_MISS = 3;

	//精神力战斗属性类型
	private const int ARTIFACT_ATTRIB_DAMAGE = 1;
	/// <summary>
	/// Attribute kinds read from ArtifactModule.GetFightAttrib: extra damage per hit, HP restored
	/// after each action, and the armor pool set once in Init.
	/// </summary>
	private const int ARTIFACT_ATTRIB_RESTORE = 2;
	private const int ARTIFACT_ATTRIB_ARMOR = 3;

	//点击的事件ID
	private int NowEventID = 0;
	//记录回合数
	private int RoundNum = 0;
	//记录战斗进行
	private bool IsFight = true;
	//战斗次数
	private int FightTimes = 1;
	/// <summary>
	/// MaxTimes is the size of a repeat series and FightTimes what is left of it. SetBtn shows
	/// "FightTimes/MaxTimes" only when MaxTimes is above 1.
	/// </summary>
	private int MaxTimes = 1;
	//是否执行过宠物的出手
	private bool PetIsFight = false;

	//是否是变异地穴怪兽
	private bool MonsterIsCryptMonster = false;
	//是否是资源怪兽怪兽
	private bool MonsterIsResourceMonster = false;

	/// <summary>
	/// Exploration progress read once in Awake; FightWin and FightFail write boss and event flags
	/// into it.
	/// </summary>
	private ExplorationSchedule ThisExplorationSchedule;
	//迷失之地
	private LostLandInfo ThisLostLandInfo;

	//记录角色和宠物已损血量是不是等于最大血量
	private bool IsFail = false;

	//战斗类型
	private FightType ThisFightType = FightType.其他;
	/// <summary>
	/// Damage-absorbing pools for hero and pet. ChangeUnitHp drains them before any HP is lost, and
	/// Action_GoToStartPostion_CallBack prints what remains.
	/// </summary>
	private float HeroArmor;
	private float PetArmor;

	//可以开场就发动技能效果的ID列表
	private List<int> GoFirstSkillEffectList = new List<int>(){102,103,104,109,111,112,113};
	/// <summary>
	/// Round limit shown in the round label; StartRound checks the same game parameter directly.
	/// </summary>
	private int MaxRound;
	/// <summary>
	/// Raw '|' pieces of the last FightRule result, kept from FightCallBack.
	/// </summary>
	private string[] FightResult;

	/// <summary>
	/// Facts about the current action, filled by FightCallBack and read by every later callback of
	/// that action. ChaseAtt_CallBack overwrites DefendUnit and FightDamage, so any step after a
	/// chase refers to the hero.
	/// </summary>
	private int FightUnit;
	private int DefendUnit;
	private bool isAccuracy;
	private bool isCrit;
	private int FightDamage;
	private bool isStrikeBack;
	private bool isStrikeBackCrit;
	private int BackDamage;
	private bool isDoubleHit;
	private bool isDoubleHitCrit;
	private int DoubleDamage;
	private bool isDoubleStrikeBack;
	private bool isDoubleStrikeBackCrit;
	private int DoubleBackDamage;
	/// <summary>
	/// Artifact bonus of the current hit. FightCallBack resets it to 0, so a miss adds nothing.
	/// </summary>
	private int ArtifactDamage;
	//是否有免死效果
	private bool isImmunityImage;
	/// <summary>
	/// Log line used instead of the normal hit line when IsImmunityImage blocks a hit.
	/// </summary>
	private string ImmunityImageDesc = string.Empty;
	/// <summary>
	/// Floating texts for the defender, one per skill that added damage, each shaped
	/// "name-value|skillID".
	/// </summary>
	private List<string> SkillDamageHintDescList = new List<string>();
	/// <summary>
	/// Total extra damage from skills for the current action. Action_Att_CallBack applies it as its
	/// own ChangeUnitHp call.
	/// </summary>
	private int AllSkillDamage;
	/// <summary>
	/// Log lines of one action, indexed by EvenForwardTyep. The "0" entries are placeholders that
	/// FightCallBack fills before Action_Att_CallBack reads them.
	/// </summary>
	private string[] ResultAnalysis = new string[]{"0","0","0","0","0","0"};
	/// <summary>
	/// Floating text shown over the defender when the hit is blocked.
	/// </summary>
	private string ImmunityImageHint;

	//是否有复活效果
	private bool IsReLive = false;

	//掉落物道具数量列表
	private List<string> DropInfoList;

	/// <summary>
	/// Null until a panel instance has run Awake.
	/// </summary>
	public static FightEventPanel Me 
	{
		get
		{
			return ms_me;
		}
	}

	/// <summary>
	/// ThisSkinInfo, ThisExplorationSchedule and ThisLostLandInfo are fetched only here, not at
	/// each Init, so every fight of this panel uses the objects PlayerData returned at wake-up.
	/// </summary>
	void Awake()
	{
		ms_me = this;
		FightDesc = transform.Find("Scroll View/Viewport/Content/Text").GetComponent<Text>();
		FightDescScroll = transform.Find("Scroll View").GetComponent<ScrollRect>();
		HeroItemTrans = transform.Find("FightScene/Hero");
		PetItemTrans = transform.Find("FightScene/Pet");
		MonsterTrans = transform.Find("FightScene/Monster");
		TitleText = transform.Find("Title").GetComponent<Text>();
		EquipInfo = transform.Find("EquipInfo");
		RewardTrans = transform.Find("Reward");
		ThisSkinInfo = PlayerData.Me.GetTHisSkinInfo();
		ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
		ThisLostLandInfo = PlayerData.Me.GetThisLostLandInfo();
		SkillAnimationItem = transform.Find("FightScene/SkillAnimation/Image");
	}

	//设置装备信息
	void SetEquipInfo()
	{
		// Rebuilds all equipment labels from current state. It is called at setup, after each
		// action's wear step, and at win and fail, so durability and pet food changes show at
		// once.
		EquipInfo.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(591);//装备磨损
		// Slots 0–3 map to children "1"–"4". An empty slot shows its slot-name text (56 + i, e.g.
		// 58 for slot 2) followed by text 147 inside texts 49 and 50.
		for(int i = 0; i < 4; i++)
		{
			string text = string.Empty;

			//有装备穿戴
			if(hero.EquipArray[i] != null && hero.EquipArray[i].ID != 0)
			{
				equipment_def Tequipment_def = equipment_def.Get(hero.EquipArray[i].ID);
				text = DescFormat.GetDesc(Tequipment_def.equip_name);
				int WearForSkill = PropModule.GetEquipAbrasion(Tequipment_def.id);
				// The Durable number is shown only for items whose increase_abrasion is positive;
				// other worn items show text 381 in its place.
				if(Tequipment_def.increase_abrasion > 0)
				{
					text += (DescFormat.GetWorldStockDesc(49) + hero.EquipArray[i].Durable + DescFormat.GetWorldStockDesc(50));//磨损
				}
				else
				{
					text += (DescFormat.GetWorldStockDesc(49) + DescFormat.GetWorldStockDesc(381) + DescFormat.GetWorldStockDesc(50));//耐久
				}
			}
			else
			{
				//装备名称
				text = (DescFormat.GetWorldStockDesc(56 + i));
				text += (DescFormat.GetWorldStockDesc(49)
					+ DescFormat.GetWorldStockDesc(147) + DescFormat.GetWorldStockDesc(50));
			}

			EquipInfo.Find(string.Empty + (i + 1)).GetComponent<Text>().text = text;
		}

		//坐骑
		if(NowEventID > 0 && instance_event_def.Get(NowEventID).event_happen_type == (int)EVENT_HAPPEN_TYPE.EVENT_HAPPEN_TYPE_ENCOUNTERED)
		{
			// In an encountered event, child "5" shows the remaining count of this monster model,
			// found in the race dictionary by the monster ID as a string and by the model index.
			// For example, Num 3 and MaxNum 5 show "3/5".
			RaceModelInfo ThisModleInfo = PlayerData.Me.GetRaceDic()[string.Empty + Minfo.ID].RaceModelList[Minfo.ModleIndex];
			string text2 = DescFormat.GetWorldStockDesc(146)
				+ DescFormat.GetWorldStockDesc(45)
				+ ThisModleInfo.Num
					+ "/" + ThisModleInfo.MaxNum;
			EquipInfo.Find("5").GetComponent<Text>().text = text2;
		}
		else if(IsFight)
		{
			// Outside encountered events the label shows a fixed "1/1" while fighting and "0/1"
			// afterwards.
			EquipInfo.Find("5").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(146) + DescFormat.GetWorldStockDesc(45) + "1/1";
		}
		else
		{
			EquipInfo.Find("5").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(146) + DescFormat.GetWorldStockDesc(45) + "0/1";
		}

		//宠物粮食
		string Petfood = string.Empty;
		if(hero.pet != null && hero.pet.ID != 0)
		{
			// Food percent is FoodValue / food_load × 100 with one decimal place. For example,
			// FoodValue 30 and food_load 40 show "75.0%".
			int food = pet_def.Get(hero.pet.ID).food_load;
			Petfood += (DescFormat.GetDesc(pet_def.Get(hero.pet.ID).pet_name)
				+ DescFormat.GetWorldStockDesc(49) + (((float)hero.pet.FoodValue / (float)food) * 100).ToString("f1") + "%" + DescFormat.GetWorldStockDesc(50));
		}
		else
		{
			Petfood += (DescFormat.GetWorldStockDesc(63) + DescFormat.GetWorldStockDesc(49)
				+ DescFormat.GetWorldStockDesc(147) + DescFormat.GetWorldStockDesc(50));
		}
		EquipInfo.Find("6").GetComponent<Text>().text = Petfood;
	}
		
	void SetBtn()
	{
		// Sets the button captions and picks which of Ret, Fail, Finish, FightState, Fight and
		// AutomaticBattle are visible, based on hero.Hp, IsFail, IsFight and the event type. Call
		// it after any of these changes.
		transform.Find("Fight/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(148);//战斗
		transform.Find("Finish/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(149);//结束
		if(MaxTimes > 1)
		{
			// In a repeat series the state label carries a counter. For example, FightTimes 2 and
			// MaxTimes 5 give text 150 followed by "2/5" between texts 49 and 50.
			transform.Find("FightState/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(150)
				+ DescFormat.GetWorldStockDesc(49) + FightTimes + "/" + MaxTimes + DescFormat.GetWorldStockDesc(50);//战斗中
		}
		else
		{
			transform.Find("FightState/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(150);//战斗中
		}
		transform.Find("Fail/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(106);//已逃跑
		transform.Find("AutomaticBattle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(152);//自动战斗

		//角色血量大于等于一半
		if(hero.Hp > 0 && !IsFail)
		{
			// Hero alive and round limit not hit: during a fight only Finish and FightState show.
			// Afterwards Ret shows, and Fight and AutomaticBattle are added only for encountered
			// events.
			transform.Find("Fail").gameObject.SetActive(false);
			if(IsFight)
			{
				transform.Find("Ret").gameObject.SetActive(false);
				transform.Find("AutomaticBattle").gameObject.SetActive(false);
				transform.Find("Finish").gameObject.SetActive(true);
				transform.Find("FightState").gameObject.SetActive(true);
				transform.Find("Fight").gameObject.SetActive(false);
			}
			else
			{
				transform.Find("Ret").gameObject.SetActive(true);
				transform.Find("Finish").gameObject.SetActive(false);
				transform.Find("FightState").gameObject.SetActive(false);
				if(NowEventID > 0 && instance_event_def.Get(NowEventID).event_happen_type == (int)EVENT_HAPPEN_TYPE.EVENT_HAPPEN_TYPE_ENCOUNTERED)
				{
					transform.Find("AutomaticBattle").gameObject.SetActive(true);
					transform.Find("Fight").gameObject.SetActive(true);
				}
				else
				{
					transform.Find("AutomaticBattle").gameObject.SetActive(false);
					transform.Find("Fight").gameObject.SetActive(false);
				}
			}
		}
		//角色已逃跑
		else
		{
			// Reached when the hero has no HP or IsFail was set by the round limit. Only Fail is
			// shown, and AutomaticBattle keeps whatever visibility it had.
			transform.Find("Ret").gameObject.SetActive(false);
			transform.Find("Fail").gameObject.SetActive(true);
			transform.Find("Finish").gameObject.SetActive(false);
			transform.Find("FightState").gameObject.SetActive(false);
			transform.Find("Fight").gameObject.SetActive(false);
		}
	}

	//初始化怪兽头像
	void InitUnitImage(MonsterInfo mInfo)
	{
		//换皮肤
		if(ThisSkinInfo.HeroSkinID == 0)
		{
			// Skin ID 0 means the default body. Otherwise the sprite key is "skinID-heroID", e.g.
			// skin 3 on hero 2 gives "3-2".
			HeroItemTrans.GetComponent<Image>().sprite = LoadSprite.GetRoleBody(hero.ID);
		}
		else
		{
			HeroItemTrans.GetComponent<Image>().sprite = LoadSprite.GetRoleSkin(ThisSkinInfo.HeroSkinID + "-" + hero.ID);
		}
		HeroItemTrans.GetComponent<Image>().SetNativeSize();

		if(!mInfo.IsBoss)
		{
			int ResID = monster_def.Get(mInfo.ID).res_id;
			MonsterTrans.GetComponent<Image>().sprite = LoadSprite.GetRoundMonsterPicture(string.Empty + ResID);
			// Non-boss sprites with res_id from 11000 to 12000 are mirrored. The Hp child gets
			// scale −1 as well, which cancels the parent's flip so the bar keeps its normal
			// orientation.
			if(ResID >= 11000 && ResID <= 12000)
			{
				MonsterTrans.localScale = new Vector3(-1, 1, 1);
				MonsterTrans.Find("Hp").localScale = new Vector3(-1, 1, 1);
			}
			else
			{
				MonsterTrans.localScale = new Vector3(1, 1, 1);
				MonsterTrans.Find("Hp").localScale = new Vector3(1, 1, 1);
			}
		}
		else
		{
			// Boss sprites come from monster_riddle_def and their scale is not set here, so a boss
			// keeps whatever scale the monster image last had.
			MonsterTrans.GetComponent<Image>().sprite = LoadSprite.GetBossPicture(monster_riddle_def.Get(mInfo.ID).res_id);
		}
		MonsterTrans.GetComponent<Image>().SetNativeSize();

		//血量条位置
		if(!mInfo.IsBoss)
		{
			MonsterTrans.Find("Hp").localPosition = new Vector3(0,monster_def.Get(mInfo.ID).event_hp_bar_y);
		}
		else
		{
			// A boss HP bar sits 10 units above half the sprite height. For example, a
			// 300-pixel-high sprite gives y = 160.
			MonsterTrans.Find("Hp").localPosition = new Vector3(0, (float)MonsterTrans.GetComponent<Image>().sprite.textureRect.height / 2 + 10);
		}

		//宠物
		if(hero.pet != null && hero.pet.ID != 0)
		{
			PetItemTrans.GetComponent<Image>().sprite = LoadSprite.GetRoundMonsterPicture(string.Empty + pet_def.Get(hero.pet.ID).res_id);
			PetItemTrans.GetComponent<Image>().SetNativeSize();
			PetItemTrans.Find("Hp").localPosition = new Vector3(0,pet_def.Get(hero.pet.ID).event_hp_bar_y);
			// Pets are mirrored the other way round from monsters: res_id below 11000 gives scale
			// −1, with the same Hp-child correction.
			if(pet_def.Get(hero.pet.ID).res_id < 11000)
			{
				PetItemTrans.localScale = new Vector3(-1, 1, 1);
				PetItemTrans.Find("Hp").localScale = new Vector3(-1, 1, 1);
			}
			else
			{
				PetItemTrans.localScale = new Vector3(1, 1, 1);
				PetItemTrans.Find("Hp").localScale = new Vector3(1, 1, 1);
			}
		}
	}
		
	public void Init(int EventID,MonsterInfo mInfo,bool IsCryptMonster = false,bool IsRescoureMonster = false,int SetFightTimes = 1,FightType fightType = FightType.其他)
	{
		// Entry point for a new fight. It resets status flags, armor, pet HP, the reward area and
		// the log, draws the units, and starts the first round through SetFightOrget.
		// SetFightTimes sets both FightTimes and MaxTimes.
		TimeSchedule.Me.SetIsTimeOut(false);
		ThisFightType = fightType;
		MaxRound = (int)game_para.Get((int)GAME_PARA_ID.FIGHT_MAX_TURNS).para;
		hero = PlayerData.Me.GetHero();
		// Only the on/off status flags of hero and pet are cleared here. Their round marks
		// (InvisibilityRound and the like) stay, and ResetSkillState compares against them.
		hero.skillState.IsInvisibility = false;
		hero.skillState.IsImprison = false;
		hero.skillState.IsLook = false;
		hero.skillState.IsFirstAtt = false;
		hero.skillState.IsChaseAtt = false;
		hero.pet.skillState.IsInvisibility = false;
		hero.pet.skillState.IsImprison = false;
		hero.pet.skillState.IsLook = false;
		hero.pet.skillState.IsFirstAtt = false;
		hero.pet.skillState.IsChaseAtt = false;

		//精神力活动额外的精神力
		if(ThisFightType != FightType.其他)
		{
			// Artifact armor exists only in activity fights. Other fights start with none.
			HeroArmor = ArtifactModule.GetFightAttrib(ARTIFACT_ATTRIB_ARMOR,(int)GameType.HP,0);
			PetArmor = ArtifactModule.GetFightAttrib(ARTIFACT_ATTRIB_ARMOR,(int)GameType.PET,0);
		}
		else
		{
			HeroArmor = 0;
			PetArmor = 0;
		}

		//设置宠物的最大血量
		if(hero.pet.ID > 0)
		{
			// Pet HP is rebuilt from its base HP attribute, so damage from an earlier fight does
			// not carry over. ResetPetHp below then repeats the same assignment.
			hero.pet.Hp = hero.pet.MaxHp = (int)PetData.GetBaseAttrib(hero.pet.ID,(int)GameType.HP);
		}
		GProperty = PlayerData.Me.GetGProperty();
		ResetPetHp();
		AudioPanel.Me.SetEventBGAudio("Fight");
		MonsterIsResourceMonster = IsRescoureMonster;
		MonsterIsCryptMonster = IsCryptMonster;
		FightTimes = SetFightTimes;
		MaxTimes = FightTimes;
		RewardTrans.gameObject.SetActive(false);
		NowEventID = EventID;
		Minfo = mInfo;
		// The round label starts at 1. Fight rewrites it as "RoundNum/MaxRound" once actions
		// begin.
		transform.Find("Round").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(15),1);//战斗回合数
		InitUnitImage(mInfo);
		TitleText.text = DescFormat.GetWorldStockDesc(17);//战斗中
		SetEquipInfo();
		// Must come after Minfo, hero, GProperty and the unit images are set, because the opening
		// skills started here read all of them.
		SetFightOrget();
		FightDesc.text = string.Empty;
		IsFight = true;
		IsFail = false;
		ShowPet();
		SetBtn();
		if(Minfo.IsBoss)
		{
			// Boss fights report a begin event named after the monster. FightWin and FightFail
			// report the matching win or fail events.
			TalkingDataMoudle.GameEventBegin(GetFightName((int)GameType.MONSTER));//引导事件统计
		}
		if(ThisFightType == FightType.迷失之地Boss)
		{
			// The lost-land challenge count goes up when the fight starts. The win count goes up
			// only in InitReward.
			ThisLostLandInfo.ChallengeBossTimes++;
		}
	}

	public MonsterInfo GetMonster()
	{
		// Returns the current monster, which StartFight replaces between repeat fights.
		return Minfo;
	}

	void ResetPetHp()
	{
		// A pet with ID 0 is left untouched.
		if(hero.pet.ID != 0)
		{
			hero.pet.Hp = hero.pet.MaxHp;
		}
	}

	void StartFight(int MonsterID,int ModleIndex)
	{
		// Restarts against a new instance of the same monster model for repeat encounters. It is
		// called by WaitContinue, OnClickContinue and AutomaticBattleCallBack. InitUnitImage runs
		// with the previous Minfo, which has the same ID, so the dead images from ShowDeadState
		// are replaced.
		PetIsFight = false;
		ResetPetHp();
		ShowPet();
		InitUnitImage(Minfo);
		// RoundNum goes back to 0 so turn-limited skills and the round limit count from the start
		// again.
		RoundNum = 0;
		RewardTrans.gameObject.SetActive(false);
		Minfo = Monster.CreateMonster(MonsterID,ModleIndex);
		SetFightOrget();
		FightDesc.text = string.Empty;
		IsFight = true;
		IsFail = false;
		SetBtn();
		// Gives back the viewport height that FightWin shrank to 240.
		FightDescScroll.viewport.sizeDelta = new Vector2(460,340);
		StartCoroutine(UpdateFightDescScroll());
	}

	void ShowPet()
	{
		// The pet is hidden when there is none or it has no food. Fight's visibility test for the
		// monster's turn reads this activeSelf.
		if(hero.pet.ID == 0 || hero.pet.FoodValue <= 0)
		{
			PetItemTrans.gameObject.SetActive(false);
		}
		else
		{
			PetItemTrans.gameObject.SetActive(true);
		}
	}

	//重置各方技能状态
	void ResetSkillState()
	{
		// Runs at the start of every round, before the opening skills and before StartRound
		// increments RoundNum. A timed flag survives while its round mark is at least RoundNum.
		// For example, InvisibilityRound 2 keeps the flag through the resets at RoundNum 1 and 2,
		// and the reset at RoundNum 3 clears it before the fourth round.
		if(hero.skillState.InvisibilityRound < RoundNum)
		{
			hero.skillState.IsInvisibility = false;
		}
		if(hero.pet.skillState.InvisibilityRound < RoundNum)
		{
			hero.pet.skillState.IsInvisibility = false;
		}
		if(Minfo.skillState.InvisibilityRound < RoundNum)
		{
			Minfo.skillState.IsInvisibility = false;
		}

		if(hero.skillState.ImprisonRound < RoundNum)
		{
			hero.skillState.IsImprison = false;
		}
		if(hero.pet.skillState.ImprisonRound < RoundNum)
		{
			hero.pet.skillState.IsImprison = false;
		}
		if(Minfo.skillState.ImprisonRound < RoundNum)
		{
			Minfo.skillState.IsImprison = false;
		}

		if(Minfo.skillState.FirstAttRound < RoundNum)
		{
			Minfo.skillState.IsFirstAtt = false;
		}
		// Quick kill is cleared every round because SetQuickKillState decides it again once the
		// new order is known. The monster's chase flag is cleared too and comes back only if
		// MonsterFirstSkill applies effect 104 again.
		hero.skillState.IsQuickKill = false;
		hero.pet.skillState.IsQuickKill = false;
		Minfo.skillState.IsQuickKill = false;
		Minfo.skillState.IsChaseAtt = false;
	}

	//角色开场技能
	void HeroFirstSkill()
	{
		//执行开场会发动的技能效果
		for(int i = 0; i < GoFirstSkillEffectList.Count; i++)
		{
			// Runs every round, because each SetFightOrget starts Wait_InitFightBuff, so
			// SkillIsSetUp decides whether an opening effect fires again. FindSkillByEffectID
			// gives 0 when the hero has no skill with that effect. Effects 104 and 109 in the list
			// have no hero branch.
			int SkillID = SkillModule.FindSkillByEffectID(hero.SkillList,GoFirstSkillEffectList[i]);
			if(SkillID > 0)
			{
				skill_passivity_def skill_passivity_def = CSV.skill_passivity_def.Get(SkillID);
				if(SkillIsSetUp(skill_passivity_def) && SkillID > 0)
				{
					if(GoFirstSkillEffectList[i] == 102)//隐身
					{
						// Effect 102 succeeds only when SkillEffect_102 returns true. A duration
						// is recorded only for SPECIAL triggers, as the current RoundNum plus the
						// trigger parameter.
						if(SkillEffect.SkillEffect_102((int)GameType.HP,(int)GameType.HP,SkillID))
						{
							hero.skillState.IsInvisibility = true;
							GetHeroActionAnimation((int)GameType.HP).AddDamegeText(DescFormat.GetDesc(skill_passivity_def.name) + "|" + SkillID);
							if(GetTabTrigger_type(skill_passivity_def) == (int)TRIGGER_TYPE.TRIGGER_TYPE_SPECIAL)
							{
								hero.skillState.InvisibilityRound = RoundNum + GetTabTrigger_type_para(skill_passivity_def);
							}
						}
					}
					else if(GoFirstSkillEffectList[i] == 103)//看出隐身
					{
						hero.skillState.IsLook = true;
					}
					else if(GoFirstSkillEffectList[i] == 111)//禁锢
					{
						// Effect 111 imprisons the monster. While it is imprisoned, StartRound
						// does not move it to the front even if it has first attack.
						Minfo.skillState.IsImprison = true;
						GetHeroActionAnimation((int)GameType.MONSTER).AddDamegeText(DescFormat.GetDesc(skill_passivity_def.name)+ "|" + SkillID);
						if(GetTabTrigger_type(skill_passivity_def) == (int)TRIGGER_TYPE.TRIGGER_TYPE_SPECIAL)
						{
							Minfo.skillState.ImprisonRound = RoundNum + GetTabTrigger_type_para(skill_passivity_def);
						}
					}
					else if(GoFirstSkillEffectList[i] == 112)//主动增加角色生命值
					{
						// Effect 112 heals the hero by the returned amount through
						// Hero.ChangeHeroHp. The value is truncated only for the hint text.
						float Damage = SkillEffect.SkillEffect_112(Minfo,(int)GameType.HP,(int)GameType.HP,SkillID);
						GetHeroActionAnimation((int)GameType.HP).AddDamegeText(DescFormat.GetDesc(skill_passivity_def.name) + "+" + (int)Damage + "|" + SkillID);
						Hero.ChangeHeroHp(Damage);
					}
					else if(GoFirstSkillEffectList[i] == 113)//主动减少怪物生命值
					{
						// Effect 113 treats the returned value as a fraction of the monster's
						// current HP. For example, Hp 800 and 0.25 show "-200" and leave Hp at
						// 600, after which a skill animation is cloned.
						float Damage = SkillEffect.SkillEffect_113(Minfo,(int)GameType.HP,(int)GameType.HP,SkillID);
						GetHeroActionAnimation((int)GameType.MONSTER).AddDamegeText(DescFormat.GetDesc(skill_passivity_def.name) + "-" + (int)((float)Minfo.Hp * Damage) + "|" + SkillID);
						Minfo.Hp = (int)((float)Minfo.Hp * (1 - Damage));
						CloneSkillAnimation((int)GameType.HP,SkillID);
					}
				}
			}
		}
	}

	//宠物开场技能
	void PetFirstSkill()
	{
		//执行开场会发动的技能效果
		for(int i = 0; i < GoFirstSkillEffectList.Count; i++)
		{
			// Same effects as HeroFirstSkill but applied to the pet. Wait_InitFightBuff calls this
			// only for a pet with an ID, food and HP.
			int SkillID = SkillModule.FindSkillByEffectID(hero.pet.SkillList,GoFirstSkillEffectList[i]);
			if(SkillID > 0)
			{
				skill_passivity_def skill_passivity_def = CSV.skill_passivity_def.Get(SkillID);
				if(SkillIsSetUp(skill_passivity_def) && SkillID > 0)
				{
					if(GoFirstSkillEffectList[i] == 102)//隐身
					{
						if(SkillEffect.SkillEffect_102((int)GameType.HP,(int)GameType.HP,SkillID))
						{
							hero.pet.skillState.IsInvisibility = true;
							GetHeroActionAnimation((int)GameType.PET).AddDamegeText(DescFormat.GetDesc(skill_passivity_def.name) + "|" + SkillID);
							if(GetTabTrigger_type(skill_passivity_def) == (int)TRIGGER_TYPE.TRIGGER_TYPE_SPECIAL)
							{
								hero.pet.skillState.InvisibilityRound = RoundNum + GetTabTrigger_type_para(skill_passivity_def);
							}
						}
					}
					else if(GoFirstSkillEffectList[i] == 103)//看出隐身
					{
						hero.pet.skillState.IsLook = true;
					}
					else if(GoFirstSkillEffectList[i] == 111)//禁锢
					{
						Minfo.skillState.IsImprison = true;
						GetHeroActionAnimation((int)GameType.MONSTER).AddDamegeText(DescFormat.GetDesc(skill_passivity_def.name)+ "|" + SkillID);
						if(GetTabTrigger_type(skill_passivity_def) == (int)TRIGGER_TYPE.TRIGGER_TYPE_SPECIAL)
						{
							Minfo.skillState.ImprisonRound = RoundNum + GetTabTrigger_type_para(skill_passivity_def);
						}
					}
					else if(GoFirstSkillEffectList[i] == 112)//主动增加宠物生命值
					{
						float Damage = SkillEffect.SkillEffect_112(Minfo,(int)GameType.HP,(int)GameType.HP,SkillID);
						GetHeroActionAnimation((int)GameType.PET).AddDamegeText(DescFormat.GetDesc(skill_passivity_def.name) + "+" + (int)Damage + "|" + SkillID);
						// Pet healing is capped at MaxHp. For example, Hp 90, MaxHp 100 and a heal
						// of 25 give 100.
						hero.pet.Hp += (int)Damage;
						if(hero.pet.Hp > hero.pet.MaxHp)
						{
							hero.pet.Hp = hero.pet.MaxHp;
						}
					}
					else if(GoFirstSkillEffectList[i] == 113)//主动减少怪物生命值
					{
						float Damage = SkillEffect.SkillEffect_113(Minfo,(int)GameType.HP,(int)GameType.HP,SkillID);
						GetHeroActionAnimation((int)GameType.MONSTER).AddDamegeText(DescFormat.GetDesc(skill_passivity_def.name) + "-" + (int)((float)Minfo.Hp * Damage) + "|" + SkillID);
						Minfo.Hp = (int)((float)Minfo.Hp * (1 - Damage));
						CloneSkillAnimation((int)GameType.PET,SkillID);
					}
				}
			}
		}
	}
		
	//判断技能是否成立
	bool SkillIsSetUp(skill_passivity_def skill_passivity_def)
	{
		// Decides whether a skill may fire in the current round. Skills in BuySkillList use
		// trigger_type_function and trigger_type_para_function, others use trigger_type and
		// trigger_type_para. A TURN skill fires while RoundNum is below its parameter, e.g.
		// parameter 3 fires at RoundNum 0, 1 and 2. A SPECIAL skill fires only at RoundNum 0, in
		// the opening pass before the first StartRound. Any other trigger type can fire every
		// round.
		if(!GProperty.BuySkillList.Contains(skill_passivity_def.id))
		{
			if((skill_passivity_def.trigger_type != (int)TRIGGER_TYPE.TRIGGER_TYPE_TURN && skill_passivity_def.trigger_type != (int)TRIGGER_TYPE.TRIGGER_TYPE_SPECIAL)
				|| (skill_passivity_def.trigger_type == (int)TRIGGER_TYPE.TRIGGER_TYPE_TURN && RoundNum < skill_passivity_def.trigger_type_para)
				|| (skill_passivity_def.trigger_type == (int)TRIGGER_TYPE.TRIGGER_TYPE_SPECIAL && RoundNum < 1))
			{
				return true;
			}
		}
		else
		{
			if((skill_passivity_def.trigger_type_function != (int)TRIGGER_TYPE.TRIGGER_TYPE_TURN && skill_passivity_def.trigger_type_function != (int)TRIGGER_TYPE.TRIGGER_TYPE_SPECIAL)
				|| (skill_passivity_def.trigger_type_function == (int)TRIGGER_TYPE.TRIGGER_TYPE_TURN
					&& RoundNum < skill_passivity_def.trigger_type_para_function)
				|| (skill_passivity_def.trigger_type_function == (int)TRIGGER_TYPE.TRIGGER_TYPE_SPECIAL && RoundNum < 1))
			{
				return true;
			}
		}
		return false;
	}

	//获取技能触发参数
	int GetTabTrigger_type_para(skill_passivity_def skill_passivity_def)
	{
		// Uses the same bought-or-not choice as SkillIsSetUp, so a duration comes from the same
		// field set that was tested.
		if(!GProperty.BuySkillList.Contains(skill_passivity_def.id))
		{
			return skill_passivity_def.trigger_type_para;
		}
		else
		{
			return skill_passivity_def.trigger_type_para_function;
		}
	}

	//获取技能触发方式
	int GetTabTrigger_type(skill_passivity_def skill_passivity_def)
	{
		// Counterpart of GetTabTrigger_type_para for the trigger kind. Callers compare the result
		// with SPECIAL to decide whether to store a duration.
		if(!GProperty.BuySkillList.Contains(skill_passivity_def.id))
		{
			return skill_passivity_def.trigger_type;
		}
		else
		{
			return skill_passivity_def.trigger_type_function;
		}
	}


	//怪兽开场技能
	void MonsterFirstSkill()
	{
		//执行开场会发动的技能效果
		for(int i = 0; i < GoFirstSkillEffectList.Count; i++)
		{
			// Monster version of the opening skills. It adds chase (104) and first attack (109),
			// which only the monster handles here, and has no imprison (111) branch.
			int SkillID = SkillModule.FindSkillByEffectID(Minfo.SkillList,GoFirstSkillEffectList[i]);
			if(SkillID > 0)
			{
				skill_passivity_def skill_passivity_def = CSV.skill_passivity_def.Get(SkillID);
				if(SkillIsSetUp(skill_passivity_def) && SkillID > 0)
				{
					if(GoFirstSkillEffectList[i] == 102)//隐身
					{
						if(SkillEffect.SkillEffect_102((int)GameType.HP,(int)GameType.HP,SkillID))
						{
							Minfo.skillState.IsInvisibility = true;
							GetHeroActionAnimation((int)GameType.MONSTER).AddDamegeText(DescFormat.GetDesc(skill_passivity_def.name) + "|" + SkillID);
							if(GetTabTrigger_type(skill_passivity_def) == (int)TRIGGER_TYPE.TRIGGER_TYPE_SPECIAL)
							{
								Minfo.skillState.InvisibilityRound = RoundNum + GetTabTrigger_type_para(skill_passivity_def);
							}
						}
					}
					else if(GoFirstSkillEffectList[i] == 103)//看出隐身
					{
						Minfo.skillState.IsLook = true;
					}
					else if(GoFirstSkillEffectList[i] == 104)//追击
					{
						Minfo.skillState.IsChaseAtt = true;
					}
					else if(GoFirstSkillEffectList[i] == 109)//先出手
					{
						// First attack lasts until FirstAttRound for SPECIAL triggers. Otherwise
						// ResetSkillState clears it at the next round and this method may set it
						// again.
						Minfo.skillState.IsFirstAtt = true;
						if(GetTabTrigger_type(skill_passivity_def) == (int)TRIGGER_TYPE.TRIGGER_TYPE_SPECIAL)
						{
							Minfo.skillState.FirstAttRound = RoundNum + GetTabTrigger_type_para(skill_passivity_def);
						}
					}
					else if(GoFirstSkillEffectList[i] == 112)//主动增加怪兽生命值
					{
						float Damage = SkillEffect.SkillEffect_112(Minfo,(int)GameType.HP,(int)GameType.HP,SkillID);
						GetHeroActionAnimation((int)GameType.MONSTER).AddDamegeText(DescFormat.GetDesc(skill_passivity_def.name) + "+" + (int)Damage + "|" + SkillID);
						Minfo.Hp += (int)Damage;
						if(Minfo.Hp > Minfo.MaxHp)
						{
							Minfo.Hp = Minfo.MaxHp;
						}
					}
					else if(GoFirstSkillEffectList[i] == 113)//主动减少角色血量
					{
						// Effect 113 from the monster scales hero HP by (1 − value), and also pet
						// HP when the pet has food and HP. Each hint amount is computed from the
						// already reduced HP: Hp 1000 and 0.2 leave Hp 800 and show "-160".
						float Damage = SkillEffect.SkillEffect_113(Minfo,(int)GameType.HP,(int)GameType.HP,SkillID);
						hero.Hp = (int)((float)hero.Hp * (1 - Damage));
						GetHeroActionAnimation((int)GameType.HP).AddDamegeText(DescFormat.GetDesc(skill_passivity_def.name) + "-" + (int)((float)hero.Hp * Damage) + "|" + SkillID);
						if(hero.pet.ID != 0 && hero.pet.FoodValue > 0 && hero.pet.Hp > 0)
						{
							hero.pet.Hp = (int)((float)hero.pet.Hp * (1 - Damage));
							GetHeroActionAnimation((int)GameType.PET).AddDamegeText(DescFormat.GetDesc(skill_passivity_def.name) + "-" + (int)((float)hero.pet.Hp * Damage) + "|" + SkillID);
						}
						CloneSkillAnimation((int)GameType.MONSTER,SkillID);
					}
				}
			}
		}
	}

	void SetFightOrget()
	{
		// Starts a round: clears expired states, then starts the coroutine that runs opening
		// skills, StartRound and the first action. It is called by Init, StartFight and NextRound
		// when FightOrder is empty.
		ResetSkillState();
		StartCoroutine(Wait_InitFightBuff());
	}

	void StartRound()
	{
		// Past the round-limit game parameter the fight ends as a failure with IsFail set. For
		// example, a limit of 20 ends the fight when RoundNum reaches 21, and SetBtn then shows
		// only the Fail button.
		RoundNum++;
		//大于了最大回合数
		if(RoundNum > game_para.Get((int)GAME_PARA_ID.FIGHT_MAX_TURNS).para)
		{
			IsFail = true;
			FightFail();
		}
		else
		{
			IsFail = false;
			// The order is rebuilt from FightRule every round, which replaces whatever was left of
			// the previous list.
			FightOrder = FightRule.FightOrder(Minfo);
			//判断怪物是否先手
			if(!Minfo.skillState.IsImprison && Minfo.skillState.IsFirstAtt && FightOrder.Contains((int)GameType.MONSTER))
			{
				// A monster with first attack that is not imprisoned moves to the front. For
				// example, [HP, PET, MONSTER] becomes [MONSTER, HP, PET]. It is moved only if
				// FightRule put it in the order at all.
				FightOrder.Remove((int)GameType.MONSTER);
				FightOrder.Insert(0,(int)GameType.MONSTER);
			}

			//判断每方是否发动秒杀技能
			SetQuickKillState();
		}
	}

	//开场技能
	IEnumerator Wait_InitFightBuff()
	{
		// Opening skills run before StartRound, so the first pass sees RoundNum 0 and later passes
		// see the previous round's number. The waits let opening hint texts and skill animations
		// show before the round starts and before the first action.
		HeroFirstSkill();
		// Pet opening skills need a pet with an ID, food and HP above 0.
		if(hero.pet.ID != 0 && hero.pet.FoodValue > 0 && hero.pet.Hp > 0)
		{
			PetFirstSkill();
		}
		MonsterFirstSkill();

		yield return new WaitForSeconds(0.3f);

		StartRound();

		yield return new WaitForSeconds(0.5f);

		Fight();
	}

	//点杀技能设置
	void SetQuickKillState()
	{
		// Only the first two units of the new order can get quick kill. With fewer units the loop
		// shrinks to the order's size, so an empty order checks nothing. For example, the order
		// [MONSTER, HP, PET] checks the monster and the hero but not the pet.
		int MAXQuickKillNum = 2;
		if(FightOrder.Count < MAXQuickKillNum)
		{
			MAXQuickKillNum = FightOrder.Count;
		}
		for(int i = 0; i < MAXQuickKillNum; i++)
		{
			//角色
			if(FightOrder[i] == (int)GameType.HP)
			{
				int HeroSkillID = SkillModule.FindSkillByEffectID(hero.SkillList,110);
				if(HeroSkillID > 0)//角色有秒杀技能
				{
					skill_passivity_def skill_passivity_def = CSV.skill_passivity_def.Get(HeroSkillID);
					// Runs after RoundNum has been incremented, so a TURN skill with parameter 2
					// qualifies in rounds 1 and 2. This check reads trigger_type and
					// trigger_type_para directly, without the bought-skill choice.
					if(skill_passivity_def.trigger_type != (int)TRIGGER_TYPE.TRIGGER_TYPE_TURN 
						|| RoundNum <= skill_passivity_def.trigger_type_para)
					{
						hero.skillState.IsQuickKill = true;
					}
				}
			}
			//宠物
			else if(FightOrder[i] == (int)GameType.PET)
			{
				int PetSkillID = SkillModule.FindSkillByEffectID(hero.pet.SkillList,110);
				if(PetSkillID > 0)//宠物有秒杀技能
				{
					skill_passivity_def skill_passivity_def = CSV.skill_passivity_def.Get(PetSkillID);
					if(skill_passivity_def.trigger_type != (int)TRIGGER_TYPE.TRIGGER_TYPE_TURN 
						|| RoundNum <= skill_passivity_def.trigger_type_para)
					{
						hero.pet.skillState.IsQuickKill = true;
					}
				}
			}
			//怪物
			else if(FightOrder[i] == (int)GameType.MONSTER)
			{
				int MonsterSkillID = SkillModule.FindSkillByEffectID(Minfo.SkillList,110);
				if(MonsterSkillID > 0)//怪物有秒杀技能
				{
					skill_passivity_def skill_passivity_def = CSV.skill_passivity_def.Get(MonsterSkillID);
					if(skill_passivity_def.trigger_type != (int)TRIGGER_TYPE.TRIGGER_TYPE_TURN 
						|| RoundNum <= skill_passivity_def.trigger_type_para)
					{
						Minfo.skillState.IsQuickKill = true;
					}
				}
			}
		}
	}

	void NextRound()
	{
		// Continues within the round while units remain; an empty order starts a new round with
		// its opening skills.
		if(FightOrder.Count == 0)
		{
			SetFightOrget();
		}
		else
		{
			Fight();
		}
	}

	void Fight()
	{
		// Acts for FightOrder[0]. An empty order does nothing, and a dead pet at the front is
		// dropped and the next unit tried at once.
		if(FightOrder.Count > 0)
		{
			if(FightOrder[0] == (int)GameType.PET && hero.pet.Hp <= 0)//宠物死亡
			{
				FightOrder.RemoveAt(0);
				NextRound();
			}
			else
			{
				// For example, RoundNum 3 and MaxRound 20 put "3/20" into text 15.
				transform.Find("Round").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(15),RoundNum + "/" + MaxRound);//战斗回合数

				// IsPassTurn true means the unit acts. The hero or pet acts if it has IsLook or
				// the monster is not invisible.
				bool IsPassTurn = false;
				//角色
				if(FightOrder[0] == (int)GameType.HP)
				{
					if(hero.skillState.IsLook || !Minfo.skillState.IsInvisibility)
					{
						IsPassTurn = true;
					}
				}
				else if(FightOrder[0] == (int)GameType.PET)
				{
					if(hero.pet.skillState.IsLook || !Minfo.skillState.IsInvisibility)
					{
						IsPassTurn = true;
					}
				}
				else if(FightOrder[0] == (int)GameType.MONSTER)
				{
					// The monster acts if it has IsLook, the hero is not invisible, or the pet is
					// shown and not invisible.
					if(Minfo.skillState.IsLook || !hero.skillState.IsInvisibility || (PetItemTrans.gameObject.activeSelf && !hero.pet.skillState.IsInvisibility))
					{
						IsPassTurn = true;
					}
				}

				if(IsPassTurn)
				{
					// FightProcess gets the acting unit and reports through FightCallBack. The
					// unit is removed from the front right after, so it is no longer in FightOrder
					// while its animations run.
					FightRule.FightProcess(FightOrder[0],Minfo,new EvenResultDelegate(FightCallBack));
					FightOrder.RemoveAt(0);
				}
				else
				{
					//跳过当前回合
					StartCoroutine(PassFight());
				}
			}
		}
	}

	//跳过回合
	IEnumerator PassFight()
	{
		yield return 0.5f;
		// Removes the unit that could not act and moves on through NextRound, which may start the
		// next round.
		FightOrder.RemoveAt(0);
		NextRound();
	}

	//获取战斗角色
	HeroActionAnimation GetHeroActionAnimation(int ActionFightUnit)
	{
		//角色
		if(ActionFightUnit == (int)GameType.HP)
		{
			// Each unit's HeroActionAnimation component runs its animations, hint texts and HP
			// bar. Any ID other than HP or PET returns the monster's component.
			return HeroItemTrans.GetComponent<HeroActionAnimation>();
		}
		else if(ActionFightUnit == (int)GameType.PET)//宠物
		{
			return PetItemTrans.GetComponent<HeroActionAnimation>();
		}
		else//怪兽
		{
			return MonsterTrans.GetComponent<HeroActionAnimation>();
		}
	}

	//获取战斗方名称
	string GetFightName(int FightUnit)
	{
		//角色
		if(FightUnit == (int)GameType.HP)
		{
			// Display name of a unit. It is empty when the pet or monster definition is missing or
			// the ID is unknown.
			return DescFormat.GetWorldStockDesc(16);
		}
		else if(FightUnit == (int)GameType.PET)//宠物
		{
			int PetID = PlayerData.Me.GetHero().pet.ID;
			if(pet_def.Get(PetID) != null)
			{
				return DescFormat.GetDesc(pet_def.Get(PetID).pet_name);
			}
		}
		else if(FightUnit == (int)GameType.MONSTER)//怪兽
		{
			if(!Minfo.IsBoss)
			{
				if(monster_def.Get(Minfo.ID) != null)
				{
					return DescFormat.GetDesc(monster_def.Get(Minfo.ID).monster_name);
				}
			}
			else
			{
				if(monster_riddle_def.Get(Minfo.ID) != null)
				{
					return DescFormat.GetDesc(monster_riddle_def.Get(Minfo.ID).monster_name);
				}
			}
		}
		return string.Empty;
	}

	//获取目标当前血量
	double GetUnitHp(int TargetUnit)
	{
		//角色
		if(TargetUnit == (int)GameType.HP)
		{
			// Current HP of a unit; any ID other than HP or PET reads the monster.
			return hero.Hp;
		}
		else if(TargetUnit == (int)GameType.PET)//宠物
		{
			return hero.pet.Hp;
		}
		else//怪兽
		{
			return Minfo.Hp;
		}
	}

	//目标是否复活
	bool IsUnitReLive(int TargetUnit,int AttUnit)
	{
		// Reports a revival only when the target has no HP, the attacker lacks effect 101, the
		// target has effect 100, and the SkillEffect_100 roll succeeds. It shows the skill name at
		// once but changes no HP; UnitReLive holds the HP formula.
		if(GetUnitHp(TargetUnit) <= 0)
		{
			int TargetSkillID = SkillModule.FindSkillByEffectID(GetSkillList(AttUnit),101);//无视复活
			if(TargetSkillID == 0)//无视复活
			{
				int SkillID = SkillModule.FindSkillByEffectID(GetSkillList(TargetUnit),100);
				if(SkillID > 0 && SkillEffect.SkillEffect_100(AttUnit,TargetUnit,SkillID))
				{
					skill_passivity_def skill_passivity_def = CSV.skill_passivity_def.Get(SkillID);
					GetHeroActionAnimation(TargetUnit).AddDamegeText_RightNow(DescFormat.GetDesc(skill_passivity_def.name) + "|" + SkillID);
					return true;
				}
			}
		}
		return false;
	}


	//目标被复活效果复活
	public void UnitReLive(int TargetUnit,int SkillID)
	{
		// Sets HP to a fraction of the maximum. The hero's maximum comes from
		// Hero.GetHeroAttrib(HP), e.g. 1000 × 0.3 gives 300. Pet and monster use their MaxHp.
		skill_passivity_def skill_passivity_def = CSV.skill_passivity_def.Get(SkillID);
		//角色
		if(TargetUnit == (int)GameType.HP)
		{
			hero.Hp = (int)((float)Hero.GetHeroAttrib((int)GameType.HP) * SkillEffect.SkillEffect_100_Damage(1,1,SkillID));
		}
		else if(TargetUnit == (int)GameType.PET)//宠物
		{
			hero.pet.Hp = (int)((float)hero.pet.MaxHp * SkillEffect.SkillEffect_100_Damage(1,1,SkillID));
		}
		else if(TargetUnit == (int)GameType.MONSTER)//怪兽
		{
			Minfo.Hp = (int)((float)Minfo.MaxHp * SkillEffect.SkillEffect_100_Damage(1,1,SkillID));
		}
	}

	//改变目标HP
	void ChangeUnitHp(int TargetUnit,int Damage)
	{
		//角色
		if(TargetUnit == (int)GameType.HP)
		{
			//精神力额外增加的精神力
			if(HeroArmor > 0)
			{
				// Armor absorbs first. For example, HeroArmor 30 and Damage 50 leave 20 damage and
				// no armor, while HeroArmor 80 and Damage 50 leave 30 armor and no damage. When
				// the two are equal, the else branch empties both.
				if(HeroArmor > Damage)
				{
					HeroArmor -= Damage;
					Damage = 0;
				}
				else
				{
					Damage -= (int)HeroArmor;
					HeroArmor = 0;
				}
			}
			Hero.ChangeHeroHp(-Damage);
			// Injury is damage as a share of OldHpLimit, divided by the game parameter over 100,
			// then truncated. For example, 50 damage, limit 1000 and parameter 1 give 5.
			Hero.ChangeHeroOuterInjury((int)(1f * Damage / hero.OldHpLimit / (game_para.Get((int)GAME_PARA_ID.HURT_1_PERCENT_LIFE).para / 100f)));
		}
		else if(TargetUnit == (int)GameType.PET)//宠物
		{
			//精神力额外增加的精神力
			if(PetArmor > 0)
			{
				if(PetArmor > Damage)
				{
					PetArmor -= Damage;
					Damage = 0;
				}
				else
				{
					Damage -= (int)PetArmor;
					PetArmor = 0;
				}
			}
			PetData.ChangePetHp(PlayerData.Me.GetHero().pet,-Damage);
			// A pet dropping to zero or below costs food once, on the blow that takes it from above
			// zero (its Hp before this call is Hp + Damage).
			if(hero.pet.Hp <= 0 && hero.pet.Hp + Damage > 0)
			{
				PetData.ReduceFoodForDie();
			}
		}
		else if(TargetUnit == (int)GameType.MONSTER)//怪兽
		{
			// The monster has no armor pool, so damage goes straight to its HP.
			Monster.ChangeMonsterHp(Minfo,-Damage);
		}
	}





	//恢复生命值
	void RecoverHp()
	{
		//精神力活动才能恢复并且HP一直下降
		if(ThisFightType != FightType.其他)
		{
			//角色
			if(FightUnit == (int)GameType.HP)
			{
				// Only in activity fights (not FightType.其他) the attacker heals after its own
				// action, if it is still alive. The monster never heals here.
				float ArtifactRestore = ArtifactModule.GetFightAttrib(ARTIFACT_ATTRIB_RESTORE,(int)GameType.HP
					,0);
				//角色还活着
				if(hero.Hp > 0)
				{
					Hero.ChangeHeroHp(ArtifactRestore);
				}
			}
			else if(FightUnit == (int)GameType.PET)//宠物
			{
				float ArtifactRestore = ArtifactModule.GetFightAttrib(ARTIFACT_ATTRIB_RESTORE,(int)GameType.PET
					,0);
				//宠物还活着
				if(hero.pet.Hp > 0)
				{
					PetData.ChangePetHp(PlayerData.Me.GetHero().pet,(int)ArtifactRestore);
				}
			}
		}
	}

	//精神力额外增加的伤害
	float GetArtifactDamage()
	{
		// Artifact bonus exists only for hero or pet attacks in activity fights; otherwise it is
		// 0.
		if(ThisFightType != FightType.其他)
		{
			//角色
			if(FightUnit == (int)GameType.HP)
			{
				return ArtifactModule.GetFightAttrib(ARTIFACT_ATTRIB_DAMAGE,(int)GameType.HP,0);
			}
			else if(FightUnit == (int)GameType.PET)//宠物
			{
				return ArtifactModule.GetFightAttrib(ARTIFACT_ATTRIB_DAMAGE,(int)GameType.PET,0);
			}
		}
		return 0;
	}

	//目标当前血量百分比
	public float GetHpVaule(int TargetUnit)
	{
		// HP fraction from 0 upward for the HP bars. The hero's maximum is its HP attribute. A pet
		// with ID 0 gives 0. For example, Hp 300 of 1200 gives 0.25.
		float HpValue = 0;
		//角色
		if(TargetUnit == (int)GameType.HP)
		{
			HpValue = (float)hero.Hp / (float)Hero.GetHeroAttrib((int)GameType.HP);
		}
		else if(TargetUnit == (int)GameType.PET)//宠物
		{
			if(hero.pet.ID != 0)
			{
				HpValue = (float)hero.pet.Hp / (float)hero.pet.MaxHp;
			}
		}
		else if(TargetUnit == (int)GameType.MONSTER)//怪兽
		{
			HpValue = (float)Minfo.Hp / (float)Minfo.MaxHp;
		}
		return HpValue;
	}

	//获取事件方技能效果状态
	SkillEffectState GetUnitSkillEffectState(int UnitID)
	{
		// Status flags of a unit; any ID other than HP or PET returns the monster's.
		if(UnitID == (int)GameType.HP)
		{
			return hero.skillState;
		}
		else if(UnitID == (int)GameType.PET)
		{
			return hero.pet.skillState;
		}
		else 
		{
			return Minfo.skillState;
		}
	}

	//判断免死技能
	bool IsImmunityImage()
	{
		//只有角色和宠物会致死
		if(DefendUnit == (int)GameType.MONSTER)
		{
			//角色扣除致死
			if(FightUnit == (int)GameType.HP)
			{
				// Applies only when the monster defends. A hero attack checks the monster for
				// effect 108 and a pet attack checks for effect 107. A match fills both block
				// texts and makes this hit deal 0, whatever its size.
				int SKillID = SkillModule.FindSkillByEffectID(Minfo.SkillList,108);//角色免死
				if(SKillID > 0)
				{
					ImmunityImageHint = string.Format(DescFormat.GetWorldStockDesc(739),DescFormat.GetDesc(skill_passivity_def.Get(SKillID).name));
					ImmunityImageDesc = string.Format(DescFormat.GetWorldStockDesc(738),GetFightName((int)GameType.MONSTER)
						,DescFormat.GetDesc(skill_passivity_def.Get(SKillID).name));//怪物技能抵挡了玩家致死伤害
					return true;
				}
			}
			//宠物扣除致死
			else if(FightUnit == (int)GameType.PET)
			{
				int SKillID = SkillModule.FindSkillByEffectID(Minfo.SkillList,107);//宠物免死
				if(SKillID > 0)
				{
					ImmunityImageHint = string.Format(DescFormat.GetWorldStockDesc(739),DescFormat.GetDesc(skill_passivity_def.Get(SKillID).name));
					ImmunityImageDesc = string.Format(DescFormat.GetWorldStockDesc(738),GetFightName((int)GameType.MONSTER)
						,DescFormat.GetDesc(skill_passivity_def.Get(SKillID).name));//怪物技能抵挡了玩家致死伤害
					return true;
				}
			}
		}
		return false;
	}

	//根据ID获取技能列表
	List<int> GetSkillList(int UnitID)
	{
		//角色
		if(UnitID == (int)GameType.HP)
		{
			// Any ID other than HP or PET returns the monster's list.
			return hero.SkillList;
		}
		else if(UnitID == (int)GameType.PET)//宠物
		{
			return hero.pet.SkillList;
		}
		else//怪兽
		{
			return Minfo.SkillList;
		}
	}

	//获取固定增加伤害技能判断结果( FightUnitID+技能ID|FightUnitID+技能ID|......)
	string SetUpAddExtreaDamageSkill()
	{
		// Builds "skillID_value|" entries for the attacker's effect 109 (monster only, while
		// IsFirstAtt) and 110 (while IsQuickKill), each also starting its animation. For example,
		// quick-kill skill 5 returning 40 gives "5_40|". FightCallBack calls this before the hit
		// is resolved.
		List<int> SkillList = new List<int>();
		//角色
		if(FightUnit == (int)GameType.HP)
		{
			SkillList = hero.SkillList;
		}
		else if(FightUnit == (int)GameType.PET)//宠物
		{
			SkillList = hero.pet.SkillList;
		}
		else//怪兽
		{
			SkillList = Minfo.SkillList;
		}
		string SkillResult = string.Empty;

		//需要判断的技能效果ID列表
		List<int> TypeList = new List<int>(){109,110};
		for(int i = 0; i < TypeList.Count; i++)
		{
			int EffectID = TypeList[i];
			int SkillID = SkillModule.FindSkillByEffectID(SkillList,EffectID);
			if(SkillID > 0)
			{
				//先出手
				if(EffectID == 109 && FightUnit == (int)GameType.MONSTER 
					&& Minfo.skillState.IsFirstAtt)
				{
					SkillResult += SkillID + "_" 
						+ SkillEffect.SkillEffect_109(Minfo,FightUnit,DefendUnit,SkillID) + "|";

					CloneSkillAnimation(FightUnit,SkillID);
				}
				//秒杀
				else if(EffectID == 110 && GetUnitSkillEffectState(FightUnit).IsQuickKill)
				{
					SkillResult += SkillID + "_" 
						+ SkillEffect.SkillEffect_110(Minfo,FightUnit,DefendUnit,SkillID) + "|";

					CloneSkillAnimation(FightUnit,SkillID);
				}
			}
		}
		return SkillResult;
	}

	//获取固定增加比例伤害技能判断结果( FightUnitID+技能ID|FightUnitID+技能ID|......)
	string SetUpAddDamageSkill()
	{
		// Called only on a hit that is not blocked. It yields entries in the same "skillID_value|"
		// form.
		List<int> SkillList = new List<int>();
		//角色
		if(FightUnit == (int)GameType.HP)
		{
			SkillList = hero.SkillList;
		}
		else if(FightUnit == (int)GameType.PET)//宠物
		{
			SkillList = hero.pet.SkillList;
		}
		else//怪兽
		{
			SkillList = Minfo.SkillList;
		}
		string SkillResult = string.Empty;

		//需要判断的技能效果ID列表
		List<int> TypeList = new List<int>(){101,103,105,106,107,108};
		for(int i = 0; i < TypeList.Count; i++)
		{
			int EffectID = TypeList[i];
			int SkillID = 0;
			//怪兽
			if(EffectID >= 105 && EffectID <= 108)
			{
				// Effects 105–108 are looked up on the monster whatever the attacker is. 105
				// applies when the hero defends, 106 when the pet defends, 107 when the hero
				// attacks, and 108 when the pet attacks.
				SkillID = SkillModule.FindSkillByEffectID(Minfo.SkillList,EffectID);
				if(SkillID > 0)
				{
					//免死(角色)
					if(EffectID == 105 && DefendUnit == (int)GameType.HP)
					{
						SkillResult += SkillID + "_" 
							+ SkillEffect.SkillEffect_105(Minfo,FightUnit,DefendUnit,SkillID) + "|";
					}
					//免死(宠物)
					else if(EffectID == 106 && DefendUnit == (int)GameType.PET)
					{
						SkillResult += SkillID + "_" 
							+ SkillEffect.SkillEffect_106(Minfo,FightUnit,DefendUnit,SkillID) + "|";
					}
					//角色额外增加伤害
					else if(EffectID == 107 && FightUnit == (int)GameType.HP)
					{
						SkillResult += SkillID + "_" 
							+ SkillEffect.SkillEffect_107(Minfo,FightUnit,DefendUnit,SkillID) + "|";
					}
					//宠物额外增加伤害
					else if(EffectID == 108 && FightUnit == (int)GameType.PET)
					{
						SkillResult += SkillID + "_" 
							+ SkillEffect.SkillEffect_108(Minfo,FightUnit,DefendUnit,SkillID) + "|";
					}
				}
			}
			else
			{
				// Effects 101 and 103 come from the attacker's own list.
				SkillID = SkillModule.FindSkillByEffectID(SkillList,EffectID);
				if(SkillID > 0)
				{
					//先出手
					if(EffectID == 109 && FightUnit == (int)GameType.MONSTER 
						&& Minfo.skillState.IsFirstAtt)
					{
						SkillResult += SkillID + "_" 
							+ SkillEffect.SkillEffect_109(Minfo,FightUnit,DefendUnit,SkillID) + "|";

						 CloneSkillAnimation(FightUnit,SkillID);
					}
					//无视复活
					else if(EffectID == 101)
					{
						// Effect 101 counts only against a defender that has revival effect 100.
						if(SkillModule.FindSkillByEffectID(GetSkillList(DefendUnit),100) != 0)//无视复活
						{
							SkillResult += SkillID + "_" 
								+ SkillEffect.SkillEffect_101(Minfo,FightUnit,DefendUnit,SkillID) + "|";

							CloneSkillAnimation(FightUnit,SkillID);
						}
					}
					//击破隐身
					else if(EffectID == 103)
					{
						// Effect 103 counts only against a defender that is currently invisible.
						if(GetUnitSkillEffectState(DefendUnit).IsInvisibility)
						{
							SkillResult += SkillID + "_" 
								+ SkillEffect.SkillEffect_103(Minfo,FightUnit,DefendUnit,SkillID) + "|";

							CloneSkillAnimation(FightUnit,SkillID);
						}
					}
					//秒杀
					else if(EffectID == 110 && GetUnitSkillEffectState(FightUnit).IsQuickKill)
					{
						SkillResult += SkillID + "_" 
							+ SkillEffect.SkillEffect_110(Minfo,FightUnit,DefendUnit,SkillID) + "|";

						CloneSkillAnimation(FightUnit,SkillID);
					}
				}
			}
		}
		return SkillResult;
	}



	//战斗回调
	void FightCallBack(string info)
	{
		
		// Parses a FightRule result of 14 "name=value" fields joined by '|', read by position.
		// Index 0 is the attacker, 1 the defender, 2 hit, 3 crit and 4 damage. Indexes 5–7 are the
		// counter (flag, crit, damage), 8–10 the double hit, and 11–13 the counter to the double
		// hit. Only the text after '=' is used, so field order matters. A value that int.Parse or
		// bool.Parse cannot read throws.
		FightResult = info.Split(new char[] { '|' });
		IsReLive = false;
		isImmunityImage = false;
		ArtifactDamage = 0;
		FightUnit = int.Parse(FightResult[0].Split(new char[] { '=' })[1]);
		DefendUnit = int.Parse(FightResult[1].Split(new char[] { '=' })[1]);
		isAccuracy = bool.Parse(FightResult[2].Split(new char[] { '=' })[1]);
		isCrit = bool.Parse(FightResult[3].Split(new char[] { '=' })[1]);
		FightDamage = int.Parse(FightResult[4].Split(new char[] { '=' })[1]);

		//反击
		isStrikeBack = bool.Parse(FightResult[5].Split(new char[] { '=' })[1]);
		isStrikeBackCrit = bool.Parse(FightResult[6].Split(new char[] { '=' })[1]);
		BackDamage = int.Parse(FightResult[7].Split(new char[] { '=' })[1]);

		//连击
		isDoubleHit = bool.Parse(FightResult[8].Split(new char[] { '=' })[1]);
		isDoubleHitCrit = bool.Parse(FightResult[9].Split(new char[] { '=' })[1]);
		DoubleDamage = int.Parse(FightResult[10].Split(new char[] { '=' })[1]);

		//连击反击
		isDoubleStrikeBack = bool.Parse(FightResult[11].Split(new char[] { '=' })[1]);
		isDoubleStrikeBackCrit = bool.Parse(FightResult[12].Split(new char[] { '=' })[1]);
		DoubleBackDamage = int.Parse(FightResult[13].Split(new char[] { '=' })[1]);

		// Action_Att_CallBack is the completion callback here. It reads ResultAnalysis and the
		// skill totals that the rest of this method fills in.
		GetHeroActionAnimation(FightUnit).SetActionState(FightState.GoToFightPosition,DefendUnit,Minfo.ID,new FightActiveCallbackDelegate(Action_Att_CallBack),isAccuracy);


		// A fresh array per action, so lines from the previous action cannot leak into this one.
		ResultAnalysis = new string[]{"0","0","0","0","0","0"};
		//进入战斗位置描述
		ResultAnalysis[(int)EvenForwardTyep.GoToFightPosition] = EventActionDesc.GetActionDesc(FightUnit,Minfo.ID,NowEventID,ACTION_DESC_GO_TO_FIGHT);

		string AttUnitName = GetFightName(FightUnit);
		string DefendUnitName = GetFightName(DefendUnit);

		//记录执行了宠物的出手
		if(FightUnit == (int)GameType.PET)
		{
			// Records that the pet has acted; nothing in this class reads it.
			PetIsFight = true;
		}

		//执行出手描述
		SkillDamageHintDescList = new List<string>();
		string SkillDamgeDesc = string.Empty;
		AllSkillDamage = 0;
		if(!isImmunityImage)
		{
			// Extra-damage skills are evaluated for every action, hit or not.
			string SkillDamage = SetUpAddExtreaDamageSkill();
			string[] SkillResult = SkillDamage.Split(new char[] { '|' });
			for(int i = 0; i < SkillResult.Length; i++)
			{
				string[] SkillInfo = SkillResult[i].Split(new char[] { '_' });
				// Splitting "5_40|" also gives a trailing empty piece, which has one part and is
				// skipped here.
				if(SkillInfo.Length >= 2)
				{
					// Values are parsed as float and truncated, e.g. "40.7" counts as 40.
					int SkillDamge = (int)float.Parse(SkillInfo[1]);
					string Skillstring = DescFormat.GetDesc(skill_passivity_def.Get(int.Parse(SkillInfo[0])).name) + "+" + SkillDamge;
					AllSkillDamage += SkillDamge;
					SkillDamageHintDescList.Add(DescFormat.GetDesc(skill_passivity_def.Get(int.Parse(SkillInfo[0])).name) + "-" + SkillDamge + "|" + 
						int.Parse(SkillInfo[0]));
					if(SkillDamgeDesc != string.Empty)
					{
						SkillDamgeDesc += ",";
					}
					SkillDamgeDesc += Skillstring;
				}
			}
		}

		// On a hit, blocking is checked first, then damage skills, then the artifact bonus.
		if(isAccuracy)
		{
			//攻击描述
			isImmunityImage = IsImmunityImage();
			if(isImmunityImage)
			{
				ResultAnalysis[(int)EvenForwardTyep.AttcResult] = ImmunityImageDesc;
			}
			else
			{
				ResultAnalysis[(int)EvenForwardTyep.AttcResult] = EventActionDesc.GetActionDesc(DefendUnit,Minfo.ID,NowEventID,ACTION_DESC_ATT);
			}

			//执行出手描述
			if(!isImmunityImage)
			{
				string SkillDamage = SetUpAddDamageSkill();
				string[] SkillResult = SkillDamage.Split(new char[] { '|' });
				for(int i = 0; i < SkillResult.Length; i++)
				{
					string[] SkillInfo = SkillResult[i].Split(new char[] { '_' });
					if(SkillInfo.Length >= 2)
					{
						int SkillDamge = (int)float.Parse(SkillInfo[1]);
						string Skillstring = DescFormat.GetDesc(skill_passivity_def.Get(int.Parse(SkillInfo[0])).name) + "+" + SkillDamge;

						AllSkillDamage += SkillDamge;
						SkillDamageHintDescList.Add(DescFormat.GetDesc(skill_passivity_def.Get(int.Parse(SkillInfo[0])).name) + "-" + SkillDamge + "|" + 
							int.Parse(SkillInfo[0]));
						
						if(SkillDamgeDesc != string.Empty)
						{
							SkillDamgeDesc += ",";
						}
						SkillDamgeDesc += Skillstring;
					}
				}
			}
			//精神力额外增加的伤害
			ArtifactDamage = (int)GetArtifactDamage();
			if(ArtifactDamage > 0)
			{
				if(SkillDamgeDesc != string.Empty)
				{
					SkillDamgeDesc += ",";
				}
				SkillDamgeDesc += DescFormat.GetWorldStockDesc(1173) + "+" + ArtifactDamage;
			}

			//命中
			if(isCrit)
			{
				if(SkillDamgeDesc != string.Empty)
				{
					// The logged total is FightDamage + ArtifactDamage + AllSkillDamage, with the
					// breakdown in brackets. For example, 120 base, a skill +30 and artifact +10
					// log "160(name+30,…+10)". Text 7 is used for crits and text 6 for normal
					// hits.
					ResultAnalysis[(int)EvenForwardTyep.FightResult] = string.Format(DescFormat.GetWorldStockDesc(7),DefendUnitName,"<color=#ab0e0e>" + (FightDamage + ArtifactDamage + AllSkillDamage) + "(" + SkillDamgeDesc + ")</color>");
				}
				else
				{
					ResultAnalysis[(int)EvenForwardTyep.FightResult] = string.Format(DescFormat.GetWorldStockDesc(7),DefendUnitName,"<color=#ab0e0e>" + (FightDamage + ArtifactDamage + AllSkillDamage) + "</color>");
				}
			}
			else
			{
				if(SkillDamgeDesc != string.Empty)
				{
					ResultAnalysis[(int)EvenForwardTyep.FightResult] = string.Format(DescFormat.GetWorldStockDesc(6),DefendUnitName,"<color=#ab0e0e>" + (FightDamage + ArtifactDamage + AllSkillDamage) + "(" + SkillDamgeDesc + ")</color>");
				}
				else
				{
					ResultAnalysis[(int)EvenForwardTyep.FightResult] = string.Format(DescFormat.GetWorldStockDesc(6),DefendUnitName,"<color=#ab0e0e>" + (FightDamage + ArtifactDamage + AllSkillDamage) + "</color>");
				}
			}
		}
		else
		{
			// A miss logs only the miss line. Counter and double-hit lines below are still
			// prepared from their own flags.
			ResultAnalysis[(int)EvenForwardTyep.AttcResult] = EventActionDesc.GetActionDesc(DefendUnit,Minfo.ID,NowEventID,ACTION_DESC_MISS);
		}

		//反击
		if(isStrikeBack)
		{
			//反击致命
			if(isStrikeBackCrit)
			{
				// Counter lines name the defender first and the attacker second, using text 9 for
				// crits and text 8 otherwise.
				ResultAnalysis[(int)EvenForwardTyep.StrikeBackFightResult] = string.Format(DescFormat.GetWorldStockDesc(9),DefendUnitName,AttUnitName,"<color=#ab0e0e>" + BackDamage + "</color>");
			}
			else
			{
				ResultAnalysis[(int)EvenForwardTyep.StrikeBackFightResult] = string.Format(DescFormat.GetWorldStockDesc(8),DefendUnitName,AttUnitName,"<color=#ab0e0e>" + BackDamage + "</color>");
			}
		}

		//连击
		if(isDoubleHit)
		{
			//连击致命
			if(isDoubleHitCrit)
			{
				// Double-hit lines name the attacker first, using text 11 for crits and text 10
				// otherwise.
				ResultAnalysis[(int)EvenForwardTyep.DoubleHitResult] = string.Format(DescFormat.GetWorldStockDesc(11),AttUnitName,DefendUnitName,"<color=#ab0e0e>" + DoubleDamage + "</color>");
			}
			else
			{
				ResultAnalysis[(int)EvenForwardTyep.DoubleHitResult] = string.Format(DescFormat.GetWorldStockDesc(10),AttUnitName,DefendUnitName,"<color=#ab0e0e>" + DoubleDamage + "</color>");
			}

			//连击反击
			if(isDoubleStrikeBack)
			{
				//反击致命
				if(isDoubleStrikeBackCrit)
				{
					ResultAnalysis[(int)EvenForwardTyep.DoubleHitStrikeBackResult] = string.Format(DescFormat.GetWorldStockDesc(9),DefendUnitName,AttUnitName,"<color=#ab0e0e>" + DoubleBackDamage + "</color>");
				}
				else
				{
					ResultAnalysis[(int)EvenForwardTyep.DoubleHitStrikeBackResult] = string.Format(DescFormat.GetWorldStockDesc(8),DefendUnitName,AttUnitName,"<color=#ab0e0e>" + DoubleBackDamage + "</color>");
				}
			}
		}
	}

	/////////////////////////////////// CallBack ///////////////////////////////////////
	//出手回调
	void Action_Att_CallBack()
	{
		// Runs when the attacker reaches its target. It appends the approach and result lines,
		// then handles the hit or the miss.
		string HintText = string.Empty;
		//第一句描述
		if(FightDesc.text == string.Empty)
		{
			// The first entry of the log has no leading newline.
			FightDesc.text += ResultAnalysis[(int)EvenForwardTyep.GoToFightPosition];
		}
		else
		{
			FightDesc.text += "\n" + ResultAnalysis[(int)EvenForwardTyep.GoToFightPosition];
		}
		//第二句描述
		FightDesc.text += "\n" + ResultAnalysis[(int)EvenForwardTyep.AttcResult];

		//命中
		if(isAccuracy)
		{
			//伤害0(这种情况是免死事件免死了)
			if(isImmunityImage)
			{
				// A blocked hit logs 0 damage and shows ImmunityImageHint instead of applying
				// FightDamage.
				string DefendUnitName = GetFightName(DefendUnit);
				FightDesc.text += "\n" + string.Format(DescFormat.GetWorldStockDesc(6),DefendUnitName,"<color=#ab0e0e>" + 0 + "</color>");
				GetHeroActionAnimation(DefendUnit).AddDamegeText(ImmunityImageHint);
			}
			else
			{
				//改变目标HP
				Action_BeInjured(DefendUnit);
				// Base damage is applied before the result line and hint text are added.
				ChangeUnitHp(DefendUnit,FightDamage);

				//第三句描述
				FightDesc.text += "\n" + ResultAnalysis[(int)EvenForwardTyep.FightResult];
				if(isCrit)
				{
					HintText = string.Format(DescFormat.GetWorldStockDesc(3),"<color=#ab0e0e>" + FightDamage + "</color>");
				}
				else
				{
					HintText = string.Format(DescFormat.GetWorldStockDesc(2),"<color=#ab0e0e>" + FightDamage + "</color>");
				}
				GetHeroActionAnimation(DefendUnit).AddDamegeText(HintText);

				StartCoroutine(UpdateFightDescScroll());
			}
			StartCoroutine(Wait_Att_CallBack());
		}
		else
		{
			// On a miss the defender plays its Miss animation, whose end calls
			// Action_Miss_CallBack. On a hit, Wait_Att_CallBack starts at once.
			GetHeroActionAnimation(DefendUnit).SetActionState(FightState.Miss,DefendUnit,Minfo.ID,new FightActiveCallbackDelegate(Action_Miss_CallBack));
			HintText = DescFormat.GetWorldStockDesc(1);
			GetHeroActionAnimation(DefendUnit).AddDamegeText(HintText);
			StartCoroutine(UpdateFightDescScroll());
		}

		// Skill hint texts go over the defender whether the attack hit, missed or was blocked.
		if(SkillDamageHintDescList.Count > 0)
		{
			for(int i = 0; i < SkillDamageHintDescList.Count; i++)
			{
				GetHeroActionAnimation(DefendUnit).AddDamegeText(SkillDamageHintDescList[i]);
			}
		}

		// Skill damage is applied on both hit and miss, artifact damage only after a hit (it is 0
		// on a miss). Each is a separate ChangeUnitHp call, so armor absorbs them one after the other.
		ChangeUnitHp(DefendUnit,AllSkillDamage);
		//精神力额外增加的伤害
		ChangeUnitHp(DefendUnit,ArtifactDamage);
	}

	//攻击方播放攻击声音
	public void AttAudio(int unitID)
	{
		//怪兽出手
		if(unitID == (int)GameType.MONSTER)
		{
			// Attack sound chosen by the size column for monster or pet, and by hero ID for the
			// hero.
			if(!Minfo.IsBoss)
			{
				AudioPanel.Me.SetMonsterAtt(string.Empty + CSV.monster_def.Get(Minfo.ID).size);
			}
			else
			{
				AudioPanel.Me.SetMonsterAtt(string.Empty + CSV.monster_riddle_def.Get(Minfo.ID).size);
			}
		}
		//宠物出手
		else if(unitID == (int)GameType.PET)
		{
			AudioPanel.Me.SetPetAtt(string.Empty + CSV.pet_def.Get(hero.pet.ID).size);
		}
		//角色出手
		else
		{
			AudioPanel.Me.SetPlayerAtt(string.Empty + hero.ID);
		}
	}

	void Action_BeInjured(int unitID)
	{
		//怪兽受伤
		if(unitID == (int)GameType.MONSTER)
		{
			// Hurt sound chosen by the same keys as AttAudio, followed by the hurt animation with
			// no completion callback.
			if(!Minfo.IsBoss)
			{
				AudioPanel.Me.SetMonsterInjure(string.Empty + CSV.monster_def.Get(Minfo.ID).size);
			}
			else
			{
				AudioPanel.Me.SetMonsterInjure(string.Empty + CSV.monster_riddle_def.Get(Minfo.ID).size);
			}
		}
		//宠物受伤
		else if(unitID == (int)GameType.PET)
		{
			AudioPanel.Me.SetPetInjure(string.Empty + CSV.pet_def.Get(hero.pet.ID).size);
		}
		//角色受伤
		else
		{
			AudioPanel.Me.SetPlayerInjure(string.Empty + hero.ID);
		}
		GetHeroActionAnimation(unitID).SetActionState(FightState.BeInjure,unitID,Minfo.ID,null);
	}

	//Miss回调(等受伤动画放完才会执行这个)
	void Action_Miss_CallBack()
	{
		// Joins the miss path back to the same follow-up as a hit.
		StartCoroutine(Wait_Att_CallBack());
	}

	IEnumerator Wait_Att_CallBack()
	{
		// Picks the next step after the first blow. On a hit the order is: block goes straight to
		// return, a pet killed by an attacker with chase triggers a chase, then counter, then
		// double hit, else return. On a miss only a counter or a return is possible.
		yield return new WaitForSeconds(0.5f);

		// A revival sets IsReLive, which stops ShowDeadState here and makes
		// Wait_GoToStartPostion_CallBack skip the outcome check.
		if(IsUnitReLive(DefendUnit,FightUnit))
		{
			IsReLive = true;
		}
		//命中
		if(isAccuracy)
		{
			//免死
			if(isImmunityImage)
			{
				//返回角色原位
				GetHeroActionAnimation(FightUnit).SetActionState(FightState.GoToStartPostion,DefendUnit,Minfo.ID,new FightActiveCallbackDelegate(Action_GoToStartPostion_CallBack));
			}
			//宠物被杀死并且怪兽具有追击技能时，怪兽会直接继续出手
			else if(DefendUnit == (int)GameType.PET && hero.pet.Hp <= 0 && GetUnitSkillEffectState(FightUnit).IsChaseAtt)
			{
				// In the chase animation the attacker targets itself; ChaseAtt_CallBack then
				// switches the target to the hero.
				GetHeroActionAnimation(FightUnit).SetActionState(FightState.ChaseAtt,FightUnit,Minfo.ID,new FightActiveCallbackDelegate(ChaseAtt_CallBack));
			}
			//反击
			else if(isStrikeBack)
			{
				// In a counter the defender animates an attack on FightUnit, and
				// Action_BeInjured_CallBack applies BackDamage.
				GetHeroActionAnimation(DefendUnit).SetActionState(FightState.Att,FightUnit,Minfo.ID,new FightActiveCallbackDelegate(Action_BeInjured_CallBack));
			}
			//连击
			else if(isDoubleHit)
			{
				GetHeroActionAnimation(FightUnit).SetActionState(FightState.Att,DefendUnit,Minfo.ID,new FightActiveCallbackDelegate(Action_DoubleAtt_CallBack));
			}
			//无反击返回角色原位
			else
			{
				//返回角色原位
				GetHeroActionAnimation(FightUnit).SetActionState(FightState.GoToStartPostion,DefendUnit,Minfo.ID,new FightActiveCallbackDelegate(Action_GoToStartPostion_CallBack));
			}
		}
		else
		{
			//反击
			if(isStrikeBack)
			{
				GetHeroActionAnimation(DefendUnit).SetActionState(FightState.Att,FightUnit,Minfo.ID,new FightActiveCallbackDelegate(Action_BeInjured_CallBack));
			}
			else
			{
				//返回角色原位
				GetHeroActionAnimation(FightUnit).SetActionState(FightState.GoToStartPostion,DefendUnit,Minfo.ID,new FightActiveCallbackDelegate(Action_GoToStartPostion_CallBack));
			}
		}
		// The death image is set only after the next animation has been chosen.
		ShowDeadState(DefendUnit);
	}

	//追击的出手回调
	void ChaseAtt_CallBack()
	{
		// A chase hits the hero. DefendUnit becomes HP and FightDamage becomes the SkillEffect_104
		// result, so return, revival and death-image steps of this action refer to the hero.
		string HintText = string.Empty;
		//怪兽追击
		DefendUnit = (int)GameType.HP;
		FightDamage = (int)SkillEffect.SkillEffect_104(Minfo,(int)GameType.MONSTER,DefendUnit,SkillModule.FindSkillByEffectID(Minfo.SkillList,104));
		FightDesc.text += "\n" + EventActionDesc.GetActionDesc(FightUnit,Minfo.ID,NowEventID,ACTION_DESC_GO_TO_FIGHT);
		FightDesc.text += "\n" + EventActionDesc.GetActionDesc(DefendUnit,Minfo.ID,NowEventID,ACTION_DESC_ATT);
		//改变目标HP
		Action_BeInjured(DefendUnit);
		ChangeUnitHp(DefendUnit,FightDamage);
		FightDesc.text += "\n" + string.Format(DescFormat.GetWorldStockDesc(6),GetFightName(DefendUnit),"<color=#ab0e0e>" + FightDamage + "</color>");
		HintText = string.Format(DescFormat.GetWorldStockDesc(2),"<color=#ab0e0e>" + FightDamage + "</color>");
		GetHeroActionAnimation(DefendUnit).AddDamegeText(HintText);
		StartCoroutine(UpdateFightDescScroll());
		StartCoroutine(Wait_ChaseAtt_CallBack());
	}

	IEnumerator Wait_ChaseAtt_CallBack()
	{
		// After the chase blow the attacker returns; no counter or double hit follows.
		yield return new WaitForSeconds(0.5f);
		if(IsUnitReLive(DefendUnit,FightUnit))
		{
			IsReLive = true;
		}
		//返回角色原位
		GetHeroActionAnimation(FightUnit).SetActionState(FightState.GoToStartPostion,DefendUnit,Minfo.ID,new FightActiveCallbackDelegate(Action_GoToStartPostion_CallBack));
		ShowDeadState(DefendUnit);
	}

	//受到反击处理
	void Action_BeInjured_CallBack()
	{
		// Counter damage goes to the attacker. The defender shows text 4 and the attacker shows
		// the damage hint, with text 3 for crits and text 2 otherwise.
		Action_BeInjured(FightUnit);
		ChangeUnitHp(FightUnit,BackDamage);
		FightDesc.text += "\n" + ResultAnalysis[(int)EvenForwardTyep.StrikeBackFightResult];
		//受伤动画
		GetHeroActionAnimation(DefendUnit).AddDamegeText(DescFormat.GetWorldStockDesc(4));
		string HintText = string.Empty;
		if(isStrikeBackCrit)
		{
			HintText = string.Format(DescFormat.GetWorldStockDesc(3),"<color=#ab0e0e>" + BackDamage + "</color>");
		}
		else
		{
			HintText = string.Format(DescFormat.GetWorldStockDesc(2),"<color=#ab0e0e>" + BackDamage + "</color>");
		}
		GetHeroActionAnimation(FightUnit).AddDamegeText(HintText);
		StartCoroutine(UpdateFightDescScroll());
		StartCoroutine(Wait_BeInjured_CallBack());
	}

	IEnumerator Wait_BeInjured_CallBack()
	{
		// After a counter a double hit can still follow, otherwise the attacker returns.
		yield return new WaitForSeconds(0.5f);
		//连击
		if(isDoubleHit)
		{
			GetHeroActionAnimation(FightUnit).SetActionState(FightState.Att,DefendUnit,Minfo.ID,new FightActiveCallbackDelegate(Action_DoubleAtt_CallBack));
		}
		else
		{
			//返回角色原位
			GetHeroActionAnimation(FightUnit).SetActionState(FightState.GoToStartPostion,DefendUnit,Minfo.ID,new FightActiveCallbackDelegate(Action_GoToStartPostion_CallBack));
		}
	}

	//连击回调
	void Action_DoubleAtt_CallBack()
	{
		// Second blow on the defender, with text 5 over the attacker and the damage hint over the
		// defender.
		Action_BeInjured(DefendUnit);
		ChangeUnitHp(DefendUnit,DoubleDamage);
		FightDesc.text += "\n" + ResultAnalysis[(int)EvenForwardTyep.DoubleHitResult];
		//受伤动画
		GetHeroActionAnimation(FightUnit).AddDamegeText(DescFormat.GetWorldStockDesc(5));
		string HintText = string.Empty;
		if(isDoubleHitCrit)
		{
			HintText = string.Format(DescFormat.GetWorldStockDesc(3),"<color=#ab0e0e>" + DoubleDamage + "</color>");
		}
		else
		{
			HintText = string.Format(DescFormat.GetWorldStockDesc(2),"<color=#ab0e0e>" + DoubleDamage + "</color>");
		}
		GetHeroActionAnimation(DefendUnit).AddDamegeText(HintText);
		StartCoroutine(UpdateFightDescScroll());
		StartCoroutine(Wait_DoubleAtt_CallBack());
	}

	IEnumerator Wait_DoubleAtt_CallBack()
	{
		yield return new WaitForSeconds(0.5f);
		// After the second blow the same pet-killed chase rule applies, then the counter to the
		// double hit, else return.
		if(IsUnitReLive(DefendUnit,FightUnit))
		{
			IsReLive = true;
		}
		if(DefendUnit == (int)GameType.PET && hero.pet.Hp <= 0 && GetUnitSkillEffectState(FightUnit).IsChaseAtt)
		{
			GetHeroActionAnimation(FightUnit).SetActionState(FightState.ChaseAtt,FightUnit,Minfo.ID,new FightActiveCallbackDelegate(ChaseAtt_CallBack));
		}
		else if(isDoubleStrikeBack)
		{
			GetHeroActionAnimation(DefendUnit).SetActionState(FightState.Att,FightUnit,Minfo.ID,new FightActiveCallbackDelegate(Action_DoubleBeInjured_CallBack));
		}
		else
		{
			//返回角色原位
			GetHeroActionAnimation(FightUnit).SetActionState(FightState.GoToStartPostion,DefendUnit,Minfo.ID,new FightActiveCallbackDelegate(Action_GoToStartPostion_CallBack));
		}
		ShowDeadState(DefendUnit);
	}

	//连击后受到反击回调
	void Action_DoubleBeInjured_CallBack()
	{
		// Counter to the double hit, applied to the attacker like Action_BeInjured_CallBack but
		// with DoubleBackDamage.
		Action_BeInjured(FightUnit);
		ChangeUnitHp(FightUnit,DoubleBackDamage);
		FightDesc.text += "\n" + ResultAnalysis[(int)EvenForwardTyep.DoubleHitStrikeBackResult];
		//受伤动画
		GetHeroActionAnimation(DefendUnit).AddDamegeText(DescFormat.GetWorldStockDesc(4));
		string HintText = string.Empty;
		if(isDoubleStrikeBackCrit)
		{
			HintText = string.Format(DescFormat.GetWorldStockDesc(3),"<color=#ab0e0e>" + DoubleBackDamage + "</color>");
		}
		else
		{
			HintText = string.Format(DescFormat.GetWorldStockDesc(2),"<color=#ab0e0e>" + DoubleBackDamage + "</color>");
		}
		GetHeroActionAnimation(FightUnit).AddDamegeText(HintText);
		StartCoroutine(UpdateFightDescScroll());
		StartCoroutine(Wait_DoubleBeInjured_CallBack());
	}

	IEnumerator Wait_DoubleBeInjured_CallBack()
	{
		// The double-hit counter always ends the action with a return.
		yield return new WaitForSeconds(0.5f);
		//返回角色原位
		GetHeroActionAnimation(FightUnit).SetActionState(FightState.GoToStartPostion,DefendUnit,Minfo.ID,new FightActiveCallbackDelegate(Action_GoToStartPostion_CallBack));
	}

	//出手方返回角色原位回调
	void Action_GoToStartPostion_CallBack()
	{
		// The outcome coroutine waits 0.5 s first, so the IsReLive change made below is already
		// set when it reads the flag.
		StartCoroutine(Wait_GoToStartPostion_CallBack());
		// Checks the attacker for revival because a counter may have killed it.
		if(IsUnitReLive(FightUnit,DefendUnit))
		{
			IsReLive = true;
		}
		//精神力额外增加的精神力 才能恢复
		RecoverHp();
		// Healing runs before the death check and the HP line, so the printed HP includes it.
		ShowDeadState(FightUnit);

		//怪物血量
		FightDesc.text += "\n<color=#ab0e0e>" + string.Format(DescFormat.GetWorldStockDesc(12),Minfo.Hp);
		//宠物血量
		if(PlayerData.Me.GetHero().pet.ID != 0 && PlayerData.Me.GetHero().pet.FoodValue > 0)
		{
			// The pet's HP is listed only for a pet with an ID and food, with leftover armor (text
			// 1189) in brackets.
			FightDesc.text += "    " + string.Format(DescFormat.GetWorldStockDesc(13),PlayerData.Me.GetHero().pet.Hp);
			if(PetArmor > 0)
			{
				FightDesc.text += "(" + DescFormat.GetWorldStockDesc(1189) + PetArmor + ")";
			}
		}
		//角色血量
		FightDesc.text += "    " + string.Format(DescFormat.GetWorldStockDesc(14),PlayerData.Me.GetHero().Hp);
		// The hero's leftover armor is printed the same way.
		if(HeroArmor > 0)
		{
			FightDesc.text += "(" + DescFormat.GetWorldStockDesc(1189) + HeroArmor + ")";
		}
		FightDesc.text += "</color>";


		StartCoroutine(UpdateFightDescScroll());
	}

	//穿戴装备
	void EquipWear()
	{
		// Random.Range(1, 10000) gives 1–9999. Any value below Dexterity skips wear and shows the
		// hint, e.g. Dexterity 500 skips on 499 of 9999 draws, about 5%.
		bool IsWear = true;
		if(UnityEngine.Random.Range(1, 10000) < GProperty.functionAccess.Dexterity)
		{
			IsWear = false;
			EquipInfo.Find("Hint").gameObject.SetActive(true);
		}
		if(IsWear == true)
		{
			// Slots 0 and 1 wear when the hero attacks. For example, Durable 5 with
			// increase_abrasion 2 leaves 3, and Durable 1 leaves −1, which empties the slot by
			// setting ID 0.
			for(int i = 0; i < 2; i++)
			{
				if(hero.EquipArray[i] != null && hero.EquipArray[i].ID != 0)
				{
					hero.EquipArray[i].Durable -= equipment_def.Get(hero.EquipArray[i].ID).increase_abrasion;
					if(hero.EquipArray[i].Durable <= 0)//耐久小于等于0
					{
						hero.EquipArray[i].ID = 0;
					}
				}
			}
		}
	}

	//穿戴护甲
	void ArmorWear()
	{
		// Same roll as EquipWear, applied to slots 2 and 3 when the monster hits the hero.
		bool IsWear = true;
		if(UnityEngine.Random.Range(1, 10000) < GProperty.functionAccess.Dexterity)
		{
			IsWear = false;
			EquipInfo.Find("Hint").gameObject.SetActive(true);
		}
		if(IsWear == true)
		{
			for(int i = 2; i < 4; i++)
			{
				if(hero.EquipArray[i] != null && hero.EquipArray[i].ID != 0)
				{
					hero.EquipArray[i].Durable -= equipment_def.Get(hero.EquipArray[i].ID).increase_abrasion;
					if(hero.EquipArray[i].Durable <= 0)//耐久小于等于0
					{
						hero.EquipArray[i].ID = 0;
					}
				}
			}
		}
	}

	//返回原位等Action_GoToStartPostion动画放完才会执行这个
	IEnumerator Wait_GoToStartPostion_CallBack()
	{
		// Runs once per action after the return animation: resets the attacker's animation state,
		// applies wear or pet food cost, refreshes labels, then decides the outcome.
		yield return new WaitForSeconds(0.5f);

		//防止动画卡住
		GetHeroActionAnimation(FightUnit).SetActionState(FightState.None,DefendUnit,Minfo.ID,null);

		//角色出手
		if(FightUnit == (int)GameType.HP)
		{
			// A hero attack wears slots 0–1 and a pet attack costs food. A monster attack wears
			// armor only when the hero was the target, so a monster hit on the pet wears nothing.
			EquipWear();
		}
		//宠物出手
		else if(FightUnit == (int)GameType.PET)
		{
			PetData.ReduceFoodForFight();
		}
		//防守方是角色
		else if(DefendUnit == (int)GameType.HP)
		{
			ArmorWear();
		}
		SetEquipInfo();
		//战斗没结束(有复活效果并且免死伤害被触发了则不会执行)
		if(!IsReLive)
		{
			// The monster is checked first, so if both sides are at 0 HP the fight counts as a
			// win.
			if(Minfo.Hp <= 0)
			{
				FightWin();
			}
			else if(hero.Hp <= 0)
			{
				FightFail();
			}
			else
			{
				NextRound();
			}
		}
		else
		{
			// After a revival the outcome check is skipped and the fight continues after an extra
			// second.
			yield return new WaitForSeconds(1f);
			NextRound();
		}
	}

	//修改滑动条
	IEnumerator UpdateFightDescScroll()
	{
		yield return null;//下一帧刷新，否则滑动无效
		// Position 0 is the bottom of a ScrollRect, so the newest log line is in view.
		FightDescScroll.verticalNormalizedPosition = 0f;
	}

	void FightWin()
	{
		// Ends a won fight: logs the win, counts and reports the kill, grants rewards, then
		// chooses between a repeat fight, an idle panel and a special follow-up panel.
		FightDesc.text += "\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(552) + "</color>";//战斗胜利
		// KillAnimal goes up by one. The ranking service gets 1 for rank list 2 and the
		// leaderboard gets the new total.
		PlayerData.Me.GetGAchievement().KillAnimal++;
		//顺便一起上传击杀野兽数量
		ServicesDataMethod.Me.reportScore(rank_list_def.Get(2).rank_list_id,1);
		LeaderboardMoudle.SubmitKillAnimalScore(PlayerData.Me.GetGAchievement().KillAnimal);

		// The log shrinks to height 240, keeping its width; StartFight gives back 340.
		FightDescScroll.viewport.sizeDelta = new Vector2(FightDescScroll.viewport.sizeDelta.x,240);
		StartCoroutine(UpdateFightDescScroll());
		//击败偶遇生物
		if(NowEventID > 0 && instance_event_def.Get(NowEventID).event_happen_type == (int)EVENT_HAPPEN_TYPE.EVENT_HAPPEN_TYPE_ENCOUNTERED)
		{
			//初始化碰到怪物的模型数量
			Monster.KillMonster(Minfo.ID,Minfo.ModleIndex);
			// Encountered events use up one model of this monster and mark the event passed.
			ScenePassModule.EventPass(NowEventID);
		}

		//奖励
		InitReward();
		// Clears any units that had not acted, so no later NextRound continues this fight.
		FightOrder.Clear();

		if(NowEventID > 0 && instance_event_def.Get(NowEventID).event_happen_type == (int)EVENT_HAPPEN_TYPE.EVENT_HAPPEN_TYPE_ENCOUNTERED)
		{
			// Repeat series: for example, MaxTimes 3 leaves FightTimes 2 after the first win.
			// WaitContinue starts the next fight after 1 s if the hero is alive and a model
			// remains; otherwise the series ends and the buttons are shown.
			FightTimes--;
			if(FightTimes > 0 && hero.Hp > 0)
			{
				if(PlayerData.Me.GetRaceDic()[string.Empty + Minfo.ID].RaceModelList[Minfo.ModleIndex].Num > 0)
				{
					//延迟显示
					StartCoroutine(WaitContinue());
				}
				else
				{
					IsFight = false;
					SetBtn();
				}
			}
			else
			{
				FightTimes = 0;
				IsFight = false;
				SetBtn();
			}
		}
		//打击目标事件
		else
		{
			//刷新击败BOSS任务
			if(Minfo.IsBoss)
			{
				//不是重复击杀boss
				if(!PlayerData.Me.GetexplorationSchedule().KillBossID.Contains(Minfo.ID))
				{
					// Boss kills are recorded once per boss ID; task and event updates run only on
					// the first kill.
					PlayerData.Me.GetexplorationSchedule().KillBossID.Add(Minfo.ID);
					//击杀BOSS统计
					TaskbarModule.UpdateTaskbarState_Type6();
					//食人土拨鼠
					if(Minfo.ID >= 1001 && Minfo.ID <= 1010)//击杀食人土拨鼠
					{
						TaskbarModule.UpdateTaskbarState_Type104_109(107);
					}
					else
					{
						//事件统计
						TalkingDataMoudle.GameEventMonitor(GetFightName((int)GameType.MONSTER) + "_完成");
						//击杀烂木桥解谜统计
						if(Minfo.ID == 1000)
						{
							TalkingDataMoudle.GameEventMonitor("修复木桥_开启");
						}
						else if(Minfo.ID == 1011)
						{
							TalkingDataMoudle.GameEventMonitor("阳关解谜_开启");
						}
						else if(Minfo.ID == 1013)
						{
							TalkingDataMoudle.GameEventMonitor("光谱解谜_开启");
						}
						else if(Minfo.ID == 1015)
						{
							TalkingDataMoudle.GameEventMonitor("数独玩法_开启");
						}
					}
				}

				//更新食人土拨鼠的状态
				if(Minfo.IsTurtles)
				{
					// Boss monsters flagged IsTurtles mark their entry in TurtlesList as dead.
					PlayerData.Me.GetexplorationSchedule().TurtlesList[Minfo.TurtlesIndex].Turtles_IsDead = true;
				}
			}

			IsFight = false;
			SetBtn();
		}
		SetEquipInfo();

		//特殊章节
		if(Minfo.IsBoss && Minfo.ID == 1013)
		{
			// Boss 1013 opens a follow-up panel but keeps this panel open. Bosses 1014–1016 also
			// close it.
			LoadPanel.AddPanel("MutantsWinPanel");
		}
		else if(Minfo.IsBoss && Minfo.ID == 1014)
		{
			LoadPanel.AddPanel("KillBossHintInfoPanel");
			string text = DescFormat.GetWorldStockDesc(955) + "\n"
				+ DescFormat.GetWorldStockDesc(956) + "\n"
				+ DescFormat.GetWorldStockDesc(957) + "\n\n\n"
				+ "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(959) + "</color>";
			KillBossHintInfoPanel.Me.Init(DescFormat.GetDesc(CSV.monster_riddle_def.Get(1014).monster_name),text,true);
			LoadPanel.ClosePanel(gameObject);
		}
		else if(Minfo.IsBoss && Minfo.ID == 1015)
		{
			LoadPanel.AddPanel("ShowImageHintPanel");
			ShowImageHintPanel.Me.Init(LoadSprite.GetMapElement("1015"),DescFormat.GetWorldStockDesc(979));
			LoadPanel.ClosePanel(gameObject);
		}
		else if(Minfo.IsBoss && Minfo.ID == 1016)
		{
			LoadPanel.AddPanel("BigMutantsWinPanel");
			LoadPanel.ClosePanel(gameObject);
		}

		//变异地穴，修改最大通过的层数
		if(MonsterIsCryptMonster)
		{
			// InitReward has already raised the crypt level for this win, so the level-30 check
			// sees the new value.
			MonsterCryptInfo ThisMonsterCrypt = PlayerData.Me.GetMonsterCrypt();
			//30层通过能量检测
			if(ThisMonsterCrypt.Lv >= 30 && !ThisExplorationSchedule.IsStartEnergyDetectoin)
			{
				ThisExplorationSchedule.IsStartEnergyDetectoin = true;
				TalkingDataMoudle.GameEventMonitor("能量检测玩法_开启");
			}
		}
		//需要刷新一下地图上时间怪兽的显示
		if(SceneMapPanel.Me != null)
		{
			// The scene map, when present, rebuilds its widgets to reflect the kill.
			SceneMapPanel.Me.SetWidgetIDList();
			SceneMapPanel.Me.InitWidgetList();
		}
		if(Minfo.IsBoss)
		{
			TalkingDataMoudle.GameEventWin(GetFightName((int)GameType.MONSTER));//引导事件统计
		}
	}

	IEnumerator WaitContinue()
	{
		// The one-second pause leaves the win log and rewards on screen before the repeat fight.
		yield return new WaitForSeconds(1f);
		StartFight(Minfo.ID,Minfo.ModleIndex);
	}

	//初始化奖励
	void InitReward()
	{
		// Picks drop IDs by fight kind in this order: resource monster, crypt monster, lost-land
		// boss, the FightType with value 0, then plain events. It then expands the drops, updates
		// progress and grants all items.
		ResourceMonsterInfo ThisResourceMonsterInfo = new ResourceMonsterInfo();
		if(!MonsterIsCryptMonster && !MonsterIsResourceMonster)//不是资源点怪兽
		{
			// Crypt and resource fights keep the inline reward area hidden and use ShowRewardPanel
			// below.
			RewardTrans.gameObject.SetActive(true);
		}
		RewardTrans.Find("Text").GetComponent<Text>().text = "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(151) + "</color>";//获得以下奖励
		MonsterCryptInfo ThisMonsterCrypt = PlayerData.Me.GetMonsterCrypt();
		List<int> DropID = new List<int>();
		//资源点怪兽
		if(MonsterIsResourceMonster)
		{
			//判断怪物属于第几个资源点
			foreach(KeyValuePair<int,instance_variation_def> pair in CSV.instance_variation_def.ms_table)
			{
				if(pair.Value.monster_id == Minfo.ID)
				{
					// The resource point is found by matching monster_id, and its entry sits at
					// index id − 1. The first win uses first_drop and later wins use normal_drop.
					ThisResourceMonsterInfo = PlayerData.Me.GetResourceMonsterInfoList()[pair.Value.id - 1];
					if(ThisResourceMonsterInfo.IsPass)//不是第一次打击
					{
						DropID.Add(pair.Value.normal_drop);
					}
					else//第一次打击
					{
						DropID.Add(pair.Value.first_drop);
					}
					break;
				}
			}
		}
		//变异地穴
		else if(MonsterIsCryptMonster)
		{
			// The crypt drop is looked up before the level increment further down.
			DropID.Add(CSV.cave_content_def.Get(HangUpModule.GetNowLv()).drop_id);
		}
		//迷失之地BOSS
		else if(ThisFightType == FightType.迷失之地Boss)
		{
			CSV.lostland_event_def Tlostland_event_def = CSV.lostland_event_def.Get(ThisLostLandInfo.EventList[ThisLostLandInfo.ClickEventID].ID);
			DropID.Add(Tlostland_event_def.drop_id);
			// Random.Range(0, 10000) gives 0–9999, so the second drop chance is (event_paras2[0] +
			// SecondDropPara) out of 10000. For example, 2000 + 500 gives 25%.
			if(UnityEngine.Random.Range(0,10000) < (Tlostland_event_def.event_paras2[0] + ThisLostLandInfo.SecondDropPara))
			{
				DropID.Add((int)Tlostland_event_def.event_paras3[0]);
			}
			// The clicked lost-land event is removed after its drops are chosen.
			LostLandModule.DeleteEvent(ThisLostLandInfo.ClickEventID);
			ThisLostLandInfo.ChallengeBossWinTimes++;
		}
		//迷失之地怪物
		else if((int)ThisFightType == 0)
		{
			//迷失之地击败BOSS列表
			if(!ThisLostLandInfo.BossList.Contains(ThisLostLandInfo.FightMonsterID))
			{
				// The fought monster ID is added to BossList once, and its WinBossTimes entry
				// under the string ID starts at 1 or goes up by one.
				ThisLostLandInfo.BossList.Add(ThisLostLandInfo.FightMonsterID);
			}
			if(ThisLostLandInfo.WinBossTimes.ContainsKey(string.Empty + ThisLostLandInfo.FightMonsterID))
			{
				ThisLostLandInfo.WinBossTimes[string.Empty + ThisLostLandInfo.FightMonsterID]++;
			}
			else
			{
				ThisLostLandInfo.WinBossTimes[string.Empty + ThisLostLandInfo.FightMonsterID] = 1;
			}

			// This kind grants both drop_id and drop_extra_id, and unlocks state 1 on the
			// lost-land panel if that panel exists.
			CSV.lostland_monster_def LostLandMonsterDef = CSV.lostland_monster_def.Get(ThisLostLandInfo.FightMonsterID);
			DropID.Add(LostLandMonsterDef.drop_id);
			DropID.Add(LostLandMonsterDef.drop_extra_id);
			//第一次击败迷失之地的BOSS
			if(LostLandChildPanel.Me != null)
			{
				LostLandChildPanel.Me.SetUnLockState(1);
			}
		}
		//打击目标事件
		else
		{
			//BOSS
			if(Minfo.IsBoss)
			{
				// Bosses drop from monster_riddle_def. Other monsters drop from the event when
				// NowEventID is nonzero, otherwise from monster_def's attack drop.
				DropID.Add(CSV.monster_riddle_def.Get(Minfo.ID).drop_id);
			}
			else
			{
				//时间事件
				if(NowEventID != 0)
				{
					DropID.Add(instance_event_def.Get(NowEventID).drop_id);
				}
				//探险时攻击
				else
				{
					DropID.Add(monster_def.Get(Minfo.ID).animal_attack_drop_id);
				}
			}
		}

		//求道具拥有的数量列表
		DropInfoList = new List<string>();
		// Drop IDs of 0 are skipped. Each nonzero ID expands to entries shaped
		// "a=type|b=id|c=count", read by position after '='.
		for(int i = 0; i < DropID.Count; i++)
		{
			if(DropID[i] != 0)
			{
				DropInfoList.AddRange(DropModule.AnalysisDrop(DropID[i]));
			}
		}

		//地穴
		if(MonsterIsCryptMonster)
		{
			// The crypt level goes up by one and replaces the stored best level only when higher;
			// the best level's time is saved with it.
			ThisMonsterCrypt.Lv ++;
			TaskbarModule.UpdateTaskbarState_Type116();

			//更新统计数据
			GameAchievement GAchievement = PlayerData.Me.GetGAchievement();
			if(GAchievement.TowerLv < ThisMonsterCrypt.Lv)
			{
				GAchievement.TowerLv = ThisMonsterCrypt.Lv;
				GAchievement.TowerUseTime = string.Empty + PlayerData.Me.GetWorldInfo().TheWorldTimeLong;
			}

			//上传最高层到排行榜
			ServicesDataMethod.Me.reportScore(rank_list_def.Get(7).rank_list_id,ThisMonsterCrypt.Lv);
			//变异地穴统计
			TalkingDataMoudle.GameEventMonitor("变异地穴_" + ThisMonsterCrypt.Lv);
		}
		//资源点
		else if(MonsterIsResourceMonster)
		{
			// Marks the resource point passed, so later wins use normal_drop, and resets its fight
			// count.
			ThisResourceMonsterInfo.IsPass = true;
			ThisResourceMonsterInfo.FightNum = 0;
			ThisExplorationSchedule.KillResourceMonsterNum ++;
			TaskbarModule.UpdateTaskbarState_Type8();
		}

		//设置图片
		if(DropInfoList != null)
		{
			if(!MonsterIsCryptMonster && !MonsterIsResourceMonster)
			{
				for(int i = 0; i < DropInfoList.Count; i++)
				{
					// Only five reward slots, "1"–"5", exist. For example, three drops show slots
					// 1–3 and the next loop hides 4 and 5. Any drops past five are not shown but
					// are still granted below.
					if(i + 1 <= 5)
					{
						RewardTrans.Find(string.Empty + (i + 1)).gameObject.SetActive(true);
						string[] DropIDInfo = DropInfoList[i].Split(new char[] {'|'});
						int dropType = int.Parse(DropIDInfo[0].Split(new char[] { '=' })[1]);
						int cid = int.Parse(DropIDInfo[1].Split(new char[] { '=' })[1]);
						int count = int.Parse(DropIDInfo[2].Split(new char[] { '=' })[1]);

						// Monster IDs 15009–15013 double every count. OnClickRewardIcon and the
						// granting loop apply the same rule, so shown, inspected and granted
						// counts match.
						if(Minfo.ID >= 15009 && Minfo.ID <= 15013)
						{
							count = count * 2;
						}	
						RewardTrans.Find(string.Empty + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(dropType,cid);
						RewardTrans.Find(string.Empty + (i + 1) + "/Text").GetComponent<Text>().text = string.Empty + count;
					}
				}
				//隐藏其他物品的显示
				for(int i = DropInfoList.Count; i < 5; i++)
				{
					if(i + 1 <= 5)
					{
						RewardTrans.Find(string.Empty + (i + 1)).gameObject.SetActive(false);
					}
				}
			}
			else
			{
				// Crypt and resource rewards are handed, as the full list, to ShowRewardPanel.
				LoadPanel.AddPanel("ShowRewardPanel");
				ShowRewardPanel.Me.Init(DropInfoList,MonsterIsCryptMonster,MonsterIsResourceMonster,false);
			}

			// Grants every drop entry. Non-equipment items also get a floating "name*count" hint.
			for(int i = 0; i < DropInfoList.Count; i++)
			{
				string[] DropIDInfo = DropInfoList[i].Split(new char[] {'|'});
				int dropType = int.Parse(DropIDInfo[0].Split(new char[] { '=' })[1]);
				int cid = int.Parse(DropIDInfo[1].Split(new char[] { '=' })[1]);
				int count = int.Parse(DropIDInfo[2].Split(new char[] { '=' })[1]);

				if(Minfo.ID >= 15009 && Minfo.ID <= 15013)
				{
					count = count * 2;
				}
				if(dropType != (int)DropType.DropType_Equip)
				{
					//右侧滚动
					GameHintPanel.Me.InitSuspension(PropModule.GetPropName(dropType,cid)+"*"+count);
				}
				DropModule.AddDropProp(dropType,cid,count);
			}
		}
	}

	void FightFail()
	{
		// Ends a lost or timed-out fight. The defeat line is added only when the hero has no HP,
		// and the escape line is always added.
		SetEquipInfo();
		if(hero.Hp <= 0)
		{
			FightDesc.text += "\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(22) + "</color>";//被击败,战斗失败
		}

		FightDesc.text += "\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(23) + "</color>\n";//逃跑

		// Records which monster caused the loss, and whether it was a boss.
		hero.DeadInfo.MonsterID = Minfo.ID;
		hero.DeadInfo.IsBoss = Minfo.IsBoss;
		StartCoroutine(UpdateFightDescScroll());
		//去掉再次战斗的按钮
		IsFight = false;
		// IsFight false with no hero HP or IsFail makes SetBtn show only Fail.
		SetBtn();

		//特殊章节
		if(!ThisExplorationSchedule.IsDefeatedByMutants && Minfo.IsBoss && Minfo.ID == 1012)
		{
			// The first loss to boss 1012 opens a special panel, closes this one and restores the
			// hero to full HP; the flag keeps this from happening again.
			LoadPanel.AddPanel("MutantsFailPanel");
			LoadPanel.ClosePanel(gameObject);
			//打击变异陆行鸟后满血
			hero.Hp = Hero.GetHeroAttrib((int)GameType.HP);
			ThisExplorationSchedule.IsDefeatedByMutants = true;
		}
		else if(Minfo.IsBoss)
		{
			//角色
			if(hero.Hp <= 0)
			{
				// Other boss losses report either a defeat or an escape depending on the hero's
				// HP.
				TalkingDataMoudle.GameEventFail(GetFightName((int)GameType.MONSTER),"被" + GetFightName((int)GameType.MONSTER) + "击败");//引导事件统计
			}
			else
			{
				TalkingDataMoudle.GameEventFail(GetFightName((int)GameType.MONSTER),"逃跑");//引导事件统计
			}
		}
	}

	void ShowDeadState(int UnitType)
	{
		//死亡动画播放完成了才会显示
		if(!IsReLive)
		{
			//角色
			if(UnitType == (int)GameType.HP)
			{
				// Skipped while IsReLive is set, so a unit that is about to revive keeps its
				// sprite.
				if(hero.Hp <= 0)
				{
					HeroItemTrans.GetComponent<Image>().sprite = LoadSprite.GetCommen("DeadImage");
					HeroItemTrans.GetComponent<Image>().SetNativeSize();
				}
			}
			else if(UnitType == (int)GameType.PET)//宠物
			{
				if(hero.pet.Hp <= 0)
				{
					PetItemTrans.GetComponent<Image>().sprite = LoadSprite.GetCommen("DeadImage");
					PetItemTrans.GetComponent<Image>().SetNativeSize();
				}
			}
			else if(UnitType == (int)GameType.MONSTER)//怪兽
			{
				if(Minfo.Hp <= 0)
				{
					MonsterTrans.GetComponent<Image>().sprite = LoadSprite.GetCommen("DeadImage");
					MonsterTrans.GetComponent<Image>().SetNativeSize();
				}
			}
		}
	}

	///////////////////////////////////////////按钮///////////////////////////////////////////////
	public void OnClickEndActon()
	{
		// Opens the end-fight panel for the current event.
		LoadPanel.AddPanel("EndFightPanel");
		EndFightPanel.Me.Init(NowEventID);
	}

	//逃跑统计
	public void RunawayEventMonitor()
	{
		// Reports an escape only for boss fights.
		if(Minfo.IsBoss)
		{
			TalkingDataMoudle.GameEventFail(GetFightName((int)GameType.MONSTER),"逃跑");//引导事件统计
		}
	}

	public void OnClickFightFail()
	{
		// The death panel opens only when the hero has no HP; the fight panel closes either way.
		if(hero.Hp <= 0)
		{
			LoadPanel.AddPanel("DeadPanel");
		}
		LoadPanel.ClosePanel(name);
	}

	//显示物品信息
	public void OnClickRewardIcon(GameObject btn)
	{
		// Reward slot names "1"–"5" map to DropInfoList indexes 0–4.
		int index = int.Parse(btn.name) - 1;
		LoadPanel.AddPanel("PropInfoPanel");
		string[] DropIDInfo = DropInfoList[index].Split(new char[] {'|'});
		int dropType = int.Parse(DropIDInfo[0].Split(new char[] { '=' })[1]);
		int cid = int.Parse(DropIDInfo[1].Split(new char[] { '=' })[1]);
		int count = int.Parse(DropIDInfo[2].Split(new char[] { '=' })[1]);
		if(Minfo.ID >= 15009 && Minfo.ID <= 15013)
		{
			count = count * 2;
		}
		PropInfoPanel.Me.Init(dropType,cid,count);
	}

	//继续
	public void OnClickContinue()
	{
		// A manual continue is a single fight, so MaxTimes 1 hides the series counter.
		MaxTimes = 1;
		if(PlayerData.Me.GetRaceDic()[string.Empty + Minfo.ID].RaceModelList[Minfo.ModleIndex].Num > 0)
		{
			StartFight(Minfo.ID,Minfo.ModleIndex);
		}
		else
		{
			GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(353));
		}
	}

	//自动战斗
	public void OnClickAutomaticBattle()
	{
		// Opens auto battle only while models of this monster remain, passing the model and a
		// callback for the chosen count.
		if(PlayerData.Me.GetRaceDic()[string.Empty + Minfo.ID].RaceModelList[Minfo.ModleIndex].Num > 0)
		{
			LoadPanel.AddPanel("AutomaticBattlePanel");
			AutomaticBattlePanel.Me.Init(NowEventID,PlayerData.Me.GetRaceDic()[string.Empty + Minfo.ID].RaceModelList[Minfo.ModleIndex],new AutomaticBattleDelegate(AutomaticBattleCallBack));
		}
		else
		{
			GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(667));
		}
	}

	//自动战斗回掉
	void AutomaticBattleCallBack(int num)
	{
		// The count is accepted only when no series is running (FightTimes 0 or less). It starts a
		// series of num fights if a model remains.
		if(FightTimes <= 0)
		{
			FightTimes = num;
			MaxTimes = num;
			if(PlayerData.Me.GetRaceDic()[string.Empty + Minfo.ID].RaceModelList[Minfo.ModleIndex].Num > 0)
			{
				StartFight(Minfo.ID,Minfo.ModleIndex);
			}
		}
	}

	public void OnClickRet()
	{
		// Closing is refused while a fight is running. Boss 1000 opens a tips panel after closing.
		if(!IsFight)
		{
			LoadPanel.ClosePanel(name);
			//击败指定BOSS后弹框提示
			if(Minfo.IsBoss && Minfo.ID == 1000)
			{
				LoadPanel.AddPanel("PlayTipsPanel");
				PlayTipsPanel.Me.Init(DescFormat.GetWorldStockDesc(272),DescFormat.GetWorldStockDesc(273) + "\n" + DescFormat.GetWorldStockDesc(274));
			}
		}
	}
		
	//获取每个单位相对自身动画持有者的位置
	Vector2 GetAnimationPosition(int UnitID,int type)
	{
		// Returns an animation anchor near a unit from its local position and sprite size.
		// TheWidth always comes from the hero sprite.
		Vector2 StartV2;
		float TheHeight;
		float TheWidth;
		//角色
		if(UnitID == (int)GameType.HP)
		{
			StartV2 = HeroItemTrans.localPosition;
			TheHeight = HeroItemTrans.GetComponent<Image>().sprite.textureRect.height;
			TheWidth = HeroItemTrans.GetComponent<Image>().sprite.textureRect.width;
		}
		else if(UnitID == (int)GameType.PET)//宠物
		{
			StartV2 = PetItemTrans.localPosition;
			TheHeight = PetItemTrans.GetComponent<Image>().sprite.textureRect.height;
			TheWidth = HeroItemTrans.GetComponent<Image>().sprite.textureRect.width;
		}
		else//怪兽
		{
			StartV2 = MonsterTrans.localPosition;
			TheHeight = MonsterTrans.GetComponent<Image>().sprite.textureRect.height;
			TheWidth = HeroItemTrans.GetComponent<Image>().sprite.textureRect.width;
		}
		
		//上
		if(type == ANIM_POS_TOP)
		{
			// For example, height 200 puts TOP at y + 110 and BOTTOM at y − 110.
			StartV2 = new Vector2(StartV2.x,StartV2.y + TheHeight / 2 + 10);
		}
		//下
		else if(type == ANIM_POS_BOTTOM)
		{
			StartV2 = new Vector2(StartV2.x,StartV2.y - TheHeight / 2 - 10);
		}
		else if(type == ANIM_POS_FRONT_UP)
		{
			if(UnitID == (int)GameType.MONSTER)
			{
				// FRONT_UP and the BACK kinds mirror their x offset between the monster and the
				// other units. For example, width 120 gives x − 40 for a monster and x + 80
				// otherwise, with y + 100 for the UP kinds.
				StartV2 = new Vector2(StartV2.x - TheWidth / 2 + 20,StartV2.y + 100);
			}
			else
			{
				StartV2 = new Vector2(StartV2.x + TheWidth / 2 + 20,StartV2.y + 100);
			}
		}
		else if(type == ANIM_POS_BACK_UP)
		{
			if(UnitID == (int)GameType.MONSTER)
			{
				StartV2 = new Vector2(StartV2.x + TheWidth / 2 + 20,StartV2.y + 100);
			}
			else
			{
				StartV2 = new Vector2(StartV2.x - TheWidth / 2 + 20,StartV2.y + 100);
			}
		}
		else if(type == ANIM_POS_BACK)
		{
			if(UnitID == (int)GameType.MONSTER)
			{
				StartV2 = new Vector2(StartV2.x + TheWidth / 2 + 20,StartV2.y);
			}
			else
			{
				StartV2 = new Vector2(StartV2.x - TheWidth / 2 + 20,StartV2.y);
			}
		}
		return StartV2;
	}

	//获取技能目标
	int GetTargetID(int UnitID,int SkillEffecID)
	{
		//减少怪物生命值
		if(SkillEffecID == 113)
		{
			// Effect 113 targets the monster whichever unit used it. Effects 101, 110 and 103
			// target the current DefendUnit, and any other effect gets 0, which
			// CloneSkillAnimation treats as no target.
			return (int)GameType.MONSTER;
		}
		//作用于防守方
		else if(SkillEffecID == 101 || SkillEffecID == 110 || SkillEffecID == 103)
		{
			return DefendUnit;
		}
		return 0;
	}

	//获取动画位置类型
	int GetPostionType(int SkillEffecID)
	{
		// Maps effects to position kinds; any other effect gives 0, which keeps the unit's own
		// position.
		if(SkillEffecID == 113 || SkillEffecID == 103)
		{
			return ANIM_POS_TOP;
		}
		//秒杀
		else if(SkillEffecID == 110)
		{
			return ANIM_POS_BACK_UP;
		}
		//无视复活
		else if(SkillEffecID == 101)
		{
			return ANIM_POS_BACK;
		}
		return 0;
	}

	//技能动画
	void CloneSkillAnimation(int UnitID,int SkillID)
	{
		// Only effects 101, 103, 110 and 113 get an animation. A copy of the template goes next to
		// it, with scale 1 over the monster and −1 over hero or pet.
		int SkillEffecID = skill_passivity_def.Get(SkillID).effect_id;
		if(SkillEffecID == 101 || SkillEffecID == 103 || SkillEffecID == 110 || SkillEffecID == 113)
		{
			skill_effect_def Tskill_effect_def = skill_effect_def.Get(SkillEffecID);

			int TargetUnitID = GetTargetID(UnitID,SkillEffecID);
			int pType = GetPostionType(SkillEffecID);
			if(TargetUnitID > 0)
			{
				Transform CloneTransform = Instantiate(SkillAnimationItem);
				CloneTransform.gameObject.SetActive(true);
				CloneTransform.SetParent(SkillAnimationItem.parent);
				if(TargetUnitID == (int)GameType.MONSTER)
				{
					CloneTransform.localScale = Vector3.one;
				}
				else
				{
					CloneTransform.localScale = new Vector3(-1, 1, 1);
				}
				CloneTransform.GetComponent<SkillAnimation>().Init(TargetUnitID,SkillEffecID
					,GetAnimationPosition(TargetUnitID,pType));

				//秒杀
				if(SkillEffecID == 110 && GProperty.BuySkillList.Contains(SkillID))
				{
					// A bought quick-kill skill adds a second copy at FRONT_UP with the opposite
					// mirroring.
					CloneTransform = Instantiate(SkillAnimationItem);
					CloneTransform.gameObject.SetActive(true);
					CloneTransform.SetParent(SkillAnimationItem.parent);
					if(TargetUnitID != (int)GameType.MONSTER)
					{
						CloneTransform.localScale = Vector3.one;
					}
					else
					{
						CloneTransform.localScale = new Vector3(-1, 1, 1);
					}
					CloneTransform.GetComponent<SkillAnimation>().Init(TargetUnitID,SkillEffecID
						,GetAnimationPosition(TargetUnitID,ANIM_POS_FRONT_UP));
				}
			}
		}
	}

	void Update()
	{
		//这个界面打开的时候才会执行这里
		if(HeroItemTrans.gameObject.activeSelf)
		{
			// Refreshes every visible unit's HP bar each frame, so HP changes made anywhere in the
			// fight show without extra calls.
			GetHeroActionAnimation((int)GameType.HP).UpdaterHpSlider(GetHpVaule((int)GameType.HP));
		}
		if(PetItemTrans.gameObject.activeSelf)
		{
			GetHeroActionAnimation((int)GameType.PET).UpdaterHpSlider(GetHpVaule((int)GameType.PET));
		}
		if(MonsterTrans.gameObject.activeSelf)
		{
			GetHeroActionAnimation((int)GameType.MONSTER).UpdaterHpSlider(GetHpVaule((int)GameType.MONSTER));
		}
	}
}
