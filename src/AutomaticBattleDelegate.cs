/// <summary>
/// Delegate for handlers that take one int argument, num, and return nothing.
/// </summary>
public delegate void AutomaticBattleDelegate(int num);
