// riddle_def ids.
public enum Cryptic
{
	NewShip = 2,
}
