/*
 * Reads equipment_def rows from a BinaryStream and keeps accepted rows in a static table keyed by
 * id. ReadFromStream walks a long fixed sequence of strings, Int32 values, float values and
 * arrays, with the floats interleaved among the ints. It then reads one more Int32 and accepts the
 * row only if it equals 21930. Accepted rows go through Add, which refuses repeated ids, and Get
 * returns them later or null for an unknown id. Since each read starts where the last ended, the
 * type and place of every read must match the stream exactly.
 */
using System.Collections.Generic;

namespace CSV {
	public class equipment_def : CSVRecord {
		private string equip_name_;
		private string equip_desc_;
		private int equip_res_;
		private int equip_type_;
		private int equip_star_;
		private int equip_quality_;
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
		/// attack_speed_ is the first float in the row and sits between Int32 fields, so it must be
		/// read with ReadFloat at exactly this point.
		/// </summary>
		private float attack_speed_;
		private int accuracy_;
		private int shield_;
		private int double_hit_rand_;
		/// <summary>
		/// The same interleaving repeats for the double_hit, strike_back and crit groups, where an
		/// Int32 _rand field is followed by a float _power field.
		/// </summary>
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
		/// <summary>
		/// The pay6 pair is read as two Int32 arrays, while the pay11 pair reads its ids as Int32
		/// and its values as floats.
		/// </summary>
		private int[] change_attribute_id_pay6_;
		private int[] change_attribute_value_pay6_;
		private int[] change_attribute_id_pay11_;
		/// <summary>
		/// Each id array and its value array get their lengths from the stream separately; nothing
		/// here matches them up.
		/// </summary>
		private float[] change_attribute_value_pay11_;
		private int abrasion_;
		private int increase_abrasion_;
		private int sell_value_;
		private int strengthen_id_;
		
		public equipment_def() {}
		/// <summary>
		/// Array getters return the stored arrays, so writing an element changes the shared row.
		/// </summary>
		public string equip_name { get{ return equip_name_; } }
		public string equip_desc { get{ return equip_desc_; } }
		public int equip_res { get{ return equip_res_; } }
		public int equip_type { get{ return equip_type_; } }
		public int equip_star { get{ return equip_star_; } }
		public int equip_quality { get{ return equip_quality_; } }
		public int hp { get{ return hp_; } }
		public int vigor { get{ return vigor_; } }
		public int food { get{ return food_; } }
		public int harm { get{ return harm_; } }
		public int fire { get{ return fire_; } }
		public int thunder { get{ return thunder_; } }
		public int poison { get{ return poison_; } }
		public int acid { get{ return acid_; } }
		public int harm_defend { get{ return harm_defend_; } }
		public int fire_defend { get{ return fire_defend_; } }
		public int thunder_defend { get{ return thunder_defend_; } }
		public int poison_defend { get{ return poison_defend_; } }
		public int acid_defend { get{ return acid_defend_; } }
		public float attack_speed { get{ return attack_speed_; } }
		public int accuracy { get{ return accuracy_; } }
		public int shield { get{ return shield_; } }
		public int double_hit_rand { get{ return double_hit_rand_; } }
		public float double_hit_power { get{ return double_hit_power_; } }
		public int block_rand { get{ return block_rand_; } }
		public int strike_back_rand { get{ return strike_back_rand_; } }
		public float strike_back_power { get{ return strike_back_power_; } }
		public int defeat_rand { get{ return defeat_rand_; } }
		public int crit_rand { get{ return crit_rand_; } }
		public float crit_power { get{ return crit_power_; } }
		public int toughness_rand { get{ return toughness_rand_; } }
		public int log_level { get{ return log_level_; } }
		public int dig_level { get{ return dig_level_; } }
		public int collect_level { get{ return collect_level_; } }
		public float move_speed { get{ return move_speed_; } }
		public int rain_resis { get{ return rain_resis_; } }
		public int temp_resis { get{ return temp_resis_; } }
		public int inner_injury { get{ return inner_injury_; } }
		public int outer_injury { get{ return outer_injury_; } }
		public float home_attack_para { get{ return home_attack_para_; } }
		public float home_attack_vision { get{ return home_attack_vision_; } }
		public int[] change_attribute_id_pay6 { get{ return change_attribute_id_pay6_; } }
		public int[] change_attribute_value_pay6 { get{ return change_attribute_value_pay6_; } }
		public int[] change_attribute_id_pay11 { get{ return change_attribute_id_pay11_; } }
		public float[] change_attribute_value_pay11 { get{ return change_attribute_value_pay11_; } }
		public int abrasion { get{ return abrasion_; } }
		public int increase_abrasion { get{ return increase_abrasion_; } }
		public int sell_value { get{ return sell_value_; } }
		public int strengthen_id { get{ return strengthen_id_; } }
		
