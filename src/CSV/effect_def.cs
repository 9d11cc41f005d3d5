/*
 * Reads effect_def rows, each a string and two Int32 values, from a BinaryStream and keeps rows
 * whose trailing Int32 equals 21930 in a static table keyed by id.
 */
using System.Collections.Generic;

namespace CSV {
	public class effect_def : CSVRecord {
		private string tips_;
		private int scaling_x_;
		private int scaling_y_;
		
		public effect_def() {}
		public string tips { get{ return tips_; } }
		public int scaling_x { get{ return scaling_x_; } }
		public int scaling_y { get{ return scaling_y_; } }
		
		public override bool ReadFromStream (BinaryStream bs) {
			id_ = bs.ReadInt32 ();
			tips_ = bs.ReadString ();
			scaling_x_ = bs.ReadInt32 ();
			scaling_y_ = bs.ReadInt32 ();
			// A mismatch returns false and leaves the row out of ms_table.
			int tail = bs.ReadInt32();
			if (tail == 21930) {
				Add (this);
				return true;
			} else {
				return false;
			}
		}
		
		/// <summary>
		/// A duplicate id is logged and skipped, so the first row read for it wins.
		/// </summary>
		public static Dictionary<int, effect_def> ms_table = new Dictionary<int, effect_def> ();
		public static bool Add(effect_def rec){
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error ("same id:{0} has existed in {1}.csv", rec.id, "effect_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		/// <summary>
		/// Logs and returns null when the id was never added.
		/// </summary>
		public static effect_def Get(int id){
			effect_def rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			} else {
				Log.Error ("no id:{0} in {1}.csv", id, "effect_def");
				return null;
			}
		}
		public static CSVRecord create() {
			return new effect_def ();
		}
		
		
	} // effect_def
} // CSV
