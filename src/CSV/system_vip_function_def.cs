/*
 * Holds one row of the system_vip_function_def table, with scalar ints and four string arrays, and
 * registers loaded rows in a static dictionary keyed by id. ReadFromStream stores the row through
 * Add only when the trailing int equals 0x55aa.
 */
using System.Collections.Generic;

namespace CSV
{
public class system_vip_function_def : CSVRecord
{
	public system_vip_function_def()
	{}

	private string name_;
	public string name
	{
		get { return name_; }
	}

	private int drop_id_;
	public int drop_id
	{
		get { return drop_id_; }
	}

	private int price_;
	public int price
	{
		get { return price_; }
	}

	private int diamond_drop_;
	public int diamond_drop
	{
		get { return diamond_drop_; }
	}

	/// <summary>
	/// The desc arrays are returned as the stored array objects, so element changes affect the
	/// shared row.
	/// </summary>
	private string[] desc1_;
	public string[] desc1
	{
		get { return desc1_; }
	}

	private string[] desc2_;
	public string[] desc2
	{
		get { return desc2_; }
	}

	private string[] desc3_;
	public string[] desc3
	{
		get { return desc3_; }
	}

	private string[] desc4_;
	public string[] desc4
	{
		get { return desc4_; }
	}


	public override bool ReadFromStream(BinaryStream bs)
	{
		id_ = bs.ReadInt32();
		name_ = bs.ReadString();
		drop_id_ = bs.ReadInt32();
		price_ = bs.ReadInt32();
		diamond_drop_ = bs.ReadInt32();
		// Four string arrays are read in a row. Any change in their count or place shifts the
		// trailing int read below.
		desc1_ = bs.ReadStringArray();
		desc2_ = bs.ReadStringArray();
		desc3_ = bs.ReadStringArray();
		desc4_ = bs.ReadStringArray();

		int endchar = bs.ReadInt32();
		if (endchar == 0x55aa)
		{
			Add(this);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Rejects and logs a repeated id, leaving the first row in place.
	/// </summary>
	public static bool Add(system_vip_function_def rec)
	{
		if (ms_table.ContainsKey(rec.id))
		{
			Log.Error("same id:{0} has existed in {1}.csv", rec.id, "system_vip_function_def");
			return false;
		}
		ms_table.Add(rec.id, rec);
		return true;
	}

	public static system_vip_function_def Get(int id)
	{
		system_vip_function_def rec;
		if (ms_table.TryGetValue(id, out rec))
		{
			return rec;
		}
		Log.Error("no id:{0} in {1}.csv", id, "system_vip_function_def");
		return null;
	}

	public static CSVRecord create()
	{
		return new system_vip_function_def();
	}

	public static Dictionary<int, system_vip_function_def> ms_table = new Dictionary<int, system_vip_function_def>();
}
}
