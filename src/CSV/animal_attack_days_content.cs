/*
 * Reads animal_attack_days_content rows, a mix of strings, ints, floats and int and float arrays,
 * from a BinaryStream and indexes them by id in the static ms_table. Reading, marker check and
 * registration happen in one call to ReadFromStream, so a row becomes visible to Get only after
 * that call succeeds. Add rejects repeated ids with a log entry, and Get logs and returns null for
 * ids not loaded.
 */
using System;
using System.Collections.Generic;

namespace CSV
{
	public class animal_attack_days_content : CSVRecord
	{
		private string monster_name_;
		private int monster_id_;
		private int boss_id_;
		private int monster_num_min_;
		private int monster_num_max_;
		private int[] monster_attack_seq_;
		private int monster_attack_defeat_time_;
		private int drop_id_;
		private int charge_drop_;
		private int animal_attack_lost_rand_;
		private float animal_attack_lost_para_;
		private int animal_attack_lost_limit_;
		private string animal_attack_desc_;
		private float[] animal_attack_para_;
		private int animal_attack_fail_num_;
		private string animal_attack_strategy_desc_;
		private string animal_attack_monster_desc_;
		private float animal_attack_kill_standard_value_;
		private float animal_attack_kill_ratio_value_;
		private float animal_attack_dps_standard_value_;
		private float animal_attack_dps_ratio_value_;

		public string monster_name { get { return this.monster_name_; } }
		public int monster_id { get { return this.monster_id_; } }
		public int boss_id { get { return this.boss_id_; } }
		public int monster_num_min { get { return this.monster_num_min_; } }
		public int monster_num_max { get { return this.monster_num_max_; } }
		public int[] monster_attack_seq { get { return this.monster_attack_seq_; } }
		public int monster_attack_defeat_time { get { return this.monster_attack_defeat_time_; } }
		public int drop_id { get { return this.drop_id_; } }
		public int charge_drop { get { return this.charge_drop_; } }
		public int animal_attack_lost_rand { get { return this.animal_attack_lost_rand_; } }
		public float animal_attack_lost_para { get { return this.animal_attack_lost_para_; } }
		public int animal_attack_lost_limit { get { return this.animal_attack_lost_limit_; } }
		public string animal_attack_desc { get { return this.animal_attack_desc_; } }
		public float[] animal_attack_para { get { return this.animal_attack_para_; } }
		public int animal_attack_fail_num { get { return this.animal_attack_fail_num_; } }
		public string animal_attack_strategy_desc { get { return this.animal_attack_strategy_desc_; } }
		public string animal_attack_monster_desc { get { return this.animal_attack_monster_desc_; } }
		public float animal_attack_kill_standard_value { get { return this.animal_attack_kill_standard_value_; } }
		public float animal_attack_kill_ratio_value { get { return this.animal_attack_kill_ratio_value_; } }
		public float animal_attack_dps_standard_value { get { return this.animal_attack_dps_standard_value_; } }
		public float animal_attack_dps_ratio_value { get { return this.animal_attack_dps_ratio_value_; } }


		/// <summary>
		/// The sequence of reads is the row format, including whether each one is an int, float,
		/// string or array read. It must match how the data was written, value for value.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.monster_name_ = bs.ReadString();
			this.monster_id_ = bs.ReadInt32();
			this.boss_id_ = bs.ReadInt32();
			// monster_num_min and monster_num_max are read as two independent ints; nothing here
			// checks that min is not above max.
			this.monster_num_min_ = bs.ReadInt32();
			this.monster_num_max_ = bs.ReadInt32();
			this.monster_attack_seq_ = bs.ReadInt32Array();
			this.monster_attack_defeat_time_ = bs.ReadInt32();
			this.drop_id_ = bs.ReadInt32();
			this.charge_drop_ = bs.ReadInt32();
			this.animal_attack_lost_rand_ = bs.ReadInt32();
			this.animal_attack_lost_para_ = bs.ReadFloat();
			this.animal_attack_lost_limit_ = bs.ReadInt32();
			this.animal_attack_desc_ = bs.ReadString();
			this.animal_attack_para_ = bs.ReadFloatArray();
			this.animal_attack_fail_num_ = bs.ReadInt32();
			this.animal_attack_strategy_desc_ = bs.ReadString();
			this.animal_attack_monster_desc_ = bs.ReadString();
			this.animal_attack_kill_standard_value_ = bs.ReadFloat();
			this.animal_attack_kill_ratio_value_ = bs.ReadFloat();
			this.animal_attack_dps_standard_value_ = bs.ReadFloat();
			this.animal_attack_dps_ratio_value_ = bs.ReadFloat();
			
			Int32 fid = bs.ReadInt32();
			// A row whose trailing int is not the marker is dropped: false comes back and ms_table
			// is not touched, though the object's fields are already overwritten.
			if (fid == 0x55AA)
			{
				Add(this);
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Uses the id set by ReadFromStream as the key. Because ContainsKey is checked first,
		/// Dictionary.Add here cannot throw for a duplicate key.
		/// </summary>
		public static bool Add(animal_attack_days_content rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "animal_attack_days_content");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		/// <summary>
		/// TryGetValue does one lookup. On a miss the id and table name go to Log.Error; for
		/// example, Get(42) with no such row logs "no id:42 in animal_attack_days_content.csv".
		/// </summary>
		public static animal_attack_days_content Get(int id)
		{
			animal_attack_days_content rec;
			if (ms_table.TryGetValue(id, out rec))
				return rec;
			Log.Error("no id:{0} in {1}.csv", id, "animal_attack_days_content");
			return null;
		}
		
		public static CSVRecord create()
		{
			return new animal_attack_days_content();
		}

		/// <summary>
		/// Shared by every instance and by the static methods. Nothing in this class removes
		/// entries, so loading the same rows twice makes each second copy a logged duplicate.
		/// </summary>
		public static Dictionary<int, animal_attack_days_content> ms_table = new Dictionary<int, animal_attack_days_content>();
	}
}
