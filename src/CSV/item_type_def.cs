/*
 * Reads item type rows and registers each accepted row in a static id-keyed table. A row holds a
 * name, four tip strings, int flags and an int array. ReadFromStream fills the fields and then
 * hands the row to Add. Get reads the same table and returns null with a logged error for unknown
 * ids.
 */
namespace CSV {
using System.Collections.Generic;

public class item_type_def : CSVRecord {
	///道具类型名
	private string type_name_;
	///详细说明1
	private string type_tips1_;
	///详细说明2
	private string type_tips2_;
	///详细说明3
	private string type_tips3_;
	///详细说明4
	private string type_tips4_;
	///背包类型
	private int bag_type_;
	///是否堆叠
	private int is_stack_;
	///是否可出售
	private int is_sell_;
	///是否可使用
	private int is_use_;
	///使用干涉类型
	private int[] is_intrude_;

	public item_type_def () {
	}

	///道具类型名
	public string type_name { get { return type_name_; } }
	///详细说明1
	public string type_tips1 { get { return type_tips1_; } }
	///详细说明2
	public string type_tips2 { get { return type_tips2_; } }
	///详细说明3
	public string type_tips3 { get { return type_tips3_; } }
	///详细说明4
	public string type_tips4 { get { return type_tips4_; } }
	///背包类型
	public int bag_type { get { return bag_type_; } }
	///是否堆叠
	public int is_stack { get { return is_stack_; } }
	///是否可出售
	public int is_sell { get { return is_sell_; } }
	///是否可使用
	public int is_use { get { return is_use_; } }
	///使用干涉类型
	public int[] is_intrude { get { return is_intrude_; } }

	/// <summary>
	/// This table is shared by every item_type_def and fills as rows are read. A lookup through Get
	/// before loading finds nothing.
	/// </summary>
	public static Dictionary<int, item_type_def> ms_table = new Dictionary<int, item_type_def>();

	public override bool ReadFromStream(BinaryStream bs)
	{
		// The flags after the strings are plain ints, not bools. The last field comes from
		// ReadInt32Array, so its element count comes from the stream, not from a fixed size.
		id_ = bs.ReadInt32();
	///道具类型名
	type_name_ = bs.ReadString();
	///详细说明1
	type_tips1_ = bs.ReadString();
	///详细说明2
	type_tips2_ = bs.ReadString();
	///详细说明3
	type_tips3_ = bs.ReadString();
	///详细说明4
	type_tips4_ = bs.ReadString();
	///背包类型
	bag_type_ = bs.ReadInt32();
	///是否堆叠
	is_stack_ = bs.ReadInt32();
	///是否可出售
	is_sell_ = bs.ReadInt32();
	///是否可使用
	is_use_ = bs.ReadInt32();
	///使用干涉类型
	is_intrude_ = bs.ReadInt32Array();
		// A trailing value other than 21930 makes the read fail, and the row is then not added.
		int readEndFlag = bs.ReadInt32();
		if (readEndFlag != 21930)
			return false;
		
		// Registration happens only after the marker matches. A duplicate id is logged inside Add,
		// yet the method returns true.
		Add(this);

		return true;
	}

	public static bool Add(item_type_def rec)
	{
		// The first row with a given id wins. Any later row with that id is logged and left out.
		if (ms_table.ContainsKey(rec.id)) {
			Log.Error("same id:{0} has existed in {1}.csv", rec.id, "item_type_def");
			return false;
		}
		ms_table.Add(rec.id, rec);
		return true;
	}
	
	public static item_type_def Get(int id)
	{
		item_type_def rec;
		if (ms_table.TryGetValue(id, out rec)) {
			return rec;
		}
		// Returns null instead of throwing, after logging the id and the table name.
		Log.Error("no id:{0} in {1}.csv", id, "item_type_def");
		return null;
	}

	public static CSVRecord create()
	{
		return new item_type_def();
	}
}

}
