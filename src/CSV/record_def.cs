/*
 * Reads one record unit row, a name plus an int array, from a binary stream and registers it by id
 * in the static ms_table when the trailing sentinel matches. Get returns null after logging for an
 * unknown id.
 */
using System.Collections.Generic;
namespace CSV
{
	public class record_def : CSVRecord
	{
		private string record_unit_name_;
		private int[] record_unit_include_;
		public string record_unit_name
		{
			get
			{
				return this.record_unit_name_;
			}
		}
		public int[] record_unit_include
		{
			get
			{
				return this.record_unit_include_;
			}
		}
		/// <summary>
		/// Layout: int id, a string, an int array, then the sentinel; a value other than 21930
		/// returns false.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.record_unit_name_ = bs.ReadString();
			this.record_unit_include_ = bs.ReadInt32Array();
			int num = bs.ReadInt32();
			if (num == 21930)
			{
				record_def.Add(this);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Keeps the first record for an id and logs and refuses any later one.
		/// </summary>
		public static bool Add(record_def rec)
		{
			if (record_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"record_def"
				});
				return false;
			}
			record_def.ms_table.Add(rec.id, rec);
			return true;
		}
		/// <summary>
		/// Callers must handle the null returned for an unknown id.
		/// </summary>
		public static record_def Get(int id)
		{
			record_def result;
			if (record_def.ms_table.TryGetValue(id, out result))
			{
				return result;
			}
			Log.Error("no id:{0} in {1}.csv", new object[]
			{
				id,
				"record_def"
			});
			return null;
		}
		public static CSVRecord create()
		{
			return new record_def();
		}
		public static Dictionary<int, record_def> ms_table = new Dictionary<int, record_def>();
	}
}
