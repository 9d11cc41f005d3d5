/*
 * Reads one record content row from a binary stream and registers it by id in the static ms_table
 * when the trailing sentinel integer matches. The row carries display settings, a group of display
 * condition arrays and a record_unit_id field. Add keeps the first record per id, and Get returns
 * null after logging for an unknown id.
 */
using System.Collections.Generic;
namespace CSV
{
	public class record_content_def : CSVRecord
	{
		private string record_name_;
		private string record_desc_;
		private int res_id_;
		private int instance_id_;
		private int instance_position_x_;
		private int instance_position_y_;
		private int disp_type_;
		private int disp_condition_type_;
		/// <summary>
		/// disp_condition and the five parameter arrays are stored as separate arrays. Nothing here
		/// checks that they have equal lengths, so any pairing by index is up to callers.
		/// </summary>
		private int[] disp_condition_;
		private int[] disp_condition_para1_;
		private int[] disp_condition_para2_;
		private int[] disp_condition_para3_;
		private int[] disp_condition_para4_;
		private int[] disp_condition_para5_;
		private int record_unit_id_;
		private string record_tips1_;
		private string record_tips2_;
		public string record_name
		{
			get
			{
				return this.record_name_;
			}
		}
		public string record_desc
		{
			get
			{
				return this.record_desc_;
			}
		}
		public int res_id
		{
			get
			{
				return this.res_id_;
			}
		}
		public int instance_id
		{
			get
			{
				return this.instance_id_;
			}
		}
		public int instance_position_x
		{
			get
			{
				return this.instance_position_x_;
			}
		}
		public int instance_position_y
		{
			get
			{
				return this.instance_position_y_;
			}
		}
		public int disp_type
		{
			get
			{
				return this.disp_type_;
			}
		}
		public int disp_condition_type
		{
			get
			{
				return this.disp_condition_type_;
			}
		}
		/// <summary>
		/// Returns the stored array reference, so writes through it alter the table entry for every
		/// caller.
		/// </summary>
		public int[] disp_condition
		{
			get
			{
				return this.disp_condition_;
			}
		}
		public int[] disp_condition_para1
		{
			get
			{
				return this.disp_condition_para1_;
			}
		}
		public int[] disp_condition_para2
		{
			get
			{
				return this.disp_condition_para2_;
			}
		}
		public int[] disp_condition_para3
		{
			get
			{
				return this.disp_condition_para3_;
			}
		}
		public int[] disp_condition_para4
		{
			get
			{
				return this.disp_condition_para4_;
			}
		}
		public int[] disp_condition_para5
		{
			get
			{
				return this.disp_condition_para5_;
			}
		}
		public int record_unit_id
		{
			get
			{
				return this.record_unit_id_;
			}
		}
		public string record_tips1
		{
			get
			{
				return this.record_tips1_;
			}
		}
		public string record_tips2
		{
			get
			{
				return this.record_tips2_;
			}
		}
		/// <summary>
		/// Layout: int id, two strings, six ints, six int arrays, an int, two strings, then the
		/// sentinel. Shifting any read misaligns all later fields and the sentinel.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.record_name_ = bs.ReadString();
			this.record_desc_ = bs.ReadString();
			this.res_id_ = bs.ReadInt32();
			this.instance_id_ = bs.ReadInt32();
			this.instance_position_x_ = bs.ReadInt32();
			this.instance_position_y_ = bs.ReadInt32();
			this.disp_type_ = bs.ReadInt32();
			// disp_condition_type is a single int read just before the condition arrays; the two
			// must stay in this order.
			this.disp_condition_type_ = bs.ReadInt32();
			this.disp_condition_ = bs.ReadInt32Array();
			this.disp_condition_para1_ = bs.ReadInt32Array();
			this.disp_condition_para2_ = bs.ReadInt32Array();
			this.disp_condition_para3_ = bs.ReadInt32Array();
			this.disp_condition_para4_ = bs.ReadInt32Array();
			this.disp_condition_para5_ = bs.ReadInt32Array();
			this.record_unit_id_ = bs.ReadInt32();
			this.record_tips1_ = bs.ReadString();
			this.record_tips2_ = bs.ReadString();
			// Only 21930 adds the row; any other value returns false and the instance is not
			// stored.
			int num = bs.ReadInt32();
			if (num == 21930)
			{
				record_content_def.Add(this);
				return true;
			}
			return false;
		}
		/// <summary>
		/// A repeated id is logged as already existing and refused with false; the earlier record
		/// stays.
		/// </summary>
		public static bool Add(record_content_def rec)
		{
			if (record_content_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"record_content_def"
				});
				return false;
			}
			record_content_def.ms_table.Add(rec.id, rec);
			return true;
		}
		/// <summary>
		/// Returns null after logging when no record has this id.
		/// </summary>
		public static record_content_def Get(int id)
		{
			record_content_def result;
			if (record_content_def.ms_table.TryGetValue(id, out result))
			{
				return result;
			}
			Log.Error("no id:{0} in {1}.csv", new object[]
			{
				id,
				"record_content_def"
			});
			return null;
		}
		public static CSVRecord create()
		{
			return new record_content_def();
		}
		/// <summary>
		/// Static, so all instances share one table, filled only through Add.
		/// </summary>
		public static Dictionary<int, record_content_def> ms_table = new Dictionary<int, record_content_def>();
	}
}
