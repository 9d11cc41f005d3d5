/*
 * Panel for buying extra world-boss fight attempts, driven by row 1 of Boss_of_World_def and the
 * player's BossOfWorld counters. It shows attempts used against the limit and lays out the item
 * costs, whose amounts grow with mBoughtTimes. A diamond cost is added once mBoughtTimes reaches
 * diamond_cost_times. The confirm button rechecks the attempt limit and the same costs before
 * sending a buy request and opening the loading overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class RecoveryTimesPanel : MonoBehaviour {
    private Transform MaterialTrans;
    private Text Title;
    private Text HintText;
    private Text TimesText;
    private Button RetBtn;
    private Button TrueBtn;

    private BossOfWorld ThisBossOfWorld;
    /// <summary>
    /// Config row 1. Its arrays cost_item_type, cost_item_id, cost_item_quantity and
    /// cost_item_quantity_add are all read with the same index i.
    /// </summary>
    private CSV.Boss_of_World_def boss_Of_World_Def;
    
    void Awake () {
        boss_Of_World_Def = CSV.Boss_of_World_def.Get(1);
        ThisBossOfWorld = PlayerData.Me.GetBossOfWorld();
        MaterialTrans = transform.Find("Material");
        Title = transform.Find("Title").GetComponent<Text>();
        HintText = transform.Find("Hint").GetComponent<Text>();
        TimesText = transform.Find("Times").GetComponent<Text>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        TrueBtn = transform.Find("Button").GetComponent<Button>();
    }
    void Start () {
        RetBtn.onClick.AddListener(OnClose);
        TrueBtn.onClick.AddListener(OnClickTrueBtn);

        InitDesc();
        InitMaterial();
    }

    void InitDesc()
    {
        Title.text = DescFormat.GetWorldStockDesc(1308);
        HintText.text = DescFormat.GetWorldStockDesc(1311);
        TimesText.text = DescFormat.GetWorldStockDesc(1312) + ThisBossOfWorld.HaveFightTimes + "/" + boss_Of_World_Def.battle_time_limit;
        (TrueBtn.transform.Find("Text")).GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1308);
    }

    /// <summary>
    /// Num is the count of visible slots: one per cost item, plus one for diamonds once
    /// mBoughtTimes &gt;= diamond_cost_times. Slots are centred 150 apart using x = -75 * (Num - 1)
    /// + 150 * i, so two items plus diamonds sit at -150, 0 and 150.
    /// </summary>
    void InitMaterial()
    {
        int Num = boss_Of_World_Def.cost_item_id.Length;
        if (ThisBossOfWorld.mBoughtTimes >= boss_Of_World_Def.diamond_cost_times)
        {
            Num++;
        }

        float Density = -75 * (Num - 1);
        for (int i = 0; i < boss_Of_World_Def.cost_item_id.Length; i++)
        {
            int PropType = boss_Of_World_Def.cost_item_type[i];
            int PropID = boss_Of_World_Def.cost_item_id[i];

            (MaterialTrans.Find("" + i).GetComponent<Image>()).sprite = LoadSprite.GetMaterialSprite(PropType, PropID);
            MaterialTrans.Find("" + i).localPosition = new Vector3(Density + 150 * i, 0.0f, 0.0f);

            // Each earlier purchase raises the price: quantity 2, add 1 and 3 previous purchases
            // need 5. A shortfall is shown as have/need wrapped in a colour tag.
            int NeedNum = boss_Of_World_Def.cost_item_quantity[i] + boss_Of_World_Def.cost_item_quantity_add[i] * ThisBossOfWorld.mBoughtTimes;
            int HaveNum = BackpackModule.GetPropNum(PropType, PropID);
            if (NeedNum > HaveNum)
            {
                (MaterialTrans.Find("" + i + "/Text")).GetComponent<Text>().text = "<color=#ab0e0e>" + HaveNum + "/" + NeedNum + "</color>";
            }
            else
            {
                (MaterialTrans.Find("" + i + "/Text")).GetComponent<Text>().text = HaveNum + "/" + NeedNum;
            }
        }
        // The diamond slot takes the index right after the last item slot and compares
        // diamond_cost with the player's Diamond balance.
        if (ThisBossOfWorld.mBoughtTimes >= boss_Of_World_Def.diamond_cost_times)
        {
            int PropType = 200;
            int PropID = 1;
            int index = boss_Of_World_Def.cost_item_id.Length;
            (MaterialTrans.Find("" + index).GetComponent<Image>()).sprite = LoadSprite.GetMaterialSprite(PropType, PropID);
            MaterialTrans.Find("" + index).localPosition = new Vector3(Density + 150 * index, 0.0f, 0.0f);

            int NeedNum = boss_Of_World_Def.diamond_cost;
            int HaveDiamondNum = PlayerData.Me.GetGProperty().Diamond;
            if (NeedNum > HaveDiamondNum)
            {
                (MaterialTrans.Find("" + index + "/Text")).GetComponent<Text>().text = "<color=#ab0e0e>" + HaveDiamondNum + "/" + NeedNum + "</color>";
            }
            else
            {
                (MaterialTrans.Find("" + index + "/Text")).GetComponent<Text>().text = HaveDiamondNum + "/" + NeedNum;
            }
        }
        
        // Slots from Num up to 3 are moved off-screen; the layout provides four.
        for (int i = Num; i < 4; i++)
        {
            MaterialTrans.Find("" + i).localPosition = new Vector3(-10000.0f, 0.0f, 0.0f);
        }
    }

    /// <summary>
    /// Applies the same per-item need formula and diamond threshold as InitMaterial and returns
    /// false at the first shortfall.
    /// </summary>
    bool MaterialIsEnought()
    {
        for (int i = 0; i < boss_Of_World_Def.cost_item_id.Length; i++)
        {
            int PropType = boss_Of_World_Def.cost_item_type[i];
            int PropID = boss_Of_World_Def.cost_item_id[i];

            int NeedNum = boss_Of_World_Def.cost_item_quantity[i] + boss_Of_World_Def.cost_item_quantity_add[i] * ThisBossOfWorld.mBoughtTimes;
            int HaveNum = BackpackModule.GetPropNum(PropType, PropID);
            if (NeedNum > HaveNum)
            {
                return false;
            }
        }
        if (ThisBossOfWorld.mBoughtTimes >= boss_Of_World_Def.diamond_cost_times)
        {
            int NeedNum = boss_Of_World_Def.diamond_cost;
            int HaveDiamondNum = PlayerData.Me.GetGProperty().Diamond;
            if (NeedNum > HaveDiamondNum)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Deducts each cost item using the same need formula; diamonds are not deducted here.
    /// </summary>
    void DeleteMaterial()
    {
        for (int i = 0; i < boss_Of_World_Def.cost_item_id.Length; i++)
        {
            int PropType = boss_Of_World_Def.cost_item_type[i];
            int PropID = boss_Of_World_Def.cost_item_id[i];

            int NeedNum = boss_Of_World_Def.cost_item_quantity[i] + boss_Of_World_Def.cost_item_quantity_add[i] * ThisBossOfWorld.mBoughtTimes;
            BackpackModule.DeleteProp(PropType, PropID, NeedNum);
        }
    }

    /// <summary>
    /// Checks run in this order: the attempt limit first (hint 1313), then materials (hint 191),
    /// then the request. buyBossTimes receives 0 before the diamond threshold and diamond_cost from
    /// then on, and the loading overlay opens after the request.
    /// </summary>
    private void OnClickTrueBtn()
    {
        if(ThisBossOfWorld.HaveFightTimes < boss_Of_World_Def.battle_time_limit)
        {
            if (MaterialIsEnought())
            {
                if (ThisBossOfWorld.mBoughtTimes < boss_Of_World_Def.diamond_cost_times)
                {
                    ServicesDataMethod.Me.buyBossTimes(0);
                    LoadPanel.AddPanel("LoadingPanel");
                }
                else
                {
                    ServicesDataMethod.Me.buyBossTimes(boss_Of_World_Def.diamond_cost);
                    LoadPanel.AddPanel("LoadingPanel");
                }
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1313));
        }
    }

    /// <summary>
    /// The slot name is used as an index into the cost arrays, and the displayed count uses the
    /// same need formula.
    /// </summary>
    public void OnClickPropItem(GameObject btn)
    {
        int BtnNum = int.Parse(btn.name);
        int PropType = boss_Of_World_Def.cost_item_type[BtnNum];
        int PropID = boss_Of_World_Def.cost_item_id[BtnNum];
        int PropNum = boss_Of_World_Def.cost_item_quantity[BtnNum] + boss_Of_World_Def.cost_item_quantity_add[BtnNum] * ThisBossOfWorld.mBoughtTimes;

        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(PropType, PropID, PropNum, false, null);
    }

    private void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }
	
	void Update () {
	
	}
}
