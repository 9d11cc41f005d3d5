/*
 * Holds Boss_of_World_mall rows read from a BinaryStream. ReadFromStream fills the fields,
 * verifies the end-of-row marker and passes the row to Add, which stores it in the static ms_table
 * unless the id is already there. Get reads from that table.
 */
using System;
using System.Collections.Generic;

namespace CSV
{
	public class Boss_of_World_mall : CSVRecord
	{
		private string name_;
		private string desc_;
		private int type_;
		private int item_id_;
		private int item_num_;
		private int[] cost_item_types_;
		private int[] cost_item_ids_;
		private int[] cost_item_nums_;
		private int limit_times_;

		public string name { get { return this.name_; } }
		public string desc { get { return this.desc_; } }
		public int type { get { return this.type_; } }
		public int item_id { get { return this.item_id_; } }
		public int item_num { get { return this.item_num_; } }
		public int[] cost_item_types { get { return this.cost_item_types_; } }
		public int[] cost_item_ids { get { return this.cost_item_ids_; } }
		public int[] cost_item_nums { get { return this.cost_item_nums_; } }
		public int limit_times { get { return this.limit_times_; } }


		/// <summary>
		/// The read sequence defines the row layout, so adding a column means inserting its read at
		/// the matching position before the marker read.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.name_ = bs.ReadString();
			this.desc_ = bs.ReadString();
			this.type_ = bs.ReadInt32();
			this.item_id_ = bs.ReadInt32();
			this.item_num_ = bs.ReadInt32();
			this.cost_item_types_ = bs.ReadInt32Array();
			this.cost_item_ids_ = bs.ReadInt32Array();
			this.cost_item_nums_ = bs.ReadInt32Array();
			this.limit_times_ = bs.ReadInt32();
			
			Int32 fid = bs.ReadInt32();
			if (fid == 0x55AA)
			{
				Add(this);
				return true;
			}
			else
				return false;
		}

		public static bool Add(Boss_of_World_mall rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "Boss_of_World_mall");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		/// <summary>
		/// Returns the stored instance itself, so its array properties hand out the same arrays
		/// every caller sees; changing an element changes it for all callers.
		/// </summary>
		public static Boss_of_World_mall Get(int id)
		{
			Boss_of_World_mall rec;
			if (ms_table.TryGetValue(id, out rec))
				return rec;
			Log.Error("no id:{0} in {1}.csv", id, "Boss_of_World_mall");
			return null;
		}
		
		public static CSVRecord create()
		{
			return new Boss_of_World_mall();
		}

		public static Dictionary<int, Boss_of_World_mall> ms_table = new Dictionary<int, Boss_of_World_mall>();
	}
}
