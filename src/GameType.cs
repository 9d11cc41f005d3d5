// Fight units as FightRule.FightOrder numbers them; HP is also attribute id 1.
public enum GameType
{
	HP = 1,
	PET = 2,
	MONSTER = 3,
}
