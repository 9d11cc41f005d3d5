/*
 * Reads one riddle row from a binary stream and registers it by id in the static ms_table once the
 * trailing sentinel integer matches. Add keeps the first record per id, and Get logs and returns
 * null for unknown ids.
 */
using System.Collections.Generic;
namespace CSV
{
	public class riddle_def : CSVRecord
	{
		private string riddle_name_;
		private string riddle_desc_;
		private int res_id_;
		private int riddle_key_type_;
		private int riddle_key_id_;
		/// <summary>
		/// The min and max are separate floats read in that order; nothing here checks that min
		/// does not exceed max.
		/// </summary>
		private float riddle_key_value_min_;
		private float riddle_key_value_max_;
		private int dispel_mist_time_;
		public string riddle_name
		{
			get
			{
				return this.riddle_name_;
			}
		}
		public string riddle_desc
		{
			get
			{
				return this.riddle_desc_;
			}
		}
		public int res_id
		{
			get
			{
				return this.res_id_;
			}
		}
		public int riddle_key_type
		{
			get
			{
				return this.riddle_key_type_;
			}
		}
		public int riddle_key_id
		{
			get
			{
				return this.riddle_key_id_;
			}
		}
		public float riddle_key_value_min
		{
			get
			{
				return this.riddle_key_value_min_;
			}
		}
		public float riddle_key_value_max
		{
			get
			{
				return this.riddle_key_value_max_;
			}
		}
		public int dispel_mist_time
		{
			get
			{
				return this.dispel_mist_time_;
			}
		}
		/// <summary>
		/// Layout: int id, two strings, three ints, two floats, one int, then the sentinel. A float
		/// read in an int slot or the reverse shifts every later field.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.riddle_name_ = bs.ReadString();
			this.riddle_desc_ = bs.ReadString();
			this.res_id_ = bs.ReadInt32();
			this.riddle_key_type_ = bs.ReadInt32();
			this.riddle_key_id_ = bs.ReadInt32();
			this.riddle_key_value_min_ = bs.ReadFloat();
			this.riddle_key_value_max_ = bs.ReadFloat();
			this.dispel_mist_time_ = bs.ReadInt32();
			// Only 21930 registers the row; any other value returns false.
			int num = bs.ReadInt32();
			if (num == 21930)
			{
				riddle_def.Add(this);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Refuses and logs a second record for an existing id, returning false.
		/// </summary>
		public static bool Add(riddle_def rec)
		{
			if (riddle_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"riddle_def"
				});
				return false;
			}
			riddle_def.ms_table.Add(rec.id, rec);
			return true;
		}
		/// <summary>
		/// Returns null after logging when the id was never loaded.
		/// </summary>
		public static riddle_def Get(int id)
		{
			riddle_def result;
			if (riddle_def.ms_table.TryGetValue(id, out result))
			{
				return result;
			}
			Log.Error("no id:{0} in {1}.csv", new object[]
			{
				id,
				"riddle_def"
			});
			return null;
		}
		public static CSVRecord create()
		{
			return new riddle_def();
		}
		public static Dictionary<int, riddle_def> ms_table = new Dictionary<int, riddle_def>();
	}
}
