/*
 * Holds one row of the device_def table: names, display settings, wear values, repair and upgrade
 * costs, attribute changes and several positions, exposed through read-only properties. create
 * makes an empty row, and ReadFromStream fills it field by field from a BinaryStream. The row
 * joins the static table only when the trailing Int32 equals 0x55AA. Get looks rows up by id,
 * logging and returning null on a miss. The table is static and shared by all instances.
 */
using System.Collections.Generic;
using libx;

namespace CSV
{
	public class device_def : CSVRecord
	{
		
		private string device_name_;
		private string device_desc_;
		private int res_id_;
		private int device_type_;
		/// <summary>
		/// device_para_ is the only float field here and must be read with ReadFloat. A ReadInt32
		/// call would still compile, because int converts implicitly to float.
		/// </summary>
		private float device_para_;
		private int disp_type_;
		private int disp_type_para1_;
		private int disp_type_para2_;
		private int disp_type_para3_;
		private int disp_type_para4_;
		private int disp_type_para5_;
		private int is_destroy_;
		private int base_abrasion_;
		private int reduce_abrasion_;
		/// <summary>
		/// Repair costs are three arrays, type, id and num, whose lengths are not checked against
		/// each other.
		/// </summary>
		private int[] repair_material_type_;
		private int[] repair_material_id_;
		private int[] repair_material_num_;
		private int repair_time_;
		/// <summary>
		/// change_attribute_id_ and change_attribute_value_ are read as separate arrays with no
		/// length check between them.
		/// </summary>
		private int[] change_attribute_id_;
		private int[] change_attribute_value_;
		/// <summary>
		/// upgrade_device_id_ is a plain int, and nothing in this class resolves it through Get. A
		/// missing target id only shows up when a caller looks it up.
		/// </summary>
		private int upgrade_device_id_;
		/// <summary>
		/// Upgrade costs use the same type, id and num array layout as the repair costs.
		/// </summary>
		private int[] upgrade_material_type_;
		private int[] upgrade_material_id_;
		private int[] upgrade_material_num_;
		private int upgrade_time_;
		private int upgrade_vigor_;
		private int upgrade_food_;
		private int device_position_x_;
		private int device_position_y_;
		private int device_position_cover_x_;
		private int device_position_cover_y_;
		private int hp_bar_y_;
		private int animal_attack_position_x_;
		private int animal_attack_position_y_;

		public static Dictionary<int, device_def> ms_table = new Dictionary<int, device_def>();

		public device_def()
		{
		}

		public string device_name
		{
			get { return device_name_; }
		}

		public string device_desc
		{
			get { return device_desc_; }
		}

		public int res_id
		{
			get { return res_id_; }
		}

		public int device_type
		{
			get { return device_type_; }
		}

		public float device_para
		{
			get { return device_para_; }
		}

		public int disp_type
		{
			get { return disp_type_; }
		}

		public int disp_type_para1
		{
			get { return disp_type_para1_; }
		}

		public int disp_type_para2
		{
			get { return disp_type_para2_; }
		}

		public int disp_type_para3
		{
			get { return disp_type_para3_; }
		}

		public int disp_type_para4
		{
			get { return disp_type_para4_; }
		}

		public int disp_type_para5
		{
			get { return disp_type_para5_; }
		}

		public int is_destroy
		{
			get { return is_destroy_; }
		}

		public int base_abrasion
		{
			get { return base_abrasion_; }
		}

		public int reduce_abrasion
		{
			get { return reduce_abrasion_; }
		}

		public int[] repair_material_type
		{
			get { return repair_material_type_; }
		}

		public int[] repair_material_id
		{
			get { return repair_material_id_; }
		}

		public int[] repair_material_num
		{
			get { return repair_material_num_; }
		}

		public int repair_time
		{
			get { return repair_time_; }
		}

		public int[] change_attribute_id
		{
			get { return change_attribute_id_; }
		}

		public int[] change_attribute_value
		{
			get { return change_attribute_value_; }
		}

		public int upgrade_device_id
		{
			get { return upgrade_device_id_; }
		}

