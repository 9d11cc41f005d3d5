/*
 * Defines one read-only record class per data table. Each class follows the same path: create()
 * returns a blank instance typed as CSVRecord, ReadFromStream fills its fields from a BinaryStream
 * in a fixed column order and checks a trailing int marker, and on a match the record registers
 * itself in its class's static ms_table keyed by id. Get then serves lookups from that table. The
 * tables are public, static and shared across the program, and nothing here clears them, so
 * reading the same data twice logs a duplicate error for every id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CSV
{
    /// <summary>
    /// Row of the toraton_def table. Scalar values are set only by ReadFromStream and exposed
    /// through getters. The array getters return the stored arrays themselves, so a caller that
    /// changes an element changes the row held in ms_table.
    /// </summary>
    public class toraton_def : CSVRecord
    {
        private string name_;
        private string desc_;
        private int instance_id_;
        /// <summary>
        /// x_radio_ and y_radio_ are read as floats here, while work_desk_radio_def reads fields of
        /// the same names as ints, so the two binary layouts differ at these columns.
        /// </summary>
        private float x_radio_;
        private float y_radio_;
        private int distance_para_;
        private int reduce_food_;
        private int reduce_vigor_;
        /// <summary>
        /// Each of the six arrays is read independently. Nothing here checks that the true and
        /// false id arrays or the two colour arrays have matching lengths.
        /// </summary>
        private int[] toraton_true_id_;
        private int[] toraton_false_id_;
        private int[] toraton_base_color_;
        private int[] toraton_speak_color_;
        private string[] speak_tips_;
        private string[] drop_tips_;

        //
        // Properties
        //
        public string name
        {
            get
            {
                return name_;
            }
        }
        public string desc
        {
            get
            {
                return desc_;
            }
        }
        public int instance_id
        {
            get
            {
                return instance_id_;
            }
        }
        public float x_radio
        {
            get
            {
                return x_radio_;
            }
        }
        public float y_radio
        {
            get
            {
                return y_radio_;
            }
        }
        public int distance_para
        {
            get
            {
                return distance_para_;
            }
        }
        public int reduce_food
        {
            get
            {
                return reduce_food_;
            }
        }
        public int reduce_vigor
        {
            get
            {
                return reduce_vigor_;
            }
        }
        public int[] toraton_true_id
        {
            get
            {
                return toraton_true_id_;
            }
        }
        public int[] toraton_false_id
        {
            get
            {
                return toraton_false_id_;
            }
        }
        public int[] toraton_base_color
        {
            get
            {
                return toraton_base_color_;
            }
        }
        public int[] toraton_speak_color
        {
            get
            {
                return toraton_speak_color_;
            }
        }
        public string[] speak_tips
        {
            get
            {
                return speak_tips_;
            }
        }
        public string[] drop_tips
        {
            get
            {
                return drop_tips_;
            }
        }

        //
        // Methods
        //
        public override bool ReadFromStream(BinaryStream bs)
        {
            // The reads must follow the binary column order exactly. Dropping, adding or swapping
            // one read shifts every later value, and the marker check below then compares whatever
            // four bytes happen to follow.
            id_ = bs.ReadInt32();
            name_ = bs.ReadString();
            desc_ = bs.ReadString();
            instance_id_ = bs.ReadInt32();
            x_radio_ = bs.ReadFloat();
            y_radio_ = bs.ReadFloat();
            distance_para_ = bs.ReadInt32();
            reduce_food_ = bs.ReadInt32();
            reduce_vigor_ = bs.ReadInt32();
            toraton_true_id_ = bs.ReadInt32Array();
            toraton_false_id_ = bs.ReadInt32Array();
            toraton_base_color_ = bs.ReadInt32Array();
            toraton_speak_color_ = bs.ReadInt32Array();
            speak_tips_ = bs.ReadStringArray();
            drop_tips_ = bs.ReadStringArray();

            // The row is registered only when the trailing int equals 21930. Any other value
            // returns false and leaves this object filled but absent from ms_table.
            int endFlag = bs.ReadInt32();
            if (endFlag == 21930)
            {
                // Add's result is discarded, so a duplicate id still makes ReadFromStream return
                // true, while the table keeps the earlier record.
                Add(this);
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// ContainsKey is checked first because Dictionary.Add would throw on a repeated key. For
        /// example, if id 5 is already present, this logs "same id:5 has existed in
        /// toraton_def.csv", returns false, and keeps the first record.
        /// </summary>
        public static bool Add(toraton_def rec)
        {
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "toraton_def");
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
        }
        /// <summary>
        /// A miss does not throw. Get(7) with no row 7 logs "no id:7 in toraton_def.csv" and
        /// returns null, so every caller must handle null.
        /// </summary>
        public static toraton_def Get(int id)
        {
            toraton_def rec;

            if (ms_table.TryGetValue(id, out rec) == false)
            {
                Log.Error("no id:{0} in {1}.csv", id, "toraton_def");
                return null;
            }
            return rec;
        }
        //用于创建Record对象
        public static CSVRecord create()
        {
            // The new object is returned as the base type, so a caller can fill it through the
            // virtual ReadFromStream without knowing the concrete class.
            return new toraton_def();
        }

        //
        // Static Fields
        //
        public static Dictionary<int, toraton_def> ms_table = new Dictionary<int, toraton_def>();
    }

    /// <summary>
    /// Row of the voice_def table, built the same way as toraton_def. Its ms_table is separate from
    /// the other classes' tables, so the same id may exist in several tables without conflict.
    /// </summary>
    public class voice_def : CSVRecord
    {
        private string name_;
        private string tips_;
        private int type_;
        /// <summary>
        /// type_para1_ to type_para3_ and weather_para_ are four independent arrays. This class
        /// stores type_ next to them but interprets none of these values, and it puts no limit on
        /// their lengths.
        /// </summary>
        private int[] type_para1_;
        private int[] type_para2_;
        private int[] type_para3_;
        private int[] weather_para_;

        //
        // Properties
        //
        public string name
        {
            get
            {
                return name_;
            }
        }
        public string tips
        {
            get
            {
                return tips_;
            }
        }
        public int type
        {
            get
            {
                return type_;
            }
        }
        public int[] type_para1
        {
            get
            {
                return type_para1_;
            }
        }
        public int[] type_para2
        {
            get
            {
                return type_para2_;
            }
        }
        public int[] type_para3
        {
            get
            {
                return type_para3_;
            }
        }
        public int[] weather_para
        {
            get
            {
                return weather_para_;
            }
        }

        //
        // Methods
        //
        public override bool ReadFromStream(BinaryStream bs)
        {
            // type_ is read after the two strings and before the four arrays. That order is part
            // of the data layout.
            id_ = bs.ReadInt32();
            name_ = bs.ReadString();
            tips_ = bs.ReadString();
            type_ = bs.ReadInt32();
            type_para1_ = bs.ReadInt32Array();
            type_para2_ = bs.ReadInt32Array();
            type_para3_ = bs.ReadInt32Array();
            weather_para_ = bs.ReadInt32Array();

            // This is the same end marker used by every table in this file. A mismatch returns
            // false without registering the row.
            int endFlag = bs.ReadInt32();
            if (endFlag == 21930)
            {
                Add(this);
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// This uses the same duplicate rule as the other tables. With id 12 already stored, it
        /// logs "same id:12 has existed in voice_def.csv" and the new row is dropped.
        /// </summary>
        public static bool Add(voice_def rec)
        {
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "voice_def");
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
        }
        /// <summary>
        /// This returns the shared instance from ms_table, not a copy. It returns null with a log
        /// line when the id is absent.
        /// </summary>
        public static voice_def Get(int id)
        {
            voice_def rec;

            if (ms_table.TryGetValue(id, out rec) == false)
            {
                Log.Error("no id:{0} in {1}.csv", id, "voice_def");
                return null;
            }
            return rec;
        }
        //用于创建Record对象
        public static CSVRecord create()
        {
            return new voice_def();
        }

        //
        // Static Fields
        //
        public static Dictionary<int, voice_def> ms_table = new Dictionary<int, voice_def>();
    }

    /// <summary>
    /// Row of the weather table. It holds two strings and four ints, read in stream order and
    /// registered by id after the marker check.
    /// </summary>
    public class weather : CSVRecord
    {
        private string weather_name_;
        private string weather_desc_;
        /// <summary>
        /// The indoor and outdoor values are stored exactly as read. No sign or range is enforced,
        /// so negative numbers pass through unchanged.
        /// </summary>
        private int temp_amend_indoor_;
        private int temp_amend_outdoor_;
        /// <summary>
        /// low_last_time_ and up_last_time_ are two separate ints. Nothing here checks how they
        /// compare to each other.
        /// </summary>
        private int low_last_time_;
        private int up_last_time_;

        //
        // Properties
        //
        public string weather_name
        {
            get
            {
                return weather_name_;
            }
        }
        public string weather_desc
        {
            get
            {
                return weather_desc_;
            }
        }
        public int temp_amend_indoor
        {
            get
            {
                return temp_amend_indoor_;
            }
        }
        public int temp_amend_outdoor
        {
            get
            {
                return temp_amend_outdoor_;
            }
        }
        public int low_last_time
        {
            get
            {
                return low_last_time_;
            }
        }
        public int up_last_time
        {
            get
            {
                return up_last_time_;
            }
        }

        //
        // Methods
        //
        public override bool ReadFromStream(BinaryStream bs)
        {
            // Both strings come before the four ints in the layout. Reading an int first would
            // misalign every following field.
            id_ = bs.ReadInt32();
            weather_name_ = bs.ReadString();
            weather_desc_ = bs.ReadString();
            temp_amend_indoor_ = bs.ReadInt32();
            temp_amend_outdoor_ = bs.ReadInt32();
            low_last_time_ = bs.ReadInt32();
            up_last_time_ = bs.ReadInt32();

            // Only the value 21930 leads to Add. Otherwise the call returns false and the table is
            // unchanged.
            int endFlag = bs.ReadInt32();
            if (endFlag == 21930)
            {
                Add(this);
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// The first record read for an id wins. Later duplicates are logged as "same id:N has
        /// existed in weather.csv" and ignored.
        /// </summary>
        public static bool Add(weather rec)
        {
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "weather");
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
        }
        /// <summary>
        /// Get(3) on an empty table logs "no id:3 in weather.csv" and returns null.
        /// </summary>
        public static weather Get(int id)
        {
            weather rec;

            if (ms_table.TryGetValue(id, out rec) == false)
            {
                Log.Error("no id:{0} in {1}.csv", id, "weather");
                return null;
            }
            return rec;
        }
        //用于创建Record对象
        public static CSVRecord create()
        {
            return new weather();
        }

        //
        // Static Fields
        //
        public static Dictionary<int, weather> ms_table = new Dictionary<int, weather>();
    }

    /// <summary>
    /// Row of the werewolf table. It holds three ints and a description, and it follows the same
    /// read, check and register path as the other tables.
    /// </summary>
    public class werewolf : CSVRecord
    {
        /// <summary>
        /// happen_rand_, begin_time_ and last_time_ are stored as raw ints. No range is enforced on
        /// any of them.
        /// </summary>
        private int happen_rand_;
        private int begin_time_;
        private int last_time_;
        private string desc_;

        //
        // Properties
        //
        public int happen_rand
        {
            get
            {
                return happen_rand_;
            }
        }
        public int begin_time
        {
            get
            {
                return begin_time_;
            }
        }
        public int last_time
        {
            get
            {
                return last_time_;
            }
        }
        public string desc
        {
            get
            {
                return desc_;
            }
        }

        //
        // Methods
        //
        public override bool ReadFromStream(BinaryStream bs)
        {
            // The string comes last, after the three ints, so desc_ sits directly before the end
            // marker in the layout.
            id_ = bs.ReadInt32();
            happen_rand_ = bs.ReadInt32();
            begin_time_ = bs.ReadInt32();
            last_time_ = bs.ReadInt32();
            desc_ = bs.ReadString();

            // If the marker does not match, the method returns false and the object is not stored.
            // The fields read so far remain set on the object.
            int endFlag = bs.ReadInt32();
            if (endFlag == 21930)
            {
                Add(this);
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// The duplicate check keeps the earliest record for each id and returns false for later
        /// ones.
        /// </summary>
        public static bool Add(werewolf rec)
        {
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "werewolf");
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
        }
        /// <summary>
        /// On a miss this logs with the werewolf table name and returns null rather than throwing.
        /// </summary>
        public static werewolf Get(int id)
        {
            werewolf rec;

            if (ms_table.TryGetValue(id, out rec) == false)
            {
                Log.Error("no id:{0} in {1}.csv", id, "werewolf");
                return null;
            }
            return rec;
        }
        //用于创建Record对象
        public static CSVRecord create()
        {
            return new werewolf();
        }

        //
        // Static Fields
        //
        public static Dictionary<int, werewolf> ms_table = new Dictionary<int, werewolf>();
    }

    /// <summary>
    /// Smallest row layout in this file: the id, two strings, then the end marker.
    /// </summary>
    public class word_stock : CSVRecord
    {
        private string desc_;
        private string tips_;

        //
        // Properties
        //
        public string desc
        {
            get
            {
                return desc_;
            }
        }
        public string tips
        {
            get
            {
                return tips_;
            }
        }

        //
        // Methods
        //
        public override bool ReadFromStream(BinaryStream bs)
        {
            // desc_ is read before tips_. Swapping the two reads would silently exchange the
            // columns, and the marker check would still pass, because both fields are strings.
            id_ = bs.ReadInt32();
            desc_ = bs.ReadString();
            tips_ = bs.ReadString();

            // A mismatched marker returns false without registering the row.
            int endFlag = bs.ReadInt32();
            if (endFlag == 21930)
            {
                Add(this);
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Duplicate ids are logged with the word_stock table name. The existing entry stays in
        /// place.
        /// </summary>
        public static bool Add(word_stock rec)
        {
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "word_stock");
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
        }
        /// <summary>
        /// This returns null and logs when the id is missing.
        /// </summary>
        public static word_stock Get(int id)
        {
            word_stock rec;

            if (ms_table.TryGetValue(id, out rec) == false)
            {
                Log.Error("no id:{0} in {1}.csv", id, "word_stock");
                return null;
            }
            return rec;
        }
        //用于创建Record对象
        public static CSVRecord create()
        {
            return new word_stock();
        }

        //
        // Static Fields
        //
        public static Dictionary<int, word_stock> ms_table = new Dictionary<int, word_stock>();
    }

    /// <summary>
    /// Row of the work_desk_def table. It holds four ints describing the processed item and time,
    /// followed by three cost arrays.
    /// </summary>
    public class work_desk_def : CSVRecord
    {
        private int process_item_type_;
        private int process_item_id_;
        private int process_item_quantity_;
        private int need_time_;
        /// <summary>
        /// The three cost arrays are read as separate arrays. Nothing here checks that they have
        /// equal lengths, so code that indexes them together has to ensure that itself.
        /// </summary>
        private int[] cost_item_type_;
        private int[] cost_item_id_;
        private int[] cost_item_quantity_;

        //
        // Properties
        //
        public int process_item_type
        {
            get
            {
                return process_item_type_;
            }
        }
        public int process_item_id
        {
            get
            {
                return process_item_id_;
            }
        }
        public int process_item_quantity
        {
            get
            {
                return process_item_quantity_;
            }
        }
        public int need_time
        {
            get
            {
                return need_time_;
            }
        }
        public int[] cost_item_type
        {
            get
            {
                return cost_item_type_;
            }
        }
        public int[] cost_item_id
        {
            get
            {
                return cost_item_id_;
            }
        }
        public int[] cost_item_quantity
        {
            get
            {
                return cost_item_quantity_;
            }
        }

        //
        // Methods
        //
        public override bool ReadFromStream(BinaryStream bs)
        {
            // The four scalar ints come before the three arrays, and the arrays are read in type,
            // id, quantity order. The binary data must follow the same order.
            id_ = bs.ReadInt32();
            process_item_type_ = bs.ReadInt32();
            process_item_id_ = bs.ReadInt32();
            process_item_quantity_ = bs.ReadInt32();
            need_time_ = bs.ReadInt32();
            cost_item_type_ = bs.ReadInt32Array();
            cost_item_id_ = bs.ReadInt32Array();
            cost_item_quantity_ = bs.ReadInt32Array();

            // Registration happens only on the 21930 marker. Any other value leaves ms_table
            // untouched and returns false.
            int endFlag = bs.ReadInt32();
            if (endFlag == 21930)
            {
                Add(this);
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// If an id is already present, this logs "same id:N has existed in work_desk_def.csv" and
        /// keeps the old row.
        /// </summary>
        public static bool Add(work_desk_def rec)
        {
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "work_desk_def");
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
        }
        /// <summary>
        /// A miss returns null after logging. A hit returns the shared stored instance.
        /// </summary>
        public static work_desk_def Get(int id)
        {
            work_desk_def rec;

            if (ms_table.TryGetValue(id, out rec) == false)
            {
                Log.Error("no id:{0} in {1}.csv", id, "work_desk_def");
                return null;
            }
            return rec;
        }
        //用于创建Record对象
        public static CSVRecord create()
        {
            return new work_desk_def();
        }

        //
        // Static Fields
        //
        public static Dictionary<int, work_desk_def> ms_table = new Dictionary<int, work_desk_def>();
    }

    /// <summary>
    /// Row of the work_desk_radio_def table. It holds a name, six ints and the usual marker and
    /// registration path.
    /// </summary>
    public class work_desk_radio_def : CSVRecord
    {
        private string res_name_;
        /// <summary>
        /// Unlike toraton_def, x_radio_ and y_radio_ are ints here and are read with ReadInt32, so
        /// the stream must hold four-byte integers at these columns.
        /// </summary>
        private int x_radio_;
        private int y_radio_;
        private int distance_para_;
        private int reduce_food_;
        private int reduce_vigor_;
        private int res_id_;

        //
        // Properties
        //
        public string res_name
        {
            get
            {
                return res_name_;
            }
        }
        public int x_radio
        {
            get
            {
                return x_radio_;
            }
        }
        public int y_radio
        {
            get
            {
                return y_radio_;
            }
        }
        public int distance_para
        {
            get
            {
                return distance_para_;
            }
        }
        public int reduce_food
        {
            get
            {
                return reduce_food_;
            }
        }
        public int reduce_vigor
        {
            get
            {
                return reduce_vigor_;
            }
        }
        public int res_id
        {
            get
            {
                return res_id_;
            }
        }

        //
        // Methods
        //
        public override bool ReadFromStream(BinaryStream bs)
        {
            // res_name_ is the only string and comes right after the id. res_id_ is read last,
            // just before the end marker.
            id_ = bs.ReadInt32();
            res_name_ = bs.ReadString();
            x_radio_ = bs.ReadInt32();
            y_radio_ = bs.ReadInt32();
            distance_para_ = bs.ReadInt32();
            reduce_food_ = bs.ReadInt32();
            reduce_vigor_ = bs.ReadInt32();
            res_id_ = bs.ReadInt32();

            // A wrong marker returns false and the row is not added.
            int endFlag = bs.ReadInt32();
            if (endFlag == 21930)
            {
                Add(this);
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// The duplicate rule is the same as the other tables. The first record for an id stays,
        /// and the new one is logged and dropped.
        /// </summary>
        public static bool Add(work_desk_radio_def rec)
        {
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "work_desk_radio_def");
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
        }
        /// <summary>
        /// For example, Get(9) with no row 9 logs "no id:9 in work_desk_radio_def.csv" and returns
        /// null.
        /// </summary>
        public static work_desk_radio_def Get(int id)
        {
            work_desk_radio_def rec;

            if (ms_table.TryGetValue(id, out rec) == false)
            {
                Log.Error("no id:{0} in {1}.csv", id, "work_desk_radio_def");
                return null;
            }
            return rec;
        }
        //用于创建Record对象
        public static CSVRecord create()
        {
            return new work_desk_radio_def();
        }

        //
        // Static Fields
        //
        public static Dictionary<int, work_desk_radio_def> ms_table = new Dictionary<int, work_desk_radio_def>();
    }

    /// <summary>
    /// Row of the work_quicken_def table. It holds two ints, an int array and a trailing float
    /// before the end marker.
    /// </summary>
    public class work_quicken_def : CSVRecord
    {
        private int cost_diamond_;
        private int quicken_time_;
        private int[] cost_item_;
        /// <summary>
        /// quicken_time_button_ is a float, unlike quicken_time_, which is an int. The two are read
        /// with different BinaryStream calls.
        /// </summary>
        private float quicken_time_button_;

        //
        // Properties
        //
        public int cost_diamond
        {
            get
            {
                return cost_diamond_;
            }
        }
        public int quicken_time
        {
            get
            {
                return quicken_time_;
            }
        }
        public int[] cost_item
        {
            get
            {
                return cost_item_;
            }
        }
        public float quicken_time_button
        {
            get
            {
                return quicken_time_button_;
            }
        }

        //
        // Methods
        //
        public override bool ReadFromStream(BinaryStream bs)
        {
            // The array sits between the two ints and the float. Moving the ReadFloat before
            // ReadInt32Array would misread both fields.
            id_ = bs.ReadInt32();
            cost_diamond_ = bs.ReadInt32();
            quicken_time_ = bs.ReadInt32();
            cost_item_ = bs.ReadInt32Array();
            quicken_time_button_ = bs.ReadFloat();

            // Only a matching marker adds the row. Otherwise the method returns false.
            int endFlag = bs.ReadInt32();
            if (endFlag == 21930)
            {
                Add(this);
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Duplicate ids are logged with the work_quicken_def table name, and the existing record
        /// is kept.
        /// </summary>
        public static bool Add(work_quicken_def rec)
        {
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "work_quicken_def");
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
        }
        /// <summary>
        /// This returns null and logs on a miss, so callers must check the result before use.
        /// </summary>
        public static work_quicken_def Get(int id)
        {
            work_quicken_def rec;

            if (ms_table.TryGetValue(id, out rec) == false)
            {
                Log.Error("no id:{0} in {1}.csv", id, "work_quicken_def");
                return null;
            }
            return rec;
        }
        //用于创建Record对象
        public static CSVRecord create()
        {
            return new work_quicken_def();
        }

        //
        // Static Fields
        //
        public static Dictionary<int, work_quicken_def> ms_table = new Dictionary<int, work_quicken_def>();
    }
}
