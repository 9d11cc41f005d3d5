/*
 * Reads smelter_disassemble_def rows, an id followed by fuel_cost and energy_raise, and keeps
 * those passing the 0x55AA trailing check in the static ms_table keyed by id. Get is the lookup,
 * and create supplies empty records for ReadFromStream to fill.
 */
using System.Collections.Generic;

namespace CSV
{
	public class smelter_disassemble_def : CSVRecord
	{
		private int fuel_cost_;
		private int energy_raise_;

		public static Dictionary<int, smelter_disassemble_def> ms_table = new Dictionary<int, smelter_disassemble_def>();

		public smelter_disassemble_def()
		{
		}

		public int fuel_cost
		{
			get { return fuel_cost_; }
		}

		public int energy_raise
		{
			get { return energy_raise_; }
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			fuel_cost_ = bs.ReadInt32();
			energy_raise_ = bs.ReadInt32();

			int e = bs.ReadInt32();

			// A mismatch returns false and leaves the record out of ms_table; a duplicate id still
			// returns true here because Add's result is ignored.
			if (e == 0x55AA) {
				smelter_disassemble_def.Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(smelter_disassemble_def rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				CSV.Log.Error("same id:{0} has existed in {1}.csv", rec.id, "smelter_disassemble_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		
		public static smelter_disassemble_def Get(int id)
		{
			smelter_disassemble_def rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			}
			CSV.Log.Error("no id:{0} in {1}.csv", id, "smelter_disassemble_def");
			return null;
		}

		public static CSVRecord create() {
			return new smelter_disassemble_def ();
		}
	}
} // namespace CSV
