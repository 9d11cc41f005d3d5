/*
 * Holds one row of the cave_content_def table: a monster id, skill ids, victory tip strings, and
 * fixed and random handup reward data, exposed through read-only properties. ReadFromStream fills
 * a row from a BinaryStream in stored order. It registers the row in the shared static table only
 * when the trailing Int32 equals 0x55AA. Get then finds rows by id, logging and returning null
 * when a row is absent.
 */
using System.Collections.Generic;
using libx;

namespace CSV
{
	public class cave_content_def : CSVRecord
	{
		
		private int monster_id_;
		private int[] skill_id_;
		private string[] victory_tips_;
		private int drop_id_;
		private int handup_chapter_id_;
		private int handup_chapter_storey_position_;
		/// <summary>
		/// handup_reward_type, handup_reward_id and handup_reward_num are separate arrays, and the
		/// code does not check that their lengths match.
		/// </summary>
		private int[] handup_reward_type_;
		private int[] handup_reward_id_;
		private int[] handup_reward_num_;
		private int handup_rand_drop_id_;
		/// <summary>
		/// The random reward group adds a fourth array, handup_rand_reward_base, alongside type, id
		/// and num. Its length is likewise unchecked against the others.
		/// </summary>
		private int[] handup_rand_reward_type_;
		private int[] handup_rand_reward_id_;
		private int[] handup_rand_reward_num_;
		private int[] handup_rand_reward_base_;
		private int[] handup_monster_id_;

		public static Dictionary<int, cave_content_def> ms_table = new Dictionary<int, cave_content_def>();

		public cave_content_def()
		{
		}

		public int monster_id
		{
			get { return monster_id_; }
		}

		public int[] skill_id
		{
			get { return skill_id_; }
		}

		public string[] victory_tips
		{
			get { return victory_tips_; }
		}

		public int drop_id
		{
			get { return drop_id_; }
		}

		public int handup_chapter_id
		{
			get { return handup_chapter_id_; }
		}

		public int handup_chapter_storey_position
		{
			get { return handup_chapter_storey_position_; }
		}

		public int[] handup_reward_type
		{
			get { return handup_reward_type_; }
		}

		public int[] handup_reward_id
		{
			get { return handup_reward_id_; }
		}

		public int[] handup_reward_num
		{
			get { return handup_reward_num_; }
		}

		public int handup_rand_drop_id
		{
			get { return handup_rand_drop_id_; }
		}

		public int[] handup_rand_reward_type
		{
			get { return handup_rand_reward_type_; }
		}

		public int[] handup_rand_reward_id
		{
			get { return handup_rand_reward_id_; }
		}

		public int[] handup_rand_reward_num
		{
			get { return handup_rand_reward_num_; }
		}

		public int[] handup_rand_reward_base
		{
			get { return handup_rand_reward_base_; }
		}

		public int[] handup_monster_id
		{
			get { return handup_monster_id_; }
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			id_ = bs.ReadInt32();
			monster_id_ = bs.ReadInt32();
			skill_id_ = bs.ReadInt32Array();
			// victory_tips_ is the only string array in this row and needs ReadStringArray at
			// exactly this point in the read order.
			victory_tips_ = bs.ReadStringArray();
			drop_id_ = bs.ReadInt32();
			handup_chapter_id_ = bs.ReadInt32();
			handup_chapter_storey_position_ = bs.ReadInt32();
			handup_reward_type_ = bs.ReadInt32Array();
			handup_reward_id_ = bs.ReadInt32Array();
			handup_reward_num_ = bs.ReadInt32Array();
			handup_rand_drop_id_ = bs.ReadInt32();
			handup_rand_reward_type_ = bs.ReadInt32Array();
			handup_rand_reward_id_ = bs.ReadInt32Array();
			handup_rand_reward_num_ = bs.ReadInt32Array();
			handup_rand_reward_base_ = bs.ReadInt32Array();
			handup_monster_id_ = bs.ReadInt32Array();

			int e = bs.ReadInt32();

			if (e == 0x55AA) {
				// A duplicate id is logged in Add, yet this still returns true, and the earlier
				// row stays in the table.
				cave_content_def.Add(this);
				return true;
			}
			return false;
		}

		public static bool Add(cave_content_def rec)
		{
			if (ms_table.ContainsKey(rec.id)) {
				CSV.Log.Error("same id:{0} has existed in {1}.csv", rec.id, "cave_content_def");
				return false;
			}
			ms_table.Add(rec.id, rec);
			return true;
		}
		
		public static cave_content_def Get(int id)
		{
			cave_content_def rec;
			if (ms_table.TryGetValue (id, out rec)) {
				return rec;
			}
			CSV.Log.Error("no id:{0} in {1}.csv", id, "cave_content_def");
			return null;
		}

		public static CSVRecord create() {
			return new cave_content_def ();
		}
	}
} // namespace CSV
