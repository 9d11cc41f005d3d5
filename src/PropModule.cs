/*
 * Static item helpers built on the CSV tables. CreatProp builds a PropInfo and, for equipment,
 * sets its durability. UseProp dispatches an item by type to box, food, drug or equipment
 * handlers, which apply its effects and show a hint through GameHintPanel. Lookups map a type and
 * ID to the table holding the item's name, description, sell value or level. GetEquipAttrib
 * combines an equipment attribute from base values, paid-feature bonuses, strengthening and
 * artifacts, while UseEquip and UnloadEquip move items between the hero's slots and the backpack.
 */
using System.Collections.Generic;
using UnityEngine;

public class PropModule : MonoBehaviour
{
    public enum PropType
    {
        Food = 100,
    }


    /// <summary>
    /// 生成道具
    /// </summary>
    /// <param name="type"></param>
    /// <param name="id"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public static PropInfo CreatProp(int type,int id,int num)
    {
        // Fills in type, ID and count; every type except equipment is returned without any table
        // check.
        PropInfo propInfo = new PropInfo();
        propInfo.Type = type;
        propInfo.ID = id;
        propInfo.Num = num;

        // Equipment needs its equipment_def row: durability comes from GetEquipAbrasion, and a
        // missing row logs an error and returns null instead of an item.
        if (type == (int)item_auxiliary.def102)
        {
            CSV.equipment_def equipCsv = CSV.equipment_def.Get(id);
            if (equipCsv != null)
            {
                propInfo.Durable = PropModule.GetEquipAbrasion(id);
            }
            else
            {
                Log.Error("物品数据出错，无法生成物品");
                return null;
            }
        }

        return propInfo;
    }

    /// <summary>
    /// 获得装备损耗
    /// </summary>
    /// <param name="EquipID"></param>
    /// <returns></returns>
    public static int GetEquipAbrasion(int EquipID)
    {
        // Durability is the row's abrasion raised by the percentage from ArtifactModule.GetPara(5,
        // 1), plus the flat GetPara(5, 0), truncated to int. Abrasion 100, percentage 20 and flat
        // 5 give 100 * 1.2 + 5 = 125. The row must exist for EquipID.
        CSV.equipment_def equipCsv = CSV.equipment_def.Get(EquipID);
        return (int)((equipCsv.abrasion) * (ArtifactModule.GetPara(5, 1) / 100f + 1) + ArtifactModule.GetPara(5, 0));
    }

    /// <summary>
    /// 使用道具，（箱子，食物，药品）
    /// </summary>
    /// <param name="prop"></param>
    public static void UseProp(PropInfo prop)
    {
        // Boxes, food and drugs are resolved by ID alone, while equipment passes the whole
        // PropInfo so that the same object ends up in the slot. Any other type does nothing.
        int type = prop.Type;
        int ID = prop.ID;
        if (type == (int)item_auxiliary.def2)
        {
            UseBox(type, ID);
        }
        else if (type == (int)item_auxiliary.def100)
        {
            UseFood(type, ID);
        }
        else if (type == (int)item_auxiliary.def101)
        {
            UseDrug(type, ID);
        }
        else if (type == (int)item_auxiliary.def102)
        {
            UseEquip(prop);
        }
    }

