/*
 * Holds one advertisement_drug_reward row: a description, a single drop item given as type, id and
 * quantity, and a time value. ReadFromStream reads them in that order and registers the row in the
 * static ms_table when the trailing marker matches. Get then fetches the row by id.
 */
using System.Collections.Generic;

namespace CSV
{
	public class advertisement_drug_reward : CSVRecord
	{
		private string desc_;
		private int drop_item_type_;
		private int drop_item_id_;
		private int drop_item_quantity_;
		private int time_;

		public advertisement_drug_reward(){}

		public string desc
		{
			get{ return desc_; }
		}
		public int drop_item_type
		{
			get{ return drop_item_type_; }
		}
		public int drop_item_id
		{
			get{ return drop_item_id_; }
		}
		public int drop_item_quantity
		{
			get{ return drop_item_quantity_; }
		}
		public int time
		{
			get{ return time_; }
		}


		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			desc_ = bs.ReadString();
			// Unlike the drop tables, each drop field here is a single integer rather than an
			// array.
			drop_item_type_ = bs.ReadInt32();
			drop_item_id_ = bs.ReadInt32();
			drop_item_quantity_ = bs.ReadInt32();
			time_ = bs.ReadInt32();
			
			int tail = bs.ReadInt32();
			if(tail == 0x55aa)
			{
				Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(advertisement_drug_reward rec)
		{
			if(ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "advertisement_drug_reward");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		/// <summary>
		/// Get returns null for an unknown id after logging it, so callers must handle null.
		/// </summary>
		public static advertisement_drug_reward Get(int id)
		{
			advertisement_drug_reward ret = null;
			if(ms_table.TryGetValue(id, out ret))
			{
				return ret;
			}else
				Log.Error("no id:{0} in {1}.csv", id, "advertisement_drug_reward");
			return null;
		}

		public static CSVRecord create() { return new advertisement_drug_reward(); }
		public static Dictionary<int, advertisement_drug_reward> ms_table = new Dictionary<int, advertisement_drug_reward>();

	}
}
