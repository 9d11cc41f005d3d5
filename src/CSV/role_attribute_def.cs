/*
 * Reads one row of the role_attribute_def table and keeps every accepted row in a static
 * dictionary keyed by id. ReadFromStream takes an id, a name, two floats and two strings in that
 * order. It registers the row through Add only if the next int equals 0x55AA. Get returns the
 * registered row, or logs and returns null.
 */
using System.Collections.Generic;

namespace CSV
{
    public class role_attribute_def : CSVRecord
    {
        private string      attribute_name_;
        private float       attribute_min_;
        private float       attribute_max_;
        private string      tips_;
        private string      main_tips_;
		
		/// <summary>
        /// 名称
        /// </summary>
        public string attribute_name
        {
            get { return attribute_name_; }
        }

        public float attribute_min
        {
            get { return attribute_min_; }
        }

        public float attribute_max
        {
            get { return attribute_max_; }
        }

        public string tips
        {
            get { return tips_; }
        }

        public string main_tips
        {
            get { return main_tips_; }
        }
		
        public override bool ReadFromStream(BinaryStream bs)
        {
            id_ = bs.ReadInt32();
			attribute_name_= bs.ReadString();
			// The bounds are read with ReadFloat rather than ReadInt32, and changing either read
			// would misalign the two strings after them. No check here requires min to be at most
			// max.
			attribute_min_= bs.ReadFloat();
			attribute_max_= bs.ReadFloat();
			tips_= bs.ReadString();
			main_tips_= bs.ReadString();

            int endCheck = bs.ReadInt32();
            if (endCheck == 0x55AA)
            {
                Add(this);
                return true;
            }

            return false;
        }

        public static Dictionary<int, role_attribute_def> ms_table = new Dictionary<int, role_attribute_def>();

        public static bool Add(role_attribute_def rec)
        {
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "role_attribute_def");
                return false;
            }

            ms_table.Add(rec.id, rec);
            return true;
        }

        /// <summary>
        /// A missing id and a lookup made before loading give the same logged error and null, so
        /// callers must test the result.
        /// </summary>
        public static role_attribute_def Get(int id)
        {
            role_attribute_def rec;
            if (ms_table.TryGetValue(id, out rec))
            {
                return rec;
            }
            
            Log.Error("no id:{0} in {1}.csv", id, "role_attribute_def");
            return null;
        }

        public static CSVRecord create()
        {
            return new role_attribute_def();
        }
    }
}
