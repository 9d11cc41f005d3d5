/*
 * One row type of a binary-loaded table. ReadFromStream fills every field from a BinaryStream in a
 * fixed order and then checks a trailing marker. Only then does it register the row in the static
 * ms_table through Add. Get looks rows up by id in that same dictionary, so a lookup only finds
 * rows whose stream read ended with the marker. create returns an empty instance typed as the base
 * record, ready for ReadFromStream.
 */
using System;

namespace CSV
{

	public class equipment_strengthen_def : CSVRecord
	{
		String name_;
		String desc_;
		int res_id_;
		/// <summary>
		/// Read with ReadInt32Array, so its length comes from the stream. The getter returns this
		/// same array object, so writes through it change the stored row.
		/// </summary>
		int[] equipment_id_;
		int type_belong_;
		int tabs_type_;
		int is_disp_;
		int strengthen_lv_max_;
		int strengthen_grade_max_;
		/// <summary>
		/// Attribute ids, followed by three base-value and three grade-value float arrays. Each
		/// array is read separately and nothing here checks that their lengths agree, so any
		/// pairing by index is left to the code that reads them.
		/// </summary>
		int[] strengthen_attribute_id_;
		float[] strengthen_attribute_base_value1_;
		float[] strengthen_attribute_base_value2_;
		float[] strengthen_attribute_base_value3_;
		float[] strengthen_attribute_grade_value1_;
		float[] strengthen_attribute_grade_value2_;
		float[] strengthen_attribute_grade_value3_;
		/// <summary>
		/// Material type and id arrays, then three quantity arrays read as floats; the grade
		/// material group below repeats this layout in the same order.
		/// </summary>
		int[] strengthen_material_type_;
		int[] strengthen_material_id_;
		float[] strengthen_material_num1_;
		float[] strengthen_material_num2_;
		float[] strengthen_material_num3_;
		int[] strengthen_grade_material_type_;
		int[] strengthen_grade_material_id_;
		float[] strengthen_grade_material_num1_;
		float[] strengthen_grade_material_num2_;
		float[] strengthen_grade_material_num3_;
		int[] mall_function_id_;

		public equipment_strengthen_def()
			: base()
		{
		}

		public String name
		{
			get
			{
				return name_;
			}
		}

		public String desc
		{
			get
			{
				return desc_;
			}
		}

		public int res_id
		{
			get
			{
				return res_id_;
			}
		}

		public int[] equipment_id
		{
			get
			{
				return equipment_id_;
			}
		}

		public int type_belong
		{
			get
			{
				return type_belong_;
			}
		}

		public int tabs_type
		{
			get
			{
				return tabs_type_;
			}
		}

		public int is_disp
		{
			get
			{
				return is_disp_;
			}
		}

		public int strengthen_lv_max
		{
			get
			{
				return strengthen_lv_max_;
			}
		}

		public int strengthen_grade_max
		{
			get
			{
				return strengthen_grade_max_;
			}
		}

		public int[] strengthen_attribute_id
		{
			get
			{
				return strengthen_attribute_id_;
			}
		}

		public float[] strengthen_attribute_base_value1
		{
			get
			{
				return strengthen_attribute_base_value1_;
			}
		}

		public float[] strengthen_attribute_base_value2
		{
			get
			{
				return strengthen_attribute_base_value2_;
			}
		}

		public float[] strengthen_attribute_base_value3
		{
			get
			{
				return strengthen_attribute_base_value3_;
			}
		}

		public float[] strengthen_attribute_grade_value1
		{
			get
			{
				return strengthen_attribute_grade_value1_;
			}
		}

		public float[] strengthen_attribute_grade_value2
		{
			get
			{
				return strengthen_attribute_grade_value2_;
			}
		}

		public float[] strengthen_attribute_grade_value3
		{
			get
			{
				return strengthen_attribute_grade_value3_;
			}
		}

		public int[] strengthen_material_type
		{
			get
			{
				return strengthen_material_type_;
			}
		}

		public int[] strengthen_material_id
		{
			get
			{
				return strengthen_material_id_;
			}
		}

		public float[] strengthen_material_num1
		{
			get
			{
				return strengthen_material_num1_;
			}
		}

		public float[] strengthen_material_num2
		{
			get
			{
				return strengthen_material_num2_;
			}
		}

		public float[] strengthen_material_num3
		{
			get
			{
				return strengthen_material_num3_;
			}
		}

