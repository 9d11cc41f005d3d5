using CSV;
using System.Collections.Generic;

namespace CSV
{
    public class monster_nameplate : CSVRecord
    {
        private string 		monster_name_;
        private int 		instance_id_;
        private int 		coordinate_x_;
        private int 		coordinate_y_;
        private int 		res_id_;
      
        public monster_nameplate():base(){}
        
	    public string monster_name { get{return monster_name_; }}
	    public int instance_id { get{return instance_id_; }}
	    public int coordinate_x { get{return coordinate_x_; }}
	    public int coordinate_y { get{return coordinate_y_; }}
	    public int res_id { get{return res_id_; }}

        public override bool ReadFromStream(BinaryStream bs)
        {
            id_	= bs.ReadInt32();
            monster_name_	= bs.ReadString();
            instance_id_	= bs.ReadInt32();
            coordinate_x_	= bs.ReadInt32();
            coordinate_y_	= bs.ReadInt32();
            res_id_	= bs.ReadInt32();

            int end = bs.ReadInt32();
            #if UNITY_EDITOR
            if(end != 0x55AA)
            {
                UnityEngine.Debug.LogError("csv:monster_nameplate read end error!");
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

        public static Dictionary<int, monster_nameplate>  ms_table = new Dictionary<int,monster_nameplate>();
        public static bool Add(monster_nameplate rec)
        {
            if (ms_table.ContainsKey (rec.id)) 
            {
                Log.Error ("same id:{0} has existed in {1}.csv", rec.id, "monster_nameplate");
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
        }
        public  static monster_nameplate Get(int id)
        {
            monster_nameplate rec;
            if (ms_table.TryGetValue(id, out rec))
            {
                return rec;
            }
            Log.Error("no id:{0} in {1}.csv", id, "monster_nameplate");
            return null;
        }
        public static CSVRecord create(){return new monster_nameplate();}
    }
}
