/*
 * Row type with a name, a res value, several int arrays, a single int and a description string.
 * ReadFromStream reads them after the id in declaration order. Only a row ending in 0x55AA is
 * added to the static ms_table, where Get finds it by id or logs and returns null.
 */
using System;

namespace CSV
{

	public class holiday_package_mall_def : CSVRecord
	{
		String name_;
		int res_;
		/// <summary>
		/// Stored as a plain int array; nothing here looks these ids up in another table.
		/// </summary>
		int[] package_id_;
		int[] holiday_start_time_;
		int holiday_continue_;
		/// <summary>
		/// The sell start and continue arrays are read separately, and matching lengths are not
		/// enforced here.
		/// </summary>
		int[] package_sell_start_time_;
		int[] package_sell_continue_;
		String holiday_continue_desc_;

		public holiday_package_mall_def()
			: base()
		{
		}

		public String name
		{
			get
			{
				return name_;
			}
		}

		public int res
		{
			get
			{
				return res_;
			}
		}

		public int[] package_id
		{
			get
			{
				return package_id_;
			}
		}

		public int[] holiday_start_time
		{
			get
			{
				return holiday_start_time_;
			}
		}

		public int holiday_continue
		{
			get
			{
				return holiday_continue_;
			}
		}

		public int[] package_sell_start_time
		{
			get
			{
				return package_sell_start_time_;
			}
		}

		public int[] package_sell_continue
		{
			get
			{
				return package_sell_continue_;
			}
		}

		public String holiday_continue_desc
		{
			get
			{
				return holiday_continue_desc_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			name_ = bs.ReadString();
			res_ = bs.ReadInt32();
			package_id_ = bs.ReadInt32Array();
			holiday_start_time_ = bs.ReadInt32Array();
			// holiday_continue_ is a single int between array reads, unlike the sell values, so it
			// must be read with ReadInt32 at this point.
			holiday_continue_ = bs.ReadInt32();
			package_sell_start_time_ = bs.ReadInt32Array();
			package_sell_continue_ = bs.ReadInt32Array();
			holiday_continue_desc_ = bs.ReadString();
			Int32 tail = bs.ReadInt32();
			if(tail == 0x55AA)
			{
				Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(holiday_package_mall_def rec)
		{
			if (ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "holiday_package_mall_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		public static holiday_package_mall_def Get(int id)
		{
			holiday_package_mall_def value;
			if (ms_table.TryGetValue(id, out value))
			{
				return value;
			}
			Log.Error("no id:{0} in {1}.csv", id, "holiday_package_mall_def");
			return null;
		}

		public static CSVRecord create()
		{
			return new holiday_package_mall_def();
		}

		public static System.Collections.Generic.Dictionary<int, holiday_package_mall_def> ms_table = new System.Collections.Generic.Dictionary<int, holiday_package_mall_def>();

	};
}
