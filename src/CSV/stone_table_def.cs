/*
 * Loads stone_table_def rows from a binary stream. Each row holds an id and name, a ratio pair,
 * three x/y position pairs with a position_r value, then three ints for the lock material and drop
 * ids. Rows whose trailing int equals 0x55AA go into ms_table for Get to return by id; otherwise
 * ReadFromStream returns false and the row is not stored.
 */
using System.Collections.Generic;

namespace CSV
{
	public class stone_table_def : CSVRecord
	{
		private string name_;
		private float stone_table_ratio_x_;
		private float stone_table_ratio_y_;
		private float position_1_x_;
		private float position_1_y_;
		private float position_2_x_;
		private float position_2_y_;
		private float position_3_x_;
		private float position_3_y_;
		private float position_r_;
		private int lock_material_type_;
		private int lock_material_id_;
		private int stone_table_drop_id_;

		public static Dictionary<int, stone_table_def> ms_table = new Dictionary<int, stone_table_def>();

		public stone_table_def()
		{
		}

		public string name
		{
			get { return name_; }
		}

		public float stone_table_ratio_x
		{
			get { return stone_table_ratio_x_; }
		}

		public float stone_table_ratio_y
		{
			get { return stone_table_ratio_y_; }
		}

		public float position_1_x
		{
			get { return position_1_x_; }
		}

		public float position_1_y
		{
			get { return position_1_y_; }
		}

		public float position_2_x
		{
			get { return position_2_x_; }
		}

		public float position_2_y
		{
			get { return position_2_y_; }
		}

		public float position_3_x
		{
			get { return position_3_x_; }
		}

		public float position_3_y
		{
			get { return position_3_y_; }
		}

		public float position_r
		{
			get { return position_r_; }
		}

		public int lock_material_type
		{
			get { return lock_material_type_; }
		}

		public int lock_material_id
		{
			get { return lock_material_id_; }
		}

		public int stone_table_drop_id
		{
			get { return stone_table_drop_id_; }
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			name_ = bs.ReadString();
			// Every pair is read x first, then y. Swapping two reads would silently swap
			// coordinates, since both are floats and nothing checks them.
			stone_table_ratio_x_ = bs.ReadFloat();
			stone_table_ratio_y_ = bs.ReadFloat();
			position_1_x_ = bs.ReadFloat();
			position_1_y_ = bs.ReadFloat();
			position_2_x_ = bs.ReadFloat();
			position_2_y_ = bs.ReadFloat();
			position_3_x_ = bs.ReadFloat();
			position_3_y_ = bs.ReadFloat();
			position_r_ = bs.ReadFloat();
			// The ints start only after all nine floats, so the float count above fixes where they
			// are read from.
			lock_material_type_ = bs.ReadInt32();
			lock_material_id_ = bs.ReadInt32();
			stone_table_drop_id_ = bs.ReadInt32();

			int e = bs.ReadInt32();

			if (e == 0x55AA) {
				stone_table_def.Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(stone_table_def rec)
		{
			// A repeated id keeps the first row and logs an error.
			if (ms_table.ContainsKey(rec.id)) {
				CSV.Log.Error("same id:{0} has existed in {1}.csv", rec.id, "stone_table_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		
		public static stone_table_def Get(int id)
		{
			stone_table_def rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			}
			// Callers get null for an id that was never loaded.
			CSV.Log.Error("no id:{0} in {1}.csv", id, "stone_table_def");
			return null;
		}

		public static CSVRecord create() {
			return new stone_table_def ();
		}
	}
} // namespace CSV
