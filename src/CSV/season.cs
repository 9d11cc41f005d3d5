/*
 * Turns binary rows of the season table into season objects and keeps them in one static
 * dictionary keyed by id. An instance made by create is filled by ReadFromStream, which reads
 * every field in a fixed order, checks a trailing separator and then hands itself to Add. Get
 * later looks records up in the same ms_table, so lookups only succeed after the rows have been
 * read.
 */
using System.Collections.Generic;

namespace CSV
{
public class season: CSVRecord
{
	private string season_name_;
	public string season_name { get { return season_name_; } }
	private string season_desc_;
	public string season_desc { get { return season_desc_; } }
	private string season_change_desc_;
	public string season_change_desc { get { return season_change_desc_; } }
	private int indoor_temp_low_;
	public int indoor_temp_low { get { return indoor_temp_low_; } }
	private int indoor_temp_up_;
	public int indoor_temp_up { get { return indoor_temp_up_; } }
	private int outdoor_temp_low_;
	public int outdoor_temp_low { get { return outdoor_temp_low_; } }
	private int outdoor_temp_up_;
	public int outdoor_temp_up { get { return outdoor_temp_up_; } }
	private int morning_temp_amend_;
	public int morning_temp_amend { get { return morning_temp_amend_; } }
	private int noon_temp_amend_;
	public int noon_temp_amend { get { return noon_temp_amend_; } }
	private int afternoon_temp_amend_;
	public int afternoon_temp_amend { get { return afternoon_temp_amend_; } }
	private int night_temp_amend_;
	public int night_temp_amend { get { return night_temp_amend_; } }
	private int include_day_low_;
	public int include_day_low { get { return include_day_low_; } }
	private int include_day_up_;
	public int include_day_up { get { return include_day_up_; } }
	private int[] weather_happen_;
	public int[] weather_happen { get { return weather_happen_; } }
	private int[] prop_happen_;
	public int[] prop_happen { get { return prop_happen_; } }
	private int start_season_;
	public int start_season { get { return start_season_; } }
	private float day_time_begin_;
	public float day_time_begin { get { return day_time_begin_; } }
	private float day_time_end_;
	public float day_time_end { get { return day_time_end_; } }
	private int[] prop_happen_special_;
	public int[] prop_happen_special { get { return prop_happen_special_; } }


	/// <summary>
	/// Each read advances the stream, so this order must match the data byte for byte; moving or
	/// dropping one read shifts every later field. The record is stored and true returned only when
	/// the trailing int equals 21930; any other value stores nothing and returns false.
	/// </summary>
	public override bool ReadFromStream(BinaryStream bs)
	{
		id_ = bs.ReadInt32();
		season_name_ = bs.ReadString();
		season_desc_ = bs.ReadString();
		season_change_desc_ = bs.ReadString();
		indoor_temp_low_ = bs.ReadInt32();
		indoor_temp_up_ = bs.ReadInt32();
		outdoor_temp_low_ = bs.ReadInt32();
		outdoor_temp_up_ = bs.ReadInt32();
		morning_temp_amend_ = bs.ReadInt32();
		noon_temp_amend_ = bs.ReadInt32();
		afternoon_temp_amend_ = bs.ReadInt32();
		night_temp_amend_ = bs.ReadInt32();
		include_day_low_ = bs.ReadInt32();
		include_day_up_ = bs.ReadInt32();
		weather_happen_ = bs.ReadInt32Array();
		prop_happen_ = bs.ReadInt32Array();
		start_season_ = bs.ReadInt32();
		day_time_begin_ = bs.ReadFloat();
		day_time_end_ = bs.ReadFloat();
		prop_happen_special_ = bs.ReadInt32Array();
		int sep = bs.ReadInt32(); 
		if (sep == 21930) 
		{
			// Add's result is not checked, so for a duplicate id the error is logged and the
			// record dropped while this method still returns true.
			Add(this);
			return true;
		}
		return false;
	}

	/// <summary>
	/// The first record for an id stays in the table; any later one with the same id is logged and
	/// refused.
	/// </summary>
	public static bool Add(season rec)
	{
		if (ms_table.ContainsKey(rec.id))
		{
			Log.Error("same id:{0} has existed in season.csv", rec.id);
			return false;
		}
	
		ms_table.Add(rec.id, rec);
		return true;
	}
  
	/// <summary>
	/// A missing id logs an error and yields null, so callers must handle null.
	/// </summary>
	public static season Get(int id)
	{
		season rec;
		if (ms_table.TryGetValue(id, out rec))
		{
			return rec;
		}
		Log.Error("no id:{0} in season.csv", id);
		return null;
	}
  
	public static CSVRecord create()
	{
		return new season();
	}

	/// <summary>
	/// Shared by all season instances and filled only through Add; nothing here removes entries, so
	/// reading the same rows twice logs each id as a duplicate.
	/// </summary>
	public static Dictionary<int, season> ms_table = new Dictionary<int, season>();
  
}//end of class season

}
