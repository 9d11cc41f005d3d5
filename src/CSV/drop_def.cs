/*
 * Loads rows of the drop_def table from a BinaryStream, where each row is a set of arrays followed
 * by one description string. ReadFromStream reads six Int32 arrays and fourteen float arrays in a
 * fixed order. It accepts the row only when the next Int32 equals 21930, and then passes it to
 * Add. Accepted rows live in the static ms_table, from which Get returns them by id.
 */
using System.Collections.Generic;

namespace CSV {
	public class drop_def : CSVRecord {
		/// <summary>
		/// Each array gets its own length from the stream; nothing in this class requires
		/// item_type, item_id and the min/max arrays to line up index by index.
		/// </summary>
		private int[] item_type_;
		private int[] item_id_;
		private int[] min_item_num_;
		private int[] max_item_num_;
		private int[] min_rand_pos_;
		private int[] max_rand_pos_;
		/// <summary>
		/// The fourteen float arrays form one run between the Int32 arrays and desc, and their read
		/// order must stay exactly as the stream lays them out.
		/// </summary>
		private float[] num_para_;
		private float[] rand_para_;
		private float[] para_spring_;
		private float[] para_summer_;
		private float[] para_autumn_;
		private float[] para_winter_;
		private float[] para_sunshine_;
		private float[] para_rain_;
		private float[] para_cloud_;
		private float[] para_fog_;
		private float[] para_snow_;
		private float[] para_rainstorm_;
		private float[] para_day_;
		private float[] para_night_;
		private string desc_;
		
		public drop_def() {}
		public int[] item_type { get{ return item_type_; } }
		public int[] item_id { get{ return item_id_; } }
		public int[] min_item_num { get{ return min_item_num_; } }
		public int[] max_item_num { get{ return max_item_num_; } }
		public int[] min_rand_pos { get{ return min_rand_pos_; } }
		public int[] max_rand_pos { get{ return max_rand_pos_; } }
		public float[] num_para { get{ return num_para_; } }
		public float[] rand_para { get{ return rand_para_; } }
		public float[] para_spring { get{ return para_spring_; } }
		public float[] para_summer { get{ return para_summer_; } }
		public float[] para_autumn { get{ return para_autumn_; } }
		public float[] para_winter { get{ return para_winter_; } }
		public float[] para_sunshine { get{ return para_sunshine_; } }
		public float[] para_rain { get{ return para_rain_; } }
		public float[] para_cloud { get{ return para_cloud_; } }
		public float[] para_fog { get{ return para_fog_; } }
		public float[] para_snow { get{ return para_snow_; } }
		public float[] para_rainstorm { get{ return para_rainstorm_; } }
		public float[] para_day { get{ return para_day_; } }
		public float[] para_night { get{ return para_night_; } }
		public string desc { get{ return desc_; } }
		
		public override bool ReadFromStream (BinaryStream bs) {
			id_ = bs.ReadInt32 ();
			item_type_ = bs.ReadInt32Array ();
			item_id_ = bs.ReadInt32Array ();
			min_item_num_ = bs.ReadInt32Array ();
			max_item_num_ = bs.ReadInt32Array ();
			min_rand_pos_ = bs.ReadInt32Array ();
			max_rand_pos_ = bs.ReadInt32Array ();
			num_para_ = bs.ReadFloatArray ();
			rand_para_ = bs.ReadFloatArray ();
			para_spring_ = bs.ReadFloatArray ();
			para_summer_ = bs.ReadFloatArray ();
			para_autumn_ = bs.ReadFloatArray ();
			para_winter_ = bs.ReadFloatArray ();
			para_sunshine_ = bs.ReadFloatArray ();
			para_rain_ = bs.ReadFloatArray ();
			para_cloud_ = bs.ReadFloatArray ();
			para_fog_ = bs.ReadFloatArray ();
			para_snow_ = bs.ReadFloatArray ();
			para_rainstorm_ = bs.ReadFloatArray ();
			para_day_ = bs.ReadFloatArray ();
			para_night_ = bs.ReadFloatArray ();
			desc_ = bs.ReadString ();
			// desc is the last field; the Int32 right after it must be 21930 for the row to count.
			int tail = bs.ReadInt32();
			if (tail == 21930) {
				Add (this);
				return true;
			} else {
				return false;
			}
		}
		
		/// <summary>
		/// Keyed by record id; Add keeps the first row for an id and logs any later one.
		/// </summary>
		public static Dictionary<int, drop_def> ms_table = new Dictionary<int, drop_def> ();
		public static bool Add(drop_def rec){
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error ("same id:{0} has existed in {1}.csv", rec.id, "drop_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		/// <summary>
		/// Unknown ids are logged and give null rather than throwing.
		/// </summary>
		public static drop_def Get(int id){
			drop_def rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			} else {
				Log.Error ("no id:{0} in {1}.csv", id, "drop_def");
				return null;
			}
		}
		/// <summary>
		/// Returns a new empty record whose arrays stay null until read.
		/// </summary>
		public static CSVRecord create() {
			return new drop_def ();
		}
		
		
	} // drop_def
} // CSV
