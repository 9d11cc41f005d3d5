/// <summary>
/// Names three fight kinds, valued 0 to 2 in declaration order.
/// </summary>
public enum FightType
{
	迷失之地怪物,
	迷失之地Boss,
	其他,
}
