/*
 * Holds one row of the building_def table, a large set of int, float and array values exposed
 * through read-only properties, and collects loaded rows in a static dictionary keyed by id.
 * create makes an empty row, and ReadFromStream fills it from a BinaryStream in the exact field
 * order of the stored data. The row is registered through Add only after a trailing Int32 equal to
 * 0x55AA is read. Get serves later lookups, logging and returning null for an unknown id. The
 * table is static, so all instances share it, and it contains only rows read so far.
 */
using System.Collections.Generic;
using libx;

namespace CSV
{
	public class building_def : CSVRecord
	{
		
		private string building_name_;
		private string building_desc_;
		private string function_desc_;
		private int res_id_;
		private int building_lvl_;
		private int building_type_;
		private int hp_;
		private int vigor_;
		private int food_;
		private int harm_;
		private int fire_;
		private int thunder_;
		private int poison_;
		private int acid_;
		private int harm_defend_;
		private int fire_defend_;
		private int thunder_defend_;
		private int poison_defend_;
		private int acid_defend_;
		/// <summary>
		/// The float fields must be read with ReadFloat. Assigning a ReadInt32 result to a float
		/// field still compiles through implicit int-to-float conversion, so the compiler will not
		/// catch a reader call of the wrong kind here.
		/// </summary>
		private float attack_speed_;
		private int accuracy_;
		private int shield_;
		private int double_hit_rand_;
		private float double_hit_power_;
		private int block_rand_;
		private int strike_back_rand_;
		private float strike_back_power_;
		private int defeat_rand_;
		private int crit_rand_;
		private float crit_power_;
		private int toughness_rand_;
		private int log_level_;
		private int dig_level_;
		private int collect_level_;
		private float move_speed_;
		private int rain_resis_;
		private int temp_resis_;
		private int inner_injury_;
		private int outer_injury_;
		private float home_attack_para_;
		private float home_attack_vision_;
		private int home_attack_type_;
		private int release_effect_id_;
		private int release_effect_disp_type_;
		private int release_effect_frame_;
		private int fly_effect_id_;
		private int fly_effect_frame_;
		private int release_effect_type_;
		private int attacked_effect_id_;
		private int attacked_effect_frame_;
		private int attacked_effect_type_;
		private int operation_scope_x_;
		private int operation_scope_y_;
		private int destroy_to_gold_;
		private int repair_to_gold_;
		private int sell_value_;
		private int home_is_disp_;
		/// <summary>
		/// The strengthen group is one int array followed by three float arrays. Nothing checks
		/// that their lengths agree, so an index valid in strengthen_attribute_id is not proven
		/// valid in the grade value arrays.
		/// </summary>
		private int[] strengthen_attribute_id_;
		private float[] strengthen_attribute_grade_value1_;
		private float[] strengthen_attribute_grade_value2_;
		private float[] strengthen_attribute_grade_value3_;

		/// <summary>
		/// Shared by every building_def instance. This class only adds entries, so loading the same
		/// data twice sends every row into the duplicate branch of Add.
		/// </summary>
		public static Dictionary<int, building_def> ms_table = new Dictionary<int, building_def>();

		public building_def()
		{
		}

		public string building_name
		{
			get { return building_name_; }
		}

		public string building_desc
		{
			get { return building_desc_; }
		}

		public string function_desc
		{
			get { return function_desc_; }
		}

		public int res_id
		{
			get { return res_id_; }
		}

		public int building_lvl
		{
			get { return building_lvl_; }
		}

		public int building_type
		{
			get { return building_type_; }
		}

		public int hp
		{
			get { return hp_; }
		}

		public int vigor
		{
			get { return vigor_; }
		}

		public int food
		{
			get { return food_; }
		}

		public int harm
		{
			get { return harm_; }
		}

		public int fire
		{
			get { return fire_; }
		}

		public int thunder
		{
			get { return thunder_; }
		}

		public int poison
		{
			get { return poison_; }
		}

		public int acid
		{
			get { return acid_; }
		}

		public int harm_defend
		{
			get { return harm_defend_; }
		}

		public int fire_defend
		{
			get { return fire_defend_; }
		}

		public int thunder_defend
		{
			get { return thunder_defend_; }
		}

