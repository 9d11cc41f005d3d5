/*
 * Loads system_chapter2_def rows, each with two strings, a storey_max, a float x/y position and
 * three more ints. Every row that passes the 0x55AA trailing check is stored in ms_table keyed by
 * id. Get reads them back, returning null and logging when an id is missing.
 */
using System.Collections.Generic;

namespace CSV
{
	public class system_chapter2_def : CSVRecord
	{
		private string name_;
		private string desc_;
		private int storey_max_;
		private float position_x_;
		private float position_y_;
		private int distance_para_;
		private int reduce_food_;
		private int reduce_vigor_;

		public static Dictionary<int, system_chapter2_def> ms_table = new Dictionary<int, system_chapter2_def>();

		public system_chapter2_def()
		{
		}

		public string name
		{
			get { return name_; }
		}

		public string desc
		{
			get { return desc_; }
		}

		public int storey_max
		{
			get { return storey_max_; }
		}

		public float position_x
		{
			get { return position_x_; }
		}

		public float position_y
		{
			get { return position_y_; }
		}

		public int distance_para
		{
			get { return distance_para_; }
		}

		public int reduce_food
		{
			get { return reduce_food_; }
		}

		public int reduce_vigor
		{
			get { return reduce_vigor_; }
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			name_ = bs.ReadString();
			desc_ = bs.ReadString();
			storey_max_ = bs.ReadInt32();
			// position_x and position_y are the only floats. They sit between storey_max and
			// distance_para, so the read types must stay in this order to line up with the stream.
			position_x_ = bs.ReadFloat();
			position_y_ = bs.ReadFloat();
			distance_para_ = bs.ReadInt32();
			reduce_food_ = bs.ReadInt32();
			reduce_vigor_ = bs.ReadInt32();

			int e = bs.ReadInt32();

			if (e == 0x55AA) {
				system_chapter2_def.Add(this);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns false and keeps the earlier row when the id is already stored.
		/// </summary>
		public static bool Add(system_chapter2_def rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				CSV.Log.Error("same id:{0} has existed in {1}.csv", rec.id, "system_chapter2_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		
		public static system_chapter2_def Get(int id)
		{
			system_chapter2_def rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			}
			CSV.Log.Error("no id:{0} in {1}.csv", id, "system_chapter2_def");
			return null;
		}

		public static CSVRecord create() {
			return new system_chapter2_def ();
		}
	}
} // namespace CSV
