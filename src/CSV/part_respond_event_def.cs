/*
 * Describes one part_respond_event_def row: text for the begin, process and end stages, three
 * tips, opening costs, a type with float and array parameters, placement in an instance, and
 * display conditions. ReadFromStream reads 36 values in a fixed order, id first, then requires the
 * closing int 21930 before calling Add. Add stores the row in the static ms_table under its id
 * unless that id is already there. Get is the lookup side, and it logs and returns null when the
 * id is absent.
 */
using System.Collections.Generic;
namespace CSV
{
	public class part_respond_event_def : CSVRecord
	{
		private string name_;
		private string desc_begin_;
		private string desc_process_;
		private string desc_end_;
		private string button_begin_;
		private string button_process_;
		private string button_end_;
		private string tips1_;
		private string tips2_;
		private string tips3_;
		private int resource_id_;
		private int open_auxiliary_type_;
		private int open_auxiliary_id_;
		private int open_auxiliary_num_;
		private int open_time_;
		private int type_;
		private float type_para1_;
		private float type_para2_;
		private float type_para3_;
		/// <summary>
		/// type_para4_ and type_para5_ are int arrays, while the three fields before them are
		/// floats; the reader must match these kinds exactly or every later field is misread.
		/// </summary>
		private int[] type_para4_;
		private int[] type_para5_;
		private int renew_time_;
		private int respond_disp_;
		private int instance_id_;
		private int instance_position_x_;
		private int instance_position_y_;
		private int disp_type_;
		private int disp_condition_type_;
		/// <summary>
		/// The six disp_condition arrays are read one after another, and nothing here requires them
		/// to have equal lengths.
		/// </summary>
		private int[] disp_condition_;
		private int[] disp_condition_para1_;
		private int[] disp_condition_para2_;
		private int[] disp_condition_para3_;
		private int[] disp_condition_para4_;
		private int[] disp_condition_para5_;
		private int is_click_;
		public string name { get { return name_; } }
		public string desc_begin { get { return desc_begin_; } }
		public string desc_process { get { return desc_process_; } }
		public string desc_end { get { return desc_end_; } }
		public string button_begin { get { return button_begin_; } }
		public string button_process { get { return button_process_; } }
		public string button_end { get { return button_end_; } }
		public string tips1 { get { return tips1_; } }
		public string tips2 { get { return tips2_; } }
		public string tips3 { get { return tips3_; } }
		public int resource_id { get { return resource_id_; } }
		public int open_auxiliary_type { get { return open_auxiliary_type_; } }
		public int open_auxiliary_id { get { return open_auxiliary_id_; } }
		public int open_auxiliary_num { get { return open_auxiliary_num_; } }
		public int open_time { get { return open_time_; } }
		public int type { get { return type_; } }
		public float type_para1 { get { return type_para1_; } }
		public float type_para2 { get { return type_para2_; } }
		public float type_para3 { get { return type_para3_; } }
		public int[] type_para4 { get { return type_para4_; } }
		public int[] type_para5 { get { return type_para5_; } }
		public int renew_time { get { return renew_time_; } }
		public int respond_disp { get { return respond_disp_; } }
		public int instance_id { get { return instance_id_; } }
		public int instance_position_x { get { return instance_position_x_; } }
		public int instance_position_y { get { return instance_position_y_; } }
		public int disp_type { get { return disp_type_; } }
		public int disp_condition_type { get { return disp_condition_type_; } }
		public int[] disp_condition { get { return disp_condition_; } }
		public int[] disp_condition_para1 { get { return disp_condition_para1_; } }
		public int[] disp_condition_para2 { get { return disp_condition_para2_; } }
		public int[] disp_condition_para3 { get { return disp_condition_para3_; } }
		public int[] disp_condition_para4 { get { return disp_condition_para4_; } }
		public int[] disp_condition_para5 { get { return disp_condition_para5_; } }
		public int is_click { get { return is_click_; } }
		public override  bool ReadFromStream(BinaryStream bs)
		{
			// The order of these reads is the stream's layout. Moving, adding or dropping one line
			// shifts every value after it, and the end-marker check then reads the wrong bytes.
			id_ = bs.ReadInt32();
			name_ = bs.ReadString();
			desc_begin_ = bs.ReadString();
			desc_process_ = bs.ReadString();
			desc_end_ = bs.ReadString();
			button_begin_ = bs.ReadString();
			button_process_ = bs.ReadString();
			button_end_ = bs.ReadString();
			tips1_ = bs.ReadString();
			tips2_ = bs.ReadString();
			tips3_ = bs.ReadString();
			resource_id_ = bs.ReadInt32();
			open_auxiliary_type_ = bs.ReadInt32();
			open_auxiliary_id_ = bs.ReadInt32();
			open_auxiliary_num_ = bs.ReadInt32();
			open_time_ = bs.ReadInt32();
			type_ = bs.ReadInt32();
			type_para1_ = bs.ReadFloat();
			type_para2_ = bs.ReadFloat();
			type_para3_ = bs.ReadFloat();
			type_para4_ = bs.ReadInt32Array();
			type_para5_ = bs.ReadInt32Array();
			renew_time_ = bs.ReadInt32();
			respond_disp_ = bs.ReadInt32();
			instance_id_ = bs.ReadInt32();
			instance_position_x_ = bs.ReadInt32();
			instance_position_y_ = bs.ReadInt32();
			disp_type_ = bs.ReadInt32();
			disp_condition_type_ = bs.ReadInt32();
			disp_condition_ = bs.ReadInt32Array();
			disp_condition_para1_ = bs.ReadInt32Array();
			disp_condition_para2_ = bs.ReadInt32Array();
			disp_condition_para3_ = bs.ReadInt32Array();
			disp_condition_para4_ = bs.ReadInt32Array();
			disp_condition_para5_ = bs.ReadInt32Array();
			is_click_ = bs.ReadInt32();
			int endFlag = bs.ReadInt32();
			// Only a matching marker registers the row; a mismatch returns false and keeps this
			// partly filled instance out of ms_table.
			if (endFlag == 21930)
			{
				// Add's result is ignored, so a duplicate id is logged and dropped, yet
				// ReadFromStream still returns true.
				Add(this);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Keeps the first row seen for an id. For example, a second row with id 7 is rejected with
		/// the log 'same id:7 has existed in part_respond_event_def.csv', and the table is left
		/// unchanged.
		/// </summary>
		public static bool Add(part_respond_event_def rec)
		{
			if (ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "part_respond_event_def");
				return false;
			}
			else
			{
				ms_table.Add(rec.id, rec);
				return true;
			}
		}
		/// <summary>
		/// Callers must handle null, because a missing id only logs an error and does not throw.
		/// </summary>
		public static part_respond_event_def Get(int id)
		{
			part_respond_event_def res = null;
			if (ms_table.TryGetValue(id, out res))
			{
				return res;
			}
			Log.Error("no id:{0} in {1}.csv", id, "part_respond_event_def");
			return null;
		}
		/// <summary>
		/// Shared by all instances and filled only through Add; nothing in this class ever clears
		/// it.
		/// </summary>
		public static Dictionary<int, part_respond_event_def> ms_table = new Dictionary<int, part_respond_event_def>();
		public static CSVRecord create()
		{
			return new part_respond_event_def();
		}
	}
}
