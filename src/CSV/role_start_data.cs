/*
 * Loads rows of the role_start_data table, each a set of three int arrays, into a static
 * dictionary keyed by id. ReadFromStream reads the id and the arrays in order, registers the row
 * through Add when the closing int equals 0x55AA, and returns false otherwise. Get returns a
 * loaded row, or logs and returns null.
 */
using System.Collections.Generic;

namespace CSV
{
    public class role_start_data : CSVRecord
    {
        /// <summary>
        /// The three arrays are read separately and their lengths are never compared. Pairing
        /// item_type, item_id and item_num by index relies on the data giving them equal lengths.
        /// </summary>
        private int[]       item_type_;
        private int[]       item_id_;
        private int[]       item_num_;
		
		/// <summary>
        /// 初始物品类型(0:装备,1:素材)
        /// </summary>
        public int[] item_type
        {
            get { return item_type_; }
        }

		/// <summary>
        /// 初始物品ID
        /// </summary>
        public int[] item_id
        {
            get { return item_id_; }
        }

		/// <summary>
        /// 初始物品数量
        /// </summary>
        public int[] item_num
        {
            get { return item_num_; }
        }
		
        public override bool ReadFromStream(BinaryStream bs)
        {
            id_ = bs.ReadInt32();
			item_type_= bs.ReadInt32Array();
			item_id_= bs.ReadInt32Array();
			item_num_= bs.ReadInt32Array();

            int endCheck = bs.ReadInt32();
            if (endCheck == 0x55AA)
            {
                Add(this);
                return true;
            }

            return false;
        }

        public static Dictionary<int, role_start_data> ms_table = new Dictionary<int, role_start_data>();

        public static bool Add(role_start_data rec)
        {
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "role_start_data");
                return false;
            }

            ms_table.Add(rec.id, rec);
            return true;
        }

        public static role_start_data Get(int id)
        {
            role_start_data rec;
            if (ms_table.TryGetValue(id, out rec))
            {
                return rec;
            }
            
            Log.Error("no id:{0} in {1}.csv", id, "role_start_data");
            return null;
        }

        public static CSVRecord create()
        {
            return new role_start_data();
        }
    }
}
