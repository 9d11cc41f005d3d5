/*
 * Moves a projectile in a straight line from a defense build or the hero toward a monster, sizes
 * its sprite and collider from effect table data, and on a hit rolls damage, subtracts it from the
 * monster's HP and shows a damage label. Init must run right after spawning, because it caches the
 * shooter, the defense build list and the travel direction that Update uses every frame. A
 * BulletCollision component on the child Image reports contacts to Collisioncallback. The bullet
 * destroys itself on a monster hit, when its shooter transform is null, or once it leaves a
 * 1200-unit square.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BulletMove : MonoBehaviour
{
    Image BulletImage;
    /// <summary>
    /// Unit vector pointing from the target monster to the bullet's spawn point; movement subtracts
    /// it, so the bullet travels toward the monster.
    /// </summary>
    Vector3 MoveDir;

    /// <summary>
    /// Shooter transform; for builds, its name holds the index into DefendBuildList before the
    /// first '_'. If it is null at collision time, the bullet is destroyed without dealing damage.
    /// </summary>
    Transform ThisBuildTrans;
    int ThisBuildType;

    List<DefenseBuild> DefendBuildList;

    /// <summary>
    /// Travel speed in local units per second; at 60 frames per second each step is about 13.3
    /// units.
    /// </summary>
    float speed = 800;

    // Use this for initialization
    void Start()
    {

    }


    public void Init(Transform buildTrans, int buildType, Transform MonsterTrans)
    {
        BulletImage = transform.Find("Image").GetComponent<Image>();
        DefendBuildList = PlayerData.Me.GetDefenseBuildList();

        ThisBuildTrans = buildTrans;
        ThisBuildType = buildType;
        int effect_id = 0;
        if (buildType == (int)BuildGenerate.HeroOrBuild.HeroBuild)
        {
            effect_id = CSV.role_def.Get(PlayerData.Me.GetHero().ID).fly_effect_id;
        }
        else
        {
            // A build transform named like '3_x' gives index 3 into the player's defense build
            // list, and that entry supplies the building table ID.
            int BuildID = DefendBuildList[int.Parse(buildTrans.name.Split('_')[0])].ID;
            effect_id = CSV.building_def.Get(BuildID).fly_effect_id;
        }

        // The direction is computed once from the spawn point and never updated, so the bullet
        // does not follow a monster that moves afterwards.
        Vector2 p_Direction = (transform.localPosition - MonsterTrans.localPosition).normalized;

        BulletImage.gameObject.GetComponent<BulletCollision>().SetCallback(Collisioncallback);

        BulletImage.sprite = LoadSprite.GetBullet(effect_id);
        CSV.effect_def sp = CSV.effect_def.Get(effect_id);
        BulletImage.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(sp.scaling_x, sp.scaling_y);
        // The collider is half as wide as the sprite along the travel axis but just as tall, so
        // only the middle half of the sprite's length registers hits.
        BulletImage.transform.GetComponent<BoxCollider2D>().size = new Vector2(sp.scaling_x / 2, sp.scaling_y);


        MoveDir = p_Direction;//移动方向

        // Points the image's local x axis along the travel direction so the sprite faces the way
        // it flies.
        BulletImage.transform.right = -p_Direction;

        transform.localPosition = transform.localPosition - MoveDir * 10;//子弹起始点就是从目标怪物身上发出，所以先位移一点去开始做动画
    }





    /// <summary>
    /// 魔法球移动
    /// </summary>
    void MagicMove()
    {
        transform.localPosition = transform.localPosition - MoveDir * speed * Time.deltaTime;//子弹直线朝着目标位置飞去

        //飞出去很远
        if (Mathf.Abs(transform.localPosition.x) > 1200 || Mathf.Abs(transform.localPosition.y) > 1200)
        {
            // A bullet that leaves the ±1200 square on either local axis is removed, so bullets
            // that miss do not keep flying forever.
            Destroy(gameObject);
        }
    }



    void OnTriggerStay2D(Collider2D other)
    {
    }





    public void Collisioncallback(Collider2D other)
    {


        // Without a shooter no attack stats can be read, so any contact simply removes the bullet.
        if (ThisBuildTrans != null)
        {
            //碰撞的是怪物
            if (other.transform.parent.name != "bullet")
            {
                // Anything whose parent is not named 'bullet' is treated as a monster, and its
                // parent's name is parsed as the index into the invasion monster list. Contact
                // with another bullet does nothing, and this bullet keeps flying.
                List<MonsterInfo> _MonsterList = PlayerData.Me.GetHomeInvasionMonster();
                int MonsterOnlyId = int.Parse(other.transform.parent.name);

                string p_damageStatus = string.Empty;
                bool is_miss = false;
                bool is_crit = false;
                int damage = 0;

                if (ThisBuildType == (int)BuildGenerate.HeroOrBuild.Build)
                {
                    DefenseBuild decBuildInfo = DefendBuildList[int.Parse(ThisBuildTrans.name.Split('_')[0])];
                    // The attack result is a '|'-separated string of key=value pairs holding the
                    // miss flag, the crit flag and the raw damage, in that order.
                    p_damageStatus = AIModule.DefendBuildAtt(decBuildInfo, _MonsterList[MonsterOnlyId]);
                    is_miss = bool.Parse(p_damageStatus.Split('|')[0].Split('=')[1]); //是否未命中
                    is_crit = bool.Parse(p_damageStatus.Split('|')[1].Split('=')[1]);//是否暴击
                    // Raw damage is scaled by the build's killdamage attribute and truncated; for
                    // example, 40 × 1.25 gives 50.
                    damage = (int)(int.Parse(p_damageStatus.Split('|')[2].Split('=')[1]) * DefendBuildModule.GetDefendBuildAttrib(decBuildInfo.ID, (int)Property.killdamage));//怪物受到的伤害


                }
                else//玩家攻击
                {
                    // Hero shots take their stats from the Trap function build, not from the hero.
                    FunctionBuild heroATTBuid = BuildGenerate.GetFunctionBuildByType((int)FunctionBuild.fields.Trap);
                    p_damageStatus = AIModule.FunctionBuildAtt(heroATTBuid, _MonsterList[MonsterOnlyId]);
                    is_miss = bool.Parse(p_damageStatus.Split('|')[0].Split('=')[1]); //是否未命中
                    is_crit = bool.Parse(p_damageStatus.Split('|')[1].Split('=')[1]);//是否暴击
                    damage = (int)(int.Parse(p_damageStatus.Split('|')[2].Split('=')[1]) * BuildGenerate.GetBuildAttrib(heroATTBuid, (int)Property.killdamage));//怪物受到的伤害
                }


                // The HP change is written into the shared monster list entry, so any other code
                // reading that list sees it at once.
                _MonsterList[MonsterOnlyId].Hp -= damage;

                //伤害数字
                string damageTex = string.Empty;
                if (is_miss)
                {
                    if (is_crit)//暴击
                    {
                        damageTex = damage + DescFormat.GetWorldStockDesc(547);//damage
                    }
                    else
                    {
                        damageTex = "" + damage;
                    }

                }
                else//未命中
                {
                    damageTex = string.Format(DescFormat.GetWorldStockDesc(1), damage);
                }

                Transform MonsterTrans = AIModule.GetMonsterTrans(MonsterOnlyId);
                // The monster's transform may already be gone. In that case the label is skipped,
                // but the HP change stands and the bullet is still destroyed.
                if (MonsterTrans != null)
                {
                    MonsterTrans.GetComponent<MonsterAI>().DamageText(damageTex);
                }
                Destroy(gameObject);
            }
        }
        else
        {
            Destroy(gameObject);
        }

    }

    // Update is called once per frame
    void Update()
    {
        MagicMove();
    }



}
