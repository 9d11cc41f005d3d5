/*
 * Loads pet strengthening rows from a binary stream and registers each one in a static table keyed
 * by id. ReadFromStream reads the fields in a fixed order, then checks a trailing sentinel
 * integer, and only on a match passes the record to Add. Add refuses an id that is already
 * present. Get is the lookup path for the rest of the program and logs and returns null on a miss.
 * create supplies an empty instance, and ms_table is shared by every instance and grows only as
 * rows are read.
 */
using System.Collections.Generic;
namespace CSV
{
	public class pet_strengthen_def : CSVRecord
	{
		private string name_;
		private string desc_;
		private int res_id_;
		/// <summary>
		/// Array fields are filled straight from the stream. Nothing in this class checks their
		/// lengths against one another or against the level and grade maxima.
		/// </summary>
		private int[] pet_id_;
		private int type_belong_;
		private int tabs_type_;
		private int is_disp_;
		private int strengthen_lv_max_;
		private int strengthen_grade_max_;
		private int[] strengthen_attribute_id_;
		/// <summary>
		/// The three base-value arrays and three grade-value arrays are stored beside the attribute
		/// id array. Any pairing by index between them is left to callers.
		/// </summary>
		private float[] strengthen_attribute_base_value1_;
		private float[] strengthen_attribute_base_value2_;
		private float[] strengthen_attribute_base_value3_;
		private float[] strengthen_attribute_grade_value1_;
		private float[] strengthen_attribute_grade_value2_;
		private float[] strengthen_attribute_grade_value3_;
		private int[] strengthen_material_type_;
		private int[] strengthen_material_id_;
		private float[] strengthen_material_num1_;
		private float[] strengthen_material_num2_;
		private float[] strengthen_material_num3_;
		private int[] strengthen_grade_material_type_;
		private int[] strengthen_grade_material_id_;
		private float[] strengthen_grade_material_num1_;
		private float[] strengthen_grade_material_num2_;
		private float[] strengthen_grade_material_num3_;
		private int[] mall_function_id_;
		public string name
		{
			get
			{
				return this.name_;
			}
		}
		public string desc
		{
			get
			{
				return this.desc_;
			}
		}
		public int res_id
		{
			get
			{
				return this.res_id_;
			}
		}
		/// <summary>
		/// Returns the stored array itself, not a copy, so a caller that writes into it changes the
		/// shared table entry every other caller sees.
		/// </summary>
		public int[] pet_id
		{
			get
			{
				return this.pet_id_;
			}
		}
		public int type_belong
		{
			get
			{
				return this.type_belong_;
			}
		}
		public int tabs_type
		{
			get
			{
				return this.tabs_type_;
			}
		}
		public int is_disp
		{
			get
			{
				return this.is_disp_;
			}
		}
		public int strengthen_lv_max
		{
			get
			{
				return this.strengthen_lv_max_;
			}
		}
		public int strengthen_grade_max
		{
			get
			{
				return this.strengthen_grade_max_;
			}
		}
		public int[] strengthen_attribute_id
		{
			get
			{
				return this.strengthen_attribute_id_;
			}
		}
		public float[] strengthen_attribute_base_value1
		{
			get
			{
				return this.strengthen_attribute_base_value1_;
			}
		}
		public float[] strengthen_attribute_base_value2
		{
			get
			{
				return this.strengthen_attribute_base_value2_;
			}
		}
		public float[] strengthen_attribute_base_value3
		{
			get
			{
				return this.strengthen_attribute_base_value3_;
			}
		}
		public float[] strengthen_attribute_grade_value1
		{
			get
			{
				return this.strengthen_attribute_grade_value1_;
			}
		}
		public float[] strengthen_attribute_grade_value2
		{
			get
			{
				return this.strengthen_attribute_grade_value2_;
			}
		}
		public float[] strengthen_attribute_grade_value3
		{
			get
			{
				return this.strengthen_attribute_grade_value3_;
			}
		}
		public int[] strengthen_material_type
		{
			get
			{
				return this.strengthen_material_type_;
			}
		}
		public int[] strengthen_material_id
		{
			get
			{
				return this.strengthen_material_id_;
			}
		}
		public float[] strengthen_material_num1
		{
			get
			{
				return this.strengthen_material_num1_;
			}
		}
		public float[] strengthen_material_num2
		{
			get
			{
				return this.strengthen_material_num2_;
			}
		}
		public float[] strengthen_material_num3
		{
			get
			{
				return this.strengthen_material_num3_;
			}
		}
		public int[] strengthen_grade_material_type
		{
			get
			{
				return this.strengthen_grade_material_type_;
			}
		}
		public int[] strengthen_grade_material_id
		{
			get
			{
				return this.strengthen_grade_material_id_;
			}
		}
		public float[] strengthen_grade_material_num1
		{
			get
			{
				return this.strengthen_grade_material_num1_;
			}
		}
		public float[] strengthen_grade_material_num2
		{
			get
			{
				return this.strengthen_grade_material_num2_;
			}
		}
		public float[] strengthen_grade_material_num3
		{
			get
			{
				return this.strengthen_grade_material_num3_;
			}
		}
		public int[] mall_function_id
		{
			get
			{
				return this.mall_function_id_;
			}
		}
		/// <summary>
		/// Reads fields in exactly the order the stream was written. Inserting, dropping or
		/// reordering any read shifts every later field and the sentinel check, so the row is
		/// misread or rejected.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			// The leading integer fills the inherited id_ before any other field is read.
			this.id_ = bs.ReadInt32();
			this.name_ = bs.ReadString();
			this.desc_ = bs.ReadString();
			this.res_id_ = bs.ReadInt32();
			this.pet_id_ = bs.ReadInt32Array();
			this.type_belong_ = bs.ReadInt32();
			this.tabs_type_ = bs.ReadInt32();
			this.is_disp_ = bs.ReadInt32();
			this.strengthen_lv_max_ = bs.ReadInt32();
			this.strengthen_grade_max_ = bs.ReadInt32();
			this.strengthen_attribute_id_ = bs.ReadInt32Array();
			this.strengthen_attribute_base_value1_ = bs.ReadFloatArray();
			this.strengthen_attribute_base_value2_ = bs.ReadFloatArray();
			this.strengthen_attribute_base_value3_ = bs.ReadFloatArray();
			this.strengthen_attribute_grade_value1_ = bs.ReadFloatArray();
			this.strengthen_attribute_grade_value2_ = bs.ReadFloatArray();
			this.strengthen_attribute_grade_value3_ = bs.ReadFloatArray();
			this.strengthen_material_type_ = bs.ReadInt32Array();
			this.strengthen_material_id_ = bs.ReadInt32Array();
			this.strengthen_material_num1_ = bs.ReadFloatArray();
			this.strengthen_material_num2_ = bs.ReadFloatArray();
			this.strengthen_material_num3_ = bs.ReadFloatArray();
			this.strengthen_grade_material_type_ = bs.ReadInt32Array();
			this.strengthen_grade_material_id_ = bs.ReadInt32Array();
			this.strengthen_grade_material_num1_ = bs.ReadFloatArray();
			this.strengthen_grade_material_num2_ = bs.ReadFloatArray();
			this.strengthen_grade_material_num3_ = bs.ReadFloatArray();
			this.mall_function_id_ = bs.ReadInt32Array();
			// A trailing integer closes the row. Only 21930 registers the record; any other value
			// returns false, and the partly filled instance is not added to ms_table.
			int num = bs.ReadInt32();
			if (num == 21930)
			{
				// Add's result is not used, so a duplicate id still makes this method return true
				// even though the record is not stored.
				pet_strengthen_def.Add(this);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Stores a record under rec.id. The first record with a given id is kept; later ones are
		/// logged and refused with false.
		/// </summary>
		public static bool Add(pet_strengthen_def rec)
		{
			if (pet_strengthen_def.ms_table.ContainsKey(rec.id))
			{
				// The message names the table file, for example "same id:5 has existed in
				// pet_strengthen_def.csv".
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"pet_strengthen_def"
				});
				return false;
			}
			// Dictionary.Add would throw on a repeated key, which is why ContainsKey is checked
			// first.
			pet_strengthen_def.ms_table.Add(rec.id, rec);
			return true;
		}
		/// <summary>
		/// Looks up a loaded record. On a miss it logs an error and returns null, so callers must
		/// check the result, and any lookup made before rows are read misses.
		/// </summary>
		public static pet_strengthen_def Get(int id)
		{
			pet_strengthen_def result;
			if (pet_strengthen_def.ms_table.TryGetValue(id, out result))
			{
				return result;
			}
			Log.Error("no id:{0} in {1}.csv", new object[]
			{
				id,
				"pet_strengthen_def"
			});
			return null;
		}
		/// <summary>
		/// Returns a new empty record; it is neither filled nor registered until ReadFromStream
		/// runs on it.
		/// </summary>
		public static CSVRecord create()
		{
			return new pet_strengthen_def();
		}
		/// <summary>
		/// Static and shared across all instances. Nothing in this class removes entries, so
		/// reading the same rows again logs a duplicate error for each id.
		/// </summary>
		public static Dictionary<int, pet_strengthen_def> ms_table = new Dictionary<int, pet_strengthen_def>();
	}
}
