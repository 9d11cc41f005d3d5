/*
 * Keeps one row of the device_make table per instance, filled from a BinaryStream, and collects
 * accepted rows in a static table keyed by id. ReadFromStream reads the id and every field in a
 * fixed order. It then reads one more Int32 and registers the row through Add only when that value
 * is 21930. Get serves later lookups from the same table, and create hands out empty instances
 * typed as CSVRecord. The read order must match the stream's layout, because each read starts
 * where the previous one ended.
 */
using System.Collections.Generic;

namespace CSV {
	public class device_make : CSVRecord {
		private int make_device_;
		private int make_show_type_;
		private int disp_type_;
		private int disp_id_;
		/// <summary>
		/// Array lengths come from the stream, and nothing here checks that the target_* arrays, or
		/// the request_material_* arrays below, have matching lengths.
		/// </summary>
		private int[] target_type_;
		private int[] target_id_;
		private int[] target_num_;
		private int[] target_rand_;
		private int[] target_rand_pay5_;
		private int[] target_equip_disp_id_;
		private string target_desc1_;
		private string[] target_desc2_;
		private string[] target_desc3_;
		private string[] target_rand_pay5_desc_;
		private int[] request_material_type_;
		private int[] request_material_id_;
		private int[] request_material_num_;
		private int request_time_;
		private int request_vigor_;
		private int request_food_;
		private int is_make_pay7_;
		private string lock_tips_;
		private int device_make_security_times_;
		private int device_make_security_id_;
		
		public device_make() {}
		public int make_device { get{ return make_device_; } }
		public int make_show_type { get{ return make_show_type_; } }
		public int disp_type { get{ return disp_type_; } }
		public int disp_id { get{ return disp_id_; } }
		/// <summary>
		/// Array getters hand back the stored array itself, so writing to an element changes the
		/// row kept in ms_table.
		/// </summary>
		public int[] target_type { get{ return target_type_; } }
		public int[] target_id { get{ return target_id_; } }
		public int[] target_num { get{ return target_num_; } }
		public int[] target_rand { get{ return target_rand_; } }
		public int[] target_rand_pay5 { get{ return target_rand_pay5_; } }
		public int[] target_equip_disp_id { get{ return target_equip_disp_id_; } }
		public string target_desc1 { get{ return target_desc1_; } }
		public string[] target_desc2 { get{ return target_desc2_; } }
		public string[] target_desc3 { get{ return target_desc3_; } }
		public string[] target_rand_pay5_desc { get{ return target_rand_pay5_desc_; } }
		public int[] request_material_type { get{ return request_material_type_; } }
		public int[] request_material_id { get{ return request_material_id_; } }
		public int[] request_material_num { get{ return request_material_num_; } }
		public int request_time { get{ return request_time_; } }
		public int request_vigor { get{ return request_vigor_; } }
		public int request_food { get{ return request_food_; } }
		public int is_make_pay7 { get{ return is_make_pay7_; } }
		public string lock_tips { get{ return lock_tips_; } }
		public int device_make_security_times { get{ return device_make_security_times_; } }
		public int device_make_security_id { get{ return device_make_security_id_; } }
		
		public override bool ReadFromStream (BinaryStream bs) {
			id_ = bs.ReadInt32 ();
			make_device_ = bs.ReadInt32 ();
			make_show_type_ = bs.ReadInt32 ();
			disp_type_ = bs.ReadInt32 ();
			disp_id_ = bs.ReadInt32 ();
			target_type_ = bs.ReadInt32Array ();
			target_id_ = bs.ReadInt32Array ();
			target_num_ = bs.ReadInt32Array ();
			target_rand_ = bs.ReadInt32Array ();
			target_rand_pay5_ = bs.ReadInt32Array ();
			target_equip_disp_id_ = bs.ReadInt32Array ();
			target_desc1_ = bs.ReadString ();
			target_desc2_ = bs.ReadStringArray ();
			target_desc3_ = bs.ReadStringArray ();
			target_rand_pay5_desc_ = bs.ReadStringArray ();
			request_material_type_ = bs.ReadInt32Array ();
			request_material_id_ = bs.ReadInt32Array ();
			request_material_num_ = bs.ReadInt32Array ();
			request_time_ = bs.ReadInt32 ();
			request_vigor_ = bs.ReadInt32 ();
			request_food_ = bs.ReadInt32 ();
			is_make_pay7_ = bs.ReadInt32 ();
			lock_tips_ = bs.ReadString ();
			device_make_security_times_ = bs.ReadInt32 ();
			device_make_security_id_ = bs.ReadInt32 ();
			// If a field above were added, dropped or read with the wrong type, this read would
			// land elsewhere in the stream and the check would most likely fail.
			int tail = bs.ReadInt32();
			if (tail == 21930) {
				// The result of Add is not consulted: a duplicate id is logged and not stored, and
				// the method still returns true.
				Add (this);
				return true;
			} else {
				// On this path the fields already hold the values just read, but the row is never
				// added to ms_table.
				return false;
			}
		}
		
		/// <summary>
		/// Static and public, so every instance shares it and any caller can reach it; the first
		/// row read for an id is the one kept.
		/// </summary>
		public static Dictionary<int, device_make> ms_table = new Dictionary<int, device_make> ();
		public static bool Add(device_make rec){
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error ("same id:{0} has existed in {1}.csv", rec.id, "device_make");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		/// <summary>
		/// On a missing id this logs an error and returns null, so each caller needs a null check.
		/// </summary>
		public static device_make Get(int id){
			device_make rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			} else {
				Log.Error ("no id:{0} in {1}.csv", id, "device_make");
				return null;
			}
		}
		public static CSVRecord create() {
			return new device_make ();
		}
		
		
	} // device_make
} // CSV
