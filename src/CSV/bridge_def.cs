/*
 * Holds one row of the bridge_def table as read-only values and keeps every loaded row in a static
 * dictionary keyed by id. create builds an empty row, and ReadFromStream fills it by reading the
 * fields in a fixed order from a BinaryStream. The row is registered through Add only when the
 * trailing Int32 equals 0x55AA. Get then looks rows up by id, logging and returning null on a
 * miss. The table is shared by all instances and holds only rows already read.
 */
using System.Collections.Generic;
using libx;

namespace CSV
{
	public class bridge_def : CSVRecord
	{
		
		private string bridge_name_;
		private string bridge_desc_;
		/// <summary>
		/// Each stage has three int arrays (type, id and num), read one after another. Nothing here
		/// checks that a stage's arrays have equal lengths, so an index valid in one is not proven
		/// valid in the others.
		/// </summary>
		private int[] stage_1_material_type_;
		private int[] stage_1_material_id_;
		private int[] stage_1_material_num_;
		private int[] stage_2_material_type_;
		private int[] stage_2_material_id_;
		private int[] stage_2_material_num_;
		private int[] stage_3_material_type_;
		private int[] stage_3_material_id_;
		private int[] stage_3_material_num_;
		private int stage_1_time_;
		private int stage_2_time_;
		private int stage_3_time_;
		private int instance_id_;
		private int x_radio_;
		private int y_radio_;
		private int distance_para_;
		private int reduce_food_;
		private int reduce_vigor_;

		/// <summary>
		/// Static and shared by every bridge_def. This class only adds entries, so loading the same
		/// data a second time sends each row into the duplicate-id branch of Add.
		/// </summary>
		public static Dictionary<int, bridge_def> ms_table = new Dictionary<int, bridge_def>();

		public bridge_def()
		{
		}

		public string bridge_name
		{
			get { return bridge_name_; }
		}

		public string bridge_desc
		{
			get { return bridge_desc_; }
		}

		public int[] stage_1_material_type
		{
			get { return stage_1_material_type_; }
		}

		public int[] stage_1_material_id
		{
			get { return stage_1_material_id_; }
		}

		public int[] stage_1_material_num
		{
			get { return stage_1_material_num_; }
		}

		public int[] stage_2_material_type
		{
			get { return stage_2_material_type_; }
		}

		public int[] stage_2_material_id
		{
			get { return stage_2_material_id_; }
		}

		public int[] stage_2_material_num
		{
			get { return stage_2_material_num_; }
		}

		public int[] stage_3_material_type
		{
			get { return stage_3_material_type_; }
		}

		public int[] stage_3_material_id
		{
			get { return stage_3_material_id_; }
		}

		public int[] stage_3_material_num
		{
			get { return stage_3_material_num_; }
		}

		public int stage_1_time
		{
			get { return stage_1_time_; }
		}

		public int stage_2_time
		{
			get { return stage_2_time_; }
		}

		public int stage_3_time
		{
			get { return stage_3_time_; }
		}

		public int instance_id
		{
			get { return instance_id_; }
		}

		public int x_radio
		{
			get { return x_radio_; }
		}

		public int y_radio
		{
			get { return y_radio_; }
		}

		public int distance_para
		{
			get { return distance_para_; }
		}

		public int reduce_food
		{
			get { return reduce_food_; }
		}

		public int reduce_vigor
		{
			get { return reduce_vigor_; }
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			// Each call consumes the next value from the stream, so this sequence must follow the
			// stored field order exactly. Moving or dropping one read shifts every later field,
			// and the trailing check will almost surely no longer see 0x55AA.
			id_ = bs.ReadInt32();
			bridge_name_ = bs.ReadString();
			bridge_desc_ = bs.ReadString();
			stage_1_material_type_ = bs.ReadInt32Array();
			stage_1_material_id_ = bs.ReadInt32Array();
			stage_1_material_num_ = bs.ReadInt32Array();
			stage_2_material_type_ = bs.ReadInt32Array();
			stage_2_material_id_ = bs.ReadInt32Array();
			stage_2_material_num_ = bs.ReadInt32Array();
			stage_3_material_type_ = bs.ReadInt32Array();
			stage_3_material_id_ = bs.ReadInt32Array();
			stage_3_material_num_ = bs.ReadInt32Array();
			stage_1_time_ = bs.ReadInt32();
			stage_2_time_ = bs.ReadInt32();
			stage_3_time_ = bs.ReadInt32();
			instance_id_ = bs.ReadInt32();
			x_radio_ = bs.ReadInt32();
			y_radio_ = bs.ReadInt32();
			distance_para_ = bs.ReadInt32();
			reduce_food_ = bs.ReadInt32();
			reduce_vigor_ = bs.ReadInt32();

			// A value other than 0x55AA returns false, and the filled-in record is not added to
			// the table.
			int e = bs.ReadInt32();

			if (e == 0x55AA) {
				// The result of Add is not used. A duplicate id is logged there, the earlier row
				// stays in the table, and this method still returns true.
				bridge_def.Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(bridge_def rec)
		{
			// Keeps the first record for an id. With id 5 already loaded, a second id 5 logs "same
			// id:5 has existed in bridge_def.csv" and is dropped.
			if (ms_table.ContainsKey(rec.id)) {
				CSV.Log.Error("same id:{0} has existed in {1}.csv", rec.id, "bridge_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		
		public static bridge_def Get(int id)
		{
			bridge_def rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			}
			CSV.Log.Error("no id:{0} in {1}.csv", id, "bridge_def");
			return null;
		}

		public static CSVRecord create() {
			return new bridge_def ();
		}
	}
} // namespace CSV
