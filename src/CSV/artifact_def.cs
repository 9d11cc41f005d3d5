/*
 * Reads artifact_def rows from a BinaryStream: names and descriptions, single-value ints, then
 * many int and float arrays for effects, terms, level and grade parameters and level and grade
 * materials, ending with is_display and a marker. A row that ends with the marker goes into the
 * static ms_table keyed by id. Get serves lookups from there, logging and returning null for an id
 * never loaded, and create returns an empty instance to be filled.
 */
using System;
using System.Collections.Generic;

namespace CSV
{
	public class artifact_def : CSVRecord
	{
		private string name_;
		private string fragment_name_;
		private string desc_;
		private string fragment_desc_;
		private string[] effect_desc_;
		private string chips_from_;
		private int type_;
		private int color_;
		private int res_id_;
		private int fragment_num_;
		private int receptor_;
		private int strengthen_lv_max_;
		private int strengthen_grade_max_;
		private int[] effect_ids_;
		private float[] effect_paras1_;
		private float[] effect_paras2_;
		private float[] effect_paras3_;
		private float[] effect_max_;
		private int[] is_percent_;
		private int[] term_ids_;
		private int[] term_paras1_;
		private int[] term_paras2_;
		private int[] term_paras3_;
		private float[] effect_lv_paras1_;
		private float[] effect_lv_paras2_;
		private float[] effect_lv_paras3_;
		private float[] effect_grade_paras1_;
		private float[] effect_grade_paras2_;
		private float[] effect_grade_paras3_;
		private int[] lv_material_types_;
		private int[] lv_material_ids_;
		private float[] lv_material_paras1_;
		private float[] lv_material_paras2_;
		private float[] lv_material_paras3_;
		private int[] grade_material_types_;
		private int[] grade_material_ids_;
		private float[] grade_material_paras1_;
		private float[] grade_material_paras2_;
		private float[] grade_material_paras3_;
		private int[] grade_material_chip_;
		private int[] grade_material_chip_current_;
		private int is_display_;

		public string name { get { return this.name_; } }
		public string fragment_name { get { return this.fragment_name_; } }
		public string desc { get { return this.desc_; } }
		public string fragment_desc { get { return this.fragment_desc_; } }
		public string[] effect_desc { get { return this.effect_desc_; } }
		public string chips_from { get { return this.chips_from_; } }
		public int type { get { return this.type_; } }
		public int color { get { return this.color_; } }
		public int res_id { get { return this.res_id_; } }
		public int fragment_num { get { return this.fragment_num_; } }
		public int receptor { get { return this.receptor_; } }
		public int strengthen_lv_max { get { return this.strengthen_lv_max_; } }
		public int strengthen_grade_max { get { return this.strengthen_grade_max_; } }
		public int[] effect_ids { get { return this.effect_ids_; } }
		public float[] effect_paras1 { get { return this.effect_paras1_; } }
		public float[] effect_paras2 { get { return this.effect_paras2_; } }
		public float[] effect_paras3 { get { return this.effect_paras3_; } }
		public float[] effect_max { get { return this.effect_max_; } }
		public int[] is_percent { get { return this.is_percent_; } }
		public int[] term_ids { get { return this.term_ids_; } }
		public int[] term_paras1 { get { return this.term_paras1_; } }
		public int[] term_paras2 { get { return this.term_paras2_; } }
		public int[] term_paras3 { get { return this.term_paras3_; } }
		public float[] effect_lv_paras1 { get { return this.effect_lv_paras1_; } }
		public float[] effect_lv_paras2 { get { return this.effect_lv_paras2_; } }
		public float[] effect_lv_paras3 { get { return this.effect_lv_paras3_; } }
		public float[] effect_grade_paras1 { get { return this.effect_grade_paras1_; } }
		public float[] effect_grade_paras2 { get { return this.effect_grade_paras2_; } }
		public float[] effect_grade_paras3 { get { return this.effect_grade_paras3_; } }
		public int[] lv_material_types { get { return this.lv_material_types_; } }
		public int[] lv_material_ids { get { return this.lv_material_ids_; } }
		public float[] lv_material_paras1 { get { return this.lv_material_paras1_; } }
		public float[] lv_material_paras2 { get { return this.lv_material_paras2_; } }
		public float[] lv_material_paras3 { get { return this.lv_material_paras3_; } }
		public int[] grade_material_types { get { return this.grade_material_types_; } }
		public int[] grade_material_ids { get { return this.grade_material_ids_; } }
		public float[] grade_material_paras1 { get { return this.grade_material_paras1_; } }
		public float[] grade_material_paras2 { get { return this.grade_material_paras2_; } }
		public float[] grade_material_paras3 { get { return this.grade_material_paras3_; } }
		public int[] grade_material_chip { get { return this.grade_material_chip_; } }
		public int[] grade_material_chip_current { get { return this.grade_material_chip_current_; } }
		public int is_display { get { return this.is_display_; } }


