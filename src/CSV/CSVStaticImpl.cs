/*
 * Defines eight table-record types. Each one rebuilds a single row from a BinaryStream and caches
 * it in its own static dictionary keyed by id. Every type follows the same path: create() returns
 * a blank instance, and ReadFromStream fills the private fields by reading the id and then each
 * column in a fixed order. A trailing Int32 must then equal 0x55aa before Add stores the row in
 * ms_table. Get is the lookup path once loading has filled ms_table, and it returns null with a
 * logged error for unknown ids. Reads are purely positional, so the order of reads in each
 * ReadFromStream is the binary layout of that table.
 */
using System;
using System.Collections.Generic;

namespace CSV
{
    /// <summary>
    /// One chapter row. The fields have no setters, so they keep their default values until
    /// ReadFromStream assigns them from the stream.
    /// </summary>
    public class instance_chapter_def : CSVRecord
    {
        private string chapter_name_;
        private string chapter_desc_;
	    private float open_condition_time_;
        /// <summary>
        /// open_condition_instance_id_ and open_condition_instance_desc_ are read as two separate
        /// arrays. Nothing here ties their lengths together, so code that pairs them by index must
        /// check both lengths.
        /// </summary>
        private Int32[] open_condition_instance_id_;
        private string[] open_condition_instance_desc_;
	    private Int32 open_condition_spe_id_;
        private string open_condition_spe_desc_;
        /// <summary>
        /// The three open_need_auxiliary arrays are read independently, in type, id, num order. A
        /// length mismatch in the data is not detected here, so code that walks them in step must
        /// bound its loop by the shortest array.
        /// </summary>
        private Int32[] open_need_auxiliary_type_;
        private Int32[] open_need_auxiliary_id_;
        private Int32[] open_need_auxiliary_num_;
        private string chapter_in_desc_;
        private string chapter_out_desc_;
	    private Int32 need_condition_num_;
	    private Int32 is_open_;

	    /// <summary>
	    /// Parameterless constructor so that create() can make an empty row before the stream fills
	    /// it.
	    /// </summary>
	    public instance_chapter_def(){ }

	    public string chapter_name { get { return chapter_name_; } }
	    public string chapter_desc { get { return chapter_desc_; } }
	    public float open_condition_time { get { return open_condition_time_; } }
	    /// <summary>
	    /// Array getters return the stored array itself, not a copy. Writing into an element
	    /// changes the cached row that every later Get returns.
	    /// </summary>
	    public Int32[] open_condition_instance_id { get { return open_condition_instance_id_; } }
	    public string[] open_condition_instance_desc { get { return open_condition_instance_desc_; } }
	    public Int32 open_condition_spe_id { get { return open_condition_spe_id_; } }
	    public string open_condition_spe_desc { get { return open_condition_spe_desc_; } }
	    public Int32[] open_need_auxiliary_type { get { return open_need_auxiliary_type_; } }
	    public Int32[] open_need_auxiliary_id { get { return open_need_auxiliary_id_; } }
	    public Int32[] open_need_auxiliary_num { get { return open_need_auxiliary_num_; } }
	    public string chapter_in_desc { get { return chapter_in_desc_; } }
	    public string chapter_out_desc { get { return chapter_out_desc_; } }
	    public Int32 need_condition_num { get { return need_condition_num_; } }
	    public Int32 is_open { get { return is_open_; } }

        /// <summary>
        /// Reads one row starting at the stream's current position. Each read consumes the next
        /// column, so reordering, adding or removing a read shifts every later field and the
        /// trailer read. The sequence must match the order the data was written in.
        /// </summary>
        public override bool ReadFromStream(BinaryStream bs)
	    {
            // id_ is declared on the CSVRecord base. Add reads it back through rec.id as the
            // ms_table key.
            id_ = bs.ReadInt32();
            chapter_name_ = bs.ReadString();
            chapter_desc_ = bs.ReadString();
            // open_condition_time_ is the only column in this file read with ReadFloat rather than
            // an integer or string reader.
            open_condition_time_ = bs.ReadFloat();
            open_condition_instance_id_ = bs.ReadInt32Array();
            open_condition_instance_desc_ = bs.ReadStringArray();
            open_condition_spe_id_ = bs.ReadInt32();
            open_condition_spe_desc_ = bs.ReadString();
            open_need_auxiliary_type_ = bs.ReadInt32Array();
            open_need_auxiliary_id_ = bs.ReadInt32Array();
            open_need_auxiliary_num_ = bs.ReadInt32Array();
            chapter_in_desc_ = bs.ReadString();
            chapter_out_desc_ = bs.ReadString();
            need_condition_num_ = bs.ReadInt32();
            is_open_ = bs.ReadInt32();
            // Every row ends with an Int32 trailer, and only 0x55aa accepts the row. Any other
            // value returns false without adding the row, although its fields have already been
            // overwritten by the reads above.
            int stflag = bs.ReadInt32();
            if(stflag == 0x55aa){
		        // Add's result is ignored. A duplicate id is logged and kept out of ms_table, yet
		        // true is still returned, so true means the trailer matched, not that this row was
		        // stored.
		        Add(this);
		        return true;
	        }
	        return false;
	    }

	    /// <summary>
	    /// Inserts rec under rec.id, and the first row wins on duplicates. If the id already
	    /// exists, the earlier row stays, an error names the id and table, and false is returned.
	    /// For example, two rows with id 3 keep the first and log "same id:3 has existed in
	    /// instance_chapter_def.csv".
	    /// </summary>
	    public static bool Add(instance_chapter_def rec){
		    if (ms_table.ContainsKey(rec.id)){
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "instance_chapter_def");
			    return false;
		    }
		    else{
			    ms_table.Add(rec.id, rec);
		    }	    
		    return true;
	    }

