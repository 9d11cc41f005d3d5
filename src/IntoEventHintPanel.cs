/*
 * Confirmation popup shown before an encounter fight. Init stores the event ID, monster data,
 * crypt and rescue flags, auto-fight count and fight type, and fills the texts. Confirming opens
 * FightEventPanel and passes those values to its Init. It also rebuilds the hero's pet skill list
 * from the assembled skill cards, clears the time-out flag and closes this panel along with three
 * others. Cancelling only closes this panel. Init writes into the widgets that Awake looks up, so
 * it must come after Awake.
 */
using CSV;
using UnityEngine;
using UnityEngine.UI;

public class IntoEventHintPanel : MonoBehaviour
{
    /// <summary>
    /// 描述文本
    /// </summary>
    Text DescText;

    /// <summary>
    /// 确定按钮
    /// </summary>
    Button TrueBtn;

    /// <summary>
    /// 取消按钮
    /// </summary>
    Button FalseBtn;

    /// <summary>
    /// 遭遇事件ID
    /// </summary>
    int ThisEventID;

    /// <summary>
    /// 遭遇怪物的数据接口
    /// </summary>
    MonsterInfo EventMonster;

    /// <summary>
    /// 英雄类
    /// </summary>
    HeroInfo hero;

    /// <summary>
    /// 单例凭证
    /// </summary>
    static IntoEventHintPanel ms_me;
    /// <summary>
    /// Returns the instance set in the most recent Awake; nothing here clears it.
    /// </summary>
    public static IntoEventHintPanel Me
    {
        get { return ms_me; }
    }

    /// <summary>
    /// 判断怪物是不是密码室怪物
    /// </summary>
    bool MonsterIsCryptMonster;

    /// <summary>
    /// 判断怪物身上是不是持有某沉船救援凭证
    /// </summary>
    bool MonsterIsRescoure;

    /// <summary>
    /// 战斗类型
    /// </summary>
    private FightType ThisFightType;
    
    /// <summary>
    /// 自动战斗次数
    /// </summary>
    private int AutomaticFightNum = 1;

    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        ms_me = this;

        DescText = transform.Find("Text").GetComponent<Text>();
        TrueBtn = transform.Find("True").GetComponent<Button>();
        FalseBtn = transform.Find("False").GetComponent<Button>();

        // The hero reference is cached once here, and OnClickTrue later edits the pet skills on
        // this same object.
        hero = PlayerData.Me.GetHero();
    }

    /// <summary>
    /// 按钮绑定监听函数
    /// </summary>
    private void Start()
    {
        TrueBtn.onClick.AddListener(OnClickTrue);
        FalseBtn.onClick.AddListener(OnClickFalse);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="EventID"></param>
    /// <param name="info"></param>
    /// <param name="FightNum"></param>
    public void Init(int EventID, MonsterInfo info,int FightNum, bool IsCryptMonster = false, bool IsRescoureMonster = false,FightType fightType = FightType.其他)
    {
        ThisFightType = fightType;
        // Overwrites the field default of 1 with whatever count the caller passes.
        AutomaticFightNum = FightNum;
        MonsterIsRescoure = IsRescoureMonster;
        MonsterIsCryptMonster = IsCryptMonster;
        ThisEventID = EventID;
        EventMonster = info;
        DescText.text = DescFormat.GetWorldStockDesc(620);
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        FalseBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    /// <summary>
    /// 确定按钮监听函数
    /// </summary>
    void OnClickTrue()
    {
        LoadPanel.AddPanel("FightEventPanel");
        // FightEventPanel.Me is read straight after AddPanel, so this depends on the new panel
        // having set its Me by this point.
        FightEventPanel.Me.Init(ThisEventID, EventMonster, MonsterIsCryptMonster, MonsterIsRescoure, AutomaticFightNum,ThisFightType);
        // Cleared first and then refilled, so afterwards the list holds only skills from the
        // currently assembled cards.
        hero.pet.SkillList.Clear();

        for (int i = 0; i < hero.AssembleSkillCardList.Count; i++)
        {
            skill_card_def sill = skill_card_def.Get(hero.AssembleSkillCardList[i]);

            // A card whose first pet_skill_id is 0 adds nothing; otherwise every entry is added,
            // later zeros included. For example, cards with {0} and {5,7} leave SkillList as
            // [5,7].
            if (sill.pet_skill_id[0] != 0)
            {
                for (int j = 0; j < sill.pet_skill_id.Length; j++)
                {
                    hero.pet.SkillList.Add(sill.pet_skill_id[j]);
                }
            }
        }

        TimeSchedule.Me.SetIsTimeOut(false);
        // name is this GameObject's name, used here to close this popup itself.
        LoadPanel.ClosePanel(name);
        LoadPanel.ClosePanel("SkillSetPanel");
        LoadPanel.ClosePanel("MonsterCryptPanel");
        LoadPanel.ClosePanel("LostLandBossPanel");
    }

    /// <summary>
    /// 取消按钮监听函数
    /// </summary>
    void OnClickFalse()
    {
        LoadPanel.ClosePanel(name);
    }

    /// <summary>
    /// 为页面继承父类预留接口
    /// </summary>
    void Update()
    {

    }
}
