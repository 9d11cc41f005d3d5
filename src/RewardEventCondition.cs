/*
 * Decides whether a lost-land event's conditions hold, and reports how far each condition has
 * progressed. GetEventState loads the event definition and passes each term's condition ID and
 * parameters to GetConditionState, and it succeeds only if every term passes. GetConditionState
 * dispatches by ID to a Condition_ method, most of which read one game value and pass when it is
 * at least Para3. GetConditionProgress dispatches the same IDs to Progress_ methods that return
 * that raw value, so it can be shown against the threshold. IDs outside 1 to 14 yield false or 0.
 */
using UnityEngine;
using CSV;

public class RewardEventCondition : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	static bool ComparisonDate(float para1 , float para2 , float type )
	{
		bool flag = false;
		if (type == 1 )
		{
			if (para1 == para2)
				return flag = true;
		}
		else if (type == 2)
		{
			if (para1 < para2)
				flag = true;
		}
		else if (type == 3)
		{
			if (para1 > para2)
				flag = true;
		}
		return flag;
	}

	/// <summary>
	/// 英雄属性
	/// </summary>
	static bool  Condition_1(int Para2 , int Para3)
	{
		// Passes when hero attribute Para2 is at least Para3, so equality passes.
		float PlayerAttrib1 = Hero.GetHeroAttrib (Para2);
		if (PlayerAttrib1>=Para3)
			return true;
		return false;
	}
	/// <summary>
	/// 玩家身上的装备属性
	/// </summary>
	static bool  Condition_2(int Para1,int Para2 , int Para3)
	{
		// Reads the equipment attribute chosen by Para1 and Para2 and compares it with Para3 in
		// the same way.
		float PlayerAttrib2 = PropModule.GetEquipAttrib( Para1 , Para2);
		if (PlayerAttrib2>=Para3)
			return true;
		return false;
	}
	/// <summary>
	/// 世界时间经过的天数
	/// </summary>
	static bool  Condition_3(int Para3)
	{
		long a = PlayerData.Me.GetWorldInfo ().TheWorldTimeLong;
		// Integer division truncates, so 172799 gives day 1, which fails for a Para3 of 2. The day
		// is logged on every call.
		long day = a / 86400;
		UnityEngine.Debug.Log (day);
		if (day>=Para3)
			return true;
		return false;
	}
	/// <summary>
	/// 获取lostlandinfo中盒子的个数
	/// </summary>
	static bool Condition_4(int Para1 ,int Para3)
	{
		// When Para1 is -1, every box count is summed; otherwise the dictionary key is Para1 as
		// text. An empty dictionary or a missing key leaves 0, so a Para3 of 0 or less still
		// passes. Example: entries "3" to 2 and "5" to 4 with Para1 -1 give 6.
		LostLandInfo lostinfo = PlayerData.Me.GetThisLostLandInfo ();
		int num = 0;
		if (lostinfo.ExploreBoxNumDic.Count > 0) 
		{
			if (Para1 == -1) 
			{
				foreach (var box in lostinfo.ExploreBoxNumDic.Values) 
				{
					num += box;
				}
			} 
			else if(lostinfo.ExploreBoxNumDic.ContainsKey (Para1 + "")) 
			{
				num = lostinfo.ExploreBoxNumDic [Para1 + ""];
			}
		}
		if (num >= Para3)
			return true;
		return false;
	}
	/// <summary>
	/// 开始探索的时候显示消耗的资源数
	/// </summary>
	static bool Condition_5(int Para2 , int Para3)
	{
		// Keyed by Para2 as text. A missing key fails even when Para3 is 0, unlike Condition_4.
		if (PlayerData.Me.GetThisLostLandInfo ().AllExpendsDic.ContainsKey (Para2 + "")) 
		{
			int value = PlayerData.Me.GetThisLostLandInfo ().AllExpendsDic [Para2 + ""];
			if (value >= Para3)
				return true;
		}
		return false;
	}
	/// <summary>
	/// 起源数量
	/// </summary>
	static bool Condition_6(int Para3)
	{
		// Conditions 6 through 10 each compare one count or limit with Para3 using at-least, so
		// equality passes.
		int value = ArtifactModule.GetArtifactStart ();
		if (value >= Para3)
			return true;
		return false;
	}
	/// <summary>
	/// 紫色起源数量
	/// </summary>
	static bool Condition_7( int Para3)
	{
		int value = ArtifactModule.GetColorArtifact (2);
		if (value >= Para3)
			return true;
		return false;
	}
	/// <summary>
	/// 粉色起源数量
	/// </summary>
	static bool Condition_8(int Para3)
	{
		int value = ArtifactModule.GetColorArtifact (3);
		if (value >= Para3)
			return true;
		return false;
	}
	/// <summary>
	/// 获取当前玩家起源总数
	/// </summary>
	static bool Condition_9(int Para3)
	{
		int value = PlayerData.Me.GetArtifactBag ().ArtifactDic.Count;
		if (value >= Para3)
			return true;
		return false;
	}
	/// <summary>
	/// 获取资源值上限
	/// </summary>
	static bool Condition_10(int Para3)
	{
		int value = LostLandModule.GetResourceValueLimit ();
		if (value >= Para3)
			return true;
		return false;
	}

	/// <summary>
	/// Compares backpack stock of prop type Para1 and ID Para2 with Para3.
	/// </summary>
	static bool Condition_11(int Para1 ,int Para2, int Para3)
	{
		int num = BackpackModule.GetPropNum (Para1, Para2);
		return num >= Para3 ? true : false;
	}

	/// <summary>
	/// 获取当前代数
	/// </summary>
	static bool Condition_12(int Para1,int Para2 , int Para3)
	{
		// Compares the AdvanceLv of the artifact keyed by Para1 as text with Para3.
		ArtifactBag arti = PlayerData.Me.GetArtifactBag();
		// With no artifact under the key, the condition returns false.
		if (!arti.ArtifactDic.ContainsKey (Para1 + ""))
			return false;
		int lv = arti.ArtifactDic [Para1 + ""].AdvanceLv;
		if (lv >= Para3)
			return true;
		return false;
	}
	/// <summary>
	/// 根据Bossid 获取到bossid对应的击杀当前Boss的次数 根据次数判断
	/// </summary>
	static bool Condition_13( int Para1,int Para2, int Para3)
	{
		// Passes when the win count for boss key Para1 is at least Para3. A boss with no recorded
		// entry fails even for a Para3 of 0.
		if (PlayerData.Me.GetThisLostLandInfo ().WinBossTimes.ContainsKey (Para1 + "")) {
			if (Para3 > PlayerData.Me.GetThisLostLandInfo ().WinBossTimes [Para1 + ""])
				return false;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Passes when Para1 is in the learned skill list.
	/// </summary>
	static bool Condition_14(int Para1, int Para2 , int Para3)
	{
		if (PlayerData.Me.GetThisLostLandInfo ().SkillsLearnedList.Contains (Para1)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// 获取到界面判断的几个数值
	/// </summary>
	/// <returns><c>true</c>, if condition state was gotten, <c>false</c> otherwise.</returns>
	public static bool GetConditionState(int ConditionID,int Para1,int Para2,int Para3,int Para4)
	{	
		// An ID with no matching case leaves flag false.
		bool flag = false;
		switch (ConditionID) {
		case 1://人物公式
			flag = Condition_1(Para2,Para3);
			break;
		case 2://装备属性
			flag = Condition_2(Para1,Para2,Para3);
			break;
		case 3://新手时间
			flag =Condition_3(Para3);
			break;
		case 4://根据数量获取盒子物品个数并判断
			flag = Condition_4(Para1,Para3);
			break;
		case 5:
			flag = Condition_5( Para2,Para3);
			break;
		case 6://起源数量
			flag = Condition_6(Para3);
			break;
		case 7://紫色起源数量
			flag = Condition_7(Para3);
			break;
		case 8://粉色起源数量
			flag = Condition_8(Para3);
			break;
		case 9://获取当前玩家起源总数
			flag = Condition_9(Para3);
			break;
		case 10://获取到最大值
			flag = Condition_10(Para3);
			break;
		case 11://背包获取物品数量
			flag = Condition_11(Para1,Para2,Para3);
			break;
		case 12://当前起源的进阶状态
			flag = Condition_12(Para1,Para2,Para3);
			break;
		case 13://boss的remigeo的次数
			flag = Condition_13(Para1,Para2,Para3);
			break;
		case 14://技能的学习
			flag = Condition_14(Para1,Para2,Para3);
			break;
		}
		return flag;
	}
	/// <summary>
	/// 判断条件是否
	/// </summary>
	/// <returns><c>true</c>, if event state was gotten, <c>false</c> otherwise.</returns>
	public static bool GetEventState(int EventID)
	{ 
		// The four parameter arrays are indexed in step with term_ids and cast to int, which drops
		// fractions, so each must be at least as long as term_ids. The loop stops at the first
		// failing term, and an event with no terms passes.
		lostland_event_def Event_def = lostland_event_def.Get (EventID);
		for (int i = 0; i < Event_def.term_ids.Length; i++) 
		{
			bool state = GetConditionState (Event_def.term_ids [i], (int)Event_def.event_paras1 [i], (int)Event_def.event_paras2 [i], (int)Event_def.event_paras3 [i],(int)Event_def.event_paras4 [i]);
			if (state == false)
				return false;
		}
		return true;
	}



	/// <summary>
	/// 英雄属性
	/// </summary>
	static float  Progress_1(int Para2 , int Para3)
	{
		// Each Progress_ method returns the value its Condition_ counterpart compares with Para3,
		// for the same IDs and parameters.
		float PlayerAttrib1 = Hero.GetHeroAttrib (Para2);
		return PlayerAttrib1;
	}
	/// <summary>
	/// 玩家身上的装备属性
	/// </summary>
	static float  Progress_2(int Para1,int Para2 , int Para3)
	{
		float PlayerAttrib2 = PropModule.GetEquipAttrib( Para1 , Para2);
		return PlayerAttrib2;
	}
	/// <summary>
	/// 世界时间经过的天数
	/// </summary>
	static float  Progress_3(int Para3)
	{
		long a = PlayerData.Me.GetWorldInfo ().TheWorldTimeLong;
		// Same truncated day count as Condition_3, without the log, widened to float.
		long day = a / 86400;
		return day;
	}
	/// <summary>
	/// 获取lostlandinfo中盒子的个数
	/// </summary>
	static int Progress_4(int Para1 ,int Para3)
	{
		// Mirrors Condition_4, returning 0 for an empty dictionary or a missing key.
		LostLandInfo lostinfo = PlayerData.Me.GetThisLostLandInfo ();
		int num = 0;
		if (lostinfo.ExploreBoxNumDic.Count > 0) 
		{
			if (Para1 == -1) 
			{
				foreach (var box in lostinfo.ExploreBoxNumDic.Values) 
				{
					num += box;
				}
			} 
			else if(lostinfo.ExploreBoxNumDic.ContainsKey (Para1 + "")) 
			{
				num = lostinfo.ExploreBoxNumDic [Para1 + ""];
			}
		}
		return num;
	}
	static int Progress_5(int Para2 , int Para3)
	{
		// Returns 0 for a missing key, where Condition_5 fails outright. A progress of 0 can
		// therefore appear beside a threshold of 0 that Condition_5 rejects.
		if (PlayerData.Me.GetThisLostLandInfo ().AllExpendsDic.ContainsKey (Para2 + "")) 
		{
			int value = PlayerData.Me.GetThisLostLandInfo ().AllExpendsDic [Para2 + ""];
			return value;
		}
		return 0;
	}
	static int Progress_6(int Para3)
	{
		int value = ArtifactModule.GetArtifactStart ();
		return  value;
	}
	/// <summary>
	/// 紫色起源数量
	/// </summary>
	static int Progress_7( int Para3)
	{
		int value = ArtifactModule.GetColorArtifact (2);
		return value;
	}
	/// <summary>
	/// 粉色起源数量
	/// </summary>
	static int Progress_8(int Para3)
	{
		int value = ArtifactModule.GetColorArtifact (3);
		return value;
	}
	/// <summary>
	/// 获取当前玩家起源总数
	/// </summary>
	static int Progress_9(int Para3)
	{
		int value = PlayerData.Me.GetArtifactBag ().ArtifactDic.Count;
		return value;
	}

	/// <summary>
	/// 获取资源值上限
	/// </summary>
	static int Progress_10(int Para3)
	{
		int value = LostLandModule.GetResourceValueLimit ();
		return value;
	}

	static int Progress_11(int Para1 ,int Para2, int Para3)
	{
		int num = BackpackModule.GetPropNum (Para1, Para2);
		return num;
	}

	/// <summary>
	/// 获取当前代数
	/// </summary>
	static int Progress_12(int Para1,int Para2 , int Para3)
	{
		// Returns 0 when the artifact is absent, where Condition_12 returns false.
		ArtifactBag arti = PlayerData.Me.GetArtifactBag();
		if (!arti.ArtifactDic.ContainsKey (Para1 + ""))
			return 0;
		int lv = arti.ArtifactDic [Para1 + ""].AdvanceLv;
		return lv;
	}
	/// <summary>
	/// 根据Bossid 获取到bossid对应的击杀当前Boss的次数 根据次数判断
	/// </summary>
	static int Progress_13( int Para1,int Para2, int Para3)
	{
		// Returns 0 when the boss has no recorded wins.
		if (PlayerData.Me.GetThisLostLandInfo ().WinBossTimes.ContainsKey (Para1 + "")) 
		{
			return PlayerData.Me.GetThisLostLandInfo ().WinBossTimes [Para1 + ""];
		}
		return 0;
	}

	static int Progress_14(int Para1, int Para2 , int Para3)
	{
		// Returns 1 for a learned skill and 0 otherwise.
		if (PlayerData.Me.GetThisLostLandInfo ().SkillsLearnedList.Contains (Para1)) {
			return 1;
		}
		return 0;
	}

	public static float GetConditionProgress(int ConditionID,int Para1,int Para2,int Para3,int Para4)
	{	
		// Every Progress_ result is widened to float. An ID with no case returns 0, which is also
		// a real reading for several IDs, so 0 alone does not show whether the ID matched.
		float flag = 0;
		switch (ConditionID) {
		case 1://人物公式
			flag = Progress_1(Para2,Para3);
			break;
		case 2://装备属性
			flag = Progress_2(Para1,Para2,Para3);
			break;
		case 3://新手时间
			flag =Progress_3(Para3);
			break;
		case 4://根据数量获取盒子物品个数并判断
			flag = Progress_4(Para1,Para3);
			break;
		case 5:
			flag = Progress_5( Para2,Para3);
			break;
		case 6://起源数量
			flag = Progress_6(Para3);
			break;
		case 7://紫色起源数量
			flag = Progress_7(Para3);
			break;
		case 8://粉色起源数量
			flag = Progress_8(Para3);
			break;
		case 9://获取当前玩家起源总数
			flag = Progress_9(Para3);
			break;
		case 10://获取到最大值
			flag = Progress_10(Para3);
			break;
		case 11://背包获取物品数量
			flag = Progress_11(Para1,Para2,Para3);
			break;
		case 12://当前起源的进阶状态
			flag = Progress_12(Para1,Para2,Para3);
			break;
		case 13://boss的remigeo的次数
			flag = Progress_13(Para1,Para2,Para3);
			break;
		case 14://技能的学习
			flag = Progress_14(Para1,Para2,Para3);
			break;
		}
		return flag;
	}
}
