/*
 * Holds one row of the system_mall_package_def table, with scalar price fields and several int
 * arrays, and keeps loaded rows in a static dictionary keyed by id. ReadFromStream reads sixteen
 * values in a fixed order, then registers the row through Add when the trailing int equals 0x55aa.
 * Get finds a row by id.
 */
using System.Collections.Generic;

namespace CSV
{
public class system_mall_package_def : CSVRecord
{
	public system_mall_package_def(){}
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

	private int res_id_;
	public int res_id
	{
		get { return res_id_; }
	}

	private int discount_;
	public int discount
	{
		get { return discount_; }
	}

	private int original_price_;
	public int original_price
	{
		get { return original_price_; }
	}

	private int price_;
	public int price
	{
		get { return price_; }
	}

	/// <summary>
	/// item_type, item_id and item_quantity are read as three separate arrays, and no length check
	/// ties them together, so code pairing them by index should check each length.
	/// </summary>
	private int[] item_type_;
	public int[] item_type
	{
		get { return item_type_; }
	}

	private int[] item_id_;
	public int[] item_id
	{
		get { return item_id_; }
	}

	private int[] item_quantity_;
	public int[] item_quantity
	{
		get { return item_quantity_; }
	}

	private int is_top_;
	public int is_top
	{
		get { return is_top_; }
	}

	private int limit_buy_times_;
	public int limit_buy_times
	{
		get { return limit_buy_times_; }
	}

	private int sell_out_type_;
	public int sell_out_type
	{
		get { return sell_out_type_; }
	}

	private int[] mall_type_;
	public int[] mall_type
	{
		get { return mall_type_; }
	}

	private int[] mall_id_;
	public int[] mall_id
	{
		get { return mall_id_; }
	}

	private int package_type_;
	public int package_type
	{
		get { return package_type_; }
	}


	/// <summary>
	/// Scalar and array reads are mixed here. Changing the type or position of any read shifts
	/// every later read, including the trailing check.
	/// </summary>
	public override bool ReadFromStream(BinaryStream bs)
	{
		id_ = bs.ReadInt32();
		name_ = bs.ReadString();
		desc_ = bs.ReadString();
		res_id_ = bs.ReadInt32();
		discount_ = bs.ReadInt32();
		original_price_ = bs.ReadInt32();
		price_ = bs.ReadInt32();
		item_type_ = bs.ReadInt32Array();
		item_id_ = bs.ReadInt32Array();
		item_quantity_ = bs.ReadInt32Array();
		is_top_ = bs.ReadInt32();
		limit_buy_times_ = bs.ReadInt32();
		sell_out_type_ = bs.ReadInt32();
		mall_type_ = bs.ReadInt32Array();
		mall_id_ = bs.ReadInt32Array();
		package_type_ = bs.ReadInt32();

		int endchar = bs.ReadInt32();
		if (endchar == 0x55aa)
		{
			Add(this);
			return true;
		}
		return false;
	}

	/// <summary>
	/// A repeated id is logged and returns false, keeping the earlier row.
	/// </summary>
	public static bool Add(system_mall_package_def rec)
	{
		if (ms_table.ContainsKey(rec.id))
		{
			Log.Error("same id:{0} has existed in {1}.csv", rec.id, "system_mall_package_def");
			return false;
		}
		ms_table.Add(rec.id, rec);
		return true;
	}

	public static system_mall_package_def Get(int id)
	{
		system_mall_package_def rec;
		if (ms_table.TryGetValue(id, out rec))
		{
			return rec;
		}
		Log.Error("no id:{0} in {1}.csv", id, "system_mall_package_def");
		return null;
	}

	public static CSVRecord create()
	{
		return new system_mall_package_def();
	}

	/// <summary>
	/// Static, so all instances share one table.
	/// </summary>
	public static Dictionary<int, system_mall_package_def> ms_table = new Dictionary<int, system_mall_package_def>();
}
}
