/*
 * Loads system_first_pay_def rows (two strings followed by recharge_num and drop_id) into the
 * static ms_table keyed by id. A row is accepted only when the int after drop_id equals 0x55AA.
 */
using System.Collections.Generic;

namespace CSV
{
	public class system_first_pay_def : CSVRecord
	{
		private string recharge_name_;
		private string recharge_desc_;
		private int recharge_num_;
		private int drop_id_;

		public static Dictionary<int, system_first_pay_def> ms_table = new Dictionary<int, system_first_pay_def>();

		public system_first_pay_def()
		{
		}

		public string recharge_name
		{
			get { return recharge_name_; }
		}

		public string recharge_desc
		{
			get { return recharge_desc_; }
		}

		public int recharge_num
		{
			get { return recharge_num_; }
		}

		public int drop_id
		{
			get { return drop_id_; }
		}

		/// <summary>
		/// A false return means the check value did not match. The fields are already overwritten
		/// by then, but the record is not stored.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			recharge_name_ = bs.ReadString();
			recharge_desc_ = bs.ReadString();
			recharge_num_ = bs.ReadInt32();
			drop_id_ = bs.ReadInt32();

			int e = bs.ReadInt32();

			if (e == 0x55AA) {
				system_first_pay_def.Add(this);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Duplicate ids never replace a stored row; they are logged and refused.
		/// </summary>
		public static bool Add(system_first_pay_def rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				CSV.Log.Error("same id:{0} has existed in {1}.csv", rec.id, "system_first_pay_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		
		/// <summary>
		/// Missing ids are logged and give null rather than throwing.
		/// </summary>
		public static system_first_pay_def Get(int id)
		{
			system_first_pay_def rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			}
			CSV.Log.Error("no id:{0} in {1}.csv", id, "system_first_pay_def");
			return null;
		}

		public static CSVRecord create() {
			return new system_first_pay_def ();
		}
	}
} // namespace CSV
