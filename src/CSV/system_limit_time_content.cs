/*
 * Loads system_limit_time_content rows: five strings, then goods_type, price, drop_id and is_use
 * as ints, then a trailing int. Rows whose trailing int equals 0x55AA are stored in ms_table by
 * id, and Get returns them or null.
 */
using System.Collections.Generic;

namespace CSV
{
	public class system_limit_time_content : CSVRecord
	{
		private string goods_name_;
		private string goods_desc_;
		private string package_name_;
		private string goods_favour_desc_;
		private string goods_favour_button_;
		private int goods_type_;
		private int price_;
		private int drop_id_;
		private int is_use_;

		public static Dictionary<int, system_limit_time_content> ms_table = new Dictionary<int, system_limit_time_content>();

		public system_limit_time_content()
		{
		}

		public string goods_name
		{
			get { return goods_name_; }
		}

		public string goods_desc
		{
			get { return goods_desc_; }
		}

		public string package_name
		{
			get { return package_name_; }
		}

		public string goods_favour_desc
		{
			get { return goods_favour_desc_; }
		}

		public string goods_favour_button
		{
			get { return goods_favour_button_; }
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

		public int is_use
		{
			get { return is_use_; }
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			// The five strings are read back to back, so reordering them would put one text into
			// another's field without any read failing.
			goods_name_ = bs.ReadString();
			goods_desc_ = bs.ReadString();
			package_name_ = bs.ReadString();
			goods_favour_desc_ = bs.ReadString();
			goods_favour_button_ = bs.ReadString();
			goods_type_ = bs.ReadInt32();
			price_ = bs.ReadInt32();
			drop_id_ = bs.ReadInt32();
			// is_use is a plain int, kept as read; no conversion to bool happens here.
			is_use_ = bs.ReadInt32();

			int e = bs.ReadInt32();

			if (e == 0x55AA) {
				system_limit_time_content.Add(this);
				return true;
			}
			return false;
		}

		/// <summary>
		/// On a duplicate id, logs the table name and id and returns false, leaving the first row.
		/// </summary>
		public static bool Add(system_limit_time_content rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				CSV.Log.Error("same id:{0} has existed in {1}.csv", rec.id, "system_limit_time_content");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		
		/// <summary>
		/// Logs and returns null when id is absent.
		/// </summary>
		public static system_limit_time_content Get(int id)
		{
			system_limit_time_content rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			}
			CSV.Log.Error("no id:{0} in {1}.csv", id, "system_limit_time_content");
			return null;
		}

		public static CSVRecord create() {
			return new system_limit_time_content ();
		}
	}
} // namespace CSV