		/// <summary>
		/// With over forty reads in a row, adding, dropping or moving one read shifts every later
		/// field. The marker check after is_display is the only place here that can catch such a
		/// shift, and it does so only by returning false.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.name_ = bs.ReadString();
			this.fragment_name_ = bs.ReadString();
			this.desc_ = bs.ReadString();
			this.fragment_desc_ = bs.ReadString();
			this.effect_desc_ = bs.ReadStringArray();
			this.chips_from_ = bs.ReadString();
			this.type_ = bs.ReadInt32();
			this.color_ = bs.ReadInt32();
			this.res_id_ = bs.ReadInt32();
			this.fragment_num_ = bs.ReadInt32();
			this.receptor_ = bs.ReadInt32();
			this.strengthen_lv_max_ = bs.ReadInt32();
			this.strengthen_grade_max_ = bs.ReadInt32();
			// effect_ids through is_percent are five arrays read one after another. Nothing here
			// ties their lengths together, so indexing them with a shared index relies on the data
			// having stored them at the same length.
			this.effect_ids_ = bs.ReadInt32Array();
			this.effect_paras1_ = bs.ReadFloatArray();
			this.effect_paras2_ = bs.ReadFloatArray();
			this.effect_paras3_ = bs.ReadFloatArray();
			this.effect_max_ = bs.ReadFloatArray();
			this.is_percent_ = bs.ReadInt32Array();
			// term_ids and its three parameter arrays are int arrays, while the effect parameter
			// arrays around them are float arrays; each must be read with the matching method.
			this.term_ids_ = bs.ReadInt32Array();
			this.term_paras1_ = bs.ReadInt32Array();
			this.term_paras2_ = bs.ReadInt32Array();
			this.term_paras3_ = bs.ReadInt32Array();
			// The level and grade parameter runs each have three float arrays in the same order,
			// paras1 to paras3, with level first and grade second.
			this.effect_lv_paras1_ = bs.ReadFloatArray();
			this.effect_lv_paras2_ = bs.ReadFloatArray();
			this.effect_lv_paras3_ = bs.ReadFloatArray();
			this.effect_grade_paras1_ = bs.ReadFloatArray();
			this.effect_grade_paras2_ = bs.ReadFloatArray();
			this.effect_grade_paras3_ = bs.ReadFloatArray();
			// Materials follow the same level-then-grade pattern: types and ids as ints, then
			// three float parameter arrays. The grade run has two more int arrays,
			// grade_material_chip and grade_material_chip_current, before is_display.
			this.lv_material_types_ = bs.ReadInt32Array();
			this.lv_material_ids_ = bs.ReadInt32Array();
			this.lv_material_paras1_ = bs.ReadFloatArray();
			this.lv_material_paras2_ = bs.ReadFloatArray();
			this.lv_material_paras3_ = bs.ReadFloatArray();
			this.grade_material_types_ = bs.ReadInt32Array();
			this.grade_material_ids_ = bs.ReadInt32Array();
			this.grade_material_paras1_ = bs.ReadFloatArray();
			this.grade_material_paras2_ = bs.ReadFloatArray();
			this.grade_material_paras3_ = bs.ReadFloatArray();
			this.grade_material_chip_ = bs.ReadInt32Array();
			this.grade_material_chip_current_ = bs.ReadInt32Array();
			this.is_display_ = bs.ReadInt32();
			
			Int32 fid = bs.ReadInt32();
			// Only a matching marker calls Add; otherwise the object keeps every value read but is
			// never stored.
			if (fid == 0x55AA)
			{
				Add(this);
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Keeps the first artifact_def for each id. A second row with id 5, for example, logs
		/// "same id:5 has existed in artifact_def.csv" and returns false, and the table still holds
		/// the first row.
		/// </summary>
		public static bool Add(artifact_def rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "artifact_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		/// <summary>
		/// Uses one TryGetValue lookup. A hit returns the shared stored object, so changes to its
		/// arrays are seen by every caller.
		/// </summary>
		public static artifact_def Get(int id)
		{
			artifact_def rec;
			if (ms_table.TryGetValue(id, out rec))
				return rec;
			Log.Error("no id:{0} in {1}.csv", id, "artifact_def");
			return null;
		}
		
		public static CSVRecord create()
		{
			return new artifact_def();
		}

		/// <summary>
		/// Static and shared by every instance; rows accumulate here and nothing in this class
		/// removes them.
		/// </summary>
		public static Dictionary<int, artifact_def> ms_table = new Dictionary<int, artifact_def>();
	}
}
