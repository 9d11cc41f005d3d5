/*
 * Fills a shop item's introduction panel with text and images from CSV definition tables. It picks
 * one of three right-hand layouts by shop type: a role card ("Right/1") for type 0x191, a role
 * skin or head-frame view ("Right/3") for 0x193 and 0x194, and a home view ("Right/2") for every
 * other type. Init must run before the click handlers, because they read the type, ID and sprites
 * it sets up. For type 0x196, the left and right buttons step a device preview through levels. The
 * current device ID is kept in the shown sprite's name and the level in DecorateLv.
 */
using Battle;
using CSV;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopIntroductionPanel : MonoBehaviour
{
	/// <summary>
	/// Holds the instance whose Awake ran last. Other code reaches the panel through Me.
	/// </summary>
	private static ShopIntroductionPanel ms_me;

	public static ShopIntroductionPanel Me
	{
		get
		{
			return ShopIntroductionPanel.ms_me;
		}
	}

	/// <summary>
	/// Overwrites the static reference each time, so with two panels alive Me points at the newer
	/// one.
	/// </summary>
	private void Awake()
	{
		ShopIntroductionPanel.ms_me = this;
	}

	private void Start()
	{
	}

	/// <summary>
	/// Row key into whichever CSV table ShopType selects.
	/// </summary>
	private int ShopID;

	/// <summary>
	/// Chooses the layout branch in InitShopInfo and is passed on to sprite and info lookups.
	/// </summary>
	private int ShopType;

	/// <summary>
	/// The player's hero, cached at Init. The role skin sprite key is built from its ID.
	/// </summary>
	private HeroInfo hero;

	/// <summary>
	/// Preview level for type 0x196. It starts at 1, is recomputed from the device ID in
	/// InitShopInfo, and moves by one with each ID step in the click handlers.
	/// </summary>
	private int DecorateLv = 1;

	/// <summary>
	/// The type and ID fields must be stored before InitShopInfo, which reads them instead of
	/// taking parameters.
	/// </summary>
	public void Init(int type, int id)
	{
		this.hero = PlayerData.Me.GetHero();
		this.ShopType = type;
		this.ShopID = id;
		base.transform.Find("Button/Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(0x6f);
		this.InitShopInfo();
	}

	private void InitShopInfo()
	{
		// Role card: shows only "Right/1" and fills it from the role definition keyed by ShopID.
		if (this.ShopType == 0x191)
		{
			role_def role_def = global::CSV.role_def.Get(this.ShopID);
			base.transform.Find("Right/1").gameObject.SetActive(true);
			base.transform.Find("Right/2").gameObject.SetActive(false);
			base.transform.Find("Right/3").gameObject.SetActive(false);
			base.transform.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc(role_def.role_name);
			base.transform.Find("Right/1/Name").GetComponent<Text>().text = DescFormat.GetDesc(role_def.role_name);
			// The sex label offsets the text index by the row's sex_id. For example, sex_id 1
			// reads entry 0x54 and sex_id 2 reads 0x55.
			base.transform.Find("Right/1/Sex").GetComponent<Text>().text = string.Empty + DescFormat.GetWorldStockDesc(0x49) + DescFormat.GetWorldStockDesc(0x2d) + DescFormat.GetWorldStockDesc(0x54 + role_def.sex_id - 1);
			base.transform.Find("Right/1/Info/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(0x247);
			base.transform.Find("Right/1/Info/2").GetComponent<Text>().text = DescFormat.GetDesc(role_def.role_desc);
			base.transform.Find("Right/1/Info/3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(0x248);
			base.transform.Find("Right/1/Info/4").GetComponent<Text>().text = DescFormat.GetDesc(role_def.special_skill_desc);
			base.transform.Find("Right/1/AttribInfoBtn").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(0x1a2);
			base.transform.Find("Right/1/Icon").GetComponent<Image>().sprite = LoadSprite.GetRoleBody(this.ShopID);
			// Called after the sprite is assigned, so the image is resized to the new body sprite.
			base.transform.Find("Right/1/Icon").GetComponent<Image>().SetNativeSize();
		}
		else if (this.ShopType == 0x193 || this.ShopType == 0x194)
		{
			// Name, sex and portraits here come from the current hero's role row, not from ShopID.
			// ShopID is used only for the skin or frame row.
			role_def role_def2 = global::CSV.role_def.Get(PlayerData.Me.GetHero().ID);
			base.transform.Find("Right/1").gameObject.SetActive(false);
			base.transform.Find("Right/2").gameObject.SetActive(false);
			base.transform.Find("Right/3").gameObject.SetActive(true);
			base.transform.Find("Right/3/Name").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(0x1c3) + DescFormat.GetDesc(role_def2.role_name);
			base.transform.Find("Right/3/Sex").GetComponent<Text>().text = string.Empty + DescFormat.GetWorldStockDesc(0x49) + DescFormat.GetWorldStockDesc(0x2d) + DescFormat.GetWorldStockDesc(0x54 + role_def2.sex_id - 1);
			base.transform.Find("Right/3/Info/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(0x249);
			base.transform.Find("Right/3/Info/3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(0x24a);
			if (this.ShopType == 0x193)
			{
				system_mall_role_skin_def system_mall_role_skin_def = global::CSV.system_mall_role_skin_def.Get(this.ShopID);
				base.transform.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc(system_mall_role_skin_def.name);
				base.transform.Find("Right/3/Title").GetComponent<Text>().text = DescFormat.GetDesc(system_mall_role_skin_def.name);
				base.transform.Find("Right/3/Info/2").GetComponent<Text>().text = DescFormat.GetDesc(system_mall_role_skin_def.desc);
				base.transform.Find("Right/3/Info/4").GetComponent<Text>().text = DescFormat.GetDesc(system_mall_role_skin_def.function_desc);
				base.transform.Find("Right/3/Icon").gameObject.SetActive(true);
				// The effects group is hidden for skins, but its two overlay sprites are still
				// assigned.
				base.transform.Find("Right/3/ImageEffects").gameObject.SetActive(false);
				base.transform.Find("Right/3/ImageEffects/3/Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(this.ShopType, this.ShopID);
				base.transform.Find("Right/3/ImageEffects/4/Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(this.ShopType, this.ShopID);
				// The skin key joins the item and hero IDs with a hyphen. For example, ShopID 3
				// and hero 10 give "3-10".
				base.transform.Find("Right/3/Icon").GetComponent<Image>().sprite = LoadSprite.GetRoleSkin(this.ShopID + "-" + this.hero.ID);
				base.transform.Find("Right/3/Icon").GetComponent<Image>().SetNativeSize();
			}
			else
			{
				system_mall_role_headframe_def system_mall_role_headframe_def = global::CSV.system_mall_role_headframe_def.Get(this.ShopID);
				base.transform.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc(system_mall_role_headframe_def.name);
				base.transform.Find("Right/3/Title").GetComponent<Text>().text = DescFormat.GetDesc(system_mall_role_headframe_def.name);
				base.transform.Find("Right/3/Info/2").GetComponent<Text>().text = DescFormat.GetDesc(system_mall_role_headframe_def.desc);
				base.transform.Find("Right/3/Info/4").GetComponent<Text>().text = DescFormat.GetDesc(system_mall_role_headframe_def.function_desc);
				// Head frame: hides the big icon and shows four portraits. Slots 1 and 3 are
				// square and 2 and 4 are round. Slots 3 and 4 also get the frame sprite on their
				// child Image.
				base.transform.Find("Right/3/Icon").gameObject.SetActive(false);
				base.transform.Find("Right/3/ImageEffects").gameObject.SetActive(true);
				base.transform.Find("Right/3/ImageEffects/1").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadSquare(role_def2.id);
				base.transform.Find("Right/3/ImageEffects/2").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadRound(role_def2.id);
				base.transform.Find("Right/3/ImageEffects/3").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadSquare(role_def2.id);
				base.transform.Find("Right/3/ImageEffects/4").GetComponent<Image>().sprite = LoadSprite.GetRoleHeadRound(role_def2.id);
				base.transform.Find("Right/3/ImageEffects/3/Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(this.ShopType, this.ShopID);
				base.transform.Find("Right/3/ImageEffects/4/Image").GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(this.ShopType, this.ShopID);
			}
		}
		else
		{
			base.transform.Find("Right/1").gameObject.SetActive(false);
			base.transform.Find("Right/2").gameObject.SetActive(true);
			base.transform.Find("Right/3").gameObject.SetActive(false);
			base.transform.Find("Right/2/Info/1").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(0x249);
			base.transform.Find("Right/2/Info/3").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(0x24a);
			// Decoration item. ShopID 1 shows preview "Right/2/2" and ShopID 2 shows "Right/2/3".
			// Any other ID leaves both as they were, and the check below then follows whichever
			// was active before.
			if (this.ShopType == 0x196)
			{
				if (this.ShopID == 1)
				{
					base.transform.Find("Right/2/1").gameObject.SetActive(false);
					base.transform.Find("Right/2/2").gameObject.SetActive(true);
					base.transform.Find("Right/2/3").gameObject.SetActive(false);
				}
				else if (this.ShopID == 2)
				{
					base.transform.Find("Right/2/1").gameObject.SetActive(false);
					base.transform.Find("Right/2/2").gameObject.SetActive(false);
					base.transform.Find("Right/2/3").gameObject.SetActive(true);
				}
				system_mall_home_decorate_def system_mall_home_decorate_def = global::CSV.system_mall_home_decorate_def.Get(this.ShopID);
				base.transform.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc(system_mall_home_decorate_def.name);
				base.transform.Find("Right/2/Info/2").GetComponent<Text>().text = DescFormat.GetDesc(system_mall_home_decorate_def.desc);
				base.transform.Find("Right/2/Info/4").GetComponent<Text>().text = DescFormat.GetDesc(system_mall_home_decorate_def.function_desc);
				string text = string.Empty;
				// The active preview decides the source building: function build type 1 for
				// "Right/2/2", type 7 otherwise.
				if (base.transform.Find("Right/2/2").gameObject.activeSelf)
				{
					FunctionBuild functionBuildByType = BuildGenerate.GetFunctionBuildByType(1);
					// Device IDs step by 100 per level from 1000. For example, ID 1200 gives (1200
					// - 1000) / 100 + 1 = 3, and ID 1000 gives 1.
					this.DecorateLv = (functionBuildByType.ID - 0x3e8) / 0x64 + 1;
					// The sprite key has the form "deviceID_shopID", such as "1200_1". The click
					// handlers split this name on '_' to recover both parts.
					base.transform.Find("Right/2/2/Image").GetComponent<Image>().sprite = LoadSprite.GetDeviceSkin(functionBuildByType.ID + "_" + this.ShopID);
					text = DescFormat.GetDesc(global::CSV.device_def.Get(functionBuildByType.ID).device_name);
					base.transform.Find("Right/2/2/Name").GetComponent<Text>().text = text;
				}
				else
				{
					FunctionBuild functionBuildByType2 = BuildGenerate.GetFunctionBuildByType(7);
					this.DecorateLv = (functionBuildByType2.ID - 0x3e8) / 0x64 + 1;
					base.transform.Find("Right/2/3/Image").GetComponent<Image>().sprite = LoadSprite.GetDeviceSkin(functionBuildByType2.ID + "_" + this.ShopID);
					text = DescFormat.GetDesc(global::CSV.device_def.Get(functionBuildByType2.ID).device_name);
					base.transform.Find("Right/2/3/Name").GetComponent<Text>().text = text;
				}
				// The level arrows are shown only for decorations and hidden for home skins below.
				base.transform.Find("Right/2/Left").gameObject.SetActive(true);
				base.transform.Find("Right/2/Right").gameObject.SetActive(true);
			}
			else
			{
				base.transform.Find("Right/2/1").gameObject.SetActive(true);
				base.transform.Find("Right/2/2").gameObject.SetActive(false);
				base.transform.Find("Right/2/3").gameObject.SetActive(false);
				system_mall_home_skin_def system_mall_home_skin_def = global::CSV.system_mall_home_skin_def.Get(this.ShopID);
				base.transform.Find("Title").GetComponent<Text>().text = DescFormat.GetDesc(system_mall_home_skin_def.name);
				base.transform.Find("Right/2/Info/2").GetComponent<Text>().text = DescFormat.GetDesc(system_mall_home_skin_def.desc);
				base.transform.Find("Right/2/Info/4").GetComponent<Text>().text = DescFormat.GetDesc(system_mall_home_skin_def.function_desc);
				base.transform.Find("Right/2/Left").gameObject.SetActive(false);
				base.transform.Find("Right/2/Right").gameObject.SetActive(false);
				// The view sprite is keyed by ShopID as a string. OnClickHomeSkinImage later
				// parses this sprite's name back into an integer.
				base.transform.Find("Right/2/1").GetComponent<Image>().sprite = LoadSprite.GetHomeSkinView(string.Empty + this.ShopID);
				base.transform.Find("Right/2/1").GetComponent<Image>().SetNativeSize();
			}
		}
	}

	/// <summary>
	/// Steps the visible device preview down one level, using the sprite name as the record of the
	/// current device ID.
	/// </summary>
	public void OnClickDecorateLeft()
	{
		if (base.transform.Find("Right/2/2").gameObject.activeSelf)
		{
			Image component = base.transform.Find("Right/2/2/Image").GetComponent<Image>();
			// Reads the device ID from the part before '_'. The name must have that form, or
			// int.Parse throws.
			int num = int.Parse(component.sprite.name.Split(new char[]
			{
				'_'
			})[0]);
			// The lower bound is checked on the ID, not on DecorateLv, so 1000 is the lowest
			// reachable ID. For example, 1100 becomes 1000 and the level goes 2 to 1. At 1000
			// nothing changes and the same sprite is loaded again.
			if (num >= 0x44c)
			{
				num -= 100;
				this.DecorateLv--;
			}
			// The shop ID part of the old name is reused, so the preview keeps the same decoration
			// while the device level changes.
			component.sprite = LoadSprite.GetDeviceSkin(num + "_" + component.sprite.name.Split(new char[]
			{
				'_'
			})[1]);
			string text = DescFormat.GetDesc(global::CSV.device_def.Get(num).device_name);
			base.transform.Find("Right/2/2/Name").GetComponent<Text>().text = text;
		}
		else
		{
			Image component2 = base.transform.Find("Right/2/3/Image").GetComponent<Image>();
			int num2 = int.Parse(component2.sprite.name.Split(new char[]
			{
				'_'
			})[0]);
			// Same lower bound as the "Right/2/2" branch, applied to the second preview.
			if (num2 >= 0x44c)
			{
				num2 -= 100;
				this.DecorateLv--;
			}
			component2.sprite = LoadSprite.GetDeviceSkin(num2 + "_" + component2.sprite.name.Split(new char[]
			{
				'_'
			})[1]);
			string text2 = DescFormat.GetDesc(global::CSV.device_def.Get(num2).device_name);
			base.transform.Find("Right/2/3/Name").GetComponent<Text>().text = text2;
		}
	}

	/// <summary>
	/// Steps the preview up one level. The upper bound is the disp_lvl of decorate row 1 for
	/// "Right/2/2" or row 2 for "Right/2/3", compared against DecorateLv rather than the ID.
	/// </summary>
	public void OnClickDecorateRight()
	{
		if (base.transform.Find("Right/2/2").gameObject.activeSelf)
		{
			Image component = base.transform.Find("Right/2/2/Image").GetComponent<Image>();
			int num = int.Parse(component.sprite.name.Split(new char[]
			{
				'_'
			})[0]);
			int disp_lvl = global::CSV.system_mall_home_decorate_def.Get(1).disp_lvl;
			// For example, with disp_lvl 3 and level 2 at ID 1100, the ID becomes 1200 and the
			// level 3. A further click leaves both unchanged.
			if (this.DecorateLv < disp_lvl)
			{
				num += 100;
				this.DecorateLv++;
			}
			component.sprite = LoadSprite.GetDeviceSkin(num + "_" + component.sprite.name.Split(new char[]
			{
				'_'
			})[1]);
			string text = DescFormat.GetDesc(global::CSV.device_def.Get(num).device_name);
			base.transform.Find("Right/2/2/Name").GetComponent<Text>().text = text;
		}
		else
		{
			Image component2 = base.transform.Find("Right/2/3/Image").GetComponent<Image>();
			int num2 = int.Parse(component2.sprite.name.Split(new char[]
			{
				'_'
			})[0]);
			int disp_lvl2 = global::CSV.system_mall_home_decorate_def.Get(2).disp_lvl;
			if (this.DecorateLv < disp_lvl2)
			{
				num2 += 100;
				this.DecorateLv++;
			}
			component2.sprite = LoadSprite.GetDeviceSkin(num2 + "_" + component2.sprite.name.Split(new char[]
			{
				'_'
			})[1]);
			string text2 = DescFormat.GetDesc(global::CSV.device_def.Get(num2).device_name);
			base.transform.Find("Right/2/3/Name").GetComponent<Text>().text = text2;
		}
	}

	/// <summary>
	/// Opens the full image viewer for the home skin. The viewer panel must be added before its Me
	/// is used. The view sprite's name must parse as an integer.
	/// </summary>
	public void OnClickHomeSkinImage()
	{
		LoadPanel.AddPanel("DisplayImagePanel");
		DisplayImagePanel.Me.Init(LoadSprite.GetHomeSkin(int.Parse(base.transform.Find("Right/2/1").GetComponent<Image>().sprite.name)));
	}

	public void OnClickRoleInfo()
	{
		LoadPanel.AddPanel("PropInfoPanel");
		// Hands the current type and ID to the property info panel, which is added first so its Me
		// is set.
		PropInfoPanel.Me.Init(this.ShopType, this.ShopID, 1, false, null, null, false);
	}

	public void OnClose()
	{
		// Closes through LoadPanel rather than destroying the object directly.
		LoadPanel.ClosePanel(base.gameObject);
	}

	private void Update()
	{
	}
}
