/*
 * Loads one notice_def row, an id and a description string, from a binary stream and registers it
 * in the shared static table keyed by id, where Get finds it later.
 */
using System.Collections.Generic;
namespace CSV
{
	public class notice_def : CSVRecord
	{
		private string desc_;
		public string desc { get { return desc_; } }
		public override  bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			desc_ = bs.ReadString();
			// The row counts as read only if the stream then yields 21930; otherwise nothing is
			// added and false is returned.
			int endFlag = bs.ReadInt32();
			if (endFlag == 21930)
			{
				Add(this);
				return true;
			}
			return false;
		}
		public static bool Add(notice_def rec)
		{
			if (ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "notice_def");
				return false;
			}
			else
			{
				ms_table.Add(rec.id, rec);
				return true;
			}
		}
		public static notice_def Get(int id)
		{
			notice_def res = null;
			if (ms_table.TryGetValue(id, out res))
			{
				return res;
			}
			Log.Error("no id:{0} in {1}.csv", id, "notice_def");
			return null;
		}
		public static Dictionary<int, notice_def> ms_table = new Dictionary<int, notice_def>();
		public static CSVRecord create()
		{
			return new notice_def();
		}
	}
}
