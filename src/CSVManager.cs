/*
 * Loads a fixed list of binary table files (.dat), one per record type, through a single shared
 * instance reached by Me. LoadAll first stores the directory with init, because every path built
 * in Load includes that directory. It then calls Load once per table, in order, and stops at the
 * first failure. Load picks a path based on the runtime platform and reads the whole file into
 * memory. It reads a three-integer header, then asks the given factory for a new record and lets
 * that record parse itself from the stream, repeating until the stream is exhausted. Finally it
 * checks the number of rows read against the row count in the header.
 */
using UnityEngine;
using System.IO;

public class CSVManager
{
	/// <summary>
	/// Factory that returns a new record for one table type; Load calls it once per row, so each
	/// row is parsed into its own object.
	/// </summary>
	public delegate CSVRecord CreateRecord();

	/// <summary>
	/// Created on the first read of Me and returned on every later read.
	/// </summary>
	private static CSVManager	s_me;
	/// <summary>
	/// Subfolder name inserted between the platform root and the file name in every path. It is
	/// null until init runs, and string concatenation treats null as empty.
	/// </summary>
	private string				m_dir;

	/// <summary>
	/// Does nothing; the directory is supplied later through init or LoadAll.
	/// </summary>
	public CSVManager()
	{

	}

	public static CSVManager Me
	{
		get 
		{
			// Only the first access constructs the instance, so all callers of Me share the same
			// m_dir.
			if ( s_me == null )
			{
				s_me = new CSVManager();
			}

			return s_me;
		}
	}

	/// <summary>
	/// Only records the directory and does no file access. Tables are read by Load, which uses this
	/// value.
	/// </summary>
	public void init( string dir )
	{
		m_dir = dir;
	}
	
