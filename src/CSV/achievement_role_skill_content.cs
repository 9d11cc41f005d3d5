/*
 * Holds one achievement_role_skill_content row. ReadFromStream reads the id, two strings, a study
 * point count and two attribute arrays in a fixed order, then adds the row to the static ms_table
 * only when the trailing marker matches.
 */
using System.Collections.Generic;

namespace CSV
{
	public class achievement_role_skill_content : CSVRecord
	{
		private string skill_name_;
		private string skill_desc_;
		private int skill_study_point_;
		private int[] change_attribute_id_;
		private int[] change_attribute_value_;

		public achievement_role_skill_content(){}

		public string skill_name
		{
			get{ return skill_name_; }
		}
		public string skill_desc
		{
			get{ return skill_desc_; }
		}
		public int skill_study_point
		{
			get{ return skill_study_point_; }
		}
		public int[] change_attribute_id
		{
			get{ return change_attribute_id_; }
		}
		public int[] change_attribute_value
		{
			get{ return change_attribute_value_; }
		}


		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			skill_name_ = bs.ReadString();
			skill_desc_ = bs.ReadString();
			skill_study_point_ = bs.ReadInt32();
			// The attribute id and value arrays are read as separate arrays, each with its own
			// length; nothing here pairs them or compares their sizes.
			change_attribute_id_ = bs.ReadInt32Array();
			change_attribute_value_ = bs.ReadInt32Array();
			
			int tail = bs.ReadInt32();
			if(tail == 0x55aa)
			{
				Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(achievement_role_skill_content rec)
		{
			if(ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "achievement_role_skill_content");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		/// <summary>
		/// Example: with only ids 1 and 2 loaded, Get(5) logs "no id:5 in
		/// achievement_role_skill_content.csv" and returns null.
		/// </summary>
		public static achievement_role_skill_content Get(int id)
		{
			achievement_role_skill_content ret = null;
			if(ms_table.TryGetValue(id, out ret))
			{
				return ret;
			}else
				Log.Error("no id:{0} in {1}.csv", id, "achievement_role_skill_content");
			return null;
		}

		/// <summary>
		/// Returns an empty record whose fields stay at their defaults until ReadFromStream fills
		/// them.
		/// </summary>
		public static CSVRecord create() { return new achievement_role_skill_content(); }
		public static Dictionary<int, achievement_role_skill_content> ms_table = new Dictionary<int, achievement_role_skill_content>();

	}
}
