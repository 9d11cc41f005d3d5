/*
 * Holds one row of the achievement_role_def table. ReadFromStream fills the id, name, chapter and
 * id array from a binary stream in a fixed order. It then checks a trailing marker and, if it
 * matches, registers the row in the static ms_table, where Get later finds it by id.
 */
using System.Collections.Generic;

namespace CSV
{
	public class achievement_role_def : CSVRecord
	{
		private string stage_name_;
		private int open_chapter_;
		private int[] include_function_id_;

		public achievement_role_def(){}

		public string stage_name
		{
			get{ return stage_name_; }
		}
		public int open_chapter
		{
			get{ return open_chapter_; }
		}
		public int[] include_function_id
		{
			get{ return include_function_id_; }
		}


		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			stage_name_ = bs.ReadString();
			open_chapter_ = bs.ReadInt32();
			include_function_id_ = bs.ReadInt32Array();
			
			// The marker is read after every field, so a field count that differs from the
			// writer's shifts it and the row is rejected without being registered.
			int tail = bs.ReadInt32();
			if(tail == 0x55aa)
			{
				Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(achievement_role_def rec)
		{
			if(ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "achievement_role_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		public static achievement_role_def Get(int id)
		{
			achievement_role_def ret = null;
			if(ms_table.TryGetValue(id, out ret))
			{
				return ret;
			}else
				Log.Error("no id:{0} in {1}.csv", id, "achievement_role_def");
			return null;
		}

		public static CSVRecord create() { return new achievement_role_def(); }
		public static Dictionary<int, achievement_role_def> ms_table = new Dictionary<int, achievement_role_def>();

	}
}
