/*
 * Runs the world boss fight screen: an intro animation, then a scripted cycle of turns. The player
 * acts first, then the pet if there is one, then the boss, for MaxRoundNum rounds. The total score
 * is computed once in SetFightGrades from hero and pet attributes weighted by the boss config, and
 * it is split into equal per-turn shares. AddFightGrades collects those shares, and a final step
 * adds the remainder. Each turn is handed to a UnitMove, which reports back through AttCallBack
 * and FightCallback; FightCallback advances FightUnit and RoundNum and starts the next turn. When
 * the rounds run out or skip is pressed, the loading panel opens and the score is reported; Update
 * drives the intro and the HP bar flash every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class BossOfWorldFightPanel : MonoBehaviour
{
    /// <summary>
    /// Phases of the intro animation; in None, StartAnimation does nothing each frame.
    /// </summary>
    private enum FightStartAnimationState
    {
        None,
        HontMove,
        SwordMove,
    }

    private SkinInfo ThisSkinInfo;
    private Image AnimationHont;
    private Image Sword_Left;
    private Image Sword_Right;
    private Image HpImage;
    private Text TitleText;                             //标题
    private Button RetBtn;                              //返回
    private Button PassBtn;                             //跳过
    private int FightGrades;                            //战力 
    private int AddFightGrades;                         //添加的战力
    private int PlayerRoundGrages;                      //英雄每次的战力
    private int PetRoundGrages;                         //宠物每次的战力
    private int PlayerGetGrages;                        //英雄已计算的战力
    private int PetGetGrages;                           //宠物已计算的战力
    /// <summary>
    /// Counts completed player-pet-boss cycles; FightCallback increments it only when FightUnit
    /// wraps past 3.
    /// </summary>
    private int RoundNum = 0;                           //轮询次数

    /// <summary>
    /// Used both to divide the attribute totals into per-turn shares and to end the turn loop.
    /// </summary>
    private int MaxRoundNum = 20;                       //最大轮数
    private BossOfWorld ThisbossOfWorld;                //Boss数据
    private Boss_of_World boss_Of_World;               //Boss配置
    private HeroInfo hero;                              //英雄
    private bool IsHavePet;                             //是否有宠物
    private bool FightIsEnd;                            //战斗是否结束
    private FightStartAnimationState fightStartAnimationState = FightStartAnimationState.None;
    /// <summary>
    /// Overwritten in SetUpStartAnimation with the canvas height, so the drop from Height/2 to 60
    /// takes just under half a second, about as long as the alpha needs to reach 1 at 2 per second.
    /// </summary>
    private float HontMoveSpeed = 600f;
    private int SwordXMoveSpeed = 582;
    private int SwordYMoveSpeed = 256;
    /// <summary>
    /// 0 means the hold timer after the swords land has not started yet.
    /// </summary>
    private float SwoedEndTime = 0;
    /// <summary>
    /// 1 is the player, 2 the pet and 3 the boss, matching the units that Fight dispatches.
    /// </summary>
    private int FightUnit = 1;                          //之前是谁攻击
    private bool IsHpHint = false;                      //是否要闪动血条
    /// <summary>
    /// Alpha change per second for the HP bar flash; its sign flips when the alpha crosses 0 or 1.
    /// </summary>
    private float speed = -10;

    private void Start()
    {
        ThisSkinInfo = PlayerData.Me.GetTHisSkinInfo();
        hero = PlayerData.Me.GetHero();
        ThisbossOfWorld = PlayerData.Me.GetBossOfWorld();
        boss_Of_World = CSV.Boss_of_World.Get(ThisbossOfWorld.BossID);

        TitleText = transform.Find("Title").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        PassBtn = transform.Find("Button").GetComponent<Button>();
        HpImage = transform.Find("Hp").GetComponent<Image>();
        AnimationHont = transform.Find("StartAnimation/Hont").GetComponent<Image>();
        Sword_Left = transform.Find("StartAnimation/Sword_Left").GetComponent<Image>();
        Sword_Right = transform.Find("StartAnimation/Sword_Right").GetComponent<Image>();


        RetBtn.onClick.AddListener(OnClose);
        PassBtn.onClick.AddListener(OnClickPassBtn);

        // A pet counts only when it exists and its ID is nonzero; IsHavePet must be set before
        // SetFightGrades, which reads it.
        if (hero.pet != null && hero.pet.ID != 0)
        {
            IsHavePet = true;
            transform.Find("Unit/Pet").gameObject.SetActive(true);
        }
        else
        {
            IsHavePet = false;
            transform.Find("Unit/Pet").gameObject.SetActive(false);
        }

        TalkingDataMoudle.GameEventMonitor("挑战无尽Boss");

        // SetFightGrades needs IsHavePet, and SetUpStartAnimation runs last because it hides the
        // units and arms the state that Update reads.
        SetFightGrades();
        InitDesc();
        InitUnitImage();
        SetUpStartAnimation();
    }

    //初始化 单位图片
    void InitUnitImage()
    {
        Transform PlayerUnit = transform.Find("Unit/Player");
        Transform PetUnit = transform.Find("Unit/Pet");
        Transform BossUnit = transform.Find("Unit/Boss");

        //英雄
        if (ThisSkinInfo.HeroSkinID == 0)
        {
            PlayerUnit.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetRoleBody(hero.ID);
        }
        else
        {
            PlayerUnit.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetRoleSkin(ThisSkinInfo.HeroSkinID + "-" + hero.ID);
        }
        PlayerUnit.Find("Image").GetComponent<Image>().SetNativeSize();

        //boss
        BossUnit.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetWorldBossPic(CSV.Boss_of_World.Get(ThisbossOfWorld.BossID).boss_res);
        BossUnit.Find("Image").GetComponent<Image>().SetNativeSize();

        //宠物
        if (hero.pet != null && hero.pet.ID != 0)
        {
            PetUnit.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetRoundMonsterPicture("" + CSV.pet_def.Get(hero.pet.ID).res_id);
            PetUnit.Find("Image").GetComponent<Image>().SetNativeSize();

            PetUnit.Find("Hp").localPosition = new Vector3(0, (float)CSV.pet_def.Get(hero.pet.ID).event_hp_bar_y);

            // Pets with res_id below 11000 are mirrored. The HP bar child is flipped too, so its
            // net scale stays positive and the bar is not shown reversed.
            if (CSV.pet_def.Get(hero.pet.ID).res_id < 11000)
            {
                PetUnit.localScale = new Vector3(-1, 1, 1);
                PetUnit.Find("Hp").localScale = new Vector3(-1, 1, 1);
            }
            else
            {
                PetUnit.localScale = new Vector3(1, 1, 1);
                PetUnit.Find("Hp").localScale = new Vector3(1, 1, 1);
            }
        }
    }

    //设置战力
    void SetFightGrades()
    {
        float PlayerAttrib = 0;    //根据属性得到的战力
        float PetAttrib = 0;       //根据属性得到的战力

        // Each configured attribute is weighted by its change point at the same index. Example:
        // attributes 1 and 2 with points 0.5 and 2, and hero values 100 and 30, give 50 + 60 =
        // 110.
        for (int i = 0; i < boss_Of_World.attribute_id.Length; i++)
        {
            PlayerAttrib += Hero.GetHeroAttrib(boss_Of_World.attribute_id[i]) * boss_Of_World.attribute_change_point[i];
            if (IsHavePet)
            {
                PetAttrib += PetData.GetBaseAttrib(hero.pet.ID, boss_Of_World.attribute_id[i]) * boss_Of_World.attribute_change_point[i];
            }
        }
        // With 110 and 20 rounds, PlayerRoundGrages is 5; the 10 lost to truncation is added back
        // by the end step of DeleteFightGrades or by skip.
        FightGrades = (int)(PlayerAttrib + PetAttrib);
        PlayerRoundGrages = (int)(PlayerAttrib / MaxRoundNum);
        PetRoundGrages = (int)(PetAttrib / MaxRoundNum);
        // This full total is the value that reportScore sends, whatever AddFightGrades has
        // reached.
        ThisbossOfWorld.GetFightGrades = FightGrades;
    }

    //计算战力
    void DeleteFightGrades()
    {
        //战斗没有结束  
        if (RoundNum < MaxRoundNum)
        {
            if (FightUnit == 1)
            {
                PlayerGetGrages += PlayerRoundGrages;
                AddFightGrades += PlayerRoundGrages;
            }
            else if (FightUnit == 2)
            {
                PetGetGrages += PetRoundGrages;
                AddFightGrades += PetRoundGrages;
            }
        }
        //战斗结束
        else
        {
            // Adds whatever the per-turn shares did not cover, so AddFightGrades ends equal to
            // FightGrades.
            AddFightGrades += FightGrades - PlayerGetGrages - PetGetGrages;
        }
    }

    //描述设置
    private void InitDesc()
    {
        TitleText.text = DescFormat.GetDesc(boss_Of_World.boss_name);
        // Shows the stored FightGrades plus AddFightGrades as they are when InitDesc runs.
        transform.Find("Grades").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1326) + (ThisbossOfWorld.FightGrades + AddFightGrades);
        transform.Find("Hp/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1324) + ThisbossOfWorld.BossHp + "%";
        // BossHp is a percentage, so 75 becomes a fill of 0.75.
        transform.Find("Hp/Image").GetComponent<Image>().fillAmount = ThisbossOfWorld.BossHp * 0.01f;
        PassBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1325);
    }

    //设置开始动画
    void SetUpStartAnimation()
    {
        transform.Find("Unit").gameObject.SetActive(false);
        // The canvas height sets both the start height (top edge, Height/2) and the drop speed.
        float Height = LoadPanel.GetCanvasTrans().GetComponent<RectTransform>().sizeDelta.y;
        HontMoveSpeed = Height;

        AnimationHont.transform.localPosition = new Vector3(0, Height / 2);
        AnimationHont.color = new Color(1, 1, 1, 0);
        fightStartAnimationState = FightStartAnimationState.HontMove;
        transform.Find("StartAnimation").gameObject.SetActive(true);
        Sword_Left.gameObject.SetActive(false);
        Sword_Right.gameObject.SetActive(false);
    }

    //开始动画
    void StartAnimation()
    {
        if (fightStartAnimationState == FightStartAnimationState.HontMove)
        {
            // Once the icon reaches 60 or below, it is snapped to 60 and made opaque, so a large
            // frame step cannot leave it past the target or half transparent.
            if (AnimationHont.transform.localPosition.y > 60)
            {
                AnimationHont.transform.localPosition = new Vector3(0, AnimationHont.transform.localPosition.y - HontMoveSpeed * Time.deltaTime);
                AnimationHont.color = new Color(1, 1, 1, AnimationHont.color.a + 2 * Time.deltaTime);
            }
            else
            {
                AnimationHont.color = new Color(1, 1, 1, 1);
                fightStartAnimationState = FightStartAnimationState.SwordMove;
                Sword_Left.gameObject.SetActive(true);
                Sword_Right.gameObject.SetActive(true);
                AnimationHont.transform.localPosition = new Vector3(0, 60);
            }
        }
        else if (fightStartAnimationState == FightStartAnimationState.SwordMove)
        {
            // Both swords move, mirrored in x, while the left one is still left of and below (0,
            // -64); then both are snapped to that point.
            if (Sword_Left.transform.localPosition.x < 0 && Sword_Left.transform.localPosition.y < -64)
            {
                Sword_Left.transform.localPosition = new Vector3(Sword_Left.transform.localPosition.x + SwordXMoveSpeed * Time.deltaTime, Sword_Left.transform.localPosition.y + SwordYMoveSpeed * Time.deltaTime);
                Sword_Right.transform.localPosition = new Vector3(Sword_Right.transform.localPosition.x - SwordXMoveSpeed * Time.deltaTime, Sword_Right.transform.localPosition.y + SwordYMoveSpeed * Time.deltaTime);
            }
            else
            {
                Sword_Left.transform.localPosition = new Vector3(0, -64);
                Sword_Right.transform.localPosition = new Vector3(0, -64);
                // The first frame after landing records the time, and the fight starts once 0.5
                // seconds have passed.
                if (SwoedEndTime == 0)
                {
                    SwoedEndTime = Time.time;
                }
                else
                {
                    if (Time.time - SwoedEndTime > 0.5f)
                    {
                        SwoedEndTime = 0;
                        transform.Find("Unit").gameObject.SetActive(true);
                        transform.Find("StartAnimation").gameObject.SetActive(false);
                        fightStartAnimationState = FightStartAnimationState.None;
                        Fight();
                    }
                }
            }
        }
    }

    //战斗
    void Fight()
    {
        // Hands the turn to the acting unit's UnitMove with both callbacks; the loop continues
        // only through FightCallback calling Fight again.
        if (FightUnit == 1)
        {
            transform.Find("Unit/Player").GetComponent<UnitMove>().SetActionState(FightState.GoToFightPosition, AttCallBack, FightCallback, true);
        }
        else if (FightUnit == 2)
        {
            transform.Find("Unit/Pet").GetComponent<UnitMove>().SetActionState(FightState.GoToFightPosition, AttCallBack, FightCallback, true);
        }
        else if (FightUnit == 3)
        {
            transform.Find("Unit/Boss").GetComponent<UnitMove>().SetActionState(FightState.GoToFightPosition, AttCallBack, FightCallback, true);
        }
    }

    //攻击回掉
    void AttCallBack()
    {
        // The HP bar flashes only on player and pet turns, when the boss is the one hit.
        if (FightUnit < 3)
        {
            IsHpHint = true;
        }

        AddDamage();
    }

    //自身战斗回调
    void FightCallback()
    {
        if (FightIsEnd == false)
        {
            DeleteFightGrades();

            // Advances 1 to 2, or to 3 when there is no pet, then 2 to 3; 4 wraps to 1 and counts
            // a round, so without a pet the turns alternate player, boss, player.
            FightUnit += 1;
            if (FightUnit == 2)
            {
                if (IsHavePet == false)
                {
                    FightUnit = 3;
                }
            }
            else if (FightUnit > 3)
            {
                FightUnit = 1;
                RoundNum += 1;
            }

            if (RoundNum < MaxRoundNum)
            {
                Fight();
            }
            else
            {
                // After the last round, state is reset and the score is reported instead of
                // starting another turn.
                FightUnit = 1;
                RoundNum = 0;
                LoadPanel.AddPanel("LoadingPanel");
                ServicesDataMethod.Me.reportScore(CSV.Boss_of_World_def.Get(1).rank_list_id, ThisbossOfWorld.GetFightGrades);
            }
        }
    }

    //添加伤害
    void AddDamage()
    {
        // On player and pet turns, the boss shows the negative per-turn share. On the boss turn,
        // the player and pet each show a tenth of attribute 1, negated and truncated: 250 gives
        // -25.
        if (FightUnit == 1)
        {
            transform.Find("Unit/Boss").GetComponent<UnitMove>().AddDamegeText("" + (-PlayerRoundGrages));
        }
        else if (FightUnit == 2)
        {
            transform.Find("Unit/Boss").GetComponent<UnitMove>().AddDamegeText("" + (-PetRoundGrages));
        }
        else if (FightUnit == 3)
        {
            //英雄攻击
            transform.Find("Unit/Player").GetComponent<UnitMove>().AddDamegeText("" + ((int)(-(Hero.GetHeroAttrib(1) * 0.1f))));
            //宠物攻击
            if (IsHavePet == true)
            {
                transform.Find("Unit/Pet").GetComponent<UnitMove>().AddDamegeText("" + ((int)(-(PetData.GetBaseAttrib(hero.pet.ID, 1) * 0.1f))));
            }
        }
    }

    //闪动血量
    void HpHint()
    {
        // Alpha falls at 10 per second to 0, then rises; the flash ends once it is back at 1 while
        // rising, and speed returns to -10 for the next flash.
        if (IsHpHint == true)
        {
            HpImage.color = new Color(1, 1, 1, HpImage.color.a + speed * Time.deltaTime);
            HpImage.transform.Find("Image").GetComponent<Image>().color = HpImage.color;
            if (speed == 10 && HpImage.color.a >= 1)
            {
                IsHpHint = false;
            }
            if (HpImage.color.a >= 1)
            {
                speed = -10;
            }
            else if (HpImage.color.a <= 0)
            {
                speed = 10;
            }
        }
    }

    //点击跳过
    void OnClickPassBtn()
    {
        // FightIsEnd stops FightCallback from starting any further turns, and the remainder brings
        // AddFightGrades up to the full total at once.
        FightIsEnd = true;
        AddFightGrades += FightGrades - PlayerGetGrages - PetGetGrages;
        LoadPanel.AddPanel("LoadingPanel");
        ServicesDataMethod.Me.reportScore(CSV.Boss_of_World_def.Get(1).rank_list_id, ThisbossOfWorld.GetFightGrades);
    }

    //点击关闭
    void OnClose()
    {
        // The panel is closed by this GameObject's name.
        LoadPanel.ClosePanel(transform.name);
    }

    private void Update()
    {
        // StartAnimation runs every frame but does nothing once the state is None.
        HpHint();
        StartAnimation();
    }
}
