/*
 * Turns each auxiliary item row of a binary stream into an object and keeps every accepted row in
 * a static table keyed by id. ReadFromStream reads the id and the fields in a fixed order and
 * checks a trailing marker before the row is registered through Add. Get then serves lookups, so
 * rows must be read before any Get.
 */
namespace CSV {
using System.Collections.Generic;

public class item_auxiliary_def : CSVRecord {
	///辅助道具名
	private string auxiliary_name_;
	///描述
	private string auxiliary_desc_;
	///辅助类型
	private int auxiliary_type_;
	///效果参数1
	private float type_para1_;
	///效果参数2
	private float type_para2_;
	///效果参数3
	private float type_para3_;
	///效果参数4
	private float type_para4_;
	///效果参数5
	private float type_para5_;
	///售价
	private int sell_value_;

	public item_auxiliary_def () {
	}

	///辅助道具名
	public string auxiliary_name { get { return auxiliary_name_; } }
	///描述
	public string auxiliary_desc { get { return auxiliary_desc_; } }
	///辅助类型
	public int auxiliary_type { get { return auxiliary_type_; } }
	///效果参数1
	public float type_para1 { get { return type_para1_; } }
	///效果参数2
	public float type_para2 { get { return type_para2_; } }
	///效果参数3
	public float type_para3 { get { return type_para3_; } }
	///效果参数4
	public float type_para4 { get { return type_para4_; } }
	///效果参数5
	public float type_para5 { get { return type_para5_; } }
	///售价
	public int sell_value { get { return sell_value_; } }

	/// <summary>
	/// All instances share this table, and only Add writes to it, so it holds one entry per id.
	/// </summary>
	public static Dictionary<int, item_auxiliary_def> ms_table = new Dictionary<int, item_auxiliary_def>();

	public override bool ReadFromStream(BinaryStream bs)
	{
		// The id comes first and the fields follow in stream order. A read out of order shifts
		// every later value and breaks the marker check.
		id_ = bs.ReadInt32();
	///辅助道具名
	auxiliary_name_ = bs.ReadString();
	///描述
	auxiliary_desc_ = bs.ReadString();
	///辅助类型
	auxiliary_type_ = bs.ReadInt32();
	///效果参数1
	type_para1_ = bs.ReadFloat();
	///效果参数2
	type_para2_ = bs.ReadFloat();
	///效果参数3
	type_para3_ = bs.ReadFloat();
	///效果参数4
	type_para4_ = bs.ReadFloat();
	///效果参数5
	type_para5_ = bs.ReadFloat();
	///售价
	sell_value_ = bs.ReadInt32();
		// The row counts only if the int after the last field equals 21930. Otherwise this returns
		// false and the row is not stored, though its fields are already filled.
		int readEndFlag = bs.ReadInt32();
		if (readEndFlag != 21930)
			return false;
		
		// Add's result is not used, so a duplicate id is logged and dropped while this method
		// still returns true.
		Add(this);

		return true;
	}

	public static bool Add(item_auxiliary_def rec)
	{
		// If id 3 is already stored, a second row with id 3 is logged and rejected, and the first
		// row stays.
		if (ms_table.ContainsKey(rec.id)) {
			Log.Error("same id:{0} has existed in {1}.csv", rec.id, "item_auxiliary_def");
			return false;
		}
		ms_table.Add(rec.id, rec);
		return true;
	}
	
	public static item_auxiliary_def Get(int id)
	{
		item_auxiliary_def rec;
		if (ms_table.TryGetValue(id, out rec)) {
			return rec;
		}
		// An unknown id logs an error on every call and returns null, which callers have to check.
		Log.Error("no id:{0} in {1}.csv", id, "item_auxiliary_def");
		return null;
	}

	public static CSVRecord create()
	{
		return new item_auxiliary_def();
	}
}

}
