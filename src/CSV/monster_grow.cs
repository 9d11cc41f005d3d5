using CSV;
using System.Collections.Generic;

namespace CSV
{
    public class monster_grow : CSVRecord
    {
        private string 		monster_name_;
        private int 		base_unit_num_;
        private int 		breed_probability_;
        private float[] 		breed_season_para_;
        private int 		die_probability_;
        private float[] 		die_season_para_;
        private int 		max_unit_num_;
        private int 		monster_team_num_;
        private int[] 		monster_team_id_;
        private int[] 		monster_team_include_num_;
        private int[] 		monster_team_max_num_;
        private int[] 		monster_grow_unit_position_x_;
        private int[] 		monster_grow_unit_position_y_;
        private int[] 		influence_unit_;
        private float[] 		base_balance_para_;
        private float[] 		balance_para_;
        private int[] 		influence_para_;
        private float 		renew_;
        private string 		kill_target_;
        private string 		be_kill_target_;
        private string 		drop_desc_;
        private int 		kill_value_;
        private float 		monster_team_pic_para_;
        private int 		monster_grow_name_color_;
        private int 		reborn_cost_diamond_;
      
        public monster_grow():base(){}
        
	    public string monster_name { get{return monster_name_; }}
	    public int base_unit_num { get{return base_unit_num_; }}
	    public int breed_probability { get{return breed_probability_; }}
	    public float[] breed_season_para { get{return breed_season_para_; }}
	    public int die_probability { get{return die_probability_; }}
	    public float[] die_season_para { get{return die_season_para_; }}
	    public int max_unit_num { get{return max_unit_num_; }}
	    public int monster_team_num { get{return monster_team_num_; }}
	    public int[] monster_team_id { get{return monster_team_id_; }}
	    public int[] monster_team_include_num { get{return monster_team_include_num_; }}
	    public int[] monster_team_max_num { get{return monster_team_max_num_; }}
	    public int[] monster_grow_unit_position_x { get{return monster_grow_unit_position_x_; }}
	    public int[] monster_grow_unit_position_y { get{return monster_grow_unit_position_y_; }}
	    public int[] influence_unit { get{return influence_unit_; }}
	    public float[] base_balance_para { get{return base_balance_para_; }}
	    public float[] balance_para { get{return balance_para_; }}
	    public int[] influence_para { get{return influence_para_; }}
	    public float renew { get{return renew_; }}
	    public string kill_target { get{return kill_target_; }}
	    public string be_kill_target { get{return be_kill_target_; }}
	    public string drop_desc { get{return drop_desc_; }}
	    public int kill_value { get{return kill_value_; }}
	    public float monster_team_pic_para { get{return monster_team_pic_para_; }}
	    public int monster_grow_name_color { get{return monster_grow_name_color_; }}
	    public int reborn_cost_diamond { get{return reborn_cost_diamond_; }}

        public override bool ReadFromStream(BinaryStream bs)
        {
            id_	= bs.ReadInt32();
            monster_name_	= bs.ReadString();
            base_unit_num_	= bs.ReadInt32();
            breed_probability_	= bs.ReadInt32();
            breed_season_para_	= bs.ReadFloatArray();
            die_probability_	= bs.ReadInt32();
            die_season_para_	= bs.ReadFloatArray();
            max_unit_num_	= bs.ReadInt32();
            monster_team_num_	= bs.ReadInt32();
            monster_team_id_	= bs.ReadInt32Array();
            monster_team_include_num_	= bs.ReadInt32Array();
            monster_team_max_num_	= bs.ReadInt32Array();
            monster_grow_unit_position_x_	= bs.ReadInt32Array();
            monster_grow_unit_position_y_	= bs.ReadInt32Array();
            influence_unit_	= bs.ReadInt32Array();
            base_balance_para_	= bs.ReadFloatArray();
            balance_para_	= bs.ReadFloatArray();
            influence_para_	= bs.ReadInt32Array();
            renew_	= bs.ReadFloat();
            kill_target_	= bs.ReadString();
            be_kill_target_	= bs.ReadString();
            drop_desc_	= bs.ReadString();
            kill_value_	= bs.ReadInt32();
            monster_team_pic_para_	= bs.ReadFloat();
            monster_grow_name_color_	= bs.ReadInt32();
            reborn_cost_diamond_	= bs.ReadInt32();

            int end = bs.ReadInt32();
            #if UNITY_EDITOR
            if(end != 0x55AA)
            {
                UnityEngine.Debug.LogError("csv:monster_grow read end error!");
                return false;
            }
            #endif
            if(end == 0x55AA)
            {
                Add(this);
                return true;
            }
            return false; //防止有时候反序列化失败
        }

        public static Dictionary<int, monster_grow>  ms_table = new Dictionary<int,monster_grow>();
        public static bool Add(monster_grow rec)
        {
            if (ms_table.ContainsKey (rec.id)) 
            {
                Log.Error ("same id:{0} has existed in {1}.csv", rec.id, "monster_grow");
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
        }
        public  static monster_grow Get(int id)
        {
            monster_grow rec;
            if (ms_table.TryGetValue(id, out rec))
            {
                return rec;
            }
            Log.Error("no id:{0} in {1}.csv", id, "monster_grow");
            return null;
        }
        public static CSVRecord create(){return new monster_grow();}
    }
}
