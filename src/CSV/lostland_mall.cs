/*
 * Reads mall rows and registers them in a static id-keyed table. A row holds an item gained with
 * its count, cost arrays for type, id and amount, a purchase limit, and a min and max display
 * count. ReadFromStream reads the fields in order, checks the trailing marker and calls Add. Get
 * fetches a row by id.
 */
namespace CSV
{
	using System.Collections.Generic;
	
	public class lostland_mall : CSVRecord
	{
///道具名
private string name_;
///描述
private string desc_;
///类型
private int type_;
///获得道具编号
private int item_id_;
///获得道具数量
private int item_num_;
///消耗道具类型
private int[] cost_item_types_;
///消耗道具编号
private int[] cost_item_ids_;
///消耗道具数量
private int[] cost_item_nums_;
///限购次数
private int limit_times_;
///最低随机显示次数
private int disp_rand_min_;
///最高随机显示次数
private int disp_rand_max_;
		
public lostland_mall() {
}

///道具名
public string name { get { return name_; } }
///描述
public string desc { get { return desc_; } }
///类型
public int type { get { return type_; } }
///获得道具编号
public int item_id { get { return item_id_; } }
///获得道具数量
public int item_num { get { return item_num_; } }
///消耗道具类型
public int[] cost_item_types { get { return cost_item_types_; } }
///消耗道具编号
public int[] cost_item_ids { get { return cost_item_ids_; } }
///消耗道具数量
public int[] cost_item_nums { get { return cost_item_nums_; } }
///限购次数
public int limit_times { get { return limit_times_; } }
///最低随机显示次数
public int disp_rand_min { get { return disp_rand_min_; } }
///最高随机显示次数
public int disp_rand_max { get { return disp_rand_max_; } }

		/// <summary>
		/// This table is shared across instances and filled by Add, one row per id.
		/// </summary>
		public static Dictionary<int, lostland_mall> ms_table = new Dictionary<int, lostland_mall>();

		public override bool ReadFromStream(BinaryStream bs)
		{
			// cost_item_types_, cost_item_ids_ and cost_item_nums_ are read as separate arrays,
			// and their lengths are not compared here. disp_rand_min_ and disp_rand_max_ are read
			// as plain ints, with no check that min is at most max.
			id_ = bs.ReadInt32();
///道具名
name_ = bs.ReadString();
///描述
desc_ = bs.ReadString();
///类型
type_ = bs.ReadInt32();
///获得道具编号
item_id_ = bs.ReadInt32();
///获得道具数量
item_num_ = bs.ReadInt32();
///消耗道具类型
cost_item_types_ = bs.ReadInt32Array();
///消耗道具编号
cost_item_ids_ = bs.ReadInt32Array();
///消耗道具数量
cost_item_nums_ = bs.ReadInt32Array();
///限购次数
limit_times_ = bs.ReadInt32();
///最低随机显示次数
disp_rand_min_ = bs.ReadInt32();
///最高随机显示次数
disp_rand_max_ = bs.ReadInt32();
			// The row is accepted only when the value after disp_rand_max_ equals 21930.
			int readEndFlag = bs.ReadInt32();
			if (readEndFlag != 21930)
				return false;

			Add(this);
			
			return true;
		}

		public static bool Add(lostland_mall rec)
		{
			// A second row with an existing id is logged and ignored, and the original stays.
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "lostland_mall");
				return false;
			}
			ms_table.Add(rec.id, rec);
			
			return true;
		}
		
		public static lostland_mall Get(int id)
		{
			lostland_mall rec;
			if (ms_table.TryGetValue(id, out rec)) {
				return rec;
			}
			// An unknown id produces a logged error and a null result.
			Log.Error("no id:{0} in {1}.csv", id, "lostland_mall");
			return null;
		}

		public static CSVRecord create()
		{
			return new lostland_mall();
		}
	}
}
