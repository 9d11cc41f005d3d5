using CSV;
using System.Collections.Generic;

namespace CSV
{
    public class monster_def : CSVRecord
    {
        private string 		monster_name_;
        private string 		monster_explain_;
        private int 		res_id_;
        private int 		monster_type_;
        private int 		monster_ai_type_;
        private int 		hp_;
        private int 		vigor_;
        private int 		food_;
        private int 		harm_;
        private int 		fire_;
        private int 		thunder_;
        private int 		poison_;
        private int 		acid_;
        private int 		harm_defend_;
        private int 		fire_defend_;
        private int 		thunder_defend_;
        private int 		poison_defend_;
        private int 		acid_defend_;
        private float 		attack_speed_;
        private int 		accuracy_;
        private int 		shield_;
        private int 		double_hit_rand_;
        private float 		double_hit_power_;
        private int 		block_rand_;
        private int 		strike_back_rand_;
        private float 		strike_back_power_;
        private int 		defeat_rand_;
        private int 		crit_rand_;
        private float 		crit_power_;
        private int 		toughness_rand_;
        private int 		log_level_;
        private int 		dig_level_;
        private int 		collect_level_;
        private float 		move_speed_;
        private int 		rain_resis_;
        private int 		temp_resis_;
        private int 		inner_injury_;
        private int 		outer_injury_;
        private float 		home_attack_para_;
        private float 		home_attack_vision_;
        private int 		home_attack_type_;
        private int 		release_effect_id_;
        private int 		release_effect_disp_type_;
        private int 		release_effect_frame_;
        private int 		fly_effect_id_;
        private int 		fly_effect_frame_;
        private int 		release_effect_type_;
        private int 		attacked_effect_id_;
        private int 		attacked_effect_frame_;
        private int 		attacked_effect_type_;
        private float 		para_spring_;
        private float 		para_summer_;
        private float 		para_autumn_;
        private float 		para_winter_;
        private float 		para_sunshine_;
        private float 		para_rain_;
        private float 		para_cloud_;
        private float 		para_fog_;
        private float 		para_snow_;
        private float 		para_rainstorm_;
        private float 		para_day_;
        private float 		para_night_;
        private int 		attack_player_rand_;
        private int 		animal_attack_drop_id_;
        private int[] 		animal_attack_extra_id_;
        private int[] 		animal_attack_extra_value_;
        private int 		event_hp_bar_y_;
        private int 		size_;
        private int 		home_attack_scope_;
        private int[] 		skill_passivity_id_;
      
        public monster_def():base(){}
        
	    public string monster_name { get{return monster_name_; }}
	    public string monster_explain { get{return monster_explain_; }}
	    public int res_id { get{return res_id_; }}
	    public int monster_type { get{return monster_type_; }}
	    public int monster_ai_type { get{return monster_ai_type_; }}
	    public int hp { get{return hp_; }}
	    public int vigor { get{return vigor_; }}
	    public int food { get{return food_; }}
	    public int harm { get{return harm_; }}
	    public int fire { get{return fire_; }}
	    public int thunder { get{return thunder_; }}
	    public int poison { get{return poison_; }}
	    public int acid { get{return acid_; }}
	    public int harm_defend { get{return harm_defend_; }}
	    public int fire_defend { get{return fire_defend_; }}
	    public int thunder_defend { get{return thunder_defend_; }}
	    public int poison_defend { get{return poison_defend_; }}
	    public int acid_defend { get{return acid_defend_; }}
	    public float attack_speed { get{return attack_speed_; }}
	    public int accuracy { get{return accuracy_; }}
	    public int shield { get{return shield_; }}
	    public int double_hit_rand { get{return double_hit_rand_; }}
	    public float double_hit_power { get{return double_hit_power_; }}
	    public int block_rand { get{return block_rand_; }}
	    public int strike_back_rand { get{return strike_back_rand_; }}
	    public float strike_back_power { get{return strike_back_power_; }}
	    public int defeat_rand { get{return defeat_rand_; }}
	    public int crit_rand { get{return crit_rand_; }}
	    public float crit_power { get{return crit_power_; }}
	    public int toughness_rand { get{return toughness_rand_; }}
	    public int log_level { get{return log_level_; }}
	    public int dig_level { get{return dig_level_; }}
	    public int collect_level { get{return collect_level_; }}
	    public float move_speed { get{return move_speed_; }}
	    public int rain_resis { get{return rain_resis_; }}
	    public int temp_resis { get{return temp_resis_; }}
	    public int inner_injury { get{return inner_injury_; }}
	    public int outer_injury { get{return outer_injury_; }}
	    public float home_attack_para { get{return home_attack_para_; }}
	    public float home_attack_vision { get{return home_attack_vision_; }}
	    public int home_attack_type { get{return home_attack_type_; }}
	    public int release_effect_id { get{return release_effect_id_; }}
	    public int release_effect_disp_type { get{return release_effect_disp_type_; }}
	    public int release_effect_frame { get{return release_effect_frame_; }}
	    public int fly_effect_id { get{return fly_effect_id_; }}
	    public int fly_effect_frame { get{return fly_effect_frame_; }}
	    public int release_effect_type { get{return release_effect_type_; }}
	    public int attacked_effect_id { get{return attacked_effect_id_; }}
	    public int attacked_effect_frame { get{return attacked_effect_frame_; }}
	    public int attacked_effect_type { get{return attacked_effect_type_; }}
	    public float para_spring { get{return para_spring_; }}
	    public float para_summer { get{return para_summer_; }}
	    public float para_autumn { get{return para_autumn_; }}
	    public float para_winter { get{return para_winter_; }}
	    public float para_sunshine { get{return para_sunshine_; }}
	    public float para_rain { get{return para_rain_; }}
	    public float para_cloud { get{return para_cloud_; }}
	    public float para_fog { get{return para_fog_; }}
	    public float para_snow { get{return para_snow_; }}
	    public float para_rainstorm { get{return para_rainstorm_; }}
	    public float para_day { get{return para_day_; }}
	    public float para_night { get{return para_night_; }}
	    public int attack_player_rand { get{return attack_player_rand_; }}
	    public int animal_attack_drop_id { get{return animal_attack_drop_id_; }}
	    public int[] animal_attack_extra_id { get{return animal_attack_extra_id_; }}
	    public int[] animal_attack_extra_value { get{return animal_attack_extra_value_; }}
	    public int event_hp_bar_y { get{return event_hp_bar_y_; }}
	    public int size { get{return size_; }}
	    public int home_attack_scope { get{return home_attack_scope_; }}
	    public int[] skill_passivity_id { get{return skill_passivity_id_; }}

