/*
 * Loads rows of the role_attribute_relation table, each carrying two ints, a name and fourteen
 * float arrays, and registers them in a static dictionary. ReadFromStream reads the record id
 * first and then the fields in declaration order. It adds the row through Add only when the
 * closing int equals 0x55AA. Add rejects a repeated id with a logged error, and Get returns null
 * with a log entry for unknown ids, so loading has to finish before lookups.
 */
using System.Collections.Generic;

namespace CSV
{
    public class role_attribute_relation : CSVRecord
    {
        /// <summary>
        /// attri_rela_id is a second id read after the record id. ms_table is keyed on the record
        /// id only, so this value plays no part in Add or Get.
        /// </summary>
        private int         attri_rela_id_;
        private int         attri_id_;
        private string      attri_name_;
        /// <summary>
        /// Each of the fourteen arrays is read on its own from the stream, and nothing here
        /// requires their lengths to match.
        /// </summary>
        private float[]     spring_;
        private float[]     summer_;
        private float[]     autumn_;
        private float[]     winter_;
        private float[]     sunshine_;
        private float[]     rain_;
        private float[]     cloud_;
        private float[]     fog_;
        private float[]     snow_;
        private float[]     rainstorm_;
        private float[]     day_;
        private float[]     night_;
        private float[]     wake_;
        private float[]     sleep_;
		
		/// <summary>
        /// 编号
        /// </summary>
        public int attri_rela_id
        {
            get { return attri_rela_id_; }
        }

		/// <summary>
        /// 使用的属性(文化基础,厨艺,采矿,伐木等)
        /// </summary>
        public int attri_id
        {
            get { return attri_id_; }
        }

		/// <summary>
        /// 属性使用后,影响什么的名称(如技能和心情)
        /// </summary>
        public string attri_name
        {
            get { return attri_name_; }
        }

        /// <summary>
        /// Like every array getter in this class, it returns the stored array itself rather than a
        /// copy. A caller that writes into it changes the row shared through ms_table.
        /// </summary>
        public float[] spring
        {
            get { return spring_; }
        }

        public float[] summer
        {
            get { return summer_; }
        }

        public float[] autumn
        {
            get { return autumn_; }
        }

        public float[] winter
        {
            get { return winter_; }
        }

        public float[] sunshine
        {
            get { return sunshine_; }
        }

        public float[] rain
        {
            get { return rain_; }
        }

        public float[] cloud
        {
            get { return cloud_; }
        }

        public float[] fog
        {
            get { return fog_; }
        }

        public float[] snow
        {
            get { return snow_; }
        }

        public float[] rainstorm
        {
            get { return rainstorm_; }
        }

        public float[] day
        {
            get { return day_; }
        }

        public float[] night
        {
            get { return night_; }
        }

        public float[] wake
        {
            get { return wake_; }
        }

        public float[] sleep
        {
            get { return sleep_; }
        }
		
        /// <summary>
        /// Fourteen ReadFloatArray calls follow the name in a fixed order. Inserting or reordering
        /// one misassigns every later array and moves where the 0x55AA check reads.
        /// </summary>
        public override bool ReadFromStream(BinaryStream bs)
        {
            id_ = bs.ReadInt32();
			attri_rela_id_= bs.ReadInt32();
			attri_id_= bs.ReadInt32();
			attri_name_= bs.ReadString();
			spring_= bs.ReadFloatArray();
			summer_= bs.ReadFloatArray();
			autumn_= bs.ReadFloatArray();
			winter_= bs.ReadFloatArray();
			sunshine_= bs.ReadFloatArray();
			rain_= bs.ReadFloatArray();
			cloud_= bs.ReadFloatArray();
			fog_= bs.ReadFloatArray();
			snow_= bs.ReadFloatArray();
			rainstorm_= bs.ReadFloatArray();
			day_= bs.ReadFloatArray();
			night_= bs.ReadFloatArray();
			wake_= bs.ReadFloatArray();
			sleep_= bs.ReadFloatArray();

            int endCheck = bs.ReadInt32();
            if (endCheck == 0x55AA)
            {
                Add(this);
                return true;
            }

            return false;
        }

        public static Dictionary<int, role_attribute_relation> ms_table = new Dictionary<int, role_attribute_relation>();

        public static bool Add(role_attribute_relation rec)
        {
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "role_attribute_relation");
                return false;
            }

            ms_table.Add(rec.id, rec);
            return true;
        }

        /// <summary>
        /// An unknown id gives null rather than an exception, so callers must check before use.
        /// </summary>
        public static role_attribute_relation Get(int id)
        {
            role_attribute_relation rec;
            if (ms_table.TryGetValue(id, out rec))
            {
                return rec;
            }
            
            Log.Error("no id:{0} in {1}.csv", id, "role_attribute_relation");
            return null;
        }

        public static CSVRecord create()
        {
            return new role_attribute_relation();
        }
    }
}
