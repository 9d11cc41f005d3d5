/*
 * Reads skill card rows from a binary stream and registers each one in a static dictionary keyed
 * by id. ReadFromStream fills the fields in file order, accepts the row only if the trailing
 * separator matches, and passes it to Add; Get serves lookups from the same ms_table afterwards.
 */
using System.Collections.Generic;

namespace CSV
{
public class skill_card_def: CSVRecord
{
	private string name_;
	public string name { get { return name_; } }
	private string desc_;
	public string desc { get { return desc_; } }
	private int res_id_;
	public int res_id { get { return res_id_; } }
	private int[] role_skill_id_;
	public int[] role_skill_id { get { return role_skill_id_; } }
	private int[] pet_skill_id_;
	public int[] pet_skill_id { get { return pet_skill_id_; } }
	private int study_condition_;
	public int study_condition { get { return study_condition_; } }
	private string study_condition_desc_;
	public string study_condition_desc { get { return study_condition_desc_; } }
	private int[] study_material_type_;
	public int[] study_material_type { get { return study_material_type_; } }
	private int[] study_material_id_;
	public int[] study_material_id { get { return study_material_id_; } }
	private int[] study_material_num_;
	public int[] study_material_num { get { return study_material_num_; } }
	private int mall_function_id_;
	public int mall_function_id { get { return mall_function_id_; } }



	/// <summary>
	/// The read order, including the three study_material arrays read back to back, must match the
	/// stream exactly, or every later field is misread. A separator other than 21930 leaves the
	/// record out of the table and returns false.
	/// </summary>
	public override bool ReadFromStream(BinaryStream bs)
	{
		id_ = bs.ReadInt32();
		name_ = bs.ReadString();
		desc_ = bs.ReadString();
		res_id_ = bs.ReadInt32();
		role_skill_id_ = bs.ReadInt32Array();
		pet_skill_id_ = bs.ReadInt32Array();
		study_condition_ = bs.ReadInt32();
		study_condition_desc_ = bs.ReadString();
		study_material_type_ = bs.ReadInt32Array();
		study_material_id_ = bs.ReadInt32Array();
		study_material_num_ = bs.ReadInt32Array();
		mall_function_id_ = bs.ReadInt32();
		int sep = bs.ReadInt32(); 
		if (sep == 21930) 
		{
			// Returns true even when Add refuses a duplicate id.
			Add(this);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Keeps the first record for an id; a repeat is logged and not stored.
	/// </summary>
	public static bool Add(skill_card_def rec)
	{
		if (ms_table.ContainsKey(rec.id))
		{
			Log.Error("same id:{0} has existed in skill_card_def.csv", rec.id);
			return false;
		}
	
		ms_table.Add(rec.id, rec);
		return true;
	}
  
	/// <summary>
	/// Logs and returns null when the id was never added.
	/// </summary>
	public static skill_card_def Get(int id)
	{
		skill_card_def rec;
		if (ms_table.TryGetValue(id, out rec))
		{
			return rec;
		}
		Log.Error("no id:{0} in skill_card_def.csv", id);
		return null;
	}
  
	public static CSVRecord create()
	{
		return new skill_card_def();
	}

	/// <summary>
	/// One table for the whole class, written only by Add.
	/// </summary>
	public static Dictionary<int, skill_card_def> ms_table = new Dictionary<int, skill_card_def>();
  
}//end of class skill_card_def

}
