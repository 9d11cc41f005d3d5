/*
 * Reads map rows into a static table keyed by id. Each row holds unlock rules, round and ownership
 * times in hours, speed-up items, the grid id range and counts to generate, step counts with
 * chances, material drops with rates, an energy cost, a minimum round count, bonuses and an exp
 * id. ReadFromStream reads all 26 fields after the id in fixed stream order and checks a trailing
 * marker before Add stores the row. Get is the read side of that table and returns null with a
 * logged error for ids not loaded.
 */
namespace CSV
{
	using System.Collections.Generic;
	
	public class lostland_map_def : CSVRecord
	{
///地图名
private string name_;
///描述
private string map_desc_;
///地图资源
private int map_res_;
///是否需要解锁
private int is_locked_;
///解锁条件类型
private int[] unlock_types_;
///解锁参数1
private float[] unlock_paras1_;
///解锁参数2
private float[] unlock_paras2_;
///每轮耗时（小时）
private int time_round_;
///最长拥有时间（小时）
private int max_time_;
///加速道具类型
private int[] speedup_items_types_;
///加速道具编号
private int[] speedup_items_ids_;
///加速道具可减少的时间（小时）
private int[] speedup_items_values_;
///每个索引值生成的数量
private int[] grids_num_;
///生成开始编号
private int grids_start_id_;
///生成结束编号
private int grids_stop_id_;
///走法1
private int[] step_nums_;
///出现概率1
private int[] step_chances_;
///空腹状态所得素材的倍率
private float satiation_material_rate_;
///随机抽出道具类型
private int[] materials_carried_type_;
///可能得到的编号
private int[] materials_carried_ids_;
///获得素材的倍率
private float[] materials_rate_;
///结束此次探险消耗活力
private int energy_cost_per_round_;
///最低探险轮数、
private int min_round_num_;
///奖励类型
private int[] bonus_types_;
///奖励编号
private int[] bonus_ids_;
///经验类型
private int exp_id_;
		
public lostland_map_def() {
}

///地图名
public string name { get { return name_; } }
///描述
public string map_desc { get { return map_desc_; } }
///地图资源
public int map_res { get { return map_res_; } }
///是否需要解锁
public int is_locked { get { return is_locked_; } }
///解锁条件类型
public int[] unlock_types { get { return unlock_types_; } }
///解锁参数1
public float[] unlock_paras1 { get { return unlock_paras1_; } }
///解锁参数2
public float[] unlock_paras2 { get { return unlock_paras2_; } }
///每轮耗时（小时）
public int time_round { get { return time_round_; } }
///最长拥有时间（小时）
public int max_time { get { return max_time_; } }
///加速道具类型
public int[] speedup_items_types { get { return speedup_items_types_; } }
///加速道具编号
public int[] speedup_items_ids { get { return speedup_items_ids_; } }
///加速道具可减少的时间（小时）
public int[] speedup_items_values { get { return speedup_items_values_; } }
///每个索引值生成的数量
public int[] grids_num { get { return grids_num_; } }
///生成开始编号
public int grids_start_id { get { return grids_start_id_; } }
///生成结束编号
public int grids_stop_id { get { return grids_stop_id_; } }
///走法1
public int[] step_nums { get { return step_nums_; } }
///出现概率1
public int[] step_chances { get { return step_chances_; } }
///空腹状态所得素材的倍率
public float satiation_material_rate { get { return satiation_material_rate_; } }
///随机抽出道具类型
public int[] materials_carried_type { get { return materials_carried_type_; } }
///可能得到的编号
public int[] materials_carried_ids { get { return materials_carried_ids_; } }
///获得素材的倍率
public float[] materials_rate { get { return materials_rate_; } }
///结束此次探险消耗活力
public int energy_cost_per_round { get { return energy_cost_per_round_; } }
///最低探险轮数、
public int min_round_num { get { return min_round_num_; } }
///奖励类型
public int[] bonus_types { get { return bonus_types_; } }
///奖励编号
public int[] bonus_ids { get { return bonus_ids_; } }
///经验类型
public int exp_id { get { return exp_id_; } }

		/// <summary>
		/// All instances share this table, which holds one entry per id and fills through Add.
		/// </summary>
		public static Dictionary<int, lostland_map_def> ms_table = new Dictionary<int, lostland_map_def>();

		public override bool ReadFromStream(BinaryStream bs)
		{
			// The reads that follow must keep the exact stream order, mixing strings, ints, floats
			// and arrays. Inserting or moving one read shifts every later field and makes the
			// marker check fail.
			id_ = bs.ReadInt32();
///地图名
name_ = bs.ReadString();
///描述
map_desc_ = bs.ReadString();
///地图资源
map_res_ = bs.ReadInt32();
///是否需要解锁
is_locked_ = bs.ReadInt32();
///解锁条件类型
unlock_types_ = bs.ReadInt32Array();
///解锁参数1
unlock_paras1_ = bs.ReadFloatArray();
///解锁参数2
unlock_paras2_ = bs.ReadFloatArray();
///每轮耗时（小时）
time_round_ = bs.ReadInt32();
///最长拥有时间（小时）
max_time_ = bs.ReadInt32();
///加速道具类型
speedup_items_types_ = bs.ReadInt32Array();
///加速道具编号
speedup_items_ids_ = bs.ReadInt32Array();
///加速道具可减少的时间（小时）
speedup_items_values_ = bs.ReadInt32Array();
///每个索引值生成的数量
grids_num_ = bs.ReadInt32Array();
///生成开始编号
grids_start_id_ = bs.ReadInt32();
///生成结束编号
grids_stop_id_ = bs.ReadInt32();
///走法1
step_nums_ = bs.ReadInt32Array();
///出现概率1
step_chances_ = bs.ReadInt32Array();
///空腹状态所得素材的倍率
satiation_material_rate_ = bs.ReadFloat();
///随机抽出道具类型
materials_carried_type_ = bs.ReadInt32Array();
///可能得到的编号
materials_carried_ids_ = bs.ReadInt32Array();
///获得素材的倍率
materials_rate_ = bs.ReadFloatArray();
///结束此次探险消耗活力
energy_cost_per_round_ = bs.ReadInt32();
///最低探险轮数、
min_round_num_ = bs.ReadInt32();
///奖励类型
bonus_types_ = bs.ReadInt32Array();
///奖励编号
bonus_ids_ = bs.ReadInt32Array();
///经验类型
exp_id_ = bs.ReadInt32();
			// The row is accepted only if the int after exp_id_ equals 21930. Otherwise false is
			// returned and the row is not added.
			int readEndFlag = bs.ReadInt32();
			if (readEndFlag != 21930)
				return false;

			// Add's result is not checked here, so a duplicate id still leads to a return of true.
			Add(this);
			
			return true;
		}

		public static bool Add(lostland_map_def rec)
		{
			// Example: a table that holds id 2 rejects a new row with id 2, logs it, and leaves
			// the old row in place.
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "lostland_map_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			
			return true;
		}
		
		public static lostland_map_def Get(int id)
		{
			lostland_map_def rec;
			if (ms_table.TryGetValue(id, out rec)) {
				return rec;
			}
			// A missing id is logged with the table name, and null is returned.
			Log.Error("no id:{0} in {1}.csv", id, "lostland_map_def");
			return null;
		}

		public static CSVRecord create()
		{
			// Produces a blank row, which is not in the table until ReadFromStream succeeds.
			return new lostland_map_def();
		}
	}
}