		public override bool ReadFromStream (BinaryStream bs) {
			id_ = bs.ReadInt32 ();
			equip_name_ = bs.ReadString ();
			equip_desc_ = bs.ReadString ();
			equip_res_ = bs.ReadInt32 ();
			equip_type_ = bs.ReadInt32 ();
			equip_star_ = bs.ReadInt32 ();
			equip_quality_ = bs.ReadInt32 ();
			hp_ = bs.ReadInt32 ();
			vigor_ = bs.ReadInt32 ();
			food_ = bs.ReadInt32 ();
			harm_ = bs.ReadInt32 ();
			fire_ = bs.ReadInt32 ();
			thunder_ = bs.ReadInt32 ();
			poison_ = bs.ReadInt32 ();
			acid_ = bs.ReadInt32 ();
			harm_defend_ = bs.ReadInt32 ();
			fire_defend_ = bs.ReadInt32 ();
			thunder_defend_ = bs.ReadInt32 ();
			poison_defend_ = bs.ReadInt32 ();
			acid_defend_ = bs.ReadInt32 ();
			attack_speed_ = bs.ReadFloat ();
			accuracy_ = bs.ReadInt32 ();
			shield_ = bs.ReadInt32 ();
			double_hit_rand_ = bs.ReadInt32 ();
			double_hit_power_ = bs.ReadFloat ();
			block_rand_ = bs.ReadInt32 ();
			strike_back_rand_ = bs.ReadInt32 ();
			strike_back_power_ = bs.ReadFloat ();
			defeat_rand_ = bs.ReadInt32 ();
			crit_rand_ = bs.ReadInt32 ();
			crit_power_ = bs.ReadFloat ();
			toughness_rand_ = bs.ReadInt32 ();
			log_level_ = bs.ReadInt32 ();
			dig_level_ = bs.ReadInt32 ();
			collect_level_ = bs.ReadInt32 ();
			// move_speed_ and the two home_attack fields are further floats in the run, and their
			// reads must keep the float type.
			move_speed_ = bs.ReadFloat ();
			rain_resis_ = bs.ReadInt32 ();
			temp_resis_ = bs.ReadInt32 ();
			inner_injury_ = bs.ReadInt32 ();
			outer_injury_ = bs.ReadInt32 ();
			home_attack_para_ = bs.ReadFloat ();
			home_attack_vision_ = bs.ReadFloat ();
			change_attribute_id_pay6_ = bs.ReadInt32Array ();
			change_attribute_value_pay6_ = bs.ReadInt32Array ();
			change_attribute_id_pay11_ = bs.ReadInt32Array ();
			change_attribute_value_pay11_ = bs.ReadFloatArray ();
			abrasion_ = bs.ReadInt32 ();
			increase_abrasion_ = bs.ReadInt32 ();
			sell_value_ = bs.ReadInt32 ();
			strengthen_id_ = bs.ReadInt32 ();
			// This check is the only test applied to the row as a whole; individual values are
			// stored as read, without range checks.
			int tail = bs.ReadInt32();
			if (tail == 21930) {
				// Add's own result does not change the return value, so a duplicate id still
				// yields true here.
				Add (this);
				return true;
			} else {
				return false;
			}
		}
		
		/// <summary>
		/// Public and static; within this class it is written only through Add.
		/// </summary>
		public static Dictionary<int, equipment_def> ms_table = new Dictionary<int, equipment_def> ();
		public static bool Add(equipment_def rec){
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error ("same id:{0} has existed in {1}.csv", rec.id, "equipment_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		/// <summary>
		/// Logs the missing id and returns null, so callers must null-check.
		/// </summary>
		public static equipment_def Get(int id){
			equipment_def rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			} else {
				Log.Error ("no id:{0} in {1}.csv", id, "equipment_def");
				return null;
			}
		}
		/// <summary>
		/// Returns an empty record whose arrays and strings stay null until ReadFromStream assigns
		/// them.
		/// </summary>
		public static CSVRecord create() {
			return new equipment_def ();
		}
		
		
	} // equipment_def
} // CSV
