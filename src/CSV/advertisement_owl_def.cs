/*
 * Holds one advertisement_owl_def row: title and tips text, a display time, five action arrays
 * with float parameter arrays for actions two to five, a cooldown, a world map tip, and minimum
 * and maximum random position arrays. ReadFromStream reads all sixteen fields after the id in one
 * fixed order, then checks a trailing marker. Only a match places the row in the static ms_table
 * that Get searches by id.
 */
using System.Collections.Generic;

namespace CSV
{
	public class advertisement_owl_def : CSVRecord
	{
		private string title_;
		private string tips_;
		private int display_time_;
		private int[] action1_;
		private int[] action2_;
		private int[] action3_;
		private int[] action4_;
		private int[] action5_;
		private float[] action2_para1_;
		private float[] action3_para1_;
		private float[] action4_para1_;
		private float[] action5_para1_;
		private int action_cooldown_;
		private string world_map_tips_;
		private int[] type_min_rand_pos_;
		private int[] type_max_rand_pos_;

		public advertisement_owl_def(){}

		public string title
		{
			get{ return title_; }
		}
		public string tips
		{
			get{ return tips_; }
		}
		public int display_time
		{
			get{ return display_time_; }
		}
		public int[] action1
		{
			get{ return action1_; }
		}
		public int[] action2
		{
			get{ return action2_; }
		}
		public int[] action3
		{
			get{ return action3_; }
		}
		public int[] action4
		{
			get{ return action4_; }
		}
		public int[] action5
		{
			get{ return action5_; }
		}
		public float[] action2_para1
		{
			get{ return action2_para1_; }
		}
		public float[] action3_para1
		{
			get{ return action3_para1_; }
		}
		public float[] action4_para1
		{
			get{ return action4_para1_; }
		}
		public float[] action5_para1
		{
			get{ return action5_para1_; }
		}
		public int action_cooldown
		{
			get{ return action_cooldown_; }
		}
		public string world_map_tips
		{
			get{ return world_map_tips_; }
		}
		public int[] type_min_rand_pos
		{
			get{ return type_min_rand_pos_; }
		}
		public int[] type_max_rand_pos
		{
			get{ return type_max_rand_pos_; }
		}


		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			title_ = bs.ReadString();
			tips_ = bs.ReadString();
			display_time_ = bs.ReadInt32();
			// The five action arrays are read back to back, each with its own length, and action1
			// has no float parameter array.
			action1_ = bs.ReadInt32Array();
			action2_ = bs.ReadInt32Array();
			action3_ = bs.ReadInt32Array();
			action4_ = bs.ReadInt32Array();
			action5_ = bs.ReadInt32Array();
			// The float arrays follow all five int arrays rather than sitting beside their
			// actions, so each read lines up with the stream only in this order.
			action2_para1_ = bs.ReadFloatArray();
			action3_para1_ = bs.ReadFloatArray();
			action4_para1_ = bs.ReadFloatArray();
			action5_para1_ = bs.ReadFloatArray();
			action_cooldown_ = bs.ReadInt32();
			world_map_tips_ = bs.ReadString();
			// The minimum and maximum position arrays are read separately; nothing here checks
			// that their lengths match or that each minimum is not above its maximum.
			type_min_rand_pos_ = bs.ReadInt32Array();
			type_max_rand_pos_ = bs.ReadInt32Array();
			
			int tail = bs.ReadInt32();
			if(tail == 0x55aa)
			{
				Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(advertisement_owl_def rec)
		{
			if(ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "advertisement_owl_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		/// <summary>
		/// A missing id logs an error and yields null.
		/// </summary>
		public static advertisement_owl_def Get(int id)
		{
			advertisement_owl_def ret = null;
			if(ms_table.TryGetValue(id, out ret))
			{
				return ret;
			}else
				Log.Error("no id:{0} in {1}.csv", id, "advertisement_owl_def");
			return null;
		}

		public static CSVRecord create() { return new advertisement_owl_def(); }
		public static Dictionary<int, advertisement_owl_def> ms_table = new Dictionary<int, advertisement_owl_def>();

	}
}