	    /// <summary>
	    /// Looks up a loaded row by id. The if branch returns early, so the logging and the return
	    /// null run only on a miss. Get(42) with no such row logs "no id:42 in
	    /// instance_chapter_def.csv" and yields null, which callers must check.
	    /// </summary>
	    public static instance_chapter_def Get(int id){
		    instance_chapter_def rec;
		    if (ms_table.TryGetValue(id, out rec))
			    return rec;
		    else
                Log.Error("no id:{0} in {1}.csv", id, "instance_chapter_def");
                return null;
	    }

        /// <summary>
        /// Returns a new empty row typed as CSVRecord. A caller can then obtain a row of this table
        /// without naming the type and call ReadFromStream on it.
        /// </summary>
        public static CSVRecord create()
        {
            return new instance_chapter_def();
        }

        /// <summary>
        /// One dictionary shared by all instance_chapter_def rows for the life of the process. No
        /// code in this class removes entries, so reading the same rows a second time logs every id
        /// as a duplicate and keeps the first copies.
        /// </summary>
        public static System.Collections.Generic.Dictionary<Int32, instance_chapter_def> ms_table
		    = new System.Collections.Generic.Dictionary<Int32, instance_chapter_def>();
    };

    /// <summary>
    /// One instance row. With the most columns in this file, it shows most clearly that the field
    /// order in ReadFromStream is the data layout.
    /// </summary>
    public class instance_def : CSVRecord
    {
        private string instance_name_;
        private string instance_desc_;
	    /// <summary>
	    /// chapter_ and chapter_name_ are both stored on the row. Nothing here looks chapter_ up in
	    /// instance_chapter_def.ms_table or checks that the name agrees with that row.
	    /// </summary>
	    private Int32 chapter_;
        private string chapter_name_;
	    private Int32 instance_resource_;
	    /// <summary>
	    /// Coordinates are stored as separate x and y Int32 fields. The _out pair and the
	    /// enter_coordinate pair further down follow the same split.
	    /// </summary>
	    private Int32 coordinate_x_;
	    private Int32 coordinate_y_;
	    /// <summary>
	    /// instance_temp_min_ and instance_temp_max_ are kept exactly as read. Nothing checks that
	    /// min is not greater than max.
	    /// </summary>
	    private Int32 instance_temp_min_;
	    private Int32 instance_temp_max_;
	    private Int32 disp_type_;
	    private Int32 disp_condition_type_;
        /// <summary>
        /// disp_condition_ and the five disp_condition_para arrays are six independently sized
        /// arrays. Any per-index pairing between them comes from the data, not from this class.
        /// </summary>
        private Int32[] disp_condition_;
        private Int32[] disp_condition_para1_;
        private Int32[] disp_condition_para2_;
        private Int32[] disp_condition_para3_;
        private Int32[] disp_condition_para4_;
        private Int32[] disp_condition_para5_;
	    private Int32 distance_para_;
	    private Int32 reduce_food_;
	    private Int32 reduce_vigor_;
        /// <summary>
        /// change_attribute_id_ and change_attribute_value_ are read as separate arrays. Code that
        /// zips ids with values must stop at the shorter length.
        /// </summary>
        private Int32[] change_attribute_id_;
        private Int32[] change_attribute_value_;
	    private Int32 change_hp_;
	    private Int32 change_vigor_;
	    private Int32 change_food_;
	    private Int32 change_inner_injury_;
	    private Int32 change_outer_injury_;
        private string drop_desc_;
        private Int32[] mark_event_;
        /// <summary>
        /// mark_event_desc_ and mark_event_desc2_ are string arrays read right after the
        /// mark_event_ Int32 array. Their lengths are not tied to it or to each other here.
        /// </summary>
        private string[] mark_event_desc_;
        private string[] mark_event_desc2_;
	    private Int32 coordinate_x_out_;
	    private Int32 coordinate_y_out_;
        /// <summary>
        /// home_barrier_x_ and home_barrier_y_ are parallel only by convention. Each is read as its
        /// own array.
        /// </summary>
        private Int32[] home_barrier_x_;
        private Int32[] home_barrier_y_;
	    private Int32 enter_coordinate_x_;
	    private Int32 enter_coordinate_y_;
        /// <summary>
        /// The four season arrays are read in spring, summer, autumn, winter order. Swapping two
        /// reads would silently exchange their contents, because all four have the same type.
        /// </summary>
        private Int32[] spring_;
        private Int32[] summer_;
        private Int32[] autumn_;
        private Int32[] winter_;
        /// <summary>
        /// The part_respond_event id, x and y arrays are three independent reads. Nothing here
        /// checks that their lengths match.
        /// </summary>
        private Int32[] part_respond_event_id_;
        private Int32[] part_respond_event_position_x_;
        private Int32[] part_respond_event_position_y_;

	    public instance_def(){ }

	    public string instance_name { get { return instance_name_; } }
	    public string instance_desc { get { return instance_desc_; } }
	    public Int32 chapter { get { return chapter_; } }
	    public string chapter_name { get { return chapter_name_; } }
	    public Int32 instance_resource { get { return instance_resource_; } }
	    public Int32 coordinate_x { get { return coordinate_x_; } }
	    public Int32 coordinate_y { get { return coordinate_y_; } }
	    public Int32 instance_temp_min { get { return instance_temp_min_; } }
	    public Int32 instance_temp_max { get { return instance_temp_max_; } }
	    public Int32 disp_type { get { return disp_type_; } }
	    public Int32 disp_condition_type { get { return disp_condition_type_; } }
	    public Int32[] disp_condition { get { return disp_condition_; } }
	    public Int32[] disp_condition_para1 { get { return disp_condition_para1_; } }
	    public Int32[] disp_condition_para2 { get { return disp_condition_para2_; } }
	    public Int32[] disp_condition_para3 { get { return disp_condition_para3_; } }
	    public Int32[] disp_condition_para4 { get { return disp_condition_para4_; } }
	    public Int32[] disp_condition_para5 { get { return disp_condition_para5_; } }
	    public Int32 distance_para { get { return distance_para_; } }
	    public Int32 reduce_food { get { return reduce_food_; } }
	    public Int32 reduce_vigor { get { return reduce_vigor_; } }
	    public Int32[] change_attribute_id { get { return change_attribute_id_; } }
	    public Int32[] change_attribute_value { get { return change_attribute_value_; } }
	    public Int32 change_hp { get { return change_hp_; } }
	    public Int32 change_vigor { get { return change_vigor_; } }
	    public Int32 change_food { get { return change_food_; } }
	    public Int32 change_inner_injury { get { return change_inner_injury_; } }
	    public Int32 change_outer_injury { get { return change_outer_injury_; } }
	    public string drop_desc { get { return drop_desc_; } }
	    public Int32[] mark_event { get { return mark_event_; } }
	    public string[] mark_event_desc { get { return mark_event_desc_; } }
	    public string[] mark_event_desc2 { get { return mark_event_desc2_; } }
	    public Int32 coordinate_x_out { get { return coordinate_x_out_; } }
	    public Int32 coordinate_y_out { get { return coordinate_y_out_; } }
	    public Int32[] home_barrier_x { get { return home_barrier_x_; } }
	    public Int32[] home_barrier_y { get { return home_barrier_y_; } }
	    public Int32 enter_coordinate_x { get { return enter_coordinate_x_; } }
	    public Int32 enter_coordinate_y { get { return enter_coordinate_y_; } }
	    public Int32[] spring { get { return spring_; } }
	    public Int32[] summer { get { return summer_; } }
	    public Int32[] autumn { get { return autumn_; } }
	    public Int32[] winter { get { return winter_; } }
	    public Int32[] part_respond_event_id { get { return part_respond_event_id_; } }
	    public Int32[] part_respond_event_position_x { get { return part_respond_event_position_x_; } }
	    public Int32[] part_respond_event_position_y { get { return part_respond_event_position_y_; } }

        /// <summary>
        /// Reads the row in declaration order. Because runs of same-typed columns sit next to each
        /// other, a misplaced read often still produces plausible numbers. In that case the trailer
        /// read below is the only check in this method that notices the misalignment.
        /// </summary>
        public override bool ReadFromStream(BinaryStream bs)
	    {
            id_ = bs.ReadInt32();
            instance_name_ = bs.ReadString();
            instance_desc_ = bs.ReadString();
            chapter_ = bs.ReadInt32();
            chapter_name_ = bs.ReadString();
            instance_resource_ = bs.ReadInt32();
            coordinate_x_ = bs.ReadInt32();
            coordinate_y_ = bs.ReadInt32();
            instance_temp_min_ = bs.ReadInt32();
            instance_temp_max_ = bs.ReadInt32();
            disp_type_ = bs.ReadInt32();
            disp_condition_type_ = bs.ReadInt32();
            // The six disp arrays are read back to back in the same order as their field
            // declarations.
            disp_condition_ = bs.ReadInt32Array();
            disp_condition_para1_ = bs.ReadInt32Array();
            disp_condition_para2_ = bs.ReadInt32Array();
            disp_condition_para3_ = bs.ReadInt32Array();
            disp_condition_para4_ = bs.ReadInt32Array();
            disp_condition_para5_ = bs.ReadInt32Array();
            distance_para_ = bs.ReadInt32();
            reduce_food_ = bs.ReadInt32();
            reduce_vigor_ = bs.ReadInt32();
            change_attribute_id_ = bs.ReadInt32Array();
            change_attribute_value_ = bs.ReadInt32Array();
            change_hp_ = bs.ReadInt32();
            change_vigor_ = bs.ReadInt32();
            change_food_ = bs.ReadInt32();
            change_inner_injury_ = bs.ReadInt32();
            change_outer_injury_ = bs.ReadInt32();
            drop_desc_ = bs.ReadString();
            mark_event_ = bs.ReadInt32Array();
            mark_event_desc_ = bs.ReadStringArray();
            mark_event_desc2_ = bs.ReadStringArray();
            coordinate_x_out_ = bs.ReadInt32();
            coordinate_y_out_ = bs.ReadInt32();
            home_barrier_x_ = bs.ReadInt32Array();
            home_barrier_y_ = bs.ReadInt32Array();
            enter_coordinate_x_ = bs.ReadInt32();
            enter_coordinate_y_ = bs.ReadInt32();
            // Season arrays are read here in the same order as declared. Keep the two orders
            // identical when editing either one.
            spring_ = bs.ReadInt32Array();
            summer_ = bs.ReadInt32Array();
            autumn_ = bs.ReadInt32Array();
            winter_ = bs.ReadInt32Array();
            part_respond_event_id_ = bs.ReadInt32Array();
            part_respond_event_position_x_ = bs.ReadInt32Array();
            part_respond_event_position_y_ = bs.ReadInt32Array();
            // Trailer check. A value other than 0x55aa rejects the row without touching ms_table.
            int stflag = bs.ReadInt32();
            if(stflag == 0x55aa){
		        // The return value of Add is discarded, so a duplicate id still makes this method
		        // return true.
		        Add(this);
		        return true;
	        }
	        return false;
	    }

	    /// <summary>
	    /// Insert with the first row kept on duplicate ids. The duplicate is logged against
	    /// "instance_def" and false is returned.
	    /// </summary>
	    public static bool Add(instance_def rec){
		    if (ms_table.ContainsKey(rec.id)){
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "instance_def");
			    return false;
		    }
		    else{
			    ms_table.Add(rec.id, rec);
		    }	    
		    return true;
	    }

	    /// <summary>
	    /// Returns the cached row or null. A miss logs the requested id with "instance_def" as the
	    /// table name.
	    /// </summary>
	    public static instance_def Get(int id){
		    instance_def rec;
		    if (ms_table.TryGetValue(id, out rec))
			    return rec;
		    else
                Log.Error("no id:{0} in {1}.csv", id, "instance_def");
                return null;
	    }

        /// <summary>
        /// Factory that gives a caller a blank instance_def as a CSVRecord, ready for
        /// ReadFromStream.
        /// </summary>
        public static CSVRecord create()
        {
            return new instance_def();
        }

        /// <summary>
        /// Static cache of every accepted instance_def row, keyed by id and filled only through Add
        /// in this class.
        /// </summary>
        public static System.Collections.Generic.Dictionary<Int32, instance_def> ms_table
		    = new System.Collections.Generic.Dictionary<Int32, instance_def>();
    };

    /// <summary>
    /// One row whose layout resembles instance_variation_def but differs from it. This type has
    /// story_desc_, and its produce_desc_ is an array, so read sequences cannot be copied between
    /// the two.
    /// </summary>
    public class instance_disorder_def : CSVRecord
    {
        private string name_;
        private string desc_;
	    private Int32 res_id_;
        private string story_desc_;
        /// <summary>
        /// produce_desc_ is a string array here, while instance_variation_def stores produce_desc_
        /// as a single string.
        /// </summary>
        private string[] produce_desc_;
	    /// <summary>
	    /// instance_id_ is stored as a plain Int32. Nothing here resolves it through
	    /// instance_def.Get.
	    /// </summary>
	    private Int32 instance_id_;
	    private Int32 renew_time_;
	    private Int32 challenge_time_;
	    private Int32 first_drop_;
	    private Int32 normal_drop_;
        private string normal_drop_desc_;
	    private Int32 is_buy_;
	    private Int32 authority_type_id_;
	    private Int32 mall_function_id_;

	    public instance_disorder_def(){ }

	    public string name { get { return name_; } }
	    public string desc { get { return desc_; } }
	    public Int32 res_id { get { return res_id_; } }
	    public string story_desc { get { return story_desc_; } }
	    public string[] produce_desc { get { return produce_desc_; } }
	    public Int32 instance_id { get { return instance_id_; } }
	    public Int32 renew_time { get { return renew_time_; } }
	    public Int32 challenge_time { get { return challenge_time_; } }
	    public Int32 first_drop { get { return first_drop_; } }
	    public Int32 normal_drop { get { return normal_drop_; } }
	    public string normal_drop_desc { get { return normal_drop_desc_; } }
	    public Int32 is_buy { get { return is_buy_; } }
	    public Int32 authority_type_id { get { return authority_type_id_; } }
	    public Int32 mall_function_id { get { return mall_function_id_; } }

        /// <summary>
        /// Reads columns in declaration order. story_desc_ sits between res_id_ and produce_desc_,
        /// which is where this layout departs from instance_variation_def.
        /// </summary>
        public override bool ReadFromStream(BinaryStream bs)
	    {
            id_ = bs.ReadInt32();
            name_ = bs.ReadString();
            desc_ = bs.ReadString();
            res_id_ = bs.ReadInt32();
            story_desc_ = bs.ReadString();
            produce_desc_ = bs.ReadStringArray();
            instance_id_ = bs.ReadInt32();
            renew_time_ = bs.ReadInt32();
            challenge_time_ = bs.ReadInt32();
            first_drop_ = bs.ReadInt32();
            normal_drop_ = bs.ReadInt32();
            normal_drop_desc_ = bs.ReadString();
            is_buy_ = bs.ReadInt32();
            authority_type_id_ = bs.ReadInt32();
            mall_function_id_ = bs.ReadInt32();
            // Trailer check. Only 0x55aa leads to registration, and any other value returns false.
            int stflag = bs.ReadInt32();
            if(stflag == 0x55aa){
		        // A duplicate id is logged by Add but still yields true here.
		        Add(this);
		        return true;
	        }
	        return false;
	    }

	    /// <summary>
	    /// First-wins insert. A repeated id logs "same id:N has existed in
	    /// instance_disorder_def.csv" and returns false.
	    /// </summary>
	    public static bool Add(instance_disorder_def rec){
		    if (ms_table.ContainsKey(rec.id)){
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "instance_disorder_def");
			    return false;
		    }
		    else{
			    ms_table.Add(rec.id, rec);
		    }	    
		    return true;
	    }

	    /// <summary>
	    /// Null on a miss, after logging the id with this table's name.
	    /// </summary>
	    public static instance_disorder_def Get(int id){
		    instance_disorder_def rec;
		    if (ms_table.TryGetValue(id, out rec))
			    return rec;
		    else
                Log.Error("no id:{0} in {1}.csv", id, "instance_disorder_def");
                return null;
	    }

        public static CSVRecord create()
        {
            return new instance_disorder_def();
        }

        /// <summary>
        /// Per-type static cache, separate from the other seven tables, so the same id can appear
        /// in several tables without conflict.
        /// </summary>
        public static System.Collections.Generic.Dictionary<Int32, instance_disorder_def> ms_table
		    = new System.Collections.Generic.Dictionary<Int32, instance_disorder_def>();
    };

    /// <summary>
    /// One event row. It carries its own id plus several numeric references that are stored as
    /// read, without lookups.
    /// </summary>
    public class instance_event_def : CSVRecord
    {
	    /// <summary>
	    /// instance_id_ is read right after id_, and both are Int32. Swapping those two reads would
	    /// still parse but would key the row by the wrong value.
	    /// </summary>
	    private Int32 instance_id_;
	    private Int32 event_happen_type_;
	    private Int32 event_type_;
        private string event_type_desc_;
	    private Int32 event_target_;
	    private Int32 event_target_type_;
	    private Int32 disp_type_;
	    private Int32 disp_condition_type_;
        /// <summary>
        /// The disp_condition block has the same six-array shape as in instance_def. Each array is
        /// sized independently.
        /// </summary>
        private Int32[] disp_condition_;
        private Int32[] disp_condition_para1_;
        private Int32[] disp_condition_para2_;
        private Int32[] disp_condition_para3_;
        private Int32[] disp_condition_para4_;
        private Int32[] disp_condition_para5_;
        /// <summary>
        /// rand_season_, rand_weather_ and rand_time_ are read as separate arrays whose lengths are
        /// unrelated here.
        /// </summary>
        private Int32[] rand_season_;
        private Int32[] rand_weather_;
        private Int32[] rand_time_;
	    private Int32 drop_id_;
	    private Int32 cost_vigor_value_;
	    private Int32 cost_food_value_;
        /// <summary>
        /// begin_ui_disp_ and end_ui_disp_ are string arrays kept exactly as read.
        /// </summary>
        private string[] begin_ui_disp_;
        private string[] end_ui_disp_;
	    /// <summary>
	    /// event_desc_id_ is only stored. Nothing here checks it against
	    /// instance_event_desc.ms_table.
	    /// </summary>
	    private Int32 event_desc_id_;
	    private Int32 event_value_;
	    private string event_ui_desc_;
	    private Int32 open_mark_;

	    public instance_event_def(){ }

	    public Int32 instance_id { get { return instance_id_; } }
	    public Int32 event_happen_type { get { return event_happen_type_; } }
	    public Int32 event_type { get { return event_type_; } }
	    public string event_type_desc { get { return event_type_desc_; } }
	    public Int32 event_target { get { return event_target_; } }
	    public Int32 event_target_type { get { return event_target_type_; } }
	    public Int32 disp_type { get { return disp_type_; } }
	    public Int32 disp_condition_type { get { return disp_condition_type_; } }
	    public Int32[] disp_condition { get { return disp_condition_; } }
	    public Int32[] disp_condition_para1 { get { return disp_condition_para1_; } }
	    public Int32[] disp_condition_para2 { get { return disp_condition_para2_; } }
	    public Int32[] disp_condition_para3 { get { return disp_condition_para3_; } }
	    public Int32[] disp_condition_para4 { get { return disp_condition_para4_; } }
	    public Int32[] disp_condition_para5 { get { return disp_condition_para5_; } }
	    public Int32[] rand_season { get { return rand_season_; } }
	    public Int32[] rand_weather { get { return rand_weather_; } }
	    public Int32[] rand_time { get { return rand_time_; } }
	    public Int32 drop_id { get { return drop_id_; } }
	    public Int32 cost_vigor_value { get { return cost_vigor_value_; } }
	    public Int32 cost_food_value { get { return cost_food_value_; } }
	    public string[] begin_ui_disp { get { return begin_ui_disp_; } }
	    public string[] end_ui_disp { get { return end_ui_disp_; } }
	    public Int32 event_desc_id { get { return event_desc_id_; } }
	    public Int32 event_value { get { return event_value_; } }
	    public string event_ui_desc { get { return event_ui_desc_; } }
	    public Int32 open_mark { get { return open_mark_; } }

        /// <summary>
        /// Reads columns in declaration order. event_ui_desc_ is the one plain string after the
        /// arrays, and open_mark_ is the last column before the trailer.
        /// </summary>
        public override bool ReadFromStream(BinaryStream bs)
	    {
            id_ = bs.ReadInt32();
            instance_id_ = bs.ReadInt32();
            event_happen_type_ = bs.ReadInt32();
            event_type_ = bs.ReadInt32();
            event_type_desc_ = bs.ReadString();
            event_target_ = bs.ReadInt32();
            event_target_type_ = bs.ReadInt32();
            disp_type_ = bs.ReadInt32();
            disp_condition_type_ = bs.ReadInt32();
            disp_condition_ = bs.ReadInt32Array();
            disp_condition_para1_ = bs.ReadInt32Array();
            disp_condition_para2_ = bs.ReadInt32Array();
            disp_condition_para3_ = bs.ReadInt32Array();
            disp_condition_para4_ = bs.ReadInt32Array();
            disp_condition_para5_ = bs.ReadInt32Array();
            rand_season_ = bs.ReadInt32Array();
            rand_weather_ = bs.ReadInt32Array();
            rand_time_ = bs.ReadInt32Array();
            drop_id_ = bs.ReadInt32();
            cost_vigor_value_ = bs.ReadInt32();
            cost_food_value_ = bs.ReadInt32();
            begin_ui_disp_ = bs.ReadStringArray();
            end_ui_disp_ = bs.ReadStringArray();
            event_desc_id_ = bs.ReadInt32();
            event_value_ = bs.ReadInt32();
            event_ui_desc_ = bs.ReadString();
            open_mark_ = bs.ReadInt32();
            // Trailer check. A mismatch leaves the row out of ms_table and returns false.
            int stflag = bs.ReadInt32();
            if(stflag == 0x55aa){
		        // Add's result is dropped, so duplicates are only visible in the log.
		        Add(this);
		        return true;
	        }
	        return false;
	    }

	    /// <summary>
	    /// First-wins insert with a logged error on a repeated id.
	    /// </summary>
	    public static bool Add(instance_event_def rec){
		    if (ms_table.ContainsKey(rec.id)){
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "instance_event_def");
			    return false;
		    }
		    else{
			    ms_table.Add(rec.id, rec);
		    }	    
		    return true;
	    }

	    /// <summary>
	    /// Returns the row for id, or null with a logged error.
	    /// </summary>
	    public static instance_event_def Get(int id){
		    instance_event_def rec;
		    if (ms_table.TryGetValue(id, out rec))
			    return rec;
		    else
                Log.Error("no id:{0} in {1}.csv", id, "instance_event_def");
                return null;
	    }

        /// <summary>
        /// Hands out a blank instance_event_def as a CSVRecord for ReadFromStream to fill.
        /// </summary>
        public static CSVRecord create()
        {
            return new instance_event_def();
        }

        /// <summary>
        /// Static cache of accepted event rows, keyed by the id_ column.
        /// </summary>
        public static System.Collections.Generic.Dictionary<Int32, instance_event_def> ms_table
		    = new System.Collections.Generic.Dictionary<Int32, instance_event_def>();
    };

    /// <summary>
    /// One row of descriptive text arrays. It has both its own id_ and an event_desc_id_ column.
    /// </summary>
    public class instance_event_desc : CSVRecord
    {
	    /// <summary>
	    /// Get and Add key this table by id_, not by event_desc_id_. A lookup with an event_desc_id
	    /// value finds a row only where the data makes the two equal.
	    /// </summary>
	    private Int32 event_desc_id_;
	    private Int32 action_target_;
	    private Int32 target_type_;
	    private Int32 equipment_;
        /// <summary>
        /// The five string arrays are read back to back. Each keeps its own length, with no
        /// relation enforced between them.
        /// </summary>
        private string[] attack_action_;
        private string[] being_attacked_action_;
        private string[] dodge_action_;
        private string[] success_result_desc_;
        private string[] fail_result_desc_;

	    public instance_event_desc(){ }

	    public Int32 event_desc_id { get { return event_desc_id_; } }
	    public Int32 action_target { get { return action_target_; } }
	    public Int32 target_type { get { return target_type_; } }
	    public Int32 equipment { get { return equipment_; } }
	    public string[] attack_action { get { return attack_action_; } }
	    public string[] being_attacked_action { get { return being_attacked_action_; } }
	    public string[] dodge_action { get { return dodge_action_; } }
	    public string[] success_result_desc { get { return success_result_desc_; } }
	    public string[] fail_result_desc { get { return fail_result_desc_; } }

        /// <summary>
        /// Reads four Int32 columns, then five string arrays, then the trailer.
        /// </summary>
        public override bool ReadFromStream(BinaryStream bs)
	    {
            id_ = bs.ReadInt32();
            event_desc_id_ = bs.ReadInt32();
            action_target_ = bs.ReadInt32();
            target_type_ = bs.ReadInt32();
            equipment_ = bs.ReadInt32();
            attack_action_ = bs.ReadStringArray();
            being_attacked_action_ = bs.ReadStringArray();
            dodge_action_ = bs.ReadStringArray();
            success_result_desc_ = bs.ReadStringArray();
            fail_result_desc_ = bs.ReadStringArray();
            // Trailer check. Only 0x55aa accepts the row.
            int stflag = bs.ReadInt32();
            if(stflag == 0x55aa){
		        // Return value of Add is ignored, as in the other tables.
		        Add(this);
		        return true;
	        }
	        return false;
	    }

	    /// <summary>
	    /// First-wins insert. A duplicate id is logged against "instance_event_desc".
	    /// </summary>
	    public static bool Add(instance_event_desc rec){
		    if (ms_table.ContainsKey(rec.id)){
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "instance_event_desc");
			    return false;
		    }
		    else{
			    ms_table.Add(rec.id, rec);
		    }	    
		    return true;
	    }

	    /// <summary>
	    /// Lookup by the first column, id_. A miss logs and returns null.
	    /// </summary>
	    public static instance_event_desc Get(int id){
		    instance_event_desc rec;
		    if (ms_table.TryGetValue(id, out rec))
			    return rec;
		    else
                Log.Error("no id:{0} in {1}.csv", id, "instance_event_desc");
                return null;
	    }

        /// <summary>
        /// Factory for a blank instance_event_desc typed as CSVRecord.
        /// </summary>
        public static CSVRecord create()
        {
            return new instance_event_desc();
        }

        /// <summary>
        /// Static cache for this table, filled only through Add.
        /// </summary>
        public static System.Collections.Generic.Dictionary<Int32, instance_event_desc> ms_table
		    = new System.Collections.Generic.Dictionary<Int32, instance_event_desc>();
    };

    /// <summary>
    /// One row with the same column sequence as instance_disorder_def except for two differences.
    /// It has no story_desc_, its produce_desc_ is a single string, and monster_id_ replaces
    /// instance_id_.
    /// </summary>
    public class instance_variation_def : CSVRecord
    {
        private string name_;
        private string desc_;
	    private Int32 res_id_;
        private string produce_desc_;
	    /// <summary>
	    /// monster_id_ is stored as read, with no lookup into any other table here.
	    /// </summary>
	    private Int32 monster_id_;
	    private Int32 renew_time_;
	    private Int32 challenge_time_;
	    private Int32 first_drop_;
	    private Int32 normal_drop_;
        private string normal_drop_desc_;
	    private Int32 is_buy_;
	    private Int32 authority_type_id_;
	    private Int32 mall_function_id_;

	    public instance_variation_def(){ }

	    public string name { get { return name_; } }
	    public string desc { get { return desc_; } }
	    public Int32 res_id { get { return res_id_; } }
	    public string produce_desc { get { return produce_desc_; } }
	    public Int32 monster_id { get { return monster_id_; } }
	    public Int32 renew_time { get { return renew_time_; } }
	    public Int32 challenge_time { get { return challenge_time_; } }
	    public Int32 first_drop { get { return first_drop_; } }
	    public Int32 normal_drop { get { return normal_drop_; } }
	    public string normal_drop_desc { get { return normal_drop_desc_; } }
	    public Int32 is_buy { get { return is_buy_; } }
	    public Int32 authority_type_id { get { return authority_type_id_; } }
	    public Int32 mall_function_id { get { return mall_function_id_; } }

        /// <summary>
        /// Reads columns in declaration order. After res_id_ comes a single ReadString for
        /// produce_desc_, where instance_disorder_def reads a string and then a string array.
        /// </summary>
        public override bool ReadFromStream(BinaryStream bs)
	    {
            id_ = bs.ReadInt32();
            name_ = bs.ReadString();
            desc_ = bs.ReadString();
            res_id_ = bs.ReadInt32();
            produce_desc_ = bs.ReadString();
            monster_id_ = bs.ReadInt32();
            renew_time_ = bs.ReadInt32();
            challenge_time_ = bs.ReadInt32();
            first_drop_ = bs.ReadInt32();
            normal_drop_ = bs.ReadInt32();
            normal_drop_desc_ = bs.ReadString();
            is_buy_ = bs.ReadInt32();
            authority_type_id_ = bs.ReadInt32();
            mall_function_id_ = bs.ReadInt32();
            // Trailer check. Only 0x55aa leads to registration.
            int stflag = bs.ReadInt32();
            if(stflag == 0x55aa){
		        // A duplicate id is logged by Add, yet the method still returns true.
		        Add(this);
		        return true;
	        }
	        return false;
	    }

	    /// <summary>
	    /// First-wins insert, returning false for a repeated id.
	    /// </summary>
	    public static bool Add(instance_variation_def rec){
		    if (ms_table.ContainsKey(rec.id)){
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "instance_variation_def");
			    return false;
		    }
		    else{
			    ms_table.Add(rec.id, rec);
		    }	    
		    return true;
	    }

	    /// <summary>
	    /// Returns the row, or null with a logged error when the id was never added.
	    /// </summary>
	    public static instance_variation_def Get(int id){
		    instance_variation_def rec;
		    if (ms_table.TryGetValue(id, out rec))
			    return rec;
		    else
                Log.Error("no id:{0} in {1}.csv", id, "instance_variation_def");
                return null;
	    }

        /// <summary>
        /// Factory for a blank instance_variation_def.
        /// </summary>
        public static CSVRecord create()
        {
            return new instance_variation_def();
        }

        /// <summary>
        /// Static cache of accepted rows, keyed by id.
        /// </summary>
        public static System.Collections.Generic.Dictionary<Int32, instance_variation_def> ms_table
		    = new System.Collections.Generic.Dictionary<Int32, instance_variation_def>();
    };

    /// <summary>
    /// One row of text and numeric ids, all single values with no arrays.
    /// </summary>
    public class island_left_auxiliary_def : CSVRecord
    {
        private string lack_name_;
        private string get_name_;
        private string lack_desc_;
	    private Int32 get_ui_id_;
	    private Int32 bag_ui_id_;
	    private Int32 put_ui_id_;
	    /// <summary>
	    /// active_auxiliary type, id and num are three scalar Int32 columns here, whereas
	    /// instance_chapter_def keeps its need_auxiliary values as arrays.
	    /// </summary>
	    private Int32 active_auxiliary_type_;
	    private Int32 active_auxiliary_id_;
	    private Int32 active_auxiliary_num_;

	    public island_left_auxiliary_def(){ }

	    public string lack_name { get { return lack_name_; } }
	    public string get_name { get { return get_name_; } }
	    public string lack_desc { get { return lack_desc_; } }
	    public Int32 get_ui_id { get { return get_ui_id_; } }
	    public Int32 bag_ui_id { get { return bag_ui_id_; } }
	    public Int32 put_ui_id { get { return put_ui_id_; } }
	    public Int32 active_auxiliary_type { get { return active_auxiliary_type_; } }
	    public Int32 active_auxiliary_id { get { return active_auxiliary_id_; } }
	    public Int32 active_auxiliary_num { get { return active_auxiliary_num_; } }

        /// <summary>
        /// Reads three strings, then six Int32 columns, then the trailer.
        /// </summary>
        public override bool ReadFromStream(BinaryStream bs)
	    {
            id_ = bs.ReadInt32();
            lack_name_ = bs.ReadString();
            get_name_ = bs.ReadString();
            lack_desc_ = bs.ReadString();
            get_ui_id_ = bs.ReadInt32();
            bag_ui_id_ = bs.ReadInt32();
            put_ui_id_ = bs.ReadInt32();
            active_auxiliary_type_ = bs.ReadInt32();
            active_auxiliary_id_ = bs.ReadInt32();
            active_auxiliary_num_ = bs.ReadInt32();
            // Trailer check. Any value other than 0x55aa returns false without adding the row.
            int stflag = bs.ReadInt32();
            if(stflag == 0x55aa){
		        // Add's result is ignored, so a duplicate row still returns true.
		        Add(this);
		        return true;
	        }
	        return false;
	    }

	    /// <summary>
	    /// First-wins insert with a logged error for repeats.
	    /// </summary>
	    public static bool Add(island_left_auxiliary_def rec){
		    if (ms_table.ContainsKey(rec.id)){
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "island_left_auxiliary_def");
			    return false;
		    }
		    else{
			    ms_table.Add(rec.id, rec);
		    }	    
		    return true;
	    }

	    /// <summary>
	    /// Returns the cached row, or null after logging the missing id.
	    /// </summary>
	    public static island_left_auxiliary_def Get(int id){
		    island_left_auxiliary_def rec;
		    if (ms_table.TryGetValue(id, out rec))
			    return rec;
		    else
                Log.Error("no id:{0} in {1}.csv", id, "island_left_auxiliary_def");
                return null;
	    }

        /// <summary>
        /// Factory for a blank island_left_auxiliary_def.
        /// </summary>
        public static CSVRecord create()
        {
            return new island_left_auxiliary_def();
        }

        /// <summary>
        /// Static cache for this table, separate from island_left_auxiliary_event_def.ms_table even
        /// though the names are close.
        /// </summary>
        public static System.Collections.Generic.Dictionary<Int32, island_left_auxiliary_def> ms_table
		    = new System.Collections.Generic.Dictionary<Int32, island_left_auxiliary_def>();
    };

    /// <summary>
    /// One row with UI text and numeric links.
    /// </summary>
    public class island_left_auxiliary_event_def : CSVRecord
    {
	    private Int32 left_auxiliary_type_;
	    private Int32 left_auxiliary_id_;
	    private Int32 left_auxiliary_num_;
	    private Int32 ui_type_;
        private string ui_name_;
	    private Int32 ui_picture_;
        private string ui_desc_;
        private string ui_button_;
	    /// <summary>
	    /// back_id_ and go_id_ are stored as plain integers. Nothing here resolves them, so a
	    /// caller following them must handle a null from whichever Get it uses.
	    /// </summary>
	    private Int32 back_id_;
	    private Int32 go_id_;
	    /// <summary>
	    /// is_end_ is an Int32 rather than a bool, so callers compare its value numerically.
	    /// </summary>
	    private Int32 is_end_;
	    private Int32 drop_pic_id_;

	    public island_left_auxiliary_event_def(){ }

	    public Int32 left_auxiliary_type { get { return left_auxiliary_type_; } }
	    public Int32 left_auxiliary_id { get { return left_auxiliary_id_; } }
	    public Int32 left_auxiliary_num { get { return left_auxiliary_num_; } }
	    public Int32 ui_type { get { return ui_type_; } }
	    public string ui_name { get { return ui_name_; } }
	    public Int32 ui_picture { get { return ui_picture_; } }
	    public string ui_desc { get { return ui_desc_; } }
	    public string ui_button { get { return ui_button_; } }
	    public Int32 back_id { get { return back_id_; } }
	    public Int32 go_id { get { return go_id_; } }
	    public Int32 is_end { get { return is_end_; } }
	    public Int32 drop_pic_id { get { return drop_pic_id_; } }

        /// <summary>
        /// Reads four Int32 columns, then strings and ints interleaved as declared. A string read
        /// placed where an Int32 is stored, or the reverse, shifts every later column.
        /// </summary>
        public override bool ReadFromStream(BinaryStream bs)
	    {
            id_ = bs.ReadInt32();
            left_auxiliary_type_ = bs.ReadInt32();
            left_auxiliary_id_ = bs.ReadInt32();
            left_auxiliary_num_ = bs.ReadInt32();
            ui_type_ = bs.ReadInt32();
            ui_name_ = bs.ReadString();
            ui_picture_ = bs.ReadInt32();
            ui_desc_ = bs.ReadString();
            ui_button_ = bs.ReadString();
            back_id_ = bs.ReadInt32();
            go_id_ = bs.ReadInt32();
            is_end_ = bs.ReadInt32();
            drop_pic_id_ = bs.ReadInt32();
            // Trailer check. Only 0x55aa accepts the row.
            int stflag = bs.ReadInt32();
            if(stflag == 0x55aa){
		        // A duplicate id is logged by Add but does not change the true result.
		        Add(this);
		        return true;
	        }
	        return false;
	    }

	    /// <summary>
	    /// First-wins insert. A repeated id logs the table name "island_left_auxiliary_event_def".
	    /// </summary>
	    public static bool Add(island_left_auxiliary_event_def rec){
		    if (ms_table.ContainsKey(rec.id)){
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "island_left_auxiliary_event_def");
			    return false;
		    }
		    else{
			    ms_table.Add(rec.id, rec);
		    }	    
		    return true;
	    }

	    /// <summary>
	    /// Lookup by id, returning null and logging on a miss.
	    /// </summary>
	    public static island_left_auxiliary_event_def Get(int id){
		    island_left_auxiliary_event_def rec;
		    if (ms_table.TryGetValue(id, out rec))
			    return rec;
		    else
                Log.Error("no id:{0} in {1}.csv", id, "island_left_auxiliary_event_def");
                return null;
	    }

        /// <summary>
        /// Factory for a blank island_left_auxiliary_event_def typed as CSVRecord.
        /// </summary>
        public static CSVRecord create()
        {
            return new island_left_auxiliary_event_def();
        }

        /// <summary>
        /// Static cache for this last table, keyed by id and filled only through Add.
        /// </summary>
        public static System.Collections.Generic.Dictionary<Int32, island_left_auxiliary_event_def> ms_table
		    = new System.Collections.Generic.Dictionary<Int32, island_left_auxiliary_event_def>();
    };
}
