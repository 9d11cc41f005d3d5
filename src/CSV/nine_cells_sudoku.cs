/*
 * Holds one row of the nine_cells_sudoku table, read from a binary stream and kept in a static
 * dictionary keyed by id. ReadFromStream fills the fields in stream order, checks the closing
 * value 21930, and only then calls Add to register the row. Get later looks rows up by id. create
 * hands out blank instances whose fields stay at their defaults until ReadFromStream runs.
 */
using System.Collections.Generic;
namespace CSV
{
	public class nine_cells_sudoku : CSVRecord
	{
		private int[] sudoku_;
		private string res_name_;
		private int riddle_res_id_;
		private int riddle_res_x_radio_;
		private int riddle_res_y_radio_;
		private int distance_para_;
		private int reduce_food_;
		private int reduce_vigor_;
		public int[] sudoku { get { return sudoku_; } }
		public string res_name { get { return res_name_; } }
		public int riddle_res_id { get { return riddle_res_id_; } }
		public int riddle_res_x_radio { get { return riddle_res_x_radio_; } }
		public int riddle_res_y_radio { get { return riddle_res_y_radio_; } }
		public int distance_para { get { return distance_para_; } }
		public int reduce_food { get { return reduce_food_; } }
		public int reduce_vigor { get { return reduce_vigor_; } }
		public override  bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			// The array's length comes from the stream, and nothing here checks it.
			sudoku_ = bs.ReadInt32Array();
			res_name_ = bs.ReadString();
			riddle_res_id_ = bs.ReadInt32();
			riddle_res_x_radio_ = bs.ReadInt32();
			riddle_res_y_radio_ = bs.ReadInt32();
			distance_para_ = bs.ReadInt32();
			reduce_food_ = bs.ReadInt32();
			reduce_vigor_ = bs.ReadInt32();
			int endFlag = bs.ReadInt32();
			// A wrong marker returns false without registering the row, though the fields already
			// read stay set on this instance.
			if (endFlag == 21930)
			{
				Add(this);
				return true;
			}
			return false;
		}
		public static bool Add(nine_cells_sudoku rec)
		{
			if (ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "nine_cells_sudoku");
				return false;
			}
			else
			{
				ms_table.Add(rec.id, rec);
				return true;
			}
		}
		public static nine_cells_sudoku Get(int id)
		{
			nine_cells_sudoku res = null;
			if (ms_table.TryGetValue(id, out res))
			{
				return res;
			}
			Log.Error("no id:{0} in {1}.csv", id, "nine_cells_sudoku");
			return null;
		}
		public static Dictionary<int, nine_cells_sudoku> ms_table = new Dictionary<int, nine_cells_sudoku>();
		public static CSVRecord create()
		{
			return new nine_cells_sudoku();
		}
	}
}
