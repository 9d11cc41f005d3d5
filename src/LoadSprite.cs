/*
 * Turns asset identifiers into Unity sprites. Each static getter loads a prefab from one
 * hard-coded Resources subfolder, builds the path from the given name or number, and reads the
 * sprite from the prefab's SpriteRenderer. When nothing loads, most getters report through
 * Log.Error and return null. A few getters first turn a material ID into a resource ID through a
 * definition table such as drug_def or riddle_def. GetMaterialSprite chooses the right getter from
 * a material type code. The class keeps no state between calls; only GetRoleSkinIcon also reads
 * the current player's hero.
 */
using UnityEngine;
using CSV;
using UnityEngine.UI;


/// <summary>
/// Every member is static and there is no instance field, so callers use the class name directly
/// and never need the component attached to a GameObject.
/// </summary>
public class LoadSprite : MonoBehaviour
{

/// <summary>
/// 地图元素
/// </summary>
public static Sprite GetMapElement(string spriteName)
{
	// The path is the folder prefix plus the name, with no file extension, as Resources.Load
	// expects; "tree" loads "ImagePref/MapElement/tree". Resources.Load gives null when no
	// GameObject asset exists at that path.
	GameObject go =	Resources.Load<GameObject>("ImagePref/MapElement/"+spriteName);
	if(go != null)
	{
		// The sprite comes from the prefab's SpriteRenderer component, not from a directly loaded
		// Sprite asset, so every prefab in these folders needs that component.
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	// On a miss the folder and the requested name are logged and null is returned, so callers must
	// be ready for a null sprite; every getter below follows this contract unless noted.
	Log.Error("MapElement未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 闯荡大地
/// </summary>
public static Sprite GetLostLandRes(string spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/LostLandRes/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("LostLandRes未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 机械类型
/// </summary>
public static Sprite GetDevice(string spriteName)
{
	// The folder is Device_def, not Device, so the path does not follow the method name.
	GameObject go =	Resources.Load<GameObject>("ImagePref/Device_def/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("Device_def未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 每日宝石
/// </summary>
public static Sprite GetDiamonds(string spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/Diamonds/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("Diamonds未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 竞技场敌人头像
/// </summary>
public static Sprite GetBossPicture(int spriteName)
{
	// The int is appended as its decimal text, so 12 loads "ImagePref/BossPicture/12"; the caller
	// passes a number, not a file name.
	GameObject go =	Resources.Load<GameObject>("ImagePref/BossPicture/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("BossPicture未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 组件大图
/// </summary>
public static Sprite GetDeviceIcon(int spriteName)
{
	// The folder is Device_icon, which is separate from Device_def used by GetDevice, so the same
	// key can give two different images.
	GameObject go =	Resources.Load<GameObject>("ImagePref/Device_icon/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("Device_icon未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 通用图片
/// </summary>
public static Sprite GetCommen(string spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/Commen/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("Commen未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 数独
/// </summary>
public static Sprite GetSudoku(string spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/Sudoku/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("Sudoku未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 主界面图片
/// </summary>
public static Sprite GetMainPanel(string spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/MainPanel/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("MainPanel未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 拼图碎片
/// </summary>
public static Sprite GetStoryDebris(string spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/StoryDebris/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("StoryDebris未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 小图标
/// </summary>
public static Sprite GetTarget(string spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/Target/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("Target未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 数字
/// </summary>
public static Sprite GetNum(string spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/Num/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("Num未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 建筑元素
/// </summary>
public static Sprite GetBuildElement(string spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/BuildElement/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("BuildElement未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 建筑大图
/// </summary>
public static Sprite GetBuildIcon(string spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/BuildIcon/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("BuildIcon未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 其他掉落
/// </summary>
public static Sprite GetOtherDrop(string spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/OtherDrop/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("OtherDrop未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 部件头像
/// </summary>
public static Sprite GetPartRespond(string spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/PartRespond/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("PartRespond未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 怪物头像
/// </summary>
public static Sprite GetUnitIcon(string spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/UnitIcon/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("UnitIcon未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 怪兽图片
/// </summary>
public static Sprite GetUnitPicture(string spriteName)
{
	// GetUnitIcon and GetUnitPicture use separate folders, so one unit key can map to a small icon
	// and a full picture.
	GameObject go =	Resources.Load<GameObject>("ImagePref/UnitPicture/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("UnitPicture未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 怪兽图片
/// </summary>
public static Sprite GetRoundMonsterPicture(string spriteName)
{
	// The log text for this getter starts with a space; otherwise this is the same load-and-log
	// pattern.
	GameObject go =	Resources.Load<GameObject>("ImagePref/RoundMonsterPicture/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error(" RoundMonsterPicture未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 单位图标
/// </summary>
public static Sprite GetUnitTips(string spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/UnitTips/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("UnitTips未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 地图图片
/// </summary>
public static Sprite GetMap(string spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/Map/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("Map未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// Same pattern as GetMap, but loads from the SmallMap folder.
/// </summary>
public static Sprite GetSmallMap(string spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/SmallMap/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("SmallMap未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// Same pattern, loading from the MapView folder.
/// </summary>
public static Sprite GetMapView(string spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/MapView/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("MapView未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 家园皮肤背景
/// </summary>
public static Sprite GetHomeSkinView(string spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/HomeSkinView/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("HomeSkinView未查找到图片"+spriteName);
	return null ;
}

    /// <summary>
    /// 药剂
    /// </summary>
    public static Sprite Getdrug(int materialID)
{
	// The drug ID is first resolved through drug_def, and the image file is named by its res_id,
	// not by the drug ID. For example, a drug 2001 with res_id 15 loads "ImagePref/drug/15".
	drug_def tableDrug = drug_def.Get(materialID);
	if(tableDrug != null)
	{
	int resID = tableDrug.res_id;
	GameObject go =	Resources.Load<GameObject>("ImagePref/drug/"+resID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("drug未查找到图片"+resID);
	return null ;
	}else{
		// An unknown drug ID returns null here without any log, unlike Getequipment and Getfood,
		// which log the missing ID.
		return null;
		}
	}
/// <summary>
/// 装备
/// </summary>
public static Sprite Getequipment(int materialID)
{
	equipment_def tableequipment = equipment_def.Get(materialID);
	if(tableequipment != null)
	{
		// Equipment rows carry their image key in equip_res rather than res_id.
		int resID = tableequipment.equip_res;
		GameObject go =	Resources.Load<GameObject>("ImagePref/equipment/"+resID);
		if(go != null)
		{
			return go.GetComponent<SpriteRenderer>().sprite;
		}
		Log.Error("equipment未查找到图片"+resID);
		return null;
	}else{
		// This branch covers an ID that has no equipment_def row; a row that exists but has no
		// prefab is logged above with the resource ID instead.
		Log.Error("equipment_def不存在当前ID"+materialID); 
		return null;
		}
}
/// <summary>
/// 装备
/// </summary>
public static Sprite GetequipmentByResId(int resID)
{
     // Skips the table lookup for callers that already hold a resource ID. It reads the same
     // equipment folder, so it matches Getequipment for the same equip_res value.
     GameObject go =	Resources.Load<GameObject>("ImagePref/equipment/"+resID);
     if(go != null)
     {
                return go.GetComponent<SpriteRenderer>().sprite;
       }
      Log.Error("equipment未查找到图片"+resID);
      return null;
}
	/// <summary>
	/// 食物
	/// </summary>
	public static Sprite Getfood(int materialID)
{
	if(food_def.Get(materialID) != null)
	{
	// food_def.Get is called a second time to read res_id after the null test; the image is named
	// by res_id.
	int resID = food_def.Get(materialID).res_id;
	GameObject go =	Resources.Load<GameObject>("ImagePref/food/"+resID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("food未查找到图片"+resID);
	return null ;
	}else{
		Log.Error("food_def不存在当前ID"+materialID);
		return null;
		}
	}
	/// <summary>
	/// 道具
	/// </summary>
	public static Sprite Getitem(int materialID)
{
	// The item table only decides whether to try the load; its row is not read.
	if(item_auxiliary_def.Get(materialID) != null)
	{
	// Unlike food, drug and equipment, the item image file is named by the material ID itself.
	GameObject go =	Resources.Load<GameObject>("ImagePref/item/"+materialID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("item未查找到图片"+materialID);
	return null ;
	} else {
		Log.Error("item_auxiliary_def不存在当前ID"+materialID);
		return null;
		}
	}

/// <summary>
/// 布阵界面 单个
/// </summary>
public static Sprite GetFormation(int materialID)
{

	// No table check is made, so any number is tried directly as a file name.
	GameObject go =	Resources.Load<GameObject>("ImagePref/Formation/"+materialID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("Formation未查找到图片"+materialID);
	return null ;
	 
}

/// <summary>
/// 对应谜题组
/// </summary>
public static Sprite GetRiddle(int materialID)
{
	
	if(riddle_def.Get(materialID) != null)
	{
		int resID = riddle_def.Get(materialID).res_id;
		// The riddle's res_id picks the file inside the Riddle_def folder.
		GameObject go =	Resources.Load<GameObject>("ImagePref/Riddle_def/"+resID);
		if(go != null)
		{
			return go.GetComponent<SpriteRenderer>().sprite;
		}
		// The log shows the riddle ID, not the resID used in the path, so the logged number may
		// not match any file name.
		Log.Error("Riddle_def未查找到图片"+materialID);
		return null ;
	}else{
		Log.Error("riddle_def不存在当前ID"+materialID); 
		return null;
		}
}

/// <summary>
/// 对应谜题组
/// </summary>
public static Sprite GetRiddlePic(int materialID)
{
	
	if(riddle_def.Get(materialID) != null)
	{
		int resID = riddle_def.Get(materialID).res_id;
		// The same res_id is read again but looked up in Riddle_Picture, so one riddle row yields
		// two images: GetRiddle's and this one.
		GameObject go =	Resources.Load<GameObject>("ImagePref/Riddle_Picture/"+resID);
		if(go != null)
		{
			return go.GetComponent<SpriteRenderer>().sprite;
		}
		Log.Error("RiddlePic未查找到图片"+materialID);
		return null ;
	}else{
		Log.Error("riddle_def不存在当前ID"+materialID); 
		return null;
		}
}


/// <summary>
/// 生活buff
/// </summary>
public static Sprite GetLifeBuffIcon(int spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/LifeBuff/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("LifeBuff未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 角色头像框
/// </summary>
public static Sprite GetHeadFrame(int spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/HeadFrame/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("HeadFrame未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 角色功能图标
/// </summary>
public static Sprite GetRoleFunction(int spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/RoleFunction/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("RoleFunction未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// 天赋图标
/// </summary>
public static Sprite GetTalent(int spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/Talent/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("Talent未查找到图片"+spriteName);
	return null ;
}

/// <summary>
/// Same pattern with an int key, in the DeviceSkinIcon folder.
/// </summary>
public static Sprite GetDeviceSkinIcon(int spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/DeviceSkinIcon/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("DeviceSkinIcon未查找到图片"+spriteName);
	return null ;
}



/// <summary>
/// Takes a string key, unlike GetDeviceSkinIcon, and reads the separate DeviceSkin folder.
/// </summary>
public static Sprite GetDeviceSkin(string spriteName)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/DeviceSkin/"+spriteName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("DeviceSkin未查找到图片"+spriteName);
	return null ;
}



public static Sprite GetEventBG(int EnentType)
{
	// The parameter is an event type number used directly as the file name.
	GameObject go = Resources.Load<GameObject>("ImagePref/EventBG/" + EnentType);
	if (go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}	
	// Unlike the other getters, a miss here returns null with no log.
	return null;
}

/// <summary>
/// 家园皮肤
/// </summary>
public static Sprite GetHomeSkin(int spriteID)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/HomeSkin/"+spriteID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("HomeSkin未查找到图片"+spriteID);
	return null ;
}

/// <summary>
/// 角色皮肤
/// </summary>
public static Sprite GetRoleSkin(string spriteID)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/RoleSkin/"+spriteID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("RoleSkin未查找到图片"+spriteID);
	return null ;
}

/// <summary>
/// 角色身体
/// </summary>
public static Sprite GetRoleBody(int spriteID)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/RoleBody/"+spriteID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("RoleBody未查找到图片"+spriteID);
	return null ;
}

/// <summary>
/// 角色头像 圆形
/// </summary>
public static Sprite GetRoleHeadRound(int spriteID)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/RoleHeadRound/"+spriteID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("RoleHeadRound未查找到图片"+spriteID);
	return null ;
}

/// <summary>
/// 角色头像 方形
/// </summary>
public static Sprite GetRoleHeadSquare(int spriteID)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/RoleHeadSquare/"+spriteID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("RoleHeadSquare未查找到图片"+spriteID);
	return null ;
}

public static Sprite GetIllustration(string spriteID)
{
GameObject go =	Resources.Load<GameObject>("ImagePref/Illustration/"+spriteID);
if(go != null)
{
	return go.GetComponent<SpriteRenderer>().sprite;
}
Log.Error("Illustration未查找到图片"+spriteID);
return null ;
}

/// <summary>
/// 家园皮肤icon
/// </summary>
public static Sprite GetHomeSkinIcon(int spriteID)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/HomeSkinIcon/"+spriteID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("HomeSkinIcon未查找到图片"+spriteID);
	return null ;
}

/// <summary>
/// 角色皮肤icon
/// </summary>
public static Sprite GetRoleSkinIcon(int spriteID)
{
	// The file name joins the skin ID and the current hero's ID with a hyphen: skin 7 for hero 3
	// loads "RoleSkinIcon/7-3". The result therefore depends on which hero the player has, and the
	// log shows only the skin ID.
	GameObject go =	Resources.Load<GameObject>("ImagePref/RoleSkinIcon/"+spriteID+"-"+PlayerData.Me.GetHero().ID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("RoleSkinIcon未查找到图片"+spriteID);
	return null ;
}


/// <summary>
/// 剧情背景
/// </summary>
public static Sprite GetStoryBG(int spriteID)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/StoryBG/"+spriteID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("StoryBG未查找到图片"+spriteID);
	return null ;
}

/// <summary>
/// 子弹
/// </summary>
public static Sprite GetBullet(int spriteID)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/Bullet/"+spriteID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("Bullet未查找到图片"+spriteID);
	return null ;
}

/// <summary>
/// 神器大图
/// </summary>
public static Sprite GetArtifactPic(int spriteID)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/ArtifactPic/"+spriteID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("ArtifactPic未查找到图片"+spriteID);
	return null ;
}

/// <summary>
/// 神器头像
/// </summary>
public static Sprite GetArtifactIcon(int spriteID)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/ArtifactIcon/"+spriteID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("ArtifactIcon未查找到图片"+spriteID);
	return null ;
}


/// <summary>
/// 神器碎片
/// </summary>
public static Sprite GetArtifactChipIcon(string spriteID)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/ArtifactChipIcon/"+spriteID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("ArtifactChipIcon未查找到图片"+spriteID);
	return null ;
}


/// <summary>
/// 闯荡大地-试炼之地
/// </summary>
public static Sprite GetLostLandExpIcon(int spriteID)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/LostLandExp/"+spriteID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("LostLandExp未查找到图片"+spriteID);
	return null ;
}

/// <summary>
/// 失落之地-商店
/// </summary>
public static Sprite GetLostLandShopIcon(int spriteID)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/LostLandShop/"+spriteID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("LostLandShop未查找到图片"+spriteID);
	return null ;
}


/// <summary>
/// 世界boss 头像
/// </summary>
/// <param name="spriteID">Sprite identifier.</param>
public static Sprite GetBossOfWorldIcon(int spriteID)
{
	// The folder is WorldBossIcon, which does not match the method name.
	GameObject go =	Resources.Load<GameObject>("ImagePref/WorldBossIcon/"+spriteID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("WorldBossIcon未查找到图片"+spriteID);
	return null ;
}

/// <summary>
/// Same pattern with the WorldBossPic folder, the large-picture counterpart of GetBossOfWorldIcon.
/// </summary>
public static Sprite GetWorldBossPic(int spriteID)
{
	GameObject go =	Resources.Load<GameObject>("ImagePref/WorldBossPic/"+spriteID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("WorldBossPic未查找到图片"+spriteID);
	return null ;
}





/// <summary>
/// 主材料Icon
/// </summary>
/// <param name="MaterialType">Material type.</param>
/// <param name="MaterialID">Material I.</param>
public static Sprite GetMaterialSprite(int MaterialType, int MaterialID) {

		// Routes a material to its getter by type code. Most branches pass the material ID, but a
		// few resolve it through a table first, and the default case uses the type code instead.
		switch (MaterialType) {
		// Codes 503 to 505 share the item branch with codes 1 to 4, so all of them need rows in
		// item_auxiliary_def and files named by material ID in the item folder.
		case 503:
				case 504:
				case 505:
		case 1:
		case 2:
		case 3:
		case 4:
				return Getitem(MaterialID);
		case 100:
				return Getfood(MaterialID);
		case 101:
				return Getdrug(MaterialID);
		case 102:
				return Getequipment(MaterialID);
		case 103:
			// A pet's picture is its unit icon: the pet_def row's res_id is turned into a string
			// because GetUnitIcon takes a string name.
			var tablePet = pet_def.Get(MaterialID);
			// A missing pet row returns null without logging, while a row with no matching prefab
			// is logged by GetUnitIcon.
			if(tablePet != null)
				return GetUnitIcon("" + tablePet.res_id);
			else return null;
		case 106:
				return GetRiddle(MaterialID);
		// Codes 300 to 303 all use the material ID directly as the building icon name.
		case 300:
		case 301:
		case 302:
		case 303:
				return GetBuildIcon("" + MaterialID);
			case 400:
				return GetRoleFunction(MaterialID);
			case 401:
				return GetRoleHeadSquare(MaterialID);
			case 402:
				return GetTalent(MaterialID);
			// This case depends on the current player's hero through GetRoleSkinIcon, so it needs
			// player data to be available.
			case 403:
				return GetRoleSkinIcon(MaterialID);
			case 404:
				return GetHeadFrame(MaterialID);
			case 405:
				return GetHomeSkinIcon(MaterialID);
			case 406:
				return GetDeviceSkinIcon(MaterialID);
			case 500:
				return GetLostLandExpIcon(MaterialID);
			case 501:
				return GetArtifactIcon(MaterialID);
			case 502:
				// Artifact chip icons take a string, so the ID is turned into text here.
				return GetArtifactChipIcon("" + MaterialID);
		default:
				// Any type code not listed falls back to the OtherDrop folder keyed by the type,
				// not the ID, so all materials of one unlisted type share one icon; type 600 with
				// ID 9 loads "ImagePref/OtherDrop/600".
				return GetOtherDrop("" + MaterialType);
		}
}



public static Sprite GetRain(int spriteID)
{
	// Weather frames come from the Animation root, not ImagePref, but still need a SpriteRenderer
	// on each prefab.
	GameObject go =	Resources.Load<GameObject>("Animation/Rain/"+spriteID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("Rain未查找到图片"+spriteID);
	return null ;
}

public static Sprite GetThunder(int spriteID)
{
	// Same pattern, with frames under Animation/Thunder.
	GameObject go =	Resources.Load<GameObject>("Animation/Thunder/"+spriteID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("Thunder未查找到图片"+spriteID);
	return null ;
}

public static Sprite GetSnow(int spriteID)
{
	// Same pattern, with frames under Animation/Snow.
	GameObject go =	Resources.Load<GameObject>("Animation/Snow/"+spriteID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("Snow未查找到图片"+spriteID);
	return null ;
}

/// <summary>
/// 拼图碎片
/// </summary>
/// <returns>The jigsaw debris.</returns>
/// <param name="spriteID">Sprite I.</param>
public static Sprite GetJigsawDebris(int spriteID)
{
	// The folder is map_chips, which is different from the StoryDebris folder read by
	// GetStoryDebris.
	GameObject go =	Resources.Load<GameObject>("ImagePref/map_chips/"+spriteID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("map_chips未查找到图片"+spriteID);
	return null ;
}

public static Sprite GetSkillCard(int spriteID)
{
	// Same pattern with the SkillCard folder and an int key.
	GameObject go =	Resources.Load<GameObject>("ImagePref/SkillCard/"+spriteID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("SkillCard未查找到图片"+spriteID);
	return null ;
}

public static Sprite GetSkillPassivityIcon(int spriteID)
{
	// Same pattern with the SkillPassivityIcon folder and an int key.
	GameObject go =	Resources.Load<GameObject>("ImagePref/SkillPassivityIcon/"+spriteID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("SkillPassivityIcon未查找到图片"+spriteID);
	return null ;
}

public static Sprite GetStrengthBuildImage(int spriteID)
{
	// Same pattern with the StrengthBuildImage folder and an int key.
	GameObject go =	Resources.Load<GameObject>("ImagePref/StrengthBuildImage/"+spriteID);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("StrengthBuildImage未查找到图片"+spriteID);
	return null ;
}

/// <summary>
/// 技能动效图片
/// </summary>
public static Sprite GetSkillAnimation(string ImageName)
{
	// The skill effect image is looked up by its string name in the SkillEffect folder.
	var go = Resources.Load<GameObject>("ImagePref/SkillEffect/" + ImageName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("SkillEffect未查找到图片" + ImageName);
	return null;
}

public static Sprite GetMoire(int ImageName)
{
	// The folder name is lowercase "moire"; the path must match the asset folder exactly.
	var go = Resources.Load<GameObject>("ImagePref/moire/" + ImageName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("moire未查找到图片" + ImageName);
	return null;
}

public static Sprite GetHomeNurturesPanel(string ImageName)
{
	// Same pattern with a string key in the HomeNurturesPanel folder.
	var go = Resources.Load<GameObject>("ImagePref/HomeNurturesPanel/" + ImageName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("HomeNurturesPanel未查找到图片" + ImageName);
	return null;
}

public static Sprite GetLostLandSkill(string ImageName)
{
	// The log text for this getter includes the method name, but the path uses only the
	// LostLandSkill folder.
	var go = Resources.Load<GameObject>("ImagePref/LostLandSkill/" + ImageName);
	if(go != null)
	{
		return go.GetComponent<SpriteRenderer>().sprite;
	}
	Log.Error("GetLostLandSkill未查找到图片" + ImageName);
	return null;
}

    public static Sprite GetFunctionIcon(int resID)
    {
        // Same pattern with an int resource ID in the FunctionIcon folder.
        GameObject go = Resources.Load<GameObject>("ImagePref/FunctionIcon/" + resID);
        if (go != null)
        {
            return go.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("FunctionIcon未查找到图片" + resID);
        return null;
    }

    public static Sprite Getholiday(int resID)
    {
        // The folder name is lowercase "holiday"; the int resource ID is used as the file name.
        GameObject go = Resources.Load<GameObject>("ImagePref/holiday/" + resID);
        if (go != null)
        {
            return go.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("holiday未查找到图片" + resID);
        return null;
    }

    public static Sprite GetPackageIcon(int resID)
    {
        // Same pattern with an int resource ID in the PackageIcon folder.
        GameObject go = Resources.Load<GameObject>("ImagePref/PackageIcon/" + resID);
        if (go != null)
        {
            return go.GetComponent<SpriteRenderer>().sprite;
        }
        Log.Error("PackageIcon未查找到图片" + resID);
        return null;
    }
}
