/*
 * Drives an area bullet that grows from its origin until its scale passes 1 and is then destroyed.
 * Init picks the sprite and the hit box from the hero or the firing building, and it subscribes to
 * the child image's BulletCollision. Every monster the growing collider touches takes damage,
 * computed from an attack result string returned by AIModule.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BulletDiffused : MonoBehaviour
{
    private Image BulletImage;
    private float DiffusedTime = 1;
    
    private Transform ThisBuildTrans;
    private int ThisBuildType;
    private List<DefenseBuild> DefendBuildList;
    // Use this for initialization
    void Start()
    {

    }
    public void Init(Transform buildTrans, int buildType, Transform MonsterTrans)
    {
        // Needs a child named "Image" that carries a BulletCollision and a BoxCollider2D.
        BulletImage = transform.Find("Image").GetComponent<Image>();
        DefendBuildList = PlayerData.Me.GetDefenseBuildList();
        ThisBuildTrans = buildTrans;
        ThisBuildType = buildType;
        int LoadSpriteID = 0;
        if (buildType == 1)
        {
            CSV.role_def cd = CSV.role_def.Get(PlayerData.Me.GetHero().ID);
            LoadSpriteID = cd.fly_effect_id;
        }
        else
        {
            // The building transform's name must begin with an integer index into the defense
            // build list, followed by an underscore. Build type 1 uses the hero's role row
            // instead.
            int currTileTrans = int.Parse(buildTrans.name.Split('_')[0]);
            int BuildingID = DefendBuildList[currTileTrans].ID;
            CSV.building_def PBRow = CSV.building_def.Get(BuildingID);
            LoadSpriteID = PBRow.fly_effect_id;
        }

        this.BulletImage.gameObject.GetComponent<BulletCollision>().SetCallback(Collisioncallback);
        this.BulletImage.sprite = LoadSprite.GetBullet(LoadSpriteID);
        CSV.effect_def EF = CSV.effect_def.Get(LoadSpriteID);
        // The image rect and the trigger box get the same size, so the visible area and the hit
        // area match.
        this.BulletImage.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(EF.scaling_x, EF.scaling_y);
        this.BulletImage.transform.GetComponent<BoxCollider2D>().size = new Vector2(EF.scaling_x, EF.scaling_y);
    }
    /// <summary>
    /// 导弹移动
    /// </summary>
    void MagicMove()
    {
        //当前帧的移动距离
        float dis = (1f/DiffusedTime)*Time.deltaTime;
        // Each frame the scale grows by deltaTime / DiffusedTime. Starting from a scale of 0, the
        // bullet would reach 1 and be destroyed after about DiffusedTime seconds.
        transform.localScale = new Vector3(transform.localScale.x + dis, transform.localScale.y + dis, 1f);
        if (transform.localScale.x > 1)
        {
            Destroy(gameObject);
        }
    }
    void OnTriggerStay2D(Collider2D other)
    {

    }
    public void Collisioncallback(Collider2D other)
    {
        // Ignores colliders whose parent is named "bullet". Any other parent name must parse as an
        // integer index into the home invasion monster list.
        if (other.transform.parent.name != "bullet")
        {
            List<MonsterInfo> MonsterList = PlayerData.Me.GetHomeInvasionMonster();
            int MonsterIndex = int.Parse(other.transform.parent.name);
            string BulletText = string.Empty;
            bool IsCrit = false;
            bool IsBaoji = false;
            int MinusHP = 0;
            // Build type 2 attacks as a defense building. Any other type attacks as the function
            // building of type 7.
            if (ThisBuildType == 2)//防御建筑
            {
                DefenseBuild DB = DefendBuildList[int.Parse(ThisBuildTrans.name.Split('_')[0])];
         
                BulletText = AIModule.DefendBuildAtt(DB, MonsterList[MonsterIndex]);
                // The result string is expected to hold three key=value fields separated by '|'.
                // For example, "a=True|b=False|c=120" gives IsCrit true, IsBaoji false and a base
                // damage of 120.
                IsCrit = bool.Parse(BulletText.Split('|')[0].Split('=')[1]);
                IsBaoji = bool.Parse(BulletText.Split('|')[1].Split('=')[1]);
                // The base damage is scaled by the building's attribute 34 and truncated to an
                // int. With 120 and a factor of 1.5, the damage is 180.
                MinusHP = (int)(int.Parse(BulletText.Split('|')[2].Split('=')[1]) * DefendBuildModule.GetDefendBuildAttrib(DB.ID, 34));
            }
            else//功能建筑
            {
                FunctionBuild FB = BuildGenerate.GetFunctionBuildByType(7);
          
                BulletText = AIModule.FunctionBuildAtt(FB, MonsterList[MonsterIndex]);
                IsCrit = bool.Parse(BulletText.Split('|')[0].Split('=')[1]);
                IsBaoji = bool.Parse(BulletText.Split('|')[1].Split('=')[1]);
                MinusHP = (int)(int.Parse(BulletText.Split('|')[2].Split('=')[1]) * BuildGenerate.GetBuildAttrib(FB, 34));
            }
            MonsterList[MonsterIndex].Hp -= MinusHP;
            string textString = string.Empty;
            // A non-crit hit formats the damage into description 1. A crit appends description 547
            // when IsBaoji is set, and otherwise shows the bare number.
            if (!IsCrit)
            {
                textString = string.Format(DescFormat.GetWorldStockDesc(1), MinusHP);
            }
            else
            {
                if (IsBaoji)
                {
                    textString = MinusHP + DescFormat.GetWorldStockDesc(547);//暴击
                }
                else
                {
                    textString = MinusHP + "";
                }
            }

            Transform DefTrans = AIModule.GetMonsterTrans(MonsterIndex);
            // The damage text is shown only when the monster still has a transform; HP has already
            // been reduced either way.
            if(DefTrans != null)
            {
                 DefTrans.GetComponent<MonsterAI>().DamageText(textString);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        MagicMove();
    }
}
