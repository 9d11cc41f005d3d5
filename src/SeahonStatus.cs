// Season ids.
public enum SeahonStatus
{
	HumiditySpring = 51,
	SunnySummer = 52,
	LastSummer = 53,
}
