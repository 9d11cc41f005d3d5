/*
 * Creates the player's base buildings as FunctionBuild entries from the device_def table and keeps
 * them in PlayerData's function-building list. InitFunctionBuild seeds every disp_type 2 device.
 * FunctionBuildRelation adds the disp_type 3 devices attached to a building, recursing through
 * further links. BuildLvUp either finishes a building or swaps it to its upgrade ID, then adds the
 * newly linked devices. Attributes are stored as 36 strings indexed by attribute ID minus one and
 * read through GetBuildAttrib, and durability comes from GetBuildAbrasion scaled by the strengthen
 * level.
 */
using UnityEngine;
using CSV;
using System.Collections.Generic;
using System;

public class BuildGenerate : MonoBehaviour
{
    // Shooter kinds of BulletMove.Init: DefendBuildAI passes 2.
    public enum HeroOrBuild
    {
        HeroBuild = 1,
        Build = 2,
    }


    /// <summary>
    /// Returns null when BuildID is not in device_def. Type 7 copies hero attributes 1 to 36 into
    /// its list and uses its scaled attribute 1 as durability; every other type starts with 36
    /// zeros.
    /// </summary>
    public static FunctionBuild CreateFunctionBuild(int BuildID)
    {
        //Attrib
        device_def ThisBuildDef = device_def.Get(BuildID);

        if (ThisBuildDef != null)
        {
            //创建新的基地建筑
            FunctionBuild Info = new FunctionBuild();
            Info.ID = BuildID;
            Info.Durable = GetBuildAbrasion(BuildID);
            Info.Type = ThisBuildDef.device_type;

            for (int i = 0;i < 36;i ++)
            {
                if (Info.Type != 7)
                {
                    Info.AttribList.Add("0");
                }
                else
                {
                    Info.AttribList.Add(string.Empty + Hero.GetHeroAttrib(i + 1));
                }
            }

            //如果是屏障  记录屏障数
            if (Info.Type == 7)
            {
               Info.Durable = (int)GetBuildAttrib(Info,1);
            }

            //初始状态为是否造好
            if (ThisBuildDef.disp_type_para1 == 1)
            {
                // A disp_type_para1 of 1 creates the building unbuilt. BuildLvUp or
                // FunctionBuildDevice can later mark it built.
                Info.IsBuild = false;
            }
            else
            {
                Info.IsBuild = true;
            }

            return Info;
        }

        return null;
    }

    /// <summary>
    /// 生成初始化基地建筑
    /// </summary>
    public static void InitFunctionBuild()
    {
        List<FunctionBuild> ThisPlayerBuildList = PlayerData.Me.GetFuncionBuildList();

        foreach (var  obj in device_def.ms_table)
        {
            if (obj.Value.disp_type == 2)
            {
                FunctionBuild Info = CreateFunctionBuild(obj.Value.id);

                if (Info != null)
                {
                    ThisPlayerBuildList.Add(Info);

                    // Only buildings created already built pull in their linked devices here.
                    // Unbuilt ones get them when BuildLvUp completes them.
                    if (Info.IsBuild)
                    {
                        FunctionBuildRelation(Info.ID);
                    }
                }
            }
        }
    }

    public static void FunctionBuildRelation(int BuildID)
    {
        List<FunctionBuild> ThisPlayerBuildList = PlayerData.Me.GetFuncionBuildList();

        foreach (var obj in device_def.ms_table)
        {
            if (obj.Value.disp_type == 3 && obj.Value.disp_type_para2 == BuildID)
            {
                ThisPlayerBuildList.Add(CreateFunctionBuild(obj.Value.id));

                // A linked device with disp_type_para1 2 also gets its own linked devices, so
                // chains of any depth are added.
                if (obj.Value.disp_type_para1 == 2)
                {
                    FunctionBuildRelation(obj.Value.id);
                }
            }
        }
    }

    public static void FunctionBuildDevice(FunctionBuild b)
    {
        b.IsBuild = true;
    }

