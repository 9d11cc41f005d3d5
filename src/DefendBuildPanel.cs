/*
 * Shows the stats of one defense building and lets the player tear it down for gold or pay gold to
 * restore it to full health. Awake caches widgets and the hero, Start wires and labels the
 * buttons, and Init must then be given the building before anything reads ThisBuild. Both prices
 * scale with the health ratio Hp/MaxHp: destroying pays more the healthier the building is,
 * repairing costs more the more damaged it is. Destroying also closes the panel and asks HomePanel
 * to rebuild its building list.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CSV;
using Umeng;
using UnityEngine.EventSystems;

public class DefendBuildPanel : MonoBehaviour
{
    static DefendBuildPanel ms_me;
    public static DefendBuildPanel Me { get { return ms_me; } }
    DefenseBuild ThisBuild;
    Text TitleText;
    Transform DescTrans;
    Transform DesctoryTrans;
    Transform RepairTrans;
    Button DestoryBtn;
    Button RepairBtn;
    Button RetBtn;
    /// <summary>
    /// Hero whose Gold the destroy and repair actions add to and deduct from; it is fetched once in
    /// Awake.
    /// </summary>
    HeroInfo hero;

    void Awake()
    {
        ms_me = this;
        TitleText = transform.Find("Title").GetComponent<Text>();
        DescTrans = transform.Find("Desc");
        DesctoryTrans = transform.Find("Destory");
        RepairTrans = transform.Find("Repair");
        DestoryBtn = DesctoryTrans.Find("Button").GetComponent<Button>();
        RepairBtn = RepairTrans.Find("Button").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        hero = PlayerData.Me.GetHero();
    }

    // Use this for initialization
    void Start()
    {
        DestoryBtn.onClick.AddListener(OnClickDesctory);
        RepairBtn.onClick.AddListener(OnClickRepair);
        RetBtn.onClick.AddListener(OnClickRet);
        DestoryBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(357);
        RepairBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(127);
    }

    /// <summary>
    /// Maps home_attack_type to a display text: 1 and 2 each have their own text, and every other
    /// value, including 0 or negatives, falls to the third.
    /// </summary>
    string GetAttType(int ID)
    {
        if (ID == 1)
        {
            return DescFormat.GetWorldStockDesc(86);
        }
        else if (ID == 2)
        {
            return DescFormat.GetWorldStockDesc(87);
        }
        else
        {
            return DescFormat.GetWorldStockDesc(88);
        }
    }

    /// <summary>
    /// Stores the building first, since each of the three fill steps reads ThisBuild.
    /// </summary>
    public void Init(DefenseBuild DefendBuild)
    {
        ThisBuild = DefendBuild;
        InitBuildInfoDesc();
        InitDestoryInfo();
        InitRepairInfo();
    }

    void InitBuildInfoDesc()
    {
        TitleText.text = DescFormat.GetDesc(building_def.Get(ThisBuild.ID).building_name);
        // Rows 1 to 12 each pair an attribute name with a separator text and the building's value
        // for the same attribute ID, cast to int so fractions are dropped; row numbers and
        // attribute IDs differ, e.g. row 4 shows attribute 5.
        DescTrans.Find("1").GetComponent<Text>().text = DescFormat.GetDesc(role_attribute_def.Get(1).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 1);
        DescTrans.Find("2").GetComponent<Text>().text = DescFormat.GetDesc(role_attribute_def.Get(4).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 4);
        DescTrans.Find("3").GetComponent<Text>().text = DescFormat.GetDesc(role_attribute_def.Get(9).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 9);
        DescTrans.Find("4").GetComponent<Text>().text = DescFormat.GetDesc(role_attribute_def.Get(5).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 5);
        DescTrans.Find("5").GetComponent<Text>().text = DescFormat.GetDesc(role_attribute_def.Get(6).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 6);
        DescTrans.Find("6").GetComponent<Text>().text = DescFormat.GetDesc(role_attribute_def.Get(7).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 7);
        DescTrans.Find("7").GetComponent<Text>().text = DescFormat.GetDesc(role_attribute_def.Get(8).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 8);
        DescTrans.Find("8").GetComponent<Text>().text = DescFormat.GetDesc(role_attribute_def.Get(10).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 10);

        DescTrans.Find("9").GetComponent<Text>().text = DescFormat.GetDesc(role_attribute_def.Get(11).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 11);
        DescTrans.Find("10").GetComponent<Text>().text = DescFormat.GetDesc(role_attribute_def.Get(12).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 12);
        DescTrans.Find("11").GetComponent<Text>().text = DescFormat.GetDesc(role_attribute_def.Get(13).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 13);
        DescTrans.Find("12").GetComponent<Text>().text = DescFormat.GetDesc(role_attribute_def.Get(14).attribute_name) + DescFormat.GetWorldStockDesc(45) + (int)DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 14);
        // Row 13 combines the attack type text with attribute 35, which is appended without the
        // int cast and so keeps its fractional part.
        DescTrans.Find("13").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(76) + DescFormat.GetWorldStockDesc(45) + GetAttType(building_def.Get(ThisBuild.ID).home_attack_type) + "，" + DescFormat.GetWorldStockDesc(138) + DescFormat.GetWorldStockDesc(45) + DefendBuildModule.GetDefendBuildAttrib(ThisBuild.ID, 35) + "";
        DescTrans.Find("Characteristic").GetComponent<Text>().text = DescFormat.GetDesc(building_def.Get(ThisBuild.ID).function_desc);
    }

    void InitDestoryInfo()
    {
        DesctoryTrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(358);
        // Refund estimate shown with two decimals: destroy_to_gold 100 at Hp 30 of MaxHp 120 gives
        // 100 * 0.25 = 25.00.
        DesctoryTrans.Find("Num").GetComponent<Text>().text = "" + (building_def.Get(ThisBuild.ID).destroy_to_gold * (ThisBuild.Hp * 1.0f / ThisBuild.MaxHp)).ToString("F2") + DescFormat.GetWorldStockDesc(360);
    }

    void InitRepairInfo()
    {
        RepairTrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(359);
        // Cost grows with missing health and is truncated, but a damaged building is never shown
        // as free: repair_to_gold 100 at Hp 119 of 120 gives 0.83, truncated to 0, then raised to
        // 1. At full health it stays 0.
        int HaveToPay = (int)(building_def.Get(ThisBuild.ID).repair_to_gold * (1.0f - ThisBuild.Hp * 1.0f / ThisBuild.MaxHp));
        if (HaveToPay < 1 && ThisBuild.Hp != ThisBuild.MaxHp)
        {
            HaveToPay = 1;
        }
        RepairTrans.Find("Num").GetComponent<Text>().text = "" + HaveToPay + DescFormat.GetWorldStockDesc(360);
        // Health percentage with two decimals, e.g. 119 of 120 shows 99.17%.
        float Uninjured = ((ThisBuild.Hp * 1.0f) / (ThisBuild.MaxHp * 1.0f)) * 100.0f;
        RepairTrans.Find("Intact").GetComponent<Text>().text = "" + DescFormat.GetWorldStockDesc(361) + ThisBuild.Hp + "/" + ThisBuild.MaxHp + DescFormat.GetWorldStockDesc(49) + Uninjured.ToString("F2") + "%" + DescFormat.GetWorldStockDesc(50);
    }

    void OnClickRet()
    {
        LoadPanel.ClosePanel(this.name);
    }

    void OnClickDesctory()
    {
        // The payout is computed before Hp is zeroed, because it depends on the current health
        // ratio; the cast truncates, so a ratio giving 25.83 pays 25.
        int HaveToPay = (int)(building_def.Get(ThisBuild.ID).destroy_to_gold * (ThisBuild.Hp * 1.0f / ThisBuild.MaxHp));
        ThisBuild.Hp = 0;
        hero.Gold += HaveToPay;
        GameHintPanel.Me.InitSuspension(String.Format(DescFormat.GetWorldStockDesc(362), HaveToPay));
        LoadPanel.ClosePanel(this.name);
        // Rebuilds HomePanel's defense building list after Hp was set to 0.
        HomePanel.Me.InitDefendBuildList();
    }

    void OnClickRepair()
    {
        // Repair only runs on a damaged building; at full health just a hint is shown and no gold
        // moves.
        if (ThisBuild.Hp < ThisBuild.MaxHp)
        {
            // Same cost formula and minimum of 1 as InitRepairInfo, so the charge matches the
            // displayed price.
            int p = (int)(building_def.Get(ThisBuild.ID).repair_to_gold * (1.0f - ThisBuild.Hp * 1.0f / ThisBuild.MaxHp));
            if (p < 1)
            {
                p = 1;
            }
            // Gold is deducted and Hp restored only when the hero can pay the full price;
            // otherwise nothing changes apart from the hint.
            if (hero.Gold >= p)
            {
                hero.Gold -= p;
                ThisBuild.Hp = ThisBuild.MaxHp;
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(363));
            }
            else
            {
                GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(457));
            }
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(130));
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