		public int poison_defend
		{
			get { return poison_defend_; }
		}

		public int acid_defend
		{
			get { return acid_defend_; }
		}

		public float attack_speed
		{
			get { return attack_speed_; }
		}

		public int accuracy
		{
			get { return accuracy_; }
		}

		public int shield
		{
			get { return shield_; }
		}

		public int double_hit_rand
		{
			get { return double_hit_rand_; }
		}

		public float double_hit_power
		{
			get { return double_hit_power_; }
		}

		public int block_rand
		{
			get { return block_rand_; }
		}

		public int strike_back_rand
		{
			get { return strike_back_rand_; }
		}

		public float strike_back_power
		{
			get { return strike_back_power_; }
		}

		public int defeat_rand
		{
			get { return defeat_rand_; }
		}

		public int crit_rand
		{
			get { return crit_rand_; }
		}

		public float crit_power
		{
			get { return crit_power_; }
		}

		public int toughness_rand
		{
			get { return toughness_rand_; }
		}

		public int log_level
		{
			get { return log_level_; }
		}

		public int dig_level
		{
			get { return dig_level_; }
		}

		public int collect_level
		{
			get { return collect_level_; }
		}

		public float move_speed
		{
			get { return move_speed_; }
		}

		public int rain_resis
		{
			get { return rain_resis_; }
		}

		public int temp_resis
		{
			get { return temp_resis_; }
		}

		public int inner_injury
		{
			get { return inner_injury_; }
		}

		public int outer_injury
		{
			get { return outer_injury_; }
		}

		public float home_attack_para
		{
			get { return home_attack_para_; }
		}

		public float home_attack_vision
		{
			get { return home_attack_vision_; }
		}

		public int home_attack_type
		{
			get { return home_attack_type_; }
		}

		public int release_effect_id
		{
			get { return release_effect_id_; }
		}

		public int release_effect_disp_type
		{
			get { return release_effect_disp_type_; }
		}

		public int release_effect_frame
		{
			get { return release_effect_frame_; }
		}

		public int fly_effect_id
		{
			get { return fly_effect_id_; }
		}

		public int fly_effect_frame
		{
			get { return fly_effect_frame_; }
		}

		public int release_effect_type
		{
			get { return release_effect_type_; }
		}

		public int attacked_effect_id
		{
			get { return attacked_effect_id_; }
		}

		public int attacked_effect_frame
		{
			get { return attacked_effect_frame_; }
		}

		public int attacked_effect_type
		{
			get { return attacked_effect_type_; }
		}

		public int operation_scope_x
		{
			get { return operation_scope_x_; }
		}

		public int operation_scope_y
		{
			get { return operation_scope_y_; }
		}

		public int destroy_to_gold
		{
			get { return destroy_to_gold_; }
		}

		public int repair_to_gold
		{
			get { return repair_to_gold_; }
		}

		public int sell_value
		{
			get { return sell_value_; }
		}

		public int home_is_disp
		{
			get { return home_is_disp_; }
		}

		public int[] strengthen_attribute_id
		{
			get { return strengthen_attribute_id_; }
		}

		public float[] strengthen_attribute_grade_value1
		{
			get { return strengthen_attribute_grade_value1_; }
		}

		public float[] strengthen_attribute_grade_value2
		{
			get { return strengthen_attribute_grade_value2_; }
		}

