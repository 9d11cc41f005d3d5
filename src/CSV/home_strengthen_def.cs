/*
 * Row type with a name, a string array, positions, float and int values and an unlock description.
 * ReadFromStream reads the id and then each field in declaration order from a BinaryStream. It
 * registers the row through Add only when the trailing Int32 equals 0x55AA. Get returns stored
 * rows by id from the static ms_table.
 */
using System;

namespace CSV
{

	public class home_strengthen_def : CSVRecord
	{
		String name_;
		/// <summary>
		/// Unlike the other desc fields in this set, this one is a string array filled by
		/// ReadStringArray, and its getter returns the stored array itself.
		/// </summary>
		String[] desc_;
		int res_id_;
		float position_x_;
		float position_y_;
		float strengthen_device_abrasion_;
		/// <summary>
		/// A float array whose length comes from the stream, while the abrasion value before it is
		/// a single float.
		/// </summary>
		float[] strengthen_player_to_animal_attack_;
		int strengthen_building_attribute_;
		int strengthen_unlock_function_id_;
		int unlock_condition_;
		String unlock_condition_desc_;

		public home_strengthen_def()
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

		public String[] desc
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

		public float strengthen_device_abrasion
		{
			get
			{
				return strengthen_device_abrasion_;
			}
		}

		public float[] strengthen_player_to_animal_attack
		{
			get
			{
				return strengthen_player_to_animal_attack_;
			}
		}

		public int strengthen_building_attribute
		{
			get
			{
				return strengthen_building_attribute_;
			}
		}

		public int strengthen_unlock_function_id
		{
			get
			{
				return strengthen_unlock_function_id_;
			}
		}

		public int unlock_condition
		{
			get
			{
				return unlock_condition_;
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
			id_ = bs.ReadInt32();
			name_ = bs.ReadString();
			// ReadStringArray must be used here. A single ReadString would consume a different
			// layout and misalign every later field and the tail.
			desc_ = bs.ReadStringArray();
			res_id_ = bs.ReadInt32();
			position_x_ = bs.ReadFloat();
			position_y_ = bs.ReadFloat();
			strengthen_device_abrasion_ = bs.ReadFloat();
			strengthen_player_to_animal_attack_ = bs.ReadFloatArray();
			strengthen_building_attribute_ = bs.ReadInt32();
			strengthen_unlock_function_id_ = bs.ReadInt32();
			unlock_condition_ = bs.ReadInt32();
			unlock_condition_desc_ = bs.ReadString();
			Int32 tail = bs.ReadInt32();
			if(tail == 0x55AA)
			{
				Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(home_strengthen_def rec)
		{
			if (ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "home_strengthen_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		/// <summary>
		/// Returns null after logging when the id is missing.
		/// </summary>
		public static home_strengthen_def Get(int id)
		{
			home_strengthen_def value;
			if (ms_table.TryGetValue(id, out value))
			{
				return value;
			}
			Log.Error("no id:{0} in {1}.csv", id, "home_strengthen_def");
			return null;
		}

		public static CSVRecord create()
		{
			return new home_strengthen_def();
		}

		public static System.Collections.Generic.Dictionary<int, home_strengthen_def> ms_table = new System.Collections.Generic.Dictionary<int, home_strengthen_def>();

	};
}
