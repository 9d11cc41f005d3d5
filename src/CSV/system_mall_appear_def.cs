/*
 * Loads system_mall_appear_def rows: three strings, then six ints from goods_type to access, then
 * a trailing check int. Rows with that int equal to 0x55AA go into ms_table, keyed by id, where
 * Get finds them. A missing id logs an error and gives null.
 */
using System.Collections.Generic;

namespace CSV
{
	public class system_mall_appear_def : CSVRecord
	{
		private string name_;
		private string desc_;
		private string function_desc_;
		private int goods_type_;
		private int price_;
		private int drop_id_;
		private int buy_time_;
		private int access_type_;
		private int access_;

		public static Dictionary<int, system_mall_appear_def> ms_table = new Dictionary<int, system_mall_appear_def>();

		public system_mall_appear_def()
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

		public string function_desc
		{
			get { return function_desc_; }
		}

		public int goods_type
		{
			get { return goods_type_; }
		}

		public int price
		{
			get { return price_; }
		}

		public int drop_id
		{
			get { return drop_id_; }
		}

		public int buy_time
		{
			get { return buy_time_; }
		}

		public int access_type
		{
			get { return access_type_; }
		}

		public int access
		{
			get { return access_; }
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			name_ = bs.ReadString();
			desc_ = bs.ReadString();
			function_desc_ = bs.ReadString();
			goods_type_ = bs.ReadInt32();
			price_ = bs.ReadInt32();
			drop_id_ = bs.ReadInt32();
			buy_time_ = bs.ReadInt32();
			// access_type is read just before access, both as ints; the record keeps them apart
			// and interprets neither.
			access_type_ = bs.ReadInt32();
			access_ = bs.ReadInt32();

			int e = bs.ReadInt32();

			// A row that fails this check is not stored, though ReadFromStream has already filled
			// its fields.
			if (e == 0x55AA) {
				system_mall_appear_def.Add(this);
				return true;
			}
			return false;
		}

		/// <summary>
		/// The first row for an id stays; later ones are logged and refused.
		/// </summary>
		public static bool Add(system_mall_appear_def rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				CSV.Log.Error("same id:{0} has existed in {1}.csv", rec.id, "system_mall_appear_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		
		public static system_mall_appear_def Get(int id)
		{
			system_mall_appear_def rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			}
			CSV.Log.Error("no id:{0} in {1}.csv", id, "system_mall_appear_def");
			return null;
		}

		public static CSVRecord create() {
			return new system_mall_appear_def ();
		}
	}
} // namespace CSV
