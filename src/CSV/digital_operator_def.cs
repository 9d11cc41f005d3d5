/*
 * Reads rows of the digital_operator_def table from a BinaryStream into instances. Each row that
 * passes the trailing 21930 check is registered in a static dictionary keyed by id. Every field
 * after the two strings is a single Int32, so the layout is a fixed sequence with no arrays. Add
 * rejects repeated ids with a logged error, and Get looks rows up by id, returning null on a miss.
 */
using System.Collections.Generic;

namespace CSV {
	public class digital_operator_def : CSVRecord {
		private string name_;
		private string desc_;
		/// <summary>
		/// The three position slots are stored as type and id pairs, read in slot order 1, 2, 3.
		/// </summary>
		private int position_1_material_type_;
		private int position_1_material_id_;
		private int position_2_material_type_;
		private int position_2_material_id_;
		private int position_3_material_type_;
		private int position_3_material_id_;
		private int instance_id_;
		private int x_radio_;
		private int y_radio_;
		private int distance_para_;
		private int reduce_food_;
		private int reduce_vigor_;
		
		public digital_operator_def() {}
		public string name { get{ return name_; } }
		public string desc { get{ return desc_; } }
		public int position_1_material_type { get{ return position_1_material_type_; } }
		public int position_1_material_id { get{ return position_1_material_id_; } }
		public int position_2_material_type { get{ return position_2_material_type_; } }
		public int position_2_material_id { get{ return position_2_material_id_; } }
		public int position_3_material_type { get{ return position_3_material_type_; } }
		public int position_3_material_id { get{ return position_3_material_id_; } }
		public int instance_id { get{ return instance_id_; } }
		public int x_radio { get{ return x_radio_; } }
		public int y_radio { get{ return y_radio_; } }
		public int distance_para { get{ return distance_para_; } }
		public int reduce_food { get{ return reduce_food_; } }
		public int reduce_vigor { get{ return reduce_vigor_; } }
		
		public override bool ReadFromStream (BinaryStream bs) {
			id_ = bs.ReadInt32 ();
			name_ = bs.ReadString ();
			desc_ = bs.ReadString ();
			position_1_material_type_ = bs.ReadInt32 ();
			position_1_material_id_ = bs.ReadInt32 ();
			position_2_material_type_ = bs.ReadInt32 ();
			position_2_material_id_ = bs.ReadInt32 ();
			position_3_material_type_ = bs.ReadInt32 ();
			position_3_material_id_ = bs.ReadInt32 ();
			instance_id_ = bs.ReadInt32 ();
			x_radio_ = bs.ReadInt32 ();
			y_radio_ = bs.ReadInt32 ();
			distance_para_ = bs.ReadInt32 ();
			reduce_food_ = bs.ReadInt32 ();
			reduce_vigor_ = bs.ReadInt32 ();
			// A mismatch returns false without registering, but the fields above keep the values
			// already read.
			int tail = bs.ReadInt32();
			if (tail == 21930) {
				Add (this);
				return true;
			} else {
				return false;
			}
		}
		
		/// <summary>
		/// Shared by all instances; a failed or duplicate read leaves it unchanged.
		/// </summary>
		public static Dictionary<int, digital_operator_def> ms_table = new Dictionary<int, digital_operator_def> ();
		public static bool Add(digital_operator_def rec){
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error ("same id:{0} has existed in {1}.csv", rec.id, "digital_operator_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		/// <summary>
		/// A miss is logged with the table name and yields null.
		/// </summary>
		public static digital_operator_def Get(int id){
			digital_operator_def rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			} else {
				Log.Error ("no id:{0} in {1}.csv", id, "digital_operator_def");
				return null;
			}
		}
		/// <summary>
		/// Returns a new, empty, unregistered record.
		/// </summary>
		public static CSVRecord create() {
			return new digital_operator_def ();
		}
		
		
	} // digital_operator_def
} // CSV
