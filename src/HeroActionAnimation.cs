/*
 * Animates one fighter on the battle panel (the hero, the pet or a monster), told apart by the
 * GameObject's name. A caller sets a FightState and a completion callback through SetActionState.
 * Update then runs the handler for that state once per frame; each handler moves the transform a
 * step. On arrival a handler either chains to a next state, or sets the state to None and invokes
 * the callback. Update also drains a throttled queue of floating damage texts, whose optional
 * skill part can start a blink that ends by asking FightEventPanel to revive the unit. It keeps
 * the unit's alpha and imprison overlay in step with its skill state, and nothing runs while
 * TimeSchedule reports a timeout.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using CSV;

//战斗过程动作动画
public class HeroActionAnimation : MonoBehaviour
{
    /// <summary>
    /// Initialised when the component is constructed, so it holds whatever GetHero returned at that
    /// moment.
    /// </summary>
    HeroInfo hero = PlayerData.Me.GetHero();
    /// <summary>
    /// Current step of the state machine Update dispatches on; handlers set it to None when their
    /// action completes.
    /// </summary>
    FightState ActionState;
    public event FightActiveCallbackDelegate FightActiveEvent;
    /// <summary>
    /// Destination of GoToFightPosition; MoveToFightPosition overwrites it when the target is 1 or
    /// 2, and the new value persists into later moves.
    /// </summary>
    Vector2 FightPosition = new Vector2();
    Vector2 StartPostion = new Vector2();//原位置
    Image UnitImage;
	Image ImprisonImage;
	SkillEffectState ThisSkillState;
	Transform ImprisonImageTrans;

    int m_AttTarget = 0;//怪物攻击目标;1 是英雄，2 是宠物
    bool IsAccuracy = true;
    int AttMonsterID;//怪物编号

    void Start()
    {
        UnitImage = transform.GetComponent<Image>();
        // The name decides the layout: Hero and Pet start lower and further left than any other
        // name, which is treated as the monster at (120, 45).
        if (transform.name == "Hero")
        {
            StartPostion = new Vector2(-129, -75);
            FightPosition = new Vector2(10, 45);

            // Places the HP bar 10 units above half the image height; a hero 200 units tall gives
            // y = 110.
            transform.Find("Hp").localPosition = new Vector3(0, GetComponent<RectTransform>().sizeDelta.y / 2 + 10);
        }
        else if (transform.name == "Pet")
        {
            StartPostion = new Vector2(6, -175);
            FightPosition = new Vector2(10, 45);
        }
        else
        {
            StartPostion = new Vector2(120, 45);
            FightPosition = new Vector2(-15, -75);
        }
		// Without an ImprisonImage child, ThisSkillState stays null, which switches off both the
		// invisibility and imprison effects for this unit.
		ImprisonImageTrans = transform.Find ("ImprisonImage");
		if (ImprisonImageTrans != null) {
			ImprisonImage = ImprisonImageTrans.GetComponent<Image> ();
			ImprisonImage.gameObject.SetActive(false);
			ThisSkillState = GetUnitSkillState();
		}
    }
	
	/// <summary>
	/// The monster's state comes from FightEventPanel's current monster, read once in Start.
	/// </summary>
	SkillEffectState GetUnitSkillState(){
		if (transform.name == "Hero") {
			return hero.skillState;
		}else if(transform.name == "Pet"){
			return hero.pet.skillState;
		}else{
			return FightEventPanel.Me.GetMonster ().skillState;
		}
	}
	
	/// <summary>
	/// Unit code passed to FightEventPanel.UnitReLive: 1 hero, 2 pet, 3 any other name.
	/// </summary>
	int GetUnitID(){
		if (transform.name == "Hero") {
			return 1;
		}else if(transform.name == "Pet"){
			return 2;
		}else{
			return 3;
		}
	}

    /// <summary>
    /// 动作初始化
    /// </summary>
    public void SetActionState(FightState StateID, int AttTarget, int MonsterID, FightActiveCallbackDelegate callback, bool Accuracy = true)
    {
        AttMonsterID = MonsterID;
        m_AttTarget = AttTarget;
        ActionState = StateID;
        FightActiveEvent = callback;

        IsAccuracy = Accuracy;
    }

    /// <summary>
    /// Vector2.zero marks no move in progress. The first frame of a move records the start point
    /// here, so the direction stays fixed for the whole move.
    /// </summary>
    Vector2 MoveStartPostion = Vector2.zero;
    //移动至准备位置
    void MoveToFightPosition()
    {
        if (MoveStartPostion == Vector2.zero)
        {
            MoveStartPostion = new Vector2(transform.localPosition.x, transform.localPosition.y);
        }

        Vector2 OldPosition = transform.localPosition;

        // Target 1 (hero) sends the mover to (-15, -75), target 2 (pet) to (120, -175); other
        // values keep the previous FightPosition.
        if (m_AttTarget == 1)
        {
            FightPosition = new Vector2(-15, -75);
        }
        else if (m_AttTarget == 2)
        {
            FightPosition = new Vector2(120, -175);
        }

        Vector2 EndPostion;

        // Every state except GoToFightPosition, including GoToStartPostion, heads back to
        // StartPostion.
        if (ActionState == FightState.GoToFightPosition)
        {
            EndPostion = FightPosition;
        }
        else
        {
            EndPostion = StartPostion;
        }

        //设置方向，归一化
        Vector2 direction = (MoveStartPostion - EndPostion).normalized * 1;
        float MoveSpeed = 900f;
        // At 900 units a second and a 0.02 s frame, each step is 18 units. The monster's trip from
        // (120, 45) to (-15, -75) is about 180.6 units, so roughly 11 frames.
        Vector2 NewPositin = OldPosition - direction * MoveSpeed * Time.deltaTime;

        float Old_Distace = GetSceneInfo.GetDistance(OldPosition, EndPostion);
        float New_Distace = GetSceneInfo.GetDistance(NewPositin, EndPostion);

        // Arrival is detected when a step no longer brings the unit closer; the unit then snaps to
        // the end point, so overshoot never shows.
        if (Old_Distace > New_Distace)
        {
            transform.localPosition = NewPositin;
        }
        else
        {
            transform.localPosition = EndPostion;
            MoveStartPostion = Vector2.zero;

            // Reaching the fight position chains straight into the attack without a callback; only
            // the return trip completes the action and fires it.
            if (ActionState == FightState.GoToFightPosition)
            {
                ActionState = FightState.Att;
            }
            else
            {
                ActionState = FightState.None;

                if (FightActiveEvent != null)
                {
                    FightActiveEvent();
                }
            }

        }
    }

    //追击攻击
    void ChaseAtt()
    {
        if (MoveStartPostion == Vector2.zero)
        {
            MoveStartPostion = new Vector2(transform.localPosition.x, transform.localPosition.y);
        }

        Vector2 OldPosition = transform.localPosition;
        // A chase always ends at (-15, -75), the point target 1 uses, and then switches to the
        // attack; the callback fires only after AttAnimation finishes.
        Vector2 EndPostion = new Vector2(-15, -75);

        //设置方向，归一化
        Vector2 direction = (MoveStartPostion - EndPostion).normalized * 1;
        float MoveSpeed = 900f;
        Vector2 NewPositin = OldPosition - direction * MoveSpeed * Time.deltaTime;

        float Old_Distace = GetSceneInfo.GetDistance(OldPosition, EndPostion);
        float New_Distace = GetSceneInfo.GetDistance(NewPositin, EndPostion);

        if (Old_Distace > New_Distace)
        {
            transform.localPosition = NewPositin;
        }
        else
        {
            transform.localPosition = EndPostion;
            MoveStartPostion = Vector2.zero;
            ActionState = FightState.Att;   
        }
    }

    //攻击动作
    Vector2 OldPosition = Vector2.zero;
    /// <summary>
    /// The rest position is recorded on the first attack frame; this flag, not a zero check, marks
    /// it as set.
    /// </summary>
    bool HasOldPosition = false;
    bool IsAtt = false;
    /// <summary>
    /// Runs in two phases: a lunge of 15 units up and toward the opponent at 200 units a second,
    /// then a return to the recorded rest position. After the return the state goes to None and the
    /// callback fires. The diagonal is about 21.2 units, so each phase takes about 0.11 s.
    /// </summary>
    void AttAnimation()
    {
        if (IsAtt == false)
        {
            if (!HasOldPosition)
            {
                OldPosition = new Vector2(transform.localPosition.x, transform.localPosition.y);
                HasOldPosition = true;

                // Audio code for AttAudio: Hero 1, Monster 3, any other name 2. It plays once per
                // attack, on the frame the rest position is recorded.
                int UnitType;
                if (transform.name == "Hero")
                {
                    UnitType = 1;
                }
                else if (transform.name == "Monster")
                {
                    UnitType = 3;
                }
                else
                {
                    UnitType = 2;
                }

                if (FightEventPanel.Me != null)
                {
                    FightEventPanel.Me.AttAudio(UnitType);
                }
            }

            Vector2 AttTargetPostion;
            // Non-monsters lunge right (+x), the monster left (-x); both rise 15 units.
            if (transform.name != "Monster")
            {
                AttTargetPostion = new Vector2(OldPosition.x + 15, OldPosition.y + 15);
            }
            else
            {
                AttTargetPostion = new Vector2(OldPosition.x - 15, OldPosition.y + 15);
            }

            //设置方向，归一化
            Vector2 direction1 = (OldPosition - AttTargetPostion).normalized;
            float MoveSpeed = 200f;
            Vector2 MoveDirection = (Vector2)transform.localPosition - direction1 * MoveSpeed * Time.deltaTime;

            float Old_Distace = GetSceneInfo.GetDistance((Vector2)transform.localPosition, AttTargetPostion);
            float New_Distace = GetSceneInfo.GetDistance(MoveDirection, AttTargetPostion);

            if (Old_Distace > New_Distace)
            {
                transform.localPosition = MoveDirection;
            }
            else
            {
                transform.localPosition = AttTargetPostion;
                IsAtt = true;
            }
        }
        else
        {
            Vector2 OldPosition1 = OldPosition;
            Vector2 NewPosition1 = transform.localPosition;

            //设置方向，归一化
            Vector2 direction1 = (NewPosition1 - OldPosition1).normalized;
            float MoveSpeed = 200f;
            Vector2 MoveDirection = NewPosition1 - direction1 * MoveSpeed * Time.deltaTime;

            float Old_Distace = GetSceneInfo.GetDistance(NewPosition1, OldPosition1);
            float New_Distace = GetSceneInfo.GetDistance(MoveDirection, OldPosition1);

            if (Old_Distace > New_Distace)
            {
                transform.localPosition = MoveDirection;
            }
            else
            {
                transform.localPosition = OldPosition1;
                transform.localPosition = OldPosition;
                // Resetting these lets the next attack record a fresh rest position.
                OldPosition = Vector2.zero;
                HasOldPosition = false;
                IsAtt = false;
                ActionState = FightState.None;

                if (FightActiveEvent != null)
                {
                    FightActiveEvent();
                }
            }
        }
    }

    Vector2 OldMissPosition = Vector2.zero;
    bool HasOldMissPosition = false;
    /// <summary>
    /// The dodge uses the same record-and-flag pattern as the attack, in separate fields.
    /// </summary>
    bool IsMiss = false;
    //闪避时动画
    void MissAnimation()
    {
        // Backs 30 units away from the opponent (left for non-monsters, right for the monster) at
        // 120 units a second, then returns; each way takes 0.25 s.
        if (IsMiss == false)
        {
            if (!HasOldMissPosition)
            {
                OldMissPosition = new Vector2(transform.localPosition.x, transform.localPosition.y);
                HasOldMissPosition = true;
            }

            Vector2 MissPosition;
            if (transform.name != "Monster")
            {
                MissPosition = new Vector2(OldMissPosition.x - 30, OldMissPosition.y);
            }
            else
            {
                MissPosition = new Vector2(OldMissPosition.x + 30, OldMissPosition.y);
            }

            //设置方向，归一化
            Vector2 direction1 = (OldMissPosition - MissPosition).normalized;
            float MoveSpeed = 120f;
            Vector2 MoveDirection = (Vector2)transform.localPosition - direction1 * MoveSpeed * Time.deltaTime;

            float Old_Distace = GetSceneInfo.GetDistance((Vector2)transform.localPosition, MissPosition);
            float New_Distace = GetSceneInfo.GetDistance(MoveDirection, MissPosition);

            if (Old_Distace > New_Distace)
            {
                transform.localPosition = MoveDirection;
            }
            else
            {
                transform.localPosition = MissPosition;
                IsMiss = true;
            }
        }
        else
        {
            Vector2 OldPosition1 = OldMissPosition;
            Vector2 NewPosition1 = transform.localPosition;

            //设置方向，归一化
            Vector2 direction1 = (NewPosition1 - OldPosition1).normalized;
            float MoveSpeed = 120f;
            Vector2 MoveDirection = NewPosition1 - direction1 * MoveSpeed * Time.deltaTime;

            float Old_Distace = GetSceneInfo.GetDistance(NewPosition1, OldPosition1);
            float New_Distace = GetSceneInfo.GetDistance(MoveDirection, OldPosition1);

            if (Old_Distace > New_Distace)
            {
                transform.localPosition = MoveDirection;
            }
            else
            {
                transform.localPosition = OldPosition1;
                transform.localPosition = OldMissPosition;
                OldMissPosition = Vector2.zero;
                HasOldMissPosition = false;
                IsMiss = false;
                ActionState = FightState.None;

                if (FightActiveEvent != null)
                {
                    FightActiveEvent();
                }
            }
        }
    }

    //其他事件英雄攻击动画  
   
    void OtherEventHeroAttAnimation()
    {
        // Shows the child Image as a swing: it starts at 330 degrees and turns 80 degrees a second
        // until 50 degrees have accumulated, about 0.63 s, then hides and completes.
        Transform spriteTab = transform.Find("Image");
        // A hidden child marks a new swing and resets the angle and the accumulated count.
        if (!spriteTab.gameObject.activeSelf)
        {
            spriteTab.gameObject.SetActive(true);
            spriteTab.localEulerAngles = new Vector3(0, 0, 330);
            RationNum = 0;
        }

        int RotationSpeed = 80;  
        if (RationNum < 50)
        {
            RationNum += RotationSpeed * Time.deltaTime;
            spriteTab.localEulerAngles = new Vector3(0, 0, spriteTab.localEulerAngles.z + RotationSpeed * Time.deltaTime);
        }
        else
        {
            spriteTab.gameObject.SetActive(false);
            ActionState = FightState.None;    
            if (FightActiveEvent != null)
            {
                FightActiveEvent();
            }
        }
    }

    //其他事件怪物攻击动画
    void OtherEventMonsterAttAnimation()
    {
        // No motion: completes on the first frame it runs.
        ActionState = FightState.None;
        if (FightActiveEvent != null)
        {
            FightActiveEvent();
        }
    }

    //受伤动画
    void BeInjuredAnimation()
    {
        // Likewise completes on its first frame.
        ActionState = FightState.None;
        if (FightActiveEvent != null)
        {
            FightActiveEvent();
        }
    }

    /// <summary>
    /// Time of the last text shown. It drives both the 0.1 s throttle in AddDamegeText and the 0.5
    /// s spacing Update uses to drain the queue.
    /// </summary>
    float LastAddDamageTime = 0;//上次加传递上一个动作
    List<string> DamageStringList = new List<string>();//伤害描述队列

    /// <summary>
    /// info is text, optionally followed by '|' and a skill ID. A call within 0.1 s of the last
    /// shown text is queued instead, and Update shows queued entries one at a time, each more than
    /// 0.5 s after the previous. Three calls in one frame show the first at once and the others
    /// about 0.5 s and 1 s later.
    /// </summary>
    public void AddDamegeText(string info)
    {
        if (Time.time - LastAddDamageTime > 0.1f)
        {
            string[] info_array = info.Split('|');

            //飘血效果
            Transform DamageTextTrans = (Transform)Instantiate(transform.parent.Find("Damage"));
            DamageTextTrans.GetComponent<Text>().text = info_array[0];
            DamageTextTrans.gameObject.SetActive(true);
            DamageTextTrans.SetParent(transform);
            // Integer Random.Range excludes 2, so the x offset is -20, 0 or 20.
            int val = UnityEngine.Random.Range(-1, 2) * 20;
            DamageTextTrans.localPosition = new Vector3(val, 60);
            DamageTextTrans.localScale = Vector3.one;
            // A mirrored unit has x scale -1; giving the text -1 as well cancels it, so the text
            // is not shown reversed.
            if (transform.localScale.x == -1)
            {
                DamageTextTrans.localScale = new Vector3(-1, 1, 1);
            }
            LastAddDamageTime = Time.time;

            if (info_array.Length > 1)
            {
                // int.Parse throws if the part after '|' is not an integer.
                SkillAnimation(int.Parse(info_array[1]));
            }
        }
        else
        {
            DamageStringList.Add(info);
        }
    }

    /// <summary>
    /// Runs only the skill part, with no floating text and no throttle.
    /// </summary>
    public void AddDamegeText_RightNow(string info)
    {
        string[] info_array = info.Split('|');

        if (info_array.Length > 1)
        {
            SkillAnimation(int.Parse(info_array[1]));
        }   
    }

    /// <summary>
    /// Coroutine that waits the given seconds, then goes through the throttled AddDamegeText path.
    /// </summary>
    IEnumerator waitAddDamage(float time, string info)
    {
        yield return new WaitForSeconds(time);

        AddDamegeText(info);
    }

    /// <summary>
    /// Hpvalue is the bar's fill fraction; at 0 or below the bar is hidden.
    /// </summary>
    public void UpdaterHpSlider(float Hpvalue)
    {
        transform.Find("Hp/Image").GetComponent<Image>().fillAmount = Hpvalue;

        if (Hpvalue <= 0)
        {
            transform.Find("Hp").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("Hp").gameObject.SetActive(true);
        }
    }

    //闪烁效果
    void Twinkle()
    {
        // Alpha rises at TwinkleSpeed per second until it reaches 1, then falls to 0, which counts
        // as one blink. After TwinkleTimes blinks the alpha is restored to 1, FightEventPanel is
        // asked to revive the unit with ReLiveID, and the skill's name floats at (60, 60). With
        // GodBless's 3 blinks at speed 8, each half takes 0.125 s, about 0.75 s in all.
        if (TwinkleTimes > 0)
        {
            if( IsFlicker == false ){
				UnitImage.color = new Color (UnitImage.color.r, UnitImage.color.g, UnitImage.color.b, UnitImage.color.a+TwinkleSpeed * Time.deltaTime);
				if( UnitImage.color.a >= 1f ){
					IsFlicker = true;
				}
			}else{
				UnitImage.color = new Color (UnitImage.color.r, UnitImage.color.g, UnitImage.color.b, UnitImage.color.a-TwinkleSpeed * Time.deltaTime);
				if( UnitImage.color.a <= 0f ){
                    num++;
					IsFlicker = false;
                    if (num >= TwinkleTimes && TwinkleTimes>0)
                    {
                        num = 0;
                        TwinkleTimes = 0;
                        UnitImage.color = new Color(UnitImage.color.r, UnitImage.color.g, UnitImage.color.b, 1f);
                        FightEventPanel.Me.UnitReLive(GetUnitID(),ReLiveID);
						//飘字效果
						Transform DamageTextTrans = (Transform)Instantiate(transform.parent.Find("Damage"));
                        DamageTextTrans.GetComponent<Text>().text = DescFormat.GetDesc(CSV.skill_passivity_def.Get(ReLiveID).name);
						DamageTextTrans.gameObject.SetActive(true);
						DamageTextTrans.SetParent(transform);
						DamageTextTrans.localPosition = new Vector3(60, 60);
						DamageTextTrans.localScale = Vector3.one;
						if (transform.localScale.x == -1)
						{
							DamageTextTrans.localScale = new Vector3(-1, 1, 1);
						}
			    	}
				}
			}
        }
    }
	//隐身效果
	void InvisibilityEffect(){
		// Skipped while blinking, so only Twinkle sets alpha then. Otherwise it rewrites alpha
		// every frame: 0.5 when invisible, 1 when not.
		if (TwinkleTimes <= 0 && ThisSkillState != null) {
			if (ThisSkillState.IsInvisibility) {
				UnitImage.color = new Color (UnitImage.color.r, UnitImage.color.g, UnitImage.color.b, 0.5f);
			}else{
				UnitImage.color = new Color (UnitImage.color.r, UnitImage.color.g, UnitImage.color.b, 1f);
			}
		}
	}
    
	int TwinkleTimes = 0;
	float TwinkleSpeed = 10;
    //神佑效果
	int ReLiveID=0;//复活ID
    /// <summary>
    /// Arms the blink in Twinkle; SkillAnimation sets ReLiveID right after, before the next Update
    /// reads it.
    /// </summary>
    void GodBless()
    {
        TwinkleTimes = 3;
        TwinkleSpeed = 8;
    }
	//禁锢效果
	void Imprison(){
		// Shows the overlay while the skill state says imprisoned, rechecked every frame.
		if (ImprisonImageTrans != null && ThisSkillState != null) {
			if (ThisSkillState.IsImprison) {
				ImprisonImage.gameObject.SetActive (true);
			} else {
				ImprisonImage.gameObject.SetActive (false);
			}
		}
	}
	
	//技能动画
	void SkillAnimation(int SkillID){
		// Of the listed effect IDs only 100 does anything here: it starts the blink and records
		// this skill as the one to revive with.
		CSV.skill_passivity_def skill = CSV.skill_passivity_def.Get (SkillID);
		int EffectID = SkillModule.GetSkillEffectID (SkillID);
		if (HaveAnimationSkillList.Contains (EffectID)) {
			if( EffectID == 100 ){ 
				GodBless ();
				ReLiveID = SkillID;
			}
		}else{
			
		}
	}
	
    void Update()
    {
        // While the schedule reports a timeout nothing advances: no movement, no queued text, no
        // effects.
        if (!TimeSchedule.Me.GetIsTimeOut())
        {
            // At most one state handler runs per frame; states not listed, such as None, do
            // nothing.
            if (ActionState == FightState.Att)
            {
                AttAnimation();
            }
            else if (ActionState == FightState.BeInjure)
            {
                BeInjuredAnimation();
            }
            else if (ActionState == FightState.OtherEventHeroAtt)
            {
                OtherEventHeroAttAnimation();
            }
            else if (ActionState == FightState.OtherEventMonsterAtt)
            {
                OtherEventMonsterAttAnimation();
            }
            else if (ActionState == FightState.GoToFightPosition || ActionState == FightState.GoToStartPostion)
            {
                MoveToFightPosition();
            }
            else if (ActionState == FightState.Miss)
            {
                MissAnimation();
            }
            else if (ActionState == FightState.ChaseAtt)
            {
                ChaseAtt();
            }

            // Drains at most one queued text per frame, and only once 0.5 s have passed since the
            // last one shown.
            if (DamageStringList.Count > 0 && Time.time - LastAddDamageTime > 0.5f)
            {
                AddDamegeText(DamageStringList[0]);
                DamageStringList.RemoveAt(0);
            }
			
			//隐身
			InvisibilityEffect();
            //闪烁
            Twinkle();
			//禁锢
			Imprison();
        }
    }
	
	/// <summary>
	/// Effect IDs that SkillAnimation treats as having an animation.
	/// </summary>
	List<int> HaveAnimationSkillList = new List<int>(){
		100,//神佑
		101,//燎原
		103,//止水
		110,//安抚
		113//滴血
	};
	
	/// <summary>
	/// Degrees turned so far in the current swing.
	/// </summary>
	float RationNum = 0;
    /// <summary>
    /// Blink direction: false while fading in, true while fading out.
    /// </summary>
    bool IsFlicker = false;
    int num = 0;//闪烁次数
}
