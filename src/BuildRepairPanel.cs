/*
 * Shows a building's repair panel. Init reads the device definition for the given FunctionBuild
 * and fills in the title, icon, durability line and effect text, and SetMaterial lists the repair
 * materials and sets IsCanRepair. Clicking repair checks durability and IsCanRepair, then
 * InitRepairProgressTrans hides the buttons and material list and shows an empty progress bar.
 * Update fills that bar each frame for RepairTime seconds. Once it is full, the building's
 * durability is restored, the scaled materials are removed from the backpack, and Init runs again
 * to redraw the panel and hide the bar. Me returns the most recently awoken instance.
 */
using UnityEngine;
using UnityEngine.UI;
using CSV;

public class BuildRepairPanel : MonoBehaviour {

	private static BuildRepairPanel ms_me;
	public static BuildRepairPanel Me
	{
		get
		{
			return ms_me;
		}
	}
	
	GameProperty GProperty;
	FunctionBuild RepairBuild;
	Text TitleText;
	Image BuildIcon;
	Text DescText;
	Text HintDescText;
	Transform MaterialTrans;
	Button RepairBtn;
	Button RetBtn;
	Button ViewAdsBtn;
	Transform RepairProgressTrans;
	
	/// <summary>
	/// Set by SetMaterial to true only when the backpack holds enough of every listed material;
	/// OnClickRepair reads it before starting a repair.
	/// </summary>
	bool IsCanRepair;
	/// <summary>
	/// Repair duration in seconds, taken from the definition's repair_time in Init and used as the
	/// divisor of the progress bar's per-frame step.
	/// </summary>
	int RepairTime;

	void Awake()
	{
		ms_me = this;
		
		TitleText = transform.Find("Title").GetComponent<Text>();
		BuildIcon = transform.Find("Icon").GetComponent<Image>();
		DescText = transform.Find("Desc/Desc").GetComponent<Text>();
		HintDescText = transform.Find("Desc/Text").GetComponent<Text>();
		MaterialTrans = transform.Find("Material");
		RepairBtn = transform.Find("Button").GetComponent<Button>();
		ViewAdsBtn = transform.Find("ViewAds").GetComponent<Button>();
		RetBtn = transform.Find("Ret").GetComponent<Button>();
		RepairProgressTrans = transform.Find("RepairProgress");

		GProperty = PlayerData.Me.GetGProperty();
	}

	// Use this for initialization
	void Start () 
	{
		RepairBtn.onClick.AddListener(OnClickRepair);
		ViewAdsBtn.onClick.AddListener(OnClickViewAds);
	}
	
	public void Init(FunctionBuild build)
	{
		RepairBuild = build;
		
		RepairProgressTrans.gameObject.SetActive(false);
		device_def data = device_def.Get(RepairBuild.ID);
		BuildIcon.sprite = LoadSprite.GetDeviceIcon(data.res_id);
		TitleText.text = DescFormat.GetDesc(data.device_name);
		
		RepairTime = data.repair_time;
		
		DescText.text = DescFormat.GetDesc(data.device_desc);
		// Type 7 devices measure durability against attribute 1 of the build, and other types
		// against the build's abrasion value. The ratio is shown truncated: Durable 30 of 40 gives
		// 0.75 and "75%".
		if(data.device_type != 7)
		{
			float durable = RepairBuild.Durable * 1f / BuildGenerate.GetBuildAbrasion(build.ID);
			HintDescText.text = DescFormat.GetWorldStockDesc(534) + RepairBuild.Durable + "/" +
				BuildGenerate.GetBuildAbrasion(build.ID) + DescFormat.GetWorldStockDesc(49)
					+ (int)(durable * 100) + "%" + DescFormat.GetWorldStockDesc(50) + "\n"
					+ DescFormat.GetWorldStockDesc(129);
			transform.Find("Effect").GetComponent<Text>().text = "";
			
			// Only type 1 shows SleepPara as its effect line, and only when it is positive; other
			// non-7 types keep the blank line set just above.
			if(data.device_type == 1)
			{
				if(GProperty.functionAccess.SleepPara > 0)
				{
					transform.Find("Effect").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(590)
						+ GProperty.functionAccess.SleepPara;
				}
				else
				{
					transform.Find("Effect").GetComponent<Text>().text = "";
				}
			}
		}
		else
		{
			float durable =  RepairBuild.Durable * 1f / BuildGenerate.GetBuildAttrib(build, 1);
			HintDescText.text = DescFormat.GetWorldStockDesc(534) + RepairBuild.Durable + "/" +
				BuildGenerate.GetBuildAttrib(build, 1) + DescFormat.GetWorldStockDesc(49)
					+ (int)(durable * 100) + "%" + DescFormat.GetWorldStockDesc(50) + "\n"
					+ DescFormat.GetWorldStockDesc(607);
			// Type 7 shows CrystalPara as its effect line when it is positive.
			if(GProperty.functionAccess.CrystalPara > 0)
			{
				transform.Find("Effect").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(590)
					+ GProperty.functionAccess.CrystalPara;
			}
			else
			{
				transform.Find("Effect").GetComponent<Text>().text = "";
			}
		}
		
		RepairBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(127);
		ViewAdsBtn.transform.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1084);
		ViewAdsBtn.transform.Find("Hint").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(1074);

