/*
 * Describes one role row: names and descriptions, combat and gathering stats, home attack
 * settings, effect ids and frames, unlock settings, skill card lists, and two strengthening
 * blocks, the second prefixed home_. ReadFromStream pulls all 97 fields from a BinaryStream in
 * declaration order. It checks that the next int is 0x55AA, and only then registers the row in the
 * static ms_table through Add. Get serves rows by id once loading has run and returns null
 * otherwise. The properties are read-only, so scalar values change only by reading a stream.
 */
using System.Collections.Generic;

namespace CSV
{
    public class role_def : CSVRecord
    {
        /// <summary>
        /// Fields from role_name_ through attri_rela_id_ are single values. The later ones are
        /// arrays, apart from the four level and grade caps.
        /// </summary>
        private string      role_name_;
        private int         sex_id_;
        private string      role_career_;
        private string      role_desc_;
        private int         special_skill_;
        private string      special_skill_desc_;
        /// <summary>
        /// hp_, vigor_ and food_ hold the values as read, and this class never changes them
        /// afterwards. No link to role_attribute_buff's reduce_ fields is made here.
        /// </summary>
        private int         hp_;
        private int         vigor_;
        private int         food_;
        /// <summary>
        /// Five attack ints are followed by five defence ints in the same element order (harm,
        /// fire, thunder, poison, acid). The read sequence repeats that order exactly, so adding an
        /// element means adding it in both places in both the fields and the reads.
        /// </summary>
        private int         harm_;
        private int         fire_;
        private int         thunder_;
        private int         poison_;
        private int         acid_;
        private int         harm_defend_;
        private int         fire_defend_;
        private int         thunder_defend_;
        private int         poison_defend_;
        private int         acid_defend_;
        /// <summary>
        /// Seven scalar fields are floats: attack_speed_, double_hit_power_, strike_back_power_,
        /// crit_power_, move_speed_, home_attack_para_ and home_attack_vision_. Each must be read
        /// with ReadFloat and every other scalar with ReadInt32, or all following values are
        /// misread.
        /// </summary>
        private float       attack_speed_;
        private int         accuracy_;
        private int         shield_;
        /// <summary>
        /// The _rand fields are ints and their matching _power fields are floats. How a rate and
        /// its multiplier combine is left to code that uses them; nothing here relates the two.
        /// </summary>
        private int         double_hit_rand_;
        private float       double_hit_power_;
        private int         block_rand_;
        private int         strike_back_rand_;
        private float       strike_back_power_;
        private int         defeat_rand_;
        private int         crit_rand_;
        private float       crit_power_;
        private int         toughness_rand_;
        private int         log_level_;
        private int         dig_level_;
        private int         collect_level_;
        private float       move_speed_;
        private int         rain_resis_;
        private int         temp_resis_;
        private int         inner_injury_;
        private int         outer_injury_;
        private float       home_attack_para_;
        private float       home_attack_vision_;
        private int         home_attack_type_;
        /// <summary>
        /// release_effect_type_ is read after the two fly_effect fields, not beside the other
        /// release_effect fields. Keep that position when editing ReadFromStream, because the
        /// stream order, not the name grouping, decides which value lands where.
        /// </summary>
        private int         release_effect_id_;
        private int         release_effect_disp_type_;
        private int         release_effect_frame_;
        private int         fly_effect_id_;
        private int         fly_effect_frame_;
        private int         release_effect_type_;
        private int         attacked_effect_id_;
        private int         attacked_effect_frame_;
        private int         attacked_effect_type_;
        private int         partner_num_limit_;
        /// <summary>
        /// initial_role_, initial_role_is_open_ and initial_role_pay_id_ are stored as plain ints,
        /// and this class gives no meaning to particular values.
        /// </summary>
        private int         initial_role_;
        private int         initial_role_is_open_;
        private int         initial_role_pay_id_;
        /// <summary>
        /// attri_rela_id_ is only a number here. This class does not resolve it against
        /// role_attribute_relation, whose ms_table is keyed by that table's own record id rather
        /// than its attri_rela_id.
        /// </summary>
        private int         attri_rela_id_;
        /// <summary>
        /// The three skill card arrays are read one after another, each independently.
        /// ReadFromStream does not check that they line up index by index, so code pairing them
        /// depends on the data giving equal lengths.
        /// </summary>
        private int[]       skill_card_id_;
        private int[]       skill_card_is_use_;
        private int[]       skill_card_id_unlock_;
        /// <summary>
        /// The strengthening block is nineteen reads: two int caps, an int attribute-id array, six
        /// float value arrays, then two material groups of type, id and three float amounts each.
        /// </summary>
        private int         strengthen_lv_max_;
        private int         strengthen_grade_max_;
        private int[]       strengthen_attribute_id_;
        /// <summary>
        /// The base and grade value arrays come in numbered triples. No formula using them appears
        /// in this class, and entries at the same index across arrays are not tied together by any
        /// check.
        /// </summary>
        private float[]     strengthen_attribute_base_value1_;
        private float[]     strengthen_attribute_base_value2_;
        private float[]     strengthen_attribute_base_value3_;
        private float[]     strengthen_attribute_grade_value1_;
        private float[]     strengthen_attribute_grade_value2_;
        private float[]     strengthen_attribute_grade_value3_;
        private int[]       strengthen_material_type_;
        private int[]       strengthen_material_id_;
        /// <summary>
        /// Material amounts are float arrays while material types and ids are int arrays, so
        /// amounts keep any fractional part exactly as read.
        /// </summary>
        private float[]     strengthen_material_num1_;
        private float[]     strengthen_material_num2_;
        private float[]     strengthen_material_num3_;
        private int[]       strengthen_grade_material_type_;
        private int[]       strengthen_grade_material_id_;
        private float[]     strengthen_grade_material_num1_;
        private float[]     strengthen_grade_material_num2_;
        private float[]     strengthen_grade_material_num3_;
        /// <summary>
        /// The home_ block repeats the layout of the strengthening block above field for field,
        /// with the same types in the same order. A change to one layout does not carry over to the
        /// other and must be made twice if both are meant to match.
        /// </summary>
        private int         home_strengthen_lv_max_;
        private int         home_strengthen_grade_max_;
        private int[]       home_strengthen_attribute_id_;
        private float[]     home_strengthen_attribute_base_value1_;
        private float[]     home_strengthen_attribute_base_value2_;
        private float[]     home_strengthen_attribute_base_value3_;
        private float[]     home_strengthen_attribute_grade_value1_;
        private float[]     home_strengthen_attribute_grade_value2_;
        private float[]     home_strengthen_attribute_grade_value3_;
        private int[]       home_strengthen_material_type_;
        private int[]       home_strengthen_material_id_;
        private float[]     home_strengthen_material_num1_;
        private float[]     home_strengthen_material_num2_;
        private float[]     home_strengthen_material_num3_;
        private int[]       home_strengthen_grade_material_type_;
        private int[]       home_strengthen_grade_material_id_;
        private float[]     home_strengthen_grade_material_num1_;
        private float[]     home_strengthen_grade_material_num2_;
        private float[]     home_strengthen_grade_material_num3_;
		
