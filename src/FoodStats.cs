// World time passed for each scaled second, awake and asleep (TimeSchedule.CountTime's rate 60).
public enum FoodStats
{
	None = 60,
	Sleep = 600,
}
