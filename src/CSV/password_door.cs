/*
 * Loads one password_door row: three cost-item arrays for type, id and quantity, a resource id,
 * two radio values, a distance parameter, food and vigor reductions, and a use item id. The row is
 * registered in the static ms_table only when the trailing int is 21930, and Get returns it by id
 * afterward.
 */
using System.Collections.Generic;
namespace CSV
{
	public class password_door : CSVRecord
	{
		private int[] cost_item_type_;
		private int[] cost_item_id_;
		private int[] cost_item_quantity_;
		private int res_id_;
		private int x_radio_;
		private int y_radio_;
		private int distance_para_;
		private int reduce_food_;
		private int reduce_vigor_;
		private int use_item_id_;
		/// <summary>
		/// The array getters hand back the stored array itself, so a change made through one is
		/// seen by every later reader of this row.
		/// </summary>
		public int[] cost_item_type { get { return cost_item_type_; } }
		public int[] cost_item_id { get { return cost_item_id_; } }
		public int[] cost_item_quantity { get { return cost_item_quantity_; } }
		public int res_id { get { return res_id_; } }
		public int x_radio { get { return x_radio_; } }
		public int y_radio { get { return y_radio_; } }
		public int distance_para { get { return distance_para_; } }
		public int reduce_food { get { return reduce_food_; } }
		public int reduce_vigor { get { return reduce_vigor_; } }
		public int use_item_id { get { return use_item_id_; } }
		public override  bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			cost_item_type_ = bs.ReadInt32Array();
			cost_item_id_ = bs.ReadInt32Array();
			cost_item_quantity_ = bs.ReadInt32Array();
			res_id_ = bs.ReadInt32();
			x_radio_ = bs.ReadInt32();
			y_radio_ = bs.ReadInt32();
			distance_para_ = bs.ReadInt32();
			reduce_food_ = bs.ReadInt32();
			reduce_vigor_ = bs.ReadInt32();
			use_item_id_ = bs.ReadInt32();
			int endFlag = bs.ReadInt32();
			if (endFlag == 21930)
			{
				Add(this);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Rejects a duplicate id with an error log and returns false; ReadFromStream does not
		/// check this result.
		/// </summary>
		public static bool Add(password_door rec)
		{
			if (ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "password_door");
				return false;
			}
			else
			{
				ms_table.Add(rec.id, rec);
				return true;
			}
		}
		public static password_door Get(int id)
		{
			password_door res = null;
			if (ms_table.TryGetValue(id, out res))
			{
				return res;
			}
			Log.Error("no id:{0} in {1}.csv", id, "password_door");
			return null;
		}
		public static Dictionary<int, password_door> ms_table = new Dictionary<int, password_door>();
		public static CSVRecord create()
		{
			return new password_door();
		}
	}
}
