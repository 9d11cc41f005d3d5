/*
 * Loads system_limit_time_def rows of four ints (id, open_last_time, close_time_min and
 * close_time_max). Rows with the 0x55AA trailing int are kept in ms_table for lookup by id.
 */
using System.Collections.Generic;

namespace CSV
{
	public class system_limit_time_def : CSVRecord
	{
		private int open_last_time_;
		private int close_time_min_;
		private int close_time_max_;

		public static Dictionary<int, system_limit_time_def> ms_table = new Dictionary<int, system_limit_time_def>();

		public system_limit_time_def()
		{
		}

		public int open_last_time
		{
			get { return open_last_time_; }
		}

		public int close_time_min
		{
			get { return close_time_min_; }
		}

		public int close_time_max
		{
			get { return close_time_max_; }
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			open_last_time_ = bs.ReadInt32();
			// close_time_min and close_time_max are stored as read; nothing here checks that min
			// is not above max.
			close_time_min_ = bs.ReadInt32();
			close_time_max_ = bs.ReadInt32();

			int e = bs.ReadInt32();

			if (e == 0x55AA) {
				system_limit_time_def.Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(system_limit_time_def rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				CSV.Log.Error("same id:{0} has existed in {1}.csv", rec.id, "system_limit_time_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		
		/// <summary>
		/// Null, with an error logged, is the result for any id not loaded.
		/// </summary>
		public static system_limit_time_def Get(int id)
		{
			system_limit_time_def rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			}
			CSV.Log.Error("no id:{0} in {1}.csv", id, "system_limit_time_def");
			return null;
		}

		public static CSVRecord create() {
			return new system_limit_time_def ();
		}
	}
} // namespace CSV
