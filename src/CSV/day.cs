/*
 * Holds one row of the day table, a name and a description string, read from a BinaryStream. The
 * row is stored in a static dictionary by id once the trailing Int32 equals 0x55AA, and Get logs
 * and returns null for an unknown id.
 */
using System.Collections.Generic;
using libx;

namespace CSV
{
	public class day : CSVRecord
	{
		
		private string day_name_;
		private string day_desc_;

		public static Dictionary<int, day> ms_table = new Dictionary<int, day>();

		public day()
		{
		}

		public string day_name
		{
			get { return day_name_; }
		}

		public string day_desc
		{
			get { return day_desc_; }
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			day_name_ = bs.ReadString();
			day_desc_ = bs.ReadString();

			int e = bs.ReadInt32();

			if (e == 0x55AA) {
				day.Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(day rec)
		{
			// A repeated id is logged and rejected, so the first row loaded with that id wins.
			if (ms_table.ContainsKey(rec.id)) {
				CSV.Log.Error("same id:{0} has existed in {1}.csv", rec.id, "day");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		
		public static day Get(int id)
		{
			day rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			}
			CSV.Log.Error("no id:{0} in {1}.csv", id, "day");
			return null;
		}

		public static CSVRecord create() {
			return new day ();
		}
	}
} // namespace CSV