    /// <summary>
    /// 使用宝箱
    /// </summary>
    /// <param name="type"></param>
    /// <param name="ID"></param>
    static void UseBox(int type, int ID)
    {
        // The box row's type_para1 is the drop ID handed to DropModule.AnalysisDrop. The hint text
        // starts with world-stock entries 340 and 341.
        CSV.item_auxiliary_def csvProp = CSV.item_auxiliary_def.Get(ID);
        if (csvProp != null)
        {
            string str = DescFormat.GetWorldStockDesc(340) + DescFormat.GetWorldStockDesc(341);
            // A null drop list skips the loop, and the hint is still shown with only its opening
            // text.
            List<string> PropList = DropModule.AnalysisDrop((int)csvProp.type_para1);
            if (PropList != null)
            {
                for (int i = 0; i < PropList.Count; i++)
                {
                    // Each drop string holds three '|'-separated key=value parts in the order
                    // type, ID, count, and only the text after '=' is read. For example,
                    // k=100|k=5|k=2 yields type 100, ID 5 and count 2.
                    string[] s = PropList[i].Split(new char[] { '|' });
                    int PropType = int.Parse(s[0].Split(new char[] { '=' })[1]);
                    int PropID = int.Parse(s[1].Split(new char[] { '=' })[1]);
                    int PropNum = int.Parse(s[2].Split(new char[] { '=' })[1]);

                    str += (PropModule.GetPropName(PropType, PropID) + "*" + PropNum);

                    // Two spaces separate the entries, with none after the last.
                    if (i < PropList.Count - 1)
                    {
                        str += "  ";
                    }

                    // Each drop is granted right after it is added to the hint text.
                    DropModule.AddDropProp(PropType, PropID, PropNum);

                }
            }

          


            GameHintPanel.Me.InitSuspension(str);
        }
    }

    /// <summary>
    /// 使用食物
    /// </summary>
    /// <param name="type"></param>
    /// <param name="ID"></param>
    static void UseFood(int type, int ID)
    {
        // Applies the food row's changes to HP, vigor, food and both injuries, then the attribute
        // changes, then clears clear_life_buff through BuffModule. It then shows text 340 followed
        // by the food's function description. An unknown ID changes nothing.
        CSV.food_def csvProp = CSV.food_def.Get(ID);
        if (csvProp != null)
        {
            Hero.ChangeHeroHp(csvProp.increase_hp);
            Hero.ChangeHeroVigor(csvProp.increase_vigor);
            Hero.ChangeHeroFood(csvProp.increase_food);
            Hero.ChangeHeroInnerInjury(csvProp.increase_inner_injury);
            Hero.ChangeHeroOuterInjury(csvProp.increase_outer_injury);
            for (int i = 0; i < csvProp.change_attribute_id.Length; i++)
            {
                // change_attribute_id and change_attribute_value are parallel arrays; IDs of 0 or
                // below mark empty entries and are skipped.
                if (csvProp.change_attribute_id[i] > 0)
                {
                    Hero.ChangeAttrib(csvProp.change_attribute_id[i], csvProp.change_attribute_value[i]);
                }
            }

            BuffModule.DeleteBuff(csvProp.clear_life_buff);

            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(
                340) + DescFormat.GetDesc(csvProp.food_function_desc));
        }