		/// <summary>
        /// 姓名
        /// </summary>
        public string role_name
        {
            get { return role_name_; }
        }

		/// <summary>
        /// 性别
        /// </summary>
        public int sex_id
        {
            get { return sex_id_; }
        }

		/// <summary>
        /// 职业
        /// </summary>
        public string role_career
        {
            get { return role_career_; }
        }

		/// <summary>
        /// 描述
        /// </summary>
        public string role_desc
        {
            get { return role_desc_; }
        }

		/// <summary>
        /// 特技
        /// </summary>
        public int special_skill
        {
            get { return special_skill_; }
        }

		/// <summary>
        /// 特技描述
        /// </summary>
        public string special_skill_desc
        {
            get { return special_skill_desc_; }
        }

		/// <summary>
        /// 血量
        /// </summary>
        public int hp
        {
            get { return hp_; }
        }

		/// <summary>
        /// 精力
        /// </summary>
        public int vigor
        {
            get { return vigor_; }
        }

		/// <summary>
        /// 饱食度
        /// </summary>
        public int food
        {
            get { return food_; }
        }

		/// <summary>
        /// 物理攻击力
        /// </summary>
        public int harm
        {
            get { return harm_; }
        }

		/// <summary>
        /// 火系攻击力
        /// </summary>
        public int fire
        {
            get { return fire_; }
        }

		/// <summary>
        /// 雷系伤害
        /// </summary>
        public int thunder
        {
            get { return thunder_; }
        }

		/// <summary>
        /// 毒系伤害
        /// </summary>
        public int poison
        {
            get { return poison_; }
        }

