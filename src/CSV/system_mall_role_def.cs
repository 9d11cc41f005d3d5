/*
 * Holds one row of the system_mall_role_def table, three strings and open_role, and registers
 * loaded rows in a static dictionary keyed by id.
 */
using System.Collections.Generic;

namespace CSV
{
public class system_mall_role_def : CSVRecord
{
	public system_mall_role_def()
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

	private int open_role_;
	public int open_role
	{
		get { return open_role_; }
	}


	public override bool ReadFromStream(BinaryStream bs)
	{
		id_ = bs.ReadInt32();
		name_ = bs.ReadString();
		desc_ = bs.ReadString();
		function_desc_ = bs.ReadString();
		open_role_ = bs.ReadInt32();

		// The trailing int must be 0x55aa for the row to be stored; otherwise false is returned. A
		// duplicate id is logged by Add, but this method still returns true.
		int endchar = bs.ReadInt32();
		if (endchar == 0x55aa)
		{
			Add(this);
			return true;
		}
		return false;
	}

	public static bool Add(system_mall_role_def rec)
	{
		if (ms_table.ContainsKey(rec.id))
		{
			Log.Error("same id:{0} has existed in {1}.csv", rec.id, "system_mall_role_def");
			return false;
		}
		ms_table.Add(rec.id, rec);
		return true;
	}

	/// <summary>
	/// Logs and returns null when the id is absent.
	/// </summary>
	public static system_mall_role_def Get(int id)
	{
		system_mall_role_def rec;
		if (ms_table.TryGetValue(id, out rec))
		{
			return rec;
		}
		Log.Error("no id:{0} in {1}.csv", id, "system_mall_role_def");
		return null;
	}

	public static CSVRecord create()
	{
		return new system_mall_role_def();
	}

	public static Dictionary<int, system_mall_role_def> ms_table = new Dictionary<int, system_mall_role_def>();
}
}
