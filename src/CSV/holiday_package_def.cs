/*
 * Row type for a package with a name, a description, integer res and price values, three drop
 * arrays and a package type. ReadFromStream reads these in declaration order. The row is stored in
 * the static ms_table through Add only when the trailing Int32 equals 0x55AA, and Get returns it
 * by id.
 */
using System;

namespace CSV
{

	public class holiday_package_def : CSVRecord
	{
		String name_;
		String desc_;
		int res_;
		int price_;
		/// <summary>
		/// Three int arrays, each read on its own. Their lengths are not compared here, so code
		/// that walks them by a shared index must check each length.
		/// </summary>
		int[] drop_type_;
		int[] drop_id_;
		int[] drop_quantity_;
		int package_type_;

		public holiday_package_def()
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

		public String desc
		{
			get
			{
				return desc_;
			}
		}

		public int res
		{
			get
			{
				return res_;
			}
		}

		public int price
		{
			get
			{
				return price_;
			}
		}

		public int[] drop_type
		{
			get
			{
				return drop_type_;
			}
		}

		public int[] drop_id
		{
			get
			{
				return drop_id_;
			}
		}

		public int[] drop_quantity
		{
			get
			{
				return drop_quantity_;
			}
		}

		public int package_type
		{
			get
			{
				return package_type_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			name_ = bs.ReadString();
			desc_ = bs.ReadString();
			res_ = bs.ReadInt32();
			price_ = bs.ReadInt32();
			drop_type_ = bs.ReadInt32Array();
			drop_id_ = bs.ReadInt32Array();
			drop_quantity_ = bs.ReadInt32Array();
			// package_type_ is read after the arrays, so its position depends on each array read
			// consuming exactly its own elements from the stream.
			package_type_ = bs.ReadInt32();
			Int32 tail = bs.ReadInt32();
			if(tail == 0x55AA)
			{
				Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(holiday_package_def rec)
		{
			if (ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "holiday_package_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		public static holiday_package_def Get(int id)
		{
			holiday_package_def value;
			if (ms_table.TryGetValue(id, out value))
			{
				return value;
			}
			Log.Error("no id:{0} in {1}.csv", id, "holiday_package_def");
			return null;
		}

		public static CSVRecord create()
		{
			return new holiday_package_def();
		}

		public static System.Collections.Generic.Dictionary<int, holiday_package_def> ms_table = new System.Collections.Generic.Dictionary<int, holiday_package_def>();

	};
}
