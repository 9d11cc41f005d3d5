/*
 * Reads one part_respond_exchange_normal row from a binary stream: an exchange id and time, one
 * reward given as type, id and count, the needed items as three int arrays, and a display value.
 * After these fields the stream must hold 21930 for the row to be added to the static ms_table by
 * id. Get returns the row later, or null if it is missing.
 */
using System.Collections.Generic;
namespace CSV
{
	public class part_respond_exchange_normal : CSVRecord
	{
		private int exchange_normal_id_;
		private int exchange_normal_time_;
		private int reward_auxiliary_type_;
		private int reward_auxiliary_id_;
		private int reward_auxiliary_num_;
		/// <summary>
		/// The needed items come as three separate arrays, and nothing here checks that their
		/// lengths match.
		/// </summary>
		private int[] need_auxiliary_type_;
		private int[] need_auxiliary_id_;
		private int[] need_auxiliary_num_;
		private int is_display_;
		public int exchange_normal_id { get { return exchange_normal_id_; } }
		public int exchange_normal_time { get { return exchange_normal_time_; } }
		public int reward_auxiliary_type { get { return reward_auxiliary_type_; } }
		public int reward_auxiliary_id { get { return reward_auxiliary_id_; } }
		public int reward_auxiliary_num { get { return reward_auxiliary_num_; } }
		public int[] need_auxiliary_type { get { return need_auxiliary_type_; } }
		public int[] need_auxiliary_id { get { return need_auxiliary_id_; } }
		public int[] need_auxiliary_num { get { return need_auxiliary_num_; } }
		public int is_display { get { return is_display_; } }
		public override  bool ReadFromStream(BinaryStream bs)
		{
			// id_ is the inherited key that Add and Get use; it is read first and must be unique
			// across the table.
			id_ = bs.ReadInt32();
			exchange_normal_id_ = bs.ReadInt32();
			exchange_normal_time_ = bs.ReadInt32();
			reward_auxiliary_type_ = bs.ReadInt32();
			reward_auxiliary_id_ = bs.ReadInt32();
			reward_auxiliary_num_ = bs.ReadInt32();
			need_auxiliary_type_ = bs.ReadInt32Array();
			need_auxiliary_id_ = bs.ReadInt32Array();
			need_auxiliary_num_ = bs.ReadInt32Array();
			is_display_ = bs.ReadInt32();
			int endFlag = bs.ReadInt32();
			if (endFlag == 21930)
			{
				Add(this);
				return true;
			}
			return false;
		}
		public static bool Add(part_respond_exchange_normal rec)
		{
			if (ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "part_respond_exchange_normal");
				return false;
			}
			else
			{
				ms_table.Add(rec.id, rec);
				return true;
			}
		}
		public static part_respond_exchange_normal Get(int id)
		{
			part_respond_exchange_normal res = null;
			if (ms_table.TryGetValue(id, out res))
			{
				return res;
			}
			Log.Error("no id:{0} in {1}.csv", id, "part_respond_exchange_normal");
			return null;
		}
		public static Dictionary<int, part_respond_exchange_normal> ms_table = new Dictionary<int, part_respond_exchange_normal>();
		public static CSVRecord create()
		{
			return new part_respond_exchange_normal();
		}
	}
}