        public override bool ReadFromStream(BinaryStream bs)
        {
            id_	= bs.ReadInt32();
            monster_name_	= bs.ReadString();
            monster_explain_	= bs.ReadString();
            res_id_	= bs.ReadInt32();
            monster_type_	= bs.ReadInt32();
            monster_ai_type_	= bs.ReadInt32();
            hp_	= bs.ReadInt32();
            vigor_	= bs.ReadInt32();
            food_	= bs.ReadInt32();
            harm_	= bs.ReadInt32();
            fire_	= bs.ReadInt32();
            thunder_	= bs.ReadInt32();
            poison_	= bs.ReadInt32();
            acid_	= bs.ReadInt32();
            harm_defend_	= bs.ReadInt32();
            fire_defend_	= bs.ReadInt32();
            thunder_defend_	= bs.ReadInt32();
            poison_defend_	= bs.ReadInt32();
            acid_defend_	= bs.ReadInt32();
            attack_speed_	= bs.ReadFloat();
            accuracy_	= bs.ReadInt32();
            shield_	= bs.ReadInt32();
            double_hit_rand_	= bs.ReadInt32();
            double_hit_power_	= bs.ReadFloat();
            block_rand_	= bs.ReadInt32();
            strike_back_rand_	= bs.ReadInt32();
            strike_back_power_	= bs.ReadFloat();
            defeat_rand_	= bs.ReadInt32();
            crit_rand_	= bs.ReadInt32();
            crit_power_	= bs.ReadFloat();
            toughness_rand_	= bs.ReadInt32();
            log_level_	= bs.ReadInt32();
            dig_level_	= bs.ReadInt32();
            collect_level_	= bs.ReadInt32();
            move_speed_	= bs.ReadFloat();
            rain_resis_	= bs.ReadInt32();
            temp_resis_	= bs.ReadInt32();
            inner_injury_	= bs.ReadInt32();
            outer_injury_	= bs.ReadInt32();
            home_attack_para_	= bs.ReadFloat();
            home_attack_vision_	= bs.ReadFloat();
            home_attack_type_	= bs.ReadInt32();
            release_effect_id_	= bs.ReadInt32();
            release_effect_disp_type_	= bs.ReadInt32();
            release_effect_frame_	= bs.ReadInt32();
            fly_effect_id_	= bs.ReadInt32();
            fly_effect_frame_	= bs.ReadInt32();
            release_effect_type_	= bs.ReadInt32();
            attacked_effect_id_	= bs.ReadInt32();
            attacked_effect_frame_	= bs.ReadInt32();
            attacked_effect_type_	= bs.ReadInt32();
            para_spring_	= bs.ReadFloat();
            para_summer_	= bs.ReadFloat();
            para_autumn_	= bs.ReadFloat();
            para_winter_	= bs.ReadFloat();
            para_sunshine_	= bs.ReadFloat();
            para_rain_	= bs.ReadFloat();
            para_cloud_	= bs.ReadFloat();
            para_fog_	= bs.ReadFloat();
            para_snow_	= bs.ReadFloat();
            para_rainstorm_	= bs.ReadFloat();
            para_day_	= bs.ReadFloat();
            para_night_	= bs.ReadFloat();
            attack_player_rand_	= bs.ReadInt32();
            animal_attack_drop_id_	= bs.ReadInt32();
            animal_attack_extra_id_	= bs.ReadInt32Array();
            animal_attack_extra_value_	= bs.ReadInt32Array();
            event_hp_bar_y_	= bs.ReadInt32();
            size_	= bs.ReadInt32();
            home_attack_scope_	= bs.ReadInt32();
            skill_passivity_id_	= bs.ReadInt32Array();

            int end = bs.ReadInt32();
            #if UNITY_EDITOR
            if(end != 0x55AA)
            {
                UnityEngine.Debug.LogError("csv:monster_def read end error!");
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

        public static Dictionary<int, monster_def>  ms_table = new Dictionary<int,monster_def>();
        public static bool Add(monster_def rec)
        {
            if (ms_table.ContainsKey (rec.id)) 
            {
                Log.Error ("same id:{0} has existed in {1}.csv", rec.id, "monster_def");
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
        }
        public  static monster_def Get(int id)
        {
            monster_def rec;
            if (ms_table.TryGetValue(id, out rec))
            {
                return rec;
            }
            Log.Error("no id:{0} in {1}.csv", id, "monster_def");
            return null;
        }
        public static CSVRecord create(){return new monster_def();}
    }
}
