/*
 * Row type pairing a float value with a tip string. ReadFromStream reads id, value and tip, and
 * only a row ending in the 0x55AA tail is registered in the static ms_table that Get searches by
 * id.
 */
using System;

namespace CSV
{

	public class game_para : CSVRecord
	{
		float para_;
		String tips_;

		public game_para()
			: base()
		{
		}

		public float para
		{
			get
			{
				return para_;
			}
		}

		public String tips
		{
			get
			{
				return tips_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			para_ = bs.ReadFloat();
			tips_ = bs.ReadString();
			Int32 tail = bs.ReadInt32();
			if(tail == 0x55AA)
			{
				Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(game_para rec)
		{
			if (ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "game_para");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		/// <summary>
		/// Unknown ids are logged and yield null, so callers must handle a missing value
		/// themselves.
		/// </summary>
		public static game_para Get(int id)
		{
			game_para value;
			if (ms_table.TryGetValue(id, out value))
			{
				return value;
			}
			Log.Error("no id:{0} in {1}.csv", id, "game_para");
			return null;
		}

		public static CSVRecord create()
		{
			return new game_para();
		}

		public static System.Collections.Generic.Dictionary<int, game_para> ms_table = new System.Collections.Generic.Dictionary<int, game_para>();

	};
}