		/// <summary>
        /// 冰系伤害
        /// </summary>
        public int acid
        {
            get { return acid_; }
        }

		/// <summary>
        /// 物理防御力
        /// </summary>
        public int harm_defend
        {
            get { return harm_defend_; }
        }

		/// <summary>
        /// 火系防御
        /// </summary>
        public int fire_defend
        {
            get { return fire_defend_; }
        }

		/// <summary>
        /// 雷系防御
        /// </summary>
        public int thunder_defend
        {
            get { return thunder_defend_; }
        }

		/// <summary>
        /// 毒系防御
        /// </summary>
        public int poison_defend
        {
            get { return poison_defend_; }
        }

		/// <summary>
        /// 冰系防御
        /// </summary>
        public int acid_defend
        {
            get { return acid_defend_; }
        }

		/// <summary>
        /// 攻击速度
        /// </summary>
        public float attack_speed
        {
            get { return attack_speed_; }
        }

		/// <summary>
        /// 命中
        /// </summary>
        public int accuracy
        {
            get { return accuracy_; }
        }

		/// <summary>
        /// 盾牌
        /// </summary>
        public int shield
        {
            get { return shield_; }
        }

		/// <summary>
        /// 连击率
        /// </summary>
        public int double_hit_rand
        {
            get { return double_hit_rand_; }
        }

		/// <summary>
        /// 连击系数
        /// </summary>
        public float double_hit_power
        {
            get { return double_hit_power_; }
        }

		/// <summary>
        /// 抵挡率
        /// </summary>
        public int block_rand
        {
            get { return block_rand_; }
        }

		/// <summary>
        /// 格挡反击率
        /// </summary>
        public int strike_back_rand
        {
            get { return strike_back_rand_; }
        }

		/// <summary>
        /// 格挡反击系数
        /// </summary>
        public float strike_back_power
        {
            get { return strike_back_power_; }
        }

		/// <summary>
        /// 闪避率
        /// </summary>
        public int defeat_rand
        {
            get { return defeat_rand_; }
        }

		/// <summary>
        /// 暴击率
        /// </summary>
        public int crit_rand
        {
            get { return crit_rand_; }
        }

		/// <summary>
        /// 暴击系数
        /// </summary>
        public float crit_power
        {
            get { return crit_power_; }
        }

		/// <summary>
        /// 韧性
        /// </summary>
        public int toughness_rand
        {
            get { return toughness_rand_; }
        }

		/// <summary>
        /// 伐木等级
        /// </summary>
        public int log_level
        {
            get { return log_level_; }
        }

		/// <summary>
        /// 挖掘等级
        /// </summary>
        public int dig_level
        {
            get { return dig_level_; }
        }

		/// <summary>
        /// 收集等级
        /// </summary>
        public int collect_level
        {
            get { return collect_level_; }
        }

		/// <summary>
        /// 移速
        /// </summary>
        public float move_speed
        {
            get { return move_speed_; }
        }

		/// <summary>
        /// 抗风雨
        /// </summary>
        public int rain_resis
        {
            get { return rain_resis_; }
        }

		/// <summary>
        /// 抗冷热
        /// </summary>
        public int temp_resis
        {
            get { return temp_resis_; }
        }

		/// <summary>
        /// 内伤恢复
        /// </summary>
        public int inner_injury
        {
            get { return inner_injury_; }
        }

		/// <summary>
        /// 外伤恢复
        /// </summary>
        public int outer_injury
        {
            get { return outer_injury_; }
        }

		/// <summary>
        /// 家园时修正系数
        /// </summary>
        public float home_attack_para
        {
            get { return home_attack_para_; }
        }

		/// <summary>
        /// 攻击范围
        /// </summary>
        public float home_attack_vision
        {
            get { return home_attack_vision_; }
        }

		/// <summary>
        /// 家园时攻击类型
        /// </summary>
        public int home_attack_type
        {
            get { return home_attack_type_; }
        }

		/// <summary>
        /// 特效(ID)
        /// </summary>
        public int release_effect_id
        {
            get { return release_effect_id_; }
        }

		/// <summary>
        /// 播放方式
        /// </summary>
        public int release_effect_disp_type
        {
            get { return release_effect_disp_type_; }
        }

		/// <summary>
        /// 播放帧数
        /// </summary>
        public int release_effect_frame
        {
            get { return release_effect_frame_; }
        }