	/// <summary>
	/// Calls init first so that every Load below resolves paths under dir. Returns true only if
	/// every table in the list loads. On the first false it returns immediately: if "day" fails,
	/// "season" and every later table are never read, and tables loaded earlier are left as they
	/// are.
	/// </summary>
	public bool LoadAll( string dir )
	{
		init(dir);

		// The first argument is the file stem, to which Load adds ".dat" (for example dir +
		// "/achievement_role_def.dat"). The second argument is the matching type's factory.
		if(!Load("achievement_role_def", CSV.achievement_role_def.create)){ return false; }
		if(!Load("achievement_role_function", CSV.achievement_role_function.create)){ return false; }
		if(!Load("achievement_role_skill_content", CSV.achievement_role_skill_content.create)){ return false; }
		if(!Load("achievement_role_skill_def", CSV.achievement_role_skill_def.create)){ return false; }
		if(!Load("achievement_start_game_def", CSV.achievement_start_game_def.create)){ return false; }
		if(!Load("animal_attack_days", CSV.animal_attack_days.create)){ return false; }
		if(!Load("animal_attack_days_content", CSV.animal_attack_days_content.create)){ return false; }
		if(!Load("animal_attack_def", CSV.animal_attack_def.create)){ return false; }
		if(!Load("animal_attack_disp_def", CSV.animal_attack_disp_def.create)){ return false; }
		if(!Load("building_def", CSV.building_def.create)){ return false; }
		if(!Load("day", CSV.day.create)){ return false; }
		if(!Load("season", CSV.season.create)){ return false; }
		if(!Load("weather", CSV.weather.create)){ return false; }
		if(!Load("werewolf", CSV.werewolf.create)){ return false; }
		if(!Load("device_def", CSV.device_def.create)){ return false; }
		if(!Load("device_make", CSV.device_make.create)){ return false; }
		if(!Load("drop_def", CSV.drop_def.create)){ return false; }
		if(!Load("drug_def", CSV.drug_def.create)){ return false; }
		if(!Load("equipment_def", CSV.equipment_def.create)){ return false; }
		if(!Load("food_def", CSV.food_def.create)){ return false; }
		if(!Load("instance_chapter_def", CSV.instance_chapter_def.create)){ return false; }
		if(!Load("instance_def", CSV.instance_def.create)){ return false; }
		if(!Load("instance_event_def", CSV.instance_event_def.create)){ return false; }
		if(!Load("instance_event_desc", CSV.instance_event_desc.create)){ return false; }
		if(!Load("island_left_auxiliary_def", CSV.island_left_auxiliary_def.create)){ return false; }
		if(!Load("island_left_auxiliary_event_def", CSV.island_left_auxiliary_event_def.create)){ return false; }
		if(!Load("item_auxiliary_def", CSV.item_auxiliary_def.create)){ return false; }
		if(!Load("item_type_def", CSV.item_type_def.create)){ return false; }
		if(!Load("monster_def", CSV.monster_def.create)){ return false; }
		if(!Load("monster_grow", CSV.monster_grow.create)){ return false; }
		if(!Load("monster_nameplate", CSV.monster_nameplate.create)){ return false; }
		if(!Load("pet_def", CSV.pet_def.create)){ return false; }
		if(!Load("record_content_def", CSV.record_content_def.create)){ return false; }
		if(!Load("record_def", CSV.record_def.create)){ return false; }
		if(!Load("role_attribute_buff", CSV.role_attribute_buff.create)){ return false; }
		if(!Load("role_attribute_def", CSV.role_attribute_def.create)){ return false; }
		if(!Load("role_attribute_relation", CSV.role_attribute_relation.create)){ return false; }
		if(!Load("role_def", CSV.role_def.create)){ return false; }
		if(!Load("role_start_data", CSV.role_start_data.create)){ return false; }
		if(!Load("game_start_story", CSV.game_start_story.create)){ return false; }
		if(!Load("game_guide_def", CSV.game_guide_def.create)){ return false; }
		if(!Load("game_para", CSV.game_para.create)){ return false; }
		if(!Load("notice_def", CSV.notice_def.create)){ return false; }
		if(!Load("revival_def", CSV.revival_def.create)){ return false; }
		if(!Load("word_stock", CSV.word_stock.create)){ return false; }
		if(!Load("part_respond_event_def", CSV.part_respond_event_def.create)){ return false; }
		if(!Load("part_respond_exchange_normal", CSV.part_respond_exchange_normal.create)){ return false; }
		if(!Load("part_respond_exchange_special", CSV.part_respond_exchange_special.create)){ return false; }
		if(!Load("riddle_def", CSV.riddle_def.create)){ return false; }
		if(!Load("riddle_pattern_def", CSV.riddle_pattern_def.create)){ return false; }
		if(!Load("monster_riddle_def", CSV.monster_riddle_def.create)){ return false; }
		if(!Load("bridge_def", CSV.bridge_def.create)){ return false; }
		if(!Load("digital_operator_def", CSV.digital_operator_def.create)){ return false; }
		if(!Load("altar_def", CSV.altar_def.create)){ return false; }
		if(!Load("toraton_def", CSV.toraton_def.create)){ return false; }
		if(!Load("stone_table_def", CSV.stone_table_def.create)){ return false; }
		if(!Load("system_first_pay_def", CSV.system_first_pay_def.create)){ return false; }
		if(!Load("system_limit_time_content", CSV.system_limit_time_content.create)){ return false; }
		if(!Load("system_limit_time_def", CSV.system_limit_time_def.create)){ return false; }
		if(!Load("system_mall_appear_def", CSV.system_mall_appear_def.create)){ return false; }
		if(!Load("system_mall_authority_function_def", CSV.system_mall_authority_function_def.create)){ return false; }
		if(!Load("system_mall_diamond_def", CSV.system_mall_diamond_def.create)){ return false; }
		if(!Load("system_mall_function_def", CSV.system_mall_function_def.create)){ return false; }
		if(!Load("system_mall_home_decorate_def", CSV.system_mall_home_decorate_def.create)){ return false; }
		if(!Load("system_mall_home_skin_def", CSV.system_mall_home_skin_def.create)){ return false; }
		if(!Load("system_mall_role_def", CSV.system_mall_role_def.create)){ return false; }
		if(!Load("system_mall_role_headframe_def", CSV.system_mall_role_headframe_def.create)){ return false; }
		if(!Load("system_mall_role_skin_def", CSV.system_mall_role_skin_def.create)){ return false; }
		if(!Load("system_mall_talent_def", CSV.system_mall_talent_def.create)){ return false; }
		if(!Load("system_recharge_diamond_def", CSV.system_recharge_diamond_def.create)){ return false; }
		if(!Load("system_vip_function_def", CSV.system_vip_function_def.create)){ return false; }
		if(!Load("voice_def", CSV.voice_def.create)){ return false; }
		if(!Load("effect_def", CSV.effect_def.create)){ return false; }
		if(!Load("skill_card_def", CSV.skill_card_def.create)){ return false; }
		if(!Load("skill_effect_def", CSV.skill_effect_def.create)){ return false; }
		if(!Load("skill_passivity_def", CSV.skill_passivity_def.create)){ return false; }
        if (!Load("equipment_strengthen_def", CSV.equipment_strengthen_def.create)) { return false; }
        if (!Load("pet_strengthen_def", CSV.pet_strengthen_def.create)) { return false; }
        if (!Load("home_strengthen_def", CSV.home_strengthen_def.create)) { return false; }
        if (!Load("home_strengthen_function_def", CSV.home_strengthen_function_def.create)) { return false; }
		if(!Load("system_chapter2_def", CSV.system_chapter2_def.create)){ return false; }
		if(!Load("cave_content_def", CSV.cave_content_def.create)){ return false; }
		if(!Load("cave_handup_chapter_def", CSV.cave_handup_chapter_def.create)){ return false; }
		if(!Load("instance_disorder_def", CSV.instance_disorder_def.create)){ return false; }
		if(!Load("instance_variation_def", CSV.instance_variation_def.create)){ return false; }
		if(!Load("map_chips", CSV.map_chips.create)){ return false; }
		if(!Load("password_door", CSV.password_door.create)){ return false; }
		if(!Load("purge_device", CSV.purge_device.create)){ return false; }
		if(!Load("moire_def", CSV.moire_def.create)){ return false; }
		if(!Load("energy_test", CSV.energy_test.create)){ return false; }
		if(!Load("nine_cells_sudoku", CSV.nine_cells_sudoku.create)){ return false; }
		if(!Load("land", CSV.land.create)){ return false; }
		if(!Load("work_desk_def", CSV.work_desk_def.create)){ return false; }
		if(!Load("work_desk_radio_def", CSV.work_desk_radio_def.create)){ return false; }
		if(!Load("work_quicken_def", CSV.work_quicken_def.create)){ return false; }
		if(!Load("smelter_def", CSV.smelter_def.create)){ return false; }
		if(!Load("smelter_disassemble_def", CSV.smelter_disassemble_def.create)){ return false; }
		if(!Load("smelter_make_def", CSV.smelter_make_def.create)){ return false; }
		if(!Load("diamond_save_def", CSV.diamond_save_def.create)){ return false; }
		if(!Load("advertisement_attribute_up_def", CSV.advertisement_attribute_up_def.create)){ return false; }
		if(!Load("advertisement_attribute_up_drop", CSV.advertisement_attribute_up_drop.create)){ return false; }
		if(!Load("advertisement_drug_reward", CSV.advertisement_drug_reward.create)){ return false; }
		if(!Load("advertisement_owl_def", CSV.advertisement_owl_def.create)){ return false; }
		if(!Load("advertisement_owl_drop", CSV.advertisement_owl_drop.create)){ return false; }
		if(!Load("artifact_def", CSV.artifact_def.create)){ return false; }
		if(!Load("artifact_type_def", CSV.artifact_type_def.create)){ return false; }
		if(!Load("exp_def", CSV.exp_def.create)){ return false; }
		if(!Load("lostland_event_def", CSV.lostland_event_def.create)){ return false; }
		if(!Load("lostland_grid_def", CSV.lostland_grid_def.create)){ return false; }
		if(!Load("lostland_map_def", CSV.lostland_map_def.create)){ return false; }
		if(!Load("lostland_skill_def", CSV.lostland_skill_def.create)){ return false; }
		if(!Load("raffle_def", CSV.raffle_def.create)){ return false; }
		if(!Load("strengthen_effect", CSV.strengthen_effect.create)){ return false; }
		if(!Load("lostland_monster_def", CSV.lostland_monster_def.create)){ return false; }
		if(!Load("lostland_mall", CSV.lostland_mall.create)){ return false; }
		if(!Load("lostland_searching", CSV.lostland_searching.create)){ return false; }
		if(!Load("gift_pack", CSV.gift_pack.create)){ return false; }
		if(!Load("Boss_of_World", CSV.Boss_of_World.create)){ return false; }
		if(!Load("Boss_of_World_def", CSV.Boss_of_World_def.create)){ return false; }
		if(!Load("Boss_of_World_mall", CSV.Boss_of_World_mall.create)){ return false; }
		if(!Load("system_mall_package_def", CSV.system_mall_package_def.create)){ return false; }
		if(!Load("function_open_def", CSV.function_open_def.create)){ return false; }
		if(!Load("holiday_package_def", CSV.holiday_package_def.create)){ return false; }
		if(!Load("holiday_package_mall_def", CSV.holiday_package_mall_def.create)){ return false; }
		if(!Load("rank_list_def", CSV.rank_list_def.create)){ return false; }
		if(!Load("place_activity", CSV.place_activity.create)){ return false; }
		// Reached only after the last table in the list has loaded.
		return true;
	}

