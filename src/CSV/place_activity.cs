/*
 * Reads one place activity row from a binary stream and stores it in the static ms_table by id
 * once a trailing sentinel integer confirms the row ended where expected. Add refuses duplicate
 * ids, and Get logs and returns null on a miss.
 */
using System.Collections.Generic;
namespace CSV
{
	public class place_activity : CSVRecord
	{
		/// <summary>
		/// title and desc5 are string arrays while desc1 to desc4 are single strings, so the stream
		/// must use the matching array or scalar read at each position.
		/// </summary>
		private string[] title_;
		private string desc1_;
		private string desc2_;
		private string desc3_;
		private string desc4_;
		private string[] desc5_;
		private int[] drop_type_;
		private int[] drop_id_;
		private int[] drop_quantity_;
		public string[] title
		{
			get
			{
				return this.title_;
			}
		}
		public string desc1
		{
			get
			{
				return this.desc1_;
			}
		}
		public string desc2
		{
			get
			{
				return this.desc2_;
			}
		}
		public string desc3
		{
			get
			{
				return this.desc3_;
			}
		}
		public string desc4
		{
			get
			{
				return this.desc4_;
			}
		}
		public string[] desc5
		{
			get
			{
				return this.desc5_;
			}
		}
		public int[] drop_type
		{
			get
			{
				return this.drop_type_;
			}
		}
		public int[] drop_id
		{
			get
			{
				return this.drop_id_;
			}
		}
		public int[] drop_quantity
		{
			get
			{
				return this.drop_quantity_;
			}
		}
		/// <summary>
		/// Layout: int id, a string array, four strings, a string array, three int arrays, then the
		/// sentinel.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.title_ = bs.ReadStringArray();
			this.desc1_ = bs.ReadString();
			this.desc2_ = bs.ReadString();
			this.desc3_ = bs.ReadString();
			this.desc4_ = bs.ReadString();
			this.desc5_ = bs.ReadStringArray();
			// The three drop arrays are read one after another; nothing checks that their lengths
			// agree.
			this.drop_type_ = bs.ReadInt32Array();
			this.drop_id_ = bs.ReadInt32Array();
			this.drop_quantity_ = bs.ReadInt32Array();
			// Only 21930 registers the row; any other value returns false without touching
			// ms_table.
			int num = bs.ReadInt32();
			if (num == 21930)
			{
				place_activity.Add(this);
				return true;
			}
			return false;
		}
		/// <summary>
		/// The first record for an id stays; a later one is logged and Add returns false.
		/// </summary>
		public static bool Add(place_activity rec)
		{
			if (place_activity.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"place_activity"
				});
				return false;
			}
			place_activity.ms_table.Add(rec.id, rec);
			return true;
		}
		/// <summary>
		/// Returns null after logging when the id was never registered, so callers must handle
		/// null.
		/// </summary>
		public static place_activity Get(int id)
		{
			place_activity result;
			if (place_activity.ms_table.TryGetValue(id, out result))
			{
				return result;
			}
			Log.Error("no id:{0} in {1}.csv", new object[]
			{
				id,
				"place_activity"
			});
			return null;
		}
		public static CSVRecord create()
		{
			return new place_activity();
		}
		public static Dictionary<int, place_activity> ms_table = new Dictionary<int, place_activity>();
	}
}
