/*
 * Loads system_mall_authority_function_def rows (two strings, a function_type int and three
 * floats) into ms_table by id. Only rows whose trailing int is 0x55AA are accepted.
 */
using System.Collections.Generic;

namespace CSV
{
	public class system_mall_authority_function_def : CSVRecord
	{
		private string name_;
		private string desc_;
		private int function_type_;
		/// <summary>
		/// The stream holds three floats per row: para1, para2 and para5, in that order. This
		/// record has no para3 or para4, so para5 is read directly after para2.
		/// </summary>
		private float para1_;
		private float para2_;
		private float para5_;

		public static Dictionary<int, system_mall_authority_function_def> ms_table = new Dictionary<int, system_mall_authority_function_def>();

		public system_mall_authority_function_def()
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

		public int function_type
		{
			get { return function_type_; }
		}

		public float para1
		{
			get { return para1_; }
		}

		public float para2
		{
			get { return para2_; }
		}

		public float para5
		{
			get { return para5_; }
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			name_ = bs.ReadString();
			desc_ = bs.ReadString();
			function_type_ = bs.ReadInt32();
			para1_ = bs.ReadFloat();
			para2_ = bs.ReadFloat();
			// para5_ is the last field before the check value, so a new float column would need
			// its read placed where it sits in the stream.
			para5_ = bs.ReadFloat();

			int e = bs.ReadInt32();

			if (e == 0x55AA) {
				system_mall_authority_function_def.Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(system_mall_authority_function_def rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				CSV.Log.Error("same id:{0} has existed in {1}.csv", rec.id, "system_mall_authority_function_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		
		public static system_mall_authority_function_def Get(int id)
		{
			system_mall_authority_function_def rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			}
			CSV.Log.Error("no id:{0} in {1}.csv", id, "system_mall_authority_function_def");
			return null;
		}

		public static CSVRecord create() {
			return new system_mall_authority_function_def ();
		}
	}
} // namespace CSV
