/*
 * Reads one raffle row from a binary stream and, if the trailing sentinel integer matches, adds it
 * to the static ms_table keyed by id. Duplicate ids are logged and dropped by Add, and Get logs
 * and returns null for an id not loaded.
 */
using System.Collections.Generic;
namespace CSV
{
	public class raffle_def : CSVRecord
	{
		private string desc_;
		private int res_id_;
		/// <summary>
		/// drop_rand_pos and the four item arrays are kept exactly as read; no length check ties
		/// them together.
		/// </summary>
		private int[] drop_rand_pos_;
		private int[] item_types_;
		private int[] item_ids_;
		private int[] item_nums_;
		private int[] item_colors_;
		private int diamonds_;
		private int retry_times_;
		public string desc
		{
			get
			{
				return this.desc_;
			}
		}
		public int res_id
		{
			get
			{
				return this.res_id_;
			}
		}
		public int[] drop_rand_pos
		{
			get
			{
				return this.drop_rand_pos_;
			}
		}
		public int[] item_types
		{
			get
			{
				return this.item_types_;
			}
		}
		public int[] item_ids
		{
			get
			{
				return this.item_ids_;
			}
		}
		public int[] item_nums
		{
			get
			{
				return this.item_nums_;
			}
		}
		public int[] item_colors
		{
			get
			{
				return this.item_colors_;
			}
		}
		public int diamonds
		{
			get
			{
				return this.diamonds_;
			}
		}
		public int retry_times
		{
			get
			{
				return this.retry_times_;
			}
		}
		/// <summary>
		/// Layout: int id, a string, an int, five int arrays, two ints, then the sentinel. Any
		/// change in this order misaligns every later read.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.desc_ = bs.ReadString();
			this.res_id_ = bs.ReadInt32();
			this.drop_rand_pos_ = bs.ReadInt32Array();
			this.item_types_ = bs.ReadInt32Array();
			this.item_ids_ = bs.ReadInt32Array();
			this.item_nums_ = bs.ReadInt32Array();
			this.item_colors_ = bs.ReadInt32Array();
			this.diamonds_ = bs.ReadInt32();
			this.retry_times_ = bs.ReadInt32();
			// Only 21930 registers the record; any other value makes the method return false and
			// skips Add.
			int num = bs.ReadInt32();
			if (num == 21930)
			{
				raffle_def.Add(this);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Refuses a second record with an existing id, logs it, and returns false, so the first
		/// loaded row wins.
		/// </summary>
		public static bool Add(raffle_def rec)
		{
			if (raffle_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"raffle_def"
				});
				return false;
			}
			raffle_def.ms_table.Add(rec.id, rec);
			return true;
		}
		/// <summary>
		/// Returns null and logs an error when the id is absent.
		/// </summary>
		public static raffle_def Get(int id)
		{
			raffle_def result;
			if (raffle_def.ms_table.TryGetValue(id, out result))
			{
				return result;
			}
			Log.Error("no id:{0} in {1}.csv", new object[]
			{
				id,
				"raffle_def"
			});
			return null;
		}
		public static CSVRecord create()
		{
			return new raffle_def();
		}
		public static Dictionary<int, raffle_def> ms_table = new Dictionary<int, raffle_def>();
	}
}
