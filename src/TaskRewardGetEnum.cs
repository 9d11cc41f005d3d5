// achievement_role_def ids.
public enum TaskRewardGetEnum
{
	RewardEvaluate = 1,
}
