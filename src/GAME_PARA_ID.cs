// game_para ids.
public enum GAME_PARA_ID
{
	FIGHT_MAX_TURNS = 1,
	HURT_1_PERCENT_LIFE = 3,
}
