/*
 * Holds land rows, each a resource name and a set of int parameters, read from a binary stream
 * into a static table keyed by id. ReadFromStream, Add and Get all go through that one table.
 */
namespace CSV
{
	using System.Collections.Generic;
	
	public class land : CSVRecord
	{
///资源名称
private string res_name_;
///资源编号
private int res_id_;
///重力生成x轴倍率
private int x_radio_;
///重力生成y轴倍率
private int y_radio_;
///地皮间隔倍数
private int distance_para_;
///宝箱消耗食物
private int reduce_food_;
///奔跑消耗体力
private int reduce_vigor_;
///挖掘消耗道具
private int cost_item_;
		
public land() {
}

///资源名称
public string res_name { get { return res_name_; } }
///资源编号
public int res_id { get { return res_id_; } }
///重力生成x轴倍率
public int x_radio { get { return x_radio_; } }
///重力生成y轴倍率
public int y_radio { get { return y_radio_; } }
///地皮间隔倍数
public int distance_para { get { return distance_para_; } }
///宝箱消耗食物
public int reduce_food { get { return reduce_food_; } }
///奔跑消耗体力
public int reduce_vigor { get { return reduce_vigor_; } }
///挖掘消耗道具
public int cost_item { get { return cost_item_; } }

		/// <summary>
		/// The table has one entry per id and fills only through Add.
		/// </summary>
		public static Dictionary<int, land> ms_table = new Dictionary<int, land>();

		public override bool ReadFromStream(BinaryStream bs)
		{
			// After the id come one string and eight ints, in this order. The order has to match
			// the stream, because each read moves the stream position.
			id_ = bs.ReadInt32();
///资源名称
res_name_ = bs.ReadString();
///资源编号
res_id_ = bs.ReadInt32();
///重力生成x轴倍率
x_radio_ = bs.ReadInt32();
///重力生成y轴倍率
y_radio_ = bs.ReadInt32();
///地皮间隔倍数
distance_para_ = bs.ReadInt32();
///宝箱消耗食物
reduce_food_ = bs.ReadInt32();
///奔跑消耗体力
reduce_vigor_ = bs.ReadInt32();
///挖掘消耗道具
cost_item_ = bs.ReadInt32();
			// If the value after the last field is not 21930, the row is rejected and false is
			// returned.
			int readEndFlag = bs.ReadInt32();
			if (readEndFlag != 21930)
				return false;

			Add(this);
			
			return true;
		}

		public static bool Add(land rec)
		{
			// Example: two rows with id 5 leave the first in the table. The second is logged as a
			// duplicate and dropped.
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "land");
				return false;
			}
			ms_table.Add(rec.id, rec);
			
			return true;
		}
		
		public static land Get(int id)
		{
			land rec;
			if (ms_table.TryGetValue(id, out rec)) {
				return rec;
			}
			// For an id that was never added, this logs and returns null.
			Log.Error("no id:{0} in {1}.csv", id, "land");
			return null;
		}

		public static CSVRecord create()
		{
			return new land();
		}
	}
}
