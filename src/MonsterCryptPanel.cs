/*
 * Shows the monster crypt entry panel: it fills the title, floor info, the current floor's
 * monster, a ten-floor map strip and the hero, pet and monster sprites, then wires the buttons to
 * other panels. Awake caches child references by path, and Start reads them, so these UI paths
 * must exist before the panel starts. Start builds the monster Minfo before SetFightUnitImage
 * runs, because that method and the attribute and fight buttons read Minfo. The current floor
 * comes from HangUpModule, while the crypt record from PlayerData holds the reward timestamp and
 * the level checked against the floor cap.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each child reference is found by path in Awake, so renaming a child in the prefab gives null
/// here and an exception later in Start.
/// </summary>
public class MonsterCryptPanel : MonoBehaviour {
    private Text TitleText;
    private Text DescText;

    private Transform InfoTrans;
    private Transform MapTrans;

    private Transform MaxHintTrans;
    private Button MaxHintTrueBtn;

    private Button LookAttrbBtn;
    private Button LookWayBtn;

    private Button RetBtn;

    private Button FightBtn;

    private Button FalseBtn;

    private Button HangUpBtn;

    private MonsterCryptInfo ThisMonsterCryptInfo;

    private MonsterInfo Minfo;


    void Awake () {
        TitleText = transform.Find ("Title").GetComponent<Text> ();
        DescText = transform.Find ("Desc").GetComponent<Text> ();
        InfoTrans = transform.Find ("Info");
        MaxHintTrans = transform.Find ("MaxHint");
        MapTrans = transform.Find ("Map");

        LookAttrbBtn = transform.Find ("Info/LookAttrib").GetComponent<Button> ();
        LookWayBtn = transform.Find ("Info/LookWay").GetComponent<Button> ();
        RetBtn = transform.Find ("Ret").GetComponent<Button> ();
        FalseBtn = transform.Find ("False").GetComponent<Button> ();
        FightBtn = transform.Find ("Fight").GetComponent<Button> ();
        HangUpBtn = transform.Find ("HangUp").GetComponent<Button> ();
        MaxHintTrueBtn = MaxHintTrans.Find ("True").GetComponent<Button> ();
    }
    // Use this for initialization
    void Start () {
        //初始化
        int CurLv = HangUpModule.GetNowLv ();
        // The crypt record is kept in a field, so the reward-time assignment below changes the
        // object PlayerData returned.
        ThisMonsterCryptInfo = PlayerData.Me.GetMonsterCrypt ();
        int MonsterID = CSV.cave_content_def.Get (CurLv).monster_id;
        // Title, description and floor cap all come from row 3 of the chapter table.
        CSV.system_chapter2_def SystemChapter2 = CSV.system_chapter2_def.Get (3);
        TitleText.text = DescFormat.GetDesc (SystemChapter2.name);
        DescText.text = DescFormat.GetDesc (SystemChapter2.desc);
        //基本信息
        InfoTrans.Find ("LimitLv/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (824); //最大层数
        InfoTrans.Find ("LimitLv/Num").GetComponent<Text> ().text = "" + SystemChapter2.storey_max;
        InfoTrans.Find ("NowLv/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (825); //累计探索
        InfoTrans.Find ("NowLv/Num").GetComponent<Text> ().text = "" + CurLv;
        InfoTrans.Find ("MonsterInfo/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (826);
        InfoTrans.Find ("MonsterInfo/Num").GetComponent<Text> ().text = DescFormat.GetDesc (CSV.monster_def.Get (MonsterID).monster_name);
        //提示
        MaxHintTrans.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (836);
        //按键描述
        LookAttrbBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (827); //查看属性
        LookWayBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (828); //查看玩法
        FalseBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (112); //取消
        FightBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (268); //挑战
        HangUpBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (830);
        MaxHintTrueBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (111);
        // The monster is built once here and reused by the sprite setup and the attribute panel.
        Minfo = Monster.CreateMonster (MonsterID, 0, false);

        LookAttrbBtn.onClick.AddListener (OnClickLookAttrib);
        LookWayBtn.onClick.AddListener (OnClickLookWay);
        RetBtn.onClick.AddListener (OnClose);
        FalseBtn.onClick.AddListener (OnClose);
        FightBtn.onClick.AddListener (OnClickFightBtn);
        HangUpBtn.onClick.AddListener (OnClickHangUp);
        // The hint's confirm button closes the whole panel, the same as Ret and False.
        MaxHintTrueBtn.onClick.AddListener (OnClose);
        //求取领取通关奖励时间差
        if (ThisMonsterCryptInfo.LastGetRewardTime == "0" ) {
            if (Application.internetReachability == NetworkReachability. NotReachable) {
                LoadPanel.AddPanel ("ShowHintInfoPanel");
                ShowHintInfoPanel.Me.Init (DescFormat.GetWorldStockDesc (848), DescFormat.GetWorldStockDesc (844) + "\n" + "<size=25><color=#ab0e0e>" + DescFormat.GetWorldStockDesc (845) + "</color></size>\n" + DescFormat.GetWorldStockDesc (846) + "\n" + DescFormat.GetWorldStockDesc (847), true);
            } else {
                ThisMonsterCryptInfo.LastGetRewardTime = TimeFormat.GetBeijingTimeTotalSeconds ();
            }
        }
        // At the cap the Fight and Cancel buttons are hidden, the monster name is replaced by text
        // 853 and the max hint is shown. Otherwise the hint is hidden and both buttons are shown.
        if (ThisMonsterCryptInfo.Lv == SystemChapter2.storey_max) {
            FightBtn.gameObject.SetActive (false);
            FalseBtn.gameObject.SetActive (false);
            InfoTrans.Find ("MonsterInfo/Num").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (853);
            MaxHintTrans.gameObject.SetActive (true);
        } else {
            FightBtn.gameObject.SetActive (true);
            FalseBtn.gameObject.SetActive (true);
            MaxHintTrans.gameObject.SetActive (false);
        }

        InitMap ();
        SetFightUnitImage ();
    }

    /// <summary>
    /// Labels the ten map slots with the block of ten floors that holds the current floor, and
    /// marks the current one.
    /// </summary>
    private void InitMap () {
        //初始化右侧地图
        int CurLv = HangUpModule.GetNowLv ();
        // Integer division rounds down to the block start. For example, floor 23 gives 22/10*10 =
        // 20, so the slots read 21 to 30 and slot 3 is marked. Floor 10 gives 0, so the slots read
        // 1 to 10 and slot 10 is marked. Floor 0 also gives 0, because C# truncates -1/10 to 0,
        // and then no slot is marked.
        int CurSmall = (CurLv - 1) / 10 * 10;
        for (int i = 1; i <= 10; ++i) {
            MapTrans.Find (i + "/Text").GetComponent<Text> ().text = "" + (CurSmall + i) + "";
            if (CurSmall + i == CurLv)
                MapTrans.Find (i + "/Image").gameObject.SetActive (true);
            else
                MapTrans.Find (i + "/Image").gameObject.SetActive (false);

        }
    }

    private void SetFightUnitImage () {
        //设置战斗图片
        transform.Find ("FightScene/FightUnit/Hero").GetComponent<Image> ().sprite = LoadSprite.GetRoleBody (PlayerData.Me.GetHero ().ID);
        int PetID;
        // A pet ID of 0 falls back to pet row 10000, so the pet image is never left without a
        // sprite.
        if (PlayerData.Me.GetHero ().pet.ID != 0)
            PetID = PlayerData.Me.GetHero ().pet.ID;
        else
            PetID = 10000;
        Transform PetPos = transform.Find ("FightScene/FightUnit/Pet");
        Sprite PetSp = LoadSprite.GetUnitPicture ("" + CSV.pet_def.Get (PetID).res_id);
        PetPos.GetComponent<Image> ().sprite = PetSp;
        PetPos.GetComponent<Image> ().SetNativeSize ();

        // Pets with res_id below 11000 are mirrored horizontally. Monsters below the bar further
        // down get the opposite scale, so the two units face each other.
        if (CSV.pet_def.Get (PetID).res_id < 11000)
            PetPos.localScale = new Vector3 (-1, 1, 1);
        else
            PetPos.localScale = new Vector3 (1, 1, 1);
        // y is -267 plus half the texture height. For example, a 200-pixel-tall sprite gets y =
        // -167. Only y changes, and x is kept.
        PetPos.localPosition = new Vector3 (PetPos.localPosition.x, -267 + PetSp.textureRect.height / 2);

        Transform MonsterPos = transform.Find ("FightScene/FightUnit/Monster");
        Sprite MonsterSp = LoadSprite.GetUnitPicture ("" + CSV.monster_def.Get (Minfo.ID).res_id);
        MonsterPos.GetComponent<Image> ().sprite = MonsterSp;
        MonsterPos.GetComponent<Image> ().SetNativeSize ();
        if (CSV.monster_def.Get (Minfo.ID).res_id < 11000)
            MonsterPos.localScale = new Vector3 (1, 1, 1);
        else
            MonsterPos.localScale = new Vector3 (-1, 1, 1);
        MonsterPos.localPosition = new Vector3 (MonsterPos.localPosition.x, -267 + MonsterSp.textureRect.height / 2);
    }
    private void OnClickLookAttrib () {
        // The panel must be loaded before its static Me is used, so AddPanel comes first.
        LoadPanel.AddPanel ("PropInfoPanel");
        PropInfoPanel.Me.InitMonster (Minfo);
    }
    private void OnClickLookWay () {
        LoadPanel.AddPanel ("CryptMonsterInfoPanel");
    }

    private void OnClose () {
        LoadPanel.ClosePanel (this.name);
    }

    private void OnClickFightBtn () {
        LoadPanel.AddPanel ("SkillSetPanel");
        // Fight setup gets a new monster built from Minfo's ID, not the Minfo instance this panel
        // keeps.
        SkillSetPanel.Me.Init (Monster.CreateMonster (Minfo.ID, 0, false), 0, true, false, FightType.其他);
    }
    private void OnClickHangUp () {
        // Going offline blocks the hang-up panel and shows hint 843 instead.
        if (Application.internetReachability == NetworkReachability. NotReachable) {
            LoadPanel.AddPanel ("ShowHintInfoPanel");
            ShowHintInfoPanel.Me.Init (DescFormat.GetWorldStockDesc (848), DescFormat.GetWorldStockDesc (843), true);
            return;
        }
        LoadPanel.AddPanel ("HangUpPanel");
    }

    // Update is called once per frame
    void Update () {

    }
}