		/// <summary>
        /// 攻击特效(ID)
        /// </summary>
        public int fly_effect_id
        {
            get { return fly_effect_id_; }
        }

		/// <summary>
        /// 播放帧数
        /// </summary>
        public int fly_effect_frame
        {
            get { return fly_effect_frame_; }
        }

		/// <summary>
        /// 攻击点位置
        /// </summary>
        public int release_effect_type
        {
            get { return release_effect_type_; }
        }

		/// <summary>
        /// 受击特效(ID)
        /// </summary>
        public int attacked_effect_id
        {
            get { return attacked_effect_id_; }
        }

		/// <summary>
        /// 播放帧数
        /// </summary>
        public int attacked_effect_frame
        {
            get { return attacked_effect_frame_; }
        }

		/// <summary>
        /// 受击点位置
        /// </summary>
        public int attacked_effect_type
        {
            get { return attacked_effect_type_; }
        }

		/// <summary>
        /// NPC栏位上限
        /// </summary>
        public int partner_num_limit
        {
            get { return partner_num_limit_; }
        }

		/// <summary>
        /// 初始NPC
        /// </summary>
        public int initial_role
        {
            get { return initial_role_; }
        }

		/// <summary>
        /// 开启条件
        /// </summary>
        public int initial_role_is_open
        {
            get { return initial_role_is_open_; }
        }

		/// <summary>
        /// 开启课金ID
        /// </summary>
        public int initial_role_pay_id
        {
            get { return initial_role_pay_id_; }
        }

		/// <summary>
        /// 使用属性效果的课表
        /// </summary>
        public int attri_rela_id
        {
            get { return attri_rela_id_; }
        }

		/// <summary>
        /// 佣兵的卡牌
        /// </summary>
        public int[] skill_card_id
        {
            // Array getters such as this return the stored array, not a copy. Writing into the
            // result alters the row that every later ms_table lookup sees.
            get { return skill_card_id_; }
        }

		/// <summary>
        /// 佣兵的卡牌是否生效
        /// </summary>
        public int[] skill_card_is_use
        {
            // Kept as an int array, not bools; this class attaches no meaning to its values.
            get { return skill_card_is_use_; }
        }

		/// <summary>
        /// 佣兵的解锁技能卡牌
        /// </summary>
        public int[] skill_card_id_unlock
        {
            get { return skill_card_id_unlock_; }
        }

		/// <summary>
        /// 等级上限
        /// </summary>
        public int strengthen_lv_max
        {
            get { return strengthen_lv_max_; }
        }

		/// <summary>
        /// 阶级上限
        /// </summary>
        public int strengthen_grade_max
        {
            get { return strengthen_grade_max_; }
        }

		/// <summary>
        /// 强化时影响属性
        /// </summary>
        public int[] strengthen_attribute_id
        {
            get { return strengthen_attribute_id_; }
        }

		/// <summary>
        /// 属性变化基础值1
        /// </summary>
        public float[] strengthen_attribute_base_value1
        {
            get { return strengthen_attribute_base_value1_; }
        }

		/// <summary>
        /// 属性变化基础值2
        /// </summary>
        public float[] strengthen_attribute_base_value2
        {
            get { return strengthen_attribute_base_value2_; }
        }

		/// <summary>
        /// 属性变化基础值3
        /// </summary>
        public float[] strengthen_attribute_base_value3
        {
            get { return strengthen_attribute_base_value3_; }
        }

		/// <summary>
        /// 属性变化成长值1
        /// </summary>
        public float[] strengthen_attribute_grade_value1
        {
            get { return strengthen_attribute_grade_value1_; }
        }

		/// <summary>
        /// 属性变化成长值2
        /// </summary>
        public float[] strengthen_attribute_grade_value2
        {
            get { return strengthen_attribute_grade_value2_; }
        }

		/// <summary>
        /// 属性变化成长值3
        /// </summary>
        public float[] strengthen_attribute_grade_value3
        {
            get { return strengthen_attribute_grade_value3_; }
        }

		/// <summary>
        /// 强化需要素材类型
        /// </summary>
        public int[] strengthen_material_type
        {
            get { return strengthen_material_type_; }
        }

		/// <summary>
        /// 强化需要素材id
        /// </summary>
        public int[] strengthen_material_id
        {
            get { return strengthen_material_id_; }
        }

