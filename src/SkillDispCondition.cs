/*
 * Evaluates single display conditions against the current player, hero and world state, each
 * DispCondition_N method reading one kind of data and returning whether its condition holds. Every
 * DispCondition_N method has the same five-parameter signature. Numeric checks go through
 * NumJudge, where an operator code picks equality, less-than or greater-than. Every method ends by
 * passing its result through BoolJudge with para5, so para5 of 1 keeps the result and any other
 * value inverts it.
 */
using UnityEngine;

public class SkillDispCondition : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{

	}

	/// <summary>
	/// 数值判断.
	/// </summary>
	/// <returns><c>true</c>, if judge was numed, <c>false</c> otherwise.</returns>
	/// <param name="num1">Num1.</param>
	/// <param name="JudgePara">Judge para.</param>
	/// <param name="num2">Num2.</param>
	private bool NumJudge (float num1, float JudgePara, float num2)
	{
		// Code 1 tests equality, 2 tests num1 < num2 and 3 tests num1 > num2; any other code, 0
		// included, falls through to false. For example NumJudge(5, 2, 8) is true and NumJudge(5,
		// 3, 8) is false.
		if (JudgePara == 1) {
			if (num1 == num2) {
				return true;
			}
		} else if (JudgePara == 2) {
			if (num1 < num2) {
				return true;
			}
		} else if (JudgePara == 3) {
			if (num1 > num2) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 布尔值判断.
	/// </summary>
	/// <returns><c>true</c>, if judge was booled, <c>false</c> otherwise.</returns>
	/// <param name="num1">Num1.</param>
	/// <param name="JudgePara">Judge para.</param>
	private bool BoolJudge (bool num1, float JudgePara)
	{
		// Exactly 1 passes the value through and every other code inverts it, so one check can
		// express both "must hold" and "must not hold".
		if (JudgePara == 1) {
			return num1;
		} else {
			return !num1;
		}
	}

	private bool DispCondition_2 (int para1, float para2, float para3, float para4, float para5)
	{
		bool result = true;//出现条件，默认出现
		var raceInfo = PlayerData.Me.GetRaceDic ();
		// The id becomes a string key, so para1 of 7 reads entry "7"; its Num is compared with
		// para3 using the operator code in para2.
		result = NumJudge (raceInfo ["" + para1].Num, para2, para3);

		//判断出现条件是否满足
		result = BoolJudge (result, para5);

		return result;
	}

	private bool DispCondition_3 (int para1, float para2, float para3, float para4, float para5)
	{
		bool result = true;
		// para1 selects the hero attribute that is read; para2 and para3 are the operator code and
		// threshold for NumJudge.
		result = NumJudge (Hero.GetHeroAttrib (para1), para2, para3);
		//判断出现条件是否满足
		result = BoolJudge (result, para5);
		return result;
	}

	private bool DispCondition_4 (int para1, float para2, float para3, float para4, float para5)
	{
		bool result = true;
		// Code 1 forces an equality test, so para1 must be the exact season id; para2 and para3
		// are not read.
		result = NumJudge (PlayerData.Me.GetWorldInfo ().SeasonID, 1, para1);
		//判断出现条件是否满足
		result = BoolJudge (result, para5);
		return result;
	}

	private bool DispCondition_5 (int para1, float para2, float para3, float para4, float para5)
	{
		bool result = true;
		// Same equality test as the season check, against the current weather id.
		result = NumJudge (PlayerData.Me.GetWorldInfo ().WeatherID, 1, para1);
		//判断出现条件是否满足
		result = BoolJudge (result, para5);
		return result;
	}

	private bool DispCondition_6 (int para1, float para2, float para3, float para4, float para5)
	{
		bool result = true;
		int h = TimeSchedule.Me.GetHour ();
		// para1 and para2 are start and end hours, both inclusive. When the end is later than the
		// start, the hour must lie between them. Otherwise the window wraps past midnight, so 22
		// to 4 accepts 23 and 3 but rejects 10. Equal bounds take the wrap branch, where every
		// hour passes.
		if (para2 > para1) {
			if (h >= para1 && h <= para2) {
				result = true;
			} else {
				result = false;
			}
		} else {
			if (h >= para1 || h <= para2) {
				result = true;
			} else {
				result = false;
			}
		}
		//判断出现条件是否满足
		result = BoolJudge (result, para5);
		return result;
	}

	private bool DispCondition_7 (int para1, float para2, float para3, float para4, float para5)
	{
		bool result = true;
		float tem = 0;
		var h = PlayerData.Me.GetHero ();
		var world = PlayerData.Me.GetWorldInfo ();
		// Map ids 1000 and 101 read the home temperature and every other map the outdoor one;
		// float.Parse throws on text that is not a number.
		if (h.MoveState.MapID == 1000 || h.MoveState.MapID == 101) {
			tem = float.Parse (world.Temperature_Home);
		} else {
			tem = float.Parse (world.Temperature_Out);
		}
		// Inclusive range with para1 as the lower and para2 as the upper bound.
		if (tem >= para1 && tem <= para2) {
			result = true;
		} else {
			result = false;
		}
		//判断出现条件是否满足
		result = BoolJudge (result, para5);
		return result;
	}

	private bool DispCondition_8 (int para1, float para2, float para3, float para4, float para5)
	{
		bool result = true;
		var world = PlayerData.Me.GetWorldInfo ();
		if (world.TimeInterval == para1) {
			result = true;
		} else {
			result = false;
		}
		//判断出现条件是否满足
		result = BoolJudge (result, para5);
		return result;
	}

	private bool DispCondition_9 (int para1, float para2, float para3, float para4, float para5)
	{
		bool result = true;
		// para2 decides whether the scene must be passed (1) or not passed (any other value).
		// para5 is then applied on top, so two inverting codes cancel out.
		result = BoolJudge (PlayerData.Me.GetexplorationSchedule ().PassSceneID.Contains (para1), para2);
		//判断出现条件是否满足
		result = BoolJudge (result, para5);
		return result;
	}

	private bool DispCondition_10 (int para1, float para2, float para3, float para4, float para5)
	{
		bool result = true;
		// Same two-stage inversion as the scene check, applied to passed event ids.
		result = BoolJudge (PlayerData.Me.GetexplorationSchedule ().PassEventID.Contains (para1), para2);
		//判断出现条件是否满足
		result = BoolJudge (result, para5);
		return result;
	}

	private bool DispCondition_11 (int para1, float para2, float para3, float para4, float para5)
	{
		bool result = true;
		// Only the full-moon flag and para5 are read.
		result = BoolJudge (PlayerData.Me.GetFullMoon ().state, para5);
		return result;
	}

	private bool DispCondition_12 (int para1, float para2, float para3, float para4, float para5)
	{
		bool result = true;
		// A task counts as finished when FinishState is at least 1; the key is built from para1 as
		// a string.
		result = BoolJudge (PlayerData.Me.GetTaskbarDic () ["" + para1].FinishState >= 1, para2);
		//判断出现条件是否满足
		result = BoolJudge (result, para5);
		return result;
	}

	private bool DispCondition_13 (int para1, float para2, float para3, float para4, float para5)
	{
		bool result = true;
		result = BoolJudge (PlayerData.Me.GetTalentSkillList ().Contains (para1), para2);
		//判断出现条件是否满足
		result = BoolJudge (result, para5);
		return result;
	}

	private bool DispCondition_15 (int para1, float para2, float para3, float para4, float para5)
	{
		bool result = true;
		// para2 is the operator code and para3 the threshold for the stay time.
		result = NumJudge (PlayerData.Me.GetStayTime (), para2, para3);
		//判断出现条件是否满足
		result = BoolJudge (result, para5);
		return result;
	}

	private bool DispCondition_16 (int para1, float para2, float para3, float para4, float para5)
	{
		bool result = true;
		result = BoolJudge (PlayerData.Me.GetexplorationSchedule ().IsViewTrackerResult, para5);
		return result;
	}
	// Update is called once per frame
	void Update ()
	{
		
	}
}
