/*
 * Holds one row of the system_mall_home_skin_def table and registers loaded rows in a static
 * dictionary keyed by id. ReadFromStream reads three strings and two int arrays, then stores the
 * row via Add only if the trailing int is 0x55aa.
 */
using System.Collections.Generic;

namespace CSV
{
public class system_mall_home_skin_def : CSVRecord
{
	public system_mall_home_skin_def()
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
		get { return change_attribute_id_; }
	}

	private int[] change_attribute_value_;
	public int[] change_attribute_value
	{
		get { return change_attribute_value_; }
	}


	public override bool ReadFromStream(BinaryStream bs)
	{
		id_ = bs.ReadInt32();
		name_ = bs.ReadString();
		desc_ = bs.ReadString();
		function_desc_ = bs.ReadString();
		// The id and value arrays are read separately, and nothing here checks that their lengths
		// match.
		change_attribute_id_ = bs.ReadInt32Array();
		change_attribute_value_ = bs.ReadInt32Array();

		int endchar = bs.ReadInt32();
		if (endchar == 0x55aa)
		{
			Add(this);
			return true;
		}
		return false;
	}

	public static bool Add(system_mall_home_skin_def rec)
	{
		if (ms_table.ContainsKey(rec.id))
		{
			Log.Error("same id:{0} has existed in {1}.csv", rec.id, "system_mall_home_skin_def");
			return false;
		}
		ms_table.Add(rec.id, rec);
		return true;
	}

	public static system_mall_home_skin_def Get(int id)
	{
		system_mall_home_skin_def rec;
		if (ms_table.TryGetValue(id, out rec))
		{
			return rec;
		}
		Log.Error("no id:{0} in {1}.csv", id, "system_mall_home_skin_def");
		return null;
	}

	/// <summary>
	/// Returns a blank row typed as the CSVRecord base. Its strings stay null and its ints stay
	/// zero until ReadFromStream runs.
	/// </summary>
	public static CSVRecord create()
	{
		return new system_mall_home_skin_def();
	}

	public static Dictionary<int, system_mall_home_skin_def> ms_table = new Dictionary<int, system_mall_home_skin_def>();
}
}
