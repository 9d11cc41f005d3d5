/*
 * Reads smelter_def rows as three ints (id, item_cost and fuel_raise) followed by a trailing int.
 * Only when that int equals 0x55AA is the row stored in ms_table, from which Get returns it by id,
 * or null with a logged error.
 */
using System.Collections.Generic;

namespace CSV
{
	public class smelter_def : CSVRecord
	{
		private int item_cost_;
		private int fuel_raise_;

		public static Dictionary<int, smelter_def> ms_table = new Dictionary<int, smelter_def>();

		public smelter_def()
		{
		}

		public int item_cost
		{
			get { return item_cost_; }
		}

		public int fuel_raise
		{
			get { return fuel_raise_; }
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			item_cost_ = bs.ReadInt32();
			fuel_raise_ = bs.ReadInt32();

			int e = bs.ReadInt32();

			if (e == 0x55AA) {
				smelter_def.Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(smelter_def rec)
		{
			// Duplicate ids are logged and dropped, so the row read first wins.
			if (ms_table.ContainsKey(rec.id)) {
				CSV.Log.Error("same id:{0} has existed in {1}.csv", rec.id, "smelter_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		
		public static smelter_def Get(int id)
		{
			smelter_def rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			}
			CSV.Log.Error("no id:{0} in {1}.csv", id, "smelter_def");
			return null;
		}

		public static CSVRecord create() {
			return new smelter_def ();
		}
	}
} // namespace CSV
