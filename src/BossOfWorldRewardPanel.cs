/*
 * Shows what the player earns after a world boss fight: the score gained, plus one icon and amount
 * for each drop listed in definition row 1. The drops are added to DropModule while the list is
 * drawn in Start. Either button closes this panel and the fight panel behind it.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class BossOfWorldRewardPanel : MonoBehaviour {

    private Transform MaterialTrans;
    private Text Title;
    private Text DescText;
    private Button RetBtn;
    private Button TrueBtn;

    private BossOfWorld ThisBossOfWorld;
    private Boss_of_World_def boss_Of_World_Def;

    void Awake()
    {
        boss_Of_World_Def = Boss_of_World_def.Get(1);
        ThisBossOfWorld = PlayerData.Me.GetBossOfWorld();
        MaterialTrans = transform.Find("Material");
        Title = transform.Find("Title").GetComponent<Text>();
        DescText = transform.Find("Desc").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
    }

	void Start () 
    {
        RetBtn.onClick.AddListener(OnClose);
        TrueBtn.onClick.AddListener(OnClose);
        InitDesc();
	}

    private void InitDesc()
    {
        Title.text = DescFormat.GetWorldStockDesc(25);
        DescText.text = DescFormat.GetWorldStockDesc(1327) + ThisBossOfWorld.GetFightGrades;
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        InitRewardList();
    }

    private void InitRewardList()
    {
        MaterialTrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1328);
        // Up to four slots named "0" to "3" sit 200 units apart, starting at -45 × (count − 1);
        // with 3 drops that puts them at -90, 110 and 310.
        int num = -45 * (boss_Of_World_Def.drop_item_type.Length - 1);
        for (int i = 0; i < boss_Of_World_Def.drop_item_type.Length; i++)
        {
            int type = boss_Of_World_Def.drop_item_type[i];
            int id = boss_Of_World_Def.drop_item_id[i];
            int num2 = 0;
            // Drop type 505 takes its amount from FightDrop on the player's record; every other
            // type uses the fixed table quantity.
            if (boss_Of_World_Def.drop_item_type[i] != 505)
            {
                num2 = boss_Of_World_Def.drop_item_quantity[i];
            }
            else
            {
                num2 = ThisBossOfWorld.FightDrop;
            }
            MaterialTrans.Find("" + i).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(type, id);
            MaterialTrans.Find("" + i).localPosition = new Vector3(num + 200 * i, 0, 0);
            MaterialTrans.Find(i + "/Text").GetComponent<Text>().text = "" + num2;
            // Each drop is added to DropModule as soon as it is drawn.
            DropModule.AddDropProp(type, id, num2);
        }
        // Unused slots are moved to x = -10000, out of view, rather than disabled.
        for (int i = boss_Of_World_Def.drop_item_type.Length; i < 4; i++)
        {
            MaterialTrans.Find("" + i).localPosition = new Vector3(-10000, 0, 0);
        }
    }

    /// <summary>
    /// The clicked object's name is its slot index, which is used to read the drop type, id and
    /// table quantity for the info panel.
    /// </summary>
    public void OnClickPropItem(GameObject btn)
    {
        int num = int.Parse(btn.name);
        int pType = boss_Of_World_Def.drop_item_type[num];
        int pID = boss_Of_World_Def.drop_item_id[num];
        int pNumber = boss_Of_World_Def.drop_item_quantity[num];
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(pType, pID, pNumber, false, null, null, false);
    }

    /// <summary>
    /// The fight panel is closed as well, so the player goes straight back to the world boss
    /// screen.
    /// </summary>
    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
        LoadPanel.ClosePanel("BossOfWorldFightPanel");
    }

    void Update()
    {

    }
}
