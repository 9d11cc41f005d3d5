/// <summary>
/// Lists fight steps; None comes first, so it is value 0 and the default.
/// </summary>
public enum FightState
{
	None,
	GoToFightPosition,
	Att,
	GoToStartPostion,
	BeInjure,
	Miss,
	ChaseAtt,
	OtherEventHeroAtt,
	OtherEventMonsterAtt,
}
