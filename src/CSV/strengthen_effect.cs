/*
 * A record type with no columns beyond id. Each row in the stream is just the id and a trailing
 * int that must be 0x55AA, so ms_table serves as the set of known ids.
 */
using System.Collections.Generic;

namespace CSV
{
	public class strengthen_effect : CSVRecord
	{
		public static Dictionary<int, strengthen_effect> ms_table = new Dictionary<int, strengthen_effect>();

		public strengthen_effect()
		{
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();

			int e = bs.ReadInt32();

			if (e == 0x55AA) {
				strengthen_effect.Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(strengthen_effect rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				CSV.Log.Error("same id:{0} has existed in {1}.csv", rec.id, "strengthen_effect");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		
		/// <summary>
		/// Returns null, after logging, for an id not in ms_table.
		/// </summary>
		public static strengthen_effect Get(int id)
		{
			strengthen_effect rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			}
			CSV.Log.Error("no id:{0} in {1}.csv", id, "strengthen_effect");
			return null;
		}

		public static CSVRecord create() {
			return new strengthen_effect ();
		}
	}
} // namespace CSV
