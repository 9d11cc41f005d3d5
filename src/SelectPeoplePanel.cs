/*
 * Lets the player pick a starting character. Start fills a scrolling list with one card per role
 * whose initial_role is 1, and each card is named by its role id. That name is how the scroll
 * callback, the tick update, the clicks and the create button find the selected role in
 * ClickUnitID. Unlocked roles are created directly with a shared random name. Locked roles open a
 * confirmation that starts a purchase, routed by platform string and then by runtime platform.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SelectPeoplePanel : MonoBehaviour
{
    private static SelectPeoplePanel ms_me;
    private GameProperty GProperty;//游戏属性
    //UI界面
    private Text TitleText;//标题
    private Button RetBtn;//返回按钮
    private Transform UnitListTrans;//英雄列表
    private Transform UnitItemTrans;//英雄预制
    private Transform ContentTrans;//列表列表内容父物体
    private Button TrueBtn;//创建按钮
    /// <summary>
    /// Generated once per Init and shown on every card; the same string is passed to CreateHero.
    /// </summary>
    private string DigitalName;
    /// <summary>
    /// Holds the selected role id. Zero means nothing is chosen yet, which InitUnitList relies on
    /// to pick a default.
    /// </summary>
    private int ClickUnitID;
    private Transform ConfirmedUI;
    public static SelectPeoplePanel Me
    {
        get { return ms_me; }
    }
    private void Awake()
    {
        ms_me = this;
        TitleText = transform.Find("Title").GetComponent<Text>();
        //      英雄预制克隆父物体
        UnitItemTrans = transform.Find("UnitItem");
        //      确认界面
        ConfirmedUI = transform.Find("ConfirmedUI");
        //      英雄列表
        UnitListTrans = transform.Find("UnitList");
        //      列表内容父物体
        ContentTrans = transform.Find("UnitList/Viewport/Content");
        TrueBtn = transform.Find("True").GetComponent<Button>();
        RetBtn = transform.Find("Ret").GetComponent<Button>();
        GProperty = PlayerData.Me.GetGProperty();
        
    }
    // Use this for initialization
    void Start () {
        TrueBtn.onClick.AddListener(OnClickBtn);
        RetBtn.onClick.AddListener(OnClickRet);
        Init();

        // Sends an analytics event carrying the game version each time the panel starts.
        Dictionary<string, object> dicInfo = new Dictionary<string, object>();
        dicInfo.Add("版本号", PlayerData.Me.GetGSystem().GameVersion);
        TalkingDataGA.OnEvent("角色选择", dicInfo);
    }
    private void Init()
    {
        // The list starts at its first card, so the left arrow starts hidden.
        transform.Find("Left").gameObject.SetActive(false);

        TitleText.text = DescFormat.GetWorldStockDesc(181);
        TrueBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(183);
        // Integer Random.Range excludes its maximum, so the number runs from 1 to 9999, e.g.
        // "SVR-42".
        DigitalName = "SVR-"+Random.Range(1, 10000);
        InitUnitList();
        ConfirmedUI.gameObject.SetActive(false);
    }
    public void InitUnitList()
    {
        //重置userlist UI
        DeleteNoUsePanel.DeleteChild(ContentTrans, string.Empty);
        foreach (KeyValuePair<int, CSV.role_def> kvp in CSV.role_def.ms_table)
        {
            if (kvp.Value.initial_role == 1)
            {
                // Only the first qualifying role the table enumerates becomes the default, and
                // only while nothing is selected.
                if(ClickUnitID==0)
                    ClickUnitID = kvp.Value.id;
                CloneItem(kvp.Value.id);
            }
               
        }
        // The scroll component reports the index of the card in view through this callback.
        UnitListTrans.gameObject.GetComponent<NowScrollItemTips>().getScrollItemTips = SetScrollTips;
    }
    private void SetScrollTips(int index)
    {
        // The card's name is its role id, so parsing it gives the selection; a non-numeric child
        // name would throw.
        ClickUnitID= int.Parse(ContentTrans.GetChild(index).name);
        // With three cards, index 2 hides Right, index 0 hides Left and index 1 shows both. With
        // one card, index 0 matches the first test, so only Right is hidden.
        if (index == ContentTrans.childCount - 1)
        {
            transform.Find("Right").gameObject.SetActive(false);
        }
        else if (index == 0)
        {
            transform.Find("Left").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("Right").gameObject.SetActive(true);
            transform.Find("Left").gameObject.SetActive(true);
        }
    }
    private string GetSexDesc(int ID)
    {
        // Any sex_id other than 1 gets the second text.
        if (ID == 1)
        { 
            return DescFormat.GetWorldStockDesc(84);
        }
        else
        {
            return DescFormat.GetWorldStockDesc(85);
        }
    }
    private void CloneItem(int roleID)
    {
        CSV.role_def tempRoleDef = CSV.role_def.Get(roleID);
        // The clone copies the template's active state, so it is switched on explicitly.
        Transform temp = GameObject.Instantiate(UnitItemTrans);
        temp.gameObject.SetActive(true);
        temp.SetParent(ContentTrans);
        // SetParent keeps world scale by default, so the local scale is reset to match the
        // template size under the list.
        temp.localScale = Vector3.one;
        temp.name = string.Empty + roleID;
        temp.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadRound(roleID);
        temp.Find("ID/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(70);
        temp.Find("ID/2").GetComponent<Text>().text = DigitalName;
        temp.Find("Job/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(71);
        temp.Find("Job/2").GetComponent<Text>().text = DescFormat.GetDesc(tempRoleDef.role_career);

        temp.Find("Name/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(72);
        temp.Find("Name/2").GetComponent<Text>().text = DescFormat.GetDesc(tempRoleDef.role_name);
        temp.Find("Sex/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(73);
        temp.Find("Sex/2").GetComponent<Text>().text = GetSexDesc(tempRoleDef.sex_id);

        temp.Find("SpecialTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(599);
        temp.Find("InfoTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(600);
        temp.Find("Special").GetComponent<Text>().text = DescFormat.GetDesc(tempRoleDef.special_skill_desc);
        temp.Find("Info").GetComponent<Text>().text = DescFormat.GetDesc(tempRoleDef.role_desc);

        // A card is unlocked if its role is open from the start or the player already owns it in
        // RoleList.
        if(tempRoleDef.initial_role_is_open==1||GProperty.RoleList.Contains(roleID))
        {
            temp.Find("Lock").gameObject.SetActive(false);
        }
        else
        {
            temp.Find("Lock").gameObject.SetActive(true);
        }
        
    }
    private void UpdateTick()
    {
        for (int i = 0; i < ContentTrans.childCount; i++)
        {
            // The tick shows only on the card whose name equals the selected id.
            if (ContentTrans.GetChild(i).name==string.Empty+ClickUnitID)
            {
                ContentTrans.GetChild(i).Find("Tick").gameObject.SetActive(true);
            }
            else
            {
                ContentTrans.GetChild(i).Find("Tick").gameObject.SetActive(false);
            }
        }
    }
    public void OnClickUnit(GameObject btn)
    {
        // The clicked object sits inside a card, so its parent's name gives the role id. Selecting
        // always happens; only a locked card also opens the purchase confirmation.
        ClickUnitID = int.Parse(btn.transform.parent.name);
        if (btn.transform.parent.Find("Lock").gameObject.activeSelf)
        {
            InitConfirmedUI();

        }
            
    }
    public void OnClickRet()
    {
        LoadPanel.ClosePanel(name);
        LoadPanel.AddPanel("StartUIPanel");
        StartUIPanel.Me.ShowStartUI();
    }
	
	// Update is called once per frame
	void Update ()
    {    
    }
    public void OnClickBtn()
    {
        // The card is found by the path "<id>/Lock". An active lock blocks creation and shows a
        // hint instead.
        if (!ContentTrans.Find(ClickUnitID+"/Lock").gameObject.activeSelf)
        {
            // On success the story panel opens, the hero is created from the selected role and the
            // shared name, and this panel closes.
            LoadPanel.AddPanel("StoryPanel");
            Hero.CreateHero(ClickUnitID, DigitalName);
            LoadPanel.ClosePanel(name);
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(601));
        }
        
    }
    private void InitConfirmedUI()
    {
        ConfirmedUI.gameObject.SetActive(true);
        string prompt = DescFormat.GetWorldStockDesc(446);
        string roleName= DescFormat.GetDesc(CSV.role_def.Get(ClickUnitID).role_name);
        // Template 445 gets three arguments, {0} the prompt, {1} the role name and {2} the number
        // 1.
        ConfirmedUI.Find("Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(445), prompt, roleName,1);
        ConfirmedUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        ConfirmedUI.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }
    public void OnClickConfirmedTrue()
    {
        CSV.role_def tempRoleDef = CSV.role_def.Get(ClickUnitID);
        //现金支付
        GameSystem GSystem = PlayerData.Me.GetGSystem();
        // A new order id is stored on the game system before any payment call, so each confirm
        // starts a new order.
        GSystem.OrderForm = TalkingDataMoudle.CreateOrderID();//订单号
        // All shop data uses shop type 2 with the role's pay id. Field 3 must parse as an int and
        // is passed as both amounts to the pay monitor.
        int Num = int.Parse(ShopModule.GetShopInfo(2, tempRoleDef.initial_role_pay_id, 3));
        string itemName = ShopModule.GetShopInfo(2, tempRoleDef.initial_role_pay_id, 1);
        //平台支付监控
        TalkingDataMoudle.GameMakePayMonitor(GSystem.OrderForm, ShopModule.GetShopInfo(2, tempRoleDef.initial_role_pay_id, 1), Num, "CNY", Num, "测试");
        Dictionary<string, object> dicInfo = new Dictionary<string, object>();
        dicInfo.Add("版本号", PlayerData.Me.GetGSystem().GameVersion);
        dicInfo.Add("钻石", PlayerData.Me.GetGProperty().Diamond);
        dicInfo.Add("充值金额", PlayerData.Me.GetGProperty().InvestMoney);
        TalkingDataGA.OnEvent("支付_开始_" + PlayerData.Me.GetPlatform(), dicInfo);
        string platform = PlayerData.Me.GetPlatform();
        // Platform strings are checked before the runtime platform, so these three always take
        // this path, even on a phone. Example product id for pay id 5: "Survivor_2_5_Game".
        if (platform == "TAPTAP" || platform == "3839" || platform == "FNGAME")
        {
            WXAPI.Me.GetPayOrder("Survivor_" + 2 + "_" + tempRoleDef.initial_role_pay_id + "_Game", ShopModule.GetShopInfo(2, tempRoleDef.initial_role_pay_id, 1));
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IAPExample.Me.BuyCommodity("Survivor_" + 2 + "_" + tempRoleDef.initial_role_pay_id + "_Game");
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            // On Android, each platform string has its own bridge. Most receive shop fields 3, 1
            // and 2 plus the product id; two receive the product id only. An unmatched string
            // starts no purchase.
            int typeid = 2;
            int shopid = tempRoleDef.initial_role_pay_id;
            if (PlayerData.Me.GetPlatform() == "YYB")
            {
                Android_YYB.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(typeid, shopid, 3), ShopModule.GetShopInfo(typeid, shopid, 1), ShopModule.GetShopInfo(typeid, shopid, 2), "Survivor_" + typeid + "_" + shopid + "_Game");
            }
            else if (PlayerData.Me.GetPlatform() == "VIVO")
            {
                Android_Vivo.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(typeid, shopid, 3), ShopModule.GetShopInfo(typeid, shopid, 1), ShopModule.GetShopInfo(typeid, shopid, 2), "Survivor_" + typeid + "_" + shopid + "_Game");
            }
            else if (PlayerData.Me.GetPlatform() == "OPPO")
            {
                Android_Oppo.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(typeid, shopid, 3), ShopModule.GetShopInfo(typeid, shopid, 1), ShopModule.GetShopInfo(typeid, shopid, 2), "Survivor_" + typeid + "_" + shopid + "_Game");
            }
            else if (PlayerData.Me.GetPlatform() == "360")
            {
                Android_360.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(typeid, shopid, 3), ShopModule.GetShopInfo(typeid, shopid, 1), ShopModule.GetShopInfo(typeid, shopid, 2), "Survivor_" + typeid + "_" + shopid + "_Game");
            }
            else if (PlayerData.Me.GetPlatform() == "MI")
            {
                Android_MI.Me.UnityToAndroidBuy("Survivor_" + typeid + "_" + shopid + "_Game");
            }
            else if (PlayerData.Me.GetPlatform() == "BAIDU")
            {
                Android_Baidu.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(typeid, shopid, 3), ShopModule.GetShopInfo(typeid, shopid, 1), ShopModule.GetShopInfo(typeid, shopid, 2), "Survivor_" + typeid + "_" + shopid + "_Game");
            }
            else if (PlayerData.Me.GetPlatform() == "UCSA")
            {
                Android_UCSA.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(typeid, shopid, 3), ShopModule.GetShopInfo(typeid, shopid, 1), ShopModule.GetShopInfo(typeid, shopid, 2), "Survivor_" + typeid + "_" + shopid + "_Game");
            }
            else if (PlayerData.Me.GetPlatform() == "HUAWEI")
            {
                Android_Huawei.Me.UnityToAndroidBuy("Survivor_" + typeid + "_" + shopid + "_Game", 1);
            }
        }
        else
        {
            // Any other runtime platform, such as the editor, skips payment and calls the purchase
            // drop directly.
            PurchaseDropModule.PurchaseDrop(2, tempRoleDef.initial_role_pay_id);
        }
        // The confirmation closes in every branch, right after the request is sent, without
        // waiting for a result.
        ConfirmedUI.gameObject.SetActive(false);
    }
    public void OnClickConfirmedFalse()
    {
        ConfirmedUI.gameObject.SetActive(false);
    }
}
