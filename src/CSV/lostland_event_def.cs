/*
 * Reads event rows and registers each in a static id-keyed table. A row holds a name, a
 * description, ids, an event type, condition arrays and five float parameter arrays.
 * ReadFromStream fills the fields in stream order and checks a trailing marker before calling Add.
 * Get looks up loaded rows and returns null for ids not present.
 */
namespace CSV
{
	using System.Collections.Generic;
	
	public class lostland_event_def : CSVRecord
	{
///事件名
private string name_;
///事件描述
private string event_desc_;
///资源编号
private int res_id_;
///掉落编号
private int drop_id_;
///事件类型
private int event_type_;
///前置条件编号
private int[] term_ids_;
///前置条件显示文字
private string[] term_descs_;
///事件参数列1
private float[] event_paras1_;
///事件参数列2
private float[] event_paras2_;
///事件参数列3
private float[] event_paras3_;
///事件参数列4
private float[] event_paras4_;
///事件参数列5
private float[] event_paras5_;
		
public lostland_event_def() {
}

///事件名
public string name { get { return name_; } }
///事件描述
public string event_desc { get { return event_desc_; } }
///资源编号
public int res_id { get { return res_id_; } }
///掉落编号
public int drop_id { get { return drop_id_; } }
///事件类型
public int event_type { get { return event_type_; } }
///前置条件编号
public int[] term_ids { get { return term_ids_; } }
///前置条件显示文字
public string[] term_descs { get { return term_descs_; } }
///事件参数列1
public float[] event_paras1 { get { return event_paras1_; } }
///事件参数列2
public float[] event_paras2 { get { return event_paras2_; } }
///事件参数列3
public float[] event_paras3 { get { return event_paras3_; } }
///事件参数列4
public float[] event_paras4 { get { return event_paras4_; } }
///事件参数列5
public float[] event_paras5 { get { return event_paras5_; } }

		/// <summary>
		/// This table is shared by all lostland_event_def instances, with one entry per id.
		/// </summary>
		public static Dictionary<int, lostland_event_def> ms_table = new Dictionary<int, lostland_event_def>();

		public override bool ReadFromStream(BinaryStream bs)
		{
			// term_ids_ and term_descs_ are read as two separate arrays, and nothing here checks
			// that their lengths match. The same goes for the five float arrays.
			id_ = bs.ReadInt32();
///事件名
name_ = bs.ReadString();
///事件描述
event_desc_ = bs.ReadString();
///资源编号
res_id_ = bs.ReadInt32();
///掉落编号
drop_id_ = bs.ReadInt32();
///事件类型
event_type_ = bs.ReadInt32();
///前置条件编号
term_ids_ = bs.ReadInt32Array();
///前置条件显示文字
term_descs_ = bs.ReadStringArray();
///事件参数列1
event_paras1_ = bs.ReadFloatArray();
///事件参数列2
event_paras2_ = bs.ReadFloatArray();
///事件参数列3
event_paras3_ = bs.ReadFloatArray();
///事件参数列4
event_paras4_ = bs.ReadFloatArray();
///事件参数列5
event_paras5_ = bs.ReadFloatArray();
			// The row is kept only if the int after the last array equals 21930. Otherwise false
			// is returned and Add is skipped.
			int readEndFlag = bs.ReadInt32();
			if (readEndFlag != 21930)
				return false;

			// The result of Add is discarded, so this returns true even when the id was a
			// duplicate.
			Add(this);
			
			return true;
		}

		public static bool Add(lostland_event_def rec)
		{
			// A duplicate id is reported by name and id, and the stored row is left as it was.
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "lostland_event_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			
			return true;
		}
		
		public static lostland_event_def Get(int id)
		{
			lostland_event_def rec;
			if (ms_table.TryGetValue(id, out rec)) {
				return rec;
			}
			// An id not in the table logs an error and gives null.
			Log.Error("no id:{0} in {1}.csv", id, "lostland_event_def");
			return null;
		}

		public static CSVRecord create()
		{
			return new lostland_event_def();
		}
	}
}
