/*
 * Reads animal_attack_def rows from a BinaryStream, including four groups named first to forth,
 * each with a time, a description array, a parameter array and a freeze text. Each row is
 * registered in the static ms_table by id. ReadFromStream finishes the marker check before Add
 * runs, so Get only sees rows that passed it.
 */
using System;
using System.Collections.Generic;

namespace CSV
{
	public class animal_attack_def : CSVRecord
	{
		private int first_happen_time_;
		private int second_happen_time_;
		private int third_happen_time_;
		private int forth_happen_time_;
		private string[] first_happen_desc_;
		private string[] second_happen_desc_;
		private string[] third_happen_desc_;
		private string[] forth_happen_desc_;
		private int animal_attack_time_min_;
		private int animal_attack_time_max_;
		private int animal_warn_time_;
		private int[] animal_attack_position_x_;
		private int[] animal_attack_position_y_;
		private float[] first_happen_para_;
		private float[] second_happen_para_;
		private float[] third_happen_para_;
		private float[] forth_happen_para_;
		private string first_happen_freeze_desc_;
		private string second_happen_freeze_desc_;
		private string third_happen_freeze_desc_;
		private string forth_happen_freeze_desc_;

		public int first_happen_time { get { return this.first_happen_time_; } }
		public int second_happen_time { get { return this.second_happen_time_; } }
		public int third_happen_time { get { return this.third_happen_time_; } }
		public int forth_happen_time { get { return this.forth_happen_time_; } }
		public string[] first_happen_desc { get { return this.first_happen_desc_; } }
		public string[] second_happen_desc { get { return this.second_happen_desc_; } }
		public string[] third_happen_desc { get { return this.third_happen_desc_; } }
		public string[] forth_happen_desc { get { return this.forth_happen_desc_; } }
		public int animal_attack_time_min { get { return this.animal_attack_time_min_; } }
		public int animal_attack_time_max { get { return this.animal_attack_time_max_; } }
		public int animal_warn_time { get { return this.animal_warn_time_; } }
		public int[] animal_attack_position_x { get { return this.animal_attack_position_x_; } }
		public int[] animal_attack_position_y { get { return this.animal_attack_position_y_; } }
		public float[] first_happen_para { get { return this.first_happen_para_; } }
		public float[] second_happen_para { get { return this.second_happen_para_; } }
		public float[] third_happen_para { get { return this.third_happen_para_; } }
		public float[] forth_happen_para { get { return this.forth_happen_para_; } }
		public string first_happen_freeze_desc { get { return this.first_happen_freeze_desc_; } }
		public string second_happen_freeze_desc { get { return this.second_happen_freeze_desc_; } }
		public string third_happen_freeze_desc { get { return this.third_happen_freeze_desc_; } }
		public string forth_happen_freeze_desc { get { return this.forth_happen_freeze_desc_; } }


		/// <summary>
		/// The four groups are not read group by group. All four times come first, then all four
		/// description arrays, later the four parameter arrays and last the four freeze strings. A
		/// field added for each group goes wherever the stream stores it, not next to its group's
		/// other fields.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.first_happen_time_ = bs.ReadInt32();
			this.second_happen_time_ = bs.ReadInt32();
			this.third_happen_time_ = bs.ReadInt32();
			this.forth_happen_time_ = bs.ReadInt32();
			this.first_happen_desc_ = bs.ReadStringArray();
			this.second_happen_desc_ = bs.ReadStringArray();
			this.third_happen_desc_ = bs.ReadStringArray();
			this.forth_happen_desc_ = bs.ReadStringArray();
			// animal_attack_time_min and animal_attack_time_max are stored as read; no ordering
			// between them is enforced here.
			this.animal_attack_time_min_ = bs.ReadInt32();
			this.animal_attack_time_max_ = bs.ReadInt32();
			this.animal_warn_time_ = bs.ReadInt32();
			// The x and y positions are read as two separate arrays; nothing here pairs them or
			// checks that their lengths match.
			this.animal_attack_position_x_ = bs.ReadInt32Array();
			this.animal_attack_position_y_ = bs.ReadInt32Array();
			this.first_happen_para_ = bs.ReadFloatArray();
			this.second_happen_para_ = bs.ReadFloatArray();
			this.third_happen_para_ = bs.ReadFloatArray();
			this.forth_happen_para_ = bs.ReadFloatArray();
			this.first_happen_freeze_desc_ = bs.ReadString();
			this.second_happen_freeze_desc_ = bs.ReadString();
			this.third_happen_freeze_desc_ = bs.ReadString();
			this.forth_happen_freeze_desc_ = bs.ReadString();
			
			Int32 fid = bs.ReadInt32();
			// On a mismatch the row is not added and false is returned; the fields read so far
			// remain on the object.
			if (fid == 0x55AA)
			{
				Add(this);
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Duplicate ids keep the first row. The later one is logged and refused, and
		/// ReadFromStream still returns true because it ignores this result.
		/// </summary>
		public static bool Add(animal_attack_def rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "animal_attack_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		/// <summary>
		/// Returns null after logging when the id is absent, so callers that dereference the result
		/// must check it first.
		/// </summary>
		public static animal_attack_def Get(int id)
		{
			animal_attack_def rec;
			if (ms_table.TryGetValue(id, out rec))
				return rec;
			Log.Error("no id:{0} in {1}.csv", id, "animal_attack_def");
			return null;
		}
		
		/// <summary>
		/// Returns an empty instance typed as CSVRecord; its fields stay at default values until
		/// ReadFromStream is called on it.
		/// </summary>
		public static CSVRecord create()
		{
			return new animal_attack_def();
		}

		public static Dictionary<int, animal_attack_def> ms_table = new Dictionary<int, animal_attack_def>();
	}
}
