/*
 * Holds one row of the system_mall_function_def table and registers every loaded row in a static
 * dictionary keyed by id. ReadFromStream fills the fields in a fixed order and, if the trailing
 * value checks out, passes the row to Add. Get then finds rows by id.
 */
using System.Collections.Generic;

namespace CSV
{
public class system_mall_function_def : CSVRecord
{
	public system_mall_function_def()
	{}

	private string name_;
	public string name
	{
		get { return name_; }
	}

	private string desc_;
	public string desc
	{
		get { return desc_; }
	}

	private string function_desc_;
	public string function_desc
	{
		get { return function_desc_; }
	}

	private int mall_type_;
	public int mall_type
	{
		get { return mall_type_; }
	}

	private int price_;
	public int price
	{
		get { return price_; }
	}

	private int drop_id_;
	public int drop_id
	{
		get { return drop_id_; }
	}

	private int buy_time_;
	public int buy_time
	{
		get { return buy_time_; }
	}

	private int is_disp_;
	public int is_disp
	{
		get { return is_disp_; }
	}

	private int buy_need_gold_;
	public int buy_need_gold
	{
		get { return buy_need_gold_; }
	}


	public override bool ReadFromStream(BinaryStream bs)
	{
		id_ = bs.ReadInt32();
		name_ = bs.ReadString();
		desc_ = bs.ReadString();
		function_desc_ = bs.ReadString();
		mall_type_ = bs.ReadInt32();
		price_ = bs.ReadInt32();
		drop_id_ = bs.ReadInt32();
		buy_time_ = bs.ReadInt32();
		is_disp_ = bs.ReadInt32();
		buy_need_gold_ = bs.ReadInt32();

		// Only a trailing 0x55aa stores the row; any other value returns false and leaves the
		// table untouched. Add's result is ignored, so a duplicate id still returns true here.
		int endchar = bs.ReadInt32();
		if (endchar == 0x55aa)
		{
			Add(this);
			return true;
		}
		return false;
	}

	public static bool Add(system_mall_function_def rec)
	{
		if (ms_table.ContainsKey(rec.id))
		{
			Log.Error("same id:{0} has existed in {1}.csv", rec.id, "system_mall_function_def");
			return false;
		}
		ms_table.Add(rec.id, rec);
		return true;
	}

	/// <summary>
	/// Logs and returns null for an unknown id, so callers must check the result.
	/// </summary>
	public static system_mall_function_def Get(int id)
	{
		system_mall_function_def rec;
		if (ms_table.TryGetValue(id, out rec))
		{
			return rec;
		}
		Log.Error("no id:{0} in {1}.csv", id, "system_mall_function_def");
		return null;
	}

	public static CSVRecord create()
	{
		return new system_mall_function_def();
	}

	public static Dictionary<int, system_mall_function_def> ms_table = new Dictionary<int, system_mall_function_def>();
}
}
