/*
 * Holds one advertisement_attribute_up_def row: top and bottom tip strings around an array of
 * middle tips, plus reward type and quantity arrays. Rows are read from a BinaryStream, checked
 * against a trailing marker and then kept by id in the static ms_table for Get.
 */
using System.Collections.Generic;

namespace CSV
{
	public class advertisement_attribute_up_def : CSVRecord
	{
		private string tips_top_;
		private string[] tips_middle_;
		private string tips_bottom_;
		private int[] attribute_reward_2_type_;
		private int[] attribute_reward_2_quantity_;

		public advertisement_attribute_up_def(){}

		public string tips_top
		{
			get{ return tips_top_; }
		}
		public string[] tips_middle
		{
			get{ return tips_middle_; }
		}
		public string tips_bottom
		{
			get{ return tips_bottom_; }
		}
		public int[] attribute_reward_2_type
		{
			get{ return attribute_reward_2_type_; }
		}
		public int[] attribute_reward_2_quantity
		{
			get{ return attribute_reward_2_quantity_; }
		}


		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			tips_top_ = bs.ReadString();
			// The middle tips are read as a string array between two single strings, so the order
			// of these three reads must match the writer's.
			tips_middle_ = bs.ReadStringArray();
			tips_bottom_ = bs.ReadString();
			// Reward types and quantities are two separate arrays, and nothing here checks that
			// their lengths agree.
			attribute_reward_2_type_ = bs.ReadInt32Array();
			attribute_reward_2_quantity_ = bs.ReadInt32Array();
			
			int tail = bs.ReadInt32();
			if(tail == 0x55aa)
			{
				// A duplicate id is logged by Add and the earlier row kept, but this method still
				// returns true.
				Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(advertisement_attribute_up_def rec)
		{
			if(ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "advertisement_attribute_up_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		public static advertisement_attribute_up_def Get(int id)
		{
			advertisement_attribute_up_def ret = null;
			if(ms_table.TryGetValue(id, out ret))
			{
				return ret;
			}else
				Log.Error("no id:{0} in {1}.csv", id, "advertisement_attribute_up_def");
			return null;
		}

		public static CSVRecord create() { return new advertisement_attribute_up_def(); }
		public static Dictionary<int, advertisement_attribute_up_def> ms_table = new Dictionary<int, advertisement_attribute_up_def>();

	}
}