        // The attribute panel is refreshed whenever it exists, even when no food row was found.
        if (MainAttribInfoPanel.Me != null)
        {
            MainAttribInfoPanel.Me.ResetInfo();
        }

    }

    /// <summary>
    /// 使用药品
    /// </summary>
    /// <param name="type"></param>
    /// <param name="ID"></param>
    static void UseDrug(int type, int ID)
    {
        // Same sequence as UseFood, read from drug_def and ending with the drug's function
        // description.
        CSV.drug_def csvProp = CSV.drug_def.Get(ID);
        if (csvProp != null)
        {
            Hero.ChangeHeroHp(csvProp.increase_hp);
            Hero.ChangeHeroVigor(csvProp.increase_vigor);
            Hero.ChangeHeroFood(csvProp.increase_food);
            Hero.ChangeHeroInnerInjury(csvProp.increase_inner_injury);
            Hero.ChangeHeroOuterInjury(csvProp.increase_outer_injury);
            for (int i = 0; i < csvProp.change_attribute_id.Length; i++)
            {
                if (csvProp.change_attribute_id[i] >0)
                {
                    Hero.ChangeAttrib(csvProp.change_attribute_id[i], csvProp.change_attribute_value[i]);
                }
            }

            BuffModule.DeleteBuff(csvProp.clear_life_buff);



            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(
                340) + DescFormat.GetDesc(csvProp.drug_function_desc));

        }

        if (MainAttribInfoPanel.Me != null)
        {
            MainAttribInfoPanel.Me.ResetInfo();
        }

    }

    /// <summary>
    /// 使用装备
    /// </summary>
    /// <param name="prop"></param>
    static void UseEquip(PropInfo prop)
    {
        int ID = prop.ID;
        // An equipment ID without a row leaves the slots and the backpack unchanged.
        CSV.equipment_def csvProp = CSV.equipment_def.Get(ID);
        if (csvProp != null)
        {
            HeroInfo hero = PlayerData.Me.GetHero();

            // Slots are indexed by equip_type - 1, so equip_type 1 uses slot 0. A slot holding an
            // item with a non-zero ID is moved to the backpack first, so the old item is kept
            // before being overwritten.
            if (hero.EquipArray[csvProp.equip_type - 1] != null && hero.EquipArray[csvProp.equip_type - 1].ID != 0)
            {
                BackpackModule.PutInBackpack(hero.EquipArray[csvProp.equip_type - 1]);
            }
            // The used PropInfo object itself goes into the slot, keeping its durability.
            hero.EquipArray[csvProp.equip_type - 1] = prop;

            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(345));
            
            Hero.GetTemState();
        }
    }

    

    /// <summary>
    /// 获得道具名字
    /// </summary>
    /// <param name="type"></param>
    /// <param name="ID"></param>
    /// <returns></returns>
    public static string GetPropName(int type, int ID)
    {
        // Picks the table by type: types up to 4 and def503 to def505 share item_auxiliary_def,
        // each other range has its own table, and the ID is looked up in it. A handled type whose
        // row is missing returns null, while a type matched by no branch returns string.Empty, so
        // callers see both.
        if (type<=4||(type>=(int)item_auxiliary.def503&&type<=(int)item_auxiliary.def505))
        {
            CSV.item_auxiliary_def csvProp = CSV.item_auxiliary_def.Get(ID);
            if (csvProp != null)
            {
                // Names are text keys in the tables, resolved through DescFormat.GetDesc.
                return DescFormat.GetDesc(csvProp.auxiliary_name);
            }
            return null;
        }
        else if (type == (int)item_auxiliary.def100)
        {
            CSV.food_def csvProp = CSV.food_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.food_name);
            }
            return null;
        }
        else if (type == (int)item_auxiliary.def101)
        {
            CSV.drug_def csvProp = CSV.drug_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.drug_name);
            }
            return null;
        }
        else if (type == (int)item_auxiliary.def102)
        {
            CSV.equipment_def csvProp = CSV.equipment_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.equip_name);
            }
            return null;
        }
        else if (type == (int)item_auxiliary.def103)
        {
            CSV.pet_def csvProp = CSV.pet_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.pet_name);
            }
            return null;
        }
        else if (type == (int)item_auxiliary.def104)
        {
            CSV.record_content_def csvProp = CSV.record_content_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.record_name);
            }
            return null;
        }
        else if (type == (int)item_auxiliary.def105)
        {
            CSV.island_left_auxiliary_def csvProp = CSV.island_left_auxiliary_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.get_name);
            }
            return null;
        }
        else if (type == (int)item_auxiliary.def106)
        {
            CSV.riddle_def csvProp = CSV.riddle_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.riddle_name);
            }
            return null;
        }
        else if (type >= (int)item_auxiliary.def200 && type <= (int)item_auxiliary.def203)
        {
            // Category types def200 to def203 are looked up by the type itself, and the ID is
            // ignored.
            CSV.item_type_def csvProp = CSV.item_type_def.Get(type);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.type_name);
            }
            return null;
        }
        else if (type >= 300 && type <= 303)
        {
            // Types 300 to 303 all read building_def, so only the ID tells the buildings apart.
            CSV.building_def csvProp = CSV.building_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.building_name);
            }
            return null;
        }
        else if(type==(int)Drop.Skin)
        {
            CSV.system_mall_authority_function_def csvProp = CSV.system_mall_authority_function_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.name);
            }
            return null;
        }
        else if (type == 401)
        {
            // Types 401 to 405 each read their own role or mall table, keyed by ID.
            CSV.role_def csvProp = CSV.role_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.role_name);
            }
            return null;
        }
        else if (type == 402)
        {
            CSV.system_mall_talent_def csvProp = CSV.system_mall_talent_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.name);
            }
            return null;
        }
        else if (type == 403)
        {
            CSV.system_mall_role_skin_def csvProp = CSV.system_mall_role_skin_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.name);
            }
            return null;
        }
        else if (type == 404)
        {
            CSV.system_mall_role_headframe_def csvProp = CSV.system_mall_role_headframe_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.name);
            }
            return null;
        }
        else if (type == 405)
        {
            CSV.system_mall_home_skin_def csvProp = CSV.system_mall_home_skin_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.name);
            }
            return null;
        }
        else if (type == (int)Drop.HomeBuildDecorate)
        {
            CSV.system_mall_home_decorate_def csvProp = CSV.system_mall_home_decorate_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.name);
            }
            return null;
        }
            //经验
        else if (type == (int)Drop.Spar)
        {
            CSV.exp_def csvProp = CSV.exp_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.name);
            }
            return null;
        }

        else if (type == (int)Drop.ArtifactID)
        {
            CSV.artifact_def csvProp = CSV.artifact_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.name);
            }
            return null;
        }
        else if (type == (int)Drop.ArtifactFragments)
        {
            // Fragments read the same artifact_def row as Drop.ArtifactID but take fragment_name
            // instead of name.
            CSV.artifact_def csvProp = CSV.artifact_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.fragment_name);
            }
            return null;
        }
      
        
        // Reached only by types that no branch handles.
        return string.Empty;
    }

    /// <summary>
    /// 获得道具的描述
    /// </summary>
    /// <param name="type"></param>
    /// <param name="ID"></param>
    /// <returns></returns>
    public static string GetPropDesc(int type, int ID)
    {
        // Mirrors GetPropName's type branches and its null and empty-string results, but reads
        // each table's description column. def105 reads lack_desc, and def200 to def203 read
        // type_tips4 of the type's own row.
        if (type <= 4 || (type >= (int)item_auxiliary.def503 && type <= (int)item_auxiliary.def505))
        {
            CSV.item_auxiliary_def csvProp = CSV.item_auxiliary_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.auxiliary_desc);
            }
            return null;
        }
        else if (type == (int)item_auxiliary.def100)
        {
            CSV.food_def csvProp = CSV.food_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.food_desc);
            }
            return null;
        }
        else if (type == (int)item_auxiliary.def101)
        {
            CSV.drug_def csvProp = CSV.drug_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.drug_desc);
            }
            return null;
        }
        else if (type == (int)item_auxiliary.def102)
        {
            CSV.equipment_def csvProp = CSV.equipment_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.equip_desc);
            }
            return null;
        }
        else if (type == (int)item_auxiliary.def103)
        {
            CSV.pet_def csvProp = CSV.pet_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.pet_desc);
            }
            return null;
        }
        else if (type == (int)item_auxiliary.def104)
        {
            CSV.record_content_def csvProp = CSV.record_content_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.record_desc);
            }
            return null;
        }
        else if (type == (int)item_auxiliary.def105)
        {
            CSV.island_left_auxiliary_def csvProp = CSV.island_left_auxiliary_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.lack_desc);
            }
            return null;
        }
        else if (type == (int)item_auxiliary.def106)
        {
            CSV.riddle_def csvProp = CSV.riddle_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.riddle_desc);
            }
            return null;
        }
        else if(type >= (int)item_auxiliary.def200 && type <= (int)item_auxiliary.def203)
        {
            CSV.item_type_def csvProp = CSV.item_type_def.Get(type);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.type_tips4);
            }
            return null;
        }
        else if (type >= 300 && type <= 303)
        {
            CSV.building_def csvProp = CSV.building_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.building_desc);
            }
            return null;
        }
        else if (type == (int)Drop.Skin)
        {
            CSV.system_mall_authority_function_def csvProp = CSV.system_mall_authority_function_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.desc);
            }
            return null;
        }
        else if (type == 401)
        {
            CSV.role_def csvProp = CSV.role_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.role_desc);
            }
            return null;
        }
        else if (type == 402)
        {
            CSV.system_mall_talent_def csvProp = CSV.system_mall_talent_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.desc);
            }
            return null;
        }
        else if (type == 403)
        {
            CSV.system_mall_role_skin_def csvProp = CSV.system_mall_role_skin_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.desc);
            }
            return null;
        }
        else if (type == 404)
        {
            CSV.system_mall_role_headframe_def csvProp = CSV.system_mall_role_headframe_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.desc);
            }
            return null;
        }
        else if (type == 405)
        {
            CSV.system_mall_home_skin_def csvProp = CSV.system_mall_home_skin_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.desc);
            }
            return null;
        }
        else if (type == (int)Drop.HomeBuildDecorate)
        {
            CSV.system_mall_home_decorate_def csvProp = CSV.system_mall_home_decorate_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.desc);
            }
            return null;
        }

        //经验
        else if (type == (int)Drop.Spar)
        {
            CSV.exp_def csvProp = CSV.exp_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.desc);
            }
            return null;
        }
        else if (type == (int)Drop.ArtifactID)
        {
            CSV.artifact_def csvProp = CSV.artifact_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.desc);
            }
            return null;
        }
        else if (type == (int)Drop.ArtifactFragments)
        {
            CSV.artifact_def csvProp = CSV.artifact_def.Get(ID);
            if (csvProp != null)
            {
                return DescFormat.GetDesc(csvProp.fragment_desc);
            }
            return null;
        }

        // An empty string marks an unhandled type, while null marks a missing row.
        return string.Empty;
    }

    /// <summary>
    /// 获得物品出售价格
    /// </summary>
    /// <param name="type"></param>
    /// <param name="ID"></param>
    /// <returns></returns>
    public static int GetPropSellValue(int type, int ID)
    {
        // Only auxiliary items, food, drugs, equipment, pets and buildings have a sell value. Any
        // other type, or a missing row, falls through to 0.
        if (type <= 4 || (type >= (int)item_auxiliary.def503 && type <= (int)item_auxiliary.def505))
        {
            CSV.item_auxiliary_def csvProp = CSV.item_auxiliary_def.Get(ID);
            if (csvProp != null)
            {
                return csvProp.sell_value;
            }
        }
        else if (type == (int)item_auxiliary.def100)
        {
            CSV.food_def csvProp = CSV.food_def.Get(ID);
            if (csvProp != null)
            {
                return csvProp.sell_value;
            }
        }
        else if (type == (int)item_auxiliary.def101)
        {
            CSV.drug_def csvProp = CSV.drug_def.Get(ID);
            if (csvProp != null)
            {
                return csvProp.sell_value;
            }
        }
        else if (type == (int)item_auxiliary.def102)
        {
            CSV.equipment_def csvProp = CSV.equipment_def.Get(ID);
            if (csvProp != null)
            {
                return csvProp.sell_value;
            }
        }
        else if(type==(int)item_auxiliary.def103)
        {
            CSV.pet_def csvProp = CSV.pet_def.Get(ID);
            if (csvProp != null)
            {
                return csvProp.sell_value;
            }
        }
        else if (type >= 300 && type <= 303)
        {
            CSV.building_def csvProp = CSV.building_def.Get(ID);
            if (csvProp != null)
            {
                return csvProp.sell_value;
            }
        }

        return 0;
    }

    /// <summary>
    /// 获得装备属性
    /// </summary>
    /// <param name="EquipID">装备ID</param>
    /// <param name="AttribID">属性ID</param>
    /// <returns></returns>
    public static float GetEquipAttrib(int EquipID, int AttribID)
    {
        float EquipAttrib = 0;
        //装备基础属性
        GameProperty gProp=PlayerData.Me.GetGProperty();
        // The row here serves the pay6 and pay11 arrays, whereas base values go through
        // GetEquipBaseAttribNum, which returns 0 for a missing row.
        CSV.equipment_def csvProp = CSV.equipment_def.Get(EquipID);

        // The order of steps sets the result: base, plus the SeniorBlacksmith addition, times (1 +
        // the MasterCraftsman factor), plus strengthening, plus the artifact flat bonus, times (1
        // + artifact percent / 100). Base 10, addition 2, factor 0.5, strengthening 4, flat 3 and
        // 20 percent give ((10 + 2) * 1.5 + 4 + 3) * 1.2 = 30. The MasterCraftsman factor never
        // scales strengthening or artifact bonuses.
        EquipAttrib =GetEquipBaseAttribNum(EquipID, AttribID);

        if (gProp.functionAccess.SeniorBlacksmith)
        {
            // Only the first matching entry of the pay arrays is used, and these loops read the
            // row directly, so EquipID must exist when either feature is owned.
            for (int i = 0; i < csvProp.change_attribute_id_pay6.Length; i++)
            {
                if (csvProp.change_attribute_id_pay6[i] == AttribID)
                {
                    EquipAttrib+=(csvProp.change_attribute_value_pay6[i]);
                    break;
                }
            }
        }

        

        if(gProp.functionAccess.MasterCraftsman)
        {
            for (int i = 0; i < csvProp.change_attribute_id_pay11.Length; i++)
            {
                if (csvProp.change_attribute_id_pay11[i] == AttribID)
                {
                    // The pay11 value is added to 1 and multiplied in, so 0.5 scales the running
                    // total by 1.5.
                    EquipAttrib *= 1+csvProp.change_attribute_value_pay11[i];
                    break;
                }
            }
        }

        //强化属性
        EquipAttrib += GetEquipStrengthenAttrib(EquipID, AttribID);

        //仅用神器属性
        EquipAttrib += ArtifactModule.GetEquipAttrib(EquipID,AttribID,0);
        // The mode-1 artifact value is treated as a percent, and dividing by 100f keeps it
        // fractional, so 20 scales the total by 1.2.
        EquipAttrib*=1+(ArtifactModule.GetEquipAttrib(EquipID,AttribID,1)/100f);

        return EquipAttrib;
    }

    /// <summary>
    /// 获得装备强化属性
    /// </summary>
    /// <param name="EquipID"></param>
    /// <param name="AttribID"></param>
    /// <returns></returns>
    public static float GetEquipStrengthenAttrib(int EquipID, int AttribID)
    {
        float StrengthenAtt = 0;

        GameProperty gProp = PlayerData.Me.GetGProperty();

        // A strengthen_id of 0 or below means no strengthening and the method returns 0. The
        // equipment row must exist for EquipID.
        int strengthenID = CSV.equipment_def.Get(EquipID).strengthen_id;
        if(strengthenID>0)
        {
            CSV.equipment_strengthen_def strengthenCSV = CSV.equipment_strengthen_def.Get(strengthenID);
            // The player's progress for this strengthen row is read under strengthen type def1,
            // and StrengthenLv and AdvancedLv each add their own curve.
            StrengthenAttrib sAttrib=StrengthenMoudle.GetStrengthenAttrib((int)strengthen_type.def1, strengthenCSV.id);
            if (sAttrib.StrengthenLv > 0)
            {
                int lv=sAttrib.StrengthenLv;
                for (int i = 0; i < strengthenCSV.strengthen_attribute_id.Length; i++)
                {
                    if (strengthenCSV.strengthen_attribute_id[i] == AttribID)
                    {
                        // A level adds value1 * lv * lv + value2 * lv + value3 from the first
                        // entry whose attribute ID matches. For lv 3 with values 1, 2 and 5 this
                        // gives 9 + 6 + 5 = 20. At level 0 the block is skipped, so even value3 is
                        // not added.
                        StrengthenAtt += strengthenCSV.strengthen_attribute_base_value1[i] * lv * lv + strengthenCSV.strengthen_attribute_base_value2[i] * lv + strengthenCSV.strengthen_attribute_base_value3[i];
                        break;
                    }
                }
            }

            if (sAttrib.AdvancedLv > 0)
            {
                int lv = sAttrib.AdvancedLv;
                for (int i = 0; i < strengthenCSV.strengthen_attribute_id.Length; i++)
                {
                    if (strengthenCSV.strengthen_attribute_id[i] == AttribID)
                    {
                        // The advanced level uses the same curve with the grade_value columns,
                        // added on top of the strengthening curve.
                        StrengthenAtt += strengthenCSV.strengthen_attribute_grade_value1[i] * lv * lv + strengthenCSV.strengthen_attribute_grade_value2[i] * lv + strengthenCSV.strengthen_attribute_grade_value3[i];
                        break;
                    }
                }
            }
            // The tab's bonus is kept as a string in functionAccess and parsed here. Tab types
            // other than 1 to 4 leave temPre at 0.
            float temPre = 0;
            //防具强化加成
            if(strengthenCSV.tabs_type==1)
            {
                temPre=float.Parse(gProp.functionAccess.AddEquipType_1_Damage);
            }
                //武器强化加成
            else if(strengthenCSV.tabs_type==2)
            {
                temPre = float.Parse(gProp.functionAccess.AddEquipType_2_Damage);
            }
                //腰带强化加成
            else if (strengthenCSV.tabs_type == 3)
            {
                temPre = float.Parse(gProp.functionAccess.AddEquipType_3_Damage);
            }
                //魔杖强化加成
            else if (strengthenCSV.tabs_type == 4)
            {
                temPre = float.Parse(gProp.functionAccess.AddEquipType_4_Damage);
            }
            // The bonus scales the summed curves as a fraction, so a total of 20 with bonus 0.1
            // becomes 22, and a temPre of 0 leaves it unchanged.
            StrengthenAtt *= 1+ temPre;

        }
        return StrengthenAtt;
    }

   /// <summary>
    /// 获得装备基础属性
    /// </summary>
    /// <param name="EquipID"></param>
    /// <param name="AttribID"></param>
    /// <returns></returns>
    private static float GetEquipBaseAttribNum(int EquipID, int AttribID)
    {
        float attrib =0;
        CSV.equipment_def csvProp = CSV.equipment_def.Get(EquipID);
        if (csvProp != null)
        {
            // Each prop_attribute case reads exactly one column of the row. IDs without a case
            // leave attrib at 0, as does a missing row.
            switch (AttribID)
            {
                case (int)prop_attribute.def1:
                    attrib = csvProp.hp;
                    break;
                case (int)prop_attribute.def2:
                    attrib = csvProp.vigor;
                    break;
                case (int)prop_attribute.def3:
                    attrib = csvProp.food;
                    break;
                case (int)prop_attribute.def4:
                    attrib = csvProp.harm;
                    break;
                case (int)prop_attribute.def5:
                    attrib = csvProp.fire;
                    break;
                case (int)prop_attribute.def6:
                    attrib = csvProp.thunder;
                    break;
                case (int)prop_attribute.def7:
                    attrib = csvProp.poison;
                    break;
                case (int)prop_attribute.def8:
                    attrib = csvProp.acid;
                    break;
                case (int)prop_attribute.def9:
                    attrib = csvProp.harm_defend;
                    break;
                case (int)prop_attribute.def10:
                    attrib = csvProp.fire_defend;
                    break;
                case (int)prop_attribute.def11:
                    attrib = csvProp.thunder_defend;
                    break;
                case (int)prop_attribute.def12:
                    attrib = csvProp.poison_defend;
                    break;
                case (int)prop_attribute.def13:
                    attrib = csvProp.acid_defend;
                    break;
                case (int)prop_attribute.def14:
                    attrib = csvProp.attack_speed;
                    break;
                case (int)prop_attribute.def15:
                    attrib = csvProp.accuracy;
                    break;
                case (int)prop_attribute.def16:
                    attrib = csvProp.shield;
                    break;
                case (int)prop_attribute.def17:
                    attrib = csvProp.double_hit_rand;
                    break;
                case (int)prop_attribute.def18:
                    attrib = csvProp.double_hit_power;
                    break;
                case (int)prop_attribute.def19:
                    attrib = csvProp.block_rand;
                    break;
                case (int)prop_attribute.def20:
                    attrib = csvProp.strike_back_rand;
                    break;
                case (int)prop_attribute.def21:
                    attrib = csvProp.strike_back_power;
                    break;
                case (int)prop_attribute.def22:
                    attrib = csvProp.defeat_rand;
                    break;
                case (int)prop_attribute.def23:
                    attrib = csvProp.crit_rand;
                    break;
                case (int)prop_attribute.def24:
                    attrib = csvProp.crit_power;
                    break;
                case (int)prop_attribute.def25:
                    attrib = csvProp.toughness_rand;
                    break;
                case (int)prop_attribute.def26:
                    attrib = csvProp.log_level;
                    break;
                case (int)prop_attribute.def27:
                    attrib = csvProp.dig_level;
                    break;
                case (int)prop_attribute.def28:
                    attrib = csvProp.collect_level;
                    break;
                case (int)prop_attribute.def29:
                    attrib = csvProp.move_speed;
                    break;
                case (int)prop_attribute.def30:
                    attrib = csvProp.rain_resis;
                    break;
                case (int)prop_attribute.def31:
                    attrib = csvProp.temp_resis;
                    break;
                case (int)prop_attribute.def32:
                    attrib = csvProp.inner_injury;
                    break;
                case (int)prop_attribute.def33:
                    attrib = csvProp.outer_injury;
                    break;
                case (int)prop_attribute.def34:
                    attrib = csvProp.home_attack_para;
                    break;
                case (int)prop_attribute.def35:
                    attrib = csvProp.home_attack_vision;
                    break;
            }
        }
        return attrib;
    }


    /// <summary>
    /// 获得道具类型描述
    /// </summary>
    /// <param name="PropType"></param>
    /// <returns></returns>
    public static string GetPropTypeDesc(int PropType)
    {
        // Reads type_tips3 of the item_type_def row keyed by the type; unknown types give an empty
        // string.
        CSV.item_type_def csvProp = CSV.item_type_def.Get(PropType);
        if (csvProp != null)
        {
          return DescFormat.GetDesc(csvProp.type_tips3);
        }

        return string.Empty;
    }

    /// <summary>
    /// 获得装备类型描述
    /// </summary>
    /// <param name="EquipID"></param>
    /// <returns></returns>
    public static string GetEquipTypeDesc(int EquipID)
    {
        CSV.equipment_def csvProp = CSV.equipment_def.Get(EquipID);
        int EquipType=0;
        if (csvProp != null)
        {
            EquipType = csvProp.equip_type;
        }

        // Equipment type names sit in consecutive world-stock entries after 55, so equip_type 1
        // reads 56 and 2 reads 57. A missing row or an equip_type of 0 gives an empty string.
        if (EquipType!=0)
        {
            return DescFormat.GetWorldStockDesc(55 + EquipType);
        }

        return string.Empty;
    }

    /// <summary>
    /// 装备卸载
    /// </summary>
    /// <param name="EquipIndex"></param>
    public static void UnloadEquip(int EquipIndex)
    {
        HeroInfo hero = PlayerData.Me.GetHero();
        // EquipIndex is the 0-based slot, equal to equip_type - 1 in UseEquip. A slot that is null
        // or holds ID 0 is left alone, and no hint is shown.
        if (hero.EquipArray[EquipIndex] != null && hero.EquipArray[EquipIndex].ID != 0)
        {
            BackpackModule.PutInBackpack(hero.EquipArray[EquipIndex]);
            // The slot is reset to a new PropInfo rather than null.
            hero.EquipArray[EquipIndex] = new PropInfo();
            GameHintPanel.Me.InitSuspension(DescFormat.GetWorldStockDesc(346));
        }
    }

    /// <summary>
    /// 根据类型和ID得到道具等级
    /// </summary>
    /// <param name="pType"></param>
    /// <param name="pID"></param>
    /// <returns></returns>
    public static int GetPropLv(int pType, int pID)
    {
        // Only food, drugs and buildings carry a level. Every other type, or a missing row, counts
        // as level 1.
        if (pType == (int)item_auxiliary.def100)
        {
            CSV.food_def csv = CSV.food_def.Get(pID);
            if (csv != null)
            {
                return csv.food_lvl;
            }
        }
        else if (pType == (int)item_auxiliary.def101)
        {
            CSV.drug_def csv = CSV.drug_def.Get(pID);
            if (csv != null)
            {
                return csv.drug_lvl;
            }

        }
        else if (pType >= 300 && pType <= 303)
        {
            CSV.building_def csv = CSV.building_def.Get(pID);
            if (csv != null)
            {
                return csv.building_lvl;
            }

        }
        return 1;
    }
}
