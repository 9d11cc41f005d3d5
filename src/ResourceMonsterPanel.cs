/*
 * Shows four resource monsters, each bound to a child transform named "1" to "4" and to the
 * matching instance_variation_def row, with its picture, drop list, refresh countdown, fight count
 * and lock state. Start caches the two popup transforms and the player's monster list, fills every
 * slot once through InitMonsterInfo, and wires the close and popup buttons. Update then rewrites
 * the countdown, count and lock every frame through UpdateTime. Slot buttons pass their
 * GameObject, and the handlers read the slot number from a parent's name into ClickIndex, which
 * the drop popup and the unlock popup use to pick their table row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using cs;

public class ResourceMonsterPanel : MonoBehaviour
{

    /// <summary>
    /// 掉落信息界面
    /// </summary>
    Transform DropInfoUITrans;

    /// <summary>
    /// 怪物特性提升界面
    /// </summary>
    Transform TraitRaiseUITrans;

    /// <summary>
    /// 世界信息
    /// </summary>
    WorldBaseInfo wInfo = null;

    /// <summary>
    /// 场景怪物信息集合
    /// </summary>
    List<ResourceMonsterInfo> ThisResourceMonsterInfoList = null;

    /// <summary>
    /// 点击位置
    /// </summary>
    int ClickIndex = 1;

    void Start () {

		TraitRaiseUITrans = transform.Find("TraitRaiseUI");
		DropInfoUITrans = transform.Find("DropInfoUI");

		wInfo = PlayerData.Me.GetWorldInfo();

		ThisResourceMonsterInfoList = PlayerData.Me.GetResourceMonsterInfoList();

		// InitMonsterInfo below indexes entries 0 to 3 of this list, so by the time it runs the
		// list must hold at least four entries.
		if (ThisResourceMonsterInfoList.Count == 0) {
			ResourceMapMoudle.InitResourceMonster();
		}

		InitMonsterInfo();

		// The drop popup starts hidden and is shown only by InitDropInfoUI after a drop is
		// clicked.
		DropInfoUITrans.gameObject.SetActive(false);

		transform.Find("Ret").GetComponent<Button>().onClick.AddListener(OnClose);
		TraitRaiseUITrans.Find("True").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUITrueBtn);
		TraitRaiseUITrans.Find("GoShop").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUIGoShopBtn);
		// The popup's Ret button reuses the confirm handler, so both of them only hide the popup.
		TraitRaiseUITrans.Find("Ret").GetComponent<Button>().onClick.AddListener(OnClickTraitRaiseUITrueBtn);

		transform.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc(CSV.system_chapter2_def.Get(5).name);
    }

    /// <summary>
    /// 主角是否在特殊怪物宝箱位置
    /// </summary>
    /// <returns></returns>
    bool IsArrive()
    {
        HeroInfo hInfo = PlayerData.Me.GetHero();
        // -11 is the same place ID that OnClickFightBtn passes to Hero.SetMoveDestination when the
        // hero is elsewhere, so this result decides whether the fight button fights or travels.
        if (hInfo.MoveState.StartPlaceID == -11)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 初始化怪物信息
    /// </summary>
    private void InitMonsterInfo()
    {
        //遍历4个怪物
        for (int i = 1; i <= 4; i++)
        {
            ResourceMonsterInfo resourceMonsterInfo = ThisResourceMonsterInfoList[i - 1];

            // Slot i reads table row i directly, so slot "2" shows row 2 and uses list entry 1.
            CSV.instance_variation_def instance_variation_def = CSV.instance_variation_def.Get(i);

            // The remaining refresh time is the renew period times 3600 minus the world time
            // passed since the entry's stored UpdateTime. For example, renew_time 2 gives 7200,
            // and if 1800 has passed since UpdateTime, 5400 remains. UpdateTime must parse as a
            // long or this throws.
            long time = instance_variation_def.renew_time * 3600 - (wInfo.TheWorldTimeLong - long.Parse(resourceMonsterInfo.UpdateTime));

            // Slot transforms are found by the names "1" to "4", and the click handlers later
            // parse those names back into numbers.
            Transform monsterTran = transform.Find("" + i);
            //怪物图片
            monsterTran.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetUnitPicture("" + CSV.monster_def.Get(instance_variation_def.monster_id).res_id);
            monsterTran.Find("Icon").GetComponent<Image>().SetNativeSize();
            //怪物名字
            monsterTran.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(instance_variation_def.name);
            //怪物产出描述
            monsterTran.Find("DropPara").GetComponent<Text>().text = DescFormat.GetDesc(instance_variation_def.produce_desc);
            //怪物更新时间
            monsterTran.Find("UpdateTime").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1006) + TimeFormat.GetTimeFormat_2(time, "时分", string.Empty);
            //怪物产出次数
            monsterTran.Find("Times").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(853) + resourceMonsterInfo.FightNum + "/1";

            //怪物掉落
            Transform firstdropTran = monsterTran.Find("FirstDrop");
            firstdropTran.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(854);
            Transform dropTem = firstdropTran.Find("Item");

            Transform dropTra = firstdropTran.Find("Scroll View/Viewport/Content");

            DeleteNoUsePanel.DeleteChild(dropTra, string.Empty);
            // The Item template is switched on while it is cloned and off again afterwards, so
            // only its clones stay visible.
            dropTem.gameObject.SetActive(true);

            List<string> DropItemList = DropModule.AnalysisDrop(instance_variation_def.first_drop);
            if (DropItemList != null)
            {
                for (int j = 0; j < DropItemList.Count; j++)
                {
                    // Each drop entry has three '|' parts of the form key=value, read in order as
                    // nature ID, item ID and level. For example, "a=2|b=105|c=3" gives 2, 105 and
                    // 3. Fewer than three parts, or a part without '=', throws.
                    string[] DropItem = DropItemList[j].Split('|');

                    int NatureID = int.Parse(DropItem[0].Split('=')[1]);
                    int ItemID = int.Parse(DropItem[1].Split('=')[1]);
                    int lv = int.Parse(DropItem[2].Split('=')[1]);

                    Transform DropTran = Instantiate(dropTem);
                    DropTran.gameObject.SetActive(true);
                    DropTran.SetParent(dropTra);
                    DropTran.localScale = Vector3.one;
                    // The name encodes the item as "2_105_3", which OnClickDropItem splits on '_'
                    // to open the item details.
                    DropTran.name = "" + NatureID + "_" + ItemID + "_" + lv;

                    DropTran.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(NatureID, ItemID);
                }
            }

            dropTem.gameObject.SetActive(false);

            //怪物信息
            monsterTran.Find("MonsterInfoBtn/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(857);

            //挑战按钮
            if (IsArrive())
            {
                monsterTran.Find("Fight/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(268);
            }
            else
            {
                monsterTran.Find("Fight/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(167);
            }

            //Lock tip
            if (instance_variation_def.is_buy == 0 || PlayerData.Me.GetGProperty().functionAccess.UnLockResourceMonsterList.Contains(instance_variation_def.id))
            {
                monsterTran.Find("Lock").gameObject.SetActive(false);
            }
            else
            {
                monsterTran.Find("Lock").gameObject.SetActive(true);
                monsterTran.Find("Lock/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(856);
            }

        }
    }

    /// <summary>
    /// 更新时间
    /// </summary>
    void UpdateTime()
    {
        //遍历4个怪物
        for (int i = 1; i <= 4; i++)
        {
            // Repeats the countdown, fight-count and lock parts of InitMonsterInfo without
            // rebuilding images or drops, since Update calls it every frame.
            ResourceMonsterInfo resourceMonsterInfo = ThisResourceMonsterInfoList[i - 1];
            CSV.instance_variation_def instance_variation_def = CSV.instance_variation_def.Get(i);

            long time = instance_variation_def.renew_time * 3600 - (wInfo.TheWorldTimeLong - long.Parse(resourceMonsterInfo.UpdateTime));

            Transform monsterTran = transform.Find("" + i);

            //怪物更新时间
            monsterTran.Find("UpdateTime").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1006) + TimeFormat.GetTimeFormat_2(time, "时分", string.Empty);
            //怪物产出次数
            monsterTran.Find("Times").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(853) + resourceMonsterInfo.FightNum + "/1";

            if (instance_variation_def.is_buy == 0 || PlayerData.Me.GetGProperty().functionAccess.UnLockResourceMonsterList.Contains(instance_variation_def.id))
            {
                monsterTran.Find("Lock").gameObject.SetActive(false);
            }
            else
            {
                monsterTran.Find("Lock").gameObject.SetActive(true);
                monsterTran.Find("Lock/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(856);
            }
        }
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    /// <summary>
    /// 点击怪物详细按钮
    /// </summary>
    public void OnClickMonsterInfoBtn(GameObject btn)
    {
        // Converts the 1-based slot name into a list index. The monster comes from the entry's
        // VariationID, not directly from the slot number as in InitMonsterInfo.
        int i = int.Parse(btn.transform.parent.name) - 1;
        int monsterID = CSV.instance_variation_def.Get(ThisResourceMonsterInfoList[i].VariationID).monster_id;
        LoadPanel.AddPanel("MonsterInfoPanel");
        MonsterInfoPanel.Me.Init(Monster.CreateMonster(monsterID, 0));
    }

    /// <summary>
    ///  点击战斗按钮
    /// </summary>
    /// <param name="btn"></param>
    public void OnClickFightBtn(GameObject btn)
    {
        // ClickIndex is stored here although this method itself uses only the local index, so that
        // a locked slot's InitTraitRaiseUITrans shows the right row.
        ClickIndex = int.Parse(btn.transform.parent.name);
        int i = int.Parse(btn.transform.parent.name) - 1;
        // A locked slot opens the unlock popup. An unlocked slot at place -11 starts the fight
        // when FightNum is above zero, or shows a hint otherwise. An unlocked slot elsewhere
        // closes this panel and sends the hero to -11.
        if (btn.transform.parent.Find("Lock").gameObject.activeSelf == false)
        {
            if (IsArrive())
            {
                if (ThisResourceMonsterInfoList[i].FightNum > 0)
                {
                    int monsterID = CSV.instance_variation_def.Get(ThisResourceMonsterInfoList[i].VariationID).monster_id;
                    LoadPanel.AddPanel("SkillSetPanel");
                    SkillSetPanel.Me.Init(Monster.CreateMonster(monsterID, 0), 0, false, true, FightType.其他);
                }
                else
                {
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(1053));
                }

            }
            else
            {
                LoadPanel.ClosePanel(gameObject.name);
                Hero.SetMoveDestination(-11);
            }
        }
        else
        {
            InitTraitRaiseUITrans();
        }
    }

    /// <summary>
    /// 点击掉落
    /// </summary>
    /// <param name="Btn"></param>
    public void OnClickDrop(GameObject Btn)
    {
        // Drop buttons sit one level deeper than the fight button, so the slot name is read from
        // the grandparent.
        ClickIndex = int.Parse(Btn.transform.parent.parent.name);
        InitDropInfoUI();
    }

    /// <summary>
    /// 初始化怪物信息界面
    /// </summary>
    private void InitDropInfoUI()
    {
        DropInfoUITrans.gameObject.SetActive(true);

        // ClickIndex is used directly as the table ID, so slot 3 shows row 3.
        CSV.instance_variation_def instance_variation_def = CSV.instance_variation_def.Get(ClickIndex);

        //Title
        DropInfoUITrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(857);

        //Hint
        DropInfoUITrans.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(858);
        //Other drop
        DropInfoUITrans.Find("OtherDrop/Text").GetComponent<Text>().text = DescFormat.GetDesc(instance_variation_def.produce_desc);
        //Determine
        DropInfoUITrans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);

        //first drop
        Transform firstdropTran = DropInfoUITrans.Find("FirstDrop");
        firstdropTran.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(854);
        Transform dropTem = firstdropTran.Find("Item");

        Transform dropTra = firstdropTran.Find("Scroll View/Viewport/Content");

        DeleteNoUsePanel.DeleteChild(dropTra, string.Empty);
        dropTem.gameObject.SetActive(true);

        // Uses the same parsing and naming as the drop list in InitMonsterInfo, so items built
        // here also open through OnClickDropItem.
        List<string> DropItemList = DropModule.AnalysisDrop(instance_variation_def.first_drop);
        if (DropItemList != null)
        {
            for (int j = 0; j < DropItemList.Count; j++)
            {
                string[] DropItem = DropItemList[j].Split('|');

                int NatureID = int.Parse(DropItem[0].Split('=')[1]);
                int ItemID = int.Parse(DropItem[1].Split('=')[1]);
                int lv = int.Parse(DropItem[2].Split('=')[1]);

                Transform DropTran = Instantiate(dropTem);
                DropTran.gameObject.SetActive(true);
                DropTran.SetParent(dropTra);
                DropTran.localScale = Vector3.one;
                DropTran.name = "" + NatureID + "_" + ItemID + "_" + lv;

                DropTran.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(NatureID, ItemID);
            }
        }

        dropTem.gameObject.SetActive(false);

    }

    public void OnClickDropItem(GameObject btn)
    {

        // Expects a name built as nature_item_level by the drop builders; any other name throws on
        // parse.
        int NatureID = int.Parse(btn.name.Split('_')[0]);
        int ItemID = int.Parse(btn.name.Split('_')[1]);
        int lv = int.Parse(btn.name.Split('_')[2]);

        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(NatureID, ItemID, lv);
    }

    /// <summary>
    /// 关闭掉落界面
    /// </summary>
    public void OnCloseDropInfoUI()
    {
        DropInfoUITrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击锁
    /// </summary>
    public void OnClickLock(GameObject btn)
    {
        // The lock sits directly under the slot, so its parent's name is the slot number.
        ClickIndex = int.Parse(btn.transform.parent.name);
        InitTraitRaiseUITrans();
    }

    /// <summary>
    /// 初始怪物特性提升界面
    /// </summary>
    private void InitTraitRaiseUITrans()
    {
        TraitRaiseUITrans.gameObject.SetActive(true);

        CSV.instance_variation_def instance_variation_def = CSV.instance_variation_def.Get(ClickIndex);

        // The popup text comes from the mall entry linked by the row's mall_function_id.
        CSV.system_mall_function_def system_mall_function_def = CSV.system_mall_function_def.Get(instance_variation_def.mall_function_id);

        //Title
        TraitRaiseUITrans.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(742);
        //Name
        TraitRaiseUITrans.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(system_mall_function_def.name);
        //Desc
        TraitRaiseUITrans.Find("Desc").GetComponent<Text>().text = DescFormat.GetDesc(system_mall_function_def.desc);
        //Price
        TraitRaiseUITrans.Find("Prices").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(422) + system_mall_function_def.price;
        //Determine
        TraitRaiseUITrans.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
        //GoShop
        TraitRaiseUITrans.Find("GoShop/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(464);

    }

    /// <summary>
    /// 特性界面点击确定按钮
    /// </summary>
    void OnClickTraitRaiseUITrueBtn()
    {
        TraitRaiseUITrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// 特性界面点击前往商店购买按钮
    /// </summary>
    void OnClickTraitRaiseUIGoShopBtn()
    {
        TraitRaiseUITrans.gameObject.SetActive(false);
        LoadPanel.AddPanel("ShopPanel");
        ShopPanel.Me.Init(2, 3);
    }

    void Update()
    {
        // Runs every frame, so the countdowns, counts and locks follow world time and purchases
        // while the panel is open.
        UpdateTime();
    }
}