	/// <summary>
	/// Returns false if a record fails to parse or if the row count disagrees with the header; both
	/// cases are logged with the file path. File.ReadAllBytes throws, rather than returning false,
	/// when the file cannot be read.
	/// </summary>
	private bool Load( string name, CreateRecord creator )
	{
		byte[] bytes;
		string filePath;
		
		// Android平台使用
		if(Application.platform == RuntimePlatform.Android)
		{
			// Assets packed inside an Android package cannot be read with File. Instead, a
			// jar:file URL with "!/assets/" addresses the entry inside the package, and WWW
			// fetches it.
			filePath = "jar:file://" + Application.dataPath + "!/assets/" + m_dir + "/" + name + ".dat";
			Log.Info(filePath);
			
			WWW www = new WWW(filePath);
			while(!www.isDone){ }

            bytes = www.bytes;
		}
		// iPhone平台使用
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// On iOS, streaming assets sit under dataPath + "/Raw/", where ordinary file IO can
			// read them.
			filePath = Application.dataPath + "/Raw/" + m_dir + "/" + name + ".dat";
			
			bytes = File.ReadAllBytes(filePath);
		}
		// 其他平台
		else
		{
			// This is a relative path, so it resolves against the process's current working
			// directory, which is the project folder when running in the editor.
			filePath = "Assets/StreamingAssets/" + m_dir + "/" + name + ".dat";
			bytes = File.ReadAllBytes(filePath);
		}
		
