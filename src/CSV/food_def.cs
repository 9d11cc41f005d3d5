/*
 * Row type for one table entry of three strings plus a set of integer values and int arrays.
 * ReadFromStream reads them in declaration order from a BinaryStream. Only a row ending in the
 * 0x55AA tail is handed to Add, which stores it in the static ms_table unless its id is already
 * present. Get returns stored rows by id, logging and returning null for unknown ids.
 */
using System;

namespace CSV
{

	public class food_def : CSVRecord
	{
		String food_name_;
		String food_desc_;
		String food_function_desc_;
		int res_id_;
		int food_lvl_;
		int food_type_;
		int increase_hp_;
		int increase_vigor_;
		int increase_food_;
		int increase_inner_injury_;
		int increase_outer_injury_;
		/// <summary>
		/// Read as two separate int arrays. Nothing here checks that ids and values have the same
		/// length, so code that pairs them by index must guard against a mismatch.
		/// </summary>
		int[] change_attribute_id_;
		int[] change_attribute_value_;
		int clear_life_buff_;
		int sell_value_;
		/// <summary>
		/// Array getters return the stored array itself, not a copy, so callers that modify it
		/// change the shared row.
		/// </summary>
		int[] quick_use_type_;

		public food_def()
			: base()
		{
		}

		public String food_name
		{
			get
			{
				return food_name_;
			}
		}

		public String food_desc
		{
			get
			{
				return food_desc_;
			}
		}

		public String food_function_desc
		{
			get
			{
				return food_function_desc_;
			}
		}

		public int res_id
		{
			get
			{
				return res_id_;
			}
		}

		public int food_lvl
		{
			get
			{
				return food_lvl_;
			}
		}

		public int food_type
		{
			get
			{
				return food_type_;
			}
		}

		public int increase_hp
		{
			get
			{
				return increase_hp_;
			}
		}

		public int increase_vigor
		{
			get
			{
				return increase_vigor_;
			}
		}

		public int increase_food
		{
			get
			{
				return increase_food_;
			}
		}

		public int increase_inner_injury
		{
			get
			{
				return increase_inner_injury_;
			}
		}

		public int increase_outer_injury
		{
			get
			{
				return increase_outer_injury_;
			}
		}

		public int[] change_attribute_id
		{
			get
			{
				return change_attribute_id_;
			}
		}

		public int[] change_attribute_value
		{
			get
			{
				return change_attribute_value_;
			}
		}

		public int clear_life_buff
		{
			get
			{
				return clear_life_buff_;
			}
		}

		public int sell_value
		{
			get
			{
				return sell_value_;
			}
		}

		public int[] quick_use_type
		{
			get
			{
				return quick_use_type_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			food_name_ = bs.ReadString();
			food_desc_ = bs.ReadString();
			food_function_desc_ = bs.ReadString();
			res_id_ = bs.ReadInt32();
			food_lvl_ = bs.ReadInt32();
			food_type_ = bs.ReadInt32();
			increase_hp_ = bs.ReadInt32();
			increase_vigor_ = bs.ReadInt32();
			increase_food_ = bs.ReadInt32();
			increase_inner_injury_ = bs.ReadInt32();
			increase_outer_injury_ = bs.ReadInt32();
			change_attribute_id_ = bs.ReadInt32Array();
			change_attribute_value_ = bs.ReadInt32Array();
			clear_life_buff_ = bs.ReadInt32();
			sell_value_ = bs.ReadInt32();
			quick_use_type_ = bs.ReadInt32Array();
			// A row whose tail differs from 0x55AA is not added, and false is returned.
			Int32 tail = bs.ReadInt32();
			if(tail == 0x55AA)
			{
				Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(food_def rec)
		{
			if (ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "food_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		/// <summary>
		/// Logs and returns null when the id is absent from ms_table.
		/// </summary>
		public static food_def Get(int id)
		{
			food_def value;
			if (ms_table.TryGetValue(id, out value))
			{
				return value;
			}
			Log.Error("no id:{0} in {1}.csv", id, "food_def");
			return null;
		}

		public static CSVRecord create()
		{
			return new food_def();
		}

		public static System.Collections.Generic.Dictionary<int, food_def> ms_table = new System.Collections.Generic.Dictionary<int, food_def>();

	};
}
