/*
 * Decodes one purge device row from a binary stream and, when its trailing sentinel integer
 * matches, registers it in the static ms_table by id. Add keeps the first record seen for each id,
 * and Get logs and returns null for an unknown id.
 */
using System.Collections.Generic;
namespace CSV
{
	public class purge_device : CSVRecord
	{
		private string res_name_;
		/// <summary>
		/// The cost item type, id and quantity arrays are read back to back. A length mismatch
		/// between them is passed on to callers unchecked.
		/// </summary>
		private int[] cost_item_type_;
		private int[] cost_item_id_;
		private int[] cost_item_quantity_;
		private int res_id_;
		private int x_radio_;
		private int y_radio_;
		private int distance_para_;
		private int reduce_food_;
		private int reduce_vigor_;
		public string res_name
		{
			get
			{
				return this.res_name_;
			}
		}
		public int[] cost_item_type
		{
			get
			{
				return this.cost_item_type_;
			}
		}
		public int[] cost_item_id
		{
			get
			{
				return this.cost_item_id_;
			}
		}
		public int[] cost_item_quantity
		{
			get
			{
				return this.cost_item_quantity_;
			}
		}
		public int res_id
		{
			get
			{
				return this.res_id_;
			}
		}
		public int x_radio
		{
			get
			{
				return this.x_radio_;
			}
		}
		public int y_radio
		{
			get
			{
				return this.y_radio_;
			}
		}
		public int distance_para
		{
			get
			{
				return this.distance_para_;
			}
		}
		public int reduce_food
		{
			get
			{
				return this.reduce_food_;
			}
		}
		public int reduce_vigor
		{
			get
			{
				return this.reduce_vigor_;
			}
		}
		/// <summary>
		/// Layout: int id, a string, three int arrays, six ints, then the sentinel. Changing any
		/// step misaligns every later read.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.res_name_ = bs.ReadString();
			this.cost_item_type_ = bs.ReadInt32Array();
			this.cost_item_id_ = bs.ReadInt32Array();
			this.cost_item_quantity_ = bs.ReadInt32Array();
			this.res_id_ = bs.ReadInt32();
			this.x_radio_ = bs.ReadInt32();
			this.y_radio_ = bs.ReadInt32();
			this.distance_para_ = bs.ReadInt32();
			this.reduce_food_ = bs.ReadInt32();
			this.reduce_vigor_ = bs.ReadInt32();
			// A mismatched sentinel returns false and leaves ms_table untouched, though this
			// instance's fields stay filled.
			int num = bs.ReadInt32();
			if (num == 21930)
			{
				purge_device.Add(this);
				return true;
			}
			return false;
		}
		public static bool Add(purge_device rec)
		{
			// ContainsKey runs before Dictionary.Add because Add would throw on a repeated key;
			// here a repeat is logged and refused instead.
			if (purge_device.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"purge_device"
				});
				return false;
			}
			purge_device.ms_table.Add(rec.id, rec);
			return true;
		}
		/// <summary>
		/// On a miss it logs the id and table name and returns null rather than throwing.
		/// </summary>
		public static purge_device Get(int id)
		{
			purge_device result;
			if (purge_device.ms_table.TryGetValue(id, out result))
			{
				return result;
			}
			Log.Error("no id:{0} in {1}.csv", new object[]
			{
				id,
				"purge_device"
			});
			return null;
		}
		/// <summary>
		/// The new instance holds no data until ReadFromStream fills it.
		/// </summary>
		public static CSVRecord create()
		{
			return new purge_device();
		}
		/// <summary>
		/// Shared by all instances and filled only through Add.
		/// </summary>
		public static Dictionary<int, purge_device> ms_table = new Dictionary<int, purge_device>();
	}
}
