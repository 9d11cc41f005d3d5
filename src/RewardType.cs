// Types of StartGameRewardPanel.Init.
public static class RewardType
{
	public const int BuyFromGameCenter = 0;
}
