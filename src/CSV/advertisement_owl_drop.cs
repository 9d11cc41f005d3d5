/*
 * Holds one advertisement_owl_drop row: a single drop item as type, id and quantity plus a type
 * value. The row is read from a BinaryStream in that order and kept by id in the static ms_table
 * once the trailing marker matches.
 */
using System.Collections.Generic;

namespace CSV
{
	public class advertisement_owl_drop : CSVRecord
	{
		private int drop_item_type_;
		private int drop_item_id_;
		private int drop_item_quantity_;
		private int type_;

		public advertisement_owl_drop(){}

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
		public int type
		{
			get{ return type_; }
		}


		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			drop_item_type_ = bs.ReadInt32();
			drop_item_id_ = bs.ReadInt32();
			drop_item_quantity_ = bs.ReadInt32();
			// The type field is read after the three drop fields and is separate from
			// drop_item_type.
			type_ = bs.ReadInt32();
			
			int tail = bs.ReadInt32();
			if(tail == 0x55aa)
			{
				// Add may refuse a duplicate id, logging it and keeping the earlier row, but true
				// is still returned here.
				Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(advertisement_owl_drop rec)
		{
			if(ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "advertisement_owl_drop");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		public static advertisement_owl_drop Get(int id)
		{
			advertisement_owl_drop ret = null;
			if(ms_table.TryGetValue(id, out ret))
			{
				return ret;
			}else
				Log.Error("no id:{0} in {1}.csv", id, "advertisement_owl_drop");
			return null;
		}

		public static CSVRecord create() { return new advertisement_owl_drop(); }
		public static Dictionary<int, advertisement_owl_drop> ms_table = new Dictionary<int, advertisement_owl_drop>();

	}
}
