/*
 * Row type with a name, a description, a position, current and maximum levels, production data and
 * an unlock description. The production data is three groups with the same layout: a scalar type
 * and id, then num, rand and num_max int arrays, read in group order 1, 2, 3. ReadFromStream reads
 * every field after the id in declaration order. The row is stored in the static ms_table through
 * Add only when the trailing Int32 equals 0x55AA, and Get returns it by id, or null after logging.
 */
using System;

namespace CSV
{

	public class home_strengthen_function_def : CSVRecord
	{
		String name_;
		String desc_;
		int res_id_;
		float position_x_;
		float position_y_;
		/// <summary>
		/// lvl_current_ and lvl_max_ are stored as read; nothing here checks that the current level
		/// stays at or below the maximum.
		/// </summary>
		int lvl_current_;
		int lvl_max_;
		/// <summary>
		/// An int array whose length comes from the stream, separate from the per-group arrays.
		/// </summary>
		int[] produce_time_;
		String produce_desc_;
		/// <summary>
		/// Group 1 is a scalar type and id followed by three arrays; groups 2 and 3 repeat this
		/// layout field for field.
		/// </summary>
		int produce_material_type_1_;
		int produce_material_id_1_;
		/// <summary>
		/// The num, rand and num_max arrays are read independently, so their lengths may differ;
		/// code that indexes them together must check each length.
		/// </summary>
		int[] produce_material_num_1_;
		int[] produce_material_rand_1_;
		int[] produce_material_num_max_1_;
		int produce_material_type_2_;
		int produce_material_id_2_;
		int[] produce_material_num_2_;
		int[] produce_material_rand_2_;
		int[] produce_material_num_max_2_;
		int produce_material_type_3_;
		int produce_material_id_3_;
		int[] produce_material_num_3_;
		int[] produce_material_rand_3_;
		int[] produce_material_num_max_3_;
		String unlock_condition_desc_;

		public home_strengthen_function_def()
			: base()
		{
		}

		public String name
		{
			get
			{
				return name_;
			}
		}

		public String desc
		{
			get
			{
				return desc_;
			}
		}

		public int res_id
		{
			get
			{
				return res_id_;
			}
		}

		public float position_x
		{
			get
			{
				return position_x_;
			}
		}

		public float position_y
		{
			get
			{
				return position_y_;
			}
		}

		public int lvl_current
		{
			get
			{
				return lvl_current_;
			}
		}

		public int lvl_max
		{
			get
			{
				return lvl_max_;
			}
		}

		public int[] produce_time
		{
			get
			{
				return produce_time_;
			}
		}

		public String produce_desc
		{
			get
			{
				return produce_desc_;
			}
		}

		public int produce_material_type_1
		{
			get
			{
				return produce_material_type_1_;
			}
		}

		public int produce_material_id_1
		{
			get
			{
				return produce_material_id_1_;
			}
		}

		public int[] produce_material_num_1
		{
			get
			{
				return produce_material_num_1_;
			}
		}

		public int[] produce_material_rand_1
		{
			get
			{
				return produce_material_rand_1_;
			}
		}

		public int[] produce_material_num_max_1
		{
			get
			{
				return produce_material_num_max_1_;
			}
		}

		public int produce_material_type_2
		{
			get
			{
				return produce_material_type_2_;
			}
		}

		public int produce_material_id_2
		{
			get
			{
				return produce_material_id_2_;
			}
		}

		public int[] produce_material_num_2
		{
			get
			{
				return produce_material_num_2_;
			}
		}

		public int[] produce_material_rand_2
		{
			get
			{
				return produce_material_rand_2_;
			}
		}

		public int[] produce_material_num_max_2
		{
			get
			{
				return produce_material_num_max_2_;
			}
		}

		public int produce_material_type_3
		{
			get
			{
				return produce_material_type_3_;
			}
		}

		public int produce_material_id_3
		{
			get
			{
				return produce_material_id_3_;
			}
		}

		public int[] produce_material_num_3
		{
			get
			{
				return produce_material_num_3_;
			}
		}

		public int[] produce_material_rand_3
		{
			get
			{
				return produce_material_rand_3_;
			}
		}

		public int[] produce_material_num_max_3
		{
			get
			{
				return produce_material_num_max_3_;
			}
		}

		public String unlock_condition_desc
		{
			get
			{
				return unlock_condition_desc_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			// Each group is read as type, id, num, rand, num_max, in the order group 1, group 2,
			// group 3. Reordering any group shifts all later values and the tail.
			id_ = bs.ReadInt32();
			name_ = bs.ReadString();
			desc_ = bs.ReadString();
			res_id_ = bs.ReadInt32();
			position_x_ = bs.ReadFloat();
			position_y_ = bs.ReadFloat();
			lvl_current_ = bs.ReadInt32();
			lvl_max_ = bs.ReadInt32();
			produce_time_ = bs.ReadInt32Array();
			produce_desc_ = bs.ReadString();
			produce_material_type_1_ = bs.ReadInt32();
			produce_material_id_1_ = bs.ReadInt32();
			produce_material_num_1_ = bs.ReadInt32Array();
			produce_material_rand_1_ = bs.ReadInt32Array();
			produce_material_num_max_1_ = bs.ReadInt32Array();
			produce_material_type_2_ = bs.ReadInt32();
			produce_material_id_2_ = bs.ReadInt32();
			produce_material_num_2_ = bs.ReadInt32Array();
			produce_material_rand_2_ = bs.ReadInt32Array();
			produce_material_num_max_2_ = bs.ReadInt32Array();
			produce_material_type_3_ = bs.ReadInt32();
			produce_material_id_3_ = bs.ReadInt32();
			produce_material_num_3_ = bs.ReadInt32Array();
			produce_material_rand_3_ = bs.ReadInt32Array();
			produce_material_num_max_3_ = bs.ReadInt32Array();
			// unlock_condition_desc_ is the last field before the tail, so every earlier read must
			// consume exactly its own bytes for the tail to line up.
			unlock_condition_desc_ = bs.ReadString();
			Int32 tail = bs.ReadInt32();
			// A tail other than 0x55AA leaves the row out of ms_table, and false is returned.
			if(tail == 0x55AA)
			{
				Add(this);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Keeps the first row for each id and logs any duplicate.
		/// </summary>
		public static bool Add(home_strengthen_function_def rec)
		{
			if (ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "home_strengthen_function_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		public static home_strengthen_function_def Get(int id)
		{
			home_strengthen_function_def value;
			if (ms_table.TryGetValue(id, out value))
			{
				return value;
			}
			Log.Error("no id:{0} in {1}.csv", id, "home_strengthen_function_def");
			return null;
		}

		public static CSVRecord create()
		{
			return new home_strengthen_function_def();
		}

		/// <summary>
		/// Shared by every instance of this type and public, so entries can be read or changed
		/// without going through Add and Get.
		/// </summary>
		public static System.Collections.Generic.Dictionary<int, home_strengthen_function_def> ms_table = new System.Collections.Generic.Dictionary<int, home_strengthen_function_def>();

	};
}
