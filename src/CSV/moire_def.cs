using CSV;
using System.Collections.Generic;

namespace CSV
{
    public class moire_def : CSVRecord
    {
        private int[] 		cost_item_type_;
        private int[] 		cost_item_id_;
        private int[] 		cost_item_quantity_;
        private int 		picture_res_id_;
        private int[] 		riddle_res_id_;
        private string[] 		riddle_res_name_;
        private int[] 		riddle_res_x_radio_;
        private int[] 		riddle_res_y_radio_;
        private int 		distance_para_;
        private int 		reduce_food_;
        private int 		reduce_vigor_;
      
        public moire_def():base(){}
        
	    public int[] cost_item_type { get{return cost_item_type_; }}
	    public int[] cost_item_id { get{return cost_item_id_; }}
	    public int[] cost_item_quantity { get{return cost_item_quantity_; }}
	    public int picture_res_id { get{return picture_res_id_; }}
	    public int[] riddle_res_id { get{return riddle_res_id_; }}
	    public string[] riddle_res_name { get{return riddle_res_name_; }}
	    public int[] riddle_res_x_radio { get{return riddle_res_x_radio_; }}
	    public int[] riddle_res_y_radio { get{return riddle_res_y_radio_; }}
	    public int distance_para { get{return distance_para_; }}
	    public int reduce_food { get{return reduce_food_; }}
	    public int reduce_vigor { get{return reduce_vigor_; }}

        public override bool ReadFromStream(BinaryStream bs)
        {
            id_	= bs.ReadInt32();
            cost_item_type_	= bs.ReadInt32Array();
            cost_item_id_	= bs.ReadInt32Array();
            cost_item_quantity_	= bs.ReadInt32Array();
            picture_res_id_	= bs.ReadInt32();
            riddle_res_id_	= bs.ReadInt32Array();
            riddle_res_name_	= bs.ReadStringArray();
            riddle_res_x_radio_	= bs.ReadInt32Array();
            riddle_res_y_radio_	= bs.ReadInt32Array();
            distance_para_	= bs.ReadInt32();
            reduce_food_	= bs.ReadInt32();
            reduce_vigor_	= bs.ReadInt32();

            int end = bs.ReadInt32();
            #if UNITY_EDITOR
            if(end != 0x55AA)
            {
                UnityEngine.Debug.LogError("csv:moire_def read end error!");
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

        public static Dictionary<int, moire_def>  ms_table = new Dictionary<int,moire_def>();
        public static bool Add(moire_def rec)
        {
            if (ms_table.ContainsKey (rec.id)) 
            {
                Log.Error ("same id:{0} has existed in {1}.csv", rec.id, "moire_def");
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
        }
        public  static moire_def Get(int id)
        {
            moire_def rec;
            if (ms_table.TryGetValue(id, out rec))
            {
                return rec;
            }
            Log.Error("no id:{0} in {1}.csv", id, "moire_def");
            return null;
        }
        public static CSVRecord create(){return new moire_def();}
    }
}
