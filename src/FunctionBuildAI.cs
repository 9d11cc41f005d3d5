/*
 * Runs one function building (device) on the home map during an animal invasion. Start binds the
 * building record from the numeric prefix of the GameObject name, then reads its device
 * definition, the hero and the shared monster list. Each frame UpdateHp syncs the durability bar
 * and the ruins sprite. Only devices of type 7 attack: they choose targets by the hero's
 * home_attack_type, and AttDamge applies damage to the shared MonsterInfo entries and shows text
 * on the monster.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class FunctionBuildAI : MonoBehaviour
{
    private List<FunctionBuild> FunctionBuildList;
    private FunctionBuild ThisFunctionBuild;
    private Transform DamageHintTrans, DamageListTrans, HpSlider;
    private HomeInvasionInfo homeInvasion;
    private CSV.device_def DeviceDef;
    private HeroInfo hero;
    private List<MonsterInfo> MonsterList;
	bool IsDead;
    private ExplorationSchedule ThisExplorationSchedule;
    private float AttST;
    private float AttSpeed = 1;

    // Use this for initialization
    void Start()
    {
        DamageHintTrans = this.transform.Find("Damage");
        DamageListTrans = this.transform.Find("DamageList");
        HpSlider = transform.Find("Hp/Image");
        FunctionBuildList = PlayerData.Me.GetFuncionBuildList();
        homeInvasion = PlayerData.Me.GethomeInvasion();
        MonsterList = PlayerData.Me.GetHomeInvasionMonster();
        ThisFunctionBuild = FunctionBuildList[int.Parse(this.name.Split('_')[0])];
        DeviceDef = CSV.device_def.Get(ThisFunctionBuild.ID);
        hero = PlayerData.Me.GetHero();
        ThisExplorationSchedule = PlayerData.Me.GetexplorationSchedule();
        // Uses the same interval formula as the defensive building, with this building's attribute
        // 14 taken from BuildGenerate.
        AttSpeed = CSV.game_para.Get(4).para + CSV.game_para.Get(5).para /
         Mathf.Pow(BuildGenerate.GetBuildAttrib(ThisFunctionBuild, 14), CSV.game_para.Get(6).para);
    }
    private void FindAttTarget()
    {
        if (Time.time - AttST > AttSpeed)
        {
            // The targeting mode comes from the hero's role definition, not from the building's
            // definition.
            CSV.role_def ThisRoleDef = CSV.role_def.Get(hero.ID);
            //根据类型找寻目标
            if (ThisRoleDef.home_attack_type == 2)
            {
                FindAttTarget_1();
            }
            else if (ThisRoleDef.home_attack_type == 3)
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
        float min_distance = 100000000f;
        int min_index = -1;
        for (int i = 0; i < MonsterList.Count; i++)
        {
            if (MonsterList[i].Hp > 0)
            {
                // Distance is measured between the raw grid coordinates of the monster and the
                // device's configured position, with no world conversion, and compared against
                // attribute 35. The nearest living monster in range wins.
                float _distance = GetSceneInfo.GetDistance(new Vector2(MonsterList[i].x, MonsterList[i].y), new Vector2(DeviceDef.device_position_x, DeviceDef.device_position_y));
                if (_distance <= BuildGenerate.GetBuildAttrib(ThisFunctionBuild, 35) && _distance < min_distance)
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
    //寻找2攻击多个目标
    private void FindAttTarget_2()
    {
        // Every living monster within attribute 35 is struck in the same volley.
        List<int> dList = new List<int>();
        for (int i = 0; i < MonsterList.Count; i++)
        {
            if (MonsterList[i].Hp > 0)
            {
                float _distance = GetSceneInfo.GetDistance(new Vector2(MonsterList[i].x, MonsterList[i].y), new Vector2(DeviceDef.device_position_x, DeviceDef.device_position_y));
                if (_distance <= BuildGenerate.GetBuildAttrib(ThisFunctionBuild, 35))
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
        //判断伤害类型
        string ret = AIModule.FunctionBuildAtt(ThisFunctionBuild, MonsterList[AttTargetIndex]);
        // Parses the positional hit|crit|damage fields. The damage is scaled by attribute 34,
        // truncated, and subtracted even on a miss.
        bool isHit = bool.Parse(ret.Split('|')[0].Split('=')[1]);
        bool isCrit = bool.Parse(ret.Split('|')[1].Split('=')[1]);
        int damageValue = (int)(int.Parse(ret.Split('|')[2].Split('=')[1]) * BuildGenerate.GetBuildAttrib(ThisFunctionBuild, 34));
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
       
        Transform target = AIModule.GetMonsterTrans(AttTargetIndex);
        if (target != null)
        {
            target.GetComponent<MonsterAI>().DamageText(findresult);
        }
    }
    // 飘字
    public  void DamageText(string DamageHint)
    {
        Vector3 _pos = new Vector3(-1, -1);
        if (DamageListTrans.childCount > 0)
        {
            _pos = DamageListTrans.GetChild(DamageListTrans.childCount - 1).localPosition;
        }
        Transform temp = Instantiate(DamageHintTrans);
        temp.gameObject.SetActive(true);
        // The clone is parented to DamageList so the floating text stays grouped under this
        // building.
        temp.SetParent(DamageListTrans);
        temp.localScale = Vector2.one;
        temp.localPosition = gameObject.transform.Find("Image").localPosition;
        temp.GetComponent<Text>().text = DamageHint;
    }
    void UpdateHp()
    {
        if (homeInvasion.InvasionIsHappen)
        {
            // The bar shows only for devices that are built, and only while an invasion runs.
            if (ThisFunctionBuild.IsBuild)
            {
                if (!HpSlider.parent.gameObject.activeSelf)
                {
                    HpSlider.parent.gameObject.SetActive(true);
                }

            }
            else
            {

                HpSlider.parent.gameObject.SetActive(false);
            }
            // Type 7 measures durability against attribute 1; other types measure it against their
            // abrasion value. For example Durable 30 of 120 fills 0.25.
            if (DeviceDef.device_type != 7)
            {
                transform.Find("Hp/Image").GetComponent<Image>().fillAmount = ThisFunctionBuild.Durable * 1.0f / BuildGenerate.GetBuildAbrasion(ThisFunctionBuild.ID);
            }
            else
            {
                transform.Find("Hp/Image").GetComponent<Image>().fillAmount = ThisFunctionBuild.Durable * 1.0f / BuildGenerate.GetBuildAttrib(ThisFunctionBuild, 1);
            }

            // At zero durability the image switches once to the BuildRuins sprite at native size;
            // IsDead guards the switch.
            if (ThisFunctionBuild.Durable <= 0 && !IsDead)
            {
                transform.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetDevice("BuildRuins");
                transform.Find("Image").GetComponent<Image>().SetNativeSize();
                IsDead = true;
				HpSlider.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            if (HpSlider.parent.gameObject.activeSelf)
            {
                HpSlider.parent.gameObject.SetActive(false);
            }
        }

        // Restores the normal sprite once durability is above zero while the ruins sprite shows.
        // This runs even outside an invasion and depends on the loaded sprite being named
        // BuildRuins.
        if (ThisFunctionBuild.Durable > 0 && transform.Find("Image").GetComponent<Image>().sprite.name == "BuildRuins")
        {
            transform.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetDevice("" + DeviceDef.res_id);
            transform.Find("Image").GetComponent<Image>().SetNativeSize();
        }
        // Negative durability left by overkill damage is clamped to zero after the bar has been
        // drawn.
        if (ThisFunctionBuild.Durable < 0)
        {
            ThisFunctionBuild.Durable = 0;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (!TimeSchedule.Me.GetIsTimeOut() && ThisExplorationSchedule.GuideID != 111)
        {
            UpdateHp();
            // Only type 7 devices attack, and the condition checks Durable rather than whether an
            // invasion is running.
            if (DeviceDef.device_type == 7 && !HomePanel.Me.GetIsOpenRoundModule() && ThisFunctionBuild.Durable > 0)
            {
                FindAttTarget();
            }
        }
    }
}
