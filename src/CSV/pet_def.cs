/*
 * Holds one pet_def row: name and description, attack and defence values for harm and four
 * elements, chances for hit, block, counter and critical effects with their multipliers, gathering
 * levels, rain and temp resistances, effect ids and frames, food rules, sell value, and display
 * and scope values. ReadFromStream reads 61 values from a binary stream, id first, in a fixed
 * order that mixes ints, floats and strings. It then requires the marker 21930 before calling Add.
 * Add stores rows in the static ms_table keyed by id and keeps the first row for each id. Get
 * looks rows up and returns null when the id is absent.
 */
using System.Collections.Generic;
namespace CSV
{
	public class pet_def : CSVRecord
	{
		private string pet_name_;
		private string pet_desc_;
		private int type_;
		private int res_id_;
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
		/// The float fields are attack_speed, double_hit_power, strike_back_power, crit_power,
		/// move_speed, home_attack_para and home_attack_vision. Every other numeric field is an
		/// int, and the reader uses ReadFloat at exactly those seven positions.
		/// </summary>
		private float attack_speed_;
		private int accuracy_;
		private int shield_;
		/// <summary>
		/// Where a *_rand chance has a *_power partner (double hit, strike back, crit), the chance
		/// is an int and the multiplier a float; neither value is range-checked.
		/// </summary>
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
		/// <summary>
		/// The food fields are read as separate ints; nothing in this class combines them or checks
		/// them against one another.
		/// </summary>
		private int food_load_;
		private int food_reduce_day_;
		private int food_reduce_each_;
		private int feed_item_;
		private int sell_value_;
		private int event_hp_bar_y_;
		private int operation_scope_x_;
		private int operation_scope_y_;
		private int size_;
		private int food_reduce_die_;
		private int strengthen_id_;
		public string pet_name { get { return pet_name_; } }
		public string pet_desc { get { return pet_desc_; } }
		public int type { get { return type_; } }
		public int res_id { get { return res_id_; } }
		public int hp { get { return hp_; } }
		public int vigor { get { return vigor_; } }
		public int food { get { return food_; } }
		public int harm { get { return harm_; } }
		public int fire { get { return fire_; } }
		public int thunder { get { return thunder_; } }
		public int poison { get { return poison_; } }
		public int acid { get { return acid_; } }
		public int harm_defend { get { return harm_defend_; } }
		public int fire_defend { get { return fire_defend_; } }
		public int thunder_defend { get { return thunder_defend_; } }
		public int poison_defend { get { return poison_defend_; } }
		public int acid_defend { get { return acid_defend_; } }
		public float attack_speed { get { return attack_speed_; } }
		public int accuracy { get { return accuracy_; } }
		public int shield { get { return shield_; } }
		public int double_hit_rand { get { return double_hit_rand_; } }
		public float double_hit_power { get { return double_hit_power_; } }
		public int block_rand { get { return block_rand_; } }
		public int strike_back_rand { get { return strike_back_rand_; } }
		public float strike_back_power { get { return strike_back_power_; } }
		public int defeat_rand { get { return defeat_rand_; } }
		public int crit_rand { get { return crit_rand_; } }
		public float crit_power { get { return crit_power_; } }
		public int toughness_rand { get { return toughness_rand_; } }
		public int log_level { get { return log_level_; } }
		public int dig_level { get { return dig_level_; } }
		public int collect_level { get { return collect_level_; } }
		public float move_speed { get { return move_speed_; } }
		public int rain_resis { get { return rain_resis_; } }
		public int temp_resis { get { return temp_resis_; } }
		public int inner_injury { get { return inner_injury_; } }
		public int outer_injury { get { return outer_injury_; } }
		public float home_attack_para { get { return home_attack_para_; } }
		public float home_attack_vision { get { return home_attack_vision_; } }
		public int home_attack_type { get { return home_attack_type_; } }
		public int release_effect_id { get { return release_effect_id_; } }
		public int release_effect_disp_type { get { return release_effect_disp_type_; } }
		public int release_effect_frame { get { return release_effect_frame_; } }
		public int fly_effect_id { get { return fly_effect_id_; } }
		public int fly_effect_frame { get { return fly_effect_frame_; } }
		public int release_effect_type { get { return release_effect_type_; } }
		public int attacked_effect_id { get { return attacked_effect_id_; } }
		public int attacked_effect_frame { get { return attacked_effect_frame_; } }
		public int attacked_effect_type { get { return attacked_effect_type_; } }
		public int food_load { get { return food_load_; } }
		public int food_reduce_day { get { return food_reduce_day_; } }
		public int food_reduce_each { get { return food_reduce_each_; } }
		public int feed_item { get { return feed_item_; } }
		public int sell_value { get { return sell_value_; } }
		public int event_hp_bar_y { get { return event_hp_bar_y_; } }
		public int operation_scope_x { get { return operation_scope_x_; } }
		public int operation_scope_y { get { return operation_scope_y_; } }
		public int size { get { return size_; } }
		public int food_reduce_die { get { return food_reduce_die_; } }
		public int strengthen_id { get { return strengthen_id_; } }
		public override  bool ReadFromStream(BinaryStream bs)
		{
			// Each read consumes the next value in the stream, so this sequence must match the
			// writer field for field. Swapping a ReadInt32 and a ReadFloat, or inserting a field,
			// misreads everything after it, and the value taken as the end marker then comes from
			// the wrong place.
			id_ = bs.ReadInt32();
			pet_name_ = bs.ReadString();
			pet_desc_ = bs.ReadString();
			type_ = bs.ReadInt32();
			res_id_ = bs.ReadInt32();
			// hp_, vigor_ and food_ are read as plain ints with no bounds applied.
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
			food_load_ = bs.ReadInt32();
			food_reduce_day_ = bs.ReadInt32();
			food_reduce_each_ = bs.ReadInt32();
			feed_item_ = bs.ReadInt32();
			sell_value_ = bs.ReadInt32();
			event_hp_bar_y_ = bs.ReadInt32();
			operation_scope_x_ = bs.ReadInt32();
			operation_scope_y_ = bs.ReadInt32();
			size_ = bs.ReadInt32();
			food_reduce_die_ = bs.ReadInt32();
			strengthen_id_ = bs.ReadInt32();
			int endFlag = bs.ReadInt32();
			// On 21930 the row is passed to Add and true is returned, even if Add refuses it as a
			// duplicate. Any other value returns false, and the row is not stored.
			if (endFlag == 21930)
			{
				Add(this);
				return true;
			}
			return false;
		}
		/// <summary>
		/// For example, if two rows both carry id 12, the first stays in ms_table, and the second
		/// triggers 'same id:12 has existed in pet_def.csv' and is discarded.
		/// </summary>
		public static bool Add(pet_def rec)
		{
			if (ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "pet_def");
				return false;
			}
			else
			{
				ms_table.Add(rec.id, rec);
				return true;
			}
		}
		/// <summary>
		/// A missing id logs 'no id:{id} in pet_def.csv' and returns null rather than throwing, so
		/// callers must check the result.
		/// </summary>
		public static pet_def Get(int id)
		{
			pet_def res = null;
			if (ms_table.TryGetValue(id, out res))
			{
				return res;
			}
			Log.Error("no id:{0} in {1}.csv", id, "pet_def");
			return null;
		}
		/// <summary>
		/// This table is public and static, so it is shared across all pet_def instances and can be
		/// read or changed by any code, not only by Add.
		/// </summary>
		public static Dictionary<int, pet_def> ms_table = new Dictionary<int, pet_def>();
		/// <summary>
		/// Returns a fresh pet_def whose fields are all at their defaults until ReadFromStream
		/// fills them; it does not register the row.
		/// </summary>
		public static CSVRecord create()
		{
			return new pet_def();
		}
	}
}
