/*
 * Shows information for the monster on the player's current crypt level: its limits, name,
 * description, passive skills and victory tips. Awake caches the child transforms and buttons.
 * Start resolves the current level to a monster through cave_content_def, fills the info texts and
 * builds a MonsterInfo. It then wires the buttons and calls Init, which builds the skill list, the
 * tips and the portrait. Clicking a skill card opens a detail overlay, and the attribute button
 * hands the built MonsterInfo to PropInfoPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CryptMonsterInfoPanel : MonoBehaviour {
  Text TitleText;
  Text DescText;

  Transform InfoTrans;

  Transform MonsterSkillTrans;
  Transform SkillInfoUITrans;

  Button LookAttrbBtn, TrueBtn, RetBtn;


  MonsterCryptInfo ThisMonsterCryptInfo;
  
  /// <summary>
  /// Built in Start and filled with the listed passive skill ids by InitMonsterSkill; the detail
  /// overlay and the attribute panel read it later.
  /// </summary>
  MonsterInfo MInfo;
  /// <summary>
  /// Declared but not read anywhere in the code shown here.
  /// </summary>
  int ClickSkillCardID;

  void Awake () {
    SkillInfoUITrans = transform.Find("SkillInfo");
    TitleText = transform.Find("Title").GetComponent<Text>();
    DescText = transform.Find("Desc").GetComponent<Text>();
    InfoTrans = transform.Find("Info");
    LookAttrbBtn = transform.Find("Info/LookAttrib").GetComponent<Button>();
    RetBtn = transform.Find("Ret").GetComponent<Button>();
    TrueBtn = transform.Find("True").GetComponent<Button>();
    MonsterSkillTrans = transform.Find("MonsterInfo/SkillInfo/MonsterSkill");
  }

  void Start () {
    // Stored on the panel but not read by any other code shown here.
    ThisMonsterCryptInfo = PlayerData.Me.GetMonsterCrypt();

    CSV.system_chapter2_def systemChapter2Def = CSV.system_chapter2_def.Get(3);
    // The current level serves both as the displayed floor number and as the cave_content_def key
    // that yields the monster id.
    int nowCryptID = HangUpModule.GetNowLv();
    int monsterID = CSV.cave_content_def.Get(nowCryptID).monster_id;
    TitleText.text = DescFormat.GetDesc(systemChapter2Def.name);
    DescText.text = DescFormat.GetDesc(systemChapter2Def.desc);
    InfoTrans.Find("LimitLv/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(824);
    InfoTrans.Find("LimitLv/Num").GetComponent<Text>().text = "" + systemChapter2Def.storey_max;
    InfoTrans.Find("NowLv/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(825);
    InfoTrans.Find("NowLv/Num").GetComponent<Text>().text = "" + nowCryptID;
    InfoTrans.Find("MonsterInfo/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(826);
    InfoTrans.Find("MonsterInfo/Num").GetComponent<Text>().text = DescFormat.GetDesc(CSV.monster_def.Get(monsterID).monster_name);

    LookAttrbBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(827);

    // Init must run after this line because every Init step reads MInfo.
    MInfo = Monster.CreateMonster(monsterID, 0, false);

    LookAttrbBtn.onClick.AddListener(OnClickLookAttrib);
    RetBtn.onClick.AddListener(OnClose);
    TrueBtn.onClick.AddListener(OnClose);
    TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
    Init();
	}

  void Init()
  {
    InitMonsterSkill();
    InitMonsterStrategies();
    // The portrait and texts are always read from monster_def, while InitMonsterSkill switches to
    // monster_riddle_def for bosses.
    CSV.monster_def monsterDefInfo = CSV.monster_def.Get(MInfo.ID);
    transform.Find("MonsterInfo/Icon").GetComponent<Image>().sprite = LoadSprite.GetUnitPicture("" + monsterDefInfo.res_id);
    transform.Find("MonsterInfo/Name").GetComponent<Text>().text = DescFormat.GetDesc(monsterDefInfo.monster_name);
    transform.Find("MonsterInfo/Desc").GetComponent<Text>().text = DescFormat.GetDesc(monsterDefInfo.monster_explain);
  }

  //显示怪物技能卡列表
  void InitMonsterSkill()
  {
    MonsterSkillTrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(796);
    MonsterSkillTrans.Find("Info").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(797);
    MonsterSkillTrans.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(798);
    MonsterSkillTrans.Find("Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(799);

    Transform monsterSkillItem = transform.Find("MonsterInfo/SkillInfo/MonsterSkillItem");
    Transform content = MonsterSkillTrans.Find("Scroll View/Viewport/Content");
    // Clears the clones from any earlier build before new ones are added.
    DeleteNoUsePanel.DeleteChild(content, "");
    monsterSkillItem.gameObject.SetActive(true);

    int[] skillPassivityIDs;
    // Bosses take their passive ids from monster_riddle_def instead of monster_def.
    if (MInfo.IsBoss == false)
    {
      CSV.monster_def monsterDef = CSV.monster_def.Get(MInfo.ID);
      skillPassivityIDs = monsterDef.skill_passivity_id;
    }
    else
    {
      CSV.monster_riddle_def monsterDef = CSV.monster_riddle_def.Get(MInfo.ID);
      skillPassivityIDs = monsterDef.skill_passivity_id;
    }
    // A first id of 0 means the monster has no skills; the "Null" text then stays, and an empty
    // array would throw here.
    if (skillPassivityIDs[0] != 0)
    {
      MonsterSkillTrans.Find("Null").GetComponent<Text>().text = "";
      for (int i = 0; i < skillPassivityIDs.Length; i++)
      {
        CSV.skill_passivity_def skillInfo = CSV.skill_passivity_def.Get(skillPassivityIDs[i]);
        // Ids with no skill_passivity_def row are skipped without creating a card.
        if (skillInfo != null)
        {
          Transform go = GameObject.Instantiate(monsterSkillItem);
          go.SetParent(content);
          go.localScale = Vector3.one;
          // Naming the clone by skill id lets OnClickMonsterSkillItem recover the id from the
          // button's parent name.
          go.name = "" + skillInfo.id;
          go.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetSkillPassivityIcon(skillInfo.res_id);
          go.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(skillInfo.name);
          go.Find("IsEffect").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(806);
          // Each displayed skill is also recorded on MInfo, which decides the active text in
          // InitSkillInfoUI.
          MInfo.SkillList.Add(skillInfo.id);
        }
      }
    }
    monsterSkillItem.gameObject.SetActive(false);
  }

  void InitMonsterStrategies()
  {
    CSV.cave_content_def caveContentDef = CSV.cave_content_def.Get(HangUpModule.GetNowLv());
    Transform MonsterStrategies = transform.Find("MonsterInfo/Strategies");
    MonsterStrategies.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(849);
    string str = "";
    for (int i = 0; i < caveContentDef.victory_tips.Length; i++)
    {
      // Each tip ends with a newline, so two tips "a" and "b" produce "a\nb\n".
      str += DescFormat.GetDesc(caveContentDef.victory_tips[i]) + "\n";
    }
    MonsterStrategies.Find("Scroll View/Viewport/Content/Text").GetComponent<Text>().text = str;
  }


  #region 触发方法
  void OnClickLookAttrib()
  {
    LoadPanel.AddPanel("PropInfoPanel");
    PropInfoPanel.Me.InitMonster(MInfo);
  }

  void InitSkillInfoUI(int skillID, int type)
  {
    // Clears every field before filling it, so no text or icon from a previous skill remains if a
    // lookup fails partway through.
    SkillInfoUITrans.gameObject.SetActive(true);
    SkillInfoUITrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(808);
    SkillInfoUITrans.Find("Desc").GetComponent<Text>().text = "";
    SkillInfoUITrans.Find("Icon").GetComponent<Image>().sprite = null;
    SkillInfoUITrans.Find("Icon/Text").GetComponent<Text>().text= "";
    SkillInfoUITrans.Find("Hint").GetComponent<Text>().text = "";
    SkillInfoUITrans.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);

    CSV.skill_passivity_def skillInfo = CSV.skill_passivity_def.Get(skillID);
    SkillInfoUITrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(skillInfo.desc);
    SkillInfoUITrans.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetSkillPassivityIcon(skillInfo.res_id);
    // Skills recorded by InitMonsterSkill show text 806, the same label the card uses; any other
    // id shows 807.
    if (MInfo.SkillList.Contains(skillID) == true)
    {
      SkillInfoUITrans.Find("Icon/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(806);
    }
    else
    {
      SkillInfoUITrans.Find("Icon/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(807);
    }
    SkillInfoUITrans.Find("Hint").GetComponent<Text>().text = DescFormat.GetDesc(skillInfo.monster_skill_tips);
  }

  public void OnClickMonsterSkillItem(GameObject btn)
  {
    int skillID = int.Parse(btn.transform.parent.name);
    InitSkillInfoUI(skillID, 1);
  }

  public void OnCloseSkillInfoUI()
  {
    SkillInfoUITrans.gameObject.SetActive(false);
  }

  void OnClose()
  {
    LoadPanel.ClosePanel(name);
  }
  #endregion
}