		public int[] strengthen_grade_material_type
		{
			get
			{
				return strengthen_grade_material_type_;
			}
		}

		public int[] strengthen_grade_material_id
		{
			get
			{
				return strengthen_grade_material_id_;
			}
		}

		public float[] strengthen_grade_material_num1
		{
			get
			{
				return strengthen_grade_material_num1_;
			}
		}

		public float[] strengthen_grade_material_num2
		{
			get
			{
				return strengthen_grade_material_num2_;
			}
		}

		public float[] strengthen_grade_material_num3
		{
			get
			{
				return strengthen_grade_material_num3_;
			}
		}

		public int[] mall_function_id
		{
			get
			{
				return mall_function_id_;
			}
		}

		/// <summary>
		/// Consumes one serialized row. The read order must match the stream exactly, because each
		/// value starts where the previous one ended; a skipped or swapped read shifts every later
		/// field, including the tail.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			// id_ belongs to the base record and is read first so that Add can key the row by its
			// id.
			id_ = bs.ReadInt32();
			name_ = bs.ReadString();
			desc_ = bs.ReadString();
			res_id_ = bs.ReadInt32();
			equipment_id_ = bs.ReadInt32Array();
			type_belong_ = bs.ReadInt32();
			tabs_type_ = bs.ReadInt32();
			is_disp_ = bs.ReadInt32();
			strengthen_lv_max_ = bs.ReadInt32();
			strengthen_grade_max_ = bs.ReadInt32();
			strengthen_attribute_id_ = bs.ReadInt32Array();
			strengthen_attribute_base_value1_ = bs.ReadFloatArray();
			strengthen_attribute_base_value2_ = bs.ReadFloatArray();
			strengthen_attribute_base_value3_ = bs.ReadFloatArray();
			strengthen_attribute_grade_value1_ = bs.ReadFloatArray();
			strengthen_attribute_grade_value2_ = bs.ReadFloatArray();
			strengthen_attribute_grade_value3_ = bs.ReadFloatArray();
			strengthen_material_type_ = bs.ReadInt32Array();
			strengthen_material_id_ = bs.ReadInt32Array();
			strengthen_material_num1_ = bs.ReadFloatArray();
			strengthen_material_num2_ = bs.ReadFloatArray();
			strengthen_material_num3_ = bs.ReadFloatArray();
			strengthen_grade_material_type_ = bs.ReadInt32Array();
			strengthen_grade_material_id_ = bs.ReadInt32Array();
			strengthen_grade_material_num1_ = bs.ReadFloatArray();
			strengthen_grade_material_num2_ = bs.ReadFloatArray();
			strengthen_grade_material_num3_ = bs.ReadFloatArray();
			mall_function_id_ = bs.ReadInt32Array();
			// The tail must equal 0x55AA. Otherwise the row is not registered and false is
			// returned, though the fields already read remain on this instance.
			Int32 tail = bs.ReadInt32();
			if(tail == 0x55AA)
			{
				// Add's result is not consulted, so a duplicate id is logged there while this
				// method still returns true.
				Add(this);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Keeps the first row seen for each id: a later duplicate is logged and rejected, the
		/// existing entry stays in place, and false is returned.
		/// </summary>
		public static bool Add(equipment_strengthen_def rec)
		{
			if (ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "equipment_strengthen_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		/// <summary>
		/// Logs and returns null when the id was never added, for example when its row failed the
		/// tail check, so callers must test for null.
		/// </summary>
		public static equipment_strengthen_def Get(int id)
		{
			equipment_strengthen_def value;
			if (ms_table.TryGetValue(id, out value))
			{
				return value;
			}
			Log.Error("no id:{0} in {1}.csv", id, "equipment_strengthen_def");
			return null;
		}

		/// <summary>
		/// Returns a new unfilled row typed as CSVRecord; its fields keep default values until
		/// ReadFromStream runs.
		/// </summary>
		public static CSVRecord create()
		{
			return new equipment_strengthen_def();
		}

		/// <summary>
		/// Static, so one dictionary serves every instance of this row type. It is public and can
		/// also be changed directly, bypassing Add's duplicate check.
		/// </summary>
		public static System.Collections.Generic.Dictionary<int, equipment_strengthen_def> ms_table = new System.Collections.Generic.Dictionary<int, equipment_strengthen_def>();

	};
}
