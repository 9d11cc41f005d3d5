/*
 * Reads one part_respond_exchange_special row: an exchange type, a single reward given as type, id
 * and count, a train star number, and the needed items as three int arrays. ReadFromStream
 * requires the closing value 21930 before passing the row to Add. Add keeps only the first row for
 * each id in the static ms_table.
 */
using System.Collections.Generic;
namespace CSV
{
	public class part_respond_exchange_special : CSVRecord
	{
		private int exchange_type_;
		private int reward_auxiliary_type_;
		private int reward_auxiliary_id_;
		private int reward_auxiliary_num_;
		private int train_star_num_;
		private int[] need_auxiliary_type_;
		private int[] need_auxiliary_id_;
		private int[] need_auxiliary_num_;
		public int exchange_type { get { return exchange_type_; } }
		public int reward_auxiliary_type { get { return reward_auxiliary_type_; } }
		public int reward_auxiliary_id { get { return reward_auxiliary_id_; } }
		public int reward_auxiliary_num { get { return reward_auxiliary_num_; } }
		public int train_star_num { get { return train_star_num_; } }
		public int[] need_auxiliary_type { get { return need_auxiliary_type_; } }
		public int[] need_auxiliary_id { get { return need_auxiliary_id_; } }
		public int[] need_auxiliary_num { get { return need_auxiliary_num_; } }
		public override  bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			exchange_type_ = bs.ReadInt32();
			reward_auxiliary_type_ = bs.ReadInt32();
			reward_auxiliary_id_ = bs.ReadInt32();
			reward_auxiliary_num_ = bs.ReadInt32();
			// train_star_num_ sits between the reward fields and the need arrays, unlike the
			// layout of the normal exchange table; this order must be kept whenever the stream
			// format changes.
			train_star_num_ = bs.ReadInt32();
			need_auxiliary_type_ = bs.ReadInt32Array();
			need_auxiliary_id_ = bs.ReadInt32Array();
			need_auxiliary_num_ = bs.ReadInt32Array();
			// This value is read even when earlier fields were misread, so a layout mismatch first
			// shows up here.
			int endFlag = bs.ReadInt32();
			if (endFlag == 21930)
			{
				Add(this);
				return true;
			}
			return false;
		}
		public static bool Add(part_respond_exchange_special rec)
		{
			if (ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "part_respond_exchange_special");
				return false;
			}
			else
			{
				ms_table.Add(rec.id, rec);
				return true;
			}
		}
		/// <summary>
		/// Returns null and logs 'no id' when the id was never loaded or its row was rejected.
		/// </summary>
		public static part_respond_exchange_special Get(int id)
		{
			part_respond_exchange_special res = null;
			if (ms_table.TryGetValue(id, out res))
			{
				return res;
			}
			Log.Error("no id:{0} in {1}.csv", id, "part_respond_exchange_special");
			return null;
		}
		public static Dictionary<int, part_respond_exchange_special> ms_table = new Dictionary<int, part_respond_exchange_special>();
		public static CSVRecord create()
		{
			return new part_respond_exchange_special();
		}
	}
}