		BinaryStream stream = new BinaryStream(bytes);

		// The header is three 32-bit integers. Only lineCount is used afterward; lineSize4Me and
		// itemCount are read so that the stream moves past them to the first record.
		int lineSize4Me	= stream.ReadInt32();
		int lineCount	= stream.ReadInt32();
		int	itemCount	= stream.ReadInt32();

		int readedLineCount = 0;

		// The loop ends when the data runs out, not when lineCount is reached. Each pass consumes
		// exactly as many bytes as that record's ReadFromStream reads.
		while( !stream.Eof() )
		{
			CSVRecord record = creator();

			// A single bad row fails the whole table, and the caller then stops loading the
			// remaining tables.
			if( !record.ReadFromStream(stream) )
			{
				Log.Error("load csv dat: " + filePath + ", failed.");

				return false;
			}

			// Counts only rows that parsed successfully, for the check against the header below.
			readedLineCount++;
		}

		// Catches files whose data ends at a row boundary but does not match the header. For
		// example, if the header says 3 and four rows parse, then 4 != 3 and the load fails. A
		// file cut after two complete rows gives 2 != 3 and also fails.
		if( readedLineCount != lineCount )
		{
			Log.Error("load csv dat: " + filePath + ", failed.");
			Log.Error("line number not match.");

			return false;
		}

		// Reached only after every row has parsed and the count has matched.
		stream.Close();

		return true;
	}
}
