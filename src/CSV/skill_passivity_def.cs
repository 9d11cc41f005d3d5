/*
 * Holds rows of the skill_passivity_def table read from a binary stream and keeps each accepted
 * row in a static table keyed by id. ReadFromStream fills the fields in a fixed order. Only if a
 * trailing int equals 0x55AA does it pass the record to Add, and Get looks rows up later. The
 * array getters return the stored arrays themselves, so a change made through them reaches every
 * later reader.
 */
using System.Collections.Generic;

namespace CSV
{
	public class skill_passivity_def : CSVRecord
	{
		private string name_;
		private string desc_;
		private int res_id_;
		private string monster_skill_tips_;
		private int disp_condition_type_;
		private int[] disp_condition_;
		private int[] disp_condition_para1_;
		private int[] disp_condition_para2_;
		private int[] disp_condition_para3_;
		private int[] disp_condition_para4_;
		private int[] disp_condition_para5_;
		private int trigger_type_;
		private int trigger_type_para_;
		private int trigger_type_rand_;
		private int effect_id_;
		private float[] effect_para_;
		private int trigger_type_function_;
		private int trigger_type_para_function_;
		private int trigger_type_rand_function_;
		private int effect_id_function_;
		private float[] effect_para_function_;

		/// <summary>
		/// Shared by every instance and filled through Add; it is public, so other code can change
		/// it too.
		/// </summary>
		public static Dictionary<int, skill_passivity_def> ms_table = new Dictionary<int, skill_passivity_def>();

		public skill_passivity_def()
		{
		}

		public string name
		{
			get { return name_; }
		}

		public string desc
		{
			get { return desc_; }
		}

		public int res_id
		{
			get { return res_id_; }
		}

		public string monster_skill_tips
		{
			get { return monster_skill_tips_; }
		}

		public int disp_condition_type
		{
			get { return disp_condition_type_; }
		}

		public int[] disp_condition
		{
			get { return disp_condition_; }
		}

		public int[] disp_condition_para1
		{
			get { return disp_condition_para1_; }
		}

		public int[] disp_condition_para2
		{
			get { return disp_condition_para2_; }
		}

		public int[] disp_condition_para3
		{
			get { return disp_condition_para3_; }
		}

		public int[] disp_condition_para4
		{
			get { return disp_condition_para4_; }
		}

		public int[] disp_condition_para5
		{
			get { return disp_condition_para5_; }
		}

		public int trigger_type
		{
			get { return trigger_type_; }
		}

		public int trigger_type_para
		{
			get { return trigger_type_para_; }
		}

		public int trigger_type_rand
		{
			get { return trigger_type_rand_; }
		}

		public int effect_id
		{
			get { return effect_id_; }
		}

		public float[] effect_para
		{
			get { return effect_para_; }
		}

		public int trigger_type_function
		{
			get { return trigger_type_function_; }
		}

		public int trigger_type_para_function
		{
			get { return trigger_type_para_function_; }
		}

		public int trigger_type_rand_function
		{
			get { return trigger_type_rand_function_; }
		}

		public int effect_id_function
		{
			get { return effect_id_function_; }
		}

		public float[] effect_para_function
		{
			get { return effect_para_function_; }
		}

		/// <summary>
		/// Reads one record. The order of the reads is the binary layout, so moving, adding or
		/// dropping one shifts every later field. Returns false, and stores nothing, when the
		/// trailing int is not 0x55AA.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			name_ = bs.ReadString();
			desc_ = bs.ReadString();
			res_id_ = bs.ReadInt32();
			monster_skill_tips_ = bs.ReadString();
			disp_condition_type_ = bs.ReadInt32();
			// The five para arrays below come straight after disp_condition and are stored as
			// read, with no check that their lengths agree with it.
			disp_condition_ = bs.ReadInt32Array();
			disp_condition_para1_ = bs.ReadInt32Array();
			disp_condition_para2_ = bs.ReadInt32Array();
			disp_condition_para3_ = bs.ReadInt32Array();
			disp_condition_para4_ = bs.ReadInt32Array();
			disp_condition_para5_ = bs.ReadInt32Array();
			trigger_type_ = bs.ReadInt32();
			trigger_type_para_ = bs.ReadInt32();
			trigger_type_rand_ = bs.ReadInt32();
			effect_id_ = bs.ReadInt32();
			effect_para_ = bs.ReadFloatArray();
			trigger_type_function_ = bs.ReadInt32();
			trigger_type_para_function_ = bs.ReadInt32();
			trigger_type_rand_function_ = bs.ReadInt32();
			effect_id_function_ = bs.ReadInt32();
			effect_para_function_ = bs.ReadFloatArray();

			int e = bs.ReadInt32();

			if (e == 0x55AA) {
				// Add's result is not checked: a duplicate id is logged and skipped, yet this
				// still returns true.
				skill_passivity_def.Add(this);
				return true;
			}
			return false;
		}

		/// <summary>
		/// A duplicate id is logged and rejected with false, keeping the row loaded first. The
		/// ContainsKey check also keeps Dictionary.Add from throwing on it.
		/// </summary>
		public static bool Add(skill_passivity_def rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				CSV.Log.Error("same id:{0} has existed in {1}.csv", rec.id, "skill_passivity_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		
		/// <summary>
		/// Returns the row for id, or logs an error and returns null when none was loaded, so
		/// callers must check for null.
		/// </summary>
		public static skill_passivity_def Get(int id)
		{
			skill_passivity_def rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			}
			CSV.Log.Error("no id:{0} in {1}.csv", id, "skill_passivity_def");
			return null;
		}

		/// <summary>
		/// Gives a blank record, typed as CSVRecord, for ReadFromStream to fill.
		/// </summary>
		public static CSVRecord create() {
			return new skill_passivity_def ();
		}
	}
} // namespace CSV
