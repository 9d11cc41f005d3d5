/*
 * Row type holding a description and two float ratios. ReadFromStream reads them after the id and
 * accepts the row only if the trailing Int32 equals 0x55AA. Accepted rows go into the static
 * ms_table, where Get returns them by id.
 */
using System;

namespace CSV
{

	public class game_guide_def : CSVRecord
	{
		String desc_;
		float x_ratio_;
		float y_ratio_;

		public game_guide_def()
			: base()
		{
		}

		public String desc
		{
			get
			{
				return desc_;
			}
		}

		public float x_ratio
		{
			get
			{
				return x_ratio_;
			}
		}

		public float y_ratio
		{
			get
			{
				return y_ratio_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			desc_ = bs.ReadString();
			// The reader must match the stream layout. Reading these with ReadInt32 instead of
			// ReadFloat would misinterpret the values and could shift the tail check.
			x_ratio_ = bs.ReadFloat();
			y_ratio_ = bs.ReadFloat();
			Int32 tail = bs.ReadInt32();
			if(tail == 0x55AA)
			{
				Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(game_guide_def rec)
		{
			if (ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "game_guide_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		public static game_guide_def Get(int id)
		{
			game_guide_def value;
			if (ms_table.TryGetValue(id, out value))
			{
				return value;
			}
			Log.Error("no id:{0} in {1}.csv", id, "game_guide_def");
			return null;
		}

		public static CSVRecord create()
		{
			return new game_guide_def();
		}

		public static System.Collections.Generic.Dictionary<int, game_guide_def> ms_table = new System.Collections.Generic.Dictionary<int, game_guide_def>();

	};
}
