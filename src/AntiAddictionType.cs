// Types of AntiAddictionPanel.Init: 1 night, 2 time out.
public static class AntiAddictionType
{
	public const int OpenGame = 3;
}
