/*
 * Reads drug_def rows from a BinaryStream into instances and stores each accepted row in a static
 * table by id. The fields are read in declaration order: three strings, eight Int32 values, two
 * Int32 arrays, two more Int32 values and a final Int32 array. A trailing Int32 that must equal
 * 21930 follows them. Add keeps the first row for each id, and Get returns null with a logged
 * error for unknown ids.
 */
using System.Collections.Generic;

namespace CSV {
	public class drug_def : CSVRecord {
		private string drug_name_;
		private string drug_desc_;
		private string drug_function_desc_;
		private int res_id_;
		private int drug_lvl_;
		private int drug_type_;
		private int increase_hp_;
		private int increase_vigor_;
		private int increase_food_;
		private int increase_inner_injury_;
		private int increase_outer_injury_;
		/// <summary>
		/// The id and value arrays are read separately, so their lengths may differ.
		/// </summary>
		private int[] change_attribute_id_;
		private int[] change_attribute_value_;
		private int clear_life_buff_;
		private int sell_value_;
		private int[] quick_use_type_;
		
		public drug_def() {}
		public string drug_name { get{ return drug_name_; } }
		public string drug_desc { get{ return drug_desc_; } }
		public string drug_function_desc { get{ return drug_function_desc_; } }
		public int res_id { get{ return res_id_; } }
		public int drug_lvl { get{ return drug_lvl_; } }
		public int drug_type { get{ return drug_type_; } }
		public int increase_hp { get{ return increase_hp_; } }
		public int increase_vigor { get{ return increase_vigor_; } }
		public int increase_food { get{ return increase_food_; } }
		public int increase_inner_injury { get{ return increase_inner_injury_; } }
		public int increase_outer_injury { get{ return increase_outer_injury_; } }
		public int[] change_attribute_id { get{ return change_attribute_id_; } }
		public int[] change_attribute_value { get{ return change_attribute_value_; } }
		public int clear_life_buff { get{ return clear_life_buff_; } }
		public int sell_value { get{ return sell_value_; } }
		public int[] quick_use_type { get{ return quick_use_type_; } }
		
		public override bool ReadFromStream (BinaryStream bs) {
			id_ = bs.ReadInt32 ();
			drug_name_ = bs.ReadString ();
			drug_desc_ = bs.ReadString ();
			drug_function_desc_ = bs.ReadString ();
			res_id_ = bs.ReadInt32 ();
			drug_lvl_ = bs.ReadInt32 ();
			drug_type_ = bs.ReadInt32 ();
			increase_hp_ = bs.ReadInt32 ();
			increase_vigor_ = bs.ReadInt32 ();
			increase_food_ = bs.ReadInt32 ();
			increase_inner_injury_ = bs.ReadInt32 ();
			increase_outer_injury_ = bs.ReadInt32 ();
			change_attribute_id_ = bs.ReadInt32Array ();
			change_attribute_value_ = bs.ReadInt32Array ();
			clear_life_buff_ = bs.ReadInt32 ();
			sell_value_ = bs.ReadInt32 ();
			quick_use_type_ = bs.ReadInt32Array ();
			// The row is registered only on a match; otherwise the method returns false and
			// ms_table is untouched.
			int tail = bs.ReadInt32();
			if (tail == 21930) {
				Add (this);
				return true;
			} else {
				return false;
			}
		}
		
		/// <summary>
		/// Public and static, so every drug_def read so far shares this one table.
		/// </summary>
		public static Dictionary<int, drug_def> ms_table = new Dictionary<int, drug_def> ();
		public static bool Add(drug_def rec){
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error ("same id:{0} has existed in {1}.csv", rec.id, "drug_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		/// <summary>
		/// Callers get the same stored instance on every call for an id.
		/// </summary>
		public static drug_def Get(int id){
			drug_def rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			} else {
				Log.Error ("no id:{0} in {1}.csv", id, "drug_def");
				return null;
			}
		}
		/// <summary>
		/// Returns a fresh instance whose fields stay at their defaults until ReadFromStream fills
		/// them.
		/// </summary>
		public static CSVRecord create() {
			return new drug_def ();
		}
		
		
	} // drug_def
} // CSV
