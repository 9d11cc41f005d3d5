/// <summary>
/// Action states none, thinking and Fight; none is the default value.
/// </summary>
public enum ActionState
{
	none,
	thinking,
	Fight,
}
