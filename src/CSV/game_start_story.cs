/*
 * Row type holding a display type, one parameter, a description and an integer picture value.
 * ReadFromStream reads them after the id in declaration order. The row is added to the static
 * ms_table only if the trailing Int32 equals 0x55AA. Get then returns it by id, or logs and
 * returns null.
 */
using System;

namespace CSV
{

	public class game_start_story : CSVRecord
	{
		int show_type_;
		int show_type_para1_;
		String desc_;
		int picture_;

		public game_start_story()
			: base()
		{
		}

		public int show_type
		{
			get
			{
				return show_type_;
			}
		}

		public int show_type_para1
		{
			get
			{
				return show_type_para1_;
			}
		}

		public String desc
		{
			get
			{
				return desc_;
			}
		}

		public int picture
		{
			get
			{
				return picture_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			show_type_ = bs.ReadInt32();
			show_type_para1_ = bs.ReadInt32();
			// The string sits between integer fields, so this read must stay in this position for
			// picture_ and the tail to come from the right place.
			desc_ = bs.ReadString();
			picture_ = bs.ReadInt32();
			Int32 tail = bs.ReadInt32();
			if(tail == 0x55AA)
			{
				Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(game_start_story rec)
		{
			if (ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "game_start_story");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		public static game_start_story Get(int id)
		{
			game_start_story value;
			if (ms_table.TryGetValue(id, out value))
			{
				return value;
			}
			Log.Error("no id:{0} in {1}.csv", id, "game_start_story");
			return null;
		}

		public static CSVRecord create()
		{
			return new game_start_story();
		}

		public static System.Collections.Generic.Dictionary<int, game_start_story> ms_table = new System.Collections.Generic.Dictionary<int, game_start_story>();

	};
}