		public float[] strengthen_attribute_grade_value3
		{
			get { return strengthen_attribute_grade_value3_; }
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			// Each read takes the next value from the stream, so this sequence must mirror the
			// stored column order. A new field needs its read inserted at the same position it has
			// in the data, before the trailing check.
			id_ = bs.ReadInt32();
			building_name_ = bs.ReadString();
			building_desc_ = bs.ReadString();
			function_desc_ = bs.ReadString();
			res_id_ = bs.ReadInt32();
			building_lvl_ = bs.ReadInt32();
			building_type_ = bs.ReadInt32();
			hp_ = bs.ReadInt32();
			vigor_ = bs.ReadInt32();
			food_ = bs.ReadInt32();
			harm_ = bs.ReadInt32();
			fire_ = bs.ReadInt32();
			thunder_ = bs.ReadInt32();
			poison_ = bs.ReadInt32();
			acid_ = bs.ReadInt32();
			harm_defend_ = bs.ReadInt32();
			fire_defend_ = bs.ReadInt32();
			thunder_defend_ = bs.ReadInt32();
			poison_defend_ = bs.ReadInt32();
			acid_defend_ = bs.ReadInt32();
			// The reader call follows each field's declared type: attack_speed_ and the other
			// float fields use ReadFloat, and the rest use ReadInt32.
			attack_speed_ = bs.ReadFloat();
			accuracy_ = bs.ReadInt32();
			shield_ = bs.ReadInt32();
			double_hit_rand_ = bs.ReadInt32();
			double_hit_power_ = bs.ReadFloat();
			block_rand_ = bs.ReadInt32();
			strike_back_rand_ = bs.ReadInt32();
			strike_back_power_ = bs.ReadFloat();
			defeat_rand_ = bs.ReadInt32();
			crit_rand_ = bs.ReadInt32();
			crit_power_ = bs.ReadFloat();
			toughness_rand_ = bs.ReadInt32();
			log_level_ = bs.ReadInt32();
			dig_level_ = bs.ReadInt32();
			collect_level_ = bs.ReadInt32();
			move_speed_ = bs.ReadFloat();
			rain_resis_ = bs.ReadInt32();
			temp_resis_ = bs.ReadInt32();
			inner_injury_ = bs.ReadInt32();
			outer_injury_ = bs.ReadInt32();
			home_attack_para_ = bs.ReadFloat();
			home_attack_vision_ = bs.ReadFloat();
			home_attack_type_ = bs.ReadInt32();
			release_effect_id_ = bs.ReadInt32();
			release_effect_disp_type_ = bs.ReadInt32();
			release_effect_frame_ = bs.ReadInt32();
			fly_effect_id_ = bs.ReadInt32();
			fly_effect_frame_ = bs.ReadInt32();
			release_effect_type_ = bs.ReadInt32();
			attacked_effect_id_ = bs.ReadInt32();
			attacked_effect_frame_ = bs.ReadInt32();
			attacked_effect_type_ = bs.ReadInt32();
			operation_scope_x_ = bs.ReadInt32();
			operation_scope_y_ = bs.ReadInt32();
			destroy_to_gold_ = bs.ReadInt32();
			repair_to_gold_ = bs.ReadInt32();
			sell_value_ = bs.ReadInt32();
			home_is_disp_ = bs.ReadInt32();
			// The ids come from ReadInt32Array, and the three grade value arrays from
			// ReadFloatArray.
			strengthen_attribute_id_ = bs.ReadInt32Array();
			strengthen_attribute_grade_value1_ = bs.ReadFloatArray();
			strengthen_attribute_grade_value2_ = bs.ReadFloatArray();
			strengthen_attribute_grade_value3_ = bs.ReadFloatArray();

			// Only when this Int32 equals 0x55AA is the row registered. Otherwise false is
			// returned and the object is left out of ms_table.
			int e = bs.ReadInt32();

			if (e == 0x55AA) {
				// The result of Add is ignored. A duplicate id is logged there, the table keeps
				// the earlier row, and this method still returns true.
				building_def.Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(building_def rec)
		{
			// If a row with id 1001 is already stored, a second one logs "same id:1001 has existed
			// in building_def.csv", returns false and leaves the first row in place.
			if (ms_table.ContainsKey(rec.id)) {
				CSV.Log.Error("same id:{0} has existed in {1}.csv", rec.id, "building_def");
				return false;
			}
			// Dictionary.Add throws on an existing key. The ContainsKey check above turns that
			// case into a logged false instead.
			ms_table.Add(rec.id, rec);
			return true;
		}
		
		public static building_def Get(int id)
		{
			building_def rec;
			// TryGetValue avoids an exception for unknown ids. A miss logs "no id:<id> in
			// building_def.csv" and returns null, so callers must check the result for null.
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			}
			CSV.Log.Error("no id:{0} in {1}.csv", id, "building_def");
			return null;
		}

		/// <summary>
		/// Returns an empty building_def typed as CSVRecord. Its strings and arrays stay null and
		/// its numbers zero until ReadFromStream runs.
		/// </summary>
		public static CSVRecord create() {
			return new building_def ();
		}
	}
} // namespace CSV
