// Weather ids.
public enum WeahterState
{
	RainingWeather = 56,
}
