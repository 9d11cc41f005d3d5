/*
 * Holds one id and description row per entry and registers loaded rows in a static dictionary
 * keyed by id. ReadFromStream reads each row, and Get finds it.
 */
using System.Collections.Generic;

namespace CSV
{
public class term_def : CSVRecord
{
	public term_def(){}
	private string desc_;
	public string desc
	{
		get { return desc_; }
	}


	public override bool ReadFromStream(BinaryStream bs)
	{
		id_ = bs.ReadInt32();
		desc_ = bs.ReadString();

		// Only a trailing 0x55aa registers the row; otherwise false is returned.
		int endchar = bs.ReadInt32();
		if (endchar == 0x55aa)
		{
			Add(this);
			return true;
		}
		return false;
	}

	public static bool Add(term_def rec)
	{
		if (ms_table.ContainsKey(rec.id))
		{
			Log.Error("same id:{0} has existed in {1}.csv", rec.id, "term_def");
			return false;
		}
		ms_table.Add(rec.id, rec);
		return true;
	}

	public static term_def Get(int id)
	{
		term_def rec;
		if (ms_table.TryGetValue(id, out rec))
		{
			return rec;
		}
		// A missing id logs an error and returns null.
		Log.Error("no id:{0} in {1}.csv", id, "term_def");
		return null;
	}

	public static CSVRecord create()
	{
		return new term_def();
	}

	public static Dictionary<int, term_def> ms_table = new Dictionary<int, term_def>();
}
}
