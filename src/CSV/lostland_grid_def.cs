/*
 * Loads grid rows from a binary stream and keeps them in a static table keyed by id. Each row has
 * a description, a resource id, a level, reward arrays, unlock conditions with three float
 * parameter arrays, a target map with coordinates, and x and y route arrays. ReadFromStream fills
 * all fields in stream order, checks the trailing marker and then registers the row through Add.
 * Get returns a stored row, or null with a logged error.
 */
namespace CSV
{
	using System.Collections.Generic;
	
	public class lostland_grid_def : CSVRecord
	{
///地皮描述
private string grid_desc_;
///资源编号
private int res_id_;
///索引值
private int level_;
///可发展提示
private int can_be_upgraded_;
///地皮生成等级的概率
private int[] event_levels_ids_;
///连锁宝箱掉落编号
private int[] bonus_ids_;
///经验类型
private int[] exp_types_;
///经验载体编号
private int[] exp_ids_;
///经验数量
private int[] exp_values_;
///是否需要先解锁
private int is_locked_;
///需消耗的条件编号
private int[] unlock_term_ids_;
///条件参数1
private float[] unlock_term_paras1_;
///条件参数2
private float[] unlock_term_paras2_;
///条件参数3
private float[] unlock_term_paras3_;
///无法解锁提示
private string unlock_desc_;
///传送地图编号
private int map_id_;
///传送地图横坐标
private int map_x_;
///传送地图纵坐标
private int map_y_;
///通过路线地图横坐标
private int[] route_xs_;
///通过路线地图纵坐标
private int[] route_ys_;
		
public lostland_grid_def() {
}

///地皮描述
public string grid_desc { get { return grid_desc_; } }
///资源编号
public int res_id { get { return res_id_; } }
///索引值
public int level { get { return level_; } }
///可发展提示
public int can_be_upgraded { get { return can_be_upgraded_; } }
///地皮生成等级的概率
public int[] event_levels_ids { get { return event_levels_ids_; } }
///连锁宝箱掉落编号
public int[] bonus_ids { get { return bonus_ids_; } }
///经验类型
public int[] exp_types { get { return exp_types_; } }
///经验载体编号
public int[] exp_ids { get { return exp_ids_; } }
///经验数量
public int[] exp_values { get { return exp_values_; } }
///是否需要先解锁
public int is_locked { get { return is_locked_; } }
///需消耗的条件编号
public int[] unlock_term_ids { get { return unlock_term_ids_; } }
///条件参数1
public float[] unlock_term_paras1 { get { return unlock_term_paras1_; } }
///条件参数2
public float[] unlock_term_paras2 { get { return unlock_term_paras2_; } }
///条件参数3
public float[] unlock_term_paras3 { get { return unlock_term_paras3_; } }
///无法解锁提示
public string unlock_desc { get { return unlock_desc_; } }
///传送地图编号
public int map_id { get { return map_id_; } }
///传送地图横坐标
public int map_x { get { return map_x_; } }
///传送地图纵坐标
public int map_y { get { return map_y_; } }
///通过路线地图横坐标
public int[] route_xs { get { return route_xs_; } }
///通过路线地图纵坐标
public int[] route_ys { get { return route_ys_; } }

		/// <summary>
		/// Every instance shares this table, and an id appears in it at most once.
		/// </summary>
		public static Dictionary<int, lostland_grid_def> ms_table = new Dictionary<int, lostland_grid_def>();

		public override bool ReadFromStream(BinaryStream bs)
		{
			// After the id come 21 fields in a fixed order, mixing ints, int arrays, float arrays
			// and strings. The order has to match the stream exactly.
			id_ = bs.ReadInt32();
///地皮描述
grid_desc_ = bs.ReadString();
///资源编号
res_id_ = bs.ReadInt32();
///索引值
level_ = bs.ReadInt32();
///可发展提示
can_be_upgraded_ = bs.ReadInt32();
///地皮生成等级的概率
event_levels_ids_ = bs.ReadInt32Array();
///连锁宝箱掉落编号
bonus_ids_ = bs.ReadInt32Array();
///经验类型
exp_types_ = bs.ReadInt32Array();
///经验载体编号
exp_ids_ = bs.ReadInt32Array();
///经验数量
exp_values_ = bs.ReadInt32Array();
///是否需要先解锁
is_locked_ = bs.ReadInt32();
///需消耗的条件编号
unlock_term_ids_ = bs.ReadInt32Array();
///条件参数1
unlock_term_paras1_ = bs.ReadFloatArray();
///条件参数2
unlock_term_paras2_ = bs.ReadFloatArray();
///条件参数3
unlock_term_paras3_ = bs.ReadFloatArray();
///无法解锁提示
unlock_desc_ = bs.ReadString();
///传送地图编号
map_id_ = bs.ReadInt32();
///传送地图横坐标
map_x_ = bs.ReadInt32();
///传送地图纵坐标
map_y_ = bs.ReadInt32();
///通过路线地图横坐标
route_xs_ = bs.ReadInt32Array();
///通过路线地图纵坐标
route_ys_ = bs.ReadInt32Array();
			// A trailing int other than 21930 rejects the row: false is returned and nothing is
			// added.
			int readEndFlag = bs.ReadInt32();
			if (readEndFlag != 21930)
				return false;

			// Add is called only after the marker matches. A rejected duplicate is logged there,
			// but this still returns true.
			Add(this);
			
			return true;
		}

		public static bool Add(lostland_grid_def rec)
		{
			// With id 12 already stored, another row with id 12 is logged and not added, so the
			// earlier row is kept.
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "lostland_grid_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			
			return true;
		}
		
		public static lostland_grid_def Get(int id)
		{
			lostland_grid_def rec;
			if (ms_table.TryGetValue(id, out rec)) {
				return rec;
			}
			// Logs the missing id and returns null, so callers must check for null.
			Log.Error("no id:{0} in {1}.csv", id, "lostland_grid_def");
			return null;
		}

		public static CSVRecord create()
		{
			// Returns a new, empty row, which stays out of the table until ReadFromStream
			// succeeds.
			return new lostland_grid_def();
		}
	}
}
