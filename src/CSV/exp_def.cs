/*
 * Row type holding an id, a name and a description. ReadFromStream reads them in that order and
 * registers the row in the static ms_table only when the trailing Int32 equals 0x55AA. Get later
 * returns the row by id, or logs an error and returns null.
 */
using System;

namespace CSV
{

	public class exp_def : CSVRecord
	{
		String name_;
		String desc_;

		public exp_def()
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

		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			name_ = bs.ReadString();
			desc_ = bs.ReadString();
			Int32 tail = bs.ReadInt32();
			if(tail == 0x55AA)
			{
				Add(this);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Rejects and logs a second row with an id already stored, keeping the first.
		/// </summary>
		public static bool Add(exp_def rec)
		{
			if (ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "exp_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		public static exp_def Get(int id)
		{
			exp_def value;
			if (ms_table.TryGetValue(id, out value))
			{
				return value;
			}
			Log.Error("no id:{0} in {1}.csv", id, "exp_def");
			return null;
		}

		public static CSVRecord create()
		{
			return new exp_def();
		}

		public static System.Collections.Generic.Dictionary<int, exp_def> ms_table = new System.Collections.Generic.Dictionary<int, exp_def>();

	};
}
