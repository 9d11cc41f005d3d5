/*
 * Reads skill effect rows from a binary stream and stores each accepted row in a static id-keyed
 * table that Get reads from. A row counts only when its trailing separator equals 21930.
 */
using System.Collections.Generic;

namespace CSV
{
public class skill_effect_def: CSVRecord
{
	private string name_;
	public string name { get { return name_; } }
	private string desc_;
	public string desc { get { return desc_; } }
	private string tips_;
	public string tips { get { return tips_; } }
	private int type_;
	public int type { get { return type_; } }


	/// <summary>
	/// Fields must be read in exactly this order; a wrong separator stores nothing and returns
	/// false.
	/// </summary>
	public override bool ReadFromStream(BinaryStream bs)
	{
		id_ = bs.ReadInt32();
		name_ = bs.ReadString();
		desc_ = bs.ReadString();
		tips_ = bs.ReadString();
		type_ = bs.ReadInt32();
		int sep = bs.ReadInt32(); 
		if (sep == 21930) 
		{
			Add(this);
			return true;
		}
		return false;
	}

	public static bool Add(skill_effect_def rec)
	{
		if (ms_table.ContainsKey(rec.id))
		{
			Log.Error("same id:{0} has existed in skill_effect_def.csv", rec.id);
			return false;
		}
	
		ms_table.Add(rec.id, rec);
		return true;
	}
  
	/// <summary>
	/// Returns null, after logging, for an unknown id.
	/// </summary>
	public static skill_effect_def Get(int id)
	{
		skill_effect_def rec;
		if (ms_table.TryGetValue(id, out rec))
		{
			return rec;
		}
		Log.Error("no id:{0} in skill_effect_def.csv", id);
		return null;
	}
  
	public static CSVRecord create()
	{
		return new skill_effect_def();
	}

	public static Dictionary<int, skill_effect_def> ms_table = new Dictionary<int, skill_effect_def>();
  
}//end of class skill_effect_def

}
