// Indexes of FightEventPanel.ResultAnalysis.
public enum EvenForwardTyep
{
	/// <summary>
	/// Values run from 0 here to 5 at the last member, in declaration order, so each member's
	/// number is its analysis index.
	/// </summary>
	GoToFightPosition,
	AttcResult,
	FightResult,
	StrikeBackFightResult,
	DoubleHitResult,
	DoubleHitStrikeBackResult,
}
