// World time passed for each scaled second, awake and asleep.
public enum FoodStats
{
	None = 1,
	Sleep = 10,
}