    public static void BuildLvUp(FunctionBuild b)
    {
        device_def ThisDef = device_def.Get(b.ID);
        // The durability ratio is taken before the ID changes, so an upgrade keeps the same
        // fraction. For example, 50 of 100 becomes 100 of a new maximum of 200.
        float Percent = b.Durable * 1.0f / GetBuildAbrasion(b.ID);

        if (b.IsBuild)
        {
            b.ID = ThisDef.upgrade_device_id;
            b.Durable = (int)(GetBuildAbrasion(b.ID) * Percent);
        }
        else
        {
            b.IsBuild = true;
        }

        // Runs in both branches, so finishing or upgrading adds the devices linked to the
        // resulting ID. It then updates the task bar and rebuilds the home building list.
        FunctionBuildRelation(b.ID);

        TaskbarModule.UpdateTaskbarState_Type1(b.ID);

        HomeFunctionPanel.Me.InitBuildList();
    }

    /// <summary>
    /// 获得基地建筑
    /// </summary>
    /// <returns></returns>
    public static FunctionBuild GetFunctionBuild(int BuildID)
    {
        List<FunctionBuild> ThisPlayerBuildList = PlayerData.Me.GetFuncionBuildList();

        for (int i = 0; i < ThisPlayerBuildList.Count; i++)
        {
            if (ThisPlayerBuildList[i].ID == BuildID)
            {
                return ThisPlayerBuildList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 通过建筑类型获得建筑
    /// </summary>
    /// <param name="BuildType"></param>
    public static FunctionBuild GetFunctionBuildByType(int BuildType)
    {
        List<FunctionBuild> ThisPlayerBuildList = PlayerData.Me.GetFuncionBuildList();

        for (int i = 0; i < ThisPlayerBuildList.Count; i++)
        {
            if (ThisPlayerBuildList[i].Type == BuildType)
            {
                return ThisPlayerBuildList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 获得基地建筑属性
    /// </summary>
    /// <param name="AttribID"></param>
    /// <returns></returns>
    public static float GetBuildAttrib(FunctionBuild b, int AttribID)
    {
        // Attributes 14, 34 and 35 are returned raw; all others are scaled. For example, a stored
        // 10 with device_para 0.2 and CrystalPara 0.1 gives 10 * 1.3 = 13.
        if (AttribID == 34 || AttribID == 35 || AttribID == 14)
        {
            return float.Parse(b.AttribList[AttribID - 1]);
        }
        else
        {
            return float.Parse(b.AttribList[AttribID - 1]) * (1 + device_def.Get(b.ID).device_para + (float)PlayerData.Me.GetGProperty().functionAccess.CrystalPara);
        }
    }

    public static void SetBuildAttrib(FunctionBuild b, int AttribID)
    {
        // Keeps whichever is higher, the stored value or the hero's current value, so calling this
        // never lowers an attribute.
        float HeroValue = Hero.GetHeroAttrib(AttribID);
        float BuildValue = float.Parse(b.AttribList[AttribID - 1]);
        //基地取最高攻略方法
        if (BuildValue < HeroValue)
        {
            b.AttribList[AttribID - 1] = string.Empty + HeroValue;
        }
    }

    /// <summary>
    /// 基地建筑耐久度
    /// </summary>
    /// <param name="DeviceID"></param>
    /// <returns></returns>
    public static int GetBuildAbrasion(int DeviceID)
    {
        StrengthenAttrib StrengthenInfo = StrengthenMoudle.GetStrengthenAttrib(3, 1);

        // Advanced level 0 uses the base value. Otherwise, for example, a base of 100 with a
        // multiplier of 1.5 gives 150, truncated to an int.
        if (StrengthenInfo.AdvancedLv == 0)
        {
            return device_def.Get(DeviceID).base_abrasion;
        }

        return (int)(device_def.Get(DeviceID).base_abrasion * home_strengthen_def.Get(StrengthenInfo.AdvancedLv).strengthen_device_abrasion);
    }

    /// <summary>
    /// 重新设置基地属性值
    /// </summary>
    /// <param name="b"></param>
    public static void RetSetBuidAttrib(FunctionBuild b)
    {
        // Raises attribute IDs 1 to 35 to at least the hero's current values through
        // SetBuildAttrib.
        for (int i = 1; i < 36; i++)
        {
            SetBuildAttrib(b, i);
        }
    }
}
