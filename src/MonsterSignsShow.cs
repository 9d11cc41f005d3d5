/*
 * Shows one monster group's count and capture marker. The text after the underscore in the
 * parent's name gives the monster id, and this object's own name indexes that monster's race model
 * list. Every frame it rereads the count, writes "Num/MaxNum", and scales the image by x/(x+para),
 * where x is the count over the table's max_unit_num.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class MonsterSignsShow : MonoBehaviour
{
    private RaceInfo raceInfo;
    private RaceModelInfo raceModelInfo;
    private int MonsterID;
    private HeroInfo hero;
    private Text NumText;
    private Text NameText;
    private float ImagePara;
    private int MaxNum;
    private Image MonsterImage;
    void Start()
    {
        MonsterImage = transform.Find("Image").GetComponent<Image>();
        string tempStr = transform.parent.name;
        MonsterID = int.Parse(tempStr.Split('_')[1]);
        hero = PlayerData.Me.GetHero();
        raceInfo = PlayerData.Me.GetRaceDic()[MonsterID + ""];
        raceModelInfo = raceInfo.RaceModelList[int.Parse(this.transform.name)];
        NumText = transform.Find("Num").GetComponent<Text>();
        NameText = transform.Find("Name").GetComponent<Text>();
        monster_grow monster = monster_grow.Get(MonsterID);
        MaxNum = monster.max_unit_num;
        ImagePara = monster.monster_team_pic_para;
    }

    private void UpdateMonsterNum()
    {

		monster_def def = monster_def.Get (MonsterID);
        NameText.text = DescFormat.GetDesc(def.monster_name);
        raceInfo = PlayerData.Me.GetRaceDic()[MonsterID + ""];
        raceModelInfo = raceInfo.RaceModelList[int.Parse(this.transform.name)];
        NumText.text = raceModelInfo.Num + "/" + raceModelInfo.MaxNum;
        float tempX = (float)(raceModelInfo.Num * 1f / MaxNum);
        // Example: 5 of 10 with para 0.5 gives x = 0.5 and a scale of 0.5/1.0 = 0.5. The scale
        // approaches 1 as the count grows and is 0 at a count of 0 when para is positive.
        float tempvalue = tempX / (tempX + ImagePara);
        MonsterImage.transform.localScale = Vector3.one * tempvalue;
    }

    void Update()
    {
        UpdateMonsterNum();
        // The Capture child is shown only while the hero uses an elfball whose type_para1 equals
        // this monster id, and is hidden in every other case.
        if (hero.heroState.IsUseElfball)
        {
            int monsterID = (int)item_auxiliary_def.Get(hero.heroState.ElfballID).type_para1;
            if (monsterID == MonsterID)
            {
                if (!transform.Find("Capture").gameObject.activeSelf)
                {
					transform.Find("Capture").gameObject.SetActive(true);
                }
            }
            else
            {
                if (transform.Find("Capture").gameObject.activeSelf)
                {
					transform.Find("Capture").gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (transform.Find("Capture").gameObject.activeSelf)
            {
				transform.Find("Capture").gameObject.SetActive(false);
            }
        }
    }
}
