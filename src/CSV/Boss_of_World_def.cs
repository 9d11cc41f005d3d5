/*
 * Reads one Boss_of_World_def row from a BinaryStream into scalars and int arrays, checks a
 * trailing marker and registers the row in the static ms_table by id. Get looks rows up in that
 * same table, logging and returning null for an unknown id. create supplies a fresh empty instance
 * typed as CSVRecord.
 */
using System;
using System.Collections.Generic;

namespace CSV
{
	public class Boss_of_World_def : CSVRecord
	{
		private string settling_day_desc_;
		private string battle_time_desc_;
		private int battle_times_get_;
		private int battle_time_limit_;
		private int[] cost_item_type_;
		private int[] cost_item_id_;
		private int[] cost_item_quantity_;
		private int[] cost_item_quantity_add_;
		private int rank_drop_type_;
		private int rank_drop_id_;
		private int[] rank_drop_quantity_;
		private int[] drop_item_type_;
		private int[] drop_item_id_;
		private int[] drop_item_quantity_;
		private int[] boss_hp_;
		private int rank_list_id_;
		private int diamond_cost_times_;
		private int diamond_cost_;
		private int unlock_map_;

		public string settling_day_desc { get { return this.settling_day_desc_; } }
		public string battle_time_desc { get { return this.battle_time_desc_; } }
		public int battle_times_get { get { return this.battle_times_get_; } }
		public int battle_time_limit { get { return this.battle_time_limit_; } }
		public int[] cost_item_type { get { return this.cost_item_type_; } }
		public int[] cost_item_id { get { return this.cost_item_id_; } }
		public int[] cost_item_quantity { get { return this.cost_item_quantity_; } }
		public int[] cost_item_quantity_add { get { return this.cost_item_quantity_add_; } }
		public int rank_drop_type { get { return this.rank_drop_type_; } }
		public int rank_drop_id { get { return this.rank_drop_id_; } }
		public int[] rank_drop_quantity { get { return this.rank_drop_quantity_; } }
		public int[] drop_item_type { get { return this.drop_item_type_; } }
		public int[] drop_item_id { get { return this.drop_item_id_; } }
		public int[] drop_item_quantity { get { return this.drop_item_quantity_; } }
		public int[] boss_hp { get { return this.boss_hp_; } }
		public int rank_list_id { get { return this.rank_list_id_; } }
		public int diamond_cost_times { get { return this.diamond_cost_times_; } }
		public int diamond_cost { get { return this.diamond_cost_; } }
		public int unlock_map { get { return this.unlock_map_; } }


		/// <summary>
		/// Each read takes the next value in the stream, so the order here is the row layout. The
		/// arrays are read separately, and nothing here checks that cost_item_type, cost_item_id
		/// and cost_item_quantity come out the same length.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.settling_day_desc_ = bs.ReadString();
			this.battle_time_desc_ = bs.ReadString();
			this.battle_times_get_ = bs.ReadInt32();
			this.battle_time_limit_ = bs.ReadInt32();
			this.cost_item_type_ = bs.ReadInt32Array();
			this.cost_item_id_ = bs.ReadInt32Array();
			this.cost_item_quantity_ = bs.ReadInt32Array();
			this.cost_item_quantity_add_ = bs.ReadInt32Array();
			this.rank_drop_type_ = bs.ReadInt32();
			this.rank_drop_id_ = bs.ReadInt32();
			this.rank_drop_quantity_ = bs.ReadInt32Array();
			this.drop_item_type_ = bs.ReadInt32Array();
			this.drop_item_id_ = bs.ReadInt32Array();
			this.drop_item_quantity_ = bs.ReadInt32Array();
			this.boss_hp_ = bs.ReadInt32Array();
			this.rank_list_id_ = bs.ReadInt32();
			this.diamond_cost_times_ = bs.ReadInt32();
			this.diamond_cost_ = bs.ReadInt32();
			this.unlock_map_ = bs.ReadInt32();
			
			Int32 fid = bs.ReadInt32();
			// The marker is the last value of a row; a mismatch returns false without adding the
			// row.
			if (fid == 0x55AA)
			{
				// Add's result is not checked, so a duplicate id still leaves this method
				// returning true.
				Add(this);
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// The first row with a given id wins. For two rows with id 3, the first is stored and the
		/// second only produces the log line "same id:3 has existed in Boss_of_World_def.csv" and
		/// false.
		/// </summary>
		public static bool Add(Boss_of_World_def rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "Boss_of_World_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		/// <summary>
		/// Callers must handle null: a missing id is logged and null is returned rather than
		/// throwing.
		/// </summary>
		public static Boss_of_World_def Get(int id)
		{
			Boss_of_World_def rec;
			if (ms_table.TryGetValue(id, out rec))
				return rec;
			Log.Error("no id:{0} in {1}.csv", id, "Boss_of_World_def");
			return null;
		}
		
		public static CSVRecord create()
		{
			return new Boss_of_World_def();
		}

		public static Dictionary<int, Boss_of_World_def> ms_table = new Dictionary<int, Boss_of_World_def>();
	}
}
