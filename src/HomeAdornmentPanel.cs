/*
 * A Unity panel that lets the player browse home skins (tab 1) and home decorations (tab 2), view
 * details of the selected entry, and equip or unequip it. Start caches child transforms and
 * buttons and reads the player's owned-item lists and current skin choices. Init then redraws the
 * tab highlight, title, item list and detail view. Each click handler changes ClickTips or ClickID
 * and reruns Init or InitRight. Choices are written directly into the shared SkinInfo object, and
 * HomeFunctionPanel is told to refresh whenever an instance exists.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using CSV;
using UnityEngine;
using UnityEngine.UI;
using Cyvebex;
using UnityEngine.Events;

public class HomeAdornmentPanel : MonoBehaviour
{
	/// <summary>
	/// Owned-item record; its HomeSkinList and HomeDecorateList decide which rows are unlocked and
	/// which items may be equipped.
	/// </summary>
	GameProperty GProperty;
	Transform LeftTrans;
	Transform RightTrans;
	Transform TipsTrans;
	Transform ContentTrans;
	Transform ItemTrans;

	/// <summary>
	/// Id of the selected entry. 0 means none is selected, so InitLeftTrans picks the first table
	/// entry and InitRight hides the detail view if the table is empty.
	/// </summary>
	int ClickID = 0;
	/// <summary>
	/// Active tab: 1 for home skins, 2 for decorations. Also used to build text ids (440 +
	/// ClickTips) and the shop subpage (ClickTips + 2).
	/// </summary>
	int ClickTips = 1;
	/// <summary>
	/// Level index of the building shown in the decoration preview, computed as (buildID - 1000) /
	/// 100 + 1. For example, build 1200 gives 3. The left and right arrows step it.
	/// </summary>
	int DecorateLv = 1;

	Button useBtn;
	Button GotoShopBtn;
	Button DefaultBtn;
	Button RetBtn;

	/// <summary>
	/// The player's current choices (HomeSkinID, BedSkin, CrystalSkin); handlers change it in
	/// place, and 0 means the default look.
	/// </summary>
	SkinInfo ThisSkinInfo;

	Text TitleText;

	/// <summary>
	/// The transforms, GProperty and ThisSkinInfo must all be set before Init runs, because
	/// CloneItem and InitRight read them.
	/// </summary>
	void Start()
	{
		LeftTrans = transform.Find("Content/Left");
		RightTrans = transform.Find("Content/Right");
		TipsTrans = transform.Find("Content/Tips");
		ContentTrans = transform.Find("Content/Left/Scroll View/Viewport/Content");
		ItemTrans = transform.Find("Content/Left/Item");

		TitleText = transform.Find("Content/Title").GetComponent<Text>();

		useBtn = RightTrans.Find("Use").GetComponent<Button>();
		GotoShopBtn = RightTrans.Find("GoToShop").GetComponent<Button>();
		DefaultBtn = LeftTrans.Find("Default").GetComponent<Button>();

		RetBtn = transform.Find("Content/Ret").GetComponent<Button>();

		GProperty = PlayerData.Me.GetGProperty();
		ThisSkinInfo = PlayerData.Me.GetTHisSkinInfo();

		// Init overwrites this default button label straight away, according to whether the
		// selected item is in use.
		useBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(462);
		SetTipsName();
		Init();

		useBtn.onClick.AddListener(OnClickUse);
		GotoShopBtn.onClick.AddListener(OnClickGoToShop);
		DefaultBtn.onClick.AddListener(OnClickDefault);
		RetBtn.onClick.AddListener(OnClose);

		GotoShopBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(464);
		DefaultBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(463);
	}

	/// <summary>
	/// Rebuilds the whole panel from ClickTips and ClickID. Handlers call it after any change that
	/// affects hints, locks or button text.
	/// </summary>
	void Init()
	{
		SetTipsImage();

		TitleText.text = DescFormat.GetWorldStockDesc(440 + ClickTips);

		InitLeftTrans();
		InitRight();
	}

	/// <summary>
	/// Tab children are named "1" and "2". Those names are also parsed by OnClickTips, so they must
	/// stay numeric.
	/// </summary>
	void SetTipsName()
	{
		for (int i = 1; i <= 2; i++)
		{
			TipsTrans.Find(i + "/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(440 + i);
		}
	}

	/// <summary>
	/// The active tab gets the TagBG_2 sprite and the other tab gets TagBG_1.
	/// </summary>
	void SetTipsImage()
	{
		for (int i = 1; i <= 2; i++)
		{
			if (i == ClickTips)
			{
				TipsTrans.Find(i + "").GetComponent<Image>().sprite = LoadSprite.GetCommen("TagBG_2");
			}
			else
			{
				TipsTrans.Find(i + "").GetComponent<Image>().sprite = LoadSprite.GetCommen("TagBG_1");
			}
		}
	}

	/// <summary>
	/// Clears the list and clones one row per table entry, in the table's iteration order. The
	/// first entry becomes the selection only while ClickID is 0.
	/// </summary>
	void InitLeftTrans()
	{
		DeleteNoUsePanel.DeleteChild(ContentTrans, "");
		LeftTrans.Find("Null").GetComponent<Text>().text = "";
		if (ClickTips == 1)
		{
			foreach (var item in system_mall_home_skin_def.ms_table)
			{
				if (ClickID == 0)
				{
					ClickID = item.Value.id;
				}
				CloneItem(item.Value.id);
			}
		}
		else
		{
			foreach (var item in system_mall_home_decorate_def.ms_table)
			{
				if (ClickID == 0)
				{
					ClickID = item.Value.id;
				}
				CloneItem(item.Value.id);
			}
		}
	}

	/// <summary>
	/// Builds one list row from the hidden template. The row's name is set to PropID so that
	/// OnClickItem and UpdateLock can find it later with Find.
	/// </summary>
	void CloneItem(int PropID)
	{
		Transform newTrans = GameObject.Instantiate(ItemTrans);
		newTrans.gameObject.SetActive(true);
		newTrans.SetParent(ContentTrans);
		newTrans.localScale = Vector3.one;
		// This default is overwritten in both branches below.
		int PropType = (int)EnumMaterialType.HomeDecorate;
		if (ClickTips == 1)
		{
			PropType = (int)EnumMaterialType.HomeSkin;
			if (ThisSkinInfo.HomeSkinID == PropID)
			{
				newTrans.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(479);
			}
			else
			{
				newTrans.Find("Hint").GetComponent<Text>().text = "";
			}
			// An item counts as owned if it appears in either the property list or the shop info
			// list; owned items have their lock hidden.
			if (GProperty.HomeSkinList.Contains(PropID) || PlayerData.Me.GetThisFileShopInfo().HomeSkinList.Contains(PropID))
			{
				newTrans.Find("Lock").gameObject.SetActive(false);
			}
			else
			{
				newTrans.Find("Lock").gameObject.SetActive(true);
			}
		}
		else
		{
			PropType = (int)EnumMaterialType.HomeDecorate;
			CSV.system_mall_home_decorate_def info = CSV.system_mall_home_decorate_def.Get(PropID);
			// Only device type 1 (bed) and type 7 (crystal) are compared with a slot, so
			// decorations of any other type never show the in-use hint.
			if (info.decorate_to_device_type == 1 && ThisSkinInfo.BedSkin == PropID ||
			info.decorate_to_device_type == 7 && ThisSkinInfo.CrystalSkin == PropID)
			{
				newTrans.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(479);
			}
			else
			{
				newTrans.Find("Hint").GetComponent<Text>().text = "";
			}
			if (GProperty.HomeDecorateList.Contains(PropID) || PlayerData.Me.GetThisFileShopInfo().HomeDecorateList.Contains(PropID))
			{
				newTrans.Find("Lock").gameObject.SetActive(false);
			}
			else
			{
				newTrans.Find("Lock").gameObject.SetActive(true);
			}
		}
		if (ClickID == PropID)
		{
			newTrans.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_2");
		}
		else
		{
			newTrans.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_1");
		}
		newTrans.Find("Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(PropType, PropID);
		newTrans.name = "" + PropID;
		newTrans.Find("Title").GetComponent<Text>().text = PropModule.GetPropName(PropType, PropID);
	}

	/// <summary>
	/// Hides the lock on every row whose id is in the owned list for the current tab, finding rows
	/// by the names CloneItem gave them. Unlike CloneItem, it reads only GProperty.
	/// </summary>
	void UpdateLock()
	{
		List<int> PropList = new List<int>();
		if (ClickTips == 1)
		{
			PropList = GProperty.HomeSkinList;
		}
		else
		{
			PropList = GProperty.HomeDecorateList;
		}
		for (int i = 0; i < PropList.Count; i++)
		{
			ContentTrans.Find(PropList[i] + "/Lock").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Fills the detail view for ClickID. With no selection it hides the view and shows text 460
	/// instead.
	/// </summary>
	void InitRight()
	{
		if (ClickID > 0)
		{
			RightTrans.gameObject.SetActive(true);
			string PropName = "";
			string PropDesc = "";
			string PropFunctionDesc = "";
			if (ClickTips == 1)
			{
				CSV.system_mall_home_skin_def info = CSV.system_mall_home_skin_def.Get(ClickID);
				PropName = DescFormat.GetDesc(info.name);
				PropDesc = DescFormat.GetDesc(info.desc);
				PropFunctionDesc = DescFormat.GetDesc(info.function_desc);

			}
			else
			{
				CSV.system_mall_home_decorate_def info = CSV.system_mall_home_decorate_def.Get(ClickID);
				PropName = DescFormat.GetDesc(info.name);
				PropDesc = DescFormat.GetDesc(info.desc);
				PropFunctionDesc = DescFormat.GetDesc(info.function_desc);
			}
			RightTrans.Find("Name").GetComponent<Text>().text = PropName;
			RightTrans.Find("Info/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(585);
			RightTrans.Find("Info/2").GetComponent<Text>().text = PropDesc;
			RightTrans.Find("Info/3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(586);
			RightTrans.Find("Info/4").GetComponent<Text>().text = PropFunctionDesc;
			// Chooses the preview child: "2" for decoration 1, "3" for decoration 2, and "1" (the
			// home skin view) for every other case.
			if (ClickTips == 2 && ClickID == 1)
			{
				RightTrans.Find("1").gameObject.SetActive(false);
				RightTrans.Find("2").gameObject.SetActive(true);
				RightTrans.Find("3").gameObject.SetActive(false);
			}
			else if (ClickTips == 2 && ClickID == 2)
			{
				RightTrans.Find("1").gameObject.SetActive(false);
				RightTrans.Find("2").gameObject.SetActive(false);
				RightTrans.Find("3").gameObject.SetActive(true);
			}
			else
			{
				RightTrans.Find("1").gameObject.SetActive(true);
				RightTrans.Find("2").gameObject.SetActive(false);
				RightTrans.Find("3").gameObject.SetActive(false);
			}
			RightTrans.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(612);
			transform.Find("Content/Null").GetComponent<Text>().text = "";

			// IsUse is true when the selected entry matches its slot in ThisSkinInfo; it switches
			// the button label between 461 and 462.
			bool IsUse = false;
			if (ClickTips == 1)
			{
				if (ThisSkinInfo.HomeSkinID == ClickID)
				{
					IsUse = true;
				}
			}
			else
			{
				CSV.system_mall_home_decorate_def info = CSV.system_mall_home_decorate_def.Get(ClickID);
				if (info.decorate_to_device_type == 1)//床
				{
					if (ThisSkinInfo.BedSkin == ClickID)
					{
						IsUse = true;
					}
				}
				else if (info.decorate_to_device_type == 7)
				{
					if (ThisSkinInfo.CrystalSkin == ClickID)
					{
						IsUse = true;
					}
				}
			}
			if (IsUse)
			{
				useBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(461);
			}
			else
			{
				useBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(462);
			}

			// For decorations, the preview shows the player's current bed or crystal building,
			// using a sprite named "buildID_decorationID". The arrow handlers rely on that name
			// format.
			if (ClickTips == 2)
			{
				if (RightTrans.Find("2").gameObject.activeSelf)//只有床和水晶需要Left、Right,换皮功能不需要
				{
					FunctionBuild buildInfo = BuildGenerate.GetFunctionBuildByType((int)EnumFunctionType.Bed);
					DecorateLv = (buildInfo.ID - 1000) / 100 + 1;
					RightTrans.Find("2/Image").GetComponent<Image>().sprite = LoadSprite.GetDeviceSkin(buildInfo.ID + "_" + ClickID);
					string Name = DescFormat.GetDesc(CSV.device_def.Get(buildInfo.ID).device_name);
					RightTrans.Find("2/Name").GetComponent<Text>().text = Name;
				}
				else
				{
					// Any decoration whose preview is not child "2" takes this crystal branch.
					FunctionBuild buildInfo = BuildGenerate.GetFunctionBuildByType((int)EnumFunctionType.Crystal);
					DecorateLv = (buildInfo.ID - 1000) / 100 + 1;
					RightTrans.Find("3/Image").GetComponent<Image>().sprite = LoadSprite.GetDeviceSkin(buildInfo.ID + "_" + ClickID);
					string Name = DescFormat.GetDesc(CSV.device_def.Get(buildInfo.ID).device_name);
					RightTrans.Find("3/Name").GetComponent<Text>().text = Name;
				}
				RightTrans.Find("Left").gameObject.SetActive(true);
				RightTrans.Find("Right").gameObject.SetActive(true);
				RightTrans.Find("Name").GetComponent<Text>().text = PropName;
			}
			else
			{
				RightTrans.Find("Left").gameObject.SetActive(false);
				RightTrans.Find("Right").gameObject.SetActive(false);
				RightTrans.Find("Name").GetComponent<Text>().text = PropName;
				RightTrans.Find("1").GetComponent<Image>().sprite = LoadSprite.GetHomeSkinView(ClickID + "");
			}
		}
		else
		{
			RightTrans.gameObject.SetActive(false);
			transform.Find("Content/Null").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(460);
		}
	}

	/// <summary>
	/// Maps a currency type to text id 446 + type. For example, type 1 gives text 447.
	/// </summary>
	string GetCurrencyTypeDesc(int CurrencyType)
	{
		int TextID = CurrencyType + 446;
		return DescFormat.GetWorldStockDesc(TextID);
	}

	//======================================================//
	public void OnClickTips(GameObject btn)
	{
		ClickTips = int.Parse(btn.name);
		ClickID = 0;
		Init();
	}

	/// <summary>
	/// Un-highlights the previous row by finding the sibling named with the old ClickID, then
	/// highlights the clicked row. Only the detail view is redrawn.
	/// </summary>
	public void OnClickItem(GameObject btn)
	{
		btn.transform.parent.Find(ClickID + "").GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_1");

		ClickID = int.Parse(btn.name);
		btn.GetComponent<Image>().sprite = LoadSprite.GetCommen("ShopClick_2");
		InitRight();
	}

	//使用
	void OnClickUse()
	{
		if (ClickTips == 1)
		{
			if (ThisSkinInfo.HomeSkinID == ClickID)
			{
				ThisSkinInfo.HomeSkinID = 0;
				GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(469));
			}
			else if (GProperty.HomeSkinList.Contains(ClickID) || PlayerData.Me.GetThisFileShopInfo().HomeSkinList.Contains(ClickID))
			{
				ThisSkinInfo.HomeSkinID = ClickID;
				GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(468));
			}
			else
			{
				GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(467));
			}
			if (HomeFunctionPanel.Me != null)
			{
				HomeFunctionPanel.Me.SetHomeMap();
			}
		}
		else
		{
			// If an owned decoration has a device type other than 1 or 7, no slot changes and no
			// hint is shown, but InitBuildList still runs.
			CSV.system_mall_home_decorate_def info = CSV.system_mall_home_decorate_def.Get(ClickID);
			if (GProperty.HomeDecorateList.Contains(ClickID) || PlayerData.Me.GetThisFileShopInfo().HomeDecorateList.Contains(ClickID))
			{
				if (info.decorate_to_device_type == 1)
				{
					if (ThisSkinInfo.BedSkin == ClickID)
					{
						ThisSkinInfo.BedSkin = 0;
						GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(472));
					}
					else
					{
						ThisSkinInfo.BedSkin = ClickID;
						GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(471));
					}
				}
				else if (info.decorate_to_device_type == 7)
				{
					if (ThisSkinInfo.CrystalSkin == ClickID)
					{
						ThisSkinInfo.CrystalSkin = 0;
						GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(472));
					}
					else
					{
						ThisSkinInfo.CrystalSkin = ClickID;
						GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(471));
					}
				}
				if (HomeFunctionPanel.Me != null)
				{
					HomeFunctionPanel.Me.InitBuildList();
				}
			}
			else
			{
				GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(470));
			}
		}

		Init();
	}

	/// <summary>
	/// Closes the panel identified by this GameObject's name.
	/// </summary>
	void OnClose()
	{
		LoadPanel.ClosePanel(name);
	}

	/// <summary>
	/// The panel must be added before ShopPanel.Me is used. The subpage is ClickTips + 2, so skins
	/// give 3 and decorations give 4.
	/// </summary>
	void OnClickGoToShop()
	{
		LoadPanel.AddPanel("ShopPanel");
		ShopPanel.Me.Init((int)ShopPanel.EShopPageID.HomeMall, ClickTips + 2);
	}

	/// <summary>
	/// Resets the relevant slot to 0 without an ownership check or a hint. For decorations, the
	/// slot is chosen by the selected entry's device type.
	/// </summary>
	void OnClickDefault()
	{
		if (ClickTips == 1)
		{
			if (ThisSkinInfo.HomeSkinID != 0)
			{
				ThisSkinInfo.HomeSkinID = 0;
			}
			else
			{

			}
			if (HomeFunctionPanel.Me != null)
			{
				HomeFunctionPanel.Me.SetHomeMap();
			}
		}
		else
		{
			CSV.system_mall_home_decorate_def info = CSV.system_mall_home_decorate_def.Get(ClickID);
			if (info.decorate_to_device_type == 1)
			{
				ThisSkinInfo.BedSkin = 0;
			}
			else if (info.decorate_to_device_type == 7)
			{
				ThisSkinInfo.CrystalSkin = 0;
			}
			if (HomeFunctionPanel.Me != null)
			{
				HomeFunctionPanel.Me.InitBuildList();
			}
		}

		Init();
	}

	/// <summary>
	/// Steps the preview down one building level by parsing the id from the sprite name. If the id
	/// is at least 1100, it subtracts 100 and decrements DecorateLv. For example, 1200_1 becomes
	/// 1100_1, while ids from 1000 to 1099 stay as they are. The decoration part of the name is
	/// kept.
	/// </summary>
	public void OnClickDecorateLeft()
	{
		if (RightTrans.Find("2").gameObject.activeSelf)
		{
			Image image = RightTrans.Find("2/Image").GetComponent<Image>();
			int ID = int.Parse(image.sprite.name.Split('_')[0]);
			if (ID >= 1100)
			{
				ID -= 100;
				DecorateLv--;
			}
			image.sprite = LoadSprite.GetDeviceSkin(ID + "_" + image.sprite.name.Split('_')[1]);
			string Name = DescFormat.GetDesc(CSV.device_def.Get(ID).device_name);
			RightTrans.Find("2/Name").GetComponent<Text>().text = Name;
		}
		else
		{
			Image image = RightTrans.Find("3/Image").GetComponent<Image>();
			int ID = int.Parse(image.sprite.name.Split('_')[0]);
			if (ID >= 1100)
			{
				ID -= 100;
				DecorateLv--;
			}
			image.sprite = LoadSprite.GetDeviceSkin(ID + "_" + image.sprite.name.Split('_')[1]);
			string Name = DescFormat.GetDesc(CSV.device_def.Get(ID).device_name);
			RightTrans.Find("3/Name").GetComponent<Text>().text = Name;
		}

		// Restores the header to the decoration's name after the preview change.
		CSV.system_mall_home_decorate_def info = CSV.system_mall_home_decorate_def.Get(ClickID);
		string decorateName = DescFormat.GetDesc(info.name);
		RightTrans.Find("Name").GetComponent<Text>().text = decorateName;
	}

	/// <summary>
	/// Steps the preview up one level, up to the disp_lvl of decoration row 1 (bed) or row 2
	/// (crystal). The limit is checked on DecorateLv rather than the id, and both change together.
	/// For example, with DecorateLv 2 and MaxLv 3, 1100 becomes 1200 and DecorateLv becomes 3.
	/// </summary>
	public void OnClickDecorateRight()
	{
		if (RightTrans.Find("2").gameObject.activeSelf)
		{
			Image image = RightTrans.Find("2/Image").GetComponent<Image>();
			int ID = int.Parse(image.sprite.name.Split('_')[0]);
			int MaxLv = CSV.system_mall_home_decorate_def.Get(1).disp_lvl;
			if (DecorateLv < MaxLv)
			{
				ID += 100;
				DecorateLv++;
			}
			image.sprite = LoadSprite.GetDeviceSkin(ID + "_" + image.sprite.name.Split('_')[1]);
			string Name = DescFormat.GetDesc(CSV.device_def.Get(ID).device_name);
			RightTrans.Find("2/Name").GetComponent<Text>().text = Name;
		}
		else
		{
			Image image = RightTrans.Find("3/Image").GetComponent<Image>();
			int ID = int.Parse(image.sprite.name.Split('_')[0]);
			int MaxLv = CSV.system_mall_home_decorate_def.Get(2).disp_lvl;
			if (DecorateLv < MaxLv)
			{
				ID += 100;
				DecorateLv++;
			}
			image.sprite = LoadSprite.GetDeviceSkin(ID + "_" + image.sprite.name.Split('_')[1]);
			string Name = DescFormat.GetDesc(CSV.device_def.Get(ID).device_name);
			RightTrans.Find("3/Name").GetComponent<Text>().text = Name;
		}

		CSV.system_mall_home_decorate_def info = CSV.system_mall_home_decorate_def.Get(ClickID);
		string decorateName = DescFormat.GetDesc(info.name);
		RightTrans.Find("Name").GetComponent<Text>().text = decorateName;
	}

	/// <summary>
	/// Parses the preview sprite's name as the integer passed to GetHomeSkin, so this only works
	/// when that name is numeric.
	/// </summary>
	public void OnClickHomeSkinImage()
	{
		LoadPanel.AddPanel("DisplayImagePanel");
		DisplayImagePanel.Me.Init(LoadSprite.GetHomeSkin(int.Parse(RightTrans.Find("1").GetComponent<Image>().sprite.name)));
	}
	//======================================================//

	void Update()
	{
		// Runs every frame, so items added to GProperty while the panel is open lose their lock
		// without the list being rebuilt.
		UpdateLock();
	}
}
