/*
 * Holds one row of the achievement_role_function table, read field by field from a BinaryStream.
 * ReadFromStream must consume the stream in exactly the order the fields are written, then checks
 * a trailing marker. Only a matching marker places the row into the static ms_table shared by all
 * instances. Get looks rows up by id in that table, so it sees only rows already read.
 */
using System.Collections.Generic;

namespace CSV
{
	public class achievement_role_function : CSVRecord
	{
		private int stage_id_;
		private string achievement_desc_;
		private int achievement_type_;
		private int type_para1_;
		private int type_para2_;
		private int type_para3_;
		private int type_para4_;
		private int type_para5_;
		private int achievement_integration_;
		private int[] reward_auxiliary_type_;
		private int[] reward_auxiliary_id_;
		private int[] reward_auxiliary_num_;
		private string reward_auxiliary_desc_;
		private int need_advertisement_;
		private string tips_;

		public achievement_role_function(){}

		public int stage_id
		{
			get{ return stage_id_; }
		}
		public string achievement_desc
		{
			get{ return achievement_desc_; }
		}
		public int achievement_type
		{
			get{ return achievement_type_; }
		}
		public int type_para1
		{
			get{ return type_para1_; }
		}
		public int type_para2
		{
			get{ return type_para2_; }
		}
		public int type_para3
		{
			get{ return type_para3_; }
		}
		public int type_para4
		{
			get{ return type_para4_; }
		}
		public int type_para5
		{
			get{ return type_para5_; }
		}
		public int achievement_integration
		{
			get{ return achievement_integration_; }
		}
		public int[] reward_auxiliary_type
		{
			get{ return reward_auxiliary_type_; }
		}
		public int[] reward_auxiliary_id
		{
			get{ return reward_auxiliary_id_; }
		}
		public int[] reward_auxiliary_num
		{
			get{ return reward_auxiliary_num_; }
		}
		public string reward_auxiliary_desc
		{
			get{ return reward_auxiliary_desc_; }
		}
		public int need_advertisement
		{
			get{ return need_advertisement_; }
		}
		public string tips
		{
			get{ return tips_; }
		}


		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			stage_id_ = bs.ReadInt32();
			achievement_desc_ = bs.ReadString();
			achievement_type_ = bs.ReadInt32();
			type_para1_ = bs.ReadInt32();
			type_para2_ = bs.ReadInt32();
			type_para3_ = bs.ReadInt32();
			type_para4_ = bs.ReadInt32();
			type_para5_ = bs.ReadInt32();
			achievement_integration_ = bs.ReadInt32();
			// The three reward arrays are read independently, and nothing here checks that they
			// have the same length.
			reward_auxiliary_type_ = bs.ReadInt32Array();
			reward_auxiliary_id_ = bs.ReadInt32Array();
			reward_auxiliary_num_ = bs.ReadInt32Array();
			reward_auxiliary_desc_ = bs.ReadString();
			need_advertisement_ = bs.ReadInt32();
			tips_ = bs.ReadString();
			
			int tail = bs.ReadInt32();
			if(tail == 0x55aa)
			{
				// The bool from Add is dropped, so a duplicate id still makes ReadFromStream
				// return true; Add has already logged the clash and kept the earlier row.
				Add(this);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Example: a second row with id 7 logs "same id:7 has existed in
		/// achievement_role_function.csv", returns false and leaves the first row 7 in the table.
		/// </summary>
		public static bool Add(achievement_role_function rec)
		{
			if(ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "achievement_role_function");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		/// <summary>
		/// A missing id is logged and gives null, so callers must check the result before using it.
		/// </summary>
		public static achievement_role_function Get(int id)
		{
			achievement_role_function ret = null;
			if(ms_table.TryGetValue(id, out ret))
			{
				return ret;
			}else
				Log.Error("no id:{0} in {1}.csv", id, "achievement_role_function");
			return null;
		}

		public static CSVRecord create() { return new achievement_role_function(); }
		public static Dictionary<int, achievement_role_function> ms_table = new Dictionary<int, achievement_role_function>();

	}
}
