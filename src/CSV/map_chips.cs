/*
 * Reads puzzle chip rows into a static id-keyed table. Each row holds a title, a description,
 * arrays of map ids and chip ids, x and y ratios, a resource id and a cost array. ReadFromStream
 * fills a row and registers it through Add after the marker check. Get serves lookups, and the
 * map_group properties read the map ids stored in row 1.
 */
namespace CSV
{
	using System.Collections.Generic;
	
	public class map_chips : CSVRecord
	{
///拼图名
private string title_;
///描述
private string desc_;
///对应地图编号
private int[] map_id_;
///拼图资源通常是01~4
private int[] map_chips_id1_;
///是否有拼图资源A
private int[] map_chips_id2_;
///是否有拼图资源B
private int[] map_chips_id3_;
///重力生成x轴倍率相对于基本地皮是比率值
private int x_radio_;
///重力生成y轴倍率相对于基本地皮是比率值
private int y_radio_;
///资源编号
private int res_id_;
///重复获得是消耗的道具
private int[] cost_item_;
		
public map_chips() {
}

///拼图名
public string title { get { return title_; } }
///描述
public string desc { get { return desc_; } }
///对应地图编号
public int[] map_id { get { return map_id_; } }
///拼图资源通常是01~4
public int[] map_chips_id1 { get { return map_chips_id1_; } }
///是否有拼图资源A
public int[] map_chips_id2 { get { return map_chips_id2_; } }
///是否有拼图资源B
public int[] map_chips_id3 { get { return map_chips_id3_; } }
///重力生成x轴倍率相对于基本地皮是比率值
public int x_radio { get { return x_radio_; } }
///重力生成y轴倍率相对于基本地皮是比率值
public int y_radio { get { return y_radio_; } }
///资源编号
public int res_id { get { return res_id_; } }
///重复获得是消耗的道具
public int[] cost_item { get { return cost_item_; } }
///拼图所在的三张地图：第1行 map_id 的第1～3项，依次对应 map_chips_id1～3
public static int map_group1 { get { return Get(1).map_id[0]; } }
/// <summary>
/// Each access calls Get(1) again. If row 1 was not loaded, Get returns null and the property
/// throws. If map_id has fewer than three entries, the index is out of range.
/// </summary>
public static int map_group2 { get { return Get(1).map_id[1]; } }
public static int map_group3 { get { return Get(1).map_id[2]; } }

		/// <summary>
		/// This table is shared across instances, and the map_group properties read from it through
		/// Get.
		/// </summary>
		public static Dictionary<int, map_chips> ms_table = new Dictionary<int, map_chips>();

		public override bool ReadFromStream(BinaryStream bs)
		{
			// After the id, the fields follow in stream order: two strings, four int arrays, three
			// ints and a final int array.
			id_ = bs.ReadInt32();
///拼图名
title_ = bs.ReadString();
///描述
desc_ = bs.ReadString();
///对应地图编号
map_id_ = bs.ReadInt32Array();
///拼图资源通常是01~4
map_chips_id1_ = bs.ReadInt32Array();
///是否有拼图资源A
map_chips_id2_ = bs.ReadInt32Array();
///是否有拼图资源B
map_chips_id3_ = bs.ReadInt32Array();
///重力生成x轴倍率相对于基本地皮是比率值
x_radio_ = bs.ReadInt32();
///重力生成y轴倍率相对于基本地皮是比率值
y_radio_ = bs.ReadInt32();
///资源编号
res_id_ = bs.ReadInt32();
///重复获得是消耗的道具
cost_item_ = bs.ReadInt32Array();
			// A trailing int other than 21930 rejects the row, and it is then never added.
			int readEndFlag = bs.ReadInt32();
			if (readEndFlag != 21930)
				return false;

			Add(this);
			
			return true;
		}

		public static bool Add(map_chips rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				// A duplicate id, including a second row with id 1, is logged and ignored, so the
				// map_group values come from the first row 1.
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "map_chips");
				return false;
			}
			ms_table.Add(rec.id, rec);
			
			return true;
		}
		
		public static map_chips Get(int id)
		{
			map_chips rec;
			if (ms_table.TryGetValue(id, out rec)) {
				return rec;
			}
			// A missing id logs an error and returns null.
			Log.Error("no id:{0} in {1}.csv", id, "map_chips");
			return null;
		}

		public static CSVRecord create()
		{
			return new map_chips();
		}
	}
}
