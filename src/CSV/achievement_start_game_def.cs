/*
 * Holds one achievement_start_game_def row: a type with one parameter, an opening condition,
 * texts, attribute changes and award arrays. ReadFromStream reads these in a fixed order that must
 * match the stream's layout. It registers the row in the static ms_table only when the trailing
 * marker matches, and Get then finds it by id.
 */
using System.Collections.Generic;

namespace CSV
{
	public class achievement_start_game_def : CSVRecord
	{
		private int type_;
		private int para_1_;
		private int open_condition_;
		private string name_;
		private string desc_;
		private int[] change_attribute_id_;
		private int[] change_attribute_value_;
		private int[] award_type_;
		private int[] award_id_;
		private int[] award_num_;
		private string award_desc_;

		public achievement_start_game_def(){}

		public int type
		{
			get{ return type_; }
		}
		public int para_1
		{
			get{ return para_1_; }
		}
		public int open_condition
		{
			get{ return open_condition_; }
		}
		public string name
		{
			get{ return name_; }
		}
		public string desc
		{
			get{ return desc_; }
		}
		public int[] change_attribute_id
		{
			get{ return change_attribute_id_; }
		}
		public int[] change_attribute_value
		{
			get{ return change_attribute_value_; }
		}
		public int[] award_type
		{
			get{ return award_type_; }
		}
		public int[] award_id
		{
			get{ return award_id_; }
		}
		public int[] award_num
		{
			get{ return award_num_; }
		}
		public string award_desc
		{
			get{ return award_desc_; }
		}


		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			type_ = bs.ReadInt32();
			para_1_ = bs.ReadInt32();
			open_condition_ = bs.ReadInt32();
			name_ = bs.ReadString();
			desc_ = bs.ReadString();
			// Attribute ids and values come as two independent arrays, and their lengths are not
			// compared here.
			change_attribute_id_ = bs.ReadInt32Array();
			change_attribute_value_ = bs.ReadInt32Array();
			// The award type, id and count arrays are likewise separate reads, each with its own
			// length.
			award_type_ = bs.ReadInt32Array();
			award_id_ = bs.ReadInt32Array();
			award_num_ = bs.ReadInt32Array();
			award_desc_ = bs.ReadString();
			
			int tail = bs.ReadInt32();
			if(tail == 0x55aa)
			{
				// Add's result is ignored. On a repeated id the earlier row stays in ms_table and
				// this one is only logged, yet true is returned.
				Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(achievement_start_game_def rec)
		{
			if(ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "achievement_start_game_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		public static achievement_start_game_def Get(int id)
		{
			achievement_start_game_def ret = null;
			if(ms_table.TryGetValue(id, out ret))
			{
				return ret;
			}else
				Log.Error("no id:{0} in {1}.csv", id, "achievement_start_game_def");
			return null;
		}

		public static CSVRecord create() { return new achievement_start_game_def(); }
		public static Dictionary<int, achievement_start_game_def> ms_table = new Dictionary<int, achievement_start_game_def>();

	}
}
