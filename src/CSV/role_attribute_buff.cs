/*
 * Holds one row of the role_attribute_buff table and a static registry of all accepted rows.
 * ReadFromStream fills the fields from a BinaryStream in a fixed order. It accepts the row only if
 * a trailing int equals 0x55AA, and then registers it through Add. Add keys ms_table by id and
 * turns repeats away with a logged error. Get reads rows back and yields null when an id is
 * absent, so rows must be read before any lookup succeeds. create supplies an empty instance for
 * the reader to fill.
 */
using System.Collections.Generic;

namespace CSV
{
    public class role_attribute_buff : CSVRecord
    {
        private string      attri_buff_name_;
        /// <summary>
        /// Three min/max pairs follow. They are stored exactly as read, and nothing here checks
        /// that each min is at most its max.
        /// </summary>
        private int         atrri_iden_life_min_;
        private int         atrri_iden_life_max_;
        private int         atrri_iden_temp_min_;
        private int         atrri_iden_temp_max_;
        private int         atrri_iden_injury_min_;
        private int         atrri_iden_injury_max_;
        private int         reduce_hp_;
        private int         reduce_vigor_;
        private int         reduce_food_;
        private int         is_disp_;
        private string      desc_;
        private string      effect_desc_;
        private string      clear_tips_;
		
        public string attri_buff_name
        {
            get { return attri_buff_name_; }
        }

        public int atrri_iden_life_min
        {
            get { return atrri_iden_life_min_; }
        }

        public int atrri_iden_life_max
        {
            get { return atrri_iden_life_max_; }
        }

        public int atrri_iden_temp_min
        {
            get { return atrri_iden_temp_min_; }
        }

        public int atrri_iden_temp_max
        {
            get { return atrri_iden_temp_max_; }
        }

        public int atrri_iden_injury_min
        {
            get { return atrri_iden_injury_min_; }
        }

        public int atrri_iden_injury_max
        {
            get { return atrri_iden_injury_max_; }
        }

        public int reduce_hp
        {
            get { return reduce_hp_; }
        }

        public int reduce_vigor
        {
            get { return reduce_vigor_; }
        }

        public int reduce_food
        {
            get { return reduce_food_; }
        }

        public int is_disp
        {
            get { return is_disp_; }
        }

        public string desc
        {
            get { return desc_; }
        }

        public string effect_desc
        {
            get { return effect_desc_; }
        }

        public string clear_tips
        {
            get { return clear_tips_; }
        }
		
        /// <summary>
        /// The read order here is the record's binary layout, because each call consumes the next
        /// value. Moving or retyping one line shifts every later value onto the wrong field, and
        /// the marker check then reads the wrong int.
        /// </summary>
        public override bool ReadFromStream(BinaryStream bs)
        {
            id_ = bs.ReadInt32();
			attri_buff_name_= bs.ReadString();
			atrri_iden_life_min_= bs.ReadInt32();
			atrri_iden_life_max_= bs.ReadInt32();
			atrri_iden_temp_min_= bs.ReadInt32();
			atrri_iden_temp_max_= bs.ReadInt32();
			atrri_iden_injury_min_= bs.ReadInt32();
			atrri_iden_injury_max_= bs.ReadInt32();
			reduce_hp_= bs.ReadInt32();
			reduce_vigor_= bs.ReadInt32();
			reduce_food_= bs.ReadInt32();
			is_disp_= bs.ReadInt32();
			desc_= bs.ReadString();
			effect_desc_= bs.ReadString();
			clear_tips_= bs.ReadString();

            // On a mismatch the method returns false without registering, though the fields
            // already hold whatever was read. When the marker matches it returns true even if Add
            // turned the row away as a duplicate.
            int endCheck = bs.ReadInt32();
            if (endCheck == 0x55AA)
            {
                Add(this);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Static and public, so one table is shared by every instance and any code can add or
        /// remove rows without going through Add.
        /// </summary>
        public static Dictionary<int, role_attribute_buff> ms_table = new Dictionary<int, role_attribute_buff>();

        public static bool Add(role_attribute_buff rec)
        {
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "role_attribute_buff");
                return false;
            }

            ms_table.Add(rec.id, rec);
            return true;
        }

        public static role_attribute_buff Get(int id)
        {
            role_attribute_buff rec;
            if (ms_table.TryGetValue(id, out rec))
            {
                return rec;
            }
            
            Log.Error("no id:{0} in {1}.csv", id, "role_attribute_buff");
            return null;
        }

        public static CSVRecord create()
        {
            return new role_attribute_buff();
        }
    }
}
