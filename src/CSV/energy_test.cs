/*
 * Reads energy_test rows of two Int32 bounds from a BinaryStream, registers each row whose
 * trailing Int32 equals 21930 in a static id-keyed table, and serves lookups through Get.
 */
using System.Collections.Generic;

namespace CSV {
	public class energy_test : CSVRecord {
		/// <summary>
		/// Both values are stored as read; nothing here checks that energy_min_ is not above
		/// energy_max_.
		/// </summary>
		private int energy_min_;
		private int energy_max_;
		
		public energy_test() {}
		public int energy_min { get{ return energy_min_; } }
		public int energy_max { get{ return energy_max_; } }
		
		public override bool ReadFromStream (BinaryStream bs) {
			id_ = bs.ReadInt32 ();
			energy_min_ = bs.ReadInt32 ();
			energy_max_ = bs.ReadInt32 ();
			int tail = bs.ReadInt32();
			if (tail == 21930) {
				Add (this);
				return true;
			} else {
				return false;
			}
		}
		
		public static Dictionary<int, energy_test> ms_table = new Dictionary<int, energy_test> ();
		public static bool Add(energy_test rec){
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error ("same id:{0} has existed in {1}.csv", rec.id, "energy_test");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		/// <summary>
		/// A missing id gives null after an error log.
		/// </summary>
		public static energy_test Get(int id){
			energy_test rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			} else {
				Log.Error ("no id:{0} in {1}.csv", id, "energy_test");
				return null;
			}
		}
		public static CSVRecord create() {
			return new energy_test ();
		}
		
		
	} // energy_test
} // CSV
