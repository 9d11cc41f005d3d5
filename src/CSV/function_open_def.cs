/*
 * Row type with a description, a name and two integers. ReadFromStream reads the id and these
 * fields from a BinaryStream. The row reaches the static ms_table, where Get finds it, only when
 * the trailing Int32 is 0x55AA and the id is not already stored.
 */
using System;

namespace CSV
{

	public class function_open_def : CSVRecord
	{
		String desc_;
		String name_;
		int function_open_type_;
		int function_open_para1_;

		public function_open_def()
			: base()
		{
		}

		public String desc
		{
			get
			{
				return desc_;
			}
		}

		public String name
		{
			get
			{
				return name_;
			}
		}

		public int function_open_type
		{
			get
			{
				return function_open_type_;
			}
		}

		public int function_open_para1
		{
			get
			{
				return function_open_para1_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			// desc_ is read before name_ here, the reverse of several sibling row types, so the
			// order must follow this table's own stream layout.
			id_ = bs.ReadInt32();
			desc_ = bs.ReadString();
			name_ = bs.ReadString();
			function_open_type_ = bs.ReadInt32();
			function_open_para1_ = bs.ReadInt32();
			Int32 tail = bs.ReadInt32();
			if(tail == 0x55AA)
			{
				Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(function_open_def rec)
		{
			if (ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "function_open_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		public static function_open_def Get(int id)
		{
			function_open_def value;
			if (ms_table.TryGetValue(id, out value))
			{
				return value;
			}
			Log.Error("no id:{0} in {1}.csv", id, "function_open_def");
			return null;
		}

		public static CSVRecord create()
		{
			return new function_open_def();
		}

		public static System.Collections.Generic.Dictionary<int, function_open_def> ms_table = new System.Collections.Generic.Dictionary<int, function_open_def>();

	};
}
