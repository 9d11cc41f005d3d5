/*
 * Holds one animal_attack_days row: a minimum and maximum day count and four monster arrays, two
 * plain and two with function45 in their names. ReadFromStream reads them in order and checks a
 * trailing marker. On a match it registers the row in the static ms_table for Get.
 */
using System.Collections.Generic;

namespace CSV
{
	public class animal_attack_days : CSVRecord
	{
		private int days_min_;
		private int days_max_;
		private int[] monster_seq_;
		private int[] monster_rand_;
		private int[] monster_function45_seq_;
		private int[] monster_function45_rand_;

		public animal_attack_days(){}

		public int days_min
		{
			get{ return days_min_; }
		}
		public int days_max
		{
			get{ return days_max_; }
		}
		public int[] monster_seq
		{
			get{ return monster_seq_; }
		}
		public int[] monster_rand
		{
			get{ return monster_rand_; }
		}
		public int[] monster_function45_seq
		{
			get{ return monster_function45_seq_; }
		}
		public int[] monster_function45_rand
		{
			get{ return monster_function45_rand_; }
		}


		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			// days_min and days_max are read as given; nothing here checks that the minimum is not
			// above the maximum.
			days_min_ = bs.ReadInt32();
			days_max_ = bs.ReadInt32();
			// The seq and rand arrays are separate reads with their own lengths, and those lengths
			// are not compared here.
			monster_seq_ = bs.ReadInt32Array();
			monster_rand_ = bs.ReadInt32Array();
			// The function45 pair is read after the plain pair, in the same seq-then-rand order.
			monster_function45_seq_ = bs.ReadInt32Array();
			monster_function45_rand_ = bs.ReadInt32Array();
			
			int tail = bs.ReadInt32();
			if(tail == 0x55aa)
			{
				Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(animal_attack_days rec)
		{
			if(ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", rec.id, "animal_attack_days");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}

		public static animal_attack_days Get(int id)
		{
			animal_attack_days ret = null;
			if(ms_table.TryGetValue(id, out ret))
			{
				return ret;
			}else
				Log.Error("no id:{0} in {1}.csv", id, "animal_attack_days");
			return null;
		}

		public static CSVRecord create() { return new animal_attack_days(); }
		public static Dictionary<int, animal_attack_days> ms_table = new Dictionary<int, animal_attack_days>();

	}
}
