/*
 * Holds one altar_def row: a name and description, five material slots each given as a type and
 * id, an instance id, two float ratios, a distance parameter, and food and vigor reductions.
 * ReadFromStream reads these as flat fields in a fixed order, with no arrays. It then checks a
 * trailing marker and stores the row in the static ms_table only on a match. Get returns stored
 * rows by id and logs a miss.
 */
using System.Collections.Generic;

namespace CSV
{
	public class altar_def : CSVRecord
	{
		private string name_;
		private string desc_;
		private int position_1_material_type_;
		private int position_1_material_id_;
		private int position_2_material_type_;
		private int position_2_material_id_;
		private int position_3_material_type_;
		private int position_3_material_id_;
		private int position_4_material_type_;
		private int position_4_material_id_;
		private int position_5_material_type_;
		private int position_5_material_id_;
		private int instance_id_;
		private float x_radio_;
		private float y_radio_;
		private int distance_para_;
		private int reduce_food_;
		private int reduce_vigor_;

		public altar_def(){}

		public string name
		{
			get{ return name_; }
		}
		public string desc
		{
			get{ return desc_; }
		}
		public int position_1_material_type
		{
			get{ return position_1_material_type_; }
		}
		public int position_1_material_id
		{
			get{ return position_1_material_id_; }
		}
		public int position_2_material_type
		{
			get{ return position_2_material_type_; }
		}
		public int position_2_material_id
		{
			get{ return position_2_material_id_; }
		}
		public int position_3_material_type
		{
			get{ return position_3_material_type_; }
		}
		public int position_3_material_id
		{
			get{ return position_3_material_id_; }
		}
		public int position_4_material_type
		{
			get{ return position_4_material_type_; }
		}
		public int position_4_material_id
		{
			get{ return position_4_material_id_; }
		}
		public int position_5_material_type
		{
			get{ return position_5_material_type_; }
		}
		public int position_5_material_id
		{
			get{ return position_5_material_id_; }
		}
		public int instance_id
		{
			get{ return instance_id_; }
		}
		public float x_radio
		{
			get{ return x_radio_; }
		}
		public float y_radio
		{
			get{ return y_radio_; }
		}
		public int distance_para
		{
			get{ return distance_para_; }
		}
		public int reduce_food
		{
			get{ return reduce_food_; }
		}
		public int reduce_vigor
		{
			get{ return reduce_vigor_; }
		}


		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			name_ = bs.ReadString();
			desc_ = bs.ReadString();
			// Each slot is read as type then id, for slots one through five in turn; swapping any
			// pair would shift every later field.
			position_1_material_type_ = bs.ReadInt32();
			position_1_material_id_ = bs.ReadInt32();
			position_2_material_type_ = bs.ReadInt32();
			position_2_material_id_ = bs.ReadInt32();
			position_3_material_type_ = bs.ReadInt32();
			position_3_material_id_ = bs.ReadInt32();
			position_4_material_type_ = bs.ReadInt32();
			position_4_material_id_ = bs.ReadInt32();
			position_5_material_type_ = bs.ReadInt32();
			position_5_material_id_ = bs.ReadInt32();
			instance_id_ = bs.ReadInt32();
			// The two ratios are the only float fields in this row. They sit between integer
			// fields and are read with ReadFloat, so their position matters for every read after
			// them.
			x_radio_ = bs.ReadFloat();
			y_radio_ = bs.ReadFloat();
			distance_para_ = bs.ReadInt32();
			reduce_food_ = bs.ReadInt32();
			reduce_vigor_ = bs.ReadInt32();
			
			// The marker comes after reduce_vigor; a mismatch returns false and the row is not
			// stored.
			int tail = bs.ReadInt32();
			if(tail == 0x55aa)
			{
				Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(altar_def rec)
		{
			if(ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "altar_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		/// <summary>
		/// Example: if ms_table holds ids 1 and 2, Get(3) logs "no id:3 in altar_def.csv" and
		/// returns null.
		/// </summary>
		public static altar_def Get(int id)
		{
			altar_def ret = null;
			if(ms_table.TryGetValue(id, out ret))
			{
				return ret;
			}else
				Log.Error("no id:{0} in {1}.csv", id, "altar_def");
			return null;
		}

		/// <summary>
		/// Gives a new empty altar_def as a CSVRecord, holding only default values until
		/// ReadFromStream runs on it.
		/// </summary>
		public static CSVRecord create() { return new altar_def(); }
		public static Dictionary<int, altar_def> ms_table = new Dictionary<int, altar_def>();

	}
}
