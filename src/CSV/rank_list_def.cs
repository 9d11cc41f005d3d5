/*
 * Reads one rank list row from a binary stream and, after checking a trailing sentinel integer,
 * registers it by id in the static ms_table. Get is the lookup path and returns null after logging
 * for an unknown id.
 */
using System.Collections.Generic;
namespace CSV
{
	public class rank_list_def : CSVRecord
	{
		private string name_;
		private string rank_desc_;
		private int rank_list_type_;
		private int rank_list_id_;
		private int[] drop_;
		private int resetting_;
		private string resetting_desc_;
		public string name
		{
			get
			{
				return this.name_;
			}
		}
		public string rank_desc
		{
			get
			{
				return this.rank_desc_;
			}
		}
		public int rank_list_type
		{
			get
			{
				return this.rank_list_type_;
			}
		}
		public int rank_list_id
		{
			get
			{
				return this.rank_list_id_;
			}
		}
		public int[] drop
		{
			get
			{
				return this.drop_;
			}
		}
		public int resetting
		{
			get
			{
				return this.resetting_;
			}
		}
		public string resetting_desc
		{
			get
			{
				return this.resetting_desc_;
			}
		}
		/// <summary>
		/// Layout: int id, two strings, two ints, an int array, an int, a string, then the
		/// sentinel. The order must match the stream exactly.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.name_ = bs.ReadString();
			this.rank_desc_ = bs.ReadString();
			this.rank_list_type_ = bs.ReadInt32();
			this.rank_list_id_ = bs.ReadInt32();
			this.drop_ = bs.ReadInt32Array();
			this.resetting_ = bs.ReadInt32();
			this.resetting_desc_ = bs.ReadString();
			// Any value other than 21930 rejects the row with false and leaves it out of ms_table.
			int num = bs.ReadInt32();
			if (num == 21930)
			{
				rank_list_def.Add(this);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Keeps the first record for each id and logs any later duplicate.
		/// </summary>
		public static bool Add(rank_list_def rec)
		{
			if (rank_list_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"rank_list_def"
				});
				return false;
			}
			rank_list_def.ms_table.Add(rec.id, rec);
			return true;
		}
		/// <summary>
		/// Returns null after logging when the id is missing, so a caller must check before using
		/// the result.
		/// </summary>
		public static rank_list_def Get(int id)
		{
			rank_list_def result;
			if (rank_list_def.ms_table.TryGetValue(id, out result))
			{
				return result;
			}
			Log.Error("no id:{0} in {1}.csv", new object[]
			{
				id,
				"rank_list_def"
			});
			return null;
		}
		public static CSVRecord create()
		{
			return new rank_list_def();
		}
		public static Dictionary<int, rank_list_def> ms_table = new Dictionary<int, rank_list_def>();
	}
}
