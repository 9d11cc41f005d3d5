public enum FightType
{
	其他,
	迷失之地Boss,
}
