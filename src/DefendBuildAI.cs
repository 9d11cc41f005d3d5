/*
 * Runs one defensive building on the home map during an animal invasion. Start binds the building
 * record from the numeric prefix of the GameObject name, finds the UI nodes and the shared
 * invasion monster list, and computes the attack interval. Each frame Update refreshes the health
 * bar. While an invasion runs and the round module is closed, FindAttTarget picks targets by the
 * building's home_attack_type and calls AttDamge. AttDamge either subtracts damage from the shared
 * MonsterInfo entries and shows floating text on the monster, or fires a bullet.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class DefendBuildAI : MonoBehaviour
{
    private List<DefenseBuild> DefendBuildList;
    private List<MonsterInfo> MonsterList;
    private DefenseBuild ThisDefendBuild;
    private ExplorationSchedule ThisExplorationSchedule;
    private Transform DamageHintTrans, DamageListTrans, BulletItem, BulletListTrans, HpSlider;
    private float AttST;
    private float AttSpeed = 1;
    private HomeInvasionInfo homeInvasion;
    private bool IsDead;

    // Use this for initialization
    void Start()
    {

        Transform panel = LoadPanel.GetPanelTrans("HomePanel");
        BulletItem = panel.Find("Image/BulletItem");
        BulletListTrans = panel.Find("Image/BulletList");
        DamageHintTrans = this.transform.Find("Damage");
        DamageListTrans = this.transform.Find("DamageList");
        DefendBuildList = PlayerData.Me.GetDefenseBuildList();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        HpSlider = transform.Find("Hp/Image");
        MonsterList = PlayerData.Me.GetHomeInvasionMonster();
        // The name must start with an index followed by '_'. For example "3_x" binds
        // DefendBuildList[3]; a name without a numeric prefix makes int.Parse throw in Start.
        ThisDefendBuild = DefendBuildList[int.Parse(this.name.Split('_')[0])];
        homeInvasion = PlayerData.Me.GethomeInvasion();

        // The attack interval in seconds is para4 + para5 / attrib14 ^ para6, so a larger
        // attribute 14 shortens it. For example para4 0.5, para5 2, attribute 4 and para6 1 give
        // 0.5 + 2/4 = 1.0 s. An attribute of 0 with a positive exponent makes the interval
        // infinite, and the building then never fires.
        AttSpeed = CSV.game_para.Get(4).para + CSV.game_para.Get(5).para /
         Mathf.Pow(DefendBuildModule.GetDefendBuildAttrib(ThisDefendBuild.ID, 14), CSV.game_para.Get(6).para);
    }
    private void FindAttTarget()
    {

        // AttST holds the time of the last attempt, so there is at most one volley per AttSpeed
        // seconds. Attack types other than 2 and 3 still reset the timer but do nothing.
        if (Time.time - AttST > AttSpeed)
        {
            CSV.building_def ThisDefBuildDef = CSV.building_def.Get(ThisDefendBuild.ID);
            //根据类型找寻目标
            if (ThisDefBuildDef.home_attack_type == 2)
            {
                FindAttTarget_1();
            }
            else if (ThisDefBuildDef.home_attack_type == 3)
            {
                FindAttTarget_2();
            }
            AttST = Time.time;
        }
    }
    /// <summary>
    /// 寻找敌人1(优先攻击第一进入攻击范围的敌人)
    /// </summary>
    private void FindAttTarget_1()
    {
        CSV.building_def ThisDefBuildDef = CSV.building_def.Get(ThisDefendBuild.ID);
        // Keeps the nearest living monster within range. The large starting distance is beaten by
        // any real distance, and min_index -1 means nothing was found.
        float min_distance = 100000000f;
        int min_index = -1;
        for (int i = 0; i < MonsterList.Count; i++)
        {
            if (MonsterList[i].Hp > 0)
            {
                //建筑位置的世界坐标
                Vector2 BPos = MapLatticeData.BoxToPosition(new Vector2(ThisDefendBuild.x, ThisDefendBuild.y));
                //建筑图片
                Sprite ThisAnimalSP = LoadSprite.GetBuildElement("" + CSV.building_def.Get(ThisDefendBuild.ID).res_id);
                // Both positions are shifted by half their sprite size minus 20, so the distance
                // is taken between rough sprite centres rather than grid anchors.
                BPos.x += ThisAnimalSP.rect.width / 2 - 20;
                BPos.y += ThisAnimalSP.rect.height / 2 - 20;
                //怪物位置世界坐标
                Vector2 MPos = MapLatticeData.BoxToPosition(new Vector2(MonsterList[i].x, MonsterList[i].y));
                //怪物图片
                ThisAnimalSP = LoadSprite.GetUnitPicture("" + CSV.monster_def.Get(MonsterList[i].ID).res_id);
                MPos.x += ThisAnimalSP.rect.width / 2 - 20;
                MPos.y += ThisAnimalSP.rect.height / 2 - 20;
                //与怪物的距离
                float _distance = GetSceneInfo.GetDistance(MPos, BPos);
                // Range is home_attack_vision times 40 world units, so vision 3 covers 120.
                // Because the comparison is strict, a tie keeps the lower index.
                if (_distance <= ThisDefBuildDef.home_attack_vision * 40f && _distance < min_distance)
                {
                    min_distance = _distance;
                    min_index = i;
                }
            }
        }
        //锁定并攻击
        if (min_index >= 0)
        {
            AttDamge(min_index);
        }
    }
    /// <summary>
    /// 寻找敌人2(范围攻击)
    /// </summary>
    private void FindAttTarget_2()
    {
        CSV.building_def ThisDefBuildDef = CSV.building_def.Get(ThisDefendBuild.ID);
        // Collects every living monster in range, and the building strikes each of them in the
        // same volley.
        List<int> dList = new List<int>();
        for (int i = 0; i < MonsterList.Count; i++)
        {
            if (MonsterList[i].Hp > 0)
            {
                //建筑位置的世界坐标
                Vector2 BPos = MapLatticeData.BoxToPosition(new Vector2(ThisDefendBuild.x, ThisDefendBuild.y));
                //建筑图片
                Sprite ThisAnimalSP = LoadSprite.GetBuildElement("" + CSV.building_def.Get(ThisDefendBuild.ID).res_id);
                BPos.x += ThisAnimalSP.rect.width / 2 - 20;
                BPos.y += ThisAnimalSP.rect.height / 2 - 20;
                //怪物位置世界坐标
                Vector2 MPos = MapLatticeData.BoxToPosition(new Vector2(MonsterList[i].x, MonsterList[i].y));
                //怪物图片
                ThisAnimalSP = LoadSprite.GetUnitPicture("" + CSV.monster_def.Get(MonsterList[i].ID).res_id);
                MPos.x += ThisAnimalSP.rect.width / 2 - 20;
                MPos.y += ThisAnimalSP.rect.height / 2 - 20;
                //与怪物的距离
                float _distance = GetSceneInfo.GetDistance(MPos, BPos);
                if (_distance <= ThisDefBuildDef.home_attack_vision * 40f)
                {
                    dList.Add(i);
                }
            }
        }
        //锁定并攻击
        if (dList.Count > 0)
        {
            for (int i = 0; i < dList.Count; i++)
            {
                AttDamge(dList[i]);
            }
        }
    }
    //打击函数
    private void AttDamge(int AttTargetIndex)
    {
        AttST = Time.time;
        CSV.building_def tempBuild = CSV.building_def.Get(ThisDefendBuild.ID);
        // Building type 3 deals no damage here; it spawns a bullet through InitBullet instead.
        if (tempBuild.building_type != 3)
        {
            //判断打击类型
            string ret = AIModule.DefendBuildAtt(ThisDefendBuild, MonsterList[AttTargetIndex]);
            // The result from AIModule.DefendBuildAtt is read by position as '|'-separated
            // key=value fields: hit, crit, base damage. For example "a=True|b=False|c=50" with
            // attribute 34 of 1.2 gives 60 after truncation.
            bool isHit = bool.Parse(ret.Split('|')[0].Split('=')[1]);
            bool isCrit = bool.Parse(ret.Split('|')[1].Split('=')[1]);
            int damageValue = (int)(int.Parse(ret.Split('|')[2].Split('=')[1]) * DefendBuildModule.GetDefendBuildAttrib(ThisDefendBuild.ID, 34));
            // Damage is subtracted even on a miss, so Hp can fall below zero; the Hp > 0 checks
            // treat that as dead.
            MonsterList[AttTargetIndex].Hp -= damageValue;
            string findresult = "";
            if (isHit)
            {
                if (isCrit)
                {
                    findresult = damageValue + DescFormat.GetWorldStockDesc(547);
                }
                else
                {
                    findresult = damageValue + "";
                }
            }
            else
            {
                findresult = string.Format(DescFormat.GetWorldStockDesc(1), damageValue);
            }
            // The monster Transform is fetched by the same list index, so the list and the spawned
            // monster objects must stay in the same order. A null result only skips the floating
            // text.
            Transform target = AIModule.GetMonsterTrans(AttTargetIndex);
            if (target != null)
            {
                target.GetComponent<MonsterAI>().DamageText(findresult);
            }
        }
        else
        {
            //防御建筑是箭塔
            InitBullet(AttTargetIndex);
        }
    }
    // 飘字
    public void DamageText(string DamageHint)
    {
        Vector3 _pos = new Vector3(-1, -1);
        if (DamageListTrans.childCount > 0)
        {
            _pos = DamageListTrans.GetChild(DamageListTrans.childCount - 1).localPosition;
        }
        Transform temp = Object.Instantiate(DamageHintTrans);
        temp.gameObject.SetActive(true);
        temp.SetParent(gameObject.transform);
        temp.localScale = Vector2.one;
        temp.localPosition = gameObject.transform.Find("Image").localPosition;
        temp.GetComponent<Text>().text = DamageHint;
    }
    void UpdateHp()
    {
      
        if (homeInvasion.InvasionIsHappen)
        {
            if (!HpSlider.parent.gameObject.activeSelf)
            {
                HpSlider.parent.gameObject.SetActive(true);
            }
            HpSlider.GetComponent<Image>().fillAmount = ThisDefendBuild.Hp * 1.0f / ThisDefendBuild.MaxHp;

            // Destroy takes effect at the end of the frame, so IsDead blocks a repeat call. A
            // zero-HP building is removed whether or not an invasion is active.
            if (ThisDefendBuild.Hp <= 0 && !IsDead)
            {
                Destroy(gameObject);
                IsDead = true;
            }
        }
        else
        {
            if (HpSlider.parent.gameObject.activeSelf)
            {
                HpSlider.parent.gameObject.SetActive(false);
            }
            if (ThisDefendBuild.Hp <= 0 && !IsDead)
            {
                Destroy(gameObject);
                IsDead = true;
            }
        }
    }
    //箭塔发射子弹
    private void InitBullet(int AttTargetIndex)
    {
        Transform target = AIModule.GetMonsterTrans(AttTargetIndex);
        if (target != null)
        {
            Transform newBullet = Object.Instantiate(BulletItem);
            newBullet.gameObject.SetActive(true);
            newBullet.name = "bullet";
            newBullet.SetParent(BulletListTrans);
            newBullet.localScale = Vector3.one;
            Sprite targetSprite = transform.Find("Image").GetComponent<Image>().sprite;
            newBullet.position = transform.Find("Image").position;
            // The BulletMove component receives this transform, the value 2 and the target.
            newBullet.GetComponent<BulletMove>().Init(transform, 2, target);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // All per-frame work pauses while TimeSchedule reports a timeout or while GuideID is 111.
        if (!TimeSchedule.Me.GetIsTimeOut() && ThisExplorationSchedule.GuideID != 111)
        {
            UpdateHp();
            if (homeInvasion.InvasionIsHappen && !HomePanel.Me.GetIsOpenRoundModule() && ThisDefendBuild.Hp > 0)
            {
                FindAttTarget();
            }

        }
    }
}
