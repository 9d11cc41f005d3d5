/*
 * Runs one small exploration event against a single monster model and shows its log, equipment
 * state, buttons and rewards. Init reads the event row and player data, sets the visuals and calls
 * StartFight. Event type 5 finishes at once through PickingUp and FightWin. Other types loop Fight
 * → Action_Att_CallBack → WaitAction_Att_CallBack → Fight, each pass applying one attack, until
 * the monster dies, the hero dies or the event's tool breaks. Minfo, FightUnit/DefendUnit, IsFight
 * and FightTimes/MaxTimes are shared by these steps, and SetBtn and SetEquipInfo redraw the panel
 * from them. A repeat run restarts StartFight through WaitContinue while FightTimes and the model
 * stock last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OtherEventPanel : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so Me returns the panel that woke most recently, and null before any has
    /// woken.
    /// </summary>
    private static OtherEventPanel ms_me;//静态实例，唯一访问口
    public static OtherEventPanel Me
    {
        get
        {
            return ms_me;
        }
    }
    /// <summary>
    /// Attacker codes for the current round (1 = hero, 3 = monster). SetFightOrget fills it and
    /// Fight removes the front entry on each call.
    /// </summary>
    List<int> FightOrder = new List<int>();
    MonsterInfo Minfo;
    HeroInfo hero;
    GameProperty GProperty;
    ScrollRect FightDescScroll;
    ExplorationSchedule ThisExplorationSchedule;
    Transform MonsterTrans;
    Transform EquipInfo;
    Transform RewardTrans;
    Text FightDesc;
    Text TitleText;
    /// <summary>
    /// Set by Init. Most methods look up instance_event_def again from this ID, so Init must run
    /// before the fight methods.
    /// </summary>
    int NowEventID = 0;
    int RoundNum = 0;
    /// <summary>
    /// Fight sets this pair together: hero attacking gives FightUnit 1 and DefendUnit 3, otherwise
    /// the reverse. The attack callback then reads both.
    /// </summary>
    int FightUnit;//本地位置
    int DefendUnit;//防守方
    /// <summary>
    /// True from StartFight until a win with no repeats left, a failure or an interrupt. SetBtn
    /// picks the visible buttons from it, and OnClickRet will not close the panel while it is true.
    /// </summary>
    bool IsFight;

    Button Guide_15;
    Text SpecialNeedsText;
    List<string> DropInfoList;
    /// <summary>
    /// FightTimes counts the fights still to run in the current run, and MaxTimes is the run's
    /// total, shown in the progress label. Both start at 1. AutomaticBattleCallBack sets both to
    /// the chosen count.
    /// </summary>
    int FightTimes = 1;
    int MaxTimes = 1;
    /// <summary>
    /// Caches the child objects that every other method uses, and wires the Guide_15 button.
    /// </summary>
    void Awake()
    {
        ms_me = this;
        FightDesc = transform.Find("Scroll View/Viewport/Content/Text").GetComponent<Text>();
        FightDescScroll = transform.Find("Scroll View").GetComponent<ScrollRect>();
        SpecialNeedsText = transform.Find("SpecialNeeds").GetComponent<Text>();

        MonsterTrans = transform.Find("OtherEventScene/Monster");
        TitleText = transform.Find("Title").GetComponent<Text>();
        EquipInfo = transform.Find("EquipInfo");
        RewardTrans = transform.Find("Reward");

        Guide_15 = transform.Find("Guide_15").GetComponent<Button>();
        // Does the work that FightWin and InitReward skip while GuidePanel is open on guide 12 or
        // 19: kills the model, passes the event, refreshes the equipment text and grants
        // DropInfoList. InitReward must have filled that list first.
        Guide_15.onClick.AddListener(() =>
        {
            if (ListenMouseClick.Me.GetButtonIsCanClick())
            {
                Monster.KillMonster(Minfo.ID, Minfo.ModleIndex);
                ScenePassModule.EventPass(NowEventID);
                SetEquipInfo();
                DropModule.AddDropProp(DropInfoList);
            }
        });
    }


    /// <summary>
    /// Caches the hero, properties and exploration schedule from PlayerData, then sets the
    /// background, event image, title and monster picture. Clears the log and starts the first
    /// fight.
    /// </summary>
    public void Init(int EventID, MonsterInfo mInfo)
    {
        AudioPanel.Me.SetEventBGAudio("Collect");
        CSV.instance_event_def def = CSV.instance_event_def.Get(EventID);
        NowEventID = EventID;
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        hero = PlayerData.Me.GetHero();
        GProperty = PlayerData.Me.GetGProperty();

        transform.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetEventBG(CSV.instance_event_def.Get(NowEventID).event_type);

        // For type 5 the image keeps its prefab sprite. Only its position is set below.
        if (def.event_type != 5)
        {
            transform.Find("OtherEventScene/Monster/Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("Event_" + def.event_type);
            transform.Find("OtherEventScene/Monster/Image").GetComponent<Image>().SetNativeSize();
        }
        
        if (def.event_type == 2)
        {
            transform.Find("OtherEventScene/Monster/Image").localPosition = new Vector3(114, 0, 0);
        }
        else
        {
            transform.Find("OtherEventScene/Monster/Image").localPosition = new Vector3(104, 0, 0);
        }
        RewardTrans.gameObject.SetActive(false);
        TitleText.text = DescFormat.GetDesc(CSV.instance_event_def.Get(NowEventID).event_type_desc);
        // StartFight sets this sprite again from the Minfo it creates.
        MonsterTrans.GetComponent<Image>().sprite = LoadSprite.GetUnitPicture("" + CSV.monster_def.Get(mInfo.ID).res_id);
        MonsterTrans.GetComponent<Image>().SetNativeSize();
        FightDesc.text = "";
        StartFight(mInfo.ID, mInfo.ModleIndex);
    }

    //获取引导定位坐标
    public Vector3 GetGuidePosition(int GuideID)
    {
        // Picks the child a guide step should point at. Guide 19 only resolves while the reward
        // panel is showing.
        Transform Target=null;
        if (GuideID == 12)//捡垃圾引导处理
        {
            Target = transform.Find("Fight");
        }
        else if (GuideID == 13 || GuideID == 20 || GuideID == 46 || GuideID == 48)
        {
            Target = transform.Find("Ret");
        }
        else if (GuideID == 19 && RewardTrans.gameObject.activeSelf)
        {
            Target = Guide_15.transform;
        }

        if (Target != null && Target.gameObject.activeSelf)
        {
            return Target.position;
        }

        // A fixed far-off point is returned when the guide ID has no target or the target is
        // hidden.
        return new Vector3(-20000, -1000);
    }



    /// <summary>
    /// Builds a fresh Minfo for the model, sets IsFight and redraws the buttons and equipment
    /// before choosing a path. Fight and PickingUp are started by name through Invoke, so renaming
    /// either breaks these calls.
    /// </summary>
    void StartFight(int MonsterID, int ModleIndex)
    {
        RewardTrans.gameObject.SetActive(false);
        Minfo = Monster.CreateMonster(MonsterID, ModleIndex, false);
        MonsterTrans.GetComponent<Image>().sprite = LoadSprite.GetUnitPicture("" + CSV.monster_def.Get(Minfo.ID).res_id);
        MonsterTrans.GetComponent<Image>().SetNativeSize();

        //直接完成类型小事件

        if (CSV.instance_event_def.Get(NowEventID).event_type == 5)
        {
            IsFight = true;
            SetBtn();
            SetEquipInfo();

            if (MaxTimes > 1)
            {
                // During a repeat run each type-5 pickup is delayed 0.5 s. A single run completes
                // at once.
                Invoke("PickingUp", 0.5f);
            }
            else
            {
                PickingUp();
            }
        }
        else
        {
            //战斗流程

            IsFight = true;
            SetBtn();
            SetEquipInfo();

            // Builds the first round's order. The log is cleared and the first attack starts 1 s
            // later.
            SetFightOrget();

            FightDesc.text = "";
            Invoke("Fight", 1.0f);
        }
    }






    /// <summary>
    /// Called every frame from Update. The Guide_15 button is visible exactly while GuidePanel is
    /// open.
    /// </summary>
    void ShowGuide()
    {
        if (LoadPanel.PanelIsActive("GuidePanel"))
        {
            Guide_15.gameObject.SetActive(true);
        }
        else
        {
            Guide_15.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the hero's slot for the event's tool: type 2 → slot 4, 3 → 5, 4 → 6, any other type
    /// → slot 0. Callers treat ID 0 as a missing or broken tool only when the type is not 5.
    /// </summary>
    PropInfo GetEquipInfo()
    {
        CSV.instance_event_def def = CSV.instance_event_def.Get(NowEventID);
        int Pos = 0;
        if (def.event_type == 2)//魔法边境
        {
            Pos = 4;
        }
        else if (def.event_type == 3)//机械针
        {
            Pos = 5;
        }
        else if (def.event_type == 4)//激光针
        {
            Pos = 6;
        }


        return hero.EquipArray[Pos];
    }

    /// <summary>
    /// Only monster 20001 has a special need: equipment 10001 in slot 2. Durability shows as
    /// Durable divided by PropModule.GetEquipAbrasion. For example, 45 / 60 = 0.75 → "75.0%".
    /// Without the item a fixed label is shown, and any other monster clears the text.
    /// </summary>
    void SetSpecialNeedsText()
    {

        if (Minfo.ID == 20001)//匪杏村民
        {
            CSV.equipment_def def = CSV.equipment_def.Get(10001); ;
            SpecialNeedsText.text = DescFormat.GetWorldStockDesc(657) + DescFormat.GetDesc(def.equip_name);
            if (hero.EquipArray[2] != null && hero.EquipArray[2].ID == def.id)
            {
                float dur = hero.EquipArray[2].Durable * 1.0f / PropModule.GetEquipAbrasion(def.id);
                SpecialNeedsText.text = SpecialNeedsText.text + DescFormat.GetWorldStockDesc(49) + (dur * 100).ToString("F1") + "%" + DescFormat.GetWorldStockDesc(50);
            }
            else
            {
                SpecialNeedsText.text = SpecialNeedsText.text + DescFormat.GetWorldStockDesc(49) + DescFormat.GetWorldStockDesc(658) + DescFormat.GetWorldStockDesc(50);
            }
        }
        else
        {
            SpecialNeedsText.text = "";
        }
    }

    void SetEquipInfo()
    {
        //显示本次事件装备信息

        CSV.instance_event_def def = CSV.instance_event_def.Get(NowEventID);
        EquipInfo.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(591);
        if (def.event_type == 5)//直接完成类型小事件
        {
            EquipInfo.Find("1").GetComponent<Text>().text = "";
            EquipInfo.Find("2").GetComponent<Text>().text = "";
            // The race data is keyed by the monster ID as a string, then by model index.
            // Num/MaxNum is the model's remaining stock.
            RaceModelInfo modle = PlayerData.Me.GetRaceDic()["" + Minfo.ID].RaceModelList[Minfo.ModleIndex];
            string str = DescFormat.GetWorldStockDesc(146) + DescFormat.GetWorldStockDesc(45) + modle.Num + "/" + modle.MaxNum;
            EquipInfo.Find("3").GetComponent<Text>().text = str;

        }
        else
        {
            EquipInfo.Find("3").GetComponent<Text>().text = "";
            int Pos = 0;
            if (def.event_type == 2)//魔法边境
            {
                Pos = 4;
            }
            else if (def.event_type == 3)//机械针
            {
                Pos = 5;
            }
            else if (def.event_type == 4)//激光针
            {
                Pos = 6;
            }


            string str1 = "";

            if (hero.EquipArray[Pos] != null && hero.EquipArray[Pos].ID != 0)
            {
                CSV.equipment_def edef = CSV.equipment_def.Get(hero.EquipArray[Pos].ID);
                str1 = DescFormat.GetDesc(edef.equip_name);
                int Abrasion = PropModule.GetEquipAbrasion(edef.id);
                // Tools with a positive increase_abrasion show their raw Durable. Tools that do
                // not wear show a fixed label instead.
                if (edef.increase_abrasion > 0)
                {
                    str1 = str1 + DescFormat.GetWorldStockDesc(49) + hero.EquipArray[Pos].Durable + DescFormat.GetWorldStockDesc(50);
                }
                else
                {
                    str1 = str1 + DescFormat.GetWorldStockDesc(49) + DescFormat.GetWorldStockDesc(381) + DescFormat.GetWorldStockDesc(50);
                }
            }
            else
            {
                // An empty slot shows the slot's own label, taken from 56 + Pos. For example, slot
                // 5 (type 3) reads desc 61.
                str1 = DescFormat.GetWorldStockDesc(56 + Pos);
                str1 = str1 + DescFormat.GetWorldStockDesc(49) + DescFormat.GetWorldStockDesc(147) + DescFormat.GetWorldStockDesc(50);
            }

            EquipInfo.Find("1").GetComponent<Text>().text = str1;

            // Events with event_happen_type 2 show the model stock. The others show a one-fight
            // counter: 1/1 while fighting, 0/1 when idle.
            if (NowEventID > 0 && CSV.instance_event_def.Get(NowEventID).event_happen_type == 2)
            {
                RaceModelInfo modle = PlayerData.Me.GetRaceDic()["" + Minfo.ID].RaceModelList[Minfo.ModleIndex];
                string str2 = DescFormat.GetWorldStockDesc(146) + DescFormat.GetWorldStockDesc(45) + modle.Num + "/" + modle.MaxNum;
                EquipInfo.Find("2").GetComponent<Text>().text = str2;
            }
            else if (IsFight)//持续战斗状态
            {
                EquipInfo.Find("5").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(146) + DescFormat.GetWorldStockDesc(45) + "1/1";
            }
            else
            {
                EquipInfo.Find("5").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(146) + DescFormat.GetWorldStockDesc(45) + "0/1";
            }



        }

        SetSpecialNeedsText();
    }



    /// <summary>
    /// Runs after a monster attack. When the special item is equipped, a roll from Random.Range(1,
    /// 10000) gives 1..9999. A roll below Dexterity skips the wear and shows Hint. For example,
    /// Dexterity 2500 skips on 2499 of 9999 rolls.
    /// </summary>
    void SpecialNeedsWear()
    {
        if (Minfo.ID == 20001)//匪杏村民
        {
            if (hero.EquipArray[2] != null && hero.EquipArray[2].ID == 10001)
            {
                bool isSpecialdex = true;

                int random = Random.Range(1, 10000);
                if (random < GProperty.functionAccess.Dexterity)
                {
                    isSpecialdex = false;
                    EquipInfo.Find("Hint").gameObject.SetActive(true);
                }

                if (isSpecialdex)
                {
                    CSV.equipment_def def = CSV.equipment_def.Get(10001);
                    // Each worn hit removes increase_abrasion. At 0 or below the ID is zeroed, so
                    // the slot counts as empty while the object stays in the array.
                    hero.EquipArray[2].Durable -= (int)def.increase_abrasion;
                    if (hero.EquipArray[2].Durable <= 0)
                    {
                        hero.EquipArray[2].ID = 0;
                    }
                }
            }


        }
    }



    /// <summary>
    /// Runs after a hero attack and wears the event's tool with the same Dexterity roll as
    /// SpecialNeedsWear. It always redraws the equipment text afterwards.
    /// </summary>
    void EquipWear()
    {
        bool isDex = true;

        int random = Random.Range(1, 10000);
        if (random < GProperty.functionAccess.Dexterity)
        {
            isDex = false;
            EquipInfo.Find("Hint").gameObject.SetActive(true);
        }

        if (isDex)
        {
            CSV.instance_event_def def = CSV.instance_event_def.Get(NowEventID);

            // Starting at -1 means event types other than 2–4 match no slot, and the Pos > 0 test
            // below skips the wear.
            int Pos = -1;
            if (def.event_type == 2)//魔法边境
            {
                Pos = 4;

            }
            else if (def.event_type == 3)//机械针
            {
                Pos = 5;


            }
            else if (def.event_type == 4)//激光针
            {
                Pos = 6;


            }


            if (Pos > 0 && hero.EquipArray[Pos] != null && hero.EquipArray[Pos].ID != 0)
            {
                CSV.equipment_def edef = CSV.equipment_def.Get(hero.EquipArray[Pos].ID);
                hero.EquipArray[Pos].Durable -= (int)edef.increase_abrasion;
                if (hero.EquipArray[Pos].Durable <= 0)
                {
                    hero.EquipArray[Pos].ID = 0;
                }
            }
        }

        SetEquipInfo();
    }


    /// <summary>
    /// Sets the button labels for the event type, then shows or hides each button from hero HP,
    /// IsFight and event_happen_type.
    /// </summary>
    void SetBtn()
    {
        //当前事件类型
        CSV.instance_event_def def = CSV.instance_event_def.Get(NowEventID);
        // Label IDs come from the event type. For example, type 3 reads 541 for Fight and 554 for
        // Finish.
        transform.Find("Fight/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(538 + def.event_type);
        transform.Find("Finish/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(553 + def.event_type - 2);
        transform.Find("FightState/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(150);
        transform.Find("Fail/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(106);
        transform.Find("AutomaticBattle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(152);

        //根据类型做出不同的描述

        if (def.event_type == 2)//魔法边境
        {

            transform.Find("FightState/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(159);
            transform.Find("AutomaticBattle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(155);
        }
        else if (def.event_type == 3)//机械针
        {

            transform.Find("FightState/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(160);
            transform.Find("AutomaticBattle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(156);

        }
        else if (def.event_type == 4)//激光针
        {

            transform.Find("FightState/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(161);
            transform.Find("AutomaticBattle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(157);

        }
        else if (def.event_type == 5)
        {
            transform.Find("FightState/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(162);
            transform.Find("AutomaticBattle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(158);
        }




        // FightTimes counts down as fights finish, so a run of 5 reads 5/5, 4/5 and so on.
        if (MaxTimes > 1)
        {
            transform.Find("FightState/Text").GetComponent<Text>().text = transform.Find("FightState/Text").GetComponent<Text>().text
                + DescFormat.GetWorldStockDesc(49) + FightTimes + "/" + MaxTimes + DescFormat.GetWorldStockDesc(50);
        }

        // A dead hero sees only Fail. A fighting hero sees Finish and FightState. An idle hero
        // sees Ret, and sees Fight and AutomaticBattle only when event_happen_type is 2.
        if (hero.Hp > 0)
        {
            transform.Find("Fail").gameObject.SetActive(false);
            if (IsFight)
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
                if (NowEventID > 0 && CSV.instance_event_def.Get(NowEventID).event_happen_type == 2)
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
        else
        {
            transform.Find("Ret").gameObject.SetActive(false);
            transform.Find("Fail").gameObject.SetActive(true);
            transform.Find("Finish").gameObject.SetActive(false);
            transform.Find("FightState").gameObject.SetActive(false);
            transform.Find("Fight").gameObject.SetActive(false);
        }

    }


    /// <summary>
    /// Starts a round. monster_ai_type 0 gives [1], so only the hero strikes. Any other value gives
    /// [1, 3], the hero first and then the monster.
    /// </summary>
    void SetFightOrget()
    {
        RoundNum++;
        FightOrder.Clear();
        CSV.monster_def monsterdef = CSV.monster_def.Get(Minfo.ID);
        if (monsterdef.monster_ai_type == 0)
        {
            FightOrder.Add(1);
        }
        else
        {
            FightOrder.Add(1);
            FightOrder.Add(3);
        }
    }



    /// <summary>
    /// Runs one attack. The log viewport grows by 100 while fighting, and FightWin and
    /// FightInterrupt restore it to 273.
    /// </summary>
    void Fight()
    {
        FightDescScroll.viewport.sizeDelta = new Vector2(FightDescScroll.viewport.sizeDelta.x, 273 + 100);
        StartCoroutine(UpdateFightDescScroll());

        // Each call consumes one entry, so after [1, 3] is used up the next call starts a new
        // round here.
        if (FightOrder.Count == 0)
        {
            SetFightOrget();
            SetEquipInfo();
        }

        // FightOrder only ever holds 1 or 3, so the else branch means the monster attacks.
        if (FightOrder[0] == 1)
        {
            FightUnit = 1;
            DefendUnit = 3;
        }
        else
        {
            FightUnit = 3;
            DefendUnit = 1;
        }

        FightOrder.RemoveAt(0);

        if (FightUnit == 1)
        {
            // The animation calls Action_Att_CallBack when it ends. That callback continues the
            // loop.
            MonsterTrans.GetComponent<HeroActionAnimation>().SetActionState(FightState.OtherEventHeroAtt, DefendUnit, Minfo.ID, Action_Att_CallBack, true);
        }
        else
        {
            MonsterTrans.GetComponent<HeroActionAnimation>().SetActionState(FightState.OtherEventMonsterAtt, DefendUnit, Minfo.ID, Action_Att_CallBack, true);
        }



    }


    /// <summary>
    /// Handles type 5: logs the hero line and the target line with no damage or wear, then goes
    /// straight to FightWin.
    /// </summary>
    void PickingUp()
    {
        string Str1 = EventActionDesc.GetActionDesc(1, Minfo.ID, NowEventID, 1);
        string Str2 = EventActionDesc.GetActionDesc(3, Minfo.ID, NowEventID, 1);

        // A leading newline is added only when the log already has text, so the log never starts
        // blank.
        if (FightDesc.text == "")
        {
            FightDesc.text = FightDesc.text + Str1 + "\n" + Str2;
        }
        else
        {
            FightDesc.text = FightDesc.text + "\n" + Str1 + "\n" + Str2;
        }

        FightWin();

    }



    /// <summary>
    /// Units 1 and 2 have no animation here and return null. Only unit 3 returns the component,
    /// which is the one Update asks for.
    /// </summary>
    HeroActionAnimation GetHeroActionAnimation(int ActionFightUnit)
    {
        if (ActionFightUnit == 1)//英雄
        {
            return null;
        }
        else if (ActionFightUnit == 2)
        {
            return null;
        }
        else
        {
            return MonsterTrans.GetComponent<HeroActionAnimation>();
        }
    }

    /// <summary>
    /// Returns the display name for a unit code. A pet with no definition, or an unknown code,
    /// gives an empty string.
    /// </summary>
    string GetFightName(int FightUnit)
    {
        if (FightUnit == 1)
        {
            return DescFormat.GetWorldStockDesc(16);
        }
        if (FightUnit == 2)
        {
            int PetID = PlayerData.Me.GetHero().pet.ID;
            if (CSV.pet_def.Get(PetID) != null)
            {
                return DescFormat.GetDesc(CSV.pet_def.Get(PetID).pet_name);
            }
        }
        else if (FightUnit == 3)
        {
            if (CSV.monster_def.Get(Minfo.ID) != null)
            {
                return DescFormat.GetDesc(CSV.monster_def.Get(Minfo.ID).monster_name);
            }
        }

        return "";
    }


    /// <summary>
    /// Applies damage as a negative change. A hit on the hero also adds outer injury: (Damage /
    /// OldHpLimit) / (para 3 / 100), truncated. For example, 50 / 1000 = 0.05, and 0.05 / (5 / 100)
    /// = 1.
    /// </summary>
    void ChangeUnitHp(int TargetUnit, int Damage)
    {


        if (TargetUnit == 1)//目标是人
        {
            Hero.ChangeHeroHp(-Damage);
            Hero.ChangeHeroOuterInjury((int)((Damage * 1.0f / hero.OldHpLimit) / (CSV.game_para.Get(3).para / 100.0f)));
        }
        else if (TargetUnit == 2)//目标是宠物
        {
            PetData.ChangePetHp(PlayerData.Me.GetHero().pet, -Damage);
            return;
        }
        else if (TargetUnit == 3)//目标是怪物
        {
            Monster.ChangeMonsterHp(Minfo, -Damage);
        }
    }

    /// <summary>
    /// Returns the ratio of current to max HP for the slider. The hero's max comes from
    /// GetHeroAttrib(1). No pet, or an unknown unit, gives 0.
    /// </summary>
    public float GetHpVaule(int TargetUnit)
    {
        float value = 0;
        if (TargetUnit == 1)//英雄HP
        {
            value = (float)(hero.Hp * 1.0f / Hero.GetHeroAttrib(1));
        }
        else if (TargetUnit == 2)
        {
            if (hero.pet.ID != 0)
            {
                value = hero.pet.Hp * 1.0f / hero.pet.MaxHp;
            }
        }
        else if (TargetUnit == 3)//Boss HP
        {
            value = Minfo.Hp * 1.0f / Minfo.MaxHp;
        }
        return value;
    }



    /// <summary>
    /// Runs when an attack animation ends. It logs the attacker line (mode 1) and the defender line
    /// (mode 2), rolls damage from FightRule, applies it, prints the HP status, then hands over to
    /// WaitAction_Att_CallBack.
    /// </summary>
    void Action_Att_CallBack()
    {

        int EventType = CSV.instance_event_def.Get(NowEventID).event_type;
        if (FightUnit == 1)
        {
            // Monster audio keyed by event type plays only on the hero's attacks.
            AudioPanel.Me.SetMonsterAudio("" + EventType);
        }

        string Str1 = EventActionDesc.GetActionDesc(FightUnit, Minfo.ID, NowEventID, 1);
        if (FightDesc.text == "")
        {
            FightDesc.text += Str1;
        }
        else
        {
            FightDesc.text = FightDesc.text + "\n" + Str1;
        }

        string Str2 = EventActionDesc.GetActionDesc(DefendUnit, Minfo.ID, NowEventID, 2);
        FightDesc.text = FightDesc.text + "\n" + Str2;



        int Damage;

        if (FightUnit == 1)
        {
            Damage = (int)FightRule.HeroOtherEventDamage(NowEventID);
        }
        else
        {
            // Only monster hits log a damage line, naming the defender.
            Damage = (int)FightRule.MonsterVsHeroDamge(Minfo);
            FightDesc.text = FightDesc.text + "\n" + string.Format(DescFormat.GetWorldStockDesc(6), GetFightName(DefendUnit), Damage);
        }

        ChangeUnitHp(DefendUnit, Damage);
        // The percentage always describes the monster, even when the hero was hit. Negative HP
        // shows as 0: Hp -5 of 200 → "0.00%", and Hp 50 → "25.00%".
        int DefendHP = Minfo.Hp;
        if (DefendHP < 0)
        {
            DefendHP = 0;
        }
        if (EventType == 3)
        {
            // The red color opened here is closed after the hero-HP text two lines below.
            FightDesc.text = FightDesc.text + "\n<color=#ab0e0e>" + string.Format(DescFormat.GetWorldStockDesc(557), (DefendHP * 1.0f / Minfo.MaxHp * 100).ToString("F2") + "%");
        }
        else
        {
            FightDesc.text = FightDesc.text + "\n<color=#ab0e0e>" + string.Format(DescFormat.GetWorldStockDesc(608), (DefendHP * 1.0f / Minfo.MaxHp * 100).ToString("F2") + "%");
        }
        FightDesc.text = FightDesc.text + "    " + string.Format(DescFormat.GetWorldStockDesc(14), PlayerData.Me.GetHero().Hp) + "</color>";


        StartCoroutine(UpdateFightDescScroll());

        StartCoroutine(WaitAction_Att_CallBack());
    }





    /// <summary>
    /// After 0.5 s it applies wear for the attacker's side, then checks outcomes in order. Monster
    /// death first, so a win beats a same-turn hero death. Then hero death. Then a broken tool for
    /// types other than 5. Otherwise the next attack starts.
    /// </summary>
    IEnumerator WaitAction_Att_CallBack()
    {
        yield return new WaitForSeconds(0.5f);

        if (FightUnit == 1)
        {
            EquipWear();
        }
        else
        {
            SpecialNeedsWear();
        }

        SetEquipInfo();

        CSV.instance_event_def Idef = CSV.instance_event_def.Get(NowEventID);
        PropInfo EquipProp = GetEquipInfo();

        if (Minfo.Hp <= 0)
        {
            FightWin();
        }
        else if (hero.Hp <= 0)
        {
            FightFail();
        }
        else if (Idef.event_type != 5 && EquipProp.ID == 0)
        {
            FightInterrupt();
        }
        else
        {
            Fight();
        }



    }


    /// <summary>
    /// Waits one frame, then scrolls to the bottom (0 on a ScrollRect) so the newest log line
    /// shows.
    /// </summary>
    IEnumerator UpdateFightDescScroll()
    {
        yield return null;
        FightDescScroll.verticalNormalizedPosition = 0;
    }

    /// <summary>
    /// Ends a fight whose tool broke. The reward panel opens with all five slots hidden and the
    /// empty text shown. No kill or drops happen. FightTimes 0 stops any repeat run.
    /// </summary>
    void FightInterrupt()
    {
        FightDesc.text = FightDesc.text + "\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(626) + "</color>";

        FightDescScroll.viewport.sizeDelta = new Vector2(FightDescScroll.viewport.sizeDelta.x, 273);
        StartCoroutine(UpdateFightDescScroll());

        RewardTrans.gameObject.SetActive(true);

        CSV.instance_event_def eventdef = CSV.instance_event_def.Get(NowEventID);

        RewardTrans.Find("Text").GetComponent<Text>().text = "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(151) + "</color>";

        for (int i = 0; i < 5; i++)
        {
            RewardTrans.Find("" + (i + 1)).gameObject.SetActive(false);
        }

        RewardTrans.Find("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(627);
        FightTimes = 0;

        IsFight = false;
        SetBtn();

    }


    /// <summary>
    /// Finishes a won fight or pickup: logs the result (mode 4), kills the model and passes the
    /// event when allowed, rolls rewards, then decides whether a repeat run continues.
    /// </summary>
    void FightWin()
    {
        CSV.instance_event_def eventdef = CSV.instance_event_def.Get(NowEventID);

        PropInfo EquipProp = GetEquipInfo();

        FightDesc.text = FightDesc.text + "\n<color=#ab0e0e>" + EventActionDesc.GetActionDesc(1, Minfo.ID, NowEventID, 4) + "</color>";

        if (eventdef.event_type != 5 && EquipProp.ID == 0)
        {
            FightDesc.text = FightDesc.text + "\n<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(626) + "</color>";
            // A broken tool sets 1 so the decrement below reaches 0 and the run stops.
            FightTimes = 1;
        }

        FightDescScroll.viewport.sizeDelta = new Vector2(FightDescScroll.viewport.sizeDelta.x, 273);
        StartCoroutine(UpdateFightDescScroll());

        //怪物死亡

        Minfo.Hp = 0;

        // Skipped only while GuidePanel is open on guide 12 or 19. The Guide_15 button then does
        // this work.
        if (!LoadPanel.PanelIsActive("GuidePanel") ||
            (ThisExplorationSchedule.GuideID != 12 && ThisExplorationSchedule.GuideID != 19))
        {
            if (NowEventID > 0 && CSV.instance_event_def.Get(NowEventID).event_happen_type == 2)
            {
                Monster.KillMonster(Minfo.ID, Minfo.ModleIndex);
                ScenePassModule.EventPass(NowEventID);
            }
        }

        //生成奖励掉落

        InitReward();

        SetEquipInfo();


        // A run of 3 leaves 2 after its first win, so WaitContinue starts another fight.
        FightTimes--;




        if (FightTimes > 0 && hero.Hp > 0)
        {
            StartCoroutine(WaitContinue());
        }
        else
        {
            IsFight = false;
            SetBtn();
        }



    }


    /// <summary>
    /// After 1 s, starts the next fight only if the model still has stock. Otherwise it ends the
    /// run.
    /// </summary>
    IEnumerator WaitContinue()
    {
        yield return new WaitForSeconds(1f);

        if (PlayerData.Me.GetRaceDic()["" + Minfo.ID].RaceModelList[Minfo.ModleIndex].Num > 0)
        {
            StartFight(Minfo.ID, Minfo.ModleIndex);
        }
        else
        {
            IsFight = false;
            SetBtn();
        }
    }


    /// <summary>
    /// Rolls drops from the event's drop_id and fills reward slots 1..Count, hiding the rest up to
    /// 5. Each entry is split on '|', and each of the first three parts on '='. For example,
    /// "x=2|y=1005|z=3" gives category 2, model 1005 and count 3.
    /// </summary>
    void InitReward()
    {
        RewardTrans.gameObject.SetActive(true);

        CSV.instance_event_def eventdef = CSV.instance_event_def.Get(NowEventID);
        RewardTrans.Find("Text").GetComponent<Text>().text = "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(151) + "</color>";
        DropInfoList = DropModule.AnalysisDrop(eventdef.drop_id);
        if (DropInfoList != null)
        {
            for (int i = 0; i < DropInfoList.Count; i++)
            {
                RewardTrans.Find("" + (i + 1)).gameObject.SetActive(true);
                string[] PropInfo = DropInfoList[i].Split('|');
                int CategoryID = int.Parse(PropInfo[0].Split('=')[1]);
                int ModleID = int.Parse(PropInfo[1].Split('=')[1]);
                int Num = int.Parse(PropInfo[2].Split('=')[1]);


                RewardTrans.Find("" + (i + 1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(CategoryID, ModleID);
                RewardTrans.Find("" + (i + 1) + "/Text").GetComponent<Text>().text = "" + Num;
            }
            for (int i = DropInfoList.Count; i < 5; i++)
            {
                RewardTrans.Find("" + (i + 1)).gameObject.SetActive(false);
            }
            // The same guide rule as in FightWin. During guide 12 or 19 the drops are granted by
            // the Guide_15 button.
            if (!LoadPanel.PanelIsActive("GuidePanel") ||
            (ThisExplorationSchedule.GuideID != 12 && ThisExplorationSchedule.GuideID != 19))
            {
                DropModule.AddDropProp(DropInfoList);
            }

            RewardTrans.Find("Null").GetComponent<Text>().text = "";
        }
        else
        {
            RewardTrans.Find("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(627);
        }

    }



    /// <summary>
    /// Logs the defeat (mode 5) and records the killer's ID and boss flag in DeadInfo. SetBtn then
    /// shows only Fail, because hero HP is at or below 0.
    /// </summary>
    void FightFail()
    {
        FightDesc.text = FightDesc.text + "\n<color=#ab0e0e>" + EventActionDesc.GetActionDesc(1, Minfo.ID, NowEventID, 5);
        FightDesc.text = FightDesc.text + "\n" + DescFormat.GetWorldStockDesc(23) + "</color>\n";

        hero.DeadInfo.MonsterID = Minfo.ID;
        hero.DeadInfo.IsBoss = Minfo.IsBoss;
        StartCoroutine(UpdateFightDescScroll());
        IsFight = false;
        SetBtn();



    }


    //完成小事件
    public void OnClickEndActon()
    {
        // Opens EndFightPanel and passes it the current event ID.
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            LoadPanel.AddPanel("EndFightPanel");
            EndFightPanel.Me.Init(NowEventID);
        }
    }


    //死亡处理
    public void OnClickFightFail()
    {
        // Opens DeadPanel without the click check used by the other handlers.
        LoadPanel.AddPanel("DeadPanel");
    }

    //掉落物品图标
    public void OnClickRewardIcon(GameObject btn)
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            // Reward buttons are named "1".."5", so the name minus one indexes DropInfoList. The
            // entry is parsed as in InitReward.
            int ID = int.Parse(btn.name) - 1;
            LoadPanel.AddPanel("PropInfoPanel");

            string[] PropInfo = DropInfoList[ID].Split('|');
            int CategoryID = int.Parse(PropInfo[0].Split('=')[1]);
            int ModleID = int.Parse(PropInfo[1].Split('=')[1]);
            int Num = int.Parse(PropInfo[2].Split('=')[1]);
            PropInfoPanel.Me.Init(CategoryID, ModleID, Num, false, null, null, false);
        }
    }

    //连续战斗
    public void OnClickContinue()
    {
        // Reset before the click check, so a manual continue runs one fight with no progress
        // label.
        MaxTimes = 1;
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {

            // With GuidePanel open, first does the kill, pass and reward steps that FightWin
            // skipped.
            if (LoadPanel.PanelIsActive("GuidePanel"))
            {
                Monster.KillMonster(Minfo.ID, Minfo.ModleIndex);
                ScenePassModule.EventPass(NowEventID);
                SetEquipInfo();
                InitReward();
            }

            if (PlayerData.Me.GetRaceDic()["" + Minfo.ID].RaceModelList[Minfo.ModleIndex].Num > 0)
            {
                CSV.instance_event_def eventdef = CSV.instance_event_def.Get(NowEventID);

                PropInfo EquipProp = GetEquipInfo();

                // Needs remaining stock, and a tool for types other than 5. Otherwise only a hint
                // appears.
                if (eventdef.event_type != 5 && EquipProp.ID == 0)
                {
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(626));
                }
                else
                {
                    StartFight(Minfo.ID, Minfo.ModleIndex);
                }

            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(353));
            }
        }
    }
    //自动战斗
    public void OnClickAutomaticBattle()
    {
        if (ListenMouseClick.Me.GetButtonIsCanClick())
        {
            // Needs stock. It opens AutomaticBattlePanel with the model data and
            // AutomaticBattleCallBack as the result handler.
            if (PlayerData.Me.GetRaceDic()["" + Minfo.ID].RaceModelList[Minfo.ModleIndex].Num > 0)
            {
                LoadPanel.AddPanel("AutomaticBattlePanel");
                AutomaticBattlePanel.Me.Init(NowEventID, PlayerData.Me.GetRaceDic()["" + Minfo.ID].RaceModelList[Minfo.ModleIndex], AutomaticBattleCallBack);
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(667));
            }
        }
    }

    /// <summary>
    /// Receives the chosen fight count. A count of 0 or less only sets FightTimes and starts
    /// nothing. A positive count sets the run total and starts the first fight if stock remains.
    /// </summary>
    void AutomaticBattleCallBack(int num)
    {
        FightTimes = num;
        if (FightTimes > 0)
        {
            MaxTimes = num;
            if (PlayerData.Me.GetRaceDic()["" + Minfo.ID].RaceModelList[Minfo.ModleIndex].Num > 0)
            {
                StartFight(Minfo.ID, Minfo.ModleIndex);
            }
        }

    }


    //返回按钮调用
    public void OnClickRet()
    {
        // Closing is refused while IsFight is true. The panel closes by its GameObject name.
        if (ListenMouseClick.Me.GetButtonIsCanClick() && IsFight == false)
        {
            LoadPanel.ClosePanel(this.name);
        }
    }

    /// <summary>
    /// Every frame, refreshes the guide button and pushes the monster's HP ratio to the slider
    /// while the monster object is active.
    /// </summary>
    void Update()
    {

        ShowGuide();

        if (MonsterTrans.gameObject.activeSelf)
        {
            GetHeroActionAnimation(3).UpdaterHpSlider(GetHpVaule(3));

        }

    }





}
