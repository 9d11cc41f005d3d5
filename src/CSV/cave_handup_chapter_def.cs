/*
 * Holds one row of the cave_handup_chapter_def table: a resource id, x and y position arrays, and
 * two storey resource ids. The row is read from a BinaryStream and kept in a static dictionary by
 * id once its trailing Int32 equals 0x55AA.
 */
using System.Collections.Generic;
using libx;

namespace CSV
{
	public class cave_handup_chapter_def : CSVRecord
	{
		
		private int res_id_;
		/// <summary>
		/// position_x_ and position_y_ are read as two separate arrays. Nothing here checks that
		/// they have the same length, so pairing them by index relies on the data.
		/// </summary>
		private int[] position_x_;
		private int[] position_y_;
		private int normal_storey_res_id_;
		private int special_storey_res_id_;

		public static Dictionary<int, cave_handup_chapter_def> ms_table = new Dictionary<int, cave_handup_chapter_def>();

		public cave_handup_chapter_def()
		{
		}

		public int res_id
		{
			get { return res_id_; }
		}

		public int[] position_x
		{
			get { return position_x_; }
		}

		public int[] position_y
		{
			get { return position_y_; }
		}

		public int normal_storey_res_id
		{
			get { return normal_storey_res_id_; }
		}

		public int special_storey_res_id
		{
			get { return special_storey_res_id_; }
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			res_id_ = bs.ReadInt32();
			position_x_ = bs.ReadInt32Array();
			position_y_ = bs.ReadInt32Array();
			normal_storey_res_id_ = bs.ReadInt32();
			special_storey_res_id_ = bs.ReadInt32();

			int e = bs.ReadInt32();

			// Any other trailing value returns false without registering the row.
			if (e == 0x55AA) {
				cave_handup_chapter_def.Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(cave_handup_chapter_def rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				CSV.Log.Error("same id:{0} has existed in {1}.csv", rec.id, "cave_handup_chapter_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		
		public static cave_handup_chapter_def Get(int id)
		{
			cave_handup_chapter_def rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			}
			CSV.Log.Error("no id:{0} in {1}.csv", id, "cave_handup_chapter_def");
			return null;
		}

		public static CSVRecord create() {
			return new cave_handup_chapter_def ();
		}
	}
} // namespace CSV
