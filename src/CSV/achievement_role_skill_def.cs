/*
 * Holds one achievement_role_skill_def row, a name with an array of skill ids, read from a
 * BinaryStream and stored by id in the static ms_table that Get searches.
 */
using System.Collections.Generic;

namespace CSV
{
	public class achievement_role_skill_def : CSVRecord
	{
		private string skill_name_;
		private int[] skill_id_;

		public achievement_role_skill_def(){}

		public string skill_name
		{
			get{ return skill_name_; }
		}
		public int[] skill_id
		{
			get{ return skill_id_; }
		}


		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			skill_name_ = bs.ReadString();
			skill_id_ = bs.ReadInt32Array();
			
			// On a marker mismatch the record is left unregistered and false tells the caller the
			// read failed, though the stream has already moved past the row's fields.
			int tail = bs.ReadInt32();
			if(tail == 0x55aa)
			{
				Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(achievement_role_skill_def rec)
		{
			if(ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "achievement_role_skill_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		public static achievement_role_skill_def Get(int id)
		{
			achievement_role_skill_def ret = null;
			if(ms_table.TryGetValue(id, out ret))
			{
				return ret;
			}else
				Log.Error("no id:{0} in {1}.csv", id, "achievement_role_skill_def");
			return null;
		}

		public static CSVRecord create() { return new achievement_role_skill_def(); }
		public static Dictionary<int, achievement_role_skill_def> ms_table = new Dictionary<int, achievement_role_skill_def>();

	}
}
