/*
 * Reads one Boss_of_World row from a BinaryStream and keeps it in a static table keyed by id,
 * where Get looks it up. ReadFromStream fills the fields in a fixed order, checks a trailing
 * marker, then calls Add. Add and Get share ms_table, so a row can be found only after a
 * successful read.
 */
using System;
using System.Collections.Generic;

namespace CSV
{
	public class Boss_of_World : CSVRecord
	{
		private string boss_name_;
		private string boss_desc_;
		private int boss_res_;
		private string damage_type_desc_;
		private string weakness_damage_desc_;
		private string special_ability_desc_;
		private int[] attribute_id_;
		private float[] attribute_change_point_;

		public string boss_name { get { return this.boss_name_; } }
		public string boss_desc { get { return this.boss_desc_; } }
		public int boss_res { get { return this.boss_res_; } }
		public string damage_type_desc { get { return this.damage_type_desc_; } }
		public string weakness_damage_desc { get { return this.weakness_damage_desc_; } }
		public string special_ability_desc { get { return this.special_ability_desc_; } }
		public int[] attribute_id { get { return this.attribute_id_; } }
		public float[] attribute_change_point { get { return this.attribute_change_point_; } }


		/// <summary>
		/// Field reads must follow the stream's column order exactly. Swapping two reads shifts
		/// every later value and makes the marker check fail.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.boss_name_ = bs.ReadString();
			this.boss_desc_ = bs.ReadString();
			this.boss_res_ = bs.ReadInt32();
			this.damage_type_desc_ = bs.ReadString();
			this.weakness_damage_desc_ = bs.ReadString();
			this.special_ability_desc_ = bs.ReadString();
			this.attribute_id_ = bs.ReadInt32Array();
			this.attribute_change_point_ = bs.ReadFloatArray();
			
			Int32 fid = bs.ReadInt32();
			// Only a matching marker registers the row. Otherwise false is returned and the filled
			// object is left out of ms_table.
			if (fid == 0x55AA)
			{
				Add(this);
				return true;
			}
			else
				return false;
		}

		public static bool Add(Boss_of_World rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "Boss_of_World");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		public static Boss_of_World Get(int id)
		{
			Boss_of_World rec;
			if (ms_table.TryGetValue(id, out rec))
				return rec;
			Log.Error("no id:{0} in {1}.csv", id, "Boss_of_World");
			return null;
		}
		
		public static CSVRecord create()
		{
			return new Boss_of_World();
		}

		public static Dictionary<int, Boss_of_World> ms_table = new Dictionary<int, Boss_of_World>();
	}
}
