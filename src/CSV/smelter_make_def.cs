/*
 * Loads smelter_make_def rows, each an id and one equipment_id, from a binary stream and registers
 * accepted rows in ms_table for Get to find by id.
 */
using System.Collections.Generic;

namespace CSV
{
	public class smelter_make_def : CSVRecord
	{
		private int equipment_id_;

		public static Dictionary<int, smelter_make_def> ms_table = new Dictionary<int, smelter_make_def>();

		public smelter_make_def()
		{
		}

		public int equipment_id
		{
			get { return equipment_id_; }
		}

		/// <summary>
		/// Reads exactly three ints per row: id, equipment_id and the check value, which must be
		/// 0x55AA.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			equipment_id_ = bs.ReadInt32();

			int e = bs.ReadInt32();

			if (e == 0x55AA) {
				smelter_make_def.Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(smelter_make_def rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				CSV.Log.Error("same id:{0} has existed in {1}.csv", rec.id, "smelter_make_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		
		/// <summary>
		/// Logs and returns null for an unknown id.
		/// </summary>
		public static smelter_make_def Get(int id)
		{
			smelter_make_def rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			}
			CSV.Log.Error("no id:{0} in {1}.csv", id, "smelter_make_def");
			return null;
		}

		public static CSVRecord create() {
			return new smelter_make_def ();
		}
	}
} // namespace CSV