		// This test uses the build's own Type, not the definition's device_type. For type 7 the
		// material list is hidden and text 130 is shown, and SetMaterial is not run.
		if(RepairBuild.Type != 7)
		{
			MaterialTrans.gameObject.SetActive(true);
			SetMaterial();
			transform.Find("NoRepairs").GetComponent<Text>().text = "";
		}
		else
		{
			MaterialTrans.gameObject.SetActive(false);
			transform.Find("NoRepairs").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(130);
		}
	}

	void SetMaterial()
	{
		// Starts true and is cleared by any material whose owned count falls short of its required
		// amount.
		IsCanRepair = true;

		device_def data = device_def.Get(RepairBuild.ID);
		MaterialTrans.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(131)
				+ DescFormat.GetWorldStockDesc(45);

		float durable;
		if(data.device_type != 7)
		{
			durable = RepairBuild.Durable * 1f / BuildGenerate.GetBuildAbrasion(RepairBuild.ID);
		}
		else
		{
			durable =  RepairBuild.Durable * 1f / BuildGenerate.GetBuildAttrib(RepairBuild, 1);
		}

		// At full durability a red note (text 130) is appended to the header, and every required
		// amount below becomes 0.
		if(durable == 1)
		{
			Text desc = MaterialTrans.Find("Text").GetComponent<Text>();
			desc.text += "<color=#ab0e0e>" + DescFormat.GetWorldStockDesc(130) + "</color>";
		}
		
		int[] materialType = data.repair_material_type;
		int[] materialID = data.repair_material_id;
		int[] materialNum = data.repair_material_num;

		// Material slots are children named "1", "2", … in array order; repair_material_type,
		// repair_material_id and repair_material_num are read at the same index.
		for(int i = 0; i < data.repair_material_type.Length; i ++)
		{
			MaterialTrans.Find("" + (i+1)).gameObject.SetActive(true);
			int num = BackpackModule.GetPropNum(materialType[i], materialID[i]);
			MaterialTrans.Find("" + (i+1)).GetComponent<Image>().sprite = LoadSprite.GetMaterialSprite(materialType[i], materialID[i]);

			int maxNum;
			// The required amount is the base amount times (2 − durability), truncated: base 10 at
			// 0.75 durability gives 12, at 0 gives 20, and at full durability none.
			if(durable == 1)
				maxNum = 0;
			else
				maxNum = (int)(data.repair_material_num[i] * (2 - durable));

			// Owned counts below the requirement are drawn in red and clear IsCanRepair.
			if(maxNum <= num)
				MaterialTrans.Find("" + (i+1) + "/Text").GetComponent<Text>().text = num + "/" + maxNum;
			else
			{
				IsCanRepair = false;
				MaterialTrans.Find("" + (i+1) + "/Text").GetComponent<Text>().text = "<color=#ab0e0e>" + num + "/" + maxNum + "</color>";
			}
		}

		// The layout holds six slots, and those beyond the material count are hidden.
		for(int i = data.repair_material_type.Length; i < 6; i ++)
		{
			MaterialTrans.Find("" + (i+1)).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Switches the panel into repair mode: buttons and material list are hidden, and the bar is
	/// reset to empty so UpdateLvUpProgress starts filling it.
	/// </summary>
	void InitRepairProgressTrans()
	{
		RepairBtn.gameObject.SetActive(false);
		RetBtn.gameObject.SetActive(false);
		MaterialTrans.gameObject.SetActive(false);
		RepairProgressTrans.gameObject.SetActive(true);

		RepairProgressTrans.Find("Text").GetComponent<Text>().text = DescFormat.GetWorldStockDesc(369);
		RepairProgressTrans.Find("Image").GetComponent<Image>().fillAmount = 0;
	}

	public void OnClickRepair()
	{
		device_def data = device_def.Get(RepairBuild.ID);
		// Unlike the other durability calculations here, this one always divides by
		// GetBuildAbrasion, whatever the device type.
		float durable = RepairBuild.Durable * 1f / BuildGenerate.GetBuildAbrasion(RepairBuild.ID);

		// Below full durability, the repair starts only if SetMaterial found enough materials,
		// otherwise hint 191 is shown; at full durability hint 130 is shown.
		if(durable < 1)
		{
			if(IsCanRepair == true)
			{
				InitRepairProgressTrans();
			}
			else
			{
				GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(191));
			}
		}
		else
		{
			GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(130));
		}
	}

	public void OnClickMaterial()
	{
		device_def data = device_def.Get(RepairBuild.ID);
		int[] materialType = data.repair_material_type;
		int[] materialID = data.repair_material_id;
		// Clone gives a separate array, so scaling the amounts below does not write into the
		// definition's repair_material_num.
		int[] materialNum = (int[])data.repair_material_num.Clone();

		float durable;
		if(data.device_type != 7)
		{
			durable = RepairBuild.Durable * 1f / BuildGenerate.GetBuildAbrasion(RepairBuild.ID);
		}
		else
		{
			durable = RepairBuild.Durable * 1f / BuildGenerate.GetBuildAttrib(RepairBuild, 1);
		}

		// Uses the same (2 − durability) scaling as SetMaterial but without the zero case, so at
		// full durability the base amounts are listed.
		for(int i = 0; i < materialNum.Length; i ++)
		{
			materialNum[i] = (int)(materialNum[i] * (2 - durable));
		}

		LoadPanel.AddPanel("MaterialListInfoPanel");
		MaterialListInfoPanel.Me.Init(DescFormat.GetWorldStockDesc(336),
			materialType, materialID, materialNum);
	}

	void OnClickViewAds()
	{
		// The advertisement info is filled with the repair type and this build's ID before
		// AdvertisementHintPanel is added.
		PlayerData.Me.GetAdvertisementInfo().Type = AdvertisementType.建筑修复;		
		PlayerData.Me.GetAdvertisementInfo().BuildID = RepairBuild.ID;

		LoadPanel.AddPanel("AdvertisementHintPanel");
	}

	public void OnClickRet()
	{
		LoadPanel.ClosePanel(name);
	}

	/// <summary>
	/// Does nothing unless the progress bar is visible. Each frame adds deltaTime / RepairTime, so
	/// the bar fills in about RepairTime seconds; a RepairTime of 5 adds 0.2 per second.
	/// </summary>
	void UpdateLvUpProgress()
	{
		if(RepairProgressTrans.gameObject.activeSelf == false)
			return;
		
		Image progress = RepairProgressTrans.Find("Image").GetComponent<Image>();
		if(progress.fillAmount < 1)
		{
			progress.fillAmount += Time.deltaTime / RepairTime;
		}
		else
		{
			device_def data = device_def.Get(RepairBuild.ID);
			// Durability is read before Durable is overwritten below, because material consumption
			// is scaled by the pre-repair value.
			float durable;
			if(data.device_type != 7)
			{
				durable = RepairBuild.Durable * 1f / BuildGenerate.GetBuildAbrasion(RepairBuild.ID);
			}
			else
			{
				durable = RepairBuild.Durable * 1f / BuildGenerate.GetBuildAttrib(RepairBuild, 1);
			}

			RepairBtn.gameObject.SetActive(true);
			RetBtn.gameObject.SetActive(true);
			MaterialTrans.gameObject.SetActive(true);

			// Durable is set to the abrasion value for every device type.
			RepairBuild.Durable = BuildGenerate.GetBuildAbrasion(RepairBuild.ID);

			int[] materialType = data.repair_material_type;
			int[] materialID = data.repair_material_id;
			int[] materialNum = data.repair_material_num;

			// Removes each material in the same (2 − durability) amount that SetMaterial computes
			// for a damaged building.
			for(int i = 0; i < data.repair_material_type.Length; i ++)
			{
				BackpackModule.DeleteProp(materialType[i], materialID[i], 
				                          (int)(materialNum[i] * (2 - durable)));
			}

			// Init redraws the panel with the restored durability and hides the progress bar,
			// which stops further updates.
			Init(RepairBuild);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		UpdateLvUpProgress();
	}
}
