/*
 * Runs a holiday gift-pack shop panel: a left list of packs on sale today and a right pane with
 * the chosen pack's details and rewards. Start loads the holiday's mall record and today's day
 * number, then Init fills the list and selects a pack, and InitRight shows it. OnClickPackageItem
 * moves the selection and redraws the right pane. Buying goes through two clicks:
 * OnClickBuyPackage stages ShopType and ShopID and opens the confirm box, then
 * OnClickConfirmedTrue reads those fields and either grants the pack at once or starts a payment
 * for the current platform.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class FeastsGiftPanel : MonoBehaviour
{
    Transform LeftTrans;
    Transform RightTrans;
    Transform ConfirmedUI;
    /// <summary>
    /// Id of the selected pack; 0 means none yet, and the first list item drawn then takes it.
    /// </summary>
    int ClickPackageID;
    /// <summary>
    /// Shop type passed to the purchase module and copied into ShopType when buying.
    /// </summary>
    int PackageType = 10;
    int BuyNum = 1;
    /// <summary>
    /// How many more times the selected pack can be bought, set by InitRight and checked by
    /// OnClickBuyPackage.
    /// </summary>
    int MaxPackageNum;


    GameSystem GSystem;
    CSV.holiday_package_mall_def holiday_Package_Mall_Def;
    int NowDay;
    /// <summary>
    /// Set in Awake so other panels can reach the instance through Me before Start has run.
    /// </summary>
    static FeastsGiftPanel me;

    /// <summary>
    /// ShopCurrencyType, ShopPrice, ShopType and ShopID are staged by OnClickBuyPackage and
    /// InitConfirmedUI and read later by OnClickConfirmedTrue.
    /// </summary>
    int ShopCurrencyType;
    int ShopPrice;
    int ShopType;
    int ShopID;
    public static FeastsGiftPanel Me
    {
        get
        {
            return me;
        }
    }
    private void Awake()
    {
        me = this;
    }

    void Start()
    {

        // The system and the holiday mall record must be loaded before Init, which reads both.
        GSystem = PlayerData.Me.GetGSystem();
        holiday_Package_Mall_Def = CSV.holiday_package_mall_def.Get(GSystem.LoginCallBack.FestivalID);
        LeftTrans = transform.Find("Left");
        RightTrans = transform.Find("Right");
        ConfirmedUI = transform.Find("ConfirmedUI");
        NowDay = TimeFormat.GetNowDay();
        Init();
    }

    /// <summary>
    /// Returns 1 minus the count already bought, clamped at 0, so each pack can be bought once.
    /// With h = 0 it returns 1; h = 1 gives 0; h = 2 gives -1, clamped to 0. Packs of package_type
    /// 1 read one purchase counter and all other types read another.
    /// </summary>
    int GetMaxBuyNum(int type, int id)
    {
        CSV.holiday_package_def holiday_Package_Def = CSV.holiday_package_def.Get(id);
        int h = 0;
        if (holiday_Package_Def.package_type == 1)
        {
              h  =PurchaseDropModule.GetBuyNum(type, id);
        }
        else
        {
            h = PurchaseDropModule.GetExpendsBuyNum(type, id);
        }

      int   i = 1 - h;
        if (i < 0)
        {
            i = 0;
        }
        return i;
    }


    /// <summary>
    /// Builds the holiday's opening day from holiday_start_time: index 1 selects one of two base
    /// numbers and index 2 is added to it. Any other value at index 1 returns 0.
    /// </summary>
    int GetHoliOpenDay()
    {
        if (holiday_Package_Mall_Def.holiday_start_time[1] == 1)
        {
            return 18627 + holiday_Package_Mall_Def.holiday_start_time[2];
        }
        else if (holiday_Package_Mall_Def.holiday_start_time[1] == 2)
        {
            return 18658 + holiday_Package_Mall_Def.holiday_start_time[2];
        }
        return 0;
    }
    public void Init()
    {
        transform.Find("Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1363);

        transform.Find("Left/Time").GetComponent<Text>().text = DescFormat.GetDesc(holiday_Package_Mall_Def.holiday_continue_desc);
        Transform CollectionContent = transform.Find("Left/Scroll View/Viewport/Content");
        Transform CollectionItem = transform.Find("Left/Item");
        DeleteNoUsePanel.DeleteChild(CollectionContent, string.Empty);

        // Day number of the holiday, counted from 1, so on the opening day nowNum is 1.
        int nowNum = NowDay - GetHoliOpenDay() + 1;
        for (int i = 0; i < holiday_Package_Mall_Def.package_id.Length; i++)
        {
            // A pack shows while nowNum is inside its sale window. With sell_start_time 2 and
            // sell_continue 3 it shows on days 2, 3 and 4 only.
            if (nowNum >= holiday_Package_Mall_Def.package_sell_start_time[i] && nowNum <= holiday_Package_Mall_Def.package_sell_start_time[i] + holiday_Package_Mall_Def.package_sell_continue[i] - 1)
            {

                int canBuy= GetMaxBuyNum(PackageType, holiday_Package_Mall_Def.package_id[i]);
                InitGiftItem(CollectionItem, CollectionContent, CSV.holiday_package_def.Get(holiday_Package_Mall_Def.package_id[i]), canBuy);
            }
        }
        // InitRight runs after the loop so ClickPackageID has been set by the first pack drawn.
        InitRight();
    }
    void InitGiftItem(Transform ItemTrans, Transform ContentTrans, CSV.holiday_package_def Value, int CanBuyNum)
    {
        // Each list entry is a clone of a hidden template, activated and attached under the scroll
        // content.
        Transform eachItem = (Transform)Instantiate(ItemTrans);
        eachItem.gameObject.SetActive(true);
        eachItem.SetParent(ContentTrans);
        eachItem.localScale = new Vector3(1, 1, 1);
        // The pack id becomes the object name; OnClickPackageItem parses it back and finds the old
        // selection by it.
        eachItem.name = string.Empty + Value.id;
        if (ClickPackageID == 0)
        {
            ClickPackageID = Value.id;
        }
        eachItem.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(Value.name);
        eachItem.Find("Price").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(412) + Value.price;
        eachItem.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetLostLandShopIcon(Value.res);
        eachItem.Find("Icon").GetComponent<Image>().SetNativeSize();

        if (CanBuyNum == 0)
        {
            eachItem.Find("SellOut").gameObject.SetActive(true);
        }
        // The background marks both selection and type: selected entries use BG4 or BG2, the rest
        // BG3 or BG1, with the first of each pair for package_type 1.
        if (Value.id == ClickPackageID)
        {
            if (Value.package_type == 1)
            {
               
               
                eachItem.GetComponent<Image>().sprite = LoadSprite.GetCommen("FeastsGiftBG4");
            }
            else
            {
               
                eachItem.GetComponent<Image>().sprite = LoadSprite.GetCommen("FeastsGiftBG2");
            }
        }
        else
        {
            if (Value.package_type == 1)
            {
               
                eachItem.GetComponent<Image>().sprite = LoadSprite.GetCommen("FeastsGiftBG3");
            }
            else
            {
               
                eachItem.GetComponent<Image>().sprite = LoadSprite.GetCommen("FeastsGiftBG1");
            }
        }
    }
    /// <summary>
    /// Redraws the right pane for ClickPackageID: name, description, hint, reward icons, the
    /// remaining buy count and the button label.
    /// </summary>
    void InitRight()
    {
        CSV.holiday_package_def holiday_Package_Def = CSV.holiday_package_def.Get(ClickPackageID);
        Transform TopTrans = transform.Find("Right");
        TopTrans.Find("Name").GetComponent<Text>().text = DescFormat.GetDesc(holiday_Package_Def.name);


        // The description field holds several text keys joined by '|'; each is looked up and the
        // texts are joined with no separator.
        string[] description = holiday_Package_Def.desc.Split('|');

        string addDestDesc = string.Empty;
        for (int i = 0; i < description.Length; i++)
        {
            addDestDesc += DescFormat.GetDesc(description[i]);
        }
        TopTrans.Find("Desc").GetComponent<Text>().text = addDestDesc;
       
        if (holiday_Package_Def.package_type == 1)
        {
            TopTrans.Find("Hint").GetComponent<Text>().text =DescFormat.GetWorldStockDesc(1360);
        }
        else
        {
            TopTrans.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1361);
        }

        TopTrans.Find("RewardList/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1356);
        Transform BasePropertiesContent = transform.Find("Right/RewardList/Scroll View/Viewport/Content");
        Transform BasePropertiesItem = transform.Find("Right/RewardList/Item");
        // Old reward icons are removed first so that switching packs does not pile up entries.
        DeleteNoUsePanel.DeleteChild(BasePropertiesContent, string.Empty);

        for (int i = 0; i < holiday_Package_Def.drop_id.Length; i++)
        {
            Transform eachItem = (Transform)Instantiate(BasePropertiesItem);
            eachItem.gameObject.SetActive(true);
            eachItem.SetParent(BasePropertiesContent);
            eachItem.localScale = new Vector3(1, 1, 1);
            // Reward entries are named by their index so OnClickRewardItem can read drop_type,
            // drop_id and drop_quantity at that index.
            eachItem.name = string.Empty + i;


            eachItem.GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(holiday_Package_Def.drop_type[i], holiday_Package_Def.drop_id[i]);
            eachItem.GetComponent<Image>().SetNativeSize();
        }
        // Refreshed on every redraw, so the buy button always checks the pack now shown.
        MaxPackageNum = GetMaxBuyNum(PackageType, ClickPackageID);
        string Desc = string.Empty;
        if (MaxPackageNum < 0)
        {
            Desc = DescFormat.GetWorldStockDesc(581);
        }
        else
        {
            Desc = string.Format(DescFormat.GetWorldStockDesc(582), MaxPackageNum);
        }

        // A price of 0 gives the button a different label from paid packs.
        if (holiday_Package_Def.price == 0)
        {
            transform.Find("Right/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1362);

        }
        else
        {
            transform.Find("Right/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(404);

        }
    }
    //点击商品预览
    public void OnClickRewardItem(GameObject Btn)
    {

        // The button name is the reward index set in InitRight, not an item id.
        int id = int.Parse(Btn.name);

        CSV.holiday_package_def holiday_Package_Def = CSV.holiday_package_def.Get(ClickPackageID);
        int drop_type = holiday_Package_Def.drop_type[id];
        List<int> MaterialTypeList = new List<int>(new int[] { 401, 403, 405, 406 });
        // Drop types in this list open the introduction panel with type and id; all others open
        // the prop info panel, which also gets the quantity.
        if (MaterialTypeList.Contains(drop_type))
        {
            LoadPanel.AddPanel("ShopIntroductionPanel");
            ShopIntroductionPanel.Me.Init(holiday_Package_Def.drop_type[id], holiday_Package_Def.drop_id[id]);
        }
        else
        {
            LoadPanel.AddPanel("PropInfoPanel");
            PropInfoPanel.Me.Init(holiday_Package_Def.drop_type[id], holiday_Package_Def.drop_id[id], holiday_Package_Def.drop_quantity[id], false, null, null, false);

        }
    }
    public void OnClickBuyPackage()
    {
        // Only one pack is bought per click, with currency type 0; at 0 remaining a hint shows
        // instead.
        if (MaxPackageNum != 0)
        {
            ShopType = PackageType;
            ShopID = ClickPackageID;

            InitConfirmedUI(1, 0);
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(449));
        }
    }
    public void OnClickPackageItem(GameObject Btn)
    {
        CSV.holiday_package_def holiday_Package_Def = CSV.holiday_package_def.Get(ClickPackageID);
        // Resets the old selection's background to its unselected sprite, found by the old id as
        // sibling name; the lookup is null-checked since no sibling may carry that id.
        if (Btn.transform.parent.Find(string.Empty + ClickPackageID) != null)
    {
            Image img = Btn.transform.parent.Find(string.Empty + ClickPackageID).GetComponent<Image>();

            if (holiday_Package_Def.package_type == 1)
            {
                img.sprite = LoadSprite.GetCommen("FeastsGiftBG3");
            }
            else
            {
                img.sprite = LoadSprite.GetCommen("FeastsGiftBG1");
            }
        }
        // The clicked entry's name is its pack id, set in InitGiftItem.
        ClickPackageID = int.Parse(Btn.name);
        holiday_Package_Def = CSV.holiday_package_def.Get(ClickPackageID);

        if (holiday_Package_Def.package_type == 1)
        {
            Btn.GetComponent<Image>().sprite = LoadSprite.GetCommen("FeastsGiftBG4");
        }
        else
        {
            Btn.GetComponent<Image>().sprite = LoadSprite.GetCommen("FeastsGiftBG2");
        }
        
        InitRight();
    }

    string GetCurrencyTypeDesc(int CurrencyType)
    {
        // Text keys for currencies follow one another from 446, so currency type 0 uses key 446
        // and type 1 uses 447.
        return DescFormat.GetWorldStockDesc(446 + CurrencyType);
    }

    /// <summary>
    /// Stores the count and currency for OnClickConfirmedTrue, then fills the confirm text with
    /// total price, item name and count.
    /// </summary>
    void InitConfirmedUI(int buyNum, int CurrencyType)
    {
        BuyNum = buyNum;
        ShopCurrencyType = CurrencyType;
        ConfirmedUI.gameObject.SetActive(true);
        // Field 3 of the shop info is parsed as unit price and multiplied by the count, so a unit
        // price of 6 with buyNum 1 gives 6.
        ShopPrice = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 3)) * buyNum;
        string price = ShopPrice + GetCurrencyTypeDesc(CurrencyType);

        string itemName = ShopModule.GetShopInfo(ShopType, ShopID, 1);
        ConfirmedUI.Find("Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(445),price, itemName, buyNum);
        ConfirmedUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        ConfirmedUI.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    public void OnClickConfirmedTrue()
    {

        GameSystem GSystem = PlayerData.Me.GetGSystem();

        // The unit price is read again from the shop info, not taken from ShopPrice.
        int price = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 3));
        string shopName = ShopModule.GetShopInfo(ShopType, ShopID, 1);


        // Free packs are granted at once, one drop per unit of BuyNum, with no payment step.
        if (price == 0)
        {
            TalkingDataMoudle.GameEventMonitor("春节礼包免费获取_" + PlayerData.Me.GetPlatform());
            for (int i = 0; i < BuyNum; i++)
            {
                PurchaseDropModule.PurchaseDrop(ShopType, ShopID);
            }
         


        }
        else
        {
            if (ShopCurrencyType == 0)
            {
                // A guest-like account, with binding type 0 and empty login and password, is
                // stopped here; the confirm box is hidden and the method returns early.
                if (GSystem.userInformation.bindingType == 0 && GSystem.LoginCallBack.LoginID == string.Empty && GSystem.LoginCallBack.PassWorld == string.Empty)
                {
                    ConfirmedUI.gameObject.SetActive(false);
                    LoadPanel.AddPanel("ShowHintInfoPanel");
                    ShowHintInfoPanel.Me.Init("提示", "账号异常请重新登录",true);

                    return;
                }


                // A fresh order id is stored on the system object before payment starts.
                GSystem.OrderForm = TalkingDataMoudle.CreateOrderID();
                TalkingDataMoudle.GameMakePayMonitor(GSystem.OrderForm, ShopModule.GetShopInfo(ShopType, ShopID, 1), price, "CNY", price, "测试");
                TalkingDataMoudle.GameEventMonitor("支付_开始_" + PlayerData.Me.GetPlatform());
                string m_Platform = PlayerData.Me.GetPlatform();
                // These platform strings are checked first on every operating system; iPhone and
                // Android branches run only when none match.
                if (m_Platform == "TAPTAP" || m_Platform == "3839" || m_Platform == "FNGAME")
                {
                    // Every payment call builds the product key as "Survivor_" + ShopType + "_" +
                    // ShopID + "_Game"; ShopType 10 with ShopID 5 gives "Survivor_10_5_Game".
                    WXAPI.Me.GetPayOrder("Survivor_" + ShopType + "_" + ShopID + "_Game", ShopModule.GetShopInfo(ShopType, ShopID, 1));
                }
                else if  (Application.platform == RuntimePlatform.IPhonePlayer)
                {

                    IAPExample.Me.BuyCommodity("Survivor_" + ShopType + "_" + ShopID + "_" + "Game");
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    if (PlayerData.Me.GetPlatform() == "YYB")
                    {
                        // Field 2 of the shop info is sent as the product name, falling back to
                        // field 1 when it is empty; the branches below do the same.
                        string yyb_str = ShopModule.GetShopInfo(ShopType, ShopID, 2);
                        //yyb_str是null代表yyb自己配置的商品，要传olp.txt中的原本的名称，这里用策划表中的名称去匹配。
                        if (yyb_str == string.Empty)
                        {
                            yyb_str = ShopModule.GetShopInfo(ShopType, ShopID, 1);
                        }
                        Android_YYB.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(ShopType, ShopID, 3), ShopModule.GetShopInfo(ShopType, ShopID, 1), yyb_str, "Survivor_" + ShopType + "_" + ShopID + "_Game");
                    }


                    else if (PlayerData.Me.GetPlatform() == "VIVO")
                    {

                        string vivo_str = ShopModule.GetShopInfo(ShopType, ShopID, 2);
                        //vivo_str是null代表vivo自己配置的商品，要传olp.txt中的原本的名称，这里用策划表中的名称去匹配。
                        if (vivo_str == string.Empty)
                        {
                            vivo_str = ShopModule.GetShopInfo(ShopType, ShopID, 1);
                        }
                        Android_Vivo.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(ShopType, ShopID, 3), ShopModule.GetShopInfo(ShopType, ShopID, 1), vivo_str, "Survivor_" + ShopType + "_" + ShopID + "_Game");
                    }
                    else if (PlayerData.Me.GetPlatform() == "OPPO")
                    {
                        string oppo_str = ShopModule.GetShopInfo(ShopType, ShopID, 2);
                        //oppo_str是null代表OPPO自己配置的商品，要传olp.txt中的原本的名称，这里用策划表中的名称去匹配。
                        if (oppo_str == string.Empty)
                        {
                            oppo_str = ShopModule.GetShopInfo(ShopType, ShopID, 1);
                        }
                        Android_Oppo.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(ShopType, ShopID, 3), ShopModule.GetShopInfo(ShopType, ShopID, 1), oppo_str, "Survivor_" + ShopType + "_" + ShopID + "_Game");
                    }
                    else if (PlayerData.Me.GetPlatform() == "360")
                    {
                        string _360_str = ShopModule.GetShopInfo(ShopType, ShopID, 2);
                        //360_str是null代表360自己配置的商品，要传olp.txt中的原本的名称，这里用策划表中的名称去匹配。
                        if (_360_str == string.Empty)
                        {
                            _360_str = ShopModule.GetShopInfo(ShopType, ShopID, 1);
                        }
                        Android_360.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(ShopType, ShopID, 3), ShopModule.GetShopInfo(ShopType, ShopID, 1), _360_str, "Survivor_" + ShopType+ "_" + ShopID + "_Game");
                    }
                    else if (PlayerData.Me.GetPlatform() == "MI")
                    {
                        Android_MI.Me.UnityToAndroidBuy("Survivor_" + ShopType + "_" + ShopID + "_Game");
                    }
                    else if (PlayerData.Me.GetPlatform() == "BAIDU")
                    {
                        string baidu_str = ShopModule.GetShopInfo(ShopType, ShopID, 2);
                        //baidu_str是null代表百度自己配置的商品，要传olp.txt中的原本的名称，这里用策划表中的名称去匹配。
                        if (baidu_str == string.Empty)
                        {
                            baidu_str = ShopModule.GetShopInfo(ShopType, ShopID, 1);
                        }
                        Android_Baidu.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(ShopType, ShopID, 3), ShopModule.GetShopInfo(ShopType, ShopID, 1), baidu_str, "Survivor_" + ShopType + "_" + ShopID + "_Game");
                    }
                    else if (PlayerData.Me.GetPlatform() == "UCSA")
                    {
                        string ucsa_str = ShopModule.GetShopInfo(ShopType, ShopID, 2);
                        //ucsa_str是null代表ucsa自己配置的商品，要传olp.txt中的原本的名称，这里用策划表中的名称去匹配。
                        if (ucsa_str == string.Empty)
                        {
                            ucsa_str = ShopModule.GetShopInfo(ShopType, ShopID, 1);
                        }
                        Android_UCSA.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(ShopType, ShopID, 3), ShopModule.GetShopInfo(ShopType, ShopID, 1), ucsa_str, "Survivor_" + ShopType + "_" + ShopID + "_Game");
                    }
                    else if (PlayerData.Me.GetPlatform() == "HUAWEI")
                    {
                        int IsEC = 0;//默认0 消耗型商品 1 非消耗型 
                        // Since && binds tighter than ||, shop type 7 checks goods_type and shop
                        // type 9 checks package_type; types 1, 2, 3 and 5 always give 1. With
                        // ShopType 10, as OnClickBuyPackage sets it, IsEC stays 0.
                        if (ShopType == 1 || ShopType == 2 || ShopType == 3 || ShopType == 5 || (ShopType == 7 && CSV.system_limit_time_content.Get(ShopID).goods_type == 1 || ShopType == 9 && CSV.system_mall_package_def.Get(ShopID).package_type == 1))
                        {
                            IsEC = 1;
                        }
                        Android_Huawei.Me.UnityToAndroidBuy("Survivor_" + ShopType + "_" + ShopID + "_Game", IsEC);
                    }
                    else
                    {

                    }
                }
                else
                {
                    // On any other operating system the pack is granted directly, once per unit of
                    // BuyNum.
                    for (int i = 0; i < BuyNum; i++)
                    {
                        PurchaseDropModule.PurchaseDrop(ShopType, ShopID);
                    }
                }

            }


        }

        // The confirm box is hidden after every path except the early account-check return, which
        // hid it already.
        ConfirmedUI.gameObject.SetActive(false);
    }
    public void OnClickConfirmedFalse()
    {
        // Cancel only hides the box; the staged shop fields are left as they are.
        ConfirmedUI.gameObject.SetActive(false);
    }

    public void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);


    }
    // Update is called once per frame
    void Update()
    {
       
    }
}
