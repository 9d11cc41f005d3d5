/*
 * Reads rows that each pair a map id and a condition with the search points they grant, and stores
 * them in a static id-keyed table. ReadFromStream fills the fields and checks the trailing marker
 * before Add stores the row. Get looks rows up by id.
 */
namespace CSV
{
	using System.Collections.Generic;
	
	public class lostland_searching : CSVRecord
	{
///地图编号
private int map_;
///积分获得说明
private string desc_;
///触发条件
private int term_ids_;
///参数1
private int term_paras1_;
///参数2
private int term_paras2_;
///参数3
private int term_paras3_;
///获得搜索点数
private int searching_point_;
		
public lostland_searching() {
}

///地图编号
public int map { get { return map_; } }
///积分获得说明
public string desc { get { return desc_; } }
///触发条件
public int term_ids { get { return term_ids_; } }
///参数1
public int term_paras1 { get { return term_paras1_; } }
///参数2
public int term_paras2 { get { return term_paras2_; } }
///参数3
public int term_paras3 { get { return term_paras3_; } }
///获得搜索点数
public int searching_point { get { return searching_point_; } }

		public static Dictionary<int, lostland_searching> ms_table = new Dictionary<int, lostland_searching>();

		public override bool ReadFromStream(BinaryStream bs)
		{
			// term_ids_ is read with ReadInt32, so it holds one int rather than an array. The
			// three parameters after it are ints too.
			id_ = bs.ReadInt32();
///地图编号
map_ = bs.ReadInt32();
///积分获得说明
desc_ = bs.ReadString();
///触发条件
term_ids_ = bs.ReadInt32();
///参数1
term_paras1_ = bs.ReadInt32();
///参数2
term_paras2_ = bs.ReadInt32();
///参数3
term_paras3_ = bs.ReadInt32();
///获得搜索点数
searching_point_ = bs.ReadInt32();
			// Any trailing value other than 21930 makes this return false without adding the row.
			int readEndFlag = bs.ReadInt32();
			if (readEndFlag != 21930)
				return false;

			Add(this);
			
			return true;
		}

		public static bool Add(lostland_searching rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				// When the id is already stored, the new row is logged and left out.
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "lostland_searching");
				return false;
			}
			ms_table.Add(rec.id, rec);
			
			return true;
		}
		
		public static lostland_searching Get(int id)
		{
			lostland_searching rec;
			if (ms_table.TryGetValue(id, out rec)) {
				return rec;
			}
			// Unknown ids log an error and come back as null.
			Log.Error("no id:{0} in {1}.csv", id, "lostland_searching");
			return null;
		}

		public static CSVRecord create()
		{
			return new lostland_searching();
		}
	}
}
