/*
 * Reads one riddle pattern row from a binary stream: coordinate pairs, cost values, resource ids
 * and item settings. When the trailing sentinel integer matches, it registers the row by id in the
 * static ms_table. The row holds no arrays, only scalar fields. Add keeps the first record per id,
 * and Get logs and returns null on a miss.
 */
using System.Collections.Generic;
namespace CSV
{
	public class riddle_pattern_def : CSVRecord
	{
		private string name_;
		private string desc_;
		private int instance_id_;
		/// <summary>
		/// Eight floats in x and y pairs follow the instance id, in this order: pattern, red_1,
		/// red_2, then position_middle.
		/// </summary>
		private float pattern_ratio_x_;
		private float pattern_ratio_y_;
		private float red_1_ratio_x_;
		private float red_1_ratio_y_;
		private float red_2_ratio_x_;
		private float red_2_ratio_y_;
		private float position_middle_x_;
		private float position_middle_y_;
		private int distance_para_;
		private int reduce_food_;
		private int reduce_vigor_;
		/// <summary>
		/// Four resource ids are stored as plain ints, in the order they appear in the stream.
		/// </summary>
		private int pattern_incomplete_res_id_;
		private int pattern_complete_res_id_;
		private int lock_red_not_res_id_;
		private int lock_red_is_res_id_;
		private int bio_track_item_type_;
		private int bio_track_item_id_;
		private int bio_track_time_;
		private int lock_red_material_type_;
		private int lock_red_material_id_;
		public string name
		{
			get
			{
				return this.name_;
			}
		}
		public string desc
		{
			get
			{
				return this.desc_;
			}
		}
		public int instance_id
		{
			get
			{
				return this.instance_id_;
			}
		}
		public float pattern_ratio_x
		{
			get
			{
				return this.pattern_ratio_x_;
			}
		}
		public float pattern_ratio_y
		{
			get
			{
				return this.pattern_ratio_y_;
			}
		}
		public float red_1_ratio_x
		{
			get
			{
				return this.red_1_ratio_x_;
			}
		}
		public float red_1_ratio_y
		{
			get
			{
				return this.red_1_ratio_y_;
			}
		}
		public float red_2_ratio_x
		{
			get
			{
				return this.red_2_ratio_x_;
			}
		}
		public float red_2_ratio_y
		{
			get
			{
				return this.red_2_ratio_y_;
			}
		}
		public float position_middle_x
		{
			get
			{
				return this.position_middle_x_;
			}
		}
		public float position_middle_y
		{
			get
			{
				return this.position_middle_y_;
			}
		}
		public int distance_para
		{
			get
			{
				return this.distance_para_;
			}
		}
		public int reduce_food
		{
			get
			{
				return this.reduce_food_;
			}
		}
		public int reduce_vigor
		{
			get
			{
				return this.reduce_vigor_;
			}
		}
		public int pattern_incomplete_res_id
		{
			get
			{
				return this.pattern_incomplete_res_id_;
			}
		}
		public int pattern_complete_res_id
		{
			get
			{
				return this.pattern_complete_res_id_;
			}
		}
		public int lock_red_not_res_id
		{
			get
			{
				return this.lock_red_not_res_id_;
			}
		}
		public int lock_red_is_res_id
		{
			get
			{
				return this.lock_red_is_res_id_;
			}
		}
		public int bio_track_item_type
		{
			get
			{
				return this.bio_track_item_type_;
			}
		}
		public int bio_track_item_id
		{
			get
			{
				return this.bio_track_item_id_;
			}
		}
		public int bio_track_time
		{
			get
			{
				return this.bio_track_time_;
			}
		}
		public int lock_red_material_type
		{
			get
			{
				return this.lock_red_material_type_;
			}
		}
		public int lock_red_material_id
		{
			get
			{
				return this.lock_red_material_id_;
			}
		}
		/// <summary>
		/// Layout: int id, two strings, one int, eight floats, twelve ints, then the sentinel.
		/// Mixing up a float and an int read would misread every later field.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.name_ = bs.ReadString();
			this.desc_ = bs.ReadString();
			this.instance_id_ = bs.ReadInt32();
			// Each x is read before its y; swapping a pair changes which axis gets each value
			// without any error.
			this.pattern_ratio_x_ = bs.ReadFloat();
			this.pattern_ratio_y_ = bs.ReadFloat();
			this.red_1_ratio_x_ = bs.ReadFloat();
			this.red_1_ratio_y_ = bs.ReadFloat();
			this.red_2_ratio_x_ = bs.ReadFloat();
			this.red_2_ratio_y_ = bs.ReadFloat();
			this.position_middle_x_ = bs.ReadFloat();
			this.position_middle_y_ = bs.ReadFloat();
			this.distance_para_ = bs.ReadInt32();
			this.reduce_food_ = bs.ReadInt32();
			this.reduce_vigor_ = bs.ReadInt32();
			this.pattern_incomplete_res_id_ = bs.ReadInt32();
			this.pattern_complete_res_id_ = bs.ReadInt32();
			this.lock_red_not_res_id_ = bs.ReadInt32();
			this.lock_red_is_res_id_ = bs.ReadInt32();
			this.bio_track_item_type_ = bs.ReadInt32();
			this.bio_track_item_id_ = bs.ReadInt32();
			this.bio_track_time_ = bs.ReadInt32();
			this.lock_red_material_type_ = bs.ReadInt32();
			this.lock_red_material_id_ = bs.ReadInt32();
			// Only 21930 registers the record; any other value returns false and ms_table is
			// untouched.
			int num = bs.ReadInt32();
			if (num == 21930)
			{
				riddle_pattern_def.Add(this);
				return true;
			}
			return false;
		}
		/// <summary>
		/// ContainsKey guards Dictionary.Add, which would throw on a repeated key; a duplicate is
		/// logged and refused.
		/// </summary>
		public static bool Add(riddle_pattern_def rec)
		{
			if (riddle_pattern_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"riddle_pattern_def"
				});
				return false;
			}
			riddle_pattern_def.ms_table.Add(rec.id, rec);
			return true;
		}
		/// <summary>
		/// Returns null after logging when the id is absent, so callers must check the result.
		/// </summary>
		public static riddle_pattern_def Get(int id)
		{
			riddle_pattern_def result;
			if (riddle_pattern_def.ms_table.TryGetValue(id, out result))
			{
				return result;
			}
			Log.Error("no id:{0} in {1}.csv", new object[]
			{
				id,
				"riddle_pattern_def"
			});
			return null;
		}
		/// <summary>
		/// Returns a blank record that holds data only after ReadFromStream fills it.
		/// </summary>
		public static CSVRecord create()
		{
			return new riddle_pattern_def();
		}
		/// <summary>
		/// One static table shared by all instances and grown only through Add.
		/// </summary>
		public static Dictionary<int, riddle_pattern_def> ms_table = new Dictionary<int, riddle_pattern_def>();
	}
}
