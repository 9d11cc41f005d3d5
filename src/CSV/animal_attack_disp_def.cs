/*
 * Reads a small animal_attack_disp_def row (two strings, an int and a float) from a BinaryStream,
 * checks the end marker and stores the row in the static ms_table by id for Get to find.
 */
using System;
using System.Collections.Generic;

namespace CSV
{
	public class animal_attack_disp_def : CSVRecord
	{
		private string effect_name_;
		private string effect_tips_;
		private int effect_frame_;
		private float pers_disp_zoom_;

		public string effect_name { get { return this.effect_name_; } }
		public string effect_tips { get { return this.effect_tips_; } }
		public int effect_frame { get { return this.effect_frame_; } }
		public float pers_disp_zoom { get { return this.pers_disp_zoom_; } }


		/// <summary>
		/// The four field reads follow the id in stream order. The marker read right after them
		/// only matches if none is skipped or added.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.effect_name_ = bs.ReadString();
			this.effect_tips_ = bs.ReadString();
			this.effect_frame_ = bs.ReadInt32();
			this.pers_disp_zoom_ = bs.ReadFloat();
			
			Int32 fid = bs.ReadInt32();
			if (fid == 0x55AA)
			{
				Add(this);
				return true;
			}
			else
				return false;
		}

		public static bool Add(animal_attack_disp_def rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "animal_attack_disp_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		/// <summary>
		/// Logs and returns null for an unknown id.
		/// </summary>
		public static animal_attack_disp_def Get(int id)
		{
			animal_attack_disp_def rec;
			if (ms_table.TryGetValue(id, out rec))
				return rec;
			Log.Error("no id:{0} in {1}.csv", id, "animal_attack_disp_def");
			return null;
		}
		
		public static CSVRecord create()
		{
			return new animal_attack_disp_def();
		}

		public static Dictionary<int, animal_attack_disp_def> ms_table = new Dictionary<int, animal_attack_disp_def>();
	}
}
