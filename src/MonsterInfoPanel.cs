/*
 * Shows a monster's name, description, icon, passive skills and attribute list, using either the
 * normal monster table or the riddle table, chosen by IsBoss. Awake stores the instance in the
 * static Me and caches child references. Callers then call Init, which runs the info, skill and
 * attribute setup in that order. Skill entries are cloned from a hidden template and named by
 * skill ID. A click on one comes back through OnClickSkillItem, which parses that name and fills a
 * detail popup that OnCloseSkillInfoUI hides.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class MonsterInfoPanel : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so Me is null until the panel object has awakened and is replaced by whichever
    /// instance awoke last.
    /// </summary>
    private static MonsterInfoPanel me;
    private MonsterInfo MInfo;

    private Text TitleText;
    private Button RetBtn;
    private Button TrueBtn;
    private Transform InfoTrans;
    private Transform AttribTrans;

    private Transform SkillInfoUITrans;
    private Transform MonsterSkillTrans;

    public static MonsterInfoPanel Me {
        get {
            return me;
        }

    }

    void Awake () {
        me = this;
        TitleText = transform.Find ("Title").GetComponent<Text> ();
        RetBtn = transform.Find ("Ret").GetComponent<Button> ();
        TrueBtn = transform.Find ("True").GetComponent<Button> ();
        InfoTrans = transform.Find ("Info");
        AttribTrans = transform.Find ("Attrib");
        SkillInfoUITrans = transform.Find ("SkillInfo");
        MonsterSkillTrans = transform.Find ("MonsterSkill");
    }

    void Start () {
        RetBtn.onClick.AddListener (OnClose);
        TrueBtn.onClick.AddListener (OnClose);
    }

    /// <summary>
    /// Must run after Awake, because every step reads the cached transforms and MInfo.
    /// </summary>
    public void Init (MonsterInfo M) {
        MInfo = M;
        InitInfo ();
        InitMonsterSkill ();
        InitAttrib ();
        TrueBtn.transform.Find ("Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (111);
    }

    /// <summary>
    /// Bosses read monster_riddle_def and load the icon as a map element, while other monsters read
    /// monster_def and load a unit picture. Both fill the same description and title.
    /// </summary>
    void InitInfo () {
        //初始化基础信息
        int ResID = 0;
        string MonsterDesc = string.Empty;
        string Name = string.Empty;
        if (MInfo.IsBoss == false) {
            CSV.monster_def M = CSV.monster_def.Get (MInfo.ID);
            ResID = M.res_id;
            MonsterDesc = DescFormat.GetDesc (M.monster_explain);
            Name = DescFormat.GetDesc (M.monster_name);
            InfoTrans.Find ("Icon").GetComponent<Image> ().sprite = LoadSprite.GetUnitPicture (ResID + "");
        } else {
            CSV.monster_riddle_def M = CSV.monster_riddle_def.Get (MInfo.ID);
            ResID = M.res_id;
            MonsterDesc = DescFormat.GetDesc (M.monster_desc);
            Name = DescFormat.GetDesc (M.monster_name);
            InfoTrans.Find ("Icon").GetComponent<Image> ().sprite = LoadSprite.GetMapElement (ResID + "");
        }

        InfoTrans.Find ("Desc").GetComponent<Text> ().text = MonsterDesc;
        TitleText.text = Name;
    }

    void InitMonsterSkill () {
        MonsterSkillTrans.Find ("Title").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (796);
        MonsterSkillTrans.Find ("Info").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (797);
        MonsterSkillTrans.Find ("Hint").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (798);
        MonsterSkillTrans.Find ("Null").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (799);

        // The template is a direct child of the panel, not of the scroll content, so clearing the
        // content does not remove it.
        Transform SkillItem = transform.Find ("MonsterSkillItem");
        Transform SkillContent = MonsterSkillTrans.Find ("Scroll View/Viewport/Content");
        DeleteNoUsePanel.DeleteChild (SkillContent, "");

        // The template is turned on before cloning so every clone starts active. It is turned off
        // again at the end so the template itself stays hidden.
        SkillItem.gameObject.SetActive (true);
        int[] Skillids;
        if (MInfo.IsBoss == false) {
            CSV.monster_def M = CSV.monster_def.Get (MInfo.ID);
            Skillids = M.skill_passivity_id;
        } else {
            CSV.monster_riddle_def M = CSV.monster_riddle_def.Get (MInfo.ID);
            Skillids = M.skill_passivity_id;
        }
        // Only the first ID is checked. A leading 0 leaves the "Null" text visible and adds no
        // items, while any other value clears that text and loops over the whole array.
        if (Skillids[0] != 0) {
            MonsterSkillTrans.Find ("Null").GetComponent<Text> ().text = "";
            for (int i = 0; i < Skillids.Length; i++) {
                CSV.skill_passivity_def SkillPassivityDef = CSV.skill_passivity_def.Get (Skillids[i]);
                // IDs with no skill row are skipped, so the list can be shorter than the array.
                if (SkillPassivityDef != null) {
                    Transform E = GameObject.Instantiate (SkillItem);
                    E.SetParent (SkillContent);
                    E.localScale = Vector3.one;
                    // OnClickSkillItem parses this name back to an int to find the skill, so it
                    // must stay the bare ID.
                    E.name = SkillPassivityDef.id + "";
                    E.Find ("Icon").GetComponent<Image> ().sprite = LoadSprite.GetSkillPassivityIcon (SkillPassivityDef.res_id);
                    E.Find ("Name").GetComponent<Text> ().text = DescFormat.GetDesc (SkillPassivityDef.name);
                    E.Find ("IsEffect").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (806);
                }
            }
        }
        SkillItem.gameObject.SetActive (false);
    }

    /// <summary>
    /// Asks Monster for the value computed from the current MInfo.
    /// </summary>
    float GetMonsterAttribNum (int AttribID) {
        float Value = 0;
        Value = Monster.GetMonsterAttrib (MInfo, AttribID);
        return Value;
    }
    string GetMonsterAttribNumDesc (int AttribID) {
        float Value = 0;
        Value = GetMonsterAttribNum (AttribID);
        string Num = string.Empty;
        // IDs 17, 20 and 23 are shown as a percent of value/100 with one decimal. For example,
        // 1550 becomes "15.5%". Other IDs print the raw float.
        if (AttribID == 17 || AttribID == 20 || AttribID == 23)
            Num = (Value / 100).ToString ("F1") + "%";
        else
            Num = "" + Value;
        // The line is the attribute name, then separator text 45, then the number.
        return DescFormat.GetDesc (CSV.role_attribute_def.Get (AttribID).attribute_name) + DescFormat.GetWorldStockDesc (45) + Num;
    }
    void InitAttrib () {
        AttribTrans.Find ("Normal/Title/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (66); //普通伤害

        AttribTrans.Find ("Normal/1").GetComponent<Text> ().text = GetMonsterAttribNumDesc (4);
        AttribTrans.Find ("Normal/2").GetComponent<Text> ().text = GetMonsterAttribNumDesc (9);
        AttribTrans.Find ("Normal/3").GetComponent<Text> ().text = GetMonsterAttribNumDesc (5);
        AttribTrans.Find ("Normal/4").GetComponent<Text> ().text = GetMonsterAttribNumDesc (10);
        AttribTrans.Find ("Normal/5").GetComponent<Text> ().text = GetMonsterAttribNumDesc (6);
        AttribTrans.Find ("Normal/6").GetComponent<Text> ().text = GetMonsterAttribNumDesc (11);
        AttribTrans.Find ("Normal/7").GetComponent<Text> ().text = GetMonsterAttribNumDesc (7);
        AttribTrans.Find ("Normal/8").GetComponent<Text> ().text = GetMonsterAttribNumDesc (12);
        AttribTrans.Find ("Normal/9").GetComponent<Text> ().text = GetMonsterAttribNumDesc (8);
        AttribTrans.Find ("Normal/10").GetComponent<Text> ().text = GetMonsterAttribNumDesc (13);

        AttribTrans.Find ("Top/Title/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (67); // 元素伤害

        AttribTrans.Find ("Top/1").GetComponent<Text> ().text = GetMonsterAttribNumDesc (15);
        AttribTrans.Find ("Top/2").GetComponent<Text> ().text = GetMonsterAttribNumDesc (16);
        // Rows 3, 5 and 7 add the paired attribute (18, 21 or 24) divided by 100 between texts
        // 49/83 and 50. For example, 300 prints as 3.
        AttribTrans.Find ("Top/3").GetComponent<Text> ().text = GetMonsterAttribNumDesc (17) + DescFormat.GetWorldStockDesc (49) + GetMonsterAttribNum (18) / 100 + DescFormat.GetWorldStockDesc (83) + DescFormat.GetWorldStockDesc (50);
        AttribTrans.Find ("Top/4").GetComponent<Text> ().text = GetMonsterAttribNumDesc (19);
        AttribTrans.Find ("Top/5").GetComponent<Text> ().text = GetMonsterAttribNumDesc (20) + DescFormat.GetWorldStockDesc (49) + GetMonsterAttribNum (21) / 100 + DescFormat.GetWorldStockDesc (83) + DescFormat.GetWorldStockDesc (50);
        AttribTrans.Find ("Top/6").GetComponent<Text> ().text = GetMonsterAttribNumDesc (22);
        AttribTrans.Find ("Top/7").GetComponent<Text> ().text = GetMonsterAttribNumDesc (23) + DescFormat.GetWorldStockDesc (49) + GetMonsterAttribNum (24) / 100 + DescFormat.GetWorldStockDesc (83) + DescFormat.GetWorldStockDesc (50);
        AttribTrans.Find ("Top/8").GetComponent<Text> ().text = GetMonsterAttribNumDesc (25);

        // The Home group shows attributes 1 and 14.
        AttribTrans.Find ("Home/1").GetComponent<Text> ().text = GetMonsterAttribNumDesc (1);
        AttribTrans.Find ("Home/2").GetComponent<Text> ().text = GetMonsterAttribNumDesc (14);

    }
    private void InitSkillInfoUI (int skillID, int type) {
        // Each field is blanked before it is filled, so a missing sprite or empty text never shows
        // data left from the last skill opened.
        SkillInfoUITrans.gameObject.SetActive (true);
        SkillInfoUITrans.Find ("Title").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (808); //技能信息

        SkillInfoUITrans.Find ("Desc").GetComponent<Text> ().text = "";

        SkillInfoUITrans.Find ("Icon").GetComponent<Image> ().sprite = null;
        SkillInfoUITrans.Find ("Icon/Text").GetComponent<Text> ().text = "";

        SkillInfoUITrans.Find ("Hint").GetComponent<Text> ().text = "";

        SkillInfoUITrans.Find ("Button/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (111); //我知道了
        CSV.skill_passivity_def SkillPassivityDef = CSV.skill_passivity_def.Get (skillID);

        SkillInfoUITrans.Find ("Desc").GetComponent<Text> ().text = DescFormat.GetDesc (SkillPassivityDef.desc);

        SkillInfoUITrans.Find ("Icon").GetComponent<Image> ().sprite = LoadSprite.GetSkillPassivityIcon (SkillPassivityDef.res_id);

        // The status label depends on whether this monster's SkillList holds the ID, not on the
        // skill table.
        if (MInfo.SkillList.Contains (skillID))
            SkillInfoUITrans.Find ("Icon/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (806); //已开启
        else
            SkillInfoUITrans.Find ("Icon/Text").GetComponent<Text> ().text = DescFormat.GetWorldStockDesc (807);

        SkillInfoUITrans.Find ("Hint").GetComponent<Text> ().text = DescFormat.GetDesc (SkillPassivityDef.monster_skill_tips);
    }
    void OnClose () {
        LoadPanel.ClosePanel (this.gameObject);
    }

    public void OnClickSkillItem (GameObject btn) {
        // The button sits inside a cloned skill item, so the ID comes from its parent's name. A
        // parent with a non-numeric name throws in int.Parse.
        int SkillID = int.Parse (btn.transform.parent.name);
        InitSkillInfoUI (SkillID, 1);
    }

    public void OnCloseSkillInfoUI () {
        SkillInfoUITrans.gameObject.SetActive (false);
    }
    // Update is called once per frame
    void Update () {

    }
}
