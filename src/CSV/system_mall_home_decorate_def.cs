/*
 * Holds one row of the system_mall_home_decorate_def table, including two attribute arrays, and
 * keeps loaded rows in a static dictionary keyed by id. ReadFromStream reads the fields in order,
 * checks the trailing value, and registers the row through Add for later lookup with Get.
 */
using System.Collections.Generic;

namespace CSV
{
public class system_mall_home_decorate_def : CSVRecord
{
	public system_mall_home_decorate_def()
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

	private int[] change_attribute_id_;
	public int[] change_attribute_id
	{
		// Returns the stored array itself, not a copy, so changing its elements changes the loaded
		// row.
		get { return change_attribute_id_; }
	}

	private int[] change_attribute_value_;
	public int[] change_attribute_value
	{
		get { return change_attribute_value_; }
	}

	private int decorate_to_device_type_;
	public int decorate_to_device_type
	{
		get { return decorate_to_device_type_; }
	}

	private int disp_lvl_;
	public int disp_lvl
	{
		get { return disp_lvl_; }
	}


	/// <summary>
	/// The read order must match the data layout. A read out of place misaligns every later field,
	/// including the trailing value checked below.
	/// </summary>
	public override bool ReadFromStream(BinaryStream bs)
	{
		id_ = bs.ReadInt32();
		name_ = bs.ReadString();
		desc_ = bs.ReadString();
		function_desc_ = bs.ReadString();
		change_attribute_id_ = bs.ReadInt32Array();
		change_attribute_value_ = bs.ReadInt32Array();
		decorate_to_device_type_ = bs.ReadInt32();
		disp_lvl_ = bs.ReadInt32();

		int endchar = bs.ReadInt32();
		if (endchar == 0x55aa)
		{
			Add(this);
			return true;
		}
		return false;
	}

	/// <summary>
	/// The first row with an id stays; a later duplicate is logged and rejected with false.
	/// </summary>
	public static bool Add(system_mall_home_decorate_def rec)
	{
		if (ms_table.ContainsKey(rec.id))
		{
			Log.Error("same id:{0} has existed in {1}.csv", rec.id, "system_mall_home_decorate_def");
			return false;
		}
		ms_table.Add(rec.id, rec);
		return true;
	}

	public static system_mall_home_decorate_def Get(int id)
	{
		system_mall_home_decorate_def rec;
		if (ms_table.TryGetValue(id, out rec))
		{
			return rec;
		}
		Log.Error("no id:{0} in {1}.csv", id, "system_mall_home_decorate_def");
		return null;
	}

	public static CSVRecord create()
	{
		return new system_mall_home_decorate_def();
	}

	public static Dictionary<int, system_mall_home_decorate_def> ms_table = new Dictionary<int, system_mall_home_decorate_def>();
}
}
