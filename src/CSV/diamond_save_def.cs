/*
 * Reads the diamond_save_def table row by row from a BinaryStream and keeps accepted rows in a
 * static id-keyed dictionary. ReadFromStream mixes string, Int32 and float reads in a fixed order.
 * It accepts the row only if the next Int32 equals 21930, and then Add stores it unless its id is
 * already present. Get is the lookup side, logging and returning null for unknown ids.
 */
using System.Collections.Generic;

namespace CSV {
	public class diamond_save_def : CSVRecord {
		private string title_;
		private int diamond_save_limit_;
		private int diamond_save_everytime_;
		/// <summary>
		/// Scalar float and float-array fields are read with ReadFloat and ReadFloatArray; reading
		/// one of them as Int32 instead would misplace every later read.
		/// </summary>
		private float diamond_get_;
		/// <summary>
		/// The crit scale, min and max arrays are read separately, so nothing forces them to share
		/// a length.
		/// </summary>
		private float[] diamond_get_crit_scale_;
		private int[] diamond_get_crit_min_rand_;
		private int[] diamond_get_crit_max_rand_;
		private int diamond_save_limit_pay_;
		private string[] tips_is_receive_;
		private string[] tips_not_receive_;
		private string tips_price_;
		private string tips_upgrade_;
		private string[] tips_second_page_;
		private string tips_save_diamond_;
		private string tips_no_diamond_;
		
		public diamond_save_def() {}
		public string title { get{ return title_; } }
		public int diamond_save_limit { get{ return diamond_save_limit_; } }
		public int diamond_save_everytime { get{ return diamond_save_everytime_; } }
		public float diamond_get { get{ return diamond_get_; } }
		public float[] diamond_get_crit_scale { get{ return diamond_get_crit_scale_; } }
		public int[] diamond_get_crit_min_rand { get{ return diamond_get_crit_min_rand_; } }
		public int[] diamond_get_crit_max_rand { get{ return diamond_get_crit_max_rand_; } }
		public int diamond_save_limit_pay { get{ return diamond_save_limit_pay_; } }
		public string[] tips_is_receive { get{ return tips_is_receive_; } }
		public string[] tips_not_receive { get{ return tips_not_receive_; } }
		public string tips_price { get{ return tips_price_; } }
		public string tips_upgrade { get{ return tips_upgrade_; } }
		public string[] tips_second_page { get{ return tips_second_page_; } }
		public string tips_save_diamond { get{ return tips_save_diamond_; } }
		public string tips_no_diamond { get{ return tips_no_diamond_; } }
		
		public override bool ReadFromStream (BinaryStream bs) {
			id_ = bs.ReadInt32 ();
			title_ = bs.ReadString ();
			diamond_save_limit_ = bs.ReadInt32 ();
			diamond_save_everytime_ = bs.ReadInt32 ();
			diamond_get_ = bs.ReadFloat ();
			diamond_get_crit_scale_ = bs.ReadFloatArray ();
			diamond_get_crit_min_rand_ = bs.ReadInt32Array ();
			diamond_get_crit_max_rand_ = bs.ReadInt32Array ();
			diamond_save_limit_pay_ = bs.ReadInt32 ();
			tips_is_receive_ = bs.ReadStringArray ();
			tips_not_receive_ = bs.ReadStringArray ();
			tips_price_ = bs.ReadString ();
			tips_upgrade_ = bs.ReadString ();
			tips_second_page_ = bs.ReadStringArray ();
			tips_save_diamond_ = bs.ReadString ();
			tips_no_diamond_ = bs.ReadString ();
			// Only this value decides the return; Add may still refuse a duplicate id without
			// changing the result.
			int tail = bs.ReadInt32();
			if (tail == 21930) {
				Add (this);
				return true;
			} else {
				return false;
			}
		}
		
		/// <summary>
		/// Filled only through Add; a second row with the same id is logged and dropped, leaving
		/// the first in place.
		/// </summary>
		public static Dictionary<int, diamond_save_def> ms_table = new Dictionary<int, diamond_save_def> ();
		public static bool Add(diamond_save_def rec){
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error ("same id:{0} has existed in {1}.csv", rec.id, "diamond_save_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		/// <summary>
		/// Returns the stored instance itself, so every caller asking for an id shares the same
		/// object.
		/// </summary>
		public static diamond_save_def Get(int id){
			diamond_save_def rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			} else {
				Log.Error ("no id:{0} in {1}.csv", id, "diamond_save_def");
				return null;
			}
		}
		/// <summary>
		/// Returns a blank record that holds default field values until ReadFromStream runs.
		/// </summary>
		public static CSVRecord create() {
			return new diamond_save_def ();
		}
		
		
	} // diamond_save_def
} // CSV
