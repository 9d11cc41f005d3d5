/*
 * Reads skill rows and keeps them in a static id-keyed table. A row holds a name, a description, a
 * resource id, an unlock map, a single parent id, an array of sub ids, an upgrade flag, cost
 * arrays, effect types and two float effect arrays. ReadFromStream fills these in stream order,
 * verifies the trailing marker and registers the row with Add. Get finds a skill by id, for
 * example to follow parent_id or sub_id to another row, and returns null if that id is not loaded.
 */
namespace CSV
{
	using System.Collections.Generic;
	
	public class lostland_skill_def : CSVRecord
	{
///技能名
private string name_;
///描述
private string desc_;
///资源编号
private int res_id_;
///解锁地图
private int map_id_;
///上一级技能
private int parent_id_;
///下一级技能
private int[] sub_id_;
///是否可升级
private int can_unlocked_;
///消耗道具类型
private int[] unlock_tools_types_;
///消耗道具编号
private int[] unlock_tools_ids_;
///消耗道具数量
private int[] unlock_tools_nums_;
///效果类型
private int[] effect_types_;
///增幅参数1
private float[] effect_paras1_;
///增幅参数2
private float[] effect_paras2_;
		
public lostland_skill_def() {
}

///技能名
public string name { get { return name_; } }
///描述
public string desc { get { return desc_; } }
///资源编号
public int res_id { get { return res_id_; } }
///解锁地图
public int map_id { get { return map_id_; } }
///上一级技能
public int parent_id { get { return parent_id_; } }
///下一级技能
public int[] sub_id { get { return sub_id_; } }
///是否可升级
public int can_unlocked { get { return can_unlocked_; } }
///消耗道具类型
public int[] unlock_tools_types { get { return unlock_tools_types_; } }
///消耗道具编号
public int[] unlock_tools_ids { get { return unlock_tools_ids_; } }
///消耗道具数量
public int[] unlock_tools_nums { get { return unlock_tools_nums_; } }
///效果类型
public int[] effect_types { get { return effect_types_; } }
///增幅参数1
public float[] effect_paras1 { get { return effect_paras1_; } }
///增幅参数2
public float[] effect_paras2 { get { return effect_paras2_; } }

		/// <summary>
		/// This table is shared by every lostland_skill_def, with one row per id.
		/// </summary>
		public static Dictionary<int, lostland_skill_def> ms_table = new Dictionary<int, lostland_skill_def>();

		public override bool ReadFromStream(BinaryStream bs)
		{
			// parent_id_ is one int while sub_id_ is an array, so one skill can list several next
			// skills. The unlock and effect arrays are read independently, with no length check.
			id_ = bs.ReadInt32();
///技能名
name_ = bs.ReadString();
///描述
desc_ = bs.ReadString();
///资源编号
res_id_ = bs.ReadInt32();
///解锁地图
map_id_ = bs.ReadInt32();
///上一级技能
parent_id_ = bs.ReadInt32();
///下一级技能
sub_id_ = bs.ReadInt32Array();
///是否可升级
can_unlocked_ = bs.ReadInt32();
///消耗道具类型
unlock_tools_types_ = bs.ReadInt32Array();
///消耗道具编号
unlock_tools_ids_ = bs.ReadInt32Array();
///消耗道具数量
unlock_tools_nums_ = bs.ReadInt32Array();
///效果类型
effect_types_ = bs.ReadInt32Array();
///增幅参数1
effect_paras1_ = bs.ReadFloatArray();
///增幅参数2
effect_paras2_ = bs.ReadFloatArray();
			// The row is accepted only if the int after effect_paras2_ equals 21930.
			int readEndFlag = bs.ReadInt32();
			if (readEndFlag != 21930)
				return false;

			// A duplicate id is logged in Add, but this method returns true regardless.
			Add(this);
			
			return true;
		}

		public static bool Add(lostland_skill_def rec)
		{
			// If id 4 is stored already, another row with id 4 is logged and not added.
			if (ms_table.ContainsKey(rec.id)) {
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "lostland_skill_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			
			return true;
		}
		
		public static lostland_skill_def Get(int id)
		{
			lostland_skill_def rec;
			if (ms_table.TryGetValue(id, out rec)) {
				return rec;
			}
			// Logs the id and returns null when no such skill was loaded.
			Log.Error("no id:{0} in {1}.csv", id, "lostland_skill_def");
			return null;
		}

		public static CSVRecord create()
		{
			return new lostland_skill_def();
		}
	}
}