		/// <summary>
        /// 强化需要素材基础消耗量
        /// </summary>
        public float[] strengthen_material_num1
        {
            get { return strengthen_material_num1_; }
        }

		/// <summary>
        /// 强化需要素材消耗量*等级
        /// </summary>
        public float[] strengthen_material_num2
        {
            get { return strengthen_material_num2_; }
        }

		/// <summary>
        /// 强化需要素材消耗量*阶级
        /// </summary>
        public float[] strengthen_material_num3
        {
            get { return strengthen_material_num3_; }
        }

		/// <summary>
        /// 升阶需要素材类型
        /// </summary>
        public int[] strengthen_grade_material_type
        {
            get { return strengthen_grade_material_type_; }
        }

		/// <summary>
        /// 升阶需要素材id
        /// </summary>
        public int[] strengthen_grade_material_id
        {
            get { return strengthen_grade_material_id_; }
        }

		/// <summary>
        /// 升阶需要素材基础消耗量
        /// </summary>
        public float[] strengthen_grade_material_num1
        {
            get { return strengthen_grade_material_num1_; }
        }

		/// <summary>
        /// 升阶需要素材消耗量*等级
        /// </summary>
        public float[] strengthen_grade_material_num2
        {
            get { return strengthen_grade_material_num2_; }
        }

		/// <summary>
        /// 升阶需要素材消耗量*阶级
        /// </summary>
        public float[] strengthen_grade_material_num3
        {
            get { return strengthen_grade_material_num3_; }
        }

		/// <summary>
        /// 等级上限
        /// </summary>
        public int home_strengthen_lv_max
        {
            get { return home_strengthen_lv_max_; }
        }

		/// <summary>
        /// 阶级上限
        /// </summary>
        public int home_strengthen_grade_max
        {
            get { return home_strengthen_grade_max_; }
        }

		/// <summary>
        /// 强化时影响属性
        /// </summary>
        public int[] home_strengthen_attribute_id
        {
            get { return home_strengthen_attribute_id_; }
        }

		/// <summary>
        /// 属性变化基础值1
        /// </summary>
        public float[] home_strengthen_attribute_base_value1
        {
            get { return home_strengthen_attribute_base_value1_; }
        }

		/// <summary>
        /// 属性变化基础值2
        /// </summary>
        public float[] home_strengthen_attribute_base_value2
        {
            get { return home_strengthen_attribute_base_value2_; }
        }

		/// <summary>
        /// 属性变化基础值3
        /// </summary>
        public float[] home_strengthen_attribute_base_value3
        {
            get { return home_strengthen_attribute_base_value3_; }
        }

		/// <summary>
        /// 属性变化成长值1
        /// </summary>
        public float[] home_strengthen_attribute_grade_value1
        {
            get { return home_strengthen_attribute_grade_value1_; }
        }

		/// <summary>
        /// 属性变化成长值2
        /// </summary>
        public float[] home_strengthen_attribute_grade_value2
        {
            get { return home_strengthen_attribute_grade_value2_; }
        }

		/// <summary>
        /// 属性变化成长值3
        /// </summary>
        public float[] home_strengthen_attribute_grade_value3
        {
            get { return home_strengthen_attribute_grade_value3_; }
        }

		/// <summary>
        /// 强化需要素材类型
        /// </summary>
        public int[] home_strengthen_material_type
        {
            get { return home_strengthen_material_type_; }
        }

		/// <summary>
        /// 强化需要素材id
        /// </summary>
        public int[] home_strengthen_material_id
        {
            get { return home_strengthen_material_id_; }
        }

		/// <summary>
        /// 强化需要素材基础消耗量
        /// </summary>
        public float[] home_strengthen_material_num1
        {
            get { return home_strengthen_material_num1_; }
        }

		/// <summary>
        /// 强化需要素材消耗量*等级
        /// </summary>
        public float[] home_strengthen_material_num2
        {
            get { return home_strengthen_material_num2_; }
        }

		/// <summary>
        /// 强化需要素材消耗量*阶级
        /// </summary>
        public float[] home_strengthen_material_num3
        {
            get { return home_strengthen_material_num3_; }
        }

		/// <summary>
        /// 升阶需要素材类型
        /// </summary>
        public int[] home_strengthen_grade_material_type
        {
            get { return home_strengthen_grade_material_type_; }
        }

