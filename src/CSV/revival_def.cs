/*
 * Reads one revival row of two ints from a binary stream and stores it by id in the static
 * ms_table when the trailing sentinel matches.
 */
using System.Collections.Generic;
namespace CSV
{
	public class revival_def : CSVRecord
	{
		private int reduce_hp_;
		private int limit_hp_;
		public int reduce_hp
		{
			get
			{
				return this.reduce_hp_;
			}
		}
		public int limit_hp
		{
			get
			{
				return this.limit_hp_;
			}
		}
		/// <summary>
		/// Layout: int id, two ints, then the sentinel; the order must match the stream.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.reduce_hp_ = bs.ReadInt32();
			this.limit_hp_ = bs.ReadInt32();
			// Any value other than 21930 returns false and skips registration.
			int num = bs.ReadInt32();
			if (num == 21930)
			{
				revival_def.Add(this);
				return true;
			}
			return false;
		}
		/// <summary>
		/// A duplicate id is logged and refused; the first record stays.
		/// </summary>
		public static bool Add(revival_def rec)
		{
			if (revival_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"revival_def"
				});
				return false;
			}
			revival_def.ms_table.Add(rec.id, rec);
			return true;
		}
		/// <summary>
		/// Returns null after logging when the id is absent.
		/// </summary>
		public static revival_def Get(int id)
		{
			revival_def result;
			if (revival_def.ms_table.TryGetValue(id, out result))
			{
				return result;
			}
			Log.Error("no id:{0} in {1}.csv", new object[]
			{
				id,
				"revival_def"
			});
			return null;
		}
		public static CSVRecord create()
		{
			return new revival_def();
		}
		public static Dictionary<int, revival_def> ms_table = new Dictionary<int, revival_def>();
	}
}
