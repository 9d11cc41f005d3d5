/*
 * Resolves single combat exchanges between the player's hero, the hero's pet and a monster, plus
 * one-shot attack previews involving buildings and idle pets. FightOrder decides who acts and in
 * what order; the caller then invokes FightProcess once per unit code (1 hero, 2 pet, 3 monster),
 * which runs one exchange of hit, critical, counterattack and follow-up hit rolls. Results go out
 * as a pipe-separated "label=value" string through the EvenResult delegate, and the counterattack
 * helpers hand their partial results back the same way, as strings that the callers split and
 * parse. Damage comes from five attack-minus-defence channels, each floored at zero, plus a random
 * 0 to 2. No hit points are changed here: every survival check reads the current HP and subtracts
 * the damage rolled in the same exchange.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
/// <summary>
/// Holds only static members, so nothing here depends on the component being attached to a
/// GameObject; all state is read from PlayerData, Hero, Monster, PetData and the building modules
/// at call time.
/// </summary>
public class FightRule : MonoBehaviour {
   
    #region 战斗顺序
    /// <summary>
    /// Returns the acting order as unit codes, fastest first. Without an active pet the list holds
    /// 1 and 3 only, and with a pet it holds 1, 2 and 3. An imprisoned monster
    /// (skillState.IsImprison) is dropped from the list in both branches, so a caller can get a
    /// list of one or two units.
    /// </summary>
    public static List<int> FightOrder(MonsterInfo mInfo) {
        List
        <int> result = new List<int>();
        
        // A pet takes part only when its ID is non-zero and both its FoodValue and its Hp are
        // positive. MonsterFight uses the same three-part test, so the two methods agree on
        // whether the pet exists in this fight.
        HeroInfo hero = PlayerData.Me.GetHero();
        if (hero.pet.ID == 0 || hero.pet.FoodValue <= 0 || hero.pet.Hp <= 0) {
            // The comparison is greater-or-equal, so on equal speeds the hero moves before the
            // monster.
            if (Hero.GetHeroAttrib((int)FightAttribute.Hero_Speed) >= Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_Speed)) {
                result.Add(1);
                result.Add(3);
            }
            else {
                result.Add(3);
                result.Add(1);
            }
            // In this branch the monster's speed is compared before imprisonment is checked, so an
            // imprisoned monster still decides whether the list was built as {1,3} or {3,1}. Only
            // the hero is left afterwards.
            if (mInfo.skillState.IsImprison) {
                result.Remove(3);
            }
            return result;
        }
        
        // From here result and speeds are parallel lists: speeds[i] is the speed of the unit
        // result[i]. Every swap below must move both lists together or the codes and speeds fall
        // out of step.
        result = new List<int>() { 1, 2, 3 };
        List<float> speeds = new List<float>();
        speeds.Add(Hero.GetHeroAttrib((int)FightAttribute.Hero_Speed));
        // The pet's speed is read from its base attributes by pet ID under the Hero_Speed key. Pet
        // attributes throughout this class are looked up with the Hero_ attribute keys.
        speeds.Add(PetData.GetBaseAttrib(hero.pet.ID, (int)FightAttribute.Hero_Speed));
        // If the monster is imprisoned, its speed is never added and code 3 is removed, so both
        // lists stay at length two and the sort below sees only the hero and the pet.
        if (!mInfo.skillState.IsImprison) {
            speeds.Add(Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_Speed));
        }
        else {
            result.Remove(3);
        }

        // Exchange sort into descending speed order. A swap happens only on strict less-than, so a
        // pair of equal speeds is never swapped against each other. Example: hero 10, pet 15,
        // monster 12. With i=0 the hero and pet swap, giving codes [2,1,3] and speeds [15,10,12].
        // With i=1 the hero and monster swap, giving [2,3,1].
        for (int i = 0; i < speeds.Count; i++) {
            for (int k = i + 1; k < speeds.Count; k++) {
                if (speeds[i] < speeds[k]) {
                    float tmp = speeds[k];
                    speeds[k] = speeds[i];
                    speeds[i] = tmp;

                    int t = result[k];
                    result[k] = result[i];
                    result[i] = t;
                }
            }
        }
        return result;
    }
    #endregion

    #region 对战流程
    /// <summary>
    /// Dispatches on a unit code from FightOrder: 1 runs the hero's attack and 2 runs the pet's
    /// attack. Any other value, not only 3, falls through to MonsterFight, which picks the
    /// monster's target itself.
    /// </summary>
    public static void FightProcess(int FightUnit, MonsterInfo mInfo, EvenResultDelegate EvenResult) {
        if (FightUnit == 1) {
            HeroVsMonster(mInfo, EvenResult);
        }
        else if (FightUnit == 2) {
            PetVsMonster(mInfo, EvenResult);
        }
        else {
            MonsterFight(mInfo, EvenResult);
        }
    }
    #endregion

    #region 命中,连击判定
    /// <summary>
    /// Hit roll. The chance out of 10000 is the attacker's accuracy divided by the sum of accuracy
    /// and the defender's shield.
    /// </summary>
    private static bool IsAccuracy(float AccuracyNum, float ShieldNum) {
        // The ratio is cut to an int before the roll. Example: accuracy 300 and shield 100 give
        // 300*10000/400 = 7500. With a shield of 0 and positive accuracy the threshold is 10000,
        // which every roll is below.
        float realAccuRand = (int)(AccuracyNum * 10000 / (AccuracyNum + ShieldNum));
        // Unity's integer Random.Range excludes its upper bound, so the roll is 1 to 9999. The
        // attack lands when the roll is strictly below the threshold, so a threshold of 7500 lands
        // on 7499 of the 9999 outcomes.
        if (UnityEngine.Random.Range(1, 10000) < realAccuRand) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Follow-up hit roll. The defender's block value is subtracted from the attacker's double-hit
    /// chance on the same 1 to 9999 roll. Example: 2500 - 500 = 2000, which triggers on rolls 1 to
    /// 1999. A difference of 1 or less never triggers, and 10000 or more always triggers.
    /// </summary>
    private static bool IsDoubleHit(float double_hit_rand, float block_rand) {
        float realDoubRand = double_hit_rand - block_rand;
        if (UnityEngine.Random.Range(1, 10000) < realDoubRand) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Critical roll. The defender's toughness is subtracted straight from the attacker's crit
    /// chance, with the same 1 to 9999 roll and strict less-than as the other checks. Example: 3000
    /// - 1000 = 2000 crits on 1999 of 9999 outcomes.
    /// </summary>
    private static bool IsCrit(float CritRand, float ToughnessRand) {
        float realCritRand = CritRand - ToughnessRand;
        if (UnityEngine.Random.Range(1, 10000) < realCritRand) {// crit
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counterattack roll. The defender's strike-back chance minus the attacker's defeat value is
    /// the threshold out of 10000. Example: 1500 - 300 = 1200 triggers on rolls 1 to 1199.
    /// </summary>
    private static bool IsStrikeBack(float strike_back_rand, float defeat_rand) {
        float realbackRand = strike_back_rand - defeat_rand;
        if (UnityEngine.Random.Range(1, 10000) < realbackRand) {// strike_back
            return true;
        }
        return false;
    }

    /// <summary>
    /// Works out whether the monster hits back at the hero and for how much. It returns three
    /// '|'-separated "label=value" fields in a fixed order: counterattacked (bool), counter crit
    /// (bool) and counter damage (int). Callers read them by index 0, 1 and 2 and parse the part
    /// after '=', so the field order and the use of '|' and '=' must not change.
    /// </summary>
    private static string MonsterStrikeBackHero(MonsterInfo mInfo) {
        string AttString = "是否被反击={0}|反击是否暴击={1}|反击伤害={2}";
        bool isStrikeBack = false;
        bool IsCri = false;
        int hurt = 0;
        // A monster with Hp of 0 or less never counterattacks, and all three fields keep their
        // defaults of False, False and 0.
        if (mInfo.Hp > 0) {
            if (IsStrikeBack(Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_strike_back_rand),
                                  Hero.GetHeroAttrib((int)FightAttribute.Hero_defeat_rand))) {
                isStrikeBack = true;
                // The counter damage is a fresh MonsterVsHeroDamge roll, with its own random 0 to
                // 2, scaled by the strike-back percentage. Example: base 50 at 60 gives 30; a crit
                // multiplier of 150 then makes it 45 before the int cut.
                float strike_back_hero_hurt = MonsterVsHeroDamge(mInfo) * Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_strike_back_num) / 100f;
                if (IsCrit(Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_CritRand), Hero.GetHeroAttrib((int)FightAttribute.Hero_ToughnessRand))) {
                    strike_back_hero_hurt *= Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_CritNum) / 100f;
                    IsCri = true;
                }
                hurt = (int)(strike_back_hero_hurt);
            }
        }
        // bool formats as "True" or "False", which is what the callers' bool.Parse expects. The
        // damage is already an int, so int.Parse reads it back directly.
        return string.Format(AttString, isStrikeBack, IsCri, hurt);
    }
    /// <summary>
    /// Same contract and field order as MonsterStrikeBackHero, but the counterattack targets the
    /// active pet. The pet's defeat and toughness are read from its base attributes by ID, and the
    /// base damage comes from MonsterVsPetDamge.
    /// </summary>
    private static string MonsterStrikeBackPet(MonsterInfo mInfo) {
        string AttString = "是否被反击={0}|反击是否暴击={1}|反击伤害={2}";
        bool isStrikeBack = false;
        bool IsCri = false;
        int hurt = 0;
        if (mInfo.Hp > 0) {
            // The pet is read again from PlayerData at each use rather than passed in, so this
            // reflects whatever pet the hero has when the call is made.
            int PetID = PlayerData.Me.GetHero().pet.ID;
            if (IsStrikeBack(Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_strike_back_rand),
                                  PetData.GetBaseAttrib(PetID, (int)FightAttribute.Hero_defeat_rand))) {
                isStrikeBack = true;
                float strike_back_pet_hurt = MonsterVsPetDamge(mInfo, PlayerData.Me.GetHero().pet) * Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_strike_back_num) / 100f;
                if (IsCrit(Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_CritRand), PetData.GetBaseAttrib(PetID, (int)FightAttribute.Hero_ToughnessRand))) {
                    IsCri = true;
                    strike_back_pet_hurt *= Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_CritNum) / 100f;
                }
                hurt = (int)(strike_back_pet_hurt);
            }
        }
        return string.Format(AttString, isStrikeBack, IsCri, hurt);
    }
    /// <summary>
    /// Mirror of MonsterStrikeBackHero with the roles swapped: the hero counterattacks a monster
    /// that has just attacked it. It uses the hero's strike-back chance, percentage, crit chance
    /// and crit multiplier against the monster's defeat and toughness, and returns the same
    /// three-field string.
    /// </summary>
    private static string HeroStrikeBackMonster(MonsterInfo mInfo) {
        string AttString = "是否被反击={0}|反击是否暴击={1}|反击伤害={2}";
        bool isStrikeBack = false;
        bool IsCri = false;
        int hurt = 0;
        // A hero with 0 or less HP cannot counterattack, so the string reports False, False and 0.
        if (Hero.GetHeroHp() > 0) {
            if (IsStrikeBack(Hero.GetHeroAttrib((int)FightAttribute.Hero_strike_back_rand),
                                  Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_defeat_rand))) {
                isStrikeBack = true;
                float strike_back_monster_hurt = HeroVsMonsterDamge(mInfo) * Hero.GetHeroAttrib((int)FightAttribute.Hero_strike_back_num) / 100f;
                if (IsCrit(Hero.GetHeroAttrib((int)FightAttribute.Hero_CritRand), Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_ToughnessRand))) {
                    IsCri = true;
                    strike_back_monster_hurt *= Hero.GetHeroAttrib((int)FightAttribute.Hero_CritNum) / 100f;
                }
                hurt = (int)(strike_back_monster_hurt);
            }
        }
        return string.Format(AttString, isStrikeBack, IsCri, hurt);
    }
    /// <summary>
    /// Pet version of HeroStrikeBackMonster: the active pet counterattacks using its base
    /// attributes, with damage from PetVsMonsterDamge. The string layout is the same.
    /// </summary>
    private static string PetStrikeBackMonster(MonsterInfo mInfo) {
        string AttString = "是否被反击={0}|反击是否暴击={1}|反击伤害={2}";
        bool isStrikeBack = false;
        bool IsCri = false;
        int hurt = 0;
        // The gate is the pet's own Hp only; food value and pet ID are not checked here.
        if (PlayerData.Me.GetHero().pet.Hp > 0) {
            int PetID = PlayerData.Me.GetHero().pet.ID;
            if (IsStrikeBack(PetData.GetBaseAttrib(PetID, (int)FightAttribute.Hero_strike_back_rand),
                                  Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_defeat_rand))) {
                isStrikeBack = true;
                float strike_back_monster_hurt = PetVsMonsterDamge(mInfo, PlayerData.Me.GetHero().pet) * PetData.GetBaseAttrib(PetID, (int)FightAttribute.Hero_strike_back_num) / 100f;
                if (IsCrit(PetData.GetBaseAttrib(PetID, (int)FightAttribute.Hero_CritRand), Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_ToughnessRand))) {
                    IsCri = true;
                    strike_back_monster_hurt *= PetData.GetBaseAttrib(PetID, (int)FightAttribute.Hero_CritNum) / 100f;
                }
                hurt = (int)(strike_back_monster_hurt);
            }
        }
        return string.Format(AttString, isStrikeBack, IsCri, hurt);
    }
    #endregion

    #region 英雄对怪物战斗
    /// <summary>
    /// One hero attack on the monster: hit roll, damage and crit. If the monster survives, it may
    /// counterattack; if the hero survives that, the hero may land a follow-up hit, which can be
    /// countered again. A missed attack still gives the monster its counterattack roll. All
    /// fourteen fields are sent once through EvenResult at the end.
    /// </summary>
    public static void HeroVsMonster(MonsterInfo mInfo, EvenResultDelegate EvenResult) {
        string AttString = "攻击单位={0}|被攻击单位={1}|是否命中={2}|是否暴击={3}|攻击伤害={4}|是否被反击={5}|反击是否暴击={6}|反击伤害={7}|是否连击={8}|连击是否暴击={9}|连击伤害={10}|连击后是否被反击={11}|连击后反击是否暴击={12}|连击后反击伤害={13}";
        int attackunit = 1;//攻击单位  1、 英雄 ， 2、 宠物 ， 3、 怪物
        int defendUnit = 3;//被攻击单位 1、 英雄 ， 2、 宠物 ， 3、 怪物
        bool hit = false;//是否命中
        bool crit = false;//是否暴击
        float hurt = 0;//伤害

        bool strikeBack = false;//是否被反击
        bool berit = false;//反击是否暴击
        int backHurt = 0;//反击伤害

        bool isDoubleHit = false;//是否连击
        bool Doubleberit = false;//连击是否暴击

        bool DoubleBack = false;//连击后是否被反击
        bool DoubleBerit = false;//连击后反击是否暴击

        float doublehurt = 0;//连击伤害
        float Backdoublehurt = 0;//连击后反击伤害
        // The hero's accuracy is set against the monster's shield, using IsAccuracy's ratio.
        if (IsAccuracy(Hero.GetHeroAttrib((int)FightAttribute.Hero_AccuracyRand), Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_ShieldRand))) {
            hit = true;//判定命中 
            // _hurt keeps the damage before the crit multiplier, and the follow-up hit below
            // scales from that base, not from the crit-boosted value.
            float _hurt = HeroVsMonsterDamge(mInfo);
            hurt = _hurt;
            if (IsCrit(Hero.GetHeroAttrib((int)FightAttribute.Hero_CritRand), Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_ToughnessRand))) {
                hurt = hurt * Hero.GetHeroAttrib((int)FightAttribute.Hero_CritNum) / 100;//判定暴击
                crit = true;
            }
            // The survival check subtracts only this attack's damage from the monster's current
            // Hp. No HP is written back, so the result predicts the outcome of one exchange.
            if (mInfo.Hp - hurt > 0) {//如果没死
                string backAtt = MonsterStrikeBackHero(mInfo);
                // Index 0 is the counterattack flag, 1 its crit flag and 2 its damage, following
                // MonsterStrikeBackHero's field order.
                strikeBack = bool.Parse(backAtt.Split('|')[0].Split('=')[1]);//击退是否命中
                berit = bool.Parse(backAtt.Split('|')[1].Split('=')[1]);
                backHurt = int.Parse(backAtt.Split('|')[2].Split('=')[1]);//反击伤害

                // The follow-up needs the hero to survive the counter damage and to pass the
                // double-hit roll. If no counterattack happened, backHurt is 0 and only the hero's
                // current HP matters.
                if (Hero.GetHeroHp() - backHurt > 0 && IsDoubleHit(Hero.GetHeroAttrib((int)FightAttribute.Hero_DoubleHitRand), Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BlockRand))) {
                    // Example: a base of 40 with a double-hit damage ratio of 50 gives a follow-up
                    // of 20, before its own crit roll.
                    doublehurt = _hurt * Hero.GetHeroAttrib((int)FightAttribute.Hero_DoubleHitDamageRatio) / 100f;
                    isDoubleHit = true;
                    if (IsCrit(Hero.GetHeroAttrib((int)FightAttribute.Hero_CritRand), Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_ToughnessRand))) {
                        doublehurt = doublehurt * Hero.GetHeroAttrib((int)FightAttribute.Hero_CritNum) / 100;//判定连击暴击
                        Doubleberit = true;
                    }
                    // The second counterattack needs the monster to survive both hits. Example: Hp
                    // 100, first hit 60 and follow-up 30 leave 10, so the monster may strike back
                    // again.
                    if (mInfo.Hp - hurt - doublehurt > 0) {//如果没死
                        string backAtt1 = MonsterStrikeBackHero(mInfo);
                        DoubleBack = bool.Parse(backAtt1.Split('|')[0].Split('=')[1]);//击退是否命中
                        DoubleBerit = bool.Parse(backAtt1.Split('|')[1].Split('=')[1]);
                        Backdoublehurt = int.Parse(backAtt1.Split('|')[2].Split('=')[1]);//反击伤害
                    }
                }
            }
        }
        else {
            // On a miss the hero's damage stays at 0 and no follow-up is tried, but the monster
            // still rolls a counterattack.
            string backAtt = MonsterStrikeBackHero(mInfo);
            strikeBack = bool.Parse(backAtt.Split('|')[0].Split('=')[1]);//击退是否命中
            berit = bool.Parse(backAtt.Split('|')[1].Split('=')[1]);
            backHurt = int.Parse(backAtt.Split('|')[2].Split('=')[1]);//反击伤害
        }
        // The damage values are cut to int here. The argument order has to match the fourteen
        // placeholders in AttString, with attacker code 1 and defender code 3.
        EvenResult(string.Format(AttString, attackunit, defendUnit, hit, crit, (int)(hurt), strikeBack, berit, backHurt, isDoubleHit, Doubleberit, (int)(doublehurt), DoubleBack, DoubleBerit, (int)Backdoublehurt));
    }
    #endregion

    #region 宠物对怪物战斗
    /// <summary>
    /// Same exchange as HeroVsMonster with the active pet as attacker (code 2). Accuracy, crit,
    /// double-hit and crit multiplier come from the pet's base attributes by ID, and counterattacks
    /// come from MonsterStrikeBackPet.
    /// </summary>
    public static void PetVsMonster(MonsterInfo mInfo, EvenResultDelegate EvenResult) {
        string AttString = "攻击单位={0}|被攻击单位={1}|是否命中={2}|是否暴击={3}|攻击伤害={4}|是否被反击={5}|反击是否暴击={6}|反击伤害={7}|是否连击={8}|连击是否暴击={9}|连击伤害={10}|连击后是否被反击={11}|连击后反击是否暴击={12}|连击后反击伤害={13}";
        int attackunit = 2;//攻击单位  1、 英雄 ， 2、 宠物 ， 3、 怪物
        int defendUnit = 3;//被攻击单位 1、 英雄 ， 2、 宠物 ， 3、 怪物
        bool hit = false;//是否命中
        bool crit = false;//是否暴击
        float hurt = 0;//伤害

        bool strikeBack = false;//是否被反击
        bool berit = false;//是否暴击
        int backHurt = 0;//反击伤害

        bool isDoubleHit = false;//是否连击
        bool Doubleberit = false;//是否连击暴击

        bool DoubleBack = false;//是否连击被反击
        bool DoubleBerit = false;//是否连击被暴击

        float doublehurt = 0;//连击伤害
        float Backdoublehurt = 0;//连击后反击伤害

        // The pet ID is read once and reused for every attribute lookup in this exchange.
        int PetID = PlayerData.Me.GetHero().pet.ID;
        if (IsAccuracy(PetData.GetBaseAttrib(PetID, (int)FightAttribute.Hero_AccuracyRand), Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_ShieldRand))) {
            hit = true;//判定命中 
            float _hurt = PetVsMonsterDamge(mInfo, PlayerData.Me.GetHero().pet);
            hurt = _hurt;
            if (IsCrit(PetData.GetBaseAttrib(PetID, (int)FightAttribute.Hero_CritRand), Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_ToughnessRand))) {
                crit = true;
                hurt = hurt * PetData.GetBaseAttrib(PetID, (int)FightAttribute.Hero_CritNum) / 100;//判定暴击
            }
            // The crit-adjusted damage is cut to a whole number before the kill check, so a
            // monster with 10 Hp survives 9.8 damage.
            hurt = (int)hurt;
            if (mInfo.Hp - hurt > 0) {//如果没死
                string backAtt = MonsterStrikeBackPet(mInfo);
                strikeBack = bool.Parse(backAtt.Split('|')[0].Split('=')[1]);//击退是否命中
                berit = bool.Parse(backAtt.Split('|')[1].Split('=')[1]);
                backHurt = int.Parse(backAtt.Split('|')[2].Split('=')[1]);//反击伤害
                // The follow-up requires the pet to survive the counter damage, which is checked
                // against the pet's current Hp rather than the hero's.
                if (PlayerData.Me.GetHero().pet.Hp - backHurt > 0 && IsDoubleHit(PetData.GetBaseAttrib(PetID, (int)FightAttribute.Hero_DoubleHitRand), Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BlockRand))) {
                    isDoubleHit = true;//判定宠物连击 
                    doublehurt = _hurt * PetData.GetBaseAttrib(PetID, (int)FightAttribute.Hero_DoubleHitDamageRatio) / 100f;
                    if (IsCrit(PetData.GetBaseAttrib(PetID, (int)FightAttribute.Hero_CritRand), Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_ToughnessRand))) {
                        Doubleberit = true;
                        doublehurt = doublehurt * PetData.GetBaseAttrib(PetID, (int)FightAttribute.Hero_CritNum) / 100;//判定连击暴击
                    }
                    if (mInfo.Hp - hurt - doublehurt > 0) {//如果没死
                        string backAtt1 = MonsterStrikeBackPet(mInfo);
                        DoubleBack = bool.Parse(backAtt1.Split('|')[0].Split('=')[1]);//击退是否命中
                        DoubleBerit = bool.Parse(backAtt1.Split('|')[1].Split('=')[1]);
                        Backdoublehurt = int.Parse(backAtt1.Split('|')[2].Split('=')[1]);//反击伤害
                    }
                }
            }
        }
        else {                  //攻击不中 反击判定
            // A miss still triggers the monster's counterattack roll against the pet.
            string backAtt = MonsterStrikeBackPet(mInfo);
            strikeBack = bool.Parse(backAtt.Split('|')[0].Split('=')[1]);//击退是否命中
            berit = bool.Parse(backAtt.Split('|')[1].Split('=')[1]);
            backHurt = int.Parse(backAtt.Split('|')[2].Split('=')[1]);//反击伤害
        }
        // The attacker is 2 and the defender 3. The field order is identical to HeroVsMonster, so
        // one parser can read both.
        EvenResult(string.Format(AttString, attackunit, defendUnit, hit, crit, (int)(hurt), strikeBack, berit, (int)(backHurt), isDoubleHit, Doubleberit, (int)(doublehurt), DoubleBack, DoubleBerit, (int)(Backdoublehurt)));
    }
    #endregion

    #region 怪物对战斗单位战斗
    /// <summary>
    /// Picks the monster's target, the hero or the pet, and runs that exchange. Visibility, the
    /// PetHate access flag and a per-monster probability from its definition row decide the choice.
    /// </summary>
    public static void MonsterFight(MonsterInfo mInfo, EvenResultDelegate EvenResult) {
        int rand = 0;
        // Ordinary monsters and bosses keep their hero-attack chance in different definition
        // tables, both looked up by mInfo.ID. The value is read even when the branch below does
        // not use it.
        if (!mInfo.IsBoss) {
            CSV.monster_def MonsterInfo = CSV.monster_def.Get(mInfo.ID);
            rand = MonsterInfo.attack_player_rand;
        }
        else {
            CSV.monster_riddle_def MonsterInfo = CSV.monster_riddle_def.Get(mInfo.ID);
            rand = MonsterInfo.attack_player_rand;
        }
        HeroInfo hero = PlayerData.Me.GetHero();
        // With no active pet, by the same three-part test as FightOrder, the hero is always the
        // target.
        if (hero.pet.ID == 0 || hero.pet.FoodValue <= 0 || hero.pet.Hp <= 0) {//没有宠物
            MonsterVsHero(mInfo, EvenResult);
        }
        else {
            // This branch runs when the monster has IsLook, or when neither the hero nor the pet
            // is invisible. In that case both targets count as visible.
            if (mInfo.skillState.IsLook || (!hero.skillState.IsInvisibility && !hero.pet.skillState.IsInvisibility)) {//怪物能看见  或者 英雄宠物都能被看见
                // With the PetHate flag set, the pet is always chosen and the probability roll is
                // skipped.
                if (PlayerData.Me.GetGProperty().functionAccess.PetHate) {
                    MonsterVsPet(mInfo, EvenResult);//怪物仇恨宠物开启否?
                }
                else {//概率判定就是打宠物还是打英雄
                    // rand is a chance out of 10000 of attacking the hero. Example: rand 3000
                    // sends rolls 1 to 2999 to the hero and 3000 to 9999 to the pet. A rand of 1
                    // or less never picks the hero.
                    if (UnityEngine.Random.Range(1, 10000) < rand) {
                        MonsterVsHero(mInfo, EvenResult);
                    }
                    else {
                        MonsterVsPet(mInfo, EvenResult);
                    }
                }
            }
            else {
                // The monster cannot see and at least one target is invisible. A visible hero is
                // attacked; otherwise the pet is attacked, including when the pet is invisible as
                // well.
                if (!hero.skillState.IsInvisibility) {
                    MonsterVsHero(mInfo, EvenResult);
                }
                else {
                    MonsterVsPet(mInfo, EvenResult);
                }
            }
        }
    }
    #endregion

    #region 怪物对英雄战斗
    /// <summary>
    /// Monster attack on the hero, following HeroVsMonster's flow with the roles swapped. The
    /// hero's shield, toughness and block defend, and counterattacks come from
    /// HeroStrikeBackMonster. The attacker is 3 and the defender 1.
    /// </summary>
    public static void MonsterVsHero(MonsterInfo mInfo, EvenResultDelegate EvenResult) {
        string AttString2 = "攻击单位={0}|被攻击单位={1}|是否命中={2}|是否暴击={3}|攻击伤害={4}|是否被反击={5}|反击是否暴击={6}|反击伤害={7}|是否连击={8}|连击是否暴击={9}|连击伤害={10}|连击后是否被反击={11}|连击后反击是否暴击={12}|连击后反击伤害={13}";
        int attackunit = 3;//攻击单位  1、 英雄 ， 2、 宠物 ， 3、 怪物
        int defendUnit = 1;//被攻击单位 1、 英雄 ， 2、 宠物 ， 3、 怪物
        bool hit = false;//是否命中
        bool crit = false;//是否暴击
        float hurt = 0;//伤害

        bool strikeBack = false;//是否被反击
        bool berit = false;//是否暴击
        int backHurt = 0;//反击伤害

        bool isDoubleHit = false;//是否连击
        bool Doubleberit = false;//是否连击暴击

        bool DoubleBack = false;//是否连击被反击
        bool DoubleBerit = false;//是否连击被暴击

        float doublehurt = 0;//连击伤害
        float Backdoublehurt = 0;//连击后反击伤害

        // hero provides the Hp used in the survival checks; the rolls themselves read attributes
        // through Hero.GetHeroAttrib.
        HeroInfo hero = PlayerData.Me.GetHero();
        if (IsAccuracy(Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_AccuracyRand), Hero.GetHeroAttrib((int)FightAttribute.Hero_ShieldRand))) {
            hit = true;//判定命中
            float _hurt = MonsterVsHeroDamge(mInfo);
            hurt = _hurt;
            if (IsCrit(Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_CritRand), Hero.GetHeroAttrib((int)FightAttribute.Hero_ToughnessRand))) {
                hurt = hurt * Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_CritNum) / 100f;//判定暴击
                crit = true;
            }
            // The int cut happens before the kill check, as in PetVsMonster.
            hurt = (int)hurt;
            // The survival check uses the HeroInfo Hp field, while HeroStrikeBackMonster gates on
            // Hero.GetHeroHp().
            if (hero.Hp - hurt > 0) {//击杀失败 反击判定
                string backAtt = HeroStrikeBackMonster(mInfo);
                strikeBack = bool.Parse(backAtt.Split('|')[0].Split('=')[1]);//击退是否命中
                berit = bool.Parse(backAtt.Split('|')[1].Split('=')[1]);
                backHurt = int.Parse(backAtt.Split('|')[2].Split('=')[1]);//反击伤害
                // The monster's follow-up requires it to survive the hero's counter damage and to
                // beat the hero's block with its double-hit chance.
                if (mInfo.Hp - backHurt > 0 && IsDoubleHit(Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_DoubleHitRand), Hero.GetHeroAttrib((int)FightAttribute.Hero_BlockRand))) {
                    isDoubleHit = true;//连击判定
                    doublehurt = _hurt * Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_DoubleHitDamageRatio) / 100f;
                    if (IsCrit(Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_CritRand), Hero.GetHeroAttrib((int)FightAttribute.Hero_ToughnessRand))) {
                        Doubleberit = true;
                        doublehurt = doublehurt * Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_CritNum) / 100;//判定连击暴击
                    }
                    // The hero must survive both the first hit and the follow-up to get a second
                    // counterattack.
                    if (hero.Hp - hurt - doublehurt > 0) {//击杀失败 反击判定
                        string backAtt1 = HeroStrikeBackMonster(mInfo);
                        DoubleBack = bool.Parse(backAtt1.Split('|')[0].Split('=')[1]);//击退是否命中
                        DoubleBerit = bool.Parse(backAtt1.Split('|')[1].Split('=')[1]);
                        Backdoublehurt = int.Parse(backAtt1.Split('|')[2].Split('=')[1]);//反击伤害
                    }
                }
            }
        }
        else {
            // On a miss the hero still rolls a counterattack on the monster.
            string backAtt = HeroStrikeBackMonster(mInfo);
            strikeBack = bool.Parse(backAtt.Split('|')[0].Split('=')[1]);//击退是否命中
            berit = bool.Parse(backAtt.Split('|')[1].Split('=')[1]);
            backHurt = int.Parse(backAtt.Split('|')[2].Split('=')[1]);//反击伤害
        }
        EvenResult(string.Format(AttString2, attackunit, defendUnit, hit, crit, (int)(hurt), strikeBack, berit, backHurt, isDoubleHit, Doubleberit, (int)(doublehurt), DoubleBack, DoubleBerit, (int)(Backdoublehurt)));
    }
    #endregion

    #region 怪物对宠物战斗
    /// <summary>
    /// Monster attack on the active pet. The flow is the same as MonsterVsHero, with the pet's base
    /// attributes used for defence and PetStrikeBackMonster used for counterattacks. The attacker
    /// is 3 and the defender 2.
    /// </summary>
    public static void MonsterVsPet(MonsterInfo mInfo, EvenResultDelegate EvenResult) {
        string AttString2 = "攻击单位={0}|被攻击单位={1}|是否命中={2}|是否暴击={3}|攻击伤害={4}|是否被反击={5}|反击是否暴击={6}|反击伤害={7}|是否连击={8}|连击是否暴击={9}|连击伤害={10}|连击后是否被反击={11}|连击后反击是否暴击={12}|连击后反击伤害={13}";
        int attackunit = 3;//攻击单位  1、 英雄 ， 2、 宠物 ， 3、 怪物
        int defendUnit = 2;//被攻击单位 1、 英雄 ， 2、 宠物 ， 3、 怪物
        bool hit = false;//是否命中
        bool crit = false;//是否暴击
        float hurt = 0;//伤害

        bool strikeBack = false;//是否被反击
        bool berit = false;//是否暴击
        int backHurt = 0;//反击伤害

        bool isDoubleHit = false;//是否连击
        bool Doubleberit = false;//是否连击暴击

        bool DoubleBack = false;//是否连击被反击
        bool DoubleBerit = false;//是否连击被暴击

        float doublehurt = 0;//连击伤害
        float Backdoublehurt = 0;//连击后反击伤害

        // pet supplies both the damage target and the Hp used in the survival checks. PetID keys
        // the attribute lookups.
        Pet pet = PlayerData.Me.GetHero().pet;
        int PetID = PlayerData.Me.GetHero().pet.ID;
        if (IsAccuracy(Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_AccuracyRand), PetData.GetBaseAttrib(PetID, (int)FightAttribute.Hero_ShieldRand))) {
            hit = true;//判定命中
            float _hurt = MonsterVsPetDamge(mInfo, pet);
            hurt = _hurt;
            if (IsCrit(Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_CritRand), PetData.GetBaseAttrib(PetID, (int)FightAttribute.Hero_ToughnessRand))) {
                crit = true;
                hurt = hurt * Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_CritNum) / 100f;//判定暴击
            }
            hurt = (int)(hurt);
            // A pet that survives the first hit, after the int cut, gets a counterattack roll.
            if (pet.Hp - hurt > 0) {//击杀失败 反击判定
                string backAtt = PetStrikeBackMonster(mInfo);
                strikeBack = bool.Parse(backAtt.Split('|')[0].Split('=')[1]);//击退是否命中
                berit = bool.Parse(backAtt.Split('|')[1].Split('=')[1]);
                backHurt = int.Parse(backAtt.Split('|')[2].Split('=')[1]);//反击伤害
                if (mInfo.Hp - backHurt > 0 && IsDoubleHit(Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_DoubleHitRand), PetData.GetBaseAttrib(PetID, (int)FightAttribute.Hero_BlockRand))) {
                    isDoubleHit = true;//连击判定
                    doublehurt = _hurt * Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_DoubleHitDamageRatio) / 100f;
                    if (IsCrit(Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_CritRand), PetData.GetBaseAttrib(PetID, (int)FightAttribute.Hero_ToughnessRand))) {
                        Doubleberit = true;
                        doublehurt = doublehurt * Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_CritNum) / 100;//判定连击暴击
                    }
                    if (pet.Hp - hurt - doublehurt > 0) {//击杀失败 反击判定
                        string backAtt1 = PetStrikeBackMonster(mInfo);
                        DoubleBack = bool.Parse(backAtt1.Split('|')[0].Split('=')[1]);//击退是否命中
                        DoubleBerit = bool.Parse(backAtt1.Split('|')[1].Split('=')[1]);
                        Backdoublehurt = int.Parse(backAtt1.Split('|')[2].Split('=')[1]);//反击伤害
                    }
                }
            }
        }
        else {
            string backAtt = PetStrikeBackMonster(mInfo);
            strikeBack = bool.Parse(backAtt.Split('|')[0].Split('=')[1]);//击退是否命中
            berit = bool.Parse(backAtt.Split('|')[1].Split('=')[1]);
            backHurt = int.Parse(backAtt.Split('|')[2].Split('=')[1]);//反击伤害
        }
        EvenResult(string.Format(AttString2, attackunit, defendUnit, hit, crit, (int)(hurt), strikeBack, berit, (int)(backHurt), isDoubleHit, Doubleberit, (int)(doublehurt), DoubleBack, DoubleBerit, (int)(Backdoublehurt)));
    }
    #endregion

    #region 伤害通用判定 
    /// <summary>
    /// Floors one damage channel at zero, so excess defence in one channel cannot cancel out attack
    /// in another.
    /// </summary>
    private static float GetDamageValue(float num) {
        if(num<0){
            num = 0;
        }
        return num;
    }
    #region 英雄对怪物

    /// <summary>
    /// Hero damage to a monster: each of the five attack channels minus the matching monster
    /// defence, floored at zero, then summed, plus a random integer 0, 1 or 2. Example: channels
    /// 50-10 and 20-30 with the rest 0 give 40 + 0 = 40, plus 0 to 2, so 40 to 42.
    /// </summary>
    public static float HeroVsMonsterDamge(MonsterInfo mInfo) {

        float atk1 = Hero.GetHeroAttrib((int)FightAttribute.Hero_BaseAtk1) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef1);
        float atk2 = Hero.GetHeroAttrib((int)FightAttribute.Hero_BaseAtk2) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef2);
        float atk3 = Hero.GetHeroAttrib((int)FightAttribute.Hero_BaseAtk3) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef3);
        float atk4 = Hero.GetHeroAttrib((int)FightAttribute.Hero_BaseAtk4) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef4);
        float atk5 = Hero.GetHeroAttrib((int)FightAttribute.Hero_BaseAtk5) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef5);

        // Clamping each channel before the sum is what keeps one over-defended channel from
        // cancelling out another.
        atk1 = GetDamageValue(atk1);
        atk2 = GetDamageValue(atk2);
        atk3 = GetDamageValue(atk3);
        atk4 = GetDamageValue(atk4);
        atk5 = GetDamageValue(atk5);

        // Unity's integer Random.Range(0, 3) excludes 3, so the added spread is 0 to 2. The same
        // spread shows up in every damage formula in this class.
        float allHurt = atk1 + atk2 + atk3 + atk4 + atk5 + UnityEngine.Random.Range(0, 3);
        if (allHurt < 0) {
            allHurt = 0;
        }
        return allHurt;
    }
    #endregion


    #region 宠物对怪物
    /// <summary>
    /// The same five-channel formula with the pet's base attributes, looked up by pet.ID, as the
    /// attacker. It is used by the live pet attack, the pet counterattack and the idle-pet preview.
    /// </summary>
    public static float PetVsMonsterDamge(MonsterInfo mInfo, Pet pet) {
        float atk1 = PetData.GetBaseAttrib(pet.ID, (int)FightAttribute.Hero_BaseAtk1) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef1);
        float atk2 = PetData.GetBaseAttrib(pet.ID, (int)FightAttribute.Hero_BaseAtk2) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef2);
        float atk3 = PetData.GetBaseAttrib(pet.ID, (int)FightAttribute.Hero_BaseAtk3) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef3);
        float atk4 = PetData.GetBaseAttrib(pet.ID, (int)FightAttribute.Hero_BaseAtk4) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef4);
        float atk5 = PetData.GetBaseAttrib(pet.ID, (int)FightAttribute.Hero_BaseAtk5) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef5);

        atk1 = GetDamageValue(atk1);
        atk2 = GetDamageValue(atk2);
        atk3 = GetDamageValue(atk3);
        atk4 = GetDamageValue(atk4);
        atk5 = GetDamageValue(atk5);

        float allHurt = atk1 + atk2 + atk3 + atk4 + atk5 + UnityEngine.Random.Range(0, 3);
        if (allHurt < 0) {
            allHurt = 0;
        }
        return allHurt;
    }

    /// <summary>
    /// Overload of the Pet version that takes the pet ID directly. The arithmetic is the same.
    /// </summary>
    public static float PetVsMonsterDamge(MonsterInfo mInfo, int petID) {
        float atk1 = PetData.GetBaseAttrib(petID, (int)FightAttribute.Hero_BaseAtk1) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef1);
        float atk2 = PetData.GetBaseAttrib(petID, (int)FightAttribute.Hero_BaseAtk2) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef2);
        float atk3 = PetData.GetBaseAttrib(petID, (int)FightAttribute.Hero_BaseAtk3) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef3);
        float atk4 = PetData.GetBaseAttrib(petID, (int)FightAttribute.Hero_BaseAtk4) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef4);
        float atk5 = PetData.GetBaseAttrib(petID, (int)FightAttribute.Hero_BaseAtk5) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef5);

        atk1 = GetDamageValue(atk1);
        atk2 = GetDamageValue(atk2);
        atk3 = GetDamageValue(atk3);
        atk4 = GetDamageValue(atk4);
        atk5 = GetDamageValue(atk5);

        float allHurt = atk1 + atk2 + atk3 + atk4 + atk5 + UnityEngine.Random.Range(0, 3);
        if (allHurt < 0) {
            allHurt = 0;
        }
        return allHurt;
    }
    #endregion

    #region 功能性建筑对怪物
    /// <summary>
    /// The five-channel formula with a function building as the attacker. Its attributes come from
    /// BuildGenerate under the Hero_ attack keys.
    /// </summary>
    public static float FunctionBuildVsMonsterDamge(FunctionBuild FBuild, MonsterInfo mInfo) {
        float atk1 = BuildGenerate.GetBuildAttrib(FBuild, (int)FightAttribute.Hero_BaseAtk1) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef1);
        float atk2 = BuildGenerate.GetBuildAttrib(FBuild, (int)FightAttribute.Hero_BaseAtk2) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef2);
        float atk3 = BuildGenerate.GetBuildAttrib(FBuild, (int)FightAttribute.Hero_BaseAtk3) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef3);
        float atk4 = BuildGenerate.GetBuildAttrib(FBuild, (int)FightAttribute.Hero_BaseAtk4) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef4);
        float atk5 = BuildGenerate.GetBuildAttrib(FBuild, (int)FightAttribute.Hero_BaseAtk5) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef5);
        atk1 = GetDamageValue(atk1);
        atk2 = GetDamageValue(atk2);
        atk3 = GetDamageValue(atk3);
        atk4 = GetDamageValue(atk4);
        atk5 = GetDamageValue(atk5);
        float allHurt = atk1 + atk2 + atk3 + atk4 + atk5 + UnityEngine.Random.Range(0, 3);
        if (allHurt < 0) {
            allHurt = 0;
        }
        return allHurt;
    }
    #endregion

    #region 怪物对英雄
    /// <summary>
    /// Monster damage to the hero: the monster's five attack channels minus the hero's matching
    /// defences, each floored at zero, then summed, plus 0 to 2. MonsterVsHero calls it for the
    /// main hit, and MonsterStrikeBackHero calls it again for a fresh counter roll.
    /// </summary>
    public static float MonsterVsHeroDamge(MonsterInfo mInfo) {
        float atk1 = Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk1) - Hero.GetHeroAttrib((int)FightAttribute.Hero_BaseDef1);
        float atk2 = Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk2) - Hero.GetHeroAttrib((int)FightAttribute.Hero_BaseDef2);
        float atk3 = Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk3) - Hero.GetHeroAttrib((int)FightAttribute.Hero_BaseDef3);
        float atk4 = Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk4) - Hero.GetHeroAttrib((int)FightAttribute.Hero_BaseDef4);
        float atk5 = Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk5) - Hero.GetHeroAttrib((int)FightAttribute.Hero_BaseDef5);

        atk1 = GetDamageValue(atk1);
        atk2 = GetDamageValue(atk2);
        atk3 = GetDamageValue(atk3);
        atk4 = GetDamageValue(atk4);
        atk5 = GetDamageValue(atk5);

        float allHurt = atk1 + atk2 + atk3 + atk4 + atk5 +UnityEngine.Random.Range(0,3);
        if (allHurt < 0) {
            allHurt = 0;
        }
        return allHurt;
    }
    #endregion

    #region 怪物对宠物
    /// <summary>
    /// Monster damage to a pet, defended by the pet's base defences by ID. MonsterVsPet,
    /// MonsterStrikeBackPet and the idle-pet preview use it.
    /// </summary>
    public static float MonsterVsPetDamge(MonsterInfo mInfo, Pet pet) {
        int petID = pet.ID;
        float atk1 = Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk1) - PetData.GetBaseAttrib(petID, (int)FightAttribute.Hero_BaseDef1);
        float atk2 = Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk2) - PetData.GetBaseAttrib(petID, (int)FightAttribute.Hero_BaseDef2);
        float atk3 = Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk3) - PetData.GetBaseAttrib(petID, (int)FightAttribute.Hero_BaseDef3);
        float atk4 = Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk4) - PetData.GetBaseAttrib(petID, (int)FightAttribute.Hero_BaseDef4);
        float atk5 = Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk5) - PetData.GetBaseAttrib(petID, (int)FightAttribute.Hero_BaseDef5);

        atk1 = GetDamageValue(atk1);
        atk2 = GetDamageValue(atk2);
        atk3 = GetDamageValue(atk3);
        atk4 = GetDamageValue(atk4);
        atk5 = GetDamageValue(atk5);

        float allHurt = atk1 + atk2 + atk3 + atk4 + atk5 + UnityEngine.Random.Range(0, 3);
        if (allHurt < 0) {
            allHurt = 0;
        }
        return allHurt;
    }
    /// <summary>
    /// ID-only overload of MonsterVsPetDamge with the same arithmetic.
    /// </summary>
    public static float MonsterVsPetDamge(MonsterInfo mInfo, int PetID) {
        float atk1 = Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk1) - PetData.GetBaseAttrib(PetID, (int)FightAttribute.Hero_BaseDef1);
        float atk2 = Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk2) - PetData.GetBaseAttrib(PetID, (int)FightAttribute.Hero_BaseDef2);
        float atk3 = Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk3) - PetData.GetBaseAttrib(PetID, (int)FightAttribute.Hero_BaseDef3);
        float atk4 = Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk4) - PetData.GetBaseAttrib(PetID, (int)FightAttribute.Hero_BaseDef4);
        float atk5 = Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk5) - PetData.GetBaseAttrib(PetID, (int)FightAttribute.Hero_BaseDef5);

        atk1 = GetDamageValue(atk1);
        atk2 = GetDamageValue(atk2);
        atk3 = GetDamageValue(atk3);
        atk4 = GetDamageValue(atk4);
        atk5 = GetDamageValue(atk5);

        float allHurt = atk1 + atk2 + atk3 + atk4 + atk5 + UnityEngine.Random.Range(0, 3);
        if (allHurt < 0) {
            allHurt = 0;
        }
        return allHurt;
    }
    #endregion

    #region 怪物对防守性建筑物
/// <summary>
/// 计算怪物对防守性建筑物的伤害
/// </summary>
/// <param name="mInfo"></param>
/// <param name="DefendBuild"></param>
/// <returns></returns>
    public static float MonsterVsDefendBuild(MonsterInfo mInfo, int DefendBuild) {
        // The defending building's defences are read through DefendBuildModule by building ID
        // under the Hero_ defence keys, then go through the same per-channel floor and sum.
        float atk1 = Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk1) - DefendBuildModule.GetDefendBuildAttrib(DefendBuild, (int)FightAttribute.Hero_BaseDef1);
        float atk2 = Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk2) - DefendBuildModule.GetDefendBuildAttrib(DefendBuild, (int)FightAttribute.Hero_BaseDef2);
        float atk3 = Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk3) - DefendBuildModule.GetDefendBuildAttrib(DefendBuild, (int)FightAttribute.Hero_BaseDef3);
        float atk4 = Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk4) - DefendBuildModule.GetDefendBuildAttrib(DefendBuild, (int)FightAttribute.Hero_BaseDef4);
        float atk5 = Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk5) - DefendBuildModule.GetDefendBuildAttrib(DefendBuild, (int)FightAttribute.Hero_BaseDef5);

        atk1 = GetDamageValue(atk1);
        atk2 = GetDamageValue(atk2);
        atk3 = GetDamageValue(atk3);
        atk4 = GetDamageValue(atk4);
        atk5 = GetDamageValue(atk5);

        float allHurt = atk1 + atk2 + atk3 + atk4 + atk5 + UnityEngine.Random.Range(0, 3);
        if (allHurt < 0) {
            allHurt = 0;
        }
        return allHurt;
    }
    #endregion

    #region 防守性建筑物对怪物
/// <summary>
/// 计算防守性建筑对怪物的伤害
/// </summary>
/// <param name="mInfo"></param>
/// <param name="DefendBuild"></param>
/// <returns></returns>
    public static float DefendBuildVsMonster(MonsterInfo mInfo, int DefendBuild) {
        // The defending building as attacker: its five attack channels, by ID, against the
        // monster's defences.
        float atk1 = DefendBuildModule.GetDefendBuildAttrib(DefendBuild, (int)FightAttribute.Hero_BaseAtk1) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef1);
        float atk2 = DefendBuildModule.GetDefendBuildAttrib(DefendBuild, (int)FightAttribute.Hero_BaseAtk2) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef2);
        float atk3 = DefendBuildModule.GetDefendBuildAttrib(DefendBuild, (int)FightAttribute.Hero_BaseAtk3) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef3);
        float atk4 = DefendBuildModule.GetDefendBuildAttrib(DefendBuild, (int)FightAttribute.Hero_BaseAtk4) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef4);
        float atk5 = DefendBuildModule.GetDefendBuildAttrib(DefendBuild, (int)FightAttribute.Hero_BaseAtk5) - Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseDef5);
        atk1 = GetDamageValue(atk1);
        atk2 = GetDamageValue(atk2);
        atk3 = GetDamageValue(atk3);
        atk4 = GetDamageValue(atk4);
        atk5 = GetDamageValue(atk5);
        float allHurt = atk1 + atk2 + atk3 + atk4 + atk5 + UnityEngine.Random.Range(0, 3);
        if (allHurt < 0) {
            allHurt = 0;
        }
        return allHurt;
    }
    #endregion

    #region 角色 - 突发事件
    /// <summary>
    /// 根据突发事件ID 获取对应英雄不同属性的加成
    /// </summary>
    /// <param name="EventID"></param>
    /// <returns></returns>
    public static float HeroOtherEventDamage(int EventID) {
        //事件 1：贸易事件 , 2：探索事件 , 3：逃跑事件 , 4：任务事件
        CSV.instance_event_def MonsterInfo = CSV.instance_event_def.Get(EventID);
        // The definition row's event_type chooses which hero effect attribute is returned. Types
        // 2, 3 and 4 map to the explore, escape and mission effects.
        if (MonsterInfo.event_type == 2) {
            return Hero.GetHeroAttrib((int)FightAttribute.Hero_Explore_Effect);
        }
        else if (MonsterInfo.event_type == 3) {
            return Hero.GetHeroAttrib((int)FightAttribute.Hero_Escape_Effect);
        }
        else if (MonsterInfo.event_type == 4) {
            return Hero.GetHeroAttrib((int)FightAttribute.Hero_Mission_Effect);
        }
        // Any other event type, including the trade type 1, gives 0.
        return 0;
    }
    #endregion

    #region 预测攻击
    /// <summary>
    /// 预测怪物打防御性建筑
    /// 
    /// </summary>
    /// <param name="mInfo"></param>
    /// <param name="defendBuild"></param>
    /// <returns></returns>
    public static string MonsterVsDefendBuildAtt(MonsterInfo mInfo, DefenseBuild defendBuild) {
        // The preview methods below do a single hit and crit roll with no counterattack or
        // follow-up. Each returns a three-field "hit|crit|damage" string with the damage cut to
        // int, and a miss reports False, False and 0.
        bool hit=false;
        float hurt=0;
        bool crit = false;
        // The defending building's shield and toughness are looked up by defendBuild.ID. The
        // damage comes from MonsterVsDefendBuild.
        if (IsAccuracy(Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_AccuracyRand), DefendBuildModule.GetDefendBuildAttrib(defendBuild.ID, (int)FightAttribute.Hero_ShieldRand))) {
            hit = true;//判定命中
            float _hurt = MonsterVsDefendBuild(mInfo, defendBuild.ID);
            hurt = _hurt;
            if (IsCrit(Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_CritRand), DefendBuildModule.GetDefendBuildAttrib(defendBuild.ID, (int)FightAttribute.Hero_ToughnessRand))) {
                crit = true;
                hurt = hurt * Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_CritNum) / 100f;//判定暴击
            }
        }
        return string.Format("是否命中={0}|是否暴击={1}|攻击伤害={2}",hit,crit,(int)hurt);
    }

    /// <summary>
    /// 预测怪物打功能性建筑物 
    /// 
    /// </summary>
    /// <param name="mInfo"></param>
    /// <param name="Build"></param>
    /// <returns></returns>
    public static string MonsterVsFunctionBuildAtt(MonsterInfo mInfo, FunctionBuild Build) {
        bool hit = false;
        float hurt = 0;
        bool crit = false;
        // With the shield at 0, IsAccuracy's threshold becomes 10000, so the roll always hits
        // whenever the monster's accuracy is positive.
        if (IsAccuracy(Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_AccuracyRand), (float)0)) {
            hit = true;//判定命中
            // Against a function building no defence is subtracted: the damage is the raw sum of
            // the monster's five attack channels plus 0 to 2. The crit below also uses a toughness
            // of 0.
            float _hurt = (Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk1) + Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk2) + Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk3) + Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk4) + Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_BaseAtk5) + UnityEngine.Random.Range(0, 3));
            hurt = _hurt;
            if (IsCrit(Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_CritRand), 0)) {
                crit = true;
                hurt = hurt * Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_CritNum) / 100f;//判定暴击
            }
        }
        return string.Format("是否命中={0}|是否暴击={1}|攻击伤害={2}", hit, crit, (int)hurt);
    }

    /// <summary>
    /// 预测怪物对待命宠物的攻击
    /// </summary>
    /// <param name="mInfo"></param>
    /// <param name="pet"></param>
    /// <returns></returns>
    public static string MonsterVsHomePetAtt(MonsterInfo mInfo, Pet pet) {
        bool hit = false;
        float hurt = 0;
        bool crit = false;
        // The idle pet defends with its base shield and toughness from pet.ID, and the damage
        // comes from the Pet overload of MonsterVsPetDamge.
        if (IsAccuracy(Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_AccuracyRand), PetData.GetBaseAttrib(pet.ID, (int)FightAttribute.Hero_ShieldRand))) {
            hit = true;//判定命中 
            float _hurt = MonsterVsPetDamge(mInfo, pet);
            hurt = _hurt;
            if (IsCrit(Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_CritRand), PetData.GetBaseAttrib(pet.ID, (int)FightAttribute.Hero_ToughnessRand))) {
                crit = true;
                hurt = hurt * Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_CritNum) / 100f;//判定暴击
            }
        }
        return string.Format("是否命中={0}|是否暴击={1}|攻击伤害={2}", hit, crit, (int)hurt);
    }

    /// <summary>
    /// 预测防御性建筑对怪物攻击
    /// </summary>
    /// <param name="mInfo"></param>
    /// <param name="defendBuild"></param>
    /// <returns></returns>
    public static string DefendBuildVsMonsterAtt(MonsterInfo mInfo, DefenseBuild defendBuild) {
        bool hit = false;
        float hurt = 0;
        bool crit = false;
        // The defending building attacks with its own accuracy, crit chance and crit multiplier,
        // and the damage comes from DefendBuildVsMonster.
        if (IsAccuracy(DefendBuildModule.GetDefendBuildAttrib(defendBuild.ID, (int)FightAttribute.Hero_AccuracyRand), Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_ShieldRand))) {
            hit = true;//判定命中
            float _hurt = DefendBuildVsMonster(mInfo, defendBuild.ID);
            hurt = _hurt;
            if (IsCrit(DefendBuildModule.GetDefendBuildAttrib(defendBuild.ID, (int)FightAttribute.Hero_CritRand), Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_ToughnessRand))) {
                crit = true;
                hurt = hurt * DefendBuildModule.GetDefendBuildAttrib(defendBuild.ID, (int)FightAttribute.Hero_CritNum) / 100f;//判定暴击
            }
        }
        return string.Format("是否命中={0}|是否暴击={1}|攻击伤害={2}", hit, crit, (int)hurt);
    }

    /// <summary>
    /// 预测功能性建筑对怪物攻击
    /// </summary>
    /// <param name="FBuild"></param>
    /// <param name="mInfo"></param>
    /// <returns></returns>
    public static string FunctionBuildVsMonsterAtt(FunctionBuild FBuild, MonsterInfo mInfo) {
        bool hit = false;
        float hurt = 0;
        bool crit = false;
        // The function building's accuracy, crit chance and crit multiplier come from
        // BuildGenerate, and the damage comes from FunctionBuildVsMonsterDamge.
        if (IsAccuracy(BuildGenerate.GetBuildAttrib(FBuild, (int)FightAttribute.Hero_AccuracyRand), Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_ShieldRand))) {
            hit = true;//判定命中
            float _hurt = FunctionBuildVsMonsterDamge(FBuild, mInfo);
            hurt = _hurt;
            if (IsCrit(BuildGenerate.GetBuildAttrib(FBuild, (int)FightAttribute.Hero_CritRand), Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_ToughnessRand))) {
                crit = true;
                hurt = hurt * BuildGenerate.GetBuildAttrib(FBuild, (int)FightAttribute.Hero_CritNum) / 100f;//判定暴击
            }
        }
        return string.Format("是否命中={0}|是否暴击={1}|攻击伤害={2}", hit, crit, (int)hurt);
    }


    /// <summary>
    /// 预测待命宠物对怪物攻击
    /// </summary>
    /// <param name="mInfo"></param>
    /// <param name="pet"></param>
    /// <returns></returns>
    public static string HomePetVsMonsterAtt(MonsterInfo mInfo, Pet pet) {
        bool hit = false;
        float hurt = 0;
        bool crit = false;
        // The idle pet's attack uses the same base attributes and damage formula as a live pet
        // attack, but it stops after the crit roll.
        if (IsAccuracy(PetData.GetBaseAttrib(pet.ID, (int)FightAttribute.Hero_AccuracyRand), Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_ShieldRand))) {
            hit = true;//判定命中
            float _hurt = PetVsMonsterDamge(mInfo, pet);
            hurt = _hurt;
            if (IsCrit(PetData.GetBaseAttrib(pet.ID, (int)FightAttribute.Hero_CritRand), Monster.GetMonsterAttrib(mInfo, (int)FightAttribute.Monster_ToughnessRand))) {
                crit = true;
                hurt = hurt * PetData.GetBaseAttrib(pet.ID, (int)FightAttribute.Hero_CritNum) / 100f;//判定暴击
            }
        }
        return string.Format("是否命中={0}|是否暴击={1}|攻击伤害={2}", hit, crit, (int)hurt);
    }
    #endregion
    #endregion 
}
