/*
 * Loads system_mall_diamond_def rows: three strings, then seven ints from goods_type to drop_id,
 * then a trailing int. A row is added to ms_table by id only when that int is 0x55AA, and Get
 * returns it or logs and returns null.
 */
using System.Collections.Generic;

namespace CSV
{
	public class system_mall_diamond_def : CSVRecord
	{
		private string name_;
		private string desc_;
		private string original_tips_;
		private int goods_type_;
		/// <summary>
		/// price and original_price are separate columns read one after the other; this record
		/// stores both as given and compares neither.
		/// </summary>
		private int price_;
		private int original_price_;
		private int price_type_;
		private int limit_times_;
		private int is_disp_;
		private int drop_id_;

		public static Dictionary<int, system_mall_diamond_def> ms_table = new Dictionary<int, system_mall_diamond_def>();

		public system_mall_diamond_def()
		{
		}

		public string name
		{
			get { return name_; }
		}

		public string desc
		{
			get { return desc_; }
		}

		public string original_tips
		{
			get { return original_tips_; }
		}

		public int goods_type
		{
			get { return goods_type_; }
		}

		public int price
		{
			get { return price_; }
		}

		public int original_price
		{
			get { return original_price_; }
		}

		public int price_type
		{
			get { return price_type_; }
		}

		public int limit_times
		{
			get { return limit_times_; }
		}

		public int is_disp
		{
			get { return is_disp_; }
		}

		public int drop_id
		{
			get { return drop_id_; }
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			name_ = bs.ReadString();
			desc_ = bs.ReadString();
			original_tips_ = bs.ReadString();
			goods_type_ = bs.ReadInt32();
			price_ = bs.ReadInt32();
			original_price_ = bs.ReadInt32();
			price_type_ = bs.ReadInt32();
			limit_times_ = bs.ReadInt32();
			// is_disp is kept as a raw int. It is read between limit_times and drop_id, so its
			// place in the read order matters.
			is_disp_ = bs.ReadInt32();
			drop_id_ = bs.ReadInt32();

			int e = bs.ReadInt32();

			if (e == 0x55AA) {
				system_mall_diamond_def.Add(this);
				return true;
			}
			return false;
		}

		/// <summary>
		/// A second row with the same id is refused with a logged error, and the first stays in
		/// ms_table.
		/// </summary>
		public static bool Add(system_mall_diamond_def rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				CSV.Log.Error("same id:{0} has existed in {1}.csv", rec.id, "system_mall_diamond_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		
		public static system_mall_diamond_def Get(int id)
		{
			system_mall_diamond_def rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			}
			CSV.Log.Error("no id:{0} in {1}.csv", id, "system_mall_diamond_def");
			return null;
		}

		public static CSVRecord create() {
			return new system_mall_diamond_def ();
		}
	}
} // namespace CSV