		public int[] upgrade_material_type
		{
			get { return upgrade_material_type_; }
		}

		public int[] upgrade_material_id
		{
			get { return upgrade_material_id_; }
		}

		public int[] upgrade_material_num
		{
			get { return upgrade_material_num_; }
		}

		public int upgrade_time
		{
			get { return upgrade_time_; }
		}

		public int upgrade_vigor
		{
			get { return upgrade_vigor_; }
		}

		public int upgrade_food
		{
			get { return upgrade_food_; }
		}

		public int device_position_x
		{
			get { return device_position_x_; }
		}

		public int device_position_y
		{
			get { return device_position_y_; }
		}

		public int device_position_cover_x
		{
			get { return device_position_cover_x_; }
		}

		public int device_position_cover_y
		{
			get { return device_position_cover_y_; }
		}

		public int hp_bar_y
		{
			get { return hp_bar_y_; }
		}

		public int animal_attack_position_x
		{
			get { return animal_attack_position_x_; }
		}

		public int animal_attack_position_y
		{
			get { return animal_attack_position_y_; }
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			// Every read takes the next value from the stream, so this order must match the stored
			// data exactly. Adding a column means inserting its read at the matching position,
			// before the trailing check.
			id_ = bs.ReadInt32();
			device_name_ = bs.ReadString();
			device_desc_ = bs.ReadString();
			res_id_ = bs.ReadInt32();
			device_type_ = bs.ReadInt32();
			device_para_ = bs.ReadFloat();
			disp_type_ = bs.ReadInt32();
			disp_type_para1_ = bs.ReadInt32();
			disp_type_para2_ = bs.ReadInt32();
			disp_type_para3_ = bs.ReadInt32();
			disp_type_para4_ = bs.ReadInt32();
			disp_type_para5_ = bs.ReadInt32();
			is_destroy_ = bs.ReadInt32();
			base_abrasion_ = bs.ReadInt32();
			reduce_abrasion_ = bs.ReadInt32();
			repair_material_type_ = bs.ReadInt32Array();
			repair_material_id_ = bs.ReadInt32Array();
			repair_material_num_ = bs.ReadInt32Array();
			repair_time_ = bs.ReadInt32();
			change_attribute_id_ = bs.ReadInt32Array();
			change_attribute_value_ = bs.ReadInt32Array();
			upgrade_device_id_ = bs.ReadInt32();
			upgrade_material_type_ = bs.ReadInt32Array();
			upgrade_material_id_ = bs.ReadInt32Array();
			upgrade_material_num_ = bs.ReadInt32Array();
			upgrade_time_ = bs.ReadInt32();
			upgrade_vigor_ = bs.ReadInt32();
			upgrade_food_ = bs.ReadInt32();
			device_position_x_ = bs.ReadInt32();
			device_position_y_ = bs.ReadInt32();
			device_position_cover_x_ = bs.ReadInt32();
			device_position_cover_y_ = bs.ReadInt32();
			hp_bar_y_ = bs.ReadInt32();
			animal_attack_position_x_ = bs.ReadInt32();
			animal_attack_position_y_ = bs.ReadInt32();

			// Only 0x55AA here registers the row. Any other value returns false and leaves the row
			// out of ms_table.
			int e = bs.ReadInt32();

			if (e == 0x55AA) {
				device_def.Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(device_def rec)
		{
			// For example, a second row with id 3 logs "same id:3 has existed in device_def.csv"
			// and returns false, while ReadFromStream still returns true for that row.
			if (ms_table.ContainsKey(rec.id)) {
				CSV.Log.Error("same id:{0} has existed in {1}.csv", rec.id, "device_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		
		public static device_def Get(int id)
		{
			device_def rec;
			// A miss, such as Get(0) when no row has id 0, logs "no id:0 in device_def.csv" and
			// returns null.
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			}
			CSV.Log.Error("no id:{0} in {1}.csv", id, "device_def");
			return null;
		}

		public static CSVRecord create() {
			// The returned row keeps default field values until ReadFromStream fills it.
			return new device_def ();
		}
	}
} // namespace CSV
