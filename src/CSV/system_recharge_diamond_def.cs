/*
 * Holds one row of the system_recharge_diamond_def table, a price plus two drop ids and two
 * counts, and registers loaded rows in a static dictionary keyed by id. ReadFromStream reads the
 * strings and ints in order, checks the trailing int, and stores the row via Add. Get retrieves
 * it.
 */
using System.Collections.Generic;

namespace CSV
{
public class system_recharge_diamond_def : CSVRecord
{
	public system_recharge_diamond_def()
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

	private int price_;
	public int price
	{
		get { return price_; }
	}

	private int normal_diamond_drop_id_;
	public int normal_diamond_drop_id
	{
		get { return normal_diamond_drop_id_; }
	}

	private int first_diamond_drop_id_;
	public int first_diamond_drop_id
	{
		get { return first_diamond_drop_id_; }
	}

	private int recharge_base_num_;
	public int recharge_base_num
	{
		get { return recharge_base_num_; }
	}

	private int recharge_extra_num_;
	public int recharge_extra_num
	{
		get { return recharge_extra_num_; }
	}


	/// <summary>
	/// Five ints follow the two strings, and their order here decides which column lands in which
	/// field. Swapping two of these reads would swap the values without failing the trailing check.
	/// </summary>
	public override bool ReadFromStream(BinaryStream bs)
	{
		id_ = bs.ReadInt32();
		name_ = bs.ReadString();
		desc_ = bs.ReadString();
		price_ = bs.ReadInt32();
		normal_diamond_drop_id_ = bs.ReadInt32();
		first_diamond_drop_id_ = bs.ReadInt32();
		recharge_base_num_ = bs.ReadInt32();
		recharge_extra_num_ = bs.ReadInt32();

		int endchar = bs.ReadInt32();
		if (endchar == 0x55aa)
		{
			Add(this);
			return true;
		}
		return false;
	}

	public static bool Add(system_recharge_diamond_def rec)
	{
		if (ms_table.ContainsKey(rec.id))
		{
			Log.Error("same id:{0} has existed in {1}.csv", rec.id, "system_recharge_diamond_def");
			return false;
		}
		ms_table.Add(rec.id, rec);
		return true;
	}

	/// <summary>
	/// Returns null after logging when the id is missing, so callers must test for it.
	/// </summary>
	public static system_recharge_diamond_def Get(int id)
	{
		system_recharge_diamond_def rec;
		if (ms_table.TryGetValue(id, out rec))
		{
			return rec;
		}
		Log.Error("no id:{0} in {1}.csv", id, "system_recharge_diamond_def");
		return null;
	}

	public static CSVRecord create()
	{
		return new system_recharge_diamond_def();
	}

	public static Dictionary<int, system_recharge_diamond_def> ms_table = new Dictionary<int, system_recharge_diamond_def>();
}
}
