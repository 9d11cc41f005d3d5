/*
 * Reads monster drop rows of four ints after the id into a static id-keyed table, which Get then
 * serves.
 */
namespace CSV
{
	using System.Collections.Generic;
	
	public class lostland_monster_def : CSVRecord
	{
///怪物掉落编号
private int monster_id_;
///掉落编号
private int drop_id_;
///掉落编号
private int drop_extra_id_;
///掉落地图编号
private int monster_map_;
		
public lostland_monster_def() {
}

///怪物掉落编号
public int monster_id { get { return monster_id_; } }
///掉落编号
public int drop_id { get { return drop_id_; } }
///掉落编号
public int drop_extra_id { get { return drop_extra_id_; } }
///掉落地图编号
public int monster_map { get { return monster_map_; } }

		public static Dictionary<int, lostland_monster_def> ms_table = new Dictionary<int, lostland_monster_def>();

		public override bool ReadFromStream(BinaryStream bs)
		{
			// The four ints follow the id in this fixed order, which must match the stream.
			id_ = bs.ReadInt32();
///怪物掉落编号
monster_id_ = bs.ReadInt32();
///掉落编号
drop_id_ = bs.ReadInt32();
///掉落编号
drop_extra_id_ = bs.ReadInt32();
///掉落地图编号
monster_map_ = bs.ReadInt32();
			// Unless the next int is 21930, the row is rejected and not stored.
			int readEndFlag = bs.ReadInt32();
			if (readEndFlag != 21930)
				return false;

			Add(this);
			
			return true;
		}

		public static bool Add(lostland_monster_def rec)
		{
			// A row whose id is already present is logged and skipped. The first row is kept.
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "lostland_monster_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			
			return true;
		}
		
		public static lostland_monster_def Get(int id)
		{
			lostland_monster_def rec;
			if (ms_table.TryGetValue(id, out rec)) {
				return rec;
			}
			// Returns null after logging when the id is absent.
			Log.Error("no id:{0} in {1}.csv", id, "lostland_monster_def");
			return null;
		}

		public static CSVRecord create()
		{
			return new lostland_monster_def();
		}
	}
}