		/// <summary>
        /// 升阶需要素材id
        /// </summary>
        public int[] home_strengthen_grade_material_id
        {
            get { return home_strengthen_grade_material_id_; }
        }

		/// <summary>
        /// 升阶需要素材基础消耗量
        /// </summary>
        public float[] home_strengthen_grade_material_num1
        {
            get { return home_strengthen_grade_material_num1_; }
        }

		/// <summary>
        /// 升阶需要素材消耗量*等级
        /// </summary>
        public float[] home_strengthen_grade_material_num2
        {
            get { return home_strengthen_grade_material_num2_; }
        }

		/// <summary>
        /// 升阶需要素材消耗量*阶级
        /// </summary>
        public float[] home_strengthen_grade_material_num3
        {
            get { return home_strengthen_grade_material_num3_; }
        }
		
        /// <summary>
        /// Each read consumes the next value, so this sequence is the record format. One misplaced
        /// ReadInt32 or ReadFloat shifts every later field, and the mismatch usually shows only at
        /// the 0x55AA check.
        /// </summary>
        public override bool ReadFromStream(BinaryStream bs)
        {
            // The first int is stored in the inherited id_, and Add keys ms_table by rec.id.
            id_ = bs.ReadInt32();
			role_name_= bs.ReadString();
			sex_id_= bs.ReadInt32();
			role_career_= bs.ReadString();
			role_desc_= bs.ReadString();
			special_skill_= bs.ReadInt32();
			special_skill_desc_= bs.ReadString();
			hp_= bs.ReadInt32();
			vigor_= bs.ReadInt32();
			food_= bs.ReadInt32();
			harm_= bs.ReadInt32();
			fire_= bs.ReadInt32();
			thunder_= bs.ReadInt32();
			poison_= bs.ReadInt32();
			acid_= bs.ReadInt32();
			harm_defend_= bs.ReadInt32();
			fire_defend_= bs.ReadInt32();
			thunder_defend_= bs.ReadInt32();
			poison_defend_= bs.ReadInt32();
			acid_defend_= bs.ReadInt32();
			// attack_speed_ is the first float, following the thirteen ints from hp_ through
			// acid_defend_ plus the earlier header fields.
			attack_speed_= bs.ReadFloat();
			accuracy_= bs.ReadInt32();
			shield_= bs.ReadInt32();
			double_hit_rand_= bs.ReadInt32();
			double_hit_power_= bs.ReadFloat();
			block_rand_= bs.ReadInt32();
			strike_back_rand_= bs.ReadInt32();
			strike_back_power_= bs.ReadFloat();
			defeat_rand_= bs.ReadInt32();
			crit_rand_= bs.ReadInt32();
			crit_power_= bs.ReadFloat();
			toughness_rand_= bs.ReadInt32();
			log_level_= bs.ReadInt32();
			dig_level_= bs.ReadInt32();
			collect_level_= bs.ReadInt32();
			move_speed_= bs.ReadFloat();
			rain_resis_= bs.ReadInt32();
			temp_resis_= bs.ReadInt32();
			inner_injury_= bs.ReadInt32();
			outer_injury_= bs.ReadInt32();
			// Two home attack floats come before home_attack_type_, an int. Their order must match
			// the stream exactly.
			home_attack_para_= bs.ReadFloat();
			home_attack_vision_= bs.ReadFloat();
			home_attack_type_= bs.ReadInt32();
			release_effect_id_= bs.ReadInt32();
			release_effect_disp_type_= bs.ReadInt32();
			release_effect_frame_= bs.ReadInt32();
			fly_effect_id_= bs.ReadInt32();
			fly_effect_frame_= bs.ReadInt32();
			release_effect_type_= bs.ReadInt32();
			attacked_effect_id_= bs.ReadInt32();
			attacked_effect_frame_= bs.ReadInt32();
			attacked_effect_type_= bs.ReadInt32();
			partner_num_limit_= bs.ReadInt32();
			initial_role_= bs.ReadInt32();
			initial_role_is_open_= bs.ReadInt32();
			initial_role_pay_id_= bs.ReadInt32();
			attri_rela_id_= bs.ReadInt32();
			// From here the reads are mostly arrays, read one after another with no cross-checks,
			// so one array's size says nothing about the next.
			skill_card_id_= bs.ReadInt32Array();
			skill_card_is_use_= bs.ReadInt32Array();
			skill_card_id_unlock_= bs.ReadInt32Array();
			strengthen_lv_max_= bs.ReadInt32();
			strengthen_grade_max_= bs.ReadInt32();
			strengthen_attribute_id_= bs.ReadInt32Array();
			strengthen_attribute_base_value1_= bs.ReadFloatArray();
			strengthen_attribute_base_value2_= bs.ReadFloatArray();
			strengthen_attribute_base_value3_= bs.ReadFloatArray();
			strengthen_attribute_grade_value1_= bs.ReadFloatArray();
			strengthen_attribute_grade_value2_= bs.ReadFloatArray();
			strengthen_attribute_grade_value3_= bs.ReadFloatArray();
			strengthen_material_type_= bs.ReadInt32Array();
			strengthen_material_id_= bs.ReadInt32Array();
			strengthen_material_num1_= bs.ReadFloatArray();
			strengthen_material_num2_= bs.ReadFloatArray();
			strengthen_material_num3_= bs.ReadFloatArray();
			strengthen_grade_material_type_= bs.ReadInt32Array();
			strengthen_grade_material_id_= bs.ReadInt32Array();
			strengthen_grade_material_num1_= bs.ReadFloatArray();
			strengthen_grade_material_num2_= bs.ReadFloatArray();
			strengthen_grade_material_num3_= bs.ReadFloatArray();
			// The home_ reads mirror the strengthen_ reads just above, one for one, with the same
			// reader call at each position.
			home_strengthen_lv_max_= bs.ReadInt32();
			home_strengthen_grade_max_= bs.ReadInt32();
			home_strengthen_attribute_id_= bs.ReadInt32Array();
			home_strengthen_attribute_base_value1_= bs.ReadFloatArray();
			home_strengthen_attribute_base_value2_= bs.ReadFloatArray();
			home_strengthen_attribute_base_value3_= bs.ReadFloatArray();
			home_strengthen_attribute_grade_value1_= bs.ReadFloatArray();
			home_strengthen_attribute_grade_value2_= bs.ReadFloatArray();
			home_strengthen_attribute_grade_value3_= bs.ReadFloatArray();
			home_strengthen_material_type_= bs.ReadInt32Array();
			home_strengthen_material_id_= bs.ReadInt32Array();
			home_strengthen_material_num1_= bs.ReadFloatArray();
			home_strengthen_material_num2_= bs.ReadFloatArray();
			home_strengthen_material_num3_= bs.ReadFloatArray();
			home_strengthen_grade_material_type_= bs.ReadInt32Array();
			home_strengthen_grade_material_id_= bs.ReadInt32Array();
			home_strengthen_grade_material_num1_= bs.ReadFloatArray();
			home_strengthen_grade_material_num2_= bs.ReadFloatArray();
			home_strengthen_grade_material_num3_= bs.ReadFloatArray();

            // The row is accepted only when this int is 0x55AA. Otherwise false comes back and the
            // row stays out of ms_table, even though its fields were already filled.
            int endCheck = bs.ReadInt32();
            if (endCheck == 0x55AA)
            {
                // Add's result is not checked. A duplicate id still makes this method return true,
                // while only the first row with that id stays in the table.
                Add(this);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Static, so all role_def instances share one table. It is public and mutable, so rows can
        /// also be inserted or removed outside Add, bypassing its duplicate check.
        /// </summary>
        public static Dictionary<int, role_def> ms_table = new Dictionary<int, role_def>();

        /// <summary>
        /// Refuses a second row with an existing id and logs it, keeping the first. Checking
        /// ContainsKey first keeps Dictionary.Add from throwing on the repeat.
        /// </summary>
        public static bool Add(role_def rec)
        {
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "role_def");
                return false;
            }

            ms_table.Add(rec.id, rec);
            return true;
        }

        /// <summary>
        /// TryGetValue avoids an exception for missing keys. A miss is logged and null is returned,
        /// so callers must test the result before use.
        /// </summary>
        public static role_def Get(int id)
        {
            role_def rec;
            if (ms_table.TryGetValue(id, out rec))
            {
                return rec;
            }
            
            Log.Error("no id:{0} in {1}.csv", id, "role_def");
            return null;
        }

        /// <summary>
        /// Static factory returning a fresh, empty role_def typed as CSVRecord. Its fields stay at
        /// default values until ReadFromStream fills them.
        /// </summary>
        public static CSVRecord create()
        {
            return new role_def();
        }
    }
}
