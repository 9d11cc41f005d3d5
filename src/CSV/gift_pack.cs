/*
 * Row type for a pack entry that mixes integers and strings. ReadFromStream reads the id and then
 * each field in declaration order, and accepts the row only when the trailing Int32 equals 0x55AA.
 * Accepted rows pass to Add for storage in the static ms_table, and Get reads that table by id.
 */
using System;

namespace CSV
{

	public class gift_pack : CSVRecord
	{
		int pack_type_;
		String pack_name_;
		int pack_drop_;
		int res_;
		/// <summary>
		/// discount_, price_before_ and price_ are kept as strings exactly as read, so any numeric
		/// use needs parsing by the caller.
		/// </summary>
		String discount_;
		int buy_limit_time_;
		String price_before_;
		String price_;
		String desc_;

		public gift_pack()
			: base()
		{
		}

		public int pack_type
		{
			get
			{
				return pack_type_;
			}
		}

		public String pack_name
		{
			get
			{
				return pack_name_;
			}
		}

		public int pack_drop
		{
			get
			{
				return pack_drop_;
			}
		}

		public int res
		{
			get
			{
				return res_;
			}
		}

		public String discount
		{
			get
			{
				return discount_;
			}
		}

		public int buy_limit_time
		{
			get
			{
				return buy_limit_time_;
			}
		}

		public String price_before
		{
			get
			{
				return price_before_;
			}
		}

		public String price
		{
			get
			{
				return price_;
			}
		}

		public String desc
		{
			get
			{
				return desc_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			pack_type_ = bs.ReadInt32();
			pack_name_ = bs.ReadString();
			pack_drop_ = bs.ReadInt32();
			res_ = bs.ReadInt32();
			discount_ = bs.ReadString();
			buy_limit_time_ = bs.ReadInt32();
			price_before_ = bs.ReadString();
			price_ = bs.ReadString();
			desc_ = bs.ReadString();
			// Without a matching tail the row is dropped and false is returned.
			Int32 tail = bs.ReadInt32();
			if(tail == 0x55AA)
			{
				Add(this);
				return true;
			}
			return false;
		}

		/// <summary>
		/// A duplicate id is logged and the earlier row is kept.
		/// </summary>
		public static bool Add(gift_pack rec)
		{
			if (ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "gift_pack");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		public static gift_pack Get(int id)
		{
			gift_pack value;
			if (ms_table.TryGetValue(id, out value))
			{
				return value;
			}
			Log.Error("no id:{0} in {1}.csv", id, "gift_pack");
			return null;
		}

		public static CSVRecord create()
		{
			return new gift_pack();
		}

		public static System.Collections.Generic.Dictionary<int, gift_pack> ms_table = new System.Collections.Generic.Dictionary<int, gift_pack>();

	};
}
