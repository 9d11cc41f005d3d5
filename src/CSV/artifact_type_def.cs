/*
 * Reads artifact_type_def rows, just an id and a desc string, from a BinaryStream. Each row whose
 * trailing marker matches is kept in the static ms_table, where Get finds it by id.
 */
using System;
using System.Collections.Generic;

namespace CSV
{
	public class artifact_type_def : CSVRecord
	{
		private string desc_;

		public string desc { get { return this.desc_; } }


		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.desc_ = bs.ReadString();
			
			Int32 fid = bs.ReadInt32();
			if (fid == 0x55AA)
			{
				Add(this);
				return true;
			}
			else
				return false;
		}

		public static bool Add(artifact_type_def rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "artifact_type_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		/// <summary>
		/// An unknown id is logged and returns null instead of throwing.
		/// </summary>
		public static artifact_type_def Get(int id)
		{
			artifact_type_def rec;
			if (ms_table.TryGetValue(id, out rec))
				return rec;
			Log.Error("no id:{0} in {1}.csv", id, "artifact_type_def");
			return null;
		}
		
		public static CSVRecord create()
		{
			return new artifact_type_def();
		}

		public static Dictionary<int, artifact_type_def> ms_table = new Dictionary<int, artifact_type_def>();
	}
}
