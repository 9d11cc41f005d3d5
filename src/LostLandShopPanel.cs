/*
 * Drives a three-tab shop panel in Unity. Tab 1 pages through gift packs of pack_type 1 and shows
 * the drops of the current page. Tab 2 lists gift packs of pack_type 2, each with its own buy
 * button. Tab 3 lists shop-type-4 goods that are paid with an in-game currency and chosen in an
 * adjustable quantity. Every buy goes through GetMaxBuyNum to find the remaining count, then
 * InitConfirmedUI, then OnClickConfirmedTrue, which either spends currency locally or hands gift
 * packs to a platform payment bridge. The selection fields ClickTag, ClickGiftID, ClickShopID and
 * BuyShopNum are shared across these handlers and must be reset before each rebuild.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LostLandShopPanel : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so Me returns the most recently awakened panel; other code can reach
	/// ResetUIState through it.
	/// </summary>
	private static LostLandShopPanel ms_me;
	public static LostLandShopPanel Me {
		get { return ms_me; }
	}
	Transform TagTrans;
	Transform Shop_1_Trans;
	Transform Shop_2_Trans;
    Transform Shop_3_Trans;        
	Button RetBtn;
    InputField Shop3Input;
    GameProperty GProperty;
    Text GoldNumText;
    Text DiamondNumText;
    /// <summary>
    /// Id held by the confirm dialog between InitConfirmedUI and OnClickConfirmedTrue; only the
    /// gift-pack branch of the confirm reads it back.
    /// </summary>
    int BuyGiftID;
    /// <summary>
    /// Gift pack shown on the current tab-1 page. The value 0 means nothing is chosen yet, and
    /// InitShop1 then picks the first pack_type 1 entry.
    /// </summary>
    int ClickGiftID;
    /// <summary>
    /// Remaining purchases for ClickGiftID, cached so that InitShop1Drop can set the hint and buy
    /// label without querying again.
    /// </summary>
    int CanBuyNum;
	Transform Shop1ScrollViewOBJ;
    /// <summary>
    /// Quantity chosen on tab 3. It is multiplied by the unit price (column 3) wherever a cost is
    /// shown or checked.
    /// </summary>
    int BuyShopNum;
    /// <summary>
    /// Tab-3 item currently highlighted; 0 makes InitShop3Left select the first displayed item.
    /// </summary>
    int ClickShopID;
    int ShopMaxNum;//商品的最大可购买数量
    Transform ConfirmedUI;//是否确定购买的UI
	/// <summary>
	/// Active tab, 1 to 3. It decides which shop ResetUIState rebuilds and which branch
	/// InitConfirmedUI and OnClickConfirmedTrue take.
	/// </summary>
	int ClickTag = 1;
	/// <summary>
	/// Filled in the same order as the tab-1 items are instantiated, so a scroll page index maps
	/// straight to a gift id in ScrollViewChange.
	/// </summary>
	List<int> ShopIDList = new List<int>();//1商店商品的ID合集
	/// <summary>
	/// Shop type passed to ShopModule and GetMaxBuyNum for every tab-3 lookup; it matches the
	/// literal 4 that InitShop3Left passes when building items.
	/// </summary>
	int ShopType = 4;

	void Awake(){
		ms_me = this;
	}

	void Start () {
		// Cached first because later handlers compare GProperty.Diamond against costs.
		GProperty = PlayerData.Me.GetGProperty();
		TagTrans = transform.Find("Tag");
		Shop_1_Trans = transform.Find("1");
		Shop_2_Trans = transform.Find("2");
        Shop_3_Trans = transform.Find("3");
        Shop3Input = Shop_3_Trans.Find("Right/SetNum/InputField").GetComponent<InputField>();
        ConfirmedUI = transform.Find("ConfirmedUI");
		RetBtn = transform.Find("Ret").GetComponent<Button>();
        GoldNumText = Shop_3_Trans.Find("Property/1/Gold/Num").GetComponent<Text>();
        DiamondNumText = Shop_3_Trans.Find("Property/1/Diamond/Num").GetComponent<Text>();
		RetBtn.onClick.AddListener(OnClose);
		Shop1ScrollViewOBJ = Shop_1_Trans.Find("Scroll View");
		TagTrans.Find("1/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1242);
		TagTrans.Find("2/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1243);
		TagTrans.Find("3/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(438);
		// Order matters: tag sprites and tag visibility are set before InitShop1 fills tab 1,
		// which is the default tab because ClickTag starts at 1.
		SetTagImage();
		ShowTag();
		InitShop1();

	}

	/// <summary>
	/// 设置标签图片
	/// </summary>
	void SetTagImage()
	{
		// Tags are child objects named "1" to "3"; the selected one gets the Btn_2 sprite and the
		// rest get Btn_1.
		for(int i = 1;i <= 3;i++)
		{
			if(i == ClickTag)
			{
				TagTrans.Find(""+i).GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_2");
			}else
			{
				TagTrans.Find(""+i).GetComponent<Image>().sprite = LoadSprite.GetCommen("Btn_1");
			}
		}
	}

	/// <summary>
	/// 显示第二个标签  购买过后显示  不然不显示
	/// </summary>
	void ShowTag()
	{
		bool ShowFlag = false;
		// Tab 2 appears only when at least one pack_type 1 gift has been bought (buy count above 0
		// in shop type 8); the loop stops at the first such gift.
		foreach (KeyValuePair<int, CSV.gift_pack> pair in CSV.gift_pack.ms_table)
		{
			if (pair.Value.pack_type == 1)
			{
				if (PurchaseDropModule.GetExpendsBuyNum(8, pair.Value.id) > 0)
				{
					ShowFlag = true;
					break;
				}
			}
		}
		if(ShowFlag)
		{
			TagTrans.Find("2").gameObject.SetActive(true);
			// With tag 2 shown, tag 3 keeps its x position of 2. With tag 2 hidden, tag 3 moves to
			// -133, to the left, so it takes the place of tag 2. The y position is left unchanged.
			TagTrans.Find("3").localPosition = new Vector3(2,TagTrans.Find("3").localPosition.y,0);
		}else
		{
			TagTrans.Find("2").gameObject.SetActive(false);
			TagTrans.Find("3").localPosition = new Vector3(-133,TagTrans.Find("3").localPosition.y,0);
		}
	}

    /// <summary>
    /// 获取商品最大购买次数
    /// </summary>
    /// <param name="CShopType">商店类型</param>
    /// <param name="GiftID">商品ID</param>
    /// <returns></returns>
    int GetMaxBuyNum(int CShopType, int GiftID)
    {
        // Shop type 8 reads the limit from the gift_pack table; any other type reads column 6 of
        // ShopModule. Both branches subtract what has been bought already. For example, a limit of
        // 5 with 3 bought returns 2, and a limit of 5 with 7 bought is clamped to 0. A limit that
        // is not positive is returned unchanged, and callers treat a negative result as
        // unrestricted.
        if (CShopType == 8)
        {
            CSV.gift_pack giftModule = CSV.gift_pack.Get(GiftID);
            if(giftModule.buy_limit_time > 0)
            {
                int MaxNum = giftModule.buy_limit_time - PurchaseDropModule.GetExpendsBuyNum(CShopType, GiftID);
                if (MaxNum < 0)
                {
                    MaxNum = 0;
                }
                return MaxNum;
            }else
            {
                return giftModule.buy_limit_time;
            }

        }
        else
        {
			int MaxBuyNum = int.Parse(ShopModule.GetShopInfo(CShopType, GiftID, 6));
            if (MaxBuyNum > 0)
            {
                int MaxNum = MaxBuyNum - PurchaseDropModule.GetExpendsBuyNum(CShopType, GiftID);
                if (MaxNum < 0)
                {
                    MaxNum = 0;
                }
                return MaxNum;
            }
            return MaxBuyNum;
        }
    }

	/// <summary>
	/// 获取最大购买次数的描述
	/// </summary>
	/// <returns>The max number desc.</returns>
	string GetMaxNumDesc(int MaxNum)
	{
		// A negative count gets the fixed text 581. Otherwise the count is formatted into text 582
		// on tab 1, or into text 1249 on the other tabs.
		if(MaxNum < 0)
		{
			return DescFormat.GetWorldStockDesc(581);
		}else
		{
			if(ClickTag == 1)
			{
				return string.Format(DescFormat.GetWorldStockDesc(582),MaxNum);
			}else
			{
				return string.Format(DescFormat.GetWorldStockDesc(1249),MaxNum);
			}
		}
	}

	/// <summary>
	/// 恢复UI的默认状态
	/// </summary>
	public void ResetUIState()
	{
		// Re-evaluates tag 2 visibility first, because a purchase may have just made it visible.
		// Tab 3 is not rebuilt here.
		ShowTag();
		if(ClickTag == 1)
		{
			InitShop1();
		}else if(ClickTag ==2)
		{
			InitShop2();
		}
	}

    /// <summary>
    /// 初始化商店1
    /// </summary>
    void InitShop1()
    {
        Shop_1_Trans.gameObject.SetActive(true);
        Shop_2_Trans.gameObject.SetActive(false);
        Shop_3_Trans.gameObject.SetActive(false);
		// The list is cleared together with the scroll content, so page indexes stay aligned with
		// the new items.
		ShopIDList.Clear();
		Transform Content = Shop_1_Trans.Find("Scroll View/Viewport/Content");
        Transform IntiItem = Shop_1_Trans.Find("Item");
        DeleteNoUsePanel.DeleteChild(Content, "Bag");
        foreach (KeyValuePair<int, CSV.gift_pack> pair in CSV.gift_pack.ms_table)
        {
            if(pair.Value.pack_type == 1)
            {
				ShopIDList.Add(pair.Value.id);
                Transform item = (Transform)Instantiate(IntiItem);
                item.SetParent(Content);
                item.gameObject.SetActive(true);
                item.localScale = Vector3.one;
                item.name = pair.Value.id+"";
                item.Find("Icon").GetComponent<Image>().sprite = LoadSprite.GetLostLandShopIcon(pair.Value.res);
                item.Find("Discount/Text").GetComponent<Text>().text = DescFormat.GetDesc(pair.Value.discount);
                // A remaining count of 0 or less swaps the discount badge for the sold-out marker.
                int MaxBuyNum = GetMaxBuyNum(8, pair.Value.id);
                if (MaxBuyNum >0)
                {
                    item.Find("SlodOut").gameObject.SetActive(false);
                    item.Find("Discount").gameObject.SetActive(true);
                }
                else
                {
                    item.Find("SlodOut").gameObject.SetActive(true);
                    item.Find("Discount").gameObject.SetActive(false);
                }
                // Only the first matching pack becomes the selection. CanBuyNum is recomputed on
                // every pass, but it always ends up as the count for ClickGiftID.
                if(ClickGiftID == 0)
                {
                    ClickGiftID = pair.Value.id;
                }
                CanBuyNum = GetMaxBuyNum(8, ClickGiftID);
            }
        }
        // Fills the shared drop area for whichever pack is selected after the loop.
        InitShop1Drop();
    }

    /// <summary>
    /// 初始化商店1 中掉落
    /// </summary>
    void InitShop1Drop()
    {
        Shop_1_Trans.Find("Drop/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1244);
        CSV.gift_pack GiftModule = CSV.gift_pack.Get(ClickGiftID);
        // Each drop entry is split on '|' and each part on '='; the value after '=' is kept. An
        // entry shaped "a=2|b=15|c=3" gives material type 2, id 15 and count 3. At most four
        // slots, named 0 to 3, are filled, and unused slots are hidden.
        List<string> strList = DropModule.AnalysisDrop(GiftModule.pack_drop);
        if(strList != null)
        {
            for (int i = 0; i < 4; i++)
            {
                if (strList.Count > i)
                {
                    string[] props = strList[i].Split('|');
                    int Drop_TYPE_Num = int.Parse(props[0].Split('=')[1]);
                    int TYPE_Num = int.Parse(props[1].Split('=')[1]);
                    int Drop_Num = int.Parse(props[2].Split('=')[1]);
                    Shop_1_Trans.Find("Drop/" + i).gameObject.SetActive(true);
                    Shop_1_Trans.Find("Drop/" + i).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(Drop_TYPE_Num, TYPE_Num);
                    Shop_1_Trans.Find("Drop/" + i + "/Text").GetComponent<Text>().text = "" + Drop_Num;
                }
                else
                {
                    Shop_1_Trans.Find("Drop/" + i).gameObject.SetActive(false);
                }
            }
        }
        Shop_1_Trans.Find("Drop/Hint").GetComponent<Text>().text = GetMaxNumDesc(CanBuyNum);
        Shop_1_Trans.Find("OriginalPrice/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(412) + GiftModule.price_before;
		// With no purchases left, the buy label shows text 449 instead of the price.
		// OnClickShopType_1_Buy repeats the check when the button is clicked.
		if(CanBuyNum == 0)
		{
			Shop_1_Trans.Find("Buy/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(449);
		}else
		{
			Shop_1_Trans.Find("Buy/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(412) + GiftModule.price;
		}
        

    }

    /// <summary>
    /// 初始化商店2
    /// </summary>
    void InitShop2()
    {
        Shop_1_Trans.gameObject.SetActive(false);
        Shop_2_Trans.gameObject.SetActive(true);
        Shop_3_Trans.gameObject.SetActive(false);
        Transform Content = Shop_2_Trans.Find("Scroll View/Viewport/Content");
        Transform IntiItem = Shop_2_Trans.Find("Item");
        DeleteNoUsePanel.DeleteChild(Content, "Bag");
        foreach (KeyValuePair<int, CSV.gift_pack> pair in CSV.gift_pack.ms_table)
        {
            if (pair.Value.pack_type == 2)
            {
                // Each item is named with its gift id, so OnClickShopType_2_Buy can parse the id
                // back from the clicked button's name.
                Transform item = (Transform)Instantiate(IntiItem);
                item.SetParent(Content);
                item.gameObject.SetActive(true);
                item.localScale = Vector3.one;
                item.name = pair.Value.id + "";
                item.Find("Icon/Icon").GetComponent<Image>().sprite = LoadSprite.GetLostLandShopIcon(pair.Value.res);
                item.Find("Icon/Discount/Text").GetComponent<Text>().text = DescFormat.GetDesc(pair.Value.discount);
                item.Find("Icon/Text").GetComponent<Text>().text = DescFormat.GetDesc(pair.Value.pack_name);
                item.Find("Buy/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(412) + pair.Value.price;
                int MaxBuyNum = GetMaxBuyNum(8, pair.Value.id);
                item.Find("Buy/Times").GetComponent<Text>().text = GetMaxNumDesc(MaxBuyNum);
                if (MaxBuyNum > 0)
                {
                    item.Find("SlodOut").gameObject.SetActive(false);
                    item.Find("Buy").gameObject.SetActive(true);
                }
                else
                {
                    item.Find("SlodOut").gameObject.SetActive(true);
                    item.Find("Buy").gameObject.SetActive(false);
                }
                List<string> strList = DropModule.AnalysisDrop(pair.Value.pack_drop);
                if (strList != null)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (strList.Count > i)
                        {
                            string[] props = strList[i].Split('|');
                            int Drop_TYPE_Num = int.Parse(props[0].Split('=')[1]);
                            int TYPE_Num = int.Parse(props[1].Split('=')[1]);
                            int Drop_Num = int.Parse(props[2].Split('=')[1]);
                            item.Find("Drop/" + i).gameObject.SetActive(true);
                            item.Find("Drop/" + i).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(Drop_TYPE_Num, TYPE_Num);
                            item.Find("Drop/" + i + "/Text").GetComponent<Text>().text = "" + Drop_Num;
                            // The rename comes last because the Find calls above locate the slot
                            // by its index name. The "type_id_count" name is what
                            // OnClickShopType_2_DropItem splits on '_' to open the prop info.
                            item.Find("Drop/" + i).name = Drop_TYPE_Num + "_" + TYPE_Num + "_" + Drop_Num;
                        }
                        else
                        {
                            item.Find("Drop/" + i).gameObject.SetActive(false);
                        }
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// 初始化商店3(单字)
    /// </summary>
    void InitShop3()
    {
        Shop_1_Trans.gameObject.SetActive(false);
        Shop_2_Trans.gameObject.SetActive(false);
        Shop_3_Trans.gameObject.SetActive(true);
        // Left is built before right, because InitShop3Left chooses ClickShopID when it is 0 and
        // InitShop3Right then reads that selection.
        InitShop3Left();
        InitShop3Right();
    }

    /// <summary>
    /// 初始化商店3左边的ScrollView
    /// </summary>
    void InitShop3Left()
    {
        Transform ContentTrans = Shop_3_Trans.Find("Left/Scroll View/Viewport/Content");
        Transform itemTrans = Shop_3_Trans.Find("Left/Item");
        DeleteNoUsePanel.DeleteChild(ContentTrans, "");
        foreach (KeyValuePair<int, CSV.system_mall_diamond_def> pair in CSV.system_mall_diamond_def.ms_table)
        {
            // Only goods with goods_type 5 and is_disp 1 are listed. The first of them becomes the
            // selection, and its limit is cached in ShopMaxNum.
            if(pair.Value.goods_type == 5 && pair.Value.is_disp == 1)
            {
                if(ClickShopID == 0)
                {
                    ClickShopID = pair.Value.id;
                    ShopMaxNum = GetMaxBuyNum(ShopType, pair.Value.id);
                }
                InitShop3Item(ContentTrans, itemTrans, 4, pair.Value.id, pair.Value.drop_id);
            }
        }
    }

    /// <summary>
    /// 初始化商店3左侧Item
    /// </summary>
    /// <param name="ContentTrans">ScrollView的</param>
    /// <param name="itemTrans">Item模板</param>
    /// <param name="PropType">道具类型</param>
    /// <param name="PropID">道具ID</param>
    /// <param name="DropID">掉落ID</param>
    void InitShop3Item(Transform ContentTrans, Transform itemTrans,int PropType, int PropID,int DropID)
    {
        Transform item = (Transform)Instantiate(itemTrans);
        item.gameObject.SetActive(true);
        item.SetParent(ContentTrans);
        item.localScale = Vector3.one;
        item.name =  PropID + "";
        // Items are named by PropID, so OnClickType3Item can later find the previously highlighted
        // item by ClickShopID and restore its ShopClick_1 sprite.
        if(PropID == ClickShopID)
        {
            item.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_2");
        }else
        {
            item.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_1");
        }
        
        item.Find("Image/Image/Text").GetComponent<Text>().text = ShopModule.GetShopInfo(PropType, PropID, 5);
        List<string> strList = DropModule.AnalysisDrop(DropID);
        // Only the first drop entry is used, and only for the item icon; the count part is not
        // read.
        string[] props = strList[0].Split('|');
        int Drop_TYPE_Num = int.Parse(props[0].Split('=')[1]);
        int TYPE_Num = int.Parse(props[1].Split('=')[1]);
        item.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(Drop_TYPE_Num, TYPE_Num);
        int PriceType = int.Parse(ShopModule.GetShopInfo(PropType, PropID, 8));
        item.Find("Price/1").gameObject.SetActive(true);
        item.Find("Price/2").gameObject.SetActive(false);
        item.Find("Image/Image").gameObject.SetActive(false);
        item.Find("Price/1/Title").GetComponent<Text>().text = ShopModule.GetShopInfo(PropType, PropID, 1); ;
        item.Find("Price/1/1").GetComponent<Text>().text = ShopModule.GetShopInfo(PropType, PropID, 3); ;
        // Price type 0 shows text 412 in place of an icon. Any other type shows the sprite
        // "PriceType_" plus the type, for example PriceType_2.
        if (PriceType == 0)
        {
            item.Find("Price/1/Image").gameObject.SetActive(false);
            item.Find("Price/1/GoldType").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(412);
        }
        else
        {
            item.Find("Price/1/GoldType").GetComponent<Text>().text = "";
            item.Find("Price/1/Image").GetComponent<Image>().sprite = LoadSprite.GetCommen("PriceType_" + PriceType);
        }
        item.Find("Price/1/Image").GetComponent<Image>().SetNativeSize();

        // Because HaveBuyNum stays 0, the SellOut marker is shown only when GetMaxBuyNum returns
        // exactly 0.
        int MaxBuyNum = GetMaxBuyNum(PropType, PropID);
        int HaveBuyNum = 0;
        if (MaxBuyNum < 0 || HaveBuyNum < MaxBuyNum)
        {
            item.Find("SellOut").gameObject.SetActive(false);
        }
        else
        {
            item.Find("SellOut").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 获取货币的类型语言描述
    /// </summary>
    /// <param name="CurrencyType">货币类型</param>
    /// <returns></returns>
    string GetCurrencyTypeDesc(int CurrencyType)
    {
        // Currency texts sit at consecutive ids starting at 446: type 0 gives 446, 1 gives 447 and
        // 2 gives 448. The gift-pack confirm text also uses 446 directly.
        return DescFormat.GetWorldStockDesc(446+CurrencyType);
    }

    /// <summary>
    /// 初始化商店3右侧UI
    /// </summary>
    void InitShop3Right()
    {
        // The limit is refreshed on every call, so it reflects purchases made since the left list
        // was built.
        ShopMaxNum = GetMaxBuyNum(ShopType, ClickShopID);
        Shop_3_Trans.Find("Right/Name").GetComponent<Text>().text = ShopModule.GetShopInfo(ShopType, ClickShopID, 1);
        Shop_3_Trans.Find("Right/Desc").GetComponent<Text>().text = ShopModule.GetShopInfo(ShopType, ClickShopID, 2);
        string MaxDesc = "";
        if(ShopMaxNum < 0)
        {
            MaxDesc = DescFormat.GetWorldStockDesc(581);
        }else
        {
            MaxDesc = string.Format(DescFormat.GetWorldStockDesc(582),ShopMaxNum);
        }
        Shop_3_Trans.Find("Right/SetNum/Title").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(413)+ MaxDesc;
        Shop_3_Trans.Find("Right/SetNum/GoldTitle").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(414);
        int PriceType = int.Parse(ShopModule.GetShopInfo(ShopType, ClickShopID, 8));
        if (PriceType == 0)
        {
            Shop_3_Trans.Find("Right/SetNum/GoldIcon").gameObject.SetActive(false);
            Shop_3_Trans.Find("Right/SetNum/GoldType").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(412);
        }
        else
        {
            Shop_3_Trans.Find("Right/SetNum/GoldType").GetComponent<Text>().text = "";
            Shop_3_Trans.Find("Right/SetNum/GoldIcon").gameObject.SetActive(true);
            Shop_3_Trans.Find("Right/SetNum/GoldIcon").GetComponent<Image>().sprite = LoadSprite.GetCommen("PriceType_" + PriceType);
            Shop_3_Trans.Find("Right/SetNum/GoldIcon").GetComponent<Image>().SetNativeSize();
        }
        
        // Shows the total cost as unit price (column 3) times BuyShopNum, followed by the currency
        // text. A unit price of 30 with a quantity of 4 shows 120 and then the text for the price
        // type.
        Shop_3_Trans.Find("Right/SetNum/GoldNum").GetComponent<Text>().text = "" + int.Parse(ShopModule.GetShopInfo(ShopType, ClickShopID, 3)) * BuyShopNum + GetCurrencyTypeDesc(PriceType);
        Shop_3_Trans.Find("Right/Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(404);
		string CostTeshu = ShopModule.GetShopInfo(ShopType, ClickShopID, 7);
        // Writes the quantity back into the input field, so the plus, minus and edit handlers
        // start from the value shown.
        Shop3Input.text = "" + BuyShopNum;
        Shop_3_Trans.Find("Right/Hint").GetComponent<Text>().text = "";
    }

    public void Buy_3_NumAdd()
    {
        // The new quantity comes from InputStringFormat, with ShopMaxNum passed in. The cost label
        // is then recomputed in the same way as in InitShop3Right.
        BuyShopNum = InputStringFormat.Input_Add(Shop3Input, ShopMaxNum);
        int PriceType = int.Parse(ShopModule.GetShopInfo(ShopType, ClickShopID, 8));
        Shop_3_Trans.Find("Right/SetNum/GoldNum").GetComponent<Text>().text = "" + int.Parse(ShopModule.GetShopInfo(ShopType, ClickShopID, 3)) * BuyShopNum + GetCurrencyTypeDesc(PriceType);
    }

    public void Buy_3_NumDelete()
    {
        // Same cost refresh as Buy_3_NumAdd, but only 1 is passed to the helper.
        BuyShopNum = InputStringFormat.Input_Delete(Shop3Input, 1);
        int PriceType = int.Parse(ShopModule.GetShopInfo(ShopType, ClickShopID, 8));
        Shop_3_Trans.Find("Right/SetNum/GoldNum").GetComponent<Text>().text = "" + int.Parse(ShopModule.GetShopInfo(ShopType, ClickShopID, 3)) * BuyShopNum + GetCurrencyTypeDesc(PriceType);
    }

    public void Buy_3_NumChange()
    {
        // Used when the field is edited directly; ShopMaxNum and 1 are both passed, and the result
        // replaces BuyShopNum.
        BuyShopNum = InputStringFormat.Input_Change(Shop3Input, ShopMaxNum, 1);
        int PriceType = int.Parse(ShopModule.GetShopInfo(ShopType, ClickShopID, 8));
        Shop_3_Trans.Find("Right/SetNum/GoldNum").GetComponent<Text>().text = "" + int.Parse(ShopModule.GetShopInfo(ShopType, ClickShopID, 3)) * BuyShopNum + GetCurrencyTypeDesc(PriceType);
    }

	public void ScrollViewChange()
	{
		if(ShopIDList.Count > 0)
		{
			// The page index comes from NowScrollItemTips on the scroll view. Indexes beyond
			// ShopIDList are ignored, and nothing is redrawn if the page still shows ClickGiftID.
			int index = Shop1ScrollViewOBJ.GetComponent<NowScrollItemTips>().GetpageIndex();
			if(ShopIDList.Count > index)
			{
				int NowGiftID = ShopIDList[index];
				if(NowGiftID != ClickGiftID)
				{
					ClickGiftID = NowGiftID;
					CanBuyNum = GetMaxBuyNum(8 , ClickGiftID);
					InitShop1Drop();
				}
			}
		}
	}

    public void OnClickShopType_1_DropItem(GameObject btn )
    {
        // The button name is the slot index 0 to 3 given in InitShop1Drop; the drop string of the
        // current gift is parsed again to find that entry.
        int i = int.Parse(btn.name);
        CSV.gift_pack GiftModule = CSV.gift_pack.Get(ClickGiftID);
        List<string> strList = DropModule.AnalysisDrop(GiftModule.pack_drop);
        if(strList.Count > i)
        {
            string[] props = strList[i].Split('|');
            int Drop_TYPE_Num = int.Parse(props[0].Split('=')[1]);
            int TYPE_Num = int.Parse(props[1].Split('=')[1]);
            int Drop_Num = int.Parse(props[2].Split('=')[1]);
            LoadPanel.AddPanel("PropInfoPanel");
            PropInfoPanel.Me.Init(Drop_TYPE_Num, TYPE_Num, Drop_Num, false);
        }
    }

    public void OnClickShopType_1_Buy()
    {
        // The remaining count is queried again instead of using CanBuyNum, so a stale page cannot
        // open the dialog. A negative (unrestricted) result also passes. Currency type 0 is passed
        // because gift packs are paid through the store.
        if(GetMaxBuyNum(8,ClickGiftID) != 0)
        {
            InitConfirmedUI(ClickGiftID, 0);
        }else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(449));
        }
       
    }

    public void OnClickShopType_2_DropItem(GameObject btn)
    {
        string[] props = btn.name.Split('_');
        int Drop_TYPE_Num = int.Parse(props[0]);
        int TYPE_Num = int.Parse(props[1]);
        int Drop_Num = int.Parse(props[2]);
        LoadPanel.AddPanel("PropInfoPanel");
        PropInfoPanel.Me.Init(Drop_TYPE_Num, TYPE_Num, Drop_Num, false);
    }

    public void OnClickShopType_2_Buy(GameObject btn)
    {
        // The gift id is read from the item name set in InitShop2; the remaining-count check is
        // the same as on tab 1.
        int GiftID = int.Parse(btn.name);
        if (GetMaxBuyNum(8, GiftID) != 0)
        {
            InitConfirmedUI(GiftID, 0);
        }
        else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(449));
        }

    }

    public void OnClickType3Item(GameObject btn)
    {
        // The old highlight is cleared before ClickShopID changes, because the sibling is found by
        // the old id. The quantity resets to 1 for the new item.
        btn.transform.parent.Find("" + ClickShopID).GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_1");
        ClickShopID = int.Parse(btn.name);
        btn.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_2");
        BuyShopNum = 1;
        InitShop3Right();
    }

    public void OnClickShopType_3_Buy()
    {
        int MaxBuyNum = GetMaxBuyNum(ShopType, ClickShopID);
        // Passes when the item is unrestricted (negative limit) or when 0 < BuyShopNum <=
        // remaining. A remaining count of 3 with a quantity of 4 shows hint 449.
        if(MaxBuyNum < 0 || (BuyShopNum > 0 && BuyShopNum <= MaxBuyNum))
        {
            bool CanBuy = true;
            int PriceType = int.Parse(ShopModule.GetShopInfo(ShopType, ClickShopID, 8));
            int NeedNum = int.Parse(ShopModule.GetShopInfo(ShopType, ClickShopID, 3)) * BuyShopNum;
            // Price type 1 is checked against diamonds and type 2 against hero gold. Any other
            // type skips the balance check and goes straight to the dialog.
            if (PriceType == 1)
            {
                if (GProperty.Diamond < NeedNum)
                {
                    CanBuy = false;
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(456));
                }
            }
            else if (PriceType == 2)
            {
                if (PlayerData.Me.GetHero().Gold < NeedNum)
                {
                    CanBuy = false;
                    GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(457));
                }
            }
            if (CanBuy)
            {
                InitConfirmedUI(ClickShopID, PriceType);
            }
        }else
        {
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(449));
        }
        
    }

    /// <summary>
    /// 点击标签
    /// </summary>
    /// <param name="btn"></param>
    public void OnClickTag(GameObject btn)
    {
        int NowTag = int.Parse(btn.name);
        if(ClickTag != NowTag)
        {
            ClickTag = NowTag;
            SetTagImage();
            if (ClickTag == 1)
            {
                ClickGiftID = 0;
                CanBuyNum = 0;
                InitShop1();
            }
            else if(ClickTag == 2)
            {
                InitShop2();
            }else
            {
                ClickShopID = 0;
                BuyShopNum = 1;
                InitShop3();
            }
        }
    }

    /// <summary>
    /// 关闭
    /// </summary>
    void OnClose()
    {
        LoadPanel.ClosePanel(gameObject);
    }

    /// <summary>
    /// 设置资源 
    /// </summary>
    void SetProperty()
    {
        GoldNumText.text = "" + PlayerData.Me.GetHero().Gold;
        DiamondNumText.text = "" + PlayerData.Me.GetGProperty().Diamond;
    }

	void Update () {
        SetProperty();
	}

    /// <summary>
    /// 初始化是否确认购买的UI
    /// </summary>
    /// <param name="ShopID">商品ID</param>
    /// <param name="CurrencyType">货币类型</param>
    void InitConfirmedUI(int ShopID, int CurrencyType)
    {
        // Stores the id for the gift-pack branch of the confirm. The tab-3 confirm reads
        // ClickShopID instead.
        BuyGiftID = ShopID;
        ConfirmedUI.gameObject.SetActive(true);
        if (ClickTag == 3)
        {
            ConfirmedUI.gameObject.SetActive(true);
            // Tab 3 formats text 445 with the total cost, the item name and the chosen quantity.
            // Gift packs use their table price with text 446 and a fixed count of 1.
            int NeedNum = int.Parse(ShopModule.GetShopInfo(ShopType, ShopID, 3)) * BuyShopNum;
            string NeedString = NeedNum + GetCurrencyTypeDesc(CurrencyType);
            string GiftName = ShopModule.GetShopInfo(ShopType, ShopID, 1);
            ConfirmedUI.Find("Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(445), NeedString, GiftName, BuyShopNum);
        }
        else
        {
            CSV.gift_pack giftModule = CSV.gift_pack.Get(BuyGiftID);
            string NeedString = giftModule.price + DescFormat.GetWorldStockDesc(446);
            string GiftName = DescFormat.GetDesc(CSV.gift_pack.Get(BuyGiftID).pack_name);
            ConfirmedUI.Find("Text").GetComponent<Text>().text = string.Format(DescFormat.GetWorldStockDesc(445), NeedString, GiftName, 1);
        }
        ConfirmedUI.Find("True/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(111);
        ConfirmedUI.Find("False/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(112);
    }

    public void OnClickConfirmedTrue()
    {
        // Tab 3 checks the balance again on confirm, because it may have changed while the dialog
        // was open. If the balance is too low, or the price type is not 1 or 2, nothing is bought,
        // but the dialog still closes at the end.
        if(ClickTag == 3)
        {
            int PriceType = int.Parse(ShopModule.GetShopInfo(ShopType, ClickShopID, 8));
            int NeedNum = int.Parse(ShopModule.GetShopInfo(ShopType, ClickShopID, 3)) * BuyShopNum;
            if (PriceType == 1)
            {
                if(PlayerData.Me.GetGProperty().Diamond >= NeedNum)
                {
					int BuyNum = BuyShopNum;
					int PricePerUnit = int.Parse(ShopModule.GetShopInfo(ShopType , ClickShopID , 3));
					string BuyItemName = ShopModule.GetShopInfo(ShopType , ClickShopID , 1);
					// Diamond purchases are passed to ServicesDataMethod with the quantity and
					// total. This branch does not deduct diamonds or grant drops itself.
					ServicesDataMethod.Me.deleteDiamondsBuyGoods(ShopType, ClickShopID , BuyNum , "diamonds" , NeedNum , BuyItemName);
                    TalkingDataMoudle.GamePurchaseMonitor(BuyItemName, BuyNum, PricePerUnit);
                    BuyShopNum = 1;
                    InitShop3();
                }
                
            }
            else if (PriceType == 2)
            {
                if (PlayerData.Me.GetHero().Gold >= NeedNum)
                {
                    // Gold is deducted locally once for the whole total. The drop is then granted
                    // once per unit, so a quantity of 3 calls PurchaseDrop three times.
                    PlayerData.Me.GetHero().Gold -= NeedNum;
                    int BuyNum = BuyShopNum;
                    for(int i = 0; i < BuyNum; i++)
                    {
                        PurchaseDropModule.PurchaseDrop(ShopType, ClickShopID);
                    }
                    int PricePerUnit = int.Parse(ShopModule.GetShopInfo(ShopType, ClickShopID, 3));
                    string BuyItemName = ShopModule.GetShopInfo(ShopType, ClickShopID, 1);
                    TalkingDataMoudle.GamePurchaseMonitor(BuyItemName, BuyNum, PricePerUnit);
                    // The quantity resets to 1 and tab 3 is rebuilt, so the limits and SellOut
                    // markers reflect the purchase.
                    BuyShopNum = 1;
                    InitShop3();
                }
                
            }
            
        }else
        {
            CSV.gift_pack GiftModule = CSV.gift_pack.Get(BuyGiftID);
            GameSystem gameSystem = PlayerData.Me.GetGSystem();
            // A fresh order id is stored on GameSystem before any payment call, so it is set on
            // every gift-pack confirm; it is also sent with the pay-start analytics event.
            gameSystem.OrderForm = TalkingDataMoudle.CreateOrderID();
            int Value = int.Parse(ShopModule.GetShopInfo(8, BuyGiftID , 3));
            string GiftName = ShopModule.GetShopInfo(8, BuyGiftID , 1);
            TalkingDataMoudle.GameMakePayMonitor(gameSystem.OrderForm, ShopModule.GetShopInfo(8, BuyGiftID , 1), Value, "CNY", Value, "测试");
            System.Collections.Generic.Dictionary<string, object> purchaseDict = new System.Collections.Generic.Dictionary<string, object>();
            purchaseDict.Add("版本号", PlayerData.Me.GetGSystem().GameVersion);
            purchaseDict.Add("钻石", PlayerData.Me.GetGProperty().Diamond);
            purchaseDict.Add("充值金额", PlayerData.Me.GetGProperty().InvestMoney);
            //分渠道开始购买
            TalkingDataGA.OnEvent("支付_开始_" + PlayerData.Me.GetPlatform(), purchaseDict);
            // The platform string chooses the payment bridge. Each bridge gets the product key
            // "Survivor_8_<giftId>_Game", and several also get the price, name and description
            // (columns 3, 1 and 2).
            switch (PlayerData.Me.GetPlatform())
            {
                case "TAPTAP":
                case "3839":
                case "FNGAME":
                    WXAPI.Me.GetPayOrder(string.Format("{0}_{1}_{2}_{3}", "Survivor", 8, BuyGiftID, "Game"), ShopModule.GetShopInfo(8, BuyGiftID, 1));
                    break;
                default:
                    // On iPhone the in-app purchase helper is used. On Android the bridge is
                    // chosen by platform name, and an unmatched name starts no payment. Other
                    // runtimes grant the gift directly through PurchaseDrop.
                    if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        IAPExample.Me.BuyCommodity(string.Format("{0}_{1}_{2}_{3}", "Survivor", 8, BuyGiftID, "Game"));
                    }
                    else if (Application.platform == RuntimePlatform.Android)
                    {
                        int shopType = 8;
                        int giftID = BuyGiftID;
                        if (PlayerData.Me.GetPlatform() == "YYB")
                        {
                            Android_YYB.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(shopType, giftID, 3), ShopModule.GetShopInfo(shopType, giftID, 1), ShopModule.GetShopInfo(shopType, giftID, 2), "Survivor_" + shopType + "_" + giftID + "_Game");
                        }
                        else if (PlayerData.Me.GetPlatform() == "VIVO")
                        {
                            Android_Vivo.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(shopType, giftID, 3), ShopModule.GetShopInfo(shopType, giftID, 1), ShopModule.GetShopInfo(shopType, giftID, 2), "Survivor_" + shopType + "_" + giftID + "_Game");
                        }
                        else if (PlayerData.Me.GetPlatform() == "OPPO")
                        {
                            Android_Oppo.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(shopType, giftID, 3), ShopModule.GetShopInfo(shopType, giftID, 1), ShopModule.GetShopInfo(shopType, giftID, 2), "Survivor_" + shopType + "_" + giftID + "_Game");
                        }
                        else if (PlayerData.Me.GetPlatform() == "360")
                        {
                            Android_360.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(shopType, giftID, 3), ShopModule.GetShopInfo(shopType, giftID, 1), ShopModule.GetShopInfo(shopType, giftID, 2), "Survivor_" + shopType + "_" + giftID + "_Game");
                        }
                        else if (PlayerData.Me.GetPlatform() == "MI")
                        {
                            Android_MI.Me.UnityToAndroidBuy("Survivor_" + shopType + "_" + giftID + "_Game");
                        }
                        else if (PlayerData.Me.GetPlatform() == "BAIDU")
                        {
                            Android_Baidu.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(shopType, giftID, 3), ShopModule.GetShopInfo(shopType, giftID, 1), ShopModule.GetShopInfo(shopType, giftID, 2), "Survivor_" + shopType + "_" + giftID + "_Game");
                        }
                        else if (PlayerData.Me.GetPlatform() == "UCSA")
                        {
                            Android_UCSA.Me.UnityToAndroidBuy(ShopModule.GetShopInfo(shopType, giftID, 3), ShopModule.GetShopInfo(shopType, giftID, 1), ShopModule.GetShopInfo(shopType, giftID, 2), "Survivor_" + shopType + "_" + giftID + "_Game");
                        }
                        else if (PlayerData.Me.GetPlatform() == "HUAWEI")
                        {
                            Android_Huawei.Me.UnityToAndroidBuy("Survivor_" + shopType + "_" + giftID + "_Game", 0);
                        }
                    }
                    else
                    {
                        PurchaseDropModule.PurchaseDrop(8, BuyGiftID);
                    }
                    break;
            }
        }
        // The dialog closes on every confirm, whether or not a purchase went through.
        ConfirmedUI.gameObject.SetActive(false);
    }

    public void OnClickConfirmedFalse()
    {
        ConfirmedUI.gameObject.SetActive(false);
    }
}
