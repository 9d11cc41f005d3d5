/*
 * Holds one advertisement_attribute_up_drop row made only of integer arrays: drop item types, ids
 * and quantities plus one attribute reward array. ReadFromStream reads them in order, verifies the
 * trailing marker and registers the row in the static ms_table. Get returns the row by id, or logs
 * the miss and returns null.
 */
using System.Collections.Generic;

namespace CSV
{
	public class advertisement_attribute_up_drop : CSVRecord
	{
		private int[] drop_item_type_;
		private int[] drop_item_id_;
		private int[] drop_item_quantity_;
		private int[] attribute_reward_1_;

		public advertisement_attribute_up_drop(){}

		public int[] drop_item_type
		{
			get{ return drop_item_type_; }
		}
		public int[] drop_item_id
		{
			get{ return drop_item_id_; }
		}
		public int[] drop_item_quantity
		{
			get{ return drop_item_quantity_; }
		}
		public int[] attribute_reward_1
		{
			get{ return attribute_reward_1_; }
		}


		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			// The three drop arrays are read one after another, with no check that they are the
			// same length.
			drop_item_type_ = bs.ReadInt32Array();
			drop_item_id_ = bs.ReadInt32Array();
			drop_item_quantity_ = bs.ReadInt32Array();
			attribute_reward_1_ = bs.ReadInt32Array();
			
			// A wrong marker returns false and leaves ms_table unchanged.
			int tail = bs.ReadInt32();
			if(tail == 0x55aa)
			{
				Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(advertisement_attribute_up_drop rec)
		{
			if(ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "advertisement_attribute_up_drop");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		public static advertisement_attribute_up_drop Get(int id)
		{
			advertisement_attribute_up_drop ret = null;
			if(ms_table.TryGetValue(id, out ret))
			{
				return ret;
			}else
				Log.Error("no id:{0} in {1}.csv", id, "advertisement_attribute_up_drop");
			return null;
		}

		public static CSVRecord create() { return new advertisement_attribute_up_drop(); }
		public static Dictionary<int, advertisement_attribute_up_drop> ms_table = new Dictionary<int, advertisement_attribute_up_drop>();

	}
}
